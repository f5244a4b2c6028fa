// Stand-in of the game's server: fills a response contract by field name: result SUCCESS, the request's own values echoed, the rest from the account.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace GameServer {
	/// <summary>
	/// For every protobuf member of a response: "result" becomes SUCCESS; a member named like a member
	/// of the request takes the request's value; then one named like an account value takes it; a
	/// contract object member of the response gets one, filled the same way (inside a row only when
	/// the row holds its values); a list of heroes, items or floors gets the account's rows.
	/// </summary>
	public static class Filler {
		/// <summary>
		/// withRows: the lists named after heroes, items or floors get all of the account's rows (for
		/// the list and info requests); otherwise they stay as the request's change left them.
		/// </summary>
		public static void Fill(object target, object request, Account account, bool withRows) {
			Fill(target, request, account, null, withRows ? 0 : -1);
		}

		public static void Fill(object target, object request, Account account, Dictionary<string, object> row, int depth) {
			bool withRows = depth == 0;
			if (depth < 0)
				depth = 0;
			foreach (MemberInfo member in Members(target.GetType())) {
				Type type = MemberType(member);
				string name = member.Name;
				object value;

				if (name == "result" && type.IsEnum) {
					// A result the change set stays (a contract whose client reads another success code, or a failure).
					if (Convert.ToInt64(GetValue(target, member)) == 0)
						SetValue(target, member, Success(type));
					continue;
				}
				if (row != null && row.TryGetValue(name, out value)) {
					if (value is Dictionary<string, object> && Contracts.IsContract(type)) {
						SetValue(target, member, Build(type, account, (Dictionary<string, object>)value, depth + 1));
						continue;
					}
					if (TrySet(target, member, value))
						continue;
				}
				if (request != null && TryGetMember(request, name, out value) && value != null && !(value is IList && ((IList)value).Count == 0) && !("".Equals(value)) && TrySet(target, member, value))
					continue;
				if (row == null && TryAccountValue(account, name, out value) && TrySet(target, member, value))
					continue;
				if (type == typeof(long) && name.EndsWith("server_time")) {
					SetValue(target, member, DateTime.Now.Ticks);
					continue;
				}

				Type element = ListElement(type);
				if (element != null) {
					// Only the list named after its kind (hero, heros, item, floor …) is the account's; reward
					// and post lists stay empty.
					List<Dictionary<string, object>> rows = RowsFor(account, element);
					IList list = (IList)GetValue(target, member);
					if (rows == null || !withRows || !name.StartsWith(element.Name.ToLowerInvariant()))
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
				// Inside a row, a contract member stays null (an empty slot) unless the row holds its values.
				if (Contracts.IsContract(type) && GetValue(target, member) == null && depth == 0) {
					SetValue(target, member, Build(type, account, RowFor(account, type, request), depth + 1));
				}
			}
		}

		/// <summary>
		/// An account value by the member's name; "current_gold" and "currentGold" read "gold".
		/// </summary>
		static bool TryAccountValue(Account account, string name, out object value) {
			if (account.Values.TryGetValue(name, out value))
				return true;
			string rest = name.StartsWith("current_") ? name.Substring(8) : name.StartsWith("current") ? name.Substring(7) : null;
			return rest != null && rest.Length > 0 && account.Values.TryGetValue(rest, out value);
		}

		/// <summary>The row a single hero/item/floor member stands for: the one the request names by sn, or the first.</summary>
		static Dictionary<string, object> RowFor(Account account, Type type, object request) {
			List<Dictionary<string, object>> rows = RowsFor(account, type);
			if (rows == null || rows.Count == 0)
				return null;
			object sn;
			if (request != null && (TryGetMember(request, type.Name.ToLowerInvariant() + "_sn", out sn) || TryGetMember(request, "sn", out sn)) && sn is IConvertible) {
				foreach (Dictionary<string, object> row in rows) {
					object rowSn;
					if (row.TryGetValue("sn", out rowSn) && Convert.ToInt64(rowSn) == Convert.ToInt64(sn))
						return row;
				}
			}
			return rows[0];
		}

		/// <summary>The result code that means success: SUCCESS, RESULT_OK, or the one of value 0.</summary>
		public static object Success(Type type) {
			foreach (string name in new string[] { "SUCCESS", "RESULT_OK", "OK" })
				if (Enum.IsDefined(type, name))
					return Enum.Parse(type, name);
			return Enum.ToObject(type, 0);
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
			switch (type.Name) {
			case "Hero": return account.Heroes;
			case "Item": return account.Items;
			case "Floor": return account.Floors;
			}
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
