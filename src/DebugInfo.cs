/*
 * Draws an on-screen skill-testing panel, but only while RaldanoNoUtility.isDebugSwitch is set.
 * Until GameState on the ScriptObject exposes its Skills reference, OnGUI shows placeholder "Init"
 * boxes. Once that reference exists, it caches the shared controllers and copies each player
 * card's skill ID into saveSkill. From then on it draws a 2x-scaled panel that steps
 * OperaSkills.SkillTestID, fires an opera skill, edits the saved IDs and writes them back to the
 * cards, and activates skill buttons. fps() refreshes a running reading on every OnGUI call.
 */
using UnityEngine;

public class DebugInfo : MonoBehaviour 
{
	// スクリーンに表示するのに使うFPS
    static string fps_info = string.Empty;
	// カウント
    int count;
	float t;
	
	// Space试验用
	public string strSkillID = "1";
	public string strCardID = "0";
	
	// 残りダミーのタグ
	public bool posFlag = true;
	int posCount;
	
	// やーで取ってくるスクリプトオブジェクト
	CreateCoin scCreCoin;
	CoinPusherController scCPC;
	Skills scSkill;
	OperaSkills scOpeSkill;
	CardGameState scCGS;
	MainGameButton scMGB;
	ObjectController scObjCtl;
	
	// 一時保存スキル
	int[] saveSkill = new int[5];
	
	// 時間テーブル
	string name = "up";
	
	// 時間を表示用の種類
	public enum TIME{
		MS,					// 05:03:02:22
		SEC,				// 05:03:02
		MIN					// 05:03
	}

	
	// Use this for initialization
	void Start () 
	{
	}
	
