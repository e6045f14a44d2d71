// Stand-in for the engine's own player loop (not Unity API): scenes, frames, messages, coroutines and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public static bool QuitRequested;
		/// <summary>
		/// Also the length of every frame, because Frame advances now by this amount each call;
		/// Unity's default fixed timestep is 0.02 s, and its frame time varies.
		/// </summary>
		public static float FixedDeltaTime = 1f / 30f;
		// Exceptions thrown by messages and coroutines (logged and passed over, as the engine does).
		public static List<Exception> Exceptions = new List<Exception>();

		const int Awake = 0, OnEnable = 1, Start = 2, FixedUpdate = 3, Update = 4, LateUpdate = 5, OnDisable = 6, OnDestroy = 7;
		static readonly string[] messageNames = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy" };
		static Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<Transform> roots = new List<Transform>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static int building;
		internal static double now;
		internal static int frame;
		internal static string pendingScene;
		internal static Scene activeScene = new Scene("");

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void Frame()
		{
			frame++;
			if (pendingScene != null)
				LoadScene();
			behaviours.RemoveAll(b => b.destroyed);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.onEnabled && !b.started && !b.destroyed)
				{
					b.started = true;
					Send(b, Start);
				}
			// FixedUpdate and one physics step run exactly once per frame here, while Unity runs
			// FixedUpdate zero or more times per frame depending on elapsed time.
			Each(FixedUpdate);
			Physics.Simulate(FixedDeltaTime);
			Each(Update);
			foreach (Coroutine c in coroutines.ToArray())
				if (Ready(c))
					Step(c);
			Each(LateUpdate);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.finished && (object)c.waitingOn == null && c.wait is WaitForEndOfFrame)
					Step(c);
			ProcessDestroys();
			now += FixedDeltaTime;
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++)
				Frame();
		}

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !QuitRequested && !done(); i++)
				Frame();
			return done();
		}

		public static void Reset()
		{
			foreach (Transform r in roots.ToArray())
				foreach (GameObject go in Subtree(r.gameObject))
				{
					go.destroyed = true;
					foreach (Component c in go.components)
						c.destroyed = true;
				}
			foreach (Coroutine c in coroutines)
				c.finished = true;
			roots.Clear();
			behaviours.Clear();
			pendingAwake.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			pendingScene = null;
			activeScene = new Scene("");
			building = 0;
			now = 0;
			frame = 0;
			QuitRequested = false;
			Exceptions.Clear();
			SceneManager.ClearHandlers();
			Resources.Clear();
			Physics.Reset();
		}

		static void LoadScene()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (Transform r in roots.ToArray())
				if (!r.gameObject.dontDestroy)
					DestroyNow(r.gameObject);
			activeScene = new Scene(name);
			Action build;
			// A name with no registered builder still destroys the old scene's roots and gives an
			// empty scene, while Unity logs an error and does not load a scene it does not know.
			scenes.TryGetValue(name, out build);
			building++;
			try
			{
				if (build != null)
					build();
			}
			finally
			{
				building--;
			}
			MonoBehaviour[] list = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour b in list)
				Refresh(b);
			SceneManager.RaiseLoaded(activeScene);
		}

		// --- object model ---

		internal static int IndexOf<T>(List<T> list, T item) where T : class
		{
			for (int i = 0; i < list.Count; i++)
				if (ReferenceEquals(list[i], item))
					return i;
			return -1;
		}

		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = IndexOf(list, item);
			if (i >= 0)
				list.RemoveAt(i);
		}

		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			AddTree(root.transform, all);
			return all;
		}

		static void AddTree(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			foreach (Transform child in t.children)
				AddTree(child, all);
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (Transform r in roots)
				AddTree(r, all);
			return all;
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b == null || !c.go.inScene)
				return;
			behaviours.Add(b);
			if (building > 0)
				pendingAwake.Add(b);
			else
				Refresh(b);
		}

		// Brings a finished clone into the scene: Awake/OnEnable in hierarchy order (deferred while a scene builder runs).
		internal static void Spawn(GameObject root)
		{
			List<MonoBehaviour> added = new List<MonoBehaviour>();
			foreach (GameObject go in Subtree(root))
			{
				go.inScene = true;
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						added.Add((MonoBehaviour)c);
			}
			if ((object)root.transform.parentT == null)
				roots.Add(root.transform);
			behaviours.AddRange(added);
			if (building > 0)
				pendingAwake.AddRange(added);
			else
				foreach (MonoBehaviour b in added)
					Refresh(b);
		}

		// Called with each placeholder asset GameObject, so the host can give it the values a prefab's Inspector holds.
		public static Action<GameObject> BlankAsset;

		// Takes a hierarchy the host built out of the scene: it becomes an asset (a prefab), cloned by Instantiate.
		public static void MakeAsset(GameObject root)
		{
			foreach (GameObject go in Subtree(root))
			{
				go.inScene = false;
				foreach (Component c in go.components)
				{
					RemoveRef(behaviours, c as MonoBehaviour);
					RemoveRef(pendingAwake, c as MonoBehaviour);
				}
			}
			RemoveRef(roots, root.transform);
		}

		internal static void RefreshTree(GameObject root)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Subtree(root))
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in list)
				Refresh(b);
		}

		// Delivers Awake/OnEnable/OnDisable as the object's active and enabled state now requires.
		internal static void Refresh(MonoBehaviour b)
		{
			if (building > 0 || b.destroyed || !b.go.inScene)
				return;
			if (!b.awoken && b.go.activeInHierarchy)
			{
				b.awoken = true;
				Send(b, Awake);
			}
			bool active = !b.destroyed && b.go.activeInHierarchy;
			if (active && b.enabledField && !b.onEnabled)
			{
				b.onEnabled = true;
				Send(b, OnEnable);
			}
			else if (!(active && b.enabledField) && b.onEnabled)
			{
				b.onEnabled = false;
				Send(b, OnDisable);
			}
			if (!active)
				StopCoroutines(b, c => true);
		}

		internal static void ScheduleDestroy(Object o, float t)
		{
			destroyQueue.Add(new KeyValuePair<Object, double>(o, now + t));
		}

		static void ProcessDestroys()
		{
			while (true)
			{
				List<Object> due = new List<Object>();
				for (int i = destroyQueue.Count - 1; i >= 0; i--)
					if (destroyQueue[i].Value <= now + 1e-6)
					{
						due.Insert(0, destroyQueue[i].Key);
						destroyQueue.RemoveAt(i);
					}
				if (due.Count == 0)
					return;
				foreach (Object o in due)
					DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			GameObject g = o as GameObject;
			Component comp = o as Component;
			if ((object)g == null && (object)comp == null)
			{
				o.destroyed = true;
				return;
			}
			// Destroying a Transform does nothing here; Unity also keeps the Transform, but it
			// logs an error.
			if (comp is Transform)
				return;
			List<Component> list = new List<Component>();
			if ((object)g != null)
				foreach (GameObject go in Subtree(g))
					list.AddRange(go.components);
			else
				list.Add(comp);
			foreach (Component c in list)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b == null)
					continue;
				StopCoroutines(b, x => true);
				if (b.onEnabled)
				{
					b.onEnabled = false;
					Send(b, OnDisable);
				}
			}
			foreach (Component c in list)
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
					Send((MonoBehaviour)c, OnDestroy);
			foreach (Component c in list)
			{
				c.destroyed = true;
				c.go.destroyed |= (object)g != null;
			}
			if ((object)g == null)
				RemoveRef(comp.go.components, comp);
			else
			{
				Transform t = g.transform;
				RemoveRef((object)t.parentT != null ? t.parentT.children : roots, t);
			}
		}

		// --- messages ---

		static MethodInfo[] Messages(Type type)
		{
			MethodInfo[] found;
			if (messages.TryGetValue(type, out found))
				return found;
			found = new MethodInfo[messageNames.Length];
			for (int i = 0; i < messageNames.Length; i++)
				for (Type t = type; found[i] == null && t != typeof(MonoBehaviour); t = t.BaseType)
					found[i] = t.GetMethod(messageNames[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			messages[type] = found;
			return found;
		}

		static void Send(MonoBehaviour b, int message)
		{
			MethodInfo m = Messages(b.GetType())[message];
			if (m == null)
				return;
			try
			{
				object result = m.Invoke(b, null);
				if (message == Start && result is IEnumerator)
					StartCoroutine(b, (IEnumerator)result, null);
			}
			catch (TargetInvocationException e)
			{
				Exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException.ToString());
			}
		}

		// A physics message with its argument, to every script on the object that has it (disabled ones too, as the engine does).
		internal static void SendMessage(GameObject go, string name, object arg)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed)
					continue;
				for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { arg.GetType() }, null);
					if (m == null)
						continue;
					try
					{
						m.Invoke(c, new[] { arg });
					}
					catch (TargetInvocationException e)
					{
						Exceptions.Add(e.InnerException);
						Debug.LogError(e.InnerException.ToString());
					}
					break;
				}
			}
		}

		static void Each(int message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.onEnabled && !b.destroyed)
					Send(b, message);
		}

		// --- coroutines ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (owner.destroyed || !owner.go.inScene || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.methodName = name;
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			List<Coroutine> hit = null;
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner) && match(c))
					(hit = hit ?? new List<Coroutine>()).Add(c);
			if (hit != null)
				foreach (Coroutine c in hit)
					if (!c.finished)
						Stop(c);
		}

		static void Stop(Coroutine c)
		{
			c.finished = true;
			RemoveRef(coroutines, c);
			foreach (Coroutine k in coroutines.ToArray())
				if (k.nestedIn == c && !k.finished)
					Stop(k);
		}

		static bool Ready(Coroutine c)
		{
			if (c.finished || (object)c.waitingOn != null || c.waitFrame >= frame || c.wait is WaitForEndOfFrame)
				return false;
			if (c.wait is WaitForSeconds)
				return now + 1e-6 >= c.waitUntil;
			if (c.wait is CustomYieldInstruction)
				return !((CustomYieldInstruction)c.wait).keepWaiting;
			if (c.wait is AsyncOperation)
				return ((AsyncOperation)c.wait).isDone;
			return true;
		}

		// Runs the coroutine to its next yield and records what it waits on.
		static void Step(Coroutine c)
		{
			while (!c.finished)
			{
				bool more;
				try
				{
					more = c.routine.MoveNext();
				}
				catch (Exception e)
				{
					Exceptions.Add(e);
					Debug.LogError(e.ToString());
					more = false;
				}
				if (c.finished)
					return;
				if (!more)
				{
					c.finished = true;
					RemoveRef(coroutines, c);
					foreach (Coroutine w in coroutines.ToArray())
						if (w.waitingOn == c && !w.finished)
						{
							w.waitingOn = null;
							Step(w);
						}
					return;
				}
				object y = c.routine.Current;
				c.wait = y;
				c.waitFrame = frame;
				if (y is Coroutine)
				{
					if (((Coroutine)y).finished)
						continue;
					c.waitingOn = (Coroutine)y;
					return;
				}
				if (y is IEnumerator && !(y is CustomYieldInstruction))
				{
					Coroutine child = new Coroutine();
					child.owner = c.owner;
					child.routine = (IEnumerator)y;
					child.nestedIn = c;
					coroutines.Add(child);
					Step(child);
					if (child.finished)
						continue;
					c.waitingOn = child;
					return;
				}
				if (y is WaitForSeconds)
					c.waitUntil = now + ((WaitForSeconds)y).seconds;
				return;
			}
		}
	}
}
