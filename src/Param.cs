// Param.cs
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the game's shared state: the player profile in user, per-battle state in mainGame, and
/// lists of cards, teams, friends, missions, notices, events and guerrilla areas. Opening reaches
/// it through Share.get().param and resets resultPage before loading Menu.
/// </summary>
public class Param {
    /// <summary>
    /// AREA_ codes run from 0 to 4. RACE_ codes run from 0 to 6, where 4 to 6 are the three star
    /// levels.
    /// </summary>
    public const int AREA_UNKNOWN = 0;
    public const int AREA_NOT_OPEN = 1;
    public const int AREA_OPEN_NEW = 2;
    public const int AREA_OPEN = 3;
    public const int AREA_CLEAR = 4;
    public const int RACE_NOT_OPEN = 0;
    public const int RACE_OPEN_NEW = 1;
    public const int RACE_OPEN = 2;
    public const int RACE_CLEAR = 3;
    public const int RACE_STAR_1 = 4;
    public const int RACE_STAR_2 = 5;
    public const int RACE_STAR_3 = 6;
    /// <summary>
    /// There is no 0 here: -1 means no condition, 1 is AND and 2 is OR.
    /// </summary>
    public const int CONDITIONTYPE_NONE = -1;
    public const int CONDITIONTYPE_AND = 1;
    public const int CONDITIONTYPE_OR = 2;
    
    public enum GachaFlg {
	    normal = 1,
	    rare   = 2,
	    vs     = 3
	}
	
	/// <summary>
	/// Stored as a plain int rather than GachaFlg; clear sets it to 1, which equals
	/// GachaFlg.normal.
	/// </summary>
	public int gachaFlg;
	
	public bool _getStoneOver;
	
	public bool resultPage = false;
	
	public MainGame mainGame   = new MainGame();
	public SvUser   user       = new SvUser();
	
	public string updateURL;
	
	public string userName;
	
	/// <summary>
	/// ArrayLists are untyped, so the element type noted beside each list must be cast on every
	/// read.
	/// </summary>
	public ArrayList monstersList   = new ArrayList();    // 所持カード一覧（Monster）
	
	// チーム一覧
	public ArrayList teamList   = new ArrayList();    // チーム一覧（TeamDeck）
	
	// PVPチーム一覧
	public ArrayList pvpTeamList   = new ArrayList();    // チーム一覧（TeamDeck）
	public ArrayList friendsList   = new ArrayList();    // フレンド一覧（FriendsData）
	
	public ArrayList RequestFriendsList = new ArrayList();    // フレンドリクエスト中一覧（FriendsData）
	
	public ArrayList missionsList   = new ArrayList();    // ミッション一覧（MissionData）
	
	public List<Information> informationsList  = new List<Information>(); // お知らせ一覧（InformationData）
	
	public ArrayList gachaMonstersList = new ArrayList();    // ガチャ毎のモンスター（GachaMonstersData）
	
	public List<EventData> eventsList  = new List<EventData>(); // イベント一覧（EventData）
	public List<EventData> homesList   = new List<EventData>(); // 告知一覧（EventData）
	public List<EventData> gachasList  = new List<EventData>(); // ガチャ一覧（EventData）
	
	public int targetMonsterIDx;
	public int evolutionMonsterIDx;
	
	public int kyoukaResult;
	public int totalExp;
	public int getExp;
	
	public List<GuerrillaData> guerrillaList = new List<GuerrillaData>(); //ゲリラ開催エリア一覧（GuerrillaData）
	
	/// <summary>
	/// These start with length 1, and clear neither resizes nor resets them.
	/// </summary>
	public int[]          mapClearState     =new int[1];                  //マップ状態（0：未開放 1：オープン 2：クリア）
	public int[]          areaClearState    =new int[1];                  //エリア状態（0：未開放0 1：オープン 2：クリア 3：礼状・王女出現）
	public int[]          raceClearState    =new int[1];                  //レース状態（0：未開放0 1：オープン 2：クリア 3：礼状・王女出現  4：王女の呪い1残 5：王女の呪い2残 6：王女の呪い3残）
	
	/// <summary>
	/// Ten slots; clear does not reset them, and it does not reset the target or evolution indices
	/// above either.
	/// </summary>
	public int[]          materialMonsterIDx=new int[10];
	
	public PvpData        pvpData           =new PvpData();
	
