// Stand-in of CodeStage Anti-Cheat Toolkit's ObscuredFloat: holds its float as is (nothing is encrypted) and converts to and from it.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes {
	[Serializable]
	[JsonConverter(typeof(ObscuredTypesNewtonsoftConverter))]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable, IFormattable {
		private float hiddenValue;

		private ObscuredFloat(float value) { hiddenValue = value; }

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.hiddenValue; }

		public static ObscuredFloat operator ++(ObscuredFloat input) { input.hiddenValue++; return input; }
		public static ObscuredFloat operator --(ObscuredFloat input) { input.hiddenValue--; return input; }

		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public bool Equals(ObscuredFloat obj) { return hiddenValue.Equals(obj.hiddenValue); }
		public override int GetHashCode() { return hiddenValue.GetHashCode(); }
		public int CompareTo(ObscuredFloat other) { return hiddenValue.CompareTo(other.hiddenValue); }
		public int CompareTo(object obj) { return obj is ObscuredFloat ? CompareTo((ObscuredFloat)obj) : hiddenValue.CompareTo(obj); }

		public override string ToString() { return hiddenValue.ToString(); }
		public string ToString(string format) { return hiddenValue.ToString(format); }
		public string ToString(IFormatProvider provider) { return hiddenValue.ToString(provider); }
		public string ToString(string format, IFormatProvider provider) { return hiddenValue.ToString(format, provider); }
	}
}
