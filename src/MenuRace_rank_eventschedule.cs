/*
 * Shows an event schedule picture on a panel. Start launches a coroutine that downloads a PNG with
 * WWW and puts it on _textureSchedule, or prints a not-found message. ButtonClose destroys the
 * whole panel; MenuRace_rank calls it for the Android back key. ScheduleLoad fills the texture
 * through Utility.SetEventTexture instead, and WebView loads a page into the UniWebView on
 * _backGround, which is shown once loading succeeds.
 */
using UnityEngine;
using System.Collections;

public class MenuRace_rank_eventschedule : MonoBehaviour
{
    public GameObject _backGround;
    public UITexture _textureSchedule;
    

    void Awake()
    {

    }
	// Use this for initialization
	void Start () {
        StartCoroutine(ScheduleDownload());
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator ScheduleDownload()
    {
        string imageURL = "http://assets.example/image/etc/event_schedule.png";
        WWW ping = new WWW(imageURL);
        yield return ping;
        // A null or empty error string counts as success.
        if (string.IsNullOrEmpty(ping.error))
        {
            _textureSchedule.mainTexture = ping.texture;
        }
        else
        {
            print("Not Found : " + imageURL);
        }
    }

    void ScheduleLoad()
    {
        string scheduleName = "event_schedule";
        Utility.SetEventTexture(_textureSchedule, scheduleName);
    }
    /// <summary>
    /// Javaからの応答を受けるためのメソッド
    /// </summary>
    void HandleOnEvalJavaScriptFinished(UniWebView webView, string result)
    {

    }

    /// <summary>
    /// Javaスクリプト処理
    /// </summary>
    void HandleOnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
    }

    /// <summary>
    /// WebViewの終了処理
    /// </summary>
    void OnLoadComPlete(UniWebView webView, bool success, string errorMessage)
    {
        // The view is shown only after a successful load; a failed load leaves it hidden.
        if (success)
        {
            webView.Show();
        }
    }

    public void ButtonClose()
    {
        GameObject.Destroy(this.gameObject);
    }

    void WebView(string sUrl)
    {
        UniWebView webView = _backGround.GetComponent<UniWebView>();

        //処理終了
        webView.OnLoadComplete += OnLoadComPlete;

        //Javaスクリプト処理
        webView.OnReceivedMessage += HandleOnReceivedMessage;

        //Java Scriptを使った処理
        webView.OnEvalJavaScriptFinished += HandleOnEvalJavaScriptFinished;
        webView.insets = new UniWebViewEdgeInsets(10, 10, 10, 10);
        webView.url = sUrl;
        webView.backButtonEnable = false;
        webView.Load();
    }
}
