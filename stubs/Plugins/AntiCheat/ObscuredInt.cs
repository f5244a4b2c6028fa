// Stand-in of CodeStage Anti-Cheat Toolkit's ObscuredInt: holds its int as is (nothing is encrypted) and converts to and from it.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes {
	[Serializable]
	[JsonConverter(typeof(ObscuredTypesNewtonsoftConverter))]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IComparable, IFormattable {
		private int hiddenValue;

		private ObscuredInt(int value) { hiddenValue = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.hiddenValue; }

		public static ObscuredInt operator ++(ObscuredInt input) { input.hiddenValue++; return input; }
		public static ObscuredInt operator --(ObscuredInt input) { input.hiddenValue--; return input; }

		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public bool Equals(ObscuredInt obj) { return hiddenValue.Equals(obj.hiddenValue); }
		public override int GetHashCode() { return hiddenValue.GetHashCode(); }
		public int CompareTo(ObscuredInt other) { return hiddenValue.CompareTo(other.hiddenValue); }
		public int CompareTo(object obj) { return obj is ObscuredInt ? CompareTo((ObscuredInt)obj) : hiddenValue.CompareTo(obj); }

		public override string ToString() { return hiddenValue.ToString(); }
		public string ToString(string format) { return hiddenValue.ToString(format); }
		public string ToString(IFormatProvider provider) { return hiddenValue.ToString(provider); }
		public string ToString(string format, IFormatProvider provider) { return hiddenValue.ToString(format, provider); }
	}
}
