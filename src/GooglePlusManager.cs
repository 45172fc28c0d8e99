using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	
public class GooglePlusManager : MonoBehaviour {
	private static GooglePlusManager instance = null;
	private Action currentAction;
	private Hashtable stack;
	private string userId;
	private bool isSilentLogout;
	public const string GooglePlusBridgeClass = "evsarix.unity.androidbridge.google.GooglePlusBridge";
	
	private List<GooglePlusManagerCallbackInterface> callbackList = new List<GooglePlusManagerCallbackInterface>();

	public static GooglePlusManager SharedManager
	{
		get{return instance;}
	}
	
	private void Awake()
	{
		if(instance == null)
		{
			instance = this;
			stack = new Hashtable();
			currentAction = Action.NONE;
			string uid = Globals.mainPlayer.googlePlusElement.socialId;
			if(uid != null && !uid.Equals(string.Empty))
			{
				userId = uid;
			}
			DontDestroyOnLoad(transform.gameObject);
		}
		else
		{
			Destroy(transform.gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void Destroy()
	{
		Destroy (transform.gameObject);
	}
	
	public void SetCallback(GooglePlusManagerCallbackInterface c)
	{
		if(callbackList != null && callbackList.Contains(c))
		{
			return;
		}
		callbackList.Add(c);
	}
	
	public void RemoveCallback(GooglePlusManagerCallbackInterface c)
	{
		if(callbackList != null && callbackList.Contains(c))
		{
			callbackList.Remove(c);
		}
	}
	
	public void ReloadUserId()
	{
		string uid = Globals.mainPlayer.googlePlusElement.socialId;
		if(uid != null && !uid.Equals(string.Empty))
		{
			userId = uid;
		}
	}
	
	IEnumerator LogFlurryEvent()
	{
		Hashtable param = new Hashtable();
		param["Connect"] = "Google+";
		
		EvsarixManager.SharedManager.LogFlurryEventWithParams(EvsarixManager.FlurryEvent.Connect_SNS, param);
		yield return null;
	}
	
	public static string GetProfilePicURL(string googlePlusId, int width)
	{
		return "https://plus.google.com/s2/photos/profile/" + googlePlusId + "?sz=" + width;
	}
	
	#region Android
	
	public void SignIn()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaClass toolbox = new AndroidJavaClass(GooglePlusBridgeClass);
		toolbox.CallStatic("signIn");
		#endif
	}
	
	public void SignOut()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaClass toolbox = new AndroidJavaClass(GooglePlusBridgeClass);
		toolbox.CallStatic("signOut");
		#endif
	}
	
	public bool IsSignedIn()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaClass toolbox = new AndroidJavaClass(GooglePlusBridgeClass);
		return toolbox.CallStatic<bool>("isSignedIn");
		#else
		return false;
		#endif
	}
	
	public void SilentSignOut()
	{
		Log.Debug("Silent Sign out");
		isSilentLogout = true;
		SignOut();
	}
	
