using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameID
{
	public GameID(string gameId) { }
	public string ID { get; set; }
	public int toInt() { throw new System.NotImplementedException(); }
}
