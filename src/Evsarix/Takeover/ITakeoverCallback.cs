/*
 * Receives the stages of a takeover: request start and end, loaded, dismissed, or failed with an
 * exception; the handler named in the attribute dispatches them.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.Takeover
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.Takeover.TakeoverUnityMessageHandler")]
	public interface ITakeoverCallback
	{
		void OnTakeoveRequestEnd(TakeoverEvent takeoverEvent);
		void OnTakeoverDismiss(TakeoverEvent takeoverEvent);
		void OnTakeoverFail(TakeoverEvent takeoverEvent, EvsarixException evsarixException);
		void OnTakeoverLoaded(TakeoverEvent takeoverEvent);
		void OnTakeoverRequestStart(TakeoverEvent takeoverEvent);
	}
}
