using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Evsarix
{
	/// <summary>
	/// The kept object that receives the device's messages (UnitySendMessage to OnEvsarixMessage)
	/// and hands each to its handler with the registered callback. Actions queued from other
	/// threads run on the next Update.
	/// </summary>
	public class EvsarixGameObject : UnityEngine.MonoBehaviour
	{
		public static EvsarixGameObject CurrentInstance { get; set; }

		public IEvsarixCallback Callback { get; set; }

		private List<Action> mainThreadActions = new List<Action>();

		void Awake()
		{
			CurrentInstance = this;
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// The handler is the class named by "handler", else the one the callback interface named
		/// by "interface" declares.
		/// </summary>
		public void OnEvsarixMessage(string json)
		{
			EvsarixCallbackUnityMessage message = new EvsarixCallbackUnityMessage(MiniJSON.JsonDecode(json) as Hashtable);
			string handlerClass = message.HandlerClassName;
			if (handlerClass == null) {
				Type callbackInterface = Reflection.getType(message.Interface);
				handlerClass = ((EvsarixInterfaceAttribute)Attribute.GetCustomAttribute(callbackInterface, typeof(EvsarixInterfaceAttribute))).UnityHandlerClass;
			}
			IEvsarixCallbackUnityMessageHandler handler = (IEvsarixCallbackUnityMessageHandler)Activator.CreateInstance(Reflection.getType(handlerClass));
			handler.HandleMessage(message, Callback);
		}

		public void RunOnMainThread(Action action)
		{
			lock (mainThreadActions) {
				mainThreadActions.Add(action);
			}
		}

		void Update()
		{
			Action[] actions;
			lock (mainThreadActions) {
				actions = mainThreadActions.ToArray();
				mainThreadActions.Clear();
			}
			foreach (Action action in actions) {
				action();
			}
		}
	}
}
