using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public Vector3 size { get; set; }
    }
}
