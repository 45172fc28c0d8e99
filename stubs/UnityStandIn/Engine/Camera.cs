// Stand-in for Unity's UnityEngine.Camera: a camera (nothing is rendered).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
	}
}
