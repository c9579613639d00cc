// Stands in for the game's server: an HttpListener on 127.0.0.1 that answers the client's NetUtility routes
// (POST form to "/" + ROUTE, JSON answer with "status", 0 = OK) from the master tables in master.json and the
// players' state kept in memory. Any other path answers a blank placeholder.
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace GameServer;

public static class Program
{
	public static void Main(string[] args)
	{
		var server = new Server();
		int port = Options(server, args);
		server.Start(port);
		Console.WriteLine("game server stand-in on 127.0.0.1:" + port);
		var quit = new ManualResetEventSlim();
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
		quit.Wait();
		server.Stop();
	}

	/// <summary>The start's options: --port N (returned, 8080 by default), --min-code-ver N, --pvp-event N (the event running, as pvp_status).</summary>
	public static int Options(Server server, string[] args)
	{
		int port = 8080;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			if (args[i] == "--min-code-ver") server.MinCodeVer = int.Parse(args[i + 1]);
			if (args[i] == "--pvp-event") server.PvpEvent = int.Parse(args[i + 1]);
		}
		return port;
	}
}

public class User
{
	public int Id, Level = 1, Tutorial, Exp, Gold, Crystal, FriendPoint, PvpPoint, PvpTicket, FeverKey, Box, Rp, Title = 1, Wins, Loses, Grown, PvpRuns;
	public long RpTime, LoginTime;
	public string Password, Name;
	public int[] Stones = new int[6];				// enchant_01..03, evolution_01..03
	public List<Monster> Monsters = new();
	public long[][] Teams = NewTeams(), PvpTeams = NewTeams();
	public Dictionary<int, int> Friends = new();	// user id -> 1 asked to be friends, 2 friend
	public Dictionary<int, int[]> Races = new();	// race id -> clear_flg, read_flg, star
	public HashSet<int> MissionsTaken = new();
	public List<Info> Infos = new();
	static long[][] NewTeams() => Enumerable.Range(0, 5).Select(_ => new long[4]).ToArray();
}

public class Monster { public long Serial; public int Id, Exp; public bool New; }
public class Info { public int Id, Type, ItemId, Num; public string Message; }

public class Request
{
	public Dictionary<string, string> Form = new();
	public string Str(string k) => Form.TryGetValue(k, out var v) ? v : "";
	public int Int(string k) => int.TryParse(Str(k), out int i) ? i : 0;
}

public partial class Server
{
	static readonly string[][] Groups = {
		new[] { "monster_master", "monster_evol_master", "monster_skill_master" },
		new[] { "map_master", "area_master", "operator_master", "race_master", "race_info_master", "pvp_master", "operator_skill_master", "story_master", "skill_pattern_master", "skill_words_master" },
		new[] { "level_master", "monster_level_master", "mission_master", "tips_master", "ui_text_master", "help_list_master" } };
	static readonly string[] StoneNames = { "enchant_01", "enchant_02", "enchant_03", "evolution_01", "evolution_02", "evolution_03" };
	public const int OK = 0, SESSION = 22, UPDATE = 99;

	public readonly JsonObject Master;
	/// <summary>ver_monster, ver_race, ver_kernel: a client holding another version gets that group of tables.</summary>
	public int[] Versions;
	/// <summary>A client whose code_ver is lower is told to update (status 99).</summary>
	public int MinCodeVer;
	/// <summary>Answer every version change with 33 (every table), not only a fresh client's (versions 0).</summary>
	public bool FullTables;
	public readonly Dictionary<int, User> Users = new();
	readonly Dictionary<string, Func<Request, JsonObject>> _routes;
	HttpListener _http;
	long _serial = 100000;
	int _infoId;

	public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	public static string E(string s) => Uri.EscapeDataString(s ?? "");

