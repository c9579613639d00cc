/*
 * Drives a floating recording menu for Kamcord. Each button handler returns early while the shared
 * isDrag flag is set; otherwise it passes its index to SetRecordUI before any Kamcord call.
 * SetRecordUI advances currentRecType and calls SetMenuType. SetMenuType hides all buttons and
 * resets their positions, then, if Kamcord is enabled, shows the buttons for the new mode. Extra
 * buttons are stacked 76 units apart, upward or downward depending on which half of the camera
 * view the menu sits in. setRecOption switches between the hidden and menu modes.
 */
#pragma warning disable 649

using UnityEngine;

using System;

public class recController : MonoBehaviour
{
    public Camera recNguiCamera;
    public GameObject menuRec;

    /// <summary>
    /// One slot for each REC_INDEX_TYPE value, eight in all. InitPosition and BtnActive touch every
    /// index below max, so each slot must hold a button.
    /// </summary>
    public UIButton[] btnObj = new UIButton[(int)REC_INDEX_TYPE.max];

    /// <summary>
    /// max is only a count, used to size btnObj and to bound the loops over it.
    /// </summary>
    enum REC_INDEX_TYPE { recordMenu, recordStart, recordAllView, recordView, recordPause, recordResume, recordBack, recordStop, max }

    public REC_TYPE currentRecType;
    /// <summary>
    /// Set by checkPosition: 1 when the menu is in the top half of the camera view, 0 otherwise.
    /// </summary>
    public int currentDirection;

    int buttonPosValue = (int)76f;
    /// <summary>
    /// Static, so every recController shares one flag. While it is true, each button handler
    /// returns before changing the mode or calling Kamcord.
    /// </summary>
    public static bool isDrag = false;

    /// <summary>
    /// Gates ViewButton's share view; StopButton sets it and only Start clears it.
    /// </summary>
    bool firstVideoRecorded = false;
    /// <summary>
    /// Set when StartButton begins a recording and read by StopButton for the title. Pausing does
    /// not change it, so paused time is included in the title.
    /// </summary>
    DateTime recordingStartedAt;

    float isRetina;

    public enum REC_TYPE{ NONE, MENU_MODE, START_MODE, RECORDING_MODE, PAUSE_MODE, HIDE_MODE };

	
	// Use this for initialization
	void Awake()
    {
        RegisterCallbacks();

        // The menu starts hidden. HIDE_MODE has no case in SetRecordUI or SetMenuType, so no
        // button is shown or advances the mode until setRecOption(true).
        SetRecType(REC_TYPE.HIDE_MODE);
        SetMenuType(REC_TYPE.HIDE_MODE);
    }

    void Start()
    {
        firstVideoRecorded = false;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    
	}

    void RecordMenuButton()
    {
        if (isDrag)
        {
            return;
        }

        SetRecordUI(REC_INDEX_TYPE.recordMenu);
    }

    void StartButton()
    {
        if (isDrag)
        {
            return;
        }

        // The mode change runs before the recording check, so in START_MODE the buttons switch to
        // RECORDING_MODE even if Kamcord was already recording.
        SetRecordUI(REC_INDEX_TYPE.recordStart);
	
        // Start recording the user's gameplay.
        if (!Kamcord.IsRecording())
        {
            Kamcord.StartRecording();

            // Keep track of when we started recording, because we'll display this when the user stops recording.
            recordingStartedAt = DateTime.Now;
        }
	}

    void AllViewButton()
    {
        if (isDrag)
        {
            return;
        }

        SetRecordUI(REC_INDEX_TYPE.recordAllView);

        // Show the Kamcord watch view, where the user can browse videos recorded by other users, as well as videos
        // the local user just recorded.
        if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
        {
            Kamcord.ShowWatchView();
        }
    }

    void ViewButton()
    {
        if (isDrag)
        {
            return;
        }

        SetRecordUI(REC_INDEX_TYPE.recordView);

        // Show the Kamcord "sharing" view, where the user can add a title and description to the video the
        // just finished recording.
        if (!Kamcord.IsRecording() && firstVideoRecorded)
        {
            Kamcord.ShowView();
        }
    }

    void BackButton()
    {
        if (isDrag)
        {
            return;
        }

        SetRecordUI(REC_INDEX_TYPE.recordBack);
    }

    void PauseButton()
    {
        if (isDrag)
        {
            return;
        }

        SetRecordUI(REC_INDEX_TYPE.recordPause);

        // Call Kamcord.Pause() to pause recording of a video. 
        // Multiple pauses can occur during each video that is recorded and all pauses will be edited
        // out of the final recorded video.
        if (Kamcord.IsRecording())
        {
            Kamcord.Pause();
        }
    }

