// Stand-in for Unity's UnityEngine.BoxCollider: a box's size (no physics).
using System;

namespace UnityEngine
{
	public class BoxCollider : Component
	{
		public Vector3 size { get; set; }
	}
}
