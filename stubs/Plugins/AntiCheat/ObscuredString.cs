// Stand-in of CodeStage Anti-Cheat Toolkit's ObscuredString: holds its string as is (nothing is encrypted) and converts to and from it.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes {
	[Serializable]
	[JsonConverter(typeof(ObscuredTypesNewtonsoftConverter))]
	public sealed class ObscuredString : IEquatable<ObscuredString> {
		private string hiddenValue;

		private ObscuredString(string value) { hiddenValue = value; }

		// A null string stays null, as the toolkit does.
		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return value == null ? null : value.hiddenValue; }

		public override bool Equals(object obj) { return Equals(obj as ObscuredString); }
		public bool Equals(ObscuredString obj) { return !ReferenceEquals(obj, null) && hiddenValue == obj.hiddenValue; }
		public override int GetHashCode() { return hiddenValue.GetHashCode(); }

		public override string ToString() { return hiddenValue; }
	}
}
