// Shared by the stand-ins for SQL Server (stubs/SqlServer), ADODB and SQLDMO: the databases the
// stand-in server holds and the T-SQL they are sent. One SQLite file per database. The list of
// databases (name and file) is kept in sysdatabases.db of one data folder, the TORVAZA_SQL_DATA
// environment variable, else torvaza-sql under the temporary folder; a database made here has its
// file in that folder. StandInSession runs a client's batches: what SQLite runs goes to it, with
// the T-SQL spellings it lacks rewritten, and the statements only SQL Server knows are done here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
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

        static string Name(string database)
        {
            return string.IsNullOrWhiteSpace(database) ? "master" : database.Trim().Trim('[', ']');
        }

        /// <summary>Where a database made here has its file: the data folder.</summary>
        internal static string DefaultFile(string database)
        {
            return Path.Combine(Folder, Name(database).ToLowerInvariant() + ".sqlite");
        }

        /// <summary>The file of a database name on the list (names compare case-insensitively), else null.</summary>
        static string Listed(SqliteConnection list, string database)
        {
            return Scalar(list, "SELECT filename FROM sysdatabases WHERE name = @p0", Name(database)) as string;
        }

        /// <summary>The file of a database name on the list, else its file in the data folder.</summary>
        public static string FileFor(string database)
        {
            using (SqliteConnection list = OpenList()) return Listed(list, database) ?? DefaultFile(database);
        }

        /// <summary>The file of a database the server holds: master always, else a name on the list whose file is there; null for any other.</summary>
        public static string HeldFile(string database)
        {
            using (SqliteConnection list = OpenList()) return HeldFile(list, database);
        }

        static string HeldFile(SqliteConnection list, string database)
        {
            bool master = Name(database).Equals("master", StringComparison.OrdinalIgnoreCase);
            string file = Listed(list, database) ?? (master ? DefaultFile(database) : null);
            return master || File.Exists(file) ? file : null;
        }

        /// <summary>Whether the server holds the database (HeldFile).</summary>
        public static bool Exists(string database)
        {
            return HeldFile(database) != null;
        }

        /// <summary>The databases held, master first: name and file.</summary>
        public static List<KeyValuePair<string, string>> Databases()
        {
            using (SqliteConnection list = OpenList())
            using (var command = new SqliteCommand("SELECT name, filename FROM sysdatabases WHERE name <> 'master' ORDER BY rowid", list))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                var held = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("master", HeldFile(list, "master")) };
                while (reader.Read())
                    if (File.Exists(reader.GetString(1))) held.Add(new KeyValuePair<string, string>(reader.GetString(0), reader.GetString(1)));
                return held;
            }
        }

        /// <summary>Puts a database on the list, or points its name at another file.</summary>
        internal static void Register(string database, string file)
        {
            using (SqliteConnection list = OpenList()) Run(list, "INSERT OR REPLACE INTO sysdatabases VALUES(@p0, @p1)", Name(database), file);
        }

        /// <summary>Takes a database off the list; its file stays.</summary>
        internal static void Unregister(string database)
        {
            using (SqliteConnection list = OpenList()) Run(list, "DELETE FROM sysdatabases WHERE name = @p0", Name(database));
        }

        /// <summary>An open connection to a database, which is put on the list with a new file in the data folder when it is not there.</summary>
        public static SqliteConnection Open(string database)
        {
            string file;
            using (SqliteConnection list = OpenList())
            {
                file = Listed(list, database) ?? DefaultFile(database);
                Run(list, "INSERT OR IGNORE INTO sysdatabases VALUES(@p0, @p1)", Name(database), file);
            }
            return OpenFile(file);
        }

        /// <summary>An open connection to a SQLite file at a path.</summary>
        public static SqliteConnection OpenFile(string path)
        {
            var connection = new SqliteConnection("Data Source=" + path);
            connection.Open();
            return connection;
        }

        static SqliteConnection OpenList()
        {
            SqliteConnection list = OpenFile(Path.Combine(Folder, "sysdatabases.db"));
            Run(list, "CREATE TABLE IF NOT EXISTS sysdatabases(name TEXT PRIMARY KEY COLLATE NOCASE, filename TEXT NOT NULL)");
            return list;
        }

        internal static void Run(SqliteConnection connection, string sql, params object[] values)
        {
            using (SqliteCommand command = Command(connection, sql, values)) command.ExecuteNonQuery();
        }

        internal static object Scalar(SqliteConnection connection, string sql, params object[] values)
        {
            using (SqliteCommand command = Command(connection, sql, values)) return command.ExecuteScalar();
        }

        static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
        {
            var command = new SqliteCommand(sql, connection);
            for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
            return command;
        }

        /// <summary>
        /// Shows on a new connection the SQL Server catalogue the project's queries read, over the
        /// user tables and views of its main database, their text compared case-insensitively as
        /// SQL Server's default collation does: sysobjects (name, id, xtype 'U', status),
        /// information_schema.tables (table_name, table_type 'BASE TABLE' or 'VIEW'), syscolumns
        /// (id, name, colid and colorder from 1), the primary keys as sysindexes (id, indid 1,
        /// status 2066: unique, clustered, primary key) and sysindexkeys (id, indid, colid,
        /// colorder, keyno), and the databases held as sysdatabases (name, dbid, filename).
        /// </summary>
        public static void Catalogue(SqliteConnection connection)
        {
            const string user = " FROM main.sqlite_master AS m WHERE substr(m.name, 1, 7) <> 'sqlite_'";
            const string keys = " FROM main.sqlite_master AS m, pragma_table_info(m.name, 'main') AS p WHERE m.type = 'table' AND p.pk > 0";
            Run(connection, "ATTACH DATABASE ':memory:' AS information_schema;"
                + "CREATE TABLE information_schema.tables (table_name TEXT COLLATE NOCASE, table_type TEXT COLLATE NOCASE);"
                + "INSERT INTO information_schema.tables SELECT m.name, CASE m.type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END" + user + " AND m.type IN ('table', 'view');"
                + "CREATE TEMP VIEW sysobjects AS SELECT m.name COLLATE NOCASE AS name, m.rowid AS id, 'U' COLLATE NOCASE AS xtype, 1 AS status" + user + " AND m.type = 'table';"
                + "CREATE TEMP VIEW syscolumns AS SELECT m.rowid AS id, p.name COLLATE NOCASE AS name, p.cid + 1 AS colid, p.cid + 1 AS colorder"
                + " FROM main.sqlite_master AS m, pragma_table_info(m.name, 'main') AS p WHERE m.type = 'table' AND substr(m.name, 1, 7) <> 'sqlite_';"
                + "CREATE TEMP VIEW sysindexes AS SELECT DISTINCT m.rowid AS id, 1 AS indid, 2066 AS status" + keys + ";"
                + "CREATE TEMP VIEW sysindexkeys AS SELECT m.rowid AS id, 1 AS indid, p.cid + 1 AS colid, p.cid + 1 AS colorder, p.pk AS keyno" + keys + ";"
                + "CREATE TEMP TABLE sysdatabases (name TEXT COLLATE NOCASE, dbid INTEGER, filename TEXT);");
            int dbid = 4; // master is 1, the user databases from 5, as on SQL Server
            foreach (KeyValuePair<string, string> database in Databases())
                Run(connection, "INSERT INTO temp.sysdatabases VALUES(@p0, @p1, @p2)", database.Key, database.Key == "master" ? 1 : ++dbid, database.Value);
        }
    }

    /// <summary>One row set of a batch: its column names, declared and .NET types, and rows.</summary>
    public sealed class StandInResult
    {
        public string[] Names, Types;
        public Type[] FieldTypes;
        public readonly List<object[]> Rows = new List<object[]>();
    }

    /// <summary>
    /// A client's session with the stand-in server: the database it is in, and the T-SQL batches it
    /// sends. Each batch runs on a new SQLite connection to that database with the catalogue shown.
    /// A batch comes apart at each ';' and before each USE, EXEC, IF, ELSE, BACKUP, RESTORE and
    /// CREATE/DROP DATABASE, and after the name a USE or CREATE/DROP DATABASE takes. What SQLite runs
    /// goes to it, with N'…' literals, WITH(NOLOCK), DELETE without FROM, [db].dbo.[table] names,
    /// object_id, objectproperty(…, 'IsUserTable'), db_id and DATABASEPROPERTYEX(…, 'Status') put
    /// in its terms; USE, IF … ELSE, CREATE/DROP DATABASE, BACKUP, RESTORE and the procedures
    /// sp_attach_db, sp_detach_db, sp_updateextendedproperty and sp_MShelpcolumns are done here.
    /// Errors come as SqliteException with SQL Server's text.
    /// </summary>
    public sealed class StandInSession
    {
        const string Id = @"\[(?:[^\]]|\]\])*\]|""(?:[^""]|"""")*""|[\w@#$]+";
        const string Text = @"'(?:[^']|'')*'";
        static readonly Regex Token = new Regex(@"N?'(?:[^']|'')*'|\[(?:[^\]]|\]\])*\]|""(?:[^""]|"""")*""|--[^\n]*|/\*[\s\S]*?\*/|[\w@#$]+|\s+|.");
        static readonly Regex ThreePart = new Regex(@"(" + Id + @")\s*\.\s*dbo\s*\.\s*(" + Id + ")", RegexOptions.IgnoreCase);
        static readonly HashSet<string> Starters = new HashSet<string> { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER" };
        readonly string file;
        long catalogued; // the connection's total_changes() once it showed the catalogue

        /// <summary>The database the session is in.</summary>
        public string Database { get; private set; }

        /// <summary>A session in a database the server holds, or, with a file, in that SQLite file.</summary>
        public StandInSession(string database, string file = null)
        {
            if (file == null && !StandInData.Exists(database))
                throw new SqliteException("Cannot open database \"" + database + "\" requested by the login. The login failed.");
            Database = database;
            this.file = file;
        }

        /// <summary>Runs a batch with its parameter values; gives its row sets, and the rows it changed.</summary>
        public List<StandInResult> Execute(string sql, IList<KeyValuePair<string, object>> values, out long changes)
        {
            var results = new List<StandInResult>();
            changes = 0;
            SqliteConnection connection = Connect();
            try
            {
                List<string> pieces = Split(sql);
                for (int i = 0; i < pieces.Count; i++)
                {
                    if (FirstWord(pieces[i]) != "IF")
                    {
                        Do(ref connection, pieces[i], values, results, ref changes);
                        continue;
                    }
                    bool yes = Convert.ToInt64(Query(connection, "SELECT CASE WHEN " + pieces[i].Substring(2) + " THEN 1 ELSE 0 END", null)[0].Rows[0][0]) == 1;
                    int otherwise = i + 2 < pieces.Count && FirstWord(pieces[i + 2]) == "ELSE" ? i + 2 : -1;
                    if (yes && i + 1 < pieces.Count) Do(ref connection, pieces[i + 1], values, results, ref changes);
                    else if (!yes && otherwise > 0) Do(ref connection, pieces[otherwise].Substring(4), values, results, ref changes);
                    i = otherwise > 0 ? otherwise : i + 1;
                }
            }
            finally
            {
                changes += TotalChanges(connection) - catalogued;
                connection.Dispose();
            }
            return results;
        }

        SqliteConnection Connect()
        {
            string path = file ?? StandInData.HeldFile(Database);
            if (path == null) throw new SqliteException("Cannot open database \"" + Database + "\". The database does not exist.");
            SqliteConnection connection = StandInData.OpenFile(path);
            StandInData.Catalogue(connection);
            catalogued = TotalChanges(connection);
            return connection;
        }

        static long TotalChanges(SqliteConnection connection)
        {
            return (long)StandInData.Scalar(connection, "SELECT total_changes()");
        }

        /// <summary>The batch's statements, each without its ';' and with N'…' literals as plain ones.</summary>
        static List<string> Split(string sql)
        {
            var pieces = new List<string>();
            var piece = new StringBuilder();
            var words = new List<string>();
            int depth = 0, cases = 0;
            MatchCollection tokens = Token.Matches(sql);
            for (int i = 0; i < tokens.Count; i++)
            {
                string t = tokens[i].Value, u = t.ToUpperInvariant();
                if (t.Trim().Length == 0 || t.StartsWith("--") || t.StartsWith("/*"))
                {
                    piece.Append(' ');
                    continue;
                }
                if (depth == 0 && cases == 0)
                {
                    string first = words.Count > 0 ? words[0] : "", last = words.Count > 0 ? words[words.Count - 1] : "";
                    bool named = first == "USE" && words.Count == 2 || (first == "CREATE" || first == "DROP") && words.Count == 3 && words[1] == "DATABASE";
                    bool starts = u == "USE" || u == "EXEC" || u == "EXECUTE" || u == "BACKUP" || u == "RESTORE" || u == "ELSE"
                        || u == "IF" && last != "TABLE" && last != "INDEX" && last != "VIEW" && last != "TRIGGER"
                        || (u == "CREATE" || u == "DROP") && NextWord(tokens, i) == "DATABASE"
                        || first == "IF" && Starters.Contains(u);
                    if (t == ";" || named || starts)
                    {
                        if (words.Count > 0) pieces.Add(piece.ToString().Trim());
                        piece.Clear();
                        words.Clear();
                        if (t == ";") continue;
                    }
                }
                if (t == "(") depth++;
                else if (t == ")") depth--;
                else if (u == "CASE") cases++;
                else if (u == "END" && cases > 0) cases--;
                piece.Append(t.StartsWith("N'") ? t.Substring(1) : t);
                words.Add(u);
            }
            if (words.Count > 0) pieces.Add(piece.ToString().Trim());
            return pieces;
        }

        static string NextWord(MatchCollection tokens, int i)
        {
            while (++i < tokens.Count)
                if (tokens[i].Value.Trim().Length > 0) return tokens[i].Value.ToUpperInvariant();
            return "";
        }

        static string FirstWord(string piece)
        {
            return Regex.Match(piece, @"^[\w@#$]+").Value.ToUpperInvariant();
        }

        /// <summary>A name as written, [bracketed], "quoted" or bare.</summary>
        static string Identifier(string text)
        {
            string name = Regex.Match(text.Trim(), "^(?:" + Id + ")").Value;
            if (name.StartsWith("[")) return name.Substring(1, name.Length - 2).Replace("]]", "]");
            if (name.StartsWith("\"")) return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
            return name;
        }

        /// <summary>The value of a 'literal' (a number or word as it is).</summary>
        static string Literal(string text)
        {
            text = text.Trim();
            return text.StartsWith("'") ? text.Substring(1, text.Length - 2).Replace("''", "'") : text;
        }

        /// <summary>A file path the client names, its '\' separators read as this machine's.</summary>
        static string Local(string path)
        {
            return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar));
        }

        static SqliteException Error(string text)
        {
            return new SqliteException(text);
        }

        void Do(ref SqliteConnection connection, string piece, IList<KeyValuePair<string, object>> values, List<StandInResult> results, ref long changes)
        {
            string first = FirstWord(piece);
            Match m;
            if (first == "USE")
            {
                string name = Identifier(piece.Substring(3));
                if (!StandInData.Exists(name)) throw Error("Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
                changes += TotalChanges(connection) - catalogued;
                connection.Dispose();
                Database = name;
                connection = Connect();
            }
            else if ((m = Regex.Match(piece, @"^(CREATE|DROP)\s+DATABASE\s+(" + Id + ")$", RegexOptions.IgnoreCase)).Success)
                CreateOrDrop(first == "CREATE", Identifier(m.Groups[2].Value));
            else if (first == "BACKUP" || first == "RESTORE")
                BackupOrRestore(piece);
            else if (first == "EXEC" || first == "EXECUTE" || first.StartsWith("SP_"))
                results.AddRange(Procedure(connection, first.StartsWith("SP_") ? piece : piece.Substring(first.Length)));
            else
                results.AddRange(Query(connection, piece, values));
        }

        static void CreateOrDrop(bool create, string name)
        {
            if (create)
            {
                string path = StandInData.DefaultFile(name);
                if (StandInData.Exists(name)) throw Error("Database '" + name + "' already exists. Choose a different database name.");
                if (File.Exists(path)) throw Error("Cannot create file '" + path + "' because it already exists. Change the file path or the file name, and retry the operation.");
                StandInData.Register(name, path);
                StandInData.OpenFile(path).Dispose(); // SQLite makes the (empty) file
                return;
            }
            string file = StandInData.HeldFile(name);
            if (name.Equals("master", StringComparison.OrdinalIgnoreCase) || file == null)
                throw Error("Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
            StandInData.Unregister(name);
            File.Delete(file);
        }

        /// <summary>
        /// BACKUP DATABASE … TO DISK = '…' copies the database's file to the backup file. RESTORE
        /// DATABASE … FROM DISK = '…' copies a backup to the data path of the first WITH MOVE, else
        /// over the database's file, else to a new file in the data folder, and lists it. A database
        /// the server holds is overwritten only WITH REPLACE (its file goes when MOVE puts it elsewhere).
        /// </summary>
        static void BackupOrRestore(string piece)
        {
            Match m = Regex.Match(piece, @"^BACKUP\s+DATABASE\s+(" + Id + @")\s+TO\s+DISK\s*=\s*(" + Text + ")", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                string name = Identifier(m.Groups[1].Value), file = StandInData.HeldFile(name);
                if (file == null) throw Error("Database '" + name + "' does not exist. Make sure that the name is entered correctly. BACKUP DATABASE is terminating abnormally.");
                File.Copy(file, Local(Literal(m.Groups[2].Value)), true);
                return;
            }
            m = Regex.Match(piece, @"^RESTORE\s+DATABASE\s+(" + Id + @")\s+FROM\s+DISK\s*=\s*(" + Text + @")(?:\s+WITH\s+MOVE\s+" + Text + @"\s+TO\s+(" + Text + "))?", RegexOptions.IgnoreCase);
            if (!m.Success) throw Error("Incorrect syntax near '" + FirstWord(piece) + "'.");
            string database = Identifier(m.Groups[1].Value), backup = Local(Literal(m.Groups[2].Value));
            if (!File.Exists(backup))
                throw Error("Cannot open backup device '" + Literal(m.Groups[2].Value) + "'. Operating system error 2(The system cannot find the file specified.). RESTORE DATABASE is terminating abnormally.");
            string held = StandInData.HeldFile(database), target = m.Groups[3].Success ? Local(Literal(m.Groups[3].Value)) : held ?? StandInData.DefaultFile(database);
            if (held != null && !Regex.IsMatch(Regex.Replace(piece, Text, "''"), @"\bWITH\b.*\bREPLACE\b", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                throw Error("The tail of the log for the database \"" + database + "\" has not been backed up. Use BACKUP LOG WITH NORECOVERY to backup the log if it contains work you do not want to lose. Use the WITH REPLACE or WITH STOPAT clause of the RESTORE statement to just overwrite the contents of the log. RESTORE DATABASE is terminating abnormally.");
            File.Copy(backup, target, true);
            if (held != null && held != target) File.Delete(held);
            StandInData.Register(database, target);
        }

        /// <summary>A stored procedure call: its name, then its values, positional or as @name = value.</summary>
        List<StandInResult> Procedure(SqliteConnection connection, string call)
        {
            Match procedure = Regex.Match(call.Trim(), "^(?:" + Id + ")");
            string name = Identifier(procedure.Value).ToLowerInvariant();
            var values = new List<string>();
            var named = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match a in Regex.Matches(call.Trim().Substring(procedure.Length), @"(?:(@\w+)\s*=\s*)?(" + Text + @"|[^\s,]+)"))
            {
                values.Add(Literal(a.Groups[2].Value));
                if (a.Groups[1].Success) named[a.Groups[1].Value] = values[values.Count - 1];
            }
            Func<string, int, string> value = (key, at) => named.ContainsKey(key) ? named[key] : at < values.Count ? values[at] : "";
            string database = value("@dbname", 0);
            switch (name)
            {
                case "sp_attach_db":
                    string path = Local(value("@filename1", 1));
                    if (StandInData.Exists(database)) throw Error("Database '" + database + "' already exists. Choose a different database name.");
                    if (!File.Exists(path)) throw Error("Unable to open the physical file \"" + value("@filename1", 1) + "\". Operating system error 2: \"2(The system cannot find the file specified.)\".");
                    StandInData.Register(database, path);
                    break;
                case "sp_detach_db":
                    if (database.Equals("master", StringComparison.OrdinalIgnoreCase) || !StandInData.Exists(database))
                        throw Error("The database '" + database + "' does not exist. Supply a valid database name. To see available databases, use sys.databases.");
                    StandInData.Unregister(database);
                    break;
                case "sp_updateextendedproperty":
                    string table = value("@level1name", 5);
                    if (Convert.ToInt64(StandInData.Scalar(connection, "SELECT count(*) FROM sysobjects WHERE name = @p0", table)) == 0)
                        throw Error("Object is invalid. Extended properties are not permitted on 'dbo." + table + "', or the object does not exist.");
                    break;
                case "sp_mshelpcolumns":
                    return Query(connection, "SELECT name AS col_name, cid + 1 AS col_id, type AS col_typename FROM pragma_table_info(@tabname, 'main')",
                        new[] { new KeyValuePair<string, object>("@tabname", value("@tabname", 0)) });
                default:
                    throw Error("Could not find stored procedure '" + name + "'.");
            }
            return new List<StandInResult>();
        }

        /// <summary>Runs statements on SQLite, with the T-SQL spellings put in its terms; gives their row sets.</summary>
        List<StandInResult> Query(SqliteConnection connection, string sql, IList<KeyValuePair<string, object>> values)
        {
            const RegexOptions Case = RegexOptions.IgnoreCase;
            var attached = new List<string>();
            sql = Regex.Replace(sql, @"\bWITH\s*\(\s*NOLOCK\s*\)", "", Case);
            sql = Regex.Replace(sql, @"^DELETE\s+(?!FROM\b)", "DELETE FROM ", Case);
            sql = Regex.Replace(sql, @"\bobject_id\s*\(\s*(" + Text + @")\s*\)", "(SELECT id FROM sysobjects WHERE name = $1)", Case);
            sql = Regex.Replace(sql, @"\bobjectproperty\s*\(\s*([\w.]+)\s*,\s*'IsUserTable'\s*\)", "(SELECT count(*) FROM sysobjects WHERE id = $1)", Case);
            sql = Regex.Replace(sql, @"\bdb_id\s*\(\s*(" + Text + @")\s*\)", "(SELECT dbid FROM temp.sysdatabases WHERE name = $1)", Case);
            sql = Regex.Replace(sql, @"\bDATABASEPROPERTYEX\s*\(\s*(" + Text + @")\s*,\s*'Status'\s*\)", "(SELECT 'ONLINE' FROM temp.sysdatabases WHERE name = $1)", Case);
            try
            {
                sql = ThreePart.Replace(sql, m => Schema(connection, Identifier(m.Groups[1].Value), Identifier(m.Groups[2].Value), attached) + "." + m.Groups[2].Value);
                var results = new List<StandInResult>();
                using (var command = new SqliteCommand(sql, connection))
                {
                    if (values != null)
                        foreach (var value in values) command.Parameters.Add(new SqliteParameter(value.Key, value.Value));
                    using (SqliteDataReader reader = command.ExecuteReader())
                        do
                        {
                            int n = reader.FieldCount;
                            if (n == 0) continue;
                            var result = new StandInResult { Names = new string[n], Types = new string[n], FieldTypes = new Type[n] };
                            while (reader.Read())
                            {
                                var row = new object[n];
                                reader.GetValues(row);
                                result.Rows.Add(row);
                            }
                            for (int i = 0; i < n; i++)
                            {
                                result.Names[i] = reader.GetName(i);
                                result.Types[i] = reader.GetDataTypeName(i);
                                result.FieldTypes[i] = reader.GetFieldType(i);
                            }
                            results.Add(result);
                        } while (reader.NextResult());
                }
                return results;
            }
            finally
            {
                foreach (string schema in attached) StandInData.Run(connection, "DETACH DATABASE " + schema);
            }
        }

        /// <summary>
        /// The SQLite schema of a three-part name's database: main for the session's own, temp for
        /// master.dbo.sysdatabases, else the database's file attached under its name.
        /// </summary>
        string Schema(SqliteConnection connection, string database, string table, List<string> attached)
        {
            if (database.Equals("master", StringComparison.OrdinalIgnoreCase) && table.Equals("sysdatabases", StringComparison.OrdinalIgnoreCase)) return "temp";
            if (database.Equals(Database, StringComparison.OrdinalIgnoreCase)) return "main";
            string schema = "\"" + database.Replace("\"", "\"\"") + "\"";
            if (attached.Contains(schema)) return schema;
            string file = StandInData.HeldFile(database);
            if (file == null) throw Error("Database '" + database + "' does not exist. Make sure that the name is entered correctly.");
            StandInData.Run(connection, "ATTACH DATABASE @p0 AS " + schema, file);
            attached.Add(schema);
            return schema;
        }
    }
}
