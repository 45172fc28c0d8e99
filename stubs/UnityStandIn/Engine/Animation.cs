using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get; set; }
        public bool playAutomatically { get; set; }
        public WrapMode wrapMode { get; set; }
        public void AddClip(AnimationClip clip, string newName) { throw new System.NotImplementedException(); }
        public void CrossFade(string animation, float fadeLength) { throw new System.NotImplementedException(); }
        public AnimationClip GetClip(string name) { throw new System.NotImplementedException(); }
        public bool Play(string animation) { throw new System.NotImplementedException(); }
        public void Stop() { throw new System.NotImplementedException(); }
    }
}
