/*
 * Runs a scripted tutorial on top of the main coin game as a two-level state machine. A
 * TUTORIAL_PHASE picks which explanation is active, and a SUB_STEP tracks progress inside it.
 * StartState must run first: it copies the controller references from GameState, gathers the panel
 * objects from this object's children into tutorialMenuObject, and picks a starting phase from the
 * saved tutorialFlg. Each frame, UpdateState passes control to the Step2, Step4 or Step6 handler
 * by phase range. That handler ticks coin creation while it waits for a game condition, then opens
 * the phase's panel and freezes play with Time.timeScale = 0. The panel stays in IDLE until a
 * ButtonEventNext handler changes the sub-step, usually to NEXT, after which the handler closes
 * the panel, steps to the next phase and restarts at INIT.
 */
using UnityEngine;

public class TutorialState : MonoBehaviour {
	
	#region // property
	// Scriptへの参照
	private GameState			_gameState;
	/// <summary>
	/// The update, pause and skip methods use these references, so StartState must have filled them
	/// from GameState's fields before any of those methods run.
	/// </summary>
	private CardGameState		_cardGameState;
	private RaceGameState		_raceGameState;
	private ObjectController	_objectController;
	private CoinPusherController	_coinPusherController;
	private SoundControl		_soundControll;
	private CreateCoin			_createCoin;
	private MainGameButton		_mainGameButton;
	private Skills				_skills;
	private OperaSkills			_operaSkills;
	
	// メニューの配列
	private GameObject[] tutorialMenuObject = new GameObject[(int)TUTORIAL_OBJECT.MAX];
	
	/// <summary>
	/// Names the slots of tutorialMenuObject, an array sized by MAX: one slot per explanation
	/// panel, then the BLOCK overlay and MAIN_PANEL. Each STEP value here is exactly one less than
	/// the TUTORIAL_PHASE of the same name, and GetTutorialObjectEnumType relies on that. A panel
	/// added here therefore needs a phase added at the matching position.
	/// </summary>
	public enum TUTORIAL_OBJECT
	{
		STEP2_0,
		STEP2_1,
		STEP2_2,
		STEP2_3,
		STEP2_4,
		STEP2_5,
		STEP2_6,
		STEP2_7,
		STEP2_8,
		STEP2_9,
		STEP2_10,
		STEP2_11,
		STEP2_12,
		STEP2_13,
		STEP2_14,
		STEP2_15,
		STEP2_16,
		STEP4_0,
		STEP4_1,
		STEP4_2,
		STEP4_3,
		STEP4_4,
		STEP4_5,
		STEP4_6,
		STEP4_7,
		STEP6_0,
		STEP6_1,
		STEP6_2,
		STEP6_3,
		STEP6_4,
		STEP6_5,
		STEP6_6,
		STEP6_7,
		STEP6_8,
		STEP6_9,
		STEP6_10,
		STEP6_11,
		BLOCK,
		MAIN_PANEL,
		MAX
	}
	
	// チュートリアルの大分類
	public enum TUTORIAL_PHASE
	{
		/// <summary>
		/// INIT is 0 and STEP2_0 is 1, so every STEP phase sits one above its TUTORIAL_OBJECT
		/// panel; for example STEP4_0 is 18 here and 17 there. UpdateState compares these values as
		/// integers, so the STEP2, STEP4 and STEP6 groups must stay contiguous and in this order.
		/// </summary>
		INIT = 0,
		
		STEP2_0 = INIT + 1,
		STEP2_1,
		STEP2_2,
		STEP2_3,
		STEP2_4,
		STEP2_5,
		
		STEP2_6,
		STEP2_7,
		STEP2_8,
		STEP2_9,
		STEP2_10,
		STEP2_11,
		
		STEP2_12,
		STEP2_13,
		STEP2_14,
		STEP2_15,
		STEP2_16,
		
		STEP4_0,
		STEP4_1,
		STEP4_2,
		STEP4_3,
		STEP4_4,
		STEP4_5,
		STEP4_6,
		STEP4_7,
		
		STEP6_0,
		STEP6_1,
		STEP6_2,
		STEP6_3,
		STEP6_4,
		STEP6_5,
		STEP6_6,
		STEP6_7,
		STEP6_8,
		STEP6_9,
		STEP6_10,
		STEP6_11,
		
		/// <summary>
		/// The NEXT branch of STEP6_11 advances to MAX. MAX is above STEP6_0, so UpdateState sends
		/// it to UpdateStateStep6, where no case matches and nothing more happens.
		/// </summary>
		MAX,
	}
	
	// チュートリアルのサブステップ
	public enum SUB_STEP
	{
		/// <summary>
		/// INIT starts a phase, CONDITION1 and CONDITION2 wait for game conditions, IDLE holds
		/// while a panel is shown, and NEXT closes the panel and advances. Phases that only explain
		/// handle NEXT alone. After the previous phase leaves the sub-step at INIT, such a phase
		/// does nothing until a button handler sets NEXT.
		/// </summary>
		INIT,
		IDLE,
		NEXT,
		CONDITION1,
		CONDITION2,
		MAX,
	}
	
	
	// メインゲームの現フェイズ
	private TUTORIAL_PHASE		_tutorialGamePhase;
	/// <summary>
	/// Reset to INIT whenever a phase advances. All three update handlers return at once while it
	/// is IDLE.
	/// </summary>
	private SUB_STEP			_subStep;
	
	
	
