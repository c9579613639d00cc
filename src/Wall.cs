/*
 * Moves the wall object named "wall0" plus GameState.PusherIndex by animation. StartState must run
 * first; it places the wall at z 98 with level 0. SetStatus plays the fill or put-back crossfade,
 * and WallChange slides the wall to the height listed for a level.
 */
using UnityEngine;

public class Wall : MonoBehaviour 
{
	public enum WALL_STATE
	{
		WALL_NORMAL = 0,	// 通常
		WALL_FULL,			// 埋め立て
		WALL_PUT_BACK		// 戻す
	}

	public WALL_STATE WallState;		// ステータス

	// 現在のレベル
	public int WallLevel;

	GameObject objWall;				// 用途に応じて背景を変えてるようなので、取得してアニメーションで制御する
	AnimationClip clipMove; 		// アニメーションを作る

	// 高さリスト(11/19)VG用に少し位置の調整が入ってる
	float[] WalllTable = new float[]
	{
		98,		//Normal	
		84,		//Normal1	
		69,		//Normal2	
		55,		//Normal3	
		30,	    //Rich1		
		10,	    //Rich2		
		160		//Full		
	};

	// セットアップ処理
	public void StartState()
	{
		// ステージに応じた壁を取得してくる
		GameState scGS = GameObject.Find("ScriptObject").GetComponent<GameState>();
		string str = scGS.PusherIndex.ToString();
		objWall = GameObject.Find( "wall0" + str );
		
		objWall.transform.localPosition = new Vector3( 0, 0, 98 );		//初期設定
		
		// 壁のレベルを初期化
		WallLevel = 0;
	}
	
	// 現在の状態をセットする
    public void SetStatus( WALL_STATE st )
	{
		WallState = st;
		// 現在の状態を更新する
		UpdateWallrState();
	}
	
	// 更新処理
	private void UpdateWallrState()
	{
		switch( WallState )
		{
		case WALL_STATE.WALL_NORMAL:
			break;
		case WALL_STATE.WALL_FULL:		// 埋め立てる
			objWall.animation.CrossFade( "wall_in", 0.25f );
			break;
		case WALL_STATE.WALL_PUT_BACK:		// 戻す
			objWall.animation.CrossFade( "wall_out", 0.25f );
			// 通常状態になる
			SetStatus( WALL_STATE.WALL_NORMAL );
			break;
		}
			
	}
	
	// 壁位置変更
	public void WallChange( int Level )
	{
		WallLevel = Level;
		
		// 再生成する必要はないので、clipが作られてなければ作る
		if( clipMove == null )
		{
			clipMove = (AnimationClip)Instantiate( objWall.animation["wall_in"].clip );
		}
        		
		// The clip starts from the current z so the wall doesn't jump; for example, level 2 from
		// 98 slides to 69 in 0.5 seconds. Level must index the seven-entry table.
		float Width = objWall.transform.localPosition.z;
		clipMove.SetCurve( "", typeof( Transform ), "localPosition.z", new AnimationCurve( new Keyframe(0, Width ), new Keyframe(0.5f, WalllTable[WallLevel])));
		objWall.animation.AddClip( clipMove, "WallMove" );
		objWall.animation.Play( "WallMove" );
	}
	
	// 指定の幅を返す
	public float GetWallRange( int index )
	{
		return WalllTable[index];
	}
}
