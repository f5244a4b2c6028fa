/// <summary>
/// Same three payment error fields, except that errorCode is a string here.
/// </summary>
public class FenvirioPayiOSBuyError {
	
	public string errorCode;
	public string errorDetailCode;
	public string errorMessage;
}
