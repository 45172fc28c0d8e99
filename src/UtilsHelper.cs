/*
 * Calls static methods on an Android Java bridge class, creating a new AndroidJavaClass handle on
 * every call, to get a storage path, scan a file, start an unzip that reports to a named callback
 * object, and read the device language. The language code is mapped to a LanguageCode, defaulting
 * to EN. One helper computes an NGUI-space size from an aspect ratio instead.
 */
using UnityEngine;

public class UtilsHelper {

	public const string UtilsBridgeClass = "evsarix.unity.androidbridge.utils.UtilsBridge";

	public static string GetWriteableDirectory ()
	{
		AndroidJavaClass utilsBridge = new AndroidJavaClass (UtilsBridgeClass);
		return utilsBridge.CallStatic<string>("getExternalStoragePath");
	}

	public static void RefreshDirectoryWithFileName(string fileName)
	{
		AndroidJavaClass utilsBridge = new AndroidJavaClass(UtilsBridgeClass);
		utilsBridge.CallStatic("scanImages", fileName);
	}

	public static void UnzipFile(string zipFile, string location, string callbackObj)
	{
		AndroidJavaClass utilsBridge = new AndroidJavaClass(UtilsBridgeClass);
		utilsBridge.CallStatic("UnzipFile", zipFile, location, callbackObj);
	}

	public static LanguageCode GetDeviceLanguage()
	{
		AndroidJavaClass utilsBridge = new AndroidJavaClass(UtilsBridgeClass);
		string lang = utilsBridge.CallStatic<string>("getDeviceLanguage");					

		Log.Debug("Device Language is: "+lang);
		lang = lang.ToLowerInvariant();

		// Matching is case-insensitive after lowercasing: "ch" and "zh-hans" give CN, while bare
		// "zh" and "zh-hant" give ZH. Any unlisted code, such as "ru", gives EN.
		if(lang.Equals("ch") || lang.Equals("zh-hans")){
			return LanguageCode.CN;
		}else if(lang.Equals("zh") || lang.Equals("zh-hant")){
			return LanguageCode.ZH;
		}else if(lang.Equals("ja")){
			return LanguageCode.JA;
		}else if(lang.Equals("ko")){
			return LanguageCode.KO;
		}else if(lang.Equals("it")){
			return LanguageCode.IT;
		}else if(lang.Equals("fr")){
			return LanguageCode.FR;
		}else if(lang.Equals("pt")){
			return LanguageCode.PT;
		}else if(lang.Equals("de")){
			return LanguageCode.DE;
		}else if(lang.Equals("es")){
			return LanguageCode.ES;
		}else{
			return LanguageCode.EN;
		}				
	}

	public static Vector2 GetNGUIAspectRatioFromAspectRatio(Vector2 aspectRatio)
	{
		// Stays (0,0) when no object named "UI Root (2D)" exists.
		Vector2 result = new Vector2(0,0);
		GameObject aspectRatioAdjustmentGObj = GameObject.Find("UI Root (2D)");
		if(aspectRatioAdjustmentGObj!=null){
			AspectRatioAdjustment aspectRatioAdjustment = aspectRatioAdjustmentGObj.GetComponent<AspectRatioAdjustment> ();
			float width = aspectRatioAdjustment.manualWidth;
			float scaleRatio=aspectRatio.x/aspectRatio.y;
			// Keeps the ratio at the fixed width: aspect (16,9) with manualWidth 1280 gives height
			// 720.
			float height = width/scaleRatio;
			result = new Vector2(width, height);
		}
		return result;
	}
}
