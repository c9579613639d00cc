using System.Collections;
using System.Diagnostics;
using System.Text;
using UnityEngine;

/// <summary>
/// 通信. One request at a time (later ones wait); when the answer arrives the callback name is
/// sent to the target with SendMessage, and getStatus()/textUTF8() hold the result until the next.
/// </summary>
public class RaldanoNetwork : MonoBehaviour
{
	const int NONE = 0;
	public const int OK = 1;
	public const int SUCCESS = OK;
	public const int NETWORK_SUCCESS = OK;
	public const int REQUEST_STATE_SUCCESS = OK;
	public const int STATUS_END = OK;
	const int ERROR = -1;		// 通信失敗・タイムアウト

	public static class Status
	{
		public const int Done = OK;
	}

	const double TIMEOUT_SEC = 20.0;

	int _status = NONE;
	string _text = string.Empty;
	bool _busy;
	int _count;			// 送信待ちを含む件数

	public int getStatus()
	{
		return _status;
	}

	public string textUTF8()
	{
		return _text;
	}

	public bool IsNetworkStart()
	{
		return _count > 0;
	}

	public void send(string url, WWWForm form, GameObject target, string callback)
	{
		_count++;
		StartCoroutine(request(url, form, target, callback));
	}

	IEnumerator request(string url, WWWForm form, GameObject target, string callback)
	{
		while (_busy)
		{
			yield return null;
		}
		_busy = true;
		_status = NONE;
		_text = string.Empty;

		WWW www = new WWW(url, form);
		Stopwatch watch = Stopwatch.StartNew();
		while (!www.isDone && watch.Elapsed.TotalSeconds < TIMEOUT_SEC)
		{
			yield return null;
		}
		if (www.isDone && string.IsNullOrEmpty(www.error))
		{
			_status = OK;
			_text = Encoding.UTF8.GetString(www.bytes);
		}
		else
		{
			_status = ERROR;
		}

		_busy = false;
		_count--;
		if (target != null)
		{
			target.SendMessage(callback);
		}
	}
}
