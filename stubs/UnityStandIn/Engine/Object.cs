using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public static void Destroy(Object obj) { throw new System.NotImplementedException(); }
        public static void DontDestroyOnLoad(Object target) { throw new System.NotImplementedException(); }
        public static Object Instantiate(Object original) { throw new System.NotImplementedException(); }
        public static bool operator ==(Object x, Object y) { throw new System.NotImplementedException(); }
        public static bool operator !=(Object x, Object y) { throw new System.NotImplementedException(); }
    }
}
