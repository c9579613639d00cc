/*
 * Runs the player's card skills in a coin-pusher race game. StartState caches the scene's
 * controllers and builds the skill buttons, gauges and card effects for each slot. SkillExecute
 * applies a card's skill when it is used, and UpdateState, called each frame, counts down every
 * running skill and ends it through SkillInit. Each of the five slots keeps a timer phase, a
 * length and a start reference, counted in seconds for time types 0 and 1 and in coins for the
 * other types. Skills of one kind stack: the strongest entry is held as the active state, weaker
 * or displaced ones wait in a list with their timers paused, and SkillInit resumes the next
 * strongest when the active one ends. A monster cut-in, started by CutInInit and stepped by
 * CutInUpdate, pauses the game while it plays, and running skill timers pause with it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skills : MonoBehaviour
{
    /// <summary>
    /// Set only through SetPhase, which also clears IsPhaseInit and stamps PhaseTime with
    /// Time.time, so the three fields always describe the same phase change.
    /// </summary>
    public Skills.SKILL_PHASE SkillPhase;
    public bool IsPhaseInit;
    public float PhaseTime;
    /// <summary>
    /// Cut-in state stepped by CutInUpdate: CutInInit sets IN, the IN step builds the panel and
    /// moves to LOOP, LOOP moves to OUT after one second, and OUT returns to NONE and resumes the
    /// game.
    /// </summary>
    public Skills.CUT_IN cutInPhase;
    /// <summary>
    /// Time.time taken when LOOP starts and again when OUT starts; each of those steps measures its
    /// wait from it.
    /// </summary>
    private float cutInStartTime;
    /// <summary>
    /// Skill and monster of the card whose cut-in is shown, copied by CutInInit from that card at
    /// the moment it is called and read by the next IN step.
    /// </summary>
    private int cutInSkillID;
    private int cutInMonsterID;
    /// <summary>
    /// Skill table indexed directly by skill ID, copied by reference from GameState in StartState;
    /// every lookup with a card's SkillID expects that ID to be a valid index.
    /// </summary>
    public SKILL_DATA[] gSkillDataTables;
    public bool SkillUseHalf;
    /// <summary>
    /// Set to 10 or 11 by SpecialButton and reset to 0 by StartState.
    /// </summary>
    public float fFeverTime;
    /// <summary>
    /// Element of the active field skill (Calc 17): 0 when none is active, 1 to 5 otherwise,
    /// picking which field effect prefab is shown and later deleted.
    /// </summary>
    public int elementType;
    /// <summary>
    /// Raised whenever a field skill is used and lowered by SkillInit when the last field entry
    /// ends.
    /// </summary>
    public bool elementPlayerType;
    private CardGameState scCGS;
    private ObjectController scObjCtl;
    private CreateCoin scCreCoin;
    private CoinPusherController scCPC;
    private Wall scWall;
    private GameState scGS;
    private Push scPush;
    private MainGameButton scMGB;
    private RaceGameState scRGS;
    private SoundControl scSound;
    private OperaSkills scOpeSkill;
    private GameObject[] objSkillButtonOn;
    private GameObject[] objSkillButtonOff;
    public bool SpeedUpFlag1;
    public bool SpeedUpFlag2;
    /// <summary>
    /// True while a Calc 5 skill holds; further Calc 5 uses queue their card index in
    /// listChangeDisable instead of adding a second prohibition effect.
    /// </summary>
    public bool ChangeDisableFlag_e;
    /// <summary>
    /// Active speed-up entry: arg0 is the multiplier (argument0 / 100) and CardIndex its card. An
    /// arg0 of exactly 1.0 with CardIndex -1 means none is active; SpeedUp compares new values
    /// against arg0 to decide whether they take over or wait.
    /// </summary>
    public Skills.USE_SKILL_DATA SpeedUp_p;
    /// <summary>
    /// Active field speed-up entry, kept with the same rules as SpeedUp_p but fed by SpeedUpElement
    /// and ended by SkillInit case 17.
    /// </summary>
    public Skills.USE_SKILL_DATA SpeedUp_p_e;
    /// <summary>
    /// Active enemy slow entry shared by SpeedDown and TrapSpeedDown. A smaller arg0 is stronger
    /// and 1.0 means none; for traps arg1 holds the skill ID that picks the trap effect.
    /// </summary>
    public Skills.USE_SKILL_DATA SpeedDown_e;
    /// <summary>
    /// Active wall and pusher entries; arg0 holds the level, and 0 with CardIndex -1 means no
    /// change is active.
    /// </summary>
    public Skills.USE_SKILL_DATA WallLevelState;
    public Skills.USE_SKILL_DATA PusherLevelState;
    private GameObject objMonsterCutin;
    private GameObject objChacker;
    private GameObject coinRoot;
    /// <summary>
    /// argument0 - 1 of the latest ChangeCoin skill and -1 when none is active; ChangeCoin shows
    /// the gold effect when it is 3 and the rainbow effect otherwise.
    /// </summary>
    public int coinChangeType;
    /// <summary>
    /// Active hurdle entry. Its arg0 stores the skill ID, which serves both as the level later uses
    /// compare against and as the table index HurdleDestructionEff reads the rock type from; -1
    /// means none.
    /// </summary>
    private Skills.USE_SKILL_DATA beforeHurdleType;
    /// <summary>
    /// Raised by hurdle and sleep skills; the end of the last entry of either kind clears it,
    /// whatever the other kind is doing.
    /// </summary>
    public bool enamyMoveImpossibilityFlag;
    private Skills.USE_SKILL_DATA beforeTrapType;
    /// <summary>
    /// Active ban, panic, sleep and stone entries follow the hurdle pattern: arg0 is the skill ID
    /// used as the level, and -1 in arg0 means none.
    /// </summary>
    public Skills.USE_SKILL_DATA enemyData;
    private Skills.USE_SKILL_DATA beforeChangeBanType;
    /// <summary>
    /// Raised by ban (Calc 27) and stone (Calc 30), cleared when either ends, and recomputed by
    /// ChangeEnemyRandom from the cards still running those skills.
    /// </summary>
    public bool isEnemyChangeBan;
    /// <summary>
    /// Set to 1 each time the ban animation starts on the enemy texture.
    /// </summary>
    public int enamyChengeBanAnimState;
    private Skills.USE_SKILL_DATA beforePanicType;
    /// <summary>
    /// The ParentEnemy object that EnemyPanic tweens and SkillInit toggles back.
    /// </summary>
    public GameObject objPanic;
    public bool isPanic;
    /// <summary>
    /// Snapshot of createCoinNum taken on every panic use.
    /// </summary>
    public int startCoinNum;
    /// <summary>
    /// Tracks whether the panic tweens were started, so SkillInit toggles them back only once when
    /// the last panic entry ends.
    /// </summary>
    public bool panicflag;
    private Skills.USE_SKILL_DATA beforeSleepType;
    private Skills.USE_SKILL_DATA beforeStoneType;
    public bool enamyMoveStoneFlag;
    private Skills.USE_SKILL_DATA beforeLuckyType;
    /// <summary>
    /// Copy of ChuckerLotTable taken in StartState; LuckyChucker multiplies the live table and
    /// SkillInit case 19 restores it from here.
    /// </summary>
    public int[] startChuckerRate;
    private int startChuckerLotRandomMax;
    private Skills.USE_SKILL_DATA beforeStopType;
    public bool enamyMoveStopFlag;
    private Skills.USE_SKILL_DATA beforeBindType;
    public bool enamySkillBindFlag;
    /// <summary>
    /// Grayscale shader used while a stone skill holds and the transparent shader restored when it
    /// ends, both applied to the enemy UITexture.
    /// </summary>
    private Shader _shaderGray;
    private Shader _shaderTran;
    private GameObject enamyTex;
    private UITexture enamyUiTex;
    /// <summary>
    /// Enemy and player texture scales recorded when the tracked effects were created; UpdateState
    /// compares the current scale to these to spot a resize.
    /// </summary>
    private Vector3 beforeEnemyTexSize;
    /// <summary>
    /// Last effect created by EffectPlayCommonAddList for the player side (PlayerTex) or for any
    /// other side (EnemyTex); UpdateState repositions them.
    /// </summary>
    private GameObject EnemyTex;
    private GameObject PlayerTex;
    private Vector3 beforePlayerTexSize;
    /// <summary>
    /// Set by SkillBreak from the opera phase; when it is false, UpdateState shows the miss effect
    /// once the break's target time passes.
    /// </summary>
    public bool skillBreakFlag;
    public int SkillTestID;
    public int CardTestID;
    public bool IsSpecialTime;
    /// <summary>
    /// Timer state of each card slot, moved by SkillExecute, the stacking methods, SkillInit
    /// callers and UpdateState.
    /// </summary>
    private Skills.SKILL_TIMER[] TimePhase = new Skills.SKILL_TIMER[5];
    /// <summary>
    /// Countdown shown on each card, in seconds or coins depending on the skill's time type.
    /// </summary>
    private NumberFont[] fontSkillTime = new NumberFont[5];
    private UISprite[] sprSkillGauge = new UISprite[5];
    /// <summary>
    /// Coins a card needs before its skill button is enabled and coins gathered so far; a cost of 0
    /// keeps the gauge from ever filling.
    /// </summary>
    private int[] maxNeedCoin = new int[5];
    private int[] nowNeedCoin = new int[5];
    /// <summary>
    /// Element forced on the enemy cards, -1 when none; passed to CardBattleUpdate on each change.
    /// </summary>
    public int ElementChange_e = -1;
    /// <summary>
    /// Each list holds the entries of one stacking skill kind that are not currently active. Speed,
    /// wall, pusher, trap and the enemy status lists hold USE_SKILL_DATA values; listChangeDisable
    /// and listElementChange_e hold card indices.
    /// </summary>
    public ArrayList listSpeedUp_p = new ArrayList();
    public ArrayList listSpeedUp_p_element = new ArrayList();
    public ArrayList listSpeedDown_e = new ArrayList();
    public ArrayList listChangeDisable = new ArrayList();
    public ArrayList listElementChange_e = new ArrayList();
    /// <summary>
    /// Card index of the latest ElementChange; a newer use zeroes that card's timer.
    /// </summary>
    private int beforElementChange = -1;
    public ArrayList listWall = new ArrayList();
    public ArrayList listPusher = new ArrayList();
    /// <summary>
    /// Length of each running skill (seconds or coins) and its start reference (Time.time or the
    /// coin count at start). Pausing banks the used part into SkillTimer, and resuming moves the
    /// start reference to the current time or coin count.
    /// </summary>
    private float[] SkillTimer = new float[5];
    private float[] SkillStartTime = new float[5];
    /// <summary>
    /// Live effect clones that can be removed later by prefab name through EffectDeleteCommon.
    /// </summary>
    public ArrayList listEffect = new ArrayList();
    /// <summary>
    /// One effect clone per card slot, created in StartState and only shown or hidden afterwards.
    /// </summary>
    private GameObject[] objSkillEff = new GameObject[5];
    /// <summary>
    /// Components of the two chacker objects, found only when chacker_set exists in the scene.
    /// </summary>
    private Chucker[] scChucker = new Chucker[2];
    /// <summary>
    /// One entry per ChangeCoin use; only the count is read, to tell when the last use ends.
    /// </summary>
    public ArrayList listChengeCoin = new ArrayList();
    /// <summary>
    /// Card index of the latest ChangeCoin use; a newer use zeroes that card's timer.
    /// </summary>
    private int beforeCoin = -1;
    public ArrayList listHurdle_e = new ArrayList();
    public ArrayList listTrap_e = new ArrayList();
    public ArrayList listChangeBan = new ArrayList();
    public ArrayList listPanic_e = new ArrayList();
    public ArrayList listSleep_e = new ArrayList();
    public ArrayList listStone_e = new ArrayList();
    public ArrayList listLucky = new ArrayList();
    /// <summary>
    /// Slot value LuckyChucker assigns for type 2, which multiplies lot slots 5 to 7 instead of a
    /// single slot.
    /// </summary>
    public int CUBE_TYPE = 5;
    public ArrayList listStop = new ArrayList();
    public ArrayList listSkillBind_e = new ArrayList();
    /// <summary>
    /// Parallel arrays: an enemy texture width from objEnamyTexSize selects the panic effect
    /// position at the same index of enemyConfusionObjLocalPos.
    /// </summary>
    private Vector3[] objEnamyTexSize = new Vector3[] { new Vector3(169f, 167f, 1f), new Vector3(213f, 213f, 1f), new Vector3(266f, 269f, 1f) };
    private Vector3[] enemyConfusionObjLocalPos = new Vector3[] { new Vector3(88f, 190f, 0f), new Vector3(106f, 230f, 0f), new Vector3(133f, 282f, 0f) };
    private int[] enemySleepObjLocalPos_Y = new int[] { 130, 170, 210 };
    private float startSpeed = 1f;

    /// <summary>
    /// Must run before UpdateState or SkillExecute: it fills every cached reference those methods
    /// dereference and builds the per-slot UI. It also sets each skill kind's active entry to its
    /// none value (1.0 speed, level 0, or -1) and clears every waiting list. Player cards, skill
    /// table and lot table all come from the GameState on the object named ScriptObject.
    /// </summary>
    public void StartState()
    {
        this.scGS = GameObject.Find("ScriptObject").GetComponent<GameState>();
        this.scCGS = this.scGS.scCGS;
        this.scCPC = this.scGS.scCPC;
        this.scCreCoin = this.scGS.scCreCoin;
        this.scObjCtl = this.scGS.scObjCtl;
        this.scPush = this.scGS.scPush;
        this.scWall = this.scGS.scWall;
        this.scMGB = this.scGS.scMGB;
        this.scRGS = this.scGS.scRGS;
        this.scSound = this.scGS.scSound;
        this.gSkillDataTables = this.scGS.SkillDataTable;
        this.scOpeSkill = this.scGS.scOpeSkill;

        //チャッカーチェック
        if(GameObject.Find("chacker_set") != null)
        {
            this.objChacker = GameObject.Find("chacker_set");
            this.scChucker[0] = GameObject.Find("chacker_0_on").GetComponent<Chucker>();
            this.scChucker[1] = GameObject.Find("chacker_1_on").GetComponent<Chucker>();
        }

        //自身初期化
        coinRoot = scObjCtl.GetUseObject(GameEnum.eUseObject.coinAll);

        //コスト・ボタン初期化
        GameObject[] objSkillFont = scObjCtl.GetUseObjectArray(GameEnum.eUseObject.p_card0_font2, 5);
        objSkillButtonOn = scObjCtl.GetUseObjectArray(GameEnum.eUseObject.SkillOn0, 5);
        objSkillButtonOff = scObjCtl.GetUseObjectArray(GameEnum.eUseObject.SkillOff0, 5);
        GameObject[] objSkillCost = scObjCtl.GetUseObjectArray(GameEnum.eUseObject.SkillText0, 5);
        GameObject[] objSkillCard = scObjCtl.GetUseObjectArray(GameEnum.eUseObject.SkillCard0, 5);
        GameObject[] objCostGauge = scObjCtl.GetUseObjectArray(GameEnum.eUseObject.SkillGauge0, 5);
        // Every slot starts hidden and IDLE with an empty gauge. A slot whose card has no skill
        // (SkillID 0 or less) has the whole button parent hidden and keeps a cost of 0, so
        // UpdateSkillGauge never fills it.
        for (int i = 0; i < 5; i++)
        {
            fontSkillTime[i] = objSkillFont[i].GetComponent<NumberFont>();
            objSkillFont[i].SetActive(false);
            objSkillButtonOn[i].SetActive(false);
            objSkillCard[i].SetActive(false);
            objSkillButtonOff[i].SetActive(true);
            sprSkillGauge[i] = objCostGauge[i].GetComponent<UISprite>();
            sprSkillGauge[i].fillAmount = 0;
            TimePhase[i] = Skills.SKILL_TIMER.IDLE;
            if (0 < scCGS.PlayerCards[i].SkillID)
            {
                UISprite spr = objSkillCost[i].GetComponent<UISprite>();
                UILabel lab = objSkillButtonOn[i].transform.FindChild("p_skill_item0_Label").GetComponent<UILabel>();
                //リソースが新規スキルのIDになるため「1」に置き換え
                spr.spriteName = "MAIN_btn_skill_i" + GetSkillSpriteIndex(scCGS.PlayerCards[i].SkillID);
                lab.text = gSkillDataTables[scCGS.PlayerCards[i].SkillID].btnText.Replace("\\n", "\n");
                // Both branches read the same table cost, so a card needs the same coins in and
                // out of the tutorial.
                if (!scGS.isTutorial)
                {
                    maxNeedCoin[i] = gSkillDataTables[scCGS.PlayerCards[i].SkillID].coin;
                }
                else
                {
                    maxNeedCoin[i] = gSkillDataTables[scCGS.PlayerCards[i].SkillID].coin;
                }
                // Each round starts with an empty gauge, so the button is enabled only after
                // UpdateSkillGauge adds the full cost.
                nowNeedCoin[i] = 0;
            }
            else
            {
                objSkillButtonOn[i].transform.parent.gameObject.SetActive(false);
            }
        }

        //属性変更
        ElementChange_e = -1;

        //スキル個別初期化
        listSpeedUp_p.Clear();
        // 1.0 is the no-change marker that SpeedUp, SpeedDown, TrapSpeedDown and SkillInit test
        // with exact equality, so these resets must keep exactly 1.0.
        SpeedUp_p.arg0 = 1.0f;
        SpeedUp_p.CardIndex = -1;
        listSpeedUp_p_element.Clear();
        SpeedUp_p_e.arg0 = 1.0f;
        SpeedUp_p_e.CardIndex = -1;
        listSpeedDown_e.Clear();
        SpeedDown_e.arg0 = 1.0f;
        SpeedDown_e.CardIndex = -1;
        listChangeDisable.Clear();
        listElementChange_e.Clear();

        //壁レベル・プッシャーレベル
        listWall.Clear();
        // Level 0 marks no wall or pusher change; WallChange and PusherChange apply a new skill
        // directly when the current level is 0.
        WallLevelState.arg0 = 0;
        WallLevelState.CardIndex = -1;
        listPusher.Clear();
        PusherLevelState.arg0 = 0;
        PusherLevelState.CardIndex = -1;

        listEffect.Clear();
        GameObject tempEff;
        //エフェクトはカードの上から描画されるため別処理
        tempEff = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_card01);
        for (int i = 0; i < 5; i++)
        {
            //カード位置移動
            GameObject obj = scObjCtl.GetUseObject((GameEnum.eUseObject)((int)GameEnum.eUseObject.P_CARD0 + i));
            GameObject effCard = (GameObject)Instantiate(tempEff);
            effCard.transform.parent = obj.transform;
            effCard.transform.localPosition = tempEff.transform.localPosition;
            effCard.transform.localScale = tempEff.transform.localScale;
            objSkillEff[i] = effCard;
            objSkillEff[i].SetActive(false);
        }

        this.fFeverTime = 0f;

        this.objMonsterCutin = scObjCtl.GetUseObject(GameEnum.eUseObject.MonsterCutin);
        this.objMonsterCutin.SetActive(false);

        // An arg0 of -1 is the none marker tested by the hurdle, ban, panic, sleep, stone and bind
        // methods before deciding whether a new use takes effect.
        listHurdle_e.Clear();
        beforeHurdleType.CardIndex = -1;
        beforeHurdleType.arg0 = -1;

        listTrap_e.Clear();

        listChangeBan.Clear();
        beforeChangeBanType.CardIndex = -1;
        beforeChangeBanType.arg0 = -1;

        listPanic_e.Clear();
        beforePanicType.CardIndex = -1;
        beforePanicType.arg0 = -1;
        objPanic = scObjCtl.GetUseObject(GameEnum.eUseObject.ParentEnemy);

        listSleep_e.Clear();
        beforeSleepType.CardIndex = -1;
        beforeSleepType.arg0 = -1;

        listStone_e.Clear();
        beforeStoneType.CardIndex = -1;
        beforeStoneType.arg0 = -1;

        listLucky.Clear();
        beforeLuckyType.CardIndex = -1;
        beforeLuckyType.arg0 = -1;
        // The copy has 18 slots and takes every entry of ChuckerLotTable, so the table is expected
        // to have at most 18 entries for the restore in SkillInit to cover it.
        startChuckerRate = new int[18];
        for (int i = 0; i < scCPC.ChuckerLotTable.Length; i++)
        {
            startChuckerRate[i] = scCPC.ChuckerLotTable[i];
        }
        listStop.Clear();
        beforeStopType.CardIndex = -1;
        beforeStopType.arg0 = -1;

        coinChangeType = -1;

        listSkillBind_e.Clear();
        beforeBindType.CardIndex = -1;
        beforeBindType.arg0 = -1;

        cutInPhase = CUT_IN.NONE;

        // The enemy texture's UITexture is cached so the stone skill can swap its shader between
        // the two looked-up shaders.
        this.enamyTex = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy_texture);
        this._shaderGray = Shader.Find("Custom/GrayscaleLol");
        this._shaderTran = Shader.Find("Unlit/Transparent Colored");
        this.enamyUiTex = this.enamyTex.GetComponent<UITexture>();
    }

    public enum SKILL_COIN
    {
        IDLE,
        PLAY,
        PAUSE_INIT,
        PAUSE,
        RESUME
    }

    public enum SKILL_PHASE
    {
        NONE,
        WINDOW_OPEN,
        ACT_EFFECT,
        SKILL_EXEC,
        CLOSE,
        ACT_EFFECT_E,
        SKILL_EXEC_E,
        CLOSE_E
    }

    public enum SKILL_TIMER
    {
        IDLE,
        PLAY,
        PAUSE_INIT,
        PAUSE,
        RESUME,
        PAUSE_ANIM
    }

    public enum CUT_IN
    {
        NONE,
        IN,
        LOOP,
        OUT
    }

    public enum EFF_PARENT
    {
        COMMON,
        PLAYER,
        ENEMY,
        PUSHER,
        PROHIBITION,
        CHACKE0,
        CHACKE1,
        BIND_E,
        SHOOTER,
        ELEMENT_FIELD,
        SAMON
    }

    /// <summary>
    /// Called every frame after StartState. For each card with a monster it advances that card's
    /// timer state, ends a skill that ran out, and realigns some effects with resized textures. It
    /// then finishes the kick animation, times the SkillBreak effects and steps the cut-in last.
    /// </summary>
    public void UpdateState()
    {
        for (int i = 0; i < scCGS.PlayerCardNum; i++)
        {
            if (0 < scCGS.PlayerCards[i].MonsterID)
            {
                int SkillID = scCGS.PlayerCards[i].SkillID;
                int TimeType = gSkillDataTables[SkillID].time_type;
                // PLAY counts down, PAUSE_ANIM waits out a cut-in, PAUSE_INIT banks the used part
                // once and becomes PAUSE, PAUSE holds, and RESUME restarts the reference and
                // returns to PLAY.
                switch (TimePhase[i])
                {
                    case SKILL_TIMER.IDLE:
                        break;
                    case SKILL_TIMER.PLAY:
                        if (!scOpeSkill.cutInFlag)
                        {
                            // Time types 0 and 1 compare elapsed seconds (GetTime) against the
                            // length; other types compare 0 against the coins left, so both end
                            // when the second value passes the first.
                            float GetTime = 0;
                            float Timer = 0f;
                            //時間経過系のスキル以外はコインの枚数
                            if (TimeType == 0 || TimeType == 1)
                            {
                                // Example: length 15 started at Time.time 100; at 106.4 the
                                // countdown shows 8 (15 - 6.4, truncated), and at 115.2 the
                                // elapsed 15.2 exceeds 15 and the skill ends.
                                GetTime = Time.time - SkillStartTime[i];
                                fontSkillTime[i].Value = (SkillTimer[i] < GetTime) ? 0 : (int)(SkillTimer[i] - GetTime);
                                Timer = SkillTimer[i];
                            }
                            else
                            {
                                GetTime = 0f;
                                // Example: limit 10 with start coin 200; at coin 204 the countdown
                                // shows 6, at 210 it shows 0 and keeps running, and at 211 it
                                // shows -1, which is below 0 and ends the skill.
                                fontSkillTime[i].Value = (int)SkillTimer[i] - (Share.get().param.mainGame.coin - (int)SkillStartTime[i]);
                                Timer = fontSkillTime[i].Value;
                            }
                            if (Timer < GetTime)
                            {
                                // SkillInit runs before this card is reset because, for stacking
                                // kinds, it may hand the effect to a waiting card and mark that
                                // card RESUME; this card then drops to IDLE and hides its
                                // countdown and, for time types 0 and 1, its card effect.
                                SkillInit(scCGS.PlayerCards[i].SkillID);
                                TimePhase[i] = SKILL_TIMER.IDLE;
                                fontSkillTime[i].gameObject.SetActive(false);
                                if (TimeType == 0 || TimeType == 1)
                                {
                                    objSkillEff[i].SetActive(false);
                                }
                                SkillTimer[i] = 0;
                            }

                            // These effects were placed from the texture scale at creation. If the
                            // texture has been rescaled, each is moved by averaging its position
                            // with half the new scale, and the new scale becomes the baseline so
                            // the move happens once per change.
                            int Calc = gSkillDataTables[SkillID].Calc;
                            switch (Calc)
                            {
                                case 1: //味方加速
                                    if (PlayerTex != null)
                                    {
                                        GameObject objPlayerTex = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player_texture);
                                        if (beforePlayerTexSize != objPlayerTex.transform.localScale)
                                        {
                                            Vector3 ef_size = objPlayerTex.transform.localScale / 2;
                                            PlayerTex.transform.localPosition = (PlayerTex.transform.localPosition + ef_size) / 2;
                                            beforePlayerTexSize = objPlayerTex.transform.localScale;
                                        }
                                    }
                                    break;
                                case 2://敵減速
                                    if (EnemyTex != null)
                                    {
                                        GameObject objEnemyTex = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy_texture);
                                        if (beforeEnemyTexSize != objEnemyTex.transform.localScale)
                                        {
                                            Vector3 ef_size = objEnemyTex.transform.localScale / 2;
                                            EnemyTex.transform.localPosition = (EnemyTex.transform.localPosition + ef_size) / 2;
                                            beforeEnemyTexSize = objEnemyTex.transform.localScale;
                                        }
                                    }
                                    break;
                                case 28://敵パニック
                                    if (EnemyTex != null)
                                    {
                                        GameObject objEnemyTex = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy_texture);
                                        if (beforeEnemyTexSize != objEnemyTex.transform.localScale)
                                        {
                                            // Panic looks up the current texture width in
                                            // objEnamyTexSize and moves the effect to the matching
                                            // preset position; a width not in the table leaves the
                                            // position as it is.
                                            for (int j = 0; j < this.objEnamyTexSize.Length; j++)
                                            {
                                                if (objEnemyTex.transform.localScale.x == this.objEnamyTexSize[j].x)
                                                {
                                                    EnemyTex.transform.localPosition = this.enemyConfusionObjLocalPos[j];
                                                    break;
                                                }
                                            }
                                            beforeEnemyTexSize = objEnemyTex.transform.localScale;
                                        }
                                    }
                                    break;
                                case 29://敵睡眠
                                    break;
                            }
                        }
                        else
                        {
                            // While a cut-in plays, the elapsed time is banked into SkillTimer.
                            // For example, 20 - 5 leaves 15, and the clock restarts from
                            // PAUSE_ANIM so the cut-in time is not counted. Coin-based skills
                            // keep their count and start coin.
                            if (TimeType == 0 || TimeType == 1)
                            {
                                SkillTimer[i] -= (Time.time - SkillStartTime[i]);
                            }
                            TimePhase[i] = SKILL_TIMER.PAUSE_ANIM;
                        }
                        break;
                    // Waits until the cut-in is over, then restarts the reference for time-based
                    // skills so the seconds banked in SkillTimer count down from now; coin-based
                    // skills go on measuring from their original start coin.
                    case SKILL_TIMER.PAUSE_ANIM:
                        if (!scOpeSkill.cutInFlag)
                        {
                            if (TimeType == 0 || TimeType == 1)
                            {
                                SkillStartTime[i] = Time.time;
                            }
                            TimePhase[i] = SKILL_TIMER.PLAY;
                        }
                        break;
                    // The stacking methods set PAUSE_INIT when a card's entry is displaced or
                    // queued; this step runs once, banks the used part of the length, and leaves
                    // the card in PAUSE until SkillInit marks it RESUME.
                    case SKILL_TIMER.PAUSE_INIT:
                        //時間経過系のスキル以外はコインの枚数
                        if (TimeType == 0 || TimeType == 1)
                        {
                            // Time-based skills bank the elapsed seconds on pause, coin-based
                            // ones the coins taken so far, as RESUME restarts the reference.
                            SkillTimer[i] -= (Time.time - SkillStartTime[i]);
                        }
                        else
                        {
                            // Example: limit 10, start coin 200, paused at coin 204 leaves 6, and
                            // RESUME takes the coin count at that moment as the new start.
                            SkillTimer[i] -= (Share.get().param.mainGame.coin - SkillStartTime[i]);
                        }
                        TimePhase[i] = SKILL_TIMER.PAUSE;
                        break;
                    case SKILL_TIMER.PAUSE:
                        break;
                    // Moving the reference to now means the time or coins that passed while paused
                    // are not charged to the skill.
                    case SKILL_TIMER.RESUME:
                        //時間経過系のスキル以外はコインの枚数
                        if (TimeType == 0 || TimeType == 1)
                        {
                            SkillStartTime[i] = Time.time;
                        }
                        else
                        {
                            SkillStartTime[i] = Share.get().param.mainGame.coin;
                        }
                        TimePhase[i] = SKILL_TIMER.PLAY;
                        break;
                }
            }
        }

        // SkillBreak category 2 starts the animation at monAniName[5] and raises skillKickFlag;
        // once that animation stops, the texture blends to monAniName[1] over 0.2 seconds and the
        // flag clears so the blend happens once.
        if (this.skillKickFlag && !this.scRGS.objPlayer_tex.animation.IsPlaying(RaceGameState.monAniName[5]))
        {
            this.scRGS.objPlayer_tex.animation.CrossFade(RaceGameState.monAniName[1], 0.2f);
            this.skillKickFlag = false;
        }

        // SkillBreak effect timing only advances while the opera skill controller is IDLE or NONE.
        if (scOpeSkill.nowPhase == OperaSkills.PHASE.IDLE || scOpeSkill.nowPhase == OperaSkills.PHASE.NONE)
        {
            // A clear-all effect from SkillBreak category 100 is destroyed after 4 seconds of
            // accumulated time. Unity then compares the destroyed object equal to null, so later
            // frames take the second branch, which does nothing because the target time was set to
            // 0.
            if (this.effClearAll != null)
            {
                this.skillBreakAnimEffNowTime += Time.deltaTime;

                if (this.skillBreakAnimEffNowTime >= 4)
                {
                    Destroy(this.effClearAll);
                    this.skillBreakAnimEffTargetTime = 0;
                }
            }
            else if (this.skillBreakAnimEffTargetTime != 0)
            {
                // Other break categories set a target of 1 or 2 seconds; when it is reached, the
                // miss effect appears over the player background unless skillBreakFlag is set, and
                // the target returns to 0 so this fires once.
                this.skillBreakAnimEffNowTime += Time.deltaTime;

                if (this.skillBreakAnimEffNowTime >= this.skillBreakAnimEffTargetTime)
                {
                    if (!this.skillBreakFlag)
                    {
                        EffectPlayCommon(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Miss), scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player), scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Miss).transform.localPosition);
                    }
                    this.skillBreakAnimEffTargetTime = 0;
                }
            }
        }

        // The cut-in steps after the timers, so a cut-in requested by a skill that ended this
        // frame starts on this same call.
        this.CutInUpdate();
    }

    /// <summary>
    /// Steps the cut-in one state per call. IN fills the panel from the monster table, plays its in
    /// animation and particles, and pauses the game through scOpeSkill. LOOP holds for one second,
    /// and OUT waits before hiding the panel and resuming the game through scOpeSkill.
    /// </summary>
    private void CutInUpdate()
    {
        switch (cutInPhase)
        {
            case CUT_IN.IN:
                MONSTER_DATA md = Share.get().dataTableManager.monsterTable[cutInMonsterID];

                UILabel textOp = this.objMonsterCutin.transform.Find("textOp").GetComponent<UILabel>();
                textOp.text = this.gSkillDataTables[this.cutInSkillID].Name;

                UITexture mainTexture = this.objMonsterCutin.transform.Find("MonsterPanel/ScaleObject/MonsterTexture").GetComponent<UITexture>();
                Utility.setMonsterTexture(mainTexture, cutInMonsterID);

                Transform trans = this.objMonsterCutin.transform.Find("MonsterPanel/ScaleObject");

                Vector3 scale = trans.localPosition;
                // The monster's table row positions, rotates and scales the portrait; a table
                // scale of 0 is read as 1, so such a row still shows the image at normal size.
                scale.x = md.posX;
                scale.y = md.posY;
                trans.localPosition = scale;

                scale = trans.eulerAngles;
                scale.z = md.rotateZ;
                trans.eulerAngles = scale;

                scale = trans.localScale;
                scale.x = md.scaleX != 0 ? md.scaleX : 1;
                scale.y = md.scaleY != 0 ? md.scaleY : 1;
                trans.localScale = scale;

                this.objMonsterCutin.SetActive(true);
                this.objMonsterCutin.animation.Play("inMoCutIn0");
                ParticleSystem[] particles = this.objMonsterCutin.transform.Find("ParticleSpeed").GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem particle in particles)
                {
                    particle.Play();
                }
                this.cutInStartTime = Time.time;
                this.cutInPhase = CUT_IN.LOOP;
                this.scOpeSkill.GamePause();

                break;
            case CUT_IN.LOOP:
                // After one second in LOOP the out animation starts and the clock restarts for
                // OUT.
                if (1.0f < Time.time - this.cutInStartTime)
                {
                    this.objMonsterCutin.animation.Play("outMoCutIn0");
                    this.cutInStartTime = Time.time;
                    this.cutInPhase = CUT_IN.OUT;
                }
                break;

            case CUT_IN.OUT:
                // OUT waits 0.25 seconds, or 0.25 + 3.75 = 4 seconds while a clear-all effect
                // exists, before hiding the panel and resuming.
                float closeCutIn = 0;
                if (this.effClearAll != null)
                {
                    closeCutIn = 3.75f;
                }

                if (0.25f + closeCutIn < Time.time - this.cutInStartTime)
                {
                    this.objMonsterCutin.SetActive(false);
                    this.cutInPhase = CUT_IN.NONE;
                    this.scOpeSkill.GameResume();
                }
                break;
            case CUT_IN.NONE:
                break;
        }
    }

    /// <summary>
    /// Only records which card to show and sets IN; the panel is built on the next CutInUpdate, so
    /// if it is called several times before then, the last card's skill and monster are shown.
    /// </summary>
    private void CutInInit(int cardIndex)
    {
        this.cutInPhase = CUT_IN.IN;
        this.cutInSkillID = this.scCGS.PlayerCards[cardIndex].SkillID;
        this.cutInMonsterID = this.scCGS.PlayerCards[cardIndex].MonsterID;
    }

    public void SetPhase(Skills.SKILL_PHASE phase)
    {
        this.SkillPhase = phase;
        this.IsPhaseInit = false;
        this.PhaseTime = Time.time;
    }

    /// <summary>
    /// The first press turns on special time, sets ChangeChotNum to 3 and fever time to 10; any
    /// later press sets fever time to 11 instead, and IsSpecialTime is not cleared here.
    /// </summary>
    public void SpecialButton()
    {
        if (!this.IsSpecialTime)
        {
            this.IsSpecialTime = true;
            this.scCreCoin.ChangeChotNum(3);
            this.fFeverTime = 10f;
        }
        else
        {
            this.fFeverTime = 11f;
        }
    }

    /// <summary>
    /// Applies the skill of the card at CardIndex. Nothing happens unless a player card is
    /// selected, and the shared monsterSkill tally is counted before anything else. A skill with a
    /// length starts or extends its timer, and the skill's Calc value picks the effect method. The
    /// effect runs only on a first start or for skills without length, and the closing cut-in is
    /// skipped when the effect method left entries waiting in its list.
    /// </summary>
    public void SkillExecute(int CardIndex)
    {
        if (this.scCGS.SelectPlayerCard == -1)
        {
            return;
        }
        Share.get().param.mainGame.monsterSkill++;

        int SkillID = this.scCGS.PlayerCards[CardIndex].SkillID;
        int Calc = this.gSkillDataTables[SkillID].Calc;
        bool SustainUse = false;

        // Time types 0 and 1 count seconds; all other types count coins.
        bool UseType = false;
        if (gSkillDataTables[SkillID].time_type == 0 || gSkillDataTables[SkillID].time_type == 1)
        {
            UseType = true;
        }

        //継続時間のあるスキルなのか
        if (this.gSkillDataTables[SkillID].time != 0)
        {
            if (UseType)
            {
                // A time-based skill used again while running extends its end: length 15 started
                // at Time.time 100 and used again at 107 becomes 25, so it ends after 125 instead
                // of 115. From IDLE the length was 0, so it becomes the table value.
                SkillTimer[CardIndex] += gSkillDataTables[SkillID].time;
            }
            else
            {
                // A coin-based skill gets its limit set to the table value; while it is running
                // its start coin is kept.
                SkillTimer[CardIndex] = gSkillDataTables[SkillID].time;
            }
            // Only a start from IDLE takes a new reference and raises SustainUse, so the effect
            // methods below run once per run of the timer.
            if (this.TimePhase[CardIndex] == Skills.SKILL_TIMER.IDLE)
            {
                //スキルが使われてない場合スキル発動中にする    
                if (UseType)
                {
                    this.SkillStartTime[CardIndex] = Time.time;
                }
                else
                {
                    SkillStartTime[CardIndex] = (float)Share.get().param.mainGame.coin;
                }

                if (!scGS.isTutorial)
                {
                    // In the tutorial the countdown stays hidden although its value is still set.
                    this.fontSkillTime[CardIndex].gameObject.SetActive(true);
                }
                this.fontSkillTime[CardIndex].Value = gSkillDataTables[SkillID].time;
                this.TimePhase[CardIndex] = Skills.SKILL_TIMER.PLAY;
                SustainUse = true;
                if (UseType)
                {
                    objSkillEff[CardIndex].SetActive(true);
                }
            }
            else if (UseType)
            {
                this.fontSkillTime[CardIndex].Value += gSkillDataTables[SkillID].time;
            }
        }
        else
        {
            //継続時間のないスキル
            SustainUse = true;
            // Skills without length always apply their effect; time types 0 and 1 also get a
            // one-off card effect on the card's object.
            if (UseType)
            {
                GameObject prefab  = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_card00);
                GameObject objPare = scObjCtl.GetUseObject((GameEnum.eUseObject)((int)GameEnum.eUseObject.P_CARD0 + CardIndex));
                EffectPlayCommon(prefab, objPare, prefab.transform.localPosition);
            }
        }
        Debug.Log("Use Skill=" + SkillID + "  " + Calc);

        // When a stacking method queues or displaces an entry, its list is left non-empty.
        // Displacement already started its own cut-in, so a non-empty list skips this one. Every
        // other skill shows the cut-in at the end.
        bool cutIn = true;

        if (SustainUse)
        {
            switch (Calc)
            {
                case 1: //味方加速
                    SpeedUp(SkillID, CardIndex);
                    if(0 < this.listSpeedUp_p.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 2: //敵減速
                    SpeedDown(SkillID, CardIndex);
                    if(0 < this.listSpeedDown_e.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 3: //味方回復
                    LifeUp(SkillID, CardIndex);
                    break;
                case 4: //全コイン変更
                    ChangeFieldCoin(SkillID);
                    break;
                case 5: //敵交換不可
                    NotChangeEnemy(SkillID, CardIndex);
                    break;
                case 6: //敵交代
                    ChangeEnemyRandom(SkillID);
                    break;
                case 7: //属性変更
                    ElementChange(SkillID, CardIndex);
                    break;
                case 8: //壁変更
                    WallChange(SkillID, CardIndex);
                    if (0 < this.listWall.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 9: //プッシャー変更
                    PusherChange(SkillID, CardIndex);
                    if (0 < this.listPusher.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 10: //チャッカー最大化
                    ChuckerStockMax(SkillID);
                    break;
                case 11: //スキルコイン発生
                    MakeSkillCoin(SkillID);
                    break;
                case 12: //ルーレットコイン発生
                    MakeCube(SkillID);
                    break;
                case 13: //ランダムスキル有効
                    SkillRandomEnable(SkillID, CardIndex);
                    break;
                case 14: //スキルスフィア発生
                    MakeSkillSphere();
                    break;
                case 15: //ビッグコイン発生
                    CreateBigCoin();
                    break;
                case 16: //味方の体力回復
                    LifeHeel(SkillID);
                    break;
                case 17: //属性フィールド
                    SpeedUpElement(SkillID, CardIndex);
                    if(0 < this.listSpeedUp_p_element.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 18: //フィールド平坦化
                    FlatField(CardIndex);
                    break;
                case 19: //ラッキーチャッカー
                    LuckyChucker(SkillID, CardIndex);
                    break;
                case 20: //味方体力全快
                    AllHeel();
                    break;
                case 21: //コインを出したら敵スキル一時封印
                    SkillBind(SkillID, CardIndex);
                    if(0 < this.listSkillBind_e.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 22: //敵行動停止
                    EnamyStop(SkillID, CardIndex);
                    break;
                case 23: //次に支払うコインが全て変化
                    ChangeCoin(SkillID, CardIndex);
                    break;
                case 24: //フィールド異常解除
                    SkillBreak(SkillID, CardIndex);
                    break;
                case 25: //敵移動妨害(障害物)
                    HurdleDestruction(SkillID, CardIndex);
                    if(0 < this.listHurdle_e.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 26: //敵減速(トラップ)
                    TrapSpeedDown(SkillID, CardIndex);
                    if(0 < this.listTrap_e.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 27: //敵交代禁止
                    EnemyChangeBan(SkillID, CardIndex);
                    if(0 < this.listChangeBan.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 28: //敵混乱
                    EnemyPanic(SkillID, CardIndex);
                    if(0 < this.listPanic_e.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 29: //敵睡眠
                    EnamySleep(SkillID, CardIndex);
                    if(0 < this.listSleep_e.Count)
                    {
                        cutIn = false;
                    }
                    break;
                case 30: //敵石化
                    EnamyStone(SkillID, CardIndex);
                    if(0 < this.listStone_e.Count)
                    {
                        cutIn = false;
                    }
                    break;
            }
        }

        if(cutIn)
        {
            this.CutInInit(CardIndex);
        }
    }

    /// <summary>
    /// Ends one use of a skill kind, chosen by the Calc of SkillID; UpdateState calls it when a
    /// timer runs out and DeleteSkill when a card is cancelled. For stacking kinds, an empty list
    /// restores the none state and removes the effect. Otherwise the list is sorted by arg0, the
    /// strongest waiting entry becomes active, its card is marked RESUME and its cut-in is
    /// requested. The caller resets the ending card's own timer afterwards.
    /// </summary>
    public void SkillInit(int SkillID)
    {
        int Calc = this.gSkillDataTables[SkillID].Calc;
        switch (Calc)
        {
            case 1: //味方加速
                if (this.listSpeedUp_p.Count == 0)
                {
                    this.EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_speed00).name);
                    SpeedUp_p.arg0 = 1.0f;
                    SpeedUp_p.CardIndex = -1;

                    // If the speed-up animation is still playing, the player texture blends back
                    // to monAniName[1] over 0.2 seconds.
                    if (this.scRGS.objPlayer_tex.animation.IsPlaying(RaceGameState.monAniName[2]))
                    {
                        this.scRGS.objPlayer_tex.animation.CrossFade(RaceGameState.monAniName[1], 0.2f);
                    }
                }
                else
                {
                    // SpeedComparer sorts ascending by arg0, so the last entry has the largest
                    // multiplier; for example, waiting 1.2 and 1.5 make 1.5 active and leave 1.2
                    // waiting.
                    IComparer compare = new SpeedComparer();
                    this.listSpeedUp_p.Sort(compare);

                    this.SpeedUp_p = (USE_SKILL_DATA)this.listSpeedUp_p[this.listSpeedUp_p.Count - 1];
                    int tempCardID = SpeedUp_p.CardIndex;
                    this.TimePhase[tempCardID] = Skills.SKILL_TIMER.RESUME;
                    this.listSpeedUp_p.RemoveAt(this.listSpeedUp_p.Count - 1);

                    this.CutInInit(this.SpeedUp_p.CardIndex);
                }
                break;

            case 2: //敵減速
                if (this.listSpeedDown_e.Count == 0)
                {
                    this.EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_speed01).name);
                    SpeedDown_e.arg0 = 1.0f;
                    SpeedDown_e.CardIndex = -1;

                    if (this.scRGS.objEnemy_tex.animation.IsPlaying(RaceGameState.monAniName[3]))
                    {
                        this.scRGS.objEnemy_tex.animation.CrossFade(RaceGameState.monAniName[1], 0.2f);
                    }
                }
                else
                {
                    // For the slow a smaller arg0 is stronger, so the first entry after the
                    // ascending sort is taken; waiting 0.8 and 0.5 make 0.5 active.
                    IComparer compare = new SpeedComparer();
                    this.listSpeedDown_e.Sort(compare);

                    this.SpeedDown_e = (USE_SKILL_DATA)this.listSpeedDown_e[0];
                    int tempCardID = SpeedDown_e.CardIndex;
                    this.TimePhase[tempCardID] = Skills.SKILL_TIMER.RESUME;
                    this.listSpeedDown_e.RemoveAt(0);

                    this.CutInInit(tempCardID);
                }
                break;
            case 5: //敵交換不可
                // This list holds plain card indices in use order, so the earliest waiting card
                // resumes with no strength comparison, and the flag and effect stay until the list
                // is empty.
                if (this.listChangeDisable.Count == 0)
                {
                    ChangeDisableFlag_e = false;
                    this.EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_prohibition).name);
                }
                else
                {
                    int tempCardID = (int)listChangeDisable[0];
                    this.TimePhase[tempCardID] = Skills.SKILL_TIMER.RESUME;
                    this.listChangeDisable.RemoveAt(0);
                }
                break;
            case 7: //属性変更
                // Each ElementChange use adds one list entry and two effects; each ending removes
                // one entry and one of each effect. The enemy element returns to -1, with battle
                // values and coin weights recomputed, only when the list is empty.
                if (this.listElementChange_e.Count != 0)
                {
                    //Effect
                    this.EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_attribution).name);
                    this.EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_attributionstamp).name);

                    this.listElementChange_e.RemoveAt(0);
                }
                if (this.listElementChange_e.Count == 0)
                {
                    ElementChange_e = -1;

                    scCGS.CardBattleUpdate(this.ElementChange_e);
                    this.scCPC.CoinWeightUpdate(false);
                    this.beforElementChange = -1;
                }
                break;
            case 8: //壁変更
                // The wall follows the stacking pattern with arg0 as the level; an empty list sets
                // the wall back to level 0, and otherwise the highest waiting level is applied at
                // once.
                if (this.listWall.Count == 0)
                {
                    this.scWall.WallChange(0);
                    WallLevelState.arg0 = 0;
                    WallLevelState.CardIndex = -1;
                }
                else
                {
                    IComparer compare = new SpeedComparer();
                    this.listWall.Sort(compare);

                    WallLevelState = (USE_SKILL_DATA)listWall[listWall.Count - 1];
                    this.scWall.WallChange((int)WallLevelState.arg0);
                    int tempCardID = WallLevelState.CardIndex;
                    Debug.Log(tempCardID + "  " + WallLevelState.arg0);
                    this.TimePhase[tempCardID] = Skills.SKILL_TIMER.RESUME;
                    listWall.RemoveAt(listWall.Count - 1);

                    this.CutInInit(tempCardID);
                }
                break;
            case 9: //プッシャー変更
                if (listPusher.Count == 0)
                {
                    this.scPush.PusherChange(0);
                    PusherLevelState.arg0 = 0;
                    PusherLevelState.CardIndex = -1;

                    EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_wall02).name);
                }
                else
                {
                    IComparer compare = new SpeedComparer();
                    this.listPusher.Sort(compare);

                    PusherLevelState = (USE_SKILL_DATA)listPusher[listPusher.Count - 1];
                    this.scPush.PusherChange((int)PusherLevelState.arg0);
                    int tempCardID = PusherLevelState.CardIndex;
                    Debug.Log(tempCardID + "  " + PusherLevelState.arg0);
                    this.TimePhase[tempCardID] = Skills.SKILL_TIMER.RESUME;
                    listPusher.RemoveAt(listPusher.Count - 1);

                    this.CutInInit(tempCardID);
                }
                break;
            case 17:
                // The effect to remove is chosen from the element still recorded; a value outside
                // 1 to 5 leaves the enum's default value.
                GameEnum.eUsePrefab targetPrefab = default(GameEnum.eUsePrefab);
                switch (this.elementType)
                {
                    case 1://火属性
                        targetPrefab = GameEnum.eUsePrefab.Eff_FieldFIre;
                        break;
                    case 2://水属性
                        targetPrefab = GameEnum.eUsePrefab.Eff_FieldWater;
                        break;
                    case 3://大地属性
                        targetPrefab = GameEnum.eUsePrefab.Eff_FieldGaia;
                        break;
                    case 4://聖属性
                        targetPrefab = GameEnum.eUsePrefab.Eff_FieldHoly;
                        break;
                    case 5://闇属性
                        targetPrefab = GameEnum.eUsePrefab.Eff_FieldDark;
                        break;
                }

                if (listSpeedUp_p_element.Count == 0)
                {
                    this.elementType = 0;
                    this.SpeedUp_p_e.arg0 = 1.0f;
                    this.SpeedUp_p_e.CardIndex = -1;
                    this.elementPlayerType = false;
                    //ｴﾌｪｸﾄ削除
                    this.EffectDeleteCommon(this.scObjCtl.GetUseObject(targetPrefab).name);
                }
                else
                {
                    IComparer compare = new SpeedComparer();
                    this.listSpeedUp_p_element.Sort(compare);
                    this.SpeedUp_p_e = (USE_SKILL_DATA)this.listSpeedUp_p_element[this.listSpeedUp_p_element.Count - 1];
                    this.TimePhase[this.SpeedUp_p_e.CardIndex] = Skills.SKILL_TIMER.RESUME;
                    listSpeedUp_p_element.RemoveAt(listSpeedUp_p_element.Count - 1);

                    this.CutInInit(this.SpeedUp_p_e.CardIndex);
                }
                break;
            case 19: //ラッキーチャッカー
                {
                    // Restores every lot weight from the copy taken in StartState and recomputes
                    // ChuckerLotRandomMax as their sum. Two lucky effects were created, one per
                    // chacker, and EffectDeleteCommon removes one per call, hence the two calls.
                    this.beforeLuckyType.CardIndex = -1;
                    for (int i = 0; i < scCPC.ChuckerLotTable.Length; i++)
                    {
                        scCPC.ChuckerLotTable[i] = startChuckerRate[i];
                    }
                    scCPC.ChuckerLotRandomMax = 0;
                    for (int i = 0; i < startChuckerRate.Length; i++)
                    {
                        scCPC.ChuckerLotRandomMax += scCPC.ChuckerLotTable[i];
                    }
                    EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Lucky).name);
                    EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Lucky).name);
                }
                break;
            case 21: //コインを出したら敵スキル一時封印
                if (listSkillBind_e.Count == 0)
                {
                    this.beforeBindType.CardIndex = -1;
                    this.beforeBindType.arg0 = -1;
                    enamySkillBindFlag = false;
                    //ｴﾌｪｸﾄ削除
                    EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_SBindE).name);
                }
                else
                {
                    IComparer compare = new SpeedComparer();
                    this.listSkillBind_e.Sort(compare);

                    this.beforeBindType = (USE_SKILL_DATA)listSkillBind_e[listSkillBind_e.Count - 1];
                    int tempCardID = beforeBindType.CardIndex;
                    this.TimePhase[tempCardID] = Skills.SKILL_TIMER.RESUME;
                    listSkillBind_e.RemoveAt(listSkillBind_e.Count - 1);

                    this.CutInInit(tempCardID);
                }
                break;
            case 22: //敵行動停止
                {
                    //棄却したスキルを引く
                    if (0 < this.listStop.Count)
                    {
                        // Stop entries leave in use order; the stop flag clears only with the last
                        // one.
                        this.listStop.RemoveAt(0);
                    }
                    if (this.listStop.Count == 0)
                    {
                        this.enamyMoveStopFlag = false;
                    }
                }
                break;
            case 23: //次に支払うコインが全て変化
                {
                    // One entry leaves per ending use; coinChangeType returns to -1 and both
                    // shooter effects are removed only when the list empties.
                    if (0 < this.listChengeCoin.Count)
                    {
                        this.listChengeCoin.RemoveAt(0);
                    }
                    if (this.listChengeCoin.Count == 0)
                    {
                        this.coinChangeType = -1;
                        this.EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_SRainbow).name);
                        this.EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_SGold).name);
                    }

                    if(this.coinChangeType == 3)
                    {
                        this.EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_SRainbow).name);
                    }
                    else
                    {
                        this.EffectDeleteCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_SGold).name);
                    }
                }
                break;
            case 24: //フィールド異常解除
                break;
            case 25://敵移動妨害(障害物)
                if (this.listHurdle_e.Count == 0)
                {
                    // With nothing waiting, the rock of the ending entry is removed;
                    // HurdleDestructionEff skips the lookup when arg0 is -1.
                    this.HurdleDestructionEff((int)this.beforeHurdleType.arg0, false);
                    this.beforeHurdleType.CardIndex = -1;
                    this.beforeHurdleType.arg0 = -1;

                    this.enamyMoveImpossibilityFlag = false;
                }
                else
                {
                    IComparer compare = new SpeedComparer();
                    this.listHurdle_e.Sort(compare);
                    // The old rock is removed before the next entry's rock is placed, so only one
                    // rock effect is on screen at a time.
                    this.HurdleDestructionEff((int)this.beforeHurdleType.arg0, false);
                    this.beforeHurdleType = (USE_SKILL_DATA)this.listHurdle_e[this.listHurdle_e.Count - 1];
                    this.HurdleDestructionEff((int)this.beforeHurdleType.arg0, true);
                    int tempCardID = this.beforeHurdleType.CardIndex;
                    this.TimePhase[tempCardID] = SKILL_TIMER.RESUME;
                    this.listHurdle_e.RemoveAt(this.listHurdle_e.Count - 1);

                    this.CutInInit(tempCardID);
                }
                break;
            case 26: //敵減速(トラップ)
                {
                    // Traps use SpeedDown_e, shared with Calc 2, and take the first waiting entry
                    // after sorting, the one with the smallest multiplier; arg1 carries the skill
                    // ID that picks the trap effect.
                    if (this.listTrap_e.Count == 0)
                    {
                        TrapSpeedDownEff(SpeedDown_e.arg1, false);
                        SpeedDown_e.arg0 = 1.0f;
                        SpeedDown_e.arg1 = 0;
                        SpeedDown_e.CardIndex = -1;
                    }
                    else
                    {
                        IComparer compare = new SpeedComparer();
                        this.listTrap_e.Sort(compare);
                        TrapSpeedDownEff(SpeedDown_e.arg1, false);
                        this.SpeedDown_e = (USE_SKILL_DATA)this.listTrap_e[0];
                        TrapSpeedDownEff(SpeedDown_e.arg1, true);
                        int tempCardID = this.SpeedDown_e.CardIndex;
                        this.TimePhase[tempCardID] = SKILL_TIMER.RESUME;
                        this.listTrap_e.RemoveAt(0);

                        this.CutInInit(tempCardID);
                    }
                }
                break;
            case 27: //敵交代禁止
                if (this.listChangeBan.Count == 0)
                {
                    // Ending a ban removes its effect; handing over to a waiting ban also replays
                    // the ban animation on the enemy texture and sets the animation state to 1.
                    this.EnemyChangeBanEff((int)this.beforeChangeBanType.arg0, false);
                    this.beforeChangeBanType.CardIndex = -1;
                    this.beforeChangeBanType.arg0 = -1;

                    this.isEnemyChangeBan = false;
                }
                else
                {
                    IComparer compare = new SpeedComparer();
                    this.listChangeBan.Sort(compare);
                    this.EnemyChangeBanEff((int)this.beforeChangeBanType.arg0, false);
                    this.beforeChangeBanType = (USE_SKILL_DATA)this.listChangeBan[this.listChangeBan.Count - 1];
                    this.EnemyChangeBanEff((int)this.beforeChangeBanType.arg0, true);
                    int tempCardID = this.beforeChangeBanType.CardIndex;
                    this.TimePhase[tempCardID] = Skills.SKILL_TIMER.RESUME;
                    this.listChangeBan.RemoveAt(this.listChangeBan.Count - 1);

                    //アニメーションを流す
                    this.scRGS.objEnemy_tex.animation.Play(RaceGameState.monAniName[4]);
                    this.enamyChengeBanAnimState = 1;

                    this.CutInInit(tempCardID);
                }
                break;
            case 28: //敵混乱
                if (this.listPanic_e.Count == 0)
                {
                    this.beforePanicType.CardIndex = -1;
                    this.beforePanicType.arg0 = -1;
                    // The tweens started by EnemyPanic are toggled back only if panicflag is still
                    // set, so they reverse once.
                    if (this.panicflag)
                    {
                        this.objPanic.GetComponent<TweenRotation>().Toggle();
                        this.objPanic.GetComponent<TweenPosition>().Toggle();
                    }
                    this.isPanic = false;
                    this.panicflag = false;

                    this.EnemyPanicEff(false);
                }
                else
                {
                    IComparer compare = new SpeedComparer();
                    this.listPanic_e.Sort(compare);

                    this.beforePanicType = (USE_SKILL_DATA)this.listPanic_e[this.listPanic_e.Count - 1];
                    int tempCardID = this.beforePanicType.CardIndex;
                    this.TimePhase[tempCardID] = Skills.SKILL_TIMER.RESUME;
                    this.listPanic_e.RemoveAt(this.listPanic_e.Count - 1);

                    this.CutInInit(tempCardID);
                }
                break;
            case 29: //敵睡眠
                if (this.listSleep_e.Count == 0)
                {
                    this.beforeSleepType.CardIndex = -1;
                    this.beforeSleepType.arg0 = -1;

                    // Ending the last sleep also clears the flag shared with hurdle skills and
                    // removes the sleep effect.
                    this.enamyMoveImpossibilityFlag = false;
                    this.EnamySleepEff(false);
                }
                else
                {
                    IComparer compare = new SpeedComparer();
                    this.listSleep_e.Sort(compare);

                    this.beforeSleepType = (USE_SKILL_DATA)this.listSleep_e[this.listSleep_e.Count - 1];
                    int tempCardID = this.beforeSleepType.CardIndex;
                    this.TimePhase[tempCardID] = Skills.SKILL_TIMER.RESUME;
                    this.listSleep_e.RemoveAt(this.listSleep_e.Count - 1);

                    this.CutInInit(tempCardID);
                }
                break;
            case 30: //敵石化
                if (this.listStone_e.Count == 0)
                {
                    this.beforeStoneType.CardIndex = -1;
                    this.beforeStoneType.arg0 = -1;

                    // Ending the last stone clears the stone and ban flags and puts the
                    // transparent shader back on the enemy texture.
                    this.enamyMoveStoneFlag = false;
                    this.isEnemyChangeBan = false;
                    this.enamyUiTex.shader = this._shaderTran;
                }
                else
                {
                    IComparer compare = new SpeedComparer();
                    this.listStone_e.Sort(compare);

                    this.beforeStoneType = (USE_SKILL_DATA)this.listStone_e[this.listStone_e.Count - 1];
                    int tempCardID = this.beforeStoneType.CardIndex;
                    this.TimePhase[tempCardID] = Skills.SKILL_TIMER.RESUME;
                    this.listStone_e.RemoveAt(this.listStone_e.Count - 1);

                    this.CutInInit(tempCardID);
                }
                break;
        }
    }

    /// <summary>
    /// Clones an effect prefab under the parent chosen by index, names the clone after the prefab
    /// so EffectDeleteCommon can find it, and adds it to listEffect. The clone is also remembered
    /// as PlayerTex or, for every other index, as EnemyTex, together with the texture scale at that
    /// moment, for the realignment in UpdateState.
    /// </summary>
    private void EffectPlayCommonAddList(GameObject objEffect, EFF_PARENT index)
    {
        Vector3 pos = objEffect.transform.localPosition;
        Vector3 scale = objEffect.transform.localScale;
        Vector3 ef_size;
        // COMMON, PROHIBITION and any index without a case keep the default parent.
        GameObject objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);
        switch (index)
        {
            case EFF_PARENT.COMMON:
                break;
            case EFF_PARENT.PLAYER:
                ef_size = scRGS.objPlayer_tex.transform.localScale / 2;
                // Player and enemy effects move halfway toward half the texture scale; for example
                // position (10, 20) with scale (200, 100) gives half scale (100, 50) and a final
                // position of (55, 35).
                pos = (pos + ef_size) / 2;
                objParent = scRGS.objPlayer;
                break;
            case EFF_PARENT.ENEMY:
                ef_size = scRGS.objEnemy_tex.transform.localScale / 2;
                objParent = scRGS.objEnemy;
                pos = (pos + ef_size) / 2;
                break;
            case EFF_PARENT.PUSHER:
                objParent = scPush.objPusher;
                break;
            case EFF_PARENT.CHACKE0:
                objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.chacker_0);
                break;
            case EFF_PARENT.CHACKE1:
                objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.chacker_1);
                break;
            case EFF_PARENT.BIND_E:
                objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.EFF);
                break;
            case EFF_PARENT.SHOOTER:
                objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.ShooterRoot);
                break;
            case EFF_PARENT.ELEMENT_FIELD:
                objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.UIRaceCamera);
                break;
            case EFF_PARENT.SAMON:
                objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy);
                break;
        }

        GameObject effObj = (GameObject)Instantiate(objEffect);
        effObj.name = objEffect.name;
        effObj.transform.parent = objParent.transform;
        effObj.transform.localPosition = pos;
        effObj.transform.localScale = scale;

        if (index == EFF_PARENT.PLAYER)
        {
            this.beforePlayerTexSize = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player_texture).transform.localScale;
            PlayerTex = effObj;
        }
        else
        {
            this.beforeEnemyTexSize = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy_texture).transform.localScale;
            EnemyTex = effObj;
        }

        switch (index)
        {
            // Child 01 is hidden below 2 enemy cards, 02 below 3, 03 below 4 and 04 below 5; with
            // 3 enemy cards, 03 and 04 are hidden.
            case EFF_PARENT.PROHIBITION:
                Transform[] effTrans2 = effObj.GetComponentsInChildren<Transform>();
                foreach (Transform effTran in effTrans2)
                {
                    switch (effTran.name)
                    {
                        case "01":
                            if (scCGS.EnemyCardNum < 2)
                            {
                                effTran.gameObject.SetActive(false);
                            }
                            break;
                        case "02":
                            if (scCGS.EnemyCardNum < 3)
                            {
                                effTran.gameObject.SetActive(false);
                            }
                            break;
                        case "03":
                            if (scCGS.EnemyCardNum < 4)
                            {
                                effTran.gameObject.SetActive(false);
                            }
                            break;
                        case "04":
                            if (scCGS.EnemyCardNum < 5)
                            {
                                effTran.gameObject.SetActive(false);
                            }
                            break;
                    }
                }
                break;
        }
        listEffect.Add(effObj);
    }

    /// <summary>
    /// The clone is neither renamed nor listed, so EffectDeleteCommon cannot find or remove it.
    /// </summary>
    private void EffectPlayCommon(GameObject objPrefab, GameObject objParent, Vector3 posLocal)
    {
        GameObject effObj = (GameObject)Instantiate(objPrefab);
        effObj.transform.parent = objParent.transform;
        effObj.transform.localPosition = posLocal;
        effObj.transform.localScale = objPrefab.transform.localScale;
    }

    /// <summary>
    /// Same as EffectPlayCommon but returns the clone, so SkillBreak can keep the clear-all effect
    /// and search its children.
    /// </summary>
    private GameObject PlayCommon(GameObject objPrefab, GameObject objParent, Vector3 posLocal)
    {
        GameObject effObj = (GameObject)Instantiate(objPrefab);
        effObj.transform.parent = objParent.transform;
        effObj.transform.localPosition = posLocal;
        effObj.transform.localScale = objPrefab.transform.localScale;

        return effObj;
    }

    /// <summary>
    /// Removes and destroys only the first listed effect with a matching name; callers that created
    /// two clones of one prefab call it twice, and a name with no match changes nothing.
    /// </summary>
    private void EffectDeleteCommon(string name)
    {
        for (int i = 0; i < listEffect.Count; i++)
        {
            GameObject obj = (GameObject)listEffect[i];
            if (obj.name == name)
            {
                listEffect.RemoveAt(i);
                Destroy(obj);
                break;
            }
        }
    }

    /// <summary>
    /// Applies a player speed-up with multiplier argument0 / 100; for example 150 gives 1.5. A
    /// value above the active one takes over: if another speed-up was active (arg0 not 1.0), that
    /// entry is queued, its card paused and a cut-in requested; otherwise the speed effect and a
    /// sound chosen by skill ID start. An equal or lower value waits in the list with its own card
    /// paused.
    /// </summary>
    private void SpeedUp(int SkillID, int CardIndex)
    {
        USE_SKILL_DATA use_skill_data;//２コ以上のｽﾋﾟｰﾄﾞｱｯﾌﾟでn倍状態を取得するのに使用
        use_skill_data.CardIndex = CardIndex;
        float value = (float)gSkillDataTables[SkillID].argument0 / 100;
        use_skill_data.arg0 = value;
        use_skill_data.arg1 = 0;

        startSpeed = use_skill_data.arg0;

        if (SpeedUp_p.arg0 < value)
        {
            if (SpeedUp_p.arg0 != 1.0f)
            {
                this.listSpeedUp_p.Add((object)SpeedUp_p);
                this.TimePhase[SpeedUp_p.CardIndex] = SKILL_TIMER.PAUSE_INIT;

                this.CutInInit(CardIndex);
            }
            else
            {
                EffectPlayCommonAddList(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_speed00), EFF_PARENT.PLAYER);
                switch (SkillID)
                {
                    case 1:
                        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_047, 0f, 1f);
                        break;
                    case 2:
                        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_048, 0f, 1f);
                        break;
                    case 3:
                        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_049, 0f, 1f);
                        break;
                    case 4:
                        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_050, 0f, 1f);
                        break;
                    case 5:
                        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_051, 0f, 1f);
                        break;
                    case 6:
                        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_052, 0f, 1f);
                        break;
                }
            }

            SpeedUp_p = use_skill_data;
        }
        else
        {
            listSpeedUp_p.Add((object)use_skill_data);
            this.TimePhase[use_skill_data.CardIndex] = SKILL_TIMER.PAUSE_INIT;
        }
        // Either way, if the player texture is on its idle animation it blends into the speed-up
        // animation.
        if (this.scRGS.objPlayer_tex.animation.IsPlaying(RaceGameState.monAniName[1]))
        {
            this.scRGS.objPlayer_tex.animation.CrossFade(RaceGameState.monAniName[2], 0.2f);
        }
    }

    /// <summary>
    /// argument0 gives the element and argument1 / 100 the multiplier. Fields stack like speed-ups,
    /// but a use of a different element first cancels the active field card.
    /// </summary>
    private void SpeedUpElement(int SkillID, int CardIndex)
    {
        int eType = (int)gSkillDataTables[SkillID].argument0;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = (float)gSkillDataTables[SkillID].argument1 / 100;
        use_skill_data.arg1 = 0;

        // When the opera skill in use has FuncID 10 and its elementPlayerType is set,
        // EnemySkillActive(2) is called first; that flag is cleared further down.
        if (this.scOpeSkill.useOpeSkill.FuncID == 10 && this.scOpeSkill.elementPlayerType)
        {
            this.scOpeSkill.EnemySkillActive(2);
        }

        //違う属性のスキルを使うと前の属性のスキルを削除する
        if (eType != this.elementType && this.elementType != 0)
        {
            // Each DeleteSkill ends the active field card, and its SkillInit promotes the next
            // waiting entry, so repeating up to once per card empties the whole stack; the loop
            // stops as soon as CardIndex is -1.
            for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
            {
                int SkillID2 = scCGS.PlayerCards[this.SpeedUp_p_e.CardIndex].SkillID;
                int TimeType = gSkillDataTables[SkillID2].time_type;
                this.DeleteSkill(this.SpeedUp_p_e.CardIndex, TimeType);

                if (this.SpeedUp_p_e.CardIndex == -1)
                {
                    break;
                }
            }
        }

        // After that loop arg0 may be back at 1.0, so the queue push happens only when a real
        // entry is being displaced. The recorded element changes only when the new use takes over.
        if (this.SpeedUp_p_e.arg0 < use_skill_data.arg0)
        {
            //上のでbreakされる可能性も考慮して初期値が１以外かを条件に入れる
            if (this.SpeedUp_p_e.arg0 != 1.0f)
            {
                this.listSpeedUp_p_element.Add((object)SpeedUp_p_e);
                this.TimePhase[this.SpeedUp_p_e.CardIndex] = SKILL_TIMER.PAUSE_INIT;

                this.CutInInit(use_skill_data.CardIndex);
            }
            this.elementType = eType;
            SpeedUp_p_e = use_skill_data;
        }
        else
        {
            listSpeedUp_p_element.Add((object)use_skill_data);
            this.TimePhase[use_skill_data.CardIndex] = SKILL_TIMER.PAUSE_INIT;
        }
        this.elementPlayerType = true;
        this.scOpeSkill.elementPlayerType = false;

        // The field effect and sound start only when nothing waits after this use, so a run of one
        // element keeps a single field effect.
        if (this.listSpeedUp_p_element.Count == 0)
        {
            GameEnum.eUsePrefab targetPrefab = default(GameEnum.eUsePrefab);
            switch (this.elementType)
            {
                case 1://火属性
                    targetPrefab = GameEnum.eUsePrefab.Eff_FieldFIre;
                    break;
                case 2://水属性
                    targetPrefab = GameEnum.eUsePrefab.Eff_FieldWater;
                    break;
                case 3://大地属性
                    targetPrefab = GameEnum.eUsePrefab.Eff_FieldGaia;
                    break;
                case 4://聖属性
                    targetPrefab = GameEnum.eUsePrefab.Eff_FieldHoly;
                    break;
                case 5://闇属性
                    targetPrefab = GameEnum.eUsePrefab.Eff_FieldDark;
                    break;
            }
            EffectPlayCommonAddList(scObjCtl.GetUseObject(targetPrefab), Skills.EFF_PARENT.ELEMENT_FIELD);
            this.scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_065, 0f, 1f);
        }
    }

    /// <summary>
    /// Applies an enemy slow with multiplier argument0 / 100, where a smaller value is stronger.
    /// With none active (1.0) the slow effect and a skill-specific sound start. A lower value than
    /// the active one takes over and queues the old entry with its card paused; any other value
    /// waits with its own card paused.
    /// </summary>
    private void SpeedDown(int SkillID, int CardIndex)
    {
        float value = (float)gSkillDataTables[SkillID].argument0 / 100;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = value;
        use_skill_data.arg1 = 0;

        Debug.Log(SpeedDown_e.arg0);
        if (SpeedDown_e.arg0 == 1f)
        {
            EffectPlayCommonAddList(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_speed01),Skills.EFF_PARENT.ENEMY);
            SpeedDown_e = use_skill_data;
            switch (SkillID)
            {
                case 7:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_053, 0f, 1f);
                    break;
                case 8:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_054, 0f, 1f);
                    break;
                case 9:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_055, 0f, 1f);
                    break;
                case 10:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_056, 0f, 1f);
                    break;
                case 11:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_057, 0f, 1f);
                    break;
                case 12:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_058, 0f, 1f);
                    break;
            }
        }
        else if (value < SpeedDown_e.arg0)
        {
            this.listSpeedDown_e.Add((object)SpeedDown_e);
            this.TimePhase[SpeedDown_e.CardIndex] = SKILL_TIMER.PAUSE_INIT;
            SpeedDown_e = use_skill_data;
            this.CutInInit(use_skill_data.CardIndex);
        }
        else
        {
            this.listSpeedDown_e.Add((object)use_skill_data);
            this.TimePhase[use_skill_data.CardIndex] = SKILL_TIMER.PAUSE_INIT;
        }

        // If the enemy texture is on its idle animation, it blends into the slow animation.
        if (this.scRGS.objEnemy_tex.animation.IsPlaying(RaceGameState.monAniName[1]))
        {
            this.scRGS.objEnemy_tex.animation.CrossFade(RaceGameState.monAniName[3], 0.2f);
        }
    }

    /// <summary>
    /// Gives the card's displayed coin value, split evenly, to every other card with a monster, and
    /// plays a life effect from this card toward each receiver. It then takes the full value from
    /// this card.
    /// </summary>
    private void LifeUp(int SkillID, int CardIndex)
    {
        int coinNum = scCreCoin.fontCardCoin[CardIndex].Value;

        int count = 0;
        for (int i = 0; i < scCGS.PlayerCardNum; i++)
        {
            if (0 < scCGS.PlayerCards[i].MonsterID)
            {
                if (i != CardIndex)
                {
                    count++;
                }
            }
        }

        // The card's coins are split evenly with integer division among the other living cards.
        // For example, 90 coins across 3 cards gives 30 each, and the rest is lost; with no other card, none.
        int coinPerNum = count == 0 ? 0 : coinNum / count;

        for (int j = 0; j < scCGS.PlayerCardNum; j++)
        {
            if (0 < scCGS.PlayerCards[j].MonsterID)
            {
                if (j != CardIndex)
                {
                    scCreCoin.SetUpLife(j, coinPerNum);

                    GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_life);
                    GameObject objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);

                    Vector3 pos = prefab.transform.localPosition;
                    Vector3 scale = prefab.transform.localScale;
                    GameObject effObj = (GameObject)Instantiate(prefab);
                    effObj.name = prefab.name;

                    // The effect is parented to the giving card, and the receiver only chooses the
                    // animation.
                    switch (CardIndex)
                    {
                        case 0:
                            objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARD0);
                            break;
                        case 1:
                            objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARD1);
                            break;
                        case 2:
                            objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARD2);
                            break;
                        case 3:
                            objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARD3);
                            break;
                        case 4:
                            objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARD4);
                            break;
                    }
                    effObj.transform.parent = objParent.transform;
                    effObj.transform.localPosition = pos;
                    effObj.transform.localScale = scale;

                    string animName = "eff_life0";
                    // Example: card 0 giving to card 3 reads row 0, column 3, which is 2, giving
                    // the animation eff_life02.
                    animName += this.LifeAnimName[CardIndex][j];

                    effObj.animation.Play(animName);
                }
            }
        }
        // The full displayed value is taken even when no other card received any of it.
        scCreCoin.SetDownLife(CardIndex, scCreCoin.fontCardCoin[CardIndex].Value);
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_059, 0f, 1f);
    }

    /// <summary>
    /// Row is the giving card and column the receiving card; the -1 diagonal is never read because
    /// a card never gives to itself.
    /// </summary>
    private int[][] LifeAnimName = new int[][]
    {
        new int[]{-1,0,1,2,3},
        new int[]{4,-1,0,1,2},
        new int[]{5,4,-1,0,1},
        new int[]{6,5,4,-1,0},
        new int[]{7,6,5,4,-1}
    };

    private void ChangeFieldCoin(int SkillID)
    {
        // argument0 is one-based in the table and CoinChange takes a zero-based index, so 1
        // becomes 0.
        int index = (int)gSkillDataTables[SkillID].argument0 - 1;
        scCPC.CoinChange(index);
        GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_wall00);
        GameObject objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
        EffectPlayCommon(prefab, objParent, prefab.transform.localPosition);
        switch (SkillID)
        {
            case 14:
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_060, 0f, 1f);
                break;
            case 15:
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_061, 0f, 1f);
                break;
        }
    }

    /// <summary>
    /// The first use adds the prohibition effect; while the flag is up, later uses only queue their
    /// card and pause it, and SkillInit case 5 resumes them in order.
    /// </summary>
    private void NotChangeEnemy(int SkillID, int CardIndex)
    {
        if (!ChangeDisableFlag_e)
        {
            EffectPlayCommonAddList(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_prohibition), EFF_PARENT.PROHIBITION);
            ChangeDisableFlag_e = true;
        }
        else
        {
            this.listChangeDisable.Add((object)CardIndex);
            this.TimePhase[CardIndex] = SKILL_TIMER.PAUSE_INIT;
        }
        switch (SkillID)
        {
            case 16:
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_062, 0f, 1f);
                break;
            case 17:
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_063, 0f, 1f);
                break;
        }
    }

    /// <summary>
    /// Switches the enemy to a random other enemy card, recomputes coin weights, and plays a slide
    /// effect on the enemy side.
    /// </summary>
    private void ChangeEnemyRandom(int SkillID)
    {
        this.isEnemyChangeBan = false;

        int randChara = UnityEngine.Random.Range(0, this.scCGS.EnemyCardNum);
        // A pick equal to the selected enemy moves to the next index and wraps; for example, with
        // 3 enemy cards and card 2 selected, a pick of 2 becomes 0.
        if (this.scCGS.SelectEnemyCard == randChara)
        {
            randChara = (((this.scCGS.EnemyCardNum - 1 != randChara) ? (randChara + 1) : 0));
        }
        this.scCGS.SetEnemyCard(randChara, true);
        this.scCPC.CoinWeightUpdate(false);

        //Effect
        GameObject prefab =  scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_changeenemy);
        GameObject objSlider = this.scRGS.objEnemy;
        Vector3 ef_pos = this.scRGS.objEnemy.transform.localPosition;
        Vector3 ef_size = this.scRGS.objEnemy_tex.transform.localScale / 2;

        ef_pos += ef_size;

        // The endpoints are written on the prefab before cloning, so the clone slides from the
        // enemy position offset by half its texture scale back to the enemy position.
        TweenPosition tp2 = prefab.GetComponent<TweenPosition>();
        tp2.from = objSlider.transform.localPosition + ef_size;
        tp2.to = objSlider.transform.localPosition;

        EffectPlayCommon(prefab, this.scRGS.objEnemy.transform.parent.gameObject, ef_pos);

        //敵交代の場合、封印系のスキルが発動中なら交代禁止フラグを立て直す
        for (int j = 0; j < scCGS.PlayerCardNum; j++)
        {
            // The ban flag was cleared at the start, so after the switch it stays up only while a
            // ban or stone card is still running.
            int SkillID2 = scCGS.PlayerCards[j].SkillID;
            int Calc2 = gSkillDataTables[SkillID2].Calc;
            switch (Calc2)
            {
                case 27:
                case 30:
                    if (this.TimePhase[j] != SKILL_TIMER.IDLE)
                    {
                        this.isEnemyChangeBan = true;
                    }
                    break;
            }
        }
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_074, 0f, 1f);
    }

    /// <summary>
    /// Forces an element on the enemy side and recomputes battle values and coin weights. If an
    /// earlier use is still listed, its card's timer is zeroed; each use adds its card to the list
    /// so SkillInit can tell when the last one ends.
    /// </summary>
    private void ElementChange(int SkillID, int CardIndex)
    {
        if (listElementChange_e.Count != 0)
        {
            SkillTimer[beforElementChange] = 0.0f;
        }
        ElementChange_e = gSkillDataTables[SkillID].argument0;
        beforElementChange = CardIndex;
        scCGS.CardBattleUpdate(ElementChange_e);
        scCPC.CoinWeightUpdate(false);

        //Effect
        ElementChangeEffect(ElementChange_e);

        switch (SkillID)
        {
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_064, 0f, 1f);
                break;
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_065, 0f, 1f);
                break;
        }
        listElementChange_e.Add((object)CardIndex);
    }

    /// <summary>
    /// Creates two listed effects per use: a frame whose sprite suffix is Element - 1 (element 1
    /// gives eff_attribution_00), and a stamp at the enemy background offset by half the enemy
    /// texture scale, whose sprites use the same index.
    /// </summary>
    private void ElementChangeEffect(int Element)
    {
        GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_attribution);
        GameObject objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);
        Vector3 pos = prefab.transform.localPosition;
        Vector3 scale = prefab.transform.localScale;
        GameObject effObj = (GameObject)Instantiate(prefab);
        effObj.name = prefab.name;
        effObj.transform.parent = objParent.transform;
        effObj.transform.localPosition = pos;
        effObj.transform.localScale = scale;
        Transform[] effTrans = effObj.GetComponentsInChildren<Transform>();
        foreach (Transform effTran in effTrans)
        {
            switch (effTran.name)
            {
                case "waku":
                    UISprite sprWaku = effTran.GetComponent<UISprite>();
                    sprWaku.spriteName = "eff_attribution_0" + (Element - 1);
                    break;
                // The same rule as the prohibition effect: child 01 is hidden below 2 enemy cards,
                // and so on up to 04 below 5.
                case "01":
                    if (this.scCGS.EnemyCardNum < 2)
                    {
                        effTran.gameObject.SetActive(false);
                    }
                    break;
                case "02":
                    if (this.scCGS.EnemyCardNum < 3)
                    {
                        effTran.gameObject.SetActive(false);
                    }
                    break;
                case "03":
                    if (this.scCGS.EnemyCardNum < 4)
                    {
                        effTran.gameObject.SetActive(false);
                    }
                    break;
                case "04":
                    if (this.scCGS.EnemyCardNum < 5)
                    {
                        effTran.gameObject.SetActive(false);
                    }
                    break;
            }
        }
        listEffect.Add(effObj);

        //発動時と交代時のエフェクトはレイアウトが違うので別に作りました。
        prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_attributionstamp);
        objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy);
        pos = prefab.transform.localPosition;
        Vector3 ef_size = this.scRGS.objEnemy_tex.transform.localScale / 2;
        pos += ef_size;
        scale = prefab.transform.localScale;
        effObj = (GameObject)Instantiate(prefab);
        effObj.name = prefab.name;
        effObj.transform.parent = objParent.transform;
        effObj.transform.localPosition = pos;
        effObj.transform.localScale = scale;
        effTrans = effObj.GetComponentsInChildren<Transform>();
        foreach (Transform effTran in effTrans)
        {
            switch (effTran.name)
            {
                case "_change":
                    UISprite sprWaku2 = effTran.GetComponent<UISprite>();
                    sprWaku2.spriteName = "eff_change_" + (Element - 1) + "_00";
                    break;
                case "_stamp0":
                    UISprite sprWaku3 = effTran.GetComponent<UISprite>();
                    sprWaku3.spriteName = "eff_attributionstamp0_0" + (Element - 1);
                    break;
                case "_stamp1":
                    UISprite sprWaku4 = effTran.GetComponent<UISprite>();
                    sprWaku4.spriteName = "eff_attributionstamp1_0" + (Element - 1);
                    break;
            }
        }
        listEffect.Add(effObj);
    }

    /// <summary>
    /// argument0 is the wall level. Level 0 on the wall applies the new skill directly. A higher
    /// level queues the active entry, pauses its card and requests a cut-in; any other level waits
    /// with its own card paused.
    /// </summary>
    private void WallChange(int SkillID, int CardIndex)
    {
        int level = (int)gSkillDataTables[SkillID].argument0;

        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = level;
        use_skill_data.arg1 = 0;

        bool IsChange = false;
        Debug.Log("Level=" + level);

        // While an opera skill with FuncID 27 is active (phase not NONE or IDLE),
        // EnemySkillActive(2) and EffectClose are called on it first.
        if (this.scOpeSkill.useOpeSkill.FuncID == 27 && this.scOpeSkill.nowPhase != OperaSkills.PHASE.NONE && this.scOpeSkill.nowPhase != OperaSkills.PHASE.IDLE)
        {
            this.scOpeSkill.EnemySkillActive(2);
            this.scOpeSkill.EffectClose();
        }

        // The comparison reads the wall's live level rather than WallLevelState, so a wall level
        // set elsewhere also decides the outcome.
        if (scWall.WallLevel == 0)
        {
            WallLevelState = use_skill_data;
            scWall.WallChange(level);
            IsChange = true;
        }
        else if (scWall.WallLevel < level)
        {
            this.listWall.Add((object)WallLevelState);
            scWall.WallChange(level);
            IsChange = true;

            this.TimePhase[WallLevelState.CardIndex] = Skills.SKILL_TIMER.PAUSE_INIT;
            WallLevelState = use_skill_data;

            this.CutInInit(use_skill_data.CardIndex);
        }
        else
        {
            this.listWall.Add((object)use_skill_data);
            this.TimePhase[CardIndex] = Skills.SKILL_TIMER.PAUSE_INIT;
        }

        // The burst effect and sound play only when the wall actually changed, placed at the depth
        // GetWallRange gives for the new level.
        if (IsChange)
        {
            GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_wall01);
            GameObject objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
            Vector3 pos = prefab.transform.localPosition;
            pos.z = scWall.GetWallRange(level);
            EffectPlayCommon(prefab, objParent, pos);
            switch (SkillID)
            {
                case 29:
                case 34:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_066, 0f, 1f);
                    break;
                case 30:
                case 35:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_067, 0f, 1f);
                    break;
                case 31:
                case 36:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_068, 0f, 1f);
                    break;
                case 32:
                case 37:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_069, 0f, 1f);
                    break;
                case 33:
                case 38:
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_070, 0f, 1f);
                    break;
            }
        }
    }

    /// <summary>
    /// Same stacking rule as WallChange, using the pusher's live level. Opera skills with FuncID 28
    /// or 29 are interrupted the same way when active. The listed pusher effect is added only on a
    /// change from level 0, so raising the level keeps the existing effect; the sound plays on
    /// every use.
    /// </summary>
    private void PusherChange(int SkillID, int CardIndex)
    {
        int Level = (int)gSkillDataTables[SkillID].argument0;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = Level;
        use_skill_data.arg1 = 0;
        if (this.scOpeSkill.useOpeSkill.FuncID == 28 ||
            this.scOpeSkill.useOpeSkill.FuncID == 29)
        {
            if (this.scOpeSkill.nowPhase != OperaSkills.PHASE.NONE && this.scOpeSkill.nowPhase != OperaSkills.PHASE.IDLE)
            {
                this.scOpeSkill.EnemySkillActive(2);
                this.scOpeSkill.EffectClose();
            }
        }

        if (scPush.PusherLevel == 0)
        {
            PusherLevelState = use_skill_data;
            scPush.PusherChange(Level);

            EffectPlayCommonAddList(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_wall02), EFF_PARENT.PUSHER);
        }
        else if (scPush.PusherLevel < Level)
        {
            this.listPusher.Add((object)PusherLevelState);
            scPush.PusherChange(Level);

            this.TimePhase[PusherLevelState.CardIndex] = Skills.SKILL_TIMER.PAUSE_INIT;
            PusherLevelState = use_skill_data;

            this.CutInInit(use_skill_data.CardIndex);
        }
        else
        {
            this.listPusher.Add((object)use_skill_data);
            this.TimePhase[CardIndex] = Skills.SKILL_TIMER.PAUSE_INIT;
        }
        switch (SkillID)
        {
            case 39:
            case 40:
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_071, 0f, 1f);
                break;
            case 41:
            case 42:
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_072, 0f, 1f);
                break;
            case 43:
            case 44:
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_073, 0f, 1f);
                break;
        }
    }

    /// <summary>
    /// Calls ChuckerStockMax on every Chucker found under the pusher set, then plays an effect on
    /// each of the two chacker objects.
    /// </summary>
    private void ChuckerStockMax(int SkillID)
    {
        GameObject objChuckerSet = scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
        Chucker[] scChuckers = objChuckerSet.GetComponentsInChildren<Chucker>();
        for (int i = 0; i < scChuckers.Length; i++)
        {
            scChuckers[i].ChuckerStockMax();
        }

        GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_chakermax);
        GameObject objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.chacker_0);
        EffectPlayCommon(prefab, objParent, prefab.transform.localPosition);
        objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.chacker_1);
        EffectPlayCommon(prefab, objParent, prefab.transform.localPosition);

        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_074, 0f, 1f);
    }

    /// <summary>
    /// Queues a skill coin request on the controller: argument0 coins of type argument1 - 1. Type
    /// index 4 uses a different drop effect.
    /// </summary>
    private void MakeSkillCoin(int SkillID)
    {
        CoinPusherController.SKILL_COIN tempSkillCoin;
        tempSkillCoin.CoinNum = (int)gSkillDataTables[SkillID].argument0;
        tempSkillCoin.CoinIndex = (int)gSkillDataTables[SkillID].argument1 - 1;
        this.scCPC.listSkillCoin.Add((object)tempSkillCoin);
        //Effect----
        GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_drop00);
        if (tempSkillCoin.CoinIndex == 4)
        {
            prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_drop01);
        }
        GameObject objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);
        EffectPlayCommon(prefab, objParent, prefab.transform.localPosition);
        //-----Effect
    }

    /// <summary>
    /// Adds argument0 copies of cube type argument1 to the controller's pending cube list; for
    /// example, 3 and 2 add three entries of 2.
    /// </summary>
    private void MakeCube(int SkillID)
    {
        int num = (int)gSkillDataTables[SkillID].argument0;
        int type = (int)gSkillDataTables[SkillID].argument1;

        for (int i = 0; i < num; i++)
        {
            this.scCPC.ChuckerCubeCnt.Add((object)type);
        }
        //Effect----
        GameObject prefab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_drop02);
        GameObject objParent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);
        EffectPlayCommon(prefab, objParent, prefab.transform.localPosition);
        //-----Effect
    }

    /// <summary>
    /// Starts at a random slot and walks forward with wrap-around, checking at most PlayerCardNum
    /// slots. It enables the first slot other than CardIndex that has a monster and an inactive
    /// skill button; with no such slot, nothing changes.
    /// </summary>
    private void SkillRandomEnable(int SkillID, int CardIndex)
    {
        int randChara = UnityEngine.Random.Range(0, this.scCGS.PlayerCardNum);
        for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
        {
            Debug.Log(CardIndex + "  " + randChara + "  " + this.scMGB.GetSkillButtonActive(randChara));
            if (randChara != CardIndex)
            {
                if (this.scCGS.PlayerCards[randChara].MonsterID > 0)
                {
                    if (this.scMGB.GetSkillButtonActive(randChara) == false)
                    {
                        this.scMGB.SkillButtonActive(randChara, true);
                        break;
                    }
                }
            }
            randChara++;
            if (this.scCGS.PlayerCardNum <= randChara)
            {
                randChara = 0;
            }
        }
    }

    public void MakeSkillSphere()
    {
        // The integer overload of Random.Range excludes its upper bound, so the sphere type is 0
        // to 4.
        int type = UnityEngine.Random.Range(0, 5);
        this.scCPC.SkillSphereCnt.Add((object)type);
        GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_drop00);
        GameObject objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);
        EffectPlayCommon(prefab, objParent, prefab.transform.localPosition);
    }

    private void CreateBigCoin()
    {
        // The controller's BigCoinCnt is raised by one and the drop effect is played.
        this.scCPC.BigCoinCnt++;
        GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_drop02);
        GameObject objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);
        EffectPlayCommon(prefab, objParent, prefab.transform.localPosition);
    }

    /// <summary>
    /// Turns on the active button art of all five slots, whether or not each slot's card has a
    /// skill.
    /// </summary>
    public void SkillButtonEnable()
    {
        for (int i = 0; i < 5; i++)
        {
            objSkillButtonOn[i].SetActive(true);
            objSkillButtonOff[i].SetActive(false);
        }
    }

    /// <summary>
    /// Freezes every coin except those being dragged by making them kinematic and putting them to
    /// sleep, and blocks shooting. It also pauses the pusher and the chacker animation and both
    /// chackers.
    /// </summary>
    private void GamePause()
    {
        //コイン停止
        int num = coinRoot.transform.childCount;
        for (int i = 0; i < num; i++)
        {
            GameObject coinobj = coinRoot.transform.GetChild(i).gameObject;
            bool flag = false;
            //ドラッグ中のコインオブジェクトはスキップ
            for (int j = 0; j < this.scCreCoin.DragCoinObj.Length; j++)
            {
                if (this.scCreCoin.DragCoinObj[j] != null)
                {
                    if (this.scCreCoin.DragCoinObj[j] == coinobj)
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (!flag)
            {
                coinobj.rigidbody.isKinematic = true;
                coinobj.rigidbody.Sleep();
            }
        }
        scCreCoin.isShotOK = false;

        //プッシャー停止
        this.scPush.SetStatus(Push.PUSH_STATE.PUSH_PAUSE);

        //チャッカー停止
        this.objChacker.animation["chacker_set"].speed = 0.0f;
        for (int i = 0; i < 2; i++)
        {
            scChucker[i].IsPause = true;
        }
    }

    /// <summary>
    /// Mirrors GamePause: non-dragged coins go back to dynamic physics, shooting is allowed, and
    /// the pusher, chacker animation and chackers resume.
    /// </summary>
    private void GameResume()
    {
        //コイン開始
        int num = coinRoot.transform.childCount;
        for (int i = 0; i < num; i++)
        {
            GameObject coinobj = coinRoot.transform.GetChild(i).gameObject;
            bool flag = false;
            //ドラッグ中のコインオブジェクトはスキップ
            for (int j = 0; j < this.scCreCoin.DragCoinObj.Length; j++)
            {
                if (this.scCreCoin.DragCoinObj[j] != null)
                {
                    if (this.scCreCoin.DragCoinObj[j] == coinobj)
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (!flag)
            {
                coinobj.rigidbody.isKinematic = false;
            }
        }
        scCreCoin.isShotOK = true;

        //プッシャー再開
        this.scPush.SetStatus(Push.PUSH_STATE.PUSH_RESUME);

        //チャッカー再開
        this.objChacker.animation["chacker_set"].speed = 1.0f;
        for (int i = 0; i < 2; i++)
        {
            scChucker[i].IsPause = false;
        }
    }

    /// <summary>
    /// Heals every player card slot, including ones without a monster, by Life times argument0 over
    /// 100; for example Life 250 and argument0 30 give 75.
    /// </summary>
    private void LifeHeel(int SkillID)
    {
        for (int i = 0; i < scCGS.PlayerCardNum; i++)
        {
            float temp = (scCGS.PlayerCards[i].Life * (int)gSkillDataTables[SkillID].argument0) / 100;
            scCreCoin.SetUpLife(i,(int)temp);

            GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Favor);
            GameObject objParent = scObjCtl.GetUseObject((GameEnum.eUseObject)((int)GameEnum.eUseObject.P_CARD0 + i));
            EffectPlayCommon(prefab, objParent, prefab.transform.localPosition);
        }
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_130, 0f, 1f);
    }

    /// <summary>
    /// Sets the type every coin turns into when paid out. An earlier use still listed has its
    /// card's timer zeroed, the opera skill with FuncID 33 is answered with EnemySkillActive(2),
    /// and coins already held by drag get their material changed now.
    /// </summary>
    private void ChangeCoin(int SkillID, int CardIndex)
    {
        if (this.scOpeSkill.useOpeSkill.FuncID == 33)
        {
            this.scOpeSkill.EnemySkillActive(2);
        }
        if (listChengeCoin.Count != 0)
        {
            this.SkillTimer[beforeCoin] = 0.0f;
        }
        this.beforeCoin = CardIndex;

        this.listChengeCoin.Add((object)this.SkillTimer[CardIndex]);
        this.coinChangeType = (int)gSkillDataTables[SkillID].argument0 - 1;

        //既に付いてる状態のコインの「メタリック」設定を変更する
        for (int i = 0; i < scCreCoin.DragCoinObj.Length; i++)
        {
            if (scCreCoin.DragCoinObj[i] != null)
            {
                scCPC.ChangeCoinMaterial(scCreCoin.DragCoinObj[i], coinChangeType);
            }
        }
        // Type 3 adds the gold shooter effect and any other type the rainbow one.
        if(coinChangeType == 3)
        {
            EffectPlayCommonAddList(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_SGold), EFF_PARENT.SHOOTER);
        }
        else
        {
            EffectPlayCommonAddList(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_SRainbow), EFF_PARENT.SHOOTER);
        }
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_144, 0f, 1f);
    }

    /// <summary>
    /// Restores the selected player card to its full Life, not the card that used the skill.
    /// </summary>
    private void AllHeel()
    {
        scCreCoin.SetUpLife(scCGS.SelectPlayerCard, scCGS.PlayerCards[scCGS.SelectPlayerCard].Life);
        GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Favor);
        GameObject objParent = scObjCtl.GetUseObject((GameEnum.eUseObject)((int)GameEnum.eUseObject.P_CARD0 + scCGS.SelectPlayerCard));
        EffectPlayCommon(prefab, objParent, prefab.transform.localPosition);
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_130, 0f, 1f);
    }

    /// <summary>
    /// Places an obstacle before the enemy. The skill ID serves as the level, so a higher ID takes
    /// over. Other cards running Calc 26 to 29 are cancelled first, and the enemy-cannot-move flag
    /// is raised on every use.
    /// </summary>
    private void HurdleDestruction(int SkillID, int CardIndex)
    {
        int level = SkillID;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = level;
        use_skill_data.arg1 = 0;

        int[] tempCalc = { 26, 27, 28, 29 };
        this.DeleteSkills(CardIndex, tempCalc);

        // With none active, the rock effect starts; a higher ID swaps rocks, queues the old entry
        // and pauses its card; a lower or equal ID waits with its own card paused.
        if (this.beforeHurdleType.arg0 == -1)
        {
            this.HurdleDestructionEff(SkillID, true);
            this.beforeHurdleType = use_skill_data;
        }
        else if (level > this.beforeHurdleType.arg0)
        {
            this.HurdleDestructionEff((int)this.beforeHurdleType.arg0, false);
            this.listHurdle_e.Add((object)this.beforeHurdleType);
            this.TimePhase[this.beforeHurdleType.CardIndex] = SKILL_TIMER.PAUSE_INIT;
            this.beforeHurdleType = use_skill_data;
            this.HurdleDestructionEff(SkillID, true);

            this.CutInInit(CardIndex);
        }
        else
        {
            this.listHurdle_e.Add((object)use_skill_data);
            this.TimePhase[use_skill_data.CardIndex] = SKILL_TIMER.PAUSE_INIT;
        }
        this.enamyMoveImpossibilityFlag = true;
    }

    /// <summary>
    /// argument0 of the skill picks one of three rock effects; any other value leaves the enum's
    /// default prefab. A SkillID of -1 means no hurdle is active and does nothing.
    /// </summary>
    private void HurdleDestructionEff(int SkillID, bool flag)
    {
        if (SkillID != -1)
        {
            GameEnum.eUsePrefab prefab = default(GameEnum.eUsePrefab);
            switch (gSkillDataTables[SkillID].argument0)
            {
                case 1:
                    prefab = GameEnum.eUsePrefab.Eff_Rock0;
                    break;
                case 2:
                    prefab = GameEnum.eUsePrefab.Eff_Rock1;
                    break;
                case 3:
                    prefab = GameEnum.eUsePrefab.Eff_Rock2;
                    break;
            }
            if (flag)
            {
                EffectPlayCommonAddList(scObjCtl.GetUseObject(prefab), EFF_PARENT.SAMON);
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_051_1, 0f, 1f);
            }
            else
            {
                EffectDeleteCommon(scObjCtl.GetUseObject(prefab).name);
            }
        }
    }

    /// <summary>
    /// Applies a trap slow with multiplier argument0 / 100 through the shared SpeedDown_e entry,
    /// keeping the skill ID in arg1 for the effect. Other cards running Calc 25 or 27 are cancelled
    /// first.
    /// </summary>
    private void TrapSpeedDown(int SkillID, int CardIndex)
    {
        float value = (float)gSkillDataTables[SkillID].argument0 / 100;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = value;
        use_skill_data.arg1 = SkillID;

        int[] tempCalc = { 25, 27 };
        this.DeleteSkills(CardIndex, tempCalc);

        // With none active (1.0) the trap effect starts; a smaller multiplier swaps effects,
        // queues the old entry and pauses its card; any other value waits.
        if (SpeedDown_e.arg0 == 1.0f)
        {
            SpeedDown_e = use_skill_data;
            TrapSpeedDownEff(SpeedDown_e.arg1, true);
        }
        else if (value < SpeedDown_e.arg0)
        {
            TrapSpeedDownEff(SpeedDown_e.arg1, false);
            this.listTrap_e.Add((object)SpeedDown_e);

            this.TimePhase[SpeedDown_e.CardIndex] = SKILL_TIMER.PAUSE_INIT;
            SpeedDown_e = use_skill_data;
            TrapSpeedDownEff(SkillID, true);
            this.CutInInit(CardIndex);
        }
        else
        {
            this.listTrap_e.Add((object)use_skill_data);
            this.TimePhase[use_skill_data.CardIndex] = SKILL_TIMER.PAUSE_INIT;
        }
    }

    /// <summary>
    /// argument1 of the skill picks one of three trap effects; with flag set it is added and a
    /// sound played, otherwise the matching listed clone is removed.
    /// </summary>
    private void TrapSpeedDownEff(int SkillID, bool flag)
    {
        GameEnum.eUsePrefab prefab = default(GameEnum.eUsePrefab);
        switch (gSkillDataTables[SkillID].argument1)
        {
            case 1:
                prefab = GameEnum.eUsePrefab.Eff_Makibishi0;
                break;
            case 2:
                prefab = GameEnum.eUsePrefab.Eff_Makibishi1;
                break;
            case 3:
                prefab = GameEnum.eUsePrefab.Eff_Makibishi2;
                break;
        }
        if (flag)
        {
            EffectPlayCommonAddList(scObjCtl.GetUseObject(prefab), EFF_PARENT.SAMON);
            scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_051_3, 0f, 1f);
        }
        else
        {
            EffectDeleteCommon(scObjCtl.GetUseObject(prefab).name);
        }
    }

    /// <summary>
    /// Bans enemy switching, with the skill ID as the level. Other cards running Calc 5, 25, 26 or
    /// 30 are cancelled first. The first use or a higher ID replaces the ban effect and replays the
    /// ban animation; a lower or equal ID waits with its card paused.
    /// </summary>
    private void EnemyChangeBan(int SkillID, int CardIndex)
    {
        int level = SkillID;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = level;
        use_skill_data.arg1 = 0;

        int[] tempCalc = { 5, 25, 26, 30 };
        this.DeleteSkills(CardIndex, tempCalc);

        if (this.beforeChangeBanType.arg0 == -1)
        {
            this.beforeChangeBanType = use_skill_data;
            EnemyChangeBanEff((int)use_skill_data.arg0, true);

            //アニメーションを流す
            this.scRGS.objEnemy_tex.animation.Play(RaceGameState.monAniName[4]);
            this.enamyChengeBanAnimState = 1;
        }
        else if (level > this.beforeChangeBanType.arg0)
        {
            this.EnemyChangeBanEff((int)this.beforeChangeBanType.arg0, false);
            this.listChangeBan.Add((object)this.beforeChangeBanType);
            this.TimePhase[this.beforeChangeBanType.CardIndex] = SKILL_TIMER.PAUSE_INIT;
            this.beforeChangeBanType = use_skill_data;
            this.EnemyChangeBanEff((int)use_skill_data.arg0, true);

            //アニメーションを流す
            this.scRGS.objEnemy_tex.animation.Play(RaceGameState.monAniName[4]);
            this.enamyChengeBanAnimState = 1;

            this.CutInInit(CardIndex);
        }
        else
        {
            this.listChangeBan.Add((object)use_skill_data);
            this.TimePhase[use_skill_data.CardIndex] = SKILL_TIMER.PAUSE_INIT;
        }
        this.isEnemyChangeBan = true;
    }

    /// <summary>
    /// argument0 of the skill picks one of three ban effects; -1 means no ban is active and does
    /// nothing.
    /// </summary>
    private void EnemyChangeBanEff(int SkillID, bool flag)
    {
        if (SkillID != -1)
        {
            GameEnum.eUsePrefab prefab = default(GameEnum.eUsePrefab);
            switch (gSkillDataTables[SkillID].argument0)
            {
                case 1:
                    prefab = GameEnum.eUsePrefab.Eff_Banana0;
                    break;
                case 2:
                    prefab = GameEnum.eUsePrefab.Eff_Banana1;
                    break;
                case 3:
                    prefab = GameEnum.eUsePrefab.Eff_Banana2;
                    break;
            }
            if (flag)
            {
                EffectPlayCommonAddList(scObjCtl.GetUseObject(prefab), EFF_PARENT.SAMON);
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_051_4, 0f, 1f);
            }
            else
            {
                EffectDeleteCommon(scObjCtl.GetUseObject(prefab).name);
            }
        }
    }

    /// <summary>
    /// Confuses the enemy, with the skill ID as the level. It records createCoinNum and cancels
    /// other cards running Calc 22, 25, 29 or 30. The panic effect is added only when none is
    /// active, while the tweens and sound start on every use.
    /// </summary>
    private void EnemyPanic(int SkillID, int CardIndex)
    {
        int level = SkillID;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = level;
        use_skill_data.arg1 = 0;

        startCoinNum = scCreCoin.createCoinNum;

        int[] tempCalc = { 22, 25, 29, 30 };
        this.DeleteSkills(CardIndex, tempCalc);

        if (this.beforePanicType.arg0 == -1)
        {
            this.beforePanicType = use_skill_data;
            this.EnemyPanicEff(true);
        }
        else if (level > this.beforePanicType.arg0)
        {
            this.listPanic_e.Add((object)this.beforePanicType);
            this.TimePhase[this.beforePanicType.CardIndex] = SKILL_TIMER.PAUSE_INIT;
            this.beforePanicType = use_skill_data;

            this.CutInInit(CardIndex);
        }
        else
        {
            this.listPanic_e.Add((object)use_skill_data);
            this.TimePhase[use_skill_data.CardIndex] = SKILL_TIMER.PAUSE_INIT;
        }
        this.isPanic = true;
        this.panicflag = true;
        UITweener.Begin<TweenRotation>(this.objPanic, 0.2f);
        // The position tween ends at the enemy texture width on x and 0 on y.
        this.objPanic.GetComponent<TweenPosition>().to = new Vector3(this.scRGS.objEnemy_tex.transform.localScale.x, 0);
        UITweener.Begin<TweenPosition>(this.objPanic, 0.2f);
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_093, 0f, 1f);
    }

    private void EnemyPanicEff(bool flag)
    {
        GameEnum.eUsePrefab prefabPanic = GameEnum.eUsePrefab.EFF_Panic;
        if (flag)
        {
            EffectPlayCommonAddList(scObjCtl.GetUseObject(prefabPanic), EFF_PARENT.SAMON);
        }
        else
        {
            EffectDeleteCommon(scObjCtl.GetUseObject(prefabPanic).name);
        }
    }

    /// <summary>
    /// Puts the enemy to sleep, with the skill ID as the level. Other cards running Calc 22, 25, 28
    /// or 30 are cancelled first. The effect is added only when none is active, and the
    /// enemy-cannot-move flag is raised on every use.
    /// </summary>
    private void EnamySleep(int SkillID, int CardIndex)
    {
        int level = SkillID;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = level;
        use_skill_data.arg1 = 0;

        int[] tempCalc = { 22, 25, 28, 30 };
        this.DeleteSkills(CardIndex, tempCalc);

        if (this.beforeSleepType.arg0 == -1)
        {
            this.beforeSleepType = use_skill_data;
            this.EnamySleepEff(true);
        }
        else if (level > this.beforeSleepType.arg0)
        {
            this.listSleep_e.Add((object)this.beforeSleepType);
            this.TimePhase[this.beforeSleepType.CardIndex] = Skills.SKILL_TIMER.PAUSE_INIT;
            this.beforeSleepType = use_skill_data;

            this.CutInInit(CardIndex);
        }
        else
        {
            this.listSleep_e.Add((object)use_skill_data);
            this.TimePhase[use_skill_data.CardIndex] = Skills.SKILL_TIMER.PAUSE_INIT;
        }
        this.enamyMoveImpossibilityFlag = true;
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_096, 0f, 1f);
    }

    private void EnamySleepEff(bool flag)
    {
        GameEnum.eUsePrefab prefab = GameEnum.eUsePrefab.EFF_Sleep;
        if (flag)
        {
            EffectPlayCommonAddList(scObjCtl.GetUseObject(prefab), Skills.EFF_PARENT.SAMON);
        }
        else
        {
            this.EffectDeleteCommon(scObjCtl.GetUseObject(prefab).name);
        }
    }

    /// <summary>
    /// Turns the enemy to stone, with the skill ID as the level. Other cards running Calc 5, 27, 28
    /// or 29 are cancelled first. No effect object is made; every use raises the stone and ban
    /// flags and sets the grayscale shader.
    /// </summary>
    private void EnamyStone(int SkillID, int CardIndex)
    {
        int level = SkillID;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = level;
        use_skill_data.arg1 = 0;

        int[] tempCalc = { 5, 27, 28, 29 };
        this.DeleteSkills(CardIndex, tempCalc);

        if (this.beforeStoneType.arg0 == -1)
        {
            this.beforeStoneType = use_skill_data;
        }
        else if (level > this.beforeStoneType.arg0)
        {
            this.listStone_e.Add((object)this.beforeStoneType);
            this.TimePhase[this.beforeStoneType.CardIndex] = Skills.SKILL_TIMER.PAUSE_INIT;
            this.beforeStoneType = use_skill_data;

            this.CutInInit(CardIndex);
        }
        else
        {
            this.listStone_e.Add((object)use_skill_data);
            this.TimePhase[use_skill_data.CardIndex] = Skills.SKILL_TIMER.PAUSE_INIT;
        }
        this.enamyMoveStoneFlag = true;
        this.isEnemyChangeBan = true;
        this.enamyUiTex.shader = this._shaderGray;
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_099, 0f, 1f);
    }
    
    /// <summary>
    /// Cancels every other card running a field skill (Calc 17), whose SkillInit removes the field
    /// effect once nothing waits, then plays the flattening effect.
    /// </summary>
    private void FlatField(int CardIndex)
    {
        int[] tempCalc = { 17 };
        this.DeleteSkills(CardIndex, tempCalc);

        GameObject prefab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Flat);
        GameObject objParent = scObjCtl.GetUseObject(GameEnum.eUseObject.Race);
        EffectPlayCommon(prefab, objParent, prefab.transform.localPosition);
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_133, 0f, 1f);
    }

    /// <summary>
    /// Multiplies one or more lot weights by argument1 and recomputes their total. A use from a
    /// different card first cancels the previous lucky card, whose SkillInit restores the starting
    /// weights, so multipliers from two cards do not stack. The two chacker effects are added only
    /// when no lucky skill is recorded.
    /// </summary>
    private void LuckyChucker(int SkillID, int CardIndex)
    {
        if (this.beforeLuckyType.CardIndex != -1)
        {
            if (this.beforeLuckyType.CardIndex != CardIndex)
            {
                int SkillID2 = scCGS.PlayerCards[beforeLuckyType.CardIndex].SkillID;
                int TimeType = gSkillDataTables[SkillID2].time_type;
                this.DeleteSkill(this.beforeLuckyType.CardIndex, TimeType);
            }
        }
        else
        {
            EffectPlayCommonAddList(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Lucky), EFF_PARENT.CHACKE0);
            EffectPlayCommonAddList(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Lucky), EFF_PARENT.CHACKE1);
        }
        int type = (int)gSkillDataTables[SkillID].argument0;
        int Magnification = (int)gSkillDataTables[SkillID].argument1;
        int arrayNumber = -1;
        switch (type)
        {
            case 1://金貨
                arrayNumber = 3;
                break;
            case 2://ルーレット
                arrayNumber = CUBE_TYPE;
                break;
            case 3://スキルコイン
                arrayNumber = 8;
                break;
            case 4://ボス討伐
                arrayNumber = 10;
                break;
            default:
                arrayNumber = -1;
                break;
        }

        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = arrayNumber;
        use_skill_data.arg1 = 0;

        // Type 2 multiplies slots 5, 6 and 7; for example, weights 10, 20 and 30 with multiplier 2
        // become 20, 40 and 60. Types 1, 3 and 4 multiply slot 3, 8 or 10.
        if(arrayNumber == CUBE_TYPE)
        {
            for (int i = 0; i < this.scCPC.ChuckerLotTable.Length; i++)
            {
                switch(i)
                {
                    case 5:
                    case 6:
                    case 7:
                        this.scCPC.ChuckerLotTable[i] = this.scCPC.ChuckerLotTable[i] * Magnification;
                        break;
                }
            }
        }
        else
        {
            this.scCPC.ChuckerLotTable[arrayNumber] = this.scCPC.ChuckerLotTable[arrayNumber] * Magnification;
        }
        // The total is rebuilt from the whole table, so ChuckerLotRandomMax always equals the sum
        // of the current weights.
        scCPC.ChuckerLotRandomMax = 0;
        for (int i = 0; i < this.scCPC.ChuckerLotTable.Length; i++)
        {
            scCPC.ChuckerLotRandomMax += scCPC.ChuckerLotTable[i];
        }
        this.beforeLuckyType = use_skill_data;
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_134, 0f, 1f);
    }

    /// <summary>
    /// Stops the enemy. Other cards running Calc 28 or 29 are cancelled first. If an earlier stop
    /// is listed, that card's timer is zeroed; every use adds an entry and raises the stop flag.
    /// </summary>
    private void EnamyStop(int SkillID, int CardIndex)
    {
        int level = SkillID;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = level;
        use_skill_data.arg1 = 0;

        int[] tempCalc = { 28, 29 };
        this.DeleteSkills(CardIndex, tempCalc);

        if (this.listStop.Count != 0)
        {
            this.SkillTimer[beforeStopType.CardIndex] = 0.0f;
        }
        this.beforeStopType = use_skill_data;

        this.listStop.Add((object)use_skill_data);

        this.enamyMoveStopFlag = true;
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_142, 0f, 1f);
    }

    /// <summary>
    /// Cancels every card other than CardIndex whose skill's Calc is in calcId and whose timer is
    /// not IDLE; for example { 26, 27, 28, 29 } ends running traps, bans, panics and sleeps held by
    /// other cards.
    /// </summary>
    public void DeleteSkills(int CardIndex, int[] calcId)
    {
        for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
        {
            if (CardIndex != i)
            {
                int SkillID = scCGS.PlayerCards[i].SkillID;
                int TimeType = gSkillDataTables[SkillID].time_type;
                int Calc = gSkillDataTables[SkillID].Calc;
                int calcIdLength = calcId.Length;
                for (int j = 0; j < calcIdLength; j++)
                {
                    if (calcId[j].Equals(Calc))
                    {
                        if (TimePhase[i] != Skills.SKILL_TIMER.IDLE)
                        {
                            DeleteSkill(i, TimeType);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends a card's skill early: SkillInit clears or hands over the effect, then the card goes
    /// IDLE with its countdown hidden and its timer reset to 0. On an idle card it does nothing.
    /// </summary>
    public void DeleteSkill(int cardIndex, int timeType)
    {
        if (TimePhase[cardIndex] != Skills.SKILL_TIMER.IDLE)
        {
            SkillInit(scCGS.PlayerCards[cardIndex].SkillID);
            TimePhase[cardIndex] = Skills.SKILL_TIMER.IDLE;
            fontSkillTime[cardIndex].gameObject.SetActive(false);
            // Time type 2 leaves the card effect untouched; every other type hides it.
            if (timeType != 2)
            {
                objSkillEff[cardIndex].SetActive(false);
            }
            SkillTimer[cardIndex] = 0;
        }
    }

    /// <summary>
    /// Runs DeleteSkill on every player card, so every running skill ends through SkillInit.
    /// </summary>
    public void ForcingDeleteSkill()
    {
        for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
        {
            int SkillID = scCGS.PlayerCards[i].SkillID;
            int TimeType = gSkillDataTables[SkillID].time_type;
            DeleteSkill(i, TimeType);
        }
    }

    /// <summary>
    /// Adds coins to a card's gauge until it reaches the cost, then enables the skill button.
    /// Example: cost 50 with 40 gathered, adding 15 gives 55, a fill of 1.1 and an enabled button.
    /// Further calls skip the card until ResetSkillGauge, and a card without a skill or with a cost
    /// of 0 is always skipped.
    /// </summary>
    public void UpdateSkillGauge(int cardIndex, int coinNum)
    {
        if (0 < scCGS.PlayerCards[cardIndex].SkillID && nowNeedCoin[cardIndex] < maxNeedCoin[cardIndex])
        {
            nowNeedCoin[cardIndex] += coinNum;
            sprSkillGauge[cardIndex].fillAmount = (float)nowNeedCoin[cardIndex] / (float)maxNeedCoin[cardIndex];
            if (maxNeedCoin[cardIndex] <= nowNeedCoin[cardIndex])
            {
                scMGB.SkillButtonActive(cardIndex, true);
            }
        }
    }

    /// <summary>
    /// Feeds the same coin count to all five gauges.
    /// </summary>
    public void UpdateSkillGaugeAll(int coinNum)
    {
        for (int i = 0; i < 5; i++)
        {
            UpdateSkillGauge(i, coinNum);
        }
    }

    /// <summary>
    /// Empties the gauge, so the card must gather its full cost again before its button is enabled.
    /// </summary>
    public void ResetSkillGauge(int cardIndex)
    {
        this.nowNeedCoin[cardIndex] = 0;
        this.sprSkillGauge[cardIndex].fillAmount = 0;
    }

    /// <summary>
    /// Binds enemy skills, with the skill ID as the level. The first use adds the bind effect and
    /// sound; a higher ID queues the active entry and pauses its card; a lower or equal ID waits.
    /// The bind flag is raised on every use.
    /// </summary>
    private void SkillBind(int SkillID, int CardIndex)
    {
        int level = SkillID;
        USE_SKILL_DATA use_skill_data;
        use_skill_data.CardIndex = CardIndex;
        use_skill_data.arg0 = level;
        use_skill_data.arg1 = 0;
        if (this.beforeBindType.arg0 == -1)
        {
            this.beforeBindType = use_skill_data;
            EffectPlayCommonAddList(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_SBindE), EFF_PARENT.BIND_E);
            scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_123, 0f, 1f);
        }
        else if (level > this.beforeBindType.arg0)
        {
            this.listSkillBind_e.Add((object)this.beforeBindType);
            this.TimePhase[this.beforeBindType.CardIndex] = Skills.SKILL_TIMER.PAUSE_INIT;
            this.beforeBindType = use_skill_data;

            this.CutInInit(CardIndex);
        }
        else
        {
            this.listSkillBind_e.Add((object)use_skill_data);
            this.TimePhase[use_skill_data.CardIndex] = Skills.SKILL_TIMER.PAUSE_INIT;
        }
        this.enamySkillBindFlag = true;
    }

    /// <summary>
    /// The clear-all effect instance from SkillBreak category 100 and its Success and Failure
    /// children, shown one at a time by effClearAllSuccess.
    /// </summary>
    public GameObject effClearAll;
    public GameObject effClearAll_Success;
    public GameObject effClearAll_Failue;

    public GameObject effClearAll_parentStarGlo;
    public bool effClearAllFlag = false;
    /// <summary>
    /// Seconds accumulated by UpdateState after a break and the delay after which the break effect
    /// resolves; a target of 0 means nothing is pending.
    /// </summary>
    public float skillBreakAnimEffNowTime = 0;
    public float skillBreakAnimEffTargetTime = 0;

    public bool skillKickFlag = false;

    public int operaCategory;
    /// <summary>
    /// Tries to break the running opera skill. It succeeds when a random value in 0 to 1 is at or
    /// below argument1 / 100, and the result ends in effClearAllFlag. Category 100 succeeds against
    /// any opera skill; other categories need the opera skill's category and an active phase.
    /// Success is cancelled when the opera phase is IDLE or NONE. It then starts the category's
    /// animation or effect and its delay, and a success adds to the shared operatorSkill tally.
    /// </summary>
    private void SkillBreak(int SkillID, int CardIndex)
    {
        this.operaCategory = (int)gSkillDataTables[SkillID].argument0;
        float probability = (float)gSkillDataTables[SkillID].argument1 / 100;
        // Example: argument1 60 gives 0.6, so a draw of 0.55 succeeds and 0.7 fails.
        float random = UnityEngine.Random.Range(0f, 1.0f);

        if(random <= probability)
        {
            if(this.operaCategory == 100)
            {
                effClearAllFlag = true;
            }

            if(this.operaCategory == this.scOpeSkill.useOpeSkill.Category)
            {
                if(this.scOpeSkill.nowPhase != OperaSkills.PHASE.IDLE && this.scOpeSkill.nowPhase != OperaSkills.PHASE.NONE)
                {
                    this.effClearAllFlag = true;

                    if (operaCategory == 2 && this.scOpeSkill.objSkills != null)
                    {
                        EffectPlayCommon(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_BombClear), scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player), scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_BombClear).transform.localPosition);

                        this.scOpeSkill.objSkills.animation.Play("kickEffBomb");
                        this.scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_152, 0f, 1f);
                    }
                }
            }
        }
        else
        {
            this.effClearAllFlag = false;
        }
        if (scOpeSkill.nowPhase == OperaSkills.PHASE.IDLE || scOpeSkill.nowPhase == OperaSkills.PHASE.NONE)
        {
            this.effClearAllFlag = false;
        }

        this.skillBreakAnimEffNowTime = 0;
        this.skillBreakAnimEffTargetTime = 0;

        // Categories 2 and 3 resolve after 1 second and category 5 after 2; category 2 also
        // rewinds every monster animation and plays the kick animation that UpdateState later
        // ends.
        if (this.operaCategory != 100)
        {
            switch (this.operaCategory)
            {
                case 2://爆弾
                    this.skillBreakAnimEffTargetTime = 1;
                    for (int i = 0; i < RaceGameState.monAniName.Length; i++)
                    {
                        this.scRGS.objPlayer_tex.animation[RaceGameState.monAniName[i]].time = 0;
                    }
                    this.scRGS.objPlayer_tex.animation.Play(RaceGameState.monAniName[5]);
                    this.skillKickFlag = true;
                    break;
                case 3:
                    this.skillBreakAnimEffTargetTime = 1;
                    EffectPlayCommon(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_RSlash), scObjCtl.GetUseObject(GameEnum.eUseObject.Race), scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_RSlash).transform.localPosition);
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_099, 0f, 1f);
                    break;
                case 5:
                    EffectPlayCommon(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_RVaccine), scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player), scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_RVaccine).transform.localPosition);
                    this.skillBreakAnimEffTargetTime = 2;
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_149, 0f, 1f);
                    break;
            }
        }
        // NONE counts as active here, so only an IDLE opera phase leaves skillBreakFlag false and
        // lets UpdateState show the miss effect.
        if (this.scOpeSkill.nowPhase != OperaSkills.PHASE.IDLE)
        {
            this.skillBreakFlag = true;
        }
        else
        {
            this.skillBreakFlag = false;
        }

        // Category 100 creates the clear-all effect under the UI panel and finds its children by
        // name. It sets a 4-second delay and shows Success or Failure from the flag before any
        // later reset.
        if(this.operaCategory == 100)
        {
            effClearAll = this.PlayCommon(
               scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_ClearAll),
               scObjCtl.GetUseObject(GameEnum.eUseObject.uiPanelNum),
               scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_ClearAll).transform.localPosition);

            for (int i = 0; i < effClearAll.transform.childCount; i++)
            {
                Transform effTran = effClearAll.transform.GetChild(i);
                switch (effTran.name)
                {
                    case "Success"://成功
                        this.effClearAll_Success = effTran.gameObject;
                        break;
                    case "Failure"://失敗
                        this.effClearAll_Failue = effTran.gameObject;
                        break;
                    case "parentStarGlo":
                        effClearAll_parentStarGlo = effTran.gameObject;
                        break;
                }
            }

            skillBreakAnimEffTargetTime = 4f;

            this.effClearAllSuccess(this.effClearAllFlag);

            this.scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_155, 0f, 1f);
        }

        // With the opera phase IDLE, the flag is cleared unless the opera skill has FuncID 9, so
        // only that FuncID can count toward the tally while idle.
        if (scOpeSkill.nowPhase == OperaSkills.PHASE.IDLE && scOpeSkill.useOpeSkill.FuncID != 9)
        {
            this.effClearAllFlag = false;
        }

        // For opera skills with FuncID 2 or 3 outside category 5, the drop animation is frozen by
        // setting its speed to 0.
        if (scOpeSkill.objSkills != null)
        {
            switch (scOpeSkill.useOpeSkill.FuncID)
            {
                case 2:
                case 3:
                    if(this.scOpeSkill.useOpeSkill.Category != 5)
                    {
                        scOpeSkill.objSkills.animation["dropEffBomb"].speed = 0;
                    }
                    break;
            }
        }

        if (effClearAllFlag)
        {
            Share.get().param.mainGame.operatorSkill++;
        }
    }

    /// <summary>
    /// Needs the Success and Failure children found by SkillBreak category 100; the flag decides
    /// which one is visible.
    /// </summary>
    public void effClearAllSuccess(bool flag)
    {
        if (flag)
        {
            effClearAll_Success.SetActive(true);
            effClearAll_Failue.SetActive(false);
        }
        else
        {
            effClearAll_Success.SetActive(false);
            effClearAll_Failue.SetActive(true);
        }
    }
    
    /// <summary>
    /// Maps a skill's TextureID to a button sprite number by scanning tempImageIndex for the ID and
    /// taking the element right after it; for example { 7, 3, ... } with ID 7 gives 3. A missing ID
    /// or a result of 0 or less gives 1.
    /// </summary>
    public int GetSkillSpriteIndex(int _skillID)
    {
        int tempInt = -1;
        int id = gSkillDataTables[_skillID].TextureID;

        for (int i = 0; i < SkillBtnData.tempImageIndex.Length - 1; i++)
        {
            if (SkillBtnData.tempImageIndex[i] == id)
            {
                tempInt = SkillBtnData.tempImageIndex[i + 1];
                break;
            }
        }
        if (tempInt <= 0)
        {
            tempInt = 1;
        }

        return tempInt;
    }

    /// <summary>
    /// One stacked skill entry: CardIndex is the owning card (-1 for none), arg0 the strength
    /// compared when stacking (multiplier, level or skill ID), and arg1 extra data such as the
    /// trap's skill ID.
    /// </summary>
    public struct USE_SKILL_DATA
    {
        public int CardIndex;
        public float arg0;
        public int arg1;
    }

    public struct USE_CUBE_DATA
    {
        public int CardIndex;
        public int arg0;
        public int arg1;
        public int arg2;
    }

    /// <summary>
    /// Orders USE_SKILL_DATA entries by arg0 ascending. For non-string values
    /// CaseInsensitiveComparer falls back to the default comparison, so the boxed floats compare
    /// numerically, and SkillInit takes the first or last entry depending on whether smaller or
    /// larger is stronger.
    /// </summary>
    public class SpeedComparer : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            return new CaseInsensitiveComparer().Compare(((USE_SKILL_DATA)x).arg0, ((USE_SKILL_DATA)y).arg0);
        }
    }
}
