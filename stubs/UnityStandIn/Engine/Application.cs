// Stand-in for Unity's UnityEngine.Application: level loading and the data folder.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string mDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistent");

		public static int loadedLevel { get; internal set; }

		// Settable by the host.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(mDataPath); return mDataPath; }
			set { mDataPath = value; }
		}

		// At the end of the frame every root object not kept by DontDestroyOnLoad is destroyed and
		// loadedLevel becomes index; the scene itself is empty (the host builds its objects).
		public static void LoadLevel(int index) { PlayerLoop.levelToLoad = index; }

		// Ends the frames: PlayerLoop runs none after it and its HasQuit tells the host.
		public static void Quit() { PlayerLoop.HasQuit = true; }
	}
}
