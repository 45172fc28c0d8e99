/*
 * Callbacks for sign-in, sign-out, friend lists and photo sharing, one method per outcome; errors
 * arrive as an Exception or a Hashtable, and friends as an ArrayList. InitDBScene registers a
 * SocialNetwork instance as the implementer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface GooglePlusManagerCallbackInterface
{
	void OnGooglePlusManagerError(Exception e);
	void OnGooglePlusManagerExistingUserError(Hashtable serverUserInfo);
	void OnGooglePlusManagerGetFriends(ArrayList friends);
	void OnGooglePlusManagerNewUserError(Hashtable userInfo);
	void OnGooglePlusManagerSharePhoto();
	void OnGooglePlusManagerSharePhotoFailed();
	void OnGooglePlusManagerSignIn(string userId);
	void OnGooglePlusManagerSignInCancelled();
	void OnGooglePlusManagerSignInFailed(Hashtable error);
	void OnGooglePlusManagerSignOut(Hashtable error);
}
