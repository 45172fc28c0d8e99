using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
        public void Apply() { throw new System.NotImplementedException(); }
        public byte[] EncodeToPNG() { throw new System.NotImplementedException(); }
        public void ReadPixels(Rect source, int destX, int destY) { throw new System.NotImplementedException(); }
    }
}
