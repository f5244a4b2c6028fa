// Stand-in of CodeStage Anti-Cheat Toolkit's ObscuredTypesNewtonsoftConverter: writes obscured values as their plain JSON values and reads them back.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes {
	public class ObscuredTypesNewtonsoftConverter : JsonConverter {
		public override bool CanConvert(Type objectType) {
			Type t = Nullable.GetUnderlyingType(objectType) ?? objectType;
			// Only these five types are taken here. The real converter also covers the other
			// obscured types, such as ObscuredDouble.
			return t == typeof(ObscuredInt) || t == typeof(ObscuredLong) || t == typeof(ObscuredFloat) || t == typeof(ObscuredBool) || t == typeof(ObscuredString);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
			if (value is ObscuredInt) writer.WriteValue((int)(ObscuredInt)value);
			else if (value is ObscuredLong) writer.WriteValue((long)(ObscuredLong)value);
			else if (value is ObscuredFloat) writer.WriteValue((float)(ObscuredFloat)value);
			else if (value is ObscuredBool) writer.WriteValue((bool)(ObscuredBool)value);
			else writer.WriteValue((string)(ObscuredString)value);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
			Type t = Nullable.GetUnderlyingType(objectType) ?? objectType;
			object v = reader.Value;
			if (reader.TokenType == JsonToken.Null || reader.TokenType == JsonToken.Undefined) {
				return t == objectType && t.IsValueType ? Activator.CreateInstance(t) : null;
			}
			CultureInfo c = CultureInfo.InvariantCulture;
			if (t == typeof(ObscuredInt)) return (ObscuredInt)Convert.ToInt32(v, c);
			if (t == typeof(ObscuredLong)) return (ObscuredLong)Convert.ToInt64(v, c);
			if (t == typeof(ObscuredFloat)) return (ObscuredFloat)Convert.ToSingle(v, c);
			if (t == typeof(ObscuredBool)) return (ObscuredBool)Convert.ToBoolean(v, c);
			return (ObscuredString)Convert.ToString(v, c);
		}
	}
}
