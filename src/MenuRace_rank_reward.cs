/*
 * Shows a scrolling list of PvP reward tiers in two tabs, one keyed by rank and one by PvP points,
 * and lets the player claim a tier. Awake finds child widgets by name, init selects the ranking
 * tab and builds the list, and Update finishes scroll setup two frames later. Switching to a tab
 * whose reward list is empty in the shared pvpData first asks the server for it, and the response
 * stores the list and rebuilds the view. The drag panel fills each row through RankingCallBack or
 * PointCallBack by row index. Claim buttons send that row's reward id and refresh the list in
 * place on success.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuRace_rank_reward : BasePage {
	
	/* serialize member */
	
	public GameObject _btnRanking;
	public GameObject _btnPoint;
	
	/* private member */
	
	BaseCell[] _cell;
	/// <summary>
	/// Holds one cell per reward row. SetDragPanel rebuilds it with the active tab's reward count,
	/// and the row callbacks fill it slot by slot as the drag panel hands them each row index.
	/// </summary>
	Scroll _scroll;
	GameObject _win0;
	UIDraggablePanel2 _dragPanel;
	UIGrid _grid;
	/* state member*/
	TabState _currentTab;
	
	private enum TabState {
		NONE		= 0,
		RANKING		= 1,
		POINT		= 2
	}
	
	/* internal member */
	
	Dialog _dialog = null;
	
	/// <summary>
	/// Staged counter shared by init, Update and exit: 0 idle, 1 set by init, 2 after one Update,
	/// -1 once the scroll has been set up.
	/// </summary>
	int _init = 0;
	
	/* player member */
	int _player_point = 0;
	/// <summary>
	/// Cached from pvpData by SetDragPanel and the server responses. The row callbacks compare each
	/// tier against these values to set its claim button.
	/// </summary>
	int _player_rank = 0;
	
	/* Cell param */
	UIDraggablePanel2.ChangeIndexDelegate _dragPanelCallBack = null;
	
	/* Work memmber */
	UIImageButton tempRankingBtn = null;
	UIImageButton tempPointBtn = null;
	BoxCollider tempRankingcol = null;
	BoxCollider tempPointcol = null;


	static Dictionary<string,int> sv = null;
	
	/* private method */
	
	void Awake()
	{
		UIScrollBar bar = null;
		// Matches descendants by exact name, and a later object with the same name overwrites an
		// earlier match. A "List" child must exist, because _scroll is used right after the loop.
		foreach (Transform t in gameObject.GetComponentsInChildren<Transform>()) {
			switch (t.name) {
				case "List":
					/* get object */
					_scroll				= t.gameObject.GetComponent<Scroll>();
					_dragPanel			= t.gameObject.GetComponent<UIDraggablePanel2>();
					break;
				case "grid":
					_grid				= t.gameObject.GetComponent<UIGrid>();
					break;
				case "Scroll Bar":
					bar					= t.gameObject.GetComponent<UIScrollBar>();
					break;
				case "win0":
					_win0				= t.gameObject;
					break;
				case "btn_Point":
					_btnPoint			= t.gameObject;
					tempRankingBtn		= _btnPoint.GetComponent<UIImageButton>();
					tempPointcol		= _btnPoint.GetComponent<BoxCollider>();
					break;
				case "btn_Ranking":
					_btnRanking			= t.gameObject;
					tempPointBtn		= _btnRanking.GetComponent<UIImageButton>();
					tempRankingcol		= _btnRanking.GetComponent<BoxCollider>();
					break;
			}
		}
		_scroll.attachComponent(_grid, bar);
		
		// initialize
		_cell = null;
		_init = 0;
		_player_point = 0;
		_player_rank = 0;
		// The window starts hidden. SetDragPanel shows it only while it builds the list.
		RaldanoNGUIUtility.setActive(_win0, false);
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		// init sets 1. The first Update moves it to 2, and the next Update initialises and
		// repositions the scroll and sets -1, so this runs once per init.
		if (_init == 1) {
			++_init;
		} else if (_init == 2) {
			_scroll.init();
			_scroll.reposition();
			_init = -1;
		}
	}
	
	public override void init()
	{
		// The tab must be set before SetDragPanel, which reads _currentTab to pick the data source
		// and the row callback.
		ChangeTab((int)TabState.RANKING);
		SetDragPanel(true);
		_init = 1;
	}
	
	public override void didInit()
	{
	}
	
	public override void exit()
	{
		_init = 0;
	}
	
	public void SetDragPanel(bool isResetPos)
	{
		/* Param get */
		int rewardCount = 0;
		
		/* Cell Set */
		Utility.removeCell(ref _cell);
		
		/* player Info */
		_player_point = int.Parse(Share.get().param.pvpData.GetRanking_Player(PvpData.RANKING_DATA_TYPE.PVP_POINT));
		// Both values go through int.Parse, so a non-numeric string from pvpData throws a
		// FormatException here.
		_player_rank  = int.Parse(Share.get().param.pvpData.GetRanking_Player(PvpData.RANKING_DATA_TYPE.RANK));
		
		// Any state other than RANKING, including NONE, builds the point list.
		if (_currentTab == TabState.RANKING) {
			
			rewardCount = Share.get().param.pvpData.GetReward_RankingCount();
			_cell = new BaseCell[rewardCount];
			
			// win0 is switched on only around the drag panel Init and the grid Reposition, then
			// hidden again.
			RaldanoNGUIUtility.setActive(_win0, true);
			
			_dragPanelCallBack = new UIDraggablePanel2.ChangeIndexDelegate(RankingCallBack);
			
			_dragPanel.Init(_cell.Length, _dragPanelCallBack);
			_grid.Reposition();

			// Claim responses pass false so the list keeps its scroll position after the refresh,
			// while tab changes pass true.
			if (isResetPos)
			{
				_dragPanel.ResetPosition();
			}
			
			RaldanoNGUIUtility.setActive(_win0, false);
			
		} else {
			
			rewardCount = Share.get().param.pvpData.GetReward_PointCount();
			_cell = new BaseCell[rewardCount];
			
			RaldanoNGUIUtility.setActive(_win0, true);
			
			_dragPanelCallBack = new UIDraggablePanel2.ChangeIndexDelegate(PointCallBack);
			
			_dragPanel.Init(_cell.Length, _dragPanelCallBack);
			_grid.Reposition();

			if (isResetPos)
			{
				_dragPanel.ResetPosition();
			}
			
			RaldanoNGUIUtility.setActive(_win0, false);
		}
	}
	
	public void SetTabState(int selectTab)
	{
		_currentTab = (TabState)selectTab;
	}
	
	public void ChangeTab(int selectTab)
	{
		TabState selectState = (TabState)selectTab;
		SetTabState(selectTab);
		
		// The button of the selected tab is disabled so it can't be pressed again. Any value other
		// than RANKING enables the ranking button and disables the point button.
		if (selectState == TabState.RANKING) {
			
			_btnRanking.GetComponent<UIImageButton>().isEnabled = false;
			_btnPoint.GetComponent<UIImageButton>().isEnabled	= true;
			
		} else {
			_btnRanking.GetComponent<UIImageButton>().isEnabled = true;
			_btnPoint.GetComponent<UIImageButton>().isEnabled	= false;
		}
	}
	
	public void ButtonChangeTab(GameObject obj)
	{
		// Only an object named exactly "btn_Ranking" selects the ranking tab. Every other sender
		// selects the point tab.
		TabState selectTab = (obj.name == "btn_Ranking") ? TabState.RANKING : TabState.POINT;
		
		/* If the same tab selected return */
		if (_currentTab == selectTab) {
			return;
		}
		
		// A reward count of zero means no local list yet. The tab isn't changed here, so the view
		// stays on the old tab until the server response arrives and switches it.
		if (selectTab == TabState.RANKING) {
			// Check local data
			if (Share.get().param.pvpData.GetReward_RankingCount() == 0) {
				// Dialog for Server connect
				_dialog = Utility.dialog();
				_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
				// The reply is routed back by method name to ResponseRankingReward on this object.
				// The dialog opened above stays up until then.
				NetUtility.sendGetPvpRankReward(base.gameObject, "ResponseRankingReward");
			} else {
				ChangeTab((int)TabState.RANKING);
				SetDragPanel(true);
			}
		} else if (selectTab == TabState.POINT) {
			// Check local data
			if (Share.get ().param.pvpData.GetReward_PointCount() == 0) {
				// Dialog for Server connect
				_dialog = Utility.dialog();
				_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
				NetUtility.sendGetPvpPointReward(base.gameObject, "ResponsePointReward");
			} else {
				ChangeTab ((int)TabState.POINT);
				SetDragPanel(true);
			}
		} else {
		}
	}

	public void ResponseRankingReward()
	{
		RaldanoNetwork network = Share.get().network;
		
		// Only a network status of 1 is processed, and the dialog is closed only inside this
		// branch.
		if (network.getStatus() == 1) {
			JSONObject json = new JSONObject(network.textUTF8());
			int status = NetUtility.getStatus(json);
			switch(status) {
				// Status 0 replaces the stored ranking rewards, claimed ids and player rank. The
				// data is cleared first so it isn't merged with the old list, and then the tab is
				// switched and the list rebuilt.
				case 0:
					// Clear local data
					Share.get().param.pvpData.RewardDataClear_Ranking();
					// Set local data
					Share.get().param.pvpData.SetRewardId_Ranking( json.GetField ( "pvp_reward_log" ) );
					Share.get().param.pvpData.SetReward_Rankings( json.GetField("pvp_rank_reward") );
					Share.get().param.pvpData.UpdateRanking_Player( PvpData.RANKING_DATA_TYPE.RANK, NetUtility.getFieldInt(json, "rank").ToString());
					_player_rank = int.Parse(Share.get().param.pvpData.GetRanking_Player(PvpData.RANKING_DATA_TYPE.RANK));
					
					ChangeTab((int)TabState.RANKING);
					SetDragPanel(true);
					break;
				default:
					break;
			}
			// Close Server connecting dialog
			_dialog.close(string.Empty);
		}
	}
	
	public void ResponsePointReward()
	{
		RaldanoNetwork network = Share.get ().network;
		
		if (network.getStatus() == 1) {
			JSONObject json = new JSONObject( network.textUTF8() );
			int status = NetUtility.getStatus ( json );
			switch(status) {
				case 0:
					// Clear local data
					Share.get().param.pvpData.RewardDataClear_Point();
					// Set local data
					Share.get().param.pvpData.SetRewardId_Point( json.GetField ( "pvp_reward_log" ) );
					// Point counterpart of the ranking response: it replaces the point rewards,
					// claimed ids and player PvP points, then switches to the point tab.
					Share.get().param.pvpData.SetReward_Points( json.GetField ( "pvp_point_reward" ) );
					Share.get().param.pvpData.UpdateRanking_Player( PvpData.RANKING_DATA_TYPE.PVP_POINT, NetUtility.getFieldInt(json, "pvp_point").ToString());
					_player_point = int.Parse(Share.get().param.pvpData.GetRanking_Player(PvpData.RANKING_DATA_TYPE.PVP_POINT));
					
					ChangeTab ((int)TabState.POINT);
					SetDragPanel(true);
					break;
				default:
					break;
			}
			// Close Server connecting dialog
			_dialog.close(string.Empty);
		}
	}
	
	void RankingCallBack(UIListItem item, int index) {
		// The index is the list row position, and it must be less than _cell.Length, which
		// SetDragPanel set from the same reward count.
		_cell[index] = item.Target.GetComponent<BaseCell>();
		/* call awake manually, because Awake timing is late. */
		_cell[index].awake();
		UnityEngine.Object.Destroy(_cell[index].GetComponent<UIPanel>());	// Clipping false
		
		/* name with index number 
		 * format prefix '0' x8 ex)00000001 
		 */
		_cell[index].name = "cell" + string.Format("_{0:D8}", index);
		// The cast requires every row to carry CellRace_rank_reward. Any other BaseCell type
		// throws an InvalidCastException.
		CellRace_rank_reward rewardCell = ((CellRace_rank_reward)_cell[index]);
		
		/* param pass */
		rewardCell.awake();
		int rewardId   = int.Parse(Share.get().param.pvpData.GetReward_RankingList(index, PvpData.REWARD_R_DATA_TYPE.REWARD_NO));
		int rankFrom   = int.Parse(Share.get().param.pvpData.GetReward_RankingList(index, PvpData.REWARD_R_DATA_TYPE.RANK_FROM));
		int rankTo     = int.Parse(Share.get().param.pvpData.GetReward_RankingList(index, PvpData.REWARD_R_DATA_TYPE.RANK_TO));
		int rewardFever     = int.Parse(Share.get().param.pvpData.GetReward_RankingList(index, PvpData.REWARD_R_DATA_TYPE.FEVER));
		int rewardCrystal   = int.Parse(Share.get().param.pvpData.GetReward_RankingList(index, PvpData.REWARD_R_DATA_TYPE.CRYSTAL));
		int rewardGrade1monster   = int.Parse(Share.get().param.pvpData.GetReward_RankingList(index, PvpData.REWARD_R_DATA_TYPE.GRADE1_MONSTER_CNT));
		int rewardGrade2monster   = int.Parse(Share.get().param.pvpData.GetReward_RankingList(index, PvpData.REWARD_R_DATA_TYPE.GRADE2_MONSTER_CNT));
		int rewardGrade3monster   = int.Parse(Share.get().param.pvpData.GetReward_RankingList(index, PvpData.REWARD_R_DATA_TYPE.GRADE3_MONSTER_CNT));
		int rewardGrade4monster   = int.Parse(Share.get().param.pvpData.GetReward_RankingList(index, PvpData.REWARD_R_DATA_TYPE.GRADE4_MONSTER_CNT));
		bool isRewardClear = Share.get().param.pvpData.CheckClear_RewardRankingId(rewardId);
		
		string rankTitle = string.Empty;
		// Example, where RANK is the localized RANK_REWARD_RANK string. From 1 to 1 gives "1
		// RANK". From 4 to 10 gives "4 RANK - 10 RANK". On the last row, from 51 to anything else
		// gives the open-ended "51 RANK - ".
		if (rankFrom == rankTo) {
			rankTitle = rankFrom.ToString() + " " + Share.get().dataTableManager.GetString("RANK_REWARD_RANK");
		} else if (index == Share.get().param.pvpData.GetReward_RankingCount() - 1) {
			rankTitle = rankFrom.ToString() + " " + Share.get().dataTableManager.GetString("RANK_REWARD_RANK") + " - ";
		} else {
			rankTitle = rankFrom.ToString() + " " + Share.get().dataTableManager.GetString("RANK_REWARD_RANK") + " - " + rankTo.ToString() + " " + Share.get().dataTableManager.GetString("RANK_REWARD_RANK");
		}
		
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.FEVER, rewardFever);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.CRYSTAL, rewardCrystal);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.GRADE1_MONSTER_CNT, rewardGrade1monster);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.GRADE2_MONSTER_CNT, rewardGrade2monster);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.GRADE3_MONSTER_CNT, rewardGrade3monster);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.GRADE4_MONSTER_CNT, rewardGrade4monster);
		rewardCell.SetRewardBox_Title(rankTitle);
		// Stores the reward id rather than the row position. The claim button later reads it back
		// and sends it to the server.
		rewardCell.SetCellIndex(rewardId);
		// The button state depends on the tier range, the cached player rank, whether this id is
		// already claimed and the overall ranking state from pvpData.
		rewardCell.SetRewardButton_ConditionRanking(rankFrom, rankTo, _player_rank, isRewardClear, Share.get().param.pvpData.GetPvpRankingState());
	}
	
	void PointCallBack(UIListItem item, int index) {
		_cell[index] = item.Target.GetComponent<BaseCell>();
		/* call awake manually, because Awake timing is late. */
		_cell[index].awake();
		UnityEngine.Object.Destroy(_cell[index].GetComponent<UIPanel>());	// Clipping false
		
		/* name with index number 
		 * format prefix '0' x8 ex)00000001 
		 */
		_cell[index].name = "cell" + string.Format("_{0:D8}", index);
		CellRace_rank_reward rewardCell = ((CellRace_rank_reward)_cell[index]);
		
		/* param pass */
		rewardCell.awake();
		int rewardId   = int.Parse(Share.get().param.pvpData.GetReward_PointList(index, PvpData.REWARD_P_DATA_TYPE.REWARD_NO));
		// Each field comes from pvpData as a string and goes through int.Parse, so a missing or
		// non-numeric value throws before the cell is filled.
		int pvp_point   = int.Parse(Share.get().param.pvpData.GetReward_PointList(index, PvpData.REWARD_P_DATA_TYPE.PVP_POINT));
		int pvp_ticket   = int.Parse(Share.get().param.pvpData.GetReward_PointList(index, PvpData.REWARD_P_DATA_TYPE.PVP_TICKET));
		int friendly_point = int.Parse(Share.get().param.pvpData.GetReward_PointList(index, PvpData.REWARD_P_DATA_TYPE.FRIENDLY_POINT));
		int rewardCoin  = int.Parse(Share.get().param.pvpData.GetReward_PointList(index, PvpData.REWARD_P_DATA_TYPE.COIN));
		int rewardCrystal   = int.Parse(Share.get().param.pvpData.GetReward_PointList(index, PvpData.REWARD_P_DATA_TYPE.CRYSTAL));
		int rewardGrade1monster   = int.Parse(Share.get().param.pvpData.GetReward_PointList(index, PvpData.REWARD_P_DATA_TYPE.GRADE1_MONSTER_CNT));
		int rewardGrade2monster   = int.Parse(Share.get().param.pvpData.GetReward_PointList(index, PvpData.REWARD_P_DATA_TYPE.GRADE2_MONSTER_CNT));
		int rewardGrade3monster   = int.Parse(Share.get().param.pvpData.GetReward_PointList(index, PvpData.REWARD_P_DATA_TYPE.GRADE3_MONSTER_CNT));
		int rewardGrade4monster   = int.Parse(Share.get().param.pvpData.GetReward_PointList(index, PvpData.REWARD_P_DATA_TYPE.GRADE4_MONSTER_CNT));
		bool isRewardClear = Share.get().param.pvpData.CheckClear_RewardPointId(rewardId);

		// The title is the localized RANK_REWARD_POINT_TITLE string, formatted with this tier's
		// required PvP points.
		string pointTitle = Share.get ().dataTableManager.GetString ("RANK_REWARD_POINT_TITLE", pvp_point.ToString ());

		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.PVP_TICKET, pvp_ticket);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.FRIENDLY_POINT, friendly_point);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.COIN, rewardCoin);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.CRYSTAL, rewardCrystal);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.GRADE1_MONSTER_CNT, rewardGrade1monster);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.GRADE2_MONSTER_CNT, rewardGrade2monster);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.GRADE3_MONSTER_CNT, rewardGrade3monster);
		rewardCell.SetRewardBox_Item(CellRace_rank_reward.ICON_TYPE.GRADE4_MONSTER_CNT, rewardGrade4monster);
		rewardCell.SetRewardBox_Title(pointTitle);
		rewardCell.SetCellIndex(rewardId);
		// The point tier is judged against the cached player points and the claimed flag only,
		// with no range.
		rewardCell.SetRewardButton_ConditionPoint(pvp_point, _player_point, isRewardClear);
	}
	
	public void ButtonRewardRanking(GameObject obj) {
		int cell_index = 0;
		/* Request clear ranking reward */
		if (_currentTab == TabState.RANKING) {
			// An existing dialog is reused rather than created again.
			if (_dialog == null) {
				_dialog = Utility.dialog();
			}
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
			// The button's parent must be the reward cell. GetCellIndex returns the reward id set
			// in the row callback, not the list position.
			cell_index = obj.transform.parent.GetComponent<CellRace_rank_reward>().GetCellIndex();
			NetUtility.sendPvpRewardClearRanking(base.gameObject, "ResponseRewardClearRanking", cell_index);
		} else if (_currentTab == TabState.POINT) {
			if (_dialog == null) {
				_dialog = Utility.dialog();
			}
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
			cell_index = obj.transform.parent.GetComponent<CellRace_rank_reward>().GetCellIndex();
			NetUtility.sendPvpRewardClearPoint(base.gameObject, "ResponseRewardClearPoint", cell_index);
		} else {
		}
	}
	
	void ResponseRewardClearRanking() {
		
		RaldanoNetwork network = Share.get ().network;
		if (network.getStatus() == 1) {
			JSONObject json = new JSONObject( network.textUTF8() );
			int status = NetUtility.getStatus ( json );
			// The dialog is closed before the status switch, so every status closes it. A network
			// status other than 1 leaves it open.
			_dialog.close(string.Empty);
			switch ( status ) {
			case 0:
				/* set state member */
				Share.get().param.pvpData.SetRewardId_Ranking( json.GetField ( "reward_log" ) );
				// On success only the claimed-id list is replaced. The list is then rebuilt
				// without resetting the scroll, so each row recomputes its button state.
				SetDragPanel(false);
				break;
			// Statuses 12, 18 and 3 take no action, the same as the default branch, so the list
			// keeps its old state.
			case 12:
				/* already get reward */
				break;
			case 18:
				/* Task player Rank fault */
				break;
			case 3:
				/* param error */
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Point counterpart of ResponseRewardClearRanking. It stores the returned claimed ids for the
	/// point tab and refreshes the list in place on status 0.
	/// </summary>
	void ResponseRewardClearPoint() {
		
		RaldanoNetwork network = Share.get ().network;
		if (network.getStatus() == 1) {
			JSONObject json = new JSONObject( network.textUTF8() );
			int status = NetUtility.getStatus ( json );
			_dialog.close(string.Empty);
			switch ( status ) {
			case 0:
				/* set state member */
				Share.get().param.pvpData.SetRewardId_Point( json.GetField ( "reward_log" ) );
				SetDragPanel(false);
				break;
			case 12:
				/* already get reward */
				break;
			case 18:
				/* Task player Point fault */
				break;
			case 3:
				/* param error */
				break;
			default:
				break;
			}
		}
	}

	public void ButtonRewardPoint()
	{
	}
}