	// チュートリアルの汎用的な変数
	private Dialog 		_dialog = null;
	/// <summary>
	/// True between TutorialPause and TutorialResum. TutorialRaceSkip leaves it unchanged, so
	/// ButtoneEventSkipCancel can tell whether a tutorial panel still needs the game frozen.
	/// </summary>
	private bool		_isTutorialMenuPause = false;
	/// <summary>
	/// This class only clears and reads it. STEP6_4, STEP6_6 and STEP6_8 wait for it to become
	/// non-null and then place a panel anchor at its UI position. STEP6_6 and STEP6_8 set it to
	/// null first, so an earlier object cannot end their wait.
	/// </summary>
	public GameObject	_dropTempObject = null;
	private GameObject[]	_subObject = new GameObject[2];
	/// <summary>
	/// Shown by TutorialRaceSkip and hidden by ButtoneEventSkipCancel. It needs a window_text child
	/// that holds text_00 and text_01 labels.
	/// </summary>
	public GameObject	_skipMenu = null;
	/// <summary>
	/// Filled only in the INIT sub-step of the INIT, STEP4_0 and STEP6_0 phases, and only when an
	/// object named chacker_0_on exists. TutorialPause, TutorialResum, TutorialRaceSkip and the
	/// STEP6 phases index both entries.
	/// </summary>
	private Chucker[]	_chucker = new Chucker[2];
	/// <summary>
	/// Parent of the monster_0 to monster_4 objects that OnMonsterChange and OffMonsterChage switch
	/// on and off.
	/// </summary>
	public GameObject	_monsterChange;
	/// <summary>
	/// STEP4_4 sets this to 1 when it starts the opera skill and waits for it to reach 3. When the
	/// handler finds 2, it restarts _phaseTimer and sets 3, so the panel appears 1.8 seconds after
	/// that.
	/// </summary>
	public int			_operaSkillPhase = 0;
	/// <summary>
	/// A snapshot of total_coin_in taken when STEP2_9 starts; the phase waits until the live count
	/// is larger.
	/// </summary>
	public int			_phaseCount = 0;
	public bool			_isPhaseInit = false;
	public bool			_isNext = false;
	public bool			_isWait = false;
	public bool			_isAction = false;
	/// <summary>
	/// Holds Time.time from when the current wait began. Time.time does not advance while
	/// Time.timeScale is 0, so waits count only unpaused time. For example, a two-second wait
	/// started at 10.0 ends once Time.time passes 12.0.
	/// </summary>
	public float		_phaseTimer;
	#endregion
	
	#region // method
	// チュートリアルのメインの状態を返す
	public TUTORIAL_PHASE GetTutorilaState()
	{
		return _tutorialGamePhase;
	}
	
	// チュートリアルのメインの状態をセットする
	public void SetTutorialState( TUTORIAL_PHASE setPhase )
	{
		_tutorialGamePhase = setPhase;	
	}
	
	// チュートリアルメニューの描画列挙を返す
	public TUTORIAL_OBJECT GetTutorialObjectEnumType()
	{
		// Maps a phase to its panel slot by subtracting one: STEP2_0 (1) gives slot 0, and STEP6_0
		// (26) gives slot 25. For INIT the result is -1, which is not a panel. Closing branches
		// therefore read the index before advancing, and the INIT branch advances first so that it
		// opens slot 0.
		TUTORIAL_OBJECT tutorialObjectType = (TUTORIAL_OBJECT)((int)_tutorialGamePhase - 1);
		return tutorialObjectType;
	}
	
	// チュートリアルメニューの描画番号を返す
	public int GetTutorialObjectIntType()
	{
		return (int)GetTutorialObjectEnumType();
	}
	
	// チュートリアルメニューオブジェクトを配列に格納
	public void SetTutorialMenuObject( Transform child, string CheckName, int startIndex )
	{
		// Registers each child named CheckName_N at slot startIndex + N and hides it. For example,
		// under menu_step4 with startIndex 17 (TUTORIAL_OBJECT.STEP4_0), a child named step4_3
		// lands in slot 20. Children with another prefix are skipped, and a later child with the
		// same number replaces an earlier one.
		for( int j = 0; j < child.childCount; ++j )
		{
			Transform childChild = child.GetChild(j);
			string[] temp = childChild.name.Split('_');
			
			if( temp[0] == CheckName )
			{
				// N is the text between the first underscore and any second one, and it must parse
				// as an integer.
				int index = startIndex + int.Parse(temp[1]);
				tutorialMenuObject[index] = childChild.gameObject;
				tutorialMenuObject[index].SetActive(false);
			}
			
		}
	}
	
	/// <summary>
	/// The ButtonEventNext handlers and all the update methods change the sub-step only through
	/// this setter.
	/// </summary>
	public void		SetSubStep( SUB_STEP setStep )
	{
		_subStep = setStep;
	}
	
	/// <summary>
	/// StartState calls this first. Resetting Time.timeScale matters because TutorialPause and
	/// TutorialRaceSkip leave it at 0.
	/// </summary>
	private void TutorialStateSystemInit()
	{
		// まずはフレームレートをiPhoneと同じ30にしておく
		Application.targetFrameRate = 30;
		
		// Timeスケールをもどす
		Time.timeScale = 1;
		
		//GravityをUnityeditorと同じ数値に
		Physics.gravity = new Vector3(0, -50, 0);
	}
	
	// チュートリアル中のモンスター表示
	public void OnMonsterChange()
	{
		// Shows monster_i for each of the five card slots whose fontCardCoin value is above zero
		// and hides the rest. fontCardCoin needs at least five entries, and _monsterChange needs
		// all five children.
		for( int i = 0; i < 5; ++i )
		{
			if( _createCoin.fontCardCoin[i].Value > 0 )
			{
				_monsterChange.transform.FindChild("monster_" + i.ToString()).gameObject.SetActive(true);
			}
			else
			{
				_monsterChange.transform.FindChild("monster_" + i.ToString()).gameObject.SetActive(false);
			}
		}
	}
	
	// チュートリアル中のモンスター表示
	public void OffMonsterChage()
	{
		// Hides all five monster objects, whatever the coin values are.
		for( int i = 0; i < 5; ++i )
		{
			_monsterChange.transform.FindChild("monster_" + i.ToString()).gameObject.SetActive(false);
		}
	}
	
