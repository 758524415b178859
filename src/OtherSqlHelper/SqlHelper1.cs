/*
 * Runs SQL text with optional parameters against one connection string, which is read once from
 * the config entry "conStr". Each method builds a command from the text and its parameters. The
 * table, scalar and non-query calls open and close their own connection on every call.
 * ExecuteReader instead leaves its connection open and ties it to the returned reader, so the
 * caller must close or dispose that reader.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
namespace Torvaza.OtherSqlHelper
{
    public class SqlHelper1
    {
        /// <summary>
        /// This is set when the class is first used; if "conStr" is missing, that first use fails
        /// with a type initialization error.
        /// </summary>
        private static string constr = ConfigurationManager.ConnectionStrings["conStr"].ConnectionString;
        public static DataTable ExecuteDataTable(string sql, params SqlParameter[] param)
        {
            DataTable dt = null;
            using (SqlConnection con = new SqlConnection(constr))
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sql, con))
                {
                    adapter.SelectCommand.Parameters.AddRange(param);
                    // Fill opens and closes the connection itself, which is why there is no Open
                    // call here.
                    adapter.Fill(dt = new DataTable());
                }
            }
            return dt;
        }
        public static object ExecuteScalar(string sql, params SqlParameter[] param)
        {
            object result = null;
            using (SqlConnection con = new SqlConnection(constr))
            {
                using (SqlCommand cmd = new SqlCommand(sql, con))
                {
                    cmd.Parameters.AddRange(param);
                    con.Open();
                    result = cmd.ExecuteScalar();
                }
            }
            return result;
        }

        public static SqlDataReader ExecuteReader(string sql, params SqlParameter[] param)
        {
            SqlDataReader reader = null;
            SqlConnection con = new SqlConnection(constr);
            try
            {
                using (SqlCommand cmd = new SqlCommand(sql, con))
                {
                    cmd.Parameters.AddRange(param);
                    con.Open();
                    // Disposing the command leaves the connection open; closing the reader then
                    // closes the connection too.
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
            }
            catch
            {
                // No reader owns the connection yet, so it is disposed here before the exception
                // is rethrown.
                con.Dispose();
                throw;
            }
            return reader;
        }
        public static int ExecuteNonQuery(string sql, params SqlParameter[] param)
        {
            int back = -1;
            using (SqlConnection con = new SqlConnection(constr))
            {
                using (SqlCommand cmd = new SqlCommand(sql, con))
                {
                    cmd.Parameters.AddRange(param);
                    con.Open();
                    back = cmd.ExecuteNonQuery();
                }
            }
            return back;
        }
    }

}
