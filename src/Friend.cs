using UnityEngine;
	
/// <summary>
/// Friend entry; status is 0 friend, 1 request sent, 2 awaiting approval, and clear() leaves status
/// at 0, which reads as an existing friend.
/// </summary>
public class Friend {

	/// <summary>
	/// ユーザID
	/// </summary>
	public int userId;
	
	/// <summary>
	/// 対象プレイヤー名称
	/// </summary>
	public string name;

	/// <summary>
	/// 状態(0:フレンド、1:申請済み、2:承認依頼)
	/// </summary>
	public int status;

	/// <summary>
	/// プレイヤーレベル
	/// </summary>
	public int level;

	/// <summary>
	/// モンスターID
	/// </summary>
	public int monsterId;

	/// <summary>
	/// ログインしてない日数
	/// </summary>
	public int login_d;

	/// <summary>
	/// プレイヤー経験値
	/// </summary>
	public int exp;

	/// <summary>
	/// 勝利回数
	/// </summary>
	public int wins;
	
	/// <summary>
	/// 敗戦回数
	/// </summary>
	public int loses;

	/// <summary>
	/// PT
	/// </summary>
	public int point;


	/// <summary>
	/// データクリア
	/// </summary>
	public void clear()
	{
		// -1 marks an empty entry, so a cleared friend is never mistaken for a real user id 0.
		userId 				= -1;
		name		 		= string.Empty;
		status				= 0;
		level				= 0;
		monsterId			= 0;
		login_d				= 0;
		exp					= 0;
		wins				= 0;
		loses				= 0;
		point				= 0;
	}
}
