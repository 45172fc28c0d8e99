using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Shader shader) { }
        public Color color { get; set; }
        public Texture mainTexture { get; set; }
        public Shader shader { get; set; }
        public Color GetColor(string propertyName) { throw new System.NotImplementedException(); }
        public Texture GetTexture(string propertyName) { throw new System.NotImplementedException(); }
        public void SetColor(string propertyName, Color color) { throw new System.NotImplementedException(); }
        public void SetTexture(string propertyName, Texture texture) { throw new System.NotImplementedException(); }
    }
}
