using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; set; }
        public static string persistentDataPath { get; set; }
    }
}
