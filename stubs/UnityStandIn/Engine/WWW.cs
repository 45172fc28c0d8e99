using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WWW
    {
        public WWW(string url) { }
        public AssetBundle assetBundle { get; set; }
        public byte[] bytes { get; set; }
        public string error { get; set; }
        public bool isDone { get; set; }
        public Texture2D texture { get; set; }
        public static WWW LoadFromCacheOrDownload(string url, int version) { throw new System.NotImplementedException(); }
        public void Dispose() { throw new System.NotImplementedException(); }
    }
}
