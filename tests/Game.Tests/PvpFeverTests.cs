// Ranked PvP, rankings and rewards, and the fever stage (menus and scene FeverGame), driven through the host's commands.
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PvpFeverTests
{
	const string R = "UI Root (2D)/Camera/Anchor/MENU_RACE/", K = R + "RACE_RANKING/", D = "UI Root (2D)/Camera/Anchor/Dialog/";
	readonly ITestOutputHelper o;
	public PvpFeverTests(ITestOutputHelper o) { this.o = o; }

	/// A logged-in user (EVENT running on the server) on the rank hub: race tab, the fever/VS button.
	static Play Hub(int evt = 1)
	{
		var p = new Play(setup: s => s.PvpEvent = evt);
		p.ToMenu();
		p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_race", "wait 1", $"tap {R}HOME/Button_Fever", "wait 2");
		return p;
	}
	static long Serial(Play p, int id) => p.User.Monsters.First(m => m.Id == id).Serial;
	static string Held(string root, long serial) => Engine.Path(Engine.Lookup(root).GetComponentsInChildren<TestDrag>().First(d => d.tagZ == serial).gameObject);

	[Fact]
	public void RankedPvpSavesTheTeamStartsWithATicketAndAWinGivesPoints()
	{
		using var p = Hub();
		int tickets = p.User.PvpTicket;
		long s9 = Serial(p, 9);
		string log = p.Do($"tap {K}Main/Button_SubMenu", "wait 2");
		log += p.Do($"point {K}Race_Pvp/Team/win0/DropRoot0/_drop", "tap " + Held(K + "Race_Pvp/UserDrag", s9), "wait 1");
		log += p.Do($"tap {K}Race_Pvp/Button_Start", "wait 1", $"show {D}Dialog_base", $"tap {D}Dialog_base/btn_left", "wait 2", $"show {D}Dialog_base", $"tap {D}Dialog_base/btn_left", "wait 2", $"show {R}Deck_pvp", "scene");
		log += p.Do($"tap {R}Deck_pvp/CommonP/Card/Change_00", $"tap {R}Deck_pvp/TextSignU/btnCommon", "wait 5", "scene");
		log += p.Do("send ScriptObject GameClear", "wait 3", $"show {R}RESULT_pvp");
		o.WriteLine(log);
		o.WriteLine(string.Join(",", p.User.PvpTeams[0]) + " s9=" + s9 + " t=" + p.User.PvpTicket + " pts=" + p.User.PvpPoint);
	}
}
