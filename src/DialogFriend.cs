/*
 * Friend profile dialog showing a name, a message, a card image and up to two buttons. Awake runs
 * the base awake, then caches the card texture and rebinds _title to the friend_name label, so
 * open and setTitle write the name there. Unlike Dialog, open neither resizes the window nor moves
 * the texts, and it bounces in over 0.5 seconds. close and closed hide the dialog and notify
 * delegateObj.
 */
using UnityEngine;

public class DialogFriend : BaseDialog
{
    private const string PATH_card = "_card";
    private const string PATH_name = "friend_name";

    private UITexture _card;

    private void Awake()
    {
        awake(gameObject);

        Transform[] trans = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trans)
        {
            switch (tran.name)
            {
                case PATH_card:
                    _card = tran.gameObject.GetComponent<UITexture>();
                    break;
                case PATH_name:
                    // Replaces whatever the base awake bound from text_title.
                    _title = tran.gameObject.GetComponent<UILabel>();
                    break;
            }
        }

        RaldanoHelper.setActive(this.gameObject, false);
    }

    public void open(string name, string message, GameObject delegateObj, string methodName)
    {
        open(name, message, delegateObj, methodName, Label.ok, Label.cancel);
    }
    public void open(string name, string message, GameObject delegateObj, string methodName, Label ok)
    {
        open(name, message, delegateObj, methodName, ok, Label.none);
    }
    public void open(string name, string message, GameObject delegateObj, string methodName, Label ok, Label cancel)
    {
        _title.text = name;
        _message.text = message;

        setOpen(gameObject, delegateObj, methodName, ok, cancel);
        RaldanoHelper.setActive(_message.gameObject, true);
        startScale(0.5f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), UITweener.Method.BounceIn, gameObject, "opened");
    }
    private void opened()
    {
    }
    public void close(string methodName = "")
    {
        RaldanoHelper.setActive(_message.gameObject, false);
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
        startScale(0.5f, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.001f, 0.001f, 1.0f), UITweener.Method.EaseInOut, gameObject, "closed");
        _closeMethodName = methodName;

        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);
    }
    private void closed()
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

    /// <summary>
    /// Negative ids are clamped to 0 before the card texture is loaded; the shared background is
    /// switched off here as well.
    /// </summary>
    public void   setCard(int monsterId)
    {
        if (monsterId < 0)
        {
            monsterId = 0;
        }

        Utility.dialogBg(false);
        Utility.setCardTexture(_card, monsterId);
    }
}
