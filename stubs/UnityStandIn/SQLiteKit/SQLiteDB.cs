// Stand-in for SQLiteKit's SQLiteDB: one open SQLite connection (Microsoft.Data.Sqlite) to a file.
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
    internal SqliteConnection connection;

    // Opens (creating it if missing) the database file at path; the folder must exist.
    public void Open(string path)
    {
        Close();
        connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
        connection.Open();
    }

    public void Close()
    {
        if (connection == null)
            return;
        connection.Dispose();
        connection = null;
    }
}
