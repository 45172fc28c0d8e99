// Stand-in for SQLiteKit's SQLiteQuery: one SQL statement on a SQLiteDB, run by Microsoft.Data.Sqlite.
// Parameters are named: write @name in the SQL and call Bind("@name", value) (or Bind("name", value))
// before the first Step. Step runs the statement on its first call (INSERT/UPDATE/CREATE/BEGIN/COMMIT
// are done then and give false) and moves to the next row; it gives false when there is none.
// GetInteger/GetString read a column of the current row by name: NULL reads as 0 and null.
// A SQL error throws SqliteException from Step. Release frees the statement.
using System;
using Microsoft.Data.Sqlite;

public class SQLiteQuery
{
    SqliteCommand command;
    SqliteDataReader reader;

    public SQLiteQuery(SQLiteDB db, string query)
    {
        command = db.connection.CreateCommand();
        command.CommandText = query;
    }

    public void Bind(string name, object value)
    {
        command.Parameters.AddWithValue(name, value ?? DBNull.Value);
    }

    public bool Step()
    {
        if (reader == null)
            reader = command.ExecuteReader();
        return reader.Read();
    }

    public int GetInteger(string field)
    {
        int i = reader.GetOrdinal(field);
        return reader.IsDBNull(i) ? 0 : (int)reader.GetInt64(i);
    }

    public string GetString(string field)
    {
        int i = reader.GetOrdinal(field);
        return reader.IsDBNull(i) ? null : reader.GetString(i);
    }

    public void Release()
    {
        if (reader != null)
            reader.Dispose();
        command.Dispose();
        reader = null;
    }
}
