/*
 * Drives the fever stage. Awake sets frame rate and gravity, reads the time limit and shot speed
 * from shared data, draws a ten-slot queue of capsule types from weighted rates, and wires
 * CreateCapsule to the pusher's objects. Update steps from NONE through INIT and READY to PLAY.
 * PLAY allows shooting four seconds after READY, counts down the timer, and feeds CreateCapsule
 * the queue head whenever its loaded type is used. A negative timer moves the stage to CLEAR,
 * which runs once and stops updating.
 */
using UnityEngine;

public class FeverGameState : MonoBehaviour {
	[HideInInspector]public CapsulePusherController _capsulePusher = null;
	[HideInInspector]public CreateCapsule _createCapsule = null;
	
	public MenuRace_fever _feverMenu = null;
	public MenuRace_fever_stage _feverStageMenu = null;
	public MenuRace_result_fever _feverResultMenu = null;
	private bool _isSoundChange = false;
	
	private FeverEnum.STAGE_PHASE
		_currentPhase = FeverEnum.STAGE_PHASE.NONE;

	private bool _isUpdate = true;
	private float _limitTime = 0.0f;
	private float _phaseTime = 0.0f;
	private int _currentPusherIndex = -1;
	private int _currentCapsuleNum = 0;
	private int _maxCapsuleRate = 0;
	private int _ShootSpeed = 0;
	private int[] _rateData;
	/// <summary>
	/// Upcoming capsule types; each slot is mirrored to the stage menu under the same index.
	/// </summary>
	private int[] _capsuleList = new int[10];
	private int _originSound;
	
	[HideInInspector]public SoundControl _soundControl = null;

	void Awake(){
		InitSystem();
		InitFeverGameStage();	
	}

	void Start(){
		int _upRand = Random.Range(0, 1);
		_originSound = _upRand;
		_soundControl.SoundPlayBGM((SoundControl.SOUND_LIST_BGM)_originSound, 0.0f);
	}

	void Update(){
		if(! _isUpdate){ //UpdateするかどうかのフラグをReturn
			return;
		}

		switch(_currentPhase) {
			case FeverEnum.STAGE_PHASE.NONE:
				_currentPhase = FeverEnum.STAGE_PHASE.INIT;
				break;
			case FeverEnum.STAGE_PHASE.INIT:
				_currentPhase = FeverEnum.STAGE_PHASE.READY;
				break;
			case FeverEnum.STAGE_PHASE.READY:
				UpdateReady();
				break;
			case FeverEnum.STAGE_PHASE.PLAY:
				UpdatePlay();
				break;
			case FeverEnum.STAGE_PHASE.CLEAR:
				UpdateClear();
				_isUpdate = false;
				break;
		}
	}

	void UpdateInit(){
		_currentPhase = FeverEnum.STAGE_PHASE.READY;
		_phaseTime = Time.time;
	}
	
	void UpdateReady(){
		_feverStageMenu.SetReadyActive(true);
		_feverStageMenu.StartReadyAnimation();
		_phaseTime = Time.time;
		_currentPhase = FeverEnum.STAGE_PHASE.PLAY;
	}
	
	void UpdatePlay(){
		// The four-second wait counts from the READY frame, when _phaseTime was stamped; until
		// then shots are refused and the timer does not run.
		if(Time.time - _phaseTime >= 4.0f){
			_createCapsule.SetShooOK(true);
			// 時間の更新が可能になる
			UpdateTime();
		}else{
			_createCapsule.SetShooOK(false);
		}

		_createCapsule.UpdateState();

		if(! _createCapsule.IsCapsuleObject()){
			if(_createCapsule.GetCreateCapsuleCount() > 0){
				UpdateCapsuleList();
			}
			// After the queue shifts, slot 0 is the type loaded next.
			_createCapsule.SetCapsuleObject( (FeverEnum.CAPSULE_TYPE)_capsuleList[0]);
		}
		
		
		if(_currentCapsuleNum != _createCapsule.GetCreateCapsuleCount())
		{
			_currentCapsuleNum = _createCapsule.GetCreateCapsuleCount();
		}

		// CLEAR runs UpdateClear for a single frame and then disables Update.
		if(_limitTime < 0.0f){
			_currentPhase = FeverEnum.STAGE_PHASE.CLEAR;
		}
	}
	
	void UpdateTime(){
		_limitTime -= Time.deltaTime;
		// The music switches only once, on the first frame the remaining time drops below 10.9
		// seconds.
		if(_limitTime < 10.9f && !_isSoundChange)
		{
			_isSoundChange = true;
			_soundControl.SoundPlayBGM(SoundControl.SOUND_LIST_BGM.BGM_008, 0.0f);
		}
		SetTimer(_limitTime);
	}

	void UpdateClear(){
		_capsulePusher.SetCurrentPhase( FeverEnum.PUSHER_PHASE.RESULT );
		_createCapsule.SetShooOK(false);
		_feverMenu.SetPage(1);
		_soundControl.SoundPStopBGM();		
	}

	void InitSystem() {	
		Application.targetFrameRate = 30;
		Time.timeScale = 1;
		// マルチタッチを有効にする.
		RaldanoUtility.setMultiTouch(true);
		// 重力
		Physics.gravity = new Vector3(0.0f, -50.0f, 0.0f);
	}

