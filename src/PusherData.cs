/*
 * Static lookup tables and small record types. The tables hold coin and cube bonus amounts,
 * per-element rates, per-stage speed meter values, a six-by-five grid of starting coin positions
 * and an image index table for skill buttons. The record types are tutorial step codes, a gacha
 * response holder and help entries that a component keeps as an array. Nothing here computes a
 * value. Values are reached by array position, so reordering or resizing an array changes what
 * each index returns.
 */
using UnityEngine;

/// <summary>
/// Each speedMeterCoin row equals the row before plus 0.2 in every column, so column 2 reads 0.6,
/// 0.8, 1.0, 1.2. CoinTowerTable1 holds 30 x, y, z triples in six levels of five, with x from -4 to
/// 4 in steps of 2 and z fixed at -8.1. Entry 7 is the third entry of the second level, (0, 3.98,
/// -8.1).
/// </summary>
public class PusherData
{
	//--------------------------------------------------
	//コイン系のバトルボーナスの量
	public static int[] gCoinBonus = {1000,1500,2000,3000,8000,};
	//--------------------------------------------------
	//キューブ系のバトルボーナスの量
	public static int[] gCubeBonus = {5000,7500,15000,25000,};
	//--------------------------------------------------
	//属性ごとのボーナス増加率
	public static float[] gElementBonus = {0.15f, 0.2f, 0.25f, 0.3f, 0.15f,};
	//--------------------------------------------------

	/// <summary>Fire, Water, Tree, Angel, Devil</summary>
	public static float[] gPvpBonusPlayer = {0.8f, 1.0f, 1.5f, 2.0f, 0.5f, };
	/// <summary>Fire, Water, Tree, Angel, Devil</summary>
	public static float[] gPvpBonusEnemy = {1.5f, 1.0f, 0.8f, 0.2f, 2.0f, };


	//------------------------------------------------------
	//stageごとのスピードメーター
	public static float[][] speedMeterCoin = {
		new float[]{0.3f, 0.4f, 0.6f, 0.6f, 0.2f},
		new float[]{0.5f, 0.6f, 0.8f, 0.8f, 0.4f},
		new float[]{0.7f, 0.8f, 1.0f, 1.0f, 0.6f},
		new float[]{0.9f, 1.0f, 1.2f, 1.2f, 0.8f},
	};
	
	/// <summary>
	/// Same four-by-five layout as speedMeterCoin, but the first two rows are equal and each later
	/// row adds 0.2, so column 2 reads 1.5, 1.5, 1.7, 1.9.
	/// </summary>
	public static float[][] speedMeterCube = {
		new float[]{1.2f, 1.3f, 1.5f, 1.5f, 1.1f},
		new float[]{1.2f, 1.3f, 1.5f, 1.5f, 1.1f},
		new float[]{1.4f, 1.5f, 1.7f, 1.7f, 1.3f},
		new float[]{1.6f, 1.7f, 1.9f, 1.9f, 1.5f},
	};
	//------------------------------------------------------
	//コインプッシャーの初期配置座標（x, y, z）
	public static float[][] CoinTowerTable1 = {
		new float[]{-4.0f, 3.66f, -8.1f}, new float[]{-2.0f, 3.66f, -8.1f}, new float[]{0.0f, 3.66f, -8.1f}, new float[]{2.0f, 3.66f, -8.1f}, new float[]{4.0f, 3.66f, -8.1f}, //1段目
		new float[]{-4.0f, 3.98f, -8.1f}, new float[]{-2.0f, 3.98f, -8.1f}, new float[]{0.0f, 3.98f, -8.1f}, new float[]{2.0f, 3.98f, -8.1f}, new float[]{4.0f, 3.98f, -8.1f}, //2段目
		new float[]{-4.0f, 4.31f, -8.1f}, new float[]{-2.0f, 4.31f, -8.1f}, new float[]{0.0f, 4.31f, -8.1f}, new float[]{2.0f, 4.31f, -8.1f}, new float[]{4.0f, 4.31f, -8.1f}, //3段目
		new float[]{-4.0f, 4.65f, -8.1f}, new float[]{-2.0f, 4.65f, -8.1f}, new float[]{0.0f, 4.65f, -8.1f}, new float[]{2.0f, 4.65f, -8.1f}, new float[]{4.0f, 4.65f, -8.1f}, //4段目
		new float[]{-4.0f, 4.99f, -8.1f}, new float[]{-2.0f, 4.99f, -8.1f}, new float[]{0.0f, 4.99f, -8.1f}, new float[]{2.0f, 4.99f, -8.1f}, new float[]{4.0f, 4.99f, -8.1f}, //5段目
		new float[]{-4.0f, 5.33f, -8.1f}, new float[]{-2.0f, 5.33f, -8.1f}, new float[]{0.0f, 5.33f, -8.1f}, new float[]{2.0f, 5.33f, -8.1f}, new float[]{4.0f, 5.33f, -8.1f}, //6段目
	};
}

