/*
 * Shared base for NGUI pop-up dialogs built from named child widgets. A subclass's Awake calls
 * awake, which caches those widgets by name and records their starting layout. Opening goes
 * through setOpen, which also lays out buttons, or through setOpenLite. Both activate the dialog,
 * route its UIButtonMessage components to a receiver method and show the shared background, and
 * startScale then plays the pop-in tween. Closing is left to subclasses, whose tween callback sets
 * the _closed and _open flags read by isClosed and isOpen. delegateObj holds the receiver for both
 * button messages and the close callback.
 */
using System;
using UnityEngine;

public class BaseDialog : MonoBehaviour
{
    /// <summary>
    /// Child object names that awake matches exactly against each transform's name; isOK and
    /// isCancel compare a clicked object's name with PATH_ok and PATH_cancel.
    /// </summary>
    protected const string PATH_base = "base";
    protected const string PATH_title = "text_title";
    protected const string PATH_message = "text";
    protected const string PATH_ok = "btn_left";
    protected const string PATH_cancel = "btn_right";
    protected const string PATH_text_ok = "btn_left_text";
    protected const string PATH_text_cancel = "btn_right_text";
    protected const string PATH_Label_ok = "btn_left_text_Label";
    protected const string PATH_Label_cancel = "btn_right_text_Label";
    protected const string PATH_boxcollider = "boxCollider";

    public string methodName = "dialogBtn";
    public GameObject delegateObj;

    protected UISlicedSprite _base = null;
    protected UILabel _message = null;
    protected UILabel _title = null;
    protected UISprite _ok = null;
    protected UISprite _cancel = null;
    protected UILabel _ok_Label = null;
    protected UILabel _cancel_Label = null;
    /// <summary>
    /// Sized from the Label enum minus one, so with none, ok and cancel it holds two slots, indexed
    /// by Label.ok (0) and Label.cancel (1); none has no slot.
    /// </summary>
    protected UISprite[] _label = new UISprite[Enum.GetNames(typeof(Label)).Length - 1];

    /// <summary>
    /// Layout captured once in awake: the dialog's own position and scale, the window's scale, and
    /// each button's position (zero when that button is absent). setResize and the two-button
    /// layout in setOpen build on these values.
    /// </summary>
    protected BaseDialog.Origin _origin;
    protected string _closeMethodName = string.Empty;
    protected bool _closed = false;
    protected bool _open = false;
    /// <summary>
    /// Vertical spacing used when a subclass sizes the window: margin above the title, gap from
    /// title to message, gap from message to buttons, and margin below the buttons.
    /// </summary>
    protected float marginTop = 20.0f;
    protected float space1 = 20.0f;
    protected float space2 = 50.0f;
    protected float marginBottom = 20.0f;
    protected GameObject _boxCollider;
    protected TweenScale _tweenScale = null;

    public enum Label
    {
        none = -1,
        ok = 0,
        cancel
    }
    protected struct Origin
    {
        public Vector3 position;
        public Vector3 scale;
        public Vector3 window;
        public Vector3 ok;
        public Vector3 cancel;
    }
    public enum Pivot
    {
        Center = 0,
        Left
    }

    /// <summary>
    /// Must run before any other member, since every widget field stays null until then. Walks
    /// every transform under obj, including obj itself; this overload skips inactive objects. It
    /// caches the component on each object whose name matches a PATH constant, and with duplicate
    /// names the last one visited wins. _base must be found, because its scale is read below
    /// without a check.
    /// </summary>
    protected void awake(GameObject obj)
    {
        Transform[] trans = obj.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trans)
        {
            switch (tran.name)
            {
                case PATH_ok:
                    _ok = tran.gameObject.GetComponent<UISprite>();
                    break;
                case PATH_cancel:
                    _cancel = tran.gameObject.GetComponent<UISprite>();
                    break;
                case PATH_base:
                    _base = tran.gameObject.GetComponent<UISlicedSprite>();
                    break;
                case PATH_title:
                    _title = tran.gameObject.GetComponent<UILabel>();
                    break;
                case PATH_message:
                    _message = tran.gameObject.GetComponent<UILabel>();
                    break;
                case PATH_Label_ok:
                    _ok_Label = tran.gameObject.GetComponent<UILabel>();
                    break;
                case PATH_Label_cancel:
                    _cancel_Label = tran.gameObject.GetComponent<UILabel>();
                    break;
                case PATH_text_ok:
                    _label[(int)BaseDialog.Label.ok] = tran.gameObject.GetComponent<UISprite>();
                    break;
                case PATH_text_cancel:
                    _label[(int)BaseDialog.Label.cancel] = tran.gameObject.GetComponent<UISprite>();
                    break;
                case PATH_boxcollider:
                    _boxCollider = tran.gameObject;
                    break;
            }
        }

