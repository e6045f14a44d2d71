// Stand-in for UnityEngine.Object: identity, fake null, Destroy and Instantiate (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return objectName; }
		internal virtual void SetName(string value) { objectName = value; }

		public int GetInstanceID()
		{
			return id;
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return id;
		}

		public override string ToString()
		{
			return destroyed ? "null" : name + " (" + GetType().FullName + ")";
		}

		internal static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
				Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if ((object)go != null)
				go.dontDestroy = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Clone(original, parent, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		// Clones the hierarchy and its components, copies the fields Unity would serialize (references
		// into the clone remapped), places the clone, then brings it into the scene (Awake/OnEnable).
		static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component)
				source = ((Component)original).gameObject;
			if ((object)source == null)
			{
				// Objects outside a GameObject hierarchy are copied memberwise here, so every
				// field is copied and reference fields share their targets, whereas Unity copies
				// only serialized fields.
				Object copy = (Object)original.MemberwiseClone();
				copy.id = ++nextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject root = CloneTree(source, map, pairs);
			root.name = source.name + "(Clone)";
			for (int i = 0; i < pairs.Count; i += 2)
				CopyFields(pairs[i], pairs[i + 1], pairs[i].GetType(), map, 0);
			if (place)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			else if ((object)parent != null)
				root.transform.SetParent(parent, false);
			Engine.Spawn(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfField = source.activeSelf;
			map[source] = go;
			Transform from = source.transform;
			if (from is RectTransform)
				go.AddComponent<RectTransform>();
			Transform to = go.transform;
			to.CopyLocal(from);
			map[from] = to;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				if (c is Behaviour)
					((Behaviour)copy).enabledField = ((Behaviour)c).enabledField;
				map[c] = copy;
				pairs.Add(c);
				pairs.Add(copy);
			}
			foreach (Transform child in from.children)
			{
				if (child.gameObject.destroyed)
					continue;
				Transform t = CloneTree(child.gameObject, map, pairs).transform;
				t.parentT = to;
				to.children.Add(t);
			}
			return go;
		}

		static bool IsCore(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		// Engine stand-in types keep all their fields; project types only public or [SerializeField] ones.
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, int depth)
		{
			for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized)
						continue;
					if (!engineType && !f.IsPublic && !HasSerializeField(f))
						continue;
					object value;
					if (CopyValue(f.GetValue(from), f.FieldType, map, depth, out value))
						f.SetValue(to, value);
				}
			}
		}

		static bool HasSerializeField(FieldInfo f)
		{
			foreach (CustomAttributeData a in f.CustomAttributes)
				if (a.AttributeType.Name == "SerializeField")
					return true;
			return false;
		}

		static bool CopyValue(object value, Type type, Dictionary<object, object> map, int depth, out object result)
		{
			result = value;
			if (type.IsValueType || type == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(type))
			{
				object mapped;
				if (value != null && map.TryGetValue(value, out mapped))
					result = mapped;
				return true;
			}
			if (!Serializable(type) || depth > 7)
				return false;
			if (value == null)
				return true;
			if (type.IsArray)
			{
				Array a = (Array)value;
				Array b = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					CopyValue(a.GetValue(i), type.GetElementType(), map, depth + 1, out e);
					b.SetValue(e, i);
				}
				result = b;
				return true;
			}
			if (type.IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object e;
					CopyValue(item, type.GetGenericArguments()[0], map, depth + 1, out e);
					list.Add(e);
				}
				result = list;
				return true;
			}
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, copy, type, map, depth + 1);
			result = copy;
			return true;
		}

		static bool Serializable(Type type)
		{
			if (type.IsArray)
				return type.GetArrayRank() == 1 && Element(type.GetElementType());
			if (type.IsGenericType)
				return type.GetGenericTypeDefinition() == typeof(List<>) && Element(type.GetGenericArguments()[0]);
			if (type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type) || type.Assembly == typeof(object).Assembly)
				return false;
			return type.IsSerializable || type.Assembly == typeof(Object).Assembly;
		}

		static bool Element(Type e)
		{
			if (e.IsArray || e.IsGenericType)
				return false;
			return e.IsValueType || e == typeof(string) || typeof(Object).IsAssignableFrom(e) || Serializable(e);
		}
	}
}
