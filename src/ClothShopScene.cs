/*
 * Spawns the FEMALE prefab when the scene starts and attaches a CharacterManager. It waits for
 * that manager to finish building Globals.mainPlayer's character, and only then copies position,
 * rotation and scale from the CharacterReference object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClothShopScene : MonoBehaviour
{
	GameObject newCharacter;
	// Use this for initialization
	private IEnumerator Start ()
	{
		newCharacter = (GameObject)Instantiate (Resources.Load ("CharacterAssets/FEMALE"));
		newCharacter.name = "FEMALE";
		newCharacter.AddComponent<CharacterManager>();
		yield return StartCoroutine(newCharacter.GetComponent<CharacterManager>().EnumGenerateCharacter(Globals.mainPlayer));
		newCharacter.GetComponent<CharacterManager>().SetPRSbyReference(GameObject.Find("CharacterReference"));
	}

	IEnumerator testChange()
	{
		yield return new WaitForSeconds(2f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
