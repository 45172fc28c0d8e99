/*
 * Callback whose one method reports a crash detected from a previous run.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.CrashReport
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.CrashReport.CrashReportUnityMessageHandler")]
	public interface ICrashReportCallback
	{
		void OnPreviousCrashDetect();
	}
}
