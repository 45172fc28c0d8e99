using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; }
        public SkinQuality quality { get; set; }
        public Mesh sharedMesh { get; set; }
    }
}
