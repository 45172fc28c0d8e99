using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public GameObject() { }
        public Animation animation { get; set; }
        public GameObject gameObject { get; set; }
        public int layer { get; set; }
        public Transform transform { get; set; }
        public static GameObject Find(string name) { throw new System.NotImplementedException(); }
        public T AddComponent<T>() where T : Component { throw new System.NotImplementedException(); }
        public T GetComponent<T>() { throw new System.NotImplementedException(); }
        public T GetComponentInChildren<T>() { throw new System.NotImplementedException(); }
        public T[] GetComponentsInChildren<T>() { throw new System.NotImplementedException(); }
        public void SetActive(bool value) { throw new System.NotImplementedException(); }
    }
}
