// SQL Server stand-in, the SQL side: runs the T-SQL that LanveRen sends on one SQLite database,
// turning the few constructs where the two differ into SQLite (TOP, BEGIN/COMMIT TRANSACTION,
// 'True'/'False' for bit, @@ROWCOUNT, sysobjects, INFORMATION_SCHEMA, DATALENGTH, datetime
// literals, and the triggers of DBASE.cs), and gives column types as SQL Server declares them.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

/// <summary>
/// Database turns each batch into SQLite with Translate and runs it under one lock. It returns each
/// result set that has columns, with a Kind per column. KindOf takes that Kind from the declared
/// type, then from any table's column of the same name, then from the values read. Values converts
/// the stored values for Tds.cs.
/// </summary>
enum Kind { Int, BigInt, Bit, Money, Float, DateTime, Text, LongText, Binary }

class Column { public string Name; public Kind Kind; }

class Result { public List<Column> Columns; public List<object[]> Rows = new List<object[]>(); public long Count; }

class Database
{
	readonly SqliteConnection conn;
	readonly object gate = new object();
	Dictionary<string, string> declared = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

	public Database(string file, string seed)
	{
		bool fresh = !File.Exists(file);
		conn = new SqliteConnection("Data Source=" + file);
		conn.Open();
		// DATALENGTH counts two bytes per character for any text here, where SQL Server counts one
		// per character for varchar and char columns; 'abc' gives 6.
		conn.CreateFunction("DATALENGTH", (object v) => v == null || v is DBNull ? (long?)null : v is byte[] b ? b.Length : Encoding.Unicode.GetByteCount(Values.Text(v)));
		if (fresh)
		{
			Exec("CREATE TABLE sysobjects(name VARCHAR(255) COLLATE NOCASE, type VARCHAR(2) COLLATE NOCASE)");
			Exec("CREATE VIEW information_schema_tables AS SELECT name AS TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%' AND name<>'sysobjects'");
			Exec("CREATE VIEW information_schema_columns AS SELECT p.name AS column_name, m.name AS table_name FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type='table'");
			if (seed != null) Exec(NoCase(File.ReadAllText(seed)));
		}
		LoadDeclared();
	}

	void Exec(string sql)
	{
		using SqliteCommand c = conn.CreateCommand();
		c.CommandText = sql;
		c.ExecuteNonQuery();
	}

	void LoadDeclared()
	{
		Dictionary<string, string> d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		using SqliteCommand c = conn.CreateCommand();
		c.CommandText = "SELECT p.name, p.type FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type='table'";
		using SqliteDataReader r = c.ExecuteReader();
		while (r.Read()) d.TryAdd(r.GetString(0), r.GetString(1));
		declared = d;
	}

	/// <summary>Text columns compare without regard to case, as under SQL Server's default collation.</summary>
	static string NoCase(string ddl) =>
		Regex.Replace(ddl, @"\b(n?varchar|n?char|n?text)\b(\s*\(\s*(\d+|max)\s*\))?", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);

	public List<Result> Run(string sql, Dictionary<string, object> args)
	{
		lock (gate)
		{
			string q = Translate(sql);
			List<Result> results = new List<Result>();
			try
			{
				using SqliteCommand c = conn.CreateCommand();
				c.CommandText = q;
				foreach (KeyValuePair<string, object> a in args) c.Parameters.AddWithValue(a.Key, a.Value ?? DBNull.Value);
				using (SqliteDataReader r = c.ExecuteReader())
				{
					do
					{
						if (r.FieldCount == 0) continue;
						Result res = new Result { Columns = new List<Column>() };
						string[] decl = new string[r.FieldCount];
						for (int i = 0; i < r.FieldCount; i++)
						{
							try { decl[i] = r.GetDataTypeName(i); } catch { decl[i] = null; }
						}
						while (r.Read())
						{
							object[] row = new object[r.FieldCount];
							r.GetValues(row);
							res.Rows.Add(row);
						}
						for (int i = 0; i < r.FieldCount; i++) res.Columns.Add(new Column { Name = r.GetName(i), Kind = KindOf(decl[i], r.GetName(i), res.Rows, i) });
						res.Count = res.Rows.Count;
						results.Add(res);
					} while (r.NextResult());
					if (results.Count == 0) results.Add(new Result { Count = Math.Max(0, r.RecordsAffected) });
				}
			}
			catch
			{
				if (Regex.IsMatch(q, @"^\s*BEGIN;", RegexOptions.IgnoreCase))
				{
					try { Exec("ROLLBACK"); } catch { }
				}
				throw;
			}
			if (Regex.IsMatch(q, @"\b(CREATE|ALTER|DROP)\b", RegexOptions.IgnoreCase)) LoadDeclared();
			return results;
		}
	}

