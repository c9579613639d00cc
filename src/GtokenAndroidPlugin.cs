/*
 * Calls the Java tracking SDK in com.gtoken.playground through Unity's JNI wrappers. The start
 * method reads UnityPlayer.currentActivity and passes it to Playground.initialize together with
 * the IDs. Each event method first makes sure the static plugEvent holds the object returned by
 * Playground.getEventMetrics. It fetches that object only while plugEvent is still null and only
 * when a current activity is found, then calls the Java method of the matching name with the
 * arguments. Once cached, plugEvent is reused and never refreshed. If the lookup yields null, the
 * event is dropped without an error.
 */
using UnityEngine;

public class GtokenAndroidPlugin {
  
  /// <summary>
  /// Cached result of Playground.getEventMetrics, shared by every event method. It stays null until
  /// an event call finds a current activity and the lookup returns an object.
  /// </summary>
  private static AndroidJavaObject plugEvent;
  /// <summary>
  /// Last activity read from UnityPlayer.currentActivity. The start method reassigns it, and so
  /// does each event method while plugEvent is null; the event methods use it only to decide
  /// whether to request the event object.
  /// </summary>
  private static AndroidJavaObject activityContext;
  
  private static AndroidJavaObject plug = null;

	/// <summary>
	/// Fills the Android IDs from MelveLor, passing AppId_Android as the tracking GUID.
	/// </summary>
	public static void startFenroRiaUnityBridgeWithTracker(string currency)
	{
		// Every argument is a string, so swapping App_Name and App_ID would still compile. The
		// positions must follow the six-parameter overload's list.
		startFenroRiaUnityBridgeWithTracker (MelveLor.MelveLor.Instance.Game_ID, MelveLor.MelveLor.Instance.App_Name, MelveLor.MelveLor.Instance.AppId_Android, MelveLor.MelveLor.Instance.App_ID, currency, MelveLor.MelveLor.Instance.VersionAndroid);
	}

  /// <summary>
  /// Reads the current activity and calls Playground.initialize with it; when no activity is
  /// available the call is skipped without an error. This method does not fill plugEvent, so each
  /// event method still fetches the event object on its own first call.
  /// </summary>
  public static void startFenroRiaUnityBridgeWithTracker(string gameID,string appName,string trackingAppGuid,string appID, string currency, string version){
    // The using blocks dispose the AndroidJavaClass handles once each lookup is done, while the
    // returned activity object is kept in the static field.
    using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
      activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
      if(activityContext!=null){
			// The Java argument order differs from this method's parameters, because appName moves
			// from second to fifth place. initialize receives gameID, trackingAppGuid, appID,
			// appName, currency and version, in that order.
			definition.CallStatic("initialize",activityContext,gameID,trackingAppGuid,appID,appName,currency, version);
      }
    }
  }
  
  /// <summary>
  /// All event methods use the same lazy pattern: the activity is read and getEventMetrics is
  /// requested only while plugEvent is null. After one successful lookup, later calls go straight
  /// to the Java method.
  /// </summary>
  public static void startSessionTracking(){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          // getEventMetrics is called without arguments; the activity check above only decides
          // whether it is called at all.
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    // If no activity was found, or getEventMetrics returned null, the event is dropped and
    // plugEvent stays null, so the next call tries the lookup again.
    if(plugEvent != null){
      plugEvent.Call("trackSessionStarts");
    }
  }
  
  /// <summary>
  /// Sends the session end through the same cached object that startSessionTracking uses. Nothing
  /// here checks that a start was sent first.
  /// </summary>
  public static void endSessionTracking(){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    if(plugEvent != null){
      plugEvent.Call("trackSessionEnds");
    }
  }
  
  public static void loginTracking(string username){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    if(plugEvent != null){
      // AndroidJavaObject.Call chooses the Java overload from the argument types, which here is a
      // single String.
      plugEvent.Call("trackLogin",username);
    }
  }
  
  public static void registrationTracking(string username,string countryCode){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
		  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");

        }
      }
    }
	
    if(plugEvent != null){
      // Both strings are passed in order, so the Java method must accept (String, String) or the
      // call throws.
      plugEvent.Call("trackRegistrationCompletes",username,countryCode);
    }
  }
  
  public static void tutorialCompleteTracking(string username,int minsDuration){
  }
  
  public static void startTutorialCompleteTracking(){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    if(plugEvent != null){
      // The Java method names differ from the C# names. This method sends trackTutorialStarts, and
      // endTutorialCompleteTracking sends trackTutorialCompletes.
      plugEvent.Call("trackTutorialStarts");
    }
  }
  
  public static void endTutorialCompleteTracking(){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    if(plugEvent != null){
      plugEvent.Call("trackTutorialCompletes");
    }
  }
  
  public static void trackEnterScreen(string screenName){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    if(plugEvent != null){
      plugEvent.Call("trackEnterScreen",screenName);
    }
  }
  
  public static void pauseGameTracking(){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    if(plugEvent != null){
      plugEvent.Call("trackPauseGame");
    }   
  }
  
  public static void levelStartTracking(string levelName,int levelNumber){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    if(plugEvent != null){
      // levelNumber is passed as a Java int, so the Java method must take (String, int).
      plugEvent.Call("trackLevelStarts",levelName,levelNumber);
    }     
  }
  
  public static void levelCompleteTracking(){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    if(plugEvent != null){
      plugEvent.Call("trackLevelCompletes");
    }
  }
  
  public static void achievementCompleteTracking(string achievementName,string achievementReward){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    if(plugEvent != null){
      plugEvent.Call("trackAchievementCompletes",achievementName,achievementReward);
    }   
  }
  
  public static void purchaseTracking(string transaction_id,
                                      string exchange_option_type,
                                      string exchange_option_identifier,
                                      double fenroria_token_value,
                                      int quantity,
                                      bool is_free,
                                      string segregation){
    if(plugEvent==null){
      using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
        activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
      }
      using (AndroidJavaClass definition = new AndroidJavaClass("com.gtoken.playground.Playground")){
        if(activityContext!=null){  
          plugEvent = definition.CallStatic<AndroidJavaObject>("getEventMetrics");
        }
      }
    }
    if(plugEvent != null){
      // Builds a Java Exchange from the seven values in constructor order. Unity derives the JNI
      // constructor signature from the argument types (String, String, String, double, int,
      // boolean, String) and throws if no such constructor exists. The object is created only when
      // plugEvent exists, and it is then handed to trackPurchase.
      AndroidJavaObject exchange =new AndroidJavaObject("com.gtoken.playground.model.Exchange",
                                                        transaction_id,
                                                        exchange_option_type,
                                                        exchange_option_identifier,
                                                        fenroria_token_value,
                                                        quantity,
                                                        is_free,
                                                        segregation);
      plugEvent.Call("trackPurchase",exchange);
    }   
  }
}