	public Server(string masterFile = null)
	{
		Master = JsonNode.Parse(File.ReadAllText(masterFile ?? Path.Combine(AppContext.BaseDirectory, "master.json"))).AsObject();
		Versions = new[] { (int)Master["ver_monster"], (int)Master["ver_race"], (int)Master["ver_kernel"] };
		MinCodeVer = (int)Master["code_ver"];
		// level rows 1..100 (exp is the total to reach the level; the rewards in friend points and gold, totals the race result
		// gives the client), monster level rows 1..99
		var lv = new JsonArray();
		var mlv = new JsonArray();
		for (int l = 1; l <= 100; l++)
			lv.Add(new JsonObject { ["level"] = l, ["exp"] = 50 * (l - 1) * l, ["cost"] = 20 + 2 * (l - 1), ["rp"] = 20 + (l - 1) / 2, ["friend_max"] = 10 + (l - 1) / 5,
				["reward_type1"] = 2, ["reward_id1"] = 0, ["reward_qty1"] = 10 * l, ["reward_type2"] = 1, ["reward_id2"] = 0, ["reward_qty2"] = 100 * l });
		for (int l = 1; l < 100; l++)
			mlv.Add(new JsonObject { ["grow_type"] = 1, ["level"] = l, ["exp"] = 20 * (l - 1) * l });
		Master["level_master"] = lv;
		Master["monster_level_master"] = mlv;
		// the client reads the tables' text with getFieldStrDec
		foreach (string t in Groups.SelectMany(g => g))
			foreach (JsonObject row in Master[t].AsArray())
				foreach (string k in row.Select(p => p.Key).ToList())
					row[k] = Enc(row[k]);
		foreach (JsonNode j in Master["users"].AsArray())
		{
			var u = new User { Id = (int)j["user_id"], Password = (string)j["password"], Name = (string)j["name"], Level = (int)j["level"], PvpPoint = (int)j["pvp_point"], LoginTime = Now - 5400 * (Users.Count + 1) };
			u.Exp = LevelInt(u.Level, "exp");
			foreach (JsonNode m in j["monsters"].AsArray()) AddMonster(u, (int)m[0], (int)m[1], false);
			SetFirstTeams(u);
			Users[u.Id] = u;
		}
		_routes = new() { ["ApVer"] = ApVer, ["UserLogin"] = UserLogin, ["UserHome"] = Session(UserHome) };
		AddHomeRoutes(); AddFriendGachaRoutes(); AddMonsterRoutes(); AddRaceRoutes(); AddPvpRoutes(); AddGameRoutes(); AddTutorialRoutes();
	}

	// Each job's routes, in a file of its own (Routes*.cs).
	partial void AddHomeRoutes();
	partial void AddFriendGachaRoutes();
	partial void AddMonsterRoutes();
	partial void AddRaceRoutes();
	partial void AddPvpRoutes();
	partial void AddGameRoutes();
	partial void AddTutorialRoutes();

	static JsonNode Enc(JsonNode n) => n switch
	{
		JsonValue v when v.TryGetValue(out string s) => E(s),
		JsonArray a => new JsonArray(a.Select(Enc).ToArray()),
		_ => n?.DeepClone(),
	};

	public void Start(int port)
	{
		_http = new HttpListener();
		_http.Prefixes.Add("http://127.0.0.1:" + port + "/");
		_http.Start();
		Task.Run(Loop);
	}

	public void Stop()
	{
		_http?.Close();
		_http = null;
	}

	async Task Loop()
	{
		var http = _http;
		while (http.IsListening)
		{
			HttpListenerContext c;
			try { c = await http.GetContextAsync(); }
			catch { return; }
			_ = Task.Run(() => Serve(c));
		}
	}

	void Serve(HttpListenerContext c)
	{
		var res = c.Response;
		byte[] body = Array.Empty<byte>();
		try
		{
			string route = c.Request.Url.AbsolutePath.Trim('/');
			if (c.Request.HttpMethod == "POST" && _routes.TryGetValue(route, out var f))
			{
				var q = ReadForm(c.Request);
				JsonObject a;
				lock (this) a = f(q);
				if (a["status"] == null) a["status"] = OK;
				body = Encoding.UTF8.GetBytes(a.ToJsonString());
				res.ContentType = "application/json";
			}
			else if (c.Request.HttpMethod == "POST")
				res.StatusCode = 404;
		}
		catch (Exception e)
		{
			Console.Error.WriteLine(e);
			res.StatusCode = 500;
		}
		res.ContentLength64 = body.Length;
		res.OutputStream.Write(body);
		res.Close();
	}

	/// <summary>The form, url-encoded or multipart, plus the query.</summary>
	static Request ReadForm(HttpListenerRequest r)
	{
		var q = new Request();
		foreach (string k in r.QueryString.AllKeys.Where(k => k != null)) q.Form[k] = r.QueryString[k];
		string body = new StreamReader(r.InputStream, Encoding.UTF8).ReadToEnd();
		var b = Regex.Match(r.ContentType ?? "", "multipart/form-data.*boundary=\"?([^\";]+)");
		if (b.Success)
		{
			foreach (string part in body.Split("--" + b.Groups[1].Value))
			{
				int h = part.IndexOf("\r\n\r\n");
				var n = Regex.Match(part, "name=\"?([^\";\r\n]*)");
				if (h >= 0 && n.Success) q.Form[n.Groups[1].Value] = part[(h + 4)..].TrimEnd('\r', '\n');
			}
		}
		else
		{
			foreach (string kv in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int e = kv.IndexOf('=');
				if (e > 0) q.Form[WebUtility.UrlDecode(kv[..e])] = WebUtility.UrlDecode(kv[(e + 1)..]);
			}
		}
		return q;
	}

