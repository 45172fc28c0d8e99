using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start (scene 0, INITDB): creates the kept managers, opens the database (seeding it on the
/// first run), loads the game data and the main player, then loads the title scene.
/// </summary>
public class InitDBScene : MonoBehaviour
{
	void Start()
	{
		AddManager<DatabaseManager>();
		AddManager<SceneManager>();
		AddManager<DownloadManager>();
		AddManager<NetworkManager>();
		AddManager<EvsarixManager>();
		AddManager<SoundManager>();
		AddManager<InputManager>();

		Globals.langCode = UtilsHelper.GetDeviceLanguage();

		DatabaseManager dbManager = DatabaseManager.SharedManager;
		if (dbManager.Open())
		{
			dbManager.Execute("BEGIN TRANSACTION");
			Seed();
			dbManager.Execute("COMMIT");
		}

		Items.Load();
		Rewards.Load();
		Shops.Load();
		Boyfriends.Load();
		ItemConflicts.Load();
		ExpTable.Load();
		SkillTable.Load();
		Features.Load();
		Trainings.Load();
		QuestFlags.Load();
		Jobs.Load();
		Quests.Load();
		Posters.Load();

		Globals.mainPlayer = Player.LoadMainPlayer();
		if (Globals.mainPlayer == null)
		{
			Globals.mainPlayer = Player.NewPlayer();
			Globals.mainPlayer.Save();
		}
		DLCConfigs.Load();
		Friends.Load();
		AddManager<GooglePlusManager>();
		GooglePlusManager.SharedManager.SetCallback(new SocialNetwork());

		// The player's character, kept across scenes; the scenes that show it generate it.
		Globals.globalCharacter = (GameObject)Instantiate(Resources.Load("CharacterAssets/FEMALE"));
		Globals.globalCharacter.name = "FEMALE";
		Globals.globalCharacter.AddComponent<CharacterManager>();
		DontDestroyOnLoad(Globals.globalCharacter);

		ScenesMap.Build();
		SceneManager.SharedManager.LoadScene(Scenes.TITLE, true);
	}

	static void AddManager<T>() where T : MonoBehaviour
	{
		GameObject go = new GameObject();
		go.name = typeof(T).Name;
		go.AddComponent<T>();
	}

	/// <summary>
	/// Writes the initial lists into the new tables.
	/// </summary>
	static void Seed()
	{
		Items.allItems = new List<Item>(Items.initialItemsList);
		Items.Save();
		Rewards.rewardsList = new List<Reward>(Rewards.initialRewardsList);
		Rewards.Save();
		Shops.shopsList = new List<Shop>();
		foreach (Shop s in Shops.initialShopsList)
			Shops.shopsList.Add(new Shop(s.shopId, s.shopName, s.itemIds, s.bgmFilename, s.iconName, s.hideSubcats));
		Shops.Save();
		Boyfriends.boyfriendsList = new List<Boyfriend>(Boyfriends.initialBoyfriendsList);
		Boyfriends.Save();
		ItemConflicts.allConflictDBs = new List<ItemConflictDB>(ItemConflicts.initialConflictDBs);
		ItemConflicts.Save();
		for (int level = 1; level < ExpTable.initialExpTable.Length; level++)
			DatabaseManager.SharedManager.Execute("INSERT INTO ExpTable (level, totalExp) VALUES (@p0, @p1)", level, ExpTable.initialExpTable[level]);
		Jobs.jobsList = new List<Job>(Jobs.initialJobsList);
		Jobs.Save();
		Quests.questsList = new List<Quest>(Quests.initialQuestsList);
		Quests.Save();
	}
}
