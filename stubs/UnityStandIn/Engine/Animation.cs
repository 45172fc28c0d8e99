// Stand-in for Unity's UnityEngine.Animation: clips by name; a played clip is playing for its length.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		List<string> names = new List<string>();
		List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] string playing;
		[NonSerialized] float playEnd;

		// Playing until the clip's length (one second when unknown) has passed, or until Stop when it loops.
		public bool isPlaying { get { return playing != null && (wrapMode == WrapMode.Loop || PlayerLoop.Time < playEnd); } }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			if ((object)clip == null) { Debug.LogError("AddClip: clip is null"); return; }
			int i = names.IndexOf(newName);
			if (i >= 0) clips[i] = clip;
			else { names.Add(newName); clips.Add(clip); }
		}

		public AnimationClip GetClip(string name)
		{
			int i = names.IndexOf(name);
			return i >= 0 ? clips[i] : null;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public bool Play(string animation)
		{
			AnimationClip clip = GetClip(animation);
			if ((object)clip == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = animation;
			playEnd = PlayerLoop.Time + (clip.length > 0f ? clip.length : 1f);
			return true;
		}

		public void Stop() { playing = null; }
	}
}
