/*
 * Turns a callback message from the bridge into a NewAppVersion and hands it to the callback. This
 * happens only when the callback implements IAppVersionCheckCallback; any other callback is
 * ignored without error. The handler reads the "newAppVersion" table from the message params, then
 * its objectId and isCriticalUpdate entries.
 */
using System.Collections;

namespace Evsarix.AppVersionCheck
{
    public class AppVersionCheckUnityMessageHandler : IEvsarixCallbackUnityMessageHandler
        {

                public void HandleMessage (EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback)
                {
                        if (evsarixCallback is IAppVersionCheckCallback) {
                                IAppVersionCheckCallback callback = evsarixCallback as IAppVersionCheckCallback;
                                Hashtable newAppVersionObj = evsarixUnityMessage.Params.OptTable ("newAppVersion", null);
                                string objectId = newAppVersionObj.OptString ("objectId", null);
                                bool isCriticalUpdate;
                                // OptBool yields null when the flag is missing, which lets a
                                // missing flag be told apart from false.
                                bool? nullableIsCriticalUpdate = newAppVersionObj.OptBool ("isCriticalUpdate", null);
                                // Only an explicit true marks the update critical; a null or false
                                // flag both give false.
                                if (nullableIsCriticalUpdate.HasValue && ((bool)nullableIsCriticalUpdate)) {
                                        isCriticalUpdate = true;
                                } else {
                                        isCriticalUpdate = false;
                                }
                                NewAppVersion newAppVersion = new NewAppVersion (objectId, isCriticalUpdate);
                                callback.OnNewVersionAvailable (newAppVersion);
                        }
                }
        }
}
