/*
 * Keeps one lazily created shared manager, which callers may also replace through the setter; it
 * holds only a version file path.
 */
using UnityEngine;


public class P3VersionFileMgr
{
	string _filePath = Application.dataPath + "/Assets/AssetBundles/P3Version.xml";

	private static P3VersionFileMgr instance = null;

	public static P3VersionFileMgr Instance
	{
		get{ 
			if(null == instance){
				instance = new P3VersionFileMgr();
			}
			return instance;
		}		
		
		set{ instance = value; }
	}

	public P3VersionFileMgr()
	{
	}
}
