/*
 * Shows a special rank-up dialog with a reward image and six stamps, one per special rank set in
 * config. Awake collects the stamps in name order and hides the dialog. open finds which special
 * rank the user's rank matches, loads the image and turns on the earlier stamps. After the
 * scale-in tween, opened animates the stamp for the current one. close and closed follow the same
 * tween-then-callback path as the other dialogs.
 */
using UnityEngine;
using System.Collections;

// 特別ランクアップダイアログ

public class DialogRankUpSpecial : BaseDialog
{
    public UITexture _textureMonsterList;
    public const int SpecialRankupTablMax = 6;	// special_reward_lv1..6
    /// <summary>
    /// Six slots, matching the six config keys checked in GetSpecialRankUp.
    /// </summary>
    UISprite[] _stempList = new UISprite[6]; // 6は特別なランクアップ回数
    int _stempIndex = -1;

	void Awake()
	{
		awake(gameObject);

        string sName = null;
        int count = 0;
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();		// 自分含めた子供を取得

		foreach (Transform child in children)										// 子供からそれぞれコンポーネント取得
        {
            sName = child.name;

            switch (sName)															// 子供か親の名前
            {
                case "stempList":
                    count = 0;
                    // Stamps are taken only in the order stemp0, stemp1 and so on. A name found
                    // out of order is skipped, and the rest of the list then stays empty.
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
        _stempIndex = -1;
        RaldanoHelper.setActive(gameObject, false);
	}


	// 表示開始
    public void open(string name, string message, GameObject delegateObj, string methodName)
	{
		setOpenLite(gameObject, delegateObj, methodName);
        // The index is kept in a field so that opened, which runs later as the tween callback,
        // animates the same stamp.
        _stempIndex = GetSpecialRankUp(Share.get().param.user.rank);

        // 情報の取得
        ItemListLoad();
        // すでに押されているスタンプをオンる
        SetOldStemp(_stempIndex);
		
		startScale(0.5f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1f, 1f, 1f), UITweener.Method.BounceIn, gameObject, "opened");
	}
	
	// 開いたあとに呼び出される
	void opened()
	{
        // Runs after the dialog has finished scaling in.
        SetSpecialStemp(_stempIndex);
	}

	// 閉じる
    public void close(string methodName = "")
	{
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);							// ダイアログ配下のBoxColliderを全部false
		startScale(0.5f, new Vector3(1, 1, 1), new Vector3(0.001f, 0.001f, 1), UITweener.Method.EaseInOut, gameObject, "closed");
		_closeMethodName = methodName;
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);						// キャンセルSE
	}
	
	void closed()
	{
		_closed = true;
		_open = false;
		RaldanoHelper.setActive(gameObject, false);
		if (delegateObj != null && _closeMethodName.Length != 0)
		{
			delegateObj.SendMessage(_closeMethodName);
		}
        Utility.dialogBg(false);
	}

    IEnumerator ItemListDownload()
    {
        string imageURL = "http://contents.example/image/etc/special_lv_reward.png";
        WWW ping = new WWW(imageURL);
        yield return ping;
        if (string.IsNullOrEmpty(ping.error))
        {
            // ダウンロード成功
            _textureMonsterList.mainTexture = ping.texture;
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
        var textureName = "special_lv_reward";
        Utility.SetEventTexture(_textureMonsterList, textureName);
    }

    // 特別ランクアップのランクを取得（規定値でなければ0を返す）
    int GetSpecialRankUp( int checkLevel )
    {
        // Checks the keys special_reward_lv1 to 6 for the user's rank and returns the key number
        // minus one. Example: if lv3 holds the rank, the result is 2. If none match, it returns 0,
        // the same as a match on lv1.
        string key = "special_reward_lv";

        // 0Baseで返すから 1 から始める
        for (int i = 1; i <= 6; i++)
        {
            if (Share.get().dataTableManager.GetConfigData_Int(key + i) == checkLevel)
            {
                return (i - 1);
            }
        }

        return 0; // 見つからない
    }

    void SetOldStemp(int limitIndex)
    {
        // The bound is exclusive. With index 2, stamps 0 and 1 show, and stamp 2 is left for the
        // animation.
        for (int i = 0; i < limitIndex; i++)
        {
            _stempList[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts the stamp at four times its scale and tweens it back to the saved scale over one
    /// second.
    /// </summary>
    void SetSpecialStemp( int currentIndex )
    {
        // 座標保存
        Vector3 originPos = _stempList[currentIndex].transform.localPosition;
        // スケール保存
        Vector3 originScale = _stempList[currentIndex].transform.localScale;

        // スタンプのデカいアニメーション追加
        TweenScale stempAnime = _stempList[currentIndex].gameObject.AddComponent<TweenScale>();

        // Needed here because this stamp was left hidden by Awake and SetOldStemp.
        _stempList[currentIndex].gameObject.SetActive(true);
        
        // デカくなる
        _stempList[currentIndex].transform.localScale = new Vector3(originScale.x * 4, originScale.y * 4, 1.0f);
        TweenScale.Begin(_stempList[currentIndex].gameObject, 1.0f, originScale);

        stempAnime.method = UITweener.Method.BounceIn;
        stempAnime.eventReceiver = this.gameObject;
        stempAnime.callWhenFinished = "";
    }

}
