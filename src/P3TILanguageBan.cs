/*
 * Holds one row of text with an integer text_type, and round-trips index, version, text and
 * text_type through ISerializable under keys named after the fields.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class P3TILanguageBan : P3TIBase
{
	public string text;
	public int text_type;

	public P3TILanguageBan ()
	{
		
	}

	/// <summary>
	/// A key absent from the stored data makes GetValue throw, so these keys must match
	/// GetObjectData.
	/// </summary>
	private P3TILanguageBan (SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		text = (string)info.GetValue("text", typeof(string));
		text_type = (int)info.GetValue("text_type", typeof(int));
	}

	public override void GetObjectData (SerializationInfo info, StreamingContext context)
	{
		info.AddValue ("index", index);
		info.AddValue ("version", version);
		info.AddValue ("text", text);
		info.AddValue ("text_type", text_type);
	}
	
}