	public Param() {
		
	}
	
	/// <summary>
	/// Resets the session for reuse. It restores flags, clears user and mainGame, rebuilds both
	/// team lists with five empty decks each, and empties the other lists and pvpData. updateURL,
	/// userName, the exp tallies and the state arrays are left as they are.
	/// </summary>
	public void clear(){
		resultPage = false;
		gachaFlg = 1; // ガチャフラグ
		user.clear();
		mainGame.clear();
		
		// Both lists are emptied before refilling, so repeated calls always leave exactly five
		// decks in each rather than growing to 10, 15 and so on.
		teamList.Clear();		// 全チーム情報
		pvpTeamList.Clear();    // 全チーム情報
		for(int i = 0; i < 5; i++){
			// A new TeamDeck holds 0 in every slot; calling clear makes the slots -1, which marks
			// them as empty.
			TeamDeck td = new TeamDeck();
			td.clear();
			teamList.Add(td);
		}
		for(int i = 0; i < 5; i++){
			TeamDeck td = new TeamDeck();
			td.clear();
			pvpTeamList.Add(td);
		}
		friendsList.Clear();	// フレンド一覧
		RequestFriendsList.Clear();	// フレンドリクエスト中一覧
		
		missionsList.Clear();	// 全ミッションリスト
		informationsList.Clear();	// お知らせ一覧
		gachaMonstersList.Clear();	// ガチャ毎のモンスター
		
		eventsList.Clear();	// イベント一覧
		homesList.Clear();	// 告知一覧
		gachasList.Clear();	// ガチャ一覧

		guerrillaList.Clear();//ゲリラ開催エリア一覧

		pvpData.Clear();
	}
	
	/// <summary>
	/// One team of four card slots, each referring to an owned card by serial id.
	/// </summary>
	public class TeamDeck{
		public long serialId1;
		public long serialId2;
		public long serialId3;
		public long serialId4;
		
		public TeamDeck(){
		}
		
		public void clear(){
			serialId1 = -1;
			serialId2 = -1;
			serialId3 = -1;
			serialId4 = -1;
		}
	}
	
	/// <summary>
	/// State for one battle. clearMainGameParam resets only the earned counts; clear also resets
	/// the decks, opponents and battle control fields.
	/// </summary>
	public class MainGame{
		public bool[] capsule 				=new bool[10];	// カプセルモンスター3体搭等すれば、trueになる
		public int result;
		public int coin;
		public int chucker;
		public int cube;
		public int monsterSkill;
		public int operatorSkill;
		public int change;
		public int getTicketCount;
		public int getUpgradeStone1Count;
		public int getUpgradeStone2Count;
		public int getUpgradeStone3Count;
		public int getEvolutionStone1Count;
		public int getEvolutionStone2Count;
		public int getEvolutionStone3Count;
		public float clearTime;
		public int mapId;
		public int areaId;
		public int raceId;
		public bool supporterFriend;
		public string supporterName;
		public int supporterUserId;
		public bool isPVP;
		public int titleId;
		
		/// <summary>
		/// Elements are null until clear fills them.
		/// </summary>
		public MonsterCard[] deck 			= new MonsterCard[5];   // リザルトに表示します　ダメージ等の更新がかかる
		public MonsterCard[] enemyDeck	 	= new MonsterCard[5];  // リザルトで使っています　
		public MonsterCard[] capsuleItem	= new MonsterCard[10];// カプセルモンスター
		
		public bool dummyUserMatch;
		public PvpEnemy pvpEnemy=new PvpEnemy();
		
		public int selectIndexE;
		public int selectIndexP;
		
		public int raceState;                                           //レース状態（実レース時0、準備実行(エリア開始ボタン押下)1）
		public int raceOrderSort;                                       //ソート中の順番
		public int raceSupporterSort;                                   //ソート中のサポーター
		
		public bool isFeverStage;
		
		public MainGame(){
		}
		
		/// <summary>
		/// Resets capsule flags, results and every earned count and stone tally to zero. It leaves
		/// decks, map, area and race ids, and PvP state as they are.
		/// </summary>
		public void clearMainGameParam() {
			for(int i = 0; i < capsule.Length; i++){
				capsule[i] = false;
			}
			result = 0;
			coin = 0;
			chucker = 0;
			cube = 0;
			monsterSkill = 0;
			operatorSkill = 0;
			change = 0;
			getTicketCount = 0;
			getUpgradeStone1Count = 0;
			getUpgradeStone2Count = 0;
			getUpgradeStone3Count = 0;
			getEvolutionStone1Count = 0;
			getEvolutionStone2Count = 0;
			getEvolutionStone3Count = 0;
			clearTime = 0.0f;
		}
		
