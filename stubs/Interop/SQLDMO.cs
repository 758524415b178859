// Stands in for SQLDMO, the COM library of SQL Distributed Management Objects (SQL-DMO): the
// server, databases, tables and columns the library walks, and their scripts. Every server is
// this machine: its databases are those the SQL Server stand-in holds (Torvaza.Stubs.StandInData).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;
using Torvaza.Stubs;

namespace SQLDMO
{
    public enum SQLDMO_SCRIPT_TYPE { SQLDMOScript_Default }
    public enum SQLDMO_SCRIPT2_TYPE { SQLDMOScript2_Default }

    /// <summary>
    /// A table's attribute flags, as SQL-DMO numbers them: SQLDMOTabAtt_SystemObject (2) for a
    /// system table (SQLite's own sqlite_… tables), none for a user table.
    /// </summary>
    public enum SQLDMO_TABLEATT_TYPE { SQLDMOTabAtt_SystemObject = 2 }

    public class SQLServer
    {
        /// <summary>Every server is this machine's data folder, always at hand: nothing to do.</summary>
        public void Connect(object ServerName, object Login, object Password)
        {
        }

        public Databases Databases { get { return new Databases(); } }
    }

    public class SQLServerClass : SQLServer
    {
    }

    public class Databases
    {
        /// <summary>The database of that name; throws when the server holds none.</summary>
        public Database Item(object Index, object Owner)
        {
            string name = Convert.ToString(Index);
            if (string.IsNullOrWhiteSpace(name) || !StandInData.Exists(name))
                throw new COMException("[SQL-DMO]The name '" + name + "' was not found in the Databases collection.");
            return new Database { Name = name };
        }
    }

    public class Database
    {
        public string Name { get; internal set; }

        public Tables Tables { get { return new Tables(Name); } }

        /// <summary>The statement that creates the database.</summary>
        public string Script(SQLDMO_SCRIPT_TYPE ScriptType, object ScriptFilePath, SQLDMO_SCRIPT2_TYPE Script2Type)
        {
            return "CREATE DATABASE [" + Name.Replace("]", "]]") + "]\r\nGO\r\n";
        }
    }

    public class DatabaseClass : Database
    {
    }

    public class Tables : IEnumerable
    {
        private readonly List<Table> items = new List<Table>();

        internal Tables(string database)
        {
            using (SqliteConnection connection = StandInData.OpenFile(StandInData.HeldFile(database)))
            using (var command = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY rowid", connection))
            using (SqliteDataReader reader = command.ExecuteReader())
                while (reader.Read()) items.Add(new Table(database, reader.GetString(0)));
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Table
    {
        private readonly string database;

        internal Table(string database, string name)
        {
            this.database = database;
            Name = name;
        }

        public string Name { get; private set; }

        public SQLDMO_TABLEATT_TYPE Attributes
        {
            get { return Name.StartsWith("sqlite_", StringComparison.OrdinalIgnoreCase) ? SQLDMO_TABLEATT_TYPE.SQLDMOTabAtt_SystemObject : 0; }
        }

        public Columns Columns
        {
            get
            {
                var columns = new Columns();
                using (SqliteConnection connection = StandInData.OpenFile(StandInData.HeldFile(database)))
                using (var command = new SqliteCommand("PRAGMA table_info(\"" + Name.Replace("\"", "\"\"") + "\")", connection))
                using (SqliteDataReader reader = command.ExecuteReader())
                    while (reader.Read()) columns.Add(new Column { Name = Convert.ToString(reader["name"]) });
                return columns;
            }
        }

        /// <summary>The CREATE statements SQLite holds for the table and its indexes, each ended by ';' and closed by GO.</summary>
        public string Script(SQLDMO_SCRIPT_TYPE ScriptType, object ScriptFilePath, object NewName, SQLDMO_SCRIPT2_TYPE Script2Type)
        {
            string script = "";
            using (SqliteConnection connection = StandInData.OpenFile(StandInData.HeldFile(database)))
            using (var command = new SqliteCommand("SELECT sql FROM sqlite_master WHERE tbl_name = @name AND sql IS NOT NULL ORDER BY type <> 'table', rowid", connection))
            {
                command.Parameters.AddWithValue("@name", Name);
                using (SqliteDataReader reader = command.ExecuteReader())
                    while (reader.Read()) script += reader.GetString(0) + ";\r\nGO\r\n";
            }
            return script;
        }
    }

    public class Columns : IEnumerable
    {
        private readonly List<Column> items = new List<Column>();

        internal void Add(Column column)
        {
            items.Add(column);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Column
    {
        public string Name { get; internal set; }
    }
}
