using System;
using System.Runtime.Serialization;

/// <summary>
/// Base of every table row (P3TI*): the row's index (1-based key in P3TableMgr) and the table version,
/// with the hooks P3TableMgr calls after loading and for language-specific strings.
/// </summary>
[Serializable]
public class P3TIBase : ISerializable
{
	public int index;
	public int version;

	public P3TIBase()
	{
	}

	protected P3TIBase(SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
	}

	public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("index", index);
		info.AddValue("version", version);
	}

	/// <summary>
	/// Runs once after the row is loaded, before it is put in the table (fills the derived arrays).
	/// </summary>
	public virtual void Load_Late()
	{
	}

	// 현지화 대상 메모리 클리어
	public virtual void ClearLS()
	{
	}

	// 현지화 대상 원본 메모리에 집어 넣기
	public virtual void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
	{
	}

	// 현지화로 대상 원본 메모리로 데이타 가져 오기
	public virtual void GetFromLS(P3TILSBase obj)
	{
	}
}
