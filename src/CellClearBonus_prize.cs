/*
 * One reward row in the clear-bonus dialog, holding crystal, friend, gold and monster groups, each
 * with its own value widget. awake finds them by child path and hides everything. Each setter then
 * shows only its group and writes the value, so several setters can be combined in one row.
 * setObjOff hides the row's own object, but no setter here shows it again.
 */
using UnityEngine;

public class CellClearBonus_prize : BaseCell
{
    public GameObject crystal;
    public GameObject objFriend = null;
    public GameObject gold;
    public GameObject monster;
    public NumberFont crystalNum;
    public NumberFont fontFriend = null;
    public NumberFont goldNum;
    public UILabel monsterLabel;

    /// <summary>
    /// Not a Unity message: DialogClearBonus calls it explicitly. Every path must exist, otherwise
    /// Find returns null and the member access throws.
    /// </summary>
    public override void awake()
    {
        crystal = transform.Find("crystal").gameObject;
        objFriend = transform.Find("friend").gameObject;
        gold = transform.Find("gold").gameObject;
        monster = transform.Find("monster").gameObject;

        crystalNum = transform.Find("crystal/num_crystal").GetComponent<NumberFont>();
        fontFriend = transform.Find("friend/num_friend").GetComponent<NumberFont>();
        goldNum = transform.Find("gold/num_gold").GetComponent<NumberFont>();
        monsterLabel = transform.Find("monster/text").GetComponent<UILabel>();

        setObjOff();
    }

    /// <summary>
    /// Clears the row before reuse: the row and all four groups are hidden, while the values they
    /// last displayed stay as they were.
    /// </summary>
    public void setObjOff()
    {
        RaldanoHelper.setActive(this.gameObject, false);
        RaldanoHelper.setActive(objFriend, false);
        RaldanoHelper.setActive(crystal, false);
        RaldanoHelper.setActive(gold, false);
        RaldanoHelper.setActive(monster, false);
    }

    public void setCrystal(int crystal)
    {
        RaldanoHelper.setActive(this.crystal, true);
        crystalNum.SetValue(crystal);
    }
    public void setGold(int gold)
    {
        RaldanoHelper.setActive(this.gold, true);
        goldNum.SetValue(gold);
    }
    public void setMonster(string str)
    {
        RaldanoHelper.setActive(monster, true);
        monsterLabel.text = str;
    }
    public void setFriendPoint(int point) 
    {
        RaldanoHelper.setActive(objFriend, true);
        fontFriend.SetValue(point);
    }
    public void setPvPPoint(int point)
    {
    }
    public void setPvPTicket(int ticket) 
    {

    }
}
