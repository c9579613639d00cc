/*
 * Collects debug messages into listDebug for on-device display when phone logging is on; warnings
 * and errors are also kept when only error logging is on. Every logging call first runs
 * loadAdminCommnad, which sets showPCLog from whether the app runs in the Unity editor.
 */
using UnityEngine;

public class Out
{

    public static bool showPCLog = false;
    public static bool showPhoneLog = false;
    public static bool showPhoneLogError = false;
    public static bool isCheat = false;
    static long count;
    public static MyVector listDebug = new MyVector();


    public static void Log(string text)
    {
        loadAdminCommnad();
        if (showPhoneLog)
        {
            listDebug.addElement(text);
        }
    }


    public static void printLine(string text)
    {
        loadAdminCommnad();
    }

    public static void LogWarning(string text)
    {
        loadAdminCommnad();
        if (showPhoneLog || showPhoneLogError)
        {
            listDebug.addElement("WARNING: " + text);

        }
    }


    public static void LogError(string text)
    {
        loadAdminCommnad();
        if (showPhoneLog || showPhoneLogError)
        {
            listDebug.addElement("ERROR: " + text);
        }
    }

    public static void logError(System.Exception e)
    {

        loadAdminCommnad();

        if (showPhoneLog || showPhoneLogError)
        {
            listDebug.addElement(e.Message+"\n"+e.StackTrace);
        }
    }



    /// <summary>
    /// This method only ever sets AndroidJNIHelper.debug to true and never turns it off again.
    /// </summary>
    public static void loadAdminCommnad()
    {
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            showPCLog = true;
        }
        else
        {
            showPCLog = false;
        }

        if(showPCLog||showPhoneLog)
        {
            UnityEngine.AndroidJNIHelper.debug = true;
        }

        
    }

    /// <summary>
    /// Stores showPhoneLog as 1 or 0 under the debugmode preference key; showPhoneLogError is not
    /// saved.
    /// </summary>
    public static void saveAdminCommand()
    {

        if (showPhoneLog)
        {
            PlayerPrefs.SetInt("debugmode", 1);
        }
        else
        {
            PlayerPrefs.SetInt("debugmode", 0);
        }

    }
}
