/*
 * Static holder that Visit fills in one call with a boyfriend, originating scene, location and
 * flag.
 */
using UnityEngine;

public class VisitBoyfriend {
	public static Boyfriend boyfriend;
	public static string fromScene="TITLE";
	public static int location=1;
	public static bool isSexy;

	public static void Visit(Boyfriend f, string fmScene, int fmLocation, bool pSexy){
		boyfriend = f;
		fromScene = fmScene;
		location = fmLocation;
		isSexy = pSexy;
	}
}
