/*
 * Pairs a material index with the list of rewards tied to it, as protobuf fields 1 and 2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class MaterialBox {
		[ProtoMember(1)] public int material_index;
		/// <summary>
		/// Starts as an empty list rather than null.
		/// </summary>
		[ProtoMember(2)] public List<Reward> reward = new List<Reward>();
	}
}
