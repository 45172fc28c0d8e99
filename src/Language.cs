using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's strings: Resources/Language/&lt;Globals.langCode&gt;.txt holds "key=value" lines (EN when the
/// language has no file). A missing key gives the key itself.
/// </summary>
public class Language
{
	static Dictionary<string, string> strings;
	static LanguageCode loadedCode;

	public static string Get(string key)
	{
		if (strings == null || loadedCode != Globals.langCode)
			Load();
		string value;
		return strings.TryGetValue(key, out value) ? value : key;
	}

	static void Load()
	{
		loadedCode = Globals.langCode;
		strings = new Dictionary<string, string>();
		TextAsset file = Resources.Load("Language/" + loadedCode) as TextAsset;
		if (file == null)
			file = Resources.Load("Language/" + LanguageCode.EN) as TextAsset;
		if (file == null)
			return;
		foreach (string line in file.text.Split('\n'))
		{
			int i = line.IndexOf('=');
			if (i > 0)
				strings[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
		}
	}
}
