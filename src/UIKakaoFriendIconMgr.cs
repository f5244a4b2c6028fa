/*
 * Shows a friend's profile picture and a level label. Init ignores a repeat of the same friend
 * object, otherwise clears the view and either starts the image coroutine or loads a default face
 * from Resources. The coroutine reads the picture from a local cache file when there is one, and
 * otherwise downloads it, shows it and saves it as PNG for next time. Disabling the object stops
 * the coroutine and clears the texture and label.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class UIKakaoFriendIconMgr : MonoBehaviour
{
	public UITexture textureFace;
	public UILabel labelLevel;
					
	//	Attributes.
	KakaoFriends.Friend _kakaoFriend;


	/// <summary>
	/// Stops a running download when the object is hidden, so the coroutine can't set a texture
	/// later.
	/// </summary>
	void OnDisable()
	{
		Reset();
	}

	void Reset()
	{
		// Stopping by name works only because the coroutine is started with StartCoroutine by the
		// same name.
		StopCoroutine("CoLoadKakaoProfileImage");
		_kakaoFriend = null;

		if(textureFace.mainTexture != null ) textureFace.mainTexture = null;

		labelLevel.text = string.Empty;
	}

	//	Init from Out.
	public void Init(KakaoFriends.Friend kakaoFriend )
	{
		if(kakaoFriend == null )
		{
			Reset();
			return;
		}
		else if(kakaoFriend == _kakaoFriend )
		{
			return;
		}

		Reset();
		_kakaoFriend = kakaoFriend;
		labelLevel.text = string.Empty;

		if( _kakaoFriend != null && !string.IsNullOrEmpty( _kakaoFriend.profileImageUrl ) )
		{
			StopCoroutine("CoLoadKakaoProfileImage");
			StartCoroutine("CoLoadKakaoProfileImage");
		}
		else
		{
			// Friends without a profile URL get the bundled default face.
			textureFace.mainTexture = Resources.Load("Icon/Icon_Face000", typeof(Texture2D)) as Texture2D;
		}
	}
	
	IEnumerator CoLoadKakaoProfileImage()
	{
		// Waits until the end of the frame before touching the file system.
		yield return new WaitForEndOfFrame();
		
		string strKakaoProfileImageCacheDirectoryPath = Path.Combine( Application.temporaryCachePath, "KakaoProfileImage" );
		Debug.Log("KAKAO. strKakaoProfileImageCacheDirectoryPath : " + strKakaoProfileImageCacheDirectoryPath );
		
		if( !Directory.Exists( strKakaoProfileImageCacheDirectoryPath ) )
		{
			Directory.CreateDirectory( strKakaoProfileImageCacheDirectoryPath );
		}
		
		// A ".nomedia" file tells Android media scanners to skip the folder, so cached pictures
		// don't appear as user media.
		string strKakaoProfileImageChcheNoMediaPath = Path.Combine( strKakaoProfileImageCacheDirectoryPath, ".nomedia" );
		if( !File.Exists( strKakaoProfileImageChcheNoMediaPath ) )
		{
			File.WriteAllText( strKakaoProfileImageChcheNoMediaPath, string.Empty );
		}
		
		string strKakaoProfileImagePath = strKakaoProfileImageCacheDirectoryPath + "/" + _kakaoFriend.profileImageUrl.Replace( ':', '_' ).Replace( '/', '_' );
		Debug.Log("KAKAO. strKakaoProfileImagePath : " + strKakaoProfileImagePath );
		
		if( File.Exists ( strKakaoProfileImagePath ) )
		{
			WWW www = new WWW( "file://" + strKakaoProfileImagePath );
			Debug.Log("KAKAO. ProfileFile Start : " + strKakaoProfileImagePath );
			yield return www;
			// On a read error the texture stays null, as Reset left it.
			if( www.isDone && string.IsNullOrEmpty( www.error ) )
			{
				Debug.Log("KAKAO. ProfileFile Succ  : " + strKakaoProfileImagePath );
				textureFace.mainTexture = www.texture;
			}
			www.Dispose();
		}
		else
		{
			WWW www = new WWW( _kakaoFriend.profileImageUrl );
			Debug.Log("KAKAO. ProfileURL Start : " + _kakaoFriend.nickname + " : " + _kakaoFriend.profileImageUrl );
			yield return www;
			if( www.isDone && string.IsNullOrEmpty( www.error ) )
			{
				Debug.Log("KAKAO. ProfileURL Succ  : " + _kakaoFriend.nickname + " : " + _kakaoFriend.profileImageUrl );
				textureFace.mainTexture = www.texture;
				// Only a successful download is written, so a failed one is tried again on the
				// next Init.
				File.WriteAllBytes( strKakaoProfileImagePath, www.texture.EncodeToPNG());
				Debug.Log("KAKAO. ProfileURL SAVE  : " + strKakaoProfileImagePath );
			}
			www.Dispose();
			
		}
	}
}
