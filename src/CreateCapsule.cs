/*
 * Runs the fever-stage capsule launcher. It loads sixteen capsule prefabs and keeps the loaded
 * capsules kinematic in front of the shooter. Each new capsule slides forward over _capsuleSpeed
 * frames until it counts as ready, and is then launched with a velocity set by how far the touch
 * was dragged vertically. The owner must call UpdateState each frame and toggle SetShooOK.
 * Whenever IsCapsuleObject turns false, the owner must also supply the next type through
 * SetCapsuleObject, because each CreateShootCapsule consumes _capsuleObj. The touch x (or an
 * automatic sweep) moves capsules, shooter root and aim line together, while the vertical drag
 * shapes the aim line and pitches the shooter.
 */
using UnityEngine;
using System.Collections;

public class CreateCapsule : MonoBehaviour {   
	private const int _capsule_number_max = 16;
	private int _shootCapsuleNumber = 1; //1度に出せるカプセルの数
	/// <summary>
	/// Frame count of the forward slide after each capsule is created; each frame moves the
	/// capsules 1/_capsuleSpeed along z, so the slide totals about one unit (30 frames of 1/30).
	/// Replaced by SetCapsuleShootSpeed.
	/// </summary>
	private int _capsuleSpeed = 30;
	/// <summary>
	/// Frames elapsed in the current slide; CreateShootCapsule resets it to 0.
	/// </summary>
	private int _capsuleCreateTime;
	private int _shootCounter;
	private int _shootRandom = 1;

	private int _createCapsuleNumber;

	//カプセルの撃つ位置角度の設定
	private float _linePos_y_Origin = 1.02f;
	private float _linePos_z_Origin = 0.82f;
	private float _lineHeight_Origin = 5.14f;
	private float _lineWidth_Origin = 3.26f;
	private float _lineReach_Origin = 0.7f;
	
	/// <summary>
	/// _touchPos_y is only updated from hits on CoinShotHitArea1; compared with
	/// _dragCapsuleOriginPos.y it sets both launch power and aim pitch.
	/// </summary>
	private float _touchPos_y;
	private float _touchPos_x;
	private float _movePos_x;

	private bool _isInitEnd;
	private bool _isDragCapsule;
	private bool _isFirstTouch;
	/// <summary>
	/// True once the slide has finished; it gates both starting a drag and every launch, and each
	/// new capsule clears it again.
	/// </summary>
	private bool _isCapsuleCreate;
	private bool _isDirection = true;
	private bool _isAutoShoot;
	private bool _isShootOK;
	
	private string _prefabPath = "prefab/MainGame/";
	private string[] _capsuleName = { "MEG_eggB", "MEG_eggA", "MEG_eggC", "MEG_eggD", "MEG_eggE", "MEG_eggF",
									  "MEG_eggG", "MEG_eggH", "MEG_eggI", "MEG_eggJ", "MEG_eggQ", "MEG_eggP",
									  "MEG_eggO", "MEG_eggN", "MEG_eggM", "MEG_eggL"};
	
	private int[] _capsuleSpeedTable = {9, 10, 8, 7, 6, 5};

	private Vector3 _dragCapsuleOriginPos;
	/// <summary>
	/// Only indices below _shootCapsuleNumber are filled or read.
	/// </summary>
	private GameObject[] _dragCapsuleObj = new GameObject[_capsule_number_max];
	private GameObject[] _capsulePrefab;
	private LineRenderScript _capsuleShootLine;
	private LineRenderer _capsuleShootLineRenderer;
	public GameObject _capsulePusher;
	public GameObject _capsuleParent;
	public GameObject _shooterRootObj;
	public GameObject _shootLineObj;
	public GameObject _capsuleObj;


	void Awake(){}
	void Start(){}

