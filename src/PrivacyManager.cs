/*
 * Shows two policy pages in a UniWebView attached to Back and records the player's agreement.
 * Awake computes a bottom inset and loads the privacy page. The first Agree call loads the terms
 * page. The second removes the Privacy object, enables an effect under top and stores init as 1 in
 * PlayerPrefs. The Japanese page is chosen when Share's current language is JPN, and English
 * otherwise.
 */
#pragma warning disable 649

using UnityEngine;

public class PrivacyManager : MonoBehaviour 
{
	int iAgreeCount;
	int _bottom;
	public GameObject Back; 
	public UICheckbox checkBox;

    string _termsKor = "http://policy.example/terms.asp?changelang=kr";
    string _termsEng = "http://policy.example/terms.asp?changelang=en";
    string _termsJpn = "http://policy.example/terms.asp?changelang=jp";
    string _termsChn = "http://policy.example/terms.asp?changelang=cn";
    string _privacyKor = "http://policy.example/privacy.asp?changelang=kr";
    string _privacyEng = "http://policy.example/privacy.asp?changelang=en";
    string _privacyJpn = "http://policy.example/privacy.asp?changelang=jp";
    string _privacyChn = "http://policy.example/privacy.asp?changelang=cn";

	void Awake()
	{
		iAgreeCount = 0;

        float iHDMode = IsRetina() ? 0.5f : 1.0f;
        // IsRetina returns false, so iHDMode is 1.0, and a 960-pixel-high screen gives a bottom
        // inset of 100.
        _bottom = (int)(Screen.currentResolution.height / 9.6f * iHDMode);

        string term = Share.get().CurrentLanguage == Share.LanguageCode.JPN ? _privacyJpn : _privacyEng;
        WebView(term);
	}

	void HandleOnEvalJavaScriptFinished(UniWebView webView, string result){
	}
	
	void HandleOnReceivedMessage(UniWebView webView, UniWebViewMessage message){
	}
	
	void OnLoadComPlete(UniWebView webView, bool success, string errorMessage)
	{
		// A failed load does not call Show.
		if (success) {
			webView.Show();
		}
	}
	
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void Agree()
	{		
		if (iAgreeCount == 0) {
			string term = Share.get().CurrentLanguage == Share.LanguageCode.JPN ? _termsJpn : _termsEng;
			WebView(term);

			iAgreeCount ++;
		}  else if (iAgreeCount == 1) {	
			// The count stops at one, so later calls keep landing in this branch and write
			// PlayerPrefs again each time.
			GameObject objPrivacy = GameObject.Find ("Privacy");
            if( objPrivacy != null)
            {
                GameObject.Find("top").transform.Find("eff_kira").gameObject.SetActive(true);
                Destroy(objPrivacy);
            }
			PlayerPrefs.SetInt ("init", 1);
		}
	}

	void WebView(string sUrl)
	{	
        UniWebView webView = Back.GetComponent<UniWebView>();
		webView.OnLoadComplete += OnLoadComPlete;	
		webView.OnReceivedMessage += HandleOnReceivedMessage;
		webView.OnEvalJavaScriptFinished += HandleOnEvalJavaScriptFinished;
        // Uses 10-unit margins on three sides and the computed _bottom inset on the fourth.
        webView.insets = new UniWebViewEdgeInsets(10, 10, _bottom, 10);
        webView.url = sUrl;
        webView.backButtonEnable = false;
        webView.Load();
    }

	public static bool IsRetina()
	{
		bool isRetina = false;
		return isRetina;
	}
}