	// デバッグ表示
	void OnGUI()
	{	
		if( RaldanoNoUtility.isDebugSwitch )
		{
	        fps();
	        // The stored reading is drawn only when GUI.tooltip is non-empty, so nothing shows
	        // unless some control has set a tooltip.
	        if( GUI.tooltip != string.Empty ) GUI.Box( new Rect( 0, 0, 200, 50 ), fps_info );
	        
			
			float w = 470;			// Areaの横幅
			float h = 330;			// Areaの縦幅
			
			float x = 10;			// ボックスの表示场所(左から何ピクセルか)
			float y = 10;			// ボックスの表示场所(頭から何ピクセルか)
			
			
			//　初期化用
			if( scSkill == null ){
				// やで所得方法が統一されるまではこの方法
				GameState scGS = GameObject.Find("ScriptObject").GetComponent<GameState>();
				// References are copied only once GameState has Skills set; until then scSkill
				// stays null and the lookup repeats on every call.
				if(scGS.scSkill != null ){
					scCreCoin = scGS.scCreCoin;
					scCPC = scGS.scCPC;
					scSkill = scGS.scSkill;
					scMGB = scGS.scMGB;
					scCGS = scGS.scCGS;
					scOpeSkill = scGS.scOpeSkill;
					scObjCtl = scGS.scObjCtl;
					
					// 所得したスキルをとっておく
					for(int i = 0; i < scCGS.PlayerCards.Length; i++){
						// Slot i mirrors PlayerCards[i], so the rows below can edit IDs without
						// touching the cards until SkillChange is pressed.
						saveSkill[i] = scCGS.PlayerCards[i].SkillID;
					}
				}
				
				// 初期化前は何もしない
				GUILayout.BeginArea( new Rect( x, y, w, h ) );
					// 初期化前の表示項目
						GUILayout.BeginVertical();
						
							// 始め列
							GUILayout.BeginHorizontal();
								// The placeholder rows mirror the live panel's layout. They are
								// drawn even on the call that completed the lookup, because the
								// branch was chosen before it.
								GUILayout.Box( "Init" );
								GUILayout.Box( "Init");
								GUILayout.Box( "Init");
							GUILayout.EndHorizontal();
							
							// 2列目
							GUILayout.BeginHorizontal();
								GUILayout.Box( "Init" );
								GUILayout.Box( "Init" );
							GUILayout.EndHorizontal();
							
							// 3列目
							for(int i = 0; i < 5; i++){
								GUILayout.BeginHorizontal();
									GUILayout.Box( "Init" );
									GUILayout.Box( "Init");
									GUILayout.Box( "Init");
								GUILayout.EndHorizontal();
							}
							
							// 4列目
							GUILayout.BeginHorizontal();
								GUILayout.Box( "Init" );
								GUILayout.Box( "Init" );
							GUILayout.EndHorizontal();
							
						GUILayout.EndVertical();
				GUILayout.EndArea();
			}
			else
			{
				bool buttonState = false;
				// 拡大表示
				float skConvert = 2f;
				// The matrix is saved and reset to identity so the 2x scale around the top-left
				// corner doesn't stack on an earlier transform, and it is restored after EndArea.
				// At scale 2 the 470 by 330 area covers 940 by 660 screen pixels.
				Matrix4x4 backupMatrix = GUI.matrix;
		        GUI.matrix = Matrix4x4.identity;	
		        GUIUtility.ScaleAroundPivot(new Vector2(skConvert, skConvert), Vector2.zero);
				GUILayout.BeginArea( new Rect( x, y, w, h ) );
					// 各表示项目
					GUILayout.BeginVertical();
						
							// 1列目
							GUILayout.BeginHorizontal();
								GUILayout.Box( OperaSkills.SkillTestID.ToString(), GUILayout.MaxWidth(50));
								// Stepping wraps within 0 to 90. Pressing << at 0 gives -1, which
								// becomes 90; pressing >> at 90 gives 91, which becomes 0.
								buttonState = GUILayout.Button( "<<", GUILayout.MaxWidth(50));
								if(buttonState == true){
									OperaSkills.SkillTestID--;
									if(OperaSkills.SkillTestID == -1){
										OperaSkills.SkillTestID = 90;
									}
								}
								buttonState = GUILayout.Button( ">>", GUILayout.MaxWidth(50));
								if(buttonState == true){
									OperaSkills.SkillTestID++;
									if(OperaSkills.SkillTestID == 91){
										OperaSkills.SkillTestID = 0;
									}
								}
							GUILayout.EndHorizontal();
							
							// 2列目 スキル判定＆スキルチェンジ
							GUILayout.BeginHorizontal();
								// スキルの判定
								buttonState = GUILayout.Button( "UseOperaSkill", GUILayout.MaxWidth(100));
								if(buttonState == true){
									scOpeSkill.UseOpeSkill();
								}
								// スキルのチェンジ
								for(int i = 0; i < 5; i++){
									// SkillChange is tinted green while any card's current ID
									// differs from its saved entry, marking edits not yet applied.
									// GUI.color returns to white afterwards so later controls
									// aren't tinted.
									if(scCGS.PlayerCards[i].SkillID != saveSkill[i]){
										GUI.color = Color.green;
										break;
									}
								}
								buttonState = GUILayout.Button( "SkillChange", GUILayout.MaxWidth(100));
								if(buttonState == true){
									// Writes all five saved IDs to the cards and renames each
									// skill-text sprite after the TextureID of that skill's
									// gSkillDataTables entry, so every saved ID must index that
									// table.
									GameObject[] objSkills = scObjCtl.GetUseObjectArray( GameEnum.eUseObject.SkillText0, 5 );
									for(int i = 0; i < 5; i++){
										scCGS.PlayerCards[i].SkillID = saveSkill[i];
										UISprite checkImage = objSkills[i].GetComponent <UISprite>();
										checkImage.spriteName = "MAIN_btn_skill_i" + scSkill.gSkillDataTables[ scCGS.PlayerCards[ i ].SkillID ].TextureID;
									}
								}
								GUI.color = Color.white;
							GUILayout.EndHorizontal();
							
							// 3列目〜5列
							for(int i = 0; i < 5; i++){
								GUILayout.BeginHorizontal();
									GUILayout.Box( saveSkill[i].ToString(), GUILayout.MaxWidth(50));
									// Saved IDs wrap within 0 to 134; for example, << at 0 yields
									// 134.
									buttonState = GUILayout.Button( "<<", GUILayout.MaxWidth(50));
									if(buttonState == true){
											saveSkill[i]--;
											if(saveSkill[i] == -1){
												saveSkill[i] = 134;
											}
									}
									buttonState = GUILayout.Button( ">>", GUILayout.MaxWidth(50));
									if(buttonState == true){
											saveSkill[i]++;
											if(saveSkill[i] == 135){
												saveSkill[i] = 0;
											}
									}
								GUILayout.EndHorizontal();
							}
							
							// 6列目
							GUILayout.BeginHorizontal();
								buttonState = GUILayout.Button( "SkillMax", GUILayout.MaxWidth(100));
								if(buttonState == true){
									for(int i = 0; i < 5; i++){
										if((0 < scCGS.PlayerCards[i].MonsterID) && (0 < scCGS.PlayerCards[i].SkillID)){
											scMGB.SkillButtonActive(i,true);											
										}
									}									
								}
							GUILayout.EndHorizontal();
							
						GUILayout.EndVertical();
				GUILayout.EndArea();		        			
		        GUI.matrix = backupMatrix;
			}
		}
	}
	
