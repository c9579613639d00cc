// Game server stand-in: the ranked PvP routes (the state is GetPvpState in RoutesRace): PvP team, ranking list, ranked start and result,
// rank and point rewards with their claims, fever stages and fever start.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	/// <summary>The event running now (MenuRace.PvpState; the start's --pvp-event): 0 ranking count (rank rewards), 1 ranked PvP, 2 fever, 3 closed.</summary>
	public int PvpEvent = 1;
	/// <summary>A player's ranked state: PvP team chosen, points won today, rewards taken.</summary>
	public class Ranked { public int TeamNo = 1, Today; public HashSet<int> RankTaken = new(), PointTaken = new(); }
	readonly Dictionary<int, Ranked> _ranked = new();
	/// <summary>Matches under way: user id -> enemy id (ranked or free).</summary>
	readonly Dictionary<int, int> _fighting = new();
	static class PC { public const int ERROR = 3, TAKEN = 12, NOT_ENOUGH = 13, NOT_ALLOWED = 18, TIME_X = 30; }

	public Ranked RankedOf(User u) => _ranked.TryGetValue(u.Id, out var r) ? r : _ranked[u.Id] = new Ranked();
	/// <summary>1 + the players with more PvP points.</summary>
	public int PvpRank(User u) => Users.Values.Count(x => x.PvpPoint > u.PvpPoint) + 1;
	static JsonObject St(int s) => new JsonObject { ["status"] = s };

	partial void AddPvpRoutes()
	{
		// the PvP teams, checked as the race teams are; team_no becomes the team used
		_routes["UserPvpTeam"] = Session((u, q) =>
		{
			var keep = u.Teams;
			u.Teams = u.PvpTeams;
			var a = UserTeam(u, q);
			u.PvpTeams = u.Teams; u.Teams = keep;
			if (a["status"] != null) return a;
			RankedOf(u).TeamNo = q.Int("team_no");
			return new JsonObject { ["team"] = TeamJson(u.PvpTeams) };
		});
		_routes["GetPvpRank"] = Session((u, q) =>
		{
			int count = Math.Max(1, q.Int("count"));
			var all = Users.Values.OrderByDescending(x => x.PvpPoint).ThenBy(x => x.Id).ToList();
			return new JsonObject { ["myRankInfo"] = RankJson(u), ["rank_info"] = new JsonArray(all.Skip(q.Int("offset")).Take(count).Select(RankJson).ToArray()), ["maxPage"] = (all.Count + count - 1) / count };
		});
		_routes["PvpRaceStart"] = Session(PvpRaceStart);
		_routes["GetPvpRankReward"] = Session((u, q) => new JsonObject
		{
			["pvp_reward_log"] = Log(RankedOf(u).RankTaken), ["pvp_rank_reward"] = Master["pvp_rank_reward"].DeepClone(), ["rank"] = PvpRank(u),
		});
		_routes["GetPvpPointReward"] = Session((u, q) => new JsonObject
		{
			["pvp_reward_log"] = Log(RankedOf(u).PointTaken), ["pvp_point_reward"] = Master["pvp_point_reward"].DeepClone(), ["pvp_point"] = u.PvpPoint,
		});
		// a rank reward: while the ranking is counted (event 0), for the user's rank band; once
		_routes["PvpRewardClearRanking"] = Session((u, q) => Claim(u, "pvp_rank_reward", q.Int("reward_id"), RankedOf(u).RankTaken,
			r => PvpEvent == 0 && (int)r["rank_from"] <= PvpRank(u) && PvpRank(u) <= (int)r["rank_to"]));
		// a point reward: once the user's PvP points reach it; once
		_routes["PvpRewardClearPoint"] = Session((u, q) => Claim(u, "pvp_point_reward", q.Int("reward_id"), RankedOf(u).PointTaken, r => u.PvpPoint >= (int)r["pvp_point"]));
		// fever stages, open during the fever event
		_routes["GetFeverStage"] = Session((u, q) => PvpEvent != 2 ? St(PC.NOT_ALLOWED) : new JsonObject { ["fever_stage"] = new JsonArray(Master["fever_stage_master"].AsArray()
			.Select(s => (JsonNode)new JsonObject { ["fever_id"] = (int)s["fever_id"], ["fever_ticket"] = (int)s["fever_ticket"], ["time"] = (int)s["time"], ["speed"] = (int)s["speed"] }).ToArray()) });
		// the stage is the one costing use_key fever keys; the keys are taken
		_routes["FeverStart"] = Session((u, q) =>
		{
			var s = Master["fever_stage_master"].AsArray().FirstOrDefault(x => (int)x["fever_ticket"] == q.Int("use_key"));
			if (PvpEvent != 2) return St(PC.NOT_ALLOWED);
			if (s == null) return St(PC.ERROR);
			if (u.FeverKey < q.Int("use_key")) return St(PC.NOT_ENOUGH);
			u.FeverKey -= q.Int("use_key");
			return new JsonObject { ["fever"] = u.FeverKey, ["fever_info"] = s.DeepClone() };
		});
	}

	static JsonArray Log(HashSet<int> taken) => new(taken.Select(n => (JsonNode)new JsonObject { ["reward_no"] = n }).ToArray());

	JsonNode RankJson(User o)
	{
		var leader = o.Monsters.FirstOrDefault(m => m.Serial == o.PvpTeams[Math.Clamp(RankedOf(o).TeamNo, 1, 5) - 1][0]);
		return new JsonObject { ["rank"] = PvpRank(o), ["user_id"] = o.Id, ["deck1"] = leader?.Id ?? 0, ["pvp_point"] = o.PvpPoint, ["today_pvp_point"] = RankedOf(o).Today, ["name"] = E(o.Name) };
	}

	// a reward row given once when ALLOWED: fever keys, crystals, tickets, friend points, gold, monsters of each grade
	JsonObject Claim(User u, string table, int no, HashSet<int> taken, Func<JsonNode, bool> allowed)
	{
		var r = Master[table].AsArray().FirstOrDefault(x => (int)x["reward_no"] == no);
		if (r == null) return St(PC.ERROR);
		if (taken.Contains(no)) return St(PC.TAKEN);
		if (!allowed(r)) return St(PC.NOT_ALLOWED);
		int V(string k) => (int?)r[k] ?? 0;
		u.FeverKey += V("fever"); u.Crystal += V("crystal"); u.PvpTicket += V("pvp_ticket"); u.FriendPoint += V("frindly_point"); u.Gold += V("coin");
		for (int g = 1; g <= 4; g++)
		{
			var ids = Master["monster_master"].AsArray().Where(m => (int)m["grade"] == g).Select(m => (int)m["monster_id"]).ToList();
			for (int i = 0; i < V($"grade{g}_monster_cnt") && ids.Count > 0; i++) AddMonster(u, ids[_rnd.Next(ids.Count)], 0, true);
		}
		taken.Add(no);
		return new JsonObject { ["reward_log"] = Log(taken) };
	}

	// ranked PvP: during the PvP event, a ticket taken, the nearest player in PvP points as the enemy with his chosen PvP team
	JsonObject PvpRaceStart(User u, Request q)
	{
		if (PvpEvent != 1) return St(PC.TIME_X);
		if (u.PvpTicket < 1) return St(PC.NOT_ENOUGH);
		var o = Users.Values.Where(x => x.Id != u.Id && x.Monsters.Count > 0).OrderBy(x => Math.Abs(x.PvpPoint - u.PvpPoint)).ThenBy(x => x.Id).FirstOrDefault();
		if (o == null) return St(PC.ERROR);
		u.PvpTicket--; u.PvpRuns++;
		_fighting[u.Id] = o.Id;
		var team = o.PvpTeams[Math.Clamp(RankedOf(o).TeamNo, 1, 5) - 1].Select(s => o.Monsters.FirstOrDefault(m => m.Serial == s)).Where(m => m != null);
		return new JsonObject
		{
			["monsters"] = new JsonArray(team.Select(m => (JsonNode)new JsonObject { ["monster_id"] = m.Id, ["exp"] = m.Exp }).ToArray()),
			["enemy"] = new JsonObject { ["battle_user_id"] = o.Id, ["name"] = E(o.Name), ["level"] = o.Level, ["battle_user_rank"] = PvpRank(o), ["battle_user_pvp_point"] = o.PvpPoint },
			["pvp_ticket"] = u.PvpTicket, ["is_dummy"] = 0,
		};
	}

	/// <summary>PvP points a win gives: the PvP race for the user's level (the highest min_level within it).</summary>
	public int PvpWinPoint(User u) => Master["pvp_master"].AsArray().Where(p => (int)p["min_level"] <= u.Level).Select(p => (int)p["point"]).LastOrDefault();

	// a PvP result (sent as a race result): a win gives the PvP points, a loss counts; the user as the race result gives it
	JsonObject PvpResult(User u, Request q)
	{
		_fighting.Remove(u.Id);
		int got = q.Int("result") == 1 ? PvpWinPoint(u) : 0;
		if (got > 0) { u.Wins++; u.PvpPoint += got; RankedOf(u).Today += got; } else u.Loses++;
		Regen(u);
		return new JsonObject
		{
			["level"] = u.Level, ["get_gold"] = 0, ["get_exp"] = 0, ["get_pvp_point"] = got, ["pvp_point"] = u.PvpPoint, ["pvp_ticket"] = u.PvpTicket,
			["rp"] = u.Rp, ["update_d"] = u.RpTime, ["gold"] = u.Gold, ["exp"] = u.Exp, ["point"] = u.FriendPoint,
			["cost"] = LevelInt(u.Level, "cost"), ["max_friend"] = LevelInt(u.Level, "friend_max"),
		};
	}
}
