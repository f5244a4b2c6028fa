/*
 * Holds a row of fourteen integer fields, A through L plus max_x and limit_footprint, with index
 * and version inherited from the base. The constructor and GetObjectData move every field under a
 * key equal to its name. Load_Late is empty here, so the fields are used exactly as loaded, with
 * no derived arrays.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class P3TIMapTile : P3TIBase
{
	public int A;
	public int B;
	public int C;
	public int D;
	public int E;
	public int F;
	public int G;
	public int H;
	public int I;
	public int J;
	public int K;
	public int L;
	public int max_x;
	public int limit_footprint;

	public P3TIMapTile ()		// 사용 금지..
	{
		
	}

	/// <summary>
	/// Each key is read as int. A key renamed here but not in GetObjectData makes GetValue throw
	/// SerializationException on load.
	/// </summary>
	private P3TIMapTile (SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		A = (int)info.GetValue("A", typeof(int));
		B = (int)info.GetValue("B", typeof(int));
		C = (int)info.GetValue("C", typeof(int));
		D = (int)info.GetValue("D", typeof(int));
		E = (int)info.GetValue("E", typeof(int));
		F = (int)info.GetValue("F", typeof(int));
		G = (int)info.GetValue("G", typeof(int));
		H = (int)info.GetValue("H", typeof(int));
		I = (int)info.GetValue("I", typeof(int));
		J = (int)info.GetValue("J", typeof(int));
		K = (int)info.GetValue("K", typeof(int));
		L = (int)info.GetValue("L", typeof(int));
		max_x = (int)info.GetValue("max_x", typeof(int));
		limit_footprint = (int)info.GetValue("limit_footprint", typeof(int));
	}

	public override void GetObjectData (SerializationInfo info, StreamingContext context)
	{
		info.AddValue ("index", index);
		info.AddValue ("version", version);
		info.AddValue ("A", A);
		info.AddValue ("B", B);
		info.AddValue ("C", C);
		info.AddValue ("D", D);
		info.AddValue ("E", E);
		info.AddValue ("F", F);
		info.AddValue ("G", G);
		info.AddValue ("H", H);
		info.AddValue ("I", I);
		info.AddValue ("J", J);
		info.AddValue ("K", K);
		info.AddValue ("L", L);
		info.AddValue ("max_x", max_x);
		info.AddValue ("limit_footprint", limit_footprint);
	}

	public override void Load_Late ()
	{
		
	}

	
}
