// Stand-in for Unity's UnityEngine.MeshRenderer.
using System;

namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
