using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Sets the stand-in engine up for a test: a fresh player loop and an empty persistentDataPath.
public static class TestHost
{
	public static string Fresh()
	{
		PlayerLoop.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		return dir;
	}

	// The UICamera object every scene holds (a Camera and a UICamera), with its child Anchor.
	public static GameObject BuildUICamera()
	{
		GameObject cam = new GameObject("UICamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>().eventReceiverMask = -1;
		new GameObject("Anchor").transform.parent = cam.transform;
		return cam;
	}
}
