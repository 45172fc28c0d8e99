/*
 * Unity component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class VotingClosetScene : MonoBehaviour {

	void Start () {

	}
	
	void Update () {

	}
}
