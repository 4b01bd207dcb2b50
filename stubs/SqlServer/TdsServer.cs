// Stand-in for SQL Server. It listens on 127.0.0.1 and serves System.Data.SqlClient over TDS:
// PRELOGIN (no encryption), LOGIN7 (any user and password) and SQL batches, which it runs as they
// come on a SQLite database file, with a SQL function GETDATE() that gives the local time as
// 'yyyy-MM-dd HH:mm:ss.fff' text. Rows go back as result sets (integer as bigint, real as float,
// text as nvarchar, blob as varbinary(max)), statements without rows as a DONE row count, and a
// SQLite error as an ERROR token, which SqlClient raises as SqlException with SQLite's message.
// One thread per connection. No parameterized (RPC) requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    public sealed class TdsServer : IDisposable
    {
        private const byte PreLogin = 0x12;
        private const byte Login7 = 0x10;
        private const byte SqlBatch = 0x01;
        private const byte Attention = 0x06;

        private const ushort DoneFinal = 0x0000;
        private const ushort DoneMore = 0x0001;
        private const ushort DoneError = 0x0002;
        private const ushort DoneCount = 0x0010;
        private const ushort DoneAttention = 0x0020;

        private const string ServerName = "SqlServer";

        // VERSION 16.0.4000.0, then ENCRYPTION 0x02 (not supported), so the client starts no TLS.
        private static readonly byte[] PreLoginReply =
        {
            0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF,
            0x10, 0x00, 0x0F, 0xA0, 0x00, 0x00, 0x02
        };

        // Collation sent with every nvarchar column (Latin1_General, LCID 0x0409).
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private enum Kind { Integer, Real, Text, Blob }

        private readonly string connectionString;
        private TcpListener listener;

        /// <summary>
        /// Keeps the data in databaseFile. When that file does not exist yet, it is created and
        /// each script is run on it.
        /// </summary>
        public TdsServer(string databaseFile, params string[] scripts)
        {
            connectionString = new SqliteConnectionStringBuilder { DataSource = databaseFile }.ToString();
            if (File.Exists(databaseFile))
            {
                return;
            }
            using (SqliteConnection db = OpenDatabase())
            {
                foreach (string script in scripts)
                {
                    using (SqliteCommand command = db.CreateCommand())
                    {
                        command.CommandText = File.ReadAllText(script);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private SqliteConnection OpenDatabase()
        {
            SqliteConnection db = new SqliteConnection(connectionString);
            db.Open();
            db.CreateFunction("GETDATE", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            return db;
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (SqliteConnection db = OpenDatabase())
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    byte type;
                    byte[] body;
                    while (ReadMessage(stream, out type, out body))
                    {
                        switch (type)
                        {
                            case PreLogin:
                                Send(stream, PreLoginReply);
                                break;
                            case Login7:
                                Send(stream, LoginReply());
                                break;
                            case SqlBatch:
                                Send(stream, RunBatch(db, body));
                                break;
                            case Attention:
                                Send(stream, Reply(w => WriteDone(w, DoneAttention, 0)));
                                break;
                            default:
                                Send(stream, Reply(w => WriteError(w, "TDS message type 0x" + type.ToString("X2") + " is not supported")));
                                break;
                        }
                    }
                }
                catch (IOException)
                {
                    // The client closed the connection.
                }
            }
        }

        /// <summary>
        /// Reads one message, joining its packets' bodies up to the one marked end of message.
        /// Returns false when the client has closed the connection.
        /// </summary>
        private static bool ReadMessage(Stream stream, out byte type, out byte[] body)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            body = null;
            do
            {
                if (stream.ReadAtLeast(header, header.Length, false) < header.Length)
                {
                    return false;
                }
                type = header[0];
                byte[] part = new byte[(header[2] << 8 | header[3]) - header.Length];
                if (stream.ReadAtLeast(part, part.Length, false) < part.Length)
                {
                    return false;
                }
                message.Write(part, 0, part.Length);
            }
            while ((header[1] & 0x01) == 0);
            body = message.ToArray();
            return true;
        }

        /// <summary>
        /// Sends a reply as packets of at most 4096 bytes, the size the client expects.
        /// </summary>
        private static void Send(Stream stream, byte[] body)
        {
            const int maxBody = 4096 - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(maxBody, body.Length - offset);
                byte[] packet = new byte[8 + length];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + length == body.Length ? 0x01 : 0x00);
                packet[2] = (byte)((packet.Length >> 8) & 0xFF);
                packet[3] = (byte)(packet.Length & 0xFF);
                packet[6] = packetId++;
                Buffer.BlockCopy(body, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            }
            while (offset < body.Length);
        }

        private static byte[] Reply(Action<BinaryWriter> write)
        {
            MemoryStream reply = new MemoryStream();
            using (BinaryWriter w = new BinaryWriter(reply))
            {
                write(w);
            }
            return reply.ToArray();
        }

        private static byte[] LoginReply()
        {
            return Reply(w =>
            {
                byte[] progName = Encoding.Unicode.GetBytes(ServerName);
                w.Write((byte)0xAD);
                w.Write((ushort)(1 + 4 + 1 + progName.Length + 4));
                w.Write((byte)0x01);
                w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                WriteBVarChar(w, ServerName);
                w.Write(new byte[] { 16, 0, 0x0F, 0xA0 });
                WriteDone(w, DoneFinal, 0);
            });
        }

        /// <summary>
        /// Runs one SQL batch: ALL_HEADERS, then the SQL text as UTF-16.
        /// </summary>
        private static byte[] RunBatch(SqliteConnection db, byte[] body)
        {
            int headersLength = BitConverter.ToInt32(body, 0);
            string sql = Encoding.Unicode.GetString(body, headersLength, body.Length - headersLength);
            try
            {
                return Reply(w =>
                {
                    using (SqliteCommand command = db.CreateCommand())
                    {
                        command.CommandText = sql;
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            // The DONE of a result set says whether another one follows, so each
                            // is written when the next one starts or the batch ends.
                            long? rowCount = null;
                            do
                            {
                                if (reader.FieldCount == 0)
                                {
                                    continue;
                                }
                                if (rowCount.HasValue)
                                {
                                    WriteDone(w, DoneMore | DoneCount, rowCount.Value);
                                }
                                rowCount = WriteResultSet(w, reader);
                            }
                            while (reader.NextResult());

                            if (rowCount.HasValue)
                            {
                                WriteDone(w, DoneCount, rowCount.Value);
                            }
                            else if (reader.RecordsAffected >= 0)
                            {
                                WriteDone(w, DoneCount, reader.RecordsAffected);
                            }
                            else
                            {
                                WriteDone(w, DoneFinal, 0);
                            }
                        }
                    }
                });
            }
            catch (Exception e)
            {
                return Reply(w => WriteError(w, e.Message));
            }
        }

        /// <summary>
        /// Writes COLMETADATA and one ROW per row, and returns the row count. Each column's type
        /// comes from its values; a column whose values are of several kinds goes as text, and a
        /// text column's values are turned into strings once, here.
        /// </summary>
        private static long WriteResultSet(BinaryWriter w, SqliteDataReader reader)
        {
            int count = reader.FieldCount;
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[count];
                reader.GetValues(row);
                rows.Add(row);
            }

            Kind[] kinds = new Kind[count];
            bool[] longText = new bool[count];
            for (int c = 0; c < count; c++)
            {
                Kind? kind = null;
                foreach (object[] row in rows)
                {
                    if (row[c] is DBNull)
                    {
                        continue;
                    }
                    Kind valueKind = row[c] is long ? Kind.Integer : row[c] is double ? Kind.Real : row[c] is byte[] ? Kind.Blob : Kind.Text;
                    kind = kind.HasValue && kind.Value != valueKind ? Kind.Text : valueKind;
                }
                kinds[c] = kind ?? Kind.Text;
                if (kinds[c] == Kind.Text)
                {
                    foreach (object[] row in rows)
                    {
                        if (!(row[c] is DBNull))
                        {
                            row[c] = Convert.ToString(row[c], CultureInfo.InvariantCulture);
                            longText[c] |= ((string)row[c]).Length > 4000;
                        }
                    }
                }
            }

            w.Write((byte)0x81);
            w.Write((ushort)count);
            for (int c = 0; c < count; c++)
            {
                w.Write(0u);
                w.Write((ushort)0x0001);
                switch (kinds[c])
                {
                    case Kind.Integer:
                        w.Write(new byte[] { 0x26, 8 });
                        break;
                    case Kind.Real:
                        w.Write(new byte[] { 0x6D, 8 });
                        break;
                    case Kind.Blob:
                        w.Write(new byte[] { 0xA5, 0xFF, 0xFF });
                        break;
                    default:
                        w.Write((byte)0xE7);
                        w.Write(longText[c] ? (ushort)0xFFFF : (ushort)8000);
                        w.Write(Collation);
                        break;
                }
                WriteBVarChar(w, reader.GetName(c));
            }

            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int c = 0; c < count; c++)
                {
                    object value = row[c];
                    bool isNull = value is DBNull;
                    switch (kinds[c])
                    {
                        case Kind.Integer:
                            w.Write((byte)(isNull ? 0 : 8));
                            if (!isNull)
                            {
                                w.Write((long)value);
                            }
                            break;
                        case Kind.Real:
                            w.Write((byte)(isNull ? 0 : 8));
                            if (!isNull)
                            {
                                w.Write((double)value);
                            }
                            break;
                        case Kind.Blob:
                            WritePlp(w, isNull ? null : (byte[])value);
                            break;
                        default:
                            byte[] text = isNull ? null : Encoding.Unicode.GetBytes((string)value);
                            if (longText[c])
                            {
                                WritePlp(w, text);
                            }
                            else
                            {
                                w.Write(isNull ? (ushort)0xFFFF : (ushort)text.Length);
                                if (!isNull)
                                {
                                    w.Write(text);
                                }
                            }
                            break;
                    }
                }
            }
            return rows.Count;
        }

        /// <summary>
        /// A partially length-prefixed value: total length, one chunk, then the zero terminator.
        /// </summary>
        private static void WritePlp(BinaryWriter w, byte[] value)
        {
            if (value == null)
            {
                w.Write(ulong.MaxValue);
                return;
            }
            w.Write((ulong)value.Length);
            if (value.Length > 0)
            {
                w.Write((uint)value.Length);
                w.Write(value);
            }
            w.Write(0u);
        }

        private static void WriteBVarChar(BinaryWriter w, string value)
        {
            w.Write((byte)value.Length);
            w.Write(Encoding.Unicode.GetBytes(value));
        }

        private static void WriteDone(BinaryWriter w, ushort status, long rowCount)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write((ushort)0);
            w.Write(rowCount);
        }

        /// <summary>
        /// An ERROR token of class 16, which SqlClient raises as SqlException with this message,
        /// then the DONE that ends the batch.
        /// </summary>
        private static void WriteError(BinaryWriter w, string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message);
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + ServerName.Length * 2 + 1 + 4));
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)(text.Length / 2));
            w.Write(text);
            WriteBVarChar(w, ServerName);
            WriteBVarChar(w, "");
            w.Write(0);
            WriteDone(w, DoneError, 0);
        }
    }
}
