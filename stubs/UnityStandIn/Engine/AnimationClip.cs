// Stand-in for Unity's UnityEngine.AnimationClip: a blank clip with a length.
using System;
using System.Text.Json;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		// Seconds; 0 when unknown.
		public float length { get; internal set; }

		// A .anim placeholder: empty or {"length": seconds}.
		internal static AnimationClip FromJson(string json)
		{
			AnimationClip clip = new AnimationClip();
			if (json.Trim().Length == 0) return clip;
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				JsonElement v;
				if (doc.RootElement.TryGetProperty("length", out v)) clip.length = v.GetSingle();
			}
			return clip;
		}
	}
}
