/*
 * Drives the capsule pusher during the fever game. After StartState, Update moves from INIT to
 * PLAY, and in PLAY it turns capsule types reported by Checker_Fever into capsule objects. Each
 * capsule is built by the game state's capsule factory, placed at the item output point and
 * parented under the capsule container. SetPusherObject must run before PLAY or RESULT is reached,
 * because it sets the output, container and checker references those phases use.
 */
using System.Collections.Generic;
using UnityEngine;

public class CapsulePusherController : MonoBehaviour
{
    /// <summary>
    /// ゲーム状態クラスの参照
    /// </summary>
    private FeverGameState _feverGameState;

    /// <summary>
    /// チェッカーの参照
    /// </summary>
    private Checker_Fever _checkerFever;

    /// <summary>
    /// UPDATE FLAG
    /// </summary>
    private bool _UPDATE_FLAG = false;

    /// <summary>
    /// Counts eggs that entered the checker; the checker's tag check lets each egg add at most one
    /// through UpdateTotalCheckerIn.
    /// </summary>
    private int _totalCheckerIn;
    private int _totalMonsterCapOut;
    private int _totalCoinCapOut;
    private int _totalTimeCapOut;
    private int _checkerCapsuleCount;

    /// <summary>
    /// チェッカーキュー
    /// </summary>
    private Queue<FeverEnum.CAPSULE_TYPE> _checkerQueue = new Queue<FeverEnum.CAPSULE_TYPE>();

    /// <summary>
    /// 取得カプセルリスト
    /// </summary>
    public List<CAPSULE_INFO> _getCapsuleList = new List<CAPSULE_INFO>();

    /// <summary>
    /// 出力部分
    /// </summary>
    [HideInInspector] public GameObject _objItemOut;

    /// <summary>
    /// ルート
    /// </summary>
    [HideInInspector] public GameObject _objShooterRoot;

    [HideInInspector] public GameObject _objEffBoost00;

    [HideInInspector] public GameObject _objCapsuleParent;

    [HideInInspector] public GameObject _objShootLine;

    public GameObject _capsulePusher;
    /// <summary>
    /// Prefab names under prefab/MainGame/, picked by the index given to SetPusherObject, so valid
    /// indexes are 0 to 9.
    /// </summary>
    private string[] _pusherNeme = new string[]
    {
        "p_set00",
        "p_set01",
        "p_set02",
        "p_set03",
        "p_set04",
        "p_set05",
        "p_set06",
        "p_set07",
        "p_set08",
        "p_set09"
    };

    /// <summary>
    /// プッシャーの状態
    /// </summary>
    private FeverEnum.PUSHER_PHASE _currentPhase = FeverEnum.PUSHER_PHASE.NONE;

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Awake()
    {
        // Requires an object named FeverManager with a FeverGameState component, whose capsule
        // factory DropCheckerCapsule uses.
        _feverGameState = GameObject.Find("FeverManager").GetComponent<FeverGameState>();
        _checkerQueue.Clear();
    }

    /// <summary>
    /// スタート処理
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
        // The phase is ignored until StartState sets this flag.
        if (!_UPDATE_FLAG)
        {
            return;
        }

