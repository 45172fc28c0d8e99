using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public Vector2(float x, float y) { }
        public float x;
        public float y;
    }
}