	/// <summary>Routes that need a known user_id and its password; others get 22 (log in again).</summary>
	Func<Request, JsonObject> Session(Func<User, Request, JsonObject> f) => q =>
		Users.TryGetValue(q.Int("user_id"), out var u) && u.Password == q.Str("password") ? f(u, q) : new JsonObject { ["status"] = SESSION };

	JsonNode LevelRow(int level) => Master["level_master"][Math.Clamp(level, 1, 100) - 1];
	int LevelInt(int level, string k) => (int)LevelRow(level)[k];

	Monster AddMonster(User u, int id, int exp, bool isNew)
	{
		var m = new Monster { Serial = ++_serial, Id = id, Exp = exp, New = isNew };
		u.Monsters.Add(m);
		return m;
	}

	static void SetFirstTeams(User u)
	{
		for (int i = 0; i < 4 && i < u.Monsters.Count; i++) u.Teams[0][i] = u.PvpTeams[0][i] = u.Monsters[i].Serial;
	}

	/// <summary>RP comes back one every 600 s up to the level's maximum; Rp holds the value at RpTime.</summary>
	void Regen(User u)
	{
		int max = LevelInt(u.Level, "rp");
		long now = Now;
		if (u.Rp >= max) { u.RpTime = now; return; }
		long got = (now - u.RpTime) / 600;
		u.Rp = (int)Math.Min(max, u.Rp + got);
		u.RpTime = u.Rp >= max ? now : u.RpTime + got * 600;
	}

	// version check: 0 up to date, 12 the changed groups of tables, 33 every table, 99 update the client
	JsonObject ApVer(Request q)
	{
		var a = new JsonObject { ["now"] = Now, ["ver_monster"] = Versions[0], ["ver_race"] = Versions[1], ["ver_kernel"] = Versions[2], ["patch_url"] = (string)Master["patch_url"] };
		if (q.Int("code_ver") < MinCodeVer)
		{
			a["status"] = UPDATE;
			return a;
		}
		int[] have = { q.Int("ver_monster"), q.Int("ver_race"), q.Int("ver_kernel") };
		bool changed = Enumerable.Range(0, 3).Any(g => have[g] != Versions[g]), full = changed && (FullTables || have.All(v => v == 0));
		for (int g = 0; g < 3; g++)
			if (have[g] != Versions[g] || full)
				foreach (string t in Groups[g]) a[t] = Master[t].DeepClone();
		// texts in the client's language where the server has them
		if (a["ui_text_master"] is JsonArray texts && Master["ui_text_lang"]?[q.Str("lang")] is JsonObject tr)
			foreach (JsonNode row in texts)
				if (tr[Uri.UnescapeDataString((string)row["indexs"])] is JsonNode t) row["description"] = E((string)t);
		a["status"] = !changed ? OK : full ? 33 : 12;
		return a;
	}

	// log in: a known user_id with its password gets its user, an unknown one a new user, a wrong password 22
	JsonObject UserLogin(Request q)
	{
		int id = q.Int("user_id");
		string pw = q.Str("password");
		if (Users.TryGetValue(id, out var u))
		{
			if (u.Password != pw) return new JsonObject { ["status"] = SESSION };
		}
		else
			u = NewUser(id, pw);
		u.LoginTime = Now;
		var a = UserJson(u);
		a["user_id"] = u.Id;
		a["password"] = u.Password;
		a["config"] = Master["config"].DeepClone();
		return a;
	}

	public User NewUser(int id, string pw)
	{
		JsonNode s = Master["start"];
		var u = new User
		{
			Id = id > 0 ? id : Math.Max(2000, Users.Keys.DefaultIfEmpty(0).Max()) + 1,
			Password = pw != "" ? pw : Guid.NewGuid().ToString("N")[..12],
			Name = (string)s["name"], Gold = (int)s["gold"], Crystal = (int)s["crystal"], FriendPoint = (int)s["friend_point"],
			PvpTicket = (int)s["pvp_ticket"], FeverKey = (int)s["fever_key"], Box = (int)s["box"], RpTime = Now,
		};
		u.Rp = LevelInt(1, "rp");
		Array.Fill(u.Stones, (int)s["stones"]);
		foreach (JsonNode m in s["monsters"].AsArray()) AddMonster(u, (int)m, 0, true);
		SetFirstTeams(u);
		foreach (JsonNode f in s["friends"].AsArray())
		{
			if (!Users.TryGetValue((int)f[0], out var o)) continue;
			u.Friends[o.Id] = (int)f[1];
			if ((int)f[1] == 2) o.Friends[u.Id] = 2;
		}
		foreach (JsonNode g in s["gifts"].AsArray())
			u.Infos.Add(new Info { Id = ++_infoId, Message = (string)g["message"], Type = (int)g["item_type"], ItemId = (int)g["item_id"], Num = (int)g["item_num"] });
		Users[u.Id] = u;
		return u;
	}

