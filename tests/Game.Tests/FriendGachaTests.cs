/*
 * Drives the game through Play's text commands (tap, type, wait, show, hit, send, tree) and checks
 * both the returned log and the state those steps leave on the simulated server (p.Server, p.User)
 * and in the game's Share param. Friends and Page set up and move between the friend pages, and
 * Show plays a whole gacha draw from the machine button to the closed scenes, so each test is a
 * chain of such steps in the order a player taps them. In the friend maps, 1 marks a pending
 * request and 2 an accepted friend.
 */
using System.Linq;
using Xunit;

/// The friend pages (list, requests, ID search) and the gacha (draws, their show, the checks before a draw).
public class FriendGachaTests
{
	/// <summary>
	/// F and G are root paths of the friend and gacha pages; Msg and OK are the shared dialog's
	/// text and left button, which serve both the confirm dialogs and the result messages.
	/// </summary>
	const string F = "MENU_FRIEND/", G = "MENU_GACHA/TOP/", Msg = "Anchor/Dialog/Dialog_base/text", OK = "Anchor/Dialog/Dialog_base/btn_left";
	const string Open = "GACHA_OPEN/UIRoot(2D)/UICamera/UIAnchor/";

	/// <summary>
	/// A requestFrom above 0 is written as 1 into the user's map before the friend tab opens, so it
	/// is listed as a request; 0 adds nothing.
	/// </summary>
	static Play Friends(int requestFrom = 0)
	{
		var p = new Play();
		p.ToMenu();
		if (requestFrom > 0) p.User.Friends[requestFrom] = 1;
		p.Do("tap MENU_TAB/Footer/btn_friend", "wait 1");
		return p;
	}
	/// <summary>
	/// Goes back to the friend top page and opens another sub-page by its button.
	/// </summary>
	static string Page(Play p, string button) => p.Do("tap " + F + "btn_back", "wait 1", "tap " + F + "TOP/" + button, "wait 1");

	[Fact]
	public void FriendsListRemoveApproveRefuseAndSearch()
	{
		using var p = Friends(requestFrom: 1004);
		var log = p.Do("tap " + F + "TOP/btn_friendList", "wait 1", "show " + F + "LIST/list");
		Assert.Contains("cell_00000000/telop_nickname: Mira", log);
		Assert.Contains("cell_00000001/telop_nickname: Kenta", log);
		// Mira's card: her leader in the monster dialog
		log = p.Do("tap " + F + "LIST/list/grid/cell_00000000/card/card01", "wait 1", "show Anchor/Dialog/Dialog_monster/monster_name", "tap Anchor/Dialog/Dialog_monster/btn_left", "wait 1");
		Assert.Contains("monster_name: Blaze Hound", log);
		// remove Kenta
		log = p.Do("tap " + F + "LIST/list/grid/cell_00000001/btn_kaijo", "tap " + OK, "wait 1", "show " + Msg, "tap " + OK, "wait 1", "show " + F + "LIST/list");
		Assert.Contains("Kenta\\nhas been removed", log);
		Assert.DoesNotContain("telop_nickname: Kenta", log);
		Assert.False(p.User.Friends.ContainsKey(1002));
		Assert.False(p.Server.Users[1004].Friends.ContainsKey(p.User.Id));
		// requests: accept Lulu, refuse Oskar
		log = Page(p, "btn_friendApproval") + p.Do("show " + F + "APPROVAL/list");
		Assert.Contains("cell_00000000/telop_nickname: Lulu", log);
		Assert.Contains("cell_00000001/telop_nickname: Oskar", log);
		// Both taps use row 0: once Lulu is accepted, Oskar's request is the one left in that row,
		// as the asserts on 1003 and 1004 show.
		log = p.Do("tap " + F + "APPROVAL/list/grid/cell_00000000/btn_approval", "tap " + OK, "wait 1", "show " + Msg, "tap " + OK, "wait 1",
			"tap " + F + "APPROVAL/list/grid/cell_00000000/btn_refusal", "tap " + OK, "wait 1", "show " + Msg, "tap " + OK, "wait 1");
		Assert.Contains("Friend request has been accepted.", log);
		Assert.Contains("Friend request has been declined.", log);
		// Accepting writes 2 on both sides, in the user's map and in Lulu's map on the server;
		// refusing deletes Oskar's entry.
		Assert.Equal(2, p.User.Friends[1003]);
		Assert.Equal(2, p.Server.Users[1003].Friends[p.User.Id]);
		Assert.False(p.User.Friends.ContainsKey(1004));
		// The game's own list in Share's param holds the new status without a reload.
		var lulu = Share.get().param.friendsList.Cast<Friend>().Single(f => f.userId == 1003);
		Assert.Equal(2, lulu.status);
		// ID search: own id shown, Oskar found and asked; an unknown id
		log = Page(p, "btn_friendIDsearch") + p.Do("type " + F + "IDSEARCH/IDsearch/form_IDsearch 1004", "tap " + F + "IDSEARCH/btn_center", "wait 1", "show " + Msg,
			"tap " + OK, "wait 1", "show " + Msg, "tap " + OK, "wait 1");
		Assert.Contains("Oskar \\nDo you want to send a Friend request?", log);
		Assert.Contains("Oskar\\nYou have sent a Friend request", log);
		// Sending writes 1 into the target's map under the user's id.
		Assert.Equal(1, p.Server.Users[1004].Friends[p.User.Id]);
		Assert.Equal(p.User.Id, Share.get().save.userID);
		// An unknown id gives only the message, with no confirm before it.
		log = p.Do("type " + F + "IDSEARCH/IDsearch/form_IDsearch 99999", "tap " + F + "IDSEARCH/btn_center", "wait 1", "show " + Msg);
		Assert.Contains("No such ID exists.", log);
	}