    void ResumeButton()
    {
        if (isDrag)
        {
            return;
        }

        SetRecordUI(REC_INDEX_TYPE.recordResume);

        // Call Kamcord.Resume() to resume recording a video that was previously paused with Kamcord.Pause().
        if (Kamcord.IsPaused())
        {
            Kamcord.Resume();
        }
    }

    void StopButton()
    {
        if (isDrag)
        {
            return;
        }

        SetRecordUI(REC_INDEX_TYPE.recordStop);

        // Stopping works from both the recording and the paused state. The title uses wall-clock
        // time since the start; for example, 12.5 seconds becomes "An Awesome Gameplay - 12.50
        // sec".
        if (Kamcord.IsRecording() || Kamcord.IsPaused())
        {
            // Stop recording gameplay footage manually.
            Kamcord.StopRecording();
            
            double secondsRecorded = DateTime.Now.Subtract(recordingStartedAt).TotalSeconds;
            Kamcord.SetVideoTitle("An Awesome Gameplay - " + secondsRecorded.ToString("F2") + " sec");

            // Add any metadata you'd like to the video.
            // Metadata of type Number will be displayed in the Watch Screen.
            Kamcord.SetDeveloperMetadata(Kamcord.MetadataType.GENERIC_METADATA, "Level", "1");
            Kamcord.SetDeveloperMetadata(Kamcord.MetadataType.NUMBER_METADATA, "Score", "1000");
            Kamcord.SetDeveloperMetadata(Kamcord.MetadataType.GENERIC_METADATA + 1000, "Key", "Value");
            Kamcord.SetDeveloperMetadataWithNumericValue(Kamcord.MetadataType.GENERIC_METADATA + 1000, "Key", "Value", 1000.0);

            // ViewButton can open the share view from now on.
            firstVideoRecorded = true;
        }
    }

    void InitPosition()
    {
        int maxCount = (int)REC_INDEX_TYPE.max;

        for (int i = 0; i < maxCount; i++)
        {
            // Every button goes back to local (1,1,1) before a mode is laid out, so the
            // SetPosition offsets always start from there.
            btnObj[i].transform.localPosition = Vector3.one;
        }
    }

    void BtnActive(bool isActive)
    {
        int maxCount = (int)REC_INDEX_TYPE.max;

        for (int i = 0; i < maxCount; i++)
        {
            btnObj[i].gameObject.SetActive(isActive);
        }
    }

    public int GetActiveCount()
    {
        int count = 0;
	
        // Matches how many buttons SetMenuType turns on in each mode. HIDE_MODE has no case and
        // gives 0, and the count does not check whether Kamcord is enabled.
        switch (currentRecType)
        {
            case REC_TYPE.NONE: count = 0; break;
            case REC_TYPE.MENU_MODE: count = 1; break;
            case REC_TYPE.START_MODE: count = 4; break;
            case REC_TYPE.RECORDING_MODE: count = 1; break;
            case REC_TYPE.PAUSE_MODE: count = 2; break;
        }
        return count;
    }

    int checkPosition(int _value)
    {
        // Compares the menu's screen y with half the camera's pixel height. Above the middle, the
        // offset is negated so buttons stack downward; with pixelHeight 960, a menu at y 700 turns
        // 76 into -76.
        if (recNguiCamera.WorldToScreenPoint(menuRec.transform.position).y > recNguiCamera.pixelHeight * 0.5f)
        {
            currentDirection = 1;
            return -_value;
        }
        else
        {
            currentDirection = 0;
            return _value;
        }
    }

    REC_TYPE GetRecType()
    {
        return currentRecType;
    }

    /// <summary>
    /// The entry point for showing or hiding the menu; both directions rebuild the layout through
    /// SetMenuType.
    /// </summary>
    public void setRecOption(bool _isActive)
    {
        if(_isActive)
        {
            SetRecType(REC_TYPE.MENU_MODE);
            SetMenuType(REC_TYPE.MENU_MODE);
        }
        else
        {
            SetRecType(REC_TYPE.HIDE_MODE);
            SetMenuType(REC_TYPE.HIDE_MODE);
        }
    }

    void SetPosition(Transform tartgetObj, int _value)
    {
        int value = checkPosition(_value);
        // Adds the offset to the current y. After InitPosition this gives 1 plus the offset: 77,
        // 153 and 229 upward, or -75, -151 and -227 downward.
        tartgetObj.localPosition = new Vector3(tartgetObj.localPosition.x, tartgetObj.localPosition.y + value, tartgetObj.localPosition.z);
    }

