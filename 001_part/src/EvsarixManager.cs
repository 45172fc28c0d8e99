using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EvsarixManager : MonoBehaviour
{
	public static EvsarixManager SharedManager { get; set; }
	public void LogFlurryEventWithParams(FlurryEvent e, Hashtable parameters) { throw new System.NotImplementedException(); }
	public void SetNewAppVersion(Evsarix.AppVersionCheck.NewAppVersion v) { throw new System.NotImplementedException(); }
	public void UploadPushToken(string platform, string token, LanguageCode lang) { throw new System.NotImplementedException(); }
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
