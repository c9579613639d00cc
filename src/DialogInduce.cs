/*
 * Shows a pop-up with an image, a title, body text and two buttons whose clicks go straight to the
 * caller's methods. open activates it, picks a type, loads the image, fills the texts, wires both
 * buttons and starts a bounce-in scale together with a fade, and close runs the reverse. Its own
 * startScale animates the inner menu object rather than the root and names the method the tween
 * calls when it finishes, so opened and closed run as callbacks.
 */
using UnityEngine;
using System.Collections;

public class DialogInduce : BaseDialog
{
	// GetInduce() values
	public class Induce { public const int MONSTER_SCOUT = 0; }
	private FadeOut _fadeOut;
	private TweenScale _induce;
	private int _induceType;
	
	public UITexture _textureInduce;
	
	/// <summary>
	/// The tween and the fade are found by child name. If either is missing, open and close throw
	/// on first use.
	/// </summary>
	void Awake()
	{
		foreach(Transform c in gameObject.GetComponentsInChildren<Transform>()){
			switch(c.name){
			case "menu_induce":
				_induce = c.gameObject.GetComponent<TweenScale>();
				break;
			case "FadeOutInduce":
				_fadeOut = c.gameObject.GetComponent<FadeOut>();
				break;
			}
		}
		gameObject.SetActive(false);
	}
	
	public void open(GameObject delegateObj, string methodNameOk, string methodNameCancel)
	{
		gameObject.SetActive(true);
		
		_induceType = GetInduceType();
		InduceImageLoad();
		SetMenuText();
		
		// The OK and cancel buttons get separate methods on delegateObj, with no fallback to this
		// dialog when delegateObj is null.
		UIButtonMessage buttonMessageOk = _induce.gameObject.transform.FindChild(PATH_ok).GetComponent<UIButtonMessage>();
		buttonMessageOk.target = delegateObj;
		buttonMessageOk.functionName = methodNameOk;
		
		UIButtonMessage buttonMessageCancel = _induce.gameObject.transform.FindChild(PATH_cancel).GetComponent<UIButtonMessage>();
		buttonMessageCancel.target = delegateObj;
		buttonMessageCancel.functionName = methodNameCancel;
		
		startScale(0.5f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), UITweener.Method.BounceIn, gameObject, "opened");
		_fadeOut.StartFade(true,null, string.Empty);
	}
	private void opened()
	{
	}
	
	/// <summary>
	/// Fetches an image over HTTP with WWW and, on success, assigns it to _textureInduce. On
	/// failure it only prints the address.
	/// </summary>
	private IEnumerator InduceImageDownload()
	{
		string imageURL = "http://banner-host.example/image/etc/banner_popup_01.png";
		WWW ping = new WWW( imageURL );
		yield return ping;
		
		if ( string.IsNullOrEmpty( ping.error ) ) {
			_textureInduce.mainTexture = ping.texture;
		} else {
			print( "Not Found : " + imageURL );
		}
	}
	
	private void InduceImageLoad()
	{
		// The image is looked up by key through Utility.SetEventTexture rather than downloaded.
		string imageURL = "banner_popup_01";
		Utility.SetEventTexture(_textureInduce,imageURL);
	}
	
	/// <summary>
	/// Returns 0 as written, so SetMenuText takes its first branch.
	/// </summary>
	private int GetInduceType()
	{
		int type = 0;

		return type;
	}
	
	private void SetMenuText()
	{
		
		_induce.transform.FindChild("label_title").GetComponent<UILabel>().text 
			= Share.get().dataTableManager.GetString("banner_popup_title");
		
		if(_induceType == 0 ){//通知1
			_induce.transform.FindChild("label_text1").GetComponent<UILabel>().text 
				= Share.get().dataTableManager.GetString("banner_popup_content_01");
			_induce.gameObject.transform.FindChild(PATH_ok).FindChild("label_btn_left").GetComponent<UILabel>().text 
				= Share.get().dataTableManager.GetString("DIA_btn_text08");
			_induce.gameObject.transform.FindChild(PATH_cancel).FindChild("label_btn_right").GetComponent<UILabel>().text  
				= Share.get().dataTableManager.GetString("GACHA_05000_right");
		}else{//通知2
			_induce.transform.FindChild("label_text1").GetComponent<UILabel>().text 
				= Share.get().dataTableManager.GetString("banner_popup_content_01");
			_induce.gameObject.transform.FindChild(PATH_ok).FindChild("label_btn_left").GetComponent<UILabel>().text 
				= Share.get().dataTableManager.GetString("DIA_btn_text08");
			_induce.gameObject.transform.FindChild(PATH_cancel).FindChild("label_btn_right").GetComponent<UILabel>().text  
				= Share.get().dataTableManager.GetString("GACHA_05000_right");
		}
	}
	
	/// <summary>
	/// Returns the type picked by the last open. Before any open it is 0, the field default.
	/// </summary>
	public int GetInduce()
	{
		return _induceType;
	}
	
	/// <summary>
	/// Hides the inherited startScale for calls made in this class. It snaps the menu to from,
	/// tweens it to to, then sets the easing and the completion receiver and method on the same
	/// TweenScale.
	/// </summary>
	private void startScale(float duration, Vector3 from, Vector3 to, UITweener.Method tween, GameObject delegateObj, string methodName)
	{
		_induce.transform.localScale=from;
		
		TweenScale.Begin(_induce.gameObject, duration, to);
		_induce.method = tween;
		_induce.eventReceiver = delegateObj;
		_induce.callWhenFinished = methodName;
	}
	
	public void close()
	{
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
		startScale(0.5f, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.001f, 0.001f, 1.0f), UITweener.Method.EaseInOut, gameObject, "closed");
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);
		// The fade runs in reverse alongside the shrink. closed then hides the root and clears the
		// shared background.
		_fadeOut.StartFade(false, null,string.Empty);
	}
	
	private void closed()
	{
		RaldanoHelper.setActive(gameObject, false);
		Utility.dialogBg(false);
	}
}
