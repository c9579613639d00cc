/*
 * Shows the fever stages fetched from the server and lets the player spend fever keys to enter
 * one. init opens a connecting dialog, turns off input on the page, the footer and the race
 * buttons, and sends the stage request. ResponseGetFeverStage fills _stageList and calls
 * InitFeverMenu, which sizes _cell and gives the count to the drag panel; the panel then calls
 * DragPanelCallBack to fill each cell from _stageList at the same index. A tapped cell's index
 * goes into _selectFeverIndex, and a confirm dialog leads to StartFever and ResponseFeverStart,
 * which loads the fever scene on success.
 */
using UnityEngine;

public class MenuRace_rank_fever : BasePage
{
	/// <summary>
	/// One stage entry parsed from the server. _use_key is compared with the user's fever key count
	/// before entry and is sent with the start request. _time and _speed are handed to the cell for
	/// display.
	/// </summary>
	public class FeverStageInfo
	{
		public int _index;
		public int _use_key;
		public int _time;
		public int _speed;

		public FeverStageInfo()
		{
		}

		public void Clear()
		{
			_index = 0;
			_use_key = 0;
			_time = 0;
			_speed = 0;
		}
	}

	/// <summary>
	/// One slot per stage, allocated in InitFeverMenu and filled by DragPanelCallBack as the panel
	/// binds items. Both use the same index as _stageList, so the length must equal
	/// _stageList.Count.
	/// </summary>
	private BaseCell[] _cell;
	private Scroll _scroll;
	private GameObject _win0;
	private UIGrid _grid;
	private UIDraggablePanel2 _dragPanel;
	private UIDraggablePanel2.ChangeIndexDelegate _dragPanelCallBack;
	
	private Dialog _dialog;
	/// <summary>
	/// Frame step for Update: 1 after InitFeverMenu, 2 on the next frame, then -1 once the scroll
	/// has been set up again. Awake and exit put it back to 0, which leaves Update idle.
	/// </summary>
	private int _init;
	/// <summary>
	/// Position in _stageList of the cell tapped last. ButtonFeverList sets it before any confirm
	/// dialog opens, and StartFever reads it to send that stage's key cost.
	/// </summary>
	private int _selectFeverIndex;

	private System.Collections.Generic.List<FeverStageInfo> _stageList = new System.Collections.Generic.List<FeverStageInfo>();

	public MenuRace_rank_fever()
	{
	}

	void Awake()
	{
		UIScrollBar scrollBar = (UIScrollBar)null;
		// Finds children by object name. List, grid and win0 must exist here, because the lines
		// after the loop use them without checks.
		foreach (Transform t in base.gameObject.GetComponentsInChildren<Transform>())
		{
			switch (t.name)
			{
			case "List":
				this._scroll = t.gameObject.GetComponent<Scroll>();
				this._dragPanel = t.gameObject.GetComponent<UIDraggablePanel2>();
				break;
			case "grid":
				this._grid = t.gameObject.GetComponent<UIGrid>();
				break;
			case "Scroll Bar":
				scrollBar = t.gameObject.GetComponent<UIScrollBar>();
				break;
			case "win0":
				this._win0 = t.gameObject;
				break;
			}
		}
		this._scroll.attachComponent(this._grid, scrollBar);
		this._cell = (BaseCell[])null;
		this._init = 0;
		// win0 starts hidden. InitFeverMenu shows it only while it sets up the panel and grid,
		// then hides it again.
		RaldanoNGUIUtility.setActive(this._win0, false);
		this._dialog = Utility.dialog();
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// Moves 1 to 2 on one frame and runs the scroll init and reposition on the next. The
		// scroll is therefore set up a frame after InitFeverMenu laid out the grid, and -1 stops
		// any further work.
		if (this._init == 1)
		{
			this._init++;
		}
		else if (this._init == 2)
		{
			this._scroll.init();
			this._scroll.reposition();
			this._init = -1;
		}
	}
	
	/// <summary>
	/// Input stays off until a response handler's dialog callback turns it back on. The stage list
	/// arrives in ResponseGetFeverStage, which is named here by string.
	/// </summary>
	public override void init()
	{
		this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
		RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, false);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
		Utility.race().setButtonCollider(false);

