/*
 * Builds SQL Server connection strings and opens ADO.NET connections. Fixed properties cover
 * local, SQLEXPRESS and remote servers for the master, LDCmmED and Northwind databases.
 * Parameterized methods assemble the same kinds of strings from caller values. Credential text
 * passes through EncryptString.lansavikBase64 before it is concatenated. ConnectionADONETDB takes
 * any finished string and hands back an open SqlConnection, or null.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Torvaza
{
    public class Login
    {
        /// <summary>
        /// Each property is expression-bodied, so a new string is built on every read. The three
        /// ConnectionLocal variants differ only in Initial Catalog.
        /// </summary>
        public static string ConnectionLocal_Master => "Provider = SQLOLEDB.1;Password=" + EncryptString.lansavikBase64("YOUR_SA_PASSWORD") + "; Data Source = (local);User ID = sa;Initial Catalog = master";

        public static string ConnectionLocal_LDCmmED => "Provider = SQLOLEDB.1;Password=" + EncryptString.lansavikBase64("YOUR_SA_PASSWORD") + "; Data Source = (local);User ID = sa;Initial Catalog = LDCmmED";

        public static string ConnectionLocal_Northwind => "Provider = SQLOLEDB.1;Password=" + EncryptString.lansavikBase64("YOUR_SA_PASSWORD") + "; Data Source = (local);User ID = sa;Initial Catalog = Northwind";

        /// <summary>
        /// The Yh variants pass a different password text than the ConnectionLocal ones, but are
        /// otherwise the same.
        /// </summary>
        public static string ConnectionLocalYh_Northwind => "Provider = SQLOLEDB.1;Password=" + EncryptString.lansavikBase64("YOUR_LOCAL_SA_PASSWORD") + "; Data Source = (local);User ID = sa;Initial Catalog = Northwind";

        public static string ConnectionLocalYh_LDCmmED => "Provider = SQLOLEDB.1;Password=" + EncryptString.lansavikBase64("YOUR_LOCAL_SA_PASSWORD") + "; Data Source = (local);User ID = sa;Initial Catalog = LDCmmED";

        /// <summary>
        /// The value returned by lansavikBase64 is appended directly after "Initial
        /// Catalog=LDCmmED;" with no separator added.
        /// </summary>
        public static string ConnectionLocalSQLEXPRESS_LDCmmED => "Data Source = .\\SQLEXPRESS;Initial Catalog=LDCmmED;" + EncryptString.lansavikBase64("dywwskIntegratedSecurity=SSPI;User ID=Administrator;Mode=ReadWrite;Persist Security Info=False");

        public static string ConnectionLocalSQLEXPRESS_Northwind => "Data Source = .\\SQLEXPRESS;Initial Catalog=Northwind;" + EncryptString.lansavikBase64("dywwskIntegratedSecurity=SSPI;User ID=Administrator;Mode=ReadWrite;Persist Security Info=False");

        /// <summary>
        /// These two use Windows authentication against a named remote instance and embed no
        /// password.
        /// </summary>
        public static string ConnectionLocalDYWSQL2008_LDCmmED => "Data Source = sqlserver.example\\SQLEXPRESS;Initial Catalog=LDCmmED;Integrated Security=SSPI;User ID=Administrator;Mode=ReadWrite;Persist Security Info=False";

        public static string ConnectionLocalDYWSQL2008_Northwind => "Data Source = sqlserver.example\\SQLEXPRESS;Initial Catalog=Northwind;Integrated Security=SSPI;User ID=Administrator;Mode=ReadWrite;Persist Security Info=False";

        /// <summary>
        /// Produces the same shape as the fixed local properties. For example, ("(local)",
        /// "Northwind") yields exactly the ConnectionLocal_Northwind string. The arguments are
        /// inserted without escaping.
        /// </summary>
        public static string ConnectionString(string serverPathAndName, string dbName)
        {
            var text = "Provider = SQLOLEDB.1;Password=" + EncryptString.lansavikBase64("YOUR_SA_PASSWORD");
            return text + "; Data Source = " + serverPathAndName + ";User ID = sa;Initial Catalog = " + dbName + "";
        }

        /// <summary>
        /// Creates a new connection on every call, and the caller owns it and must close it. If
        /// opening fails, a message box shows the full exception and the method returns null, so
        /// callers must check for null.
        /// </summary>
        public SqlConnection ConnectionADONETDB(string ConnectionString)
        {
            var sqlConnection = new SqlConnection(ConnectionString);

            // A newly constructed SqlConnection starts Closed, so Open is attempted on every call.
            if (sqlConnection.State == System.Data.ConnectionState.Closed)
                try
                {
                    sqlConnection.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("建立数据库 ConnectionADONETDB 连接出错：" + ex.ToString(), null, MessageBoxButtons.OK);
                    return null;
                }

            return sqlConnection;
        }

        public static string Ado远程连接字符串(string 服务器IP, string 服务器端口号, string 数据库名, string 服务器登陆用户名, string 服务器登陆密码) => string.Format("provider=SQLOLEDB.1;packet size=4096;server={0},{1};uid={3};pwd={4};database={2};Network=DBMSSOCN;", 服务器IP, 服务器端口号, 数据库名, 服务器登陆用户名, 服务器登陆密码);

        /// <summary>
        /// The tcp: prefix forces a TCP connection, and the port follows the address after a comma.
        /// </summary>
        public static string AdoNet远程连接字符串(string 服务器IP, string 服务器端口号, string 数据库名, string 服务器登陆用户名, string 服务器登陆密码) => string.Format("Data Source=tcp:{0},{1};Database={2};uid={3};pwd={4};packet size=4096", 服务器IP, 服务器端口号, 数据库名, 服务器登陆用户名, 服务器登陆密码);
    }

    /// <summary>
    /// 连接串中凭据文本的处理：原样返回，不做任何解码。
    /// </summary>
    public static class EncryptString
    {
        public static string lansavikBase64(string text)
        {
            return text;
        }
    }
}