        _origin.position = this.transform.localPosition;
        _origin.scale = this.transform.localScale;
        _origin.window = _base.transform.localScale;
        _origin.ok = _ok != null ? _ok.transform.localPosition : new Vector3(0.0f, 0.0f, 0.0f);
        _origin.cancel = _cancel != null ? _cancel.transform.localPosition : new Vector3(0.0f, 0.0f, 0.0f);
        // Caches the TweenScale on obj that startScale later configures.
        _tweenScale = RaldanoUtility.addComponentOnce<TweenScale>(obj);

        _closed = false;
        _open = false;
    }
    private void button(GameObject obj)
    {
        print("button:" + obj.name);
    }
    /// <summary>
    /// Places one button caption and fills its text. idx picks the button and the text key, while
    /// label picks which caption object moves, so label must be 0 or 1. The caption takes the
    /// button's x, and its y minus 6, but keeps its own z; e.g. a button at (0, -100) puts the
    /// caption at (0, -106).
    /// </summary>
    protected void setLaabel(int idx, int label)
    {
        UISprite[] btns = new UISprite[] { _ok, _cancel };
        UILabel[] btnLabels = new UILabel[] { _ok_Label, _cancel_Label };
        string[] dialog_texts = new string[] { "DIA_btn_text00", "DIA_btn_text01"};

        // 位置調整
        Vector3 pos = btns[idx].transform.localPosition;
        pos.y = btns[idx].transform.localPosition.y - 6.0f;
        pos.z = btnLabels[label].transform.localPosition.z;
        btnLabels[label].transform.localPosition = pos;

        RaldanoHelper.setActive(btnLabels[label].gameObject, true);
        btnLabels[label].text = Share.get().dataTableManager.GetString(dialog_texts[idx]);
    }
    /// <summary>
    /// Only the window height changes; width and depth come from the scale recorded in awake.
    /// </summary>
    protected void setResize(float height)
    {
        _base.transform.localScale = new Vector3(_origin.window.x, height, _origin.window.z);
    }
    /// <summary>
    /// Opens a dialog with button layout. The button and caption objects are switched on first so
    /// that GetComponentsInChildren, which skips inactive objects here, reaches every
    /// UIButtonMessage. Each one is pointed at delegateObj, or at this object when that is null,
    /// with methodName. All four objects are then hidden, and only the buttons counted below are
    /// shown again.
    /// </summary>
    protected void setOpen(GameObject obj, GameObject delegateObj, string methodName, Label ok, Label cancel)
    {
        int count = 0;

        _closed = false;
        _open = true;

        RaldanoHelper.setActive(obj, true);

        RaldanoNGUIUtility.setBoxColliderInChildren(obj, true);
        RaldanoHelper.setActive(_ok.gameObject, true);
        RaldanoHelper.setActive(_cancel.gameObject, true);
        RaldanoHelper.setActive(_ok_Label.gameObject, true);
        RaldanoHelper.setActive(_cancel_Label.gameObject, true);
         
        Transform[] trans = obj.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trans)
        {
            if (tran.gameObject.GetComponent<UIButtonMessage>() != null)
            {
                RaldanoNGUIUtility.setButtonMessage(tran.gameObject, delegateObj == null ? this.gameObject : delegateObj, methodName);
            }
        }

        RaldanoHelper.setActive(_ok.gameObject, false);
        RaldanoHelper.setActive(_cancel.gameObject, false);
        RaldanoHelper.setActive(_ok_Label.gameObject, false);
        RaldanoHelper.setActive(_cancel_Label.gameObject, false);

        // count is how many of ok and cancel are not none; with zero, no button is shown.
        if (ok != BaseDialog.Label.none) count++;
        if (cancel != BaseDialog.Label.none) count++;

        switch (count)
        {
            // A single button is centred on the window's x and sits marginBottom above its lower
            // edge. E.g. window y 0, height 300, button height 60 and margin 20 give y = 0 - 150 +
            // 30 + 20 = -100. The window must already have its final height from setResize.
            case 1:
                _ok.transform.localPosition = new Vector3(
                    _base.transform.localPosition.x,
                    _base.transform.localPosition.y - _base.transform.localScale.y / 2.0f + _ok.transform.localScale.y / 2.0f + marginBottom,
                    _ok.transform.localPosition.z);
                setLaabel((int)BaseDialog.Label.ok, (int)ok);
                RaldanoHelper.setActive(_ok.gameObject, true);
                break;
            // Two buttons keep the x positions recorded in awake and share the same bottom-aligned
            // y.
            case 2:
                _ok.transform.localPosition = new Vector3(
                    _origin.ok.x,
                    _base.transform.localPosition.y - _base.transform.localScale.y / 2.0f + _ok.transform.localScale.y / 2.0f + marginBottom,
                    _ok.transform.localPosition.z);
                _cancel.transform.localPosition = new Vector3(
                    _origin.cancel.x,
                    _base.transform.localPosition.y - _base.transform.localScale.y / 2.0f + _cancel.transform.localScale.y / 2.0f + marginBottom,
                    _cancel.transform.localPosition.z);
                setLaabel((int)BaseDialog.Label.ok, (int)ok);
                setLaabel((int)BaseDialog.Label.cancel, (int)cancel);
                RaldanoHelper.setActive(_ok.gameObject, true);
                RaldanoHelper.setActive(_cancel.gameObject, true);
                break;
        }

        this.delegateObj = delegateObj;
        Utility.dialogBg(true);
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_008);
    }
    /// <summary>
    /// Opens without touching buttons or captions: it only sets the flags, activates obj, routes
    /// every active UIButtonMessage to delegateObj or this object, enables colliders and shows the
    /// shared background.
    /// </summary>
    protected void setOpenLite(GameObject obj, GameObject delegateObj, string methodName)
    {
        _closed = false;
        _open = true;
        this.delegateObj = delegateObj;
        RaldanoHelper.setActive(obj, true);

        Transform[] trans = obj.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trans)
        {
            if (tran.gameObject.GetComponent<UIButtonMessage>() != null)
            {
                RaldanoNGUIUtility.setButtonMessage(tran.gameObject, delegateObj == null ? this.gameObject : delegateObj, methodName);
            }
        }

        this.delegateObj = delegateObj;
        RaldanoNGUIUtility.setBoxColliderInChildren(obj, true);

        Utility.dialogBg(true);
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_008);
    }
    /// <summary>
    /// Snaps the scale to from, then tweens to to over duration seconds. The easing and finish
    /// callback are set on the TweenScale cached in awake, so methodName is sent to delegateObj
    /// when the tween ends.
    /// </summary>
    protected void startScale(float duration, Vector3 from, Vector3 to, UITweener.Method tween, GameObject delegateObj, string methodName)
    {
        this.transform.localScale = from;
        TweenScale.Begin(this.gameObject, duration, to);
        _tweenScale.method = tween;
        _tweenScale.eventReceiver = delegateObj;
        _tweenScale.callWhenFinished = methodName;
    }

    /// <summary>
    /// Meant for the button callback: true only when the clicked object has exactly the left
    /// button's name.
    /// </summary>
    public bool isOK(GameObject obj)
    {
        return obj.name == PATH_ok ? true : false;
    }
    public bool isCancel(GameObject obj)
    {
        return obj.name == PATH_cancel ? true : false;
    }
    /// <summary>
    /// _closed becomes true only in a subclass's closed handler after the closing tween ends;
    /// awake, setOpen and setOpenLite reset it to false.
    /// </summary>
    public bool isClosed()
    {
        return _closed;
    }
    /// <summary>
    /// _open stays true from setOpen or setOpenLite until the closing tween has finished, not
    /// merely until close is called.
    /// </summary>
    public bool isOpen()
    {
        return _open;
    }
    public void setTitle(string str)
    {
        _title.text = str;
    }
    public void setMessage(string str)
    {
        _message.text = str;
    }
    public GameObject ok()
    {
        return _ok.gameObject;
    }
    public GameObject cancel()
    {
        return _cancel.gameObject;
    }
}
