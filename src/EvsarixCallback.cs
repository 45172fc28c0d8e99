/*
 * Handles the SDK's callbacks for takeovers, purchases, banner ads, version checks, push
 * registration and incoming messages. Gem and coin purchases, and gem, coin or level product
 * messages, become a Reward. The reward is claimed at once in the INITDB scene and shown in a
 * popup in any other scene. Purchases also update the saved purchase record, and purchase outcomes
 * are sent as analytics events through EvsarixManager. The most recent banner ad response is kept
 * in a property.
 */
using System;
using UnityEngine;
using System.Collections;
using Evsarix;
using Evsarix.BannerAd;
using Evsarix.AppVersionCheck;
using Evsarix.PushNotification;
using Evsarix.Takeover;
using Evsarix.VirtualStore;
	
/// <summary>
/// One object implements every callback interface, so a single instance can be registered for each
/// SDK area.
/// </summary>
public class EvsarixCallback 
:   IEvsarixCallback,
	ITakeoverCallback,
	IProductPurchaseStatusCallback,
	IPushNotificationCallback,
	ITextMessageCallback,
	IProductMessageCallback,
	IBannerAdCallback,
	IAppVersionCheckCallback,
	IPushMessageCallback	
{	
	// setter/getter
	public BannerAdResponse BannerAdResponse {get; private set;}
	
	// Takeover
	public void OnTakeoverRequestStart (TakeoverEvent takeoverEvent)
	{
		Log.Debug("The TakeOver started");
	}
	
	public void OnTakeoverLoaded(TakeoverEvent takeoverEvent)
	{
		Log.Debug("The TakeOver loaded");
	}
	
	public void OnTakeoverDismiss(TakeoverEvent takeoverEvent)
	{
		Log.Debug("The TakeOver closed");
		// This is the only takeover event that clears the loading indicator; the others only log.
		PopupManager.HideLoadingFlower();
	}
	
	public void OnTakeoverFail(TakeoverEvent takeoverEvent, EvsarixException evsarixException)
	{
		Log.Debug("The TakeOver load failed");
	}
	
	public void OnTakeoveRequestEnd(TakeoverEvent takeoverEvent)
	{
		Log.Debug("The TakeOver is ending");
	}
	
	// IAP
	public void OnProductPurchaseComplete (ProductPackage productPackage)
	{
		Log.Debug ("Success Purchase package: " + productPackage.PackageId);
		// The reward stays null for product ids other than gem or coin. The purchase is still
		// recorded and logged, but no popup is shown.
		Reward reward = null;
		var qty = productPackage.Quantity;
		var productId = productPackage.Product.Id;
		var packageId = productPackage.PackageId;
		// the iap times two
		if(!Globals.isIAP)
		{
			// Doubling applies only while Globals.isIAP is false, so only the first purchase gets
			// it. For example, 100 becomes 200. The flag is saved at once so later purchases take
			// the bonus branch instead.
			qty *= 2;
			Globals.isIAP = true;
			Globals.mainPlayer.Save();
		}else
		{
			// check iap bonus
			Feature iapFeature = Features.GetFeatureOfIAPPackageId(packageId);
			if(iapFeature != null)
			{
				// The discount is treated as a percentage and the cast truncates the result. For
				// example, qty 7 with discount 15 gives 7 * 1.15 = 8.05, which becomes 8.
				qty = (int)(qty * (1 + iapFeature.discount * 0.01));
			}
		}
			
		// The record is a comma-separated list of package ids in purchase order. A repeated
		// purchase appends the same id again.
		if(Globals.iapRecord == null || Globals.iapRecord.Equals(string.Empty))
		{
			Globals.iapRecord = packageId;
		}else
		{
			Globals.iapRecord = Globals.iapRecord + "," + packageId;
		}
		// The player is saved here on every path so the updated iapRecord is persisted, even when
		// the first-purchase branch has already saved once.
		Globals.mainPlayer.Save();
		
		// The id is lowercased before comparing, so "Gem" and "GEM" match too.
		if(productId.ToLowerInvariant().Equals("gem"))
		{
			// Gems go in the fourth Reward argument and coins in the third, as the coin branch
			// below shows. The other amounts are zero.
			reward = new Reward(999, -1, 0, qty, 0, 0, string.Empty, new Skill(new int[5]{0,0,0,0,0}));
		} else if(productId.ToLowerInvariant().Equals("coin"))
		{
			reward = new Reward(999, -1, qty, 0, 0, 0, string.Empty, new Skill(new int[5]{0,0,0,0,0}));
		}
		
		if(reward != null)
		{
			// The INITDB scene has no popup UI, so the reward is claimed straight away instead of
			// being shown.
			if(Application.loadedLevel == (int)Scenes.INITDB)
			{
				Log.Debug("Receive Product Message when initDB");
				reward.claim ();
			} else
			{
				PopupManager.HideLoadingFlower();
				// All open popups are closed before the reward popup opens.
				PopupManager.HideAllPopup ();
				PopupManager.ShowRewardPopup(reward, false);
			}
		}
		// The success event is logged for every completed purchase, including ones that produced
		// no reward.
		Hashtable h = new Hashtable();
		h["Package"] = productPackage.PackageId;
		EvsarixManager.SharedManager.LogFlurryEventWithParams(EvsarixManager.FlurryEvent.In_App_Purchase_Success, h);
	}
	
	public void OnProductPurchaseFail (ProductPackage productPackage, VirtualStoreException e)
	{
		Log.Debug ("Failed to purchase package: " + e.Message);
		// Failure and cancel only clear the loading indicator and log an event. No reward is given
		// and the purchase record is left unchanged.
		PopupManager.HideLoadingFlower();
		Hashtable h = new Hashtable();
		h["Package"] = productPackage.PackageId;
		EvsarixManager.SharedManager.LogFlurryEventWithParams(EvsarixManager.FlurryEvent.In_App_Purchase_Failed, h);
	}
	
	public void OnProductPurchaseCancel (ProductPackage productPackage)
	{
		Log.Debug ("Cancelled to purchase package: " + productPackage.PackageId);
		PopupManager.HideLoadingFlower();
		Hashtable h = new Hashtable();
		h["Package"] = productPackage.PackageId;
		EvsarixManager.SharedManager.LogFlurryEventWithParams(EvsarixManager.FlurryEvent.In_App_Purchase_Cancelled, h);
	}
	
	public void OnProductRestoreComplete (ArrayList productPackages)
	{
		Log.Debug ("Restored the purchase packages");
	}
	
	public void OnProductRestoreFail (VirtualStoreException e)
	{
		Log.Debug ("Restore failed " + e.Message);
	}
	
	// Banner
	public void OnBannerAdInit(BannerAdEvent bannerAdEvent)
	{
		Log.Debug("Init Ad Dismiss");
	}
	
	public void OnBannerAdLoad (BannerAdEvent bannerAdEvent, BannerAdResponse bannerAdResponse)
	{
		Log.Debug("Loaded Banner Ad");
		// The property holds this response until a dismiss or a failure sets it back to null.
		BannerAdResponse = bannerAdResponse;
	}
	
	public void OnBannerAdDismiss (BannerAdEvent bannerAdEvent)
	{
		Log.Debug("Banner Ad Dismiss");
		BannerAdResponse = null;
	}
	
	public void OnBannerAdFail (BannerAdEvent bannerAdEvent, EvsarixException e)
	{
		Log.Debug("Show Banner Ad fail");
		BannerAdResponse = null;
	}
	
	// NewVersionAvailable
	public void OnNewVersionAvailable (NewAppVersion newAppVersion)
	{
		Log.Debug ("OnNewVersionAvailable New Version received");
		// A null version is ignored, so EvsarixManager keeps whatever version it already had.
		if(newAppVersion != null)
		{
			Log.Debug ("OnNewVersionAvailable Add the new app version to EvsarixManager");
			EvsarixManager.SharedManager.SetNewAppVersion(newAppVersion);
		}
	}
	
	// Push Notification
	// Android
	public void OnGooglePushRegister (string registrationId)
	{
		// A non-null registration id is uploaded with the platform label "android" and the current
		// Globals.langCode.
		if(registrationId != null)
		{	
			Log.Debug ("Get Registration ID!!!!! from callback");
			Log.Debug (registrationId);
			Log.Debug ("Get Registration ID!!!!! from callback");
			
			// Upload the Registration ID
			EvsarixManager.SharedManager.UploadPushToken("android", registrationId, Globals.langCode);
		}
	}
	
	public void OnGooglePushUnregister (string registrationId)
	{
	}
	
	public void OnGooglePushRegistrationFail (PushRegistrationException e)
	{
	}
	
	// IOS
	public void OnPushRegister (string registrationId)
	{
		if(registrationId != null)
		{
			Log.Debug ("DEVICE TOKEN !!!!!!!!!!!!!!!!!!!!!!!! From callback" + registrationId);
			// Same upload as the Android path, with the platform label "iOS".
			EvsarixManager.SharedManager.UploadPushToken("iOS", registrationId, Globals.langCode);
		}
	}
	
	public void OnPushRegistrationFail (PushRegistrationException e)
	{
	}
	
	public void OnPushMessageReceive (PushMessage pushMessage)
	{
		Log.Debug ("Push Message Receive!!!!: " + pushMessage.ToString ());
	}
	
	// Text Message
	public void OnTextMessageReceive (TextMessage textMessage)
	{
		Log.Debug ("Text Message Receive !!!!: " + textMessage.ToString ());
	}
	
	public void OnProductMessageReceive (ProductMessage productMessage)
	{
		Log.Debug ("OnProductMessageReceive Source: " + productMessage.Source + "Qty: " + productMessage.Quantity);
		var source = productMessage.Source;
		var qty = productMessage.Quantity;
		var productId = productMessage.Product.Id;
		var rawText = productMessage.GetText ();
		
		// The comparison is exact and case-sensitive. Messages with source "iap" are dropped here;
		// rewards for store purchases are granted in OnProductPurchaseComplete.
		if(source.Equals("iap"))
		{
			return;
		}
		
		Reward reward = null;
		if(productId.ToLowerInvariant().Equals("gem"))
		{
			reward = new Reward(999, -1, 0, qty, 0, 0, string.Empty, new Skill(new int[5]{0,0,0,0,0}));
		} else if(productId.ToLowerInvariant().Equals("coin"))
		{
			reward = new Reward(999, -1, qty, 0, 0, 0, string.Empty, new Skill(new int[5]{0,0,0,0,0}));
		} else if(productId.ToLowerInvariant().Equals("level"))
		{
			// A level message grants exactly the experience needed to reach Level + qty. For
			// example, at Level 5 with qty 2, expTable[7] = 1000 and Exp 800 give 200. The table
			// must have an entry at that index.
			int exp = ExpTable.expTable[Globals.mainPlayer.Level+qty] - Globals.mainPlayer.Exp;
			reward = new Reward(999, -1, 0, 0, exp, 0, string.Empty, new Skill(new int[5]{0,0,0,0,0}));
		}
		if(reward != null)
		{
			if(Application.loadedLevel == (int)Scenes.INITDB)
			{
				Log.Debug("Receive Product Message when initDB");
				reward.claim ();
			} else
			{
				PopupManager.HideLoadingFlower();
				// A non-empty message text uses the popup overload that shows that text. A null or
				// empty text falls back to the plain reward popup.
				if(rawText != null && !rawText.Equals(string.Empty))
				{
					PopupManager.ShowRewardPopup(reward, rawText, true);
				} else
				{
					PopupManager.ShowRewardPopup(reward, true);
				}
			}
		}
	}
}
