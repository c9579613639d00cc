// Stand-in for the NGUI 2.x controls (UIButton, UIImageButton, UIButtonMessage, UIButtonScale, UIInput, UICheckbox,
// UISlider, UIScrollBar, UIPopupList): they keep their state; UIButtonMessage sends its message on the NGUI events.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	// Shows the button enabled (white) or disabled (grey) on the widgets of its object.
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		foreach (UIWidget w in GetComponents<UIWidget>()) w.color = shouldBeEnabled ? Color.white : Color.grey;
	}
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite;
	[SerializeField] bool mEnabled = true;

	// A disabled button takes no touches: its collider is off.
	public bool isEnabled
	{
		get { Collider c = collider; return c != null ? c.enabled : mEnabled; }
		set { mEnabled = value; Collider c = collider; if (c != null) c.enabled = value; }
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease, OnDoubleClick }
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }

	// To target (this object when none), with this button's object as the argument.
	void Send()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// Scales the button while pressed; here it only keeps its enabled state.
public class UIButtonScale : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	public UILabel label;	// shows what is typed, as NGUI's input does
	[SerializeField] string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; if (label != null) label.text = mText; } }
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
	void OnClick() { isChecked = !isChecked; }
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;
	public float sliderValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mValue;
	public float scrollValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIPopupList : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
	[SerializeField] string mSelection = "";
	GameObject mChild;

	// A click opens the list under the popup, a label for each item; a click on one chooses it and closes the list.
	void OnClick()
	{
		if (mChild != null) { Destroy(mChild); return; }
		mChild = new GameObject("Drop-down List");
		mChild.transform.parent = transform;
		foreach (string item in items)
		{
			GameObject g = new GameObject(item);
			g.transform.parent = mChild.transform;
			g.AddComponent<UILabel>().text = item;
			g.AddComponent<UIPopupListItem>().list = this;
		}
	}
	internal void Choose(string item) { Destroy(mChild); selection = item; }

	// A new selection is sent to eventReceiver as functionName.
	public string selection
	{
		get { return mSelection; }
		set
		{
			if (mSelection == value) return;
			mSelection = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, mSelection, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// An open list's item: a click chooses it.
public class UIPopupListItem : MonoBehaviour
{
	internal UIPopupList list;
	void OnClick() { list.Choose(name); }
}
