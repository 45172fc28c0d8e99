/*
 * Implemented by each handler that EvsarixGameObject creates by reflection and hands messages to.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix
{
	public interface IEvsarixCallbackUnityMessageHandler
	{
		void HandleMessage(EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback);
	}
}
