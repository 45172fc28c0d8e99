using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public Object mainAsset { get; set; }
        public void Unload(bool unloadAllLoadedObjects) { throw new System.NotImplementedException(); }
    }
}
