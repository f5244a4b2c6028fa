// Stand-in of the game's server: finds the game's own protocol ids and contract classes by name (REQ_X / ReqX ↔ RES_X / ResX) and reads and writes their protobuf payloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ProtoBuf.Meta;

namespace GameServer {
	public static class Contracts {
		static readonly object s_Lock = new object();
		static Assembly s_Game;
		static Dictionary<int, string> s_RequestNames;
		static Dictionary<string, int> s_ResponseIds;
		static Dictionary<string, Type> s_Types;

		/// <summary>The parameter keys of the game's requests and responses: the payload and the protocol id.</summary>
		public static byte PayloadKey = 1;
		public static byte ProtocolKey = 2;

		public static Assembly Game {
			get { Load(); return s_Game; }
		}

		static void Load() {
			lock (s_Lock) {
				if (s_Game != null)
					return;
				Assembly game = typeof(ExitGames.Client.Photon.PhotonPeer).Assembly;
				Dictionary<int, string> requestNames = new Dictionary<int, string>();
				Dictionary<string, int> responseIds = new Dictionary<string, int>();
				Dictionary<string, Type> types = new Dictionary<string, Type>();
				Type[] all;
				try {
					all = game.GetTypes();
				}
				catch (ReflectionTypeLoadException e) {
					all = Array.FindAll(e.Types, t => t != null);
				}
				foreach (Type type in all) {
					if (type.IsEnum && (type.Name == "FRONT_GAME_PROTOCOL" || type.Name == "REQ_GAME_PROTOCOL")) {
						foreach (object value in Enum.GetValues(type)) {
							int id = Convert.ToInt32(value);
							if (!requestNames.ContainsKey(id) || type.Name == "FRONT_GAME_PROTOCOL")
								requestNames[id] = Strip(value.ToString(), "REQ_");
						}
					}
					else if (type.IsEnum && type.Name == "RES_GAME_PROTOCOL") {
						foreach (object value in Enum.GetValues(type))
							responseIds[Strip(value.ToString(), "RES_")] = Convert.ToInt32(value);
					}
					else if (type.IsEnum && type.Name == "CustomKeyCode") {
						foreach (object value in Enum.GetValues(type)) {
							if (value.ToString() == "protobuf") PayloadKey = Convert.ToByte(value);
							if (value.ToString() == "protobufId") ProtocolKey = Convert.ToByte(value);
						}
					}
					else if (type.IsClass && type.Namespace == "dralelor" && !type.IsNested) {
						types[Normalize(type.Name)] = type;
					}
				}
				s_RequestNames = requestNames;
				s_ResponseIds = responseIds;
				s_Types = types;
				s_Game = game;
			}
		}

		static string Strip(string name, string prefix) {
			return name.StartsWith(prefix) ? name.Substring(prefix.Length) : name;
		}

		static string Normalize(string name) {
			return name.Replace("_", string.Empty).ToLowerInvariant();
		}

		/// <summary>The request's name without its prefix (e.g. "HERO_LIST"), or null.</summary>
		public static string RequestName(int protocolId) {
			Load();
			string name;
			return s_RequestNames.TryGetValue(protocolId, out name) ? name : null;
		}

		/// <summary>
		/// The response of a request: RES_ + the same name (underscores aside), or else the response
		/// of the same number. responseName is its name without the prefix.
		/// </summary>
		public static bool TryResponse(string name, int requestId, out int protocolId, out string responseName) {
			Load();
			responseName = name;
			if (s_ResponseIds.TryGetValue(name, out protocolId))
				return true;
			foreach (KeyValuePair<string, int> pair in s_ResponseIds) {
				if (Normalize(pair.Key) == Normalize(name)) {
					responseName = pair.Key;
					protocolId = pair.Value;
					return true;
				}
			}
			foreach (KeyValuePair<string, int> pair in s_ResponseIds) {
				if (pair.Value == requestId) {
					responseName = pair.Key;
					protocolId = pair.Value;
					return true;
				}
			}
			return false;
		}

		/// <summary>The contract class named like "Req" + name or "Res" + name, or null.</summary>
		public static Type Contract(string prefix, string name) {
			Load();
			Type type;
			return s_Types.TryGetValue(Normalize(prefix + name), out type) ? type : null;
		}

		public static bool IsContract(Type type) {
			return type.IsClass && type.Namespace == "dralelor" && type.GetConstructor(Type.EmptyTypes) != null;
		}

		public static object Deserialize(Type type, byte[] payload) {
			return RuntimeTypeModel.Default.Deserialize(new MemoryStream(payload ?? new byte[0]), null, type);
		}

		public static byte[] Serialize(object message) {
			MemoryStream stream = new MemoryStream();
			RuntimeTypeModel.Default.Serialize(stream, message);
			return stream.ToArray();
		}
	}
}
