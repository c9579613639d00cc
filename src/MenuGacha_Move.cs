/*
 * Sets up and plays a gacha draw scene in Unity. StandbyGacha runs from Awake and again from
 * Restart. It reads the draw mode (gachaFlg) and the result list from Share, then picks the single
 * or multi-result machine. It also swaps the button and material skins, fills the GACHA_egg meshes
 * from a 100-slot weighted table, hides unfilled egg slots, holds effects and tweens still, and
 * orders results by rarity. Start adds the fade, music and tutorial gating. GachaStart enables the
 * animations, effects and tweens, CapsuleDraw gives each shown egg a shell matching its result,
 * and NextAnimation restores the saved gravity and shows the opening object.
 */
using UnityEngine;
using System.Collections.Generic;


public class MenuGacha_Move : MonoBehaviour
{

	/// <summary>
	/// Percent weights for mode 1; they equal the bucket widths hard-coded in StandbyGacha's normal
	/// table and sum to 100.
	/// </summary>
	enum NormalProbability { 

		A = 50,
		B = 25,
		C = 15,
		D = 10,
	
	}

	/// <summary>
	/// Mode 2 weights (0, 15, 65, 20), matching the rare table's buckets.
	/// </summary>
	enum RareProbability { 
		
		A = 0,
		B = 15,
		C = 65,
		D = 20,
		
	}

	/// <summary>
	/// Mode 3 weights over L–Q (20, 20, 20, 20, 10, 10), matching the third table's buckets.
	/// </summary>
	enum VsProbability { 
		
		L = 20,
		M = 20,
		N = 20,
		O = 20,
		P = 10,
		Q = 10,
	
	}

	/// <summary>
	/// Indices into eggMesh. A–D are grade shells. L, M and N skip one index each because
	/// CapsuleDraw reads their icon mesh at rate+1 (5, 7, 9).
	/// </summary>
	enum eggList { 

		A = 0,
		B = 1,
		C = 2,
		D = 3,

		L = 4,
		M = 6,
		N = 8,
		O = 10,
		P = 11,
		Q = 12,
	}

	private const string GACHA_OPEN = "GACHA_OPEN";
	private const string GACHA_PLAY = "GACHA_PLAY";
	private const string GACHA_CAMERA = "MainCamera1";
	private const string GACHA_BTN = "gacha_btn";
	private const string NORMAL_MATERIAL = "gacha_normal";
	private const string RARE_MATERIAL = "gacha_rare";

	private const string GACHA_PATH = "GACHA/gacha";
	private const string GACHAS_PATH = "GACHA/gachas";
	
	private const string EGG_BASE = "egg/GACHA_eggBase";
	private const string GACHA_EFFECT00		="GACHA/eff_00";
	private const string GACHA_EFFECT01		="GACHA/eff_01";
	private const string GACHA_EFFECT_OUT	="GACHA/eff_out";
	private const string GACHA_EFFECT_EGG = "/egg";
	private const string GACHA_EFFECT_SPECIEL_EGG = "/egg_special";

	/// <summary>
	/// Not const because StandbyGacha prefixes it with GACHA_BASE_PATH to form the tween root's
	/// path.
	/// </summary>
	private string GACHA_EFFECT				="/ita";

	private FadeOut fo;
	private DialogTutorial tutorialDialog;
	private GameObject gacha_open;
	private GameObject gacha;
	private GameObject gacha_camera;
	public GameObject gacha_btn;

	/// <summary>
	/// GACHA_PATH when there is exactly one result, otherwise GACHAS_PATH. It is set early in
	/// StandbyGacha because the material swap and effect lookups build on it.
	/// </summary>
	private string GACHA_BASE_PATH;
	
	private GameObject eff_00;
	private GameObject eff_01;
	private GameObject eff_out;
	private GameObject eff_egg;
	private Transform[] eff_eggObj;

	private GameObject tween;
	private TweenAlpha[] ta;
	private TweenScale[] ts;
	private TweenColor[] tc;

	/// <summary>
	/// Indices into gachaMonstersList sorted by descending Rare. CapsuleDraw gives egg slot n the
	/// entry rareOrder[n-1]. It is built only outside mode 3.
	/// </summary>
	private List<int> rareOrder;
	private List<int> stoneOrder;

	private GameObject sensor;
	private Material material;

	/// <summary>
	/// MeshFilters under EGG_BASE in hierarchy order; eggList values and the rate tables index into
	/// this array.
	/// </summary>
	private MeshFilter[] eggMesh;
	/// <summary>
	/// Gravity saved before StandbyGacha overrides it, put back by NextAnimation.
	/// </summary>
	private Vector3 baseGravity;

