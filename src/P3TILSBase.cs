/*
 * Stores one row's localized text as an index plus a list of strings, serialized under the keys
 * index and listString. AddString appends one value per call, so list positions follow the order
 * of the calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class P3TILSBase : ISerializable
{
	//multi language database tbl
	public int index;
	public List<string> listString = new List<string>();

	public P3TILSBase()
	{
	}

	private P3TILSBase (SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		listString = (List<string>)info.GetValue("listString", typeof(List<string>));

	}

	/// <summary>
	/// Empty virtual hooks: no copying happens unless a subclass overrides them.
	/// </summary>
	public virtual void GetFromChild<T>(ref T obj)
	{

	}
	public virtual void SetToChild<T>(ref T obj)
	{

	}


	public virtual void GetObjectData (SerializationInfo info, StreamingContext context)
	{
		info.AddValue ("index", index);
		info.AddValue ("listString", listString);
	}

	public void AddString(eP3Language lanagage, object objTBL, string fieldName)
	{
		// For ko the field name is used as is; any other language appends an underscore and the
		// enum name, so description becomes description_en.
		string name = Util.GetFieldValue<string>(objTBL, lanagage == eP3Language.ko ? fieldName : string.Format("{0}_{1}", fieldName, lanagage));

		//리듀할때 en이랑 다른 언어랑 텍스틑 엑셀상 여러 문제로 빈칸처리리한거 대체 빈칸으로 처리한거 명시하기 위해서 \"z\" 입력
		if (string.IsNullOrEmpty(name) || name.Equals("z"))
		{
			// Falls back to the _en field. If that is also empty, the empty value is still added,
			// so the list keeps one entry per call.
			name = Util.GetFieldValue<string>(objTBL, string.Format("{0}_en", fieldName));
		}

		listString.Add(name);
	}
	
}
