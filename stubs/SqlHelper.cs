// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper and SQL Server: runs the calls on SQLite through Mono.Data.Sqlite.
namespace Microsoft.ApplicationBlocks.Data
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text.RegularExpressions;
	using Mono.Data.Sqlite;

	public sealed class SqlHelper
	{
		private static T Run<T>(string connectionString, string commandText, SqlParameter[] commandParameters, Func<SqliteCommand, T> execute)
		{
			RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
			commandText = Regex.Replace(commandText, @"^\s*insert\s+(?!into\b)", "insert into ", options);
			commandText = Regex.Replace(commandText, @"^\s*select\s+top\s+(\d+)\s+(.*)$", "select $2 limit $1", options);
			commandText = Regex.Replace(commandText, @"\bnewid\(\)", "random()", options);
			commandText = Regex.Replace(commandText, @"\bscope_identity\(\)", "last_insert_rowid()", options);
			using (SqliteConnection connection = new SqliteConnection(connectionString))
			using (SqliteCommand command = new SqliteCommand(commandText, connection))
			{
				// A null parameter array throws here, unlike SqlHelper, which skips attaching
				// parameters when given null.
				foreach (SqlParameter parameter in commandParameters)
				{
					command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
				}
				connection.Open();
				return execute(command);
			}
		}

		/// <summary>
		/// commandType is ignored in this stub and every text runs as plain SQL, unlike SqlHelper,
		/// which sets it on the command.
		/// </summary>
		public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Run(connectionString, commandText, commandParameters, command => command.ExecuteScalar());
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Run(connectionString, commandText, commandParameters, command => command.ExecuteNonQuery());
		}

		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Run(connectionString, commandText, commandParameters, command =>
			{
				DataSet ds = new DataSet();
				new SqliteDataAdapter(command).Fill(ds);
				return ds;
			});
		}
	}
}
