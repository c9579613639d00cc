/*
 * Runs one checker's roulette. An egg entering the trigger starts a spin, which flickers random
 * icons, settles on a drawn capsule type, blinks it, and then passes it to the capsule pusher.
 * OnTriggerEnter only sets _isStart and raises _checkStock, and the frame-counted states WAIT,
 * INIT, START, PLAY and STOP consume them in Update unless _isPause is set. _checkStock is -1 when
 * idle and 0 while one spin runs, and each further egg adds a waiting spin, shown by a stock
 * indicator, up to three.
 */
using System;
using UnityEngine;


public class Checker_Fever : MonoBehaviour
{
    private FeverGameState _feverGameState;
    private CapsulePusherController _capsulePusher;

    private UISprite _checkerPanelSprite;
    private GameObject _checkerPanelObject;
    private GameObject _stopEffObject;

    private bool _UPDATE_FLAG;

    private int _checkerNumber;
    private int _maxStock;
    private int _checkStock;
    private int _rouletteCounter;
    private int _waitTime;
    private int _animationStartPoint;
    private string _checkerInName;
    private string _checkerOutName;

    public enum ROULETTE_ANIM
    {
        WAIT = 0,
        INIT = 1,
        START = 2,
        PLAY = 3,
        STOP = 4
    }

    public ROULETTE_ANIM _currentRouletteState;

    private GameObject[] _stockObject = new GameObject[3];
    /// <summary>
    /// Panel sprite names: index 0 is the empty base panel and index n+1 is the icon for capsule
    /// type n.
    /// </summary>
    private string[] _checkerNameTable = new string[]
    {
        "chaker_base",
        "chaker_egg",
        "chaker_egg",
        "chaker_egg",
        "chaker_egg",
        "chaker_coincapsule",
        "chaker_coincapsule",
        "chaker_coincapsule",
        "chaker_timecapsule",
        "chaker_timecapsule",
        "chaker_timecapsule",
        "chaker_upgrade1",
        "chaker_upgrade2",
        "chaker_upgrade3",
        "chaker_evolution1",
        "chaker_evolution2",
        "chaker_evolution3"
    };

    /// <summary>
    /// Order of icons flickered during START, as indexes into _checkerNameTable; every entry is 1
    /// to 16, so the base panel never shows while spinning.
    /// </summary>
    private int[] _checkerAnimationTable = new int[]
    {
        6,
        11,
        1,
        8,
        12,
        9,
        10,
        13,
        5,
        3,
        14,
        9,
        7,
        15,
        2,
        8,
        16,
        4
    };

    public FeverEnum.CAPSULE_TYPE _checkerElement;
    public FeverEnum.CAPSULE_TYPE _checkerElementForce;
    public bool _isStart;
    public bool _isEnable;
    public bool _isPause;
    public bool _isThroughDestroy;

    private void Awake()
    {
        _UPDATE_FLAG = true;
        // Stays 0, so Start looks up chacker_0, chacker_panel_0_spr and stock0_0_spr to
        // stock0_2_spr.
        _checkerNumber = 0;
        _maxStock = 3;
        _checkStock = -1;
        _rouletteCounter = 0;
        _waitTime = 3;
        _animationStartPoint = 0;
        _checkerInName = string.Empty;
        _checkerOutName = string.Empty;

        _currentRouletteState = ROULETTE_ANIM.WAIT;

        // MAX means no forced result; any other value replaces the random draw in the next INIT
        // only.
        _checkerElementForce = FeverEnum.CAPSULE_TYPE.MAX;
        _isStart = false;
        _isEnable = true;
        _isPause = false;
    }

