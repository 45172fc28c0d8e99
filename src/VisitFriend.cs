/*
 * Static holder that Visit sets with a Player and originating scene.
 */
using UnityEngine;

public class VisitFriend {
	public static Player friend;

	public static string fromScene="TITLE";

	public static void Visit(Player f, string fmScene){
		friend = f;
		fromScene = fmScene;
	}
}
