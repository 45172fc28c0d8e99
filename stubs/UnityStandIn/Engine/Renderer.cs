// Stand-in for Unity's UnityEngine.Renderer: the renderer's materials, with Unity's shared/instance semantics.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		[NonSerialized] bool instanced;

		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }

		// The renderer's own copies of its materials, made on first use; a new array each time.
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					for (int i = 0; i < mats.Length; i++)
						if ((object)mats[i] != null)
						{
							Material m = (Material)mats[i].Copy();
							m.name = mats[i].name + " (Instance)";
							mats[i] = m;
						}
					instanced = true;
				}
				return (Material[])mats.Clone();
			}
			set { mats = value == null ? new Material[0] : (Material[])value.Clone(); instanced = true; }
		}

		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { materials = new Material[] { value }; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])mats.Clone(); }
			set { mats = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
		}
	}
}