	[Fact]
	public void FriendLimits()
	{
		// the user's list is full (10 at level 1): accepting shows the limit message and changes nothing
		using var p = Friends(requestFrom: 1004);
		// Adds new server users 3000, 3001 and so on as accepted friends until 10 entries hold 2;
		// pending entries are not counted.
		for (int id = 3000; FriendCount(p) < 10; id++) { p.Server.NewUser(id, "x"); p.User.Friends[id] = 2; }
		var log = p.Do("tap " + F + "TOP/btn_friendApproval", "wait 1", "tap " + F + "APPROVAL/list/grid/cell_00000001/btn_approval", "tap " + OK, "wait 1", "show " + Msg, "tap " + OK, "wait 1");
		Assert.Contains("Your Friend List is full.", log);
		// Still 1: the request stays pending.
		Assert.Equal(1, p.User.Friends[1004]);
		// nor can it send a request
		log = Page(p, "btn_friendIDsearch") + p.Do("type " + F + "IDSEARCH/IDsearch/form_IDsearch 1004", "tap " + F + "IDSEARCH/btn_center", "wait 1", "tap " + OK, "wait 1", "show " + Msg, "tap " + OK, "wait 1");
		Assert.Contains("Your Friend List is full.", log);
		Assert.False(p.Server.Users[1004].Friends.ContainsKey(p.User.Id));
		// a target whose list is full (level 3: 10) refuses requests
		p.User.Friends.Remove(3000);
		var oskar = p.Server.Users[1004];
		// Fills Oskar's accepted entries up to 10 with made-up ids from 4000.
		for (int id = 4000; oskar.Friends.Count(f => f.Value == 2) < 10; id++) oskar.Friends[id] = 2;
		log = p.Do("type " + F + "IDSEARCH/IDsearch/form_IDsearch 1004", "tap " + F + "IDSEARCH/btn_center", "wait 1", "tap " + OK, "wait 1", "show " + Msg);
		// Only a part of the message is matched.
		Assert.Contains("recipient's Fr", log);
		Assert.False(oskar.Friends.ContainsKey(p.User.Id));
	}
	/// <summary>
	/// Counts accepted friends only (value 2).
	/// </summary>
	static int FriendCount(Play p) => p.User.Friends.Count(f => f.Value == 2);

	/// The show: the machine's button, the arm over the sensor, the machine's end, the eggs (each monster dialog closed) and the tap that ends it.
	static string Show(Play p, string machine)
	{
		// The arm is hit against the sensor and NextAnimation is sent by hand, so the machine's
		// show moves on to the opening scene.
		var log = p.Do("wait 1", "tap GACHA_PLAY/gacha_btn", $"hit GACHA_PLAY/GACHA/{machine}/sensor GACHA_PLAY/GACHA/{machine}/arm_L", "wait 1",
			"send GACHA_PLAY NextAnimation", "wait 4", "show GACHA_OPEN");
		// Ten closes cover the largest draw, ten eggs, each showing its monster dialog.
		for (int i = 0; i < 10; i++) log += p.Do("tap " + Open + "DialogPanel/Dialog_monster/btn_left", "wait 1");
		// tree on both scenes lets the caller check they are gone ("not found") once the fade-out
		// ends.
		return log + p.Do("tap " + Open + "DialogPanel/Dialog_base/btn_left", "wait 1", "tap " + Open + "FadeOut", "wait 3", "tree GACHA_OPEN", "tree GACHA_PLAY");
	}

