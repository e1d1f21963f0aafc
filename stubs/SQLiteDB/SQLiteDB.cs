// Stand-in for the SQLiteDB plug-in's database: opens the data file through Microsoft.Data.Sqlite.
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
	public SqliteConnection connection;

	public void Open(string path)
	{
		connection = new SqliteConnection("Data Source=" + path + ";Mode=ReadOnly");
		connection.Open();
	}

	public void Key(string key)
	{
		SqliteCommand command = connection.CreateCommand();
		command.CommandText = "PRAGMA key = '" + key.Replace("'", "''") + "'";
		command.ExecuteNonQuery();
	}

	public void Close()
	{
		connection.Close();
		connection = null;
	}
}
