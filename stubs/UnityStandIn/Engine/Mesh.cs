// Stand-in for Unity's UnityEngine.Mesh: a blank mesh placeholder.
using System;

namespace UnityEngine
{
	public class Mesh : Object
	{
	}
}
