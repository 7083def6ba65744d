// Stand-in for the Welririx data access layer (not to be had): one SQLite database, through Mono's
// Mono.Data.Sqlite. Its path is the "DatabasePath" setting (Web.config appSettings, or the MOVEOUT_DATABASE
// environment variable, which tests set to their own copy); a missing file is made from data/schema.sql and
// data/seed.sql. The same file is attached as "Billing", so that Billing.ACCOUNT names the account table.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace Welririx.Core.Data
{
	public interface IDbProvider
	{
		DataTable Select(string p_Sql, params object[] p_Parameters);
		int Execute(string p_Sql, params object[] p_Parameters);
		long Insert(string p_Sql, params object[] p_Parameters);
	}

	public class Database : IDbProvider
	{
		public static readonly Database Provider = new Database();
		private static readonly object m_Lock = new object();

		public static string Path
		{
			get
			{
				string l_Path = Environment.GetEnvironmentVariable("MOVEOUT_DATABASE");
				if (string.IsNullOrEmpty(l_Path))
					l_Path = ConfigurationManager.AppSettings["DatabasePath"] ?? "moveout.db";
				if (!System.IO.Path.IsPathRooted(l_Path))
					l_Path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, l_Path);
				return l_Path;
			}
		}

		// Where schema.sql and seed.sql are: the "DataFolder" setting, else stubs/data beside the web folder.
		private static string DataFolder
		{
			get
			{
				string l_Folder = ConfigurationManager.AppSettings["DataFolder"] ?? "../stubs/data";
				return System.IO.Path.IsPathRooted(l_Folder) ? l_Folder : System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, l_Folder);
			}
		}

		private SqliteConnection Open()
		{
			string l_Path = Path;
			bool l_New = !File.Exists(l_Path);
			SqliteConnection l_Connection = new SqliteConnection("Data Source=" + l_Path);
			l_Connection.Open();
			if (l_New)
			{
				foreach (string l_File in new[] { "schema.sql", "seed.sql" })
					Run(l_Connection, File.ReadAllText(System.IO.Path.Combine(DataFolder, l_File)));
			}
			Run(l_Connection, "ATTACH DATABASE '" + l_Path.Replace("'", "''") + "' AS Billing");
			return l_Connection;
		}

		private static void Run(SqliteConnection p_Connection, string p_Sql)
		{
			using (SqliteCommand l_Command = new SqliteCommand(p_Sql, p_Connection))
				l_Command.ExecuteNonQuery();
		}

		private static SqliteCommand Command(SqliteConnection p_Connection, string p_Sql, object[] p_Parameters)
		{
			SqliteCommand l_Command = new SqliteCommand(p_Sql, p_Connection);
			for (int i = 0; p_Parameters != null && i < p_Parameters.Length; i++)
				l_Command.Parameters.AddWithValue("@p" + i, p_Parameters[i] ?? DBNull.Value);
			return l_Command;
		}

		// Parameters are named @p0, @p1... in the order given.
		public DataTable Select(string p_Sql, params object[] p_Parameters)
		{
			lock (m_Lock)
				using (SqliteConnection l_Connection = Open())
				using (SqliteCommand l_Command = Command(l_Connection, p_Sql, p_Parameters))
				using (SqliteDataReader l_Reader = l_Command.ExecuteReader())
				{
					DataTable l_Table = new DataTable();
					for (int i = 0; i < l_Reader.FieldCount; i++)
						l_Table.Columns.Add(l_Reader.GetName(i), typeof(object));
					while (l_Reader.Read())
					{
						object[] l_Values = new object[l_Reader.FieldCount];
						l_Reader.GetValues(l_Values);
						l_Table.Rows.Add(l_Values);
					}
					return l_Table;
				}
		}

		public int Execute(string p_Sql, params object[] p_Parameters)
		{
			lock (m_Lock)
				using (SqliteConnection l_Connection = Open())
				using (SqliteCommand l_Command = Command(l_Connection, p_Sql, p_Parameters))
					return l_Command.ExecuteNonQuery();
		}

		// Runs an INSERT and returns the new row's key.
		public long Insert(string p_Sql, params object[] p_Parameters)
		{
			lock (m_Lock)
				using (SqliteConnection l_Connection = Open())
				{
					using (SqliteCommand l_Command = Command(l_Connection, p_Sql, p_Parameters))
						l_Command.ExecuteNonQuery();
					using (SqliteCommand l_Command = new SqliteCommand("SELECT last_insert_rowid()", l_Connection))
						return Convert.ToInt64(l_Command.ExecuteScalar());
				}
		}
	}
}
