namespace Utage
{
	/// <summary>
	/// Web is 0 and therefore the default storage type.
	/// </summary>
	public enum AssetFileStrageType
	{
		//テストプレイステージ用がWebとWebNocache
		Web,           //通常のWEBストレージ。キャッシュ有り。
		WebNocache,    //通常のWEBストレージ。リロード時によみこみに行く仕様。
      
		StreamingAssets,  //通常ファイルストレージ
		Resources,        //リソースフォルダ。
	}
}