	void Awake()
	{
		StandbyGacha();
	}

	void StandbyGacha(){
		string eggPath = string.Empty;

		// 開始
		gacha_open = GameObject.Find( GACHA_OPEN );
		// GameObject.Find skips inactive objects, which is why Restart reactivates this before
		// calling StandbyGacha again.
		gacha_open.SetActive( false );
		baseGravity = Physics.gravity;
		// Physics.gravity is global to the scene, so the old value is kept in baseGravity for
		// NextAnimation.
		Physics.gravity=new Vector3(0.0f,-100.0f,0.0f);
		
		//GACHAベースパス
		if(Share.get().param.gachaMonstersList.Count==1){
			GACHA_BASE_PATH = GACHA_PATH;
		}else{
			GACHA_BASE_PATH = GACHAS_PATH;
		}
		// ガチャ卵
		GameObject nd = GameObject.Find( EGG_BASE );
		// Meshes are read before the egg base is hidden, so the array stays usable.
		eggMesh = nd.GetComponentsInChildren< MeshFilter >();
		nd.SetActive( false );

		// Each slot holds an eggMesh index, so a uniform pick of slot 0–99 gives each grade a
		// chance equal to its bucket width.
		int[] l_rateArray = new int[ 100 ];

		//ノーマル
		if(Share.get().param.gachaFlg==1){
			//エッグ選択
			eggPath = "GACHA/egg";
				
			//ガチャ排出率
			for(int i = 0; i < l_rateArray.Length; i++){
				
				// Buckets 0–49, 50–74, 75–89 and 90–99 give A 50%, B 25%, C 15% and D 10%.
				if( i < 50 ){
					l_rateArray[i] = (int)eggList.A;
				}else if( i < 75 ){
					l_rateArray[i] = (int)eggList.B;
				}else if( i < 90 ){
					l_rateArray[i] = (int)eggList.C;
				}else{
					l_rateArray[i] = (int)eggList.D;
				}
			}
			
		//レア	
		}else if(Share.get().param.gachaFlg==2){
			//エッグ選択
			eggPath = "GACHA/egg";
						
			//スプライト差し替え
			UISprite sp =GameObject.Find(GACHA_BTN+"/Background").GetComponent<UISprite>();
			sp.spriteName = "gacha_btn01";
			
			UIImageButton ib = GameObject.Find( GACHA_BTN ).GetComponent<UIImageButton>();
			ib.normalSprite = "gacha_btn01";
			ib.hoverSprite = "gacha_btn01";
			ib.pressedSprite = "gacha_btn01_on";
			//マテリアル差し替え
			material = Resources.Load( "Materials/" + RARE_MATERIAL ) as Material;
			// The wall and the parts named arm_C, arm_L, arm_R and catcher share the rare
			// material.
			GameObject.Find("GACHA/gacha_kabe").GetComponent<MeshRenderer>().material = material;
			// Relies on GACHA_BASE_PATH being chosen above.
			GameObject kabe = GameObject.Find(GACHA_BASE_PATH);
			foreach( MeshRenderer md in  kabe.transform.GetComponentsInChildren< MeshRenderer >()){
				switch(md.name){
				case "arm_C":
				case "arm_L":
				case "arm_R":
				case "catcher":
					md.material=material;
					break;
				}
			}

			//ガチャ排出率
			for(int i = 0; i < l_rateArray.Length; i++){
				
				// i < 0 is never true, so A gets no slots. B takes 0–14, C 15–79 and D 80–99.
				if( i < 0 ){
					l_rateArray[i] = (int)eggList.A;
				}else if( i < 15 ){
					l_rateArray[i] = (int)eggList.B;
				}else if( i < 80 ){
					l_rateArray[i] = (int)eggList.C;
				}else{
					l_rateArray[i] = (int)eggList.D;
				}
			}
		//ベリー
		}else if(Share.get().param.gachaFlg==3){
			//エッグ選択
			eggPath = "GACHA/egg_special";
			
			//スプライト差し替え
			UISprite sp =GameObject.Find(GACHA_BTN+"/Background").GetComponent<UISprite>();
			sp.spriteName = "gacha_btn02";
			
			UIImageButton ib = GameObject.Find( GACHA_BTN ).GetComponent<UIImageButton>();
			ib.normalSprite = "gacha_btn02";
			ib.hoverSprite = "gacha_btn02";
			ib.pressedSprite = "gacha_btn02_on";
			//マテリアル差し替え
			material = Resources.Load( "Materials/" + "gacha_vs" ) as Material;
			GameObject.Find("GACHA/gacha_kabe").GetComponent<MeshRenderer>().material = material;
			GameObject kabe = GameObject.Find(GACHA_BASE_PATH);
			foreach( MeshRenderer md in  kabe.transform.GetComponentsInChildren< MeshRenderer >()){
				switch(md.name){
				case "arm_C":
				case "arm_L":
				case "arm_R":
				case "catcher":
					md.material=material;
					break;
				}
			}

			//ガチャ排出率
			for(int i = 0; i < l_rateArray.Length; i++){
				// Six buckets, 0–19, 20–39, 40–59, 60–79, 80–89 and 90–99, map to L, M, N, O, P
				// and Q.
				if( i < 20 ){
					l_rateArray[i] = (int)eggList.L;
				}else if( i < 40 ){
					l_rateArray[i] = (int)eggList.M;
				}else if( i < 60 ){
					l_rateArray[i] = (int)eggList.N;
				}else if( i < 80 ){
					l_rateArray[i] = (int)eggList.O;
				}else if(i<90){
					l_rateArray[i] = (int)eggList.P;
				}else{
					l_rateArray[i] = (int)eggList.Q;
				}
			}
		}


		//表示切り替え
		string replace = eggPath == "GACHA/egg" ? "GACHA/egg_special" : "GACHA/egg";
		// Hides the egg group this mode does not use: the normal group in mode 3, the special
		// group otherwise.
		GameObject.Find( replace ).SetActive( false );

		//卵のグレード抽選
		//ノーマルとレアの処理
		if(Share.get().param.gachaFlg!=3){
			System.Random  random = new System.Random();
			int l_rate = 0;
			
			GameObject obj = GameObject.Find( eggPath );
			foreach(Transform trans in obj.GetComponentsInChildren<Transform>()){
				
				if( trans.name == "GACHA_egg" ){
					//メッシュ入れ替え
					MeshFilter[] meshList =  trans.GetComponentsInChildren<MeshFilter>();
					for(int i = 0; i < meshList.Length; i++){
						// Each mesh gets a fresh pick. For example, slot 82 in mode 2 holds
						// eggList.D, so eggMesh[3] is used.
						l_rate = random.Next( l_rateArray.Length );
						meshList[i].mesh = eggMesh[l_rateArray[l_rate]].mesh;
					}
				}
			}
		//ベリーの処理
		}else{
		
		}

		//10連かどうか
		if(Share.get().param.gachaMonstersList.Count==1){
			// With one result only the single machine stays active, and the egg effect group
			// matching the mode is kept.
			GameObject.Find (GACHA_PATH).SetActive (true);
			GameObject.Find (GACHAS_PATH).SetActive (false);
			
			if(Share.get().param.gachaFlg==3){
				eff_egg = GameObject.Find(GACHA_BASE_PATH + GACHA_EFFECT_SPECIEL_EGG);
				GameObject.Find(GACHA_BASE_PATH + GACHA_EFFECT_EGG).SetActive(false);
			}else{
				eff_egg = GameObject.Find(GACHA_BASE_PATH + GACHA_EFFECT_EGG);
				GameObject.Find(GACHA_BASE_PATH + GACHA_EFFECT_SPECIEL_EGG).SetActive(false);
			}
			eff_egg.SetActive(false);
		}else{
			GameObject.Find (GACHA_PATH).SetActive (false);
			GameObject.Find (GACHAS_PATH).SetActive (true);
			
			if(Share.get().param.gachaFlg==3){
				eff_egg = GameObject.Find(GACHA_BASE_PATH + GACHA_EFFECT_SPECIEL_EGG);
				GameObject.Find(GACHA_BASE_PATH + GACHA_EFFECT_EGG).SetActive(false);
			}else{
				eff_egg = GameObject.Find(GACHA_BASE_PATH + GACHA_EFFECT_EGG);
				GameObject.Find(GACHA_BASE_PATH + GACHA_EFFECT_SPECIEL_EGG).SetActive(false);
			}

			//10連のエッグの数調整、イベント品の影表示切り替え
			for(int j=0; j<10-Share.get().param.gachaMonstersList.Count; j++){
				//mesh
				foreach(Transform trans in eff_egg.GetComponentsInChildren< Transform >()){
					// "{0:00}" pads to two digits so the names read 01 to 10.
					string testName=string.Format( "{0:00}", (10-j%10));
					testName = "eff_kira" + testName;
					if( trans.gameObject.name == testName ){
						trans.gameObject.SetActive(false);
						break;
					}
				}
				
				foreach(Transform trans in eff_egg.GetComponentsInChildren< Transform >()){
					string testName=string.Format( "{0:00}", (10-j%10));
					testName = "egg" + testName;
					if( trans.gameObject.name == testName ){
						trans.gameObject.SetActive(false);
						break;
					}
				}
			}

			//控えめに
			eff_egg.SetActive(false);
		}

		//武勇伝中のエフェクト配置股関連
		eff_00 = GameObject.Find(GACHA_EFFECT00);
		eff_00.SetActive(false);
		eff_01 = GameObject.Find(GACHA_EFFECT01);
		eff_01.SetActive(false);
		eff_out = GameObject.Find(GACHA_EFFECT_OUT);
		eff_out.SetActive(false);
		// Makes the tween root path relative to the chosen machine.
		GACHA_EFFECT=GACHA_BASE_PATH+GACHA_EFFECT;

		tween = GameObject.Find( GACHA_EFFECT );
		
		// tween alpha
		ta = tween.GetComponentsInChildren< TweenAlpha >();
		// All three tween kinds are disabled so they hold still until GachaStart enables the same
		// arrays.
		for( int i = 0; i < ta.Length; ++i ) {
			ta[ i ].enabled = false;
		}
		// tween scale
		ts = tween.GetComponentsInChildren< TweenScale >();
		for( int i = 0; i < ts.Length; ++i ) {
			ts[ i ].enabled = false;
		}
		// tween color
		tc = tween.GetComponentsInChildren< TweenColor >();
		for( int i = 0; i < tc.Length; ++i ) {
			tc[ i ].enabled = false;
		}

		//モンスターお披露目降順
		if(Share.get().param.gachaFlg!=3){
			rareOrder = new List<int>();
			for( int i = 0; i < Share.get().param.gachaMonstersList.Count; i++ ) {
				
				bool  operation = false;
				for( int j = 0; j < rareOrder.Count; j++ ) {
					// Insertion sort by descending Rare. Rares [2,5,5,1] build [0], then [1,0],
					// then [1,2,0], then [1,2,0,3]. Equal rarities keep list order because only a
					// strictly higher Rare inserts earlier.
					if( GetDBMonsterData( i ).Rare > GetDBMonsterData( rareOrder[j] ).Rare ) {
						rareOrder.Insert( j, i );
						operation = true;
						break;
					}
				}
				if( !operation ) {
					rareOrder.Add( i );
				}
			}
		}
	}

