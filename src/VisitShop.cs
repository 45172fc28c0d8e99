/*
 * Static holder that Visit sets with a Shop and originating scene.
 */
using UnityEngine;

public class VisitShop : MonoBehaviour {

	public static Shop shop;

	public static string fromScene="TITLE";
	
	public static void Visit(Shop s, string fmScene){
		shop = s;
		fromScene = fmScene;
	}
}