	public void GetProfile()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaClass toolbox = new AndroidJavaClass(GooglePlusBridgeClass);
		toolbox.CallStatic("getProfile");
		#endif
	}
	
	public void GetFriendsList()
	{
		currentAction = Action.GetFriends;
		if(!IsSignedIn())
		{
			Log.Debug("Not Signed In");
			SignIn();
			return;
		}
		// Signed in, the fetch runs now and nothing waits for the next sign-in.
		currentAction = Action.NONE;
		#if UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaClass toolbox = new AndroidJavaClass(GooglePlusBridgeClass);
		toolbox.CallStatic("getFriends");
		#endif
	}
	
	public void SharePhoto(string fileURL)
	{
		currentAction = Action.SharePhoto;
		if(!IsSignedIn())
		{
			stack["fileURL"] = fileURL;
			Log.Debug("Not Signed In");
			SignIn();
			return;
		}
		// Signed in, the share runs now and nothing waits for the next sign-in.
		currentAction = Action.NONE;
		#if UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaClass toolbox = new AndroidJavaClass(GooglePlusBridgeClass);
		toolbox.CallStatic("sharePhotos", fileURL);
		#endif
	}
	
	void onGooglePlusSignIn (string userIdJson) 
	{
		if(currentAction != Action.SilentSignIn)
			GetProfile();
		else
		{
			Log.Debug ("Silent SignIn completed");
			currentAction = Action.NONE;
		}
	}
	
	void onGooglePlusSignInCancelled () 
	{
		if(callbackList != null)
		{
			for(int i = 0; i < callbackList.Count; i++)
			{
				GooglePlusManagerCallbackInterface g = callbackList[i];
				g.OnGooglePlusManagerSignInCancelled();
			}
		}
	}
	
	void onGooglePlusSignInFailed (string errorJson) 
	{
		Hashtable error = (Hashtable)MiniJSON.JsonDecode(errorJson);
		if(error != null)
		{
			Log.Debug("Sign in error!! " + (string)error["description"]);
		}
		if(callbackList != null)
		{
			for(int i = 0; i < callbackList.Count; i++)
			{
				GooglePlusManagerCallbackInterface g = callbackList[i];
				g.OnGooglePlusManagerSignInFailed(error);
			}
		}
	}
	
	void onGooglePlusSignOut (string errorJson)
	{
		Hashtable error = (Hashtable)MiniJSON.JsonDecode(errorJson);
		if(error != null)
		{
			Log.Debug("Sign Out error!! " + (string)error["description"]);
		}
		if(!isSilentLogout)
		{
			if(callbackList != null)
			{
				for(int i = 0; i < callbackList.Count; i++)
				{
					GooglePlusManagerCallbackInterface g = callbackList[i];
					g.OnGooglePlusManagerSignOut(error);
				}
			}
		}
		else
		{
			isSilentLogout = false;
		}
	}
	
	// Google+ profile json format:
	// {
	//	"id"="<id>",
	//	"displayname"="<display name>",
	//	"gender"="<gender>",
	//	"email"="<email>",
	//	"fullname"="<full name>",
	//	"name"="<name>",
	//	"imageurl"="<image url>"
	// }
	void onGooglePlusGetProfile (string jsonObj)
	{
		Log.Debug (jsonObj);
		Hashtable profileHashtable = (Hashtable)MiniJSON.JsonDecode(jsonObj);
		string uid = string.Empty + profileHashtable["id"];
		if(userId != null && !userId.Equals(string.Empty)  && uid != null && !uid.Equals(string.Empty) && uid.Equals(userId))
		{
			if(callbackList != null)
			{
				for(int i = 0; i < callbackList.Count; i++)
				{
					GooglePlusManagerCallbackInterface g = callbackList[i];
					g.OnGooglePlusManagerSignIn(userId);
				}
			}
			switch(currentAction)
			{
				case Action.GetFriends:
					GetFriendsList();
					break;
				case Action.SharePhoto:
					string fileURL = (string)stack["fileURL"];
					SharePhoto(fileURL);
					stack.Remove("fileURL");
					break;
			}
		}
		else
		{
			StartCoroutine(CheckUserAccountWithId(uid, profileHashtable));
		}
	}
	
	void onGooglePlusGetFriends (string jsonObj)
	{
		Log.Debug("GooglePlus jsonObj: " + jsonObj);
		Hashtable h = (Hashtable)MiniJSON.JsonDecode(jsonObj);
		ArrayList arr = (ArrayList)h["friendList"];
		if(callbackList != null)
		{
			for(int i = 0; i < callbackList.Count; i++)
			{
				GooglePlusManagerCallbackInterface g = callbackList[i];
				g.OnGooglePlusManagerGetFriends(arr);
			}
		}
	}
	
	void onGooglePlusSharePhoto ()
	{
		if(callbackList != null)
		{
			for(int i = 0; i < callbackList.Count; i++)
			{
				GooglePlusManagerCallbackInterface g = callbackList[i];
				g.OnGooglePlusManagerSharePhoto();
			}
		}
	}
	
	void onGooglePlusSharePhotoFailed ()
	{
		if(callbackList != null)
		{
			for(int i = 0; i < callbackList.Count; i++)
			{
				GooglePlusManagerCallbackInterface g = callbackList[i];
				g.OnGooglePlusManagerSharePhotoFailed();
			}
		}
	}
	
	# endregion
	
	IEnumerator CheckUserAccountWithId (string socialNetworkId, Hashtable userInfo)
	{
		var checkSumData = socialNetworkId + "google";
		var checkSum = MD5Hash.GetServerCheckSumWithString("SearchGameSave", checkSumData);
		Dictionary<string,string> kvp = new Dictionary<string,string>();
		kvp.Add("socialNetworkId", socialNetworkId);
		kvp.Add("socialNetworkType", "google");
		kvp.Add("checkSum", checkSum);
		
		var url = Globals.serverAPIURL + "SearchGameSave.php";
		yield return StartCoroutine(NetworkManager.SharedManager.ConnectURL(url, kvp));
		
		var response = NetworkManager.SharedManager.Response;
		var state = NetworkManager.SharedManager.NetworkState;
		
		if(state.Equals(NetworkManager.State.Success) && response != null && !response.Equals (string.Empty))
		{
			try
			{
				Log.Debug("check response " + response);
				ArrayList al = new ArrayList(((Hashtable)MiniJSON.JsonDecode(response)).Values);
				bool hasResponse = bool.Parse(((Hashtable)al[0])["response"].ToString());
				
				if(hasResponse)
				{
					bool newSave = false;
					bool existingSave = false;
					Hashtable serverUserInfo = (Hashtable)al[1];
					if(serverUserInfo != null)
					{
						serverUserInfo["PlayerSocialGP"] = userInfo;
						if(userId != null && !userId.Equals(string.Empty))
						{
							if(!socialNetworkId.Equals(userId))
							{
								existingSave = true;
							}
						}
						else
						{
							existingSave = true;
						}
					} else
					{
						if(userId != null && !userId.Equals(string.Empty) && !socialNetworkId.Equals(userId))
						{
							newSave = true;
						}
					}
					if(existingSave)
					{
						if(callbackList != null)
						{
							for(int i = 0; i < callbackList.Count; i++)
							{
								GooglePlusManagerCallbackInterface g = callbackList[i];
								g.OnGooglePlusManagerExistingUserError(serverUserInfo);
							}
						}
					}
					else if(newSave)
					{
						if(callbackList != null)
						{
							for(int i = 0; i < callbackList.Count; i++)
							{
								GooglePlusManagerCallbackInterface g = callbackList[i];
								g.OnGooglePlusManagerNewUserError(userInfo);
							}
						}
					}
					else
					{
						if(userId == null || userId.Equals(string.Empty))
						{
							StartCoroutine(UploadUserIdToServer(socialNetworkId));
						}
						userId = socialNetworkId;
						if(callbackList != null)
						{
							for(int i = 0; i < callbackList.Count; i++)
							{
								GooglePlusManagerCallbackInterface g = callbackList[i];
								g.OnGooglePlusManagerSignIn(userId);
							}
						}
						StartCoroutine(LogFlurryEvent());
						switch(currentAction)
						{
							case Action.GetFriends:
								GetFriendsList();
								break;
							case Action.SharePhoto:
								string fileURL = (string)stack["fileURL"];
								SharePhoto(fileURL);
								stack.Remove("fileURL");
								break;
						}
					}
					
				} else
				{
					Log.Debug("Error on the response message");
				}
			} catch(System.Exception e)
			{
				if(callbackList != null)
				{
					for(int i = 0; i < callbackList.Count; i++)
					{
						GooglePlusManagerCallbackInterface g = callbackList[i];
						g.OnGooglePlusManagerError(e);
					}
				}
			}
		}
	}

	IEnumerator UploadUserIdToServer(string uid)
	{
		Log.Debug ("GooglePlus Uploading User Id to Server");
		
		string socialNetworkType = "google";
		
		var gameId = new GameID(Globals.mainPlayer.GameId);
		var playerId = gameId.toInt();
		
		var checkSumData = string.Concat (gameId.ID, playerId, socialNetworkType, uid);
		var checkSum = MD5Hash.GetServerCheckSumWithString("UpdatePlayerSocialFeature", checkSumData);
		Dictionary<string, string> kvp = new Dictionary<string, string>();
		kvp.Add("gameId", Globals.mainPlayer.GameId);
		kvp.Add("socialNetworkType", socialNetworkType);
		kvp.Add("socialNetworkId", uid);
		kvp.Add("checkSum", checkSum);
		
		var url = Globals.serverAPIURL + "UpdatePlayerSocialFeature.php";
		yield return StartCoroutine(NetworkManager.SharedManager.ConnectURL(url, kvp));
		var response = NetworkManager.SharedManager.Response;
		var state = NetworkManager.SharedManager.NetworkState;

		if(state.Equals(NetworkManager.State.Success) && response != null && !response.Equals (string.Empty))
		{
			ArrayList al = new ArrayList(((Hashtable)MiniJSON.JsonDecode(response)).Values);
			bool responseTag = bool.Parse(((Hashtable)al[0])["response"].ToString());
					
			if(responseTag)
			{						
				Log.Debug ("GooglePlus Uploaded the User to the Server");
			}
		}
	}
	
	private enum Action
	{
		NONE = 0,
		SilentSignIn = 1,
		GetFriends = 2,
		SharePhoto = 3
	}
}
