/*
 * Generate instantiates a character prefab chosen by rand, names it and attaches a
 * CharacterManager. For the first two kinds it also builds the character from the main player and
 * copies a reference object's placement. It then advances the reference slot and shows the running
 * total in the cCount label.
 */
using UnityEngine;

public class CharacterStressTest : MonoBehaviour
{
	private int loop = 1;
	private int chars = 0;

	void Start ()
	{
	}
	
	void Update ()
	{
	}

	void Generate ()
	{
		int rand = UnityEngine.Random.Range (4, 5);

		if (rand == 1) {
			GameObject obj = (GameObject) Instantiate(Resources.Load("CharacterAssets/FEMALE"));
			obj.name = "FEMALE";
			obj.AddComponent<CharacterManager>();
			obj.GetComponent<CharacterManager>().GenerateCharacter(Globals.mainPlayer);
			obj.GetComponent<CharacterManager>().SetPRSbyReference(GameObject.Find("CharacterReference"+(loop+1)));
		}
		if (rand == 2) {
			GameObject obj = (GameObject) Instantiate(Resources.Load("CharacterAssets/MALE"));
			obj.name = "MALE";
			obj.AddComponent<CharacterManager>();
			obj.GetComponent<CharacterManager>().GenerateCharacter(Globals.mainPlayer);
			obj.GetComponent<CharacterManager>().SetPRSbyReference(GameObject.Find("CharacterReference"+(loop+1)));
		}

		if (rand == 3) {
			GameObject obj = (GameObject) Instantiate(Resources.Load("CharacterAssets/THIRD"));
			obj.name = "THIRD";
			obj.AddComponent<CharacterManager>();
		}
		
		if (rand == 4) {
		}

		if (rand == 6) {
			return;
		}

		// loop cycles 1, 2, 3, 0, so the reference read is CharacterReference2, 3, 4, then 1 in
		// turn.
		loop = (loop + 1) % 4;
		chars++;

		GameObject.Find ("cCount").GetComponent<UILabel> ().text = "Characters: " + chars;
	}
}
