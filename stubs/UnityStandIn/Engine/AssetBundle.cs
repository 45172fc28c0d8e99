// Stand-in for Unity's UnityEngine.AssetBundle: a downloaded prefab placeholder as its main asset.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal AssetBundle(Object mainAsset) { this.mainAsset = mainAsset; }

		public Object mainAsset { get; private set; }

		// With true the loaded asset is destroyed as well.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && (object)mainAsset != null) PlayerLoop.DestroyNow(mainAsset);
			destroyed = true;
		}
	}
}