	// Use this for initialization
	public void StartState()
	{
		// Must run before UpdateState, because the update methods use the references, panel slots
		// and starting phase set here.
		TutorialStateSystemInit();
		
		// GameState on the object named ScriptObject holds the other controllers, so the rest are
		// copied from its fields instead of being looked up one by one.
		_gameState      = GameObject.Find("ScriptObject").GetComponent<GameState>();
		_coinPusherController= _gameState.scCPC;
		_createCoin     = _gameState.scCreCoin;
		_soundControll  = _gameState.scSound;
		_objectController = _gameState.scObjCtl;
		_skills           = _gameState.scSkill;
		_operaSkills      = _gameState.scOpeSkill;
		_mainGameButton   = _gameState.scMGB;
		_cardGameState    = _gameState.scCGS;
		_raceGameState    = _gameState.scRGS;
		
		// MAIN_PANEL is found by its global name, not among this object's children.
		tutorialMenuObject[(int)TUTORIAL_OBJECT.MAIN_PANEL] = GameObject.Find ("TUTORIAL_MAINpanel");
		
		// チュートリアルの子オブジェクトである、チュートリアルメニューオブジェクトの初期設定
		for( int i = 0, childCount = base.transform.childCount; i < childCount; ++i )
		{
			// A child named menu_stepN holds that block's panels, and the second part of its name
			// is also the panels' name prefix. For example, menu_step6 registers its children
			// step6_0 and onward from slot 25. menu_skip is only hidden and bk_black becomes the
			// BLOCK overlay; button_skip and any other name are left alone.
			Transform child = base.transform.GetChild(i);
			string[] temp = child.name.Split('_');
			
			if( temp[0] == "menu" )
			{
				switch( temp[1] )
				{
				case "step2" :	SetTutorialMenuObject( child, temp[1], (int)TUTORIAL_OBJECT.STEP2_0 ); break;
				case "step4" :	SetTutorialMenuObject( child, temp[1], (int)TUTORIAL_OBJECT.STEP4_0 ); break;
				case "step6" :	SetTutorialMenuObject( child, temp[1], (int)TUTORIAL_OBJECT.STEP6_0 ); break;
				case "skip"  :	child.gameObject.SetActive(false); break;
				}
			}
			else
			{
				switch( child.name )
				{
				case "button_skip": break;
				case "bk_black": 
					tutorialMenuObject[(int)TUTORIAL_OBJECT.BLOCK] = child.gameObject;
					tutorialMenuObject[(int)TUTORIAL_OBJECT.BLOCK].SetActive(false);
					break;
				}
			}
		}
		
		// 衝撃防止
		tutorialMenuObject[(int)TUTORIAL_OBJECT.BLOCK].SetActive(false);
		
		// The saved flag picks the starting block: 4 starts at INIT, 10 at STEP4_0 and 16 at
		// STEP6_0. These are each one below the values 5, 11 and 17 that the end of each block and
		// ButtoneEventSkipOk save. 100 and any other value leave the phase unchanged, which is
		// INIT if nothing has set it.
		switch(  Share.get().save.tutorialFlg )
		{
		case 100:
			break;
		case 4:
			SetTutorialState( TUTORIAL_PHASE.INIT);
			break;
		case 10:
			SetTutorialState( TUTORIAL_PHASE.STEP4_0);
			break;
		case 16:
			SetTutorialState( TUTORIAL_PHASE.STEP6_0);
			break;
		}
	}
	
	// Update is called once per frame
	public void UpdateState()
	{
		// Dispatches by integer range. Values below STEP4_0, INIT included, go to Step2; values
		// from STEP4_0 up to STEP6_0 go to Step4; STEP6_0 and above, MAX included, go to Step6.
		if( (int)_tutorialGamePhase < (int)TUTORIAL_PHASE.STEP4_0 )
		{
			UpdateStateStep2();
		}
		else if( (int)TUTORIAL_PHASE.STEP4_0 <= (int)_tutorialGamePhase && (int)_tutorialGamePhase < (int)TUTORIAL_PHASE.STEP6_0 )
		{
			UpdateStateStep4();
		}
		else if( (int)TUTORIAL_PHASE.STEP6_0 <= (int)_tutorialGamePhase )
		{
			UpdateStateStep6();
		}		
	}
	
