/*
 * Fills in a monster detail dialog with its number, name, image, skill, stats, rarity, type and
 * attribute. Awake binds labels, number fonts and three groups of child transforms by child name,
 * then hides the dialog. Callers open it and then use the set methods to fill it. close starts a
 * shrink tween whose end calls closed, which hides the dialog, sends the stored method name to the
 * delegate and turns off the background.
 */
using UnityEngine;

public class DialogMonster : BaseDialog
{
    UILabel _skillName;
    UILabel _skillText;
    UILabel _coinText;
    UILabel _monsterName;
    UILabel _monsterNo;
    UILabel _monsterType;
	NumberFont _cost;
	NumberFont _life;
	NumberFont _level;
	NumberFont _levelMax;
	NumberFont _speed;
    UITexture _monster;
    /// <summary>
    /// Each array holds the named group object plus all of its descendants, because
    /// GetComponentsInChildren includes the object itself. The set methods skip that root entry by
    /// name.
    /// </summary>
    Transform[] _rarity;
    Transform[] _bk;
    Transform[] _mark;

	void Awake()
	{
		// The base setup runs before the child search below.
		awake(gameObject);

        string sName = null;
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();		// 自分含めた子供を取得
		
		// Every child is checked, so if two children share a name, the last one found wins.
		foreach (Transform child in children)										// 子供からそれぞれコンポーネント取得
        {
            sName = child.name;

            switch (sName)															// 子供か親の名前
            {
                case "skill_name":
                    _skillName = child.gameObject.GetComponent<UILabel>();
	                break;
                case "skill_text":
                    _skillText = child.gameObject.GetComponent<UILabel>();
	                break;
                case "skillMedal_text":
                    _coinText = child.gameObject.GetComponent<UILabel>();
	                break;
                case "monster_name":
                    _monsterName = child.gameObject.GetComponent<UILabel>();
	                break;
                case "monster_no":
                    _monsterNo = child.gameObject.GetComponent<UILabel>();
	                break;
                case "monster_type":
                    _monsterType = child.gameObject.GetComponent<UILabel>();
	                break;
                case "num_cost":
                    _cost = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_LIFE":
                    _life = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_LV":
                    _level = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_MAXLV":
                    _levelMax = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "num_SPEED":
                    _speed = child.gameObject.GetComponent<NumberFont>();
	                break;
                case "monster":
                    _monster = child.gameObject.GetComponent<UITexture>();
	                break;
                case "rare":
                    _rarity = child.gameObject.GetComponentsInChildren<Transform>();
	                break;
                case "bk":
                    _bk = child.gameObject.GetComponentsInChildren<Transform>();
	                break;
                case "mark":
                    _mark = child.gameObject.GetComponentsInChildren<Transform>();
	                break;
			}
		}

        _origin.ok = _origin.cancel;

        // The dialog starts hidden. open is expected to show it again.
        RaldanoHelper.setActive(gameObject, false);
	}


