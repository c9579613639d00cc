/*
 * Runs the fever-stage overlay of a race. Awake walks every child transform and binds the capsule
 * window, the time display, the ready banner and three add-time effects by object name. It then
 * looks up ten capsule slots inside the capsule window by index. After that, callers set capsule
 * icons, the remaining time and the ready banner. SetAddTime shows one add-time effect, and a
 * coroutine hides it again after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuRace_fever_stage : BasePage
{
    private NumberFont _limitTime;
    public GameObject _feverMenu;

    public GameObject _capsuleWindow;
    public GameObject[] _capsule;

    public GameObject _stageReady;

    public GameObject[] _effAddTime;

    /// <summary>
    /// Number of capsule slots. Awake sizes _capsule from it and binds children named "Capsule_0"
    /// through "Capsule_9".
    /// </summary>
    private int _nextCapsuleCount = 10;

    void Awake ()
    {
        _capsule = new GameObject[_nextCapsuleCount];
        _effAddTime = new GameObject[3];

        Transform[] array = gameObject.GetComponentsInChildren<Transform>();
        foreach(Transform t in array){
             switch (t.name){
                case "Capsule_Window":
                    _capsuleWindow = t.gameObject;
                    break;
                case "time_num":
                    _limitTime = t.GetComponent<NumberFont>();
                    break;
                case "RACE_READY":
                    _stageReady = t.gameObject;
                    break;
                
                case "effect_addtime":
                    _effAddTime[0] = t.FindChild("time_0").gameObject;
                    _effAddTime[1] = t.FindChild("time_1").gameObject;
                    _effAddTime[2] = t.FindChild("time_2").gameObject;

                    // All three effects start hidden. SetAddTime activates one, and its coroutine
                    // deactivates it again.
                    _effAddTime[0].SetActive(false);
                    _effAddTime[1].SetActive(false);
                    _effAddTime[2].SetActive(false);
                    break;
             }
         }

        // Slots are bound only when a "Capsule_Window" child was found; otherwise every entry of
        // _capsule stays null.
        if(_capsuleWindow != null){
            for(int i = 0; i < _nextCapsuleCount; i++){
                string capsuleName = "Capsule_" + i;

                _capsule[i] = _capsuleWindow.transform.FindChild(capsuleName).gameObject;
            }
        }

    }

    void Start ()
    {
        SetReadyActive(false);
    }

    void Update ()
    {
    
    }

    public override void init ()
    {

    }

    public void SetCapsule(int index, int capsuleType)
    {
        UISprite sprite = _capsule[index].transform.FindChild("sprite_capsule_icon").GetComponent<UISprite>();
        // The sprite name comes from the MenuRace_fever component on _feverMenu. Awake never
        // assigns _feverMenu, so it must be set before this is called.
        sprite.spriteName = _feverMenu.GetComponent<MenuRace_fever>().GetCapsuleSpriteName(capsuleType);
    }

    public void SetTime(float settime)
    {
        int time = (int)(settime * 100);
        _limitTime.SetDecimalValue(settime);
    }

    public void SetReadyActive(bool isActive)
    {
        _stageReady.SetActive(isActive);
    }

    public void StartReadyAnimation()
    {
        _stageReady.animation.Play();
    }

    public void SetAddTime(float addtime)
    {
        int index = 0;

        // Maps the added seconds to an effect slot: 1 to index 0, 2 to 1 and 3 to 2. The floats
        // are compared exactly, and any other value leaves index at 0.
        float[] getTime = new float[]{1f, 2f, 3f};
        for(int i = 0; i < getTime.Length; i++){
            if(getTime[i] == addtime){
                index = i;
                break;
            }
            
        }
        _effAddTime[index].SetActive(true);
        // The chosen effect stays visible for one second before the coroutine hides it.
        StartCoroutine(InvokeEndTweenAlpha(index, 1.0f));
    }

    public IEnumerator InvokeEndTweenAlpha(int timeIndex, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if(!this.gameObject.activeSelf)yield return null;

        _effAddTime[timeIndex].SetActive(false);
    }
}
