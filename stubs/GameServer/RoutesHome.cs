// Game server stand-in: the home page's routes (home, news and gifts, missions, coupons), computed from the
// user's state and the master tables (mission_master, login_bonus, events, coupons).
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	public const int OVER = 23, COUPON_USED = 30, COUPON_UNKNOWN = 31, STONE_MAX = 999;
	/// <summary>Login bonus per user: days taken, and the day (unix days) of the last one.</summary>
	public readonly Dictionary<int, (int days, long day)> Bonus = new();
	readonly Dictionary<int, HashSet<string>> _coupons = new();

	partial void AddHomeRoutes()
	{
		_routes["UserHome"] = Session(Home);
		_routes["InfoConfirmation"] = Session(InfoConfirmation);
		_routes["GetGift"] = Session((u, q) => Gifts(u, new[] { q.Int("info_id") }, true));
		_routes["GetGifts"] = Session((u, q) => Gifts(u, q.Str("ids").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse), false));
		_routes["UserMission"] = Session(UserMission);
		_routes["CouponNumber"] = Session(CouponNumber);
	}

	// home: the login bonus of a new day first, then the user, missions, friends, news/gifts, guerrilla races, events
	JsonObject Home(User u, Request q)
	{
		long today = Now / 86400;
		Bonus.TryGetValue(u.Id, out var b);
		bool fresh = b.day < today;
		if (fresh)
		{
			b = (b.days % 30 + 1, today);
			Bonus[u.Id] = b;
			var rows = Master["login_bonus"].AsArray();
			var r = rows[(b.days - 1) % rows.Count];
			Give(u, (int)r["type"], (int)r["num"]);
		}
		var a = UserHome(u, q);
		a["new_daily_reward"] = fresh ? 1 : 0;
		a["daily_reward_id"] = b.days;
		a["daily_reward_type"] = 1;
		a["guerrilla"] = Master["guerrilla"]?.DeepClone() ?? new JsonArray();
		foreach (var (field, place) in new[] { ("events", 1), ("banners", 2) })
			a[field] = new JsonArray(Master["events"].AsArray().Where(e => (int)e["place"] == place && (long)e["start_d"] <= Now && Now <= (long)e["end_d"])
				.Select(e => (JsonNode)new JsonObject { ["link_type"] = (int)e["link_type"], ["title"] = E((string)e["title"]), ["description"] = E((string)e["description"]),
					["banner_url"] = E((string)e["banner_url"]), ["link_url"] = E((string)e["link_url"]), ["start_d"] = (long)e["start_d"], ["end_d"] = (long)e["end_d"] }).ToArray());
		return a;
	}

	/// <summary>Adds an amount of a gift type (1 gold, 2 friend pt, 3 crystal, 4 pvp pt, 5 ticket, 8 fever key, 9-14 stones).</summary>
	static void Give(User u, int type, int n)
	{
		switch (type)
		{
			case 1: u.Gold += n; break;
			case 2: u.FriendPoint += n; break;
			case 3: u.Crystal += n; break;
			case 4: u.PvpPoint += n; break;
			case 5: u.PvpTicket += n; break;
			case 8: u.FeverKey += n; break;
			case >= 9 and <= 14: u.Stones[type - 9] += n; break;
		}
	}

	JsonObject InfoConfirmation(User u, Request q)
	{
		var i = u.Infos.FirstOrDefault(x => x.Id == q.Int("info_id") && x.Type == 0);
		if (i == null) return new JsonObject { ["status"] = PARAM };
		u.Infos.Remove(i);
		return new JsonObject();
	}

	// gifts claimed: [{type, gift}] (gift a monster for type 6); stones past 999 or a full box are refused (23), one at a time, or left in the box
	JsonObject Gifts(User u, IEnumerable<int> ids, bool one)
	{
		var got = new JsonArray();
		foreach (int id in ids)
		{
			var i = u.Infos.FirstOrDefault(x => x.Id == id && x.Type != 0);
			if (i == null) return new JsonObject { ["status"] = PARAM };
			bool fits = i.Type == 6 ? u.Monsters.Count + i.Num <= u.Box : i.Type < 9 || u.Stones[i.Type - 9] + i.Num <= STONE_MAX;
			if (!fits)
			{
				if (one) return new JsonObject { ["status"] = OVER };
				continue;
			}
			u.Infos.Remove(i);
			for (int n = 0; n < (i.Type == 6 ? i.Num : 1); n++)
				got.Add(new JsonObject { ["type"] = i.Type, ["gift"] = i.Type == 6 ? MonsterJson(AddMonster(u, i.ItemId, 0, true)) : i.Num });
			if (i.Type != 6) Give(u, i.Type, i.Num);
		}
		return new JsonObject { ["gifts"] = got };
	}

	// missions: one (mission_id) or every one done; the reward is added and the mission marked taken
	JsonObject UserMission(User u, Request q)
	{
		var ids = q.Form.ContainsKey("mission_id") ? new[] { q.Int("mission_id") } : Master["mission_master"].AsArray().Select(m => (int)m["mission_id"]).ToArray();
		var got = new JsonArray();
		foreach (int id in ids.Where(i => MissionStatus(u, i) == 1))
		{
			var m = Master["mission_master"].AsArray().First(r => (int)r["mission_id"] == id);
			int type = (int)m["reward_type"], v = (int)m["reward_value"];
			u.MissionsTaken.Add(id);
			if (type != 6) Give(u, type, v);
			got.Add(new JsonObject { ["mission_id"] = id, ["type"] = type, ["gift"] = type == 6 ? MonsterJson(AddMonster(u, v, 0, true)) : v });
		}
		if (q.Form.ContainsKey("mission_id"))
			return got.Count == 0 ? new JsonObject { ["status"] = PARAM } : new JsonObject { ["mission_status"] = got[0].DeepClone() };
		return new JsonObject { ["mission_status"] = got };
	}

	// coupon: a known code gives its item once per user
	JsonObject CouponNumber(User u, Request q)
	{
		string code = q.Str("coupon").Trim();
		var c = Master["coupons"].AsArray().FirstOrDefault(x => string.Equals((string)x["code"], code, StringComparison.OrdinalIgnoreCase));
		if (c == null) return new JsonObject { ["status"] = COUPON_UNKNOWN };
		var used = _coupons.TryGetValue(u.Id, out var s) ? s : _coupons[u.Id] = new HashSet<string>();
		if (!used.Add((string)c["code"])) return new JsonObject { ["status"] = COUPON_USED };
		Give(u, (int)c["type"], (int)c["gift"]);
		return new JsonObject { ["item"] = new JsonObject { ["type"] = (int)c["type"], ["gift"] = (int)c["gift"] } };
	}
}
