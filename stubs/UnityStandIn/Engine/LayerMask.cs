using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public static implicit operator LayerMask(int intVal) { throw new System.NotImplementedException(); }
    }
}
