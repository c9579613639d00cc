// Stands in for the game server's friend and gacha routes: friends among the server's users (1 asked, 2 friends,
// limits from level_master's friend_max) and gacha draws (monsters by grade weight, stones), costs taken from the user.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	/// <summary>Statuses of these routes (NetUtility.Status) and the stone cap.</summary>
	static class FG { public const int ID_NG = 40, ACCEPT_OVER = 41, REQUEST_OVER = 42, FRIEND_FULL = 17, PARAM = 3, STONE_MAX = 999; }
	/// <summary>Gacha types 1 friend points, 2 crystals (rare), 3 crystals (VS: stones): cost a draw, weight of each grade 1..3.</summary>
	static readonly (int type, string name, bool crystal, int cost, int[] grade)[] Gachas = {
		(1, "Friendship Gacha", false, 200, new[] { 70, 25, 5 }),
		(2, "Rare Gacha", true, 5, new[] { 0, 75, 25 }),
		(3, "Special Gacha", true, 5, null) };
	/// <summary>VS draw weight of each stone (StoneNames order); a draw gives 1..3 of a _01, 1..2 of a _02, 1 of a _03.</summary>
	static readonly int[] StoneWeights = { 30, 20, 10, 20, 13, 7 };
	public Random GachaRandom = new();

	partial void AddFriendGachaRoutes()
	{
		_routes["UserFriend"] = Session((u, q) => new JsonObject { ["friends"] = new JsonArray(u.Friends.Where(f => Users.ContainsKey(f.Key)).Select(f => FriendJson(Users[f.Key], f.Value)).ToArray()) });
		_routes["FriendSearch"] = Session((u, q) =>
			!Users.TryGetValue(q.Int("target_user_id"), out var o) || o == u ? FgStatus(FG.ID_NG) : new JsonObject { ["friend"] = FriendJson(o, u.Friends.GetValueOrDefault(o.Id)) });
		_routes["FriendRequest"] = Session(FriendRequest);
		_routes["FriendCommit"] = Session(FriendCommit);
		_routes["FriendDelete"] = Session((u, q) =>
		{
			int t = q.Int("target_user_id");
			if (u.Friends.GetValueOrDefault(t) != 2) return FgStatus(FG.ID_NG);
			u.Friends.Remove(t);
			Users[t].Friends.Remove(u.Id);
			return FgStatus(OK);
		});
		_routes["GachaEvent"] = Session((u, q) => new JsonObject { ["events"] = new JsonArray(Gachas.Select(g => (JsonNode)new JsonObject {
			["link_type"] = 1, ["banner_url"] = E("http://game.example/banner/gacha_" + g.type + ".png"), ["title"] = E(g.name), ["description"] = E(""),
			["link_url"] = E(""), ["start_d"] = Now - 86400, ["end_d"] = Now + 7 * 86400 }).ToArray()) });
		_routes["ShopGacha"] = Session(ShopGacha);
	}

	static JsonObject FgStatus(int s) => new JsonObject { ["status"] = s };
	int FriendCount(User u) => u.Friends.Count(f => f.Value == 2);
	int FriendMax(User u) => LevelInt(u.Level, "friend_max");

	// a request: the target must exist and have room, the sender too
	JsonObject FriendRequest(User u, Request q)
	{
		if (!Users.TryGetValue(q.Int("target_user_id"), out var o) || o == u || u.Friends.GetValueOrDefault(o.Id) == 2) return FgStatus(FG.ID_NG);
		if (FriendCount(u) >= FriendMax(u)) return FgStatus(FG.REQUEST_OVER);
		if (FriendCount(o) >= FriendMax(o)) return FgStatus(FG.ACCEPT_OVER);
		o.Friends.TryAdd(u.Id, 1);
		return FgStatus(OK);
	}

	// mode 1 accepts a request (both become friends, up to the friend limit), mode 2 refuses it
	JsonObject FriendCommit(User u, Request q)
	{
		int t = q.Int("target_user_id"), mode = q.Int("mode");
		if (u.Friends.GetValueOrDefault(t) != 1 || !Users.TryGetValue(t, out var o) || mode < 1 || mode > 2) return FgStatus(FG.ID_NG);
		if (mode == 2) { u.Friends.Remove(t); return FgStatus(OK); }
		if (FriendCount(u) >= FriendMax(u) || FriendCount(o) >= FriendMax(o)) return FgStatus(FG.FRIEND_FULL);
		u.Friends[t] = 2;
		o.Friends[u.Id] = 2;
		return FgStatus(OK);
	}

	// count draws of a type: the cost comes off first; monsters join the box, stones stop at 999
	JsonObject ShopGacha(User u, Request q)
	{
		int count = q.Int("count");
		var g = Gachas.FirstOrDefault(x => x.type == q.Int("type"));
		if (g.name == null || count < 1 || count > 10) return FgStatus(FG.PARAM);
		int cost = g.cost * count;
		if ((g.crystal ? u.Crystal : u.FriendPoint) < cost) return FgStatus(FG.PARAM);
		if (g.grade != null && u.Monsters.Count > u.Box) return FgStatus(FG.PARAM);
		if (g.crystal) u.Crystal -= cost; else u.FriendPoint -= cost;
		var a = new JsonObject { ["point"] = u.FriendPoint, ["crystal"] = u.Crystal };
		var list = new JsonArray();
		for (int i = 0; i < count; i++)
		{
			if (g.grade == null)
			{
				int s = GachaPick(StoneWeights), n = GachaRandom.Next(1, 4 - s % 3);
				u.Stones[s] = Math.Min(FG.STONE_MAX, u.Stones[s] + n);
				list.Add(new JsonObject { ["type"] = StoneNames[s], ["count"] = n });
				continue;
			}
			int grade = GachaPick(g.grade) + 1;
			var pool = Master["monster_master"].AsArray().Where(r => (int)r["grade"] == grade).Select(r => (int)r["monster_id"]).ToList();
			int id = pool[GachaRandom.Next(pool.Count)];
			list.Add(MonsterJson(AddMonster(u, id, 0, !u.Monsters.Any(m => m.Id == id))));
		}
		a[g.grade == null ? "items" : "monsters"] = list;
		for (int i = 0; i < 6; i++) a[StoneNames[i]] = u.Stones[i];
		return a;
	}

	/// <summary>An index drawn by weight.</summary>
	int GachaPick(int[] w)
	{
		int r = GachaRandom.Next(w.Sum());
		for (int i = 0; ; i++) if ((r -= w[i]) < 0) return i;
	}
}