	void InitFeverGameStage() {
		// FeverStage に入ったかを識別するためのパラメータセット
		Share.get().param.mainGame.isFeverStage = true;
		_isSoundChange = false;
		
		// float.Parse and int.Parse throw if the shared data is not numeric, which would stop
		// Awake before the components are wired.
		_limitTime = float.Parse(Share.get().param.pvpData.GetFever(PvpData.FEVER_DATA_TYPE.TIME));
		_ShootSpeed = int.Parse(Share.get().param.pvpData.GetFever(PvpData.FEVER_DATA_TYPE.SPEED));
		SetTimer(_limitTime);
		_capsulePusher = gameObject.GetComponent<CapsulePusherController>();
		_createCapsule = gameObject.GetComponent<CreateCapsule>();
		_soundControl = gameObject.GetComponent<SoundControl>();
		InitCapsulProbability();
		InitCapsuleList();
		
		// FEVERに確実に入っているように
		_currentPusherIndex = 9;
		_capsulePusher.SetPusherObject(_currentPusherIndex);
		_capsulePusher.StartState();
		_createCapsule.Init();

		_createCapsule.SetCapsuleParent(_capsulePusher._objCapsuleParent);
		_createCapsule.SetShooterRootObject(_capsulePusher._objShooterRoot);
		_createCapsule.SetShootLine(_capsulePusher._objShootLine);
		// Slot 0 is the head of the queue and is always the type loaded next.
		_createCapsule.SetCapsuleObject((FeverEnum.CAPSULE_TYPE)_capsuleList[0]);
		_createCapsule.SetCapsuleShootSpeed(_ShootSpeed);
		_createCapsule.StartState();
	}

	public void SetFeverStagePhase(FeverEnum.STAGE_PHASE setPhase){
		// Values above MAX are rejected; NONE and MAX are accepted, and MAX matches no case in
		// Update, so Update then does nothing.
		if(setPhase > FeverEnum.STAGE_PHASE.MAX){
			return;
		}
		_currentPhase = setPhase;
	}

	public FeverEnum.STAGE_PHASE GetFeverStagePhase(){
		return _currentPhase;
	}

	public void SetPusherIndex(int setIndex){
		_currentPusherIndex = setIndex;
	}

	public int GetPusherIndex(){
		return _currentPusherIndex;
	}

	// マスタデータから抽せん率を取ってくる.
	public void InitCapsulProbability(){
		// Assumes GRADE1_MONSTER_RATE to EVOLUTION_STONE3_RATE run in the same order as CAPSULE_TYPE
		// (BLUE to EVOLUTION3), so rate i weights type i.
		const int Fever_ID_START = (int)PvpData.FEVER_DATA_TYPE.GRADE1_MONSTER_RATE;
		const int Fever_ID_MAX = (int)PvpData.FEVER_DATA_TYPE.EVOLUTION_STONE3_RATE + 1;
		int[] ratearray = new int[Fever_ID_MAX - Fever_ID_START];
		
		_maxCapsuleRate = Share.get().param.pvpData.GetFever_MaxRate();
		
		int nCount = 0;
		for(int i = Fever_ID_START; i < Fever_ID_MAX; i++){
			ratearray[nCount] = int.Parse(Share.get().param.pvpData.GetFever((PvpData.FEVER_DATA_TYPE)i));
			nCount++;
		}
		
		_rateData = ratearray;
	}
	
	// 抽選処理
	public int CapsuleProbability(){
		// Cumulative draw: Random.Range with ints excludes the maximum, so randValue lies in 1 to
		// max-1. With weights 50, 30, 20 and max 100, a roll of 60 passes 50 and falls within 80,
		// so type 1 is returned. A roll above the weight total returns the default 1.
		int maxValue = _maxCapsuleRate;
		int randValue = Random.Range(1, maxValue);
		
		// 抽せん率を使って抽選処理
		int data = 0;
		int returnType = 1; // デフォルトの場合の戻り値
		for(int i = 0; i < _rateData.Length; i++){
			data = data + _rateData[i];
			if(randValue <= data){
				returnType = i;
				break;
			}
		}
		
		return returnType;
	}
	
	public void SetTimeAdd(float addTime){
		// Negative additions are ignored; the menu receives the added amount as well as the new
		// total.
		if(addTime < 0.0f) return;
		_limitTime += addTime;
		_feverStageMenu.SetAddTime(addTime);
	}

	void SetTimer(float time){
		// Negative times are shown as 0.
		time = (time < 0.0f)? 0.0f : time ;
		_feverStageMenu.SetTime(time);
	}
	
	
	void InitCapsuleList(){
		for (int i = 0; i < _capsuleList.Length; i++){
			_capsuleList[i] = CapsuleProbability();
			_feverStageMenu.SetCapsule(i, _capsuleList[i]);
		}
	}
	
	void UpdateCapsuleList(){
		// Shifts every slot one place toward 0 and draws only the last slot anew; with ten slots,
		// slot 9 is redrawn when i reaches 8.
		int listLength = _capsuleList.Length - 1;
		
		for(int i = 0; i < listLength; i++){
			_capsuleList[i] = _capsuleList[i + 1];
			_feverStageMenu.SetCapsule(i, _capsuleList[i]);
			if(i == listLength - 1){
				_capsuleList[listLength] = CapsuleProbability();
				_feverStageMenu.SetCapsule(listLength, _capsuleList[listLength]);
			}
		}
	}	
}
