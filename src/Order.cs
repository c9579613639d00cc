/*
 * Runs the deck-editing screen, where each team has a CellRace_order cell. Only one cell is shown
 * at a time, next to a UserDrag card list whose cards are dragged into the cell's drop roots.
 * awake(mode) must come before setUp. Team arrows slide the old cell out and the new one in, and
 * tweenMoved rebuilds the page when the incoming tween ends. Placed cards are read back from the
 * drop roots into _deckSerialId by deckUpdate. makeIds and getJsonFormat turn those ids into a
 * per-team string and also copy them into the shared team decks.
 */
using System;
using UnityEngine;
using GrandObjects;
using GrandNetwork;

public class Order : MonoBehaviour
{
	public	struct	Origin
	{
		public	Vector3	cellPos;
	}

	public	class Mode
	{
		public	const	int	Race	= 0;
		public	const	int	Monster	= 1;
	}
	// sort label (MenuRace.SortLabel) and its Utility.sort code (SortType)
	public	enum SORTMODE { STYLE = MenuRace.SortLabel.attr, LV = MenuRace.SortLabel.level, ATK = MenuRace.SortLabel.speed, HP = MenuRace.SortLabel.life, TYPE = MenuRace.SortLabel.cost }
	public	enum LISTSORT { STYLE_ATK = SortType.cost, HP = SortType.life, STYLE = SortType.attr, LEVEL = SortType.level, ATK = SortType.speed }

	private			CellRace_order[]	_cell;
	private			UserDrag			_userDrag;
	private			TweenPosition		_tween;
	private			UITweener.Method	_tweenMethod		= UITweener.Method.EaseInOut;
	private			float				_tweenTime			= 0.35f;
	private			int					_team;
	private			Origin				_origin;
	private			DialogMonster		_dialogMonster;
	public			int					originTeam;
	/// <summary>
	/// One row per team and one serial id per slot. A value of 0 marks an empty slot: deckUpdate
	/// writes 0 for empty slots and makeIds skips leading zeros.
	/// </summary>
	private			long[][]			_deckSerialId		= new long[][]{new long[Share.MonsterDeck], new long[Share.MonsterDeck], new long[Share.MonsterDeck], new long[Share.MonsterDeck], new long[Share.MonsterDeck]};
	public			string				originJson			= string.Empty;
	/// <summary>
	/// Per-team total cost, rebuilt by getJsonFormat and getJsonFormatPvp from the ids they store.
	/// </summary>
	public			int[]				cost				= new int[Share.MonsterDeck];
	private			int					_mode;
	private			int					_sortType;
	/// <summary>
	/// Debounces the Android back key. It is set when the dialog is cancelled and cleared by
	/// AndroidBackKeyInit 0.5 s later.
	/// </summary>
	private			bool				androidBackKey;

	private void Start()
	{
	}

	/// <summary>
	/// Finds the UserDrag child that every later method uses, sets all serial ids to 0, and fixes
	/// the mode read by Update and setBoxCollider.
	/// </summary>
	public void awake( int mode )
	{
		foreach( Transform child in gameObject.GetComponentsInChildren<Transform>() )
		{
			switch( child.name )
			{
			case "UserDrag":	_userDrag	= child.gameObject.GetComponent<UserDrag>();	break;
			}
		}
		_userDrag.awake();

		_team	= 0;
		for( int Idx0 = 0; Idx0 < _deckSerialId.Length; Idx0++ )
		{
			for( int Idx1 = 0; Idx1 < _deckSerialId[Idx0].Length; Idx1++ )
			{
				_deckSerialId[Idx0][Idx1]	= 0;
			}
		}

		_mode	= mode;
	}

