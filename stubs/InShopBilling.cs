// Stand-in for the in-shop billing service, which is not rebuilt here: it takes a product id and
// answers whether it was paid. It answers unpaid; only a test's own call can make it answer paid.
public static class InShopBilling
{
	internal static bool answerPaid;

	public static bool Buy (string productId)
	{
		UnityEngine.Debug.Log ("billing: " + productId + (answerPaid ? " paid" : " unpaid"));
		return answerPaid;
	}
}
