using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	public static SceneManager SharedManager { get; set; }
	public bool IsLoading() { throw new System.NotImplementedException(); }
	public void LoadScene(Scenes scene, bool flag) { throw new System.NotImplementedException(); }
}
