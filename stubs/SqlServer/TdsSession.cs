// 代替: SQL Server の 1 接続。SqlClient が送る TDS (PRELOGIN, LOGIN7, SQL バッチ, sp_executesql の RPC) を読み、
// PostgreSQL への接続 1 本で実行して、結果を TDS のトークン (COLMETADATA, ROW, DONE, ERROR) で返す。
// 暗号化はしない (PRELOGIN で「暗号化なし」と答える)。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServerStandIn
{
	public class TdsSession
	{
		/// <summary>
		/// The packet size is fixed at 4096 and the size the client asks for in LOGIN7 is never
		/// read, whereas SQL Server negotiates it; the ENVCHANGE sent in Login reports this fixed
		/// value.
		/// </summary>
		private const int PacketSize = 4096;
		private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
		private const byte TokenDone = 0xFD, TokenDoneProc = 0xFE, TokenDoneInProc = 0xFF;

		private readonly TcpClient client;
		private readonly NetworkStream stream;
		private readonly MemoryStream reply = new MemoryStream();
		private readonly BinaryWriter w;
		private NpgsqlConnection pg;

		public TdsSession(TcpClient client)
		{
			this.client = client;
			stream = client.GetStream();
			w = new BinaryWriter(reply, Encoding.Unicode);
		}

		public void Run()
		{
			try
			{
				byte type;
				byte[] msg;
				while ((msg = ReadMessage(out type)) != null)
				{
					switch (type)
					{
						case 0x12: PreLogin(); break;
						case 0x10: Login(msg); break;
						case 0x01: Batch(msg); break;
						case 0x03: Rpc(msg); break;
						// Attention is answered with DONE and the attention flag, but nothing is
						// cancelled: each request has already run to the end before the next
						// message is read, unlike SQL Server, which stops the running request.
						case 0x06: Done(TokenDone, DoneAttention, 0, 0); break;
						default: return;
					}
					Send();
				}
			}
			catch (Exception)
			{
				// 接続が切れた、または読めないパケット: この接続だけを終える
			}
			finally
			{
				if (pg != null)
					pg.Dispose();
				client.Close();
			}
		}

		#region パケット

		/// <summary>1 メッセージ (EOM までのパケット) を読む。接続が閉じたら null</summary>
		private byte[] ReadMessage(out byte type)
		{
			MemoryStream msg = new MemoryStream();
			byte[] header = new byte[8];
			type = 0;
			while (true)
			{
				if (!ReadFull(header, 8))
					return null;
				type = header[0];
				byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
				if (!ReadFull(body, body.Length))
					return null;
				msg.Write(body, 0, body.Length);
				if ((header[1] & 0x01) != 0)
					return msg.ToArray();
			}
		}

		private bool ReadFull(byte[] buf, int count)
		{
			for (int read = 0, n; read < count; read += n)
				if ((n = stream.Read(buf, read, count - read)) == 0)
					return false;
			return true;
		}

		/// <summary>組み立てた応答を PacketSize ごとのパケット (型 4: 表形式の結果) で送る</summary>
		private void Send()
		{
			byte[] data = reply.ToArray();
			reply.SetLength(0);
			byte id = 1;
			for (int pos = 0; pos < data.Length || pos == 0; id++)
			{
				int n = Math.Min(PacketSize - 8, data.Length - pos);
				bool last = pos + n >= data.Length;
				byte[] packet = new byte[n + 8];
				packet[0] = 0x04;
				packet[1] = (byte)(last ? 0x01 : 0x00);
				packet[2] = (byte)((n + 8) >> 8);
				packet[3] = (byte)(n + 8);
				packet[6] = id;
				Array.Copy(data, pos, packet, 8, n);
				stream.Write(packet, 0, packet.Length);
				pos += n;
				if (last)
					break;
			}
		}

		#endregion

		#region ログイン

		private void PreLogin()
		{
			// VERSION, ENCRYPTION (0x02: 暗号化なし), INSTOPT, MARS の順。見出し 4×5 + 終端 1 バイトの後にデータ
			byte[][] options = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[] { 0x00 } };
			byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
			int offset = options.Length * 5 + 1;
			for (int i = 0; i < options.Length; i++)
			{
				w.Write(tokens[i]);
				WriteBigEndian((ushort)offset);
				WriteBigEndian((ushort)options[i].Length);
				offset += options[i].Length;
			}
			w.Write((byte)0xFF);
			foreach (byte[] option in options)
				w.Write(option);
		}

		private void Login(byte[] msg)
		{
			string user = LoginString(msg, 40, false);
			string password = LoginString(msg, 44, true);
			string database = LoginString(msg, 68, false);
			NpgsqlConnectionStringBuilder b = new NpgsqlConnectionStringBuilder();
			b.Host = Environment.GetEnvironmentVariable("PGHOST") ?? "localhost";
			string port = Environment.GetEnvironmentVariable("PGPORT");
			b.Port = string.IsNullOrEmpty(port) ? 5432 : int.Parse(port);
			b.Username = user;
			b.Password = password;
			b.Database = database == "" ? user : database;
			try
			{
				pg = new NpgsqlConnection(b.ConnectionString);
				pg.Open();
			}
			catch (Exception e)
			{
				Error(18456, 14, "Login failed for user '" + user + "'. " + e.Message);
				Done(TokenDone, DoneError, 0, 0);
				return;
			}
			// LOGINACK: SQL, TDS 7.4, プログラム名, バージョン 16.0.0.0
			Token(0xAD, () =>
			{
				w.Write((byte)1);
				w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
				BVarChar("Microsoft SQL Server");
				w.Write(new byte[] { 16, 0, 0, 0 });
			});
			// ENVCHANGE: データベース、照合順序、パケットサイズ
			Token(0xE3, () => { w.Write((byte)1); BVarChar(b.Database); BVarChar(""); });
			Token(0xE3, () => { w.Write((byte)7); w.Write((byte)5); w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); w.Write((byte)0); });
			Token(0xE3, () => { w.Write((byte)4); BVarChar(PacketSize.ToString()); BVarChar(PacketSize.ToString()); });
			Done(TokenDone, 0, 0, 0);
		}

		/// <summary>LOGIN7 の offset の位置にある (位置, 文字数) が指す文字列。パスワードは難読化を戻す</summary>
		private static string LoginString(byte[] msg, int offset, bool password)
		{
			int pos = BitConverter.ToUInt16(msg, offset);
			byte[] s = new byte[BitConverter.ToUInt16(msg, offset + 2) * 2];
			Array.Copy(msg, pos, s, 0, s.Length);
			if (password)
				for (int i = 0; i < s.Length; i++)
				{
					int x = s[i] ^ 0xA5;
					s[i] = (byte)(((x & 0x0F) << 4) | (x >> 4));
				}
			return Encoding.Unicode.GetString(s);
		}

		#endregion

		#region 実行

		private void Batch(byte[] msg)
		{
			int pos = BitConverter.ToInt32(msg, 0);	// ALL_HEADERS を飛ばす
			Execute(Encoding.Unicode.GetString(msg, pos, msg.Length - pos), new Dictionary<string, object>(), false);
		}

		/// <summary>RPC: sp_executesql (手続き ID 10) だけを受ける</summary>
		private void Rpc(byte[] msg)
		{
			int pos = BitConverter.ToInt32(msg, 0);
			ushort nameLength = BitConverter.ToUInt16(msg, pos);
			pos += 2;
			string proc;
			if (nameLength == 0xFFFF)
			{
				proc = BitConverter.ToUInt16(msg, pos) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(msg, pos);
				pos += 2;
			}
			else
			{
				proc = Encoding.Unicode.GetString(msg, pos, nameLength * 2);
				pos += nameLength * 2;
			}
			pos += 2;	// オプション
			List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
			try
			{
				while (pos < msg.Length)
				{
					string name = Encoding.Unicode.GetString(msg, pos + 1, msg[pos] * 2);
					pos += 1 + msg[pos] * 2 + 1;	// 名前、状態
					args.Add(new KeyValuePair<string, object>(name, ReadValue(msg, ref pos)));
				}
				// Only sp_executesql is served; SQL Server runs any stored procedure given by name
				// or ID, while here every other procedure gets error 2812.
				if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || args.Count < 1)
					throw new NotSupportedException("Stored procedure '" + proc + "' is not supported.");
			}
			catch (NotSupportedException e)
			{
				Error(2812, 16, e.Message);
				Done(TokenDoneProc, DoneError, 0, 0);
				return;
			}
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			for (int i = 2; i < args.Count; i++)
				parameters[args[i].Key.TrimStart('@')] = args[i].Value;
			Execute((string)args[0].Value, parameters, true);
		}

		/// <summary>RPC の引数の TYPE_INFO と値を読む (NVARCHAR/NCHAR, INTN, BITN)</summary>
		private static object ReadValue(byte[] msg, ref int pos)
		{
			byte type = msg[pos++];
			switch (type)
			{
				case 0xE7:	// NVARCHAR
				case 0xEF:	// NCHAR
					ushort max = BitConverter.ToUInt16(msg, pos);
					pos += 2 + 5;	// 最大長、照合順序
					MemoryStream s = new MemoryStream();
					if (max == 0xFFFF)
					{	// PLP: 全長 8 バイト、(長さ 4 バイト + データ) の繰り返し、長さ 0 で終わり
						if (BitConverter.ToUInt64(msg, pos) == ulong.MaxValue)
						{
							pos += 8;
							return null;
						}
						pos += 8;
						for (int n; (n = BitConverter.ToInt32(msg, pos)) != 0; pos += n)
							s.Write(msg, pos += 4, n);
						pos += 4;
					}
					else
					{
						ushort n = BitConverter.ToUInt16(msg, pos);
						pos += 2;
						if (n == 0xFFFF)
							return null;
						s.Write(msg, pos, n);
						pos += n;
					}
					return Encoding.Unicode.GetString(s.ToArray());
				case 0x26:	// INTN
				case 0x68:	// BITN
					byte len = msg[pos + 1];
					pos += 2 + len;
					switch (len)
					{
						case 0: return null;
						case 1: return type == 0x68 ? (object)(msg[pos - 1] != 0) : (short)msg[pos - 1];
						case 2: return BitConverter.ToInt16(msg, pos - 2);
						case 4: return BitConverter.ToInt32(msg, pos - 4);
						default: return BitConverter.ToInt64(msg, pos - 8);
					}
				// Only NVARCHAR, NCHAR, INTN and BITN parameters are read; SQL Server accepts
				// every TDS type, but here a date, decimal or binary parameter makes the whole RPC
				// fail with error 2812.
				default:
					throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
			}
		}

		/// <summary>SQL を PostgreSQL で実行し、結果セットと件数を返す</summary>
		private void Execute(string sql, Dictionary<string, object> parameters, bool rpc)
		{
			byte done = rpc ? TokenDoneInProc : TokenDone;
			long start = reply.Position;
			try
			{
				using (NpgsqlCommand cmd = new NpgsqlCommand(sql, pg))
				{
					foreach (KeyValuePair<string, object> p in parameters)
						cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
					using (NpgsqlDataReader r = cmd.ExecuteReader())
					{
						do
						{
							if (r.FieldCount == 0)
								continue;
							ColMetadata(r);
							long rows = 0;
							for (; r.Read(); rows++)
								Row(r);
							Done(done, DoneMore | DoneCount, 0xC1, rows);
						}
						while (r.NextResult());
						int affected = r.RecordsAffected;
						if (rpc)
						{
							Done(done, (ushort)(DoneMore | (affected >= 0 ? DoneCount : 0)), 0, Math.Max(affected, 0));
							w.Write((byte)0x79);	// RETURNSTATUS 0
							w.Write(0);
							Done(TokenDoneProc, 0, 0, 0);
						}
						else
							Done(done, (ushort)(affected >= 0 ? DoneCount : 0), 0, Math.Max(affected, 0));
					}
				}
			}
			catch (Exception e) when (e is NpgsqlException || e is InvalidOperationException || e is ArgumentException)
			{
				reply.SetLength(start);	// 途中まで組み立てた結果は捨てる
				reply.Position = start;
				// Every failure is reported as error 50000 at severity 16 with PostgreSQL's
				// message text, not with SQL Server's own error numbers.
				Error(50000, 16, e is PostgresException ? ((PostgresException)e).MessageText : e.Message);
				Done(rpc ? TokenDoneProc : TokenDone, DoneError, 0, 0);
			}
		}

		/// <summary>COLMETADATA: 整数は INTN、真偽は BITN、その他は NVARCHAR(MAX)</summary>
		private void ColMetadata(NpgsqlDataReader r)
		{
			// Columns other than bool, short, int and long go out as NVARCHAR(MAX), so dates,
			// decimals and byte arrays reach the client as strings formatted in the invariant
			// culture instead of as SQL Server types.
			w.Write((byte)0x81);
			w.Write((ushort)r.FieldCount);
			for (int i = 0; i < r.FieldCount; i++)
			{
				w.Write(0);	// UserType
				w.Write((ushort)0x0001);	// NULL 可
				int size = IntSize(r.GetFieldType(i));
				if (size > 0)
					w.Write(new byte[] { (byte)(r.GetFieldType(i) == typeof(bool) ? 0x68 : 0x26), (byte)size });
				else
				{
					w.Write((byte)0xE7);
					w.Write((ushort)0xFFFF);
					w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
				}
				BVarChar(r.GetName(i));
			}
		}

		private static int IntSize(Type t)
		{
			return t == typeof(bool) ? 1 : t == typeof(short) ? 2 : t == typeof(int) ? 4 : t == typeof(long) ? 8 : 0;
		}

		private void Row(NpgsqlDataReader r)
		{
			w.Write((byte)0xD1);
			for (int i = 0; i < r.FieldCount; i++)
			{
				int size = IntSize(r.GetFieldType(i));
				object v = r.IsDBNull(i) ? null : r.GetValue(i);
				if (size > 0)
				{
					w.Write((byte)(v == null ? 0 : size));
					if (v != null)
						w.Write(BitConverter.GetBytes(Convert.ToInt64(v)), 0, size);
				}
				else if (v == null)
					w.Write(ulong.MaxValue);
				else
				{
					byte[] s = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
					w.Write((ulong)s.Length);
					if (s.Length > 0)
					{
						w.Write(s.Length);
						w.Write(s);
					}
					w.Write(0);
				}
			}
		}

		#endregion

		#region トークン

		/// <summary>長さ (2 バイト) 付きのトークン</summary>
		private void Token(byte token, Action body)
		{
			w.Write(token);
			long at = reply.Position;
			w.Write((ushort)0);
			body();
			long end = reply.Position;
			reply.Position = at;
			w.Write((ushort)(end - at - 2));
			reply.Position = end;
		}

		private void Done(byte token, ushort status, ushort command, long count)
		{
			w.Write(token);
			w.Write(status);
			w.Write(command);
			w.Write(count);
		}

		private void Error(int number, byte severity, string message)
		{
			Token(0xAA, () =>
			{
				w.Write(number);
				w.Write((byte)1);
				w.Write(severity);
				w.Write((ushort)message.Length);
				w.Write(Encoding.Unicode.GetBytes(message));
				BVarChar("localhost");
				BVarChar("");
				w.Write(1);
			});
		}

		private void BVarChar(string s)
		{
			w.Write((byte)s.Length);
			w.Write(Encoding.Unicode.GetBytes(s));
		}

		private void WriteBigEndian(ushort v)
		{
			w.Write((byte)(v >> 8));
			w.Write((byte)v);
		}

		#endregion
	}
}
