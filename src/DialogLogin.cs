/*
 * Shows the daily login bonus dialog: a reward image picked by the user's dailyRewardType and a
 * grid of stamps, one per day already claimed. Awake finds the pieces by child name and hides the
 * dialog. open turns on earlier stamps, points the left button at the caller and starts a scale-in
 * tween whose finish calls opened. opened then stamps today's slot with an animation. close runs
 * the reverse tween, and closed, called when it ends, deactivates the dialog and its background.
 */
using UnityEngine;
using System.Collections;

// 通常ログインボーナス

public class DialogLogin : MonoBehaviour
{
    FadeOut _fadeOut = null;
    TweenScale _attendance = null;		    // スケールを変える親
    TweenScale tweenScale = null;
    public UITexture _textureItemList;
    /// <summary>
    /// Filled in Awake with sprites named stemp0, stemp1 and so on; indexes match dailyRewardId
    /// minus one, so an id above 30 would fall outside the array.
    /// </summary>
    UISprite[] _stempList = new UISprite[30];

    void Awake()
    {
        string sName = null;
        int count = 0;
        // Includes this object, so the switch can also match a name on the root.
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();	// 自分含めた子供を取得

        foreach (Transform child in children)									// 子供からそれぞれコンポーネント取得
        {
            sName = child.name;
            switch (sName)																// 子供か親の名前.拡大アニメ親
            {
                case "TweenScale":
                    tweenScale = child.gameObject.GetComponent<TweenScale>();
                    break;
                case "menu_attendance":
                    _attendance = child.gameObject.GetComponent<TweenScale>();
                    break;
                case "FadeOutLB":
                    _fadeOut = child.gameObject.GetComponent<FadeOut>();
                    break;
                case "stempList":
                    count = 0;
                    // count only advances when the next expected name appears. The stamps must
                    // come in order during this traversal: if stemp1 comes before stemp0, stemp1
                    // is skipped and the list stops early.
                    foreach (Transform stemp in child.gameObject.GetComponentsInChildren<Transform>())
                    {
                        if (stemp.name == "stemp" + count)
                        {
                            _stempList[count] = stemp.GetComponent<UISprite>();
                            _stempList[count].gameObject.SetActive(false);
                            count++;
                        }
                    }
                    break;
            }
        }

        // 最初は閉じた状態にしておくぞ
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Example: dailyRewardId 5 gives index 4, so stamps 0 to 3 show at once and stamp 4 is
    /// animated in opened after the tween ends.
    /// </summary>
    public void open(GameObject delegateObj, string methodName)
    {
        gameObject.SetActive(true);
        // 情報の取得
        ItemListLoad();

        // 現在スタンプ押している位置（0base)
        int currentIndex = Share.get().param.user.dailyRewardId - 1;
        // すでに押されているスタンプをオンる
        SetOldStemp( currentIndex );

        // The left button sends methodName to the caller's object, so the caller decides what
        // happens when the dialog is dismissed.
        UIButtonMessage button = _attendance.gameObject.transform.FindChild("btn_left").GetComponent<UIButtonMessage>();		// OTLボタン
        button.target = delegateObj;
        button.functionName = methodName;				// 消滅関数

        // 表示
        startScale(0.5f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1f, 1f, 1f), UITweener.Method.BounceIn, gameObject, "opened");
        _fadeOut.StartFade(true);
   }

    IEnumerator ItemListDownload()
    {
        string imageURL = "http://contents.example/image/etc/login_reward_" + Share.get().param.user.dailyRewardType + ".png";
        WWW ping = new WWW(imageURL);
        yield return ping;
        if (string.IsNullOrEmpty(ping.error))
        {
            // ダウンロード成功
            _textureItemList.mainTexture = ping.texture;
        }
        else
        {
            // ダウンロード失敗
            print("Not Found : " + imageURL);
        }
    }

    void ItemListLoad()
    {
        // typeファイル名を取得
        var textureName = "login_reward_" + Share.get().param.user.dailyRewardType;
        Utility.SetEventTexture(_textureItemList, textureName);
    }

    /** 表示したあと呼び出される */
    void opened()
    {
        // スタンプ押してるアニメ（0Base)
        int currentIndex = Share.get().param.user.dailyRewardId - 1;
        // Runs as the scale-in tween's finish callback, so the stamp appears only once the dialog
        // has fully grown.
        _stempList[currentIndex].gameObject.SetActive(true);

        SetDailyStemp( currentIndex ); 
    }

    void SetOldStemp( int currentIndex )
    {
        // The bound is exclusive: today's stamp is left off here and turned on in opened.
        for (int i = 0; i < currentIndex; i++)
        {
            _stempList[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the stamp to four times its size, then tweens it back to its saved scale over one
    /// second. With a scale of (1,1,1) it jumps to (4,4,1) and shrinks back.
    /// </summary>
    void SetDailyStemp( int currentIndex )
    {
        // 座標保存
        Vector3 originPos = _stempList[currentIndex].transform.localPosition;
        // スケール保存
        Vector3 originScale = _stempList[currentIndex].transform.localScale;

        // スタンプのデカいアニメーション追加
        TweenScale stempAnime = _stempList[currentIndex].gameObject.AddComponent<TweenScale>();
        // デカくなる
        _stempList[currentIndex].transform.localScale = new Vector3( originScale.x * 4, originScale.y * 4, 1.0f);
        TweenScale.Begin( _stempList[currentIndex].gameObject, 1.0f, originScale );
        stempAnime.method = UITweener.Method.BounceIn;
        stempAnime.eventReceiver = this.gameObject;
        stempAnime.callWhenFinished = "";
    }
    
    // 表示開始（時間, 表示開始地点, 表示終了地点, 変化パターン(BounceIn), 完了時関数）
    void startScale(float duration, Vector3 from, Vector3 to, UITweener.Method tween, GameObject delegateObj, string methodName)
    {
        // Setting the scale before Begin makes the tween start from the given size.
        // callWhenFinished names the method sent to delegateObj when it ends.
        _attendance.transform.localScale = from;
        TweenScale.Begin(_attendance.gameObject, duration, to);
        _attendance.method = tween;
        _attendance.eventReceiver = delegateObj;
        _attendance.callWhenFinished = methodName;
    }

    // 閉じて消失（ニコちゃんボタンから）
    public void close()
    {
        // Colliders are turned off first, so buttons cannot fire again while the dialog shrinks.
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);							// ダイアログ配下のBoxColliderを全部false
        startScale(0.5f, new Vector3(1, 1, 1), new Vector3(0.001f, 0.001f, 1), UITweener.Method.EaseInOut, gameObject, "closed");
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);                   // キャンセルSE
        _fadeOut.StartFade(false);
    }

    // open→の戻り値（消滅関数）
    void closed()
    {
        // Called when the close tween finishes, so the dialog and the shared background go away
        // only after the animation.
        RaldanoHelper.setActive(gameObject, false);
        Utility.dialogBg(false);
    }

}
