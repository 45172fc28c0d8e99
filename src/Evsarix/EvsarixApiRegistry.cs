/*
 * Maps API method names to handlers. Registering first tells the Java bridge about the method
 * name, then stores the handler locally. GetApiHandler returns null for a name that was never
 * registered.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Evsarix
{
	public class EvsarixApiRegistry
	{
		private Hashtable apiHandlers = new Hashtable();
		public EvsarixApiRegistry ()
		{

		}

		public void RegisterApiHandler(IApiHandler apiHandler){
			string apiMethod = apiHandler.GetApiMethod ();
			// A handler whose method name is null is skipped without error and is never
			// registered.
			if (null != apiMethod){
				AndroidJavaClass evsarixObject = ReferenceManager.INSTANCE.GetAndroidJavaClass("evsarix.unity.androidbridge.core.EvsarixBridge");
				evsarixObject.CallStatic ("registerApiHanlder", apiMethod);
				// A second handler for the same name makes Add throw, after the bridge call has
				// already been made.
				apiHandlers.Add (apiMethod, apiHandler);
			}
		}

		public IApiHandler GetApiHandler(string apiMethod){
			if (apiHandlers.Contains(apiMethod)){
				return apiHandlers [apiMethod] as IApiHandler;
			} else {
				return null;
			}
		}
	}
}
