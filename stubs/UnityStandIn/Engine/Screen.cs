// Stand-in for Unity's UnityEngine.Screen: the screen size, settable by the host.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		public static int height { get; set; } = 640;
		public static int width { get; set; } = 960;
	}
}
