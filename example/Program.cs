// The short host: starts the game as Unity opens scene 0 (INITDB) and runs frames until the title
// scene is loaded. Usage: dotnet run --project example [data folder, default ./run-data]
// The game server's URL comes from the environment variable GAME_SERVER_URL when set.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "run-data");
		AndroidJavaObject.Answers[UtilsHelper.UtilsBridgeClass + ".getDeviceLanguage"] = "en";
		AndroidJavaObject.Answers[UtilsHelper.UtilsBridgeClass + ".getExternalStoragePath"] = Path.Combine(Application.persistentDataPath, "external");
		Globals.allowDebugLog = true;
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (!string.IsNullOrEmpty(url))
			Globals.serverAPIURL = url;

		GameObject scene = new GameObject();
		scene.name = "InitDB";
		scene.AddComponent<InitDBScene>();
		for (int i = 0; i < 100 && Application.loadedLevel != (int)Scenes.TITLE; i++)
			PlayerLoop.Step();

		Player p = Globals.mainPlayer;
		Console.WriteLine("scene: " + (Scenes)Application.loadedLevel);
		Console.WriteLine("player: " + p.GameId + " (" + p.playerId + "), level " + p.Level + ", coins " + p.Coins + ", gems " + p.Gems);
		Console.WriteLine("loaded: " + Items.allItems.Count + " items, " + Rewards.rewardsList.Count + " rewards, " + Shops.shopsList.Count + " shops, " + Boyfriends.boyfriendsList.Count + " boyfriends");
	}
}