	private void UpdateStateStep2()
	{
		// IDLE means a panel is up and waiting for its button, so no phase logic runs.
		if( _subStep == SUB_STEP.IDLE )
		{
			return;
		}
		
		switch( _tutorialGamePhase )
		{
		case TUTORIAL_PHASE.INIT: // やり方説明
			// Looks up both chuckers, which TutorialPause needs, and starts a two-second wait
			// before the first panel opens.
			if( _subStep == SUB_STEP.INIT )
			{
				if (GameObject.Find("chacker_0_on") != null)
				{
					_chucker[0] = GameObject.Find("chacker_0_on").GetComponent<Chucker>();	
					_chucker[1] = GameObject.Find("chacker_1_on").GetComponent<Chucker>();	
				}
				_phaseTimer = Time.time;
				_gameState.SetGamePhase(GameState.GAME_PHASE.INIT);
				SetSubStep(SUB_STEP.NEXT);
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				// After two seconds, the phase is advanced before the index is read, so the panel
				// opened is slot 0 (STEP2_0) and not -1. The pause, BGM and card selection follow
				// while that panel is up.
				if( _phaseTimer < (Time.time - 2.0f) )
				{	
					SetTutorialState(_tutorialGamePhase + 1);
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					TutorialPause();
					_soundControll.SoundPlayBGM( SoundControl.SOUND_LIST_BGM.BGM_004, 0);
					_cardGameState.CardSelect(Share.get().param.mainGame.selectIndexP);
					SetSubStep(SUB_STEP.INIT);
				}
			}
			break;
			
		case TUTORIAL_PHASE.STEP2_0: // コインボーナスについての説明
			// Explanation-only phase: the previous phase left the sub-step at INIT, which no
			// branch here handles, so it waits for a button to set NEXT. The current panel's index
			// is read before the phase advances, so SetTutorialMenu closes this panel and opens
			// the following one.
			if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_1: // 敵に攻撃するには説明
			if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				// Play resumes here, so the timed wait in STEP2_2 starts counting right away.
				TutorialResum();
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_2:
			// 手動でコインを発生させて、落としてみる
			if( _subStep == SUB_STEP.INIT )
			{
				// Lets the player shoot coins for two seconds of unpaused time, ticking CreateCoin
				// each frame. It then moves to NEXT by itself, without a button.
				_phaseTimer = Time.time;
				SetSubStep(SUB_STEP.CONDITION1);
				_createCoin.isShotOK = true;
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				if( _phaseTimer < (Time.time - 2.0f) )
				{
					SetSubStep(SUB_STEP.NEXT);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			// のこりの時間説明
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				// Moves the next panel's step2_3_anchor sideways to the shooter's position
				// converted to UI space, keeping the anchor's own height and depth.
				Transform anchor = tutorialMenuObject[tempIndex + 1].transform.FindChild("step2_3_anchor");
				Vector3 pos = anchor.position;
				pos.x = _gameState.GetMainToUIPositon(_createCoin.objShooterRoot.transform.position).x;
				anchor.position = pos;
				// Pauses again because STEP2_3 only explains and waits for its button.
				TutorialPause();
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_3:
			// チュートリアルメニューを閉じ、操作の再開
			if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				// Closes the panel without opening another one; STEP2_4 opens its own panel once
				// its condition is met.
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_4:
			if( _subStep == SUB_STEP.INIT )
			{
				// STEP2_4 ends its wait when the player has covered more than a third of
				// TotalRaceDistance, when card 0's coin value has run out, or after 59.9 seconds
				// of unpaused time. For example, with a race of 900, the first test passes beyond
				// 300.
				_phaseTimer = Time.time;
				_createCoin.isShotOK = true;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// コインと敵がぶつかる
				if(  _raceGameState.PlayerDistance > _raceGameState.TotalRaceDistance / 3 || _createCoin.fontCardCoin[0].Value <= 0 || _phaseTimer + 59.9f < Time.time )
				{
					// If the value is still positive, the whole remaining amount is passed to
					// SetDownLife for slot 0 before the panel opens.
					if( _createCoin.fontCardCoin[0].Value > 0 )
					{
						_createCoin.SetDownLife(0, _createCoin.fontCardCoin[0].Value);
					}
					
					int tempIndex = GetTutorialObjectIntType();
					// Opens the current phase's panel without advancing; the phase moves on only
					// after the button sets NEXT.
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					// 操作等の一時停止
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_5: // ライフについての説明
			if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_6: // スキルでダメージを与えられる説明
			if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_7: // スキルの値についての説明
			if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_8:
			// 自動的に、スキルを使用する
			if( _subStep == SUB_STEP.CONDITION1 )
			{
				// In this phase, ButtonEventNextStep2 sets CONDITION1 instead of NEXT. The first
				// press selects the card named p_card1_texture, and the next frame runs NEXT,
				// which closes the panel and resumes play.
				CardScript cardScript = GameObject.Find ("p_card1_texture").GetComponent<CardScript>();
				cardScript.SelectCard();
				SetSubStep(SUB_STEP.NEXT);
			}
			// チュートリアルメニューを閉じ、操作の再開
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_9:
			if( _subStep == SUB_STEP.INIT )
			{
				_phaseTimer   = Time.time;
				// Starts a wait with no time limit that ends once total_coin_in rises above this
				// snapshot.
				_phaseCount   = _coinPusherController.total_coin_in;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// コイン投入数が増えるまで
				if( _phaseCount < _coinPusherController.total_coin_in )
				{
					SetSubStep(SUB_STEP.CONDITION2);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.CONDITION2 )
			{
				// Runs on the frame after the count rose. It moves the panel's hand01 marker to
				// the shooter's horizontal UI position, then pauses.
				int tempIndex = GetTutorialObjectIntType();
				SetActiveTutorialMenu((int)GetTutorialObjectIntType());
				Transform anchor = tutorialMenuObject[tempIndex].transform.FindChild("hand01");
				Vector3 pos = anchor.position;
				pos.x = _gameState.GetMainToUIPositon(_createCoin.objShooterRoot.transform.position).x;
				anchor.position = pos;

				// 操作等の一時停止
				TutorialPause();
				SetSubStep(SUB_STEP.IDLE);
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_10: // スキル説明
			if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_11: // クリック説明
			if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_12:
			// 敵がふたり出てくる
			if( _subStep == SUB_STEP.INIT )
			{
				// STEP2_12 waits with no time limit until the player is beyond two thirds of the
				// race or card 1's coin value runs out; for a race of 900, that is beyond 600.
				// Enemy card 2 is then set, any value left in slot 1 is passed to SetDownLife, and
				// a 1.5-second wait runs before the panel opens.
				_phaseTimer   = Time.time;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// 敵を倒すか、時間が経つまで
				if( _raceGameState.PlayerDistance > _raceGameState.TotalRaceDistance * 2 / 3 || _createCoin.fontCardCoin[1].Value <= 0 )
				{
					// 敵２を出現
					_cardGameState.SetEnemyCard(2, false);
					if( _createCoin.fontCardCoin[1].Value > 0 )
					{
						_createCoin.SetDownLife( 1, _createCoin.fontCardCoin[1].Value );
					}
					_phaseTimer = Time.time;
					SetSubStep(SUB_STEP.CONDITION2);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.CONDITION2 )
			{
				if( _phaseTimer < (Time.time - 1.5f) )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					// The sub-step moves to IDLE, so the panel is shown once and waits until the
					// button sets NEXT.
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_13: // パーティーシステム説明
			if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetTutorialMenu(tempIndex, tempIndex + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_14:
			// 自動的にスキルを出す
			if( _subStep == SUB_STEP.CONDITION1 )
			{
				// Same two-press pattern as STEP2_8, using the card named p_card3_texture.
				CardScript cardScript = GameObject.Find ("p_card3_texture").GetComponent<CardScript>();
				cardScript.SelectCard();
				SetSubStep(SUB_STEP.NEXT);
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP2_15:
			// 紙面通りの説明だけなので、過程を省く
			if( _subStep == SUB_STEP.INIT )
			{
				// After one second of play, the panel opens and the sub-step is set to CONDITION2.
				// No branch here handles CONDITION2, so the phase waits for the button just as
				// IDLE would.
				_phaseTimer = Time.time;
				_createCoin.isShotOK = true;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				if( _phaseTimer < (Time.time - 1.0f) )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					TutorialPause();
					SetSubStep(SUB_STEP.CONDITION2);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetTutorialState(_tutorialGamePhase + 1);
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetSubStep(SUB_STEP.INIT);
			}
			break;
			
		case TUTORIAL_PHASE.STEP2_16: // コインを操作する
			// コインを自動的に、投入
			if( _subStep == SUB_STEP.INIT )
			{
				_createCoin.isShotOK = true;		
				// Saves flag 5, the value ButtoneEventSkipOk also writes when skipping from flag
				// 4. CONDITION1 only ticks coin creation and no branch leaves it, so the tutorial
				// stays in this phase.
				SetSubStep(SUB_STEP.CONDITION1);
				Share.get().save.tutorialFlg = 5;
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				_createCoin.UpdateState();
			}
			break;
		}
	}
	
	private void UpdateStateStep4()
	{
		if( _subStep == SUB_STEP.IDLE )
		{
			return;
		}
		switch ( _tutorialGamePhase )
		{
		case TUTORIAL_PHASE.INIT: // チェッカーをとることについての説明
			break;
		
		case TUTORIAL_PHASE.STEP4_0: // チャンス演出の説明
			// Like the INIT phase, it looks up the chuckers and resets the game phase. It then
			// ticks coin creation until mainGame.coin in Share is above zero.
			if( _subStep == SUB_STEP.INIT )
			{
				if (GameObject.Find("chacker_0_on") != null)
				{
					_chucker[0] = GameObject.Find("chacker_0_on").GetComponent<Chucker>();	
					_chucker[1] = GameObject.Find("chacker_1_on").GetComponent<Chucker>();	
				}
				
				_phaseTimer = Time.time;
				_gameState.SetGamePhase(GameState.GAME_PHASE.INIT);
				SetSubStep( SUB_STEP.CONDITION1 );
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// チェッカー１を取ったら
				if( Share.get().param.mainGame.coin > 0 )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					TutorialPause();
					_soundControll.SoundPlayBGM( SoundControl.SOUND_LIST_BGM.BGM_004, 0);
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			// ２の説明
			else if( _subStep == SUB_STEP.NEXT )
			{
				// Closes the panel but leaves the game paused. STEP4_1 opens its panel straight
				// away in its INIT branch, and only its NEXT branch resumes play.
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep( SUB_STEP.INIT );
			}
			break;
			
		case TUTORIAL_PHASE.STEP4_1: // チャッカーについての説明
			if( _subStep == SUB_STEP.INIT )
			{
				// Opens the panel without calling TutorialPause, because the pause from STEP4_0 is
				// still in effect.
				int tempIndex = GetTutorialObjectIntType();
				SetActiveTutorialMenu((int)GetTutorialObjectIntType());
				SetSubStep(SUB_STEP.IDLE);
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep( SUB_STEP.INIT );
			}
			break;
		case TUTORIAL_PHASE.STEP4_2: // ゲージについての説明
			if( _subStep == SUB_STEP.INIT )
			{
				// Waits until skill button 3 reports active. The NEXT branch then closes the panel
				// and calls UseSkillButton(3) before resuming.
				_createCoin.isShotOK = true;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// ゲージが１目盛分たまったら
				if( _mainGameButton.GetSkillButtonActive(3) )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				_mainGameButton.UseSkillButton(3);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep( SUB_STEP.INIT );
			}
			break;
		case TUTORIAL_PHASE.STEP4_3:
			if( _subStep == SUB_STEP.INIT )
			{
				// Two seconds of unpaused play, then the panel opens.
				_createCoin.isShotOK = true;
				_phaseTimer = Time.time;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// 時間が経つまで
				if( _phaseTimer < (Time.time - 2.0f) )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP4_4: // スキルの説明
			if( _subStep == SUB_STEP.INIT )
			{
				// Once the player is beyond a third of the race, the opera skill is set to IDLE
				// and SkillExecute(4) is called. _phaseTimer is not reset at that point. The panel
				// also needs _operaSkillPhase to reach 3, and that step restarts the timer.
				_createCoin.isShotOK = true;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				if( _raceGameState.PlayerDistance > _raceGameState.TotalRaceDistance / 3 )
				{
					int OpeNo = 0;
					{
						for( int i = 0; i < 3; ++i )
						{
							if( _coinPusherController.operaSkillIDs[i] != 0 )
							{
								OpeNo = _coinPusherController.operaSkillIDs[i];
								break;
							}
						}
					}

					_operaSkills.nowPhase = OperaSkills.PHASE.IDLE;
					_operaSkills.SkillExecute(4);
					_operaSkillPhase = 1;
					SetSubStep(SUB_STEP.CONDITION2);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.CONDITION2 )
			{
				// オペレーションスキルの説明を全部終了するまで
				if( _phaseTimer < (Time.time - 1.8f) && _operaSkillPhase == 3 )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					// This class never writes 2. When the field holds 2, the timer restarts and
					// the value moves to 3, so the test above opens the panel 1.8 seconds later.
					// The opera skill and coin creation are both ticked meanwhile.
					if( _operaSkillPhase == 2 )
					{
						_phaseTimer = Time.time;
						_operaSkillPhase = 3;
					}
					_operaSkills.UpdateState();
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				// No resume here: STEP4_5 shows its panel while the game is still paused, and play
				// resumes in its NEXT branch.
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		
		case TUTORIAL_PHASE.STEP4_5: //得点倍増の説明
			if( _subStep == SUB_STEP.INIT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetActiveTutorialMenu((int)GetTutorialObjectIntType());
				SetSubStep(SUB_STEP.IDLE);
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep( SUB_STEP.INIT );
			}
			break;
		
		case TUTORIAL_PHASE.STEP4_6: // ボール拡大のスキルを使う
			if( _subStep == SUB_STEP.INIT )
			{
				// Calls UpdateSkillGauge(1, 100), then waits for skill button 1 to become active.
				// This wait does not tick coin creation.
				_skills.UpdateSkillGauge(1, 100);
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				if( _mainGameButton.GetSkillButtonActive(1) )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				// Looks up the skill of player card 1 so its argument1 can be swapped for the
				// single UseSkillButton call below. Anything that reads argument1 after that call
				// sees the restored value again.
				int skillNo = _cardGameState.PlayerCards[1].SkillID;
				int tempValue = _skills.gSkillDataTables[skillNo].argument1;
				// The skill's argument1 is forced to 100 just for this use, then put back from tempValue.
				_skills.gSkillDataTables[skillNo].argument1 = 100; // 衝撃防止でHPを0にする
				_mainGameButton.UseSkillButton(1);
				_skills.gSkillDataTables[skillNo].argument1 = tempValue;
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep( SUB_STEP.INIT );
			}
			break;
		case TUTORIAL_PHASE.STEP4_7: // ゲージをためて、次へあしたの説明
			if( _subStep == SUB_STEP.INIT )
			{
				//自動的にコインを投入する
				_createCoin.isShotOK = true;
				// Saves flag 11. CONDITION1 keeps ticking coin, skill and opera-skill updates with
				// no way out, and the NEXT branch is empty, so the tutorial stays in this phase.
				SetSubStep(SUB_STEP.CONDITION1);
				Share.get().save.tutorialFlg = 11;
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				_createCoin.UpdateState();
				_skills.UpdateState();
				_operaSkills.UpdateState();
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
			}
			break;
		}
	}
	private void UpdateStateStep6()
	{
		if( _subStep == SUB_STEP.IDLE )
		{
			return;
		}
		
		switch (_tutorialGamePhase )
		{
		case TUTORIAL_PHASE.INIT: // チェッカーをとることについての説明
			break;
		
		case TUTORIAL_PHASE.STEP6_0: // ルーレットチャッカー説明
			if( _subStep == SUB_STEP.INIT )
			{
				// Starts the same way as STEP4_0, but waits until mainGame.chucker in Share is
				// above zero. The chucker lookup here is what STEP6_1 to STEP6_3 rely on.
				if (GameObject.Find("chacker_0_on") != null)
				{
					_chucker[0] = GameObject.Find("chacker_0_on").GetComponent<Chucker>();	
					_chucker[1] = GameObject.Find("chacker_1_on").GetComponent<Chucker>();	
				}
				
				_phaseTimer = Time.time;
				_gameState.SetGamePhase(GameState.GAME_PHASE.INIT);
				SetSubStep( SUB_STEP.CONDITION1 );
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// チェッカー２を取ったら
				if( Share.get().param.mainGame.chucker > 0 )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					TutorialPause();
					_soundControll.SoundPlayBGM( SoundControl.SOUND_LIST_BGM.BGM_004, 0);
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				// No resume here: STEP6_1 opens its panel during the same pause.
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep( SUB_STEP.INIT );
			}
			break;
		case TUTORIAL_PHASE.STEP6_1: // ルーレットチャッカーの説明
			if( _subStep == SUB_STEP.INIT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetActiveTutorialMenu((int)GetTutorialObjectIntType());
				GameObject	chackerLeft = _objectController.GetUseObject(GameEnum.eUseObject.pusher_set);
				// Places edge0 and hand00 over the left chucker and edge1 and hand01 over the
				// right one. Each chucker's world position is converted to UI space, and only x
				// changes.
				Transform	leftEdge    = tutorialMenuObject[(int)tempIndex].transform.FindChild("edge0");
				Transform	leftHand    = tutorialMenuObject[(int)tempIndex].transform.FindChild("hand00");
				Vector3		leftPos     = _gameState.GetMainToUIPositon(_chucker[0].gameObject.transform.position);
				leftEdge.transform.position = new Vector3(leftPos.x, leftEdge.transform.position.y, leftEdge.transform.position.z);
				leftHand.transform.position = new Vector3(leftPos.x, leftHand.transform.position.y, leftHand.transform.position.z);
				
				Transform	rightEdge    = tutorialMenuObject[(int)tempIndex].transform.FindChild("edge1");
				Transform	rightHand    = tutorialMenuObject[(int)tempIndex].transform.FindChild("hand01");
				Vector3		rightPos     = _gameState.GetMainToUIPositon(_chucker[1].gameObject.transform.position);
				rightEdge.transform.position = new Vector3(rightPos.x, rightEdge.transform.position.y, rightEdge.transform.position.z);
				rightHand.transform.position = new Vector3(rightPos.x, rightHand.transform.position.y, rightHand.transform.position.z);
				SetSubStep(SUB_STEP.IDLE);
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep( SUB_STEP.INIT );
			}
			break;
			
		case TUTORIAL_PHASE.STEP6_2: // ルーレットチャッカーの説明
			if( _subStep == SUB_STEP.INIT )
			{
				_phaseTimer = Time.time;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// Waits until the left chucker's local x is at least -215 or the right chucker's
				// local x is at most 215.
				GameObject chackerLeft  = _objectController.GetUseObject(GameEnum.eUseObject.chacker_0);
				GameObject chackerRight = _objectController.GetUseObject(GameEnum.eUseObject.chacker_1);
				
				// キャラクター同士が離れたら
				if( chackerLeft.transform.localPosition.x >= -215 || chackerRight.transform.localPosition.x <= 215 )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					
					// When both are in range, the left test wins, so only the left chucker gets
					// the markers and CUBE_01. For example, with the left at -200 and the right at
					// 210 both pass, and the left is used.
					Transform edge = tutorialMenuObject[(int)tempIndex].transform.FindChild("edge");
					Transform hand = tutorialMenuObject[(int)tempIndex].transform.FindChild("hand");
					
					// 左のキャラクター
					if( chackerLeft.transform.localPosition.x >= -215 )
					{
						edge.localPosition = new Vector3(chackerLeft.transform.localPosition.x, edge.localPosition.y, edge.localPosition.z);
						hand.localPosition = new Vector3(chackerLeft.transform.localPosition.x, hand.localPosition.y, hand.localPosition.z);
						_chucker[0].ChuckerElement = RACE_DETAIL_DATA.CHACKER.CUBE_01;
					}
					// 右のキャラクター
					else if( chackerRight.transform.localPosition.x <= 215 )
					{
						edge.localPosition = new Vector3(chackerRight.transform.localPosition.x, edge.localPosition.y, edge.localPosition.z);
						hand.localPosition = new Vector3(chackerRight.transform.localPosition.x, hand.localPosition.y, hand.localPosition.z);
						_chucker[1].ChuckerElement = RACE_DETAIL_DATA.CHACKER.CUBE_01;
					}
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep( SUB_STEP.INIT );
			}
			break;
			
		case TUTORIAL_PHASE.STEP6_3: // 強制発動メニュー説明
			if( _subStep == SUB_STEP.INIT )
			{
				_phaseTimer = Time.time;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// Waits until either chucker's roulette reports STOP. The markers go to the left
				// chucker if it is stopped and at or right of -215, otherwise to the right one
				// under the mirrored test. If neither passes, the markers keep their previous
				// position.
				if( _chucker[0].RouletteState == Chucker.ROULETTE_ANIM.STOP || _chucker[1].RouletteState == Chucker.ROULETTE_ANIM.STOP )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					
					// チャッカーを止めた位置に、矢印を移動
					GameObject chackerLeft  = _objectController.GetUseObject(GameEnum.eUseObject.chacker_0);
					GameObject chackerRight = _objectController.GetUseObject(GameEnum.eUseObject.chacker_1);
					
					Transform edge = tutorialMenuObject[(int)tempIndex].transform.FindChild("edge");
					Transform hand = tutorialMenuObject[(int)tempIndex].transform.FindChild("hand");
					
					// 左のキャラクター
					if( chackerLeft.transform.localPosition.x >= -215 &&  _chucker[0].RouletteState == Chucker.ROULETTE_ANIM.STOP )
					{
						edge.localPosition = new Vector3(chackerLeft.transform.localPosition.x, edge.localPosition.y, edge.localPosition.z);
						hand.localPosition = new Vector3(chackerLeft.transform.localPosition.x, hand.localPosition.y, hand.localPosition.z);
					}
					// 右のキャラクター
					else if( chackerRight.transform.localPosition.x <= 215 && _chucker[1].RouletteState == Chucker.ROULETTE_ANIM.STOP )
					{
						edge.localPosition = new Vector3(chackerRight.transform.localPosition.x, edge.localPosition.y, edge.localPosition.z);
						hand.localPosition = new Vector3(chackerRight.transform.localPosition.x, hand.localPosition.y, hand.localPosition.z);
					}
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep( SUB_STEP.INIT );
			}
			break;
			
		case TUTORIAL_PHASE.STEP6_4: // ルーレット完了についての説明
			if( _subStep == SUB_STEP.INIT )
			{
				// Waits at least 0.8 seconds and until _dropTempObject is set. It then puts
				// step6_4_anchor at that object's UI x and y, keeping the anchor's z.
				_phaseTimer = Time.time;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// ルーレットが終了し、マイナスのオアイテムが出てくるまで
				if( _phaseTimer < (Time.time - 0.8f) && _dropTempObject != null )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					Transform anchor = tutorialMenuObject[tempIndex].transform.FindChild("step6_4_anchor");
					Vector3 pos = _gameState.GetMainToUIPositon(_dropTempObject.transform.position);
					anchor.transform.position = new Vector3(pos.x, pos.y, anchor.transform.position.z);
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				// No resume here: STEP6_5 opens while the game is still paused and resumes after
				// its button.
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP6_5: // 他のキャラクターの状態の説明
			if( _subStep == SUB_STEP.INIT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetActiveTutorialMenu((int)GetTutorialObjectIntType());
				SetSubStep(SUB_STEP.IDLE);
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep( SUB_STEP.INIT );
			}
			break;
		
		case TUTORIAL_PHASE.STEP6_6: // 得点倍増の開始
			if( _subStep == SUB_STEP.INIT )
			{
				_phaseTimer = Time.time;
				// Clears the drop object so the wait below needs it to be set again, and adds an
				// entry of 0 to SkillSphereCnt.
				_dropTempObject = null;
				_coinPusherController.SkillSphereCnt.Add(0);
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// 得点倍増が出終わったら
				if( _phaseTimer < (Time.time - 0.8f) && _dropTempObject != null )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					Transform anchor = tutorialMenuObject[tempIndex].transform.FindChild("step6_6_anchor");
					Vector3 pos = _gameState.GetMainToUIPositon(_dropTempObject.transform.position);
					anchor.transform.position = new Vector3(pos.x, pos.y, anchor.transform.position.z);
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP6_7: // 得点倍増の開始２
			if( _subStep == SUB_STEP.INIT )
			{
				_createCoin.isShotOK = true;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// Waits until total_skill_out is above zero, then another 0.8 seconds before the
				// panel opens.
				if( _coinPusherController.total_skill_out > 0 )
				{
					// 得点倍増が作用しはじめたら
					_phaseTimer = Time.time;
					SetSubStep(SUB_STEP.CONDITION2);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.CONDITION2 )
			{
				if( _phaseTimer < (Time.time - 0.8f) )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP6_8: // 残りライフのキーアイテムが出現
			if( _subStep == SUB_STEP.INIT )
			{
				_phaseTimer = Time.time;
				_createCoin.isShotOK = true;
				_dropTempObject = null;
				// Increments ChuckerKeyCnt and calls MakeKeyItem, then waits for the drop object
				// the same way as STEP6_4, using step6_8_anchor.
				_coinPusherController.ChuckerKeyCnt++;
				_coinPusherController.MakeKeyItem();
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				if( _phaseTimer < (Time.time - 0.8f) && _dropTempObject != null )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					Transform anchor = tutorialMenuObject[tempIndex].transform.FindChild("step6_8_anchor");
					Vector3 pos = _gameState.GetMainToUIPositon(_dropTempObject.transform.position);
					anchor.transform.position = new Vector3(pos.x, pos.y, anchor.transform.position.z);
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		
		case TUTORIAL_PHASE.STEP6_9: // フィーバースキルの説明
			if( _subStep == SUB_STEP.INIT )
			{
				// Waits until total_fever_out is above zero, then 0.8 seconds more. The panel's
				// anchor takes only the x of the ShooterSetCard object in UI space.
				_phaseTimer = Time.time;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// フィーバースキルが作用しはじめたら
				if( _coinPusherController.total_fever_out > 0 )
				{
					_phaseTimer = Time.time;
					SetSubStep(SUB_STEP.CONDITION2);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.CONDITION2 )
			{
				// メインメニューを無効化し、操作class手前のオブジェクトに手順表示をもたせる
				if( _phaseTimer < (Time.time - 0.8f) )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					GameObject shootCard =	_objectController.GetUseObject(GameEnum.eUseObject.ShooterSetCard);
					Transform anchor     = tutorialMenuObject[tempIndex].transform.FindChild("step6_9_anchor");
					Vector3 pos          = _gameState.GetMainToUIPositon(shootCard.transform.position);
					anchor.transform.position = new Vector3(pos.x, anchor.transform.position.y, anchor.transform.position.z);
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				// No resume here: STEP6_10 shows its panel during the same pause.
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		case TUTORIAL_PHASE.STEP6_10: // 残りライフの説明
			if( _subStep == SUB_STEP.INIT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetActiveTutorialMenu((int)GetTutorialObjectIntType());
				SetSubStep(SUB_STEP.IDLE);
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		
		case TUTORIAL_PHASE.STEP6_11: // 最後の説明
			if( _subStep == SUB_STEP.INIT )
			{
				//自動的にコインを投入する
				_createCoin.isShotOK = true;
				SetSubStep(SUB_STEP.CONDITION1);
			}
			else if( _subStep == SUB_STEP.CONDITION1 )
			{
				// Waits until GameState is in GAME_CLEAR at sub-phase PHASE_05, then shows the
				// last panel and saves flag 17.
				if( _gameState.GamePhase == GameState.GAME_PHASE.GAME_CLEAR && _gameState.SubPhase == GameState.SUB_PHASE.PHASE_05 )
				{
					int tempIndex = GetTutorialObjectIntType();
					SetActiveTutorialMenu((int)GetTutorialObjectIntType());
					TutorialPause();
					SetSubStep(SUB_STEP.IDLE);
					Share.get().save.tutorialFlg = 17;
				}
				else
				{
					_createCoin.UpdateState();
				}
			}
			else if( _subStep == SUB_STEP.NEXT )
			{
				int tempIndex = GetTutorialObjectIntType();
				SetCloseTutorialMenu(tempIndex);
				TutorialResum();
				SetTutorialState(_tutorialGamePhase + 1);
				SetSubStep(SUB_STEP.INIT);
			}
			break;
		}
	}
	
	private void ButtonEventNextStep2()
	{
		// Button handler for the first block. In STEP2_8 and STEP2_14 it sets CONDITION1 so that
		// the card is selected first; in every other phase it sets NEXT, which also takes a phase
		// out of IDLE.
		switch( _tutorialGamePhase )
		{
		case TUTORIAL_PHASE.STEP2_8: // 自動的に、スキルを使用する
		case TUTORIAL_PHASE.STEP2_14:
			SetSubStep(SUB_STEP.CONDITION1);
			break;
		default:
			SetSubStep(SUB_STEP.NEXT);
			break;
		}
	}
	
	private void ButtonEventNextStep4()
	{
		// The second block has no special cases, so any press sets NEXT; the third block's handler
		// does the same.
		switch( _tutorialGamePhase )
		{
		default:
			SetSubStep(SUB_STEP.NEXT);
			break;
		}
	}
	
	private void ButtonEventNextStep6()
	{
		switch( _tutorialGamePhase )
		{
		default:
			SetSubStep(SUB_STEP.NEXT);
			break;
		}
	}
	
	
	// チュートリアルメニューの設定
	private void SetTutorialMenu( int closeMenuIndex, int activeMenuIndex )
	{
		// Closing runs before opening, so the BLOCK overlay that SetCloseTutorialMenu hides is
		// shown again by SetActiveTutorialMenu.
		SetCloseTutorialMenu(closeMenuIndex);
		SetActiveTutorialMenu(activeMenuIndex);
	}
	
	// チュートリアルメニューの終了
	private void SetCloseTutorialMenu( int closeMenuIndex )
	{
		tutorialMenuObject[(int)TUTORIAL_OBJECT.BLOCK].SetActive(false);
		tutorialMenuObject[closeMenuIndex].SetActive(false);
	}
	
	// チュートリアルメニューの開始
	private void SetActiveTutorialMenu( int activeMenuIndex )
	{
		// The BLOCK overlay is shown together with every panel. It is hidden again when a panel
		// is closed.
		tutorialMenuObject[(int)TUTORIAL_OBJECT.BLOCK].SetActive(true);
		tutorialMenuObject[activeMenuIndex].SetActive(true);
		// Adds a BoxCollider centred at (0, 80, 10) with size 530 x 220 x 1 to the panel, then
		// fills in the panel's texts.
		BoxCollider col = tutorialMenuObject[activeMenuIndex].AddComponent<BoxCollider>();
		col.center     = new Vector3(0.0f, 80.0f, 10.0f );
		col.size	   = new Vector3(530.0f, 220.0f, 1.0f );
		SetTutorialText(activeMenuIndex);
	}
	
	// チュートリアルメニューのテキスト設定
	private void SetTutorialText( int objectIndex )
	{
		// フレーム属性のテキスト設定
		Transform textUI = tutorialMenuObject[objectIndex].transform.FindChild("window_text");
		
		// text_00が存在したら、Windowのテキスト１を設定
		if( textUI.FindChild("text_00") != null )
		{
			// Keys are built from the panel object's name. For example, panel step2_3 reads
			// step2_3_text_00, step2_3_text_01 and step2_3_text_02 from the data table, but only
			// for labels that exist.
			string name0 = tutorialMenuObject[objectIndex].name + "_text_00";
			textUI.FindChild("text_00").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(name0);
		}
		// text_01が存在したら、Windowのテキスト２を設定
		if( textUI.FindChild("text_01") != null )
		{
			string name1 = tutorialMenuObject[objectIndex].name + "_text_01";
			textUI.FindChild("text_01").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(name1);
		}
		// text_02が存在したら、Windowのテキスト３を設定
		if( textUI.FindChild("text_02") != null )
		{
			string name2 = tutorialMenuObject[objectIndex].name + "_text_02";
			textUI.FindChild("text_02").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(name2);
		}
	}
	
	// チュートリアル中の一時停止
	private void TutorialPause()
	{
		// Freezes scaled time and physics through Time.timeScale and sets the pause flags of both
		// chuckers and the race. Both _chucker entries must already be set.
		Time.timeScale = 0;
		for( int i = 0; i < 2; ++i )
		{
			_chucker[i].IsPause = true;
		}
		_raceGameState.isPause = true;
		_isTutorialMenuPause = true;
	}
	
	// チュートリアル中の一時停止の解除
	private void TutorialResum()
	{
		// Undoes each step of TutorialPause, including clearing _isTutorialMenuPause.
		Time.timeScale = 1;
		for( int i = 0; i < 2; ++i )
		{
			_chucker[i].IsPause = false;
		}
		_raceGameState.isPause = false;
		_isTutorialMenuPause = false;
	}
	
	// チュートリアル中の一時停止
	private void TutorialRaceSkip()
	{
		// Freezes the game like TutorialPause but leaves _isTutorialMenuPause alone. It then shows
		// the skip menu with the texts tutorial_skip_messege_01 and tutorial_skip_messege_02.
		Time.timeScale = 0;
		for( int i = 0; i < 2; ++i )
		{
			_chucker[i].IsPause = true;
		}
		_raceGameState.isPause = true;
		_skipMenu.SetActive(true);
		_skipMenu.transform.FindChild("window_text").FindChild("text_00").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("tutorial_skip_messege_01");
		_skipMenu.transform.FindChild("window_text").FindChild("text_01").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("tutorial_skip_messege_02");
	}
	
	private void ButtoneEventSkipOk( GameObject obj )
	{
		// Moves the saved flag from a block's start value to its finished value: 4 to 5, 10 to 11
		// and 16 to 17; any other value is kept. Time.timeScale is restored afterward, since the
		// skip menu left the game frozen.
		switch( Share.get().save.tutorialFlg )
		{
		case 4: Share.get().save.tutorialFlg = 5; break;
		case 10: Share.get().save.tutorialFlg = 11; break;
		case 16: Share.get().save.tutorialFlg = 17; break;
		}
		
		Time.timeScale = 1;
		// SendMessage calls DisableAll and then GameClear by name on the MonoBehaviours of
		// MainGameButton's GameObject.
		_mainGameButton.SendMessage("DisableAll");
		_mainGameButton.SendMessage("GameClear");
	}
	
	private void ButtoneEventSkipCancel( GameObject obj )
	{
		_skipMenu.SetActive(false);
		
		// Resumes only if the skip menu was the only reason for the pause. When a tutorial panel
		// is open, play stays frozen until that panel's own button is pressed.
		if( _isTutorialMenuPause == false )
			TutorialResum();
	}
	#endregion
}
