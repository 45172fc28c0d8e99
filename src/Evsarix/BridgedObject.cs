/*
 * Base for C# objects that stand for an Android object by id. When the object is collected, its
 * finalizer queues a releaseObject call for that id on the Android object manager.
 */
namespace Evsarix
{
	public abstract class BridgedObject {
		public BridgedObject (string objectId)
		{
			this.ObjectId = objectId;
		}

		public string ObjectId {get; private set;}
		
		~BridgedObject(){
			// Finalizers run on the garbage collector's finalizer thread, so the Java call is
			// handed to the main thread; the lambda keeps this and reads ObjectId when it runs.
			EvsarixGameObject.CurrentInstance.RunOnMainThread(() => {
				UnityEngine.AndroidJavaClass ajClass = new UnityEngine.AndroidJavaClass(EvsarixConstant.AndroidObjectManagerClassName);
				UnityEngine.AndroidJavaObject objManager = ajClass.CallStatic<UnityEngine.AndroidJavaObject>("getInstance");
				objManager.Call ("releaseObject", this.ObjectId);
			});
		}
	}
}
