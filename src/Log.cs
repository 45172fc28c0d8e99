/*
 * Wraps Unity's console logging so that each call writes only when Globals.allowDebugLog is true.
 * When the flag is false, every call does nothing. Each level has an overload with a context
 * object and one without.
 */
using System;
using UnityEngine;

public sealed class Log {  
    public static void Debug(object message) {
        if (Globals.allowDebugLog) {
            UnityEngine.Debug.Log(message);
        }    
    }      
    
    /// <summary>
    /// This overload and the Warning overload with a context write only the message. The Exception
    /// and Error overloads pass the context on to Unity.
    /// </summary>
    public static void Debug(object message, UnityEngine.Object context) {
        if (Globals.allowDebugLog) {
            UnityEngine.Debug.Log(message);
        }
    }  
  
    public static void Warning(object message) {
        if (Globals.allowDebugLog) {
            UnityEngine.Debug.LogWarning(message);
        }
    }      
    
    public static void Warning(object message, UnityEngine.Object context) {
        if (Globals.allowDebugLog) {
            UnityEngine.Debug.LogWarning(message);
        }
    }        

    public static void Exception(System.Exception exception) {
        if (Globals.allowDebugLog) {
            UnityEngine.Debug.LogException(exception);
        }
    }      
    
    public static void Exception(System.Exception exception, UnityEngine.Object context) {
        if (Globals.allowDebugLog) {
            UnityEngine.Debug.LogException(exception, context);
        }
    }   
    
    public static void Error(object message) {
        if (Globals.allowDebugLog) {
            UnityEngine.Debug.LogError(message);
        }
    }      
    
    public static void Error(object message, UnityEngine.Object context) {
        if (Globals.allowDebugLog) {
            UnityEngine.Debug.LogError(message, context);
        }
    }          
}
