// Stand-in for the UniWebView web-view component: keeps url, insets and whether it is shown; Load
// records the url and raises OnLoadComplete(success) on a later frame. No page is fetched.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public event Action<UniWebView, bool, string> OnLoadComplete;
	public event Action<UniWebView, UniWebViewMessage> OnReceivedMessage;
	public event Action<UniWebView, string> OnEvalJavaScriptFinished;

	public UniWebViewEdgeInsets insets;
	public string url;
	public bool backButtonEnable = true;
	public bool shown;

	public void Load()
	{
		SdkPump.Call("UniWebView.Load", url);
		SdkPump.Later(() => { if (this != null && OnLoadComplete != null) OnLoadComplete(this, true, null); });
	}

	public void Show()
	{
		SdkPump.Call("UniWebView.Show", url);
		shown = true;
	}
}

public struct UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}

// a message from the page (none come: no page is loaded)
public class UniWebViewMessage
{
}
