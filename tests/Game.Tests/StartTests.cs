/*
 * Drives the game through the Play harness and checks start-up: Init handing on to Top, table
 * download and reread, retry after a missing file, update and network errors, server texts, and
 * the Opening through Loading into Menu. It also checks the title: privacy and terms, account
 * input checks, registering and signing in, wrong passwords and a language change. Tables reads
 * the data table manager through Share on each access, so checks made after Restart see the
 * reloaded tables. Account fills and submits the account dialog and returns the text of the
 * message it raises. FirstStart chains privacy, registration and login, and the tests that Restart
 * afterwards rely on what it stores.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start: server, version check, tables, scene change, Opening; the title: privacy, account, login.
public class StartTests
{
	/// <summary>
	/// G and Dlg are both built from UI, so moving the UIPanel path moves every account and dialog
	/// path in these tests.
	/// </summary>
	const string UI = "UI Root (2D)/Camera/Anchor/UIPanel/", G = UI + "DialogGToken/", Dlg = UI + "Dialog/Dialog_base/";
	static DataTableManager Tables => Share.get().dataTableManager;

	[Fact]
	public void InitHandsOnToTop()
	{
		// With no server the scene change from Init to Top still happens, and p.Out already holds
		// the log of that start.
		using var p = new Play(withServer: false);
		var log = p.Out.ToString();
		Assert.Contains("[scene] Init (0)", log);
		Assert.Contains("[scene] Top (1)", log);
		Assert.Contains("[scene] Top (1)", p.Do("scene"));
	}

	// ---- server, version check, tables, scene change, Opening ----

	[Fact]
	public void FirstStartDownloadsWritesAndLoadsEveryTable()
	{
		using var p = new Play();
		p.Do("wait 2");
		Assert.Equal(19, Directory.GetFiles(p.Data, "*.csv").Length);
		// A first download leaves 1 in the first three version check slots.
		Assert.Equal(new[] { 1, 1, 1 }, Share.get().save.versionCheck.Take(3));
		// The saved row count of each table matches its master's row count on the server, shown
		// here for monsters and evolutions.
		Assert.Equal(p.Server.Master["monster_master"].AsArray().Count, Share.get().save.DataTableNum[(int)DataTableManager.DATA_TYPE.MONSTER]);
		Assert.Equal("Aqua Newt", Tables.monsterTable[3].MonsterName);
		Assert.Equal(p.Server.Master["monster_evol_master"].AsArray().Count, Share.get().save.DataTableNum[(int)DataTableManager.DATA_TYPE.EVOL]);
		// the three evolution stone rates of a race, each its own
		var lot = Tables.raceDetailTable[1][1].ChuckerLot;
		// Skip(Length - 3) takes the last three rates whatever the array length is.
		Assert.Equal(new[] { 10, 5, 2 }, lot.Skip(lot.Length - 3));
	}

	[Fact]
	public void NextStartReadsTheTablesBackWithoutDownload()
	{
		using var p = new Play();
		p.Do("wait 2");
		var file = Path.Combine(p.Data, "MonsterTable01.csv");
		// The unchanged write time after Restart shows the second start read the file without
		// writing it again.
		var written = File.GetLastWriteTimeUtc(file);
		p.Restart();
		p.Do("wait 2");
		Assert.Equal(written, File.GetLastWriteTimeUtc(file));
		Assert.Equal("Aqua Newt", Tables.monsterTable[3].MonsterName);
		Assert.Equal("Cubes move your monster much further than coins.", Tables.tipsTable[1].description);
	}

	[Fact]
	public void AMissingTableFileIsFetchedAgainAtRetry()
	{
		using var p = new Play();
		p.Do("wait 2");
		var file = Path.Combine(p.Data, "MonsterTable01.csv");
		// With one of the tables gone, the restarted start cannot read it and raises DialogReload.
		File.Delete(file);
		p.Restart();
		Assert.Contains("Failed to find some files.", p.Do("wait 2", "show DialogReload"));
		// the retry starts over from the version check: every table is written and read again
		p.Do("tap DialogReload/btn_left", "wait 3");
		Assert.True(File.Exists(file));
		Assert.Equal("Aqua Newt", Tables.monsterTable[3].MonsterName);
		Assert.False(Engine.Lookup("DialogReload").activeSelf);
	}

	[Fact]
	public void UpdateNeededShowsTheMessageAndItsButtonOpensThePatchUrl()
	{
		// A minimum code version one above the client's network version is enough to require an
		// update.
		using var p = new Play(setup: s => s.MinCodeVer = Common.NETWORK_version + 1);
		Assert.Contains("Plaese Update to the latest game version", p.Do("wait 2", "show DialogReload"));
		// The tap's output holds the URL, which shows the button asks to open it.
		Assert.Contains("http://game.example/update", p.Do("tap DialogReload/btn_left"));
	}

	[Fact]
	public void UnreachableServerShowsTheNetworkError()
	{
		using var p = new Play(withServer: false);
		Assert.Contains("Network Connection Error", p.Do("wait 2", "show DialogReload"));
	}

	[Fact]
	public void TextsComeFromTheServerWithTheirDataFilledIn()
	{
		using var p = new Play();
		p.Do("wait 2");
		// The arguments are filled into the server's text, giving the full sentence.
		Assert.Equal("You received 3 Crystals.", Tables.GetString("coupon_payment_msg", "Crystals", "3"));
		Assert.StartsWith("The greatest honor", Tables.GetString("OPENING_TEXT_01"));
	}

	[Fact]
	public void OpeningWalksTheStoryThenMenuComesThroughLoading()
	{
		using var p = new Play();
		p.Do("wait 2", "load Opening", "wait 1");
		Assert.Contains("LabelWords: The greatest honor", p.Do("show"));
		// Each BtnSkip tap moves on to the next story line; after these three lines a fourth tap
		// ends the story.
		foreach (var line in new[] { "One day,", "The Race becomes", "Every day powerful" })
			Assert.Contains("LabelWords: " + line, p.Do("tap " + UI + "BtnSkip", "wait 0.5", "show " + UI + "LabelWords"));
		var log = p.Do("tap " + UI + "BtnSkip", "wait 0.5", "show");
		Assert.Contains("[scene] Loading", log);
		Assert.Contains("[scene] Menu", log);
		Assert.Contains("Load_text: Now Loading", log);
		// The check passes if any one tip after the first entry is on the loading screen.
		Assert.Contains(Tables.tipsTable.Skip(1).Select(t => t.description), t => log.Contains("DialogTips/text: " + t));
		// A fill of 1 means the loading bar was full when Menu arrived.
		Assert.Equal(1f, Engine.Lookup("LoadingBar").GetComponent<UISprite>().fillAmount);
	}

	// ---- title: privacy, account, login ----

	static string Account(Play p, string id, string pw, string retype = null)
	{
		// The retype field is typed only when retype is given, which is the register tab's case.
		p.Do($"type {G}input_ID/form_id {id}", $"type {G}input_PW/form_PW {pw}");
		if (retype != null) p.Do($"type {G}input_retype/form_retype {retype}");
		// Returns the dialog text after OK, so callers see the success or error message and must
		// close it with btn_left.
		return p.Do($"tap {G}btn_ok", "wait 0.5", "show " + Dlg + "text");
	}

	/// <summary>Privacy and terms agreed, account "player"/"secret" registered and signed in: the game login follows.</summary>
	static void FirstStart(Play p)
	{
		// The first Agree accepts the privacy page and the second the terms, as the next test
		// checks through the web view's url.
		p.Do("wait 2", $"tap {UI}Privacy/Agree", $"tap {UI}Privacy/Agree", "wait 0.5", $"tap {G}Register/tab_register_Sprite");
		Assert.Contains("Registering Success", Account(p, "player", "secret", "secret"));
		p.Do($"tap {Dlg}btn_left", "wait 0.5");
		// Signs in with the account just registered; the two seconds let the game login finish.
		Account(p, "player", "secret");
		p.Do("wait 2");
	}

	[Fact]
	public void FirstStartAgreesRegistersLogsInAndStartsTheOpening()
	{
		using var p = new Play();
		p.Do("wait 2");
		var web = Engine.Lookup("Privacy/Back").GetComponent<UniWebView>();
		Assert.Contains("privacy", web.url);
		p.Do($"tap {UI}Privacy/Agree");
		Assert.Contains("terms", web.url);
		// The init preference stays 0 until both pages are agreed.
		Assert.Equal(0, PlayerPrefs.GetInt("init"));
		p.Do($"tap {UI}Privacy/Agree", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("init"));
		Assert.Null(Engine.Lookup("Privacy"));
		p.Do($"tap {G}Register/tab_register_Sprite");
		Assert.Contains("Required field(s) is blank", Account(p, "", "secret", "secret"));
		p.Do($"tap {Dlg}btn_left");
		Assert.Contains("do not match", Account(p, "player", "secret", "secrex"));
		p.Do($"tap {Dlg}btn_left");
		Assert.Contains("Registering Success", Account(p, "player", "secret", "secret"));
		p.Do($"tap {Dlg}btn_left", "wait 0.5");
		var log = p.Do($"tap {G}btn_ok", "wait 2");
		Assert.Contains("[scene] Opening", log);
		// The server's record for the saved user ID must match what the client loaded.
		var user = p.Server.Users[Share.get().save.userID];
		Assert.Equal(user.Monsters.Count, Share.get().param.monstersList.Count);
		Assert.Equal(user.Gold, Share.get().param.user.gold);
		Assert.Equal(0, Share.get().save.tutorialFlg);
	}

	[Fact]
	public void NextStartLogsInTheKeptAccountAndGoesToMenu()
	{
		using var p = new Play();
		FirstStart(p);
		int id = Share.get().save.userID;
		// With a tutorial step of 1 kept on the server, the next start goes to Menu instead of the
		// Opening.
		p.Server.Users[id].Tutorial = 1;
		var log = p.Restart() + p.Do("wait 3");
		Assert.Contains("[scene] Menu", log);
		Assert.DoesNotContain("[scene] Opening", log);
		Assert.Null(Engine.Lookup("Privacy"));
		Assert.Equal(id, Share.get().save.userID);
	}

	[Fact]
	public void WrongPasswordIsRefusedAndTheDialogStays()
	{
		using var p = new Play();
		FirstStart(p);
		// A stored password differing from the registered one makes the automatic sign-in fail, so
		// the account dialog opens again.
		RaldanoCryptography.SetString("GTokenPW", "changed");
		p.Restart();
		p.Do("wait 2");
		Assert.True(Engine.Lookup("DialogGToken").activeSelf);
		Assert.Contains("Username or Password is incorrect", Account(p, "player", "wrong"));
		// Closing the error leaves the game on Top with the account dialog still open.
		Assert.Contains("[scene] Top", p.Do($"tap {Dlg}btn_left", "wait 1", "scene"));
		Assert.True(Engine.Lookup("DialogGToken").activeSelf);
	}

	[Fact]
	public void AccountDialogChecksTheInputBeforeSigningIn()
	{
		using var p = new Play();
		p.Do("wait 2", $"tap {UI}Privacy/Agree", $"tap {UI}Privacy/Agree", "wait 0.5");
		// Clearing the recorded SDK calls lets the last check see only calls made by these inputs.
		SdkPump.calls.Clear();
		// Each login-tab case breaks a different input rule and must raise its own message.
		foreach (var (id, pw, msg) in new[] { ("", "secret", "Required field(s) is blank"), ("pl", "secret", "Username is between 3-20"),
			("player", "se", "Password must be more than 3"), ("pl@yer", "secret", "does not accept special characters") })
		{
			Assert.Contains(msg, Account(p, id, pw));
			p.Do($"tap {Dlg}btn_left");
		}
		p.Do($"tap {G}Register/tab_register_Sprite");
		Assert.Contains("Required field(s) is blank", Account(p, "player", "secret", ""));
		p.Do($"tap {Dlg}btn_left");
		Assert.Contains("do not match", Account(p, "player", "secret", "secrex"));
		// None of the refused inputs may reach the SDK's login or register.
		Assert.DoesNotContain(SdkPump.calls, c => c.StartsWith("MelveLor.Login") || c.StartsWith("MelveLor.Register"));
	}

	[Fact]
	public void LanguageChangeRunsTheTitleAgainWithTheChosenTexts()
	{
		using var p = new Play();
		p.ToMenu();
		// the options page's language list: 日本語, then OK on the confirm
		const string a = "UI Root (2D)/Camera/Anchor/", pop = a + "MENU_HOME/OPTION/grid/language/popup";
		p.Do($"tap {a}MENU_HOME/HOME/btn_option", "wait 1", "tap " + pop);
		Assert.Contains("label " + pop + "/Drop-down List/한국어: 한국어", p.Do("show " + pop));
		// the language in use asks nothing
		p.Do($"tap {pop}/Drop-down List/English", "wait 1", "tap " + pop);
		// Choosing English, the language in use, opens no confirm dialog.
		Assert.False(Engine.Lookup(a + "Dialog/Dialog_base").activeSelf);
		Assert.Contains("[日本語]", p.Do($"tap {pop}/Drop-down List/日本語", "wait 1", $"show {a}Dialog/Dialog_base/text"));
		// OK on the confirm runs Top again and then Menu, reloading the texts in the chosen
		// language.
		var log = p.Do($"tap {a}Dialog/Dialog_base/btn_left", "wait 4");
		Assert.Contains("[scene] Top", log);
		Assert.Contains("[scene] Menu", log);
		Assert.Equal("ヘルプ", Tables.GetString("HOME_btn_help"));
		Assert.Equal("RECEIVE", Tables.GetString("MISSION_btn_clear00"));
		Assert.Equal(Share.LanguageCode.JPN, Share.get().CurrentLanguage);
	}

	[Fact]
	public void GameServerRefusesAWrongPassword()
	{
		using var p = new Play();
		FirstStart(p);
		// Changing the password on the server makes the game server refuse the next start's login.
		p.Server.Users[Share.get().save.userID].Password = "other";
		p.Restart();
		Assert.Contains("text: You have been disconnected", p.Do("wait 3", "show " + Dlg + "text"));
		// OK on the disconnect message goes through Loading back to Top.
		var log = p.Do($"tap {Dlg}btn_left", "wait 1");
		Assert.Contains("[scene] Loading", log);
		Assert.Contains("[scene] Top", log);
	}
}