		public void clear() {
			// メインゲームで使う情報は初期化する
			clearMainGameParam();
			// Empty slots get a MonsterCard on the first clear; later calls reuse the same objects
			// and only reset them, so references held elsewhere stay valid.
			for(int i = 0; i < deck.Length; i++){
				if(deck[i] == null){
					deck[i] = new MonsterCard();
				}
				deck[i].clear();
			}
			for(int i = 0; i < enemyDeck.Length; i++){
				if(enemyDeck[i] == null){
					enemyDeck[i] = new MonsterCard();
				}
				enemyDeck[i].clear();
			}
			for(int i = 0; i < capsuleItem.Length; i++){
				if(capsuleItem[i] == null){
					capsuleItem[i] = new MonsterCard();
				}
				capsuleItem[i].clear();
			}
			
			// pvpEnemy is created with MainGame, so it can be cleared without a null check.
			pvpEnemy.clear();
			
			// 戦闘制御用
			mapId=0;
			areaId=0;
			raceId=0;
			supporterFriend=false;
			supporterName=string.Empty;
			supporterUserId=0;
			isPVP=false;
			titleId=0;
			dummyUserMatch=false;
			raceState=0;
			raceOrderSort=0;
			raceSupporterSort=0;
			
			selectIndexE=0;
			selectIndexP=0;
			isFeverStage=false;
		}
			
	}
		
	/// <summary>
	/// Player profile values such as currencies, stones, stamina, PvP record and level progress.
	/// </summary>
	public class SvUser{
		public string name;
		public int rank;
		public int crystal;
		public int gold;
		public int upgradeStone1;
		public int upgradeStone2;
		public int upgradeStone3;
		public int evolutionStone1;
		public int evolutionStone2;
		public int evolutionStone3;
		public int box;
		public int racePoint;
		public int exp;
		public int friendPoint;
		public int pvpPoint;
		public int pvpTicket;
		public int feverKey;
		public long update_d;
		public int title;
		public int wins;
		public int loses;
		
		public int todayItem;
		public int todayNum;
		
		public int tomorrowItem;
		public int tomorrowNum;
		
		public int newDailyReward;
		public int dailyRewardId;
		public int dailyRewardType;
		
		public int racePointMax;
		public int friendMax;
		public int deckCost;
		public int racePointNow;
		
		public int nextNeedExp;//経験値管理_次のレベルに必要な経験値
		public int nowExp;//経験値管理_現在の経験値
		public long diffTime;//経験値管理_次のタイマー時間を足した時間を経験値の回復時間とする。
		
		public SvUser(){}
		
		/// <summary>
		/// title resets to 1 rather than 0, and todayItem, todayNum, tomorrowItem and tomorrowNum
		/// are not reset here.
		/// </summary>
		public void clear(){
			name = string.Empty;//名
			rank = 0;//ランク
			crystal = 0;//クリスタル
			gold = 0;//ゴールド
			upgradeStone1 = 0;//装備石（黒）
			upgradeStone2 = 0;//装備石（青）
			upgradeStone3 = 0;//装備石（赤）
			evolutionStone1 = 0;//進化石（黒）
			evolutionStone2 = 0;//進化石（青）
			evolutionStone3 = 0;//進化石（赤）
			box = 0;//BOX分所持上限
			racePoint = 0;//行動力
			exp = 0;//EXP
			friendPoint = 0;//フレポ
			pvpPoint = 0;//PvPポイント
			pvpTicket = 0;//PvP参加権
			feverKey = 0;//フィーバーキー
			update_d = 0;//最終ログイン時刻
			title = 1;//称号
			wins=0;//N本先勝利
			loses=0;//N本先敗北
			
			newDailyReward = 0;
			dailyRewardId  = 0;
			dailyRewardType= 0;
			
			racePointMax=0;
			friendMax=0;
			deckCost=0;
			racePointNow=0;
			
			nextNeedExp=0;
			nowExp=0;
			diffTime=0;
		}
	}
}