	// 表示開始
    public void open(string name, string message, GameObject delegateObj, string methodName)
	{
		// The name and message arguments are not read here. The content comes from the separate
		// set calls.
		setOpenLite(gameObject, delegateObj, methodName);
		
		startScale(0.5f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1.1f, 1.1f, 1f), UITweener.Method.BounceIn, gameObject, "opened");
	}
	
	// 開いたあとに呼び出される
	void opened()
	{
	}

	// 閉じる
    public void close(string methodName = "")
	{
		// The method name is stored here and used only in closed, after the shrink tween ends.
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);							// ダイアログ配下のBoxColliderを全部false
		startScale(0.5f, new Vector3(1, 1, 1), new Vector3(0.001f, 0.001f, 1), UITweener.Method.EaseInOut, gameObject, "closed");
		_closeMethodName = methodName;
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);						// キャンセルSE
	}
	
	/// <summary>
	/// The flags are updated before the callback, so a delegate that checks them sees the dialog as
	/// closed. An empty name skips the SendMessage call.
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
    /// Example: no 12 shows "No.12", and the same number selects the texture.
    /// </summary>
    public void setMonster(int no, string name)
    {
        _monsterNo.text = "No." + no;
        _monsterName.text = name;
        Utility.setMonsterTexture(_monster, no);
    }

    public void setSkill(string name, string text, string coin)
    {
        _skillName.text = name;
        _skillText.text = text;
        _coinText.text = coin;
    }

    public void setCost(int cost)
    {
        _cost.SetValue(cost);
    }

    public void setLevel(int level)
    {
        _level.SetValue(level);
    }

    public void setLevelMax(int levelMax)
    {
        _levelMax.SetValue(levelMax);
    }

    public void setSpeed(int speed)
    {
        _speed.SetValue(speed);
    }

    public void setLife(int life)
    {
        _life.SetValue(life);
    }

    /// <summary>
    /// Each star child is turned on or off by the number in the last two characters of its name.
    /// Example: with rarity 3, the value becomes 2, so children ending 00 to 02 show and ones
    /// ending 03 or higher hide. A child whose name does not end in two digits makes int.Parse
    /// throw.
    /// </summary>
    public void setRarity(int rarity)
    {
        rarity--; // 0ベースにする
        for (int i = 0; i < _rarity.Length; i++)
        {
            if (_rarity[i].name == "rare")
            {
                continue;
            }
            if (int.Parse(_rarity[i].name.Substring(_rarity[i].name.Length - 2)) > rarity)
            {
                _rarity[i].gameObject.SetActive(false);
            }
            else
            {
                _rarity[i].gameObject.SetActive(true);
            }
        }
    }

    public void setType(int typeNo)
    {
        string type = string.Empty;

        // Only 1 to 9 have a key. Any other value leaves the label empty.
        switch (typeNo)
        {
            case 1 : type = Share.get().dataTableManager.GetString("MONSTER_TYPE01"); break;
            case 2 : type = Share.get().dataTableManager.GetString("MONSTER_TYPE02"); break;
            case 3 : type = Share.get().dataTableManager.GetString("MONSTER_TYPE03"); break;
            case 4 : type = Share.get().dataTableManager.GetString("MONSTER_TYPE04"); break;
            case 5 : type = Share.get().dataTableManager.GetString("MONSTER_TYPE05"); break;
            case 6 : type = Share.get().dataTableManager.GetString("MONSTER_TYPE06"); break;
            case 7 : type = Share.get().dataTableManager.GetString("MONSTER_TYPE07"); break;
            case 8 : type = Share.get().dataTableManager.GetString("MONSTER_TYPE08"); break;
            case 9 : type = Share.get().dataTableManager.GetString("MONSTER_TYPE09"); break;
        }

        _monsterType.text = type;
    }

    /// <summary>
    /// Shows only the background and mark matching the attribute after subtracting one. Example:
    /// attribute 3 shows _bk02 and _mark2. The bk pattern pads a zero, so it only matches
    /// single-digit values; the mark pattern does not.
    /// </summary>
    public void setAttribute(int attrivuteNo)
    {
        attrivuteNo--;
        for (int i = 0; i < _bk.Length; i++)
        {
            if (_bk[i].name == "bk")
            {
                continue;
            }
            if (_bk[i].name == "_bk0" + attrivuteNo)
            {
                _bk[i].gameObject.SetActive(true);
            }
            else
            {
                _bk[i].gameObject.SetActive(false);
            }
        }

        // The same rule is applied to the mark group, skipping its root.
        for (int i = 0; i < _mark.Length; i++)
        {
            if (_mark[i].name == "mark")
            {
                continue;
            }
            if (_mark[i].name == "_mark" + attrivuteNo)
            {
                _mark[i].gameObject.SetActive(true);
            }
            else
            {
                _mark[i].gameObject.SetActive(false);
            }
        }
    }
}