	void Start()
	{
		// 開店
		fo = GameObject.Find( "FadeOut" ).GetComponent< FadeOut >();
		// Passes this object and the name "res", which matches the tutorial method below.
		fo.StartFade( false, gameObject, "res" );

		gacha = GameObject.Find( GACHA_PLAY );
		gacha_camera = GameObject.Find( GACHA_CAMERA );
		gacha_btn = GameObject.Find( GACHA_BTN );

		// Any tutorialFlg other than 100 hides the start button; res makes the same test to open
		// the tutorial menu.
		if( Share.get().save.tutorialFlg != 100 ){
			GameObject.Find( GACHA_BTN ).SetActive( false );
		}

		Utility.bgm( SoundControl_menu.SOUND_LIST_BGM.NO_002 );
	}

	void res()
	{
		if( Share.get().save.tutorialFlg != 100 ){
			GameObject obj = ( Resources.Load( "prefab/TUTORIAL_MENU" ) as GameObject );
			// The tutorial menu prefab is cloned under UIPanel.
			GameObject g = RaldanoUtility.clone( obj, GameObject.Find( "UIPanel" ).transform, true );

			DialogTutorial d = g.GetComponent<DialogTutorial>();
		}
		
	}

  void GachaStart( GameObject obj )
  {
    Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_015 );


