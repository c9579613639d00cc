// Game server stand-in: the main game's routes, a continue after a lost race (1 crystal) and the crystal purchase receipt (Google Play).
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer;

public partial class Server
{
	const int GAME_NOT_ENOUGH = 13, GAME_ERROR = 3, CONTINUE_COST = 1;
	/// <summary>Crystals a product grants, by the product id's last part (iap01 the smallest pack).</summary>
	static readonly Dictionary<string, int> CrystalPacks = new() { ["iap01"] = 1, ["iap02"] = 6, ["iap03"] = 12, ["iap04"] = 30, ["iap05"] = 65, ["iap06"] = 140 };

	partial void AddGameRoutes()
	{
		_routes["RaceContinue"] = Session((u, q) =>
		{
			if (u.Crystal < CONTINUE_COST) return new JsonObject { ["status"] = GAME_NOT_ENOUGH, ["crystal"] = u.Crystal };
			u.Crystal -= CONTINUE_COST;
			return new JsonObject { ["crystal"] = u.Crystal };
		});
		// the receipt: the purchase's json (productId, purchaseState 0 = bought) and its signature
		_routes["ShopBuy_android"] = Session((u, q) =>
		{
			int n = 0;
			try
			{
				var r = JsonNode.Parse(q.Str("json"));
				string product = (string)r["productId"] ?? "";
				if ((int?)r["purchaseState"] == 0 && q.Str("signature") != "") CrystalPacks.TryGetValue(product[(product.LastIndexOf('_') + 1)..], out n);
			}
			catch (JsonException) { }
			if (n == 0) return new JsonObject { ["status"] = GAME_ERROR };
			u.Crystal += n;
			return new JsonObject { ["crystal"] = u.Crystal };
		});
	}
}
