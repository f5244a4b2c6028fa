using UnityEngine;

/// <summary>
/// Like P3UpdateFileInfo, but keeps both the previous and the latest md5 of a file.
/// </summary>
public class P3UpdateFileDiffInfo
{
	public bool isChange = false;	// 패치 대상 인지 여부
	public eFileUpdateType fileUpdateType;	// AB 체계 : 1
	public int ver;	// 버전 번호
	public string name;	// 파일 이름
	public string old_md5;	// 파일의 이전 md5 code
	public string new_md5;	// 파일의 최신 md5 code
	public uint crc;
};
