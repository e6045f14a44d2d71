// Stand-in for UnityEngine.GameObject (engine not available here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool inScene;
		internal bool dontDestroy;

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		// inScene false: an asset (Resources/AssetBundle placeholder) or a clone being built.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			this.inScene = inScene;
			if (inScene)
				Engine.roots.Add(t);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Accepts any string here, while Unity throws when the tag is not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		/// <summary>
		/// Accepts any value here, while Unity only allows layers from 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf
		{
			get { return activeSelfField; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.parentT)
					if (!t.gameObject.activeSelfField)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value)
				return;
			activeSelfField = value;
			if (inScene)
				Engine.RefreshTree(this);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(RectTransform).IsAssignableFrom(componentType))
			{
				if (!(transform is RectTransform))
					ReplaceTransform(new RectTransform());
				return transform;
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
				return transform;
			if (componentType.IsAbstract)
				return null;
			foreach (CustomAttributeData a in componentType.GetCustomAttributesData())
				if (a.AttributeType == typeof(RequireComponent))
					foreach (CustomAttributeTypedArgument arg in a.ConstructorArguments)
					{
						Type required = arg.Value as Type;
						if (required != null && !required.IsAbstract && (object)GetComponent(required) == null)
							AddComponent(required);
					}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		void ReplaceTransform(Transform t)
		{
			Transform old = transform;
			t.go = this;
			t.CopyLocal(old);
			t.parentT = old.parentT;
			t.children = old.children;
			foreach (Transform child in t.children)
				child.parentT = t;
			List<Transform> siblings = (object)old.parentT != null ? old.parentT.children : (inScene ? Engine.roots : null);
			if (siblings != null)
				siblings[Engine.IndexOf(siblings, old)] = t;
			components[0] = t;
			old.destroyed = true;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(transform, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> found)
		{
			GameObject go = t.gameObject;
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T)
					found.Add((T)(object)c);
			foreach (Transform child in t.children)
				Collect(child, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; (object)t != null; t = t.parentT)
				if (t.gameObject.activeInHierarchy)
				{
					T found = t.gameObject.GetComponent<T>();
					if (found != null)
						return found;
				}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}
}
