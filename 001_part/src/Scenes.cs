using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum Scenes
{
	BOYFRIEND,
	BOYFRIENDMAP,
	CLOSET,
	FRIENDSHOME,
	HOME,
	INITDB,
	JOB,
	MINIGAME,
	MINIGAMECLOTHMATCH,
	MINIGAMECOINDROP,
	NONE,
	PHOTOSHOT,
	SHOP,
	STREET,
	TITLE,
}
