// Shared by the stand-ins for SQL Server (stubs/SqlServer), ADODB and SQLDMO: where their
// databases live. One SQLite file per database name in one data folder; the folder is the
// TORVAZA_SQL_DATA environment variable, else torvaza-sql under the temporary folder; and the
// SQL Server catalogue (sysobjects, information_schema.tables) those databases show.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace Torvaza.Stubs
{
    public static class StandInData
    {
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("TORVAZA_SQL_DATA");
                if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Path.GetTempPath(), "torvaza-sql");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>The SQLite file of a database name (names compare case-insensitively).</summary>
        public static string FileFor(string database)
        {
            if (string.IsNullOrWhiteSpace(database)) database = "master";
            return Path.Combine(Folder, database.Trim().Trim('[', ']').ToLowerInvariant() + ".sqlite");
        }

        /// <summary>An open connection to a database of the data folder (created on first use).</summary>
        public static SqliteConnection Open(string database)
        {
            return OpenFile(FileFor(database));
        }

        /// <summary>An open connection to a SQLite file at a path.</summary>
        public static SqliteConnection OpenFile(string path)
        {
            var connection = new SqliteConnection("Data Source=" + path);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Shows on an open connection the SQL Server catalogue the project's queries read, over
        /// the user tables and views of its main database: sysobjects (name, xtype 'U', status)
        /// and information_schema.tables (table_name, table_type 'BASE TABLE' or 'VIEW'), their
        /// text compared case-insensitively as SQL Server's default collation does. Call it before
        /// each statement: information_schema.tables is filled afresh from the database.
        /// </summary>
        public static void Catalogue(SqliteConnection connection)
        {
            const string user = "FROM main.sqlite_master WHERE substr(name, 1, 7) <> 'sqlite_'";
            bool attached;
            using (var command = new SqliteCommand("SELECT count(*) FROM pragma_database_list WHERE name = 'information_schema'", connection))
                attached = Convert.ToInt32(command.ExecuteScalar()) > 0;
            string sql = attached ? "" : "ATTACH DATABASE ':memory:' AS information_schema;"
                + "CREATE TABLE information_schema.tables (table_name TEXT COLLATE NOCASE, table_type TEXT COLLATE NOCASE);"
                + "CREATE TEMP VIEW sysobjects AS SELECT name COLLATE NOCASE AS name, 'U' COLLATE NOCASE AS xtype, 1 AS status " + user + " AND type = 'table';";
            sql += "DELETE FROM information_schema.tables;"
                + "INSERT INTO information_schema.tables SELECT name, CASE type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END " + user + " AND type IN ('table', 'view');";
            using (var command = new SqliteCommand(sql, connection)) command.ExecuteNonQuery();
        }
    }
}
