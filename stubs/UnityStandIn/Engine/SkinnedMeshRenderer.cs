// Stand-in for Unity's UnityEngine.SkinnedMeshRenderer: a renderer with bones and a mesh.
using System;

namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; }
		public SkinQuality quality { get; set; }
		public Mesh sharedMesh { get; set; }
	}
}