	private void Update()
	{
		// ANDROID戻るボタン
		if( Application.platform == RuntimePlatform.Android )
		{
			if( Input.GetKeyUp( KeyCode.Escape ) )
			{
				bool Tutorial;

				if( _mode == Order.Mode.Race )
				{
					// The back key only acts while the owning menu is on its order page.
					Tutorial	= Utility.race().pageMgr().getPage() == MenuRace.Page.order;
				}
				else
				{
					Tutorial	= Utility.monster().pageMgr().getPage() == MenuMonster.Page.order;
				}

				// Ignored while the debounce flag is set or until the tutorial is complete.
				if( androidBackKey == false && Tutorial == true && Share.get().save.tutorialFlg == SaveData.TutorialFlg.Tutorial_Complete )
				{
					if( _dialogMonster != null && _dialogMonster.gameObject.activeSelf == true )
					{
						androidBackKey = true;
						Invoke( "AndroidBackKeyInit", 0.5f );
						// Acts like a tap on the dialog's cancel button by sending that button's
						// configured message to its target.
						string FunctionName = _dialogMonster.cancel().GetComponent<UIButtonMessage>().functionName;
						GameObject Target = _dialogMonster.cancel().GetComponent<UIButtonMessage>().target;
						if( Target != null )
						{
							Target.SendMessage( FunctionName, _dialogMonster.cancel() );
						}
					}
				}
			}
		}
	}

	private void AndroidBackKeyInit()
	{
		androidBackKey	= false;
	}

	public void create()
	{
		_userDrag.create();
	}

	/// <summary>
	/// Gives each cell its team index, disables the extra drop root at index Share.DeckCount, shows
	/// only the current team, wires the page arrows, sets the page count and fills the card list.
	/// </summary>
	public void setUp( CellRace_order[] cell, Vector3 pos )
	{
		_cell	= cell;

		_origin.cellPos	= pos;

		for( int Idx0 = 0; Idx0 < _cell.Length; Idx0++ )
		{
			CellRace_order	C = _cell[Idx0];
			C.setTeam( Idx0 );
			C.dropRoot[Share.DeckCount].setEnable( false );
		}

		_dialogMonster	= Utility.dialogMonster();

		_userDrag.setUp( gameObject );

		selectTeam();

		_cell[_team].transform.localPosition	= _origin.cellPos;

		RaldanoNGUIUtility.setButtonMessage( _userDrag.leftBtn(), gameObject, "pageLeftButton" );
		RaldanoNGUIUtility.setButtonMessage( _userDrag.rightBtn(), gameObject, "pageRightButton" );

		// Ceiling division. With 10 cards per page, 23 cards give 2 + 1 = 3 pages and 20 cards
		// give exactly 2.
		_userDrag.setMaxPage( Utility.monsterCardCount() / _userDrag.cardList().getCount() + ( ( Utility.monsterCardCount() % _userDrag.cardList().getCount() ) == 0 ? 0 : 1 ) );
		_userDrag.monsterList();

		setCursor( true );
	}

	/// <summary>
	/// Clears the card flag on every slot of every team, then rebuilds the page and reads the
	/// current team's placement back.
	/// </summary>
	public void refresh( int sortType )
	{
		// 古いドロップルートとドラッグ情報を破棄する
		for( int Idx0 = 0; Idx0 < _cell.Length; Idx0++ )
		{
			CellRace_order	CellRace	= _cell[Idx0];

			for( int Idx1 = 0; Idx1 < Share.DeckCount; Idx1++ )
			{
				CellRace.dropRoot[Idx1].setCard( false );
			}
		}

		// 情報をアップデートしてカードを作り直す
		pageUpdate( sortType, true );

		deckUpdate();
	}

	//リザルト画面で参照するため
	public void initUpdate( int sortType )
	{
		// 情報をアップデートしてカードを作り直す
		pageUpdate( sortType, true );

		// Unlike refresh, slot card flags are left untouched before this read-back.
		deckUpdate();
	}

	// ページ設定
	public void setPage( int page )
	{
		_userDrag.setPage( page );
	}

	public void setTeam( int team )
	{
		_team	= team;
	}

	public void setDeckSerialId( int team, int i, long serialId )
	{
		_deckSerialId[team][i]	= serialId;
	}

	public void setTouch( bool flag )
	{
		_userDrag.cardList().setTouch( flag );
	}

	public void setCursor( bool active )
	{
		for( int Idx0 = 0; Idx0 < _cell.Length; Idx0++ )
		{
			_cell[Idx0].setCursor( active );
		}
	}