	void Update(){

		if(!_isInitEnd){
			return;
		}

		// While the slide runs, each loaded capsule advances along z and is held at the shooter's
		// x plus its slot offset from the CreateCoin table for the current capsule count; counts
		// outside 1 to 5 get no offset.
		if(_capsuleCreateTime < _capsuleSpeed){
			for( int i = 0; i < _shootCapsuleNumber; i++){
				Vector3 newPos = _dragCapsuleObj[i].transform.position;
				newPos.z += (1.0f/_capsuleSpeed);
				newPos.x = _shooterRootObj.transform.position.x ;
				switch( _shootCapsuleNumber )
				{
					case 1: newPos.x += CreateCoin.ShootCoinPos1[i].x; break;
					case 2: newPos.x += CreateCoin.ShootCoinPos2[i].x; break;
					case 3: newPos.x += CreateCoin.ShootCoinPos3[i].x; break;
					case 4: newPos.x += CreateCoin.ShootCoinPos4[i].x; break;
					case 5: newPos.x += CreateCoin.ShootCoinPos5[i].x; break;
				}
				_dragCapsuleObj[i].transform.position = newPos;
			}
			_capsuleCreateTime ++;
			_isCapsuleCreate = false;
		}else{
			_isCapsuleCreate = true;
		}
	}

	public void Init()
	{
		SetCapsulePrefab();
		_dragCapsuleOriginPos = Vector3.zero;
	}

	/// <summary>
	/// Creates the first loaded capsules, so a type must already have been set through
	/// SetCapsuleObject.
	/// </summary>
	public void StartState()
	{
		_isDragCapsule = false;

		for( int i = 0; i < _shootCapsuleNumber; i++)
		{
			CreateShootCapsule(i);
		}

		_dragCapsuleOriginPos = Vector3.zero;
		_isShootOK = false;

		_isInitEnd = true;
		// Reset after creating, so GetCreateCapsuleCount reads 0 until a launch creates the next
		// capsule.
		_createCapsuleNumber = 0;
	}

	public void SetCapsuleShootSpeed( int speed )
	{
		_capsuleSpeed = speed;
	}

	public void SetShooOK( bool isShoot )
	{
		_isShootOK = isShoot;
	}

	public int GetCreateCapsuleCount()
	{
		return _createCapsuleNumber;
	}
	