	// FPS計算
	void fps()
	{
		// Once at least one second has accumulated, the reading shows the elapsed time and the
		// count, e.g. "1.02[s] : 61[frm]", and both counters restart from zero.
		t += Time.deltaTime;
		count++;
		if( t >= 1f )
		{
			fps_info = t + "[s] : " + count + "[frm]";
			t = 0f;
			count = 0;
		}
	}
	
	// 時間表示用の変数を作成
	private string SetTimeValue( float nowTime, TIME TimeNum = TIME.MS )
	{
		// 返り値用の時間初期化
		string TimeValue = "0";
		
		// 秒のみ変換できる状態にする
		int calcTime = (int)Mathf.Floor( nowTime );
		
		// 表示用変数を作成
		int iHour = calcTime / 3600;
		int iMin = ( calcTime - iHour * 3600 ) / 60;
		int iSecond = calcTime - iHour * 3600 - iMin * 60;
		// Hundredths are the last two digits of nowTime*100 floored: 65.5 gives "6550", so "50".
		// Below 0.1 seconds this string has at most one digit, and the method returns "0".
		string iMSecond = "" + (int)Mathf.Floor( nowTime * 100 );
		if( 1 < iMSecond.Length ) {
			// バグに対応(100の場合、01とは表示しない)
			string iMSecond2 = iMSecond.Substring( iMSecond.Length - 2, 2 );
			// Each part is zero-padded to two digits. Tracing 65.5: calcTime is 65, so hours 0,
			// minutes 1, seconds 5. MS then gives "00:01:05:50", SEC gives "00:01:05" and MIN
			// gives "00:01".
			string strSecond = iSecond < 10 ? "0" + iSecond : "" + iSecond;
			string strMin = iMin < 10 ? "0" + iMin : "" + iMin;
			string strHour = iHour < 10 ? "0" + iHour : "" + iHour;
			TimeValue = strHour + ":" + strMin + ":" + strSecond + ":" + iMSecond2;
			// 時間の表示を区切る（秒/分のみ表示に利用する）
			switch( TimeNum ) {
			case TIME.MS:
				TimeValue = strHour + ":" + strMin + ":" + strSecond + ":" + iMSecond2;
				break;
			case TIME.SEC:
				TimeValue = strHour + ":" + strMin + ":" + strSecond;
				break;
			case TIME.MIN:
				TimeValue = strHour + ":" + strMin;
				break;
			}
		}
		return TimeValue;
	}
}
