// Game server stand-in: the monster pages' routes (dex, power-up, evolution, sell, team order),
// computed from the user's monsters and the master tables (monster_master, monster_evol_master, monster_level_master).
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	public const int PARAM = 3, MON_SHORT = 13, MON_TEAM_COST = 17;
	public const int MON_SELL_MAX = 20, MON_MATERIAL_MAX = 10;
	/// <summary>Exp one upgrade stone gives (enchant_01..03).</summary>
	public static readonly int[] MonStoneExp = { 500, 2000, 8000 };
	/// <summary>Monster ids each user has had (the dex's "got").</summary>
	readonly Dictionary<int, HashSet<int>> _got = new();

	partial void AddMonsterRoutes()
	{
		_routes["UserPictorial"] = Session(UserPictorial);
		_routes["MonsterUpgrade"] = Session(MonsterUpgrade);
		_routes["MonsterNewEvolve"] = Session(MonsterNewEvolve);
		_routes["MonsterSell"] = Session(MonsterSell);
		_routes["UserTeam"] = Session(UserTeam);
	}

	JsonNode MonRow(int id) => Master["monster_master"].AsArray().FirstOrDefault(r => (int)r["monster_id"] == id);
	int MonInt(int id, string k) => (int)MonRow(id)[k];

	/// <summary>Level from total exp (monster_level_master), capped at the monster's max_level.</summary>
	public int MonsterLevel(Monster m)
	{
		int lv = 1;
		foreach (JsonNode r in Master["monster_level_master"].AsArray())
			if (m.Exp >= (int)r["exp"]) lv = (int)r["level"];
		return Math.Min(lv, MonInt(m.Id, "max_level"));
	}

	int MonMaxExp(int id) => (int)Master["monster_level_master"][MonInt(id, "max_level") - 1]["exp"];

	HashSet<int> MonGot(User u)
	{
		if (!_got.TryGetValue(u.Id, out var s)) _got[u.Id] = s = new HashSet<int>();
		foreach (var m in u.Monsters) s.Add(m.Id);
		return s;
	}

	public bool MonInTeam(User u, long serial) => u.Teams.Concat(u.PvpTeams).Any(t => t.Contains(serial));

	/// <summary>Serials from a csv; null when one is not the user's or repeats.</summary>
	List<Monster> MonOwned(User u, string csv)
	{
		var ids = csv.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => long.TryParse(s, out long l) ? l : -1).ToList();
		var ms = ids.Select(s => u.Monsters.FirstOrDefault(m => m.Serial == s)).ToList();
		return ms.Contains(null) || ids.Distinct().Count() != ids.Count ? null : ms;
	}

	// dex: 2 got, 1 seen (in a friend's team), 3 not met
	JsonObject UserPictorial(User u, Request q)
	{
		var got = MonGot(u);
		var seen = u.Friends.Where(f => f.Value == 2 && Users.ContainsKey(f.Key)).SelectMany(f => Users[f.Key].Monsters).Select(m => m.Id).ToHashSet();
		var rows = Master["monster_master"].AsArray().Select(r => (int)r["monster_id"])
			.Select(id => (JsonNode)new JsonObject { ["monster_id"] = id, ["pictorial"] = got.Contains(id) ? 2 : seen.Contains(id) ? 1 : 3 });
		return new JsonObject { ["pictorial"] = new JsonArray(rows.ToArray()) };
	}

	// power-up: exp = sum of composition_exp x material level + stones' exp, as much as the card takes up to its max level;
	// price = target level x 100 x (materials + stones)
	JsonObject MonsterUpgrade(User u, Request q)
	{
		var t = u.Monsters.FirstOrDefault(m => m.Serial.ToString() == q.Str("serial_id"));
		var mats = MonOwned(u, q.Str("materials"));
		int[] stones = { q.Int("enchant_01"), q.Int("enchant_02"), q.Int("enchant_03") };
		if (t == null || mats == null || mats.Contains(t) || mats.Count > MON_MATERIAL_MAX || mats.Any(m => MonInTeam(u, m.Serial))
			|| stones.Any(n => n < 0) || mats.Count + stones.Sum() == 0) return new JsonObject { ["status"] = PARAM };
		int level = MonsterLevel(t), max = MonInt(t.Id, "max_level");
		if (level >= max) return new JsonObject { ["status"] = PARAM };
		int price = level * 100 * (mats.Count + stones.Sum());
		if (u.Gold < price || Enumerable.Range(0, 3).Any(i => stones[i] > u.Stones[i])) return new JsonObject { ["status"] = MON_SHORT };
		MonGot(u);
		int exp = mats.Sum(m => MonInt(m.Id, "composition_exp") * MonsterLevel(m)) + Enumerable.Range(0, 3).Sum(i => stones[i] * MonStoneExp[i]);
		exp = Math.Min(exp, MonMaxExp(t.Id) - t.Exp);	// the exp the card gains, up to its max level
		t.Exp += exp;
		for (int i = 0; i < 3; i++) u.Stones[i] -= stones[i];
		u.Monsters.RemoveAll(mats.Contains);
		u.Gold -= price;
		u.Grown++;
		int up = MonsterLevel(t) - level;
		var a = new JsonObject { ["exp"] = exp, ["result"] = up == 0 ? 1 : MonsterLevel(t) >= max ? 3 : 2, ["monster"] = MonsterJson(t), ["gold"] = u.Gold };
		for (int i = 0; i < 3; i++) a[StoneNames[i]] = u.Stones[i];
		return a;
	}

	// evolution: a max-level monster with a monster_evol_master row becomes evol_id (same serial, exp 0) for price and stones
	JsonObject MonsterNewEvolve(User u, Request q)
	{
		var t = u.Monsters.FirstOrDefault(m => m.Serial.ToString() == q.Str("serial_id"));
		var e = t == null ? null : Master["monster_evol_master"].AsArray().FirstOrDefault(r => (int)r["base_id"] == t.Id);
		if (e == null || MonsterLevel(t) < MonInt(t.Id, "max_level")) return new JsonObject { ["status"] = PARAM };
		int price = (int)e["price"];
		if (u.Gold < price || Enumerable.Range(0, 3).Any(i => u.Stones[3 + i] < (int)e[StoneNames[3 + i]])) return new JsonObject { ["status"] = MON_SHORT };
		MonGot(u);
		u.Gold -= price;
		for (int i = 0; i < 3; i++) u.Stones[3 + i] -= (int)e[StoneNames[3 + i]];
		t.Id = (int)e["evol_id"];
		t.Exp = 0;
		t.New = true;
		MonGot(u);
		var a = new JsonObject { ["monster"] = MonsterJson(t), ["gold"] = u.Gold };
		for (int i = 3; i < 6; i++) a[StoneNames[i]] = u.Stones[i];
		return a;
	}

	// sell: up to 20 monsters not in a team; gold gained = sum of sale gold x level
	JsonObject MonsterSell(User u, Request q)
	{
		var ms = MonOwned(u, q.Str("ids"));
		if (ms == null || ms.Count == 0 || ms.Count > MON_SELL_MAX || ms.Any(m => MonInTeam(u, m.Serial))) return new JsonObject { ["status"] = PARAM };
		MonGot(u);
		int gold = ms.Sum(m => MonInt(m.Id, "gold") * MonsterLevel(m));
		u.Monsters.RemoveAll(ms.Contains);
		u.Gold += gold;
		return new JsonObject { ["gold"] = gold };
	}

	// team order: {"1":"s,s,s,s",...,"5":...}; each team's cost within the level's deck cost
	JsonObject UserTeam(User u, Request q)
	{
		JsonObject json;
		try { json = JsonNode.Parse(q.Str("team")).AsObject(); }
		catch { return new JsonObject { ["status"] = PARAM }; }
		var teams = u.Teams.Select(t => (long[])t.Clone()).ToArray();
		foreach (var (k, v) in json)
		{
			if (!int.TryParse(k, out int n) || n < 1 || n > teams.Length) return new JsonObject { ["status"] = PARAM };
			// an empty slot is 0, or -1 where the client's deck was never filled (Param.TeamDeck.clear)
			var ids = ((string)v).Split(',').Select(s => long.TryParse(s, out long l) ? Math.Max(l, 0) : -1).ToArray();
			if (ids.Length != 4 || ids.Any(s => s != 0 && u.Monsters.All(m => m.Serial != s)) || ids.Where(s => s != 0).Distinct().Count() != ids.Count(s => s != 0))
				return new JsonObject { ["status"] = PARAM };
			if (ids.Where(s => s != 0).Sum(s => MonInt(u.Monsters.First(m => m.Serial == s).Id, "cost")) > LevelInt(u.Level, "cost"))
				return new JsonObject { ["status"] = MON_TEAM_COST };
			teams[n - 1] = ids;
		}
		if (q.Int("team_no") < 1 || q.Int("team_no") > teams.Length) return new JsonObject { ["status"] = PARAM };
		u.Teams = teams;
		return new JsonObject { ["team"] = TeamJson(u.Teams) };
	}
}
