/// <summary>
/// Plain holder for a payment error: a numeric code, a detail code and a message.
/// </summary>
public class FenvirioPayBuyError {
	
	public int errorCode;
	public string errorDetailCode;
	public string errorMessage;
}
