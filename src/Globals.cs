using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Globals
{
	// What a new player starts from: one item of each facial subcategory (hair, colours, face), then
	// the default outfit CharacterManager names.
	public static string DEFAULT_purchasedItems = "28,12,1,6,9,14,16,19,24,26,29,201,215,186,188,339,374,381,414,180,278,319,107,108";
	public static string DEFAULT_wearingItems = "28,12,1,6,9,14,16,19,24,26,29,201,215,186,188,339,374,381,414,180,278,319";
	public static int DEFAULT_rougeAlpha = 128;
	public static int DEFAULT_eyeShadowAlpha = 128;
	public static int DEFAULT_dlcVersion = 0;

	// Settings the host sets.
	public static bool allowDebugLog;
	public static string serverAPIURL = string.Empty;

	public static LanguageCode langCode = LanguageCode.EN;
	public static Player mainPlayer;
	public static GameObject globalCharacter;
	public static Topic viewingTopic;
	public static List<Item> wearingBackup = new List<Item>();

	// Kept as the main player's PlayerMeta rows.
	public static int currentDLCVersion;
	public static int apparentDLCVersion;
	public static bool isIAP;
	public static string iapRecord = string.Empty;
}