    private void Start()
    {
        string checkerName = string.Empty;
        string checkerPanelName = string.Empty;
        string checkerStockName = string.Empty;

        _feverGameState = GameObject.Find("FeverManager").GetComponent<FeverGameState>();
        _capsulePusher = _feverGameState._capsulePusher;

        checkerName = "chacker_" + _checkerNumber.ToString();
        checkerPanelName = "chacker_panel_" + _checkerNumber.ToString() + "_spr";
        checkerStockName = "stock" + _checkerNumber.ToString() + "_";

        _checkerInName = checkerName + "_in";
        _checkerOutName = checkerName + "_out";

        _checkerPanelObject = GameObject.Find(checkerName);
        _checkerPanelSprite = GameObject.Find(checkerPanelName).GetComponent<UISprite>();

        for (int index = 0; index < _maxStock; index++)
        {
            _stockObject[index] = GameObject.Find(checkerStockName + index.ToString() + "_spr");
            _stockObject[index].SetActive(false);
        }

        Transform[] findObjects = _checkerPanelObject.GetComponentsInChildren<Transform>();

        // Searches the panel and all its descendants; if several are named EFF_chaker, the last
        // one found is kept.
        foreach (Transform obj in findObjects)
        {
            if (Equals(obj.name, "EFF_chaker"))
            {
                _stopEffObject = obj.gameObject;
                _stopEffObject.SetActive(false);
            }
        }

        _checkStock = -1;
        _isStart = false;
        _isEnable = true;
        _isPause = false;

        _currentRouletteState = ROULETTE_ANIM.WAIT;
        _checkerElementForce = FeverEnum.CAPSULE_TYPE.MAX;
    }

    private void Update()
    {
        if (!_UPDATE_FLAG || _isPause)
        {
            return;
        }

        switch (_currentRouletteState)
        {
            case ROULETTE_ANIM.WAIT:
                UpdateRouletteWait();
                break;
            case ROULETTE_ANIM.INIT:
                UpdateRouletteInit();
                break;
            case ROULETTE_ANIM.START:
                UpdateRouletteStart();
                break;
            case ROULETTE_ANIM.PLAY:
                UpdateRoulettePlay();
                break;
            case ROULETTE_ANIM.STOP:
                UpdateRouletteStop();
                break;
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        // A name such as egg_3 splits into egg and 3, so only the part before the first underscore
        // is compared.
        string[] splitString = collider.gameObject.name.Split('_');
        string top = "ChakerIn";

        if (_isEnable)
        {
            if (Equals(splitString[0], "egg"))
            {
                // The ChakerIn tag marks an egg as counted, so re-entering this or another checker
                // does not count it again.
                if (collider.tag != top)
                {
                    _capsulePusher.UpdateTotalCheckerIn();
                    collider.tag = top;
                    _isStart = true;
                    // From -1, the first egg gives 0 and shows no indicator, the second gives 1
                    // and shows indicator 0, and the fourth gives 3 and shows indicator 2; a fifth
                    // is clamped to 3 and adds no spin.
                    _checkStock++;
                    _checkStock = (_maxStock < _checkStock) ? _maxStock : _checkStock;
                    if (0 < _checkStock)
                    {
                        _stockObject[_checkStock - 1].SetActive(true);
                    }
                }
            }
        }

        // This ignores _isEnable and the tag, so with _isThroughDestroy set every egg is removed,
        // counted or not.
        if (_isThroughDestroy && splitString[0] == "egg")
        {
            Destroy(collider.gameObject);
        }
    }

    private void UpdateRouletteWait()
    {
        if (_isStart)
        {
            // The in-animation plays only when leaving WAIT; spins chained from STOP go straight
            // to INIT with the panel still open.
            _checkerPanelObject.animation.Play(_checkerInName);
            _currentRouletteState = ROULETTE_ANIM.INIT;
        }
    }

    private void UpdateRouletteInit()
    {
        _isStart = false;
        _waitTime = 3;
        _rouletteCounter = 0;
        // Random.value can be 1, giving 18, which the modulo wraps to 0, so the start point is 0
        // to 17.
        _animationStartPoint = ((int) (UnityEngine.Random.value *_checkerAnimationTable.Length) %_checkerAnimationTable.Length);

        if (_checkerElementForce == FeverEnum.CAPSULE_TYPE.MAX)
        {
            _checkerElement = (FeverEnum.CAPSULE_TYPE) _feverGameState.CapsuleProbability();
        }
        else
        {
            _checkerElement = _checkerElementForce;
            _checkerElementForce = FeverEnum.CAPSULE_TYPE.MAX;
        }
        _currentRouletteState = ROULETTE_ANIM.START;
        _feverGameState._soundControl.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_077, 0.0f, 1.0f);
    }

