/*
 * Shows a warning dialog with a count inserted into a localized message, and three buttons whose
 * names let a caller tell which one was pressed. Awake sets the fixed localized texts and button
 * labels and hides the dialog. open fills in the count, plays a sound and scales the dialog in.
 * close and closed shrink it, hide it and send the stored method name to the delegate.
 */
using UnityEngine;

public class DialogOver : BaseDialog
{
	UILabel _textOver2;
	
	const string PATH_box      = "btn_center";
	const string PATH_sell     = "btn_left";
	const string PATH_gousei   = "btn_right";
	
	void Awake()
	{
		awake(gameObject);
		
		string sName = null;
		Transform[] children = gameObject.GetComponentsInChildren<Transform>();		// 自分含めた子供を取得
		
		// The title and the first message line get their localized text here, once, during Awake.
		foreach (Transform child in children)										// 子供からそれぞれコンポーネント取得
		{
			sName = child.name;
			switch (sName)															// 子供か親の名前
			{
			case "text_over2":
				_textOver2 = child.gameObject.GetComponent<UILabel>();
				break;
				
			case PATH_title:	child.gameObject.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("DLG_overflow1");			break;		// 日本語
			case "text_over":	child.gameObject.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("DLG_overflow3");			break;		// 日本語
			}
		}
		
		_origin.ok = _origin.cancel;
		
		// テキストの設定
		InitText_DialogOver();

		RaldanoHelper.setActive(gameObject, false);
	}
	
	// 表示開始
	public void open(int num, GameObject delegateObj, string methodName)
	{
		setOpenLite(gameObject, delegateObj, methodName);
		
		// The count goes in front of the localized text, for example 5 followed by the
		// DLG_overflow2 string.
		_textOver2.text = string.Empty + num + Share.get().dataTableManager.GetString("DLG_overflow2");
		
		startScale(0.5f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1f, 1f, 1f), UITweener.Method.BounceIn, gameObject, "opened");
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
	}
	
	// 開いたあとに呼び出される
	void opened()
	{
	}
	
	// 閉じる
    public void close(string methodName = "")
	{
		// The method name is stored and used only in closed, once the tween has ended.
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);							// ダイアログ配下のBoxColliderを全部false
		startScale(0.5f, new Vector3(1, 1, 1), new Vector3(0.001f, 0.001f, 1), UITweener.Method.EaseInOut, gameObject, "closed");
		_closeMethodName = methodName;
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);						// キャンセルSE
	}
	
	void closed()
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
	/// These checks compare the name of the pressed object with the button names, for callers
	/// handling a button message.
	/// </summary>
	public bool isBox(GameObject obj)
	{
		return obj.name == PATH_box ? true : false;
	}
	
	public bool isSell(GameObject obj)
	{
		return obj.name == PATH_sell ? true : false;
	}
	
	public bool isGousei(GameObject obj)
	{
		return obj.name == PATH_gousei ? true : false;
	}

	private void InitText_DialogOver()
	{
				
		// FindChild returns null when a path is missing, so each of these lines throws if the
		// expected label is absent.
		gameObject.transform.FindChild ( PATH_box + "_text_Label" ).GetComponent<UILabel> ().text =Share.get().dataTableManager.GetString("DIA_btn_text07");							//「箱VSに戻る」
		gameObject.transform.FindChild ( PATH_Label_ok ).GetComponent<UILabel> ().text = Share.get().dataTableManager.GetString("DIA_btn_text09");																						//「売却」
		gameObject.transform.FindChild ( PATH_Label_cancel ).GetComponent<UILabel> ().text = Share.get().dataTableManager.GetString("DIA_btn_text08");																						//「合成」
	}
}
