// Stands in for ADODB, the COM library of Microsoft ActiveX Data Objects (ADO): the connection,
// recordset, fields and properties the library calls. Statements run as the SQL Server stand-in
// runs them, in a Torvaza.Stubs.StandInSession over the databases of Torvaza.Stubs.StandInData.
using System;
using System.Collections.Generic;
using System.IO;
using Torvaza.Stubs;

namespace ADODB
{
    public enum CursorLocationEnum { adUseClient }
    public enum CursorTypeEnum { adOpenStatic }
    public enum LockTypeEnum { adLockOptimistic }

    public interface _Connection
    {
        CursorLocationEnum CursorLocation { get; set; }
        void Open(string ConnectionString, string UserID, string Password, int Options);
        void Close();
    }

    /// <summary>
    /// A connection to one database. Open understands the strings the library builds:
    /// ODBC's "Driver={SQL Server};Server=…;Database=…" and OLE DB's "Provider=SQLOLEDB;…;Initial
    /// Catalog=…" open the database of that name, which the server must hold (master when none is named);
    /// Jet's "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=&lt;file&gt;" opens the SQLite file at that path.
    /// </summary>
    public class Connection : _Connection
    {
        internal StandInSession Session;
        private string database = "";
        private string dataSource = "";

        public CursorLocationEnum CursorLocation { get; set; }

        /// <summary>The database the connection opened.</summary>
        public string DefaultDatabase { get { return database; } }

        /// <summary>The connection's dynamic properties: "Current Catalog" and "Data Source".</summary>
        public Properties Properties
        {
            get
            {
                var properties = new Properties();
                properties.Add("Current Catalog", database);
                properties.Add("Data Source", dataSource);
                return properties;
            }
        }

        public void Open(string ConnectionString, string UserID, string Password, int Options)
        {
            if (Session != null) throw new InvalidOperationException("Operation is not allowed when the object is open.");
            var parts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string part in ConnectionString.Split(';'))
            {
                int equals = part.IndexOf('=');
                if (equals > 0) parts[part.Substring(0, equals).Trim()] = part.Substring(equals + 1).Trim();
            }
            string provider, path;
            parts.TryGetValue("Provider", out provider);
            if (provider != null && provider.StartsWith("Microsoft.Jet.OLEDB", StringComparison.OrdinalIgnoreCase))
            {
                parts.TryGetValue("Data Source", out path);
                if (string.IsNullOrEmpty(path) || !File.Exists(path)) throw new FileNotFoundException("Could not find file '" + path + "'.", path);
                database = Path.GetFileNameWithoutExtension(path);
                Session = new StandInSession(database, path);
                dataSource = path;
                return;
            }
            if (!parts.TryGetValue("Database", out database) && !parts.TryGetValue("Initial Catalog", out database)) database = "master";
            if (!parts.TryGetValue("Server", out dataSource) && !parts.TryGetValue("Data Source", out dataSource)) dataSource = "";
            Session = new StandInSession(database);
        }

        public void Close()
        {
            if (Session == null) throw new InvalidOperationException("Operation is not allowed when the object is closed.");
            Session = null;
        }
    }

    public class ConnectionClass : Connection
    {
    }

    public class Properties
    {
        private readonly List<Property> items = new List<Property>();

        internal void Add(string name, object value)
        {
            items.Add(new Property { Name = name, Value = value });
        }

        public Property this[object Index]
        {
            get
            {
                foreach (Property property in items)
                    if (string.Equals(property.Name, Convert.ToString(Index), StringComparison.OrdinalIgnoreCase)) return property;
                throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
            }
        }
    }

    public class Property
    {
        public string Name { get; internal set; }
        public object Value { get; internal set; }
    }

    public interface _Recordset
    {
        Fields Fields { get; }
        int RecordCount { get; }
        bool EOF { get; }
        void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options);
        void MoveFirst();
        void MoveNext();
        void Close();
    }

    /// <summary>
    /// The rows of a statement, read in full when it opens (a static client-side cursor), with
    /// the current record at the first row. A statement that returns no rows opens without rows;
    /// the further result sets of a batch are had through NextRecordset.
    /// </summary>
    public class Recordset : _Recordset
    {
        private string[] names;
        private List<object[]> rows;
        private int position;
        private Queue<KeyValuePair<string[], List<object[]>>> further;
        private int recordsAffected;

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
        {
            var connection = ActiveConnection as Connection;
            if (connection == null || connection.Session == null) throw new InvalidOperationException("Operation is not allowed when the object is closed.");
            var sets = new Queue<KeyValuePair<string[], List<object[]>>>();
            long changes;
            foreach (StandInResult result in connection.Session.Execute(Convert.ToString(Source), null, out changes))
                sets.Enqueue(new KeyValuePair<string[], List<object[]>>(result.Names, result.Rows));
            recordsAffected = (int)changes;
            if (sets.Count == 0) sets.Enqueue(new KeyValuePair<string[], List<object[]>>(new string[0], new List<object[]>()));
            Load(sets);
        }

        private void Load(Queue<KeyValuePair<string[], List<object[]>>> sets)
        {
            KeyValuePair<string[], List<object[]>> first = sets.Dequeue();
            names = first.Key;
            rows = first.Value;
            position = 0;
            further = sets;
        }

        /// <summary>The next result set of the batch as a recordset, or null when there is none.</summary>
        public Recordset NextRecordset(out object RecordsAffected)
        {
            Check();
            RecordsAffected = recordsAffected;
            if (further.Count == 0) return null;
            var next = new Recordset { recordsAffected = recordsAffected };
            next.Load(further);
            return next;
        }

        public Fields Fields { get { Check(); return new Fields(this); } }

        public int RecordCount { get { Check(); return rows.Count; } }

        public bool EOF { get { Check(); return position >= rows.Count; } }

        public void MoveFirst()
        {
            Check();
            if (rows.Count == 0) throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
            position = 0;
        }

        public void MoveNext()
        {
            Check();
            if (position >= rows.Count) throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
            position++;
        }

        public void Close()
        {
            Check();
            rows = null;
            names = null;
        }

        private void Check()
        {
            if (rows == null) throw new InvalidOperationException("Operation is not allowed when the object is closed.");
        }

        internal int Count { get { return names.Length; } }

        internal string NameAt(int index) { return names[index]; }

        internal int IndexOf(string name)
        {
            for (int i = 0; i < names.Length; i++)
                if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        internal object ValueAt(int index)
        {
            if (position >= rows.Count) throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
            return rows[position][index];
        }
    }

    /// <summary>The columns of a recordset, by name (case-insensitive) or by index.</summary>
    public class Fields
    {
        private readonly Recordset recordset;

        internal Fields(Recordset recordset)
        {
            this.recordset = recordset;
        }

        public int Count { get { return recordset.Count; } }

        public Field this[object Index]
        {
            get
            {
                int index = Index is string ? recordset.IndexOf((string)Index) : Convert.ToInt32(Index);
                if (index < 0 || index >= recordset.Count)
                    throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
                return new Field(recordset, index);
            }
        }
    }

    /// <summary>A column of a recordset; its Value is that of the current record (DBNull for NULL).</summary>
    public class Field
    {
        private readonly Recordset recordset;
        private readonly int index;

        internal Field(Recordset recordset, int index)
        {
            this.recordset = recordset;
            this.index = index;
        }

        public string Name { get { return recordset.NameAt(index); } }

        public object Value { get { return recordset.ValueAt(index); } }
    }
}
