// Stand-in for Microsoft's Data Access Application Block SqlHelper: runs the stored procedure on MariaDB through MySqlConnector.
using System.Data;
using System.Data.SqlClient;
using MySqlConnector;

namespace Microsoft.ApplicationBlocks.Data
{
	public class SqlHelper
	{
		static MySqlCommand CreateCommand(string connectionString, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			MySqlCommand command = new MySqlCommand(commandText, new MySqlConnection(connectionString));
			command.CommandType = commandType;
			foreach (SqlParameter p in commandParameters)
			{
				// Only name and value are copied, so output parameters get nothing back, unlike
				// SqlHelper, which attaches the SqlParameter objects themselves.
				command.Parameters.AddWithValue(p.ParameterName, p.Value);
			}
			command.Connection.Open();
			return command;
		}

		public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (MySqlCommand command = CreateCommand(connectionString, commandType, commandText, commandParameters))
			using (command.Connection)
			{
				return command.ExecuteScalar();
			}
		}

		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			DataSet ds = new DataSet();
			using (MySqlCommand command = CreateCommand(connectionString, commandType, commandText, commandParameters))
			using (command.Connection)
			{
				new MySqlDataAdapter(command).Fill(ds);
			}
			return ds;
		}
	}
}
