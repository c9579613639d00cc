/*
 * Runs one operator skill at a time as a phase machine that UpdateState advances each frame, after
 * StartState has cached the scene objects and reset the effect fields. SkillExecute loads the
 * skill data, freezes play with GamePause and enters CUTIN_1. Delayed skills (AcuateType 1) then
 * count down in WAIT_TIME and pass through CUTIN_2, while the others go straight to EFFECT. EFFECT
 * dispatches by FuncID to a per-skill method that sets shared public fields such as SpeedDown_p or
 * isBlocked and chooses EXECUTE, IDLE or CLOSE. EXECUTE ends after a number of seconds or of coins
 * shot, and CLOSE calls EffectClose to restore the fields and remove effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Must sit on the same GameObject as GameState, because StartState fetches it with GetComponent.
/// Most effect state lives in public fields that a skill method sets on activation, and that
/// EffectClose, StoneClosed or StartState put back to their neutral values (1.0f, 0, false or
/// CHACKER.MAX).
/// </summary>
public class OperaSkills : MonoBehaviour
{
    /// <summary>
    /// NONE turns into IDLE on the first UpdateState call. PAUSE is entered by PauseSkill, which
    /// saves the previous phase in lastPhase, and it is left by ResumeSkill. Every other phase is
    /// handled by its own case in UpdateState.
    /// </summary>
    public enum PHASE
    {
        NONE,
        IDLE,
        CUTIN_1,
        CUTIN_2,
        EFFECT,
        WAIT_TIME,
        EXECUTE,
        CLOSE,
        PAUSE,
        RESUME,
    }

    /// <summary>
    /// Loaded into waitTime by SkillExecute. UpdateState leaves CUTIN_1 once nowTime grows past
    /// this many seconds.
    /// </summary>
    public const float CUTIN_TIME_1 = 3.0f; //スキル発動カットインを見せている時間
    /// <summary>
    /// Loaded into waitTime when WAIT_TIME ends. CUTIN_2 lasts until nowTime exceeds it.
    /// </summary>
    public const float CUTIN_TIME_2 = 3.5f; //スキル演出カットインを見せている時間

    /// <summary>
    /// Holds the motion of one coin at the moment GamePause froze it. GameResume writes velocity
    /// and angular back into the rigidbody, provided the coin still exists.
    /// </summary>
    public class CoinInfo {
        public GameObject obj;
        public Vector3    velocity;
        public Vector3    angular;

        public CoinInfo(GameObject o, Vector3 v, Vector3 a) {
            obj = o;
            velocity = v;
            angular  = a;
        }
    }

    /// <summary>
    /// Read by UpdateState every frame and written by nearly every skill method. Setting it to IDLE
    /// lets the next queued skill start on the following frame.
    /// </summary>
    public PHASE          nowPhase;        //進行中部分
           bool           isPhaseInit;     //部屋のデータをセットが行われたか

           /// <summary>
           /// Time.time at which the current phase or step started. nowTime is measured from it.
           /// Moving it backward, as in phaseTime = Time.time - nowTime, keeps the elapsed time
           /// that was already counted.
           /// </summary>
           float          phaseTime;       //内部的な時間計測用
           /// <summary>
           /// Step counter for skills that play out over several frames, such as LifeDown,
           /// MeteorStorm and BlackHole. It is set to 0 whenever EFFECT is entered, so each of
           /// those methods starts at its case 0.
           /// </summary>
           int            subPhase;

           GameState              scGS;
           CreateCoin             scCreCoin;
           ObjectController        scObjCtl;
           Push                    scPush;
           SoundControl            scSound;
           CardGameState           scCGS;
           CoinPusherController    scCPC;
           RaceGameState           scRGS;
           Wall                    scWall;
           Skills                  scSkill;
           /// <summary>
           /// Filled only when a "chacker_set" object exists in the scene. GamePause and GameResume
           /// set IsPause on both entries.
           /// </summary>
           Chucker[]               scChucker = new Chucker[2];

           DebugInfo               dabug;

           GameObject     objOperatorCutin; //オペレータカットイン
           GameObject     objCountDown;    //カウントダウン演出
           GameObject     coinRoot;        //コインのルート

           GameObject     objChacker;      //初期位置補正コッカー

           GameObject     objMainCamera;   //メインカメラ
           GameObject     objThunderL;     //外壁左側保護壁
           GameObject     objThunderR;     //外壁右側保護壁

           //スキルの時間がコイン数のもの
           GameObject     objCountC;
           GameObject     objCountCoin;
           //スキルの時間が秒のもの
           GameObject     objCountT;
           GameObject     objCountTime;
           //スキルの詳細
           GameObject     objCountDetail;
           GameObject     objCountDetailC;
           GameObject     objCountDetailT;
    public GameObject     objConfu;

           UISprite       sprCountCBar;     //スキルの持続残量UI
           UISprite       sprCountCoinBar;  //コインを撃つのが切れるまでの残量UI
           UISprite       sprCountTBar;     //スキルの持続残量UI
           UISprite       sprCountTimeBar;  //コインを撃つのが切れるまでの残量UI

           UILabel        labCutIn;

           /// <summary>
           /// First-in, first-out queue of operator skill IDs. In IDLE, UpdateState removes index 0
           /// and passes it to SkillExecute, one ID per frame.
           /// </summary>
           List<int>      skillStock = new List<int>();  //オペレータの発動待ちリスト(0のほうを使って）

    /// <summary>
    /// Starts as an empty instance, so FuncID checks in UpdateState and GameResume have an object
    /// to read before any skill has run. SkillExecute replaces it with the table row of the chosen
    /// skill.
    /// </summary>
    public OPERA_SKILL_DATA useOpeSkill = new OPERA_SKILL_DATA();   //いま使っている効果の詳細
    /// <summary>
    /// Passed with the race id to GetSkillSerifData, which picks the cut-in line that SkillExecute
    /// shows.
    /// </summary>
    public int              raceSkillIndex = 1;
    NumberFont   fontCountDown;

           /// <summary>
           /// Limit for the current phase or step, compared with nowTime. Most skills load it with
           /// AcuateTime seconds. For coin-counted skills, EXECUTE compares AcuateTime against
           /// coins shot and does not use this value.
           /// </summary>
           float            waitTime;   //待つステータスのときなど一時的に使うフロー時間計測用
           /// <summary>
           /// Seconds since phaseTime. It is frozen while scSkill.skillBreakFlag is set, so a break
           /// event does not use up the skill's time.
           /// </summary>
           float            nowTime;    //カットインに使うデータに更新毎に記録しておく現在時間

    /// <summary>
    /// Percent from the skill table divided by 100, for example Param1 = 50 gives 0.5. SpeedDown
    /// and ObstacleStone type 3 set it, and EffectClose or StoneClosed put it back to 1.0f.
    /// </summary>
    public float            SpeedDown_p = 1.0f; //スキル上スピード低下
    /// <summary>
    /// Set to Param1 * 0.01 by SpeedUpEnemy and reset to 1.0f in EffectClose for FuncID 11.
    /// </summary>
    public float            SpeedUp_e = 1.0f;   //敵のスピードアップ効果
    /// <summary>
    /// Set to Param1 * 0.01 by PlayerBerserk and reset to 1.0f in EffectClose for FuncID 14.
    /// </summary>
    public float            SpeedUp_p = 1.0f;   //スキル上スピードアップ
    /// <summary>
    /// Set to Param2 * 0.01 by SpeedUpElementField and reset to 1.0f in EffectClose for FuncID 10.
    /// </summary>
    public float            SpeedUp_p_e = 1.0f; //属性フィールド上スピードアップ

           /// <summary>
           /// Snapshot of scCreCoin.createCoinNum. EXECUTE subtracts it from the live count to get
           /// coins shot, e.g. a snapshot of 120 and a count of 127 means 7 coins shot.
           /// </summary>
           int              startCoinNum;   //スキルが効果を出した時点のコイン数

    /// <summary>
    /// One entry per stone placed by ObstacleStone, holding its effect type 1 to 4. Duplicates are
    /// allowed, and StoneClosed lifts an effect only after the last entry of that type is gone.
    /// </summary>
    List<int>               listStone = new List<int>();

    /// <summary>
    /// Set from Param1 by SpeedUpElementField. It selects the field effect prefab there, and
    /// EffectClose sets it back to 0.
    /// </summary>
    public int              elementType;    //自分の属性カードエリアの種類(1～5)
    /// <summary>
    /// Set from Param2 by PlayerBerserk and reset to 1 by EffectClose for FuncID 14 and by
    /// StartState.
    /// </summary>
    public int              coinMagnification = 1;  //自分のコイン獲得倍率
    /// <summary>
    /// CHACKER.MAX is the value StartState and EffectClose restore. ChackerFixity sets COIN_01 for
    /// the skill's duration.
    /// </summary>
    public RACE_DETAIL_DATA.CHACKER lotFixity = RACE_DETAIL_DATA.CHACKER.MAX;//当たりハズレの発生位置

    public bool             isBlocked;          //スキルで行動停止
    public int              blockElement;       //スキルで発射停止（単体属性）
    public bool             isChangeBan;        //スキルで変更禁止
    public bool             isSkillBan;         //スキル封印
    /// <summary>
    /// While above 0, the tail of UpdateState takes this much life once per second. It is set by
    /// PlayerPoison and by ObstacleStone type 4, and cleared by EffectClose for FuncID 15 and by
    /// StoneClosed type 4.
    /// </summary>
    public int              lifeDownNum;        //ライフダウン量
    /// <summary>
    /// Time.time of the last drain tick. It is moved forward during a pause so the pause does not
    /// count toward the next tick.
    /// </summary>
    float                   lifeDownTime;       //ライフダウン計算用
    public bool             isConfusion;        //スキル混乱
    /// <summary>
    /// Set by PlayerConfusion after it starts the rotation and position tweens. EffectClose toggles
    /// those tweens back only when this is true.
    /// </summary>
    public bool             confusionFlag;      //混乱演出用
    public int              confusionStartCoinNum;      //演出用

    public bool             isEmperorOfVictory; //勝者の君臨

    public bool             isChackerBreak;     //当たりハズレ不発

    /// <summary>
    /// Holds the latest effect instance. Many skill methods overwrite it without destroying the
    /// earlier instance. EffectClose destroys it for every FuncID except 9.
    /// </summary>
    public GameObject       objSkills;          //いま使っている効果のエフェクトオブジェクト
    /// <summary>
    /// Second effect instance, used by skills that place two, such as the two chacker effects, the
    /// left and right walls, and the speed effect. It is destroyed together with objSkills.
    /// </summary>
    private GameObject      objSkills2;         //いま使っている効果のエフェクトオブジェクト2（複数使われているやつ用）

    //オペレータスキル関連
    public int              chengeBanAnimState; //禁止スキルで硬直を起こすために使う。0，1，2ステップと使う改良必須

    /// <summary>
    /// Marks that this side owns the element field. SpeedUpElementField sets it, and EffectClose
    /// for FuncID 10 clears it.
    /// </summary>
    public bool             elementPlayerType = false;  //誰のフィールドかを判断するフラグ

           /// <summary>
           /// Fill sprite inside the bomb effect. In WAIT_TIME its fill shrinks as the delay runs
           /// out for FuncID 2 and 3.
           /// </summary>
           UISprite         bombLine;

           /// <summary>
           /// Shared materials read in StartState before any skill swaps them. WallDownRemoveEff
           /// and PusherRemoveDown assign them back.
           /// </summary>
           Material         _wallDefoL;
           Material         _wallDefoR;

           /// <summary>
           /// Pusher child of p_set whose material PusherDownEff swaps and PusherRemoveDown
           /// restores.
           /// </summary>
           GameObject       pusherDownObj;
           Material         _pusherDownStart;

           /// <summary>
           /// The five skill buttons from GetUseObjectArray. SkillBanEff iterates exactly five
           /// entries.
           /// </summary>
           GameObject[]     p_skill_btn;

           /// <summary>
           /// Last player texture scale seen. EXECUTE compares it with the live scale and
           /// repositions the active effect only when the two differ.
           /// </summary>
           Vector3          beforePlayerTexSize = new Vector3();    //プレイ上のキャラクタテクスチャの大きさを感知するために使う
           /// <summary>
           /// The three known player texture scales. A match on x gives index i into the position
           /// tables below, e.g. x = 213 picks index 1, so the confusion effect goes to (106, 230).
           /// When there is no match, positions are left as they were.
           /// </summary>
           Vector3[]        objPlayerTexSize = new Vector3[]
           { new Vector3(169.0f,  167.0f, 1.0f),
             new Vector3(213.0f,  213.0f, 1.0f),
             new Vector3(266.0f,  269.0f, 1.0f)};   //演出をPlayerのテクスチャの大きさにあわせるために使う
           /// <summary>
           /// Indexed in parallel with objPlayerTexSize and used as the full local position of the
           /// confusion effect.
           /// </summary>
           Vector3[]        playerConfusionObjLocalPos = new Vector3[]
           { new Vector3( 88.0f,  190.0f, 0.0f),
             new Vector3(106.0f,  230.0f, 0.0f),
             new Vector3(133.0f,  282.0f, 0.0f)};   //混乱演出のキャラクタテクスチャの大きさによる座標
           /// <summary>
           /// Indexed in parallel with objPlayerTexSize. Only the y coordinate of the sleep effect
           /// is replaced.
           /// </summary>
           int[]            playerSleepObjLocalPos_Y = new int[]
           { 130, 170, 210};   //睡眠演出のキャラクタテクスチャの大きさによる座標
           /// <summary>
           /// Indexed in parallel with objPlayerTexSize. The berserk effect's x and y are replaced
           /// and its z is kept.
           /// </summary>
           Vector2[]        playerBerserkObjLocalPos_XY = new Vector2[]
           { new Vector2(  0.0f,  0.0f),
             new Vector2( 20.0f, 50.0f),
             new Vector2( 50.0f,100.0f)};   //狂乱演出のキャラクタテクスチャの大きさによる座標
           /// <summary>
           /// Indexed in parallel with objPlayerTexSize and used the same way as the berserk table,
           /// for the poison effect.
           /// </summary>
           Vector2[]        playerPoisonObjLocalPos_XY = new Vector2[]
           { new Vector2(  0.0f,  0.0f),
             new Vector2( 20.0f, 50.0f),
             new Vector2( 50.0f,100.0f)};   //庇護演出のキャラクタテクスチャの大きさによる座標

    /// <summary>
    /// Cleared and refilled by each GamePause, then read by GameResume.
    /// </summary>
    List<CoinInfo>          listCoinInfo = new List<CoinInfo>();

    /// <summary>
    /// Overlay effects on player cards or skill buttons. When the list is not empty,
    /// PlayerChangeBan, SkillBan and ObstacleStone do not add another set. EffectClose and
    /// StoneClosed destroy and clear it.
    /// </summary>
    private List<GameObject> listSkillObj = new List<GameObject>();

    /// <summary>
    /// True from GamePause until GameResume. While it is set, waitTime, phaseTime and lifeDownTime
    /// are pushed forward by Time.deltaTime so the paused time does not run down the timers.
    /// </summary>
    public bool cutInFlag;

    /// <summary>
    /// Chosen by LifeZeroEff and read by LifeZero once the punch animation reaches 2 seconds.
    /// </summary>
    private int randomeCardIndex;

    private const int SKILL_BTN_COUNT = 5;

    private GameObject playerTex;

    private UITexture playerUiTex;

    public string changeShooterName;

    /// <summary>
    /// The child of pusher_set whose name matched one of the p_set prefabs in StartState. It is the
    /// root searched for walls, pusher, chacker set and field.
    /// </summary>
    private GameObject p_set;

    /// <summary>
    /// The two characters of p_set's name that start at index 5. They form child paths such as
    /// "wall"+p_setNum, and SkillExecute parses them as an int, where 6 or more picks the pvp
    /// material.
    /// </summary>
    private string p_setNum;

    /// <summary>
    /// Particle system that CLOSE lets finish for FuncID 16. Its loop is turned off so IsAlive
    /// eventually becomes false.
    /// </summary>
    private ParticleSystem effDark;

    private ParticleSystem effBrozeShoter;

    private Shader _shaderGray;

    private Shader _shaderTran;

    private GameObject uiPanel_p;

    private GameObject pauseBtn;

    private float startTime;

    private GameObject objCutInSkill;

    private GameObject objCutInParent;

    private GameObject wall_L;

    private GameObject wall_R;

    private GameObject card_p;

    /// <summary>
    /// Set by ObstacleStone and cleared by StoneClosed. While it is set, SkillExecute returns
    /// before doing anything.
    /// </summary>
    private bool skillBan;

    /// <summary>
    /// Phase saved by PauseSkill and restored by ResumeSkill.
    /// </summary>
    private PHASE lastPhase;

    /// <summary>
    /// Elapsed phase time saved by PauseSkill so that ResumeSkill can move phaseTime back by the
    /// same amount.
    /// </summary>
    private float pauseTime;

    /// <summary>
    /// Must run before UpdateState, since every reference used later is assigned here. It also
    /// resets the effect fields for a new race. In PVP it returns before the pusher, wall, skill
    /// button, uiPanel_p and pauseBtn fields are assigned.
    /// </summary>
    public void StartState()
    {
        //ゲームの進行制御用スクリプト達を取得しておく
        this.scGS = base.GetComponent<GameState>();
        this.scCreCoin = this.scGS.scCreCoin;
        this.scObjCtl = this.scGS.scObjCtl;
        this.scPush = this.scGS.scPush;
        this.scSound = this.scGS.scSound;
        this.scCGS = this.scGS.scCGS;
        this.scCPC = this.scGS.scCPC;
        this.scRGS = this.scGS.scRGS;
        this.scWall = this.scGS.scWall;
        this.scSkill = this.scGS.scSkill;
        // Looked up by name. Its posFlag later chooses which of the two counter layouts
        // SetCutInText shows.
        this.dabug = GameObject.Find("DebugInfo").GetComponent<DebugInfo>();
        this.objMainCamera = this.scObjCtl.GetUseObject(GameEnum.eUseObject.MainCamera);

        //全体演出系データを取得しておく
        this.objOperatorCutin = this.scObjCtl.GetUseObject(GameEnum.eUseObject.OperatorCutin);
        // Applies the operator's texture once, then hides the cut-in until SkillExecute activates
        // it.
        UITexture uiTex = this.objOperatorCutin.transform.Find("OpParent/charaOpCutIn000").GetComponent<UITexture>();
        Utility.setCutInOperatorTextures(uiTex, this.scGS.raceData.OperatorID);
        this.objOperatorCutin.SetActive(false);
        this.objCountDown = this.scObjCtl.GetUseObject(GameEnum.eUseObject.SkillCountDownCutin);
        this.objCountDown.SetActive(false);
        this.fontCountDown = this.scObjCtl.GetUseObject(GameEnum.eUseObject.numCountDown).GetComponent<NumberFont>();
        this.coinRoot = this.scObjCtl.GetUseObject(GameEnum.eUseObject.coinAll);
        this.objCountC = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountC);
        this.objCountCoin = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountCoin);
        this.objCountT = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountT);
        this.objCountTime = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountTime);
        this.objCountDetail = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetail);
        this.objCountDetailC = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailC);
        this.objCountDetailT = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailT);
        // All counter and detail panels start hidden. SetCutInText shows the one matching the
        // skill's AcuateTimeType.
        this.objCountC.SetActive(false);
        this.objCountCoin.SetActive(false);
        this.objCountT.SetActive(false);
        this.objCountTime.SetActive(false);
        this.objCountDetail.SetActive(false);
        this.objCountDetailC.SetActive(false);
        this.objCountDetailT.SetActive(false);
        this.objConfu = this.scObjCtl.GetUseObject(GameEnum.eUseObject.ParentPlayer);
        this.sprCountCBar = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountCSkillBar).GetComponent<UISprite>();
        this.sprCountCoinBar = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountCoinSkillBar).GetComponent<UISprite>();
        this.sprCountTBar = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountTSkillBar).GetComponent<UISprite>();
        this.sprCountTimeBar = this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountTimeSkillBar).GetComponent<UISprite>();
        // The chacker objects are fetched only when the set exists in the scene. Otherwise
        // objChacker and scChucker stay unassigned.
        if (GameObject.Find("chacker_set") != null)
        {
            this.objChacker = GameObject.Find("chacker_set");
            this.scChucker[0] = GameObject.Find("chacker_0_on").GetComponent<Chucker>();
            this.scChucker[1] = GameObject.Find("chacker_1_on").GetComponent<Chucker>();
        }

        //コイン発射停止などの保存しておくデータは初期化しておく
        this.labCutIn = this.objOperatorCutin.transform.Find("textOp").GetComponent<UILabel>();
        // Drops any skill IDs still queued from before, so IDLE starts with an empty queue.
        this.skillStock.Clear();

        this.SpeedDown_p = 1.0f;
        this.SpeedUp_e = 1.0f;
        this.SpeedUp_p = 1.0f;
        this.isBlocked = false;
        this.blockElement = 0;
        this.isChangeBan = false;
        this.isSkillBan = false;
        this.lifeDownNum = 0;
        this.listStone.Clear();
        this.isConfusion = false;
        this.coinMagnification = 1;
        this.lotFixity = RACE_DETAIL_DATA.CHACKER.MAX;
        this.isEmperorOfVictory = false;
        this.isChackerBreak = false;
        this.playerTex = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player_texture);
        // Baseline scale for the resize check in EXECUTE.
        this.beforePlayerTexSize = this.playerTex.transform.localScale;
        // The gray shader is swapped in by PlayerStone, and EffectClose puts the transparent one
        // back for FuncID 13.
        this._shaderGray = Shader.Find("Custom/GrayscaleLol");
        this._shaderTran = Shader.Find("Unlit/Transparent Colored");
        this.playerUiTex = this.playerTex.GetComponent<UITexture>();
        // From here on, the setup applies only to the non-PVP layout.
        if (this.scGS.isPVP)
        {
            return;
        }
        GameObject pusher_set = this.scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
        int childCount = pusher_set.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = pusher_set.transform.GetChild(i);
            // Each child is matched against the nine p_set prefabs by name. The last match wins,
            // and if nothing matches, p_set stays null and the Substring below throws.
            for (int j = 0; j < 9; j++)
            {
                if (child.name == this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.p_set00 + j).name)
                {
                    this.p_set = child.gameObject;
                }
            }
        }
        // Characters at index 5 and 6 of the matched name, used below to build the wall and pusher
        // child paths.
        this.p_setNum = this.p_set.name.Substring(5, 2);
        this.wall_L = this.p_set.transform.Find("wall" + this.p_setNum + "/wall" + this.p_setNum + "L").gameObject;
        this._wallDefoL = this.wall_L.renderer.sharedMaterial;
        this.wall_R = this.p_set.transform.Find("wall" + this.p_setNum + "/wall" + this.p_setNum + "R").gameObject;
        this._wallDefoR = this.wall_R.renderer.sharedMaterial;
        this.pusherDownObj = this.p_set.transform.Find("pusher" + this.p_setNum).gameObject;
        this._pusherDownStart = this.pusherDownObj.renderer.sharedMaterial;
        // Fetches five consecutive button objects starting at SkillBtn0.
        this.p_skill_btn = this.scObjCtl.GetUseObjectArray(GameEnum.eUseObject.SkillBtn0, 5);
        this.elementPlayerType = false;
        this.uiPanel_p = this.scObjCtl.GetUseObject(GameEnum.eUseObject.uiPanelNum).transform.Find("PLAYER").gameObject;
        this.pauseBtn = this.scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.Pause_btn);
    }

    /// <summary>
    /// デバッグ用：特定のスキルを発動（0は指定なし）
    /// </summary>
    public static int SkillTestID = 0;

    //-------------------------------------------------------------------------------------
    //スキル進行の毎フレーム更新
    //-------------------------------------------------------------------------------------
    public void UpdateState()
    {
        //Breakイベント中は経過時間を止めておく
        if (!this.scSkill.skillBreakFlag)
        {
            // nowTime is refreshed only outside break events. After a break, code sets phaseTime =
            // Time.time - nowTime so counting resumes from the frozen value, e.g. frozen at 2.0 s,
            // a 1.5 s break, and the skill still has 2.0 s behind it.
            nowTime = Time.time - phaseTime;
        }

        // Exactly one phase case runs per frame. The persistent life drain and the FuncID 9 check
        // below run after it whatever the phase is.
        switch (this.nowPhase)
        {
        case PHASE.NONE:
            // Makes the first frame after construction go to IDLE.
            this.nowPhase = PHASE.IDLE;
            break;

        case PHASE.IDLE:
            //スキル発動フラグがセットされていたらスキル発動を実行させる
            if (0 < this.skillStock.Count)
            {
                // The ID is removed before SkillExecute runs, so an ID rejected there by skillBan,
                // a wrong phase or a missing table row is lost, not retried.
                int opeSkillID = this.skillStock[0];
                this.skillStock.RemoveAt(0);
                this.SkillExecute(opeSkillID);
            }
            break;

        // Lasts CUTIN_TIME_1 seconds. Afterward a delayed skill (AcuateType 1) gets a countdown in
        // WAIT_TIME, and any other skill goes to EFFECT.
        case PHASE.CUTIN_1: //オペレータ還るカットイン演出1
            //持続時間の指定カウントが経過したらスキルを発動する
            if (this.waitTime < nowTime)
            {
                this.objOperatorCutin.animation.Play("outOpCutIn0");

                //スキルによってコインを撃てない数え方が違う
                if (this.useOpeSkill.AcuateType == 1)
                {
                    //コインが撃てなくなるスキルはゲーム進行を再開しておく
                    this.GameResume();
                    // Delayed skills let play continue during the countdown, which lasts DelayTime
                    // seconds. startCoinNum is taken now as well.
                    this.objCountDown.SetActive(true);
                    this.objCountDown.animation.Play("inOpCutIn1");
                    this.waitTime = this.useOpeSkill.DelayTime;
                    this.startCoinNum = this.scCreCoin.createCoinNum;

                    //2倍速表示や大砲なくなる系演出
                    GameEnum.eUsePrefab opePrefab = 0;
                    switch (this.useOpeSkill.FuncID)
                    {
                    case 2://スピードダウン
                        switch (this.useOpeSkill.AcuatePower)
                        {
                        case 1:
                            opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.EFF_BombSpeed0); break;
                        case 2:
                            opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.EFF_BombSpeed1); break;
                        case 3:
                            opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.EFF_BombSpeed2); break;
                        default:
                            break;
                        }

                        this.objCutInSkill = this.scObjCtl.GetUseObject(opePrefab);
                        this.objCutInParent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);

                        this.objSkills = this.EffectPlayCommon(this.objCutInSkill, this.objCutInParent, this.objCutInSkill.transform.localPosition);
                        // The fill sprite found here drives the shrinking bar in WAIT_TIME for
                        // FuncID 2 and 3.
                        this.bombLine = this.objSkills.transform.Find("ParentBomb/effBombLine").GetComponent<UISprite>();

                        //SE-046
                        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_046, 0.0f, 1.0f);
                        break;
                    case 3://1回当たり大砲亡くすスキル
                        switch (this.useOpeSkill.AcuatePower)
                        {
                        case 1:
                            opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.EFF_Bomb0); break;
                        case 2:
                            opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.EFF_Bomb1); break;
                        case 3:
                            opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.EFF_Bomb2); break;
                        default:
                            break;
                        }

                        this.objCutInSkill = this.scObjCtl.GetUseObject(opePrefab);
                        this.objCutInParent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);

                        this.objSkills = this.EffectPlayCommon(this.objCutInSkill, this.objCutInParent, this.objCutInSkill.transform.localPosition);
                        this.bombLine = this.objSkills.transform.Find("ParentBomb/effBombLine").GetComponent<UISprite>();

                        //SE-046
                        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_046, 0.0f, 1.0f);
                        break;
                    case 7://大砲が撃てなくなるスキル
                        switch (this.useOpeSkill.AcuatePower)
                        {
                        case 1:
                            opePrefab = GameEnum.eUsePrefab.EFF_Mine0; break;
                        case 2:
                            opePrefab = GameEnum.eUsePrefab.EFF_Mine1; break;
                        case 3:
                            opePrefab = GameEnum.eUsePrefab.EFF_Mine2; break;
                        default:
                            break;
                        }

                        this.objCutInSkill = this.scObjCtl.GetUseObject(opePrefab);
                        this.objCutInParent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);

                        this.objSkills = this.EffectPlayCommon(this.objCutInSkill, this.objCutInParent, this.objCutInSkill.transform.localPosition);

                        //SE-030
                        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_030, 0.0f, 1.0f);
                        break;
                    default:
                        break;
                    }

                    // The countdown effect is in place, so WAIT_TIME now counts DelayTime.
                    this.nowPhase = PHASE.WAIT_TIME;
                }
                else
                {
                    // Non-delayed skills enter EFFECT with subPhase 0. The EFFECT handler usually
                    // replaces waitTime with its own value.
                    this.waitTime = this.useOpeSkill.DelayTime;
                    this.subPhase = 0;
                    this.startCoinNum = this.scCreCoin.createCoinNum;
                    this.nowPhase = PHASE.EFFECT;
                }

                // Restarts the clock so the new waitTime is measured from this frame.
                this.phaseTime = Time.time;
            }
            break;

        // Three things happen here: the countdown to the second cut-in, handling of a break event,
        // and the special end when all effects are cleared.
        case PHASE.WAIT_TIME:
            //SkillBreakイベントフラグが立っているかどうかで処理を分ける
            if (!this.scSkill.skillBreakFlag)
            {
                //持続時間の指定カウントが経過したらスキルを発動する
                if (this.waitTime < nowTime)
                {
                    //コインが撃てなくなるスキルはゲーム進行を止めておく
                    this.GamePause();

                    // Pauses again and swaps in the second cut-in, which shows the skill name in
                    // place of the line chosen in SkillExecute.
                    this.labCutIn.text = this.useOpeSkill.Name;
                    this.objCountDown.animation.Play("outOpCutIn1");
                    // Plays the countdown's out animation and deactivates the object 0.167 s
                    // later, so the animation can start before it disappears.
                    RaldanoUtility.SetActiveDelay(this, this.objCountDown, 0.167f, false);
                    this.objOperatorCutin.animation.Play("inOpCutIn0");

                    //光演出
                    ParticleSystem[] particleLight;
                    particleLight = this.objOperatorCutin.transform.Find("ParticleSpeed").GetComponentsInChildren<ParticleSystem>();
                    foreach (ParticleSystem pl in particleLight)
                    {
                        pl.Play();
                    }

                    this.phaseTime = Time.time;
                    // CUTIN_2 lasts CUTIN_TIME_2 seconds from this frame. The countdown number is
                    // set to 0 now that the delay is over.
                    this.waitTime = CUTIN_TIME_2;
                    this.nowPhase = PHASE.CUTIN_2;
                    fontCountDown.Value = 0;

                    //PVE専用効果
                    switch (this.useOpeSkill.FuncID)
                    {
                    // The countdown effect is destroyed and replaced by a fresh one. The prefab
                    // comes from enum arithmetic, EFF_BombSpeed0 + AcuatePower - 1, so power 2
                    // gives EFF_BombSpeed1; this relies on the three variants being consecutive
                    // enum values.
                    case 2:
                        this.EffectDeleteCommon(this.objSkills);
                        this.objSkills = this.EffectPlayCommon(this.scObjCtl.GetUseObject((GameEnum.eUsePrefab)(GameEnum.eUsePrefab.EFF_BombSpeed0 + this.useOpeSkill.AcuatePower - 1)), this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player), this.scObjCtl.GetUseObject((GameEnum.eUsePrefab)(GameEnum.eUsePrefab.EFF_BombSpeed0 + this.useOpeSkill.AcuatePower - 1)).transform.localPosition);
                        break;
                    case 3:
                    case 7:
                        this.EffectDeleteCommon(this.objSkills);
                        // FuncID 3 and 7 both take their replacement from the EFF_Bomb series,
                        // using the same power offset.
                        this.objSkills = this.EffectPlayCommon(this.scObjCtl.GetUseObject((GameEnum.eUsePrefab)(GameEnum.eUsePrefab.EFF_Bomb0 + this.useOpeSkill.AcuatePower - 1)), this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player), this.scObjCtl.GetUseObject((GameEnum.eUsePrefab)(GameEnum.eUsePrefab.EFF_Bomb0 + this.useOpeSkill.AcuatePower - 1)).transform.localPosition);

                        break;
                    default:
                        break;
                    }
                }
                else
                {
                    //debugモード一時停止時のタイマー遅延対応
                    if (cutInFlag) {
                        // While the game is paused, the limit moves forward as fast as time
                        // passes, so the remaining countdown stays the same.
                        waitTime += Time.deltaTime;
                    }

                    //終了までの秒表記（クライアント表示都合とtickがずれるために+1する）
                    fontCountDown.Value = (int)(this.waitTime - nowTime) + 1;

                    // Countdown number example: 2.3 s left gives (int)2.3 + 1 = 3, and 0.4 s left
                    // gives 1, so the display reaches 0 only when the phase changes.
                    switch (this.useOpeSkill.FuncID)
                    {
                    case 2:
                    case 3:
                        // The bar shrinks linearly, e.g. waitTime 6 and nowTime 3 give 1 - 0.5 =
                        // 0.5 fill.
                        this.bombLine.fillAmount = 1.0f - Mathf.InverseLerp(0.0f, this.waitTime, this.nowTime);
                        break;
                    }
                }
            }
            else
            {
                //SkillBreakイベントを実行する段階になったかどうか
                this.scSkill.skillBreakAnimEffNowTime += Time.deltaTime;
                // The break waits until the accumulated break time reaches the target set by
                // scSkill. Until then nowTime stays frozen.
                if (this.scSkill.skillBreakAnimEffNowTime >= this.scSkill.skillBreakAnimEffTargetTime)
                {
                    //SkillBreakイベント内でスキルを無効にするかどうか
                    if (this.scSkill.effClearAllFlag)
                    {
                        // Marks the countdown as used up. The effClearAllFlag block below then
                        // moves the skill to CLOSE.
                        this.nowTime = this.waitTime;
                    }
                    else
                    {
                        // The break did not clear the skill, so the clock is re-anchored and the
                        // countdown continues from the frozen nowTime.
                        this.phaseTime = Time.time - this.nowTime;

                        // An operaCategory of 100 suppresses the miss effect. Every other category
                        // shows it.
                        if (this.scSkill.operaCategory != 100)
                        {
                            //スキルやり直し用miss表示
                            this.EffectPlayCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Miss), this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player), this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Miss).transform.localPosition);
                        }

                        if (this.scSkill.effClearAll != null) {
                            GameObject.Destroy(this.scSkill.effClearAll);
                        }
                    }
                    // Clearing the flag lets nowTime update again from the next frame.
                    this.scSkill.skillBreakFlag = false;
                }
            }

            //Skillbon-ban破壊イベントだったら特殊な処理になる
            if (this.scSkill.effClearAllFlag)
            {
                // Once scSkill's clear effect object is gone, the skill is closed. For FuncID 2
                // and 3 the close waits until the bomb animation has stopped, and the player
                // animation crossfades back to monAniName[0].
                if (this.scSkill.effClearAll == null)
                {
                    // Hides the countdown after the same 0.167 s delay used elsewhere.
                    RaldanoUtility.SetActiveDelay(this, this.objCountDown, 0.167f, false);

                    this.phaseTime = Time.time;
                    this.subPhase = 0;
                    switch (this.useOpeSkill.FuncID)
                    {
                    case 2://スピードダウン
                    case 3://1回当たり大砲亡くすスキル
                        if (!this.objSkills.animation.isPlaying)
                        {
                            this.scRGS.objPlayer_tex.animation.CrossFade(RaceGameState.monAniName[0], 0.2f);
                            nowPhase = PHASE.CLOSE;
                        }
                        break;
                    default:
                        nowPhase = PHASE.CLOSE;
                        break;
                    }
                }
                else if (!this.scSkill.effClearAll_parentStarGlo.animation.isPlaying)
                {
                    //SkillBanクリアイベントを実行する段階になったかどうか
                    if (scSkill.effClearAllFlag)
                    {
                        // The clear effect's star animation has finished, so the skill closes
                        // without waiting for the clear object itself to be destroyed.
                        nowPhase = PHASE.CLOSE;
                        RaldanoUtility.SetActiveDelay(this, objCountDown, 0.167f, false);
                        this.phaseTime = Time.time;
                        this.subPhase = 0;
                    }
                    else
                    {
                        switch (this.useOpeSkill.FuncID)
                        {
                        case 2://スピードダウン
                        case 3://1回当たり大砲亡くすスキル
                            this.objSkills.animation["dropEffBomb"].speed = 1.0f;
                            break;
                        default:
                            break;
                        }

                        this.phaseTime = Time.time - this.nowTime;

                        this.scSkill.skillBreakFlag = false;
                    }
                }
            }

            //チュートリアル用
            if (scGS.isTutorial)
            {
                // The tutorial moves from step 1 to step 2 once an operator skill reaches this
                // phase.
                if (scGS.scTuto._operaSkillPhase == 1)
                {
                    scGS.scTuto._operaSkillPhase = 2;
                }
            }
            break;

        // Leads into EFFECT, where the skill actually takes effect.
        case PHASE.CUTIN_2://オペレータ現れるカットイン演出2
            //持続時間の指定カウントが経過したらスキルを発動する
            if (this.waitTime < nowTime)
            {
                // startCoinNum and phaseTime are taken here, so coin and time counting for the
                // effect starts after the cut-in and not at the end of the delay.
                startCoinNum = this.scCreCoin.createCoinNum;
                phaseTime = Time.time;
                subPhase = 0;
                nowPhase = PHASE.EFFECT;
                objOperatorCutin.animation.Play("outOpCutIn0");
                // Plays the out animation, then deactivates the cut-in after 0.167 s.
                RaldanoUtility.SetActiveDelay(this, objOperatorCutin, 0.167f, false);
                // isWait false shows the duration counter after 0.2 s, and also the detail panel
                // if AcuateType is 0.
                StartCoroutine(this.SetCutInText(false));
                // FuncID 2 adds the speed effect into objSkills2 and keeps the bomb effect in
                // objSkills.
                switch (this.useOpeSkill.FuncID)
                {
                case 2:
                    //スピードダウンEFF
                    this.SpeedDownEff_P();
                    break;
                default:
                    break;
                }
            }
            break;

        // Most FuncIDs call EffectUpdate every frame. 22 and 24 first spawn an effect and wait for
        // its animation.
        case PHASE.EFFECT:  //スキル演出
            switch (useOpeSkill.FuncID)
            {
            // First frame: spawn the field-delete effect. Later frames: start the skill once the
            // EffFieldDelete clip reaches 1.5 s. DeleteField then leaves EFFECT, so EffectUpdate
            // runs only once here.
            case 22:
                if (this.objSkills == null)
                {
                    GameObject obj = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Delete);
                    GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
                    this.objSkills = EffectPlayCommon(obj, parent, obj.transform.localPosition);
                    scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_116, 0.0f, 1.0f);
                }
                else if (this.objSkills.animation["EffFieldDelete"].time >= 1.5f)
                {
                    // DeleteField erases by Param1 and moves straight to IDLE, skipping CLOSE.
                    this.EffectUpdate();
                }
                break;
            // LifeZeroEff picks the target card and spawns the punch under it. The card is zeroed
            // when the effDpunch0 clip reaches 2.0 s.
            case 24:
                if (this.objSkills == null)
                {
                    this.LifeZeroEff();
                }
                else if (this.objSkills.transform.Find("punch").animation["effDpunch0"].time >= 2.0f)
                {
                    this.EffectUpdate();
                }
                break;
            // The per-skill methods rely on being called every frame, either to finish in one call
            // or to step through subPhase.
            default:
                this.EffectUpdate();
                break;
            }
            break;

        // Two ways to expire: AcuateTimeType 1 counts seconds in waitTime, any other value counts
        // coins shot against AcuateTime.
        case PHASE.EXECUTE: //スキル適用中
            //時間でスキルの有効時間判定
            if (this.useOpeSkill.AcuateTimeType == 1)
            {
                //debugモード一時停止時のタイマー遅延対応
                if (cutInFlag) {
                    // During a pause the start is moved forward, so nowTime does not grow while
                    // play is frozen.
                    phaseTime += Time.deltaTime;
                }

                // Remaining fill, e.g. waitTime 10 and nowTime 4 give 0.6. Clamp01 keeps it at 0
                // once time is over.
                this.sprCountTimeBar.fillAmount = 1.0f - Mathf.Clamp01(this.nowTime / this.waitTime);
                this.sprCountTBar.fillAmount = 1.0f - Mathf.Clamp01(this.nowTime / this.waitTime);
                //SkillBreakイベントが立っているかどうかで処理を分ける
                if (this.scSkill.skillBreakFlag)
                {
                    //毒と封印の場合演出上の都合で特殊な処理が必要
                    if(useOpeSkill.FuncID == 29)
                    {
                        // For FuncID 29, PusherStop runs every frame while the break is pending.
                        // It keeps the pusher paused and also resets phaseTime and waitTime, and
                        // the break outcome below then re-anchors phaseTime from the frozen
                        // nowTime.
                        this.PusherStop();
                    }
                    //SkillBreakイベントを実行する段階になったかどうか
                    this.scSkill.skillBreakAnimEffNowTime += Time.deltaTime;
                    if (this.scSkill.skillBreakAnimEffNowTime >= this.scSkill.skillBreakAnimEffTargetTime)
                    {
                        //SkillBreakイベント内でスキルを無効にするかどうか
                        if (this.scSkill.effClearAllFlag)
                        {
                            // A break that clears all effects ends the timed skill at once: the
                            // counters are hidden and the skill goes to CLOSE.
                            this.objCountTime.SetActive(false);
                            this.objCountT.SetActive(false);
                            this.phaseTime = Time.time;
                            this.nowPhase = PHASE.CLOSE;
                        }
                        else
                        {
                            // The skill survives the break, so the clock is re-anchored to
                            // continue from the frozen elapsed time.
                            this.phaseTime = Time.time - this.nowTime;

                            if (this.scSkill.operaCategory != 100)
                            {
                                //スキルやり直し用miss表示
                                this.EffectPlayCommon(this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Miss), this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player), this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Miss).transform.localPosition);
                            }

                            if (this.scSkill.effClearAll != null) {
                                GameObject.Destroy(this.scSkill.effClearAll);
                            }
                        }
                        this.scSkill.skillBreakFlag = false;
                    }
                }
                else if (this.waitTime <= nowTime)
                {
                    //終了
                    this.objCountTime.SetActive(false);
                    // Time is up. CLOSE will run EffectClose on the next frame.
                    this.objCountT.SetActive(false);
                    this.phaseTime = Time.time;
                    this.nowPhase = PHASE.CLOSE;
                }
            }
            else
            {
                // shotCoinNum counts coins created since startCoinNum was taken.
                int shotCoinNum = 0;
                //コインの数で有効を判定する
                shotCoinNum = this.scCreCoin.createCoinNum - this.startCoinNum;
                // Remaining fill, e.g. AcuateTime 20 and 5 coins shot give 1 - 0.25 = 0.75.
                this.sprCountCoinBar.fillAmount = 1.0f - Mathf.Clamp01((float)shotCoinNum / (float)this.useOpeSkill.AcuateTime);
                this.sprCountCBar.fillAmount = 1.0f - Mathf.Clamp01((float)shotCoinNum / (float)this.useOpeSkill.AcuateTime);

                //SkillBreakイベントが立っているかどうかで処理を分ける
                if (scSkill.skillBreakFlag)
                {
                    //SkillBreakイベントを実行する段階になったかどうか
                    scSkill.skillBreakAnimEffNowTime += Time.deltaTime;
                    if (scSkill.skillBreakAnimEffNowTime >= scSkill.skillBreakAnimEffTargetTime)
                    {
                        //SkillBreakイベント内でスキルを無効にするかどうか
                        if (scSkill.operaCategory != 2)
                        {
                            // For operaCategory other than 2, a clear-all break forces shotCoinNum
                            // up to AcuateTime, so the check below closes the skill this same
                            // frame. For category 2 nothing is forced, and the coin count keeps
                            // running.
                            if (scSkill.effClearAllFlag)
                            {
                                shotCoinNum = useOpeSkill.AcuateTime;
                                this.sprCountCoinBar.fillAmount = 0.0f;
                                this.sprCountCBar.fillAmount = 0.0f;
                            }
                            else
                            {
                                if (scSkill.operaCategory != 100)
                                {
                                    //スキルやり直し用miss表示
                                    EffectPlayCommon(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Miss), scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player), scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Miss).transform.localPosition);
                                }

                                if (scSkill.effClearAll != null) {
                                    GameObject.Destroy(scSkill.effClearAll);
                                }
                            }
                        }
                        else
                        {
                            // Category 2 with no clear-all: show the miss effect unless the
                            // category is 100, and destroy the clear effect object.
                            if (!scSkill.effClearAllFlag)
                            {
                                if (scSkill.operaCategory != 100)
                                {
                                    //スキルやり直し用miss表示
                                    EffectPlayCommon(scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Miss), scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player), scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Miss).transform.localPosition);
                                }

                                if (scSkill.effClearAll != null) {
                                    GameObject.Destroy(scSkill.effClearAll);
                                }
                            }
                        }
                        scSkill.skillBreakFlag = false;
                    }
                }

                // Ends the coin-counted skill once the shots reach the limit, e.g. AcuateTime 20
                // closes on the 20th coin.
                if (this.useOpeSkill.AcuateTime <= shotCoinNum)
                {
                    //終了
                    this.objCountCoin.SetActive(false);
                    this.objCountC.SetActive(false);
                    this.phaseTime = Time.time;
                    this.nowPhase = PHASE.CLOSE;
                }

                // Repositioning after a player texture resize runs only in this coin-counted
                // branch. Each case looks up the new scale in objPlayerTexSize and moves objSkills
                // with the matching table entry.
                GameObject player_texture = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player_texture);
                // Each case also stores the new scale in beforePlayerTexSize, so the lookup runs
                // once per resize and not every frame.
                switch (useOpeSkill.FuncID)
                {
                case 4:
                    //resizeされた時用の座標の補間
                    if (useOpeSkill.Category == 5 && beforePlayerTexSize != player_texture.transform.localScale)
                    {
                        // FuncID 4 is repositioned only for Category 5, the sleep effect. The rock
                        // effect used for Category 3 is left alone.
                        for (int i = 0; i < this.objPlayerTexSize.Length; i++)
                        {
                            if (player_texture.transform.localScale.x == this.objPlayerTexSize[i].x)
                            {
                                Vector3 sleepPos = new Vector3(objSkills.transform.localPosition.x, this.playerSleepObjLocalPos_Y[i], objSkills.transform.localPosition.z);
                                this.objSkills.transform.localPosition = sleepPos;
                                break;
                            }
                        }
                        this.beforePlayerTexSize = player_texture.transform.localScale;
                    }
                    break;
                case 12:
                    //resizeされた時用の座標の補間
                    if (this.beforePlayerTexSize != player_texture.transform.localScale)
                    {
                        // The confusion effect takes the whole position from the table, z
                        // included.
                        for (int j = 0; j < this.objPlayerTexSize.Length; j++)
                        {
                            if (player_texture.transform.localScale.x == this.objPlayerTexSize[j].x)
                            {
                                this.objSkills.transform.localPosition = this.playerConfusionObjLocalPos[j];
                                break;
                            }
                        }
                        this.beforePlayerTexSize = player_texture.transform.localScale;
                    }
                    break;
                case 14:
                    //resizeされた時用の座標の補間
                    if (this.beforePlayerTexSize != player_texture.transform.localScale)
                    {
                        // The berserk effect keeps its z and takes x and y from the table.
                        for (int k = 0; k < this.objPlayerTexSize.Length; k++)
                        {
                            if (player_texture.transform.localScale.x == this.objPlayerTexSize[k].x)
                            {
                                Vector3 localPos = new Vector3(this.playerBerserkObjLocalPos_XY[k].x, this.playerBerserkObjLocalPos_XY[k].y, this.objSkills.transform.localPosition.z);
                                this.objSkills.transform.localPosition = localPos;
                                break;
                            }
                        }
                        this.beforePlayerTexSize = player_texture.transform.localScale;
                    }
                    break;
                case 15:
                    //resizeされた時用の座標の補間
                    if (this.beforePlayerTexSize != player_texture.transform.localScale)
                    {
                        for (int l = 0; l < this.objPlayerTexSize.Length; l++)
                        {
                            if (player_texture.transform.localScale.x == this.objPlayerTexSize[l].x)
                            {
                                // The poison effect keeps its z and takes x and y from the table.
                                Vector3 localPos = new Vector3(this.playerPoisonObjLocalPos_XY[l].x, this.playerPoisonObjLocalPos_XY[l].y, this.objSkills.transform.localPosition.z);
                                this.objSkills.transform.localPosition = localPos;
                                print(this.objSkills.transform.localPosition);
                                break;
                            }
                        }
                        this.beforePlayerTexSize = player_texture.transform.localScale;
                    }
                    break;
                default:
                    break;
                }
            }

            //チュートリアル用
            if (scGS.isTutorial)
            {
                if(scGS.scTuto._operaSkillPhase == 1)
                {
                    scGS.scTuto._operaSkillPhase = 2;
                }
            }
            break;

        // Most skills call EffectClose at once. FuncID 16 and 33 first let their particle systems
        // run out.
        case PHASE.CLOSE:   //スキル終了
            switch (useOpeSkill.FuncID)
            {
            // Turning loop off lets the dark particles end, and IsAlive turns false once the last
            // particle dies, which triggers EffectClose.
            case 16:
                if (this.effDark.loop)
                {
                    effDark.loop = false;
                }
                //bgパーティクル終了を見届ける
                if (!effDark.IsAlive())
                {
                    EffectClose();
                }
                break;
            // Same pattern for the bronze shooter particles found in ChangeShooterCoinEff.
            case 33:
                if (effBrozeShoter.loop)
                {
                    effBrozeShoter.loop = false;
                }
                //固定パーティクル終了を見届ける
                if (!effBrozeShoter.IsAlive())
                {
                    EffectClose();
                }
                break;
            default:
                this.EffectClose();
                break;
            }
            break;

        case PHASE.PAUSE:
            //一時停止中は何もしない
            break;
        }

        //-------------------------------------------------------------------------------------
        //持続系スキルの更新ここから
        //-------------------------------------------------------------------------------------
        //ライフダウン1秒更新
        if (0 < this.lifeDownNum)
        {
            //debugモード一時停止時のタイマー遅延対応
            if (cutInFlag) {
                // Shifts the tick base forward during a pause, so the paused time does not count
                // toward the next tick.
                lifeDownTime += Time.deltaTime;
            }

            // Ticks when more than 1 second has passed, e.g. lifeDownNum 3 removes 3 life per
            // tick. FuncID 15 drains all cards, and anything else, such as a type 4 stone, drains
            // only the selected card.
            if (1.0f < Time.time - lifeDownTime)
            {
                if (useOpeSkill.FuncID == 15)
                {
                    this.scCreCoin.SetAllDownLife(this.lifeDownNum);
                }
                else
                {
                    this.scCreCoin.SetDownLife(this.scCGS.SelectPlayerCard, this.lifeDownNum);
                }
                lifeDownTime = Time.time;
            }
        }

        //-------------------------------------------------------------------------------------
        //1対1対応スキルの更新ここから
        //-------------------------------------------------------------------------------------
        if (useOpeSkill.FuncID == 9 && scSkill.effClearAll != null) {
            if(!scSkill.effClearAll_parentStarGlo.animation.isPlaying && scSkill.effClearAllFlag) {
                nowPhase = PHASE.CLOSE;
                ObliterateOnStage(4);
            }
        }
    }

    /// <summary>
    /// カットインの表示を調整するコルーチン
    /// </summary>
    private IEnumerator SetCutInText(bool isWait) {
        // Runs 0.2 s after StartCoroutine. It picks a panel by AcuateTimeType: 1 for seconds, 2
        // for coins, anything else for the detail panel alone. isWait true, as SkillExecute passes
        // for delayed skills, shows only the detail panel.
        yield return new WaitForSeconds(0.2f);

        //スキルによってコインを撃てない数え方が違うので時間で判定なら時間で表示する
        switch (this.useOpeSkill.AcuateTimeType) {
        // Panels are stopped before Play so their show animation restarts from the beginning even
        // if it already ran.
        case 1:
            if (!isWait) {
                // posFlag chooses between the two counter layouts.
                if (this.dabug.posFlag) {
                    this.objCountT.SetActive(true);
                    this.objCountT.animation.Stop();
                    this.objCountT.animation.Play();
                }
                else {
                    this.objCountTime.SetActive(true);
                    this.objCountTime.animation.Stop();
                    this.objCountTime.animation.Play();
                }

                // For immediate skills, the detail panel also shows AcuateTime and the
                // description.
                if (this.useOpeSkill.AcuateType == 0) {
                    this.objCountDetailT.SetActive(true);
                    this.objCountDetailT.animation.Stop();
                    this.objCountDetailT.animation.Play();
                    this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailTSkillNum).GetComponent<NumberFont>().Value = useOpeSkill.AcuateTime;
                    this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailTSkillText).GetComponent<UILabel>().text = this.useOpeSkill.Description;
                }
            }
            else {
                // Waiting path: only the detail panel, for a delayed skill that is still counting
                // down.
                this.objCountDetailT.SetActive(true);
                this.objCountDetailT.animation.Stop();
                this.objCountDetailT.animation.Play();
                this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailTSkillNum).GetComponent<NumberFont>().Value = useOpeSkill.AcuateTime;
                this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailTSkillText).GetComponent<UILabel>().text = this.useOpeSkill.Description;
            }
            break;
        // Coin-counted skills, with the same structure as the seconds case but using the coin
        // panels.
        case 2:
            if (!isWait) {
                if (this.dabug.posFlag)
                {
                    this.objCountC.SetActive(true);
                    this.objCountC.animation.Stop();
                    this.objCountC.animation.Play();
                }
                else
                {
                    this.objCountCoin.SetActive(true);
                    this.objCountCoin.animation.Stop();
                    this.objCountCoin.animation.Play();
                }
                if (this.useOpeSkill.AcuateType == 0)
                {
                    this.objCountDetailC.SetActive(true);
                    this.objCountDetailC.animation.Stop();
                    this.objCountDetailC.animation.Play();
                    this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailCSkillNum).GetComponent<NumberFont>().Value = useOpeSkill.AcuateTime;
                    this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailCSkillText).GetComponent<UILabel>().text = this.useOpeSkill.Description;
                }
            }
            else {
                this.objCountDetailC.SetActive(true);
                this.objCountDetailC.animation.Stop();
                this.objCountDetailC.animation.Play();
                this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailCSkillNum).GetComponent<NumberFont>().Value = useOpeSkill.AcuateTime;
                this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailCSkillText).GetComponent<UILabel>().text = this.useOpeSkill.Description;
            }
            break;
        default:
            // No counter exists for this type, so the description panel is shown for delayed
            // skills and for immediate ones (AcuateType 0).
            if (isWait || this.useOpeSkill.AcuateType == 0) {
                this.objCountDetail.SetActive(true);
                this.objCountDetail.animation.Stop();
                this.objCountDetail.animation.Play();
                this.scObjCtl.GetUseObject(GameEnum.eUseObject.CountDetailSkillText).GetComponent<UILabel>().text = this.useOpeSkill.Description;
            }
            break;
        }
    }

    /// <summary>
    /// スキル発動準備
    /// </summary>
    public void SkillExecute(int opeSkillID)
    {
        //デバッグ用
        if (SkillTestID != 0) {
            // The checks run in this order: a nonzero SkillTestID replaces the requested ID, then
            // skillBan, a phase other than IDLE, or a missing table row each end the call before
            // any state changes.
            opeSkillID = SkillTestID;
        }

        //スキル封印処理
        if (skillBan) {
            // skillBan is set while a stone from ObstacleStone is alive.
            return;
        }

        //PHASE.IDLE中じゃなかったら処理しない
        if (this.nowPhase != PHASE.IDLE)
        {
            // Only one skill runs at a time. A request during any other phase is dropped here.
            return;
        }

        //使われたスキル
        this.useOpeSkill = Share.@get().dataTableManager.GetOperatorSkillData(opeSkillID);

        // オペレータスキルが見つからない場合は何もしない
        if (useOpeSkill == null) {
            return;
        }

        //カットイン中はゲーム進行を止める
        GamePause();

        //スキルカットインのテキスト
        int raceId = Share.@get().param.mainGame.raceId;
        // A line from the serif table for this race and skill index takes priority. If there is
        // none, the skill name is shown.
        SKILL_SERIF_DATA skillSerifData = Share.@get().dataTableManager.GetSkillSerifData(raceId, this.raceSkillIndex);
        if (skillSerifData != null) {
            this.labCutIn.text = skillSerifData.serif;
        }
        else {
            this.labCutIn.text = this.useOpeSkill.Name;
        }
        // Play is already frozen by GamePause, so the cut-in plays over a still field.
        this.objOperatorCutin.SetActive(true);
        this.objOperatorCutin.animation.Play("inOpCutIn0");

        //光演出
        ParticleSystem[] particleLight;
        particleLight = this.objOperatorCutin.transform.Find("ParticleSpeed").GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem pl in particleLight)
        {
            pl.Play();
        }

        if (this.useOpeSkill.AcuateType == 0)
        {
            // AcuateType 0 shows the duration counter. Otherwise the detail panel is shown during
            // the wait.
            StartCoroutine(this.SetCutInText(false));
        }
        else
        {
            StartCoroutine(this.SetCutInText(true));
        }

        // CUTIN_1 lasts CUTIN_TIME_1 seconds from now.
        this.phaseTime = Time.time;
        this.waitTime = CUTIN_TIME_1;
        this.nowPhase = PHASE.CUTIN_1;

        //発動演出
        if (this.useOpeSkill.AcuateType == 0)
        {
            // For immediate skills 27, 28 and 29, the wall or pusher look changes during the
            // cut-in, before the effect itself is applied in EFFECT.
            switch (this.useOpeSkill.FuncID)
            {
            case 27://壁一時無効
                // p_setNum as an int picks the material set: 6 or more is the pvp material,
                // otherwise the five-element one.
                this.WallDownEff(int.Parse(p_setNum));
                break;
            case 28://ペラ一時無効
            case 29://一時封印
                this.PusherDownEff(int.Parse(p_setNum));
                break;
            default:
                break;
            }
        }

        // All four bars start full for the new skill.
        this.sprCountCoinBar.fillAmount = 1.0f;
        this.sprCountCBar.fillAmount = 1.0f;
        this.sprCountTimeBar.fillAmount = 1.0f;
        this.sprCountTBar.fillAmount = 1.0f;
    }

    /// <summary>
    /// スキルのエフェクト演出を更新
    /// </summary>
    private void EffectUpdate()
    {
        // Dispatches by FuncID. Each target either finishes in one call by choosing EXECUTE, IDLE
        // or CLOSE, or steps through subPhase across several frames.
        switch (this.useOpeSkill.FuncID)
        {
        case 1:
        case 3:
        case 7:
            this.LifeDown();
            break;
        case 2:
        case 5:
            this.SpeedDown();
            break;
        case 4:
            this.PlayerBlocked();
            break;
        case 6:
            this.PlayerChangeBan();
            break;
        case 8:
            this.PlayerBlockElement();
            break;
        case 9:
            this.ObstacleStone();
            break;
        case 10:
            this.SpeedUpElementField();
            break;
        case 11:
            this.SpeedUpEnemy();
            break;
        case 12:
            this.PlayerConfusion();
            break;
        case 13:
            this.PlayerStone();
            break;
        case 14:
            this.PlayerBerserk();
            break;
        case 15:
            this.PlayerPoison();
            break;
        case 16:
            this.PlayerDark();
            break;
        case 17:
            this.MeteorStorm();
            break;
        case 18:
            this.EarthTempest();
            break;
        case 19:
            this.DiedalWave();
            break;
        case 20:
        case 21:
            this.BlackHole();
            break;
        case 22:
            this.DeleteField();
            break;
        case 23:
            this.ChackerFixity();
            break;
        case 24:
            this.LifeZero();
            // Only after LifeZero has applied the damage is the punch effect destroyed, before its
            // animation ends.
            if(this.objSkills != null)
            {
                //DPunchエフェクトは途中でやめる
                this.EffectDeleteCommon(objSkills);
            }
            break;
        case 25:
            this.EmperorOfVictory();
            break;
        case 26:
            this.SkillBan();
            break;
        case 27:
            this.WallDown();
            break;
        case 28:
            this.PusherDown();
            break;
        case 29:
            this.PusherStop();
            break;
        case 30:
            this.GuardBreak();
            break;
        case 31:
            this.ChackerBreak();
            break;
        case 32:
            this.ChangeFieldCoin();
            break;
        case 33:
            this.ChangeShooterCoin();
            break;
        // Unlisted FuncIDs resume play and go to IDLE when AcuateTimeType is 0, otherwise to
        // EXECUTE. waitTime is left at 0.0f.
        default:
            this.GameResume();
            phaseTime = Time.time;
            waitTime = this.useOpeSkill.AcuateTime;
            if (this.useOpeSkill.AcuateTimeType == 0)
            {
                nowPhase = PHASE.IDLE;
            }
            else
            {
                nowPhase = PHASE.EXECUTE;
            }
            waitTime = 0.0f;
            break;
        }
    }

    /// <summary>
    /// スキル終了演出を更新。エフェクトオブジェクトも握りっぱなしなので使われてない残留オブジェクトを削除する
    /// </summary>
    public void EffectClose()
    {
        // Category 3 skills broken by a break event get a clear effect spawned at objSkills'
        // position before the effect is removed.
        switch (this.useOpeSkill.Category) {
        case 3:
            //破壊されたら削除
            if (scSkill.skillBreakFlag) {
                this.DeleteEffect(this.objSkills);
            }
            break;
        default:
            break;
        }

        // Puts back what each skill changed. These values match the neutral ones set in
        // StartState.
        switch (this.useOpeSkill.FuncID)
        {
        case 1:
        case 2:
        case 5:
            this.SpeedDown_p = 1.0f;
            break;
        case 4:
            this.isBlocked = false;
            break;
        case 6:
            this.isChangeBan = false;

            // The change-ban overlays on the cards are destroyed here as well as in the general
            // cleanup below.
            for (int i = 0; i < this.listSkillObj.Count; i++)
            {
                GameObject obj = (GameObject)this.listSkillObj[i];
                UnityEngine.Object.Destroy(obj);
            }
            this.listSkillObj.Clear();
            break;
        case 8:
            this.blockElement = 0;
            this.DeleteEffect(objSkills);
            break;
        case 10:
            this.elementType = 0;
            this.SpeedUp_p_e = 1.0f;
            this.elementPlayerType = false;
            break;
        case 11:
            this.SpeedUp_e = 1.0f;
            break;
        case 12:
            if(confusionFlag)
            {
                // Toggle reverses the rotation and position tweens that PlayerConfusion started,
                // returning objConfu toward its start.
                this.objConfu.GetComponent<TweenRotation>().Toggle();
                this.objConfu.GetComponent<TweenPosition>().Toggle();
            }
            this.confusionFlag = false;
            this.isConfusion = false;
            break;
        case 13:
            this.isChangeBan = false;
            this.isBlocked = false;
            // Undoes the gray shader set by PlayerStone.
            this.playerUiTex.shader = _shaderTran;
            break;
        case 14:
            this.coinMagnification = 1;
            this.SpeedUp_p = 1.0f;
            break;
        case 15:
            this.lifeDownNum = 0;
            break;
        case 16:
            // Play was already resumed in PlayerDark, and GameResume is run again on close.
            this.GameResume();
            break;
        case 23:
            this.lotFixity = RACE_DETAIL_DATA.CHACKER.MAX;
            break;
        case 25:
            this.isEmperorOfVictory = false;
            break;
        case 26:
            this.isSkillBan = false;
            this.SkillBanEff(false);
            break;
        case 27://WallDown
            // WallDown set wall state 6, and 0 is restored together with the default materials.
            this.scWall.WallChange(0);
            this.WallDownRemoveEff();
            break;
        case 28://PusherDown
            // PusherDown ends with PUSH_NORMAL and PusherStop with PUSH_RESUME. Both restore the
            // pusher material.
            this.scPush.SetStatus(Push.PUSH_STATE.PUSH_NORMAL);
            this.PusherRemoveDown();
            break;
        case 29://PusherStop
            this.scPush.SetStatus(Push.PUSH_STATE.PUSH_RESUME);
            this.PusherRemoveDown();
            break;
        case 30://GuardBreak
            // The thunder walls found in GuardBreak are reactivated if they were found.
            if (this.objThunderL != null) {
                this.objThunderL.SetActive(true);
            }
            if (this.objThunderR != null) {
                this.objThunderR.SetActive(true);
            }
            break;
        case 31://ChackerBreak
            this.isChackerBreak = false;
            this.ChackerBreakEff(false);
            break;
        case 33:
            // -1 undoes the 0 that ChangeShooterCoin set for the bronze shooter coins.
            scSkill.coinChangeType = -1;
            break;
        default:
            break;
        }
        // IDLE lets the next queued skill start on the following frame.
        this.nowPhase = PHASE.IDLE;

        //障害物スキル以外は残っているエフェクトを消しておく
        if (useOpeSkill.FuncID != 9) {
            // The stone skill (FuncID 9) keeps its effects, since StoneClosed handles them when
            // stones disappear.
            if (this.objSkills != null) {
                this.EffectDeleteCommon(this.objSkills);
            }

            if (this.objSkills2 != null) {
                this.EffectDeleteCommon(this.objSkills2);
            }

            //配列に入ってる状態異常禁止とかを消しておく
            if (this.listSkillObj.Count != 0)
            {
                for (int i = 0; i < this.listSkillObj.Count; i++)
                {
                    GameObject obj = (GameObject)this.listSkillObj[i];
                    UnityEngine.Object.Destroy(obj);
                }
                this.listSkillObj.Clear();
            }
        }

        //SkillBreakイベントを無効にしておく
        this.scSkill.skillBreakFlag = false;
        this.scSkill.skillBreakAnimEffTargetTime = 0.0f;
        this.scSkill.effClearAllFlag = false;

        // All four counter panels are hidden whatever the time type.
        this.objCountTime.SetActive(false);
        this.objCountT.SetActive(false);
        this.objCountCoin.SetActive(false);
        this.objCountC.SetActive(false);
    }

    /// <summary>
    /// ライフを削る
    /// </summary>
    private void LifeDown()
    {
        // Step 0 chooses the wait, step 1 applies damage once the wait is over, and step 2 does
        // nothing while CLOSE takes over. phaseTime is not reset here, so waitTime counts from
        // entry into EFFECT.
        switch (subPhase)
        {
        case 0:
            // Without the evil-eye intro the wait is 0, so step 1 applies damage on the next
            // frame.
            this.waitTime = 0.0f;
            if (this.useOpeSkill.FuncID == 1 && this.useOpeSkill.Category == 1)
            {
                // FuncID 1 Category 1 waits 2 seconds for the evil-eye effect under UIRaceCamera.
                this.waitTime = 2.0f;
                GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_EvilEye);
                GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.UIRaceCamera);
                this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);

                //SE-042-3
                scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_042_3, 0.0f, 1.0f);
            }
            subPhase = 1;
            break;
        case 1:
            // Once the evil-eye animation stops, the life-down effect is spawned on the cards. The
            // objSkills2 null check keeps it to one instance.
            if (this.useOpeSkill.FuncID == 1 && this.useOpeSkill.Category == 1 && !this.objSkills.animation.isPlaying && objSkills2 == null)
            {
                GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_LifeDown);
                GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARDS);
                this.objSkills2 = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);
            }

            if (this.waitTime < nowTime)
            {
                switch (useOpeSkill.FuncID)
                {
                case 1://ライフが残っている全カードのライフを%で減らす
                    // Percent damage on every card that still has life, rounded up, e.g. 37 life
                    // with Param1 = 10 gives CeilToInt(3.7) = 4. Cards at 0 are skipped.
                    float mulPowerAll = this.useOpeSkill.Param1;
                    for(int i = 0; i < this.scCGS.PlayerCardNum; i++)
                    {
                        if(0 < this.scCreCoin.fontCardCoin[i].Value)
                        {
                            float powerAll = (float)this.scCreCoin.fontCardCoin[i].Value;
                            int power = Mathf.CeilToInt(powerAll * mulPowerAll * 0.01f);
                            this.scCreCoin.SetDownLife(i, power);
                        }
                    }
                    break;
                case 3://1回当たり大砲亡くすスキル
                    // Percent of the selected card's life, rounded up, e.g. 50 life and Param1 =
                    // 25 give 13.
                    int allPower = Mathf.CeilToInt((float)this.scCreCoin.fontCardCoin[scCGS.SelectPlayerCard].Value * (float)this.useOpeSkill.Param1 * 0.01f);
                    this.scCreCoin.SetDownLife(this.scCGS.SelectPlayerCard, allPower);
                    this.BlastingEffect();
                    break;
                case 7://大砲が撃てなくなるスキル
                    // Flat damage of Param1 to the selected card. The mine effect then explodes.
                    this.scCreCoin.SetDownLife(this.scCGS.SelectPlayerCard, this.useOpeSkill.Param1);
                    this.BlastingEffect();
                    break;
                }
                this.subPhase = 2;
                this.waitTime = 0.0f;
                // Damage is applied once. Play resumes and CLOSE runs EffectClose on the next
                // frame.
                this.nowPhase = PHASE.CLOSE;

                this.GameResume();
            }
            break;
        case 2:
            break;
        }
    }

    /// <summary>
    /// 爆弾演出を爆発させる
    /// </summary>
    private void BlastingEffect()
    {
        // Nothing happens without an effect object. Otherwise the mine part is hidden and the bomb
        // particles are fired.
        if (this.objSkills == null) {
            return;
        }
        for (int i = 0; i < this.objSkills.transform.childCount; i++)
        {
            Transform child = this.objSkills.transform.GetChild(i);
            switch (child.name)
            {
            case "ParentMine":
                child.gameObject.SetActive(false);
                break;
            case "ParticleBomb":
                child.particleSystem.Play();
                break;
            default:
                break;
            }
        }
    }

    /// <summary>
    /// スピードを下げる
    /// </summary>
    private void SpeedDown()
    {
        // The speed factor becomes Param1 percent, e.g. 50 gives 0.5. The skill then runs in
        // EXECUTE for AcuateTime.
        this.GameResume();

        //2倍速まきびし用の特権処理
        this.SpeedDown_p = (float)this.useOpeSkill.Param1 * 0.01f;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        switch (this.useOpeSkill.FuncID)
        {
        // FuncID 5 gets the makibishi effect. FuncID 2 gets the speed effect only for Category 5
        // and only if no effect is held yet.
        case 5:
            //2倍速まきびし用エフェクト
            this.SpeedDownEff(1);
            break;
        case 2:
            //強制倍速用エフェクト
            if (useOpeSkill.Category == 5 && objSkills == null)
            {
                this.SpeedDownEff(2);
            }
            break;
        default:
            break;
        }
    }
    /// <summary>
    /// スピードダウン演出
    /// </summary>
    private void SpeedDownEff(int state)
    {
        // state 1 spawns the makibishi prefab for AcuatePower 1 to 3 plus the speed effect in
        // objSkills2. state 2 spawns only the speed effect into objSkills.
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
        switch (state)
        {
        //2倍速まきびし用エフェクト
        case 1:
            GameEnum.eUsePrefab opePrefab = 0;
            switch (this.useOpeSkill.AcuatePower)
            {
            case 1:
                opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.Eff_Makibishi0); break;
            case 2:
                opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.Eff_Makibishi1); break;
            case 3:
                opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.Eff_Makibishi2); break;
            default:
                break;
            }
            GameObject perfab = this.scObjCtl.GetUseObject(opePrefab);
            this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);
            this.SpeedDownEff_P();

            //SE-030
            scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_030, 0.0f, 1.0f);
            break;
        // 強制倍速用エフェクト
        case 2:
            // The prefab's own localPosition is set to half the player texture scale, e.g. (213,
            // 213, 1) gives (106.5, 106.5, 0.5), and the instance is placed there.
            GameObject perfab2 = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_speed01);
            parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
            perfab2.transform.localPosition = this.scRGS.objPlayer_tex.transform.localScale / 2;
            this.objSkills = this.EffectPlayCommon(perfab2, parent, perfab2.transform.localPosition);

            // The sound depends on the skill ID: 49, 50 and 51 each have their own SE, and other
            // IDs play none.
            switch (useOpeSkill.OperaSkillID)
            {
            case 49:scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_053, 0.0f, 1.0f);
                break;
            case 50:scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_054, 0.0f, 1.0f);
                break;
            case 51:scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_055, 0.0f, 1.0f);
                break;
            default:
                break;
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Places the speed effect at half the player texture scale and keeps it in objSkills2, so it
    /// can run next to a bomb or makibishi effect held in objSkills.
    /// </summary>
    private void SpeedDownEff_P()
    {
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_speed01);
        parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
        perfab.transform.localPosition = this.scRGS.objPlayer_tex.transform.localScale / 2;
        this.objSkills2 = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);
    }

    /// <summary>
    ///  ゆみのスキル
    ///  ランダムに選んだカードのライフを0にする
    /// </summary>
    private void LifeZero()
    {
        // Subtracting the card's current life brings it to 0. The phase goes directly to IDLE, so
        // EffectClose does not run for this skill.
        this.scCreCoin.SetDownLife(this.randomeCardIndex, this.scCreCoin.fontCardCoin[this.randomeCardIndex].Value);
        this.GameResume();
        this.nowPhase = PHASE.IDLE;

        //SE-120
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_120, 0.0f, 1.0f);
    }

    /// <summary>
    /// Collects the indexes of player cards with life above 0 and picks one at random. Random.Range
    /// with int arguments excludes the upper bound, so every living card can be chosen. The index
    /// maps to one of P_CARD0 to P_CARD4, under which the punch effect is placed.
    /// </summary>
    private void LifeZeroEff()
    {
        List<object> lifeIndex = new List<object>();
        for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
        {
            if(0 < this.scCreCoin.fontCardCoin[i].Value)
            {
                lifeIndex.Add(i);
            }
        }

        int selectIndex = UnityEngine.Random.Range(0, lifeIndex.Count);
        this.randomeCardIndex = (int)lifeIndex[selectIndex];
        GameEnum.eUseObject ope_TargetObj = GameEnum.eUseObject.P_CARD0;
        switch (this.randomeCardIndex)
        {
        case 0:
            ope_TargetObj = GameEnum.eUseObject.P_CARD0;
            break;
        case 1:
            ope_TargetObj = GameEnum.eUseObject.P_CARD1;
            break;
        case 2:
            ope_TargetObj = GameEnum.eUseObject.P_CARD2;
            break;
        case 3:
            ope_TargetObj = GameEnum.eUseObject.P_CARD3;
            break;
        case 4:
            ope_TargetObj = GameEnum.eUseObject.P_CARD4;
            break;
            default:
                break;
        }

        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Dpunch);
        GameObject parent = this.scObjCtl.GetUseObject(ope_TargetObj);
        this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);
    }

    /// <summary>
    /// プレイヤーを行動不能
    /// </summary>
    private void PlayerBlocked()
    {
        // Sets isBlocked for AcuateTime seconds in EXECUTE. Category 3 shows a rock chosen by
        // Param1, any other category the sleep effect.
        this.GameResume();
        this.isBlocked = true;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        GameEnum.eUsePrefab opePrefab = 0;
        if (this.useOpeSkill.Category == 3)
        {
            switch (this.useOpeSkill.Param1)
            {
            case 1:
                opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.Eff_Rock0); break;
            case 2:
                opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.Eff_Rock1); break;
            case 3:
                opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.Eff_Rock2); break;
            default:
                break;
            }
            GameObject perfab = this.scObjCtl.GetUseObject(opePrefab);
            GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
            this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);

            //SE-030
            scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_030, 0.0f, 1.0f);
        }
        else
        {
            GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Sleep);
            GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
            GameObject player_texture = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player_texture);
            // The sleep effect's y comes from the table entry matching the current texture scale,
            // e.g. scale x 266 gives y 210.
            for (int i = 0; i < this.objPlayerTexSize.Length; i++)
            {
                if (player_texture.transform.localScale.x == this.objPlayerTexSize[i].x)
                {
                    Vector3 sleepPos = new Vector3(perfab.transform.localPosition.x, this.playerSleepObjLocalPos_Y[i], perfab.transform.localPosition.z);
                    perfab.transform.localPosition = sleepPos;
                    break;
                }
            }
            this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);
            // Records the scale so EXECUTE can detect a later resize.
            this.beforePlayerTexSize = player_texture.transform.localScale;

            //SE-096
            scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_096, 0.0f, 1.0f);
        }

    }

    /// <summary>
    /// 指定属性の発射を止める
    /// </summary>
    private void PlayerBlockElement()
    {
        // Param1 is the blocked element, 1 to 5, and also picks the matching colored zone effect.
        this.GameResume();
        this.blockElement = this.useOpeSkill.Param1;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        GameEnum.eUsePrefab opePrefab = 0;
        switch (this.blockElement)
        {
        case 1:
            opePrefab = GameEnum.eUsePrefab.EFF_ZoneRed; break;
        case 2:
            opePrefab = GameEnum.eUsePrefab.EFF_ZoneBlue; break;
        case 3:
            opePrefab = GameEnum.eUsePrefab.EFF_ZoneGreen; break;
        case 4:
            opePrefab = GameEnum.eUsePrefab.EFF_ZoneYellow; break;
        case 5:
            opePrefab = GameEnum.eUsePrefab.EFF_ZonePurple; break;
        default:
            break;
        }

        GameObject perfab = this.scObjCtl.GetUseObject(opePrefab);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
        this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);

        //SE-065
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_065, 0.0f, 1.0f);
    }

    /// <summary>
    /// プレイヤーのカードの持ち替え禁止
    /// </summary>
    private void PlayerChangeBan()
    {
        // The ban is set before GameOverCheck, so that check sees a player who cannot switch
        // cards.
        this.GameResume();
        this.isChangeBan = true;
        this.scCreCoin.GameOverCheck();

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        GameEnum.eUsePrefab opePrefab = 0;
        switch (this.useOpeSkill.Param1)
        {
        case 1:
            opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.Eff_Banana0); break;
        case 2:
            opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.Eff_Banana1); break;
        case 3:
            opePrefab = (GameEnum.eUsePrefab)(GameEnum.eUsePrefab.Eff_Banana2); break;
        default:
            break;
        }

        //キックモーションの初期化
        for (int i = 0; i < RaceGameState.monAniName.Length; i++) {
            // All monAniName clips are rewound to time 0, and index 4 is played as the base
            // motion.
            this.scRGS.objPlayer_tex.animation[RaceGameState.monAniName[i]].time = 0.0f;
        }

        //キックの動きがプレイヤー演出のもっとも基礎になるのでキックモーションを再生しておく
        this.scRGS.objPlayer_tex.animation.Play(RaceGameState.monAniName[4]);
        GameObject perfab = this.scObjCtl.GetUseObject(opePrefab);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
        this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);

        //変更禁止用変数にtrueを投げて処理する
        if (this.listSkillObj.Count == 0)
        {
            // Overlays are added only when none exist, so stacking bans do not double them.
            this.PlayerChangeBanCardEff();
        }
        //プレイヤーの硬直を起こすためのステートマネージ
        this.chengeBanAnimState = 1;

        //SE-030
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_030, 0.0f, 1.0f);
    }

    /// <summary>
    /// プレイヤーのチェンジバンカードエフェクトを作る
    /// </summary>
    private void PlayerChangeBanCardEff()
    {
        // Puts a prohibit overlay on every player card except the selected one and records each in
        // listSkillObj. card_p keeps the last card chosen, and an index above 4 reuses it.
        for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
        {
            if (this.scCGS.SelectPlayerCard != i)
            {
                GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_ProhibitChange);
                switch (i)
                {
                case 0:
                    card_p = scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARD0); break;
                case 1:
                    card_p = scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARD1); break;
                case 2:
                    card_p = scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARD2); break;
                case 3:
                    card_p = scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARD3); break;
                case 4:
                    card_p = scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARD4); break;
                default:
                    break;
                }
                GameObject obj = EffectPlayCommon(perfab, card_p, perfab.transform.localPosition);
                listSkillObj.Add(obj);
            }
        }
    }

    /// <summary>
    /// プレイヤーの射出口に岩に見立てた障害物を置き、指定効果を走らせる
    /// </summary>
    private void ObstacleStone()
    {
        // Places a stone of the type in Param1 and records it. The stone's effect lasts until
        // StoneClosed sees the last stone of that type removed.
        this.GameResume();

        int i = this.useOpeSkill.Param1;
        this.scCPC.MakeOpeSkillStone(i);
        this.listStone.Add(i);
        switch (i)
        {
        // Type 1 seals skills and shows the seal on the buttons if no overlays exist yet.
        case 1://スキル封印
            //変更禁止用変数にtrueを投げて処理する
            this.isSkillBan = true;
            this.scCreCoin.GameOverCheck();
            if (this.listSkillObj.Count == 0)
            {
                this.SkillBanEff(true);
            }
            break;

        case 2://カード交代禁止
            //変更禁止用変数にtrueを投げて処理する
            this.isChangeBan = true;
            if (this.listSkillObj.Count == 0)
            {
                this.PlayerChangeBanCardEff();
            }
            break;

        case 3://スロー
            // Type 3 uses Param2 as percent speed, e.g. 70 gives 0.7.
            this.SpeedDown_p = this.useOpeSkill.Param2 * 0.01f;
            if (this.objSkills == null)
            {
                this.SpeedDownEff(2);
            }
            break;

        case 4://ライフ減少
            // Type 4 starts the per-second drain of Param2 on the selected card, beginning from
            // now.
            this.lifeDownNum = this.useOpeSkill.Param2;
            this.lifeDownTime = Time.time;
            if (this.objSkills == null)
            {
                PlayerPoisonEff();
            }
            break;
        }

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;
        // Blocks new operator skills until StoneClosed runs.
        this.skillBan = true;

        //SE-119
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_119, 0.0f, 1.0f);
    }

    /// <summary>
    /// 障害物が消えたときに効果を解除する
    /// </summary>
    public void StoneClosed(int index)
    {
        // Removes one entry equal to index, then rescans from the start. If a second stone of the
        // same type remains, it returns and the effect stays. Example: [3, 1, 3] with index 3
        // returns after removing the first 3; [1, 3] with index 3 lifts the slowdown.
        bool flag = false;
        for (int i = 0; i < this.listStone.Count; i++)
        {
            if (this.listStone[i] == index)
            {
                if (!flag)
                {
                    this.listStone.RemoveAt(i);
                    flag = true;
                    // -1 becomes 0 after the loop increment, so the scan restarts on the shortened
                    // list.
                    i = -1;
                    if (this.listStone.Count == 0) {
                        break;
                    }
                }
                else
                {
                    return;
                }
            }
        }
        // No stone of this type was listed, so nothing is undone.
        if (!flag)
        {
            return;
        }
        // Undoes the effect of the last removed stone type, mirroring the cases in ObstacleStone.
        switch (index)
        {
        case 1:
            this.isSkillBan = false;
            this.SkillBanEff(false);
            if (listSkillObj.Count != 0)
            {
                for (int i = 0; i < this.listSkillObj.Count; i++)
                {
                    GameObject obj = (GameObject)this.listSkillObj[i];
                    UnityEngine.Object.Destroy(obj);
                }
                this.listSkillObj.Clear();
            }
            break;

        case 2:
            this.isChangeBan = false;
            if (listSkillObj.Count != 0)
            {
                for (int i = 0; i < this.listSkillObj.Count; i++)
                {
                    GameObject obj = (GameObject)this.listSkillObj[i];
                    UnityEngine.Object.Destroy(obj);
                }
                this.listSkillObj.Clear();
            }
            break;

        case 3:
            this.SpeedDown_p = 1.0f;
            if (this.objSkills != null)
            {
                this.EffectDeleteCommon(this.objSkills);
            }
            break;

        case 4:
            this.lifeDownNum = 0;
            if (this.objSkills != null)
            {
                this.EffectDeleteCommon(this.objSkills);
            }
            break;

        default:
            break;
        }

        // skillBan is cleared after any stone type is lifted, which lets SkillExecute accept
        // skills again.
        this.skillBan = false;
    }

    /// <summary>
    /// 属性フィールドを設置し、加速させる
    /// </summary>
    private void SpeedUpElementField()
    {
        // If scSkill already has an element field on the player side, skill 17 is removed from
        // every player card, and this side takes over the field.
        this.GameResume();

        if (scSkill.elementPlayerType == true && scSkill.elementType != 0)
        {
            int[] opeSkillIDs = { 17 };//属性フィールドスキル
            for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
            {
                this.scSkill.DeleteSkills(i, opeSkillIDs);
            }
        }
        scSkill.elementPlayerType = false;

        this.elementPlayerType = true;
        this.elementType = this.useOpeSkill.Param1;
        // Param2 percent, e.g. 120 gives 1.2. Param1 is the element, 1 to 5, and picks the field
        // effect.
        this.SpeedUp_p_e = this.useOpeSkill.Param2 * 0.01f;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        GameEnum.eUsePrefab opePrefab = 0;
        switch (this.elementType)
        {
        case 1:
            opePrefab = GameEnum.eUsePrefab.Eff_FieldFIre; break;
        case 2:
            opePrefab = GameEnum.eUsePrefab.Eff_FieldWater; break;
        case 3:
            opePrefab = GameEnum.eUsePrefab.Eff_FieldGaia; break;
        case 4:
            opePrefab = GameEnum.eUsePrefab.Eff_FieldHoly; break;
        case 5:
            opePrefab = GameEnum.eUsePrefab.Eff_FieldDark; break;
        default:
            break;
        }

        GameObject perfab = this.scObjCtl.GetUseObject(opePrefab);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.UIRaceCamera);
        this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);

        //SE-065
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_065, 0.0f, 1.0f);
    }

    /// <summary>
    /// 敵のスピードを上げる
    /// </summary>
    private void SpeedUpEnemy()
    {
        this.GameResume();
        // Param1 percent, e.g. 150 gives 1.5. The speed effect is placed under bg_enemy.
        this.SpeedUp_e = (float)this.useOpeSkill.Param1 * 0.01f;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_speed00);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy);
        // Centres the effect at half the enemy texture scale by changing the prefab's own
        // localPosition before it is instantiated.
        perfab.transform.localPosition = this.scRGS.objEnemy_tex.transform.localScale / 2;
        this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);

        // Skill IDs 46, 47 and 48 each play their own SE. Others play none.
        switch (useOpeSkill.OperaSkillID)
        {
        case 46: scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_050, 0.0f, 1.0f);
            break;
        case 47: scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_051, 0.0f, 1.0f);
            break;
        case 48: scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_052, 0.0f, 1.0f);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// プレイヤー混乱
    /// </summary>
    private void PlayerConfusion()
    {
        // Turns on confusion for AcuateTime seconds and records the coin count when it started.
        this.GameResume();
        this.isConfusion = true;

        this.confusionFlag = true;
        this.confusionStartCoinNum = this.scCreCoin.createCoinNum;
        // Both tweens start over 0.2 s. The position target is the player texture's x scale (the
        // division by 1.0f leaves it unchanged), and EffectClose toggles both back.
        UITweener.Begin<TweenRotation>(this.objConfu, 0.2f);
        this.objConfu.GetComponent<TweenPosition>().to = new Vector3(this.scRGS.objPlayer_tex.transform.localScale.x/1.0f, 0);
        UITweener.Begin<TweenPosition>(this.objConfu, 0.2f);

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Panic);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
        GameObject player_texture = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player_texture);
        for (int i = 0; i < this.objPlayerTexSize.Length; i++)
        {
            if (player_texture.transform.localScale.x == this.objPlayerTexSize[i].x)
            {
                // The panic effect position comes from the table entry matching the current
                // texture scale.
                perfab.transform.localPosition = this.playerConfusionObjLocalPos[i];
                break;
            }
        }
        this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);
        this.beforePlayerTexSize = player_texture.transform.localScale;

        //SE-093
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_093, 0.0f, 1.0f);
    }

    /// <summary>
    /// プレイヤーを石化
    /// </summary>
    private void PlayerStone()
    {
        // Stone means both no card switching and blocked play. The player texture is grayed and
        // overlays are added to the other cards.
        this.GameResume();
        //変更禁止用変数にtrueを投げて処理する
        this.isChangeBan = true;
        this.scCreCoin.GameOverCheck();
        this.isBlocked = true;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        // The gray shader is set with 0.3 on each color channel. EffectClose restores the
        // transparent shader.
        playerUiTex.shader = _shaderGray;
        playerUiTex.material.SetFloat("_Gray_r", 0.3f);
        playerUiTex.material.SetFloat("_Gray_g", 0.3f);
        playerUiTex.material.SetFloat("_Gray_b", 0.3f);

        //変更禁止用変数にtrueを投げて処理する
        this.PlayerChangeBanCardEff();

        //SE-099
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_099, 0.0f, 1.0f);
    }

    /// <summary>
    /// プレイヤーを狂乱
    /// </summary>
    private void PlayerBerserk()
    {
        this.GameResume();
        // Param1 is percent speed, e.g. 200 gives 2.0. Param2 is the integer coin gain factor.
        this.SpeedUp_p = (float)this.useOpeSkill.Param1 * 0.01f;
        this.coinMagnification = this.useOpeSkill.Param2;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Berserk);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
        GameObject player_texture = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player_texture);
        for (int i = 0; i < this.objPlayerTexSize.Length; i++)
        {
            if (player_texture.transform.localScale.x == this.objPlayerTexSize[i].x)
            {
                Vector3 berserkPos = new Vector3(this.playerBerserkObjLocalPos_XY[i].x, this.playerBerserkObjLocalPos_XY[i].y, perfab.transform.localPosition.z);
                perfab.transform.localPosition = berserkPos;
                break;
            }
        }
        this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);
        this.beforePlayerTexSize = player_texture.transform.localScale;

        //SE-105
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_105, 0.0f, 1.0f);
    }

    /// <summary>
    /// プレイヤーにポイズン
    /// </summary>
    private void PlayerPoison()
    {
        // Param1 life is drained per second. With FuncID 15 the tick in UpdateState drains all
        // cards.
        this.GameResume();
        this.lifeDownNum = this.useOpeSkill.Param1;
        this.lifeDownTime = Time.time;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        // The poison effect is added only if no effect is held.
        if (this.objSkills == null)
        {
            PlayerPoisonEff();
        }

    }

    private void PlayerPoisonEff()
    {
        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Poison);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
        GameObject player_texture = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player_texture);
        // Keeps z and takes x and y from the poison table for the current scale, e.g. index 2
        // gives (50, 100).
        for (int i = 0; i < this.objPlayerTexSize.Length; i++)
        {
            if (player_texture.transform.localScale.x == this.objPlayerTexSize[i].x)
            {
                Vector3 poisonPos = new Vector3(this.playerPoisonObjLocalPos_XY[i].x, this.playerPoisonObjLocalPos_XY[i].y, perfab.transform.localPosition.z);
                perfab.transform.localPosition = poisonPos;
                break;
            }
        }
        this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);
        this.beforePlayerTexSize = player_texture.transform.localScale;

        //SE-105
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_105, 0.0f, 1.0f);
    }

    /// <summary>
    /// やみのスキル
    /// </summary>
    private void PlayerDark()
    {
        // Darkness effect under coinPusher for AcuateTime seconds. CLOSE waits for its par1
        // particles to die out.
        this.GameResume();
        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        GameObject obj = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Dark);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.coinPusher);
        this.objSkills = this.EffectPlayCommon(obj, parent, obj.transform.localPosition);
        this.effDark = this.objSkills.transform.Find("par1").GetComponent<ParticleSystem>();

        //SE-108
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_108, 0.0f, 1.0f);
    }

    /// <summary>
    /// ウィンドのスキル
    /// </summary>
    private void MeteorStorm()
    {
        // Step 0 moves the camera and spawns the meteor. After 4 s the stage is erased with type
        // 3, then after 1 s more play resumes, the camera returns and the skill closes. Play stays
        // frozen from the cut-in until step 2.
        switch(this.subPhase)
        {
        case 0:
            this.objMainCamera.animation.Play("moveCameraOpSkill");
            this.MeteorStormEff();
            //ここでは意図的に固定値を使用
            this.waitTime = 4.0f;
            this.subPhase = 1;
            break;
        case 1:
            if(this.waitTime < nowTime)
            {
                // Type 3 has no case in ObliterateOnStage, so every stage object not held in a
                // shooter slot is destroyed.
                this.ObliterateOnStage(3);
                this.subPhase = 2;
                this.waitTime = 1.0f;
                this.phaseTime = Time.time;
            }
            break;
        // The 1 s wait counts from the reset phaseTime in step 1.
        case 2:
            if(this.waitTime < nowTime)
            {
                this.GameResume();
                this.objMainCamera.animation.Play("backCameraOpSkill");
                this.nowPhase = PHASE.CLOSE;
                this.subPhase = 3;
            }
            break;
        case 3:
            break;
        }
    }

    /// <summary>
    /// Spawned under pusher_set with the prefab's own local position.
    /// </summary>
    private void MeteorStormEff()
    {
        GameObject obj = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Meteor);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
        this.objSkills = this.EffectPlayCommon(obj, parent, obj.transform.localPosition);

        //SE-111
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_111, 0.0f, 1.0f);
    }

    /// <summary>
    /// アースのスキル
    /// </summary>
    private void EarthTempest()
    {
        // Same flow as MeteorStorm with its own camera clip and effect: 5 s until the erase, then
        // 1.5 s until resume and CLOSE.
        switch (this.subPhase)
        {
        case 0:
            this.objMainCamera.animation.Play("moveCameraTempest");
            GameObject obj = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Tempest);
            GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
            this.objSkills = this.EffectPlayCommon(obj, parent, obj.transform.localPosition);
            //SE-112
            scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_112, 0.0f, 1.0f);

            //ここでは意図的に固定値を使用
            this.waitTime = 5.0f;
            this.subPhase = 1;
            break;
        case 1:
            if (this.waitTime < nowTime)
            {
                this.ObliterateOnStage(3);
                this.subPhase = 2;
                this.waitTime = 1.5f;
                this.phaseTime = Time.time;
            }
            break;
        case 2:
            if (this.waitTime < nowTime)
            {
                this.GameResume();
                this.objMainCamera.animation.Play("backCameraOpSkill");
                this.nowPhase = PHASE.CLOSE;
                this.subPhase = 3;
            }
            break;
        case 3:
            break;
        }
    }

    /// <summary>
    /// ミストのスキル
    /// </summary>
    private void DiedalWave()
    {
        // Same flow and timing as EarthTempest, using the tidal wave effect and camera clip.
        switch (this.subPhase)
        {
        case 0:
            this.objMainCamera.animation.Play("moveCameraTidalWave");
            GameObject obj = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_TidalWave);
            GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
            this.objSkills = this.EffectPlayCommon(obj, parent, obj.transform.localPosition);

            //SE-113
            scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_113, 0.0f, 1.0f);
            //ここでは意図的に固定値を使用
            this.waitTime = 5.0f;
            this.subPhase = 1;
            break;
        case 1:
            if (this.waitTime < nowTime)
            {
                this.ObliterateOnStage(3);
                this.subPhase = 2;
                this.waitTime = 1.5f;
                this.phaseTime = Time.time;
            }
            break;
        case 2:
            if (this.waitTime < nowTime)
            {
                this.GameResume();
                this.objMainCamera.animation.Play("backCameraOpSkill");
                this.nowPhase = PHASE.CLOSE;
                this.subPhase = 3;
            }
            break;
        case 3:
            break;
        }
    }

    /// <summary>
    /// みことのスキル
    /// 周りにあるコインを吸い込みボーナスコイン化
    /// </summary>
    private void BlackHole()
    {
        // Step 0 resumes play and starts the hole. Step 1 waits for scCPC to clear isBlackHole and
        // then books the swallowed coins as skill coins. Step 2 closes after 2 s.
        switch (this.subPhase)
        {
        case 0:
            //ここでは意図的に固定値を使用
            this.waitTime = 4.0f;

            this.subPhase = 1;

            //コインを発射できるようにしておく
            this.GameResume();

            // scCPC is expected to clear this flag when the hole has finished. Step 1 polls it
            // every frame.
            scCPC.isBlackHole = true;

            GameObject perfab;
            // FuncID 20 shows the white hole effect and 21 the black hole. The logic is the same
            // for both.
            if (useOpeSkill.FuncID == 20)
            {
                perfab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_WhiteHole);
            }
            else
            {
                perfab = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_BlackHole);
            }
            GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
            this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);

            //SE-114
            scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_114, 0.0f, 1.0f);
            break;
        case 1:
            if (!scCPC.isBlackHole)
            {
                //吸い込んだ数だけボーナスコインを登録する
                CoinPusherController.SKILL_COIN skillCoin = new CoinPusherController.SKILL_COIN();
                skillCoin.CoinNum = scCPC.blackCoinCount;
                // CoinIndex is Param1 + 4, e.g. Param1 = 1 gives index 5. CoinNum is the number
                // swallowed.
                skillCoin.CoinIndex = useOpeSkill.Param1 + 4;
                scCPC.listSkillCoin.Add(skillCoin);
                this.subPhase = 2;
                this.waitTime = 2.0f;
                this.phaseTime = Time.time;
            }
            break;
        case 2:
            if (this.waitTime < nowTime)
            {
                //コイン吸収したらクローズにする
                this.nowPhase = PHASE.CLOSE;
                this.subPhase = 3;
            }
            break;
        case 3:
            break;
        }
    }

    /// <summary>
    /// 背景のスキル
    /// </summary>
    private void DeleteField()
    {
        // Erases with type Param1 and goes to IDLE at once. The field-delete effect spawned in
        // EFFECT stays in objSkills.
        this.GameResume();

        this.ObliterateOnStage(useOpeSkill.Param1);

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.IDLE;
    }

    /// <summary>
    /// ステージ上の指定種類のオブジェクトを消す
    /// </summary>
    private void ObliterateOnStage(int eraseType)
    {
        // Looks at each child of the coin root. Objects held in a shooter slot (DragCoinObj) are
        // always kept. eraseType chooses which of the rest are destroyed.
        int childCount = this.coinRoot.transform.childCount;
        List<GameObject> stageCoin = new List<GameObject>();
        string[] stageCoinName;
        for (int i = 0; i < childCount; i++)
        {
            GameObject obj = this.coinRoot.transform.GetChild(i).gameObject;
            bool triggerState = false;
            for (int j = 0; j < this.scCreCoin.DragCoinObj.Length; j++)
            {
                if (this.scCreCoin.DragCoinObj[j] != null)
                {
                    if (this.scCreCoin.DragCoinObj[j] == obj)
                    {
                        triggerState = true;
                        break;
                    }
                }
            }
            // Matching uses the name before the first underscore, e.g. "coin_12" gives "coin".
            // Types 1, 2 and 4 keep names that do not match; any other type keeps nothing beyond
            // the shooter coins.
            switch (eraseType)
            {
            case 1://コインのみ
                stageCoinName = obj.name.Split('_');
                if (stageCoinName[0] != "coin")
                {
                    //コイン以外は残す
                    triggerState = true;
                }
                break;
            case 2://コインとキューブ
                stageCoinName = obj.name.Split('_');
                if (stageCoinName[0] != "coin" && stageCoinName[0] != "cube")
                {
                    //コイン・キューブ以外は残す
                    triggerState = true;
                }
                break;
            case 4://障害物のみ
                stageCoinName = obj.name.Split('_');
                if (stageCoinName[0] != "stone")
                {
                    //障害物以外は残す
                    triggerState = true;
                }
                break;
            default:
                break;
            }
            if (!triggerState)
            {
                stageCoin.Add(obj);
            }
        }

        // Targets are collected first and destroyed afterward, so the child loop above walks a
        // stable list.
        childCount = stageCoin.Count;
        for (int i = 0; i < childCount; i++)
        {
            UnityEngine.Object.Destroy(stageCoin[i]);
        }
    }

    /// <summary>
    /// Fixes the chacker result to COIN_01 for AcuateTime seconds and places the unlucky effect on
    /// both chackers, one in objSkills and one in objSkills2.
    /// </summary>
    private void ChackerFixity()
    {
        this.GameResume();

        this.lotFixity = RACE_DETAIL_DATA.CHACKER.COIN_01;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        GameObject obj = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Unlucky);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.chacker_0);
        this.objSkills = this.EffectPlayCommon(obj, parent, obj.transform.localPosition);

        parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.chacker_1);
        this.objSkills2 = this.EffectPlayCommon(obj, parent, obj.transform.localPosition);

        //SE-119
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_119, 0.0f, 1.0f);
    }

    /// <summary>
    /// しずるのスキル
    /// </summary>
    private void EmperorOfVictory()
    {
        this.GameResume();
        this.isEmperorOfVictory = true;
        // If the enemy's victory card is not the one selected, the enemy switches to it and the
        // coin weights are updated.
        int maxCoinCardIndex = this.scCGS.GetEnemyVictoryCardIndex();
        if (maxCoinCardIndex != this.scCGS.SelectEnemyCard)
        {
            this.scCGS.SetEnemyCard(maxCoinCardIndex, false);
            this.scCPC.CoinWeightUpdate(false);
        }

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        GameObject obj = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_OperatorVictory);
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.opera);
        this.objSkills = this.EffectPlayCommon(obj, parent, obj.transform.localPosition);

        //SE-121
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_121, 0.0f, 1.0f);
    }

    /// <summary>
    /// スキル封印
    /// </summary>
    private void SkillBan()
    {
        // Seals skills for AcuateTime seconds. The seal overlays are added only if none exist yet.
        this.GameResume();
        this.isSkillBan = true;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        //変更禁止用変数にtrueを投げて処理する
        if (this.listSkillObj.Count == 0)
        {
            this.SkillBanEff(true);
        }

        //SE-123
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_123, 0.0f, 1.0f);
    }

    /// <summary>
    /// flag true adds a seal overlay to each of the five buttons and hides their SkillCard and
    /// EFF_skillbtn. flag false shows them again but leaves the overlays, which EffectClose or
    /// StoneClosed destroy.
    /// </summary>
    private void SkillBanEff(bool flag)
    {
        bool active = true;
        if(flag)
        {
            active = false;
        }

        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_SBindP);
        for (int i = 0; i < 5; i++)
        {
            //スキルカードの子を全部下げる
            if (!active)
            {
                GameObject obj = EffectPlayCommon(perfab, p_skill_btn[i], perfab.transform.localPosition);
                listSkillObj.Add(obj);
            }
            int childCount = p_skill_btn[i].transform.childCount;
            for (int j = 0; j < childCount; j++)
            {
                Transform child = p_skill_btn[i].transform.GetChild(j);
                // Only children named exactly "SkillCard" or "SkillOn" are touched. The others
                // keep their state.
                switch (child.name)
                {
                case "SkillCard":
                    child.gameObject.SetActive(active);
                    break;
                case "SkillOn":
                    child.Find("EFF_skillbtn").gameObject.SetActive(active);
                    break;
                default:
                    break;
                }
            }
        }
    }

    /// <summary>
    /// ウォルのスキル
    /// </summary>
    private void WallDown()
    {
        // Removes skill 8 from every player card and sets wall state 6 for AcuateTime seconds. The
        // material swap has already happened in SkillExecute.
        this.GameResume();

        int[] opeSkillIDs = { 8 };
        for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
        {
            this.scSkill.DeleteSkills(i, opeSkillIDs);
        }
        this.scWall.WallChange(6);

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        //SE-124
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_124, 0.0f, 1.0f);
    }

    /// <summary>
    /// ウォルのスキルエフェクト
    /// </summary>
    private void WallDownEff(int p_setNum)
    {
        // Both walls get their effect and the lowered material. The material set depends on
        // p_setNum being 6 or more.
        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_WalldownL);
        this.objSkills = this.EffectPlayCommon(perfab, wall_L, perfab.transform.localPosition);
        perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_WalldownR);
        this.objSkills2 = this.EffectPlayCommon(perfab, wall_R, perfab.transform.localPosition);

        if (p_setNum >= 6)
        {
            wall_L.renderer.sharedMaterial = this.scObjCtl.GetUseMaterial(GameEnum.eUseMaterial.pusher_pvp_torDown);
            wall_R.renderer.sharedMaterial = this.scObjCtl.GetUseMaterial(GameEnum.eUseMaterial.pusher_pvp_torDown);
        }
        else
        {
            wall_L.renderer.sharedMaterial = this.scObjCtl.GetUseMaterial(GameEnum.eUseMaterial.pusher_5elementDown);
            wall_R.renderer.sharedMaterial = this.scObjCtl.GetUseMaterial(GameEnum.eUseMaterial.pusher_5elementDown);
        }
    }

    /// <summary>
    /// ウォルのスキルエフェクトのマテリアルを元に戻す
    /// スキルを破壊された時対応
    /// </summary>
    private void WallDownRemoveEff()
    {
        // Restores the materials captured in StartState.
        wall_L.renderer.sharedMaterial = _wallDefoL;
        wall_R.renderer.sharedMaterial = _wallDefoR;
    }

    /// <summary>
    /// はやさのスキル
    /// </summary>
    private void PusherDown()
    {
        // Removes skill 9 from every player card and sets the pusher to PUSH_DOWN until
        // EffectClose sets PUSH_NORMAL.
        this.GameResume();

        int[] opeSkillIDs = { 9 };
        for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
        {
            this.scSkill.DeleteSkills(i, opeSkillIDs);
        }

        this.scPush.SetStatus(Push.PUSH_STATE.PUSH_DOWN);

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        //SE-124
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_124, 0.0f, 1.0f);
    }

    /// <summary>
    /// プッシャーダウンのスキルエフェクト
    /// </summary>
    private void PusherDownEff(int p_setNum)
    {
        // Puts the effect on the pusher and swaps its material. Which material depends on p_setNum
        // being 6 or more.
        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Pusherdown);
        this.objSkills = this.EffectPlayCommon(perfab, pusherDownObj, perfab.transform.localPosition);

        if (p_setNum >= 6)
        {
            pusherDownObj.renderer.sharedMaterial = this.scObjCtl.GetUseMaterial(GameEnum.eUseMaterial.pusher_pvp_torDown);
        }
        else
        {
            pusherDownObj.renderer.sharedMaterial = this.scObjCtl.GetUseMaterial(GameEnum.eUseMaterial.pusher_5elementDown);
        }
    }

    /// <summary>
    /// はやさのスキルエフェクトのマテリアルを元に戻す
    /// スキルを破壊された時対応
    /// </summary>
    private void PusherRemoveDown()
    {
        // Restores the material captured in StartState.
        pusherDownObj.renderer.sharedMaterial = _pusherDownStart;
    }

    /// <summary>
    /// はやさのスキル2
    /// </summary>
    private void PusherStop()
    {
        // Removes skill 9 and pauses the pusher. GameResume keeps it paused while FuncID 29 is
        // active, unless the phase is IDLE or NONE, and EffectClose sends PUSH_RESUME.
        this.GameResume();

        int[] opeSkillIDs = { 9 };
        for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
        {
            this.scSkill.DeleteSkills(i, opeSkillIDs);
        }

        this.scPush.SetStatus(Push.PUSH_STATE.PUSH_PAUSE);

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        //SE-124
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_124, 0.0f, 1.0f);
    }

    /// <summary>
    /// あやのスキル
    /// </summary>
    private void GuardBreak()
    {
        this.GameResume();

        // GameObject.Find returns active objects only, so the walls are found only if visible now.
        // The stored references let EffectClose reactivate them.
        this.objThunderL = GameObject.Find("parentThunderL");
        this.objThunderR = GameObject.Find("parentThunderR");

        if(this.objThunderL != null)
        {
            this.objThunderL.SetActive(false);
        }
        if (this.objThunderR != null)
        {
            this.objThunderR.SetActive(false);
        }

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        this.GuardBreakEff();
    }

    /// <summary>
    /// あやのスキルエフェクト
    /// </summary>
    private void GuardBreakEff()
    {
        // The guard-break effect is placed under p_set.
        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Guardbreak);
        this.objSkills = this.EffectPlayCommon(perfab, p_set, perfab.transform.localPosition);

        //SE-124
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_124, 0.0f, 1.0f);
    }

    /// <summary>
    /// えみのスキル
    /// </summary>
    private void ChackerBreak()
    {
        // Sets isChackerBreak for AcuateTime seconds and hides both chackers behind the break
        // effect.
        this.GameResume();
        this.isChackerBreak = true;

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        this.ChackerBreakEff(true);

        //SE-124
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_124, 0.0f, 1.0f);
    }

    /// <summary>
    /// Only the child named "chacker_set" is changed. EffChackerbreak is turned off and on again in
    /// both branches, so it ends active. flag true hides both chackers and flag false shows them.
    /// </summary>
    private void ChackerBreakEff(bool flag)
    {
        for (int i = 0; i < p_set.transform.childCount; i++)
        {
            Transform child = p_set.transform.GetChild(i);

            switch (child.name)
            {
            case "chacker_set":
                GameObject effChacker = child.Find("EffChackerbreak").gameObject;
                effChacker.SetActive(false);
                GameObject chacker_0 = child.Find("chacker_0").gameObject;
                GameObject chacker_1 = child.Find("chacker_1").gameObject;
                if (flag)
                {
                    effChacker.SetActive(true);
                    chacker_0.SetActive(false);
                    chacker_1.SetActive(false);
                }
                else
                {
                    effChacker.SetActive(true);
                    chacker_0.SetActive(true);
                    chacker_1.SetActive(true);
                }
                break;
            }
        }
    }

    /// <summary>
    /// ぶろんずフィールドに変更
    /// </summary>
    private void ChangeFieldCoin()
    {
        // Switches the field coins with CoinChange(0) and goes to IDLE at once, so there is no
        // timed end for this skill.
        this.GameResume();

        int idx = 0;//bronze
        this.scCPC.CoinChange(idx);

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.IDLE;

        this.ChangeFieldCoinEff();
    }

    private void ChangeFieldCoinEff()
    {
        // The bronze effect goes under the field child whose name ends in p_setNum.
        GameObject parent = p_set.transform.Find("field" + p_setNum).gameObject;
        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Bronzeworld);
        this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);

        //SE-108
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_108, 0.0f, 1.0f);
    }

    /// <summary>
    /// 打ち出し口をブロンズに
    /// </summary>
    private void ChangeShooterCoin()
    {
        // Removes skill 23, sets coin type 0, and repaints every coin already in a shooter slot so
        // they match new shots.
        this.GameResume();

        int[] opeSkillIDs = { 23 };
        for (int i = 0; i < this.scCGS.PlayerCardNum; i++)
        {
            this.scSkill.DeleteSkills(i, opeSkillIDs);
        }
        this.scSkill.coinChangeType = 0;
        for (int i = 0; i < this.scCreCoin.DragCoinObj.Length; i++)
        {
            if (this.scCreCoin.DragCoinObj[i] != null)
            {
                this.scCPC.ChangeCoinMaterial(this.scCreCoin.DragCoinObj[i], this.scSkill.coinChangeType);
            }
        }

        this.phaseTime = Time.time;
        this.waitTime = this.useOpeSkill.AcuateTime;
        this.nowPhase = PHASE.EXECUTE;

        this.ChangeShooterCoinEff();
    }
    /// <summary>
    /// The effect's par particles are kept so CLOSE can let them end before EffectClose.
    /// </summary>
    private void ChangeShooterCoinEff() {
        GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.ShooterRoot);
        GameObject perfab = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_Bronzeshooter);
        this.objSkills = this.EffectPlayCommon(perfab, parent, perfab.transform.localPosition);
        effBrozeShoter = this.objSkills.transform.Find("par").GetComponent<ParticleSystem>();

        //SE-108
        scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_108, 0.0f, 1.0f);
    }

    /// <summary>
    /// オペレーター自動スキル発動
    /// </summary>
    public void UseOpeSkill()
    {
        //スキル使用停止状態だったら処理終了
        if (this.scSkill.enamySkillBindFlag){
            // An enemy skill bind blocks the automatic operator skill.
            return;
        }

        // Picks an ID from 0 to 90 inclusive. SkillExecute drops it if no table row exists or the
        // phase is not IDLE.
        int opeSkillID = UnityEngine.Random.Range(0, 91);

        //スキルセットする
        this.SkillExecute(opeSkillID);
    }

    /// <summary>
    /// Stores how long the current phase had run and parks the state machine in PAUSE. Example:
    /// phaseTime 10 and pause at 13 give pauseTime 3.
    /// </summary>
    public void PauseSkill()
    {
        this.pauseTime = Time.time - this.phaseTime;
        lastPhase = this.nowPhase;
        this.nowPhase = PHASE.PAUSE;
    }
    /// <summary>
    /// Puts phaseTime back so elapsed time is preserved. Continuing the example, resuming at 20
    /// sets phaseTime to 17, and nowTime is 3 again.
    /// </summary>
    public void ResumeSkill()
    {
        this.phaseTime = Time.time - this.pauseTime;
        this.nowPhase = lastPhase;
    }

    /// <summary>
    /// 終わるような演出に入った場合はこれを呼ぶ
    /// </summary>
    public void StopSkill()
    {
        // Hides the cut-in and the counter matching the time type without calling GameResume.
        this.objCountDown.SetActive(false);
        this.objOperatorCutin.SetActive(false);
        switch (this.useOpeSkill.AcuateTimeType)
        {
            //時間
        case 1:
            this.objCountTime.SetActive(false);
            this.objCountT.SetActive(false);
            break;
            //コイン数
        case 2:
            this.objCountCoin.SetActive(false);
            this.objCountC.SetActive(false);
            break;
            //発動演出の場合
        default:
            this.objCountDetail.SetActive(false);
            break;
        }

        //スキル準備完了の場合は終了専用処理によって消してもらう
        if (this.nowPhase == PHASE.EXECUTE)
        {
            // EffectClose runs only for a skill in EXECUTE. Skills stopped earlier skip the flag
            // reset.
            this.EffectClose();
        }

        this.nowPhase = PHASE.IDLE;
        switch (this.useOpeSkill.FuncID)
        {
        // A pending bomb (FuncID 3) gets the clear effect at its position and is destroyed.
        case 3:
            this.DeleteEffect(this.objSkills);
            this.EffectDeleteCommon(this.objSkills);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Drops the current skill without EffectClose, so flags already set by a skill method keep
    /// their values. Play resumes and both effect objects are destroyed.
    /// </summary>
    public void CancelSkill()
    {
        this.objCountDown.SetActive(false);
        this.objOperatorCutin.SetActive(false);

        this.GameResume();
        this.nowPhase = PHASE.IDLE;

        if (this.objSkills != null)
        {
            this.EffectDeleteCommon(this.objSkills);
        }
        if (this.objSkills2 != null)
        {
            this.EffectDeleteCommon(this.objSkills2);
        }
    }

    /// <summary>
    /// 一時的に進行をすべて止める
    /// </summary>
    public void GamePause()
    {
        // コインの動きを止める
        listCoinInfo.Clear();
        // Every child of the coin root not held in a shooter slot is frozen. Shooter coins keep
        // their physics state.
        int childCount = this.coinRoot.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            GameObject obj = this.coinRoot.transform.GetChild(i).gameObject;
            bool triggerState = false;
            for (int j = 0; j < this.scCreCoin.DragCoinObj.Length; j++)
            {
                if (this.scCreCoin.DragCoinObj[j] != null)
                {
                    if (this.scCreCoin.DragCoinObj[j] == obj)
                    {
                        triggerState = true;
                        break;
                    }
                }
            }
            if (!triggerState)
            {
                // Velocity is read before isKinematic and Sleep, so the stored values keep the
                // motion before the pause.
                listCoinInfo.Add(new CoinInfo(obj, obj.rigidbody.velocity, obj.rigidbody.angularVelocity));

                obj.rigidbody.isKinematic = true;
                obj.rigidbody.Sleep();
            }

        }

        // Coin particles pause and every clip on the coins is set to speed 0.
        ParticlePhase(this.coinRoot,false);
        AnimationPhase(this.coinRoot, false);

        //drag state flag
        this.scCreCoin.isShotOK = false;

        // No shots and a paused pusher. The chacker clip and both chuckers stop as well.
        this.scPush.SetStatus(Push.PUSH_STATE.PUSH_PAUSE);

        this.objChacker.animation["chacker_set"].speed = 0.0f;

        for (int i = 0; i < 2; i++)
        {
            this.scChucker[i].IsPause = true;
        }

        this.scRGS.isPause = true;
        scObjCtl.GetUseObject(GameEnum.eUseObject._bg00).animation["Race_bg0_texture"].speed = 0.0f;
        scObjCtl.GetUseObject(GameEnum.eUseObject._bg01).animation["Race_bg1_texture"].speed = 0.0f;

        // Skill effects that scSkill tracks are frozen the same way: particles, clips and sprite
        // animations.
        for (int i = 0; i < scSkill.listEffect.Count; i++){
            GameObject arrayObj = (GameObject)scSkill.listEffect[i];

            ParticlePhase(arrayObj, false);
            AnimationPhase(arrayObj, false);
            UISpriteAnimationPhase(arrayObj, false);
        }
        //キック中はストップしてはいけない
        if (!scSkill.skillKickFlag)
        {
            // The player motion is left running during a kick. The enemy motion is always stopped.
            AnimationPhase(this.scRGS.objPlayer_tex, false);
        }

        scObjCtl.GetUseObject(GameEnum.eUseObject.p_EFF_smoke).particleEmitter.enabled = false;

        AnimationPhase(this.scRGS.objEnemy_tex, false);
        scObjCtl.GetUseObject(GameEnum.eUseObject.e_EFF_smoke).particleEmitter.enabled = false;

        ParticlePhase(this.uiPanel_p, false);
        // Position, scale and alpha tweens on the player UI panel are disabled. Under prefabParent
        // only position tweens are disabled.
        for (int i = 0; i < 3; i++)
        {
            TweenPhase(this.uiPanel_p, i, false);
        }

        GameObject parant = scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);
        TweenPhase(this.scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent), 0, false);
        ParticleEmitterPhase(parant, false);

        // Starts the timer compensation in UpdateState. The pause button collider is disabled so a
        // manual pause cannot overlap.
        this.cutInFlag = true;
        //bg0&bg1
        scRGS.flag = true;
        this.pauseBtn.collider.enabled = false;

        GameObject pusher_set = this.scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
        this.UISpriteAnimationPhase(pusher_set, false);
    }

    /// <summary>
    /// Pause中の進行を再開させる
    /// </summary>
    public void GameResume()
    {
        // Coins destroyed during the pause compare equal to null and are skipped. Survivors get
        // their stored velocities back after isKinematic is cleared.
        int childCount = this.listCoinInfo.Count;
        for (int i = 0; i < childCount; i++)
        {
            GameObject obj = listCoinInfo[i].obj;

            if (obj != null)
            {
                obj.rigidbody.isKinematic = false;

                obj.rigidbody.velocity = listCoinInfo[i].velocity;
                obj.rigidbody.angularVelocity = listCoinInfo[i].angular;
            }
        }

        //shooter
        this.scCreCoin.isShotOK = true;

        //特定のオペレータスキル使用中ならpauseを維持
        if (this.useOpeSkill.FuncID != 29)
        {
            // The pusher resumes, except that FuncID 29 keeps it paused until the phase is IDLE or
            // NONE.
            this.scPush.SetStatus(Push.PUSH_STATE.PUSH_RESUME);
        }
        else
        {
            if (this.nowPhase == PHASE.IDLE || this.nowPhase == PHASE.NONE)
            {
                this.scPush.SetStatus(Push.PUSH_STATE.PUSH_RESUME);
            }
        }

        // Each freeze from GamePause is reversed here. Speeds go back to 1.0f and not to any
        // earlier value.
        this.objChacker.animation["chacker_set"].speed = 1.0f;

        ParticlePhase(this.coinRoot, true);
        AnimationPhase(this.coinRoot, true);

        for (int i = 0; i < 2; i++)
        {
            this.scChucker[i].IsPause = false;

        }

        this.scRGS.isPause = false;

        for (int i = 0; i < scSkill.listEffect.Count; i++){
            GameObject arrayObj = (GameObject)scSkill.listEffect[i];

            ParticlePhase(arrayObj, true);
            AnimationPhase(arrayObj, true);
            UISpriteAnimationPhase(arrayObj, true);
        }

        // The player clips are resumed even if they were skipped during a kick, which is harmless
        // because they kept speed 1.
        this.AnimationPhase(this.scRGS.objPlayer_tex, true);
        scObjCtl.GetUseObject(GameEnum.eUseObject.p_EFF_smoke).particleEmitter.enabled = true;

        this.AnimationPhase(this.scRGS.objEnemy_tex, true);
        scObjCtl.GetUseObject(GameEnum.eUseObject.e_EFF_smoke).particleEmitter.enabled = true;

        this.ParticlePhase(this.uiPanel_p, true);

        for (int i = 0; i < 3; i++)
        {
            TweenPhase(this.uiPanel_p, i, true);
        }

        GameObject parant = scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);
        TweenPhase(this.scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent), 0, true);
        ParticleEmitterPhase(parant, true);
        cutInFlag = false;

        //bg0&bg1
        this.scRGS.flag = false;
        this.pauseBtn.collider.enabled = true;

        GameObject pusher_set = this.scObjCtl.GetUseObject(GameEnum.eUseObject.pusher_set);
        this.UISpriteAnimationPhase(pusher_set, true);
        // Background clips resume at bgAnimSpeed through BGAnimationPlay, not at the 1.0f used for
        // the other clips.
        this.scRGS.BGAnimationPlay(this.scRGS.bgAnimSpeed);

        // Re-anchors the phase clock, e.g. nowTime 1.2 at resume makes the phase count on from 1.2
        // s.
        this.phaseTime = Time.time - this.nowTime;
    }

    /// <summary>
    /// Sets every AnimationState of every Animation in obj and its children to speed 0 or 1. It
    /// does not store previous speeds.
    /// </summary>
    private void AnimationPhase(GameObject obj,bool flag)
    {
        Animation[] scAnime;
        scAnime = obj.GetComponentsInChildren<Animation>();
        foreach (Animation ani in scAnime)
        {
            foreach (AnimationState state in ani)
            {
                if (!flag)
                {
                    state.speed = 0.0f;
                }
                else
                {
                    state.speed = 1.0f;
                }
            }
        }
    }
    /// <summary>
    /// Pauses or plays every ParticleSystem under obj. Play also starts systems that were stopped
    /// before the pause.
    /// </summary>
    private void ParticlePhase(GameObject obj,bool flag)
    {
        ParticleSystem[] scPar;
        scPar = obj.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem par in scPar)
        {
            if (!flag)
            {
                par.Pause();
            }
            else
            {
                par.Play();
            }
        }
    }
    /// <summary>
    /// Turns every legacy ParticleEmitter under obj off or on.
    /// </summary>
    private void ParticleEmitterPhase(GameObject obj, bool flag)
    {
        ParticleEmitter[] scPar;
        scPar = obj.GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter par in scPar)
        {
            if (!flag)
            {
                par.enabled = false;
            }
            else
            {
                par.enabled = true;
            }
        }
    }

    /// <summary>
    /// state picks the tween kind: 0 position, 1 scale, 2 alpha. Other values do nothing.
    /// </summary>
    private void TweenPhase(GameObject obj,int state,bool flag)
    {
        switch(state)
        {
        case 0:
            TweenPosition[] scPositionTween;
            scPositionTween = obj.GetComponentsInChildren<TweenPosition>();
            foreach (TweenPosition position in scPositionTween)
            {
                position.enabled = flag;
            }
            break;
        case 1:
            TweenScale[] scScaleTween;
            scScaleTween = obj.GetComponentsInChildren<TweenScale>();
            foreach (TweenScale scale in scScaleTween)
            {
                scale.enabled = flag;
            }
            break;
        case 2:
            TweenAlpha[] scAlphaTween;
            scAlphaTween = obj.GetComponentsInChildren<TweenAlpha>();
            foreach (TweenAlpha alpha in scAlphaTween)
            {
                alpha.enabled = flag;
            }
            break;
        }
    }

    /// <summary>
    /// Disabling UISpriteAnimation components stops their frame stepping. Re-enabling continues it.
    /// </summary>
    private void UISpriteAnimationPhase(GameObject obj,bool flag)
    {
        UISpriteAnimation[] scUiSpriteAni;
        scUiSpriteAni = obj.GetComponentsInChildren<UISpriteAnimation>();
        foreach (UISpriteAnimation uisprite in scUiSpriteAni)
        {
            uisprite.enabled = flag;
        }
    }

    /// <summary>
    /// Hides the counters for the given type (1 for seconds, else coins), restarts the clock, and
    /// runs EffectClose, which also returns the phase to IDLE.
    /// </summary>
    public void EnemySkillActive(int enamyTimeType)
    {
        if (enamyTimeType == 1)
        {
            this.objCountTime.SetActive(false);
            this.objCountT.SetActive(false);
        }
        else
        {
            this.objCountCoin.SetActive(false);
            this.objCountC.SetActive(false);
        }
        phaseTime = Time.time;
        EffectClose();
    }

    /// <summary>
    /// 指定したオブジェクトを生成する
    /// </summary>
    private GameObject EffectPlayCommon(UnityEngine.GameObject objPrefab, UnityEngine.GameObject objParent, UnityEngine.Vector3 posLocal)
    {
        // Creates a copy of the prefab, puts it under the parent at posLocal, and copies the
        // prefab's localScale. Assigning transform.parent keeps world scale, so without this copy
        // the local scale would depend on the parent.
        GameObject obj;
        obj = (GameObject)UnityEngine.Object.Instantiate(objPrefab);
        obj.transform.parent = objParent.transform;
        obj.transform.localPosition = posLocal;
        //特権的に追加している
        obj.transform.localScale = objPrefab.transform.localScale;
        return obj;
    }
    /// <summary>
    /// EffectPlayCommonで生成したオブジェクトを削除
    /// </summary>
    private void EffectDeleteCommon (GameObject obj)
    {
        // Unity destroys the object at the end of the frame. Fields still hold the reference,
        // which compares equal to null afterward.
        UnityEngine.Object.Destroy(obj);
    }
    /// <summary>
    /// Spawns the obstacle-clear effect under bg_player at the given object's local position. It
    /// does not destroy that object, and it does nothing for null.
    /// </summary>
    private void DeleteEffect (GameObject posLocal)
    {
        if (posLocal != null)
        {
            GameObject bom = this.scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_ObstacleClear);
            GameObject parent = this.scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
            this.EffectPlayCommon(bom, parent, posLocal.transform.localPosition);
        }
    }
}
