using System.Linq;
using System.Reflection;
using NoahUnity;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	// The tables in (the data check the title starts).
	static Play Tables(string data = null)
	{
		var p = new Play(data: data);
		// Steps 10 frames at a time while ChackStart is set, capped at 40 rounds (400 frames), so
		// a check that never ends returns instead of hanging the test.
		for (int i = 0; i < 40 && Share.get().dataTableManager.ChackStart; i++) p.Do("frames 10");
		return p;
	}

	// A race of MainGame as the Menu leaves it, with the record menu's count of copies fresh (a new process).
	static Play MainGame()
	{
		// Zeroes the private static copy count by reflection; the single-REC assertion after
		// reloading depends on it starting at 0.
		typeof(DontDestroyREC).GetField("recCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		var p = Tables();
		var g = Share.get().param.mainGame;
		Share.get().param.clear();
		// Player slot i gets i + 1 and enemy slot i gets 5 - i; for example, slot 0 gets 1 and 5.
		for (int i = 0; i < 5; i++) { Utility.setMonsterData(g.deck[i], i + 1, 0); Utility.setMonsterData(g.enemyDeck[i], 5 - i, 0); }
		g.raceId = 1; g.selectIndexP = 0; g.selectIndexE = 0;
		Share.get().save.tutorialFlg = 100;
		p.Do("load MainGame", "frames 10");
		return p;
	}

	[Fact]
	public void AdsConnectShowTheRewardAndStayAcrossLoads()
	{
		// The reward is queued before Play starts, so the first connect already finds it.
		SdkPump.calls.Clear(); Noah.pendingRewards.Add("gem");
		using var p = new Play(withServer: false);
		p.Do("frames 3");
		Assert.Contains("Noah.Connect YOUR_ACTION_ID", SdkPump.calls);
		Assert.Contains("Noah.ShowRewardView gem", SdkPump.calls);
		Assert.Contains("SDK [NoahHandler, ToastControl]", p.Do("load Loading", "tree SDK"));
		// Only one connect after loading scene Loading: the SDK object carried over rather than
		// starting again.
		Assert.Single(SdkPump.calls, c => c.StartsWith("Noah.Connect"));
		// pause closes and suspends; resume connects again
		Engine.Broadcast("OnApplicationPause", true); Engine.Broadcast("OnApplicationPause", false);
		p.Do("frames 3");
		// SkipWhile drops every call before CloseBanner, so only the pause and resume sequence is
		// compared, in order.
		Assert.Equal(new[] { "Noah.CloseBanner", "Noah.Suspend", "Noah.Resume", "Noah.Connect YOUR_ACTION_ID" }, SdkPump.calls.SkipWhile(c => c != "Noah.CloseBanner"));
	}

	[Fact]
	public void RecordingStartsPausesResumesAndStopsFromTheRecordMenu()
	{
		using var p = MainGame();
		SdkPump.calls.Clear();
		Kamcord.framesCaptured = 0;
		// the record menu stays hidden (nothing calls setRecOption; the options page switches its rec row off): sent, not tapped
		p.Do("send REC StartButton", "frames 4"); Assert.True(Kamcord.IsRecording());
		p.Do("send REC PauseButton", "frames 4"); Assert.True(Kamcord.IsPaused());
		Assert.Equal(5, Kamcord.framesCaptured);	// the REC camera's frames, none while paused
		p.Do("send REC ResumeButton"); Assert.True(Kamcord.IsRecording());
		p.Do("send REC StopButton"); Assert.False(Kamcord.IsRecording() || Kamcord.IsPaused());
		// The Kamcord.Set calls are filtered out, so only the four state changes are compared.
		Assert.Equal(new[] { "Kamcord.StartRecording", "Kamcord.Pause", "Kamcord.Resume", "Kamcord.StopRecording" },
			SdkPump.calls.Where(c => c.StartsWith("Kamcord.") && !c.StartsWith("Kamcord.Set")));
		// one copy kept across loads
		p.Do("load Loading", "load MainGame", "frames 2");
		Assert.Single(Engine.Roots(), g => g.name == "REC");
	}

	[Theory]
	[InlineData(100, "HOME")]	// after the tutorial Escape goes back to the home page
	[InlineData(1, "OPTION")]	// during it nothing happens
	public void BackKeyGoesBackOnlyAfterTheTutorial(int tutorial, string page)
	{
		using var p = new Play();
		p.ToMenu(tutorial);
		const string h = "UI Root (2D)/Camera/Anchor/MENU_HOME/";
		// Opens the options page first, so Escape's effect shows as the page left open: HOME for
		// 100, OPTION still for 1.
		Assert.Contains("  OPTION [", p.Do("wait 1", $"tap {h}HOME/btn_option", "wait 1", "tree " + h));
		Assert.Contains($"  {page} [", p.Do("key Escape", "wait 1", "tree " + h));
	}

	[Fact]
	public void AnalyticsGetARacesStartAndCompleteForAGTokenAccount()
	{
		using var p = new Play();
		p.ToMenu();
		// Precondition: ToMenu's sign-in leaves a device login type in the save.
		Assert.Equal(SaveData.DEVICE_LOGIN, Share.get().save.loginType);
		SdkPump.calls.Clear();
		const string r = "UI Root (2D)/Camera/Anchor/MENU_RACE/";
		p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_race", "wait 1", $"tap {r}HOME/Button_Story", "wait 1", $"tap {r}MAP/map01/1/01", "wait 1",
			$"tap {r}RACE/race/grid/cell_00000000", "wait 1", $"tap {r}ORDER/btn_supp", "wait 1", $"tap {r}FRIEND/friend/grid/cell_00000001", "wait 1", $"tap {r}CONFIRM/btn_ok", "wait 1");
		int race = Share.get().param.mainGame.raceId;
		// The expected text joins the race table's name with the race id, for example
		// "Java.trackLevelStarts <name>,1" for race 1.
		Assert.Contains($"Java.trackLevelStarts {Share.get().dataTableManager.raceTable[race].RaceName},{race}", SdkPump.calls);
		// the operator's talk, the race, and back to the result
		p.Do("wait 12", $"tap {r}Deck/CommonP/Card/Change_00", $"tap {r}Deck/TextSignU/btnCommon", "wait 5", "send ScriptObject GameClear", "wait 8", $"tap {r}Deck/SkipCollider", "wait 7");
		// The latest tracking call must be the completion, not another start.
		Assert.Equal("Java.trackLevelCompletes", SdkPump.calls.Last(c => c.StartsWith("Java.track")));
		Assert.Contains(SdkPump.calls, c => c.StartsWith($"GameAnalytics.traceEvent Stage,Stage,{Share.get().dataTableManager.raceTable[race].RaceName},,{race},"));
	}

	[Fact]
	public void SkillTestPanelFiresAnOperatorSkill()
	{
		using var p = MainGame();
		RaldanoNoUtility.isDebugSwitch = true;
		try
		{
			// the race under way and its opening skill over; the panel steps to a skill not on screen and fires it
			var ope = Engine.Lookup("ScriptObject").GetComponent<OperaSkills>();
			p.Do("frames 300");
			// Waits up to 100 more rounds of 30 frames for the operator's opening skill to reach
			// IDLE.
			for (int i = 0; i < 100 && ope.nowPhase != OperaSkills.PHASE.IDLE; i++) p.Do("frames 30");
			var before = p.Do("show");
			string Text(int id) => Share.get().dataTableManager.GetOperatorSkillData(id).Description;
			// Picks the first of skills 1 to 3 whose description is not on screen, so the final
			// Contains can only pass if that skill fired; each ">>" steps the panel once.
			int skill = Enumerable.Range(1, 3).First(i => !before.Contains(Text(i)));
			for (int i = 0; i < skill; i++) p.Do("gui >>");
			p.Do("gui UseOperaSkill", "frames 60");
			Assert.Equal(skill, OperaSkills.SkillTestID);
			Assert.Contains(Text(skill), p.Do("show"));
		}
		finally { RaldanoNoUtility.isDebugSwitch = false; OperaSkills.SkillTestID = 0; }
	}

	[Fact]
	public void SerifTestShowsARacesStoryLines()
	{
		using var p = Tables();
		var show = p.Do("load SerifTest", "show");
		Assert.Contains("label ENEMY/Serif/textSerif: Welcome to the Race, rookie.", show);
		Assert.Contains("SerifID: 1\\nPage: 1 of 2", show);
		// The page text holds a literal backslash-n; EventChengeText2 moves to page 2.
		Assert.Contains("SerifID: 1\\nPage: 2 of 2", p.Do("send SerifTest EventChengeText2", "show textCount"));
	}

	[Fact]
	public void ClippingTestSavesAPoseAndLoadsItBackInANewRun()
	{
		string data;
		using (var p = Tables())
		{
			// The folder path is kept so the second run starts on the same data.
			data = p.Data;
			p.Do("load ClippingTest", "frames 5", "gui >>", "frames 2");
			Engine.Lookup("ScaleObject").transform.localPosition = new Vector3(12, 34, 0);	// the pose the developer sets
			p.Do("frames 2", "gui SAVE", "frames 2");
		}
		// The file's first line holds x, y, z and two more values, here 1 and 1.
		Assert.Equal("12,34,0,1,1", System.IO.File.ReadLines(System.IO.Path.Combine(data, "MonsterPotision.csv")).First());
		using (var p = Tables(data))
		{
			p.Do("load ClippingTest", "frames 5", "gui LOAD", "frames 2", "gui >>", "frames 2");
			// A fresh Play on the same folder has loaded the saved pose from the file.
			Assert.Equal(new Vector3(12, 34, 0), Engine.Lookup("ScaleObject").transform.localPosition);
		}
	}
}
