/*
 * Shows a help dialog with a single OK button; open computes the frame height and text positions
 * from the title and message line counts before scaling it open. close shrinks the dialog, and
 * closed hides it, clears the shared background and, when both a delegate and a method name are
 * set, sends that message.
 */
using UnityEngine;

public class DialogHelp : BaseDialog
{
	void Awake()
	{
		awake(gameObject);
		RaldanoHelper.setActive(gameObject, false);
	}
	
	public void open(string title, string message, GameObject delegateObj, string methodName)
	{
		_title.text = title;
		_message.text = message;
		float titleHeight = _title.getLineCount() * _title.transform.localScale.y;
		float messageHeight = _message.getLineCount() * (_message.transform.localScale.y + 3);
		if(title.Length == 0) titleHeight /= 2;
		setResize(marginTop + titleHeight + space1 + messageHeight + space2 + _ok.transform.localScale.y + marginBottom);
		_title.transform.localPosition = new Vector3
			(
			 	_title.transform.localPosition.x,
			 	_base.transform.localPosition.y + _base.transform.localScale.y / 2 - titleHeight / 2 - marginTop,
			 	_title.transform.localPosition.z
		 	);
		_message.transform.localPosition = new Vector3
			(
			 	_message.transform.localPosition.x,
			 	_title.transform.localPosition.y - titleHeight - space1,
			 	_message.transform.localPosition.z
		 	);
		
		// Pins the OK button near the bottom edge using only the base's height, not its y. With an
		// OK height of 60 and a base height of 400, okY = 30 + 10 - 200 = -160.
		float okY = _ok.transform.localScale.y / 2 + 10 - _base.transform.localScale.y / 2;
		_ok.transform.localPosition = new Vector3(_ok.transform.localPosition.x, okY, _ok.transform.localPosition.z);
		// The label is moved to the same y so that it stays on the button.
		_ok_Label.transform.localPosition = new Vector3(_ok_Label.transform.localPosition.x, okY, _ok_Label.transform.localPosition.z);
		// The OK label text is reset from the data table on every open.
		_ok_Label.text = Share.get().dataTableManager.GetString("DIA_btn_text00");
		// Open
		setOpenLite(gameObject, delegateObj, methodName);
		RaldanoHelper.setActive(_message.gameObject, true);
		startScale(0.2f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), UITweener.Method.EaseIn, gameObject, "opened");
	}
	private void opened()
	{
	}
	
	/// <summary>
	/// No close sound is played here. An empty methodName stops closed from sending any message.
	/// </summary>
	public void close(string methodName = "")
	{
		RaldanoHelper.setActive(_message.gameObject, false);
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
		startScale(0.3f, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.001f, 0.001f, 1.0f), UITweener.Method.EaseInOut, gameObject, "closed");
		_closeMethodName = methodName;
	}
	private void closed()
	{
		_closed = true;
		_open = false;
		RaldanoHelper.setActive(gameObject, false);
		if(delegateObj != null && _closeMethodName.Length > 0)
			delegateObj.SendMessage(_closeMethodName);
		Utility.dialogBg(false);
	}
}
