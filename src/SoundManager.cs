using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the music and the sound effects, kept across scenes: clips are Resources/Sounds/&lt;name&gt;.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager SharedManager { get; set; }
	AudioSource music;
	AudioSource sfx;

	void Awake()
	{
		SharedManager = this;
		DontDestroyOnLoad(gameObject);
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
		sfx = gameObject.AddComponent<AudioSource>();
	}

	public void ChangeMusic(string name)
	{
		music.clip = Resources.Load("Sounds/" + name) as AudioClip;
		music.Play();
	}

	public void PlaySFX(string name)
	{
		sfx.PlayOneShot(Resources.Load("Sounds/" + name) as AudioClip);
	}
}
