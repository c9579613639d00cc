/*
 * Pages a list of the player's monster cards through a grid of card pages. awake finds the
 * CardList and Cell_userdrag children and the two shaders, create builds the list, and setUp hides
 * any pages already cloned and resets the page cursor. monsterList copies the monsters from Share
 * and monsterListSort orders them; pageUpdate then shows the current page, cloning it on demand,
 * hides the previous one and fills its slots through cardTexture. The _page state is shared by the
 * arrow buttons, limitOverCheck and the setters, and setMaxPage must be called before paging or
 * pageUpdateSub does nothing. Card drag start and end messages go to the object passed to setUp.
 */
using UnityEngine;
using System.Collections;

public class UserDrag : MonoBehaviour
{
	/// <summary>
	/// Monster cards in display order; slot i of page p shows element p * _cardList.getCount() + i.
	/// </summary>
	private ArrayList _arrayList = new ArrayList();
	
	private	Cell_userdrag		_cell				;
	private	CardList			_cardList			;
	
	/// <summary>
	/// current is the zero-based page shown, prev is the page to hide on the next update (-1 for
	/// none), and max is the page count from setMaxPage.
	/// </summary>
	private	struct 	Page
	{
		public	int			current				;
		public	int			prev				;
		public	int			max					;
	}
	
	private	Page				_page				;
	
	private GameObject			_delegateObj		;
	
	/// <summary>
	/// cardTexture switches on this: 0 hides the number, 1 shows level, 2 speed, 3 life and 4 cost.
	/// </summary>
	private int	_sortType;									///カードのソート方法を保持しておく
	
	private	Shader	_shaderGray;
	private	Shader	_shaderTran;


	public class Move
	{
		public	const int Free		= 0	;
		public	const int Team		= 1	;
		public	const int TeamAll	= 2	;
	}
	// Utility.sort codes for MenuMonster.Label
	public class Sort { public const int element = SortType.attr, level = SortType.level, time = SortType.speed, type = SortType.life, rarity = SortType.cost; }
	/// <summary>
	/// In cardTexture, 0 clears the team mark, 1 checks membership in team, 2 checks membership in
	/// any team; other values leave card.team unchanged.
	/// </summary>
	public	int			move		;

	public	int			dropAttrNG	;
	public	int			team		;
	/// <summary>
	/// When true, cards whose table Type is 2 or whose evolveFlag is false are drawn gray and
	/// cannot be dragged.
	/// </summary>
	public bool			evolveGray	;

	// Use this for initialization
	void Start ()
	{
		
	}

	/// GameObject初期化
	///
	public void	awake()
	{
		// Needs children named "CardList" and "win0"; otherwise _cardList or _cell stays null and
		// the awake calls below throw.
		foreach( Transform childTransform in this.gameObject.GetComponentsInChildren<Transform>( ) )
		{
		    switch( childTransform.name )
		    {
			case "CardList":
				_cardList	=	(CardList)childTransform.gameObject.GetComponent( typeof( CardList ) );
				break;
			case "win0":
				_cell		=	(Cell_userdrag)( childTransform.gameObject.GetComponent( typeof( Cell_userdrag ) ) );
				break;
			}
		}

		_shaderGray		=	Shader.Find( "Custom/GrayscaleLol"			);
		_shaderTran		=	Shader.Find( "Unlit/Transparent Colored"	);
		
		//コンポーネント生成
		_cell.awake();
		
		//何もしない値をセット
		_page.prev	= -1	;
		_page.current	= 0	;

		//既読セットしない(ページ生成時に更新する)
		_cardList.awake();

		team			= 0;
		move			= 0;
	}
	/// 生成
	///	
	public void	create()
	{
		print( "UserDrag create()" );
		_cardList.createList( 100, 5, 2, false );
	}
	/// 初期化
	///	
	public void	setUp(GameObject delegateObj)
	{
		_delegateObj = delegateObj;
		
		// Pages not cloned yet come back null and are skipped.
		for( int i = 0; i < _cardList.getPageCount() ; i++)
		{
			CardPage	page = _cardList.getCardPage(i);
			if ( page != null ) RaldanoNGUIUtility.setActive(page.gameObject,false);
		}
		
		
		_page.current = 0;
		_page.prev		= -1;
		
	}