	JsonObject UserJson(User u)
	{
		Regen(u);
		var a = new JsonObject
		{
			["status"] = OK, ["name"] = E(u.Name), ["level"] = u.Level, ["exp"] = u.Exp,
			["gold"] = u.Gold, ["crystal"] = u.Crystal, ["point"] = u.FriendPoint, ["pvp_point"] = u.PvpPoint, ["pvp_ticket"] = u.PvpTicket,
			["fever"] = u.FeverKey, ["box"] = u.Box, ["rp"] = u.Rp, ["update_d"] = u.RpTime, ["cost"] = LevelInt(u.Level, "cost"),
			["max_friend"] = LevelInt(u.Level, "friend_max"), ["title"] = u.Title, ["wins"] = u.Wins, ["loses"] = u.Loses, ["tutorial"] = u.Tutorial,
		};
		for (int i = 0; i < 6; i++) a[StoneNames[i]] = u.Stones[i];
		a["monsters"] = new JsonArray(u.Monsters.Select(MonsterJson).ToArray());
		a["team"] = TeamJson(u.Teams);
		a["pvp_team"] = TeamJson(u.PvpTeams);
		a["races"] = new JsonArray(u.Races.Select(r => (JsonNode)new JsonObject { ["race_id"] = r.Key, ["clear_flg"] = r.Value[0], ["read_flg"] = r.Value[1], ["star"] = r.Value[2] }).ToArray());
		return a;
	}

	static JsonNode MonsterJson(Monster m) => new JsonObject { ["serial_id"] = m.Serial, ["monster_id"] = m.Id, ["exp"] = m.Exp, ["new"] = m.New ? 1 : 0 };

	/// <summary>{"1":"serial,serial,serial,serial",...}, as the client sends a team.</summary>
	static JsonObject TeamJson(long[][] teams)
	{
		var o = new JsonObject();
		for (int i = 0; i < teams.Length; i++) o[(i + 1).ToString()] = string.Join(",", teams[i]);
		return o;
	}

	// home: the user, missions, friends and the news/gift box
	JsonObject UserHome(User u, Request q)
	{
		var a = UserJson(u);
		a["missions"] = new JsonArray(Master["mission_master"].AsArray().Select(m => (JsonNode)new JsonObject { ["mission_id"] = (int)m["mission_id"], ["status"] = MissionStatus(u, (int)m["mission_id"]) }).ToArray());
		a["friends"] = new JsonArray(u.Friends.Where(f => Users.ContainsKey(f.Key)).Select(f => FriendJson(Users[f.Key], f.Value)).ToArray());
		a["informations"] = new JsonArray(u.Infos.Select(i => (JsonNode)new JsonObject { ["info_id"] = i.Id, ["message"] = E(i.Message), ["item_type"] = i.Type, ["item_id"] = i.ItemId, ["item_num"] = i.Num, ["exp"] = 0 }).ToArray());
		return a;
	}

	JsonNode FriendJson(User o, int status)
	{
		var leader = o.Monsters.FirstOrDefault(m => m.Serial == o.Teams[0][0]) ?? o.Monsters.FirstOrDefault();
		return new JsonObject { ["status"] = status, ["user_id"] = o.Id, ["name"] = E(o.Name), ["level"] = o.Level, ["login_d"] = o.LoginTime, ["monster_id"] = leader?.Id ?? 0 };
	}

	/// <summary>0 open, 1 done (reward waiting), 2 reward taken.</summary>
	int MissionStatus(User u, int id) => u.MissionsTaken.Contains(id) ? 2 : MissionMet(u, id) ? 1 : 0;

	static bool MissionMet(User u, int id) => id switch
	{
		1 => u.Races.Values.Any(r => r[0] > 0),
		2 => u.Friends.ContainsValue(2),
		3 => u.Grown > 0,
		4 => u.PvpRuns > 0,
		5 => u.Races.TryGetValue(3, out var r) && r[0] > 0,
		_ => false,
	};
}
