using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { throw new System.NotImplementedException(); }
        public static float InverseLerp(float from, float to, float value) { throw new System.NotImplementedException(); }
        public static float Lerp(float from, float to, float t) { throw new System.NotImplementedException(); }
        public static float Max(float a, float b) { throw new System.NotImplementedException(); }
        public static float Min(float a, float b) { throw new System.NotImplementedException(); }
        public static int Min(int a, int b) { throw new System.NotImplementedException(); }
    }
}
