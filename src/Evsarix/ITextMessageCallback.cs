/*
 * Callback for an incoming text message, which TextMessageUnityMessageHandler decodes and
 * delivers.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.TextMessageUnityMessageHandler")]
	public interface ITextMessageCallback
	{
		void OnTextMessageReceive(TextMessage textMessage);
	}
}
