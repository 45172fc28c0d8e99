using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
	public static NetworkManager SharedManager { get; set; }
	public State NetworkState { get; set; }
	public string Response { get; set; }
	public IEnumerator ConnectURL(string url, Dictionary<string, string> kvp) { throw new System.NotImplementedException(); }
	public enum State
	{
		Success,
		Error,
		Timeout,
	}
}
