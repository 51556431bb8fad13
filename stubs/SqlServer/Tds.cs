// SQL Server stand-in, the TDS side: a small TDS 7.4 server on 127.0.0.1:1433 for Mono's managed
// SqlClient. PRELOGIN is answered with encryption "not supported" (no TLS), LOGIN7 with LOGINACK,
// SQL batches and sp_executesql RPCs run on SQLite through Database (Sql.cs), failures go back as
// ERROR tokens so that the caller gets a SqlException.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Each connection gets its own Tds object, which reads whole messages with ReadMessage and answers
/// each with one reply through Send, split into 4096-byte packets. All connections share one
/// Database, which runs their SQL one batch at a time. Batches and sp_executesql calls both go
/// through Execute.
/// </summary>
class Tds
{
	const byte BATCH = 0x01, RPC = 0x03, RESULT = 0x04, ATTENTION = 0x06, LOGIN7 = 0x10, PRELOGIN = 0x12;
	static readonly byte[] Collation = { 0x15, 0x04, 0xD0, 0x00, 0x34 };

	readonly Stream stream;
	readonly Database db;
	string database = "master";

	Tds(Stream stream, Database db) { this.stream = stream; this.db = db; }

	static void Main(string[] args)
	{
		Database db = new Database(args[0], args.Length > 1 ? args[1] : null);
		TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 2 ? int.Parse(args[2]) : 1433);
		listener.Start();
		Console.WriteLine("SQL Server stand-in on " + listener.LocalEndpoint);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			client.NoDelay = true;
			new Thread(() =>
			{
				try { new Tds(client.GetStream(), db).Serve(); }
				catch (Exception e) when (e is IOException || e is EndOfStreamException || e is SocketException) { }
				catch (Exception e) { Console.WriteLine(e); }
				finally { client.Close(); }
			}) { IsBackground = true }.Start();
		}
	}

	void Serve()
	{
		while (true)
		{
			(byte type, byte[] data) = ReadMessage();
			switch (type)
			{
				case PRELOGIN: Send(RESULT, PreloginReply()); break;
				case LOGIN7: Send(RESULT, Login(data)); break;
				case BATCH: Send(RESULT, Batch(data)); break;
				case RPC: Send(RESULT, Rpc(data)); break;
				// Nothing is cancelled on an attention; the reply only acknowledges it, because
				// each batch has already run to its end before the next message is read.
				case ATTENTION: Send(RESULT, Done(0xFD, 0x20, 0)); break;
				default: Send(RESULT, Error("Unsupported TDS message " + type)); break;
			}
		}
	}

	(byte, byte[]) ReadMessage()
	{
		MemoryStream ms = new MemoryStream();
		byte type;
		while (true)
		{
			byte[] h = ReadExact(8);
			type = h[0];
			int len = (h[2] << 8) | h[3];
			ms.Write(ReadExact(len - 8));
			if ((h[1] & 0x01) != 0) break;
		}
		return (type, ms.ToArray());
	}

	byte[] ReadExact(int n)
	{
		byte[] b = new byte[n];
		stream.ReadExactly(b, 0, n);
		return b;
	}

	void Send(byte type, byte[] payload)
	{
		const int size = 4096;
		int pos = 0;
		byte id = 1;
		do
		{
			int chunk = Math.Min(size - 8, payload.Length - pos);
			bool last = pos + chunk >= payload.Length;
			byte[] h = { type, (byte)(last ? 1 : 0), (byte)((chunk + 8) >> 8), (byte)(chunk + 8), 0, 0, id++, 0 };
			stream.Write(h);
			stream.Write(payload, pos, chunk);
			pos += chunk;
		} while (pos < payload.Length);
		stream.Flush();
	}

	static byte[] PreloginReply()
	{
		// VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS
		byte[][] opts = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
		MemoryStream ms = new MemoryStream();
		int offset = opts.Length * 5 + 1;
		for (int i = 0; i < opts.Length; i++)
		{
			ms.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, (byte)(opts[i].Length >> 8), (byte)opts[i].Length });
			offset += opts[i].Length;
		}
		ms.WriteByte(0xFF);
		foreach (byte[] o in opts) ms.Write(o);
		return ms.ToArray();
	}

	byte[] Login(byte[] d)
	{
		// Any user name and password are accepted without a check, and the database named at login
		// is only echoed back; every connection uses the same SQLite file.
		int off = BitConverter.ToUInt16(d, 68), len = BitConverter.ToUInt16(d, 70);
		if (len > 0) database = Encoding.Unicode.GetString(d, off, len * 2);
		W w = new W();
		EnvChange(w, 1, database, "master");
		w.Byte(0xE3); w.UShort(8); w.Byte(7); w.Byte(5); w.Bytes(Collation); w.Byte(0);
		EnvChange(w, 4, "4096", "4096");
		W ack = new W();
		ack.Byte(1); ack.Bytes(new byte[] { 0x74, 0, 0, 4 }); ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
		w.Byte(0xAD); w.UShort(ack.Length); w.Bytes(ack.ToArray());
		w.Bytes(Done(0xFD, 0, 0));
		return w.ToArray();
	}

	static void EnvChange(W w, byte type, string now, string old)
	{
		W e = new W();
		e.Byte(type); e.BVarChar(now); e.BVarChar(old);
		w.Byte(0xE3); w.UShort(e.Length); w.Bytes(e.ToArray());
	}

	static int SkipHeaders(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;

	byte[] Batch(byte[] d)
	{
		int start = SkipHeaders(d);
		string sql = Encoding.Unicode.GetString(d, start, d.Length - start);
		return Execute(sql, new Dictionary<string, object>(), false);
	}

	byte[] Rpc(byte[] d)
	{
		R r = new R(d, SkipHeaders(d));
		ushort nameLen = r.UShort();
		string proc = nameLen == 0xFFFF ? "#" + r.UShort() : r.UcsString(nameLen);
		r.UShort(); // option flags
		List<(string name, object value)> ps = new List<(string, object)>();
		while (r.Pos < d.Length)
		{
			string name = r.UcsString(r.Byte());
			r.Byte(); // status
			ps.Add((name, r.TypedValue()));
		}
		// Only sp_executesql runs, named or as procedure number 10; SQL Server would run any
		// stored procedure.
		if (proc != "#10" && !proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
			return Error("Unsupported procedure " + proc);
		Dictionary<string, object> args = new Dictionary<string, object>();
		for (int i = 2; i < ps.Count; i++) args[ps[i].name] = ps[i].value;
		return Execute((string)ps[0].value, args, true);
	}

	byte[] Execute(string sql, Dictionary<string, object> args, bool rpc)
	{
		W w = new W();
		byte done = rpc ? (byte)0xFF : (byte)0xFD;
		try
		{
			List<Result> results = db.Run(sql, args);
			for (int i = 0; i < results.Count; i++)
			{
				Result res = results[i];
				if (res.Columns != null) WriteResult(w, res);
				bool more = rpc || i < results.Count - 1;
				w.Bytes(Done(done, (ushort)((more ? 1 : 0) | 0x10), res.Count));
			}
			if (results.Count == 0) w.Bytes(Done(done, (ushort)(rpc ? 1 : 0), 0));
			if (rpc)
			{
				w.Byte(0x79); w.Int(0);
				w.Bytes(Done(0xFE, 0, 0));
			}
			return w.ToArray();
		}
		catch (Exception e)
		{
			Console.WriteLine("ERROR " + e.Message + "\n  " + sql);
			return Error(e.Message, rpc);
		}
	}

	static byte[] Error(string message, bool rpc = false)
	{
		W e = new W();
		e.Int(50000); e.Byte(1); e.Byte(16); e.UsVarChar(message); e.BVarChar("lanveren"); e.BVarChar(""); e.Int(1);
		W w = new W();
		w.Byte(0xAA); w.UShort(e.Length); w.Bytes(e.ToArray());
		w.Bytes(Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0));
		return w.ToArray();
	}

	static byte[] Done(byte token, ushort status, long count)
	{
		W w = new W();
		w.Byte(token); w.UShort(status); w.UShort(0xC1); w.Long(count);
		return w.ToArray();
	}

	static void WriteResult(W w, Result res)
	{
		w.Byte(0x81); w.UShort(res.Columns.Count);
		foreach (Column c in res.Columns)
		{
			w.Int(0); w.UShort(0x09); // user type, flags: nullable, updateable unknown
			switch (c.Kind)
			{
				case Kind.Int: w.Byte(0x26); w.Byte(4); break;
				case Kind.BigInt: w.Byte(0x26); w.Byte(8); break;
				case Kind.Bit: w.Byte(0x68); w.Byte(1); break;
				case Kind.Money: w.Byte(0x6E); w.Byte(8); break;
				case Kind.Float: w.Byte(0x6D); w.Byte(8); break;
				case Kind.DateTime: w.Byte(0x6F); w.Byte(8); break;
				case Kind.Binary: w.Byte(0xA5); w.UShort(0xFFFF); break;
				case Kind.LongText: w.Byte(0xE7); w.UShort(0xFFFF); w.Bytes(Collation); break;
				// Every text column is sent as NVARCHAR, even one declared VARCHAR, where SQL
				// Server sends VARCHAR for those.
				default: w.Byte(0xE7); w.UShort(8000); w.Bytes(Collation); break;
			}
			w.BVarChar(c.Name);
		}
		foreach (object[] row in res.Rows)
		{
			w.Byte(0xD1);
			for (int i = 0; i < row.Length; i++) WriteValue(w, res.Columns[i].Kind, row[i]);
		}
	}

	static void WriteValue(W w, Kind kind, object v)
	{
		bool isNull = v == null || v is DBNull;
		switch (kind)
		{
			case Kind.Int:
			case Kind.BigInt:
			case Kind.Bit:
			case Kind.Money:
			case Kind.Float:
			case Kind.DateTime:
				if (isNull) { w.Byte(0); return; }
				break;
			case Kind.Binary:
			case Kind.LongText:
				if (isNull) { w.Long(-1); return; }
				byte[] plp = kind == Kind.Binary ? (v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture))) : Encoding.Unicode.GetBytes(Values.Text(v));
				w.Long(plp.Length);
				if (plp.Length > 0) { w.Int(plp.Length); w.Bytes(plp); }
				w.Int(0);
				return;
			default:
				if (isNull) { w.UShort(0xFFFF); return; }
				string s = Values.Text(v);
				// Values longer than 4000 characters are silently cut here, where SQL Server
				// returns them whole.
				if (s.Length > 4000) s = s.Substring(0, 4000);
				w.UShort(s.Length * 2); w.Bytes(Encoding.Unicode.GetBytes(s));
				return;
		}
		switch (kind)
		{
			case Kind.Int: w.Byte(4); w.Int((int)Values.Integer(v)); break;
			case Kind.BigInt: w.Byte(8); w.Long(Values.Integer(v)); break;
			case Kind.Bit: w.Byte(1); w.Byte((byte)(Values.Integer(v) != 0 ? 1 : 0)); break;
			case Kind.Float: w.Byte(8); w.Bytes(BitConverter.GetBytes(Values.Real(v))); break;
			case Kind.Money:
				long m = (long)Math.Round(Values.Real(v) * 10000);
				w.Byte(8); w.Int((int)(m >> 32)); w.Int((int)(m & 0xFFFFFFFF));
				break;
			case Kind.DateTime:
				DateTime t = Values.Date(v);
				w.Byte(8); w.Int((t.Date - new DateTime(1900, 1, 1)).Days); w.Int((int)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
				break;
		}
	}

	class W
	{
		readonly MemoryStream ms = new MemoryStream();
		public int Length => (int)ms.Length;
		public void Byte(byte b) => ms.WriteByte(b);
		public void Bytes(byte[] b) => ms.Write(b);
		public void UShort(int v) => ms.Write(BitConverter.GetBytes((ushort)v));
		public void Int(int v) => ms.Write(BitConverter.GetBytes(v));
		public void Long(long v) => ms.Write(BitConverter.GetBytes(v));
		public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
		public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
		public byte[] ToArray() => ms.ToArray();
	}

	/// <summary>Reads RPC parameters: the TYPE_INFO and value of each type the client sends.</summary>
	class R
	{
		readonly byte[] d;
		public int Pos;
		public R(byte[] d, int pos) { this.d = d; Pos = pos; }
		public byte Byte() => d[Pos++];
		public ushort UShort() { ushort v = BitConverter.ToUInt16(d, Pos); Pos += 2; return v; }
		public int Int() { int v = BitConverter.ToInt32(d, Pos); Pos += 4; return v; }
		public byte[] Bytes(int n) { byte[] b = new byte[n]; Array.Copy(d, Pos, b, 0, n); Pos += n; return b; }
		public string UcsString(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

		byte[] Plp()
		{
			long total = BitConverter.ToInt64(d, Pos); Pos += 8;
			if (total == -1) return null;
			MemoryStream ms = new MemoryStream();
			for (int n = Int(); n > 0; n = Int()) ms.Write(Bytes(n));
			return ms.ToArray();
		}

		public object TypedValue()
		{
			byte type = Byte();
			switch (type)
			{
				case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: // INTN BITN FLTN MONEYN DATETIMN
				{
					Byte();
					int n = Byte();
					if (n == 0) return null;
					byte[] b = Bytes(n);
					if (type == 0x26) return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b) : n == 4 ? BitConverter.ToInt32(b) : BitConverter.ToInt64(b);
					if (type == 0x68) return b[0] != 0 ? 1 : 0;
					if (type == 0x6D) return n == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
					if (type == 0x6E) return n == 4 ? BitConverter.ToInt32(b) / 10000.0 : (((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000.0;
					DateTime t = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(BitConverter.ToUInt32(b, 4) / 0.3);
					return t.ToString("yyyy-MM-dd HH:mm:ss");
				}
				case 0x6A: case 0x6C: // DECIMALN NUMERICN
				{
					Byte(); Byte(); int scale = Byte();
					int n = Byte();
					if (n == 0) return null;
					byte[] b = Bytes(n);
					decimal m = 0;
					for (int i = n - 1; i >= 1; i--) m = m * 256 + b[i];
					for (int i = 0; i < scale; i++) m /= 10;
					// Decimal parameters become double here, so digits beyond double precision are
					// lost; SQL Server keeps the decimal.
					return (double)(b[0] == 1 ? m : -m);
				}
				case 0x2A: // DATETIME2N
				{
					int scale = Byte();
					int n = Byte();
					if (n == 0) return null;
					byte[] b = Bytes(n);
					long ticks = 0;
					for (int i = n - 4; i >= 0; i--) ticks = ticks * 256 + b[i];
					for (int i = scale; i < 7; i++) ticks *= 10;
					int days = b[n - 3] | (b[n - 2] << 8) | (b[n - 1] << 16);
					return new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks).ToString("yyyy-MM-dd HH:mm:ss");
				}
				case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // (N)VARCHAR (N)CHAR VARBINARY BINARY
				{
					ushort max = UShort();
					if (type != 0xA5 && type != 0xAD) Bytes(5);
					byte[] b;
					if (max == 0xFFFF) b = Plp();
					else { ushort n = UShort(); b = n == 0xFFFF ? null : Bytes(n); }
					if (b == null) return null;
					if (type == 0xA5 || type == 0xAD) return b;
					return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
				}
				default:
					throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
			}
		}
	}
}
