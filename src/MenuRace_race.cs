using UnityEngine;
using System.Collections;
using System;
using System.Text;

/// <summary>
/// Menu race_race.
/// </summary>
public class MenuRace_race : BasePage {
	/// <summary>
	/// The _back button.
	/// </summary>
	private RaldanoBackButton _backButton;

	/// <summary>
	/// The _win0.
	/// </summary>
	private GameObject _win0;
		
	/// <summary>
	/// The cell.
	/// </summary>
	private BaseCell[] _cell;

	/// <summary>
	/// The _scroll.
	/// </summary>
	private Scroll _scroll;
	
	/// <summary>
	/// The _init.
	/// </summary>
	private int _init;

	/// <summary>
	/// The _race.
	/// </summary>
	private MenuRace _race;

	/// <summary>
	/// The _dialog.
	/// </summary>
	private Dialog _dialog;

    private UIDraggablePanel2 dragPanel;

    private UIGrid grid;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() {
        UIScrollBar uiScrollBar = null;
		// Get Object
		foreach( Transform child in this.gameObject.GetComponentsInChildren<Transform>() ) {
			switch( child.name ) {
                case "race":        // Scroll table
                    _scroll = child.gameObject.GetComponent<Scroll>();
                    dragPanel = child.gameObject.GetComponent<UIDraggablePanel2>(); break;
                case "grid":        // Grid
                    grid = child.gameObject.GetComponent<UIGrid>(); break;
                case "Scroll Bar":  // ScrollBar
                    uiScrollBar = child.gameObject.GetComponent<UIScrollBar>(); break;
                case "win0": _win0 = child.gameObject; break;   // Cell win
			}
		}

		// Back button
		_backButton = Utility.addBackButton( this.gameObject );

		// Initialize scroll
        _scroll.attachComponent(grid, uiScrollBar);


		// Initialize
		_cell = null;
		_init = 0;

		// Disable
		RaldanoNGUIUtility.setActive( _win0, false );
	}
	
	/// <summary>
	/// 初期化.
	/// </summary>
	public override void init() {
		// レースを取得
		_race = Utility.race();
		
		// Back button
		_backButton.isDisabled = true;
		_race.setBackButton( true, this.gameObject, "backButton" );

		// ダイアログを取得
		_dialog = Utility.dialog();

		// 移動アニメーション
		if( 0 == Utility.race().pageMgr().getPage() ) {
			_race.backButtonMoveIn();
			_race.blackFade().setFade( false, this.gameObject, string.Empty, true );
		}
		else {
			_race.backButtonMoveOut();
			_race.dispObjMoveDown();
			Utility.tab().headerMoveDown();
		}

		_race.sortButtonMoveOut();
		_race.setPageTitleName( true, 1 );

		// 配置
		_scroll.init();
		
		// レースリスト作成
		ArrayList list = new ArrayList();

		// マップ取得
		int mapId = Share.get().param.mainGame.mapId;

		// リストクリア
		list.Clear();
		
		// Set Range of Display
		if( 0 == mapId ) {
			mapId = 7;
		}

	

		if (Share.get().param.mainGame.areaId > 0)
		{
			for (int i = 0; i < Share.get().dataTableManager.raceTable.Length; i++)
			{
				// 一致するか？
				if (Share.get().dataTableManager.raceTable[i].RaceGroupID == Share.get().param.mainGame.areaId)
				{
					RaceClear rc = new RaceClear();
					
					// 初期化
					rc.clear();
					
					// No
					rc.raceId = i;

					// 進行状態で星を決める
					switch( Share.get().param.raceClearState[i] ) {
					case 0: rc.star = 0; break;
					case 1: rc.star = 0; rc.newFlag = true; break;
					case 4: rc.star = 1; break;
					case 5: rc.star = 2; break;
					case 6: rc.star = 3; break;
					default: rc.star = 0; break;
					}

					
					rc.clearFlag = ( 3 <= Share.get().param.raceClearState[i] ) ? true : false;
					list.Add( rc );
				}
			}
		}

        Utility.removeCell(ref _cell);

		// 安全策でクリア
		_cell = new BaseCell[list.Count];
		
		// 表示開始
		RaldanoNGUIUtility.setActive( _win0, true );
        int raceType = Share.get().save.gameMode;
        dragPanel.Init(_cell.Length, (item, index) =>
        {
            _cell[index] = item.Target.GetComponent<BaseCell>();
            _cell[index].awake();
#if UNITY_IOS || UNITY_ANDROID || UNITY_WP8
            GameObject.Destroy(_cell[index].GetComponent<UIPanel>());
#endif
            _cell[index].name = "cell" + string.Format("_{0:D8}", index);

            CellRace_race uiCellInfo = (CellRace_race)_cell[index];
            uiCellInfo.awake();

            RaceClear clearData = (RaceClear)list[index];
            RACE_DATA raceData = Share.get().dataTableManager.raceTable[clearData.raceId];
            RACE_DETAIL_DATA racedetailData = Share.get().dataTableManager.raceDetailTable[raceType][clearData.raceId];

            Utility.raceBoard(uiCellInfo, raceData, racedetailData, clearData);

            uiCellInfo.no = clearData.raceId;
            uiCellInfo.rd = raceData;
            uiCellInfo.setState(clearData.star);
            uiCellInfo.setNew(clearData.newFlag);
            uiCellInfo.setClear(clearData.clearFlag);
            uiCellInfo.setLabel();

            if (!clearData.newFlag && !clearData.clearFlag && (Share.get().param.raceClearState[clearData.raceId] == 0))
            {
                uiCellInfo.setGrayScale(true);
            }
            else
            {
                uiCellInfo.setGrayScale(false);
            }
        });
        grid.Reposition();
        dragPanel.ResetPosition();
		
		// 非表示にする
		RaldanoNGUIUtility.setActive( _win0, false );

		// スクロールバーのメッセージ設定
		foreach( Transform child in this.gameObject.GetComponentsInChildren<Transform>() ) {
			RaldanoNGUIUtility.setButtonMessage( child.gameObject, this.gameObject, "cell" );
		}

		// 機能を開始
		_init = 1;
	}

