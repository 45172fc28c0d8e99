using System;
using System.Collections;
using UnityEngine;
using Evsarix.AppState;
using Evsarix.AppVersionCheck;
using Evsarix.BannerAd;
using Evsarix.CrashReport;
using Evsarix.Facebook;
using Evsarix.PushNotification;
using Evsarix.Takeover;
using Evsarix.VirtualStore;

namespace Evsarix
{
	public class EvsarixGameObject : UnityEngine.MonoBehaviour
	{
		public static EvsarixGameObject CurrentInstance { get; set; }
		public void RunOnMainThread(Action action) { throw new System.NotImplementedException(); }
	}
}
