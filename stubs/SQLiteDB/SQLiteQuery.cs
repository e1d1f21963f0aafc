// Stand-in for the SQLiteDB plug-in's query: runs the SQL through Microsoft.Data.Sqlite and reads columns by name.
using Microsoft.Data.Sqlite;

public class SQLiteQuery
{
	SqliteDataReader reader;

	public SQLiteQuery(SQLiteDB db, string query)
	{
		SqliteCommand command = db.connection.CreateCommand();
		command.CommandText = query;
		reader = command.ExecuteReader();
	}

	public bool Step()
	{
		return reader.Read();
	}

	public string GetString(string field)
	{
		return reader.GetString(reader.GetOrdinal(field));
	}

	public int GetInteger(string field)
	{
		return reader.GetInt32(reader.GetOrdinal(field));
	}
}
