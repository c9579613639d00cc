/*
 * Turns an Android Escape key release into a call of a named method, aimed at the delegate
 * component's object or at this object. Update first sets a pending-call flag from the key, then
 * dispatches it in the same frame. While onceButton is true, the press flag stays set, so later
 * presses are ignored until clear runs.
 */
using UnityEngine;

public class RaldanoBackButton : MonoBehaviour {
    //戻るの経過状態				
    bool _press;

    bool _call;
    //総元のスクリプト or gameobject:null?				 
    public MonoBehaviour delegateObj;

    //呼び出すメソッド名				
    public string methodName = "backButton";
    //ボタンの表示
    public bool disp = true;

    //blocks the function when set to true.	
    public bool isDisabled;

    //多重処理を止める
    public bool onceButton = true;

    //表示位置の指定
    public enum Position {
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom,
    }
    //表示位置
    public Position dispPosition;

    //Broadcast用
    public bool broadcastMessage;

    void Awake() {
        setDispPosition(dispPosition);
    }

    // Update is called once per frame
    void Update() {
        if (isDisabled) return;

        // AndroidのBack Keyの処理
        var currentPlatform = Application.platform;
        if (currentPlatform == RuntimePlatform.Android)
        {
            if(!_press) {
                // The key counts on release, and only when the shared save's tutorialFlg is
                // exactly 100; any other value returns before either flag changes.
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    if (Share.get().save.tutorialFlg != 100)
                    {
                        return;     // チュートリアル中はバックキー無効
                    }

                    _press = true;
                    _call = true;
                }
            }
        }

        //戻る                         
        if (_call) {
            if (null != methodName) {
                if (null != delegateObj) {                    
                    if (broadcastMessage) {
                        delegateObj.gameObject.BroadcastMessage(methodName);
                    } else {
                        // Invoke with zero delay targets the delegate component itself, while the
                        // broadcast branch reaches every component on its object and its children.
                        delegateObj.Invoke(methodName, 0.0f);
                    }
                } else {
                    if (broadcastMessage) {
                        gameObject.BroadcastMessage(methodName);
                    } else {
                        // Without a delegate, SendMessage reaches only components on this object.
                        gameObject.SendMessage(methodName);
                    }
                }
            }

            _call = false;
        }
        // With onceButton false, the press flag resets every frame, so each key release can
        // trigger another call.
        if(!onceButton) {
            _press = false;
        }
    }

    /// <summary>
    /// Re-arms the button after a once-only press and drops any pending call.
    /// </summary>
    public void clear() {
        _press = false;
        _call = false;
    }

    public void setDispPosition(Position pos) { }
}
