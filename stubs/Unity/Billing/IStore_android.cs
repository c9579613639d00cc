// Stand-in for the studio's Google Play billing bridge (Android side). It answers UNPAID: a buy ends
// cancelled (status 100). Only a test sets testAnswerPaid to have a buy answer paid (status 3).
// No licence key is made or checked. Answers come on a later frame through BaseIStore.callBack.
using UnityEngine;

public class IStore_android : MonoBehaviour
{
	public static bool testAnswerPaid;
	static bool _open;

	public static void create(GameObject delegateObj, string methodName, string key)
	{
		SdkPump.Call("IStore_android.create", methodName);
		BaseIStore.delegateObj = delegateObj;
		BaseIStore.methodName = methodName;
		_open = true;
		answer(1);
	}

	public static void release()
	{
		SdkPump.Call("IStore_android.release");
		_open = false;
	}

	public static bool isSupportOK()
	{
		return _open;
	}

	public static void prices(string[] products)
	{
		SdkPump.Call("IStore_android.prices", string.Join(",", products));
		foreach (string p in products) BaseIStore.itemList.Add(new BaseIStore.Item { productId = p });
		answer(2);
	}

	public static void buy(string product)
	{
		SdkPump.Call("IStore_android.buy", product);
		if (!testAnswerPaid) {
			answer(100);
			return;
		}
		BaseIStore.buyData.product = product;
		BaseIStore.buyData.android.purchaseData = "{\"productId\":\"" + product + "\",\"purchaseState\":0}";
		BaseIStore.buyData.android.signature = "TEST";
		answer(3);
	}

	public static void consume(string product)
	{
		SdkPump.Call("IStore_android.consume", product);
		BaseIStore.BuyData d = BaseIStore.buyData;
		if (d.product == null || d.product != product) {
			answer(-200);
			return;
		}
		BaseIStore.consumeList.Add(new GooglePurchase { productId = product, originalJson = d.android.purchaseData, signature = d.android.signature });
		answer(200);
	}

	// nothing is owned unconsumed: the list stays empty
	public static void restore(string[] products)
	{
		SdkPump.Call("IStore_android.restore", string.Join(",", products));
		answer(201);
	}

	static void answer(int status)
	{
		SdkPump.Later(() => BaseIStore.callBack(status));
	}
}
