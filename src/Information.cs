using UnityEngine;
using System.Collections;

/// <summary>
/// Inbox notice; a notice may carry a single item through itemType, itemId and itemNum, or several
/// through giftList.
/// </summary>
public class Information {

	/// <summary>
	/// お知らせID
	/// </summary>
	public int infoId;
	
	/// <summary>
	/// 種別
	/// </summary>
	public int type;

	/// <summary>
	/// 本文
	/// </summary>
	public string message;

	/// <summary>アイテム種別</summary>
	public class ItemType
	{
		/// <summary>お知らせ </summary>
		public const int information 	= 0;
		/// <summary>ゴールド  (int </summary>
		public const int gold  			= 1;
		/// <summary>フレンドPT</summary>
		public const int friendP  		= 2;
		/// <summary>クリスタル (int</summary>
		public const int crystal 		= 3;
		/// <summary>PVP_PT </summary>
		public const int pvpP	 		= 4;
		/// <summary>PVPチケット</summary>
		public const int pvpTicket 		= 5;
		/// <summary>モンスター (1)</summary>
		public const int monster  		= 6;
		/// <summary>火消し薬</summary>
		public const int feverkey		 = 8;
		/// <summary>アップグレード強化(★1)</summary>
		public const int upgrade01 		= 9;
		/// <summary>アップグレード強化(★2)</summary>
		public const int upgrade02 		= 10;	
		/// <summary>アップグレード強化(★3)</summary>
		public const int upgrade03 		= 11;	
		/// <summary>進化素材(★1)</summary>
		public const int evolution01  	= 12;
		/// <summary>進化素材(★2)</summary>
		public const int evolution02  	= 13;
		/// <summary>進化素材(★3)</summary>
		public const int evolution03  	= 14;
	}

	/// <summary>
	/// アイテムタイプ
	/// </summary>
	public int itemType;

	/// <summary>
	/// アイテムID
	/// </summary>
	public int itemId;

	/// <summary>
	/// アイテム個数
	/// </summary>
	public int itemNum;

	/// <summary>
	/// プレイヤー経験値
	/// </summary>
	public int exp;	
	
	/// <summary>
	/// プレゼント配列
	/// {アイテムタイプ、個数、アイテムID}
	/// </summary>
	public ArrayList giftList = new ArrayList();
	
	/// <summary>
	/// イベントデータクリア
	/// </summary>
	public void clear()
	{
		infoId 		  		= 0;			
		type 		  		= 0;
		message		  		= string.Empty;
		itemType 	  		= 0;
		itemId 		  		= 0;
		itemNum 	  		= 0;
		exp 		        = 0;
		// The list is emptied in place rather than replaced, so every holder of this same list
		// reference also sees it empty.
		giftList.Clear();
	}

}
