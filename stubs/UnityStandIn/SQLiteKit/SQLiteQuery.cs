using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SQLiteQuery
{
    public SQLiteQuery(SQLiteDB db, string query) { }
    public int GetInteger(string field) { throw new System.NotImplementedException(); }
    public string GetString(string field) { throw new System.NotImplementedException(); }
    public void Release() { throw new System.NotImplementedException(); }
    public bool Step() { throw new System.NotImplementedException(); }
}
