using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's database, kept across scenes: &lt;persistentDataPath&gt;/&lt;databaseName&gt;.db, its tables
/// created on the first run from Resources/Database/schema.txt.
/// </summary>
public class DatabaseManager : MonoBehaviour
{
	public string databaseName = "game";
	public SQLiteDB db;

	static DatabaseManager instance;

	public static DatabaseManager SharedManager
	{
		get { return instance; }
	}

	public bool IsInitialized { get; private set; }

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Opens the database; when it holds no table yet, creates the schema and returns true (the
	/// first run, which the caller seeds).
	/// </summary>
	public bool Open()
	{
		db = new SQLiteDB();
		db.Open(Application.persistentDataPath + "/" + databaseName + ".db");
		SQLiteQuery q = new SQLiteQuery(db, "SELECT name FROM sqlite_master WHERE type = 'table'");
		bool hasTables = q.Step();
		q.Release();
		if (!hasTables)
		{
			TextAsset schema = (TextAsset)Resources.Load("Database/schema");
			foreach (string statement in schema.text.Split(';'))
			{
				if (statement.Trim().Length > 0)
					Execute(statement);
			}
		}
		IsInitialized = true;
		return !hasTables;
	}

	/// <summary>
	/// Runs one statement; the values are bound in order to @p0, @p1, ...
	/// </summary>
	public void Execute(string sql, params object[] values)
	{
		SQLiteQuery q = new SQLiteQuery(db, sql);
		for (int i = 0; i < values.Length; i++)
			q.Bind("@p" + i, values[i]);
		q.Step();
		q.Release();
	}

	/// <summary>
	/// Runs the updates when the select finds a row, else the inserts.
	/// </summary>
	public void UpdateOrInsert(string selectQuery, List<string> updateQueries, List<string> insertQueries)
	{
		SQLiteQuery q = new SQLiteQuery(db, selectQuery);
		bool found = q.Step();
		q.Release();
		foreach (string statement in found ? updateQueries : insertQueries)
			Execute(statement);
	}
}
