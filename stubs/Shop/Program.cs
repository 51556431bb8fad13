// Stand-in for the online shop's panel (subiekt_panel.php) and the maker's update server
// (updates.example), one small HTTP server on 127.0.0.1:80. It keeps real state from what LanveRen
// sends (products, customers, orders, documents) in <state dir>/state.json and answers in the
// formats LanveRen parses. A buyer's side enters orders and customers by plain POSTs of JSON to
// /order and /customer; GET /state shows everything. The update server answers from
// <state dir>/update.json ({"version","text","action","force","screen"}) and serves
// /downloads/updater/<file> from <state dir>/downloads.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

/// <summary>
/// Each connection gets its own thread, but Serve handles the request under one lock, so requests
/// run one at a time, and state.json is rewritten after every request that Route answers without an
/// exception. Panel takes the command from the &lt;base&gt; tag and the other tags into a
/// dictionary. Its commands read or change the shared state that the /order, /customer, /queue and
/// /removed routes fill.
/// </summary>
class Shop
{
	static string dir;
	static JsonObject state;
	static readonly object gate = new object();
	static readonly CultureInfo Pl = new CultureInfo("pl-PL");
	static Encoding Latin2;

	static void Main(string[] args)
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		Latin2 = Encoding.GetEncoding("ISO-8859-2");
		dir = args[0];
		Directory.CreateDirectory(Path.Combine(dir, "downloads"));
		string file = Path.Combine(dir, "state.json");
		state = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new JsonObject();
		foreach (string key in new[] { "products", "dictionaries" }) if (state[key] == null) state[key] = new JsonObject();
		foreach (string key in new[] { "customers", "erp_customers", "orders", "documents", "queue", "removed", "reports", "commands" }) if (state[key] == null) state[key] = new JsonArray();
		if (state["version"] == null) state["version"] = "1.36";
		TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 80);
		listener.Start();
		Console.WriteLine("Shop stand-in on " + listener.LocalEndpoint);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			new Thread(() => { try { Serve(client); } catch (Exception e) { Console.WriteLine(e); } finally { client.Close(); } }) { IsBackground = true }.Start();
		}
	}

	static void Serve(TcpClient client)
	{
		NetworkStream s = client.GetStream();
		StreamReader r = new StreamReader(s, Encoding.Latin1);
		string[] line = (r.ReadLine() ?? "").Split(' ');
		if (line.Length < 2) return;
		int length = 0;
		for (string h = r.ReadLine(); !string.IsNullOrEmpty(h); h = r.ReadLine())
			if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
		char[] body = new char[length];
		for (int got = 0; got < length;) got += r.Read(body, got, length - got);
		string bodyText = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(body));
		byte[] answer;
		string type = "text/plain; charset=ISO-8859-2";
		int status = 200;
		lock (gate)
		{
			try
			{
				string target = line[1];
				string path = target.Split('?')[0];
				string query = target.Contains('?') ? target.Substring(target.IndexOf('?') + 1) : "";
				if (path.StartsWith("/downloads/updater/"))
				{
					string f = Path.Combine(dir, "downloads", Path.GetFileName(path));
					if (File.Exists(f)) { answer = File.ReadAllBytes(f); type = "application/octet-stream"; }
					else { answer = Encoding.ASCII.GetBytes("Not Found"); status = 404; }
				}
				else
				{
					string text = Route(path, query, bodyText, ref type);
					answer = type.StartsWith("application/json") ? Encoding.UTF8.GetBytes(text) : Latin2.GetBytes(text);
					Save();
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				answer = Encoding.ASCII.GetBytes("ERROR " + e.Message);
				status = 500;
			}
		}
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " OK\r\nContent-Type: " + type + "\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
		s.Write(head);
		s.Write(answer);
		s.Flush();
	}

	static void Save() => File.WriteAllText(Path.Combine(dir, "state.json"), state.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));

	static JsonArray Arr(string key) => state[key].AsArray();

	static string Route(string path, string query, string body, ref string type)
	{
		switch (path)
		{
			case "/subiekt_panel.php": return Panel("serialize_data=" + Param(query, "serialize_data"));
			case "/state": type = "application/json"; return state.ToJsonString(new JsonSerializerOptions { WriteIndented = true });
			case "/order": return NewOrder(JsonNode.Parse(body).AsObject());
			case "/customer": return NewCustomer(JsonNode.Parse(body).AsObject());
			case "/queue": Arr("queue").Add(Param(query, "itemId")); return "OK";
			case "/removed": Arr("removed").Add(Param(query, "name")); return "OK";
			case "/_priv/_get_updater_version.php":
				return Update("version", "1.36") + "|" + Update("text", "") + "|0|" + Update("action", "0");
			case "/_priv/_lanveren_act_now_screen.php":
				return Update("force", "0") + "|" + Update("screen", "0");
			case "/_priv/_lanveren_update_log.php":
			case "/_priv/_updater_status.php":
				Arr("reports").Add(new JsonObject { ["path"] = path, ["query"] = Uri.UnescapeDataString(query) });
				return "OK";
			default:
				return path.StartsWith("/_priv/") ? "OK" : "Not Found";
		}
	}

	static string Param(string query, string name)
	{
		foreach (string p in query.Split('&'))
			if (p.StartsWith(name + "=")) return Uri.UnescapeDataString(p.Substring(name.Length + 1));
		return "";
	}

	static string Update(string key, string fallback)
	{
		string f = Path.Combine(dir, "update.json");
		if (!File.Exists(f)) return fallback;
		JsonNode u = JsonNode.Parse(File.ReadAllText(f))[key];
		return u == null ? fallback : u.ToString();
	}

	// ------------------------------------------------------------------ the panel's commands

	static Dictionary<string, string> Tags(string data)
	{
		Dictionary<string, string> t = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(data, @"<(\w+)>(.*?)</\1>", RegexOptions.Singleline)) t[m.Groups[1].Value] = m.Groups[2].Value;
		return t;
	}

	static readonly HashSet<string> Base64Tags = new HashSet<string> { "tw_nazwa", "tw_opis", "tw_DostSymbol", "tw_IdKrajuPochodzenia", "tw_Pole1", "tw_Pole2", "tw_Pole3", "tw_Pole4", "tw_Pole5", "tw_Pole6", "tw_Pole7", "tw_Pole8" };

	static string Panel(string data)
	{
		Match b = Regex.Match(data, @"^serialize_data=<base>(\w+)</base>(.*)$", RegexOptions.Singleline);
		if (!b.Success) return "ERROR";
		string cmd = b.Groups[1].Value;
		Dictionary<string, string> t = Tags(b.Groups[2].Value);
		Arr("commands").Add(cmd);
		switch (cmd)
		{
			case "STAT": return "1";
			case "CHECK_NAME": return t.GetValueOrDefault("name", "") == "" ? "Brak nazwy towaru" : "OK";
			case "CHECK_ITEMID":
			{
				JsonNode p = state["products"][t.GetValueOrDefault("itemId", "")];
				return p != null && (bool)p["active"] ? "1" : "0";
			}
			case "ACTIVE": Product(t["itemId"])["active"] = t["active"] == "True"; return "OK";
			case "SWITCH_OFF": Product(t["itemId"])["active"] = false; return "OK";
			case "UPDATE_1": case "UPDATE_2": case "UPDATE_3": case "UPDATE_4": case "UPDATE_5": case "UPDATE_6": case "UPDATE_7":
			case "UPDATE_8": case "UPDATE_9": case "UPDATE_10": case "UPDATE_12": case "UPDATE_13": case "UPDATE_14": case "UPDATE_15":
			case "UPDATE_16": case "UPDATE_17": case "UPDATE_111": case "UPDATE_END":
			case "UPDATE_4_remove": case "UPDATE_5_remove": case "UPDATE_6_remove": case "UPDATE_7_remove":
			{
				string id = new[] { "itemId", "tw_Id", "tc_IdTowar", "st_TowId", "tw_id", "pic" }.Select(k => t.GetValueOrDefault(k)).FirstOrDefault(v => !string.IsNullOrEmpty(v));
				if (id == null) return "OK";
				JsonObject p = Product(id);
				foreach (KeyValuePair<string, string> kv in t)
					p[kv.Key] = Base64Tags.Contains(kv.Key) && cmd != "UPDATE_111" ? Encoding.UTF8.GetString(Convert.FromBase64String(kv.Value)) : kv.Value;
				if (cmd.EndsWith("_remove")) p[cmd] = true;
				if (cmd == "UPDATE_6" || cmd == "UPDATE_7")
				{
					JsonArray list = new JsonArray();
					for (int i = 0; t.ContainsKey("data_" + i + "_0"); i++)
						list.Add(Encoding.UTF8.GetString(Convert.FromBase64String(t.GetValueOrDefault("data_" + i + "_1", ""))));
					p[cmd == "UPDATE_6" ? "features" : "producer"] = list;
				}
				if (cmd == "UPDATE_8") p["photos"] = ((int?)p["photos"] ?? 0) + 1;
				if (cmd == "UPDATE_END") p["updates"] = ((int?)p["updates"] ?? 0) + 1;
				return "OK";
			}
			case "UPDATE_CECHA": case "UPDATE_QIPN": case "UPDATE_MAG": case "UPDATE_MAG_DATA": case "UPDATE_COUNTRY":
			{
				JsonObject d = new JsonObject();
				foreach (KeyValuePair<string, string> kv in t) d[kv.Key] = kv.Value;
				state["dictionaries"][cmd] = d;
				return "OK";
			}
			case "SHOP_DATA":
			{
				string queued = Arr("queue").Count > 0 ? Arr("queue")[0].ToString() : "";
				if (queued != "") Arr("queue").RemoveAt(0);
				string removed = Arr("removed").Count > 0 ? Arr("removed")[0].ToString() : "";
				if (removed != "") Arr("removed").RemoveAt(0);
				string[] f = new string[15];
				for (int i = 0; i < f.Length; i++) f[i] = "0";
				f[0] = "Sklep";
				f[1] = ((JsonObject)state["products"]).Count.ToString();
				f[2] = Arr("customers").Count(c => c["kh_Id"] == null).ToString();
				f[4] = Arr("orders").Count.ToString();
				f[6] = Waiting().Count().ToString();
				f[12] = queued;
				f[13] = state["version"].ToString();
				f[14] = removed;
				return string.Join("|", f);
			}
			case "get_order_num": return Waiting().Count().ToString();
			case "get_order_by_rand": return string.Concat(Waiting().Select(o => o["rand"] + "|"));
			case "get_order_rand":
			{
				JsonObject o = Order(t["rand"]);
				return o == null ? "" : OrderText(o, t.GetValueOrDefault("price_type", "1") != "0");
			}
			case "TRAN_DATA":
			{
				List<(JsonObject o, JsonObject l)> lines = Arr("orders").SelectMany(o => o["lines"].AsArray().Select(l => (o.AsObject(), l.AsObject()))).ToList();
				int i = int.Parse(t["limit"]);
				if (i >= lines.Count) return "";
				var (ord, ln) = lines[i];
				return ln["name"] + "|" + Num((double)ln["price"]) + "|" + Num((double)ln["qty"]) + "|" + ord["buyer"] + "|" + ord["rand"] + "|" + lines.Count + "#";
			}
			case "LOCK_TRAN": State(t["rand"], "locked"); return "OK";
			case "UPDATE_11": State(t["rand"], "error"); return "OK";
			case "ORDER_UPDATE":
			{
				string token = t.GetValueOrDefault("data", "");
				JsonObject o = Arr("orders").Select(x => x.AsObject()).FirstOrDefault(x => x["lines"].AsArray().Any(l => (string)l["token"] == token));
				if (o == null) return "Brak pozycji zamówienia";
				JsonObject line = o["lines"].AsArray().First(l => (string)l["token"] == token).AsObject();
				line["dok_dokumentID"] = t.GetValueOrDefault("dok_dokumentID");
				line["dok_poz"] = t.GetValueOrDefault("dok_poz");
				o["tran_name"] = t.GetValueOrDefault("tran_name");
				if (o["lines"].AsArray().All(l => l["dok_poz"] != null)) o["state"] = "realized";
				return "OK";
			}
			case "TRAN_REALIZE":
			{
				JsonObject o = Order(t["rand"]);
				if (o == null) return "Brak zamówienia";
				o["state"] = "completed";
				o["document"] = t.GetValueOrDefault("doknrpelny");
				return "OK";
			}
			case "TRAN_SEND_SHIPP_NUMBER":
			{
				JsonObject o = Order(t["rand"]);
				if (o == null) return "Brak zamówienia";
				if (o["parcel"] != null) return "|Numer paczki został już wysłany: " + o["parcel"];
				o["parcel"] = t.GetValueOrDefault("np");
				return "OK";
			}
			case "TRAN_REMOVED": Arr("documents").Add(new JsonObject { ["removed"] = t.GetValueOrDefault("tran_name") }); return "OK";
			case "InsertDocument":
			{
				JsonObject d = new JsonObject();
				foreach (KeyValuePair<string, string> kv in t) d[kv.Key] = kv.Value;
				Arr("documents").Add(d);
				return "OK";
			}
			case "INSERT_USER":
			{
				if (Arr("erp_customers").Any(c => (string)c["a"] == t.GetValueOrDefault("a"))) return "0";
				JsonObject c = new JsonObject();
				foreach (KeyValuePair<string, string> kv in t) c[kv.Key] = kv.Value;
				Arr("erp_customers").Add(c);
				return "OK";
			}
			case "GET_USER":
			{
				JsonObject c = Arr("customers").Select(x => x.AsObject()).FirstOrDefault(x => x["kh_Id"] == null);
				if (c == null) return "";
				StringBuilder sb = new StringBuilder();
				foreach (string k in new[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "imie", "nazwisko" })
					sb.Append("<" + k + ">" + c[k] + "</" + k + ">");
				return sb.ToString();
			}
			case "USER_ID":
			{
				JsonObject c = Arr("customers").Select(x => x.AsObject()).FirstOrDefault(x => (string)x["a"] == t.GetValueOrDefault("a"));
				if (c == null) return "Brak klienta";
				c["kh_Id"] = t.GetValueOrDefault("kh_id");
				foreach (JsonNode o in Arr("orders")) if ((string)o["shop_user"] == (string)c["a"]) o["erp_user"] = (string)c["kh_Id"];
				return "OK";
			}
			case "ERROR_REPORT":
			case "RESPONSE_ERROR":
			{
				string text = t.GetValueOrDefault("report") ?? t.GetValueOrDefault("error") ?? "";
				try { text = Encoding.UTF8.GetString(Convert.FromBase64String(text)); } catch (FormatException) { }
				Arr("reports").Add(new JsonObject { ["command"] = cmd, ["itemId"] = t.GetValueOrDefault("itemId"), ["failed"] = t.GetValueOrDefault("command"), ["text"] = text });
				return "OK";
			}
			default:
				return "OK";
		}
	}

	static JsonObject Product(string id)
	{
		JsonObject products = state["products"].AsObject();
		if (products[id] == null) products[id] = new JsonObject { ["active"] = true };
		return products[id].AsObject();
	}

	static IEnumerable<JsonObject> Waiting() => Arr("orders").Select(o => o.AsObject()).Where(o => (string)o["state"] == "waiting");

	static JsonObject Order(string rand) => Arr("orders").Select(o => o.AsObject()).FirstOrDefault(o => (string)o["rand"] == rand);

	static void State(string rand, string s)
	{
		JsonObject o = Order(rand);
		if (o != null) o["state"] = s;
	}

	static string Num(double v) => v.ToString("0.####", Pl);

	/// <summary>
	/// N|ids|quantities|prices (net, or gross for price_type 0)|line tokens|discounts|comments|
	/// source warehouses, then the header rand|shop user|ERP customer|other recipient|number|
	/// ordered document|remarks.
	/// </summary>
	static string OrderText(JsonObject o, bool net)
	{
		JsonArray lines = o["lines"].AsArray();
		List<string> f = new List<string> { lines.Count.ToString() };
		f.AddRange(lines.Select(l => (string)l["itemId"]));
		f.AddRange(lines.Select(l => Num((double)l["qty"])));
		f.AddRange(lines.Select(l => Num(net ? (double)l["price"] : Math.Round((double)l["price"] * (1 + (double)l["vat"] / 100), 2))));
		f.AddRange(lines.Select(l => (string)l["token"]));
		f.AddRange(lines.Select(l => Num((double)l["discount"])));
		f.AddRange(lines.Select(l => (string)l["comment"]));
		f.AddRange(lines.Select(l => (string)l["warehouse"]));
		f.AddRange(new[] { "rand", "shop_user", "erp_user", "other", "nr", "ordered_document", "remarks" }.Select(k => ((string)o[k]).Replace("|", "/")));
		return string.Join("|", f);
	}

	static string NewOrder(JsonObject req)
	{
		int n = Arr("orders").Count + 1;
		string rand = Guid.NewGuid().ToString("N").Substring(0, 10);
		JsonArray lines = new JsonArray();
		int i = 0;
		foreach (JsonNode l in req["lines"].AsArray())
		{
			string itemId = l["itemId"].ToString();
			lines.Add(new JsonObject
			{
				["itemId"] = itemId,
				["name"] = (string)l["name"] ?? (string)state["products"][itemId]?["tw_nazwa"] ?? "",
				["qty"] = (double)l["qty"],
				["price"] = (double)l["price"],
				["vat"] = (double?)l["vat"] ?? 23,
				["discount"] = (double?)l["discount"] ?? 0,
				["comment"] = (string)l["comment"] ?? "",
				["warehouse"] = l["warehouse"]?.ToString() ?? "0",
				["token"] = rand + "-" + (++i)
			});
		}
		JsonObject o = new JsonObject
		{
			["rand"] = rand,
			["nr"] = (string)req["nr"] ?? n.ToString(),
			["shop_user"] = req["shop_user"]?.ToString() ?? "0",
			["erp_user"] = req["erp_user"]?.ToString() ?? "0",
			["other"] = req["other"]?.ToString() ?? "0",
			["buyer"] = (string)req["buyer"] ?? "",
			["ordered_document"] = (string)req["ordered_document"] ?? "Paragon",
			["remarks"] = (string)req["remarks"] ?? "",
			["state"] = "waiting",
			["lines"] = lines
		};
		Arr("orders").Add(o);
		return rand;
	}

	static string NewCustomer(JsonObject req)
	{
		JsonObject c = new JsonObject { ["a"] = (Arr("customers").Count + 1).ToString() };
		foreach (KeyValuePair<string, JsonNode> kv in req) c[kv.Key] = kv.Value?.ToString();
		Arr("customers").Add(c);
		return c["a"].ToString();
	}
}
