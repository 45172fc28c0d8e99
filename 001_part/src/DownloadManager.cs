using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DownloadManager : MonoBehaviour
{
	public bool haveDLC;
	public bool isDownloading;
	public static DownloadManager SharedManager { get; set; }
	public void AskForDLCProgress(bool a, int b, int c) { throw new System.NotImplementedException(); }
	public void AskForDLCUpgrade(bool a, int b, int c, int d, bool e) { throw new System.NotImplementedException(); }
	public void AskForDLCUpgrade(bool a, int b, int c) { throw new System.NotImplementedException(); }
	public IEnumerator CheckDLC(bool a, int b, int c, Action<bool> result) { throw new System.NotImplementedException(); }
}