	/// <summary>
	/// Raises the did init event.
	/// </summary>
	public override void didInit() {
		// Back button
		_backButton.clear();
		_backButton.isDisabled = false;
		_race.setBackCollider( true );
		
		// タブいは切り替え
		RaldanoNGUIUtility.setBoxColliderInChildren( Utility.tab().footer(), true );
	}
	
	/// <summary>
	/// 終了.
	/// </summary>
	public override void exit() {
		// 戻っていくか？
		if( 1 == Utility.race().pageMgr().getPage() ) {
			_race.setBackButton( false, null, string.Empty );
			_race.setPageTitleName( true, 0 );
			( (MenuRace_map)_race.getPage( 0 ) ).setFocus( true );
			_race.pageMgr().initPage( 0 );
		}

		// 初期化タイミング
		_init = 0;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update() {
		// 配置
		if( 1 == _init ) {
			_init ++;
			return;
		}
		
		// スクロール
		if( 2 == _init ) {
			_scroll.init();
			_scroll.reposition();
			_init = -1;
		}
	}
	
	/// <summary>
	/// Backs the button.
	/// </summary>
	private void backButton() {
		// ダイアログが閉じるときは無効
		if( true == Utility.dialog().isOpen() || true == Utility.dialogMonster().isOpen() ) {
			_backButton.clear();
			return;
		}

		// SE
		Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_005 );

		// マップ画面に戻る
		_race.pageMgr().moveRight( 1 );

		// ボタンを消す
		_race.backButtonMoveOut();
		_race.sortButtonMoveOut();

		// フェードして戻る
		_race.blackFade().setFade( true, this.gameObject, string.Empty, true );

		// マップフォーカス
		( (MenuRace_map)_race.getPage( 0 ) ).setFocus( true );

		// バックコライダー管理
		_race.setBackCollider( false );
	}
	
