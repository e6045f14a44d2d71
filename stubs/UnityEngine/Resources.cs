// Stand-in for UnityEngine.Resources and AssetBundle: loads answer blank placeholders named as asked (engine not available here).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static Dictionary<string, Type> componentTypes;
		static int indexedAssemblies;

		// What kind of asset each name in the game's Resources folder is (set by the host); any other name is a prefab.
		public static Dictionary<string, Type> assetTypes = new Dictionary<string, Type>();

		public static Object Load(string path)
		{
			Object asset;
			Type type;
			if (!assetTypes.TryGetValue(path, out type))
				type = typeof(GameObject);
			// Unity returns null for a path with no asset; here any path yields a blank of the
			// mapped type, rebuilt once the cached one is destroyed.
			if (!loaded.TryGetValue(path, out asset) || asset.destroyed)
				loaded[path] = asset = Blank(path, type);
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Unloads nothing, unlike Unity.
			return new AsyncOperation();
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(loaded))
				if (ReferenceEquals(pair.Value, assetToUnload))
					loaded.Remove(pair.Key);
		}

		internal static void Clear()
		{
			foreach (Object asset in loaded.Values)
				Engine.DestroyNow(asset);
			loaded.Clear();
		}

		// A GameObject asset (not in the scene) carrying the component class named like the asset, if any;
		// any other type is a blank instance of that type.
		internal static Object Blank(string name, Type type)
		{
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, false);
				Type named = ComponentNamed(name);
				if (named != null)
					go.AddComponent(named);
				if (Engine.BlankAsset != null)
					Engine.BlankAsset(go);
				if (type == typeof(Object) || type == typeof(GameObject))
					return go;
				return go.GetComponent(type) ?? go.AddComponent(type);
			}
			Object blank = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? (Object)Activator.CreateInstance(type, true) : (Object)RuntimeHelpers.GetUninitializedObject(type);
			blank.name = name;
			return blank;
		}

		static Type ComponentNamed(string name)
		{
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (componentTypes == null || indexedAssemblies != assemblies.Length)
			{
				componentTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
				indexedAssemblies = assemblies.Length;
				foreach (Assembly a in assemblies)
				{
					if (a != typeof(Object).Assembly && Array.Find(a.GetReferencedAssemblies(), r => r.Name == "UnityEngine") == null)
						continue;
					Type[] types;
					try
					{
						types = a.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = e.Types;
					}
					foreach (Type t in types)
						if (t != null && !t.IsNested && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(Component).IsAssignableFrom(t) && !componentTypes.ContainsKey(t.Name))
							componentTypes[t.Name] = t;
				}
			}
			Type found;
			componentTypes.TryGetValue(name, out found);
			return found;
		}
	}

	public class AssetBundle : Object
	{
		Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public T LoadAsset<T>(string name) where T : Object
		{
			return (T)Load(name, typeof(T));
		}

		public AssetBundleRequest LoadAssetAsync(string name)
		{
			return LoadAssetAsync(name, typeof(GameObject));
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest request = new AssetBundleRequest();
			request.asset = Load(name, type);
			return request;
		}

		Object Load(string name, Type type)
		{
			Object asset;
			string key = name + "|" + type.FullName;
			// Unity returns null for a name the bundle lacks; here each name and type pair gets
			// its own cached blank.
			if (!assets.TryGetValue(key, out asset))
				assets[key] = asset = Resources.Blank(name, type);
			return asset;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object asset in assets.Values)
					Engine.DestroyNow(asset);
			assets.Clear();
			destroyed = true;
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
