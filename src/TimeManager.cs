/*
 * Drives the race point display in the header. Each frame it works out how many points have
 * regenerated from the seconds since the last server update, and how many seconds are left until
 * the next point, then eases the point bar toward the new ratio. Start needs MENU_TAB/Header to
 * exist.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {
	public const int RECOVERY_TIME_SEC = 600;
	private bool barMove;
	private bool moveDirection;
	private float baseBarLength;
	private CellTab_header cth;
	private int lastRP;
	private int lastDispTime;
	// Use this for initialization
	void Start () {
		cth = GameObject.Find("MENU_TAB/Header").GetComponent<CellTab_header>();

		barMove = false;
		moveDirection = true;
		baseBarLength = gageLengthRP();

		lastDispTime = 0;

		CntStart();
		cth.setRpBar(gageLengthRP());
		cth.setRpRest(0);
		lastRP = Share.get().param.user.racePointNow;
	}


	// Update is called once per frame
	void Update () {

		// RP回復
		if( lastRP != Share.get().param.user.racePointMax ){

			// Worked example: 1450 elapsed seconds gives add = 2 and restTime = 600 - 250 = 350;
			// once racePoint + add reaches racePointMax, RP is capped at the maximum and the
			// countdown shown is 0.
			int base_timecnt = GetTimeCnt();
			// タイム取得
			int	restTime	=	RECOVERY_TIME_SEC - ( base_timecnt % RECOVERY_TIME_SEC );
			int	add			=	base_timecnt /RECOVERY_TIME_SEC;
			int RP = Share.get().param.user.racePoint + add;
			if( Share.get().param.user.racePointMax <= RP ){
				restTime = 0;
				RP = Share.get().param.user.racePointMax;
			}

			if( restTime != lastDispTime )
			{
				cth.setRpRest(restTime);
				lastDispTime = restTime;
			}

			if( lastRP != RP ){
				Share.get().param.user.racePointNow = RP;
				cth.setRp(Share.get().param.user.racePointNow,Share.get().param.user.racePointMax);
				CntStart();
				lastRP = RP;
			}
		}

		if( barMove ){
			GaugeLengthUpdate();
		}
	}

	/// <summary>
	/// Moves the bar 0.01 per frame toward the target ratio, so going from 0.5 to 0.55 takes about
	/// five frames; once the target is reached or passed, the exact ratio is set and the movement
	/// stops.
	/// </summary>
	private void GaugeLengthUpdate()
	{
		bool FinFlag = false;
		float newBarLen = gageLengthRP();
		if( moveDirection ){
			if( newBarLen > baseBarLength ){
				// 上昇
				baseBarLength += 0.01f;
				cth.setRpBar(baseBarLength);
			} else {
				FinFlag = true;
			}
		} else {
			// 下降
			if( newBarLen < baseBarLength ){
				baseBarLength -= 0.01f;
				cth.setRpBar(baseBarLength);
			} else {
				FinFlag = true;
			}
		}

		if( FinFlag ){
			cth.setRpBar(newBarLen);
			baseBarLength = newBarLen;
			barMove = false;
		}
	}

	// 現在のＲＰ割合を計算
	private float gageLengthRP()
	{
		if( (Share.get().param.user.racePointNow == 0) || (Share.get().param.user.racePointMax == 0) ){
			return 0;
		}
		return (float)Share.get().param.user.racePointNow / (float)Share.get().param.user.racePointMax;
	}

	public int GetTimeCnt()
	{
		int cnt = (int)(RaldanoDate.getUnixTime() - Share.get().param.user.diffTime - Share.get().param.user.update_d);
		return cnt;
	}

	public void CntStart()
	{
		if( gageLengthRP() > baseBarLength ){
			moveDirection = true;
		} else {
			moveDirection = false;
		}

		barMove = true;
	}
}
