using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public Vector3(float x, float y, float z) { }
        public float x;
        public float y;
        public float z;
        public static Vector3 one { get; set; }
        public static Vector3 up { get; set; }
        public static Vector3 zero { get; set; }
        public static Vector3 Lerp(Vector3 from, Vector3 to, float t) { throw new System.NotImplementedException(); }
    }
}