		NetUtility.sendGetFeverStage(base.gameObject, "ResponseGetFeverStage");
	}
	
	public override void didInit()
	{
	}
	
	public override void exit()
	{
		this._init = 0;
	}

	/// <summary>
	/// Clears the old cells and the key label and rebuilds them from _stageList. The array, the
	/// panel and the grid are set up only when there is at least one stage, so 3 stages give a
	/// 3-slot _cell and panel Init(3, ...). _init is set to 1 even for zero stages, so Update still
	/// runs the scroll setup.
	/// </summary>
	private void InitFeverMenu(bool isResetPos)
	{
		int num_cell = 0;
		
		this._scroll.init();
		Utility.removeCell(ref this._cell);

		SetCurrentFeverKey ();

		num_cell = this._stageList.Count;
		if (num_cell > 0)
		{
			this._cell = new BaseCell[num_cell];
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
		this._init = 1; 
	}

	private void SetCurrentFeverKey()
	{
		// Shows the user's current fever key count. The Window_FeverKey/Label_FeverKey child path
		// must exist under this page.
		string key = Share.get().param.user.feverKey.ToString();
		UILabel labelCurrentFeverKey = base.gameObject.transform.FindChild ("Window_FeverKey").FindChild ("Label_FeverKey").GetComponent<UILabel> ();
		labelCurrentFeverKey.text = key;
	}

	/// <summary>
	/// Called by the drag panel with a list item and its index. It stores the item's BaseCell in
	/// that slot and names it cell_ plus the index padded to eight digits, so index 7 gives
	/// cell_00000007. It then copies speed, time and key cost from _stageList[index]. The cast
	/// requires the item to carry a CellRace_rank_fever.
	/// </summary>
	private void DragPanelCallBack(UIListItem item, int index)
	{
		this._cell[index] = item.Target.GetComponent<BaseCell>();
		this._cell[index].awake();
		this._cell[index].name = "cell" + string.Format("_{0:D8}", (object)index);
		
		CellRace_rank_fever cell = (CellRace_rank_fever)this._cell[index];
		cell.awake();
		// Stage numbers use the zero-based list position, not the server's fever_id.
		cell.SetStageName("Fever Stage No." + index.ToString());
		cell.SetCellIndex(index);
		cell.SetStageSpeed(this._stageList [index]._speed);
		cell.SetStageTime(this._stageList [index]._time);
		cell.SetUseFeverKey(this._stageList [index]._use_key);
	}

	/// <summary>
	/// Entry is allowed when the cost is no more than the held keys. With a cost of 3, holding 3
	/// keys asks for confirmation and holding 2 keys shows the shortage warning. Input is turned
	/// off first, and the callbacks of both dialogs turn it back on.
	/// </summary>
	public void ButtonFeverList(GameObject obj)
	{
		this._selectFeverIndex = obj.transform.GetComponent<CellRace_rank_fever>().GetCellIndex();

		RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, false);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
		Utility.race().setButtonCollider(false);

		if (this._stageList [this._selectFeverIndex]._use_key <= Share.get().param.user.feverKey) {
			string msg = Share.get ().dataTableManager.GetString ("FEVER_KEY_USE", this._stageList [this._selectFeverIndex]._use_key.ToString());
			_dialog.open(string.Empty, msg, base.gameObject, "ButtonFeverListOrder", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
		} else {
			_dialog.open("WARNING", Share.get().dataTableManager.GetString("FEVER_KEY_NOTENOUGH"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
		}
	}

	/// <summary>
	/// OK and cancel both give input back. Only OK goes on to StartFever; cancel closes the dialog.
	/// </summary>
	public void ButtonFeverListOrder(GameObject obj)
	{
		if (this._dialog.isOK(obj))
		{
			RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
			Utility.race().setButtonCollider(true);

			this.StartFever();
		}
		else
		{
			RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
			Utility.race().setButtonCollider(true);
			
			this._dialog.close(string.Empty);
		}
	}

	/// <summary>
	/// Sends the selected stage's key cost, and ResponseFeverStart handles the reply. The
	/// level-start tracking call is made only for login type 3.
	/// </summary>
	public void StartFever()
	{
		this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
		
		NetUtility.sendFeverStart(base.gameObject, "ResponseFeverStart", this._stageList [this._selectFeverIndex]._use_key);

		if( Share.get().save.loginType == 3 )
		{
			GTokenAnalytics.levelStartTracking("Fever_stage", 0);			
		}
	}

	/// <summary>
	/// Callback for the warning dialogs and the connecting dialog. On OK it gives input back and
	/// closes. Any other button does nothing, so the dialog stays open.
	/// </summary>
	public void dialogButton(GameObject obj)
	{
		if (this._dialog.isOK(obj))
		{
			RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
			Utility.race().setButtonCollider(true);

			this._dialog.close(string.Empty);
		}
		else
		{
		}
	}

	/// <summary>
	/// Closes the network error dialog and gives input back.
	/// </summary>
	public void ButtonResponseDefault(GameObject obj)
	{
		RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
		Utility.race().setButtonCollider(true);

		this._dialog.close(string.Empty);
	}

	// 서버 피버에 입장하기 전에 피버스테이지에 대한 정보를 서버로부터 불러온다.
	public void ResponseGetFeverStage()
	{
		// Works only when the network status is 1. Any other value leaves the connecting dialog
		// open and input off. On status 0 it rebuilds _stageList from the fever_stage array and
		// calls InitFeverMenu(true), which also resets the scroll position. Codes 13, 18 and the
		// default case each show a dialog whose callback gives input back.
		RaldanoNetwork network = Share.get().network;
		if (network.getStatus() == 1)
		{
			JSONObject jSONObject = new JSONObject(network.textUTF8());
			int status = NetUtility.getStatus(jSONObject);

			this._dialog.close(string.Empty);

			switch (status)
			{
			case 0:
				RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
				Utility.race().setButtonCollider(true);

				this._stageList.Clear();

				JSONObject list = jSONObject.GetField("fever_stage");
				if (list != null)
				{
					foreach (JSONObject j in list.list)
					{
						// JSON null elements are skipped, so list positions, and therefore stage
						// numbers, count only the real entries.
						if (j.ToString() == "null")
						{
							continue;
						}
						FeverStageInfo stage = new FeverStageInfo();
						stage.Clear();

						stage._index = NetUtility.getFieldInt(j, "fever_id");
						stage._use_key = NetUtility.getFieldInt(j, "fever_ticket");
						stage._time = NetUtility.getFieldInt(j, "time") ;
						stage._speed = NetUtility.getFieldInt(j, "speed");

						this._stageList.Add(stage);
					}
				}

				InitFeverMenu(true);

				break;
			case 13:
			{
				_dialog.open("(code)Warning", Share.get().dataTableManager.GetString("FEVER_KEY_NOTENOUGH"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				break;
			}
			case 18:
				_dialog.open("(code)Warning", Share.get().dataTableManager.GetString("FEVER_OPEN_YET"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				break;
			default:
				string title = Share.get ().dataTableManager.GetString ("NET_title");
				string msg = Share.get ().dataTableManager.GetString ("NET_error") + "\n[staus : " + status.ToString () + "]";
				_dialog.open (title, msg, base.gameObject, "ButtonResponseDefault", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_011);
				break;
			}
		}
		else {
		}
	}

	/// <summary>
	/// On status 0 it stores the key count returned by the server, clears the fever data and fills
	/// it from fever_info, then switches to the FeverGame scene. Input is not turned back on along
	/// this path.
	/// </summary>
	public void ResponseFeverStart()
	{
		RaldanoNetwork network = Share.get().network;
		if (network.getStatus() == 1)
		{
			JSONObject jSONObject = new JSONObject(network.textUTF8());
			int status = NetUtility.getStatus(jSONObject);
			
			this._dialog.close(string.Empty);
			
			switch (status)
			{
			case 0:
			{
				// The server's count replaces the local value; the cost is not subtracted here.
				Share.get().param.user.feverKey = NetUtility.getFieldInt(jSONObject, "fever");

				Share.get().param.pvpData.FeverDataClear ();
				Share.get ().param.pvpData.SetFever_Player (jSONObject.GetField ("fever_info"));

				Share.get().sceneManager.SetScene("FeverGame");
				break;
			}
			case 13:
			{
				_dialog.open("(code)Warning", Share.get().dataTableManager.GetString("FEVER_KEY_NOTENOUGH"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				break;
			}
			case 18:
				_dialog.open("(code)Warning", Share.get().dataTableManager.GetString("FEVER_OPEN_YET"), base.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				break;
			default:
				string title = Share.get ().dataTableManager.GetString ("NET_title");
				string msg = Share.get ().dataTableManager.GetString ("NET_error") + "\n[staus : " + status.ToString () + "]";
				_dialog.open (title, msg, base.gameObject, "ButtonResponseDefault", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_011);
				break;
			}
		}
		else {
		}
	}
}
