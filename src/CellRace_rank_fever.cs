/*
 * A fever-stage ranking cell. Awake binds its labels and the key window by child name, then fills
 * the fixed captions from the data table. Setters write the stage name, time, speed and key count
 * into the labels. The cell also keeps an index for callers.
 */
using UnityEngine;

public class CellRace_rank_fever : BaseCell 
{
	private UILabel 		_stageName;
	private UILabel 		_stageSpeed;
	private UILabel 		_stageTime;
	private UILabel 		_stageUseKey;
	private	UILabel			_constSpeed;
	private	UILabel			_constTime;
	private GameObject		_windowKey;

	private int				_cellIndex;


	void Awake() 
	{
		foreach(Transform child in gameObject.GetComponentsInChildren<Transform>()) 
		{
			switch(child.name) 
			{

			case "Label_StageName":
				_stageName = child.gameObject.GetComponent<UILabel>();
				break;
			case "Label_SpeedDesc":
				_stageSpeed = child.gameObject.GetComponent<UILabel>();
				break;
			case "Label_TimeDesc":
				_stageTime = child.gameObject.GetComponent<UILabel>();
				break;
			case "Label_ConstSpeed":
				_constSpeed= child.gameObject.GetComponent<UILabel>();
				break;
			case "Label_ConstTime":
				_constTime= child.gameObject.GetComponent<UILabel>();
				break;	
			case "Window_Key":
				_windowKey = child.gameObject;
				// The key-count label is found under the key window, so the window must hold a
				// child named Label_KeyCount.
				_stageUseKey = _windowKey.transform.FindChild("Label_KeyCount").GetComponent<UILabel>();
				break;
			}
		}
		// Called after the loop, so the const labels are already bound.
		InitConstText();
	}


	/// <summary>
	/// 定数ラベル初期化
	/// </summary>
	private void InitConstText()
	{
		_constSpeed.text = Share.get().dataTableManager.GetString("FEVER_LIST_CONST_SPEED");
		_constTime.text = Share.get().dataTableManager.GetString("FEVER_LIST_CONST_TIME");
		_constTime.text = Share.get().dataTableManager.GetString("FEVER_LIMIT_TIME");

	}

	void Start() 
	{
		
	}


	void Update() 
	{
	}

	public void SetCellIndex(int setIndex)
	{
		// Stored only for callers to read back through GetCellIndex.
		_cellIndex = setIndex;
	}

	public void SetStageName(string stageName)
	{
		_stageName.text = stageName;
	}

	public void SetStageTime(int time)
	{
		_stageTime.text = time.ToString();
	} 

	public void SetStageSpeed(int speed)
	{
		// speed is divided by 30 and formatted with two decimals. For example, 45 gives 1.50. That
		// text is passed with the fixed "1" into the FEVER_LIST_SPEED string.
		float syukusyo = (float)speed/30f;

		string ten = "1";

		string str_speed = syukusyo.ToString("N2"); //四捨五入小数点以下2桁指定
		
		_stageSpeed.text = Share.get().dataTableManager.GetString("FEVER_LIST_SPEED", ten,str_speed);
	}

	public void SetUseFeverKey (int keyCount)
	{
		_stageUseKey.text = keyCount.ToString();
	}

	public int GetCellIndex()
	{
		return _cellIndex;
	}


}