	public void leftButton()
	{
		// Only moves the cursor and wraps; with max 3, going left from page 0 lands on page 2.
		// pageUpdate must run to show it.
		_page.prev = _page.current;
		_page.current--;
		if ( _page.current < 0 ) _page.current = _page.max - 1;
		Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_010 );
	}
	
	public void rightButton()
	{
		_page.prev = _page.current;
		_page.current++;
		// With max 3, going right from page 2 wraps to page 0.
		if ( _page.current > _page.max - 1 ) _page.current = 0;
		Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_010 );
	}
	
	//タッチしたページ番号がページ生成数を超えたら限界数にもっていく
	public void	limitOverCheck()
	{
		// Clamps to the last page instead of wrapping; the page left is hidden by the next update.
		if ( _page.current > _page.max - 1 ) { _page.prev = _page.current; _page.current = _page.max - 1; }
	}
	
	private void pageUpdateSub()
	{
		if ( _page.max == 0 ) return;

		CardPage	page = _cardList.getCardPage(_page.current);
		// The cell displays a one-based page number, so page 0 of 3 shows as 1/3.
		_cell.setPage( _page.current + 1, _page.max );
	
		//ページクローン
		if ( page != null )
		{
			RaldanoNGUIUtility.setActive(page.gameObject,true);
		}
		else
		{
		    // The page has not been cloned yet, so it is created before being activated.
		    _cardList.clone(_page.current);
			RaldanoNGUIUtility.setActive(_cardList.getCardPage(_page.current).gameObject,true);
		}
		
		//前のページを非表示に切り替え
		if ( _page.prev != -1 && _page.prev != _page.current )
		{
			// prev equal to current, as after wrapping with a single page, is skipped so the page
			// just shown is not hidden.
			page = _cardList.getCardPage(_page.prev);
			if ( page != null ) RaldanoNGUIUtility.setActive(page.gameObject,false);
		}
		
		cardTexture( _page.current, false );
	}


	/// <summary>
	/// With all set, every page index up to getPageCount is refilled with positions reset; pages
	/// not cloned are skipped inside cardTexture.
	/// </summary>
	public void pageUpdate( int sortType, bool all = false )	//ページ送り時(初め、前後矢印で押下時)
	{
		_sortType = sortType;				//指定したソート方法を全てのページに保存
		
		pageUpdateSub();
		
		if ( all )
		{
			for( int i = 0; i < _cardList.getPageCount() ; i ++ ) cardTexture( i, true );
		}
		else
		{
			cardTexture( _page.current, false ); 
		}
	}
	
	//テーブルからデータ取得
	public void	monsterList()
	{
		_arrayList.Clear();
		for ( int i = 0; i < Share.get().param.monstersList.Count ; ++i )
			_arrayList.Add( (MonsterCard)(Share.get().param.monstersList[i]));
	}
	public void monsterListSort( int sortType )
	{
		Utility.sort(_arrayList,sortType);
	}
	
	/// <summary>
	/// With getCount() 10 and page 2, slots 0 to 9 read list indices 20 to 29, and idx / 10 is
	/// always 2, so only the requested page is touched.
	/// </summary>
	private void cardTexture( int page, bool posReset )
	{
		CardPage		clone	;
		TestDrag		card	;
		MonsterCard		chara	;

		int				idx		;
		int				idxP	;
		
		//ページ切り替えによるテクスチャ切り替え
		int				arrayNum = page * _cardList.getCount();
		for( int i = 0; i < _cardList.getCount() ; i++)
		{
			idx				= arrayNum + i;
			idxP			= idx % _cardList.getCount();
			clone			= _cardList.getCardPage(( idx ) / _cardList.getCount());
			bool gray = false;
			if ( clone != null )
			{
				//値が入っている時しか処理してはならないS
				if ( idx < _arrayList.Count )
				{
					// Slots past the end of the list take the empty branch below.
					chara = (MonsterCard)_arrayList[ idx ];
				
					card = clone.getCard( idxP );

					//////////////////////////////
					card.tagZ		= chara.serialId;		//tagZはmonsters[tagZ]の値が格納
					card.touch		= true;
					switch( move )
					{
						case 0:
							card.team = false;
							break;
						case 1:
							card.team = Utility.isTeamCheck( card.tagZ, team );
							break;
						case 2:
							card.team = Utility.isTeamAllCheck( card.tagZ );
							break;
						default:
							break;
					}
					card.cardInfo.setTeamMark(card.team);






					switch( _sortType )
					{
						case 4:	//コスト
							card.cardInfo.setNum( chara.cost	);
							break;
						case 3:	//最大Hp
							card.cardInfo.setNum( chara.life	);
							break;
						case 0:	//番号
							card.cardInfo.setNumOff(		);
							break;
						case 1:	//Lv
							card.cardInfo.setLv( chara.level	);	//レベル表記テスト
							break;
						case 2:	//移動
							card.cardInfo.setNum( chara.speed	);
							break;
						default:
							break;
					}

					card.dontmove = false;
					card.dropAttrNG = 0;

					// The static monster table is indexed by the card's id, not by serialId.
					MONSTER_DATA tableData	= Share.get().dataTableManager.monsterTable[chara.id];

					// 進化・MAX判定
					if ( tableData.Type == 2 ||
						 !chara.evolveFlag)
					{
						gray			=	evolveGray;	// 進化素材はフラグで設定(Create長とInfoで外部選択)

						if ( evolveGray )
						{
							card.dontmove = true;
						}

						// Flags combine as bits: 1 for not evolvable, 2 for maximum level, 4 for
						// team member; a max-level team card gets 6.
						card.dropAttrNG |= 1;
					}

					// MAXレベル
					if( chara.level == tableData.MaxLv )
					{
						card.dropAttrNG |= 2;
					}

					// 編成チェック
					if( card.team )
					{
						card.dropAttrNG |= 4;
					}

					// The shader is set on every refresh so a reused slot does not keep an earlier
					// gray look.
					card.getTexture().shader		= gray ? _shaderGray : _shaderTran;
					card.texEnabled					= true;

					if( posReset )
					{
						card.resetPos2()				;
					}
					// Each refresh points drag messages back at _delegateObj, replacing any
					// routing set by cardMessagedragEnd.
					card.setMessageDragEnd( _delegateObj, "dragEnd", "dragStart" );
					Utility.setCardTexture( card.getTexture(), ((MonsterCard)_arrayList[ idx ]).id );
				}
				else
				{
					card				= clone.getCard( idxP );
					
					card.tagZ			= -1;	//空データ代用の値を入れる(memberList.membersList[]のインデックスにはありえない値)
					
					card.touch			= false;
					card.team			= false;
					card.texEnabled	= false;
					card.dontmove		= false;
					card.dropAttrNG		= 0;
					// Clears the number shown on the empty slot.
					card.cardInfo.setNone();
					
					//nameTextを消すのは不可。
					//見た目上付いているように見せないと見栄えが悪い…
					
					if( posReset )
					{
						card.resetPos2()				;
					}
					card.setMessageDragEnd( _delegateObj, "dragEnd", "dragStart" );
					Utility.setCardTexture( card.getTexture(), -1 );
				}
			}
		}
	}
	//現在のページに対してテクスチャの表示を最新にする
	public void	setTexEnabledPage()
	{
		CardPage		clone	;
		TestDrag		card	;
		int				idx		;
		int				idxP	;

		int				arrayNum = _page.current * _cardList.getCount();
		for( int i = 0; i < _cardList.getCount() ; i++)
		{
			idx				= arrayNum + i;
			idxP			= idx % _cardList.getCount();
			clone			= _cardList.getCardPage(( idx ) / _cardList.getCount());
			if ( clone != null )
			{
				card			= clone.getCard( idxP );
				// tagZ -1 marks an empty slot, so its texture stays hidden.
				card.texEnabled = card.tagZ == -1 ? false : true;
				card.getTexture().enabled = card.texEnabled;
			}
		}
	}
	public	void	cardMessagedragEnd( GameObject delegateObj, string methodName, string methodName2 )
	{
		// Reroutes the current page's drag messages; the next cardTexture call on that page
		// restores "dragEnd" and "dragStart" on _delegateObj.
		cardMessagedragEnd( _page.current, delegateObj, methodName, methodName2 );
	}
	private void cardMessagedragEnd( int page, GameObject delegateObj, string methodName, string methodName2 )
	{
		CardPage		clone	;
		int				idx		;
		int				idxP	;
		
		int				arrayNum = page * _cardList.getCount();
		for( int i = 0; i < _cardList.getCount() ; i++)
		{
			idx				= arrayNum + i;
			idxP			= idx % _cardList.getCount();
			clone			= _cardList.getCardPage(( idx ) / _cardList.getCount());
			if ( clone != null )
			{
				clone.getCard( idxP ).setMessageDragEnd( delegateObj, methodName, methodName2 );
			}
		}
	}
	
	public	void	setMaxPage( int	page )
	{
		// leftButton, rightButton and limitOverCheck wrap or clamp using this value.
		_page.max		= page;
	}
	public	void	setPage(	int page )
	{
		// prev is left as it was, so the next pageUpdate hides whatever page prev already held.
		_page.current	= page;
	}


	public	int		getMaxPage()
	{
		return( _page.max		);
	}
	
	
	public	int	    getPage()
	{
		return( _page.current	);
	}

	public	GameObject	leftBtn()
	{
		return _cell.leftBtn.gameObject;													//左スライドボタンのゲームオブジェクト
	}
	public	GameObject	rightBtn()
	{
		return	_cell.rightBtn.gameObject;													//右スライドボタンのゲームオブジェクト
	}
	
	public CardList	cardList()
	{
		return	_cardList;
	}
	public ArrayList	arrayList()
	{
		return	_arrayList;
	}
	//指定されたIDを持っている一連のページをクローンする
	public void prePageClone( int[] idx )
	{
		int page;
		for( int i = 0; i < idx.Length ; ++i )												//検査対象の数だけ回転
		{
			if( idx[ i ] != -1 )															//値が空でない
			{
				// With getCount() 10, index 23 falls on page 2; missing pages are cloned and
				// filled with positions reset, and -1 entries are skipped.
				page					= idx[ i ]/_cardList.getCount();					//そのインデックスが置かれたページ番号を特定
				if( _cardList.getCardPage( page ) == null )										//そのページが存在しなかったら
				{
					_cardList.clone( page );													//そのページを生成
					cardTexture( page, true ); 												//そのページのカードテクスチャを全て有効にする
				}
			}
		}
	}
}
