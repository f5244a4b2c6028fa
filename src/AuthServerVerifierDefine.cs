/// <summary>
/// Field-only classes that hold a purchase result: order, product and receipt strings, account
/// identifiers, and numeric game, market, platform and server codes, all public with no logic.
/// </summary>
public class FenvirioPayBuyResult
{
    public string appCode;

    public string loginId;

    public string optionResult;

    public string orderId;

    public string productId;

    public int productType;

    public string receipt;

    public string trackingCode;

    public string userKey;

    public string charKey;

    public long gameId;

    public int isTestPay;

    public int marketId;

    public int payMarketId;

    public int platformId;

    public int serverCode;

    public int worldCode;
}

/// <summary>
/// Holds a subset of FenvirioPayBuyResult's fields, without charKey, optionResult, productType,
/// serverCode and worldCode, so only the fields the two share line up.
/// </summary>
public class FenvirioPayiOSBuyResult
{
    /// <summary>
    /// A string here but an int in FenvirioPayBuyResult, so the two cannot be compared directly.
    /// </summary>
    public string isTestPay;

    public int marketId;

    public string loginId;

    public int payMarketId;

    public string trackingCode;

    public string receipt;

    public string orderId;

    public string appCode;

    public long gameId;

    public string productId;

    public int platformId;

    public string userKey;
}
