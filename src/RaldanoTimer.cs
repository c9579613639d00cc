/*
 * Measures frame time from real time since startup, which Time.timeScale does not affect, and
 * counts frames in each second. It also keeps a pause from being reported as one long frame.
 */
using UnityEngine;

public class RaldanoTimer : MonoBehaviour
{
	public	float	deltaTime;							// 現在時刻から直前 FrameRate 分
	private	float	_deltaTimeCopy;
	private	float	realtime;
	private	float	startTime = 0;
	private int	_count;
	public int fps;

	void Awake()
	{
		startTime = Time.realtimeSinceStartup;
		_count = 0;
		fps = 0;
	}

	void Update()
	{
	    // A negative gap is replaced by one frame at the target rate, using 30 when no target is
	    // set (-1).
	    int targetFrameRate = (Application.targetFrameRate == -1) ? 30 : Application.targetFrameRate;
	    deltaTime = (Time.realtimeSinceStartup - realtime);			// 30 fps fix
	    deltaTime = (deltaTime < 0) ? (1f/(float)targetFrameRate) : deltaTime;
	    realtime = Time.realtimeSinceStartup;
	    
	    //-------------------------------------------------------
	    // ＦＰＳ
	    //-------------------------------------------------------
	    if( Time.realtimeSinceStartup - startTime <= 1 ) {			// 1秒経っていないならば
	     	_count++;
	    } else {
	    	// fps is the frames counted in the window plus the frame that closed it.
	    	fps = _count + 1;
	    	startTime = Time.realtimeSinceStartup;			// 今が 1 秒後である
	        _count = 0;
	    }
	}
	
	public void setFrameRate(int fps)
	{
		Application.targetFrameRate = fps;
	}
	
  //=========================================================
  // メンテ用
  //=========================================================
  void OnApplicationPause(bool b)
  {
    // On resume, realtime is moved back by the saved frame time, so the next Update reports that
    // value instead of the time spent paused.
    if (b == false) {
      if (_deltaTimeCopy != 0) {
        realtime = Time.realtimeSinceStartup - _deltaTimeCopy;
        deltaTime = _deltaTimeCopy;
      }
    }
    else {
      _deltaTimeCopy = deltaTime;
    }
  }
}
