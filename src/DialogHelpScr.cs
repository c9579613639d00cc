/*
 * Shows a help dialog whose message sits inside a clipped, draggable panel. Awake caches the
 * panel. open wires the buttons, resets the scroll, sets the texts, positions the title and shifts
 * the panel, then scales the dialog up. opened, which runs after the tween, places the message
 * using the same offset. closed resets the scroll again after hiding, so the next open starts from
 * a reset position.
 */
using UnityEngine;

public class DialogHelpScr : BaseDialog
{
	private const string PATH_panel = "panel";
	private const string PATH_grid = "grid";
	
	private UIPanel _panel;
	private string _copy;
	
	private GameObject _panelObj;
	void Awake()
	{
		awake(gameObject);
		foreach(Transform c in gameObject.GetComponentsInChildren<Transform>()){
			switch(c.name){
			case PATH_panel:
				_panel = c.gameObject.GetComponent<UIPanel>();
				// _panelObj is the same object as the panel, and it is used for the
				// UIDraggablePanel lookups.
				_panelObj = c.gameObject.GetComponent<Transform>().gameObject;
				break;
			case PATH_grid:
				break;
			}
		}
		RaldanoHelper.setActive(gameObject, false);
	}
	
	public void open(string title, string message, GameObject delegateObj, string methodName)
	{
		// Open
		setOpenLite(gameObject, delegateObj, methodName);
		
		_panelObj.GetComponent<UIDraggablePanel> ().ResetPosition ();
		
		_title.text = title;
		_message.text = message;
		
		
		float titleHeight = _title.getLineCount() * _title.transform.localScale.y;
		
		
		_title.transform.localPosition = new Vector3
			(
			 	_title.transform.localPosition.x,
			 	_base.transform.localPosition.y + _base.transform.localScale.y / 2 - titleHeight / 2 - marginTop,
			 	_title.transform.localPosition.z
		 	);
		
		UIDraggablePanel clip = _panel.GetComponent<UIDraggablePanel>();
		// The move is the negated gap between the panel's y and half the clip height. For example,
		// a panel y of 50 and a clip height of 300 give -(50 - 150) = +100.
		clip.MoveRelative(new Vector3(0,-(_panel.transform.localPosition.y - _panel.clipRange.w/2),0));
		

		
		_ok_Label.text = Share.get().dataTableManager.GetString("DIA_btn_text00");
		
		RaldanoHelper.setActive(_message.gameObject, true);
		
		
		startScale(0.2f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), UITweener.Method.EaseIn, gameObject, "opened");
	}
	private void opened()
	{
		
		// Uses the same offset as the panel move in open, so in that example the message lands at
		// y 100. This happens only after the scale tween, so the message keeps its earlier
		// position while the dialog grows.
		_message.transform.localPosition = new Vector3 
			(
				_message.transform.localPosition.x,
				0-( _panel.transform.localPosition.y - _panel.clipRange.w / 2),
				_message.transform.localPosition.z
			);
		RaldanoHelper.setActive(_message.gameObject, true);
	}
	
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
		UIDraggablePanel clip = _panel.GetComponent<UIDraggablePanel>();
		clip.MoveRelative(new Vector3(0,0,0));
		
		_closed = true;
		_open = false;
		RaldanoHelper.setActive(gameObject, false);
		if(delegateObj != null && _closeMethodName.Length > 0)
			delegateObj.SendMessage(_closeMethodName);
		
		// The scroll is reset after the dialog is hidden and after the callback has been sent.
		_panelObj.GetComponent<UIDraggablePanel>().ResetPosition();
		
		Utility.dialogBg(false);
	}
}
