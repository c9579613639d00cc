// Stand-in for the Toast analytics SDK (namespace Toast.Analytics): every call is recorded in
// SdkPump.calls and succeeds; nothing is sent.
namespace Toast.Analytics
{
	public enum Result { SUCCESS }

	public static class GameAnalytics
	{
		static Result Rec(string name, params object[] args)
		{
			SdkPump.Call("GameAnalytics." + name, args);
			return Result.SUCCESS;
		}

		public static Result initializeSdk(string appKey, string companyId, string appVersion, bool debug) { return Rec("initializeSdk", appVersion); }
		public static Result traceActivation() { return Rec("traceActivation"); }
		public static Result traceFriendCount(int count) { return Rec("traceFriendCount", count); }
		public static Result traceLevelUp(int level) { return Rec("traceLevelUp", level); }
		public static Result traceMoneyAcquisition(string usageCode, string type, double amount, int level) { return Rec("traceMoneyAcquisition", usageCode, type, amount, level); }
		public static Result traceMoneyConsumption(string usageCode, string type, double amount, int level) { return Rec("traceMoneyConsumption", usageCode, type, amount, level); }
		public static Result tracePurchase(string itemCode, float payment, float unitCost, string currency, int level) { return Rec("tracePurchase", itemCode, payment, unitCost, currency, level); }
		public static Result traceEvent(string eventType, string eventCode, string param1, string param2, double value, int level) { return Rec("traceEvent", eventType, eventCode, param1, param2, value, level); }
	}
}