	/// <summary>
	/// Per-frame input handler. With shooting allowed, a new or held Fire1 press goes to the auto
	/// or manual path; on the first frame without a press while dragging, the shooter pitch is
	/// levelled and the drag cleared. Without permission (and not auto), the player can still aim
	/// and begin a drag, but nothing is launched.
	/// </summary>
	public void UpdateState()
	{
		if(_isShootOK){	
			if(Input.GetButtonDown("Fire1")|| Input.GetButton("Fire1") || _isAutoShoot){
				if(_isAutoShoot)
				{
					UpdateState_Auto();
				}else
				{
					UpdateState_Manually();
				}				
			}else if(_isDragCapsule){
				Vector3 newRoot = _shooterRootObj.transform.eulerAngles;
				newRoot.x = 0.0f;
				_shooterRootObj.transform.eulerAngles = newRoot;
				
				_isDragCapsule = false;
				_touchPos_y = 0;
				_dragCapsuleOriginPos = Vector3.zero;
				ShootLineRander();
			}
		}else if(! _isAutoShoot)
		{
			if(Input.GetButtonDown("Fire1")|| Input.GetButton("Fire1"))//カプセルの生成と移動処理
			{
				RaycastHit hit ;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				bool isHit = false;
				if( Physics.Raycast(ray, out hit, 10000)){
					if( hit.transform.name == "CoinShotHitArea1" ||
					    (hit.transform.name == "CoinShotHitArea2" && _isDragCapsule) ){

						// Only CoinShotHitArea1 updates the vertical touch, and CoinShotHitArea2
						// counts only once a drag has begun, so the second area can only extend an
						// existing drag.
						_touchPos_x = ray.origin.x * 8;
						if( hit.transform.name == "CoinShotHitArea1" )
						{
							_touchPos_y = (ray.origin.y);
						}

						MoveShooter();
						if(_isDragCapsule){
							ShootLineRander();
						}
						isHit = true;
					}
				}
				//カプセル生成
				if(! _isDragCapsule){
					// A drag starts only on a qualifying hit while the loaded capsule is ready;
					// its start point becomes the reference for pitch and power.
					if(Physics.Raycast(ray, out hit, 10000) && isHit && _isCapsuleCreate)
					{
						_dragCapsuleOriginPos = ray.origin;
						_isDragCapsule = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Auto path: clears any manual drag, records in _isFirstTouch whether Fire1 is still held
	/// after pressing a hit area, sweeps the shooter x by 0.2 per call, and launches whenever the
	/// capsule is ready.
	/// </summary>
	void UpdateState_Auto(){

		if(_isDragCapsule){
			Vector3 newRoot = _shooterRootObj.transform.eulerAngles;
			newRoot.x = 0.0f;
			_shooterRootObj.transform.eulerAngles = newRoot;
			
			_isDragCapsule = false;
			_touchPos_y = 0;
			_dragCapsuleOriginPos = Vector3.zero;
			ShootLineRander();
		}

		if(!_isFirstTouch){
			if(Input.GetButtonDown("Fire1")|| Input.GetButton("Fire1"))
			{
				RaycastHit hit ;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				
				if( Physics.Raycast(ray, out hit, 10000)){
					if( hit.transform.name == "CoinShotHitArea1" ||
					   hit.transform.name == "CoinShotHitArea2"){
					
						_isFirstTouch = true;
					}
				}
			}
		}else
		{
			if(Input.GetButtonDown("Fire1")|| Input.GetButton("Fire1")){

			}else
			{
				_isFirstTouch = false;
			}
		}
		
		
		// The sweep turns only after passing a bound, so it overshoots slightly: for example 3.9
		// steps to 4.1, which exceeds 4 and reverses the direction.
		if(_isDirection)
		{
			_movePos_x += 0.2f;
			if(( 4.0f ) < _movePos_x) _isDirection = false;
		}else
		{
			_movePos_x -= 0.2f;
			if((-4.0f) > _movePos_x) _isDirection = true;
		}
		_touchPos_x = _movePos_x;
		MoveShooter();

		if(_isCapsuleCreate)
		{
			CapsuleShoot();
		}
	}

	/// <summary>
	/// The first press on a hit area while ready starts a drag and launches at once; while Fire1
	/// stays held, later frames launch again as soon as the next capsule's slide finishes.
	/// </summary>
	void UpdateState_Manually(){

		if(Input.GetButtonDown("Fire1")|| Input.GetButton("Fire1"))//カプセルの生成と移動処理
		{
			RaycastHit hit ;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			bool isHit = false;
			if( Physics.Raycast(ray, out hit, 10000)){
				if( hit.transform.name == "CoinShotHitArea1" ||
				   (hit.transform.name == "CoinShotHitArea2" && _isDragCapsule) ){
					
					_touchPos_x = ray.origin.x * 8;
					if( hit.transform.name == "CoinShotHitArea1" )
					{
						_touchPos_y = (ray.origin.y);
					}
					
					MoveShooter();
					if(_isDragCapsule){
						ShootLineRander();
					}
					isHit = true;
				}
			}
			//カプセル生成
			if(! _isDragCapsule){
				if(Physics.Raycast(ray, out hit, 10000) && isHit && _isCapsuleCreate)
				{
					_dragCapsuleOriginPos = ray.origin;
					_isDragCapsule = true;
					CapsuleShoot();
				}
			}else if( _isCapsuleCreate)
			{
				//射出
				CapsuleShoot();
			}
		}
	} //UpdateState_Manually()

	/// <summary>
	/// Launches every loaded capsule. diff is how far the touch rose from the drag start; upward
	/// drags scale by 40 and downward by 20. So diff 0.1 gives 25 - 4 = 21 and diff -0.1 gives 25 +
	/// 2 = 27 as the vertical velocity, with a fixed forward velocity of 36.
	/// </summary>
	void CapsuleShoot()
	{


		for(int i = 0; i < _shootCapsuleNumber; i++){
			float diff = _touchPos_y - _dragCapsuleOriginPos.y;
			float powerFactor = ( 0 < diff )? 40: 20;
			float zPow = 25.0f - (diff * powerFactor);//口径角度が下に向くほどzに掛かる数値を減らす
			Vector3 capsuleVec = new Vector3(0.0f, zPow, 36);
			Vector3 newPos = _dragCapsuleObj[i].transform.position;
			newPos.z += (1.0f/_capsuleSpeed);
			newPos.x = _shooterRootObj.transform.position.x ;
			
			switch( _shootCapsuleNumber )
			{
				case 1: newPos.x += CreateCoin.ShootCoinPos1[i].x; break;
				case 2: newPos.x += CreateCoin.ShootCoinPos2[i].x; break;
				case 3: newPos.x += CreateCoin.ShootCoinPos3[i].x; break;
				case 4: newPos.x += CreateCoin.ShootCoinPos4[i].x; break;
				case 5: newPos.x += CreateCoin.ShootCoinPos5[i].x; break;
			}
			
			_dragCapsuleObj[i].transform.position = newPos;
			
			// Turning the kinematic trigger into a solid dynamic body hands the capsule to
			// physics; drag 1 damps the first second of flight until InvokeCapsuleShoot clears it.
			_dragCapsuleObj[i].rigidbody.useGravity = true;
			_dragCapsuleObj[i].rigidbody.isKinematic = false;
			_dragCapsuleObj[i].collider.isTrigger = false;

			_dragCapsuleObj[i].rigidbody.velocity = capsuleVec;
			_dragCapsuleObj[i].rigidbody.drag = 1.0f;
			
			StartCoroutine(InvokeCapsuleShoot(_dragCapsuleObj[i],1.0f));
			
			// The replacement is built from _capsuleObj, which the previous creation cleared;
			// FeverGameState.UpdatePlay refills it after each UpdateState call.
			CreateShootCapsule(i);
		}
		
		GameObject.Find("FeverManager").GetComponent<SoundControl>().SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_027, 0.0f, 1.0f);
	}

	//指定秒数後に空気抵抗を0に戻すメソッド
	IEnumerator InvokeCapsuleShoot( GameObject obj, float waitTime ) {
			yield return new WaitForSeconds(waitTime);
			// Unity's null check also catches a capsule destroyed during the wait.
			if (obj != null) {
				obj.rigidbody.drag = 0.0f;
			}
		}

	/// <summary>
	/// Spawns the capsule for slot num from _capsuleObj, which must be set. It is placed at the
	/// slot offset shifted by the current touch x, tilted -10 degrees on x, parented under
	/// _capsuleParent, and made kinematic and a trigger so it rides with the shooter.
	/// </summary>
	void CreateShootCapsule( int num )
	{
		Quaternion capsuleOriginRot = Quaternion.Euler (-10.0f , 0.0f, 0.0f);
		Vector3 capsulePos = CreateCoin.ShootCoinPos1[0];
		int capsulePlayerNum = _createCapsuleNumber;
		int capsuleTypeNum = GetCapsuleObjcetType(_capsuleObj.name);
		int numSortNum = 0;
		switch( _shootCapsuleNumber )
		{
			case 1: capsulePos = CreateCoin.ShootCoinPos1[num]; break;
			case 2: capsulePos = CreateCoin.ShootCoinPos2[num]; break;
			case 3: capsulePos = CreateCoin.ShootCoinPos3[num]; break;
			case 4: capsulePos = CreateCoin.ShootCoinPos4[num]; break;
			case 5: capsulePos = CreateCoin.ShootCoinPos5[num]; break;
		}
		capsulePos.x = capsulePos.x + _touchPos_x;

		_dragCapsuleObj[num] = (GameObject)Instantiate(_capsuleObj, capsulePos, capsuleOriginRot);
		// The name encodes creation count, prefab type index and a zero field as egg_count_type_0;
		// FeverPointGet splits it on underscores, so the field order matters.
		_dragCapsuleObj[num].name = "egg_"+ capsulePlayerNum.ToString() +"_"+ capsuleTypeNum.ToString() +"_"+ numSortNum.ToString();
		_dragCapsuleObj[num].transform.parent = _capsuleParent.transform;
		_dragCapsuleObj[num].rigidbody.useGravity = false;
		_dragCapsuleObj[num].rigidbody.isKinematic = true;
		_dragCapsuleObj[num].collider.isTrigger = true;

		// Clearing _capsuleObj and restarting the slide timer makes IsCapsuleObject and
		// _isCapsuleCreate false until a new type is set and Update finishes the next slide.
		_capsuleObj = null;
		_isCapsuleCreate = false;
		_capsuleCreateTime = 0;
		_createCapsuleNumber++;
	}

	/// <summary>
	/// Spawns a free capsule of the given type at the world origin, rising at 6 units per second
	/// and named with count 0; Init must have loaded the prefabs first.
	/// </summary>
	public GameObject GetMakeCapsule( FeverEnum.CAPSULE_TYPE capsuleType ){
		int capsuleTypeNum = (int)capsuleType;
		int capsulePlayerNum = 0;
		int numSortNum = 0;
		Vector3 dragCapsulePos = new Vector3(0.0f, 0.0f, 0.0f);
		Quaternion capsuleDragOriginRot = Quaternion.Euler (0.0f , 0.0f, 0.0f);
		GameObject dragCapsuleObj = (GameObject)Instantiate(_capsulePrefab[capsuleTypeNum], dragCapsulePos, capsuleDragOriginRot);
		dragCapsuleObj.rigidbody.velocity = new Vector3(0,6,0);
		dragCapsuleObj.name = "egg_"+ capsulePlayerNum.ToString() +"_"+ capsuleTypeNum.ToString() +"_"+ numSortNum.ToString();

		return dragCapsuleObj;
	}

	public string GetCapsuleObjectName(int index) {
		return _capsuleName[index];
	}

	/// <summary>
	/// Returns the index of the matching prefab name, and 0 for an unknown name. The index matches
	/// CAPSULE_TYPE because SetCapsulePrefab loads in the same order.
	/// </summary>
	public int GetCapsuleObjcetType(string objectName)
	{
		int type = 0;

		for(int i = 0; i < _capsuleName.Length; i++)
		{
			if(_capsuleName[i] == objectName)
			{
				type = i;
				break;
			}
		}

		return type;
	}

	/// <summary>
	/// Loads one prefab per name from Resources under _prefabPath, so _capsulePrefab[i] is the
	/// prefab named _capsuleName[i].
	/// </summary>
	void SetCapsulePrefab(){
		GameObject[] tempPrefab = new GameObject[_capsule_number_max];

		for (int i = 0; i < _capsule_number_max; i++)
		{
			tempPrefab[i] = (GameObject)Resources.Load (_prefabPath + GetCapsuleObjectName(i));
		}
		
		_capsulePrefab = tempPrefab;
	}

	public void SetCapsuleObject(FeverEnum.CAPSULE_TYPE setCapsuleType ){
		// Stores the prefab asset itself, so its name is the plain resource name that
		// GetCapsuleObjcetType looks up.
		_capsuleObj = _capsulePrefab[(int)setCapsuleType];
	}

	public bool IsCapsuleObject(){
		if (_capsuleObj == null) return false;
		return true;
	}
	
	public void SetCapsuleParent(GameObject useGameObject){
		if( useGameObject != null )
		{
			_capsuleParent = useGameObject;
		}
	}

	public void SetShooterRootObject(GameObject useGameObject)
	{
		if( useGameObject != null )
		{
			_shooterRootObj = useGameObject;
		}
	}

	/// <summary>
	/// Both components are cached here, and ShootLineRander and MoveShooter use them, so this must
	/// run before any aiming.
	/// </summary>
	public void SetShootLine(GameObject useGameObject)
	{
		if( useGameObject != null)
		{
			_shootLineObj = useGameObject;
			_capsuleShootLine = _shootLineObj.GetComponent<LineRenderScript>();
			_capsuleShootLineRenderer = _shootLineObj.GetComponent<LineRenderer>();
		}
	}

	/// <summary>
	/// Reshapes the aim line linearly from its base values by the vertical drag, with separate
	/// slopes for each direction. It then pitches the shooter root by 60 degrees per unit of upward
	/// touch movement (0.1 up gives 6 degrees). A zero diff restores the base line and zero pitch.
	/// </summary>
	void ShootLineRander()
	{
		// Opposite sign to the diff in CapsuleShoot: positive means the touch is below the drag
		// start.
		float diff = _dragCapsuleOriginPos.y - _touchPos_y;
		
		if( 0 < diff ){//ドラッグしている角度が下向きの時
			_capsuleShootLine.poss_y = _linePos_y_Origin + diff * -0.1006580f;
			_capsuleShootLine.poss_z = _linePos_z_Origin + diff * 0.3019745f;
			_capsuleShootLine.height = _lineHeight_Origin + diff * 5.2946190f;
			_capsuleShootLine.width  =  _lineWidth_Origin + diff * -0.3221062f;
			_capsuleShootLine.reach = _lineReach_Origin + diff * 0.1610530f;
		}
		else{//ドラッグしている角度が上向きの時
			_capsuleShootLine.poss_y = _linePos_y_Origin + diff * -0.1645168f;
			_capsuleShootLine.poss_z = _linePos_z_Origin + diff * 0.6251631f;
			_capsuleShootLine.height = _lineHeight_Origin + diff * 10.4303500f;
			_capsuleShootLine.width  =  _lineWidth_Origin + diff * 2.533556f;
			_capsuleShootLine.reach = _lineReach_Origin + diff * 0.4606465f;
			
		}
		Vector3 newRoot = _shooterRootObj.transform.eulerAngles;
		newRoot.x = ( _touchPos_y - _dragCapsuleOriginPos.y) * 60 ;
		_shooterRootObj.transform.eulerAngles = newRoot;

	}

	/// <summary>
	/// Sets the x of each loaded capsule, the shooter root and the aim line from _touchPos_x so
	/// they stay aligned; y and z are kept.
	/// </summary>
	void MoveShooter(){
		for(int i = 0; i < _shootCapsuleNumber; i++){
			Vector3 newPos = _dragCapsuleObj[i].transform.position;
			newPos.x = _touchPos_x;
			switch( _shootCapsuleNumber )
			{
				case 1: newPos.x += CreateCoin.ShootCoinPos1[i].x; break;
				case 2: newPos.x += CreateCoin.ShootCoinPos2[i].x; break;
				case 3: newPos.x += CreateCoin.ShootCoinPos3[i].x; break;
				case 4: newPos.x += CreateCoin.ShootCoinPos4[i].x; break;
				case 5: newPos.x += CreateCoin.ShootCoinPos5[i].x; break;
			}

			_dragCapsuleObj[i].transform.position = newPos;
		}
		
		Vector3 shooterPos = _shooterRootObj.transform.position;
		shooterPos.x = _touchPos_x;
		_shooterRootObj.transform.position = shooterPos;

		Vector3 shootLinePos = _shootLineObj.transform.position;
		shootLinePos.x = _touchPos_x;
		_shootLineObj.transform.position = shootLinePos;
	}

}
