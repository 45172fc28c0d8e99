/*
 * Callback for a newer app version; the attribute names the handler that decodes its messages.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.AppVersionCheck
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.AppVersionCheck.AppVersionCheckUnityMessageHandler")]
	public interface IAppVersionCheckCallback
	{
		void OnNewVersionAvailable(NewAppVersion newAppVersion);
	}
}
