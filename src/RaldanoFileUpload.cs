/*
 * Uploads either a file read from disk or a byte array to a URL as one binary form field, then
 * shows the result as a full-screen button. Both send overloads fill the shared fields and reset
 * _sendState before starting the upload coroutine. The coroutine sets _sendState from the
 * request's error, and OnGUI reads it until the user clicks.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class RaldanoFileUpload : MonoBehaviour
{
    byte[] _b = null;
    string _url = string.Empty;
    /// <summary>
    /// -1 hides the overlay; 0 means the request failed, 1 means it succeeded, and 2 means the file
    /// could not be opened or read.
    /// </summary>
    int _sendState = -1;
    string _filename = string.Empty;
    string _svfilename = string.Empty;

    public void send(string url, string filename, string svfilename = "")
    {
        _filename = filename;
        _svfilename = svfilename;
        FileStream file = null;

        try
        {
            file = new FileStream(filename, FileMode.Open, FileAccess.Read);

            BinaryReader br = new BinaryReader(file);
            // The buffer is sized to the whole file, so the entire file goes out as a single form
            // field.
            _b = new byte[file.Length];
            br.Read(_b, 0, _b.Length);
            file.Close();

            _url = url;
            _sendState = -1;
            StartCoroutine("upload");
        }
        catch (System.Exception)
        {
            // The coroutine is not started in this case, and the overlay shows the file path that
            // failed.
            _sendState = 2;
        }
	}

    public void send(string url, byte[] b, string svfilename = "")
    {
        _url = url;
        _b = b;
        _sendState = -1;
        _svfilename = svfilename;
        StartCoroutine("upload");
    }

	IEnumerator upload()
    {
        yield return new WaitForEndOfFrame();

        WWWForm form = new WWWForm();
        form.AddBinaryData("data", _b, _svfilename);

		WWW w = new WWW(_url, form);
		yield return w;

		if (w.error != null)
        {
            _sendState = 0;
		}
		else
        {
            _sendState = 1;
		}

		w.Dispose();
		w = null;

        // Dropping the buffer reference lets the uploaded data be collected once the request is
        // over.
        _b = null;
	}

    void OnGUI()
    {
        if (_sendState != -1)
        {
            string disp = "?";

            switch (_sendState)
            {
                case 0: disp = "UP NG"; break;
                case 1: disp = "UP OK"; break;
                case 2: disp = "UP NG" + "\n" + _filename; break;
            }

            // The button covers the whole screen, and clicking it sets the state back to -1, which
            // hides it.
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), disp))
            {
                _sendState = -1;
            }
        }
    }
}
