// Stand-in for Unity's UnityEngine.AudioSource: records every clip it plays (nothing is heard).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		// Host side: the names of the clips played, in order.
		public static readonly List<string> Played = new List<string>();

		[NonSerialized] float playEnd = -1f;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }

		// A clip counts as playing for one second, or from then on when it loops.
		public bool isPlaying { get { return playEnd >= 0f && (loop || PlayerLoop.Time < playEnd); } }

		public void Play()
		{
			if ((object)clip == null) return;
			Played.Add(clip.name);
			playEnd = PlayerLoop.Time + 1f;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if ((object)clip != null) Played.Add(clip.name);
		}
	}
}
