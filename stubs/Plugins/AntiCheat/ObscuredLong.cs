// Stand-in of CodeStage Anti-Cheat Toolkit's ObscuredLong: holds its long as is (nothing is encrypted) and converts to and from it.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes {
	[Serializable]
	[JsonConverter(typeof(ObscuredTypesNewtonsoftConverter))]
	public struct ObscuredLong : IEquatable<ObscuredLong>, IComparable<ObscuredLong>, IComparable, IFormattable {
		private long hiddenValue;

		private ObscuredLong(long value) { hiddenValue = value; }

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
		public static implicit operator long(ObscuredLong value) { return value.hiddenValue; }

		public static ObscuredLong operator ++(ObscuredLong input) { input.hiddenValue++; return input; }
		public static ObscuredLong operator --(ObscuredLong input) { input.hiddenValue--; return input; }

		public override bool Equals(object obj) { return obj is ObscuredLong && Equals((ObscuredLong)obj); }
		public bool Equals(ObscuredLong obj) { return hiddenValue.Equals(obj.hiddenValue); }
		public override int GetHashCode() { return hiddenValue.GetHashCode(); }
		public int CompareTo(ObscuredLong other) { return hiddenValue.CompareTo(other.hiddenValue); }
		public int CompareTo(object obj) { return obj is ObscuredLong ? CompareTo((ObscuredLong)obj) : hiddenValue.CompareTo(obj); }

		public override string ToString() { return hiddenValue.ToString(); }
		public string ToString(string format) { return hiddenValue.ToString(format); }
		public string ToString(IFormatProvider provider) { return hiddenValue.ToString(provider); }
		public string ToString(string format, IFormatProvider provider) { return hiddenValue.ToString(format, provider); }
	}
}
