using UnityEngine;

/// <summary>
/// Monster card held by the player; serialId and id are set to None by clear() to mark an empty
/// slot.
/// </summary>
public class MonsterCard {

	// None設定用
	public const int None = -1;
	public long serialId;
	public int id;
	public int exp;
	public int level;
	public int pictorial;
	public int newFlg;
	public bool evolveFlag;

	/// <summary>レア度 </summary>
	public int rare;
	/// <summary>ステータスー素早さ </summary>
	public int speed;		
	/// <summary>ステータスー属性 </summary>
	public int attr;			
	/// <summary>ステータスーコスト </summary>
	public int cost;			
	/// <summary>ステータスーライフ </summary>
	public int life;			
	/// <summary>ステータスースキルID　 </summary>
	public int skillId;	

	/// <summary>
	/// データクリア
	/// </summary>
	public void clear()
	{
		// None widens to -1L here, so an empty card has serialId -1.
		serialId 	= None;
		id 			= None;
		exp 		= 0;
		level 		= 0;
		pictorial   = 0;
		newFlg		= 0;
		evolveFlag	= false;
		rare		= 0;
		speed		= 0;
		attr 		= 0;
		cost 		= 0;
		life 		= 0;
		skillId 	= 0;
	}
}
