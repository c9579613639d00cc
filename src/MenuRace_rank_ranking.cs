/*
 * Presents the PvP ranking as a virtualized scrolling list with a fixed player row above it. init
 * rebuilds the list from pvpData and requests a scroll refresh that Update performs two frames
 * later. DragPanelCallBack fills each item on demand, and one extra trailing cell is marked for
 * additional loading. ResponseAddRankList stores a successful server reply and rebuilds the list
 * without moving the scroll position.
 */
using UnityEngine;
using System.Collections.Generic;
public class MenuRace_rank_ranking : BasePage {

	private BaseCell[] _cell;
	private Scroll _scroll;
	private Dialog _dialog;
	private UIDraggablePanel2 _dragPanel;
	private UIGrid _grid;
	private GameObject _win0;
	private GameObject _window_player_info;
	private UIDraggablePanel2.ChangeIndexDelegate _dragPanelCallBack;
	private int _init;
	public MenuRace_rank _rankManager;
	public int _addLoadIndex;


	/// <summary>
	/// Parts are found by name among all descendants; a later match with the same name replaces an
	/// earlier one.
	/// </summary>
	void Awake() {
		UIScrollBar scrollBar = null;
		foreach (Transform t in this.gameObject.GetComponentsInChildren<Transform>()) {
			switch(t.name) {
				case "List":            _scroll = t.gameObject.GetComponent<Scroll>(); _dragPanel = t.gameObject.GetComponent<UIDraggablePanel2>();  break;
				case "grid":			_grid = t.gameObject.GetComponent<UIGrid>();		break;
				case "Scroll Bar":		scrollBar = t.gameObject.GetComponent<UIScrollBar>();		break;
				case "win0":            _win0 = t.gameObject; break;
				case "Window_PlayerInfo": _window_player_info = t.gameObject; break;
			}
		}
		_scroll.attachComponent(_grid, scrollBar);
		_cell = null;
		_init = 0; 
		_addLoadIndex = 0;
		RaldanoNGUIUtility.setActive(_win0, false);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// After init, the first frame only advances _init to 2, the next refreshes the scroll and
		// sets -1, which stops the work. exit sets 0 so nothing runs until the next init.
		if(_init == 1) {
			_init ++;
			return;
		}
		if(_init == 2) {
			_scroll.init();
			_scroll.reposition();
			_init = -1;
		}
	}
	public override void init() {
		SetDragPanel(true);
		_init = 1;
	}

	public override void exit() {
		_init = 0;
	}


	private void SetDragPanel(bool isResetPos) {
		int cellNum = 0;
		
		_scroll.init();
		Utility.removeCell(ref _cell);
		
        // The player row is filled before the list is sized; RANK and DECK must be numeric strings
        // or int.Parse throws.
        SetPlayerRanking();
		cellNum = Share.get().param.pvpData.GetRankingCount_List();
		_addLoadIndex = cellNum;
		cellNum++;//追加読み込み用のセル
		
		// With 20 entries, 21 cells are created and index 20 becomes the load cell.
		if(cellNum > 0) {
			_cell = new BaseCell[cellNum];
			// win0 stays active only while the panel builds its items and the grid lays them out.
			RaldanoNGUIUtility.setActive(_win0, true);
			
			//this クラスのオブジェクトのコールバック関数の紐付け
			_dragPanelCallBack = new UIDraggablePanel2.ChangeIndexDelegate( this.DragPanelCallBack );
			_dragPanel.Init(_cell.Length, _dragPanelCallBack);
			_grid.Reposition();
			if(isResetPos) {
				_dragPanel.ResetPosition();
			}
			RaldanoNGUIUtility.setActive(_win0, false);
		}
	}

    private void SetPlayerRanking() {
        CellRace_rank_ranking cell = _window_player_info.GetComponent<CellRace_rank_ranking>();
        cell.awake();
        cell.SetUserName(Share.get().param.user.name);
        cell.SetDayPoint(  Share.get().param.pvpData.GetRanking_Player( PvpData.RANKING_DATA_TYPE.TODAY_PVP_POINT ) );
        cell.SetWeekPoint( Share.get().param.pvpData.GetRanking_Player( PvpData.RANKING_DATA_TYPE.PVP_POINT ) );
        cell.SetRanking(  int.Parse( Share.get().param.pvpData.GetRanking_Player( PvpData.RANKING_DATA_TYPE.RANK ) ) );
        cell.SetMonsterTexture(int.Parse(Share.get().param.pvpData.GetRanking_Player(PvpData.RANKING_DATA_TYPE.DECK)));
    }

	private void DragPanelCallBack(UIListItem item, int index) {
		_cell[index] = item.Target.GetComponent<BaseCell>();
		_cell[index].awake();
		// Cell names pad the index to eight digits: index 12 becomes cell_00000012.
		_cell[index].name = "cell" + string.Format("_{0:D8}", index);

		//CellBase拡張
		CellRace_rank_ranking cell = (CellRace_rank_ranking)_cell[index];

		cell.awake();

		// Indexes below _addLoadIndex show ranking data; the rest become the load cell.
		if (index < _addLoadIndex) {
            
            cell.SetUserName(Share.get().param.pvpData.GetRanking_List(index, PvpData.RANKING_DATA_TYPE.NAME));
            cell.SetDayPoint( Share.get().param.pvpData.GetRanking_List( index, PvpData.RANKING_DATA_TYPE.TODAY_PVP_POINT ) );
            cell.SetWeekPoint( Share.get().param.pvpData.GetRanking_List( index, PvpData.RANKING_DATA_TYPE.PVP_POINT ) );
            cell.SetRanking(  int.Parse( Share.get().param.pvpData.GetRanking_List( index, PvpData.RANKING_DATA_TYPE.RANK ) ) );
            cell.SetMonsterTexture(int.Parse(Share.get().param.pvpData.GetRanking_List(index, PvpData.RANKING_DATA_TYPE.DECK)));
            cell.SetCellIndex(index);
            cell.SetAddLoad(false);
		}else{
            cell.SetCellIndex(index);
            cell.SetAddLoad(true);
		}
	}

    public void ButtonAddLoad( GameObject obj ) {
        int cellIndex = obj.transform.GetComponent<CellRace_rank_ranking>().GetCellIndex();
    }

	public void ResponseAddRankList() {
		RaldanoNetwork net = Share.get().network;
		// Nothing happens unless the network status is 1.
		if(net.getStatus()==1) {
			JSONObject result = new JSONObject(net.textUTF8());
			int status = NetUtility.getStatus(result);
			_dialog.close("");
			// Status 0 stores the player row, list and page count, then rebuilds with isResetPos
			// false so the scroll stays where it was. Statuses 2, 3, 22, 25 and 99 raise an alert,
			// and any other status is ignored.
			switch(status) {
				case 0:
                    Share.get().param.pvpData.SetRanking_Player( result.GetField("myRankInfo") );
                    Share.get().param.pvpData.SetRanking_List( result.GetField("rank_info") );
                    Share.get().param.pvpData.SetRanking_MaxPage( NetUtility.getFieldInt( result, "maxPage" ) );
					SetDragPanel(false);
					break;
				case 2:
				case 3:
				case 22:
				case 25:
				case 99:
					Share.get().alertDialog(status);
					break;
				default:
					break;
			}
		}
	}
}
