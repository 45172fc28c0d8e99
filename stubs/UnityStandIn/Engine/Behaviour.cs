// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled or disabled.
using System;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
	}
}