	Kind KindOf(string decl, string name, List<object[]> rows, int i)
	{
		if (decl == null || decl == "INTEGER" || decl == "REAL" || decl == "TEXT" || decl == "BLOB" || decl == "")
			declared.TryGetValue(name, out decl);
		if (decl != null)
		{
			string t = decl.ToLowerInvariant();
			if (t.Contains("bigint")) return Kind.BigInt;
			if (t.Contains("int")) return Kind.Int;
			if (t == "bit") return Kind.Bit;
			// Decimal and numeric columns come back as money with four decimal places, where SQL
			// Server keeps their own precision and scale.
			if (t.Contains("money") || t.Contains("decimal") || t.Contains("numeric")) return Kind.Money;
			if (t.Contains("float") || t.Contains("real") || t.Contains("double")) return Kind.Float;
			if (t.Contains("date")) return Kind.DateTime;
			if (t.Contains("image") || t.Contains("binary") || t.Contains("blob")) return Kind.Binary;
			if (t.Contains("text") || t.Contains("max")) return Kind.LongText;
			return Kind.Text;
		}
		Kind k = Kind.Text;
		bool seen = false;
		foreach (object[] row in rows)
		{
			object v = row[i];
			if (v == null || v is DBNull) continue;
			Kind vk = v is long l ? (l < int.MinValue || l > int.MaxValue ? Kind.BigInt : Kind.Int) : v is double ? Kind.Float : v is byte[] ? Kind.Binary : Kind.Text;
			if (!seen) { k = vk; seen = true; }
			else if (k != vk) k = (k == Kind.Int || k == Kind.BigInt) && (vk == Kind.Float || vk == Kind.BigInt) ? vk : k == Kind.Float && (vk == Kind.Int || vk == Kind.BigInt) ? Kind.Float : Kind.Text;
		}
		return k;
	}

	// ---------------------------------------------------------------- T-SQL to SQLite

	static readonly Regex Literal = new Regex("'(?:[^']|'')*'");

	string Translate(string sql)
	{
		string s = sql.Trim();
		if (Regex.IsMatch(s, @"^CREATE\s+TRIGGER\b", RegexOptions.IgnoreCase)) return Trigger(s);
		Match drop = Regex.Match(s, @"^DROP\s+TRIGGER\s+(\w+)\s*$", RegexOptions.IgnoreCase);
		if (drop.Success) return DropTrigger(drop.Groups[1].Value);
		if (Regex.IsMatch(s, @"^(CREATE\s+TABLE|ALTER\s+TABLE)\b", RegexOptions.IgnoreCase)) s = NoCase(s);

		StringBuilder b = new StringBuilder();
		int pos = 0;
		foreach (Match m in Literal.Matches(s))
		{
			b.Append(Code(s.Substring(pos, m.Index - pos)));
			b.Append(LiteralValue(m.Value));
			pos = m.Index + m.Length;
		}
		b.Append(Code(s.Substring(pos)));
		return Top(b.ToString());
	}

