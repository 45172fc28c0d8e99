// Stand-in for Unity's UnityEngine.GameObject: components, activity, layer, Find, SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene, kept;
		bool mActive = true;
		readonly Transform mTransform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		// Not in the scene (a prefab template or a clone being built) unless inScene.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.go = this;
			components.Add(mTransform);
			if (inScene) { this.inScene = true; PlayerLoop.objects.Add(this); }
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept as the layer here, while Unity takes only layers 0 to 31 and logs an
		/// error for any other value.
		/// </summary>
		public int layer { get; set; }
		public Transform transform { get { return mTransform; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && ((object)mTransform.parentT == null || mTransform.parentT.go.activeInHierarchy); } }

		// Active objects only; a name with '/' is a path ("a/b" ends with a then b, "/a/b" from a root).
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in PlayerLoop.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Transform t = go.mTransform;
				int i = parts.Length - 1;
				for (; i >= 0 && (object)t != null && t.go.name == parts[i]; i--) t = t.parentT;
				if (i < 0 && (!name.StartsWith("/") || (object)t == null)) return go;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = AddRaw(componentType);
			if (inScene && activeInHierarchy && c is MonoBehaviour) PlayerLoop.Awaken((MonoBehaviour)c);
			return c;
		}

		internal Component AddRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		// This object's components first, then each child's in order, depth first.
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T) list.Add((T)(object)c);
			foreach (Transform ch in go.mTransform.children) Collect(ch.go, includeInactive, list);
		}

		public void SetActive(bool value)
		{
			if (mActive == value) return;
			bool was = activeInHierarchy;
			mActive = value;
			if (inScene) PlayerLoop.ActivityChanged(this, was);
		}

		internal void SetActiveRaw(bool value) { mActive = value; }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		// Calls the method on every MonoBehaviour of this object that has it (with the value when
		// the method takes one parameter); inactive objects get no messages, as in Unity.
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = PlayerLoop.FindMethod(c.GetType(), methodName, true);
				if (m == null) continue;
				found = true;
				PlayerLoop.Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal void EnterScene()
		{
			SetInScene(this);
			PlayerLoop.Awaken(this);
		}

		static void SetInScene(GameObject go)
		{
			go.inScene = true;
			PlayerLoop.objects.Add(go);
			foreach (Transform ch in go.mTransform.children) SetInScene(ch.go);
		}
	}
}
