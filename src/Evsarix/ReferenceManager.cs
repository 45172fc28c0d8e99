/*
 * A single shared instance caches AndroidJavaClass handles by name and fetches the native object
 * manager through its static getInstance, then looks up Java objects by id through its getObject
 * method.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Evsarix {
	public class ReferenceManager {
		static ReferenceManager instance = new ReferenceManager();
		public static ReferenceManager INSTANCE {
			get{
				return instance;
			}
		}
		
		private Dictionary<string, AndroidJavaClass> classes = new Dictionary<string, AndroidJavaClass>();
		
		public ReferenceManager () {
		}
		
		public AndroidJavaClass GetAndroidJavaClass(string className){
			// Each class name is wrapped once; later calls reuse the cached handle.
			if(!classes.ContainsKey(className)){
				classes.Add(className, new AndroidJavaClass(className));
			}
			return classes[className];
		}
		
		private AndroidJavaObject nativeObjectManager;
		public AndroidJavaObject GetNativeObject(string objectId){
			return GetNativeObjectManager().Call<AndroidJavaObject>("getObject", new object[]{objectId});
		}
		
		private AndroidJavaObject GetNativeObjectManager(){
			// The manager is fetched on first use and kept for the life of this instance.
			if(nativeObjectManager == null){
				nativeObjectManager = new AndroidJavaClass(EvsarixConstant.AndroidObjectManagerClassName).CallStatic<AndroidJavaObject>("getInstance");
			}
			return nativeObjectManager;
		}
		
		
		public AndroidJavaObject CurrentActivity 
		{
			get{
				// Unlike the cached classes, the UnityPlayer class is wrapped anew on each read.
				AndroidJavaClass unityPlayerJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				return unityPlayerJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
	}
}
