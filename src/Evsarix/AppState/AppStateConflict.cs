/*
 * Holds one conflicting saved state reported from the Android side: the device name, whether data
 * exists, the last modification time and the data table. The caller resolves the conflict by
 * calling back into a Java bridge class. Restore and Replace each look up the same bridge class
 * through ReferenceManager and call a static method with only ObjectId, so the Java side finds the
 * conflict by that id alone.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.AppState
{
        public class AppStateConflict : BridgedObject
        {
                private const string AppStateConflictBridgeClass = "evsarix.unity.androidbridge.appstate.AppStateBridge$AppStateConflict";
                public AppStateConflict(string objectId, string deviceName, bool? hasData, DateTime lastModified, Hashtable data) :base(objectId)
                {
                        DeviceName = deviceName;
                        // HasData is a nullable bool and may stay null.
                        HasData = hasData;
                        LastModified = lastModified;
                        Data = data;
                }

                public string DeviceName { get; private set; }

                public bool? HasData { get; private set; }

                public DateTime LastModified { get; private set; }

                public Hashtable Data { get; private set; }

                /// <summary>
                /// Only the Java method name differs between Restore and Replace; both send the
                /// same ObjectId argument.
                /// </summary>
                public void Restore()
                {
                        AndroidJavaClass javaClass = ReferenceManager.INSTANCE.GetAndroidJavaClass(AppStateConflictBridgeClass);
                        javaClass.CallStatic("restore", ObjectId);
                }

                public void Replace()
                {
                    AndroidJavaClass javaClass = ReferenceManager.INSTANCE.GetAndroidJavaClass(AppStateConflictBridgeClass);
                    javaClass.CallStatic ("replace", ObjectId);
                }

                public override string ToString ()
                {
                    return string.Format ("[AppStateConflict: DeviceName={0}, HasData={1}, LastModified={2}, Data={3}]", DeviceName, HasData, LastModified, Data);
                }
        }
}
