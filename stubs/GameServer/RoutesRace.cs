// Game server stand-in: the race routes (the team is UserTeam in RoutesMonster): event banners, PvP state, RP refill, helper list, race start and result, PvP ticket, free PvP start.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	/// <summary>A race under way: race id, mode (1 easy, 2 normal), helper, the capsules' monsters.</summary>
	record Racing(int Race, int Mode, int Helper, int[] Capsules);
	readonly Dictionary<int, Racing> _racing = new();
	readonly Random _rnd = new();
	static class RC { public const int ERROR = 3, NOT_ENOUGH = 13, FULL = 17; }

	partial void AddRaceRoutes()
	{
		_routes["UserBanner"] = Session((u, q) => new JsonObject { ["events"] = new JsonArray(Master["area_master"].AsArray()
			.Where(a => (int)a["area_id"] >= 500 && (int)a["week"] == 0).Select(a => (JsonNode)new JsonObject { ["link_type"] = 0, ["title"] = a["area_name"]?.DeepClone(),
				["banner_url"] = a["race_group_icon"]?.DeepClone(), ["description"] = "", ["link_url"] = "", ["start_d"] = Now, ["end_d"] = Now + 86400 }).ToArray()) });
		// the event running (PvpEvent) when a PvP race admits the user's level, else CLOSE=3; the user's rank, points and PvP team
		_routes["GetPvpState"] = Session((u, q) => new JsonObject { ["pvp_status"] = Master["pvp_master"].AsArray().Any(p => (int)p["min_level"] <= u.Level) ? PvpEvent : 3,
			["rank"] = PvpRank(u), ["pvp_point"] = u.PvpPoint, ["team_no"] = RankedOf(u).TeamNo });
		// all RP back for 1 crystal
		_routes["ShopCure"] = Session((u, q) =>
		{
			Regen(u);
			if (u.Rp >= LevelInt(u.Level, "rp")) return new JsonObject { ["status"] = RC.FULL };
			if (u.Crystal < 1) return new JsonObject { ["status"] = RC.NOT_ENOUGH };
			u.Crystal--; u.Rp = LevelInt(u.Level, "rp"); u.RpTime = Now;
			return new JsonObject { ["crystal"] = u.Crystal, ["rp"] = u.Rp, ["update_d"] = u.RpTime };
		});
		_routes["ShopPvpTicket"] = Session((u, q) =>
		{
			if (u.Crystal < 1) return new JsonObject { ["status"] = RC.NOT_ENOUGH };
			u.Crystal--; u.PvpTicket++;
			return new JsonObject { ["crystal"] = u.Crystal, ["pvticket"] = u.PvpTicket };
		});
		// helpers: friends (status 2) and other players (0), each with its leader monster
		_routes["RaceSupportList"] = Session((u, q) => new JsonObject { ["supporters"] = new JsonArray(Users.Values.Where(o => o.Id != u.Id && o.Monsters.Count > 0).Select(o =>
		{
			bool friend = u.Friends.TryGetValue(o.Id, out int s) && s == 2;
			var leader = o.Monsters.FirstOrDefault(m => m.Serial == o.Teams[0][0]) ?? o.Monsters[0];
			return (JsonNode)new JsonObject { ["user_id"] = o.Id, ["name"] = E(o.Name), ["status"] = friend ? 2 : 0, ["level"] = o.Level,
				["monster_id"] = leader.Id, ["exp"] = leader.Exp, ["point"] = HelperPoint(friend) };
		}).ToArray()) });
		_routes["RaceStart"] = Session(RaceStart);
		_routes["RaceResult"] = Session(RaceResult);
		_routes["RacePvpStart"] = Session(RacePvpStart);
	}

	static int HelperPoint(bool friend) => friend ? 10 : 5;
	JsonNode RaceRow(int race) => Master["race_master"].AsArray().FirstOrDefault(r => (int)r["race_id"] == race);
	JsonNode RaceInfo(int race, int mode) => Master["race_info_master"].AsArray().FirstOrDefault(r => (int)r["race_id"] == race && (int)r["type"] == mode);

	// RP taken; the enemy deck is the race info's monsters; the capsules' monsters are drawn from them
	JsonObject RaceStart(User u, Request q)
	{
		int race = q.Int("race_id"), mode = q.Int("mode") == 2 ? 2 : 1;
		var row = RaceRow(race); var info = RaceInfo(race, mode);
		if (row == null || info == null) return new JsonObject { ["status"] = RC.ERROR };
		Regen(u);
		if (u.Rp < (int)row["rp"]) return new JsonObject { ["status"] = RC.NOT_ENOUGH };
		if (u.Rp >= LevelInt(u.Level, "rp")) u.RpTime = Now;
		u.Rp -= (int)row["rp"];
		int[] enemy = Enumerable.Range(1, 5).Select(i => (int)info["monster_id" + i]).ToArray();
		var r = new Racing(race, mode, q.Int("supporter_id"), Enumerable.Range(0, 10).Select(_ => enemy[_rnd.Next(enemy.Length)]).ToArray());
		_racing[u.Id] = r; _fighting.Remove(u.Id);
		if (!u.Races.ContainsKey(race)) u.Races[race] = new[] { 0, 1, 0 };
		else u.Races[race][1] = 1;
		return new JsonObject
		{
			["rp"] = u.Rp, ["update_d"] = u.RpTime,
			["monsters"] = new JsonArray(enemy.Select(id => (JsonNode)new JsonObject { ["monster_id"] = id, ["exp"] = 0 }).ToArray()),
			["capsules"] = new JsonArray(r.Capsules.Select(id => (JsonNode)new JsonObject { ["monster_id"] = id, ["exp"] = 0 }).ToArray()),
		};
	}

	/// <summary>Stars of a normal-mode clear: 1 within star_1 seconds, 2 within star_2, 3 within star_3.</summary>
	public static int Stars(JsonNode row, int sec) => sec <= (int)row["star_3"] ? 3 : sec <= (int)row["star_2"] ? 2 : sec <= (int)row["star_1"] ? 1 : 0;

	// gold and exp by the race info, level-ups and their rewards by the level table, helper points, drops, capsules kept, new stars and their prizes
	JsonObject RaceResult(User u, Request q)
	{
		if (_fighting.ContainsKey(u.Id)) return PvpResult(u, q);
		if (!_racing.Remove(u.Id, out var r)) return new JsonObject { ["status"] = RC.ERROR };
		if (q.Int("result") != 1) return new JsonObject();
		var row = RaceRow(r.Race); var info = RaceInfo(r.Race, r.Mode);
		int gold = (int)info["gold"], exp = (int)info["exp"];
		bool friend = u.Friends.TryGetValue(r.Helper, out int fs) && fs == 2;
		int point = Users.ContainsKey(r.Helper) ? HelperPoint(friend) : 0;
		int level = u.Level;
		u.Gold += gold; u.Exp += exp; u.FriendPoint += point;
		while (u.Level < 100 && u.Exp >= LevelInt(u.Level + 1, "exp")) u.Level++;
		Regen(u);
		if (u.Level > level) { u.Rp = Math.Max(u.Rp, LevelInt(u.Level, "rp")); u.RpTime = Now; }
		// each new level's rewards (reward_type 1 gold, 2 friend points, 3 crystals)
		for (int l = level + 1; l <= u.Level; l++)
			for (int n = 1; n <= 2; n++)
			{
				int qty = LevelInt(l, "reward_qty" + n);
				switch (LevelInt(l, "reward_type" + n)) { case 1: u.Gold += qty; break; case 2: u.FriendPoint += qty; break; case 3: u.Crystal += qty; break; }
			}
		var a = new JsonObject { ["level"] = u.Level, ["get_gold"] = gold, ["get_exp"] = exp, ["get_point"] = point };
		for (int i = 0; i < 6; i++)
		{
			int got = _rnd.Next(100) < (int)info[StoneNames[i] + "_rate"] ? 1 : 0;
			u.Stones[i] += got;
			a["get_" + StoneNames[i]] = got;
		}
		if (_rnd.Next(100) < (int)info["pvp_ticket_rate"]) u.PvpTicket++;
		var got_ = q.Str("monsters").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => int.TryParse(s, out int i) ? i : -1)
			.Where(i => i >= 0 && i < r.Capsules.Length).Select(i => AddMonster(u, r.Capsules[i], 0, true)).ToList();
		a["monsters"] = new JsonArray(got_.Select(MonsterJson).ToArray());
		// stars (normal mode only), one entry a new star: 1 crystal, 2 a PvP ticket, 3 a monster
		var old = u.Races.TryGetValue(r.Race, out var rec) ? rec : new int[3];
		int stars = r.Mode == 2 ? Stars(row, q.Int("clear_sec")) : 0;
		var st = new JsonArray();
		for (int s = old[2] + 1; s <= stars; s++)
		{
			var e = new JsonObject { ["star"] = s, ["prize_type"] = s == 1 ? 3 : s == 2 ? 5 : 6, ["prize_value"] = 1 };
			if (s == 1) u.Crystal++;
			else if (s == 2) u.PvpTicket++;
			else e["monsters"] = MonsterJson(AddMonster(u, (int)info["monster_id5"], 0, true));
			st.Add(e);
		}
		a["stars"] = st;
		u.Races[r.Race] = new[] { 1, 1, Math.Max(old[2], stars) };
		a["pvp_ticket"] = u.PvpTicket; a["rp"] = u.Rp; a["update_d"] = u.RpTime; a["gold"] = u.Gold; a["exp"] = u.Exp; a["point"] = u.FriendPoint;
		a["cost"] = LevelInt(u.Level, "cost"); a["max_friend"] = LevelInt(u.Level, "friend_max");
		return a;
	}

	// free PvP: a ticket taken, another player (the nearest in PvP points) as the enemy with his PvP team
	JsonObject RacePvpStart(User u, Request q)
	{
		if (!Master["pvp_master"].AsArray().Any(p => (int)p["race_id"] == q.Int("category") && (int)p["min_level"] <= u.Level)) return new JsonObject { ["status"] = RC.ERROR };
		if (u.PvpTicket < 1) return new JsonObject { ["status"] = RC.NOT_ENOUGH };
		var o = Users.Values.Where(x => x.Id != u.Id && x.Monsters.Count > 0).OrderBy(x => Math.Abs(x.PvpPoint - u.PvpPoint)).FirstOrDefault();
		if (o == null) return new JsonObject { ["status"] = RC.ERROR };
		u.PvpTicket--; u.PvpRuns++; _fighting[u.Id] = o.Id;
		var team = o.PvpTeams[0].Select(s => o.Monsters.FirstOrDefault(m => m.Serial == s)).Where(m => m != null);
		int rank = Users.Values.Count(x => x.PvpPoint > o.PvpPoint) + 1;
		return new JsonObject
		{
			["monsters"] = new JsonArray(team.Select(m => (JsonNode)new JsonObject { ["monster_id"] = m.Id, ["exp"] = m.Exp }).ToArray()),
			["enemy"] = new JsonObject { ["battle_user_id"] = o.Id, ["name"] = E(o.Name), ["level"] = o.Level, ["battle_user_rank"] = rank, ["battle_user_pvp_point"] = o.PvpPoint, ["title"] = o.Title, ["wins"] = o.Wins, ["loses"] = o.Loses },
			["pvp_ticket"] = u.PvpTicket, ["is_dummy"] = 0,
		};
	}
}
