/*
 * Drives a two-tab form that logs in or registers through the MelveLor SDK and reports outcomes
 * through a shared Dialog. Awake configures the SDK, subscribes the logout and register handlers,
 * logs out any existing session and puts the form on the login tab; Start then picks the dialog
 * controller. OK reads the fields, validates them and calls Login or Register, whose results
 * return through HandleOnLogin or HandleOnRegister. tabState names the tab currently shown and
 * TapSwitch flips it, so every caller relies on it toggling rather than setting a target tab.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using MelveLor;


/// <summary>
/// Log-in and register dialog for a FenroRia account; input is checked locally before any SDK call.
/// </summary>
public class DialogGToken : MonoBehaviour 
{
	private const string INPUT_ID_LABEL = "input_ID/label_id";
	private const string INPUT_PW_LABEL = "input_PW/label_PW";
	private const string INPUT_RETYPE = "input_retype";

	private const string INPUT_ID_FORM = "input_ID/form_id";
	private const string INPUT_PW_FORM = "input_PW/form_PW";
	private const string INPUT_RETYPE_FORM = "input_retype/form_retype";

	private const string ERROR_DIALOG = "Dialog_base";
	private const string ERROR_DIALOG_TITLE = "Dialog_base/text_title";
	private const string ERROR_DIALOG_TEXT = "Dialog_base/text";
	private const string DIALOG_CONTROL = "Dialog";

	private const string TAB_LOGIN = "LogIn/tab_login_Sprite";
	private const string TAB_REGISTER = "Register/tab_register_Sprite";

	private const int MAX_LIMIT_CHAR = 3;
	private const int MIN_LIMIT_CHAR = 0;

	private Dialog dialogController;
	private Top scriptTop;

	private TabState tabState; 

	private GameObject objInputRetype;
	private string id, pw, retypePW;
	private bool isDialogOpen = false;

	#region FenroRia

	/// <summary>
	/// Each value other than CUSTOM and COMMON maps to a fixed English message in ErrorDialog;
	/// CUSTOM shows the text passed in.
	/// </summary>
	private enum ERROR
	{
		CUSTOM ,
		COMMON ,
		Incorrect,
		NotEnoughField,
		ShortID,
		ShortPW,
		ShortReferralID,
		NotMatchPW,
		NotAcceptSpCha
	};

	private enum TabState : int
	{
		Login,
		Register
	};

	#endregion

	void Awake()
	{
		MelveLor.MelveLor.Instance.TYPE_DEVICE = MelveLor.Device.AndroidPhone;
		MelveLor.MelveLor.Instance.UseLiveServer = true;

		// OnRegister stays subscribed for the object's lifetime and is removed in OnDestroy;
		// OnLogin is instead added per attempt in OK.
		MelveLor.MelveLor.Instance.OnLogOut += HandleOnLogout;
		MelveLor.MelveLor.Instance.OnRegister += HandleOnRegister;

		scriptTop = GameObject.Find ("UI Root (2D)/Camera/Anchor/UIPanel/TOP/top").GetComponent<Top> ();

		objInputRetype = transform.FindChild( INPUT_RETYPE ).gameObject;

		// 로그인 되서 돌아왔을때는 로그아웃 시켜준다
		if( MelveLor.MelveLor.Instance.UserSession.HasLoggedIn ){
			MelveLor.MelveLor.Instance.LogOut();
		}

		// Setting Register and then toggling leaves the form on the login tab, with the retype
		// field hidden and the ID and password labels empty.
		tabState = TabState.Register;
		TapSwitch(); 
	}

	void Start()
	{
		// When no TOP/top object exists the dialog comes from Utility.dialog(), so this script can
		// run outside that screen.
		GameObject top = GameObject.Find( "TOP/top" );
		if( top == null )
		{
			dialogController = Utility.dialog();
		}
		else
		{	
			dialogController = top.GetComponent<Top>().GetDialog();
		}
	}

	void OnDestroy() 
	{
		if( MelveLor.MelveLor.Instance != null ){
			MelveLor.MelveLor.Instance.OnLogOut -= HandleOnLogout;
			MelveLor.MelveLor.Instance.OnRegister -= HandleOnRegister;
		}
	}

	private void disActive()
	{
		// Switching back from Register means the next activation opens on the login tab.
		if( this.tabState == TabState.Register )
		{
			this.TapSwitch();
		}

		// The tween method is reset to BounceIn, replacing the EaseOut that Cancel set for
		// closing.
		gameObject.GetComponent<UITweener>().method = UITweener.Method.BounceIn;
		gameObject.SetActive(false);
	}

	#region FenroRia

	void ErrorDialog(ERROR e)
	{
		ErrorDialog( e, null );
	}

	void ErrorDialog( string eMsg )
	{
		ErrorDialog( ERROR.CUSTOM, eMsg );
	}

	/// <summary>
	/// The ERROR-only overload passes a null message, which only CUSTOM reads.
	/// </summary>
	void ErrorDialog(ERROR e, string eMsg)
	{
		string errorMsg = string.Empty;
		switch(e)
		{
			case ERROR.Incorrect: errorMsg = "Username or Password is incorrect"; break;
			case ERROR.NotEnoughField: errorMsg = "Required field(s) is blank"; break;
			case ERROR.ShortID: errorMsg = "Username is between 3-20 characters."; break;
			case ERROR.ShortPW: errorMsg = "Password must be more than 3 characters"; break;
			case ERROR.ShortReferralID: errorMsg = "Referral Username is between 3-20 characters."; break;
			case ERROR.NotMatchPW: errorMsg = "The password and confirmation password do not match"; break;
			case ERROR.NotAcceptSpCha: errorMsg = "Username does not accept special characters"; break;
			case ERROR.CUSTOM: errorMsg = eMsg; break;
		}

		dialogController.open( "Error", errorMsg, gameObject, "DialogClose", BaseDialog.Label.ok, BaseDialog.Pivot.Center );
		// The left button label is overwritten with OK after open, so this line must follow the
		// open call.
		dialogController.transform.FindChild("btn_left_text_Label").gameObject.GetComponent<UILabel>().text = "OK";
	}
	#endregion

	/// <summary>
	/// Each case shows the other tab's UI and stores the other state, so two calls return to the
	/// start; both branches clear the ID and password labels, and only the Register branch clears
	/// the retype label.
	/// </summary>
	void TapSwitch()
	{
		switch( this.tabState )
		{
			case TabState.Login:						// Sign Up 눌렀을때
				transform.FindChild(TAB_LOGIN).GetComponent<UIImageButton>().isEnabled = true;
				transform.FindChild(TAB_REGISTER).GetComponent<UIImageButton>().isEnabled = false;
				transform.FindChild(INPUT_ID_LABEL).GetComponent<UILabel>().text = string.Empty;
				transform.FindChild(INPUT_PW_LABEL).GetComponent<UILabel>().text = string.Empty;
				objInputRetype.SetActive(true);
				objInputRetype.transform.FindChild("label_retype").GetComponent<UILabel>().text = string.Empty;
				
				this.tabState = TabState.Register;
				break;
			case TabState.Register:						// Logi In 눌렀을때
				transform.FindChild(TAB_LOGIN).GetComponent<UIImageButton>().isEnabled = false;
				transform.FindChild(TAB_REGISTER).GetComponent<UIImageButton>().isEnabled = true;
				transform.FindChild(INPUT_ID_LABEL).GetComponent<UILabel>().text = string.Empty;
				transform.FindChild(INPUT_PW_LABEL).GetComponent<UILabel>().text = string.Empty;
				objInputRetype.SetActive(false);
				this.tabState = TabState.Login;
				break;
		}
	}

	void OK()
	{
		id = transform.FindChild( INPUT_ID_FORM ).GetComponent<UIInput>().text;
		pw = transform.FindChild( INPUT_PW_FORM ).GetComponent<UIInput>().text;

		// A match means the ID holds a character outside the bracketed class; this check runs
		// before the length checks, so an empty ID passes it and is reported as a blank field.
		var regex = new Regex("[^\\w-_.]");
		if (regex.Match(id).Success)
		{
			ErrorDialog( ERROR.NotAcceptSpCha );
			return;
		}

		// Blanks are reported before short values, e.g. ID "ab" with an empty password gives
		// NotEnoughField, not ShortID.
		if( id.Length == 0 || pw.Length == 0 )
		{
			ErrorDialog( ERROR.NotEnoughField );
			return;
		}
		else if( id.Length < 3 )
		{
			ErrorDialog( ERROR.ShortID );
			return;
		}
		else if( pw.Length < 3 )
		{
			ErrorDialog( ERROR.ShortPW );
			return;
		}

		switch( this.tabState )
		{
			case TabState.Login:	// Log In

				// The login handler is attached just before each call and detaches itself when it
				// runs, so one subscription serves one attempt.
				MelveLor.MelveLor.Instance.OnLogin += HandleOnLogin;
				MelveLor.MelveLor.Instance.Login( id, pw );
				// The Connecting dialog has no button label; it stays up until a result handler
				// closes it or shows another message.
				dialogController.open(string.Empty, "Connecting...", gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center );

				break;

			case TabState.Register:	// Sign Up

				// The retype field is read only for registration, and must be filled and exactly
				// equal to pw.
				retypePW = transform.FindChild(INPUT_RETYPE_FORM).GetComponent<UIInput>().text;
				
				if( retypePW.Length == 0 )
				{
					ErrorDialog( ERROR.NotEnoughField );
					return;
				}
				else if( retypePW != pw )
				{
					ErrorDialog( ERROR.NotMatchPW );
					return;
				}

				// Only ID and password are sent; the other profile fields are empty strings and
				// gender is Other.
				MelveLor.MelveLor.Instance.Register( id, pw, string.Empty, string.Empty, string.Empty, string.Empty, Gender.Other, string.Empty );
				dialogController.open(string.Empty, "Connecting...", gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center );

				break;
		}
	}

	void Cancel()
	{
		// The tween plays backwards with EaseOut, and disActive is named to run when it finishes,
		// which deactivates the object.
		gameObject.GetComponent<UITweener>().callWhenFinished = "disActive";
		gameObject.GetComponent<UITweener>().method = UITweener.Method.EaseOut;
		gameObject.GetComponent<UITweener>().Play(false);
	}

	void DialogClose()
	{
		dialogController.close( string.Empty );
	}

	#region FenroRia
	private void HandleOnLogin(IResult result)
	{
		// Unsubscribed before the type check so a non-login result still ends this attempt's
		// subscription.
		MelveLor.MelveLor.Instance.OnLogin -= HandleOnLogin;

		var response = result as LoginResult;
		if (response == null)
			return;

		if( response.Succeeded ){		// 로그인 성공

			GTokenAnalytics.loginTracking( response.Profile.UserName );

			this.dialogController.close( string.Empty );

			// The typed ID and password are kept through RaldanoCryptography under fixed keys.
			RaldanoCryptography.SetString( "GTokenID", this.id );
			RaldanoCryptography.SetString( "GTokenPW", this.pw );

			// PushSutart is called on the Top found by path before this dialog deactivates itself.
			Top script = GameObject.Find( "TOP/top" ).GetComponent<Top>();
			script.PushSutart();
			this.disActive();
			
		}else{						// 로그인 실패

			// The SDK's failure message is shown as a CUSTOM error.
			ErrorDialog( response.Message );
		}
	}

	private void HandleOnLogout(IResult result)
	{

	}

	private void HandleOnRegister(IResult result)
	{

		var response = result as RegisterResult;
		if (response == null)
			return;
		
		if( response.Succeeded ){		// 회원 가입 성공

			// The Connecting dialog is closed before the success dialog opens with an OK button.
			GTokenAnalytics.registrationTracking( response.Profile.UserName, string.Empty );

			this.dialogController.close( string.Empty );
			this.dialogController.open( "Register","Registering Success", gameObject, "DialogClose", BaseDialog.Label.ok, BaseDialog.Pivot.Center );
			this.dialogController.transform.FindChild("btn_left_text_Label").gameObject.GetComponent<UILabel>().text = "OK";
			// Toggling from Register moves the form to the login tab and clears the ID and
			// password labels so the new account can log in.
			this.TapSwitch();
			
		}else{						// 회원 가입 실패

			ErrorDialog( response.Message );
		}
	}
	#endregion

}
