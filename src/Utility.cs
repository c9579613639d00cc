/*
 * Static helpers shared by the menu screens. They find menus and dialogs by scene object names,
 * set up position tweens, and load card, monster, operator and banner textures. They also turn
 * server JSON into monster, friend, notice and guerrilla records, and work out monster level, life
 * and speed from the data tables. Most methods read and write one shared state reached through
 * Share.get(): the tables in dataTableManager, and the lists and arrays in param and save. Race
 * progress has a required order: addRaceClear rebuilds raceClearState from the server and then
 * calls ClearFlagUpdate, which derives area and map states and unlocks further races through
 * CheckRaceCondition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Every member is static and the class holds no fields, so the only state any call changes is what
/// lives behind Share.get().
/// </summary>
public class Utility
{
	/**
	 * RaldanoBackButton.
	 */
	public static RaldanoBackButton addBackButton( GameObject obj )
	{
		// The component is placed on obj and pinned to the bottom-right corner before it is
		// returned.
		RaldanoBackButton bb = RaldanoUtility.addComponentOnce<RaldanoBackButton>( obj );
		bb.setDispPosition( RaldanoBackButton.Position.RightBottom );
		return bb;
	}

	/**
	 * Menu.
	 */
	/** タブメニュー. */
	public static MenuTab tab()
	{
		// This is the only menu lookup that returns null when the object is not found; several
		// helpers below test it for that.
		GameObject obj = RaldanoHelper.find("MENU_TAB");
		return obj == null ? null : obj.GetComponent<MenuTab>();
	}
	/** ホームメニュー. */
	public static MenuHome home()
	{
		// There is no null check here, so MENU_HOME must exist when this is called. The same holds
		// for the other menu getters below.
		return RaldanoHelper.find("MENU_HOME").GetComponent<MenuHome>();
	}
	/** レースメニュー. */
	public static MenuRace race()
	{
		return RaldanoHelper.find("MENU_RACE").GetComponent<MenuRace>();
	}
	/** モンスター「図鑑」メニュー. */
	public static MenuMonster monster()
	{
		return RaldanoHelper.find("MENU_MONSTER").GetComponent<MenuMonster>();
	}
	/** ショップメニュー. */
	public static MenuShop shop()
	{
		return RaldanoHelper.find("MENU_SHOP").GetComponent<MenuShop>();
	}
	/** ガチャメニュー. */
	public static MenuGacha gacha()
	{
		return RaldanoHelper.find("MENU_GACHA").GetComponent<MenuGacha>();
	}
	/** フレンド「お友達」メニュー. */
	public static MenuFriend friend()
	{
		return RaldanoHelper.find("MENU_FRIEND").GetComponent<MenuFriend>();
	}


	/**
	 * Dialog.
	 */
	/** 基本ダイアログ. */
	public static Dialog dialog()
	{
		// When the tab menu is present its own dialog is used. Otherwise the fallback searches the
		// scene path Dialog/Dialog_base. tab() runs its lookup twice on this path.
		if( tab() != null )
		{
			return tab().dialog;
		}

		return GameObject.Find( "Dialog/Dialog_base" ).GetComponent<Dialog>();
	}
	/** お友達用ダイアログ. */
	public static DialogFriend dialogFriend()
	{
		// This and every dialog getter below reads a field of tab() directly, so MENU_TAB must be
		// in the scene or the call throws.
		return tab().dialogFriend;
	}
	/** モンスター用ダイアログ. */
	public static DialogMonster dialogMonster()
	{
		return tab().dialogMonster;
	}
	/** 最終ページ用ダイアログ. */
	public static DialogOver dialogOver()
	{
		return tab().dialogOver;
	}
	/** 巻物用ダイアログ. */
	public static DialogScroll dialogScroll()
	{
		return tab().dialogScroll;
	}
	/** ガチャ結果用用ダイアログ. */
	public static DialogGacha dialogGacha()
	{
		return tab().dialogGacha;
	}
	/** ヘルプ用用ダイアログ. */
	public static DialogHelp dialogHelp()
	{
		return tab().dialogHelp;
	}
	/** ヘルプ詳細用用ダイアログ. */
	public static DialogHelpScr dialogHelpScr()
	{
		return tab().dialogHelpScr;
	}
	/** ヘルプ画像用ダイアログ. */
	public static DialogHelpPic dialogHelpPic()
	{
		return tab().dialogHelpPic;
	}
	/** クリアボーナス用ダイアログ. */
	public static DialogClearBonus dialogClearBonus()
	{
		return tab().dialogClearBonus;
	}
	/** ランクアップ用ダイアログ. */
	public static DialogRankUp dialogRankUp()
	{
		return tab().dialogRankUp;
	}
	/** 画面演出付きランクアップ用ダイアログ. */
	public static DialogRankUpSpecial dialogRankUpSpecial()
	{
		return tab().dialogRankUpSpecial;
	}
	/** ランクアップの報酬表示ダイアログ. */
	public static DialogRankUpReward dialogRankUpReward()
	{
		return tab().dialogRankUpReward;
	}
	/** お知らせ用ダイアログ. */
	public static DialogInformation dialogInfo()
	{
		return tab().dialogInfo;
	}
	/** バナー用用ダイアログ. */
	public static DialogBanner dialogBanner()
	{
		return tab().dialogBanner;
	}
	/** 初心者誘導ダイアログ. */
	public static DialogInduce dialogIndeuce()
	{
		return tab().dialogInduce;
	}
	/** ダイアログ背景 */
	public static void dialogBg( bool active )
	{
		// A missing MENU_TAB object or MenuTab component makes this a silent no-op instead of an
		// error.
		GameObject obj = GameObject.Find( "MENU_TAB" );
		if( obj )
		{
			MenuTab tab = obj.GetComponent<MenuTab>();
			if( tab )
			{
				RaldanoHelper.setActive( tab.dialogBg, active );
			}
		}
	}

	/**
	 * Tween.
	 */
	/** 初期化. */
	public static void initTweenPosition( GameObject obj, Vector3 vec )
	{
		// GetComponentsInChildren also returns obj's own Transform, so a TweenPosition on obj
		// itself is reset too.
		Transform[] trans = obj.GetComponentsInChildren<Transform>();
		foreach( Transform t in trans )
		{
			TweenPosition tw = t.GetComponent<TweenPosition>();
			if( tw )
			{
				// obj is the object moved, not the child carrying the tween. Repeating this for
				// each tween found gives the same result.
				obj.transform.localPosition = vec;
				initTweenPosition( tw, vec );
			}
		}
	}
	/** 初期化. */
	public static void initTweenPosition( TweenPosition tween, Vector3 vec )
	{
		// With from equal to to and both at vec, a replayed tween stays where it is.
		tween.from = vec;
		tween.to = vec;
		tween.method = UITweener.Method.BounceIn;
	}
	/** Tween実行. */
	public static void startTweenPosition( GameObject obj, Vector3 from, Vector3 to, bool useFrom = false )
	{
		// No callback: the receiver is null and the method name is empty.
		startTweenPosition( obj, from, to, null, string.Empty, useFrom );
	}
	/** Tween実行. */
	public static void startTweenPosition( GameObject obj, Vector3 from, Vector3 to, GameObject delegateObj, string methodName, bool useFrom = false )
	{
		// The default easing is EaseInOut and the default duration is 0.535845 seconds.
		startTweenPosition( obj, from, to, delegateObj, methodName, UITweener.Method.EaseInOut, 0.535845f, useFrom );
	}
	/** Tween実行. */
	public static void startTweenPosition( GameObject obj, Vector3 from, Vector3 to, GameObject delegateObj, string methodName, UITweener.Method method, float time, bool useFrom = false )
	{
		// When useFrom is false the current position is kept, so the tween starts wherever obj
		// already is.
		obj.transform.localPosition = useFrom ? from : obj.transform.localPosition;
		TweenPosition.Begin( obj, time, to );
		// The component is configured after Begin because Begin is the call that provides the
		// TweenPosition on obj.
		TweenPosition tween = obj.GetComponent<TweenPosition>();
		tween.method = method;
		tween.eventReceiver = delegateObj;
		// When the tween ends, methodName is called on delegateObj.
		tween.callWhenFinished = methodName;
	}


	/**
	 * other.
	 */
	/** セルの削除. */
	public static void removeCell( ref BaseCell[] cell )
	{
		// A null array is ignored. Each non-null cell's GameObject is destroyed and its slot
		// cleared.
		if( cell != null )
		{
			for( int i = 0; i < cell.Length; i++ )
			{
				if( cell[i] != null )
				{
					UnityEngine.Object.Destroy( ((BaseCell)cell[i]).gameObject );
				}
				cell[i] = null;
			}
			// cell is passed by ref, so this also clears the caller's variable, not just the local
			// copy.
			cell = null;
		}
	}

	/** モンスターカードの画像読み込み. */
	public static void setCardTexture( UITexture texture, int id )
	{
		// An id of -1 means no card: the widget is hidden and nothing is loaded.
		if( id == -1 )
		{
			texture.enabled = false;
			return;
		}

		if( texture != null )
		{
			// The id is zero-padded to three digits, so id 7 loads CARD_a007.
			texture.mainTexture = (Texture2D)Share.get().dataTableManager.texCard.Load( string.Format( "CARD_a{0:D3}", id ) );
			texture.enabled = true;
			texture.MakePixelPerfect();
		}
	}

	/** イベントバナーの画像読み込み. */
	public static void SetEventTexture( UITexture texture,string id )
	{
		// An empty id hides the banner. Any other string is used as the resource name as is.
		if( id == string.Empty )
		{
			texture.enabled = false;
			return;
		}
		
		if( texture != null )
		{
			// MakePixelPerfect is not called here, unlike the other loaders, so the banner keeps
			// its current widget size.
			texture.mainTexture = (Texture2D)Share.get().dataTableManager.texEvent.Load( id );
			texture.enabled = true;
		}
	}

	/** モンスター画像読み込み. */
	public static void setMonsterTexture( UITexture texture, int monsterId )
	{
		if( monsterId == -1 )
		{
			texture.enabled = false;
			return;
		}

		if( texture != null )
		{
			// The id is padded to three digits: monster 12 loads MAIN_race_mon012.
			texture.mainTexture = (Texture2D)Share.get().dataTableManager.texMons.Load( string.Format( "MAIN_race_mon{0:D3}", monsterId ) );
			texture.enabled = true;
			texture.MakePixelPerfect();
		}
	}

	/** オペレータ画像読み込み. */
	public static void setOperatorTextures( UITexture texture, int operatorId )
	{
		if( operatorId == -1 )
		{
			texture.enabled = false;
			return;
		}

		if( texture != null )
		{
			// The id is not padded, so operator 5 loads chara_5.
			texture.mainTexture = (Texture2D)Share.get().dataTableManager.texChara.Load( "chara_" + operatorId );
			texture.enabled = true;
			texture.MakePixelPerfect();
		}
	}

	/** レース画面オペレータ画像読み込み. */
	public static void setOperatorRaceTextures( UITexture texture, int operatorId )
	{
		if( operatorId == -1 )
		{
			texture.enabled = false;
			return;
		}
		
		if( texture != null )
		{
			// The id is not padded here either: operator 5 loads operator_5.
			texture.mainTexture = (Texture2D)Share.get().dataTableManager.texOpera.Load( "operator_" + operatorId );
			texture.enabled = true;
			texture.MakePixelPerfect();
		}
	}

	/** カットイン用オペレータ画像読み込み. */
	public static void setCutInOperatorTextures( UITexture texture, int operatorId )
	{
		if( operatorId == -1 )
		{
			texture.enabled = false;
			return;
		}
		
		if( texture != null )
		{
			// The id is padded to three digits: operator 5 loads CutInChara005.
			texture.mainTexture = (Texture2D)Share.get().dataTableManager.texCutIn.Load( string.Format( "CutInChara{0:D3}", operatorId ) );
			texture.enabled = true;
			texture.MakePixelPerfect();
		}
	}

	/** モンスターのデータを作成. */
	public static void setMonsterData( MonsterCard mc, int monsterId, int exp )
	{
		// monsterId is used as a direct index into monsterTable. Level comes from exp and is
		// capped at MaxLv, then life and speed are interpolated for that level.
		MONSTER_DATA monsterData = Share.get().dataTableManager.monsterTable[ monsterId ];

		mc.id = monsterData.MonsterID;
		mc.attr = monsterData.Element;
		mc.cost = monsterData.Cost;
		mc.exp = exp;
		mc.rare = monsterData.Rare;
		/** モンスターのレベルを設定. */
		mc.level = getMonsterLevel( monsterData.ExpType, mc.exp, monsterData.MaxLv );
		/** HPの設定. */
		mc.life = getLevelParamTekitou( monsterData.LifeMin, monsterData.LifeMax, monsterData.MaxLv, mc.level );
		/** スピードの設定. */
		mc.speed = getLevelParamTekitou( monsterData.SpeedMin, monsterData.SpeedMax, monsterData.MaxLv, mc.level );
		/** スキル設定. */
		mc.skillId = monsterData.SkillID;
		// A card counts as able to evolve when evolTable has any entry whose base id equals this
		// monster's id.
		mc.evolveFlag = findEvolutionData( mc.id ) != null ? true : false;
	}

	/** モンスターカードの枚数を返す. */
	public static int monsterCardCount()
	{
		return Share.get().param.monstersList.Count;
	}

	/** モンスターカードの取得. */
	public static MonsterCard getMonsterCard( int idx )
	{
		return (MonsterCard)Share.get().param.monstersList[ idx ];
	}

	/** サービス上のIDで、モンスターカードを検出. */
	public static MonsterCard findMonsterCard( long serialId )
	{
		// This is a linear scan that returns the first card with the given serial, or null when no
		// card matches.
		int length = Share.get().param.monstersList.Count;
		for( int i = 0; i < length; i++ )
		{
			if( getMonsterCard( i ).serialId == serialId )
			{
				return getMonsterCard( i );
			}
		}
		return null;
	}
	/** サービス上のIDで、モンスターカードのindexを検出. */
	public static int findMonsterCardIdx( long serialId )
	{
		// This is the same scan as findMonsterCard, but it returns the list position, with -1
		// meaning not found.
		int length = Share.get().param.monstersList.Count;
		for( int i = 0; i < length; i++ )
		{
			if( getMonsterCard( i ).serialId == serialId )
			{
				return i;
			}
		}
		return -1;
	}

	/** モンスターIDで、進化情報を検出. */
	public static EVOLUTION_DATA findEvolutionData( int baseMonsterId )
	{
		// The first entry whose base id matches is returned, so only one evolution per base
		// monster can be found.
		int length = Share.get().dataTableManager.evolTable.Length;
		for( int i = 0; i < length; i++ )
		{
			if( Share.get().dataTableManager.evolTable[ i ].BaseMonterID == baseMonsterId )
			{
				return Share.get().dataTableManager.evolTable[ i ];
			}
		}
		return null;
	}

	/** お友達リスト削除. */
	public static void removeFriendList( System.Collections.ArrayList list, int userId )
	{
		// Only the first friend with the given userId is removed; later duplicates stay in the
		// list.
		for( int i = 0; i < list.Count; i++ )
		{
			Friend friend = (Friend)list[ i ];
			if( friend.userId == userId )
			{
				list.RemoveAt( i );
				break;
			}
		}
	}

	/** お友達リストから指定のIDのフレンド情報を取得する. */
	public static Friend SearchFriendList( System.Collections.ArrayList list, int userId )
	{
		// Returns the first friend with a matching userId, or null.
		for( int i = 0; i < list.Count; i++ )
		{
			Friend friend = (Friend)list[ i ];
			if( friend.userId == userId )
			{
				return friend;
			}
		}
		return null;
	}

	/** モンスターコストを検出. */
	public static int getMonsterCost( long serialId )
	{
		// Serials -1 and 0 mean an empty slot and cost 0. Any other serial must belong to an owned
		// card, because the result of findMonsterCard is used without a null check.
		if( serialId == -1 || serialId == 0 )
		{
			return 0;
		}

		MonsterCard monsterCard = Utility.findMonsterCard( serialId );
		MONSTER_DATA monsterData = Share.get().dataTableManager.monsterTable[ monsterCard.id ];
		
		return monsterData.Cost;
	}

	/** モンスターのレベルを取得. */
	public static int getMonsterLevel( long serialId )
	{
		// Empty-slot serials -1 and 0 give level 0. Otherwise the owned card's exp is converted to
		// a level with the table's MaxLv cap.
		if( serialId == -1 || serialId == 0 )
		{
			return 0;
		}

		MonsterCard monsterCard = Utility.findMonsterCard( serialId );
		MONSTER_DATA monsterData = Share.get().dataTableManager.monsterTable[ monsterCard.id ];

		return getMonsterLevel( monsterData.ExpType, monsterCard.exp, monsterData.MaxLv );
	}

	/** モンスターのレベルを取得. */
	public static int getMonsterLevel( int type, int exp, int maxLv = -1 )
	{
		// A maxLv of -1 means no cap. Otherwise a level at or above maxLv is clamped to it.
		int level = _getMonsterLevel( type, exp );

		if( maxLv != -1 )
		{
			if( level >= maxLv )
			{
				level = maxLv;
			}
		}

		return level;
	}
	/** モンスターのレベルを取得. */
	private static int _getMonsterLevel( int type, int exp )
	{
		MONSTER_LV_DATA[] monsterLvTable = Share.get().dataTableManager.monsterLvTable;

		// The level is the index of the last row whose TotalEXP is not above exp. With TotalEXP
		// values 0, 10, 30: exp 15 stops at row 2 and gives level 1, exp 40 runs past the end and
		// gives level 2, and exp below row 0 gives -1. The type argument is not read; every type
		// uses the same table.
		for( int i = 0; i < monsterLvTable.Length; i++ )
		{
			if( exp < monsterLvTable[ i ].TotalEXP )
			{
				return i - 1;
			}
		}

		return monsterLvTable.Length - 1;
	}

	/** モンスターのレベルに対する経験値を取得. */
	public static int getMonsterExp( int type, int level )
	{
		MONSTER_LV_DATA[] monsterLvTable = Share.get().dataTableManager.monsterLvTable;

		// The level is used directly as the row index, which is the reverse of _getMonsterLevel;
		// type is not read.
		return monsterLvTable[ level ].TotalEXP;
	}

	/** ユーザーのレベルに対する合計経験値を返す. */
	public static int getUserTableExp( int level )
	{
		// A negative level becomes 1 and any level above 100 becomes 100. Level 0 passes through
		// unchanged. userLvTable is indexed directly, so it needs rows up to 100.
		level = level < 0 ? 1 : level;
		level = level >= 100 ? 100 : level;

		return Share.get().dataTableManager.userLvTable[ level ].NextEXP;
	}

	/** ユーザーの次のレベルに対する合計経験値を返す. */
	public static int getUserTableNextExp( int level )
	{
		// Because of the clamp, level 100 and above return the same value as getUserTableExp(100).
		return getUserTableExp( level + 1 );
	}

	/** ユーザーのレベルに対するデッキコストを返す. */
	public static int getUserTableDeckCost( int level )
	{
		level = level < 0 ? 1 : level;
		level = level >= 100 ? 100 : level;

		return Share.get().dataTableManager.userLvTable[ level ].DeckCost;
	}

	/** ユーザーのレベルに対するレース精力値を返す. */
	public static int getUserTableRacePointMax( int level )
	{
		level = level < 0 ? 1 : level;
		level = level >= 100 ? 100 : level;

		return Share.get().dataTableManager.userLvTable[ level ].RacePoint;
	}

	/** ユーザーのレベルに対するマックス友達所持数を返す. */
	public static int getUserTableFriendMax( int level )
	{
		level = level < 0 ? 1 : level;
		level = level >= 100 ? 100 : level;

		return Share.get().dataTableManager.userLvTable[ level ].Friend;
	}

	/** 最大と最小の値、最大レベルとレベルを与えると、レベルごとの値が取得できます. */
	public static int getLevelParamTekitou( int vMin, int vMax, int levelMax, int level )
	{
		// Values are interpolated linearly from vMin at level 1 to vMax at levelMax. With vMin
		// 100, vMax 200, levelMax 11 and level 6, oneStep is 10 and the result is 5 * 10 + 100 =
		// 150. A levelMax of 1 or less always gives vMin.
		if( levelMax <= 1 )
		{
			return vMin;
		}

		level = level >= levelMax ? levelMax : level;
		level = level <= 1 ? 1 : level;

		float oneStep	= (float)( vMax - vMin ) / (float)( levelMax - 1 );
		// The cast truncates toward zero. The two lines after it force the exact end values at the
		// first and last level.
		int ret			= (int)( ( level - 1 ) * oneStep ) + vMin;
		ret				= level <= 1 ? vMin : ret;
		ret				= level >= levelMax ? vMax : ret;

		return ret;
	}
	
	/** モンスターを所持モンスターリストに加える. */
	private static MonsterCard _addMonster( JSONObject jo )
	{
		// Only serial, id, exp and the new flag come from the JSON. setMonsterData fills the
		// remaining stats from monsterTable.
		MonsterCard monsterCard = new MonsterCard();
		monsterCard.clear();
		
		monsterCard.serialId = NetUtility.GetFieldLong( jo, "serial_id" );
		monsterCard.id = NetUtility.getFieldInt( jo, "monster_id" );
		monsterCard.exp = NetUtility.getFieldInt( jo, "exp" );
		monsterCard.newFlg = NetUtility.getFieldInt( jo, "new" );
		
		setMonsterData( monsterCard, monsterCard.id, monsterCard.exp );
		return monsterCard;
	}
	public static void addMonster( JSONObject jo )
	{
		// Owned cards go to monstersList and gacha results go to gachaMonstersList. Both are built
		// the same way.
		Share.get().param.monstersList.Add( _addMonster( jo ) );
	}
	public static void addGachaMonster( JSONObject jo )
	{
		Share.get().param.gachaMonstersList.Add( _addMonster( jo ) );
	}

	/** お友達をフレンドリストに加える. */
	public static bool addFriend( System.Collections.ArrayList list, JSONObject jo, int status )
	{
		// A friend is added only when the JSON status equals the requested status. The return
		// value reports whether anything was added.
		int addStatus = NetUtility.getFieldInt( jo, "status" );
		if( addStatus == status )
		{
			Friend friend = new Friend();
			friend.clear();
			
			friend.userId = NetUtility.getFieldInt( jo, "user_id" );
			friend.name = NetUtility.getFieldStrDec( jo, "name" );
			friend.status = addStatus;
			friend.level = NetUtility.getFieldInt( jo, "level" );
			friend.login_d = NetUtility.getFieldInt( jo, "login_d" );
			friend.monsterId = NetUtility.getFieldInt( jo, "monster_id" );
			
			list.Add( friend );
			return true;
		}
		return false;
	}

	/** お知らせをお知らせリストに加える. */
	public static void addInformation( JSONObject jo )
	{
		Information info = new Information();
		info.clear();
		
		info.infoId = NetUtility.getFieldInt( jo, "info_id" );
		// Every notice added through this method gets type 1, whatever the JSON holds.
		info.type = 1;
		info.message = NetUtility.getFieldStrDec( jo, "message" );
		info.itemType = NetUtility.getFieldInt( jo, "item_type" );
		info.itemId = NetUtility.getFieldInt( jo, "item_id" );
		info.itemNum = NetUtility.getFieldInt( jo, "item_num" );
		info.exp = NetUtility.getFieldInt( jo, "exp" );
		
		Share.get().param.informationsList.Add( info );
	}

	/** ゲリラレースの追加. */
	public static void addGuerrilla( JSONObject jo )
	{
		GuerrillaData gd = new GuerrillaData();
		gd.serialId = NetUtility.getFieldInt( jo, "serial_id" );
		gd.raceGroupId = NetUtility.getFieldInt( jo, "race_group_id" );
		// Start and end arrive as strings and are converted to Unix times for the window check in
		// CheckGuerrilla.
		gd.startDate = RaldanoDate.StringToUnixTime( NetUtility.getFieldStr( jo, "start_d" ) );
		gd.endDate = RaldanoDate.StringToUnixTime( NetUtility.getFieldStr( jo, "end_d" ) );

		Share.get().param.guerrillaList.Add( gd );
	}

	/** ゲリラレースのトリガーチェック. */
	public static bool CheckGuerrilla( int raceGroupId )
	{
		// The current time is adjusted by the user's diffTime. A group is active when any entry
		// has the same group id and the time falls inside its start and end, both ends included.
		long time = RaldanoDate.getUnixTime() - Share.get().param.user.diffTime;

		for( int i = 0; i < Share.get().param.guerrillaList.Count; i++ )
		{
			GuerrillaData gd = Share.get().param.guerrillaList[i];
			if( raceGroupId == gd.raceGroupId && ( gd.startDate <= time && time <= gd.endDate ) )
			{
				return true;
			}
		}
		return false;
	}

	public static void addRaceClear( JSONObject joRace )
	{
		MAP_DATA[] mapData = Share.get().dataTableManager.mapTable;
		AREA_DATA[] areaData = Share.get().dataTableManager.areaTable;
		RACE_DATA[] raceData = Share.get().dataTableManager.raceTable;
		
		// Each state array is reallocated when its size differs from its table, and zeroed
		// otherwise, so all progress is rebuilt from the server data alone.
		if( Share.get().param.mapClearState.Length != mapData.Length ) Share.get().param.mapClearState = new int[ mapData.Length ];
		 else { for( int i = 0; i < Share.get().param.mapClearState.Length; i++ ) Share.get().param.mapClearState[i] = 0; }
		if( Share.get().param.areaClearState.Length != areaData.Length ) Share.get().param.areaClearState = new int[ areaData.Length ];
		 else { for( int i = 0; i < Share.get().param.areaClearState.Length; i++ ) Share.get().param.areaClearState[i] = 0; }
		 
		if( Share.get().param.raceClearState.Length != areaData.Length ) Share.get().param.raceClearState = new int[ raceData.Length ];
		 else { for( int i = 0; i < Share.get().param.raceClearState.Length; i++ ) Share.get().param.raceClearState[i] = 0; }

		if( joRace != null )
		{
			int[] raceClearState = Share.get().param.raceClearState;
			foreach( JSONObject jo in joRace.list )
			{
				// Null elements in the JSON list are skipped.
				if( jo.ToString() == "null" ) continue;

				int rID = NetUtility.getFieldInt( jo, "race_id" );
				int isR = NetUtility.getFieldInt( jo, "clear_flg" );
				int jiC = NetUtility.getFieldInt( jo, "read_flg" );
				
				// The race state code works out as follows: cleared gives star + 3, so 0 stars is
				// 3 and 2 stars is 5; read but not cleared gives 2; listed but neither gives 1;
				// races absent from the JSON stay 0. race_id is used as a direct array index.
				if( isR != 0 )
				{
					raceClearState[rID] = NetUtility.getFieldInt( jo, "star" ) + 3;
				}
				else if( jiC != 0 )
				{
					raceClearState[rID] = 2;
				}
				else
				{
					raceClearState[rID] = 1;
				}
			}
			
			// Area and map states are derived only when race data was given. With a null argument
			// all three arrays are left at zero.
			ClearFlagUpdate();
		}
	}

	/** 出現条件判定. */
	public static bool CheckRaceCondition( int raceID )
	{
		RACE_DATA[] raceData = Share.get().dataTableManager.raceTable;
		bool ret = true;
		// ConditionType -1, 3 and any value not handled below all leave the race available (true).
		int mode = raceData[raceID].ConditionType;
		
		if( mode == -1 ) {}
		else if( mode == 1 || mode == 2 )
		{
			// Unused condition slots (-1) start as true for mode 1 (all must hold) and false for
			// mode 2 (any may hold), so they never change the result.
			bool c1 = mode == 1 ? true : false;
			bool c2 = mode == 1 ? true : false;
			bool c3 = mode == 1 ? true : false;
			if( raceData[raceID].Condition1 > -1 )
			{
				// A prerequisite race counts as met when its state is 3 or more, which
				// addRaceClear assigns only to cleared races.
				c1 = Share.get().param.raceClearState[raceData[raceID].Condition1] >= 3 ? true : false;
			}
			if( raceData[raceID].Condition2 > -1 )
			{
				c2 = Share.get().param.raceClearState[raceData[raceID].Condition2] >= 3 ? true : false;
			}
			
			if( raceData[raceID].Condition3 > -1 )
			{
				c3 = Share.get().param.raceClearState[raceData[raceID].Condition3] >= 3 ? true : false;
			}
			// Example: mode 2 with only Condition1 set to race 5, and raceClearState[5] equal to
			// 4, gives false || false || true, which is true.
			ret = mode == 1 ? ( c1 && c2 && c3 ) : ( c1 || c2 || c3 );
		}
		else if( mode == 3 ) {}
		return ret;
	}
	
	/// <summary>
	/// Recomputes area and map states from raceClearState and may raise locked races to state 1.
	/// The area and map arrays are indexed by the group and map ids from the tables.
	/// </summary>
	public static void ClearFlagUpdate()
	{
		AREA_DATA[] areaData = Share.get().dataTableManager.areaTable;
		RACE_DATA[] raceData = Share.get().dataTableManager.raceTable;
		int[] raceState = Share.get().param.raceClearState;
		int[] aState = Share.get().param.areaClearState;
		int[] mState = Share.get().param.mapClearState;
		
		for( int i = 0; i < aState.Length; i++ ) aState[i] = 0;
		for( int i = 0; i < mState.Length; i++ ) mState[i] = 0;
		
		// Race 0 is skipped. Any race whose group id is -1 or below belongs to no area.
		for( int i = 1; i < raceState.Length; i++ )
		{
			int agID = raceData[i].RaceGroupID;
			if( agID <= -1 ) continue;
			// Once every race has been merged, an area is 1 if all its races are 0, 4 if all are 3
			// or above, 2 if any race is 1 (2 never changes again), and 3 for any other mix.
			switch( aState[agID] )
			{
				case 0:
					switch( raceState[i] )
					{
						case 0: aState[agID] = 1; break;
						case 1: aState[agID] = 2; break;
						case 2: aState[agID] = 3; break;
						default: aState[agID] = 4; break;
					}
					break;
				case 1:
					switch( raceState[i] )
					{
						case 0: break;
						case 1: aState[agID] = 2; break;
						default: aState[agID] = 3; break;
					}
					break;
				case 4:
					switch( raceState[i] )
					{
						case 0: aState[agID] = 3; break;
						case 1: aState[agID] = 2; break;
						case 2: aState[agID] = 3; break;
						default: aState[agID] = 4; break;
					}
					break;
				case 2:	break;
				case 3:
					if( raceState[i] == 1 ) aState[agID] = 2;
					break;
			}
			
			// The next race is unlocked ahead of time when it is still 0, its condition passes and
			// its area already shows progress above 1. Because this runs before index i+1 is
			// visited, the new state 1 counts toward that area's state.
			if( ( i + 1 ) < raceState.Length && raceData[i+1].RaceGroupID > -1 )
			{
				if( raceState[i+1] == 0 && CheckRaceCondition(i+1) )
				{
					if( aState[raceData[i+1].RaceGroupID] > 1 ) raceState[i+1] = 1;
				}
			}
		}
		
		// An untouched area (state 1) opens only when every prerequisite area listed with an id
		// above 0 is fully cleared (state 4). Opening sets the area to 2.
		for( int i = 1; i < aState.Length; i++ )
		{
			if( aState[i] == 1 )
			{
				bool izon = true;
				if( 0 < areaData[i].Conditon1 )
				{
					izon = aState[areaData[i].Conditon1] == 4 ? izon : false;
				}
				if( 0 < areaData[i].Conditon2 )
				{
					izon = aState[areaData[i].Conditon2] == 4 ? izon : false;
				}
				if( 0 < areaData[i].Conditon3 )
				{
					izon = aState[areaData[i].Conditon3] == 4 ? izon : false;
				}
				if( izon )
				{
					aState[i] = 2;
					
					// Only the lowest-numbered race in the opened area whose condition passes is
					// unlocked.
					for( int j = 1; j < raceState.Length; j++ )
					{
						if( raceData[j].RaceGroupID == i && CheckRaceCondition(j) )
						{
							raceState[j] = 1;
							break;
						}
					}
				}
			}
		}
		
		// Map states follow from area states. A map is 1 if all its areas are 1, 4 if all are 4,
		// and 3 for any mix. The first area seen maps 2 to 3, so a map never ends in state 2.
		for( int i = 1; i < aState.Length; i++ )
		{
			int mapID = areaData[i].MapID;
			
			switch( mState[mapID] )
			{
				case 0: mState[mapID] = aState[i] == 2 ? 3 : aState[i]; break;
				case 1:
					switch( aState[i] )
					{
						case 2:
						case 3:
						case 4:
							mState[mapID] = 3;	break;
					}
					break;
				case 4:
					switch( aState[i] )
					{
						case 1:
						case 2:
						case 3:
							mState[mapID] = 3;	break;
					}
					break;
				case 2: break;
				case 3: break;
			}
		}
		
		for( int i = 1; i < mState.Length; i++ )
		{
			// An untouched map right after a fully cleared map (state 4) is shown as 3. Map 0 is
			// only ever a predecessor.
			if( mState[i] == 1 && mState[i-1] == 4 ) mState[i] = 3;
		}
	}
	
	/** ユーザーデッキを取得. */
	public static Param.TeamDeck getTeamDeck( int teamNo )
	{
		// The entry is cast from teamList without a range check, so teamNo must be a valid index.
		return (Param.TeamDeck)Share.get().param.teamList[ teamNo ];
	}
	/** ユーザーデッキを取得. */
	public static Param.TeamDeck getPvpTeamDeck( int pvpTeamNo )
	{
		return (Param.TeamDeck)Share.get().param.pvpTeamList[ pvpTeamNo ];
	}

	/** ユーザーの所持枠超過チェック. */
	public static bool isMonsterBoxFull()
	{
		// The box counts as full only when the owned count is strictly above the box size; being
		// exactly at capacity is not full.
		return Share.get().param.monstersList.Count > Share.get().param.user.box ? true : false;
	}

	/** ユーザーの所持枠の、超過分を返す. */
	public static int overMonsterCount()
	{
		// The result is negative or zero while the box has room.
		return Share.get().param.monstersList.Count - Share.get().param.user.box;
	}

	/** レース順セルを複製し、左右ボタンを設定する. */
	public static void cellOrder( CellRace_order[] cell, GameObject gameObject )
	{
		// cell[0] must already be set. Slots 1 to Length-1 are filled with clones placed under the
		// same parent.
		for( int i = 1; i < cell.Length; i++ )
		{
			cell[i] = RaldanoUtility.clone( cell[0].gameObject, cell[0].transform.parent, true ).GetComponent<CellRace_order>();
			// Names run win1, win2 and so on. D1 adds no padding, so slot 12 becomes win12.
			cell[i].name = "win" + string.Format( "{0:D1}", i );
		}
		for( int i = 0; i < cell.Length; i++ )
		{
			CellRace_order tmpCell = cell[i];
			tmpCell.awake();
			
			// Each cell's tween is pinned to cell[0]'s position, so the clones start stacked on
			// the original.
			initTweenPosition( tmpCell.GetComponent<TweenPosition>(), cell[0].transform.localPosition );
			tmpCell.leftBtn.target = gameObject;
			// Both arrows send to gameObject, calling its leftButton and rightButton methods.
			tmpCell.leftBtn.functionName = "leftButton";
			
			tmpCell.rightBtn.target = gameObject;
			tmpCell.rightBtn.functionName = "rightButton";

			// The fifth drop slot is disabled. Only the first TestDrag found under it is made
			// untouchable and has its texture hidden.
			tmpCell.dropRoot[4].setEnable( false );
			Transform[] t = tmpCell.dropRoot[4].gameObject.GetComponentsInChildren<Transform>();
			foreach( Transform _t in t )
			{
				TestDrag testDrag = _t.gameObject.GetComponent<TestDrag>();
				if( testDrag )
				{
					testDrag.touch = false;
					_t.gameObject.GetComponent<UITexture>().enabled = false;
					break;
				}
			}
		}
	}
	
	/** モンスターダイアログにデータをぶち込む. */
	public static void monsterDialogParam( DialogMonster dialog, int id, int level )
	{
		// skillTable is indexed before SkillID is tested, so row 0 must exist even for monsters
		// without a skill.
		MONSTER_DATA md = Share.get().dataTableManager.monsterTable[ id ];
		SKILL_DATA sd = Share.get().dataTableManager.skillTable[ md.SkillID ];

		dialog.setMonster( id, md.MonsterName );
		// SkillID 0 means no skill, and the three skill fields are blanked.
		if( md.SkillID == 0 )
		{
			dialog.setSkill( string.Empty, string.Empty, string.Empty );
		}
		else
		{
			// The localized DLG_skill_coin text is a format string that receives the skill's coin
			// value.
			dialog.setSkill( sd.Name, sd.Comment, string.Format( Share.get().dataTableManager.GetString( "DLG_skill_coin" ), sd.coin ) );
		}
		dialog.setCost(     md.Cost );
		dialog.setLevel(    level );
		dialog.setLevelMax( md.MaxLv );

		dialog.setRarity(     md.Rare );
		dialog.setAttribute(  md.Element );
		dialog.setType(       md.Type );
		// Speed and life are shown at the level passed in, with the same interpolation used for
		// owned cards.
		dialog.setSpeed( Utility.getLevelParamTekitou( md.SpeedMin, md.SpeedMax, md.MaxLv, level ) );
		dialog.setLife(  Utility.getLevelParamTekitou( md.LifeMin, md.LifeMax, md.MaxLv, level ) );
	}

	/** ソート処理. */
	public static void sort( System.Collections.ArrayList arrayList, int sortType )
	{
		// sortType picks the comparer: 0 cost, 1 life, 2 attribute, 3 level, 4 speed. Any other
		// value, or a null list, leaves the list as it is.
		if( arrayList == null )
		{
			return;
		}
		switch( sortType )
		{
			case  0: arrayList.Sort( new ComparerCost()  ); break;
			case  1: arrayList.Sort( new ComparerLife()  ); break;
			case  2: arrayList.Sort( new ComparerAttr()  ); break;
			case  3: arrayList.Sort( new ComparerLevel() ); break;
			case  4: arrayList.Sort( new ComparerSpeed() ); break;
		}
	}

	/** モンスターシリアルIDからモンスターインデックスへ変換. */
	public static void convIndex( long[] src, int[] dst, System.Collections.ArrayList arrayList )
	{
		// Arrays of different lengths make this return with dst left untouched.
		if( src.Length != dst.Length )
		{
			return;
		}

		for( int i = 0; i < dst.Length; i++ )
		{
			// Each slot becomes the index of the first card whose serial matches, or -1. For
			// example, src {-1, 42} with card 42 at position 3 gives {-1, 3}.
			dst[i] = -1;
			if( src[i] != -1 )
			{
				for( int j = 0; j < arrayList.Count; j++ )
				{
					MonsterCard monsterCard = (MonsterCard)arrayList[j];
					if( src[i] == monsterCard.serialId )
					{
						dst[i] = j;
						break;
					}
				}
			}
		}
	}

	/** 設定済みのチーム、シリアルナンバーかどうかチェック. */
	public static bool isTeamCheck( long serialId, int team )
	{
		// The same index team is read from both the normal and the PvP team list, so both must
		// have that entry. The lookups happen before the serial 0 test.
		Param.TeamDeck td    = (Param.TeamDeck)Share.get().param.teamList[ team ];
		Param.TeamDeck pvp   = (Param.TeamDeck)Share.get().param.pvpTeamList[ team ];
		long[] serialIdList = { td.serialId1, td.serialId2, td.serialId3, td.serialId4 };
		long[] pvpSerialIdList = { pvp.serialId1, pvp.serialId2, pvp.serialId3, pvp.serialId4 };

		// Serial 0 means an empty slot and never counts as assigned.
		if( serialId == 0 )
		{
			return false;
		}

		for( int i = 0; i < serialIdList.Length; i++ )	
		{
			if( serialId == serialIdList[ i ] )
			{
				return true;
			}
		}
		for( int i = 0; i < pvpSerialIdList.Length; i++ )	
		{
			if( serialId == pvpSerialIdList[ i ] )
			{
				return true;
			}
		}
		return false;
	}

	/** 設定済みのチーム、シリアルナンバーかどうかチェック. */
	public static bool isTeamAllCheck( long serialId )
	{
		// Teams 0 to 4 are checked, so both team lists need at least five entries.
		for( int i = 0; i < 5; i++ )
		{
			if( isTeamCheck( serialId, i ) )
			{
				return true;
			}
		}

		return false;
	}
	
	/** プラットフォーム番号の取得. */
	public static int deviceCode()
	{
		// A fixed value is returned whatever the platform is at run time.
		return 2;
	}

	/** レース情報をセルに設定する. */
	public static void raceBoard( CellRace_race cell, RACE_DATA rd, RACE_DETAIL_DATA rdd, RaceClear rc )
	{
		cell.setTitle( rd.RaceName );
		cell.setReach( rd.TotalDistance );
		cell.setRp( rd.UseRP );

		// Stars and the target clear time are shown only in game mode 1. Every other mode hides
		// the mission display.
		if( Share.get().save.gameMode == 1 )
		{
			cell.setMission( true );
			cell.setStar( 0, false );
			cell.setStar( 1, false );
			cell.setStar( 2, false );
			// All three stars are turned off first, then the first rc.star of them are turned on.
			for( int i = 0; i < rc.star; i++ )
			{
				cell.setStar( i, true );
			}

			// The time shown is the next target to beat: 0 stars shows Star1, 1 star shows Star2,
			// and 2 or 3 stars show Star3.
			switch( rc.star )
			{
				case 1:  cell.setClearTime( rd.Star2 ); break;
				case 2:
				case 3:  cell.setClearTime( rd.Star3 ); break;
				default: cell.setClearTime( rd.Star1 ); break;
			}
		}
		else
		{
			cell.setMission( false );
		}

		// rdd.MonsterID must have at least five entries.
		cell.setCard( 0, rdd.MonsterID[0] );
		cell.setCard( 1, rdd.MonsterID[1] );
		cell.setCard( 2, rdd.MonsterID[2] );
		cell.setCard( 3, rdd.MonsterID[3] );
		cell.setCard( 4, rdd.MonsterID[4] );
		cell.setOperator( rd.OperatorID );
	}

	/** 対戦時の称号IDを取得する. */
	public static int getPvpTitleId( int myTitleId, int enemyTitleId )
	{
		// The result is always the caller's own title id; enemyTitleId does not affect it.
		return myTitleId;
	}

	/** タイトルIDから称号を取得する. */
	public static string GetTitle( int id )
	{
		string ret = string.Empty;
		// Ids 1 to 11 map to localized strings. Any other id returns an empty string.
		switch( id )
		{
		case 1:		ret = Share.get().dataTableManager.GetString( "TITLE_ROOKIE" );			break;	/* ルーキー		*/
		case 2:		ret = Share.get().dataTableManager.GetString( "TITLE_BEGINNER" );		break;	/* ビギナー		*/
		case 3:		ret = Share.get().dataTableManager.GetString( "TITLE_PAWN" );			break;	/* ポーン		*/
		case 4:		ret = Share.get().dataTableManager.GetString( "TITLE_BISHOP" );			break;	/* ビショップ	*/
		case 5:		ret = Share.get().dataTableManager.GetString( "TITLE_KNIGHT" );			break;	/* ナイト		*/
		case 6:		ret = Share.get().dataTableManager.GetString( "TITLE_ROOK" );			break;	/* ルック		*/
		case 7:		ret = Share.get().dataTableManager.GetString( "TITLE_QUEEN" );			break;	/* クイーン		*/
		case 8:		ret = Share.get().dataTableManager.GetString( "TITLE_KING" );			break;	/* キング		*/
		case 9:		ret = Share.get().dataTableManager.GetString( "TITLE_MASTER" );			break;	/* マスター		*/
		case 10:	ret = Share.get().dataTableManager.GetString( "TITLE_GRAND_MASTER" );	break;	/* グランドマスター		*/
		case 11:	ret = Share.get().dataTableManager.GetString( "TITLE_S_GRAND_MASTER" ); break;	/* グレートスーパーハイパーグランドマスター		*/
		}

		return ret;
	}

	/** 称号出現条件を取得する. */
	public static int GetConditions( int id )
	{
		// Ids 1 to 10 have fixed thresholds. Id 11 and every other id return -1.
		int ret = -1;
		switch( id )
		{
		case 1:		ret = 5;	break;
		case 2:		ret = 20;	break;
		case 3:		ret = 50;	break;
		case 4:		ret = 100;	break;
		case 5:		ret = 150;	break;
		case 6:		ret = 200;	break;
		case 7:		ret = 10;	break;
		case 8:		ret = 20;	break;
		case 9:		ret = 30;	break;
		case 10:	ret = 50;	break;
		}
		
		return ret;
	}
	
	/** 友達チェック. */
	public static bool isFriendCheck( int userId )
	{
		for( int i = 0; i < Share.get().param.friendsList.Count; i++ )
		{
			Friend tmp = (Friend)Share.get().param.friendsList[ i ];
			
			if( tmp.userId == userId && tmp.status == 2/*直友達*/ ) return true;
		}

		return false;
	}
	
	/** SE. */
	public static void se( SoundControl_menu.SOUND_LIST_SE no )
	{
		// A sound plays only when the sound-effect setting is on and the menu sound controller
		// exists. The volume overload below follows the same rule.
		if( Share.get().save.seFlg && Share.get().scSoundmenu != null )
		{
			Share.get().scSoundmenu.SoundPlayOnce( no );
		}
	}
	/** SE. */
	public static void se( SoundControl_menu.SOUND_LIST_SE no, float vol )
	{
		if( Share.get().save.seFlg && Share.get().scSoundmenu != null )
		{
			Share.get().scSoundmenu.SoundPlayOnce( no, vol );
		}
	}
	/** BGM. */
	public static void bgm( SoundControl_menu.SOUND_LIST_BGM no )
	{
		// BGM starts only when the BGM setting is on and the controller exists.
		if( Share.get().save.bgmFlg && Share.get().scSoundmenu != null )
		{
			Share.get().scSoundmenu.SoundPlayBGM( no );
		}
	}

	public static IEnumerator FadeBGM( bool flg )
	{
		yield return null;
	}

	/** BGM. */
	public static void bgmStop()
	{
		// Stopping does not check bgmFlg, so music stops even while BGM is switched off.
		if( Share.get().scSoundmenu != null )
		{
			Share.get().scSoundmenu.SoundPStopBGM();
		}
	}

	/// <summary>
	/// The bytes of the product id and receipt are copied into the save buffers, each with its
	/// length. The buffers must be at least as long as the converted strings.
	/// </summary>
	public static void saveSkuData_ios( string productId, string receipt )
	{
		byte[] byteList;
		byteList = RaldanoUtility.stringToByte( productId );
		Share.get().save.skuProductLength = byteList.Length;
		for( int i = 0; i < byteList.Length; i++ )
		{
			Share.get().save.skuProduct[ i ] = byteList[ i ];
		}
		byteList = RaldanoUtility.stringToByte( receipt );
		Share.get().save.skuDataLength = byteList.Length;
		for( int i = 0; i < byteList.Length; i++ )
		{
			Share.get().save.skuData[ i ] = byteList[ i ];
		}
		// There is no signature here, so its length is stored as 0 and any old signature bytes are
		// ignored.
		Share.get().save.skuSignatureLength = 0;

		// The copied purchase data is written to persistent storage right away.
		Share.get().file.save();
	}

	/** Androidの購入情報セーブ. */
	public static void saveSkuData_android( string productId, string purchaseData, string signature )
	{
		// This works like the iOS version, but the signature bytes and their length are stored as
		// well.
		byte[] byteList;
		byteList = RaldanoUtility.stringToByte( productId );
		Share.get().save.skuProductLength = byteList.Length;
		for( int i = 0; i < byteList.Length; i++ )
		{
			Share.get().save.skuProduct[ i ] = byteList[ i ];
		}
		byteList = RaldanoUtility.stringToByte( purchaseData );
		Share.get().save.skuDataLength = byteList.Length;
		for( int i = 0; i < byteList.Length; i++ )
		{
			Share.get().save.skuData[ i ] = byteList[ i ];
		}
		byteList = RaldanoUtility.stringToByte( signature );
		Share.get().save.skuSignatureLength = byteList.Length;
		for( int i = 0; i < byteList.Length; i++ )
		{
			Share.get().save.skuSignature[ i ] = byteList[ i ];
		}

		Share.get().file.save();
	}
	/** JSONオブジェクトからイベントデータクラスへ変換する. */
	public static EventData ExchangeJsonToEventData( JSONObject json )
	{
		EventData data = new EventData();
		data.clear();
		
		data.linkType   = NetUtility.getFieldInt( json, "link_type" );
		data.bannerURL  = NetUtility.getFieldStrDec( json, "banner_url" );
		data.title      = NetUtility.getFieldStrDec( json, "title" );
		data.description = NetUtility.getFieldStrDec( json, "description" );
		data.linkURL    = NetUtility.getFieldStrDec( json, "link_url" );
		// Here start_d and end_d are read as long values, while addGuerrilla reads the same keys
		// as date strings.
		data.start      = NetUtility.GetFieldLong( json, "start_d" );
		data.end        = NetUtility.GetFieldLong( json, "end_d" );

		return data;
	}

	/** レア度から卵の色を取得する. */
	public static int GetRareToEggColor( int rare )
	{
		// Rarity 1 gives color 1, 2 gives 2, 3 and 4 give 3, and 5 to 7 and any other value give
		// 4.
		int color = 4;
		switch( rare )
		{
		case 1:
			color = 1;
			break;
		case 2:
			color = 2;
			break;
		case 3:
		case 4:
			color = 3;
			break;
		case 5:
		case 6:
		case 7:
			color = 4;
			break;
		}
		return color;
	}
}	/** ユーティリティの終わり. */
