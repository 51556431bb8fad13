using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanveRen.Tests
{
	/// <summary>
	/// The program's surroundings for a test: its working folder (icons and log folders) and the
	/// sample INI at the place MAIN_DATA reads it from (under MONO_IOMAP=all, /lanveren.ini).
	/// </summary>
	public static class Program
	{
		public static readonly string Root = FindRoot();
		public static readonly string IniPath = "/lanveren.ini";

		/// <summary>The INI found before the run is put back when the tests' domain ends (or removed, when there was none).</summary>
		static Program()
		{
			byte[] found = File.Exists(IniPath) ? File.ReadAllBytes(IniPath) : null;
			EventHandler putBack = delegate { if (found == null) File.Delete(IniPath); else File.WriteAllBytes(IniPath, found); };
			AppDomain.CurrentDomain.DomainUnload += putBack;
			AppDomain.CurrentDomain.ProcessExit += putBack;
		}

		static string FindRoot()
		{
			string d = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(d, "LanveRen.sln"))) d = Path.GetDirectoryName(d);
			return d;
		}

		/// <summary>A fresh working folder and the sample INI with the given changes.</summary>
		public static void Prepare(params string[] settings)
		{
			string work = Path.Combine(Path.GetTempPath(), "lanveren-tests");
			foreach (string dir in new[] { "_log", "_error_log", "_pic", "_opis", "_downloads" })
				Directory.CreateDirectory(Path.Combine(work, dir));
			foreach (string ico in new[] { "xac.ico", "xbc.ico" })
				File.Copy(Path.Combine(Root, "src", ico), Path.Combine(work, ico), true);
			Environment.CurrentDirectory = work;
			File.Delete(Path.Combine(work, "_log", "_last.log"));
			File.Copy(Path.Combine(Root, "stubs", "lanveren.ini"), IniPath, true);
			Ini.IniFile ini = new Ini.IniFile(IniPath);
			for (int i = 0; i + 1 < settings.Length; i += 2)
				ini.IniWriteValue("setup", settings[i], settings[i + 1]);
		}

		/// <summary>A buyer's request to the shop stand-in (POST with a JSON body); gives its answer.</summary>
		public static string Shop(string path, string json = "")
		{
			using (WebClient web = new WebClient())
			{
				web.Encoding = Encoding.UTF8;
				return web.UploadString("http://127.0.0.1" + path, json);
			}
		}

		/// <summary>An order posted to the shop; gives its rand.</summary>
		public static string Order(string lines, string header = "")
		{
			return Shop("/order", "{\"lines\":[" + lines + "]" + header + "}");
		}

		/// <summary>The order of the shop with the given rand.</summary>
		public static JToken ShopOrder(string rand)
		{
			foreach (JToken o in ShopState()["orders"])
				if ((string)o["rand"] == rand) return o;
			return null;
		}

		/// <summary>
		/// A delivery into warehouse 1 (stock and its lot, the lot's id from the ERP's counter), so
		/// that at least qty of the item is free whatever earlier runs took or reserved.
		/// </summary>
		public static void Deliver(int itemId, int qty)
		{
			DBASE dbase = new DBASE();
			string where = "st_TowId=" + itemId + " and st_MagId=1";
			int add = qty + (int)Stock("st_StanRez", itemId);
			dbase.update("tw_Stan", "st_Stan=st_Stan+" + add, where);
			int id = NextId("dok_magruch");
			dbase.insert("dok_MagRuch", "mr_Id,mr_PozId,mr_MagId,mr_TowId,mr_Data,mr_Ilosc,mr_Pozostalo,mr_Cena,mr_DoId,mr_SeriaId", id + "," + id + ",1," + itemId + ",'2026-03-01 00:00:00'," + add + "," + add + ",60,0,0");
		}

		/// <summary>A number as the ERP database gives it in the Polish culture ("12,5000").</summary>
		public static double Num(string v)
		{
			return double.Parse(v, new CultureInfo("pl-PL"));
		}

		/// <summary>A stock column of tw_Stan (st_Stan, st_StanRez) for the item in warehouse 1.</summary>
		public static double Stock(string column, int itemId)
		{
			return Num(new DBASE().SO(column, "tw_Stan", "st_TowId=" + itemId + " and st_MagId=1"));
		}

		/// <summary>The next id of an ERP table from its counter in ins_ident, which it advances.</summary>
		public static int NextId(string table)
		{
			DBASE dbase = new DBASE();
			int id = int.Parse(dbase.SO("ido_wartosc", "ins_ident", "ido_nazwa='" + table + "'"));
			dbase.update("ins_ident", "ido_wartosc=" + (id + 1), "ido_nazwa='" + table + "'");
			return id;
		}

		/// <summary>Takes the ERP's counter of dok_Pozycja away, so that a document fails after its header was written.</summary>
		public const string NoPositionCounter = "UPDATE ins_ident SET ido_nazwa='dok_Pozycja_off' WHERE ido_nazwa='dok_Pozycja'";
		public const string PositionCounterBack = "UPDATE ins_ident SET ido_nazwa='dok_Pozycja' WHERE ido_nazwa='dok_Pozycja_off'";

		/// <summary>One sync tick with a change to the ERP database made before it and undone after it.</summary>
		public static void TickWith(MainForm form, string change, string undo)
		{
			DBASE dbase = new DBASE();
			dbase.EXECUTE_UPDATE(change, "ins_ident");
			try
			{
				form.timer_tick(null, EventArgs.Empty);
			}
			finally
			{
				dbase.EXECUTE_UPDATE(undo, "ins_ident");
			}
		}

		/// <summary>What the shop stand-in holds.</summary>
		public static JObject ShopState()
		{
			using (WebClient web = new WebClient())
			{
				web.Encoding = Encoding.UTF8;
				return JObject.Parse(web.DownloadString("http://127.0.0.1/state"));
			}
		}

		/// <summary>The main window as Main makes it, with the settings of the INI loaded.</summary>
		public static MainForm Window(params string[] settings)
		{
			Prepare(settings);
			if (MainForm.TheMainForm != null)
			{
				MainForm.TheMainForm.icon.kill_icon();
				MainForm.TheMainForm.Dispose();
			}
			MainForm form = new MainForm();
			new RELOAD_ALL().RELOAD();
			form.icon = new ICON();
			form.icon.START_ICON();
			DBASE dbase = new DBASE();
			dbase.CREATE_TRIGGER_TWTOWAR();
			dbase.CREATE_TRIGGER_DOKPOZYCJA();
			return form;
		}
	}
}
