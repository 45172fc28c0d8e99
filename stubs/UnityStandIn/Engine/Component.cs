using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public Animation animation { get; set; }
        public GameObject gameObject { get; set; }
        public Transform transform { get; set; }
        public Component GetComponent(Type type) { throw new System.NotImplementedException(); }
        public T GetComponent<T>() { throw new System.NotImplementedException(); }
        public T GetComponentInChildren<T>() { throw new System.NotImplementedException(); }
        public T[] GetComponentsInChildren<T>() { throw new System.NotImplementedException(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { throw new System.NotImplementedException(); }
    }
}
