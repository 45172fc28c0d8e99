/*
 * Exception for app-state errors that only passes its message on to EvsarixException.
 */
using UnityEngine;

namespace Evsarix.AppState
{
        public class AppStateException : EvsarixException
        {
                public AppStateException(string msg)
                        :base(msg)
                {
                }
        }
}
