using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DatabaseManager : MonoBehaviour
{
	public SQLiteDB db;
	public static DatabaseManager SharedManager { get; set; }
	public bool IsInitialized { get; set; }
	public void UpdateOrInsert(string selectQuery, List<string> updateQueries, List<string> insertQueries) { throw new System.NotImplementedException(); }
}
