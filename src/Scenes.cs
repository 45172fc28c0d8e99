using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each value is the scene's build index; NONE is no scene.
/// </summary>
public enum Scenes
{
	NONE = -1,
	INITDB = 0,
	TITLE,
	STREET,
	HOME,
	CLOSET,
	PHOTOSHOT,
	FRIENDSHOME,
	BOYFRIEND,
	BOYFRIENDMAP,
	JOB,
	SHOP,
	MINIGAME,
	MINIGAMECLOTHMATCH,
	MINIGAMECOINDROP,
}
