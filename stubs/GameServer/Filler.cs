// Stand-in of the game's server: fills a response contract by field name: result SUCCESS, the request's own values echoed, the rest from the account.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace GameServer {
	/// <summary>
	/// For every protobuf member of a response: "result" becomes SUCCESS; a member named like a member
	/// of the request takes the request's value; then one named like an account value takes it; a
	/// member holding a contract object gets one, filled the same way; a list of heroes, items or
	/// floors gets the account's rows.
	/// </summary>
	public static class Filler {
		const int MaxDepth = 4;

		public static void Fill(object target, object request, Account account) {
			Fill(target, request, account, null, 0);
		}

		public static void Fill(object target, object request, Account account, Dictionary<string, object> row, int depth) {
			foreach (MemberInfo member in Members(target.GetType())) {
				Type type = MemberType(member);
				string name = member.Name;
				object value;

				if (name == "result" && type.IsEnum) {
					if (Enum.IsDefined(type, "SUCCESS"))
						SetValue(target, member, Enum.Parse(type, "SUCCESS"));
					continue;
				}
				if (row != null && row.TryGetValue(name, out value) && TrySet(target, member, value))
					continue;
				if (request != null && TryGetMember(request, name, out value) && value != null && !(value is IList && ((IList)value).Count == 0) && TrySet(target, member, value))
					continue;
				if (row == null && account.Values.TryGetValue(name, out value) && TrySet(target, member, value))
					continue;
				if (type == typeof(long) && name.EndsWith("server_time")) {
					SetValue(target, member, DateTime.Now.Ticks);
					continue;
				}

				Type element = ListElement(type);
				if (element != null) {
					List<Dictionary<string, object>> rows = RowsFor(account, element);
					IList list = (IList)GetValue(target, member);
					if (rows == null || depth >= MaxDepth)
						continue;
					if (list == null) {
						if (!CanSet(member))
							continue;
						list = (IList)Activator.CreateInstance(type);
						SetValue(target, member, list);
					}
					if (list.Count > 0)
						continue;
					foreach (Dictionary<string, object> each in rows)
						list.Add(Build(element, account, each, depth + 1));
					continue;
				}
				if (Contracts.IsContract(type) && GetValue(target, member) == null && depth < MaxDepth) {
					List<Dictionary<string, object>> rows = RowsFor(account, type);
					Dictionary<string, object> first = rows != null && rows.Count > 0 ? rows[0] : row;
					SetValue(target, member, Build(type, account, first, depth + 1));
				}
			}
		}

		public static object Build(Type type, Account account, Dictionary<string, object> row, int depth) {
			object instance = Activator.CreateInstance(type);
			Fill(instance, null, account, row, depth);
			return instance;
		}

		/// <summary>The account rows a contract class stands for: heroes, items or floors, by its name.</summary>
		public static List<Dictionary<string, object>> RowsFor(Account account, Type type) {
			if (!Contracts.IsContract(type))
				return null;
			string name = type.Name.ToLowerInvariant();
			if (name == "hero" || name == "herosimple" || name == "heroinfo")
				return account.Heroes;
			if (name == "item" || name == "itemsimple" || name == "iteminfo" || name == "inventoryitem")
				return account.Items;
			if (name.StartsWith("floor") || name.StartsWith("dungeonfloor"))
				return account.Floors;
			return null;
		}

		public static IEnumerable<MemberInfo> Members(Type type) {
			List<MemberInfo> members = new List<MemberInfo>();
			bool anyProto = false;
			foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance)) {
				PropertyInfo property = member as PropertyInfo;
				if (property != null && (!property.CanRead || property.GetIndexParameters().Length > 0 || (!property.CanWrite && ListElement(property.PropertyType) == null)))
					continue;
				if (!(member is FieldInfo) && !(member is PropertyInfo))
					continue;
				if (member is FieldInfo && ((FieldInfo)member).IsInitOnly && ListElement(((FieldInfo)member).FieldType) == null)
					continue;
				bool proto = IsProtoMember(member);
				anyProto |= proto;
				members.Add(member);
			}
			if (anyProto)
				members.RemoveAll(m => !IsProtoMember(m));
			return members;
		}

		static bool IsProtoMember(MemberInfo member) {
			foreach (object attribute in member.GetCustomAttributes(false))
				if (attribute.GetType().Name == "ProtoMemberAttribute")
					return true;
			return false;
		}

		public static Type MemberType(MemberInfo member) {
			return member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
		}

		public static object GetValue(object target, MemberInfo member) {
			return member is FieldInfo ? ((FieldInfo)member).GetValue(target) : ((PropertyInfo)member).GetValue(target, null);
		}

		public static void SetValue(object target, MemberInfo member, object value) {
			if (member is FieldInfo) {
				FieldInfo field = (FieldInfo)member;
				if (!field.IsInitOnly)
					field.SetValue(target, value);
			}
			else if (((PropertyInfo)member).CanWrite)
				((PropertyInfo)member).SetValue(target, value, null);
		}

		static bool CanSet(MemberInfo member) {
			return member is FieldInfo ? !((FieldInfo)member).IsInitOnly : ((PropertyInfo)member).CanWrite;
		}

		public static bool TryGetMember(object source, string name, out object value) {
			foreach (MemberInfo member in Members(source.GetType())) {
				if (member.Name == name) {
					value = GetValue(source, member);
					return true;
				}
			}
			value = null;
			return false;
		}

		public static Type ListElement(Type type) {
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return type.GetGenericArguments()[0];
			return null;
		}

		/// <summary>Sets the value converted to the member's type; false when it does not convert.</summary>
		public static bool TrySet(object target, MemberInfo member, object value) {
			object converted;
			if (!TryConvert(value, MemberType(member), out converted))
				return false;
			IList list = GetValue(target, member) as IList;
			if (list != null && converted is IList && !CanSet(member)) {
				list.Clear();
				foreach (object each in (IList)converted)
					list.Add(each);
				return true;
			}
			if (!CanSet(member))
				return false;
			SetValue(target, member, converted);
			return true;
		}

		public static bool TryConvert(object value, Type type, out object converted) {
			converted = null;
			if (value == null)
				return !type.IsValueType;
			try {
				if (type.IsInstanceOfType(value)) {
					converted = value;
					return true;
				}
				Type nullable = Nullable.GetUnderlyingType(type);
				if (nullable != null)
					type = nullable;
				if (type.IsEnum) {
					if (value is string) {
						converted = Enum.Parse(type, (string)value);
						return true;
					}
					converted = Enum.ToObject(type, Convert.ToInt64(value));
					return true;
				}
				if (type == typeof(string)) {
					if (value is IConvertible) {
						converted = value.ToString();
						return true;
					}
					return false;
				}
				if (type.IsPrimitive && value is IConvertible && !(value is string)) {
					converted = Convert.ChangeType(value, type);
					return true;
				}
				Type element = ListElement(type);
				if (element != null && value is IEnumerable && !(value is string)) {
					IList list = (IList)Activator.CreateInstance(type);
					foreach (object each in (IEnumerable)value) {
						object item;
						if (!TryConvert(each, element, out item))
							return false;
						list.Add(item);
					}
					converted = list;
					return true;
				}
			}
			catch (Exception) {
			}
			return false;
		}
	}
}
