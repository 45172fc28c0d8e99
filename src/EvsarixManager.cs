/*
 * The first instance survives scene loads and creates the object that receives device messages,
 * giving it an EvsarixCallback; any later copy destroys itself. Analytics events go through a
 * static call on the Android analytics bridge, a new app version opens a popup, and push tokens
 * are posted to the server in a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of the device SDK, kept across scenes: analytics events, the new app version
/// and the push token upload.
/// </summary>
public class EvsarixManager : MonoBehaviour
{
	public const string AnalyticsBridgeClass = "evsarix.unity.androidbridge.analytics.AnalyticsBridge";
	public static EvsarixManager SharedManager { get; set; }

	void Awake()
	{
		if (SharedManager == null)
		{
			SharedManager = this;
			DontDestroyOnLoad(gameObject);
			// Only the first instance gets here, so later copies add no second receiver.
			new GameObject("EvsarixGameObject").AddComponent<Evsarix.EvsarixGameObject>().Callback = new EvsarixCallback();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void LogFlurryEventWithParams(FlurryEvent e, Hashtable parameters)
	{
		AndroidJavaClass toolbox = new AndroidJavaClass(AnalyticsBridgeClass);
		// The event goes by its enum name and the parameters as JSON text.
		toolbox.CallStatic("logEventWithParams", e.ToString(), parameters.toJson());
	}

	public void SetNewAppVersion(Evsarix.AppVersionCheck.NewAppVersion v)
	{
		PopupManager.ShowNewAppVersionPopup(v, false);
	}

	public void UploadPushToken(string platform, string token, LanguageCode lang)
	{
		StartCoroutine(UploadPushTokenToServer(platform, token, lang.ToString()));
	}

	IEnumerator UploadPushTokenToServer(string platform, string token, string langCode)
	{
		Dictionary<string, string> kvp = new Dictionary<string, string>();
		kvp.Add("platform", platform);
		kvp.Add("token", token);
		kvp.Add("langCode", langCode);
		// The checksum covers platform, token and language joined in that order, keyed by the
		// method name.
		kvp.Add("checkSum", MD5Hash.GetServerCheckSumWithString("UploadPushToken", platform + token + langCode));
		yield return StartCoroutine(NetworkManager.SharedManager.ConnectURL(Globals.serverAPIURL + "UploadPushToken.php", kvp));
		// Only the resulting network state is logged; a failed upload is not retried.
		Log.Debug("Push token upload: " + NetworkManager.SharedManager.NetworkState);
	}

	public enum FlurryEvent
	{
		Connect_SNS,
		DLC_State,
		In_App_Purchase_Cancelled,
		In_App_Purchase_Failed,
		In_App_Purchase_Success,
		Street_Click_Posters,
	}
}
