/*
 * Clear-bonus result dialog showing three reward rows and three stars. Awake runs the base awake,
 * maps rows and stars by child name, initialises each row and sets the title from the data table,
 * then hides itself. Callers reset the rows with setPrizeReset, fill them with setPrize and
 * setStar, then call open. open uses setOpenLite, so no button layout is done, and bounces the
 * dialog in over 0.5 seconds. close and closed work like Dialog's, hiding the dialog and sending
 * the stored method name to delegateObj.
 */
using UnityEngine;

public class DialogClearBonus : BaseDialog
{
    /// <summary>
    /// Fixed at three slots, and all three must be found in Awake, since each is used below without
    /// a null check.
    /// </summary>
    private CellClearBonus_prize[] _prize = new CellClearBonus_prize[3];
    private UISprite[] _star = new UISprite[3];

    private void Awake()
    {
        awake(gameObject);

        Transform[] trans = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform tran in trans)
        {
            switch (tran.name)
            {
                // Rows and stars are indexed by the RaldanoCommon enum values rather than by
                // child name order.
                case "00":
                    _prize[(int)RaldanoCommon.BONUS_RESULT.CLEAR] = tran.gameObject.GetComponent<CellClearBonus_prize>();
                    break;
                case "01":
                    _prize[(int)RaldanoCommon.BONUS_RESULT.COMBO] = tran.gameObject.GetComponent<CellClearBonus_prize>();
                    break;
                case "02":
                    _prize[(int)RaldanoCommon.BONUS_RESULT.SKILL] = tran.gameObject.GetComponent<CellClearBonus_prize>();
                    break;
                case "star0":
                    _star[(int)RaldanoCommon.BONUS_RESULT_S.NORMAL] = tran.gameObject.GetComponent<UISprite>();
                    break;
                case "star1":
                    _star[(int)RaldanoCommon.BONUS_RESULT_S.GOOD] = tran.gameObject.GetComponent<UISprite>();
                    break;
                case "star2":
                    _star[(int)RaldanoCommon.BONUS_RESULT_S.EXCELLENT] = tran.gameObject.GetComponent<UISprite>();
                    break;
            }
        }

        // Rows are initialised only after the lookup; their awake also hides each row until
        // setPrize shows it.
        for (int i = 0; i < _prize.Length; ++i)
        {
            _prize[i].awake();
        }


        _title.text = Share.get().dataTableManager.GetString("DLG_rankup_01");

        RaldanoHelper.setActive(this.gameObject, false);
    }

    /// <summary>
    /// name and message are unused; only delegateObj and methodName matter, for button routing.
    /// </summary>
    public void open(string name, string message, GameObject delegateObj, string methodName)
    {
        setOpenLite(gameObject, delegateObj, methodName);
        startScale(0.5f, new Vector3(0.001f, 0.001f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), UITweener.Method.BounceIn, gameObject, "opened");
    }
    private void opened()
    {
    }
    public void close(string methodName = "")
    {
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
        startScale(0.5f, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.001f, 0.001f, 1.0f), UITweener.Method.EaseInOut, gameObject, "closed");
        _closeMethodName = methodName;

        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);
    }
    private void closed()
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
    /// Missing stars are skipped, but idx must still lie in the range 0 to 2.
    /// </summary>
    public void setStar(int idx,bool clear)
    {
        if (_star[idx] != null)
        {
            _star[idx].spriteName = ((clear) ? "RACE_star_on" : "RACE_star");
        }
    }

    public void setPrizeReset()
    {
        for (int i = 0; i < _prize.Length; ++i)
        {
            _prize[i].setObjOff();
        }
    }
    /// <summary>
    /// The row object is shown before the type switch, so an unmatched prizeType leaves a visible
    /// row with no group shown. str is used only for MONSTER, and v for the other types.
    /// </summary>
    public void setPrize(int idx, int prizeType, int v, string str)
    {
        RaldanoHelper.setActive(_prize[idx].gameObject, true);

        switch ((RaldanoCommon.BONUS_PRIZE)prizeType)
        {
            case RaldanoCommon.BONUS_PRIZE.GOLD:
                _prize[idx].setGold(v);
                break;
            case RaldanoCommon.BONUS_PRIZE.FRIEND:
                _prize[idx].setFriendPoint(v);
                break;
            case RaldanoCommon.BONUS_PRIZE.CRYSTAL:
                _prize[idx].setCrystal(v);
                break;
            case RaldanoCommon.BONUS_PRIZE.POINT :
                _prize[idx].setPvPPoint(v);
                break;
            case RaldanoCommon.BONUS_PRIZE.TICKET:
                _prize[idx].setPvPTicket(v);
                break;
            case RaldanoCommon.BONUS_PRIZE.MONSTER :
                _prize[idx].setMonster(str);
                break;
        }
    }
}
