// Stand-in of CodeStage Anti-Cheat Toolkit's ObscuredBool: holds its bool as is (nothing is encrypted) and converts to and from it.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes {
	[Serializable]
	[JsonConverter(typeof(ObscuredTypesNewtonsoftConverter))]
	public struct ObscuredBool : IEquatable<ObscuredBool>, IComparable<ObscuredBool>, IComparable {
		private bool hiddenValue;

		private ObscuredBool(bool value) { hiddenValue = value; }

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return value.hiddenValue; }

		public override bool Equals(object obj) { return obj is ObscuredBool && Equals((ObscuredBool)obj); }
		public bool Equals(ObscuredBool obj) { return hiddenValue == obj.hiddenValue; }
		public override int GetHashCode() { return hiddenValue.GetHashCode(); }
		public int CompareTo(ObscuredBool other) { return hiddenValue.CompareTo(other.hiddenValue); }
		public int CompareTo(object obj) { return obj is ObscuredBool ? CompareTo((ObscuredBool)obj) : hiddenValue.CompareTo(obj); }

		public override string ToString() { return hiddenValue.ToString(); }
	}
}
