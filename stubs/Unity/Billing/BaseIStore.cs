// Stand-in for the studio's billing bridge (shared part): the results of the IStore_android calls,
// read by RaldanoStoreHelper; callBack sets status and sends methodName to delegateObj.
using System.Collections;
using UnityEngine;

public class BaseIStore
{
	public class Item
	{
		public string productId;
	}

	public class Android
	{
		public string purchaseData;
		public string signature;
	}

	public class BuyData
	{
		public string product;
		public Android android = new Android();

		public void clear()
		{
			product = null;
			android = new Android();
		}
	}

	public static GameObject delegateObj;
	public static string methodName = "";
	public static int status;
	public static IList itemList = new ArrayList();
	public static IList consumeList = new ArrayList();
	public static IList nonconsumeList = new ArrayList();
	public static BuyData buyData = new BuyData();
	static bool _debugPrint;

	public static void paramReset()
	{
		status = 0;
		itemList = new ArrayList();
		consumeList = new ArrayList();
		nonconsumeList = new ArrayList();
	}

	public static void setDebugPrint(bool flag)
	{
		_debugPrint = flag;
	}

	public static void callBack(int result)
	{
		status = result;
		if (_debugPrint) Debug.Log("BaseIStore status " + result);
		if (delegateObj != null && !string.IsNullOrEmpty(methodName)) delegateObj.SendMessage(methodName);
	}
}