    private void UpdateRouletteStart()
    {
        // START lasts 50 frames and changes the icon every third frame; with start point 16 and
        // counter 9, the index is (16 + 3) % 18 = 1, showing name table entry 11.
        if (_rouletteCounter < 50)
        {
            if (_rouletteCounter % _waitTime == 0)
            {
                int sprIndex = (_animationStartPoint + (_rouletteCounter/_waitTime))%_checkerAnimationTable.Length;
                int sprName = _checkerAnimationTable[sprIndex];

                _checkerPanelSprite.spriteName = _checkerNameTable[sprName];
            }
        }
        else
        {
            int elementIndex = (int)(_checkerElement) + 1;

            _checkerPanelSprite.spriteName = _checkerNameTable[elementIndex];
            _waitTime = 8;
            _rouletteCounter = 0;
            _currentRouletteState = ROULETTE_ANIM.PLAY;
            _feverGameState._soundControl.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_078, 0.0f, 1.0f);
            _stopEffObject.SetActive(true);
        }

        // This also runs on the frame that enters PLAY, so PLAY begins with the counter at 1.
        _rouletteCounter++;
    }

    private void UpdateRoulettePlay()
    {
        // With a wait of 8, the sprite changes at counters 8, 16, 24 and so on. Counters 8 and 24
        // show the base panel and 16 and 32 show the result, and from 40 to 56 the result stays,
        // so the icon blinks and then holds until frame 60.
        if (_rouletteCounter < 60)
        {
            if (_rouletteCounter % _waitTime == 0)
            {
                int rouletteFlag = (int) (_rouletteCounter / _waitTime)%2;
                rouletteFlag = (_rouletteCounter < 40) ? rouletteFlag : 0;

                if (rouletteFlag == 0)
                {
                    int elementIndex = ((int)(_checkerElement) + 1);

                    _checkerPanelSprite.spriteName = _checkerNameTable[elementIndex];
                }
                else
                {
                    _checkerPanelSprite.spriteName = _checkerNameTable[0];
                }
            }

            _rouletteCounter++;
        }
        else
        {
            _rouletteCounter = 0;
            _currentRouletteState = ROULETTE_ANIM.STOP;

            // The result reaches the pusher once per spin, when PLAY ends.
            _capsulePusher.SetCheckerElement(_checkerElement);
        }
    }

    private void UpdateRouletteStop()
    {
        // STOP waits 30 frames for another spin; if none starts, this spin's slot is released,
        // which gives -1 when nothing is stocked, and the panel closes.
        if (30 <= _rouletteCounter)
        {
            _checkStock--;
            _currentRouletteState = ROULETTE_ANIM.WAIT;
            _checkerPanelSprite.spriteName = _checkerNameTable[0];
            _checkerPanelObject.animation.Play(_checkerOutName);
            _stopEffObject.SetActive(false);
        }
        else
        {
            // A stocked spin is taken at once: with _checkStock 1 it becomes 0, indicator 0 hides,
            // and INIT runs on the next frame.
            if (0 < _checkStock)
            {
                _checkStock--;
                _stockObject[_checkStock].SetActive(false);
                _isStart = true;
                _stopEffObject.SetActive(false);
            }

            // Whether it was set just above or by an egg since the last INIT, _isStart sends the
            // checker straight back to INIT.
            if (_isStart)
            {
                _currentRouletteState = ROULETTE_ANIM.INIT;
            }
        }

        _rouletteCounter++;
    }

    /// <summary>
    /// The pusher calls this on every frame of its RESULT phase, so the out-animation can play only
    /// on the first call.
    /// </summary>
    public void GameClear()
    {
        // The panel closes only if a roulette is in progress. Either way _isEnable is false
        // afterwards, so later capsules are never counted.
        if (_currentRouletteState != ROULETTE_ANIM.WAIT)
        {
            _checkerPanelObject.animation.Play(_checkerOutName);
            _currentRouletteState = ROULETTE_ANIM.WAIT;
        }
        _isEnable = false;
    }
};
