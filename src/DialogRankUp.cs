/*
 * Shows a rank-up dialog with four pairs of numbers: cost, friend, race point and rank. Awake
 * binds eight number fonts by child name, sets the localized title, message and section labels,
 * and hides the dialog. Callers open it and fill each pair with the set methods. The close path
 * matches the other dialogs: a shrink tween, then closed hides it and calls the delegate.
 */
using UnityEngine;

// ランクアップダイアログの中身

public class DialogRankUp : BaseDialog
{
    NumberFont cost0Num;
    NumberFont cost1Num;
    NumberFont friend0Num;
    NumberFont friend1Num;
    NumberFont racePoint0Num;
    NumberFont racePoint1Num;
    NumberFont rank0Num;
    NumberFont rank1Num;

	void Awake()
	{
		awake(gameObject);

        string sName = null;
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();		// 自分含めた子供を取得
		
		// Each name must match exactly. A missing child leaves its field null, and the matching
		// set call would then throw.
		foreach (Transform child in children)										// 子供からそれぞれコンポーネント取得
        {
            sName = child.name;

            switch (sName)															// 子供か親の名前
            {
                case "num_cost0":
					cost0Num = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_cost1":
					cost1Num = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_fri0":
					friend0Num = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_fri1":
					friend1Num = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_rp0":
					racePoint0Num = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_rp1":
					racePoint1Num = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_rank0":
					rank0Num = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_rank1":
					rank1Num = child.gameObject.GetComponent<NumberFont>();
	                break;
			}
		}
		
		// dialog_nico_01に参照を探しに行くが親を参照しているのでこれで持ってこれる
		// 言語を取得しテキストを変える
		_title.text = Share.get().dataTableManager.GetString("DLG_rankup_01");
		// _title and _message come from the base setup in awake above, so that call must run
		// first.
		_message.text = Share.get().dataTableManager.GetString("DLG_rankup_02");


        // テキストを変える
        InitText_DialogRankUp();
        
        
		RaldanoHelper.setActive(gameObject, false);
	}


	// 表示開始
    public void open(string name, string message, GameObject delegateObj, string methodName)
	{
		// The name and message arguments are ignored. The texts were already set in Awake.
		setOpenLite(gameObject, delegateObj, methodName);
		
		startScale(0.5f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1f, 1f, 1f), UITweener.Method.BounceIn, gameObject, "opened");
	}
	
	// 開いたあとに呼び出される
	void opened()
	{
	}

	// 閉じる
    public void close(string methodName = "")
	{
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);							// ダイアログ配下のBoxColliderを全部false
		startScale(0.5f, new Vector3(1, 1, 1), new Vector3(0.001f, 0.001f, 1), UITweener.Method.EaseInOut, gameObject, "closed");
		_closeMethodName = methodName;
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);						// キャンセルSE
	}
	
	/// <summary>
	/// The delegate is called only when close was given a non-empty method name.
	/// </summary>
	void closed()
	{
		_closed = true;
		_open = false;
		RaldanoHelper.setActive(gameObject, false);
		if (delegateObj != null && _closeMethodName.Length != 0)
		{
			delegateObj.SendMessage(_closeMethodName);
		}
        Utility.dialogBg(false);
	}

    /// <summary>
    /// v0 goes to the font whose name ends in 0, and v1 to the one ending in 1. The other set
    /// methods follow the same pattern.
    /// </summary>
    public void setCost(int v0, int v1)
    {
        cost0Num.SetValue(v0);
        cost1Num.SetValue(v1);
    }

    public void setFriend(int v0, int v1)
    {
        friend0Num.SetValue(v0);
        friend1Num.SetValue(v1);
    }

    public void setRacePoint(int v0, int v1)
    {
        racePoint0Num.SetValue(v0);
        racePoint1Num.SetValue(v1);
    }

    public void setRank(int v0, int v1)
    {
        rank0Num.SetValue(v0);
        rank1Num.SetValue(v1);
    }

	private void InitText_DialogRankUp()
	{
		
		// Each section label is found under its group object, so these paths depend on the
		// dialog's hierarchy.
		gameObject.transform.FindChild ( PATH_Label_ok ).GetComponent<UILabel> ().text = Share.get().dataTableManager.GetString("DIA_btn_text02");																																//「OK」
		gameObject.transform.FindChild ( "cost" ).FindChild ( "_text_Label" ).GetComponent<UILabel> ().text = Share.get().dataTableManager.GetString("RESULT_dia_01");				//「クリスタル」
		gameObject.transform.FindChild ( "friend" ).FindChild ( "_text_Label" ).GetComponent<UILabel> ().text = Share.get().dataTableManager.GetString("RESULT_dia_03");				//「フレンド上限」
		gameObject.transform.FindChild ( "rank" ).FindChild ( "_text_Label" ).GetComponent<UILabel> ().text = Share.get().dataTableManager.GetString("RESULT_dia_00");					//「現在のランク」
		gameObject.transform.FindChild ( "rp" ).FindChild ( "_text_Label" ).GetComponent<UILabel> ().text = Share.get().dataTableManager.GetString("RESULT_dia_02");						//「最大RP上限」
	}	
}
