// Stand-in for the billing bridge's purchase record (a consumed or owned Google Play purchase).
public class GooglePurchase
{
	public string productId;
	public string originalJson;
	public string signature;
}
