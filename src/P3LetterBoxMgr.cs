/*
 * Holds the letters received so far, keyed by serial number text, and tracks paging while the
 * server sends the list in batches. NProc_RecvLetterList adds each new post and decides when the
 * list is complete. DeleteLetter removes one letter and lowers the total.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class P3LetterBoxMgr
{
	/// <summary>
	/// Starts at long.MaxValue so the first letter added always replaces it.
	/// </summary>
	public long						iRecvLetterSN_Min = long.MaxValue;	// 지금까지 받은 우편의 최소 sn값
	public int						iTotalNewLetterCount = 0;
	public Dictionary<string, P3Letter>	dicLetters = new Dictionary<string, P3Letter>();
	public bool						bRecvAllLetters = false;
	
	public P3LetterBoxMgr() {}
	
	// 초기화
	public void ResetList()
	{
		if( false == P3GlobalDatas.bUseServer )
		{
			return;
		}
		
		iRecvLetterSN_Min = long.MaxValue;
		bRecvAllLetters = false;
		dicLetters.Clear();
	}
	
	public void AddLetter(P3Letter newLetter)
	{
		// Dictionary.Add throws on a duplicate key, so callers check for the serial number first,
		// as the batch handler does.
		dicLetters.Add(newLetter.iLetterSN.ToString(), newLetter);
		
		if( iRecvLetterSN_Min > newLetter.iLetterSN )
		{
			iRecvLetterSN_Min = newLetter.iLetterSN;
		}
	}
	
	// 우편 리스트
	public void NProc_RecvLetterList( dralelor.ResPostList res )
	{
		iTotalNewLetterCount = res.total_count;	// 현재 가지고 있는 우편의 총 수
		
		// 우편 갯수대로...
		foreach( dralelor.Post post in res.post )
		{
			// 중복되면 Pass
			if( dicLetters.ContainsKey( post.sn.ToString() ) == true )
			{
				Debug.Log( "NProc_RecvLetterList. already recved letter. sn : " + post.sn );
				continue;
			}
			
			P3Letter t_p3letter = new P3Letter();
			t_p3letter.SetInfo(post);
			
			AddLetter( t_p3letter );
		}
		
		// 한번에 처리되는 갯수는 6개
		if( res.post.Count < 6 || dicLetters.Count >= iTotalNewLetterCount )
		{
			// Example: a total of 14 arriving as batches of 6, 6 and 2. The short third batch
			// marks the list complete.
			bRecvAllLetters = true;
		}
	}
	
	// 우편 포함되었나?
	public bool ContainLetter( long iLetterSN )
	{
		if( dicLetters.ContainsKey( iLetterSN.ToString() ) == true )
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	//우편 삭제
	public bool DeleteLetter ( long iDeleteLetterSN ) 
	{
		if( dicLetters.ContainsKey( iDeleteLetterSN.ToString() ) == true )
		{
			dicLetters.Remove( iDeleteLetterSN.ToString() );
			iTotalNewLetterCount -= 1;
			return true;
		}
		else
		{
			return false;
		}
	}
}
