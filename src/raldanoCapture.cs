/*
 * Captures the screen into a Texture2D through one coroutine, driven by flags that the public
 * entry points set first. texture keeps the image, save writes it as a timestamped PNG, and send
 * or sendDelay upload it by form POST. The upload outcome goes into _sendState, which OnGUI shows
 * as a full-screen button until tapped.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

public class RaldanoCapture : MonoBehaviour {
	Texture2D _texture;
	bool _save;
	string _filepath = string.Empty;

	bool _send;
	private string _svfilename = string.Empty;
	string _url = string.Empty;
	int _sendState = -1;

	/// <summary>
	/// filepath is a prefix joined directly to the file name, so a directory needs its trailing
	/// separator.
	/// </summary>
	public void save(string filepath = "") {
		_filepath = filepath;
		_save = true;
		_send = false;
		_sendState = -1;
		StartCoroutine( "capture" );
	}

	public void texture() {
		_save = false;	// セーブしないのでfalse
		_send = false;	// 送信しないのでfalse
		_sendState = -1;
		StartCoroutine( "capture" );        // キャプチャーのルーチンをスタートします
    }
	
	public void send(string url, string svfilename = "") {
		_url = url;
		_save = true;	// セーブもする
		_send = true;	// サーバに送信する
		_sendState = -1;
		_svfilename = svfilename;
		StartCoroutine("capture");
	}

    // 指定した秒数後に実施する
	public void sendDelay(string url, int delayTime, string svfilename = "") {
		_url = url;
		_save = true;	// セーブもする
		_send = true;	// サーバに送信する
		_sendState = -1;
        _svfilename = svfilename;

        // Invoke needs a method name, hence the wrapper that starts the coroutine after delayTime
        // seconds. The flags are set now, so another call in between changes what the delayed
        // capture does.
        Invoke("_capture", (float)delayTime);
	}

    private void _capture() {
        StartCoroutine("capture");
    }

	// テクスチャを作る
	void createTexture() {
		// Copies the whole screen into a screen-sized ARGB32 texture without mipmaps; Apply
		// commits the pixels.
		_texture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
		_texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		_texture.Apply();
	}

	public Texture2D getTexture() {
		return _texture;
	}

	public void freeTexture() {
		if(_texture == null) return;

		Destroy(_texture);
		_texture = null;
	}
	
	IEnumerator capture() {
		
		// 1フレーム掛けないと前フレームの状態が取得できちゃう
		yield return new WaitForEndOfFrame();

		// Destroys any previous texture first, so getTexture returns only the newest capture.
		freeTexture();
		createTexture();

		if(_save) {
			byte[] bytes = _texture.EncodeToPNG();
			
			DateTime dt = DateTime.Now;
			string filename = dt.ToString("yyyy-MM-dd HH.mm.ss") + ".png";

            if (_send) {
                // サーバに送信する
                WWWForm form = new WWWForm();
                // The PNG goes in form field "data" under _svfilename; the timestamp name is used
                // only for local saves.
                form.AddBinaryData("data", bytes, _svfilename);
                WWW w = new WWW(_url, form);

                yield return w;

                // 0 marks a failed request and 1 a success; -1 means OnGUI has nothing to show.
                if (w.error != null) {
                    _sendState = 0;
                } else {
                    _sendState = 1;
                }
                
                w.Dispose();
                w = null;
            } else {
                System.IO.File.WriteAllBytes(_filepath + filename, bytes);
            }

            // After saving or sending, the texture is freed, so only texture() leaves an image for
            // getTexture.
            freeTexture();
            bytes = null;
		}
	}

	void OnGUI() {
		if(_sendState != -1) {
			GUI.depth = -999;
			// Tapping anywhere dismisses the button by resetting the state to -1.
			bool ret = GUI.Button(new Rect(0, 0, Screen.width, Screen.height), _sendState == 1 ? "CAP OK" : "CAP NG");
			if(ret) {
				_sendState = -1;
			}
		}
	}

	void OnDestroy() {
		_texture = null;
	}
}
