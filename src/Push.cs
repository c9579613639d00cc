/*
 * Runs the pusher's animation as a small state machine over the object named "pusher0" plus
 * GameState.PusherIndex. SetStatus ignores a repeated state, clears IsInit and runs
 * UpdatePusherState, which performs the new state's one-time action. PushStateBack remembers the
 * last state other than stop, pause or resume, so resume can restore it. StartState must run
 * first: it finds the pusher, leaves it paused in normal motion and adds the five PusherMove clips
 * that PusherChange crossfades to.
 */
using UnityEngine;

public class Push : MonoBehaviour 
{
	// プッシャーの状態
	public enum PUSH_STATE
	{
		PUSH_NORMAL = 0,		// 通常
		PUSH_SWEEP,				// 払い出し
		PUSH_DOWN,				// 落とす
		PUSH_STOP,				// 止める
		PUSH_PAUSE,				// ポーズ
		PUSH_RESUME,			// ポーズから復帰
		PUSH_CHANGE,			// プッシャーの変更
	}

	// 状態の変数
	public PUSH_STATE PushState = PUSH_STATE.PUSH_STOP;
	// ポーズ状態から復帰するときに一時的に値を保存する変数
	public PUSH_STATE PushStateBack = PUSH_STATE.PUSH_STOP;

	public GameObject		objPusher;					// プッシャーオブジェクトの変数
	private AnimationClip	clipMove;					// プッシャー移動アニメーション
	public int				PusherLevel;				// 現在のプッシャーのレベル
	public float			PusherSpeed;				// プッシャーの速度変数用
	private bool			IsInit;						// アニメーションの再生初期値

	// Table
	private float[,]		PushTable = new float[,]
	{
		//	PusherInPos			PusherOutPos
		{	65f,				120f   },			
		{	53f,				140f   },			
		{	41f,				140f   },			
		{	30f,				140f   },			
		{	0f,					140f   }			
	};

	// 初期化
	public void StartState()
	{
		GameState scGS = GameObject.Find("ScriptObject").GetComponent<GameState>();
		string str = scGS.PusherIndex.ToString();
		objPusher = GameObject.Find( "pusher0" + str );
		PushState = PUSH_STATE.PUSH_STOP;
		// From STOP, NORMAL plays pusher_normal and records NORMAL in PushStateBack; PAUSE then
		// freezes it at speed 0.
		SetStatus( PUSH_STATE.PUSH_NORMAL );
		SetStatus( PUSH_STATE.PUSH_PAUSE );
		PusherLevel = 0;
		PusherAnimationInit();
	}

	//　更新
	public void UpdateState()
	{
		UpdatePusherState();
	}

	// プッシャーの状態移行用関数
	public void SetStatus( PUSH_STATE st )
	{
		if( PushState == st )
			return;
		PushState = st;
		IsInit = false;
		UpdatePusherState();
	}

	// プッシャー状態更新
	private void UpdatePusherState()
	{
		switch( PushState )
		{
		case PUSH_STATE.PUSH_NORMAL: 
			if( !IsInit )
			{
                // PushStateBack still holds the previous active state here. Coming from sweep or
                // change, the normal motion fades in over 0.5 seconds; if the previous state was
                // already normal, nothing restarts.
                if (PushStateBack == PUSH_STATE.PUSH_SWEEP || PushStateBack == PUSH_STATE.PUSH_CHANGE)
                {
                    objPusher.animation.CrossFade("pusher_normal", 0.5f);                    
                }
                else if(PushStateBack != PUSH_STATE.PUSH_NORMAL)
                {
                    objPusher.animation.Play("pusher_normal");
                }
				IsInit = true;
			}
			break;
		case PUSH_STATE.PUSH_DOWN: 
			if( !IsInit ){
				objPusher.animation.CrossFade( "pusher_down", 1f );
				IsInit = true;
			}
			break;
		case PUSH_STATE.PUSH_SWEEP: 
			if( !IsInit ){
				objPusher.animation.CrossFade( "pusher_sweep", 1f );
				IsInit = true;
			}
			break;
		case PUSH_STATE.PUSH_STOP: 
			// STOP has no IsInit guard and stops the animation whenever it is playing.
			if( objPusher.animation.isPlaying == true ){
				objPusher.animation.Stop();
			}
			break;
		case PUSH_STATE.PUSH_PAUSE:
			if( !IsInit )
			{
				foreach( AnimationState animeState in objPusher.animation )
				{
				    animeState.speed = 0f;
				}
				IsInit = true;
			}
			break;
		case PUSH_STATE.PUSH_RESUME:
			if( !IsInit )
			{
				foreach( AnimationState animeState in objPusher.animation )
				{
				    animeState.speed = 1f;
				}
				// The saved state is restored directly with IsInit left true, so its start
				// animation isn't replayed.
				PushState = PushStateBack;
				IsInit = true;
			}
			break;
		case PUSH_STATE.PUSH_CHANGE:		// プッシャーの変更
            break;
		}

		switch( PushState )
		{
		case PUSH_STATE.PUSH_STOP:
		case PUSH_STATE.PUSH_PAUSE:
		case PUSH_STATE.PUSH_RESUME:
			break;
		default:
			PushStateBack = PushState;
			break;
		}
	}

	// プッシャー変更
	public void PusherChange( int Level )
	{
		PusherLevel = Level;

		if (clipMove == null)
		{
			clipMove = (AnimationClip)Instantiate(objPusher.animation["pusher_normal"].clip);
		}		
        // Level must be 0 to 4, since only those PusherMove clips are added.
        objPusher.animation.CrossFade("PusherMove" + Level, 1f);
	}

	private void PusherAnimationInit()
	{
        clipMove = (AnimationClip)Instantiate(objPusher.animation["pusher_normal"].clip);

		for (int i = 0; i < 5; i++)
		{
            // Each level's curve moves local z from the inner position out at 2 seconds and back
            // at 4 seconds; for example, level 1 goes 53, 140, 53.
            clipMove.SetCurve(string.Empty, typeof(Transform), "localPosition.z",
				new AnimationCurve(new Keyframe(0, PushTable[i, 0]),
                new Keyframe(2.0f, PushTable[i, 1]),
				new Keyframe( 4.0f, PushTable[i, 0])));

            objPusher.animation.AddClip(clipMove, "PusherMove" + i);
		}        
	}
}
