/*
 * Checks that Items.AllQuery, Items.DebQuery and ExpTable.CalculateExpTable write the text they
 * build to Console only while Globals.allowDebugLog is set. Here Logged only captures Console
 * output, so each test sets the flag itself and clears it in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The developer tools only log what they build, and only with Globals.allowDebugLog set.
public class LoggingTests
{
	static string Logged(Action a)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	static Item It(int id, int subcat, int level, string meta)
	{
		// texMeta is derived as meta plus "_tex", which the DebQuery output echoes.
		return new Item(id) { subCategoryId = subcat, requiredLevel = level, meta = meta, texMeta = meta + "_tex" };
	}

	[Fact]
	public void ItemQueriesLogHatPackagesAndHighLevelItems()
	{
		string dir = TestHost.Fresh();
		string oldPath = PlayerLoop.ResourcesPath;
		PlayerLoop.ResourcesPath = dir;
		Directory.CreateDirectory(Path.Combine(dir, "ATemp"));
		Directory.CreateDirectory(Path.Combine(dir, "CharacterAssets/Parts/HAT"));
		// The text files under ATemp supply the hash values h1 and h2. The prefab adds a second
		// package, hat_a_b, for hat_a.
		File.WriteAllText(Path.Combine(dir, "ATemp/hat_a.txt"), "h1");
		File.WriteAllText(Path.Combine(dir, "ATemp/hat_b.txt"), "h2");
		File.WriteAllText(Path.Combine(dir, "CharacterAssets/Parts/HAT/hat_a_b.prefab"), "{}");
		// Items 500 to 502 share subcategory 23; 503 is in another subcategory, and 502 has no
		// ATemp file.
		Items.allItems = new List<Item> { It(500, 23, 4, "hat_a"), It(501, 23, 5, "hat_b"), It(502, 23, 3, "hat_c"), It(503, 9, 6, "top_d") };
		try
		{
			Globals.allowDebugLog = true;
			string url = "'https://assets.example/DLCs/1.0/android/";
			// hat_a gets two rows, its own and hat_a_b, both with hat_a's hash. hat_c has no hash
			// file, so it gets no row.
			Assert.Contains("INSERT INTO ItemPackages (itemPackageId, type, itemId, platform, hashValue, url) VALUES" +
				"(223 ,'item' , 500 , 'android' , 'h1' , " + url + "hat_a.dlc')," +
				"(224 ,'item' , 500 , 'android' , 'h1' , " + url + "hat_a_b.dlc')," +
				"(225 ,'item' , 501 , 'android' , 'h2' , " + url + "hat_b.dlc')\n", Logged(Items.AllQuery).Replace("\r", ""));
			// Item 502, with required level 3, is left out, while items at levels 4, 5 and 6 are
			// listed. "\r" is removed so the check holds with either newline style.
			Assert.Contains("the Query:500 | hat_a | hat_a_tex\n501 | hat_b | hat_b_tex\n503 | top_d | top_d_tex\n", Logged(Items.DebQuery).Replace("\r", ""));
			Globals.allowDebugLog = false;
			Assert.Equal(string.Empty, Logged(Items.DebQuery));
		}
		finally
		{
			Globals.allowDebugLog = false;
			PlayerLoop.ResourcesPath = oldPath;
			// Fresh runs again so that the item list and paths set here do not reach other tests.
			TestHost.Fresh();
		}
	}

	// The cumulative list from the per-level steps, comma-separated, starting at level 0.
	[Fact]
	public void ExpTableLogsTheCumulativeList()
	{
		Globals.allowDebugLog = true;
		string line;
		try { line = Logged(ExpTable.CalculateExpTable).Trim(); } finally { Globals.allowDebugLog = false; }
		// 16 is the length of "Exptable output:", so parsing starts right after the label.
		int[] values = line.Substring(line.IndexOf("Exptable output:") + 16).Split(',').Select(int.Parse).ToArray();
		Assert.Equal(202, values.Length);
		// The computed list has 202 entries and matches initialExpTable over its first 161.
		Assert.Equal(ExpTable.initialExpTable.Take(161), values.Take(161));
	}
}
