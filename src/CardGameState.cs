/*
 * Runs the card side of a battle: which player and enemy monster cards are shown, which pair is
 * selected, and how their elements compare. StartState must run first, because it pulls shared
 * component references from the GameState on "ScriptObject", loads textures and scene objects, and
 * lays out the cards for normal or PvP play. The public selection entry points branch on
 * scGS.isPVP into _Normal or _Pvp variants; these update SelectPlayerCard/SelectEnemyCard,
 * recompute CardGameResult through CardBattleUpdate, and start effects whose texture swaps finish
 * in coroutines. In PvP, four order slots record which monster is fielded at each turn and which
 * have turned over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardGameState : MonoBehaviour {

	public const int BATTLE_CARD_NUM = 5;		//バトルで決定する(PlayerCardNum、EnemyCardNum)より多い枚数でなければならない

    /// <summary>
    /// Index into PlayerCards of the selected card; SetPlayerCardSecond_*, SetEnemyCard_* and
    /// tutorial code treat -1 as no selection yet, and skip or change their battle update in that
    /// case.
    /// </summary>
    public int SelectPlayerCard = 0;
    /// <summary>
    /// Index into EnemyCards of the enemy card that CardBattleUpdate compares against.
    /// </summary>
    public int SelectEnemyCard = 0;

	/// <summary>
	/// Battle data for the player's cards, indexed like objCard_p and the player texture arrays; a
	/// slot takes part only when its index is below PlayerCardNum and its MonsterID is above 0.
	/// </summary>
	[HideInInspector] public CARD_BATTLE_DATA[] PlayerCards;
	[HideInInspector] public CARD_BATTLE_DATA[] EnemyCards;

    private GameState scGS;
	private ObjectController scObjCtl;
	private CoinPusherController scCPC;
	private RaceGameState scRGS;
	private Skills scSkill;
	private OperaSkills scOpeSkill;
	private SoundControl scSound;
	private CreateCoin scCreCoin;

    private Animation animBattle;
	private UITexture uitexRaceMon_e;
	private UITexture uitexRaceMon_p;
	private UITexture uitexShooterSetCard;

	public GameObject[] objCard_p;
	private GameObject[] objCard_e;
	private GameObject[] prefabChangeEff;
	private GameObject objNow_card;

	private Texture2D[] texCard_p;
	private Texture2D[] texCard_e;
	private Texture2D[] texRaceMon_e;
	private Texture2D[] texRaceMon_p;

	private GameObject objRaceMonE;
	private GameObject objRaceMonP;

	//pvpのカード周りの処理
	//<プレイヤーカード＞
	//プレイヤーが選択しているカードのPanel
	private GameObject pvpCard;
	//選択中のプレイヤーカード(objからリソースを書き換える)
	//ロードの関係で伏札のカードが伏札利用されてしまっているためそれを解消する
	private GameObject objNow_card_p_pvp;
	//モンスターチェンジのwindow
	private GameObject pvpChangeWindow;
	/// <summary>
	/// Target local positions for the enemy card row, 103 units apart; slot i of EnemyCardList
	/// tweens to TweenPos[i], so the card at list position 0 ends at x = -206.
	/// </summary>
	private Vector3[] TweenPos = new Vector3[5]{new Vector3(-206,0,0),new Vector3(-103,0,0),new Vector3(0,0,0),new Vector3(103,0,0),new Vector3(206,0,0)};
	private GameObject[] objCard_p_pvp;
	//<エネミーカード＞
	private GameObject objNow_card_e_pvp;
	private GameObject[] objCard_e_pvp;

	/// <summary>
	/// Player-side result from CardGameBattle; CardGameResultE below holds the mirrored result for
	/// the enemy side.
	/// </summary>
	public int CardGameResult = 2;
	public int CardGameResultE = 2;
	public int PlayerCardNum = 5;
	public int EnemyCardNum = 5;
	/// <summary>
	/// Set by SetStartState/SetStartState_Pvp: true for each card slot that holds a usable player
	/// card, false for hidden slots.
	/// </summary>
	public bool[] PlayerCardCollider = new bool[5];

	/// <summary>
	/// Shared with PusherData.gElementBonus; Awake assigns the same array again.
	/// </summary>
	public float[] ElementBonus = PusherData.gElementBonus;
    /// <summary>
    /// CardScript of each visible player card, filled during start-up; CardSelect indexes it by the
    /// clicked slot.
    /// </summary>
    public CardScript[] scCS = new CardScript[5];
	private UITexture[] uitexCard_e = new UITexture[5];

	/// <summary>
	/// Enemy card objects in display order; the SetEnemyCard* methods move the chosen card to the
	/// front and tween every card to TweenPos at its list position.
	/// </summary>
	private System.Collections.ArrayList EnemyCardList = new System.Collections.ArrayList();

	/// <summary>
	/// Current player order slot (0–3) in PvP; SetPvpOrderNumber ignores values outside that range
	/// and NextPvpOrderNumber advances it.
	/// </summary>
	private int _pvpOrderNumber;
	/// <summary>
	/// Current enemy order slot (0–3) in PvP; selects which entry of _pvpRunEnemyIndex is read or
	/// written.
	/// </summary>
	private int _pvpOrderNumber_Enemy;
	/// <summary>
	/// One PvP order slot: the monster ID and card position fielded at that turn, and whether it
	/// has turned over; -1 in both indices marks an empty slot after InitPvpOrderMonster.
	/// pvpOrderMonster below keeps four of these.
	/// </summary>
	private struct PVP_ORDER_MONSTER
	{
		public int _monsterIndex;
		public int _cardPosIndex;
		public bool _isTurnOver;
	}
	// NOTE	モンスターインデックスを管理するには(自分と敵のカードの要素と識別番号を保持しなければならない。)
	private PVP_ORDER_MONSTER[] pvpOrderMonster = new PVP_ORDER_MONSTER[4];
	/// <summary>
	/// Enemy card index recorded per enemy order slot; -1 means not yet recorded, and
	/// SetPvpRunEnemyIndex only fills such entries.
	/// </summary>
	private int[] _pvpRunEnemyIndex = {-1,-1,-1,-1};

    void Awake()
    {
        ElementBonus = PusherData.gElementBonus;
    }

	/// <summary>
	/// Entry point for each card battle: resets selections and results to their start values,
	/// clears EnemyCardList so it can be refilled, and caches every reference the other methods
	/// use, so they must not be called before this.
	/// </summary>
	public void StartState()
	{
		SelectPlayerCard = 0;
		SelectEnemyCard = 0;
		CardGameResult = 2;
		CardGameResultE = 2;
		EnemyCardList.Clear();
		// All subsystem references come from the one GameState component, so scGS and the other
		// sc* fields share its view of the game.
		GameState _gs = GameObject.Find("ScriptObject").GetComponent<GameState>();
        scObjCtl = _gs.scObjCtl;
        scRGS = _gs.scRGS;
        scSound = _gs.scSound;
		scSkill = _gs.scSkill;
		scOpeSkill = _gs.scOpeSkill;
		scCPC = _gs.scCPC;
		scCreCoin = _gs.scCreCoin;
		scGS = _gs;

		// Each array holds BATTLE_CARD_NUM entries, indexed by card slot.
		texCard_p = scObjCtl.GetUseMonsterTextureArray(GameEnum.eUseMonsterTexture.p_CARD_0,BATTLE_CARD_NUM);
		texCard_e = scObjCtl.GetUseMonsterTextureArray(GameEnum.eUseMonsterTexture.e_CARD_0,BATTLE_CARD_NUM);
		texRaceMon_p = scObjCtl.GetUseMonsterTextureArray(GameEnum.eUseMonsterTexture.p_RACE_M_0,BATTLE_CARD_NUM);
		texRaceMon_e = scObjCtl.GetUseMonsterTextureArray(GameEnum.eUseMonsterTexture.e_RACE_M_0,BATTLE_CARD_NUM);
		uitexRaceMon_p = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player_texture).GetComponent<UITexture>();
		uitexRaceMon_e = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy_texture).GetComponent<UITexture>();
		uitexShooterSetCard = scObjCtl.GetUseObject(GameEnum.eUseObject.ShooterSetCard).GetComponent<UITexture>();
		objNow_card = scObjCtl.GetUseObject(GameEnum.eUseObject.Now_card);
		prefabChangeEff = scObjCtl.GetUseObjectArray(GameEnum.eUsePrefab.EFF_change0,BATTLE_CARD_NUM);
		objCard_p = scObjCtl.GetUseObjectArray(GameEnum.eUseObject.p_card0_spr,BATTLE_CARD_NUM);
		objCard_e = scObjCtl.GetUseObjectArray(GameEnum.eUseObject.e_card0_spr,BATTLE_CARD_NUM);

		objNow_card.SetActive(false);
		// Both race monster panels start with the Monster_hatena texture until a first card is
		// chosen.
		uitexRaceMon_p.mainTexture = scObjCtl.GetUseMonsterTexture(GameEnum.eUseMonsterTexture.Monster_hatena);
		uitexRaceMon_p.MakePixelPerfect();
		uitexRaceMon_e.mainTexture = scObjCtl.GetUseMonsterTexture(GameEnum.eUseMonsterTexture.Monster_hatena);
		uitexRaceMon_e.MakePixelPerfect();

		objRaceMonE = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy);
		objRaceMonP = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);

		//Pvpモード
		//Common
		pvpCard = scObjCtl.GetUseObject(GameEnum.eUseObject.uiPanelNum).transform.FindChild("PLAYER").FindChild("PvP_CARDS").gameObject;
		if(!scGS.isPVP)
		{
			SetStartState();
		}
		else
		{
			SetStartState_Pvp();
		}
	}

	
	/// <summary>
	/// 通常スタート
	/// </summary>
	private void SetStartState()
	{
		// Normal play: the PvP panel stays hidden and only the main card rows are used.
		pvpCard.SetActive(false);
        for (int i = 0; i < BATTLE_CARD_NUM; i++)
        {
            // A slot is shown only if it is within PlayerCardNum and holds a real monster
            // (MonsterID above 0); for example, PlayerCardNum 3 leaves slots 3 and 4 hidden with
            // colliders flagged off.
            if (i < PlayerCardNum && 0 < PlayerCards[i].MonsterID)
            {
                scCS[i] = objCard_p[i].GetComponent<CardScript>();
                scCS[i].SetCardIndexAndNum(PlayerCards[i].MonsterID, i, texCard_p[i]);
                objCard_p[i].GetComponent<UITexture>().color = Color.white;
                PlayerCardCollider[i] = true;
            }
            else
            {
                objCard_p[i].SetActive(false);
                PlayerCardCollider[i] = false;
            }
        }
        for (int i = 0; i < BATTLE_CARD_NUM; i++)
        {
            if (i < EnemyCardNum)
            {
                uitexCard_e[i] = objCard_e[i].GetComponent<UITexture>();
                uitexCard_e[i].mainTexture = texCard_e[i];
                uitexCard_e[i].color = Color.white;
            }
            else
            {
                objCard_e[i].SetActive(false);
            }
        }
		// EnemyCardList starts in index order; the SetEnemyCard* methods require each visible
		// enemy card to be in it, since IndexOf returning -1 would make RemoveAt throw.
		for(int i = 0; i < this.EnemyCardNum; i++)
		{
			this.EnemyCardList.Add(this.objCard_e[i]);

		}
	}
	
	/// <summary>
	/// Pvpスタート
	/// </summary>
	private void SetStartState_Pvp()
	{

		// Four PvP card frames per side, found by child names P_CARD0..3 and E_CARD0..3 and then
		// stored in the fields.
		GameObject[] objCard_p_pvp = new GameObject[4];
		GameObject[] objCard_e_pvp = new GameObject[4];
		objNow_card_p_pvp = pvpCard.transform.FindChild("SelectCard_spr").gameObject;
		objNow_card_e_pvp = pvpCard.transform.FindChild("SelectCard_E_spr").gameObject;
		pvpChangeWindow = pvpCard.transform.FindChild("Window_PlayerChange").gameObject;
		objNow_card_p_pvp.SetActive(false);
		objNow_card_e_pvp.SetActive(false);
		pvpChangeWindow.SetActive(false);


		// Order counters, the first enemy run index and all four order slots are reset before any
		// card is placed.
		pvpCard.SetActive(true);
		SetPvpOrderNumber(0);
		SetPvpOrderNumber_Enemy(0);
		SetPvpRunEnemyIndex(0);
		InitPvpOrderMonster();
		for(int i = 0; i < 4; i++)
		{
			objCard_p_pvp[i] = pvpCard.transform.FindChild("P_CARD" + i).gameObject;
			objCard_e_pvp[i] = pvpCard.transform.FindChild("E_CARD" + i).gameObject;
		}
		this.objCard_p_pvp = objCard_p_pvp;
		this.objCard_e_pvp = objCard_e_pvp;

        for (int i = 0; i < BATTLE_CARD_NUM; i++)
        {
            if (i < PlayerCardNum && 0 < PlayerCards[i].MonsterID)
            {
                scCS[i] = objCard_p[i].GetComponent<CardScript>();
                scCS[i].SetCardIndexAndNum(PlayerCards[i].MonsterID, i, texCard_p[i]);
                objCard_p[i].GetComponent<UITexture>().color = Color.white;
                PlayerCardCollider[i] = true;
				// Each PvP frame mirrors the main card: same texture and a CardScript with the
				// same monster ID and slot, and its change marker and TurnOver overlay start
				// hidden.
				if(this.objCard_p_pvp[i] != null)
				{
					string scriptName = "p_card" + i + "_texture";
					string changeName = "Change_0" + i;
					UITexture texture_p = this.objCard_p_pvp[i].transform.FindChild(scriptName).GetComponent<UITexture>();
					texture_p.mainTexture = texCard_p[i];
					texture_p.GetComponent<CardScript>().SetCardIndexAndNum(PlayerCards[i].MonsterID, i, texCard_p[i]);
					this.objCard_p_pvp[i].transform.FindChild(changeName).gameObject.SetActive(false);
					this.objCard_p_pvp[i].transform.FindChild("TurnOver").gameObject.SetActive(false);
				}
            }
        }
        for (int i = 0; i < BATTLE_CARD_NUM; i++)
        {
            if (i < EnemyCardNum)
            {
                uitexCard_e[i] = objCard_e[i].GetComponent<UITexture>();
                uitexCard_e[i].mainTexture = texCard_e[i];
                uitexCard_e[i].color = Color.white;
				// Enemy PvP frames are filled only where a child named E_CARD + index exists.
				if(pvpCard.transform.FindChild("E_CARD" + i.ToString()) != null)
				{
					UITexture texture_e = pvpCard.transform.FindChild("E_CARD" + i.ToString()).FindChild("p_card" + i.ToString() + "_texture").GetComponent<UITexture>();
					texture_e.mainTexture = texCard_e[i];
					texture_e.color = Color.white;
				}
            }
            else
            {
                objCard_e[i].SetActive(false);
            }
        }
		for(int i = 0; i < this.EnemyCardNum; i++)
		{
			this.EnemyCardList.Add(this.objCard_e[i]);
		}
		// In PvP the main player card row (P_CARDS) is hidden and the PvP panel is used instead.
		scObjCtl.GetUseObject(GameEnum.eUseObject.P_CARDS).SetActive(false);
	}


	//------------------------
	// Pvp用のカード処理
	//------------------------

	// NOTE モンスターチェンジメニューの設定。
	public void SetChangeMonsterMenu_Pvp(bool isOpen)
	{
		pvpChangeWindow.SetActive(isOpen);
		if(isOpen)
		{
			Transform transformA = pvpChangeWindow.transform.FindChild("Label_PlayerChange1");
			Transform transformB = pvpChangeWindow.transform.FindChild("Label_PlayerChange2");
			// Both labels get the same localized string, and their position tweens restart from
			// the beginning.
			transformA.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("PvP_SELECT_MONSTER");
			transformB.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("PvP_SELECT_MONSTER");
			transformA.GetComponent<TweenPosition>().Reset();
			transformB.GetComponent<TweenPosition>().Reset();
		}
		for(int i = 0; i < BATTLE_CARD_NUM; i++)
		{
            // Turned-over cards are skipped, so their colliders stay as SetTurnOverCard_Pvp left
            // them.
            if (i < PlayerCardNum && 0 < PlayerCards[i].MonsterID && this.objCard_p_pvp[i] != null && !IsTurnOverPvpMonsterIndex(i,PlayerCards[i].MonsterID))
            {
				this.objCard_p_pvp[i].transform.FindChild("Change_0" + i).gameObject.SetActive(isOpen);
				SetCollider_PvpCard(i,isOpen);
            }
		}
	}
	
	// NOTE 移動順に合わせて、ターンオーバーカードを休止状態にさせるメソッド
	public void SetTurnOverCard_Pvp()
	{
		SetPvpOrderMonster_TurnOver(_pvpOrderNumber,true);
		for(int i = 0; i < BATTLE_CARD_NUM; i++)
		{
            if (i < PlayerCardNum && 0 < PlayerCards[i].MonsterID && this.objCard_p_pvp[i] != null && IsTurnOverPvpMonsterIndex(i,PlayerCards[i].MonsterID))
			{	
				UITexture texture_p = this.objCard_p_pvp[i].transform.FindChild("p_card" + i + "_texture").GetComponent<UITexture>();
				// The grayscale shader gets 0.3 for each colour channel.
				texture_p.shader = Shader.Find("Custom/GrayscaleLol");
				texture_p.material.SetFloat("_Gray_r",0.3f);
				texture_p.material.SetFloat("_Gray_g",0.3f);
				texture_p.material.SetFloat("_Gray_b",0.3f);
				SetCollider_PvpCard(i,false);
				this.objCard_p_pvp[i].transform.FindChild("TurnOver").gameObject.SetActive(true);
            }
		}
		this.objNow_card_p_pvp.SetActive(false);
	}

	/// <summary>
	/// Greys out the enemy card at tunoverIndex in both the PvP frame and the main enemy row with
	/// the same shader settings as the player side.
	/// </summary>
	public void SetTurnOverCard_PvpEnemy(int tunoverIndex)
	{
		UITexture texture_p = this.objCard_e_pvp[tunoverIndex].transform.FindChild("p_card" + tunoverIndex + "_texture").GetComponent<UITexture>();
		UITexture texture_e = this.objCard_e[tunoverIndex].GetComponent<UITexture>();
		texture_p.shader = Shader.Find("Custom/GrayscaleLol");
		texture_p.material.SetFloat("_Gray_r",0.3f);
		texture_p.material.SetFloat("_Gray_g",0.3f);
		texture_p.material.SetFloat("_Gray_b",0.3f);
		texture_e.shader = Shader.Find("Custom/GrayscaleLol");
		texture_e.material.SetFloat("_Gray_r",0.3f);
		texture_e.material.SetFloat("_Gray_g",0.3f);
		texture_e.material.SetFloat("_Gray_b",0.3f);
	}
	//-----------------
	// 順番を取得するメソッド
	//-----------------
	// NOTE 自分が出す順番の取得
	public void SetPvpOrderNumber(int orderNum)
	{
		if(orderNum > -1 && orderNum < 4)
		{
			_pvpOrderNumber = orderNum;
		}
	}
	// NOTE Enemyが出す順番の取得
	public void SetPvpOrderNumber_Enemy(int orderNum)
	{
		if(orderNum > -1 && orderNum < 4)
		{
			_pvpOrderNumber_Enemy = orderNum;
		}
	}
	//-----------------
	// PvpEnemyのEnemyCardIndexに関するメソッド
	//-----------------
	
	// NOTE ターン毎に呼ばれる用のPrimitiveEnemyCardIndexのセットメソッド
	public void SetPvpRunEnemyIndex(int runIndex)
	{
		// Only the first index written for an enemy order slot is kept; later calls for the same
		// slot leave it unchanged until the slot holds -1 again.
		if(_pvpRunEnemyIndex[_pvpOrderNumber_Enemy] == -1)
		{
			_pvpRunEnemyIndex[_pvpOrderNumber_Enemy] = runIndex;
		}
	}
	/// <summary>
	/// True if any enemy order slot has recorded checkIndex; -1 never matches a card index of 0 or
	/// above.
	/// </summary>
	public bool IsRunEnemyIndex(int checkIndex)
	{
		for(int i = 0; i < _pvpRunEnemyIndex.Length; i++)
		{
			if(_pvpRunEnemyIndex[i] == checkIndex)
			{
				return true;
			}
		}
		return false;
	}
	// NOTE 探索でランダムで提供するインデックスが存在していた場合にそのインデックスを提供する
	public int RandomEnemyIndex(bool _isRendom)
	{
		int[] randomArray = new int[_pvpRunEnemyIndex.Length];
		int randomLength = 0;
		int randomIndex = 0;
		if(!_isRendom)
		{
			return _pvpRunEnemyIndex[_pvpOrderNumber_Enemy] + 1;
		}
		for(int i = 0; i < randomArray.Length; i++)
		{
			if(!IsRunEnemyIndex(i))
			{
				randomArray[randomIndex] = i;
				randomIndex++;
			}
		}
		// Random.Range with int arguments excludes the upper bound, so only filled candidate
		// entries can be picked; if no candidate exists, randomIndex is 0, the range yields 0 and
		// the array's default 0 is returned.
		randomLength = UnityEngine.Random.Range(0,randomIndex);
		return randomArray[randomLength];
	}
	// NOTE EnemyCardの試行されたIndexを取得するメソッド
	public int GetPvpRunEnemyIndex(int orderIndex)
	{
		// Indices of 4 or more return 0 rather than reading past the array.
		if(_pvpRunEnemyIndex.Length <= orderIndex )
		{
			return 0;
		}
		return _pvpRunEnemyIndex[orderIndex];
	}


	// NOTE プレイヤー側の取得しているOrderNumberのアクセスメソッド
	public int GetPvpOrderNumber()
	{
		return _pvpOrderNumber;
	}
	// NOTE エネミー側の取得しているOrderNumberのアクセスメソッド
	public int GetPvpOrderNumber_Enemy()
	{
		return _pvpOrderNumber_Enemy;
	}
	// NOTE プレイヤーのNextOrderNumberの取得メソッド(ターン経機をしていない行動なしモンスターが存在するか)
	public void NextPvpOrderNumber()
	{
		int turnOverCount = 0;
		for(int i = 0; i < pvpOrderMonster.Length; i++)
		{
			if(pvpOrderMonster[i]._isTurnOver)
			{
				turnOverCount ++;
			}
		}
		// The equality assumes slots turn over in order, so the count of turned-over slots equals
		// the number of finished turns.
		if(_pvpOrderNumber + 1 == turnOverCount)
		{
			_pvpOrderNumber ++;
		}
	}
	// NOTE PvpMonster
	// ---------------
	public void InitPvpOrderMonster()
	{
		for(int i = 0; i < pvpOrderMonster.Length; i++)
		{
			pvpOrderMonster[i]._monsterIndex = -1;
			pvpOrderMonster[i]._cardPosIndex = -1;
			pvpOrderMonster[i]._isTurnOver = false;
		}
	}
	// PvpOrderMonsterStructのセット(自分の)
	public void SetPvpOrderMonster(int orderNum,int cardPosIndex , int monsterIndex)
	{
		// A turned-over slot keeps its record, which is why SetPlayerCard calls NextPvpOrderNumber
		// first so a new card lands in the next slot.
		if(!pvpOrderMonster[orderNum]._isTurnOver)
		{
			pvpOrderMonster[orderNum]._monsterIndex = monsterIndex;
			pvpOrderMonster[orderNum]._cardPosIndex = cardPosIndex;
		}
	}
	// NOTE 体力ゼロによるターンオーバーのセットメソッド
	public void SetPvpOrderMonster_TurnOver(int orderNum,bool isTurnOver)
	{
		pvpOrderMonster[orderNum]._isTurnOver = isTurnOver;
	}
	// PvpOrderMonsterに存在しているかの識別メソッド
	public bool IsTurnOverPvpMonsterIndex(int cardPosIndex,int checkMonsterIndex)
	{
		bool isContain = false;
		for(int i = 0; i < pvpOrderMonster.Length; i ++)
		{
			if(pvpOrderMonster[i]._monsterIndex == checkMonsterIndex && pvpOrderMonster[i]._cardPosIndex == cardPosIndex)
			{
				if(pvpOrderMonster[i]._isTurnOver)
				{
					isContain = true;
					break;
				}
			}
		}
		return isContain;
	}
	// PvpDir用のデリゲート
	public void SetCollider_PvpCards(bool isTrue)
	{
        for (int i = 0; i < BATTLE_CARD_NUM; i++)
        {
            if (i < PlayerCardNum && 0 < PlayerCards[i].MonsterID && this.objCard_p_pvp[i] != null)
			{
				SetCollider_PvpCard(i,isTrue);
			}
		}
	}
	// PvpDir用のデリゲート
	public void SetCollider_PvpCard(int cardIndex,bool isTrue)
	{
		// The collider sits on the child named p_card{index}_texture inside the PvP frame.
		string script_name = "p_card" + cardIndex.ToString() + "_texture";
		BoxCollider collider = this.objCard_p_pvp[cardIndex].transform.FindChild(script_name).GetComponent<BoxCollider>();
		collider.enabled = isTrue;
	}
	//---------------------

	public void CardBattleUpdate(int ElementChange)
    {
		int eEle = (ElementChange == -1) ? EnemyCards[SelectEnemyCard].Element : ElementChange;
		CardGameResult = CardGameBattle(PlayerCards[SelectPlayerCard].Element, eEle);
        // The enemy result mirrors the player result: 0 and 2 swap, 3 and 4 swap, and 1 stays 1;
        // values outside 0–4 leave CardGameResultE unchanged.
        switch (CardGameResult)
        {
            case 0:
                CardGameResultE = 2;
				break;
            case 1:
                CardGameResultE = 1;
				break;
            case 2:
                CardGameResultE = 0;
				break;
			case 3:
				CardGameResultE = 4;
				break;
			case 4:
				CardGameResultE = 3;
				break;
        }
    }

    /// <summary>
    /// Looks up the player-versus-enemy element outcome as a RACE_JUDGE value; element pairs not
    /// listed leave state at 0. Each pairing is the reverse of its swapped pair, e.g. WATER against
    /// LIGHT gives CARD_BIG_WIN and LIGHT against WATER gives CARD_BIG_LOSE.
    /// </summary>
    public int CardGameBattle(int player, int enemy)
    {
		int state = 0;
        switch (player)
        {
            case (int)GameEnum.ELEMENT.NONE:
				switch (enemy)
				{
					case (int)GameEnum.ELEMENT.NONE:	state = (int)GameEnum.RACE_JUDGE.CARD_DRAW; break;
					case (int)GameEnum.ELEMENT.FIRE:	state = (int)GameEnum.RACE_JUDGE.CARD_LOSE; break;
					case (int)GameEnum.ELEMENT.ARROW:	state = (int)GameEnum.RACE_JUDGE.CARD_WIN;  break;
					case (int)GameEnum.ELEMENT.WATER:	state = (int)GameEnum.RACE_JUDGE.CARD_WIN;  break;
					case (int)GameEnum.ELEMENT.LIGHT:	state = (int)GameEnum.RACE_JUDGE.CARD_LOSE; break;
				}
				break;
			case (int)GameEnum.ELEMENT.FIRE:
				switch (enemy)
				{
					case (int)GameEnum.ELEMENT.NONE:	state = (int)GameEnum.RACE_JUDGE.CARD_WIN; break;
					case (int)GameEnum.ELEMENT.FIRE:	state = (int)GameEnum.RACE_JUDGE.CARD_DRAW;  break;
					case (int)GameEnum.ELEMENT.ARROW:	state = (int)GameEnum.RACE_JUDGE.CARD_LOSE;  break;
					case (int)GameEnum.ELEMENT.WATER:	state = (int)GameEnum.RACE_JUDGE.CARD_WIN;  break;
					case (int)GameEnum.ELEMENT.LIGHT:	state = (int)GameEnum.RACE_JUDGE.CARD_LOSE; break;
				}
				break;
			case (int)GameEnum.ELEMENT.ARROW:
				switch (enemy)
				{
					case (int)GameEnum.ELEMENT.NONE:	state = (int)GameEnum.RACE_JUDGE.CARD_LOSE; break;
					case (int)GameEnum.ELEMENT.FIRE:	state = (int)GameEnum.RACE_JUDGE.CARD_WIN;  break;
					case (int)GameEnum.ELEMENT.ARROW:	state = (int)GameEnum.RACE_JUDGE.CARD_DRAW; break;
					case (int)GameEnum.ELEMENT.WATER:	state = (int)GameEnum.RACE_JUDGE.CARD_WIN;  break;
					case (int)GameEnum.ELEMENT.LIGHT:	state = (int)GameEnum.RACE_JUDGE.CARD_LOSE; break;
				}
				break;
			case (int)GameEnum.ELEMENT.WATER:
				switch (enemy)
				{
					case (int)GameEnum.ELEMENT.NONE:	state = (int)GameEnum.RACE_JUDGE.CARD_LOSE; break;
					case (int)GameEnum.ELEMENT.FIRE:	state = (int)GameEnum.RACE_JUDGE.CARD_LOSE;  break;
					case (int)GameEnum.ELEMENT.ARROW:	state = (int)GameEnum.RACE_JUDGE.CARD_LOSE;  break;
					case (int)GameEnum.ELEMENT.WATER:	state = (int)GameEnum.RACE_JUDGE.CARD_DRAW;  break;
					case (int)GameEnum.ELEMENT.LIGHT:	state = (int)GameEnum.RACE_JUDGE.CARD_BIG_WIN; break;
				}
				break;
			case (int)GameEnum.ELEMENT.LIGHT:
				switch (enemy)
				{
					case (int)GameEnum.ELEMENT.NONE:
					case (int)GameEnum.ELEMENT.FIRE:
					case (int)GameEnum.ELEMENT.ARROW:
						state = (int)GameEnum.RACE_JUDGE.CARD_WIN;
						break;
					case (int)GameEnum.ELEMENT.WATER:
						state = (int)GameEnum.RACE_JUDGE.CARD_BIG_LOSE;
						break;
					case (int)GameEnum.ELEMENT.LIGHT:
						state = (int)GameEnum.RACE_JUDGE.CARD_DRAW;
						break;
				}
				break;
		}
		return state;
    }

	/// <summary>
	/// In PvP a card change also advances the order slot if needed, records the card in the current
	/// slot, closes the change menu and restarts the race; this order matters because
	/// SetPvpOrderMonster ignores turned-over slots.
	/// </summary>
	public void SetPlayerCard( int CardIndex)
	{
		if(!scGS.isPVP)
		{
			SetPlayerCard_Normal(CardIndex);
		}
		else
		{
			SetPlayerCard_Pvp(CardIndex);
			NextPvpOrderNumber();
			SetPvpOrderMonster(GetPvpOrderNumber(),CardIndex,this.PlayerCards[CardIndex].MonsterID);
			SetChangeMonsterMenu_Pvp(false);
			scGS.scMGB.ReStartPvpRace();
		}
	}

	public void SetPlayerCard_Normal(int CardIndex)
	{
        // -1 means no card, so nothing changes.
        if (CardIndex == -1)
        {
            return;
        }
        if (!scGS.isTutorial)
        {
            scCS[SelectPlayerCard].isSelected = false;
        }
        else
        {
            // In the tutorial, a player selection of -1 first selects enemy card 0; the tutorial
            // helper is told about the change only while tutorialFlg is not 100.
            if (SelectPlayerCard == -1) SetEnemyCard(0);
            else scCS[SelectPlayerCard].isSelected = false;
            if (Share.get().save.tutorialFlg != 100)
            {
                GameObject.Find("TUTORIAL_MAIN").GetComponent<TutorialState>().OffMonsterChage();
            }
        }
        // Each change adds to the coin pusher's change counter and the shared change parameter.
        scCPC.total_change_cnt++;
        Share.get().param.mainGame.change++;	// debug_api
        SelectPlayerCard = CardIndex;
        objNow_card.SetActive(true);
        // The selection marker is reparented under the chosen card's parent and centred there,
        // keeping its own z.
        objNow_card.transform.parent = objCard_p[CardIndex].transform.parent;
        objNow_card.transform.localPosition = new Vector3(0.0f, 0.0f, objNow_card.transform.localPosition.z);
        UISprite sprNow_card =objNow_card.GetComponent<UISprite>();
        sprNow_card.MarkAsChanged();
		// The result is recomputed before the coin weights are updated so they see the new
		// pairing.
		CardBattleUpdate(scSkill.ElementChange_e);
		scCPC.CoinWeightUpdate(true);
		// With isEmperorOfVictory active, the enemy switches to a card that beats the new player
		// card (see GetEnemyVictoryCardIndex), and the weights are updated again only when the
		// enemy card changes.
		if(scOpeSkill.isEmperorOfVictory)
		{
			int indexEnemySelect = GetEnemyVictoryCardIndex();
			if(indexEnemySelect != SelectEnemyCard)
			{
				SetEnemyCard(indexEnemySelect);
				scCPC.CoinWeightUpdate(true);
			}
		}

		//DebugObject
		int eleChangeNum = PlayerCards[CardIndex].Element - 1;
		GameObject prefabEff = prefabChangeEff[eleChangeNum];
		GameObject effR = (GameObject)GameObject.Instantiate(prefabEff);
		GameObject parentEffR = scRGS.objPlayer;
		Vector3 posEffR = scRGS.objPlayer_tex.transform.localScale / 2;
		Vector3 scaleEffR = effR.transform.localScale;
		effR.transform.parent = parentEffR.transform;
		effR.transform.localPosition = posEffR;
		effR.transform.localScale = scaleEffR;

		objRaceMonP.animation.Play();
		// The effect is parented to the player race object and placed at half its texture's scale;
		// the coroutine swaps the textures after 0.25 s, and the effect is destroyed 1.5 s after
		// creation.
		StartCoroutine(InvokePlayerCardChange(CardIndex,0.25f,effR));

		GameObject.Destroy(effR, 1.5f);

		GameObject shooterRoot = scObjCtl.GetUseObject(GameEnum.eUseObject.ShooterRoot);
		GameObject prefabEff_1 = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_shooter);
		GameObject effR_1 = (GameObject)GameObject.Instantiate(prefabEff_1);
		effR_1.transform.parent = shooterRoot.transform;
		effR_1.transform.localPosition = prefabEff_1.transform.localPosition;
		effR_1.transform.localRotation = prefabEff_1.transform.localRotation;
		effR_1.transform.localScale = prefabEff_1.transform.localScale;
		//ある特定の属性のmaterialの変更
		int changeMaterialIndex = PlayerCards[CardIndex].Element;
		// The coin line material is taken from eUseMaterial at 7 plus the element, e.g. element 2
		// selects entry 9.
		scCreCoin.lineRenderer.sharedMaterial = scObjCtl.GetUseMaterial((GameEnum.eUseMaterial)(7 + changeMaterialIndex));


		scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_026);
	
	}
	/// <summary>
	/// PvP version of a card change: clears the selection flag on both the main and PvP CardScript
	/// of the old card, moves the PvP marker, and plays the same effects, without the tutorial or
	/// isEmperorOfVictory handling.
	/// </summary>
	public void SetPlayerCard_Pvp( int CardIndex)
	{
        if (CardIndex == -1)
        {
            return;
        }
        if (!scGS.isTutorial)
        {
            scCS[SelectPlayerCard].isSelected = false;
            (objCard_p_pvp[SelectPlayerCard].transform.FindChild("p_card" + SelectPlayerCard.ToString() + "_texture").GetComponent<CardScript>()).isSelected = false;
        }
        scCPC.total_change_cnt++;
        Share.get().param.mainGame.change++;	// debug_api
        SelectPlayerCard = CardIndex;
        objNow_card_p_pvp.SetActive(true);
        objNow_card_p_pvp.transform.parent = pvpCard.transform.FindChild("P_CARD" + CardIndex.ToString()).FindChild("p_card" + CardIndex.ToString() + "_texture").parent;
        objNow_card_p_pvp.transform.localPosition = new Vector3(0.0f, 0.0f, objNow_card_p_pvp.transform.localPosition.z);
        UISprite sprNow_card = objNow_card_p_pvp.GetComponent<UISprite>();
        sprNow_card.MarkAsChanged();
		CardBattleUpdate(scSkill.ElementChange_e);
		scCPC.CoinWeightUpdate(true);

		//DebugObject
		int eleChangeNum = PlayerCards[CardIndex].Element - 1;
		GameObject prefabEff = prefabChangeEff[eleChangeNum];
		GameObject effR = (GameObject)GameObject.Instantiate(prefabEff);
		GameObject parentEffR = scRGS.objPlayer;
		Vector3 posEffR = scRGS.objPlayer_tex.transform.localScale / 2;
		Vector3 scaleEffR = effR.transform.localScale;
		effR.transform.parent = parentEffR.transform;
		effR.transform.localPosition = posEffR;
		effR.transform.localScale = scaleEffR;

		objRaceMonP.animation.Play();
		StartCoroutine(InvokePlayerCardChange(CardIndex,0.25f,effR));

		GameObject.Destroy(effR, 1.5f);

		GameObject shooterRoot = scObjCtl.GetUseObject(GameEnum.eUseObject.ShooterRoot);
		GameObject prefabEff_1 = scObjCtl.GetUseObject(GameEnum.eUsePrefab.EFF_shooter);
		GameObject effR_1 = (GameObject)GameObject.Instantiate(prefabEff_1);
		effR_1.transform.parent = shooterRoot.transform;
		effR_1.transform.localPosition = prefabEff_1.transform.localPosition;
		effR_1.transform.localRotation = prefabEff_1.transform.localRotation;
		effR_1.transform.localScale = prefabEff_1.transform.localScale;
		//ある特定の属性のmaterialの変更
		int changeMaterialIndex = PlayerCards[CardIndex].Element;
		scCreCoin.lineRenderer.sharedMaterial = scObjCtl.GetUseMaterial((GameEnum.eUseMaterial)(7 + changeMaterialIndex));


		scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_026);
	}
	
	/// <summary>
	/// In PvP every player card is made unclickable after the first selection.
	/// </summary>
	public void SetPlayerCardFirst( int CardIndex)
	{
		if(!scGS.isPVP)
		{
			SetPlayerCardFirst_Normal(CardIndex);
		}
		else
		{
			SetPlayerCardFirst_Pvp(CardIndex);
			SetCollider_PvpCards(false);
		}
		
	}

	/// <summary>
	/// First selection: sets the card immediately without the change effect, then selects the
	/// enemy's first card from selectIndexE before CardBattleUpdate, so both SelectPlayerCard and
	/// SelectEnemyCard are set when the result is computed.
	/// </summary>
	public void SetPlayerCardFirst_Normal( int CardIndex)
	{
		SelectPlayerCard = CardIndex;
		objNow_card.SetActive(true);
		objNow_card.transform.parent = objCard_p[CardIndex].transform.parent;
		objNow_card.transform.localPosition = new Vector3(0.0f, 0.0f, objNow_card.transform.localPosition.z);
		UISprite sprNow_card = objNow_card.GetComponent<UISprite>();
		sprNow_card.MarkAsChanged();

		//DebugObject
		uitexShooterSetCard.mainTexture = texCard_p[CardIndex];
		uitexShooterSetCard.animation.Play();
		scCreCoin.ChangeShooterObject(PlayerCards[CardIndex].Element);
		//ある特定の属性のmaterialの変更
		int changeMaterialIndex = PlayerCards[CardIndex].Element;
		scCreCoin.lineRenderer.sharedMaterial = scObjCtl.GetUseMaterial((GameEnum.eUseMaterial)(7 + changeMaterialIndex));

		SetEnemyCardFirst(Share.get().param.mainGame.selectIndexE);
		CardBattleUpdate(scSkill.ElementChange_e);
	
		uitexRaceMon_p.mainTexture = texRaceMon_p[CardIndex];
		uitexRaceMon_p.MakePixelPerfect();
	}
	/// <summary>
	/// Same as the normal first selection, but uses the PvP marker and records the card in the
	/// current player order slot.
	/// </summary>
	public void SetPlayerCardFirst_Pvp( int CardIndex)
	{
		SelectPlayerCard = CardIndex;
		objNow_card_p_pvp.SetActive(true);
		objNow_card_p_pvp.transform.parent = pvpCard.transform.FindChild("P_CARD" + CardIndex.ToString()).FindChild("p_card" + CardIndex.ToString() + "_texture").parent;
		objNow_card_p_pvp.transform.localPosition = new Vector3(0.0f, 0.0f, objNow_card_p_pvp.transform.localPosition.z);
		UISprite sprNow_card = objNow_card_p_pvp.GetComponent<UISprite>();
		sprNow_card.MarkAsChanged();

		//DebugObject
		uitexShooterSetCard.mainTexture = texCard_p[CardIndex];
		uitexShooterSetCard.animation.Play();
		scCreCoin.ChangeShooterObject(PlayerCards[CardIndex].Element);
		//ある特定の属性のmaterialの変更
		int changeMaterialIndex = PlayerCards[CardIndex].Element;
		scCreCoin.lineRenderer.sharedMaterial = scObjCtl.GetUseMaterial((GameEnum.eUseMaterial)(7 + changeMaterialIndex));

		SetEnemyCardFirst(Share.get().param.mainGame.selectIndexE);
		CardBattleUpdate(scSkill.ElementChange_e);
	
		uitexRaceMon_p.mainTexture = texRaceMon_p[CardIndex];
		uitexRaceMon_p.MakePixelPerfect();
		SetPvpOrderMonster(_pvpOrderNumber,CardIndex,this.PlayerCards[CardIndex].MonsterID);
	}

	public void SetPlayerCardSecond( int CardIndex)
	{
		if(!scGS.isPVP)
		{
			SetPlayerCardSecond_Normal(CardIndex);
		}
		else
		{
			SetPlayerCardSecond_Pvp(CardIndex);
		}
	}

	/// <summary>
	/// Plays the change effect for the player card and then for the enemy card at selectIndexE;
	/// SelectPlayerCard and SelectEnemyCard are not changed, and CardIndex is reused for the enemy
	/// index partway through.
	/// </summary>
	public void SetPlayerCardSecond_Normal(int CardIndex)
	{		
		//DebugObject
		int eleChangeNum = PlayerCards[CardIndex].Element - 1;
		GameObject prefabEff = prefabChangeEff[eleChangeNum];
		GameObject effR = (GameObject)GameObject.Instantiate(prefabEff);
		GameObject parentEffR = scRGS.objPlayer;
		Vector3 posEffR = scRGS.objPlayer_tex.transform.localScale / 2;
		Vector3 scaleEffR = effR.transform.localScale;
		effR.transform.parent = parentEffR.transform;
		effR.transform.localPosition = posEffR;
		effR.transform.localScale = scaleEffR;

		objRaceMonP.animation.Play();
		StartCoroutine(InvokePlayerCardChange2(CardIndex,0.25f,effR));

		GameObject.Destroy(effR, 1.5f);
		scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_026);

		// The result is recomputed only when a player card is already selected.
		if(SelectPlayerCard != -1)  CardBattleUpdate(scSkill.ElementChange_e);
		
		CardIndex = Share.get().param.mainGame.selectIndexE;
		eleChangeNum = EnemyCards[CardIndex].Element - 1;
		prefabEff = prefabChangeEff[eleChangeNum];
		effR = (GameObject)GameObject.Instantiate(prefabEff);
		parentEffR = scRGS.objEnemy;
		posEffR = scRGS.objEnemy_tex.transform.localScale / 2;
		scaleEffR = effR.transform.localScale;
		effR.transform.parent = parentEffR.transform;
		effR.transform.localPosition = posEffR;
		effR.transform.localScale = scaleEffR;

		// The enemy panel plays the RacePlayer_panel_change clip, and its texture swaps after 0.25
		// s.
		objRaceMonE.animation.Play("RacePlayer_panel_change");
		StartCoroutine(InvokeEnemyCardChange(CardIndex,0.25f,effR));

		GameObject.Destroy(effR, 1.5f);
		scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_026);
	}
	/// <summary>
	/// PvP version of SetPlayerCardSecond; its steps are identical to SetPlayerCardSecond_Normal.
	/// </summary>
	public void SetPlayerCardSecond_Pvp(int CardIndex)
	{		
		//DebugObject
		int eleChangeNum = PlayerCards[CardIndex].Element - 1;
		GameObject prefabEff = prefabChangeEff[eleChangeNum];
		GameObject effR = (GameObject)GameObject.Instantiate(prefabEff);
		GameObject parentEffR = scRGS.objPlayer;
		Vector3 posEffR = scRGS.objPlayer_tex.transform.localScale / 2;
		Vector3 scaleEffR = effR.transform.localScale;
		effR.transform.parent = parentEffR.transform;
		effR.transform.localPosition = posEffR;
		effR.transform.localScale = scaleEffR;

		objRaceMonP.animation.Play();
		StartCoroutine(InvokePlayerCardChange2(CardIndex,0.25f,effR));

		GameObject.Destroy(effR, 1.5f);
		scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_026);

		if(SelectPlayerCard != -1)  CardBattleUpdate(scSkill.ElementChange_e);
		
		CardIndex = Share.get().param.mainGame.selectIndexE;
		eleChangeNum = EnemyCards[CardIndex].Element - 1;
		prefabEff = prefabChangeEff[eleChangeNum];
		effR = (GameObject)GameObject.Instantiate(prefabEff);
		parentEffR = scRGS.objEnemy;
		posEffR = scRGS.objEnemy_tex.transform.localScale / 2;
		scaleEffR = effR.transform.localScale;
		effR.transform.parent = parentEffR.transform;
		effR.transform.localPosition = posEffR;
		effR.transform.localScale = scaleEffR;

		objRaceMonE.animation.Play("RacePlayer_panel_change");
		StartCoroutine(InvokeEnemyCardChange(CardIndex,0.25f,effR));

		GameObject.Destroy(effR, 1.5f);
		scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_026);
	}

	/// <summary>
	/// After waitTime seconds, shows the card on the shooter and the race panel, re-centres the
	/// effect, and switches the shooter object to the card's element.
	/// </summary>
	IEnumerator InvokePlayerCardChange(int CardIndex,float waitTime,GameObject objEff)
	{
		yield return new WaitForSeconds(waitTime);

		uitexShooterSetCard.mainTexture = texCard_p[CardIndex];
		uitexRaceMon_p.mainTexture = texRaceMon_p[CardIndex];
		uitexRaceMon_p.MakePixelPerfect();

		Vector3 pos = scRGS.objPlayer_tex.transform.localScale / 2;
		objEff.transform.localPosition = pos;
		uitexShooterSetCard.animation.Play();
		scCreCoin.ChangeShooterObject(PlayerCards[CardIndex].Element);
	}
	/// <summary>
	/// Like InvokePlayerCardChange but only updates the race panel and the effect position; the
	/// shooter is left as it was.
	/// </summary>
	IEnumerator InvokePlayerCardChange2(int CardIndex,float waitTime,GameObject objEff)
	{
		yield return new WaitForSeconds(waitTime);

		uitexRaceMon_p.mainTexture = texRaceMon_p[CardIndex];
		uitexRaceMon_p.MakePixelPerfect();

		Vector3 pos = scRGS.objPlayer_tex.transform.localScale / 2;
		objEff.transform.localPosition = pos;
	}
	public void SetEnemyCard( int CardIndex, bool isSkill = false)
	{
		if(!scGS.isPVP)
		{
			SetEnemyCard_Normal(CardIndex,isSkill);
		}
		else
		{
			SetEnemyCard_Pvp(CardIndex,isSkill);
		}
	}

	/// <summary>
	/// Does nothing while isEnemyChangeBan is set; otherwise makes CardIndex the enemy selection,
	/// moves it to the front of the row and recomputes the result if a player card is selected.
	/// With isSkill, the skill clip plays and the texture swaps after 0.5 s instead of 0.25 s.
	/// </summary>
	public void SetEnemyCard_Normal(int CardIndex,  bool isSkill)
	{
		if (scSkill.isEnemyChangeBan)
		{
			return;
		}
		SelectEnemyCard = CardIndex;
		int index = this.EnemyCardList.IndexOf(objCard_e[CardIndex]);
		// Example: list [c0, c1, c2, c3, c4] and CardIndex 2 gives [c2, c0, c1, c3, c4], so c2
		// tweens to x = -206 and c0 to -103.
		EnemyCardList.RemoveAt(index);
		EnemyCardList.Insert(0, objCard_e[CardIndex]);
		for (int i = 0; i < EnemyCardNum; i++)
		{
			GameObject member = (GameObject)EnemyCardList[i];
			TweenPosition tp = member.GetComponent<TweenPosition>();
			tp.from=member.transform.localPosition;
			tp.to = TweenPos[i];
			UITweener.Begin<TweenPosition>(objCard_e[i],0.5f);
		}
		if(SelectPlayerCard != -1) CardBattleUpdate(scSkill.ElementChange_e);

		//DebugObject
		GameObject prefabEff = prefabChangeEff[EnemyCards[CardIndex].Element - 1];
		GameObject effR = (GameObject)GameObject.Instantiate(prefabEff);
		GameObject parentEffR = scRGS.objEnemy;
		Vector3 posEffR = scRGS.objEnemy_tex.transform.localScale / 2;
		Vector3 scaleEffR = effR.transform.localScale;
		effR.transform.parent = parentEffR.transform;
		effR.transform.localPosition = posEffR;
		effR.transform.localScale = scaleEffR;

		if(!isSkill)
		{
			objRaceMonE.animation.Play("RacePlayer_panel_change");
			StartCoroutine(InvokeEnemyCardChange(CardIndex,0.25f,effR));
		}
		else
		{
			objRaceMonE.animation.Play("eff_changeenemy_tex");
			StartCoroutine(InvokeEnemyCardChange(CardIndex,0.5f,effR));
		}

		GameObject.Destroy(effR, 1.5f);
		scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_026);
	}
	/// <summary>
	/// PvP version: also records CardIndex for the current enemy order slot and moves the enemy
	/// selection marker onto the chosen PvP frame.
	/// </summary>
	public void SetEnemyCard_Pvp(int CardIndex,  bool isSkill)
	{
		if (scSkill.isEnemyChangeBan)
		{
			return;
		}
		SelectEnemyCard = CardIndex;
		SetPvpRunEnemyIndex(CardIndex);
		int index = this.EnemyCardList.IndexOf(objCard_e[CardIndex]);
		EnemyCardList.RemoveAt(index);
		EnemyCardList.Insert(0, objCard_e[CardIndex]);
		for (int i = 0; i < EnemyCardNum; i++)
		{
			GameObject member = (GameObject)EnemyCardList[i];
			TweenPosition tp = member.GetComponent<TweenPosition>();
			tp.from = member.transform.localPosition;
			tp.to = TweenPos[i];
			UITweener.Begin<TweenPosition>(objCard_e[i],0.5f);
		}
		if(SelectPlayerCard != -1) CardBattleUpdate(scSkill.ElementChange_e);
		objNow_card_e_pvp.SetActive(true);
		objNow_card_e_pvp.transform.parent = pvpCard.transform.FindChild("E_CARD" + CardIndex.ToString()).FindChild("p_card" + CardIndex.ToString() + "_texture").parent;
		objNow_card_e_pvp.transform.localPosition = new Vector3(0.0f, 0.0f, objNow_card_e_pvp.transform.localPosition.z);
		UISprite sprNow_card = objNow_card_e_pvp.GetComponent<UISprite>();
		sprNow_card.MarkAsChanged();

		// DebugObject
		GameObject prefabEff = prefabChangeEff[EnemyCards[CardIndex].Element - 1];
		GameObject effR = (GameObject)GameObject.Instantiate(prefabEff);
		GameObject parentEffR = scRGS.objEnemy;
		Vector3 posEffR = scRGS.objEnemy_tex.transform.localScale / 2;
		Vector3 scaleEffR = effR.transform.localScale;
		effR.transform.parent = parentEffR.transform;
		effR.transform.localPosition = posEffR;
		effR.transform.localScale = scaleEffR;

		if(!isSkill)
		{
			objRaceMonE.animation.Play("RacePlayer_panel_change");
			StartCoroutine(InvokeEnemyCardChange(CardIndex,0.25f,effR));
		}
		else
		{
			objRaceMonE.animation.Play("eff_changeenemy_tex");
			StartCoroutine(InvokeEnemyCardChange(CardIndex,0.5f,effR));
		}

		GameObject.Destroy(effR, 1.5f);
		scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_026);
	}

	public void SetEnemyCardFirst( int CardIndex)
	{
		
		if(!scGS.isPVP)
		{
			SetEnemyCardFirst_Normal(CardIndex);
		}
		else
		{
			SetEnemyCardFirst_Pvp(CardIndex);
		}
	}

	/// <summary>
	/// Initial enemy selection: reorders and tweens the row like SetEnemyCard but without the ban
	/// check, effects or battle update, and sets the race panel texture immediately.
	/// </summary>
	public void SetEnemyCardFirst_Normal(int CardIndex)
	{
		SelectEnemyCard = CardIndex;
		int index = this.EnemyCardList.IndexOf(objCard_e[CardIndex]);
		EnemyCardList.RemoveAt(index);
		EnemyCardList.Insert(0, objCard_e[CardIndex]);
		for (int i = 0; i < EnemyCardNum; i++)
		{
			GameObject member = (GameObject)EnemyCardList[i];
			TweenPosition tp = member.GetComponent<TweenPosition>();
			tp.from=member.transform.localPosition;
			tp.to=TweenPos[i];
			UITweener.Begin<TweenPosition>(objCard_e[i],0.5f);
		}
		
		//DebugObject
		uitexRaceMon_e.mainTexture = texRaceMon_e[CardIndex];
		uitexRaceMon_e.MakePixelPerfect();
	}
	/// <summary>
	/// PvP initial enemy selection: same reordering, plus the enemy selection marker moves onto the
	/// chosen PvP frame.
	/// </summary>
	public void SetEnemyCardFirst_Pvp(int CardIndex)
	{
		SelectEnemyCard = CardIndex;
		int index = this.EnemyCardList.IndexOf(objCard_e[CardIndex]);
		EnemyCardList.RemoveAt(index);
		EnemyCardList.Insert(0, objCard_e[CardIndex]);
		for (int i = 0; i < EnemyCardNum; i++)
		{
			GameObject member = (GameObject)EnemyCardList[i];
			TweenPosition tp = member.GetComponent<TweenPosition>();
			tp.from=member.transform.localPosition;
			tp.to=TweenPos[i];
			UITweener.Begin<TweenPosition>(objCard_e[i],0.5f);
		}
				
		//DebugObject
		objNow_card_e_pvp.SetActive(true);
		objNow_card_e_pvp.transform.parent = pvpCard.transform.FindChild("E_CARD" + CardIndex.ToString()).FindChild("p_card" + CardIndex.ToString() + "_texture").parent;
		objNow_card_e_pvp.transform.localPosition = new Vector3(0.0f, 0.0f, objNow_card_e_pvp.transform.localPosition.z);
		UISprite sprNow_card = objNow_card_e_pvp.GetComponent<UISprite>();
		sprNow_card.MarkAsChanged();
		uitexRaceMon_e.mainTexture = texRaceMon_e[CardIndex];
		uitexRaceMon_e.MakePixelPerfect();
	}

	/// <summary>
	/// After waitTime seconds, shows the enemy card on the race panel and re-centres the effect on
	/// the enemy texture.
	/// </summary>
	IEnumerator InvokeEnemyCardChange(int CardIndex,float waitTime,GameObject objEff)
	{
		yield return new WaitForSeconds(waitTime);

		uitexRaceMon_e.mainTexture = texRaceMon_e[CardIndex];
		uitexRaceMon_e.MakePixelPerfect();

		Vector3 pos = scRGS.objEnemy_tex.transform.localScale / 2;
		objEff.transform.localPosition = pos;
	}

	/// <summary>
	/// The first click of the battle records the card number in isFirstSelectCard and goes through
	/// SetPlayerCardFirst; later clicks change cards only if that card is not already selected and
	/// its coin counter is above 0.
	/// </summary>
	public void CardSelect( int index)
	{		
		if (scGS.isFirstSelectCard == -1)
		{
			scGS.isFirstSelectCard = scCS[index].iCardNum;
			scCS[index].isSelected = true;
			SetPlayerCardFirst(scCS[index].iCardNum);
		}
		else if (!scCS[index].isSelected && 0 < scCreCoin.fontCardCoin[scCS[index].iCardNum].Value)
		{			
			SetPlayerCard(scCS[index].iCardNum);
			scCS[index].isSelected = true;
		}
	}

	/// <summary>
	/// Collects enemy cards whose element beats the selected player card under CardGameBattle, e.g.
	/// for a FIRE player card the ARROW and LIGHT enemy cards. If none exists, it falls back to
	/// enemy cards with the same element; it returns one of the candidates at random, or 0 if there
	/// are none.
	/// </summary>
	public int GetEnemyVictoryCardIndex()
	{
		int eleIndex = PlayerCards[SelectPlayerCard].Element;
		List<int>victoryIndex = new List<int>();
		int victoryMaxIndex = 0;
		for (int i = 0; i < EnemyCardNum; i++)
		{
			bool isVictory = false;
			int element = EnemyCards[i].Element;
			switch (eleIndex)
            {
                case (int)GameEnum.ELEMENT.NONE:
					switch (element)
					{
						case (int)GameEnum.ELEMENT.FIRE:
						case (int)GameEnum.ELEMENT.LIGHT:
							isVictory = true;
							break;
					}
					break;
				case (int)GameEnum.ELEMENT.FIRE:
					switch (element)
					{
						case (int)GameEnum.ELEMENT.ARROW:
						case (int)GameEnum.ELEMENT.LIGHT:
							isVictory = true;
							break;
					}
					break;
				case (int)GameEnum.ELEMENT.ARROW:
					switch (element)
					{
						case (int)GameEnum.ELEMENT.NONE:
						case (int)GameEnum.ELEMENT.LIGHT:
							isVictory = true;
							break;
					}
					break;
				case (int)GameEnum.ELEMENT.WATER:
					switch (element)
					{
						case (int)GameEnum.ELEMENT.NONE:
						case (int)GameEnum.ELEMENT.FIRE:
						case (int)GameEnum.ELEMENT.ARROW:
							isVictory = true;
							break;
					}
					break;
				case (int)GameEnum.ELEMENT.LIGHT:
					switch (element)
					{
						case (int)GameEnum.ELEMENT.WATER:
							isVictory = true;
							break;
					}
					break;
			}
			if(isVictory)
			{
				victoryIndex.Add(i);
			}
		}
		if(victoryIndex.Count == 0)
		{
			for (int i = 0; i < EnemyCardNum; i++)
			{
				bool isDraw = false;
				if(eleIndex == EnemyCards[i].Element)
				{
					victoryIndex.Add(i);
				}
			}
		}

		if(victoryIndex.Count != 0)
		{
			int rendam = UnityEngine.Random.Range(0, victoryIndex.Count);
			victoryMaxIndex = victoryIndex[rendam];
		}

		return victoryMaxIndex;
	}
}
