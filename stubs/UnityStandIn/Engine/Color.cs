using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Color
    {
        public Color(float r, float g, float b, float a) { }
        public float a;
        public static Color white { get; set; }
    }
}
