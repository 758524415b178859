// Stands in for Microsoft SQL Server: listens on 127.0.0.1, speaks the part of TDS 7.4 (MS-TDS)
// that System.Data.SqlClient uses (PRELOGIN without encryption, LOGIN7 with a SQL login or with an
// integrated-security token that GSSAPI checks (kerberos/setup.sh makes the realm and keytab), SQL
// batches, RPC sp_executesql) and runs each batch in the client's StandInSession: on SQLite through
// Mono.Data.Sqlite, one database file per database the stand-in holds (StandInData).
// Usage: mono SqlServerStandIn.exe <port> [data folder]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace Torvaza.Stubs.SqlServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            if (args.Length > 1) Environment.SetEnvironmentVariable("TORVAZA_SQL_DATA", Path.GetFullPath(args[1]));
            // Listens only on the loopback address, while SQL Server accepts connections on
            // whichever addresses and ports it is configured for.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1," + port + ", data in " + StandInData.Folder);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new TdsSession(client).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>One client connection: reads TDS messages and answers them.</summary>
    public class TdsSession
    {
        const int PacketSize = 4096;
        // Chinese_PRC_CI_AS: LCID 0x0804, case-insensitive, code page 936 for varchar data.
        static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        readonly TcpClient client;
        readonly Stream stream;
        StandInSession session;
        string database;
        bool reset;
        byte packetId;

        public TdsSession(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    switch (type)
                    {
                        case 0x12: Send(PreLoginAnswer()); break;
                        case 0x10: if (!Login(message)) return; break;
                        case 0x01: Send(Execute(Encoding.Unicode.GetString(message, SkipHeaders(message), message.Length - SkipHeaders(message)), null, false)); break;
                        case 0x03: Send(Rpc(message)); break;
                        case 0x06: var w = Writer(); Done(w, 0xFD, 0x20, 0, 0); Send(w); break;
                        default: Send(ErrorAnswer("TDS message type " + type + " is not supported by this stand-in.", false)); break;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            finally
            {
                client.Close();
            }
        }

        /// <summary>Reads packets up to the end-of-message one; null when the client has gone.</summary>
        byte[] ReadMessage(out byte type)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                if (message.Length == 0 && (header[1] & 0x18) != 0) reset = true; // a pooled connection is reset to its login's database
                var body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        bool ReadFully(byte[] buffer, int count)
        {
            for (int done = 0, n; done < count; done += n)
                if ((n = stream.Read(buffer, done, count - done)) <= 0) return false;
            return true;
        }

        /// <summary>Sends a tabular-result message, split into packets.</summary>
        void Send(BinaryWriter w)
        {
            byte[] data = ((MemoryStream)w.BaseStream).ToArray();
            int offset = 0;
            do
            {
                int size = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + size == data.Length;
                // Every packet carries the fixed SPID 0x33 (51) for every connection, whereas SQL
                // Server gives each session its own SPID in the packet header.
                stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0x33, ++packetId, 0 }, 0, 8);
                stream.Write(data, offset, size);
                offset += size;
            } while (offset < data.Length);
        }

        static BinaryWriter Writer()
        {
            return new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        }

        static void BVarChar(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }

        static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write((byte)(type == 7 ? newValue.Length : newValue.Length / 2));
            w.Write(newValue);
            w.Write((byte)(type == 7 ? oldValue.Length : oldValue.Length / 2));
            w.Write(oldValue);
        }

        static void Error(BinaryWriter w, int number, string text)
        {
            byte[] message = Encoding.Unicode.GetBytes(text.Length > 4000 ? text.Substring(0, 4000) : text);
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length + 1 + 1 + 4));
            w.Write(number);
            w.Write((byte)1);   // state
            w.Write((byte)16);  // class: a user error, the connection stays open
            w.Write((ushort)(message.Length / 2));
            w.Write(message);
            w.Write((byte)0);   // server name
            w.Write((byte)0);   // procedure name
            w.Write(1);         // line
        }

        static BinaryWriter ErrorAnswer(string text, bool rpc)
        {
            BinaryWriter w = Writer();
            Error(w, 50000, text);
            Done(w, rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
            return w;
        }

        /// <summary>PRELOGIN answer: version, encryption not supported, no instance check, no MARS.</summary>
        static BinaryWriter PreLoginAnswer()
        {
            BinaryWriter w = Writer();
            // The encryption option is 2 (ENCRYPT_NOT_SUP), so the login and all later traffic
            // stay unencrypted, whereas SQL Server normally encrypts at least the LOGIN7 packet.
            byte[][] options = { new byte[] { 14, 0, 0x0C, 0x1C, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] option in options) w.Write(option);
            return w;
        }

        /// <summary>
        /// LOGIN7: any SQL login and password is taken; a login that carries an integrated-security
        /// (SSPI) token is taken once GSSAPI accepts the token (Accept). The database named in the
        /// login (master when none) must be one the stand-in holds.
        /// </summary>
        bool Login(byte[] m)
        {
            // The user name and password fields are never read, so any SQL login is taken, whereas
            // SQL Server checks them and refuses a bad login with error 18456.
            Func<int, string> field = at => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
            database = field(68);
            // An empty database field gives master here, while SQL Server uses the default
            // database set for the login.
            if (database == "") database = "master";
            int sspiLength = BitConverter.ToUInt16(m, 80);
            string refused = (m[25] & 0x80) != 0 || sspiLength > 0 ? Accept(Slice(m, BitConverter.ToUInt16(m, 78), sspiLength)) : null;
            if (refused != null)
            {
                Send(ErrorAnswer("Login failed: " + refused, false));
                return false;
            }
            try
            {
                session = new StandInSession(database);
            }
            catch (Exception e)
            {
                Send(ErrorAnswer(e.Message, false));
                return false;
            }
            BinaryWriter w = Writer();
            // The database, collation and packet size changes are always sent as these fixed
            // values, whatever packet size the client asked for in LOGIN7.
            EnvChange(w, 1, Encoding.Unicode.GetBytes(database), Encoding.Unicode.GetBytes("master"));
            EnvChange(w, 7, Collation, new byte[0]);
            EnvChange(w, 4, Encoding.Unicode.GetBytes(PacketSize.ToString()), Encoding.Unicode.GetBytes(PacketSize.ToString()));
            string program = "Microsoft SQL Server";
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + program.Length * 2 + 4));
            w.Write((byte)1);                                   // interface: T-SQL
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });     // TDS 7.4
            BVarChar(w, program);
            w.Write(new byte[] { 14, 0, 0x0C, 0x1C });          // server version 14.0.3100
            Done(w, 0xFD, 0, 0, 0);
            Send(w);
            return true;
        }

        /// <summary>
        /// Integrated security: hands the client's token (SPNEGO/Kerberos) to the machine's GSSAPI,
        /// which checks it with the service key of the keytab KRB5_KTNAME names; while GSSAPI needs
        /// more legs, its reply goes back in an SSPI token and the client's next SSPI message is
        /// taken. Null once the context is complete, else GSSAPI's reason.
        /// </summary>
        string Accept(byte[] token)
        {
            IntPtr context = IntPtr.Zero;
            try
            {
                while (true)
                {
                    uint major, minor, released;
                    var output = new Gss.Buffer();
                    GCHandle pinned = GCHandle.Alloc(token, GCHandleType.Pinned);
                    try
                    {
                        var input = new Gss.Buffer { Length = (UIntPtr)token.Length, Value = pinned.AddrOfPinnedObject() };
                        major = Gss.gss_accept_sec_context(out minor, ref context, IntPtr.Zero, ref input, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, ref output, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                    }
                    finally { pinned.Free(); }
                    byte[] reply = new byte[(int)output.Length];
                    if (reply.Length > 0) Marshal.Copy(output.Value, reply, 0, reply.Length);
                    Gss.gss_release_buffer(out released, ref output);
                    if ((major & 0xFFFF0000) != 0) return Gss.Status(major, 1) + " " + Gss.Status(minor, 2);
                    if ((major & 1) == 0) return null; // complete: no GSS_S_CONTINUE_NEEDED
                    BinaryWriter w = Writer();
                    w.Write((byte)0xED);
                    w.Write((ushort)reply.Length);
                    w.Write(reply);
                    Send(w);
                    byte type;
                    if ((token = ReadMessage(out type)) == null || type != 0x11) return "the client sent no SSPI message.";
                }
            }
            finally
            {
                uint minor;
                if (context != IntPtr.Zero) Gss.gss_delete_sec_context(out minor, ref context, IntPtr.Zero);
            }
        }

        /// <summary>Offset after ALL_HEADERS, which TDS 7.2 and later put before a batch or RPC.</summary>
        static int SkipHeaders(byte[] m)
        {
            return m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;
        }

        /// <summary>RPC: only sp_executesql (statement, declarations, then the named values).</summary>
        BinaryWriter Rpc(byte[] m)
        {
            int p = SkipHeaders(m);
            int nameLength = BitConverter.ToUInt16(m, p);
            p += 2;
            // Only procedure ID 10 (sp_executesql) or a name equal to it, in any case, is run; any
            // other procedure gets "Could not find stored procedure", unlike SQL Server, which
            // runs it.
            string procedure = nameLength == 0xFFFF ? (BitConverter.ToUInt16(m, p) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(m, p)) : Encoding.Unicode.GetString(m, p, nameLength * 2);
            p += nameLength == 0xFFFF ? 2 : nameLength * 2;
            p += 2; // option flags
            var values = new List<KeyValuePair<string, object>>();
            try
            {
                while (p < m.Length && m[p] != 0x80 && m[p] != 0xFF)
                {
                    string name = Encoding.Unicode.GetString(m, p + 1, m[p] * 2);
                    p += 1 + m[p] * 2 + 1; // name and status flags
                    values.Add(new KeyValuePair<string, object>(name, ReadValue(m, ref p)));
                }
            }
            catch (NotSupportedException e)
            {
                return ErrorAnswer(e.Message, true);
            }
            if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0 || !(values[0].Value is string))
                return ErrorAnswer("Could not find stored procedure '" + procedure + "'.", true);
            // The second value, the parameter declarations, is dropped and the remaining named
            // values are handed over as read, so their types come from the TDS type info and not
            // from the declarations as in SQL Server; output parameters get no RETURNVALUE token.
            return Execute((string)values[0].Value, values.GetRange(Math.Min(2, values.Count), values.Count - Math.Min(2, values.Count)), true);
        }

        /// <summary>Reads a parameter's TYPE_INFO and value.</summary>
        static object ReadValue(byte[] m, ref int p)
        {
            byte type = m[p++];
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: case 0x6A: case 0x6C:
                    {
                        p++; // maximum length
                        byte scale = 0;
                        if (type == 0x6A || type == 0x6C) { scale = m[p + 1]; p += 2; }
                        int length = m[p++];
                        int at = p;
                        p += length;
                        if (length == 0) return DBNull.Value;
                        switch (type)
                        {
                            case 0x26: return length == 1 ? m[at] : length == 2 ? BitConverter.ToInt16(m, at) : length == 4 ? BitConverter.ToInt32(m, at) : (object)BitConverter.ToInt64(m, at);
                            case 0x68: return m[at] != 0;
                            case 0x6D: return length == 4 ? BitConverter.ToSingle(m, at) : (object)BitConverter.ToDouble(m, at);
                            case 0x6E: return (length == 4 ? BitConverter.ToInt32(m, at) : ((long)BitConverter.ToInt32(m, at) << 32) | BitConverter.ToUInt32(m, at + 4)) / 10000m;
                            case 0x6F:
                                return length == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, at)).AddMinutes(BitConverter.ToUInt16(m, at + 2))
                                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, at)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, at + 4) / 0.3));
                            case 0x24: return new Guid(Slice(m, at, 16));
                            default:
                                int[] bits = new int[3];
                                for (int i = 0; i < 12 && i < length - 1; i++) bits[i / 4] |= m[at + 1 + i] << (8 * (i % 4));
                                return new decimal(bits[0], bits[1], bits[2], m[at] == 0, scale);
                        }
                    }
                case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int max = BitConverter.ToUInt16(m, p);
                        p += 2;
                        bool text = type != 0xA5 && type != 0xAD;
                        if (text) p += 5; // collation
                        byte[] data;
                        if (max == 0xFFFF) data = ReadPlp(m, ref p);
                        else
                        {
                            int length = BitConverter.ToUInt16(m, p);
                            p += 2;
                            data = length == 0xFFFF ? null : Slice(m, p, length);
                            if (data != null) p += length;
                        }
                        return data == null ? DBNull.Value : !text ? data : (object)(type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.GetEncoding(936)).GetString(data);
                    }
                case 0x63: case 0x23: case 0x22:
                    {
                        p += 4 + (type == 0x22 ? 0 : 5); // maximum length, collation
                        int length = BitConverter.ToInt32(m, p);
                        p += 4;
                        if (length < 0) return DBNull.Value;
                        p += length;
                        if (type == 0x22) return Slice(m, p - length, length);
                        return (type == 0x63 ? Encoding.Unicode : Encoding.GetEncoding(936)).GetString(m, p - length, length);
                    }
                default:
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by this stand-in.");
            }
        }

        static byte[] Slice(byte[] m, int at, int length)
        {
            var data = new byte[length];
            Buffer.BlockCopy(m, at, data, 0, length);
            return data;
        }

        /// <summary>A partially length-prefixed value: total length, then chunks up to a zero-length one.</summary>
        static byte[] ReadPlp(byte[] m, ref int p)
        {
            ulong total = BitConverter.ToUInt64(m, p);
            p += 8;
            if (total == ulong.MaxValue) return null;
            var data = new MemoryStream();
            for (int chunk; (chunk = BitConverter.ToInt32(m, p)) != 0; p += chunk)
            {
                p += 4;
                data.Write(m, p, chunk);
            }
            p += 4;
            return data.ToArray();
        }

        /// <summary>
        /// Runs the batch in the session and answers with each result (column metadata, rows, a
        /// count), the database a USE went to, then the rows changed; an error comes back as a SQL error.
        /// </summary>
        BinaryWriter Execute(string sql, List<KeyValuePair<string, object>> values, bool rpc)
        {
            BinaryWriter w = Writer();
            byte doneToken = rpc ? (byte)0xFF : (byte)0xFD;
            try
            {
                if (reset) session = new StandInSession(database);
                reset = false;
                string before = session.Database;
                long changes;
                foreach (StandInResult result in session.Execute(sql, values, out changes)) WriteResult(w, result, doneToken);
                if (session.Database != before) EnvChange(w, 1, Encoding.Unicode.GetBytes(session.Database), Encoding.Unicode.GetBytes(before));
                // As SQL Server, a count only where the batch has a statement that changes rows (DDL gives -1).
                bool counted = Regex.IsMatch(sql, @"\b(insert|update|delete|replace)\b", RegexOptions.IgnoreCase);
                Done(w, doneToken, (ushort)((rpc ? 0x01 : 0) | (counted ? 0x10 : 0)), 0, changes);
                if (rpc)
                {
                    w.Write((byte)0x79);
                    w.Write(0); // return status
                    Done(w, 0xFE, 0, 0, 0);
                }
            }
            catch (Exception e)
            {
                // The error number is SQLite's nonzero error code or 50000, never the number SQL
                // Server would give for the same failure.
                Error(w, e is SqliteException && ((SqliteException)e).ErrorCode != 0 ? (int)((SqliteException)e).ErrorCode : 50000, e is SqliteException ? e.Message.Replace(Environment.NewLine, " ") : e.GetType().Name + ": " + e.Message);
                Done(w, rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
            }
            return w;
        }

        /// <summary>
        /// One result set. Each column's TDS type follows the values SQLite gives: whole numbers
        /// as int (bigint when one does not fit or the column is declared bigint), reals as float,
        /// booleans as bit, dates as datetime, blobs as varbinary(max), the rest as nvarchar(max).
        /// </summary>
        static void WriteResult(BinaryWriter w, StandInResult result, byte doneToken)
        {
            int n = result.Names.Length;
            List<object[]> rows = result.Rows;
            var kinds = new char[n];
            for (int i = 0; i < n; i++)
            {
                bool big = result.Types[i].IndexOf("bigint", StringComparison.OrdinalIgnoreCase) >= 0;
                // Column types are worked out from the .NET values SQLite returns and not from a
                // declared SQL Server type; for example, a column with one row holding 5 and
                // another holding 2.5 is sent as float.
                kinds[i] = KindOf(result.FieldTypes[i], null, big);
                char found = ' ';
                foreach (object[] row in rows)
                {
                    if (row[i] is DBNull) continue;
                    char kind = KindOf(row[i].GetType(), row[i], big);
                    found = found == ' ' || found == kind ? kind : "il".IndexOf(found) >= 0 && "il".IndexOf(kind) >= 0 ? 'l'
                        : "ilbf".IndexOf(found) >= 0 && "ilbf".IndexOf(kind) >= 0 ? 'f' : 's';
                }
                if (found != ' ') kinds[i] = found;
            }
            w.Write((byte)0x81);
            w.Write((ushort)n);
            for (int i = 0; i < n; i++)
            {
                w.Write(0);           // user type
                w.Write((ushort)1);   // nullable
                switch (kinds[i])
                {
                    case 'i': w.Write(new byte[] { 0x26, 4 }); break;
                    case 'l': w.Write(new byte[] { 0x26, 8 }); break;
                    case 'b': w.Write(new byte[] { 0x68, 1 }); break;
                    case 'f': w.Write(new byte[] { 0x6D, 8 }); break;
                    case 'd': w.Write(new byte[] { 0x6F, 8 }); break;
                    case 'x': w.Write(new byte[] { 0xA5, 0xFF, 0xFF }); break;
                    default: w.Write(new byte[] { 0xE7, 0xFF, 0xFF }); w.Write(Collation); break;
                }
                BVarChar(w, result.Names[i]);
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < n; i++)
                {
                    object v = row[i];
                    bool isNull = v is DBNull;
                    switch (kinds[i])
                    {
                        case 'i': w.Write((byte)(isNull ? 0 : 4)); if (!isNull) w.Write(Convert.ToInt32(v)); break;
                        case 'l': w.Write((byte)(isNull ? 0 : 8)); if (!isNull) w.Write(Convert.ToInt64(v)); break;
                        case 'b': w.Write((byte)(isNull ? 0 : 1)); if (!isNull) w.Write(Convert.ToBoolean(v)); break;
                        case 'f': w.Write((byte)(isNull ? 0 : 8)); if (!isNull) w.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture)); break;
                        case 'd':
                            w.Write((byte)(isNull ? 0 : 8));
                            if (isNull) break;
                            DateTime d = (DateTime)v;
                            w.Write((int)(d.Date - new DateTime(1900, 1, 1)).TotalDays);
                            w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                            break;
                        default:
                            byte[] data = isNull ? null : kinds[i] == 'x' ? (byte[])v : Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                            w.Write(isNull ? ulong.MaxValue : (ulong)data.Length);
                            if (isNull) break;
                            if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
                            w.Write(0);
                            break;
                    }
                }
            }
            // Each result set ends with a DONE that carries status 0x11 (more, count) and command
            // 0xC1 (SELECT), even when it is not the last token and whatever statement produced
            // it.
            Done(w, doneToken, 0x11, 0xC1, rows.Count);
        }

        /// <summary>The column kind of a .NET type (and value) that Mono.Data.Sqlite returns.</summary>
        static char KindOf(Type t, object value, bool big)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32:
                    return 'i';
                case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                    return !big && (value == null || Convert.ToDecimal(value) >= int.MinValue && Convert.ToDecimal(value) <= int.MaxValue) ? 'i' : 'l';
                case TypeCode.Boolean: return 'b';
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: return 'f';
                case TypeCode.DateTime: return 'd';
                default: return t == typeof(byte[]) ? 'x' : 's';
            }
        }
    }

    /// <summary>The calls of the machine's GSSAPI (MIT libgssapi_krb5) that Accept makes.</summary>
    static class Gss
    {
        const string Library = "libgssapi_krb5.so.2";

        [StructLayout(LayoutKind.Sequential)]
        public struct Buffer
        {
            public UIntPtr Length;
            public IntPtr Value;
        }

        [DllImport(Library)]
        public static extern uint gss_accept_sec_context(out uint minor, ref IntPtr context, IntPtr acceptorCredential, ref Buffer input, IntPtr channelBindings,
            IntPtr sourceName, IntPtr mechanism, ref Buffer output, IntPtr flags, IntPtr timeValid, IntPtr delegatedCredential);

        [DllImport(Library)]
        public static extern uint gss_release_buffer(out uint minor, ref Buffer buffer);

        [DllImport(Library)]
        public static extern uint gss_delete_sec_context(out uint minor, ref IntPtr context, IntPtr output);

        [DllImport(Library)]
        static extern uint gss_display_status(out uint minor, uint status, int type, IntPtr mechanism, ref uint more, ref Buffer text);

        /// <summary>GSSAPI's text for a major (type 1) or mechanism's (type 2) status code.</summary>
        public static string Status(uint status, int type)
        {
            uint minor, more = 0;
            var text = new Buffer();
            if (gss_display_status(out minor, status, type, IntPtr.Zero, ref more, ref text) != 0) return "GSSAPI status " + status + ".";
            string shown = Marshal.PtrToStringAnsi(text.Value, (int)text.Length);
            gss_release_buffer(out minor, ref text);
            return shown + ".";
        }
    }
}
