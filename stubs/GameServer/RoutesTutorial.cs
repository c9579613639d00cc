// Game server stand-in: the tutorial route. The client reports each step it has done (2, 6, 8, 12, 14, 18, 100); the user
// keeps the step that follows (the next login resumes there) and a race step's reward the race result reads.
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	public const int TUTORIAL_END = 100;
	/// <summary>Reward of each race step: enchant_01, evolution_01, crystal (the next chapter's power-up and evolution, then the end).</summary>
	public static readonly Dictionary<int, int[]> TutorialRewards = new() { [6] = new[] { 3, 0, 0 }, [12] = new[] { 0, 3, 0 }, [18] = new[] { 0, 0, 5 } };

	partial void AddTutorialRoutes()
	{
		_routes["Tutorial"] = Session(Tutorial);
		// during the tutorial the helpers are those not yet asked to be friends: the race's result then asks for a friend
		var helpers = _routes["RaceSupportList"];
		_routes["RaceSupportList"] = q =>
		{
			var a = helpers(q);
			if (Users.TryGetValue(q.Int("user_id"), out var u) && u.Tutorial != TUTORIAL_END && a["supporters"] is JsonArray s
				&& s.Where(n => !u.Friends.ContainsKey((int)n["user_id"])).ToList() is { Count: > 0 } l)
			{
				s.Clear();
				foreach (var n in l) s.Add(n);
			}
			return a;
		};
	}

	// a step not yet done moves the user on (a repeated one answers the same totals); the answer holds the user's totals
	JsonObject Tutorial(User u, Request q)
	{
		int step = q.Int("step");
		if (step < 1 || step > TUTORIAL_END) return new JsonObject { ["status"] = PARAM };
		int next = step == TUTORIAL_END ? TUTORIAL_END : step + 1;
		if (u.Tutorial != TUTORIAL_END && next > u.Tutorial)
		{
			u.Tutorial = next;
			if (TutorialRewards.TryGetValue(step, out var r)) { u.Stones[0] += r[0]; u.Stones[3] += r[1]; u.Crystal += r[2]; }
		}
		var a = new JsonObject { ["tutorial"] = u.Tutorial, ["crystal"] = u.Crystal };
		for (int i = 0; i < 6; i++) a[StoneNames[i]] = u.Stones[i];
		return a;
	}
}
