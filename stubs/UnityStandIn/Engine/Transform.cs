// Stand-in for Unity's UnityEngine.Transform: the position, rotation and scale tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		public int childCount { get { return children.Count; } }
		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return (object)parentT == null ? lp : parentT.ToWorld(lp); }
			set { lp = (object)parentT == null ? value : parentT.ToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return (object)parentT == null ? lr : parentT.rotation * lr; }
			set { lr = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		// Setting the parent keeps the world position, rotation and scale, as Unity does.
		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		internal Vector3 lossyScale
		{
			get { return (object)parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); }
		}

		internal Vector3 ToWorld(Vector3 p)
		{
			Vector3 q = lr * Vector3.Scale(ls, p) + lp;
			return (object)parentT == null ? q : parentT.ToWorld(q);
		}

		internal Vector3 ToLocal(Vector3 p)
		{
			if ((object)parentT != null) p = parentT.ToLocal(p);
			Vector3 q = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		internal void SetParent(Transform p, bool keepWorld)
		{
			if (ReferenceEquals(p, parentT)) return;
			for (Transform t = p; (object)t != null; t = t.parentT) if (ReferenceEquals(t, this)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			if ((object)parentT != null) parentT.children.Remove(this);
			parentT = p;
			if ((object)p != null) p.children.Add(this);
			if (keepWorld)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (go.inScene) PlayerLoop.ActivityChanged(go, was);
		}

		// A path of child names, "a/b".
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.go.name == part) { next = c; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list in this stub,
		/// where Unity throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		// Unity 4's RotateAroundLocal: the angle is in radians.
		public void RotateAroundLocal(Vector3 axis, float angle) { lr = lr * Quaternion.AxisAngle(axis, angle); }
	}
}
