using System.Data;
using System.Data.SqlClient;

namespace FenmeRex.DataAccess
{
    /// <summary>
    /// SQL Server 数据访问
    /// </summary>
    public class SqlHelper
    {
        /// <summary>
        /// Runs the command on a connection of its own and returns every result set it gives.
        /// </summary>
        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(commandText, connection))
            {
                command.CommandType = commandType;
                DataSet ds = new DataSet();
                new SqlDataAdapter(command).Fill(ds);
                return ds;
            }
        }
    }
}
