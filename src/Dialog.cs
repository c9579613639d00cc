/*
 * General message dialog with a title, a body and up to two buttons. Awake caches the widgets
 * through the base class and hides the dialog. The shorter open overloads fill in the buttons
 * (both, or ok only), and the full overload sizes the window from the text, places title and
 * message, lays out buttons via setOpen and scales in. close shrinks the dialog, and the tween's
 * closed callback hides it, clears the open state and sends the stored method name to delegateObj.
 */
using UnityEngine;

public class Dialog : BaseDialog
{
    private void Awake()
    {
        awake(gameObject);

        RaldanoHelper.setActive(gameObject, false);
    }

    public void open(string title, string message, GameObject delegateObj, string methodName, Pivot pivot = Pivot.Center)
    {
        open(title, message, delegateObj, methodName, Label.ok, Label.cancel, pivot);
    }
    public void open(string title, string message, GameObject delegateObj, string methodName, Label ok, Pivot pivot = Pivot.Center)
    {
        open(title, message, delegateObj, methodName, ok, Label.none, pivot);
    }
    public void open(string title, string message, GameObject delegateObj, string methodName, Label ok, Label cancel, Pivot pivot = Pivot.Center)
    {
        // Text is assigned first so that getLineCount measures the new content.
        _title.text = title;
        _message.text = message;

        // Height is line count times the label's scale; e.g. 3 lines at scale 30 give 90.
        float titleHeight = _title.getLineCount() * _title.transform.localScale.y;
        float messageHeight = _message.getLineCount() * _message.transform.localScale.y;
        // タイトルのないダイアログは、ウィンドウの高さの半分を上に
        if (title.Length == 0)
        {
            titleHeight = titleHeight / 2;
        }
        float gap = 0f;
        // These messages get a fixed height of 150 and move the message up by a gap of 18 instead
        // of fitting the window to the text.
        if (message == Share.get().dataTableManager.GetString("NET_connect"))
        {
            setResize(150.0f);
            gap = 18f;
        }
        // Connecting... ,  Check Transaction Exchange Infomation.
        else if (message == "Connecting..." || message == "Check Transaction Exchange Infomation.")
        {
            setResize(150.0f);
            gap = 18f;
        }
        else
        {
            // E.g. margins of 20 and 20, a title of 30, spaces of 20 and 50, a message of 90 and a
            // button of 60 give a height of 290.
            setResize(marginTop + titleHeight + space1 + messageHeight + space2 + _ok.transform.localScale.y + marginBottom);
        }
        float pivotcenter = 0f;
        // The left pivot moves the message to x -221, anchors it top-left and narrows its wrapping
        // width to 450.
        if (pivot == Pivot.Center)
        {
            pivotcenter = 0f;
            _message.pivot = UIWidget.Pivot.Top;
            _message.lineWidth = 480;
        }
        else
        {
            pivotcenter = -221f;
            _message.pivot = UIWidget.Pivot.TopLeft;
            _message.lineWidth = 450;
        }

        // Placed after setResize because it reads the new window height: the top edge, minus half
        // the title height, minus marginTop.
        _title.transform.localPosition = new Vector3(_title.transform.localPosition.x,
            _base.transform.localPosition.y + _base.transform.localScale.y / 2.0f - titleHeight / 2.0f - marginTop,
            _title.transform.localPosition.z);

        _message.transform.localPosition = new Vector3(pivotcenter,
            _title.transform.localPosition.y - titleHeight - space1 + gap,
            _message.transform.localPosition.z);

        setOpen(gameObject, delegateObj, methodName, ok, cancel);
        RaldanoHelper.setActive(_message.gameObject, true);
        startScale(0.2f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), UITweener.Method.EaseIn, gameObject, "opened");

        Utility.dialogBg(true);
    }
    private void opened()
    {
    }
    /// <summary>
    /// Colliders go off at once so no button can be pressed during the 0.3 second shrink.
    /// methodName is kept for closed, and an empty name means no message is sent.
    /// </summary>
    public void close(string methodName = "")
    {
        RaldanoHelper.setActive(_message.gameObject, false);
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
        startScale(0.3f, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.001f, 0.001f, 1.0f), UITweener.Method.EaseInOut, gameObject, "closed");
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
}