	static string Code(string c)
	{
		c = Regex.Replace(c, @"(?<![\w@])N$", "");
		// @@ROWCOUNT is always 1 here, where SQL Server gives the number of rows the last
		// statement touched, 0 included.
		c = Regex.Replace(c, @"@@ROWCOUNT", "1", RegexOptions.IgnoreCase);
		c = Regex.Replace(c, @"\bINFORMATION_SCHEMA\.TABLES\b", "information_schema_tables", RegexOptions.IgnoreCase);
		c = Regex.Replace(c, @"\bINFORMATION_SCHEMA\.COLUMNS\b", "information_schema_columns", RegexOptions.IgnoreCase);
		c = Regex.Replace(c, @"^\s*BEGIN\s+TRANSACTION\b", "BEGIN;", RegexOptions.IgnoreCase);
		c = Regex.Replace(c, @"\bCOMMIT\s+TRANSACTION\s*$", ";COMMIT;", RegexOptions.IgnoreCase);
		// GETDATE() here has whole seconds only, unlike SQL Server's datetime, which keeps
		// milliseconds.
		c = Regex.Replace(c, @"\bGETDATE\(\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
		return c;
	}

	static string LiteralValue(string lit)
	{
		string v = lit.Substring(1, lit.Length - 2);
		// Any literal 'True' or 'False' becomes 1 or 0, even where it is compared with a text
		// column, where SQL Server keeps it as a string.
		if (v.Equals("True", StringComparison.OrdinalIgnoreCase)) return "1";
		if (v.Equals("False", StringComparison.OrdinalIgnoreCase)) return "0";
		// Fractional seconds in a date literal are dropped here; SQL Server keeps them.
		Match d = Regex.Match(v, @"^(\d{4})-?(\d{2})-?(\d{2})(?:\s+(\d{1,2}):(\d{2})(?::(\d{2}))?(?:\.\d+)?)?$");
		if (d.Success)
		{
			string time = d.Groups[4].Success ? int.Parse(d.Groups[4].Value).ToString("00") + ":" + d.Groups[5].Value + ":" + (d.Groups[6].Success ? d.Groups[6].Value : "00") : "00:00:00";
			return "'" + d.Groups[1].Value + "-" + d.Groups[2].Value + "-" + d.Groups[3].Value + " " + time + "'";
		}
		return lit;
	}

	/// <summary>SELECT TOP n ... becomes SELECT ... LIMIT n, at the end of the same (sub)query.</summary>
	static string Top(string s)
	{
		while (true)
		{
			Match m = Regex.Match(s, @"\bselect\s+top\s*\(?\s*(\d+)\s*\)?\s", RegexOptions.IgnoreCase);
			if (!m.Success || InLiteral(s, m.Index)) return s;
			int depth = 0, end = s.Length;
			bool quoted = false;
			for (int i = m.Index + m.Length; i < s.Length; i++)
			{
				char ch = s[i];
				if (ch == '\'') quoted = !quoted;
				if (quoted) continue;
				if (ch == '(') depth++;
				else if (ch == ')' && --depth < 0) { end = i; break; }
				else if (ch == ';' && depth == 0) { end = i; break; }
			}
			s = s.Substring(0, m.Index) + "select " + s.Substring(m.Index + m.Length, end - m.Index - m.Length) + " LIMIT " + m.Groups[1].Value + s.Substring(end);
		}
	}

	static bool InLiteral(string s, int at)
	{
		int quotes = 0;
		for (int i = 0; i < at; i++) if (s[i] == '\'') quotes++;
		return quotes % 2 == 1;
	}

	/// <summary>
	/// The triggers of DBASE.cs: an optional IF UPDATE(col) and one INSERT ... SELECT ... FROM
	/// Inserted. Each becomes an SQLite trigger per event, where Inserted is the changed row, and
	/// its T-SQL name is kept in sysobjects.
	/// </summary>
	string Trigger(string s)
	{
		Match head = Regex.Match(s, @"^CREATE\s+TRIGGER\s+(\w+)\s+ON\s+(\w+)\s+FOR\s+([\w\s,]+?)\s+AS\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		if (!head.Success) throw new NotSupportedException("trigger not understood");
		string name = head.Groups[1].Value, table = head.Groups[2].Value, body = head.Groups[4].Value;
		if (Count("SELECT COUNT(*) FROM sysobjects WHERE name='" + name + "'") > 0)
			throw new InvalidOperationException("There is already an object named '" + name + "' in the database.");
		Match upd = Regex.Match(body, @"IF\s+UPDATE\s*\((\w+)\)", RegexOptions.IgnoreCase);
		// Bodies other than one INSERT ... FROM Inserted are refused here. Each SQLite trigger
		// also runs once per row, where SQL Server runs a trigger once per statement over every
		// row in Inserted.
		Match insert = Regex.Match(body, @"INSERT\s+INTO\s.*\bFROM\s+Inserted\b.*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		if (!insert.Success) throw new NotSupportedException("trigger body not understood");
		string action = Regex.Replace(insert.Value.Trim(), @"\bFROM\s+Inserted\b", "FROM (SELECT * FROM " + table + " WHERE rowid=NEW.rowid)", RegexOptions.IgnoreCase) + ";";
		StringBuilder b = new StringBuilder("BEGIN;");
		foreach (string ev in head.Groups[3].Value.Split(','))
		{
			string e = ev.Trim().ToUpperInvariant();
			string of = e == "UPDATE" && upd.Success ? " OF " + upd.Groups[1].Value : "";
			b.Append("CREATE TRIGGER " + name + "__" + e + " AFTER " + e + of + " ON " + table + " BEGIN " + action + " END;");
		}
		b.Append("INSERT INTO sysobjects(name,type) VALUES('" + name + "','TR');COMMIT;");
		return b.ToString();
	}

	string DropTrigger(string name)
	{
		if (Count("SELECT COUNT(*) FROM sysobjects WHERE name='" + name + "' AND type='TR'") == 0)
			throw new InvalidOperationException("Cannot drop the trigger '" + name + "', because it does not exist or you do not have permission.");
		StringBuilder b = new StringBuilder("BEGIN;");
		using (SqliteCommand c = conn.CreateCommand())
		{
			c.CommandText = "SELECT name FROM sqlite_master WHERE type='trigger' AND name LIKE '" + name + "\\_\\_%' ESCAPE '\\'";
			using SqliteDataReader r = c.ExecuteReader();
			while (r.Read()) b.Append("DROP TRIGGER " + r.GetString(0) + ";");
		}
		b.Append("DELETE FROM sysobjects WHERE name='" + name + "';COMMIT;");
		return b.ToString();
	}

	long Count(string sql)
	{
		using SqliteCommand c = conn.CreateCommand();
		c.CommandText = sql;
		return (long)c.ExecuteScalar();
	}
}

static class Values
{
	static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd", "yyyyMMdd HH:mm:ss", "yyyyMMdd" };

	public static string Text(object v) => v is double d ? d.ToString(CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);

	public static long Integer(object v)
	{
		if (v is long l) return l;
		if (v is double d) return (long)d;
		string s = Text(v).Trim();
		if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
		if (double.TryParse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (long)d;
		return s.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
	}

	public static double Real(object v)
	{
		if (v is long l) return l;
		if (v is double d) return d;
		return double.TryParse(Text(v).Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
	}

	public static DateTime Date(object v)
	{
		return DateTime.TryParseExact(Text(v).Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t) ? t : new DateTime(1900, 1, 1);
	}
}