	// Schedules SE so the second sound follows the first by 0.2 s.
	Invoke( "SE", 0.2f );
	
	// Hiding the button prevents a second press while the animation runs.
	GameObject.Find( GACHA_BTN ).SetActive( false );
    GameObject.Find( GACHA_BASE_PATH ).GetComponent< Animation >().Play();
	gacha_camera.GetComponent< Animation >().Play();
	//エフェクト再生づら
	eff_00.SetActive(true);
	eff_01.SetActive(true);
	eff_out.SetActive(true);
	
	// Enables the tweens that StandbyGacha disabled.
	for( int i = 0; i < ta.Length; ++i ) {
		ta[ i ].enabled = true;
	}
	for( int i = 0; i < ts.Length; ++i ) {
		ts[ i ].enabled = true;
	}
	for( int i = 0; i < tc.Length; ++i ) {
		tc[ i ].enabled = true;
	}
  
  }

  void SE()
  {
    Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_016 );
  }

	void CapsuleDraw(){
		//エッグ
		eff_egg.SetActive(true);
		
		//卵のモンスター抽選

		int count=0;

		// eff_egg was activated just above so that GetComponentsInChildren returns its children.
		if(Share.get().param.gachaFlg!=3){
			
			foreach(Transform trans in eff_egg.GetComponentsInChildren< Transform >()){
				// count advances only on a match, so slots must appear as egg01, egg02 and so on
				// in hierarchy order. A slot out of sequence stops every later match.
				if(trans.name==string.Format( "egg{0:00}", (count+1))){
					
					MeshFilter eggShellClone 	= trans.GetComponentInChildren<MeshFilter>();
					int rate = 1;
				
					// Egg colour 1 uses eggMesh[1], 2 uses eggMesh[0], 3 uses eggMesh[2] and 4
					// uses eggMesh[3]; any other value keeps eggMesh[1].
					int index = Utility.GetRareToEggColor( GetDBMonsterData( rareOrder[count] ).Rare);
					
					switch(index){
					case 1:
						rate = 1;
					break;
					case 2:
						rate = 0;
					break;
					case 3:
						rate = 2;
					break;
					case 4:
						rate = 3;
					break;
					}
					//卵左右入れ替え
					eggShellClone.mesh=eggMesh[rate].mesh;
					
					count++;
				}
			}
		}else{
			foreach(Transform trans in eff_egg.GetComponentsInChildren< Transform >()){
				if(trans.name==string.Format( "egg{0:00}", (count+1))){
					
					MeshFilter eggShellClone 	= trans.GetComponentInChildren<MeshFilter>();
					// Unknown types keep 4, the same index as eggList.L.
					int rate = 4;
					// In mode 3 the list entries are S_GACHA_RESPONSE, while GetDBMonsterData
					// casts them to MonsterCard, so the element type depends on the mode.
					S_GACHA_RESPONSE id= (S_GACHA_RESPONSE)Share.get().param.gachaMonstersList[count];
					switch(id._type) {
					case "enchant_01":    rate = (int)eggList.Q; trans.FindChild(trans.name+"_icon").gameObject.SetActive(false); break;
					case "enchant_02":    rate = (int)eggList.P; trans.FindChild(trans.name+"_icon").gameObject.SetActive(false); break;
					case "enchant_03":    rate = (int)eggList.O; trans.FindChild(trans.name+"_icon").gameObject.SetActive(false); break;
					// Evolution types also set the slot's icon mesh. For example, evolution_01
					// uses shell eggMesh[8] and icon eggMesh[9], whereas the enchant types hide
					// the icon.
					case "evolution_01":  rate = (int)eggList.N; trans.FindChild(trans.name+"_icon").GetComponent<MeshFilter>().mesh=eggMesh[rate+1].mesh; break;
					case "evolution_02":  rate = (int)eggList.M; trans.FindChild(trans.name+"_icon").GetComponent<MeshFilter>().mesh=eggMesh[rate+1].mesh; break;
					case "evolution_03":  rate = (int)eggList.L; trans.FindChild(trans.name+"_icon").GetComponent<MeshFilter>().mesh=eggMesh[rate+1].mesh; break;
					}

					//卵左右入れ替え
					eggShellClone.mesh=eggMesh[rate].mesh;
					
					count++;
				}
			}
		}
	}
	
	void NextAnimation()
	{
		// Restores the gravity saved in StandbyGacha.
		Physics.gravity=baseGravity;
		gacha.SetActive( false );
		gacha_open.SetActive( true );
	}
	
	public void Restart()
	{
		// Both objects are reactivated first because StandbyGacha finds GACHA_OPEN by name, and
		// GameObject.Find ignores inactive objects.
		gacha_open.SetActive( true );
		gacha.SetActive( true );

		StandbyGacha();
	}
	
	MONSTER_DATA GetDBMonsterData( int i ) {
		// Casts result i to MonsterCard and uses its id as the key into monsterTable.
		return Share.get().dataTableManager.monsterTable[((MonsterCard)Share.get().param.gachaMonstersList[i]).id];
	}
}
