/*
 * Shows a dialog with only a title and an OK button and does no layout, so every child keeps its
 * scene position. open scales it up and close shrinks it. closed hides it and sends the stored
 * message to the delegate if a method was named.
 */
using UnityEngine;

public class DialogHelpPic : BaseDialog
{
	void Awake()
	{
		awake(gameObject);
		foreach(Transform c in gameObject.GetComponentsInChildren<Transform>()){
			switch(c.name){
			case "pic00":
				break;
			}
		}
		RaldanoHelper.setActive(gameObject, false);
	}
	
	public void open(string title, GameObject delegateObj, string methodName)
	{
		_title.text = title;
		_ok_Label.text = Share.get().dataTableManager.GetString("DIA_btn_text00");
		// Open
		setOpenLite(gameObject, delegateObj, methodName);
		startScale(0.2f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), UITweener.Method.EaseIn, gameObject, "opened");
	}
	private void opened()
	{
	}
	
	/// <summary>
	/// Leaving methodName empty means closed sends no message.
	/// </summary>
	public void close(string methodName = "")
	{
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
