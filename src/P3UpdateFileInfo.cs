using UnityEngine;

/// <summary>
/// One per-bundle entry of P3VersionFile.dicFileInfos; ver is what GetURLAndVersion returns.
/// </summary>
public class P3UpdateFileInfo
{
	public bool isChange = false;	// 패치 대상 인지 여부
	public eFileUpdateType fileUpdateType;	// AB 체계 : 1
	public int ver;	// 버전 번호
	public string name;	// 파일 이름
	public string md5;	// 파일 md5 code
	public uint crc;	// 파일 crc code
};
