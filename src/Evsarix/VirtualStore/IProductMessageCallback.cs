/*
 * Callback for a product message, dispatched by VirtualStoreUnityMessageHandler as the attribute
 * names.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.VirtualStore
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.VirtualStore.VirtualStoreUnityMessageHandler")]
	public interface IProductMessageCallback
	{
		void OnProductMessageReceive(ProductMessage productMessage);
	}
}
