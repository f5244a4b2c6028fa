// Stand-in of the Fenvirio SDK's Android manager: the market the build is for (Google Play, provider type 11, as Util answers off Android).
public class FenvirioSDKAndroidManager {
	public static FenvirioSDKAndroidManager instance = new FenvirioSDKAndroidManager();

	public int MarketId = 11;
}
