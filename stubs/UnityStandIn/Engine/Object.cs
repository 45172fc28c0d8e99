// Stand-in for Unity's UnityEngine.Object: names, destroyed-equals-null, Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && (object)c.go != null ? c.go.name : mName; }
			set { Component c = this as Component; if (c != null && (object)c.go != null) c.go.name = value; else mName = value; }
		}

		// Takes effect at the end of the frame, as in Unity.
		public static void Destroy(Object obj)
		{
			if ((object)obj != null && !obj.destroyed && !PlayerLoop.destroyQueue.Contains(obj)) PlayerLoop.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).go;
			if ((object)go == null) return;
			Transform t = go.transform;
			while ((object)t.parentT != null) t = t.parentT;
			t.go.kept = true;
		}

		// A GameObject (or a component: its GameObject) is cloned with its whole tree; references
		// that point into the original tree are remapped into the clone. Other objects are copied.
		public static Object Instantiate(Object original)
		{
			if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if ((object)go == null && (object)comp == null)
			{
				Object copy = original.Copy();
				copy.destroyed = false;
				copy.mName = original.name + "(Clone)";
				return copy;
			}
			GameObject src = (object)go != null ? go : comp.go;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(src, null, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			clone.name = src.name + "(Clone)";
			clone.transform.localPosition = src.transform.position;
			clone.transform.localRotation = src.transform.rotation;
			clone.EnterScene();
			return (object)go != null ? clone : (Object)map[comp];
		}

		internal virtual Object Copy() { return (Object)MemberwiseClone(); }

		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<object, object> map)
		{
			GameObject c = new GameObject(src.name, false);
			c.SetActiveRaw(src.activeSelf);
			c.layer = src.layer;
			map[src] = c;
			map[src.transform] = c.transform;
			foreach (Component k in src.components)
				if (!(k is Transform)) map[k] = c.AddRaw(k.GetType());
			if ((object)parent != null) c.transform.SetParent(parent.transform, false);
			foreach (Transform ch in src.transform.children) CloneTree(ch.go, c, map);
			return c;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			// Every instance field not marked NonSerialized is copied, private ones included,
			// while Unity's Instantiate copies only the fields it serializes (public ones and
			// those marked SerializeField) and leaves the others at their initial values.
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), f.GetValue(to), map));
		}

		// Objects inside the tree map to their clones; arrays and List<T> are copied element by
		// element; other plain references are not shared: the clone keeps its own initial value,
		// as Unity does with what it does not serialize.
		static object Remap(object v, object fresh, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), null, map), i);
				return copy;
			}
			if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) copy.Add(Remap(e, null, map));
				return copy;
			}
			return fresh;
		}

		public static bool operator ==(Object x, Object y)
		{
			if ((object)x == null || (object)y == null) return ((object)x == null || x.destroyed) && ((object)y == null || y.destroyed);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
