/*
 * Shows a three-button dialog with left, center and right buttons that take the place of the base
 * OK and Cancel buttons. Awake caches the button sprites by child name, writes default labels and
 * hides the dialog. open lays out the title and message, resizes the frame, points every button at
 * one callback method, relabels the buttons from data-table keys and scales the dialog up. close
 * shrinks it, and closed, the completion method handed to startScale, hides it and can send a
 * named message to the delegate that open saved.
 */
using UnityEngine;

public class DialogGacha : BaseDialog
{
	private const string PATH_left = "btn_left";
	private const string PATH_left_text = "btn_left_text";
	private const string PATH_center = "btn_center";
	private const string PATH_center_text = "btn_center_text";
	private const string PATH_right = "btn_right";
	private const string PATH_right_text = "btn_right_text";
	private const string PATH_text_ng = "text_ng";

	private UISprite left ;
	private UISprite left_text ;
	private UISprite center ;
	private UISprite center_text ;
	private UISprite right ;
	private UISprite right_text ;
	

	/// <summary>
	/// Children are matched by exact name, so a renamed child leaves its field null, and open then
	/// throws when it reaches left, center or right.
	/// </summary>
	void Awake()
	{
		awake(gameObject);
		// テキストアタッチ
		foreach(Transform c in gameObject.GetComponentsInChildren<Transform>()){
			switch(c.name){
			case PATH_left:
				left = c.gameObject.GetComponent<UISprite>();
				break;
			case PATH_left_text:
				left_text = c.gameObject.GetComponent<UISprite>();
				break;
			case PATH_center:
				center = c.gameObject.GetComponent<UISprite>();
				break;
			case PATH_center_text:
				center_text = c.gameObject.GetComponent<UISprite>();
				break;
			case PATH_right:
				right = c.gameObject.GetComponent<UISprite>();
				break;
			case PATH_right_text:
				right_text = c.gameObject.GetComponent<UISprite>();
				break;
			}
		}
		// Default labels are written before the dialog is hidden, and setOpenGacha later
		// overwrites them with the caller's keys.
		InitText_DialogGacha ();
		RaldanoHelper.setActive(gameObject, false);
	}
	
	public void open(string title, string message, GameObject delegateObj, string methodName, string btnL, string btnC, string btnR)
	{
		_title.text = title;
		_message.text = message;
		// Each height is the line count times the label's vertical scale, and the message adds 3
		// per line. Example: a two-line title at scale 30 gives 60, and that is halved to 30 when
		// the title string is empty.
		float titleHeight = _title.getLineCount() * _title.transform.localScale.y;
		float messageHeight = _message.getLineCount() * (_message.transform.localScale.y + 3);
		if(title.Length == 0) titleHeight /= 2;
		// The frame height stacks the margins, both text blocks and the OK button height, and the
		// center button's height is added on top of that.
		setResize(marginTop + titleHeight + space1 + messageHeight + space2 + _ok.transform.localScale.y + marginBottom + center.transform.localScale.y);
		// Places the title block below the top edge of the base. With the base at y 0 and height
		// 400, titleHeight 60 and marginTop 20, y = 0 + 200 - 30 - 20 = 150.
		_title.transform.localPosition = new Vector3
			(
			 _title.transform.localPosition.x,
			 _base.transform.localPosition.y + _base.transform.localScale.y / 2 - titleHeight / 2 - marginTop,
			 _title.transform.localPosition.z
			 );
		// The message is placed relative to the title's new y, so the title must be positioned
		// first: 150 - 60 - space1 in the example above.
		_message.transform.localPosition = new Vector3
			(
			 _message.transform.localPosition.x,
			 _title.transform.localPosition.y - titleHeight - space1,
			 _message.transform.localPosition.z
			 );
		setOpenGacha(this.gameObject, delegateObj, methodName, btnL, btnC, btnR);
		RaldanoHelper.setActive(_message.gameObject, true);
		startScale(0.2f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), UITweener.Method.EaseIn, gameObject, "opened");
		Utility.dialogBg(true);
	}
	private void setOpenGacha(GameObject obj, GameObject delegateObj, string methodName, string btnL, string btnC, string btnR)
	{
		_closed = false;
		_open = true;
		RaldanoHelper.setActive(obj, true);
		RaldanoNGUIUtility.setBoxColliderInChildren(obj, true);

		RaldanoHelper.setActive(_ok.gameObject, false);
		RaldanoHelper.setActive(_cancel.gameObject, false);
		RaldanoHelper.setActive(left.gameObject, true);
		RaldanoHelper.setActive(center.gameObject, true);
		RaldanoHelper.setActive(right.gameObject, true);
		
		// Every child that carries UIButtonMessage gets the same method name. A null delegateObj
		// falls back to this dialog, and the buttons can then be told apart only by object name.
		foreach(Transform t in obj.GetComponentsInChildren<Transform>())
		{
			if(t.gameObject.GetComponent<UIButtonMessage>() != null)
			{
				RaldanoNGUIUtility.setButtonMessage
					(
					 t.gameObject,
					 delegateObj == null ? gameObject : delegateObj,
					 methodName
				);
			}
		}
		print ("LEFT  = " + btnL);
		print ("CENTER = " + btnC);
		print ("RIGHT = " + btnR);
		
		// The left key is written to the label at PATH_Label_ok and the right key to
		// PATH_Label_cancel. Each key is resolved through the data table rather than shown as
		// given.
		gameObject.transform.FindChild(PATH_Label_ok).GetComponent<UILabel>().text = Share.get ().dataTableManager.GetString(btnL);
		gameObject.transform.FindChild("btn_center_text_Label").GetComponent<UILabel>().text = Share.get ().dataTableManager.GetString(btnC);
		gameObject.transform.FindChild(PATH_Label_cancel).GetComponent<UILabel>().text = Share.get ().dataTableManager.GetString(btnR);
		// This keeps the raw argument, which may be null, and closed checks it before sending the
		// close message.
		this.delegateObj = delegateObj;
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_008);
		Utility.dialogBg(true);
	}
	private void opened()
	{
	}
	
	/// <summary>
	/// An empty methodName, the default, means closed sends nothing. The name is stored for closed,
	/// which startScale is given as the completion method.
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
		if(delegateObj != null && _closeMethodName.Length > 0)
			delegateObj.SendMessage(_closeMethodName);
		Utility.dialogBg(false);
	}
	/// <summary>
	/// Only the name is compared, so any object called btn_left matches, not just this dialog's
	/// button.
	/// </summary>
	public bool isLeft(GameObject obj)
	{
		return obj.name == PATH_left ? true : false;
	}
	public bool isCenter(GameObject obj)
	{
		return obj.name == PATH_center ? true : false;
	}
	public bool isRight(GameObject obj)
	{
		return obj.name == PATH_right ? true : false;
	}
	public GameObject GetCenter()
	{
		return center.gameObject;
	}
	private void InitText_DialogGacha(){
		gameObject.transform.FindChild("btn_center_text_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("DIA_btn_text01");
		gameObject.transform.FindChild(PATH_Label_ok).GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("DIA_btn_text24");
		gameObject.transform.FindChild(PATH_Label_cancel).GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("DIA_btn_text15");
	}
}
