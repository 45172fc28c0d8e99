// Stand-in for the Unity engine's player loop: not Unity API. Only the host (the example and the
// tests) calls it, to run frames of the stand-in engine.
using System;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static float FrameTime = 1f / 30f;
        public static float Time { get; set; }
        public static float DeltaTime { get; set; }
        public static string ResourcesPath { get; set; }
        public static void Step(int frames = 1) { throw new NotImplementedException(); }
        public static void RunFor(float seconds) { throw new NotImplementedException(); }
        public static void Reset() { throw new NotImplementedException(); }
    }
}
