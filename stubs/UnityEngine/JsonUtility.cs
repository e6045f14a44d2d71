// Stand-in for UnityEngine.JsonUtility (engine not available here); follows the Unity serializer's field rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine {

	public static class JsonUtility {
		const int MaxDepth = 10;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint) {
			if (obj == null) {
				return "";
			}
			StringBuilder sb = new StringBuilder();
			WriteObject(sb, obj, obj.GetType(), 0, prettyPrint);
			return sb.ToString();
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		public static object FromJson(string json, Type type) {
			if (string.IsNullOrEmpty(json)) {
				return null;
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsAbstract || type.IsArray || typeof(Object).IsAssignableFrom(type)) {
				throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			}
			JsonDocument doc;
			try {
				doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true });
			} catch (JsonException e) {
				throw new ArgumentException("JSON parse error: " + e.Message);
			}
			using (doc) {
				if (doc.RootElement.ValueKind != JsonValueKind.Object) {
					throw new ArgumentException("JSON must represent an object type.");
				}
				return ReadObject(doc.RootElement, type, null, 0);
			}
		}

		// Serialized fields: base class first, public or [SerializeField], not static/readonly/[NonSerialized], of a supported type.
		static FieldInfo[] Fields(Type type) {
			FieldInfo[] result;
			lock (fieldCache) {
				if (fieldCache.TryGetValue(type, out result)) {
					return result;
				}
			}
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) {
				if (typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(JsonUtility).Assembly) {
					break;
				}
				chain.Insert(0, t);
			}
			List<FieldInfo> list = new List<FieldInfo>();
			foreach (Type t in chain) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || !Supported(f.FieldType, true)) {
						continue;
					}
					if (f.IsPublic || HasSerializeField(f)) {
						list.Add(f);
					}
				}
			}
			result = list.ToArray();
			lock (fieldCache) {
				fieldCache[type] = result;
			}
			return result;
		}

		static bool HasSerializeField(FieldInfo f) {
			foreach (object a in f.GetCustomAttributes(true)) {
				if (a.GetType().Name == "SerializeField") {
					return true;
				}
			}
			return false;
		}

		static bool Supported(Type t, bool allowCollection) {
			if (t.IsPrimitive) {
				return t != typeof(IntPtr) && t != typeof(UIntPtr);
			}
			if (t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t)) {
				return true;
			}
			Type element = ElementType(t);
			if (element != null) {
				return allowCollection && Supported(element, false);
			}
			return IsCustom(t);
		}

		static bool IsCustom(Type t) {
			return Attribute.IsDefined(t, typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType
				&& !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static Type ElementType(Type t) {
			if (t.IsArray) {
				return t.GetArrayRank() == 1 ? t.GetElementType() : typeof(void);
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				return t.GetGenericArguments()[0];
			}
			return null;
		}

		static object Create(Type t) {
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
				return Activator.CreateInstance(t, true);
			}
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		static object DefaultOf(Type t) {
			if (t == typeof(string)) {
				return "";
			}
			return t.IsValueType || IsCustom(t) ? Create(t) : null;
		}

		static void NewLine(StringBuilder sb, bool pretty, int indent) {
			if (pretty) {
				sb.Append('\n').Append(' ', indent * 4);
			}
		}

		static void WriteObject(StringBuilder sb, object obj, Type type, int indent, bool pretty) {
			FieldInfo[] fields = Fields(type);
			sb.Append('{');
			bool first = true;
			foreach (FieldInfo f in fields) {
				if (indent >= MaxDepth && IsCustom(f.FieldType)) {
					continue;
				}
				if (!first) {
					sb.Append(',');
				}
				first = false;
				NewLine(sb, pretty, indent + 1);
				WriteString(sb, f.Name);
				sb.Append(pretty ? ": " : ":");
				WriteValue(sb, f.GetValue(obj), f.FieldType, indent + 1, pretty);
			}
			if (!first) {
				NewLine(sb, pretty, indent);
			}
			sb.Append('}');
		}

		static void WriteValue(StringBuilder sb, object v, Type t, int indent, bool pretty) {
			if (t == typeof(string)) {
				WriteString(sb, (string)v ?? "");
			} else if (t == typeof(bool)) {
				sb.Append((bool)v ? "true" : "false");
			} else if (t == typeof(float)) {
				WriteNumber(sb, ((float)v).ToString("R", CultureInfo.InvariantCulture));
			} else if (t == typeof(double)) {
				WriteNumber(sb, ((double)v).ToString("R", CultureInfo.InvariantCulture));
			} else if (t.IsEnum) {
				sb.Append(Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture));
			} else if (t.IsPrimitive) {
				sb.Append(Convert.ToString(t == typeof(char) ? (int)(char)v : v, CultureInfo.InvariantCulture));
			} else if (typeof(Object).IsAssignableFrom(t)) {
				sb.Append('{');
				NewLine(sb, pretty, indent + 1);
				sb.Append(pretty ? "\"instanceID\": " : "\"instanceID\":");
				sb.Append(v == null ? 0 : ((Object)v).GetInstanceID());
				NewLine(sb, pretty, indent);
				sb.Append('}');
			} else if (ElementType(t) != null) {
				Type element = ElementType(t);
				sb.Append('[');
				IList list = (IList)v;
				int n = list == null ? 0 : list.Count;
				for (int i = 0; i < n; i++) {
					if (i > 0) {
						sb.Append(',');
					}
					NewLine(sb, pretty, indent + 1);
					WriteValue(sb, list[i], element, indent + 1, pretty);
				}
				if (n > 0) {
					NewLine(sb, pretty, indent);
				}
				sb.Append(']');
			} else {
				WriteObject(sb, v ?? Create(t), t, indent, pretty);
			}
		}

		static void WriteNumber(StringBuilder sb, string s) {
			sb.Append(s);
			if (s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0) {
				sb.Append(".0");
			}
		}

		static void WriteString(StringBuilder sb, string s) {
			sb.Append('"');
			foreach (char c in s) {
				switch (c) {
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < ' ') {
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						} else {
							sb.Append(c);
						}
						break;
				}
			}
			sb.Append('"');
		}

		static object ReadObject(JsonElement e, Type type, object existing, int depth) {
			object obj = existing ?? Create(type);
			foreach (FieldInfo f in Fields(type)) {
				JsonElement v;
				if (!e.TryGetProperty(f.Name, out v) || (depth >= MaxDepth && IsCustom(f.FieldType))) {
					continue;
				}
				bool ok;
				object value = ReadValue(v, f.FieldType, f.GetValue(obj), depth + 1, out ok);
				if (ok) {
					f.SetValue(obj, value);
				}
			}
			return obj;
		}

		// Values of a wrong JSON kind leave the field as it was (ok false).
		static object ReadValue(JsonElement v, Type t, object current, int depth, out bool ok) {
			ok = true;
			JsonValueKind kind = v.ValueKind;
			if (t == typeof(string)) {
				if (kind == JsonValueKind.String) {
					return v.GetString();
				}
				if (kind == JsonValueKind.Null) {
					return "";
				}
			} else if (t == typeof(bool)) {
				if (kind == JsonValueKind.True || kind == JsonValueKind.False) {
					return v.GetBoolean();
				}
			} else if (t.IsEnum || t.IsPrimitive) {
				if (kind == JsonValueKind.Number) {
					if (t == typeof(float)) {
						return (float)v.GetDouble();
					}
					if (t == typeof(double)) {
						return v.GetDouble();
					}
					long l;
					if (!v.TryGetInt64(out l)) {
						l = (long)v.GetDouble();
					}
					if (t.IsEnum) {
						return Enum.ToObject(t, l);
					}
					return t == typeof(char) ? (object)(char)l : Convert.ChangeType(l, t, CultureInfo.InvariantCulture);
				}
			} else if (typeof(Object).IsAssignableFrom(t)) {
				return null;
			} else if (ElementType(t) != null) {
				Type element = ElementType(t);
				if (kind == JsonValueKind.Array || kind == JsonValueKind.Null) {
					List<object> items = new List<object>();
					if (kind == JsonValueKind.Array) {
						foreach (JsonElement item in v.EnumerateArray()) {
							bool itemOk;
							object value = ReadValue(item, element, null, depth, out itemOk);
							items.Add(itemOk ? value : DefaultOf(element));
						}
					}
					IList list;
					if (t.IsArray) {
						list = Array.CreateInstance(element, items.Count);
						for (int i = 0; i < items.Count; i++) {
							list[i] = items[i];
						}
					} else {
						list = (IList)Activator.CreateInstance(t);
						foreach (object item in items) {
							list.Add(item);
						}
					}
					return list;
				}
			} else {
				if (kind == JsonValueKind.Object) {
					return ReadObject(v, t, current, depth);
				}
				if (kind == JsonValueKind.Null) {
					return Create(t);
				}
			}
			ok = false;
			return null;
		}
	}
}
