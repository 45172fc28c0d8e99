// Stand-in for the Unity engine's player loop: not Unity API. Only the host (the example and the
// tests) calls it, to run frames of the stand-in engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>
		/// Each frame adds exactly this to Time and sets DeltaTime to it, unlike Unity, where
		/// deltaTime follows the real time a frame took.
		/// </summary>
		public static float FrameTime = 1f / 30f;
		public static float Time { get; set; }
		public static float DeltaTime { get; set; }
		public static bool HasQuit { get; internal set; }
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static int frame, levelToLoad = -1;
		internal static bool inFrame, inEndOfFrame;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time, rate;
		}

		// One frame each, none once Application.Quit has run: Time advances by FrameTime, then Awake/Start
		// still due, Update, due invokes and coroutines, end-of-frame coroutines, deferred destroys and a level load.
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !HasQuit; i++) Frame();
		}

		public static void RunFor(float seconds)
		{
			float end = Time + seconds;
			while (Time < end - 1e-4f && !HasQuit) Frame();
		}

		// Destroys everything (kept objects too) and starts again at time 0 in level 0, not quit.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if ((object)go.transform.parentT == null) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			Time = 0f;
			DeltaTime = 0f;
			frame = 0;
			levelToLoad = -1;
			inFrame = inEndOfFrame = HasQuit = false;
			Application.loadedLevel = 0;
			Resources.Clear();
			AndroidJavaObject.Clear();
			Input.Clear();
			AudioSource.Played.Clear();
		}

		static void Frame()
		{
			frame++;
			inFrame = true;
			DeltaTime = FrameTime;
			Time += FrameTime;
			Input.BeginFrame();
			try
			{
				for (int round = 0; round < 100; round++)
				{
					bool any = false;
					foreach (MonoBehaviour b in Behaviours())
					{
						if (b.destroyed || !b.go.activeInHierarchy) continue;
						// Awaken calls only Awake here, with no OnEnable after it; Unity calls
						// OnEnable right after Awake on an enabled behaviour.
						if (!b.awoken) { Awaken(b); any = true; }
						if (b.started || !b.enabled || b.destroyed) continue;
						b.started = true;
						any = true;
						MethodInfo start = FindMethod(b.GetType(), "Start", false);
						if (start == null) continue;
						IEnumerator routine = Call(b, start, null) as IEnumerator;
						if (routine != null) StartCoroutine(b, routine);
					}
					if (!any) break;
				}
				foreach (MonoBehaviour b in Behaviours())
				{
					if (!b.started || b.destroyed || !b.enabled || !b.go.activeInHierarchy) continue;
					MethodInfo update = FindMethod(b.GetType(), "Update", false);
					if (update != null) Call(b, update, null);
				}
				// This loop calls no LateUpdate or FixedUpdate; Unity calls LateUpdate after every
				// Update pass and FixedUpdate on its fixed timestep.
				RunInvokes();
				RunCoroutines(false);
				inEndOfFrame = true;
				RunCoroutines(true);
				while (destroyQueue.Count > 0)
				{
					Object o = destroyQueue[0];
					destroyQueue.RemoveAt(0);
					DestroyNow(o);
				}
				if (levelToLoad >= 0)
				{
					int level = levelToLoad;
					levelToLoad = -1;
					foreach (GameObject go in objects.ToArray())
						if ((object)go.transform.parentT == null && !go.kept) DestroyNow(go);
					Application.loadedLevel = level;
				}
			}
			finally
			{
				inFrame = inEndOfFrame = false;
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				for (int n = 0; n < 1000 && invokes.Contains(inv) && inv.time <= Time + 1e-5f; n++)
				{
					if (inv.owner.destroyed) { invokes.Remove(inv); break; }
					if (inv.rate > 0f) inv.time += inv.rate;
					else invokes.Remove(inv);
					MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, false);
					if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
					else Call(inv.owner, m, null);
				}
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed) c.done = true;
				if (!c.done && c.Ready(endOfFrame)) c.Advance();
			}
			// A routine waiting on one that has just finished goes on in the same frame, as in Unity.
			for (int round = endOfFrame ? 100 : 0; round < 100; round++)
			{
				bool again = false;
				foreach (Coroutine c in coroutines.ToArray())
					if (!c.done && !c.owner.destroyed && c.wait is Coroutine && ((Coroutine)c.wait).done) { c.Advance(); again = true; }
				if (!again) break;
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			// A rate of zero or less runs the method once and then drops it; Unity's
			// InvokeRepeating rejects such a rate with an exception.
			invokes.Add(new Invocation { owner = owner, method = method, time = Time + time, rate = rate });
		}

		// Awake, once, for each behaviour of an active scene object (and its active children).
		internal static void Awaken(GameObject go)
		{
			if (!go.inScene || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !((MonoBehaviour)c).awoken) Awaken((MonoBehaviour)c);
			foreach (Transform ch in go.transform.children.ToArray()) Awaken(ch.go);
		}

		internal static void Awaken(MonoBehaviour b)
		{
			b.awoken = true;
			MethodInfo awake = FindMethod(b.GetType(), "Awake", false);
			if (awake != null) Call(b, awake, null);
		}

		// Becoming active awakes what never awoke; becoming inactive stops the coroutines, as in Unity.
		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (!wasActive && now) Awaken(go);
			if (wasActive && !now)
				foreach (Coroutine c in coroutines)
					for (Transform t = c.owner.go.transform; (object)t != null; t = t.parentT)
						if (ReferenceEquals(t.go, go)) { c.done = true; break; }
		}

		/// <summary>
		/// Unlinks and marks the object at once with no OnDisable or OnDestroy call, whereas Unity
		/// calls OnDestroy on each destroyed behaviour that had awoken.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if ((object)go != null)
			{
				foreach (Transform ch in go.transform.children.ToArray()) DestroyNow(ch.go);
				if ((object)go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			else if ((object)comp != null)
			{
				if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
				comp.go.components.Remove(comp);
			}
			o.destroyed = true;
		}

		// The method of that name declared nearest the object's own class, public or private, with
		// no parameter (or one, when oneParameter).
		internal static MethodInfo FindMethod(Type type, string name, bool oneParameter)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, oneParameter), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && (n == 0 || (oneParameter && n == 1))) { found = m; break; }
				}
			methods[(type, name, oneParameter)] = found;
			return found;
		}

		// Calls the method; an exception is logged and the loop goes on, as in Unity.
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}
}
