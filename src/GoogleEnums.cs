/// <summary>
/// Gender and purchase-state codes, where 0 means Unknown or PURCHASED respectively.
/// </summary>
public enum GoogleGender		
{
	Unknown = 0,
	Male = 1,
	Female = 2,
}


public enum GooglePurchaseState		
{			
	PURCHASED = 0,
	CANCELED = 1,
	REFUNDED = 2,	
}
