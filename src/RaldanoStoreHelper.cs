/*
 * Wraps the Android store plugin: a caller passes a receiver GameObject and method name to init,
 * then asks for prices, a purchase, a consumption or a restore of non-consumables. Each request
 * resets the shared BaseIStore results. When the store reports no support, the request schedules a
 * matching NG status that callBack passes to BaseIStore.callBack half a second later. Results are
 * read back through getters over BaseIStore's static lists and status, and invokeConsume and
 * invokePrices run a request after a delay.
 */
using UnityEngine;

public class RaldanoStoreHelper : MonoBehaviour
{
	/// <summary>
	/// Result codes: negative for failures, positive for successes, and 100 and up for cancel,
	/// timeout and error.
	/// </summary>
	public const int NG_init          = -1;
	public const int NG_prices        = -2;
	public const int NG_buy           = -3;
	public const int OK_init          = 1;
	public const int OK_prices        = 2;
	public const int OK_buy           = 3;
	public const int None             = 0;
	public const int Cancel           = 100;
	public const int Timeout          = 101;
	public const int Error            = 102;
	
	public const int NG_consume       = -200;
	public const int NG_nonconsumes   = -201;
	public const int OK_consume       = 200;
	public const int OK_nonconsumes   = 201;
	
	public const int OK_restore       = 300;
	
	/// <summary>
	/// Delay before a locally produced failure is reported, and the default delay of invokeConsume
	/// and invokePrices.
	/// </summary>
	const float Time_sec = 0.5f;
	int   _status;
	string[] _invoke_products;
	string   _invoke_consumePID = string.Empty;
	
	void Awake()
	{
		// Keeps a single IStore_android component on this object.
		RaldanoUtility.addComponentOnce<IStore_android>(gameObject);
	}
	
	void Update()
	{
		
	}
	
	void OnApplicationQuit()
	{
    quit();
	}
  
	/// <summary>
	/// Clears earlier results before handing the receiver and key to the plugin.
	/// </summary>
	public void init(GameObject delegateObj, string methodName, string key = "")
	{
    BaseIStore.paramReset();
    IStore_android.create(delegateObj, methodName, key);
	}

  /// <summary>
  /// Also runs on application quit, clearing the receiver and releasing the plugin.
  /// </summary>
  public void quit()
  {
    BaseIStore.delegateObj = null;
    BaseIStore.methodName = "";
    BaseIStore.paramReset();
    IStore_android.release();
  }
  
	public void prices(string[] products)
	{
    BaseIStore.paramReset();
		if (IStore_android.isSupportOK() == false) {
      invoke(NG_prices);
      return;
		}
		IStore_android.prices(products);
	}
	
	public void buy(string product)
	{
    BaseIStore.paramReset();
		if (IStore_android.isSupportOK() == false) {
      invoke(NG_buy);
      return;
		}
    BaseIStore.buyData.clear();
		IStore_android.buy(product);
	}
	
	public void consume(string product)
	{
    BaseIStore.paramReset();
		if (IStore_android.isSupportOK() == false) {
      invoke(NG_consume);
      return;
		}
		IStore_android.consume(product);
	}
	
	public void nonconsumes(string[] products)
	{
    BaseIStore.paramReset();
		if (IStore_android.isSupportOK() == false) {
      invoke(NG_nonconsumes);
      return;
		}
		// Non-consumables are fetched through the plugin's restore call.
		IStore_android.restore(products);
	}
	
	public string nonconsumeProductID(int n)
	{
		return ((GooglePurchase)BaseIStore.nonconsumeList[n]).productId;
	}

	public string consumeProductID()
	{
    // Returns an id only when exactly one consumed purchase is held; none or several give an empty
    // string.
    int n = (BaseIStore.consumeList == null) ? 0 : BaseIStore.consumeList.Count;
    if (n == 1) {
      return ((GooglePurchase)BaseIStore.consumeList[0]).productId;
    }
    return "";
	}
  
	/// <summary>
	/// Joins with commas and trims them from the ends: {"a","b"} gives "a,b".
	/// </summary>
	string arrayToComma(string[] strs)
	{
		string s = string.Empty;
    for (int i=0; i<strs.Length; i++) {
			s += strs[i] + ",";
    }
    return s.Trim(new char[]{','});
	}
  
	//====================================================
	// 戻り値
	//====================================================
	void invoke(int status)
	{
    // _status holds the pending code until callBack passes it on and resets it to None.
    _status = status;
    Invoke("callBack", Time_sec);
	}
	
	void callBack()
	{
    BaseIStore.callBack(_status);
    _status = None;
	}

  public int getStatus()
  {
    return BaseIStore.status;
  }

  public int itemCount()
  {
    return (BaseIStore.itemList == null) ? 0 : BaseIStore.itemList.Count;
  }

  public BaseIStore.Item item(int n)
  {
    return (BaseIStore.Item)BaseIStore.itemList[n];
  }
  
  public BaseIStore.BuyData buyData()
  {
    return BaseIStore.buyData;
  }
  
  /// <summary>
  /// The product is kept in a field, so a second call before the first fires changes it for both
  /// pending calls.
  /// </summary>
  public void invokeConsume(string product, float sec = Time_sec)
  {
    _invoke_consumePID = product;
    Invoke("_consume", sec);
  }
      
  public void invokePrices(string[] products, float sec = Time_sec)
  {
    _invoke_products = products;
    Invoke("_prices", sec);
  }
  
  void _consume()
  {
    consume(_invoke_consumePID);
  }
  
  void _prices()
  {
    prices(_invoke_products);
  }
  
  public int nonconsumeCount()
  {
    return (BaseIStore.nonconsumeList == null) ? 0 : BaseIStore.nonconsumeList.Count;
  }
  
  public void setDebugPrint(bool flag)
  {
    BaseIStore.setDebugPrint(flag);
  }
  
  public GooglePurchase nonconsume(int n)
  {
    // Returns null for an empty list; otherwise n must be a valid index.
    if (BaseIStore.nonconsumeList.Count == 0) {
      return null;
    }
    return (GooglePurchase)BaseIStore.nonconsumeList[n];
  }
  
  public GooglePurchase consume()
  {
    if (BaseIStore.consumeList.Count == 0) {
      return null;
    }
    return (GooglePurchase)BaseIStore.consumeList[0];
  }
}
