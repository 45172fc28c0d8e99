using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Globals
{
	public static int DEFAULT_dlcVersion;
	public static int DEFAULT_eyeShadowAlpha;
	public static string DEFAULT_purchasedItems;
	public static int DEFAULT_rougeAlpha;
	public static string DEFAULT_wearingItems;
	public static bool allowDebugLog;
	public static int apparentDLCVersion;
	public static int currentDLCVersion;
	public static GameObject globalCharacter;
	public static string iapRecord;
	public static bool isIAP;
	public static LanguageCode langCode;
	public static Player mainPlayer;
	public static string serverAPIURL;
	public static Topic viewingTopic;
	public static List<Item> wearingBackup;
}
