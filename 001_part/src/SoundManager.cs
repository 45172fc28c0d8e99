using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager SharedManager { get; set; }
	public void ChangeMusic(string name) { throw new System.NotImplementedException(); }
	public void PlaySFX(string name) { throw new System.NotImplementedException(); }
}
