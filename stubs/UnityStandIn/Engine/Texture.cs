// Stand-in for Unity's UnityEngine.Texture: an image of a size (no pixels are kept).
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}
}
