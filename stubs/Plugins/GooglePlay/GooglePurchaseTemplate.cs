// Stand-in of Android Native's GooglePurchaseTemplate: the data of a Google Play purchase as the store reports it.
public class GooglePurchaseTemplate {
	public string orderId = string.Empty;
	public string packageName = string.Empty;
	public string receipt = string.Empty;
}
