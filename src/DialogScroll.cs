/*
 * A scrollable message dialog built on BaseDialog. Awake finds the message label and the clipping
 * panel, sets the button captions and hides the object, so it must run before open. open fills in
 * the title and message, places the title, shifts the scroll panel and scales the dialog in; the
 * tween then calls opened by name. close disables input and scales the dialog out; closed then
 * hides it and sends the stored method name to delegateObj.
 */
using UnityEngine;


public class DialogScroll : BaseDialog
{

	public DialogScroll (){
	}

	/// <summary>
	/// スクロールパネルのpath
	/// </summary>
	private const string PATH_panel = "panel";

	/// <summary>
	/// スクロールパネル
	/// </summary>
	private UIPanel _panel;

	/// <summary>
	/// 説明文コピー
	/// </summary>
	private string _copy;

	private void Awake()
	{
		awake(this.gameObject);
		_message = this.transform.Find("panel/grid/text").GetComponent<UILabel>();
		{
			Transform[] trList = this.gameObject.GetComponentsInChildren<Transform>();
			foreach( Transform tr in trList )
			{
				switch( tr.name ){
			
				// If several active children are named "panel", the last one visited wins.
				case PATH_panel:
					_panel = tr.gameObject.GetComponent<UIPanel>();
					break;

				}
			}
		}

		//テキスト初期化
		InitText_DialogScroll();
		RaldanoHelper.setActive(this.gameObject,false);
	}

	/// <summary>
	/// オープン
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="delegateObj">Delegate object.</param>
	/// <param name="methodName">Method name.</param>
	public void open( string title, string message, GameObject delegateObj, string methodName) {
		open( title, message, delegateObj, methodName, Label.ok, Label.cancel);
	}

	public void open( string title, string message, GameObject delegateObj, string methodName, Label ok ) {
		// The single-button form passes Label.none as the cancel label.
		open (title, message, delegateObj, methodName, ok, Label.none);
	}
	
	public void open( string title, string message, GameObject delegateObj, string methodName, Label ok, Label cancel) {

		setOpen(this.gameObject, delegateObj, methodName, ok, cancel);

		//メッセージ
		_title.text = title;
		_message.text = message;

		//タイトル高さ調整
		float adjustTitleY = _title.getLineCount() * _title.transform.localScale.y;
		float adjustMessageY = _message.getLineCount() * _message.transform.localScale.y;

		//位置調整
		_title.transform.localPosition = new Vector3( _title.transform.localPosition.x
		                                             , _base.transform.localPosition.y + _base.transform.localScale.y / 2.0f - adjustTitleY / 2.0f - marginTop
		                                             , _title.transform.localPosition.z );

		UIDraggablePanel drag = _panel.GetComponent<UIDraggablePanel>();
		// This scrolls by −(panel y − clip height / 2). For example, with panel y 100 and clip
		// height 300 it moves by +50.
		drag.MoveRelative( new Vector3( 0, - ( _panel.transform.localPosition.y - _panel.clipRange.w / 2.0f), 0) );

		RaldanoHelper.setActive(_message.gameObject,true);

		// The tween starts at 0.001 rather than 0. It calls "opened" on this object by name, so
		// renaming that method breaks the callback.
		startScale(0.2f, new Vector3(0.001f,0.001f,1f), new Vector3(1f,1f,1f), UITweener.Method.EaseIn, this.gameObject, "opened");
	}

	/// <summary>
	/// オープン完了
	/// </summary>
	private void opened(){

		RaldanoHelper.setActive(_message.gameObject,true);

		_panel.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	/// <summary>
	/// クローズ
	/// </summary>
	public void close(string methodName = "")
	{
		RaldanoHelper.setActive(_message.gameObject,false);

		//消えるから非インタラクティブ化
		RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject,false);
		
		// "closed" is called by name once the 0.3-second shrink ends.
		startScale(0.3f, new Vector3(1f,1f,1f), new Vector3(0.001f,0.001f,1f), UITweener.Method.EaseInOut, this.gameObject, "closed");

		//メソッド名記憶	
		_closeMethodName = methodName;

		//se
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);
	}

	/// <summary>
	/// クローズ完了
	/// </summary>
	private void closed(){

		UIDraggablePanel drag = _panel.GetComponent<UIDraggablePanel>();
		drag.MoveRelative( new Vector3( 0, 0, 0) );

		_closed = true;
		_open = false;
		RaldanoHelper.setActive(this.gameObject,false);

		// With the default empty name, no message is sent. RequireReceiver makes Unity log an
		// error if no receiver handles the name.
		if ( delegateObj != null && _closeMethodName.Length != 0 ){
			delegateObj.SendMessage(_closeMethodName, SendMessageOptions.RequireReceiver);
		}

		Utility.dialogBg(false);
	}

	/// <summary>
	/// テキスト初期化
	/// </summary>
	private void InitText_DialogScroll(){
		// The button captions come from data table keys, located through PATH constants inherited
		// from BaseDialog.
		this.gameObject.transform.FindChild(PATH_Label_ok).GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("DIA_btn_text00");
		this.gameObject.transform.FindChild(PATH_Label_cancel).GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("DIA_btn_text01");
	}
}
