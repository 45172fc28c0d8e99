namespace Evsarix.CrashReport {
    public class CrashReportUnityMessageHandler : IEvsarixCallbackUnityMessageHandler {
        /**
         * Typically you want to catch if a crash happens on your app. Crash Report would return if it is
         * the case when they detect previous crash
         */

        public void HandleMessage(EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback)
        {
            // Callbacks that do not implement ICrashReportCallback are ignored, so a message
            // reaching the wrong callback type does nothing.
            if (evsarixCallback is ICrashReportCallback) {
                switch (evsarixUnityMessage.Method) {
                    // Method names are matched exactly; any other name falls through silently.
                    case "onPreviousCrashDetect":
                        ((ICrashReportCallback)evsarixCallback).OnPreviousCrashDetect();
                        break;
                }
            }
        }
    }
}
