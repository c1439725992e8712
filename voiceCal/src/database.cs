namespace voiceCal
{
	using System.Data.SqlServerCe;
	using System.IO;

	/// <summary>
	/// The program's data file, in the folder that Trial creates. openConn opens the connection
	/// that executeQuery and executeUpdate run on until closeConn.
	/// </summary>
	public class database
	{
		private const string dbFile = @"\Windows\VOICE-CAL\voiceCal.sdf";
		private SqlCeConnection conn;

		/// <summary>
		/// Makes the data file with its tables and first settings, only when it is not there yet:
		/// 1 the wallet password, 2 Show Private, 8 the trial's expiry date (1990-01-01 until the
		/// first start), 9 the full-version flag.
		/// </summary>
		public void createDB()
		{
			if (File.Exists(dbFile))
				return;

			new SqlCeEngine("Data Source=" + dbFile).CreateDatabase();

			this.openConn();
			this.executeUpdate("CREATE TABLE Settings (id int PRIMARY KEY, setField nvarchar(100), expDate datetime)");
			this.executeUpdate("INSERT INTO Settings (id, setField) VALUES (1, 'voicecal')");
			this.executeUpdate("INSERT INTO Settings (id, setField) VALUES (2, 'N')");
			this.executeUpdate("INSERT INTO Settings (id, expDate) VALUES (8, '1990-01-01')");
			this.executeUpdate("INSERT INTO Settings (id, setField) VALUES (9, 'N')");
			this.executeUpdate("CREATE TABLE Appointments (apptDate datetime, subject nvarchar(100), private nchar(1))");
			this.executeUpdate("CREATE TABLE Notes (title nvarchar(100), private nchar(1))");
			this.executeUpdate("CREATE TABLE Records (fileName nvarchar(100), private nchar(1))");
			this.executeUpdate("CREATE TABLE Tasks (subject nvarchar(100), private nchar(1))");
			this.executeUpdate("CREATE TABLE Wallet (item nvarchar(100))");
			this.closeConn();
		}

		public void openConn()
		{
			this.conn = new SqlCeConnection("Data Source=" + dbFile);
			this.conn.Open();
		}

		public void closeConn()
		{
			this.conn.Close();
		}

		public SqlCeDataReader executeQuery(string sql)
		{
			return new SqlCeCommand(sql, this.conn).ExecuteReader();
		}

		public void executeUpdate(string sql)
		{
			new SqlCeCommand(sql, this.conn).ExecuteNonQuery();
		}
	}
}
