// Stand-in of Photon's wire protocol: length-prefixed frames of operations, responses and events, with a small binary value encoding of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ExitGames.Client.Photon {
	/// <summary>
	/// One frame is a 4-byte length and a body. The body starts with its kind: Init (the application
	/// name), Request, Response or Event. Parameter values keep their types: byte, bool, short, int,
	/// long, float, double, string, arrays of these (byte[] included) and dictionaries.
	/// </summary>
	public static class PhotonWire {
		public const byte KindInit = 0;
		public const byte KindRequest = 1;
		public const byte KindResponse = 2;
		public const byte KindEvent = 3;

		const int MaxFrame = 64 * 1024 * 1024;

		const byte TObject = 0, TByte = 1, TBool = 2, TShort = 3, TInt = 4, TLong = 5, TFloat = 6, TDouble = 7, TString = 8, TArray = 9, TDictionary = 10, TNull = 11;

		public static void WriteFrame(Stream stream, byte[] body) {
			byte[] frame = new byte[body.Length + 4];
			frame[0] = (byte)(body.Length >> 24);
			frame[1] = (byte)(body.Length >> 16);
			frame[2] = (byte)(body.Length >> 8);
			frame[3] = (byte)body.Length;
			Buffer.BlockCopy(body, 0, frame, 4, body.Length);
			stream.Write(frame, 0, frame.Length);
			stream.Flush();
		}

		/// <summary>Reads one frame body, or returns null when the other side closed the connection.</summary>
		public static byte[] ReadFrame(Stream stream) {
			byte[] head = ReadExactly(stream, 4);
			if (head == null)
				return null;
			int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
			if (length < 0 || length > MaxFrame)
				throw new IOException("bad frame length " + length);
			return ReadExactly(stream, length);
		}

		static byte[] ReadExactly(Stream stream, int count) {
			byte[] buffer = new byte[count];
			int offset = 0;
			while (offset < count) {
				int read = stream.Read(buffer, offset, count - offset);
				if (read <= 0)
					return null;
				offset += read;
			}
			return buffer;
		}

		public static byte[] EncodeInit(string applicationName) {
			return Encode(KindInit, w => w.Write(applicationName ?? string.Empty));
		}

		public static byte[] EncodeRequest(OperationRequest request) {
			return Encode(KindRequest, w => {
				w.Write(request.OperationCode);
				WriteParameters(w, request.Parameters);
			});
		}

		public static byte[] EncodeResponse(OperationResponse response) {
			return Encode(KindResponse, w => {
				w.Write(response.OperationCode);
				w.Write(response.ReturnCode);
				WriteValue(w, response.DebugMessage);
				WriteParameters(w, response.Parameters);
			});
		}

		public static byte[] EncodeEvent(EventData eventData) {
			return Encode(KindEvent, w => {
				w.Write(eventData.Code);
				WriteParameters(w, eventData.Parameters);
			});
		}

		/// <summary>Returns the application name (string), an OperationRequest, an OperationResponse or an EventData.</summary>
		public static object Decode(byte[] body) {
			BinaryReader r = new BinaryReader(new MemoryStream(body), Encoding.UTF8);
			byte kind = r.ReadByte();
			switch (kind) {
			case KindInit:
				return r.ReadString();
			case KindRequest: {
				OperationRequest request = new OperationRequest();
				request.OperationCode = r.ReadByte();
				request.Parameters = ReadParameters(r);
				return request;
			}
			case KindResponse: {
				OperationResponse response = new OperationResponse();
				response.OperationCode = r.ReadByte();
				response.ReturnCode = r.ReadInt16();
				response.DebugMessage = (string)ReadValue(r);
				response.Parameters = ReadParameters(r);
				return response;
			}
			case KindEvent: {
				EventData eventData = new EventData();
				eventData.Code = r.ReadByte();
				eventData.Parameters = ReadParameters(r);
				return eventData;
			}
			}
			throw new InvalidDataException("unknown frame kind " + kind);
		}

		static byte[] Encode(byte kind, Action<BinaryWriter> body) {
			MemoryStream stream = new MemoryStream();
			BinaryWriter w = new BinaryWriter(stream, Encoding.UTF8);
			w.Write(kind);
			body(w);
			w.Flush();
			return stream.ToArray();
		}

		static void WriteParameters(BinaryWriter w, Dictionary<byte, object> parameters) {
			if (parameters == null) {
				w.Write(0);
				return;
			}
			w.Write(parameters.Count);
			foreach (KeyValuePair<byte, object> pair in parameters) {
				w.Write(pair.Key);
				WriteValue(w, pair.Value);
			}
		}

		static Dictionary<byte, object> ReadParameters(BinaryReader r) {
			int count = r.ReadInt32();
			Dictionary<byte, object> parameters = new Dictionary<byte, object>(count);
			for (int i = 0; i < count; i++) {
				byte key = r.ReadByte();
				parameters[key] = ReadValue(r);
			}
			return parameters;
		}

		static byte CodeOf(Type type) {
			if (type == typeof(byte)) return TByte;
			if (type == typeof(bool)) return TBool;
			if (type == typeof(short)) return TShort;
			if (type == typeof(int)) return TInt;
			if (type == typeof(long)) return TLong;
			if (type == typeof(float)) return TFloat;
			if (type == typeof(double)) return TDouble;
			if (type == typeof(string)) return TString;
			return TObject;
		}

		static Type TypeOf(byte code) {
			switch (code) {
			case TByte: return typeof(byte);
			case TBool: return typeof(bool);
			case TShort: return typeof(short);
			case TInt: return typeof(int);
			case TLong: return typeof(long);
			case TFloat: return typeof(float);
			case TDouble: return typeof(double);
			case TString: return typeof(string);
			}
			return typeof(object);
		}

		static void WriteValue(BinaryWriter w, object value) {
			if (value == null) {
				w.Write(TNull);
				return;
			}
			Type type = value.GetType();
			if (type.IsEnum) {
				value = Convert.ChangeType(value, Enum.GetUnderlyingType(type));
				type = value.GetType();
			}
			if (type == typeof(sbyte)) { value = (short)(sbyte)value; type = typeof(short); }
			else if (type == typeof(ushort)) { value = (int)(ushort)value; type = typeof(int); }
			else if (type == typeof(uint)) { value = (long)(uint)value; type = typeof(long); }
			else if (type == typeof(ulong)) { value = unchecked((long)(ulong)value); type = typeof(long); }

			byte code = CodeOf(type);
			if (code != TObject) {
				w.Write(code);
				WriteBare(w, code, value);
				return;
			}
			if (value is Array) {
				Array array = (Array)value;
				byte elementCode = CodeOf(type.GetElementType());
				w.Write(TArray);
				w.Write(elementCode);
				w.Write(array.Length);
				if (elementCode == TByte) {
					w.Write((byte[])array);
					return;
				}
				foreach (object element in array) {
					if (elementCode == TObject)
						WriteValue(w, element);
					else
						WriteBare(w, elementCode, element);
				}
				return;
			}
			// A dictionary whose own type is not generic is written with object codes for its keys
			// and values, so ReadValue rebuilds it as a Dictionary<object, object>; Photon's own
			// protocol gives a Hashtable back as a Hashtable.
			if (value is IDictionary) {
				IDictionary dictionary = (IDictionary)value;
				Type[] arguments = type.IsGenericType ? type.GetGenericArguments() : new Type[] { typeof(object), typeof(object) };
				w.Write(TDictionary);
				w.Write(CodeOf(arguments[0]));
				w.Write(CodeOf(arguments[1]));
				w.Write(dictionary.Count);
				foreach (DictionaryEntry entry in dictionary) {
					WriteValue(w, entry.Key);
					WriteValue(w, entry.Value);
				}
				return;
			}
			if (value is IList) {
				IList list = (IList)value;
				object[] copy = new object[list.Count];
				list.CopyTo(copy, 0);
				WriteValue(w, copy);
				return;
			}
			throw new ArgumentException("PhotonWire cannot serialize a " + type.FullName);
		}

		static void WriteBare(BinaryWriter w, byte code, object value) {
			switch (code) {
			case TByte: w.Write((byte)value); break;
			case TBool: w.Write((bool)value); break;
			case TShort: w.Write((short)value); break;
			case TInt: w.Write((int)value); break;
			case TLong: w.Write((long)value); break;
			case TFloat: w.Write((float)value); break;
			case TDouble: w.Write((double)value); break;
			case TString: w.Write((string)value ?? string.Empty); break;
			}
		}

		static object ReadBare(BinaryReader r, byte code) {
			switch (code) {
			case TByte: return r.ReadByte();
			case TBool: return r.ReadBoolean();
			case TShort: return r.ReadInt16();
			case TInt: return r.ReadInt32();
			case TLong: return r.ReadInt64();
			case TFloat: return r.ReadSingle();
			case TDouble: return r.ReadDouble();
			case TString: return r.ReadString();
			}
			return ReadValue(r);
		}

		static object ReadValue(BinaryReader r) {
			byte code = r.ReadByte();
			switch (code) {
			case TNull:
				return null;
			case TArray: {
				byte elementCode = r.ReadByte();
				int length = r.ReadInt32();
				if (elementCode == TByte)
					return r.ReadBytes(length);
				Array array = Array.CreateInstance(TypeOf(elementCode), length);
				for (int i = 0; i < length; i++)
					array.SetValue(ReadBare(r, elementCode), i);
				return array;
			}
			case TDictionary: {
				Type keyType = TypeOf(r.ReadByte());
				Type valueType = TypeOf(r.ReadByte());
				int count = r.ReadInt32();
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(keyType, valueType));
				for (int i = 0; i < count; i++) {
					object key = ReadValue(r);
					dictionary[key] = ReadValue(r);
				}
				return dictionary;
			}
			}
			return ReadBare(r, code);
		}
	}
}
