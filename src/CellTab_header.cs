/*
 * Binds the header bar's number displays, name label and gauges to its child objects, then exposes
 * setters that push player values into them. awake first clones the num_rp_rest and num_exp_rest
 * prefabs under this object, then scans descendants by name and caches each matching component.
 * The setters work only after awake has run and only if children with those names exist.
 * setExpRest and setRpRest also show or hide their widget, based on the level cap and the
 * remaining time.
 */
using UnityEngine;

public class CellTab_header : BaseCell {

	[HideInInspector]
	public UILabel			userName;	//	ユーザーネーム

	[HideInInspector]
	public NumberFont		crystal;	//	水晶
	[HideInInspector]
	public NumberFont		expRest;	//	経験値　あと何ポイントで次のレベル？
	[HideInInspector]
	public NumberFont		gold;		//	所持金額　GOLD
	[HideInInspector]
	public NumberFont		rank;		//	ランク　レベル
	[HideInInspector]
	public AlignmentObject	rp;			//	行動力の数字の整列
	[HideInInspector]
	public NumberFont		rpDeno;		//	行動力バー　ゲージの、MAX数値を入れる。
	[HideInInspector]
	public NumberFont		rpNume;		//	行動力バー　ゲージの、分数！　たとえば、120／255　の前の方の数字
	[HideInInspector]
	public NumberFont		rpRest;		//	体力回復までの時間
	[HideInInspector]
	public NumberFont		vs;			//	ＰＶＰチケット

	[HideInInspector]
	public UISprite			expBar;//	経験値バー
	[HideInInspector]
	public UISprite			rpBar;//	行動力バー

	public override void awake(){
		// The two prefabs are cloned before the scan so the child search below can find them and
		// fill rpRest and expRest.
		RaldanoUtility.clone( ( GameObject )Resources.Load( "prefab/num_rp_rest" ), gameObject.transform, true );
		RaldanoUtility.clone( ( GameObject )Resources.Load( "prefab/num_exp_rest" ), gameObject.transform, true );

		// GetComponentsInChildren includes this object itself and skips inactive children by
		// default; if two descendants share a name, the one visited last wins.
		Transform[] cellObject = gameObject.GetComponentsInChildren<Transform>();
		foreach( Transform child in cellObject ){
			 switch( child.name){
			case "num_cry":
				crystal	= child.gameObject.GetComponent<NumberFont>();
				break;
			case "num_exp_rest":
				expRest	= child.gameObject.GetComponent<NumberFont>();
				break;
			case "num_gold":
				gold	= child.gameObject.GetComponent<NumberFont>();
				break;
			case "num_rank":
				rank	= child.gameObject.GetComponent<NumberFont>();
				break;
			case "num_rp":
				rp	= child.gameObject.GetComponent<AlignmentObject>();
				break;
			case "num_rp_deno":
				rpDeno	= child.gameObject.GetComponent<NumberFont>();
				break;
			case "num_rp_nume":
				rpNume	= child.gameObject.GetComponent<NumberFont>();
				break;
			case "num_rp_rest":
				rpRest	= child.gameObject.GetComponent<NumberFont>();
				break;
			case "num_vs":
				vs	= child.gameObject.GetComponent<NumberFont>();
				break;
			case "UserName":
				userName	= child.gameObject.GetComponent<UILabel>();
				break;
			case "exp_bar":
				expBar	= child.gameObject.GetComponent<UISprite>();
				break;
			case "rp_bar":
				rpBar	= child.gameObject.GetComponent<UISprite>();
				break;
			}
		}
	}

	public void setCrystal( int crystal ){
		this.crystal.SetValue( crystal );
	}

	public void setExpRest( int expRest ){

		// The last entry of userLvTable is read as the level cap, so an empty table would throw;
		// e.g. with a last UserLv of 100, rank 99 shows the counter and rank 100 hides it.
		int maxLv = Share.get().dataTableManager.userLvTable[ Share.get().dataTableManager.userLvTable.Length-1 ].UserLv;

		if( Share.get().param.user.rank < maxLv ){
			this.expRest.gameObject.SetActive( true );
			this.expRest.SetValue( expRest );
		}else{
			this.expRest.gameObject.SetActive( false );
		}
	}

	public void setGold( int gold ){
		this.gold.SetValue( gold );
	}
	
	public void setRank( int rank ){
		this.rank.SetValue( rank );
	}
	
	/// <summary>
	/// max goes to the denominator and rp to the numerator, e.g. 120 of 255; DoAlignment runs after
	/// both values change so the group is laid out with the final numbers.
	/// </summary>
	public void setRp( int rp, int max ){

		rpDeno.SetValue( max );
		rpNume.SetValue( rp );
		this.rp.DoAlignment();
	}

	public void setRpRest( int rpRest ){
		// Zero or negative seconds hide the timer; a positive value such as 90 is shown through
		// SetTimeValue in seconds.
		if( 0<rpRest ){
			this.rpRest.gameObject.SetActive( true );
			this.rpRest.SetTimeValue( rpRest, NumberFont.TIME.SEC );
		}else{
			this.rpRest.gameObject.SetActive( false );
		}
	}

	public void setVs( int pvpTicket ){
		vs.SetValue( pvpTicket );
	}

	/// <summary>
	/// fillAmount is a fill fraction, so callers pass a ratio, e.g. 0.25 for a quarter-filled bar,
	/// not raw points.
	/// </summary>
	public void setExpBar( float exp ){
		expBar.fillAmount = exp;
	}

	public void setRpBar( float rp ){
		rpBar.fillAmount = rp;
	}

	public void setUserName( string str ){
		userName.text = str;
	}

}
