using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Talks to the game's server, kept across scenes: ConnectURL posts the fields as a form (none: a GET),
/// then holds the answer in Response and NetworkState.
/// </summary>
public class NetworkManager : MonoBehaviour
{
	public static NetworkManager SharedManager { get; set; }
	public State NetworkState { get; set; }
	public string Response { get; set; }

	void Awake()
	{
		if (SharedManager == null)
		{
			SharedManager = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public IEnumerator ConnectURL(string url, Dictionary<string, string> kvp)
	{
		WWWForm form = null;
		if (kvp != null && kvp.Count > 0)
		{
			form = new WWWForm();
			foreach (KeyValuePair<string, string> field in kvp)
				form.AddField(field.Key, field.Value);
		}
		WWW www = new WWW(url, form);
		yield return www;
		Response = www.text;
		NetworkState = www.error == null ? State.Success : State.Error;
	}

	public enum State
	{
		Success,
		Error,
	}
}