//--------------------------------------------------------
public class SkillBtnData
{
    //ピッカー画像のIndexテーブル
	public static int[] tempImageIndex =
	{
		14, 14, 15, 15,
		19, 19, 20, 20, 21, 21, 22, 22, 23, 23,
		24, 19, 25, 20, 26, 21, 27, 22, 28, 23,
		46, 46, 47, 46, 48, 46, 49, 46,
		50, 50, 51, 50, 52, 50, 53, 50,
		54, 54, 55, 54, 56, 54, 57, 54,
		58, 58, 59, 58, 60, 58, 61, 58,
		62, 62, 63, 62, 64, 62,
		65, 65, 66, 65,
		67, 67, 68, 67,
		69, 69, 70, 69,
		72, 72, 73, 73,
		77, 77, 78, 77, 79, 77,
		80, 80, 81, 80, 82, 80,
		83, 83, 84, 83, 85, 83,
		86, 86, 87, 86, 88, 86,
		89, 89, 90, 89, 91, 89,
		93, 93, 94, 94, 95, 95,
		100, 15, 10, 14,
	};

	//------------------------------------------------
}
//------------------------------------------------------------

public class TUTORIAL_STATE
{
	/// <summary>
	/// The step values rise from START at 1 to CLEAR_READY at 19, and CLEAR at 100 stands apart
	/// from that run. Each of the three races has SET, run, END and RECV codes.
	/// </summary>
	public const int CLEAR      = 100;
	public const int START      = 1;
	public const int DECK_RECV  = 2;
	public const int RACE1_SET  = 3;
	public const int RACE1      = 4;	
	public const int RACE1_END  = 5;
	public const int RACE1_RECV = 6;	
	public const int UPGRADE      = 7;
	public const int UPGRADE_RECV = 8;		
	public const int RACE2_SET  = 9;
	public const int RACE2      = 10;	
	public const int RACE2_END  = 11;
	public const int RACE2_RECV = 12;	
	public const int EVOLUTION      = 13;
	public const int EVOLUTION_RECV = 14;		
	public const int RACE3_SET     = 15;
	public const int RACE3      = 16;	
	public const int RACE3_END  = 17;
	public const int RACE3_RECV = 18;	
	public const int CLEAR_READY  = 19;	
}

public class S_GACHA_RESPONSE
{
	public int      _index;
	public string   _type;
	public int      _count;
	
	public S_GACHA_RESPONSE()
	{
		// Starts at -1, which lies outside any array index, while the count starts at 0.
		_index =-1;
		_type = string.Empty;
		_count =0;
	}
}
//------------------------------------------------------------

[System.Serializable]
public class HELP_DATA
{
	public int HelpID;
	public string HelpName;
	public string HelpDetail;
	public HELP_DATA()
	{
		HelpID = 0;
		HelpName = string.Empty;
		HelpDetail = string.Empty;
	}
}

/// <summary>
/// A component whose public dataTables array can be filled in the Inspector, because HELP_DATA is
/// marked System.Serializable.
/// </summary>
public class HelpData : MonoBehaviour
{
	public HELP_DATA[] dataTables;
}
