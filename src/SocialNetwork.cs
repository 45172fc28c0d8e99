/*
 * Receives Google+ callbacks and turns each into a save or a popup. A sign-in stores the user id
 * on the main player and saves the player. Cancelled or failed sign-in, sign-out and share results
 * each show a social state popup with translated text. Existing-user and new-user errors open the
 * matching detect popup with the user info they carry. Other errors are logged and shown as a
 * system error popup, and a friends list is only logged. Type names the networks these popups
 * concern.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the social networks' callbacks into what PopupManager offers for them; created by the start
/// and registered with GooglePlusManager.
/// </summary>
public class SocialNetwork : GooglePlusManagerCallbackInterface
{
	public void OnGooglePlusManagerSignIn(string userId)
	{
		// The id must be on the main player before Save so that it is stored.
		Globals.mainPlayer.googlePlusElement.socialId = userId;
		Globals.mainPlayer.Save();
	}

	public void OnGooglePlusManagerSignInCancelled()
	{
		PopupManager.ShowSocialStatePopup(Type.GOOGLEPLUS, Language.Get("social_signInCancelled"), true, false);
	}

	public void OnGooglePlusManagerSignInFailed(Hashtable error)
	{
		PopupManager.ShowSocialStatePopup(Type.GOOGLEPLUS, Language.Get("social_signInFailed"), true, false);
	}

	public void OnGooglePlusManagerSignOut(Hashtable error)
	{
		PopupManager.ShowSocialStatePopup(Type.GOOGLEPLUS, Language.Get("social_signOut"), true, false);
	}

	public void OnGooglePlusManagerExistingUserError(Hashtable serverUserInfo)
	{
		PopupManager.ShowDetectExistingUserPopup(serverUserInfo, Type.GOOGLEPLUS, false);
	}

	public void OnGooglePlusManagerNewUserError(Hashtable userInfo)
	{
		PopupManager.ShowDetectNewUserPopup(userInfo, Type.GOOGLEPLUS, false);
	}

	public void OnGooglePlusManagerError(Exception e)
	{
		Log.Debug("Google+ error: " + e.Message);
		PopupManager.ShowSystemErrorPopup(Language.Get("social_error"), false);
	}

	public void OnGooglePlusManagerGetFriends(ArrayList friends)
	{
		Log.Debug("Google+ friends: " + friends.Count);
	}

	public void OnGooglePlusManagerSharePhoto()
	{
		// This passes false where the other state popups pass true; it is the only successful
		// outcome among them.
		PopupManager.ShowSocialStatePopup(Type.GOOGLEPLUS, Language.Get("social_sharePhoto"), false, false);
	}

	public void OnGooglePlusManagerSharePhotoFailed()
	{
		PopupManager.ShowSocialStatePopup(Type.GOOGLEPLUS, Language.Get("social_sharePhotoFailed"), true, false);
	}

	public enum Type
	{
		FACEBOOK,
		GOOGLEPLUS,
		TWITTER,
	}
}
