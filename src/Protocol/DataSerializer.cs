using System;
using System.IO;
using ProtoBuf.Meta;

// The game's protobuf serializer, a thin class over protobuf-net: the default runtime model reads the
// [ProtoContract] and [ProtoMember] attributes of the protocol classes (namespace dralelor).
public class DataSerializer {
	public void Serialize(Stream dest, object obj) {
		RuntimeTypeModel.Default.Serialize(dest, obj);
	}

	// value is an existing object to merge into; null makes a fresh object of the given type.
	public object Deserialize(Stream source, object value, Type type) {
		return RuntimeTypeModel.Default.Deserialize(source, value, type);
	}
}
