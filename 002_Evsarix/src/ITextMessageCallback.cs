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
	[EvsarixInterface(UnityHandlerClass = "Evsarix.TextMessageUnityMessageHandler")]
	public interface ITextMessageCallback
	{
		void OnTextMessageReceive(TextMessage textMessage);
	}
}