	// カーソル点滅のため
	public void setTexEnabledHide()
	{
		_userDrag.cardList().setTexEnabledHide();
	}

	// カーソル点滅のため
	public void setTexEnabledShow()
	{
		_userDrag.cardList().setTexEnabledShow();
	}

	public int getTeam()
	{
		return	_team;
	}

	public long getDeckSerialId( int team, int i )
	{
		return _deckSerialId[team][i];
	}

	/// <summary>
	/// Sums Utility.getMonsterCost over the first Share.DeckCount slots of a team. Empty slots pass
	/// serial id 0.
	/// </summary>
	public int getDeckCost( int team )
	{
		int	Cost	= 0;

		for( int Idx0 = 0; Idx0 < Share.DeckCount; Idx0++ )
		{
			Cost	+= Utility.getMonsterCost( getDeckSerialId( team, Idx0 ) );
		}

		return	Cost;
	}

	public void setActive( bool flag )
	{
		for( int Idx0 = 0; Idx0 < _cell.Length; Idx0++ )
		{
			RaldanoNGUIUtility.setActive( _cell[Idx0].gameObject, flag );
		}
	}

	/// <summary>
	/// The current cell slides out to +1000 x while touch on the cards is blocked. _team then steps
	/// down with wrap-around, from 0 to the last team, and the new cell slides in from -1000. The
	/// pressed arrow stays without a collider until tweenMoved.
	/// </summary>
	private void leftButton( GameObject obj )
	{
		RaldanoNGUIUtility.setBoxColliderInChildren( _cell[_team].leftBtn.gameObject, false );
		Utility.startTweenPosition( _cell[_team].gameObject, _origin.cellPos, RaldanoUtility.v3( _origin.cellPos, 1000f, 0f, 0f ), null, string.Empty, _tweenMethod, _tweenTime, true );
		_userDrag.cardList().setTouch( false );
		F5();
		_team--;
		if( _team < 0 )
		{
			_team	= _cell.Length - 1;
		}
		RaldanoNGUIUtility.setActive( _cell[_team].gameObject, true );
		// Only the incoming tween calls back, to tweenMoved.
		Utility.startTweenPosition( _cell[_team].gameObject, RaldanoUtility.v3( _origin.cellPos, -1000f, 0f, 0f ), _origin.cellPos, gameObject, "tweenMoved", _tweenMethod, _tweenTime, true );
		_cell[_team].setCost( getDeckCost( _team ), Share.get().param.user.deckCost );
		Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_010 );
	}

	/// <summary>
	/// Mirror of leftButton. The old cell leaves toward -1000, _team wraps from the last index to
	/// 0, and the new cell enters from +1000.
	/// </summary>
	private void rightButton( GameObject obj )
	{
		RaldanoNGUIUtility.setBoxColliderInChildren( _cell[_team].rightBtn.gameObject, false );
		Utility.startTweenPosition( _cell[_team].gameObject, _origin.cellPos, RaldanoUtility.v3( _origin.cellPos, -1000f, 0f, 0f ), null, string.Empty, _tweenMethod, _tweenTime, true );
		_userDrag.cardList().setTouch( false );
		F5();
		_team++;
		if( _team > _cell.Length - 1 )
		{
			_team	= 0;
		}
		RaldanoNGUIUtility.setActive( _cell[_team].gameObject, true );
		Utility.startTweenPosition( _cell[_team].gameObject, RaldanoUtility.v3( _origin.cellPos, 1000f, 0f, 0f ), _origin.cellPos, gameObject, "tweenMoved", _tweenMethod, _tweenTime, true );
		_cell[_team].setCost( getDeckCost( _team ), Share.get().param.user.deckCost );
		Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_010 );
	}

	/// <summary>
	/// With at most one page the arrow does nothing. Otherwise the page changes and the cards are
	/// rebuilt with the last sort type.
	/// </summary>
	private void pageLeftButton( GameObject obj )
	{
		if( _userDrag.getMaxPage() <= 1 )
		{
			return;
		}

		_userDrag.leftButton();

		pageUpdate( _sortType, true );
	}

	private void pageRightButton( GameObject obj )
	{
		if( _userDrag.getMaxPage() <= 1 )
		{
			return;
		}

		_userDrag.rightButton();

		pageUpdate( _sortType, true );
	}

	/// <summary>
	/// Closes the detail dialog opened in dragEnd and restores the input it disabled.
	/// </summary>
	private void dialogMonsterButton( GameObject obj )
	{
		_dialogMonster.close( string.Empty );
		
		setBoxCollider( true );
	}

	/// <summary>
	/// Toggles input on the tab footer, this screen and the owning menu chosen by _mode. Race also
	/// toggles the menu's common collider, and any other mode value skips the menu part.
	/// </summary>
	public void setBoxCollider( bool flag )
	{
		RaldanoNGUIUtility.setBoxColliderInChildren( Utility.tab().footer(), flag );
		RaldanoNGUIUtility.setBoxColliderInChildren( gameObject, flag );

		switch( _mode )
		{
		case Mode.Race:
			{
				MenuRace	Menu	= Utility.race();
				Menu.setButtonCollider( flag );
				Menu.setCommonCollider( flag );
			}
			break;

		case Mode.Monster:
			{
				MenuMonster Menu	= Utility.monster();
				Menu.setButtonCollider( flag );
			}
			break;
		}
	}

	/// <summary>
	/// Turns both arrows of the new team's cell back on, hides the other cells, unblocks touch and
	/// rebuilds the page.
	/// </summary>
	private void tweenMoved()
	{
		RaldanoNGUIUtility.setBoxColliderInChildren( _cell[_team].leftBtn.gameObject, true );
		RaldanoNGUIUtility.setBoxColliderInChildren( _cell[_team].rightBtn.gameObject, true );
		selectTeam();
		_userDrag.cardList().setTouch( true );

		pageUpdate( _sortType, true );
	}

	public void pageUpdate( int sortType, bool all = false )
	{
		// Stored so that later arrow presses and team switches reuse the same sort.
		_sortType	= sortType;

		_userDrag.pageUpdate( sortType, all );

		cardUpdate();
	}

	private void selectTeam()
	{
		for( int Idx0 = 0; Idx0 < _cell.Length; Idx0++ )
		{
			RaldanoNGUIUtility.setActive( _cell[Idx0].gameObject, Idx0 == _team ? true : false );
		}

		RaldanoNGUIUtility.setActive( _userDrag.cardList().gameObject, true );
	}

	/// <summary>
	/// Maps the current team's serial ids to card-list positions, with -1 for ids not found. It
	/// clears card flags on all slots of all teams, then moves each found card into its matching
	/// drop root.
	/// </summary>
	private void cardUpdate()
	{
		int	CardCount		= _userDrag.cardList().getCount();

		// 一次元配列から二次元配列への変換
		int[]	TeamCardPos	= new int[_deckSerialId[_team].Length];
		Utility.convIndex( _deckSerialId[_team], TeamCardPos, userDrag().arrayList() );

		//権利は隅に渡す前に情報を更新しておく
		_userDrag.prePageClone(TeamCardPos);

		// ドロップルートとモンスター情報を破棄する
		for( int Idx0 = 0; Idx0 < _cell.Length; Idx0++ )
		{
			for( int Idx1 = 0; Idx1 < _cell[Idx0].dropRoot.Length; Idx1++ )
			{
				_cell[Idx0].setCardFlag( Idx1, false );
			}
		}

		for( int Idx0 = 0; Idx0 < TeamCardPos.Length; Idx0++ )
		{
			if( TeamCardPos[Idx0] != -1 )
			{
				// A position splits into page and card index. With 10 cards per page, position 23
				// is page 2, card 3.
				int	PageIdx	= TeamCardPos[Idx0] / CardCount;
				int	CardIdx	= TeamCardPos[Idx0] % CardCount;
				_userDrag.cardList().getCardPage( PageIdx ).getCard( CardIdx ).setDropRootPos( _cell[_team].dropRoot[Idx0] );
			}
		}
	}

	/// <summary>
	/// A cancelled drag opens the monster detail dialog and blocks other input, but only if the
	/// dialog is closed and the tutorial is complete. A completed drag records the new placement.
	/// </summary>
	private void dragEnd( GameObject obj )
	{
		TestDrag	Drag	= obj.GetComponent<TestDrag>();

		if( Drag != null )
		{
			// キャンセル
			if( Drag.isDargCancel() == true )
			{
				// チュートリアル中は消す
				if( _dialogMonster.isOpen() == false && Share.get().save.tutorialFlg == SaveData.TutorialFlg.Tutorial_Complete )
				{
					// サブをオープン
					_dialogMonster.open( string.Empty, string.Empty, gameObject, "dialogMonsterButton" );

					// モンスター情報を取得してサブにセット
					Utility.monsterDialogParam( _dialogMonster, Utility.findMonsterCard( Drag.tagZ ).id, Utility.getMonsterLevel( Drag.tagZ ) );

					// メインの当たり判定消去
					setBoxCollider( false );
				}
				// A cancelled drag leaves _deckSerialId unchanged.
				return;
			}
			
			// 最後に配置更新する
			deckUpdate();
		}
	}

	// 現在の配置データを更新する
	private void deckUpdate()
	{
		// Disabled slots are skipped, so the slot switched off in setUp keeps its stored id. Each
		// enabled slot stores the tagZ of the drag inside it, or 0 when there is no drag or tagZ
		// is -1.
		for( int Idx0 = 0; Idx0 < _cell[_team].dropRoot.Length; Idx0++ )
		{
			if( _cell[_team].dropRoot[Idx0].isEnable() == false )
			{
				continue;
			}

			TestDrag	Drag	= _cell[_team].dropRoot[Idx0].GetComponentInChildren<TestDrag>();

			bool	Flag		= false;

			if( Drag != null && Drag.tagZ != -1 )
			{
				Flag	= true;

				setDeckSerialId( _team, Idx0, Drag.tagZ );
			}

			if( Flag == false )
			{
				setDeckSerialId( _team, Idx0, 0 );
			}
		}

		// Shows the team cost against the user's deck cost limit.
		_cell[_team].setCost( getDeckCost( _team ), Share.get().param.user.deckCost );
	}

	// カードの再配置
	private void	F5()
	{
		// Asks each occupied slot's drop to re-lay its card. Called just before the team changes.
		for( int Idx0 = 0; Idx0 < _cell[_team].dropRoot.Length; Idx0++ )
		{
			if( _cell[_team].dropRoot[Idx0].drop() != null )
			{
				_cell[_team].dropRoot[Idx0].drop().F5();
			}
		}
	}

	public UserDrag userDrag()
	{
		return _userDrag;
	}

	/// <summary>
	/// Builds Share.DeckCount comma-separated ids. Leading zeros are dropped, every slot from the
	/// first non-zero one on is copied, and "0" entries are appended to restore the count. With
	/// four slots 0,7,0,9 this gives "7,0,9,0", and an all-empty team gives "0,0,0,0".
	/// </summary>
	public string makeIds( int team )
	{
		string	ids	= string.Empty;

		int		setCount	= 0;
		for( int Idx0 = 0; Idx0 < Share.DeckCount; Idx0++ )
		{
			if( getDeckSerialId( team, Idx0 ) != 0 )
			{
				ids	+= string.Empty + getDeckSerialId( team, Idx0 ) + ",";

				setCount++;

				for( int Idx1 = Idx0 + 1; Idx1 < Share.DeckCount; Idx1++ )
				{
					ids	+= string.Empty + getDeckSerialId( team, Idx1 ) + ",";

					setCount++;
				}

				break;
			}
		}

		for( int Idx0 = setCount; Idx0 < Share.DeckCount; Idx0++ )
		{
			ids	+= "0,";
		}

		// Removes the trailing comma left by the last entry.
		ids	= ids.Trim( ',' );

		return	ids;
	}

	/// <summary>
	/// Produces {"1":"a,b,c,d",...} for Share.MonsterDeck teams and stores each team's ids in
	/// Utility.getTeamDeck. Cost comes from the stored ids, and the screen is refreshed afterward.
	/// Exactly four entries are read per team, so makeIds must yield at least four.
	/// </summary>
	public string getJsonFormat()
	{
		string[]	formatArray	= new string[Share.MonsterDeck];
		string		format		= "{";
		string[]	format1		= null;

		for( int i = 0; i < Share.MonsterDeck; i++ )
		{
			cost[i]	= 0;

			formatArray[i]	= makeIds( i );
			format	+= "\"" + (i+1) + "\":\"";
			format1	= formatArray[i].Split( ',' );
			Utility.getTeamDeck( i ).serialId1	= RaldanoUtility.stringToLong( format1[0] );
			Utility.getTeamDeck( i ).serialId2	= RaldanoUtility.stringToLong( format1[1] );
			Utility.getTeamDeck( i ).serialId3	= RaldanoUtility.stringToLong( format1[2] );
			Utility.getTeamDeck( i ).serialId4	= RaldanoUtility.stringToLong( format1[3] );
			format	+= string.Empty + Utility.getTeamDeck( i ).serialId1 + ",";
			format	+= string.Empty + Utility.getTeamDeck( i ).serialId2 + ",";
			format	+= string.Empty + Utility.getTeamDeck( i ).serialId3 + ",";
			format	+= string.Empty + Utility.getTeamDeck( i ).serialId4 + "\"";
			format	+= ",";

			cost[i]	+= Utility.getMonsterCost( Utility.getTeamDeck( i ).serialId1 );
			cost[i]	+= Utility.getMonsterCost( Utility.getTeamDeck( i ).serialId2 );
			cost[i]	+= Utility.getMonsterCost( Utility.getTeamDeck( i ).serialId3 );
			cost[i]	+= Utility.getMonsterCost( Utility.getTeamDeck( i ).serialId4 );
		}

		format	= format.Trim( ',' );
		format	+= "}";

		refresh( _sortType );
		
		return	format;
	}

	/// <summary>
	/// Same as getJsonFormat, but the ids are stored in Utility.getPvpTeamDeck.
	/// </summary>
	public string getJsonFormatPvp()
	{
		string[]	formatArray	= new string[Share.MonsterDeck];
		string		format		= "{";
		string[]	format1		= null;

		for( int i = 0; i < Share.MonsterDeck; i++ )
		{
			cost[i]	= 0;

			formatArray[i]	= makeIds( i );
			format	+= "\"" + (i+1) + "\":\"";
			format1	= formatArray[i].Split( ',' );
			Utility.getPvpTeamDeck( i ).serialId1	= RaldanoUtility.stringToLong( format1[0] );
			Utility.getPvpTeamDeck( i ).serialId2	= RaldanoUtility.stringToLong( format1[1] );
			Utility.getPvpTeamDeck( i ).serialId3	= RaldanoUtility.stringToLong( format1[2] );
			Utility.getPvpTeamDeck( i ).serialId4	= RaldanoUtility.stringToLong( format1[3] );
			format	+= string.Empty + Utility.getPvpTeamDeck( i ).serialId1 + ",";
			format	+= string.Empty + Utility.getPvpTeamDeck( i ).serialId2 + ",";
			format	+= string.Empty + Utility.getPvpTeamDeck( i ).serialId3 + ",";
			format	+= string.Empty + Utility.getPvpTeamDeck( i ).serialId4 + "\"";
			format	+= ",";

			cost[i]	+= Utility.getMonsterCost( Utility.getPvpTeamDeck( i ).serialId1 );
			cost[i]	+= Utility.getMonsterCost( Utility.getPvpTeamDeck( i ).serialId2 );
			cost[i]	+= Utility.getMonsterCost( Utility.getPvpTeamDeck( i ).serialId3 );
			cost[i]	+= Utility.getMonsterCost( Utility.getPvpTeamDeck( i ).serialId4 );
		}

		format	= format.Trim( ',' );
		format	+= "}";

		refresh( _sortType );
		
		return	format;
	}
}
