// Shared by the stand-ins for SQL Server (stubs/SqlServer), ADODB and SQLDMO: where their
// databases live. One SQLite file per database name in one data folder; the folder is the
// TORVAZA_SQL_DATA environment variable, else torvaza-sql under the temporary folder.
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
    }
}
