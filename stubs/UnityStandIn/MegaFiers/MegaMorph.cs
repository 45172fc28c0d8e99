// Stand-in for MegaFiers' MegaMorph modifier: hands out one morph channel per name; no mesh is deformed.
using System.Collections.Generic;
using UnityEngine;

public class MegaMorph : MonoBehaviour
{
    Dictionary<string, MegaMorphChan> channels = new Dictionary<string, MegaMorphChan>();

    public MegaMorphChan GetChannel(string name)
    {
        MegaMorphChan chan;
        if (!channels.TryGetValue(name, out chan))
        {
            chan = new MegaMorphChan();
            channels[name] = chan;
        }
        return chan;
    }
}
