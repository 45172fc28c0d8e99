using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public int childCount { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; }
        public Transform parent { get; set; }
        public Vector3 position { get; set; }
        public Transform Find(string name) { throw new System.NotImplementedException(); }
        public Transform FindChild(string name) { throw new System.NotImplementedException(); }
        public Transform GetChild(int index) { throw new System.NotImplementedException(); }
        public void RotateAroundLocal(Vector3 axis, float angle) { throw new System.NotImplementedException(); }
    }
}
