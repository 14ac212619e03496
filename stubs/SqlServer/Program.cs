// SQL Server stand-in: no SQL Server runs on these machines, so this console program listens on a
// loopback port and speaks enough TDS (PRELOGIN without encryption, LOGIN7, SQL batches) for
// System.Data.SqlClient. Each batch is answered by Catalog from the catalog rows of a T-SQL script.
//   usage: SqlServer.exe <port> <script.sql>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SqlServer.exe <port> <script.sql>");
                return 2;
            }
            Catalog catalog = new Catalog(File.ReadAllText(args[1]));
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on port " + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread session = new Thread(new TdsSession(client, catalog).Run);
                session.IsBackground = true;
                session.Start();
            }
        }
    }

    /// <summary>
    /// One client connection: reads TDS messages and answers them.
    /// </summary>
    class TdsSession
    {
        const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Attention = 0x06, Reply = 0x04;
        const int PacketSize = 4096;

        readonly TcpClient _Client;
        readonly NetworkStream _Stream;
        readonly Catalog _Catalog;
        string _Database = "master";

        public TdsSession(TcpClient client, Catalog catalog)
        {
            _Client = client;
            _Stream = client.GetStream();
            _Catalog = catalog;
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
                        case PreLogin: Send(PreLoginResponse()); break;
                        case Login7: Send(LoginResponse(message)); break;
                        case SqlBatch: Send(BatchResponse(message)); break;
                        case Attention: Send(Done(0x0020, 0, 0)); break;
                        // RPC requests, which SqlClient sends for parameterized commands and
                        // stored procedures, end here with an error, unlike SQL Server.
                        default: Send(Concat(Error("Message type " + type + " is not supported"), Done(0x0002, 0, 0))); break;
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                _Client.Close();
            }
        }

        byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            type = 0;
            while (true)
            {
                byte[] header = ReadExactly(8);
                if (header == null) return null;
                type = header[0];
                byte[] body = ReadExactly(((header[2] << 8) | header[3]) - 8);
                if (body == null) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                n = _Stream.Read(buffer, read, count - read);
                if (n == 0) return null;
            }
            return buffer;
        }

        /// <summary>
        /// Sends a reply in packets of at most PacketSize bytes, the last one marked end of message.
        /// </summary>
        void Send(byte[] payload)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + length == payload.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, length);
                _Stream.Write(packet, 0, packet.Length);
                offset += length;
            } while (offset < payload.Length);
        }

        /// <summary>
        /// VERSION, ENCRYPTION (not supported, so that no TLS starts), INSTOPT and MARS.
        /// </summary>
        static byte[] PreLoginResponse()
        {
            byte[][] options = { new byte[] { 9, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, null, new byte[] { 0 } };
            MemoryStream headers = new MemoryStream(), data = new MemoryStream();
            int dataStart = 4 * 5 + 1;
            for (int token = 0; token < options.Length; token++)
            {
                if (options[token] == null) continue;
                int offset = dataStart + (int)data.Length;
                headers.Write(new byte[] { (byte)token, (byte)(offset >> 8), (byte)offset, 0, (byte)options[token].Length }, 0, 5);
                data.Write(options[token], 0, options[token].Length);
            }
            headers.WriteByte(0xFF);
            return Concat(headers.ToArray(), data.ToArray());
        }

        /// <summary>
        /// Takes the database from LOGIN7 (Initial Catalog) and acknowledges the login with TDS 7.4.
        /// </summary>
        byte[] LoginResponse(byte[] login)
        {
            // No user name or password is checked and a database that does not exist is taken as
            // given; SQL Server would refuse such a login.
            int offset = BitConverter.ToUInt16(login, 68), length = BitConverter.ToUInt16(login, 70);
            string previous = _Database;
            if (length > 0) _Database = Encoding.Unicode.GetString(login, offset, length * 2);

            Tokens tokens = new Tokens();
            tokens.Byte(0xE3);
            tokens.UShort(3 + 2 * (_Database.Length + previous.Length));
            tokens.Byte(1);
            tokens.BVarChar(_Database);
            tokens.BVarChar(previous);

            string server = "SQL Server stand-in";
            tokens.Byte(0xAD);
            tokens.UShort(1 + 4 + 1 + 2 * server.Length + 4);
            tokens.Byte(1);
            tokens.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            tokens.BVarChar(server);
            tokens.Bytes(new byte[] { 9, 0, 0, 0 });
            return Concat(tokens.ToArray(), Done(0, 0, 0));
        }

        byte[] BatchResponse(byte[] batch)
        {
            // TDS 7.2 and later put ALL_HEADERS, led by its total length, before the text.
            int headers = BitConverter.ToInt32(batch, 0);
            if (headers < 4 || headers > batch.Length) headers = 0;
            string sql = Encoding.Unicode.GetString(batch, headers, batch.Length - headers);
            List<Catalog.Result> results;
            try
            {
                // The database changes only at login, so a USE in a batch reaches SQLite and
                // fails, with no database change reported as SQL Server would.
                results = _Catalog.Query(_Database, sql);
            }
            catch (Exception ex)
            {
                return Concat(Error(ex.Message), Done(0x0002, 0, 0));
            }
            if (results.Count == 0) return Done(0, 0, 0);
            Tokens tokens = new Tokens();
            for (int i = 0; i < results.Count; i++)
            {
                WriteResult(tokens, results[i]);
                tokens.Bytes(Done((ushort)(0x0010 | (i < results.Count - 1 ? 0x0001 : 0)), 0xC1, results[i].Rows.Count));
            }
            return tokens.ToArray();
        }

        /// <summary>
        /// A column whose values are all integers goes out as int (INTN), any other as nvarchar.
        /// </summary>
        static void WriteResult(Tokens tokens, Catalog.Result result)
        {
            int count = result.Names.Count;
            bool[] isInt = new bool[count];
            // Columns go out only as int or nvarchar, so values of types such as bit, datetime or
            // money reach the client as int or text, unlike SQL Server, which sends each column's
            // own type.
            for (int c = 0; c < count; c++)
            {
                isInt[c] = true;
                foreach (object[] row in result.Rows)
                    if (!(row[c] is long || row[c] is int || row[c] is DBNull)) isInt[c] = false;
            }
            tokens.Byte(0x81);
            tokens.UShort(count);
            for (int c = 0; c < count; c++)
            {
                tokens.Int(0);
                tokens.UShort(0x0001);
                if (isInt[c])
                {
                    tokens.Byte(0x26);
                    tokens.Byte(4);
                }
                else
                {
                    tokens.Byte(0xE7);
                    tokens.UShort(8000);
                    tokens.Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
                }
                tokens.BVarChar(result.Names[c]);
            }
            foreach (object[] row in result.Rows)
            {
                tokens.Byte(0xD1);
                for (int c = 0; c < count; c++)
                {
                    if (isInt[c])
                    {
                        if (row[c] is DBNull) tokens.Byte(0);
                        else
                        {
                            tokens.Byte(4);
                            tokens.Int(Convert.ToInt32(row[c]));
                        }
                    }
                    else if (row[c] is DBNull) tokens.UShort(0xFFFF);
                    else
                    {
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[c]));
                        tokens.UShort(text.Length);
                        tokens.Bytes(text);
                    }
                }
            }
        }

        static byte[] Error(string message)
        {
            string server = "SqlServer";
            Tokens tokens = new Tokens();
            tokens.Byte(0xAA);
            tokens.UShort(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4);
            // Every failure is error 50000, state 1, class 16, whatever its cause, where SQL
            // Server sends a number of its own for each kind of error.
            tokens.Int(50000);
            tokens.Byte(1);
            tokens.Byte(16);
            tokens.UShort(message.Length);
            tokens.Bytes(Encoding.Unicode.GetBytes(message));
            tokens.BVarChar(server);
            tokens.BVarChar("");
            tokens.Int(1);
            return tokens.ToArray();
        }

        static byte[] Done(ushort status, ushort command, long rows)
        {
            Tokens tokens = new Tokens();
            tokens.Byte(0xFD);
            tokens.UShort(status);
            tokens.UShort(command);
            tokens.Bytes(BitConverter.GetBytes(rows));
            return tokens.ToArray();
        }

        static byte[] Concat(byte[] first, byte[] second)
        {
            byte[] all = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, all, 0, first.Length);
            Buffer.BlockCopy(second, 0, all, first.Length, second.Length);
            return all;
        }

        /// <summary>
        /// A token stream in TDS byte order (little-endian).
        /// </summary>
        class Tokens
        {
            readonly MemoryStream _Stream = new MemoryStream();

            public void Byte(int value) { _Stream.WriteByte((byte)value); }
            public void UShort(int value) { Bytes(BitConverter.GetBytes((ushort)value)); }
            public void Int(int value) { Bytes(BitConverter.GetBytes(value)); }
            public void Bytes(byte[] value) { _Stream.Write(value, 0, value.Length); }
            public void BVarChar(string value)
            {
                Byte(value.Length);
                Bytes(Encoding.Unicode.GetBytes(value));
            }
            public byte[] ToArray() { return _Stream.ToArray(); }
        }
    }
}
