using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector4
    {
        public float w;
        public float x;
        public float y;
        public float z;
        public static Vector4 zero { get; set; }
    }
}