	/// <summary>
	/// セル.
	/// </summary>
	private void cell( GameObject obj ) {
		// クリックしたセルのレース番号を取得
		CellRace_race race = obj.GetComponent<CellRace_race>();

		// 進行状態のであれば
		if( Share.get().param.raceClearState[race.no] <= 0) {
			return;
		}

		// スタミナ判定
		if( race.rd.UseRP <= Share.get().param.user.racePointNow ) {
			// オブジェクトをキー操作判定から外す
			_backButton.isDisabled = true;
			// レースシーンへ遷移される
			Share.get().param.mainGame.raceId = race.no;
			Share.get().param.mainGame.raceState = race.getState();
			_race.pageMgr().moveLeft( 2, 1 );
			RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, false);

            // SE
			Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_004 );
		}
		else {
			// 回復させますか？
			if( Share.get().param.user.racePointMax < race.rd.UseRP ) {
				setBoxCollider( false );
				_dialog.open(
					Share.get().dataTableManager.GetString( "RACE_stamina_limit_title" ),
					Share.get().dataTableManager.GetString( "RACE_stamina_limit_msg" ),
					this.gameObject, "dialogClose", BaseDialog.Label.ok, BaseDialog.Pivot.Center );
			}
			else {
				if( 0 < Share.get().param.user.crystal ) {
					setBoxCollider( false );
					_dialog.open(
						Share.get().dataTableManager.GetString( "RACE_02010_rp_ng" ),
						Share.get().dataTableManager.GetString( "SHOP_04002_point" ),
						this.gameObject, "dialogCure", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center );
				}
				else {
					setBoxCollider( false );
					_dialog.open(
						Share.get().dataTableManager.GetString( "RACE_02010_rp_ng" ),
						Share.get().dataTableManager.GetString( "RACE_02010_rp_ng2" ),
						this.gameObject, "dialogButton2", BaseDialog.Label.ok, BaseDialog.Pivot.Center );
				}
			}
		}
	}

	/// <summary>
	/// Boxコライダー.
	/// </summary>
	private void setBoxCollider( bool flag ) {
		RaldanoNGUIUtility.setBoxColliderInChildren( this.gameObject, flag );
		RaldanoNGUIUtility.setBoxColliderInChildren( Utility.tab().footer(), flag );
		_race.setButtonCollider( flag );
		_race.setCommonCollider( flag );
	}

	/// <summary>
	/// Raises the dialog cure event.
	/// </summary>
	private void dialogCure( GameObject obj ) {
		// 回復させるか？
		if( true == _dialog.isOK( obj ) ) {
			_dialog.open(
				string.Empty,
				Share.get().dataTableManager.GetString( "NET_connect" ),
				this.gameObject, "dialogCure", BaseDialog.Label.none, BaseDialog.Pivot.Center );
			NetUtility.sendShopCure( this.gameObject, "responseCure" );
			Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_004 );
		}
		else {
			dialogClose();
		}
	}

	/// <summary>
	/// Raises the dialog button2 event.
	/// </summary>
	private void dialogButton2( GameObject obj ) {
		_dialog.close( string.Empty );
		setBoxCollider( true );
		Utility.tab().shopButton();
	}

	/// <summary>
	/// Raises the response cure event.
	/// </summary>
	private void responseCure() {
		RaldanoNetwork http = Share.get().network;
		bool error = false;

		if( 1 == http.getStatus() ) {
			JSONObject response = new JSONObject( http.textUTF8() );

			switch( NetUtility.getStatus( response ) ) {
				case 0:
					Share.get().param.user.crystal = NetUtility.getFieldInt( response, "crystal" );
					Share.get().param.user.racePoint = NetUtility.getFieldInt( response, "rp" );
					Share.get().param.user.racePointNow = Share.get().param.user.racePoint;
					Utility.tab().headerParam();

					_dialog.open(
						string.Empty,
						Share.get().dataTableManager.GetString( "SHOP_04005_point_ok" ),
						this.gameObject, "dialogClose", BaseDialog.Label.ok, BaseDialog.Pivot.Center );
		
					break;
				case 13:
					_dialog.open(
						string.Empty,
						Share.get().dataTableManager.GetString( "SHOP_04005_point_ng_point" ),
						this.gameObject, "dialogClose", BaseDialog.Label.ok, BaseDialog.Pivot.Center );
					
					// SE
					Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_011 );
					break;
				case 17:
					_dialog.open(
						string.Empty,
						Share.get().dataTableManager.GetString( "SHOP_04005_point_ng_full" ),
						this.gameObject, "dialogClose", BaseDialog.Label.ok, BaseDialog.Pivot.Center );
					
					// SE
					Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_011 );
					break;
				case 2:
				case 3:
				case 22:
				case 25:
				case 99:
					Share.get().alertDialog( NetUtility.getStatus( response ) );
					return;
				default:
					error = true;
					break;
			}
		}
		else {
			error = true;
		}

		if( true == error ) {
			_dialog.open(
				Share.get().dataTableManager.GetString( "NET_title" ),
				Share.get().dataTableManager.GetString( "NET_error" ),
				this.gameObject, "dialogClose", BaseDialog.Label.ok, BaseDialog.Pivot.Center );
		
			// SE
			Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_011 );
		}
	}

	/// <summary>
	/// Close dialog.
	/// </summary>
	private void dialogClose() {
		_dialog.close( string.Empty );
		setBoxCollider( true );
	}
}