        switch (_currentPhase)
        {
            case FeverEnum.PUSHER_PHASE.NONE:
                break;
            // INIT lasts one frame; the next Update switches to PLAY, and queued capsules start
            // dropping.
            case FeverEnum.PUSHER_PHASE.INIT:
                SetCurrentPhase(FeverEnum.PUSHER_PHASE.PLAY);
                break;

            case FeverEnum.PUSHER_PHASE.PLAY:
                DropCheckerCapsule();
                break;

            case FeverEnum.PUSHER_PHASE.STOP:
                break;

            // GameClear runs on every frame spent in RESULT; only the first call can close a
            // running roulette.
            case FeverEnum.PUSHER_PHASE.RESULT:
                _checkerFever.GameClear();
                break;
        }
    }

    /// <summary>
    /// 落とす
    /// </summary>
    private void DropCheckerCapsule()
    {
        // Releases at most one capsule per frame, so results queued together come out on
        // successive frames in the order the checker reported them.
        if (0 < _checkerQueue.Count)
        {
            FeverEnum.CAPSULE_TYPE type = _checkerQueue.Dequeue();
            GameObject objCapsuleGet = _feverGameState._createCapsule.GetMakeCapsule(type);
            objCapsuleGet.transform.position = _objItemOut.transform.position;
            objCapsuleGet.transform.parent = _objCapsuleParent.transform;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
    }

    /// <summary>
    /// スタート
    /// </summary>
    public void StartState()
    {
        // Results from an earlier run are discarded before the phase restarts.
        _getCapsuleList.Clear();
        SetCurrentPhase(FeverEnum.PUSHER_PHASE.INIT);
        _UPDATE_FLAG = true;
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void UpdateSate()
    {
    }

    public void SetPusherObject(int pusherIndex)
    {
        // カプセルプッシャーの読み込み
        string pusherPrefabs = "prefab/MainGame/";
        GameObject objPusher = (GameObject)Resources.Load(pusherPrefabs + _pusherNeme[pusherIndex]);
        GameObject pusher = (GameObject)GameObject.Instantiate(objPusher);
        GameObject objLocal = GameObject.Find("pusher_set");
        // Local position and scale are read before reparenting and written back afterwards, so the
        // prefab's own local values end up relative to pusher_set rather than adjusted to keep its
        // world placement.
        Vector3 pos = pusher.transform.localPosition;
        Vector3 scl = pusher.transform.localScale;
        pusher.transform.parent = objLocal.transform;
        pusher.transform.localScale = scl;
        pusher.transform.localPosition = pos;
        pusher.name = _pusherNeme[pusherIndex];

        // These lookups search under the _capsulePusher object, not under the pusher just created.
        _objItemOut = _capsulePusher.transform.FindChild("item_out").gameObject;
        _objCapsuleParent = _capsulePusher.transform.FindChild("coinAll").gameObject;
        _objShootLine = _capsulePusher.transform.FindChild("LineRender").gameObject;

        _objShooterRoot = objLocal.transform.FindChild("ShooterRoot").gameObject;
        _objEffBoost00 = _objShooterRoot.transform.FindChild("EFF_boost00").gameObject;

        _checkerFever = GameObject.Find("chacker_0_on").GetComponent<Checker_Fever>();

        _objEffBoost00.SetActive(false);

        _objShooterRoot.transform.FindChild("ShooterSetCard").gameObject.SetActive(false);
    }

    /// <summary>
    /// InitLoadPrefab
    /// </summary>
    private void InitLoadPrefab()
    {
    }

    public void SetCapsuleList(int index, int type, int data)
    {
        CAPSULE_INFO info = new CAPSULE_INFO(index, type, data);
        _getCapsuleList.Add(info);
    }

    /// <summary>
    /// Returns the stored list itself, so callers see later additions and the clear done by
    /// StartState.
    /// </summary>
    public List<CAPSULE_INFO> GetCapsuleList()
    {
        return _getCapsuleList;
    }

    /// <summary>
    /// チェッカー通過数加算
    /// </summary>
    public void UpdateTotalCheckerIn()
    {
        _totalCheckerIn++;
    }

    /// <summary>
    /// チェッカー側から値の設定
    /// </summary>
    public void SetCheckerElement(FeverEnum.CAPSULE_TYPE element)
    {
        // Types reported outside PLAY are dropped, not kept for later.
        if (_currentPhase == FeverEnum.PUSHER_PHASE.PLAY)
        {
            _checkerQueue.Enqueue(element);
        }
    }

    /// <summary>
    /// Phase
    /// </summary>
    /// <param name="setPhase"></param>
    public void SetCurrentPhase(FeverEnum.PUSHER_PHASE setPhase)
    {
        _currentPhase = setPhase;
    }

    /// <summary>
    /// カプセル結果
    /// </summary>
    public class CAPSULE_INFO
    {
        public int _index;
        public int _type;
        public int _data;

        /// <summary>
        /// Any value not passed defaults to 0.
        /// </summary>
        public CAPSULE_INFO(int arg0 = 0, int arg1 = 0, int arg2 = 0)
        {
            _index = arg0;
            _type = arg1;
            _data = arg2;
        }
    }
};
