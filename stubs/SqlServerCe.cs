// Stand-in for System.Data.SqlServerCe (SQL Server CE), which does not run here: only the members
// that the class database calls, handing on to SQLite through Mono.Data.Sqlite.
namespace System.Data.SqlServerCe
{
	using System;
	using System.Globalization;
	using Mono.Data.Sqlite;

	public class SqlCeEngine
	{
		private string connectionString;

		public SqlCeEngine(string connectionString)
		{
			this.connectionString = connectionString;
		}

		// SQLite makes the file when it is first opened.
		public void CreateDatabase()
		{
			SqlCeConnection conn = new SqlCeConnection(this.connectionString);
			conn.Open();
			conn.Close();
		}
	}

	public class SqlCeConnection
	{
		internal SqliteConnection conn;

		// The handheld's paths use backslashes; SQLite opens the file by the host's path.
		public SqlCeConnection(string connectionString)
		{
			this.conn = new SqliteConnection(connectionString.Replace('\\', '/'));
		}

		public void Open()
		{
			this.conn.Open();
		}

		public void Close()
		{
			this.conn.Close();
		}
	}

	public class SqlCeCommand
	{
		private SqliteCommand command;

		public SqlCeCommand(string commandText, SqlCeConnection connection)
		{
			this.command = new SqliteCommand(commandText, connection.conn);
		}

		public SqlCeDataReader ExecuteReader()
		{
			return new SqlCeDataReader(this.command.ExecuteReader());
		}

		public int ExecuteNonQuery()
		{
			return this.command.ExecuteNonQuery();
		}
	}

	public class SqlCeDataReader
	{
		private SqliteDataReader reader;

		internal SqlCeDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool Read()
		{
			return this.reader.Read();
		}

		public string GetString(int i)
		{
			return this.reader.GetString(i);
		}

		// SQLite keeps a date as text; Trial writes it unpadded ('yyyy-M-d'), which SQLite's own
		// GetDateTime refuses.
		public DateTime GetDateTime(int i)
		{
			return DateTime.Parse(this.reader.GetString(i), CultureInfo.InvariantCulture);
		}

		public void Close()
		{
			this.reader.Close();
		}
	}
}
