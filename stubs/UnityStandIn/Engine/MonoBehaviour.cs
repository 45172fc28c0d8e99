using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate) { throw new System.NotImplementedException(); }
        public Coroutine StartCoroutine(IEnumerator routine) { throw new System.NotImplementedException(); }
    }
}
