/*
 * Shows the rewards for the user's current rank next to those for the next rank, both read from
 * the user level table. open takes the rank, looks up both table rows, and then sets icon sprites,
 * the rank captions and the amounts on the two menu objects before scaling in. The menu objects
 * are public fields assigned from outside this class. Closing works like the other dialogs: a
 * tween, then closed hides the dialog and calls the delegate.
 */
using UnityEngine;

public class DialogRankUpReward : BaseDialog
{
    /// <summary>
    /// Set in open, and read by the SetIcon, SetText and SetValue methods that open calls.
    /// </summary>
    private USER_LV_DATA _currentTable = null;
    private USER_LV_DATA _nextTable = null;
    public GameObject _menuCurrentReward = null;  // 現在の報酬メニュー
    public GameObject _menuNextReward = null;     // 次の報酬メニュー

    // 動的変数を作れなかったので仮で用意
    private string[] _iconNameTable = new string[4] { "none" , "LoginGold" , "LoginFP" , "LoginCrystal" };

	/// <summary>
	/// Unlike the other dialogs, nothing is looked up by name here. The children are found through
	/// the menu fields when the dialog is shown.
	/// </summary>
	void Awake()
    {
		awake(gameObject);

		RaldanoHelper.setActive(gameObject, false);
	}


	// 表示開始
    public void open(string name, string message, GameObject delegateObj, string methodName)
	{
		setOpenLite(gameObject, delegateObj, methodName);
		
        // ユーザー情報から必要情報取ってテーブルセット
        int index = Share.get().param.user.rank;
        // The next rank is capped at 100. At rank 100 both rows come from index 100, so both menus
        // show the same rewards.
        int nextIndex = (Share.get().param.user.rank + 1) > 100 ? 100 : (Share.get().param.user.rank + 1);

        _currentTable = Share.get().dataTableManager.userLvTable[index];

        _nextTable = Share.get().dataTableManager.userLvTable[nextIndex];

        // These must run after both table rows are set above, because each one reads them.
        SetIcon(); // アイコンセット
        SetText(); // テキストセット
        SetValue(); // 数量セット
		
		startScale(0.5f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1f, 1f, 1f), UITweener.Method.BounceIn, gameObject, "opened");
	}
	
	// 開いたあとに呼び出される
	public void opened()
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
	
	public void closed()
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
    /// Maps a reward type to a sprite name. Type 0 gives "none", 3 gives "LoginCrystal", and any
    /// value outside 0 to 3 gives an empty string.
    /// </summary>
    public string GetIconName( int index )
    {
        if ( index < 0 || index >= _iconNameTable.Length )
        {
            return string.Empty;
        }

        return _iconNameTable[index];
    }

    /// <summary>
    /// The sprites are set first, and then each icon is rescaled to a height of 80 while keeping
    /// its aspect ratio.
    /// </summary>
    public void SetIcon()
    {
        float width = 0;
        float height = 0;
        float standardSize = 80.0f; // 指定サイズ

        // アイコンオブジェクトを取得
        Transform currentObject1 = _menuCurrentReward.transform.FindChild("itemicon1");
        Transform currentObject2 = _menuCurrentReward.transform.FindChild("itemicon2");
        Transform nextObject1 = _menuNextReward.transform.FindChild("itemicon1");
        Transform nextObject2 = _menuNextReward.transform.FindChild("itemicon2");

        // アイコンファイル情報をセット
        currentObject1.GetComponent<UISprite>().spriteName = GetIconName(_currentTable.RewardType1);
        currentObject2.GetComponent<UISprite>().spriteName = GetIconName(_currentTable.RewardType2);
        nextObject1.GetComponent<UISprite>().spriteName = GetIconName(_nextTable.RewardType1);
        nextObject2.GetComponent<UISprite>().spriteName = GetIconName(_nextTable.RewardType2);

        // 現在の各サイズ取得
        width = currentObject1.localScale.x / currentObject1.localScale.y;
        height = currentObject2.localScale.x / currentObject2.localScale.y;
        // アイコンサイズ調整
        currentObject1.localScale = new Vector3(width * standardSize, standardSize, currentObject1.localScale.z);
        currentObject2.localScale = new Vector3(height * standardSize, standardSize, currentObject2.localScale.z);

        // 現在の各サイズ取得
        width = nextObject1.localScale.x / nextObject1.localScale.y;
        height = nextObject2.localScale.x / nextObject2.localScale.y;
        // アイコンサイズ調整
        nextObject1.localScale = new Vector3(width * standardSize, standardSize, nextObject1.localScale.z);
        nextObject2.localScale = new Vector3(height * standardSize, standardSize, nextObject2.localScale.z);
    }

    public void SetText()
    {
        // The next caption uses rank plus one directly, without the cap applied in open.
        _menuCurrentReward.transform.FindChild("label_levelup").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString( "lvup_msg_01", Share.get().param.user.rank.ToString());
        _menuNextReward.transform.FindChild("label_levelup").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString( "lvup_msg_02", (Share.get().param.user.rank + 1).ToString()); // 次のランク
    }

    public void SetValue()
    {
        _menuCurrentReward.transform.FindChild("label_itemValue1").GetComponent<UILabel>().text = _currentTable.RewardQty1.ToString();
        _menuCurrentReward.transform.FindChild("label_itemValue2").GetComponent<UILabel>().text = _currentTable.RewardQty2.ToString();
        _menuNextReward.transform.FindChild("label_itemValue1").GetComponent<UILabel>().text = _nextTable.RewardQty1.ToString();
        _menuNextReward.transform.FindChild("label_itemValue2").GetComponent<UILabel>().text = _nextTable.RewardQty2.ToString();
    }

}
