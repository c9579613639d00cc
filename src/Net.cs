/*
 * Runs one HTTP request at a time through Unity's WWW, and Update must be called every frame to
 * deliver the result. connectHTTP replaces any pending request and handler and restarts the timer
 * at 0. Update hands the handler the response text, or an empty string on error or after 10
 * seconds, then sets the timer to -1 to stop it.
 */
using System ;
using UnityEngine;

class Net
{

    static float timeGetIP;
    public static WWW www = null;
    public static HTTPHandler h;

    public static void Update()
    {
        if (timeGetIP >= 0)
            timeGetIP += Time.deltaTime;
        if (timeGetIP > 10)
        {
            timeGetIP = -1;
            if (h != null)
                h.onGetText(string.Empty);
            www = null;
        }
        if (www != null)
        {
            if (www.isDone)
            {
                string st = string.Empty;
                if (www.error == null || www.error.Equals(string.Empty))
                    st = www.text;
                www = null;
                timeGetIP = -1;
                h.onGetText(st);
            }
        }
    }

    public static void connectHTTP(string link, HTTPHandler h)
    {
        timeGetIP = 0;
        www = new WWW(link);
        Net.h = h;
    }

    public static void connectHTTP(string link, byte[] data, HTTPHandler h)
    {
        timeGetIP = 0;
        www = new WWW(link, data);
        Net.h = h;
    }
}
