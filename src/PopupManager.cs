/*
 * Creates the game's popups from prefabs under Resources/Popup, parents them to the UICamera's
 * Anchor child, and keeps them in an ordered queue whose index 0 is the popup in front. Each Show
 * method instantiates a prefab, names the copy, hands it its data or callbacks, then passes it to
 * settings for placement and to queuing. queuing either shows the popup at once, leaves it waiting
 * at the back, or parks it in a pending list while a scene loads, until RestorePendingPopup
 * replays it. RemovePopup and HideAllPopup take entries out and move the next one onto the popup
 * event layer. Registered listeners hear of each Show and Hide, and a full-screen loading spinner
 * narrows the camera's event mask while it is up.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupManager
{
	/// <summary>
	/// Lock object guarding both queues and latestZIndex; C# lock is reentrant on one thread, so a
	/// method holding it can reach queuing or RemovePopup again without blocking.
	/// </summary>
	private static readonly System.Object popupTicket = new System.Object();
	/// <summary>
	/// The single full-screen spinner, or null when none is up; only ShowLoadingFlower and
	/// HideLoadingFlower set or clear it.
	/// </summary>
	public static GameObject loadingFlower;
	/// <summary>
	/// The single small spinner, or null; unlike the full one it has no effect on input or
	/// callbacks.
	/// </summary>
	public static GameObject smallLoadingFlower;
	/// <summary>
	/// Event mask the UICamera had before the full spinner narrowed it; written on every
	/// ShowLoadingFlower and written back when that spinner is hidden or replaced.
	/// </summary>
	private static LayerMask loadingFlowerRestoreEventMask;
	/// <summary>
	/// Popups created while SceneManager reports loading; they are not shown and wait here until
	/// RestorePendingPopup moves them into popupQueue.
	/// </summary>
	public static volatile List<Popup> pendingPopupQueue = new List<Popup>();
	/// <summary>
	/// Ordered popups; index 0 is the front one, which holds the popup event layer and is what
	/// GetLatestPopup, ShowLatestPopup and HideLatestPopup act on, while later entries wait their
	/// turn.
	/// </summary>
	public static volatile List<Popup> popupQueue = new List<Popup>();
	/// <summary>
	/// Z position for the next popup shown on top. It starts at -500, drops by 50 per top insertion
	/// and climbs back by 50 per RemovePopup, never above -500: two top popups sit at -500 and -550
	/// and leave it at -600, and one removal returns it to -550.
	/// </summary>
	static float latestZIndex = -500f;
	public static int originalLayer;
	/// <summary>
	/// Listeners, held as PopupManagerCallbackInterface objects in registration order and without
	/// duplicates.
	/// </summary>
	static ArrayList callbackList = new ArrayList();

	/// <summary>
	/// Selects which listener method SendCallbackMessage calls.
	/// </summary>
	enum State
	{
		Show,Hide
	}

	public static void ShowDailyBonusPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/DailyBonusPopup"));
		popup.name = "DailyBonusPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowRatingPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/RatingPopup"));
		popup.name = "RatingPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowTutorialPopup (int seq, bool isShowOnTop)
	{
		// seq picks both the prefab and the name, so seq 2 loads Popup/TutorialPopup2 and HasPopup
		// must be asked for TutorialPopup2.
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/TutorialPopup" + seq));
		popup.name = "TutorialPopup" + seq;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowSystemErrorPopup (string text, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/SystemErrorPopup"));
		popup.name = "SystemErrorPopup";
		// The text is set before settings and queuing, so it is already in place if the popup is
		// shown at once.
		popup.GetComponent<SystemErrorPopup>().SetText(text);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowATMTermsPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/ATMTermsPopup"));
		popup.name = "ATMTermsPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowDLCCompletePopup (DLCCompletePopupCallbackInterface c, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/DLCCompletePopup"));
		popup.name = "DLCCompletePopup";

		// With a null c the OK and cancel delegates stay as the prefab left them.
		if (c != null) {
			popup.GetComponent<DLCCompletePopup> ().ok = c.OnDLCCompletePopupOKClicked;
			popup.GetComponent<DLCCompletePopup> ().cancel = c.OnDLCCompletePopupCancelClicked;
		}
		settings (popup, 0);

		queuing (popup, isShowOnTop);
	}

	public static void ShowDLCBetweenPopup (DLCBetweenPopupCallbackInterface s, bool isBoundedByLevel, int toDlcId, int maxSize, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/DLCBetweenPopup"));
		popup.name = "DLCBetweenPopup";
		// All three values are copied onto the component before queuing, so they are set even when
		// the popup is shown immediately.
		popup.GetComponent<DLCBetweenPopup> ().isBoundedByLevel = isBoundedByLevel;
		popup.GetComponent<DLCBetweenPopup> ().toDlcId = toDlcId;
		popup.GetComponent<DLCBetweenPopup> ().maxSize = maxSize;
		if (s != null) {
			popup.GetComponent<DLCBetweenPopup> ().click = s.OnDLCBetweenPopupClicked;
		}
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowDLCAskPopup (DLCAskPopupCallbackInterface s, bool canCancelQuit, int pType, bool isShowOnTop)
	{
		// pType 2 loads the DLCAskPopupType2 prefab and any other value the plain one, but the
		// copy is named DLCAskPopup either way, so HasPopup cannot tell the two apart.
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/DLCAskPopup" + (pType == 2 ? "Type2" : string.Empty)));
		popup.name = "DLCAskPopup";
		popup.GetComponent<DLCAskPopup> ().type = pType;
		if (s != null) {
			popup.GetComponent<DLCAskPopup> ().yes = s.OnDLCAskPopupYes;
			popup.GetComponent<DLCAskPopup> ().no = s.OnDLCAskPopupNo;
		}
		popup.GetComponent<DLCAskPopup> ().canCancelQuit = canCancelQuit;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowShopMorePopup (List<Shop> s, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/ShopMorePopup"));
		popup.name = "ShopMorePopup";
		popup.GetComponent<ShopMorePopup> ().SetShops (s);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowDealPopup (Shop s, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/DealPopup"));
		popup.name = "DealPopup";
		popup.GetComponent<DealPopup> ().setShop (s);
		// Placement type 3 centres the popup at z -80 instead of the default off-side position.
		settings (popup, 3);
		queuing (popup, isShowOnTop);
	}

	public static void ShowBoyfriendOptionsPopup (BoyfriendMinimapItem item, Boyfriend b, Texture2D tex, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/BoyfriendOptionsPopup"));
		popup.name = "BoyfriendOptionsPopup";
		popup.GetComponent<BoyfriendOptionsPopup> ().setBoyfriend (b);
		popup.GetComponent<BoyfriendOptionsPopup> ().SetTexture (tex);
		// item must not be null, since its handler is read here; a null item throws
		// NullReferenceException before settings or queuing run.
		popup.GetComponent<BoyfriendOptionsPopup> ().boyfriendOptionClicked = item.BoyfriendOptionClicked;
		settings (popup, 2);
		queuing (popup, isShowOnTop);
	}

	public static void ShowThrowBoyfriendPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/ThrowBoyfriendPopup"));
		popup.name = "ThrowBoyfriendPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowQuestSkipPopup (Quest q, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/QuestSkipPopup"));
		popup.name = "QuestSkipPopup";
		popup.GetComponent<QuestSkipPopup> ().SetQuest (q);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowSharePhotoPopup (Texture2D screenshotTexture, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/SharePhotoPopup"));
		popup.name = "SharePhotoPopup";
		popup.GetComponent<SharePhotoPopup> ().screenshotTexture = screenshotTexture;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowSureQuitPopup (Scenes target, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/SureQuitPopup"));
		popup.name = "SureQuitPopup";
		popup.GetComponent<SureQuitPopup> ().SetTargetScene (target);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowPhotoshotPreviewPopup (PhotoshotPreviewPopupCallbackInterface s, Texture2D screenshotTexture, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/PhotoshotPreviewPopup"));
		popup.name = "PhotoshotPreviewPopup";
		popup.GetComponent<PhotoshotPreviewPopup> ().screenshotTexture = screenshotTexture;
		if (s != null) {
			popup.GetComponent<PhotoshotPreviewPopup> ().save = s.OnPhotoshotPreviewPopupSave;
			popup.GetComponent<PhotoshotPreviewPopup> ().share = s.OnPhotoshotPreviewPopupShare;
			popup.GetComponent<PhotoshotPreviewPopup> ().discard = s.OnPhotoshotPreviewPopupDiscard;
		}
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowClothMatchEndPopup (int pScore, int pCombo, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/ClothMatchEndPopup"));
		popup.name = "ClothMatchEndPopup";
		popup.GetComponent<ClothMatchEndPopup> ().SetParameters (pScore, pCombo);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowClothMatchStartPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/ClothMatchStartPopup"));
		popup.name = "ClothMatchStartPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowCoinDropRewardPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/CoinDropRewardPopup"));
		popup.name = "CoinDropRewardPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowInputNamePopup (InputNamePopupCallbackInterface c, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/InputNamePopup"));
		popup.name = "InputNamePopup";
		if (c != null) {
			popup.GetComponent<InputNamePopup> ().SetCallback (c);
		}
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowNewAppVersionPopup (Evsarix.AppVersionCheck.NewAppVersion nAppVersion, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/NewAppVersionPopup"));
		popup.name = "NewAppVersionPopup";
		popup.GetComponent<NewAppVersionPopup> ().newAppVersion = nAppVersion;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowQuestCompletePopup (Quest q, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/QuestCompletePopup"));
		popup.name = "QuestCompletePopup";
		popup.GetComponent<QuestCompletePopup> ().setQuest (q);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowQuitGamePopup (InputManager im, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/QuitGamePopup"));
		popup.name = "QuitGamePopup";
		// im must not be null, since its handler is read here.
		popup.GetComponent<QuitGamePopup> ().crossClicked = im.OnQuitGamePopupCrossClicked;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowChooseMinigamePopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/ChooseMinigamePopup"));
		popup.name = "ChooseMinigamePopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowQuestListPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/QuestListPopup"));
		popup.name = "QuestListPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowSocialStatePopup (SocialNetwork.Type type, string description, bool isErrorPopup, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/SocialStatePopup"));
		popup.name = "SocialStatePopup";
		popup.GetComponent<SocialStatePopup> ().type = type;
		popup.GetComponent<SocialStatePopup> ().description = description;
		popup.GetComponent<SocialStatePopup> ().isErrorPop = isErrorPopup;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowTwitterLoginPopup (TwitterLoginPopupCallbackInterface c, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/TwitterLoginPopup"));
		popup.name = "TwitterLoginPopup";
		if (c != null) {
			popup.GetComponent<TwitterLoginPopup> ().success = c.OnTwitterLoginPopupLoginSuccess;
			popup.GetComponent<TwitterLoginPopup> ().failed = c.OnTwitterLoginPopupLoginFailed;
		}
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowNewTitlePopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/NewTitlePopup"));
		popup.name = "NewTitlePopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowRestoreProgressPopup (SocialNetwork.Type type, Hashtable userInfo, bool isNewUser, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/RestoreProgressPopup"));
		popup.name = "RestoreProgressPopup";
		popup.GetComponent<RestoreProgressPopup> ().socialType = type;
		popup.GetComponent<RestoreProgressPopup> ().userInfo = userInfo;
		popup.GetComponent<RestoreProgressPopup> ().isNewUser = isNewUser;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowDetectDiffDevice (Hashtable serverData, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/DetectDiffDevicePopup"));
		popup.name = "DetectDiffDevicePopup";
		popup.GetComponent<DetectDiffDevicePopup> ().serverData = serverData;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowDetectNewUserPopup (Hashtable socialInfo, SocialNetwork.Type type, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/DetectNewUserPopup"));
		popup.name = "DetectNewUserPopup";
		popup.GetComponent<DetectNewUserPopup> ().socialInfo = socialInfo;
		popup.GetComponent<DetectNewUserPopup> ().type = type;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowDetectExistingUserPopup (Hashtable userInfo, SocialNetwork.Type type, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/DetectExistingUserPopup"));
		popup.name = "DetectExistingUserPopup";
		popup.GetComponent<DetectExistingUserPopup> ().userInfo = userInfo;
		popup.GetComponent<DetectExistingUserPopup> ().type = type;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowAchievementListPopup (int page, bool isShowOnTop)
	{
		// Shows the main player's achievements by passing Globals.mainPlayer as the profile.
		ShowAchievementListPopup (page, Globals.mainPlayer, isShowOnTop);
	}

	public static void ShowAchievementListPopup (int page, Player profile, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/AchievementListPopup"));
		popup.name = "AchievementListPopup";
		popup.GetComponent<AchievementListPopup> ().profile = profile;
		popup.GetComponent<AchievementListPopup> ().initialPage = page;
		// Placement type 2 centres the popup at z -120.
		settings (popup, 2);
		queuing (popup, isShowOnTop);
	}

	public static void ShowResetConfirmPopup (int floor, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/ResetConfirmPopup"));
		popup.name = "ResetConfirmPopup";
		popup.GetComponent<ResetConfirmPopup> ().floor = floor;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowFriendListPopup (bool isShowOnTop)
	{
		// No name is set, so the copy keeps the name Instantiate gives it, FriendListPopup(Clone),
		// and HasPopup only finds it under that name.
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/FriendListPopup"));
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowSettingsPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/SettingsPopup"));
		popup.name = "SettingsPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowKeepLookPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/KeepLookPopup"));
		popup.name = "KeepLookPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowGameIDAskPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/GameIDAskPopup"));
		popup.name = "GameIDAskPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowGameIDGetPopup (string id, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/GameIDGetPopup"));
		popup.name = "GameIDGetPopup";
		popup.GetComponent<GameIDGetPopup>().setText(id);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowNotEnoughCurrencyPopup (string pCurrency, int pAmount, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/NotEnoughCurrencyPopup"));
		popup.name = "NotEnoughCurrencyPopup";
		popup.GetComponent<NotEnoughCurrencyPopup> ().Set (pCurrency, pAmount);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowBoyfriendRewardPopup (Boyfriend f, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/BoyfriendRewardPopup"));
		popup.name = "BoyfriendRewardPopup";
		popup.GetComponent<BoyfriendRewardPopup> ().setBoyfriend (f);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowBoyfriendListPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/BoyfriendListPopup"));
		popup.name = "BoyfriendListPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowFlirtCompletePopup (Boyfriend f, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/FlirtCompletePopup"));
		popup.name = "FlirtCompletePopup";
		popup.GetComponent<FlirtCompletePopup> ().setBoyfriend (f);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowBoyfriendMinimapPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/BoyfriendMinimapPopup"));
		popup.name = "BoyfriendMinimapPopup";
		// Placement type 3 centres the popup at z -80.
		settings (popup, 3);
		queuing (popup, isShowOnTop);
	}

	public static void ShowIAPPopup (int page, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/IAPPopup"));
		popup.name = "IAPPopup";
		popup.GetComponent<IAPPopup> ().goToPage = page;
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowLevelUpPopup (Reward reward, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/LevelUpPopup"));
		popup.name = "LevelUpPopup";
		popup.GetComponent<LevelUpPopup> ().setReward (reward);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowPreviousTopicPopup (Topic t, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/PreviousTopicPopup"));
		popup.name = "PreviousTopicPopup";
		popup.GetComponent<PreviousTopicPopup> ().setTopic (t);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowMessagePopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/MessagePopup"));
		popup.name = "MessagePopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowVotingRequestPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/VotingRequestPopup"));
		popup.name = "VotingRequestPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowVotingReadyPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/VotingReadyPopup"));
		popup.name = "VotingReadyPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowItemBroughtPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/ItemBroughtPopup"));
		popup.name = "ItemBroughtPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowChooseGiftPopup (List<Reward> rewards, int type, bool isShowOnTop)
	{
		// This list overload always loads and names ChooseGiftPopupType2, whatever type is.
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/ChooseGiftPopupType2"));
		popup.name = "ChooseGiftPopupType2";
		popup.GetComponent<ChooseGiftPopup> ().setRewards (rewards);
		popup.GetComponent<ChooseGiftPopup> ().setType (type);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowChooseGiftPopup (Reward reward, int type, bool isShowOnTop)
	{
		// type 2 selects ChooseGiftPopupType2; any other value, such as the 1 passed by the
		// overload below, selects ChooseGiftPopup.
		string name = "ChooseGiftPopup" + (type == 2 ? "Type2" : string.Empty);
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/" + name));
		popup.name = name;
		popup.GetComponent<ChooseGiftPopup> ().setReward (reward);
		popup.GetComponent<ChooseGiftPopup> ().setType (type);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowChooseGiftPopup (Reward reward, bool isShowOnTop)
	{
		// Defaults type to 1, which picks the plain ChooseGiftPopup prefab.
		ShowChooseGiftPopup (reward, 1, isShowOnTop);
	}

	public static void ShowFriendAddedPopup (bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/FriendAddedPopup"));
		popup.name = "FriendAddedPopup";
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowFriendInformationPopup (Player friend, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/FriendInformationPopup"));
		popup.name = "FriendInformationPopup";
		popup.GetComponent<FriendInformationPopup> ().setFriend (friend);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowRewardPopup (Reward reward, string description, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/RewardPopup"));
		popup.name = "RewardPopup";
		popup.GetComponent<RewardPopup> ().setReward (reward, description);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowRewardPopup (Reward reward, bool isShowOnTop)
	{
		// Passes a null description on to the two-argument setReward.
		ShowRewardPopup (reward, null, isShowOnTop);
	}

	public static void ShowFinishByGemPopup (JobScrollListItem scrollListItem, Job job, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/FinishByGemPopup"));
		popup.name = "FinishByGemPopup";
		popup.GetComponent<FinishByGemPopup> ().setJob (job);
		popup.GetComponent<FinishByGemPopup> ().finishByGemClicked = scrollListItem.OnFinishByGemClicked;
		// Placement type 1 centres the popup at z -100; scrollListItem must not be null, since its
		// handler is read above.
		settings (popup, 1);
		queuing (popup, isShowOnTop);
	}

	public static void ShowInformationPopup (string text, bool isShowOnTop)
	{
		GameObject popup = (GameObject)GameObject.Instantiate (Resources.Load ("Popup/InformationPopup"));
		popup.name = "InformationPopup";
		popup.GetComponent<InformationPopup> ().setText (text);
		settings (popup, 0);
		queuing (popup, isShowOnTop);
	}

	public static void ShowLoadingFlower ()
	{
		// Shows the spinner with an empty description.
		ShowLoadingFlower (string.Empty);
	}

	public static void ShowLoadingFlower (string description)
	{
		// Only one full-screen spinner exists at a time. The old one is destroyed without any Hide
		// callback being sent for it, and the mask saved before it is put back.
		if (loadingFlower != null) {
			GameObject.Destroy (loadingFlower);
			loadingFlower = null;
			GameObject.Find ("UICamera").GetComponent<UICamera> ().eventReceiverMask = loadingFlowerRestoreEventMask;
		}

		GameObject uiCamera = GameObject.Find ("UICamera");
		loadingFlower = (GameObject)GameObject.Instantiate (Resources.Load ("LoadingFlower"));
		loadingFlower.transform.parent = uiCamera.transform.FindChild ("Anchor").transform;
		// Centred on the Anchor at z -950.
		loadingFlower.transform.localPosition = new Vector3 (0f, 0f, -950f);
		loadingFlower.transform.localRotation = Quaternion.identity;
		loadingFlower.transform.localScale = Vector3.one;
		loadingFlower.GetComponent<LoadingFlower>().description = description;
		
		// The mask is saved again on every call; an earlier spinner's mask was put back above.
		loadingFlowerRestoreEventMask = uiCamera.GetComponent<UICamera> ().eventReceiverMask;
		// 1024 is 1 << 10, so while the spinner is up the UICamera sends events only to objects on
		// layer 10.
		uiCamera.GetComponent<UICamera> ().eventReceiverMask = (LayerMask)1024;
		// Listeners hear of the spinner as they would of a popup, but it never enters popupQueue.
		loadingFlower.GetComponent<LoadingFlower> ().Show ();
		SendCallbackMessage (PopupManager.State.Show, loadingFlower);
	}

	public static void HideLoadingFlower ()
	{
		// Does nothing when no spinner is up, so the saved mask is not written back a second time.
		if (loadingFlower != null) {
			GameObject uiCamera = GameObject.Find ("UICamera");
			// Hide is called and listeners are told before the object is destroyed, so both still
			// see a live object.
			loadingFlower.GetComponent<LoadingFlower>().Hide();
			SendCallbackMessage(PopupManager.State.Hide, loadingFlower);
			GameObject.Destroy (loadingFlower);
			loadingFlower = null;
			uiCamera.GetComponent<UICamera> ().eventReceiverMask = loadingFlowerRestoreEventMask;
		}
	}

	public static void ShowSmallLoadingFlower ()
	{
		// Like the full spinner, an earlier small spinner is destroyed first.
		HideSmallLoadingFlower ();
		smallLoadingFlower = (GameObject)GameObject.Instantiate (Resources.Load ("LoadingFlowerSmall"));
		GameObject uiCamera = GameObject.Find ("UICamera");
		smallLoadingFlower.transform.parent = uiCamera.transform.FindChild ("Anchor").transform;
		smallLoadingFlower.transform.localPosition = new Vector3 (0f, 0f, -950f);
		smallLoadingFlower.transform.localRotation = Quaternion.identity;
		// Half size; it changes no event mask and sends no callbacks.
		smallLoadingFlower.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
	}

	public static void HideSmallLoadingFlower ()
	{
		if (smallLoadingFlower != null) {
			GameObject.Destroy (smallLoadingFlower);
			smallLoadingFlower = null;
		}
	}

	/// <summary>
	/// Registers a listener for Show and Hide messages; one already in the list, as judged by
	/// Equals, is not added twice.
	/// </summary>
	public static void SetCallback (PopupManagerCallbackInterface callback)
	{
		if (callbackList != null) {
			if (callbackList.Contains (callback)) {
				return;
			}

			callbackList.Add (callback);
		}
	}

	/// <summary>
	/// Unregisters a listener; one that was never added is ignored.
	/// </summary>
	public static void RemoveCallback (PopupManagerCallbackInterface callback)
	{
		if (callbackList != null) {
			if (callbackList.Contains (callback)) {
				callbackList.Remove (callback);
			}
		}
	}

	/// <summary>
	/// Calls each listener in registration order with the popup's GameObject,
	/// OnPopupManagerShowPopup for Show and OnPopupManagerHidePopup for Hide. When reached from
	/// queuing or RemovePopup, the lock stays held through these calls.
	/// </summary>
	static void SendCallbackMessage (PopupManager.State s, GameObject popup)
	{
		switch (s) {
		case PopupManager.State.Show:
			if (callbackList != null) {
				for (int i = 0; i < callbackList.Count; i++) {
					PopupManagerCallbackInterface c = (PopupManagerCallbackInterface)callbackList [i];
					c.OnPopupManagerShowPopup (popup);
				}
			}

			break;

		case PopupManager.State.Hide:
			if (callbackList != null) {
				for (int i = 0; i < callbackList.Count; i++) {
					PopupManagerCallbackInterface c = (PopupManagerCallbackInterface)callbackList [i];
					c.OnPopupManagerHidePopup (popup);
				}
			}

			break;
		}
	}

	/// <summary>
	/// Parents the popup to the UICamera's Anchor child at unit scale and identity rotation, then
	/// places it by type: 1, 2 and 3 centre it at z -100, -120 and -80, and 0 or any other value
	/// takes the default branch.
	/// </summary>
	static void settings (GameObject go, int type)
	{
		GameObject uiCamera = GameObject.Find ("UICamera");
		go.transform.parent = uiCamera.transform.FindChild ("Anchor").transform;
		go.transform.localScale = Vector3.one;

		switch (type) {
		case 3:
		{
			go.transform.localPosition = new Vector3 (0f, 0f, -80f);
			break;
		}
		case 2:
		{
			go.transform.localPosition = new Vector3 (0f, 0f, -120f);
			break;
		}
		case 1:
		{
			go.transform.localPosition = new Vector3 (0f, 0f, -100f);
			break;
		}
		default:
		{
			// Only the default branch points every UIAnchor in the popup at the UICamera's Camera;
			// types 1 to 3 leave the anchors as the prefab set them.
			UIAnchor[] uianchors = go.gameObject.GetComponentsInChildren<UIAnchor>();
			foreach (UIAnchor uiA in uianchors) {
				uiA.uiCamera = uiCamera.GetComponent<Camera> ();
			}
			// Default placement is off to the side at (-1000, -1000, -100). queuing moves a popup
			// shown on top to the centre, but does not move a popup it adds at the back.
			go.transform.localPosition = new Vector3 (-1000, -1000, -100f);
			break;
		}
		}
		
		go.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Appends at the back of the queue; RestorePendingPopup uses this path.
	/// </summary>
	static void queuing (GameObject go)
	{
		queuing (go, false);
	}

	static void queuing(GameObject go, bool isShowAtTop)
	{
		lock (popupTicket) {
			// A prefab without a Popup component stays where settings put it and enters neither
			// queue.
			Popup p = go.GetComponent<Popup> ();

			if (p != null) {
				// While a scene loads nothing is shown; the popup goes to the front or the back of
				// the pending list and waits for RestorePendingPopup.
				if (SceneManager.SharedManager != null && SceneManager.SharedManager.IsLoading ()) {
					if (isShowAtTop) {
						pendingPopupQueue.Insert(0, p);
					} else {
						pendingPopupQueue.Add (p);
					}
				} else {
					if (isShowAtTop) {
						// A top popup takes index 0 at once, and every popup behind it has its
						// whole hierarchy, inactive children included, moved to layer 0.
						popupQueue.Insert(0, p);
						for (int i = 1; i < popupQueue.Count; i++) {
							Popup popup = popupQueue [i];
							foreach (Transform t in popup.GetComponentsInChildren<Transform>(true)) {
								t.gameObject.layer = 0;
							}
							popup.gameObject.layer = 0;
						}

						// It is centred at latestZIndex, so each further top popup sits 50 below
						// the previous one, then it is shown and announced before the depth moves
						// on.
						go.transform.localPosition = new Vector3 (0, 0, latestZIndex);
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = Vector3.one;
						p.Show ();
						SendCallbackMessage (PopupManager.State.Show, go);
						latestZIndex -= 50f;
					} else {
						
						// A back popup is shown only when it is the only entry; otherwise this
						// method neither shows it nor changes its layer.
						popupQueue.Add(p);
						if (popupQueue.Count <= 1) {
							// The whole hierarchy, inactive children included, goes onto
							// Popup.popupEventMask, which is used here as a layer number.
							foreach (Transform t in p.GetComponentsInChildren<Transform>(true)) {
								t.gameObject.layer = Popup.popupEventMask;
							}
							p.gameObject.layer = Popup.popupEventMask;
							p.Show ();
							SendCallbackMessage (PopupManager.State.Show, go);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Replays each pending popup through queuing in list order as a back-of-queue entry, then
	/// empties the list. Entries put in front during loading therefore come first, but none is
	/// treated as a top popup now.
	/// </summary>
	public static void RestorePendingPopup ()
	{
		if (pendingPopupQueue != null) {
			for (int i = 0; i < pendingPopupQueue.Count; i++) {
				Popup popup = pendingPopupQueue [i];
				GameObject go = popup.gameObject;
				if (go != null) {
					queuing(go);
				}
			}

			pendingPopupQueue.Clear ();
		}
	}

	/// <summary>
	/// Matches on the GameObject name each Show method assigns; the pending list is not searched.
	/// </summary>
	public static bool HasPopup (string popupName)
	{
		bool b = false;
		lock (popupTicket) {
			for (int i = 0; i < popupQueue.Count; i++) {
				Popup popup = popupQueue [i];
				if (popup.gameObject.name.Equals (popupName)) {
					b = true;
					break;
				}
			}
		}

		return b;
	}

	/// <summary>
	/// Sends Hide for the entry at index, removes it, gives back 50 of Z depth and moves the new
	/// front popup onto the popup event layer. It calls no Hide, Show or Destroy on any popup, and
	/// an index outside the queue throws ArgumentOutOfRangeException from the indexer before
	/// anything changes.
	/// </summary>
	public static void RemovePopup (int index)
	{
		lock (popupTicket) {
			SendCallbackMessage (PopupManager.State.Hide, popupQueue [index].gameObject);
			popupQueue.RemoveAt (index);

			if (latestZIndex < -500f) {
				latestZIndex += 50f;
			}

			// The new front popup is not shown here; only its layer changes.
			if (popupQueue.Count > 0) {
				Popup popup = popupQueue [0];
				foreach (Transform t in popup.GetComponentsInChildren<Transform>(true)) {
					t.gameObject.layer = Popup.popupEventMask;
				}
				popup.gameObject.layer = Popup.popupEventMask;
			}
		}
	}

	public static int PopupCount ()
	{
		lock (popupTicket) {
			if (popupQueue != null) {
				return popupQueue.Count;
			} else {
				return 0;
			}
		}
	}

	/// <summary>
	/// Returns the front entry at index 0, or null when the queue is empty.
	/// </summary>
	public static Popup GetLatestPopup ()
	{
		Popup p = null;
		lock (popupTicket) {
			if (popupQueue.Count > 0) {
				p = popupQueue [0];
			}
		}
		return p;
	}

	/// <summary>
	/// Shows and announces the front popup again; an empty queue throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static void ShowLatestPopup ()
	{
		lock (popupTicket) {
			Popup p = popupQueue [0];
			p.Show ();
			SendCallbackMessage (PopupManager.State.Show, p.gameObject);
		}
	}

	/// <summary>
	/// Hides and announces the front popup but leaves it in the queue; an empty queue throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static void HideLatestPopup ()
	{
		lock (popupTicket) {
			Popup p = popupQueue [0];
			p.Hide ();
			SendCallbackMessage (PopupManager.State.Hide, p.gameObject);
		}
	}

	/// <summary>
	/// Drops every entry without hiding, destroying or announcing any of them, and leaves
	/// latestZIndex and the pending list unchanged.
	/// </summary>
	public static void ClearPopupQueue ()
	{
		lock (popupTicket) {
			if (popupQueue.Count > 0) {
				popupQueue.Clear ();
			}
		}
	}

	/// <summary>
	/// Empties the queue front to back, calling SilentHide and sending Hide for each live popup;
	/// the pending list is untouched.
	/// </summary>
	public static void HideAllPopup ()
	{
		lock (popupTicket) {
			Log.Debug ("Popup HideAllPopup");
			// An entry that SilentHide did not take out of the queue, or a destroyed popup, is
			// taken out here, so the loop always moves on.
			while (popupQueue.Count > 0) {
				Popup popupdata = popupQueue [0];
				// A destroyed Popup compares equal to null under Unity's overloaded operator, so
				// it is dropped without any hide calls.
				if (popupdata != null) {
					Log.Debug ("Hide Object " + popupdata.name);
					popupdata.SilentHide ();
					SendCallbackMessage (PopupManager.State.Hide, popupdata.gameObject);
				}
				popupQueue.Remove (popupdata);
			}
		}
	}
}