    void SetRecordUI(REC_INDEX_TYPE selectBtnIndex)
    {
        // MENU goes to START on the menu button. START goes to RECORDING on start, or back to MENU
        // on back. RECORDING goes to PAUSE on pause. PAUSE goes to RECORDING on resume, or to
        // START on stop. Any other button, and any press in NONE or HIDE_MODE, leaves the mode
        // unchanged.
        switch (currentRecType)
        {
            case REC_TYPE.NONE:
                break;
            case REC_TYPE.MENU_MODE:
                if (selectBtnIndex == REC_INDEX_TYPE.recordMenu)
                {
                    SetRecType(REC_TYPE.START_MODE);
                    SetMenuType(REC_TYPE.START_MODE);
                }
                else
                {

                }
                break;
            case REC_TYPE.START_MODE:
                if (selectBtnIndex == REC_INDEX_TYPE.recordStart)
                {
                    SetRecType(REC_TYPE.RECORDING_MODE);
                    SetMenuType(REC_TYPE.RECORDING_MODE);
                }
                else if (selectBtnIndex == REC_INDEX_TYPE.recordAllView)
                {
      
                }
                else if (selectBtnIndex == REC_INDEX_TYPE.recordView)
                {               
                }
                else if (selectBtnIndex == REC_INDEX_TYPE.recordBack)
                {
                    SetRecType(REC_TYPE.MENU_MODE);
                    SetMenuType(REC_TYPE.MENU_MODE);
                }
                else
                {

                }
                break;
            case REC_TYPE.RECORDING_MODE:
                if (selectBtnIndex == REC_INDEX_TYPE.recordPause)
                {
                    SetRecType(REC_TYPE.PAUSE_MODE);
                    SetMenuType(REC_TYPE.PAUSE_MODE);
                }
                else
                {

                }
                break;
            case REC_TYPE.PAUSE_MODE:
                if (selectBtnIndex == REC_INDEX_TYPE.recordResume)
                {
                    SetRecType(REC_TYPE.RECORDING_MODE);
                    SetMenuType(REC_TYPE.RECORDING_MODE);
                }
                else if (selectBtnIndex == REC_INDEX_TYPE.recordStop)
                {
                    SetRecType(REC_TYPE.START_MODE);
                    SetMenuType(REC_TYPE.START_MODE);
                    
                }
                else
                {

                }
                break;
        }
    }

    void SetRecType(REC_TYPE _recType)
    {
        currentRecType = _recType;
    }

    void SetMenuType(REC_TYPE setRecType)
    {
        InitPosition();
        BtnActive(false);

        // With Kamcord disabled every button stays hidden, although SetRecType has already changed
        // currentRecType.
        if (!Kamcord.IsEnabled())
        {
            string reason = Kamcord.GetDisabledReason();
            return;
        }

        switch (setRecType)
        {
            case REC_TYPE.MENU_MODE:
                btnObj[(int)REC_INDEX_TYPE.recordMenu].gameObject.SetActive(true);
                break;
            // The start button keeps its reset position; the other three stack one, two and three
            // steps away from it.
            case REC_TYPE.START_MODE:
                btnObj[(int)REC_INDEX_TYPE.recordStart].gameObject.SetActive(true);
                btnObj[(int)REC_INDEX_TYPE.recordAllView].gameObject.SetActive(true);
                btnObj[(int)REC_INDEX_TYPE.recordView].gameObject.SetActive(true);
                btnObj[(int)REC_INDEX_TYPE.recordBack].gameObject.SetActive(true);

                SetPosition(btnObj[(int)REC_INDEX_TYPE.recordAllView].transform, buttonPosValue * 1);
                SetPosition(btnObj[(int)REC_INDEX_TYPE.recordView].transform, buttonPosValue * 2);
                SetPosition(btnObj[(int)REC_INDEX_TYPE.recordBack].transform, buttonPosValue * 3);
                break;
            case REC_TYPE.RECORDING_MODE:
                btnObj[(int)REC_INDEX_TYPE.recordPause].gameObject.SetActive(true);
                break;
            case REC_TYPE.PAUSE_MODE:
                btnObj[(int)REC_INDEX_TYPE.recordResume].gameObject.SetActive(true);
                btnObj[(int)REC_INDEX_TYPE.recordStop].gameObject.SetActive(true);
                // Stop sits one step away from Resume, in the same direction that checkPosition
                // picks.
                SetPosition(btnObj[(int)REC_INDEX_TYPE.recordStop].transform, buttonPosValue * 1);
                break;
        }
    }

    void RegisterCallbacks()
    {
    }

    void OnDestroy()
    {
    }

    void UnregisterCallbacks()
    {
    }
}