	[Fact]
	public void GachaVsRareAndFriendDrawsThenTooFewPoints()
	{
		using var p = new Play();
		// 55 crystals: 5 for the VS draw, then 50 for the ten rare draws, leaving 0.
		p.Server.Master["start"]["crystal"] = 55;
		p.ToMenu();
		var param = Share.get().param;
		int box = p.User.Monsters.Count, stones = p.User.Stones.Sum();
		var log = p.Do("tap MENU_TAB/Footer/btn_gacha", "wait 1", "show " + G + "TopBanner");
		Assert.Contains("tel_02: Friendship Gacha", log);
		Assert.Equal(3, Share.get().param.gachasList.Count);
		// one VS draw (the right button of the several-draws dialog): stones
		log = p.Do("tap " + G + "btn_event", "tap Anchor/Dialog/Dialog_gacha/btn_right", "wait 1") + Show(p, "gacha");
		Assert.Contains("_resource_0", log);
		Assert.Contains("not found: GACHA_OPEN", log);
		Assert.Contains("not found: GACHA_PLAY", log);
		Assert.Equal(50, p.User.Crystal);
		Assert.True(p.User.Stones.Sum() > stones);
		// The game's param copies the server's stones: slot 0 is upgradeStone1, slot 5
		// evolutionStone3.
		Assert.Equal(p.User.Stones[0], param.user.upgradeStone1);
		Assert.Equal(p.User.Stones[5], param.user.evolutionStone3);
		// ten rare draws: ten monsters of grade 2 or 3 join the box
		log = p.Do("tap " + G + "btn_rare", "show Anchor/Dialog/Dialog_gacha/btn_left_text_Label", "tap Anchor/Dialog/Dialog_gacha/btn_left", "wait 1") + Show(p, "gachas");
		Assert.Contains("btn_left_text_Label: 10 DRAWS", log);
		Assert.Contains("not found: GACHA_OPEN", log);
		Assert.Equal(0, p.User.Crystal);
		Assert.Equal(box + 10, p.User.Monsters.Count);
		Assert.Equal(box + 10, param.monstersList.Count);
		// gachaMonstersList holds only the last draw's ten, while monstersList holds the whole
		// box.
		Assert.Equal(10, param.gachaMonstersList.Count);
		Assert.All(param.gachaMonstersList.Cast<MonsterCard>(), m => Assert.True(m.rare >= 2));
		// one friend-point draw
		log = p.Do("tap " + G + "btn_friend", "tap " + OK, "wait 1") + Show(p, "gacha");
		Assert.Contains("not found: GACHA_OPEN", log);
		// The single friend draw uses up every point the user had.
		Assert.Equal(0, p.User.FriendPoint);
		Assert.Equal(0, param.user.friendPoint);
		Assert.Equal(box + 11, p.User.Monsters.Count);
		// too few points: the message, no draw
		log = p.Do("tap " + G + "btn_friend", "show " + Msg, "tap " + OK, "wait 1");
		Assert.Contains("Not enough Friendship Points.", log);
		Assert.Equal(box + 11, p.User.Monsters.Count);
		// too few crystals: the message, then the shop tab
		log = p.Do("tap " + G + "btn_rare", "show " + Msg, "tap " + OK, "wait 1", "show MENU_GACHA");
		Assert.Contains("Not enough Crystals.", log);
		Assert.Contains("inactive: MENU_GACHA", log);
	}

	[Fact]
	public void FullBoxOpensTheBoxFullDialog()
	{
		using var p = new Play();
		// A box of 4 against the 6 monsters the user starts with: 6 - 4 = 2 surplus, so the friend
		// draw stops before it spends any points.
		p.Server.Master["start"]["box"] = 4;
		p.ToMenu();
		var log = p.Do("tap MENU_TAB/Footer/btn_gacha", "wait 1", "tap " + G + "btn_friend", "wait 1", "show Anchor/Dialog/Dialog_over");
		Assert.Contains("text_over2: 2 Surplus Monsters", log);
		Assert.Equal(6, p.User.Monsters.Count);
		Assert.Equal(200, p.User.FriendPoint);
		// sell: the monster tab
		log = p.Do("tap Anchor/Dialog/Dialog_over/btn_left", "wait 1", "show MENU_GACHA", "show Anchor/Dialog/Dialog_over");
		Assert.Contains("inactive: MENU_GACHA", log);
		Assert.Contains("inactive: Anchor/Dialog/Dialog_over", log);
	}
}
