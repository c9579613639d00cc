/*
 * Shows the PvP ranking as a virtualized scrolling list plus a fixed row for the player. init
 * rebuilds the list from Share.get().param.pvpData and flags a delayed scroll refresh that Update
 * carries out two frames later. Each visible list item is filled on demand by DragPanelCallBack.
 * One extra cell past the last ranking entry is marked for additional loading. ResponseAddRankList
 * stores a fresh server reply in pvpData and rebuilds the list without resetting the scroll
 * position.
 */
using UnityEngine;

public class MenuRace_rank_ranking : BasePage
{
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
	/// Finds parts by name among all descendants; if two share a name, the later one in the search
	/// wins. List must carry both Scroll and UIDraggablePanel2.
	/// </summary>
	private void Awake()
	{
		UIScrollBar component = null;
		Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
		Transform[] array = componentsInChildren;
		
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			switch (transform.name)
			{
			case "List":
				this._scroll = transform.gameObject.GetComponent<Scroll>();
				this._dragPanel = transform.gameObject.GetComponent<UIDraggablePanel2>();
				break;
			case "grid":
				this._grid = transform.gameObject.GetComponent<UIGrid>();
				break;
			case "Scroll Bar":
				component = transform.gameObject.GetComponent<UIScrollBar>();
				break;
			case "win0":
				this._win0 = transform.gameObject;
				break;
			case "Window_PlayerInfo":
				this._window_player_info = transform.gameObject;
				break;
			}
		}
		this._scroll.attachComponent(this._grid, component);
		this._cell = null;
		this._init = 0;
		this._addLoadIndex = 0;
		RaldanoNGUIUtility.setActive(this._win0, false);
	}
	
	private void Start()
	{
	}
	
	/// <summary>
	/// _init steps 1 to 2 to -1: the frame after init only advances the counter, the next runs
	/// scroll init and reposition, and -1 stops further work until init sets 1 again. exit sets 0,
	/// which keeps Update idle.
	/// </summary>
	private void Update()
	{
		int init = this._init;
		if (init == 1)
		{
			this._init = 1 + 1;
			return;
		}
		if (this._init != 2)
		{
			return;
		}
		
		this._scroll.init();
		this._scroll.reposition();
		this._init = -1;
	}
	
	public override void init()
	{
		this.SetDragPanel(true);
		this._init = 1;
	}
	
	public override void exit()
	{
		this._init = 0;
	}
	
	/// <summary>
	/// Clears old cells and fills the player row before sizing the list from pvpData.
	/// </summary>
	private void SetDragPanel(bool isResetPos)
	{
		int count;
		
		this._scroll.init();
		Utility.removeCell(ref this._cell);
		this.SetPlayerRanking();
		// With 20 ranking entries, _addLoadIndex is 20 and 21 cells are created: indexes 0–19 show
		// entries and index 20 is the extra load cell.
		this._addLoadIndex = count = Share.get().param.pvpData.GetRankingCount_List();
		count++;
		
		if (count > 0)
		{
			this._cell = new BaseCell[count];
			// win0 is active only while the panel creates its items and the grid is laid out, and
			// is hidden again afterwards.
			RaldanoNGUIUtility.setActive(this._win0, true);
			this._dragPanelCallBack = new UIDraggablePanel2.ChangeIndexDelegate(this.DragPanelCallBack);
			this._dragPanel.Init(this._cell.Length, this._dragPanelCallBack);
			this._grid.Reposition();
			if (isResetPos)
			{
				this._dragPanel.ResetPosition();
			}
			RaldanoNGUIUtility.setActive(this._win0, false);
		}
	}
	
	private void SetPlayerRanking()
	{
		var cell = this._window_player_info.GetComponent<CellRace_rank_ranking>();
		cell.awake();
		cell.SetUserName(Share.get().param.user.name);
		cell.SetDayPoint(Share.get().param.pvpData.GetRanking_Player(PvpData.RANKING_DATA_TYPE.TODAY_PVP_POINT));
		cell.SetWeekPoint(Share.get().param.pvpData.GetRanking_Player(PvpData.RANKING_DATA_TYPE.PVP_POINT));
		cell.SetRanking(int.Parse(Share.get().param.pvpData.GetRanking_Player(PvpData.RANKING_DATA_TYPE.RANK)));
		var monsterId = int.Parse(Share.get().param.pvpData.GetRanking_Player(PvpData.RANKING_DATA_TYPE.DECK));
		cell.SetMonsterTexture(monsterId);
	}
	
	/// <summary>
	/// Called for each list item that needs content. The cell is renamed with its index padded to
	/// eight digits (index 12 becomes cell_00000012).
	/// </summary>
	private void DragPanelCallBack(UIListItem item, int index)
	{
		this._cell[index] = item.Target.GetComponent<BaseCell>();
		this._cell[index].awake();
		
		string obj = "cell";
		
		this._cell[index].name = obj + string.Format("_{0:D8}", index);
		CellRace_rank_ranking cellRace_rank_ranking = (CellRace_rank_ranking)this._cell[index];
		cellRace_rank_ranking.awake();
		
		// Indexes below _addLoadIndex show ranking data; RANK and DECK must parse as integers or
		// int.Parse throws. Any higher index becomes the load cell.
		if (index < this._addLoadIndex)
		{
			cellRace_rank_ranking.SetUserName(Share.get().param.pvpData.GetRanking_List(index, PvpData.RANKING_DATA_TYPE.NAME));
			cellRace_rank_ranking.SetDayPoint(Share.get().param.pvpData.GetRanking_List(index, PvpData.RANKING_DATA_TYPE.TODAY_PVP_POINT));
			cellRace_rank_ranking.SetWeekPoint(Share.get().param.pvpData.GetRanking_List(index, PvpData.RANKING_DATA_TYPE.PVP_POINT));
			cellRace_rank_ranking.SetRanking(int.Parse(Share.get().param.pvpData.GetRanking_List(index, PvpData.RANKING_DATA_TYPE.RANK)));
			cellRace_rank_ranking.SetMonsterTexture(int.Parse(Share.get().param.pvpData.GetRanking_List(index, PvpData.RANKING_DATA_TYPE.DECK)));
			cellRace_rank_ranking.SetCellIndex(index);
			cellRace_rank_ranking.SetAddLoad(false);
			return;
		}
		cellRace_rank_ranking.SetCellIndex(index);
		cellRace_rank_ranking.SetAddLoad(true);
	}
	
	public void ButtonAddLoad(GameObject obj)
	{
		int cellIndex = obj.transform.GetComponent<CellRace_rank_ranking>().GetCellIndex();
	}
	
	/// <summary>
	/// Acts only when the network status is 1. Reply status 0 stores the player row, list and page
	/// count and rebuilds the list at its current scroll position. Statuses 2, 3, 22, 25 and 99
	/// show an alert, and every other status is ignored.
	/// </summary>
	public void ResponseAddRankList()
	{
		RaldanoNetwork network = Share.get().network;
		if (network.getStatus() != 1)
		{
			return;
		}
		
		var jsonObject = new JSONObject(network.textUTF8());
		int status = NetUtility.getStatus(jsonObject);
		this._dialog.close(string.Empty);
		
		int num = status;
		
		if (num != 0)
		{
			if (num != 1)
			{
				if (num == 2 || num == 3 || num == 22 || num == 25 || num == 99)
				{
					Share.get().alertDialog(status);
				}
			}
			return;
		}
		Share.get().param.pvpData.SetRanking_Player(jsonObject.GetField("myRankInfo"));
		Share.get().param.pvpData.SetRanking_List(jsonObject.GetField("rank_info"));
		Share.get().param.pvpData.SetRanking_MaxPage(NetUtility.getFieldInt(jsonObject, "maxPage"));
		this.SetDragPanel(false);
	}
}
