using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LanveRen.Tests
{
	/// <summary>The tools of the main window's menu, the notices and the reports.</summary>
	public class MenuTests
	{
		static readonly string Stubs = "/tmp/lanveren-stubs/";

		[Fact]
		public void TransactionsListShowsTheShopOrders()
		{
			MainForm form = Program.Window();
			string name = "Zakup " + DateTime.Now.Ticks;
			Program.Order("{\"itemId\":777,\"qty\":3,\"price\":12.5,\"name\":\"" + name + "\"}", ",\"buyer\":\"Jan Kupiec\"");

			form.menu_transakcje(null, EventArgs.Empty);

			ListViewItem row = form.listView1.Items.Cast<ListViewItem>().Single(r => r.SubItems[1].Text == name);
			// The 12.5 sent by the shop is listed with a decimal comma.
			Assert.Equal("12,5", row.SubItems[2].Text);
			Assert.Equal("3", row.SubItems[3].Text);
			Assert.Equal("Jan Kupiec", row.SubItems[4].Text);
			// One list row for every line of every shop order.
			Assert.Equal(Program.ShopState()["orders"].Sum(o => o["lines"].Count()), form.listView1.Items.Count);
		}

		[Fact]
		public void ScannerListsExactlyTheHitsOfTheSearchedValue()
		{
			MainForm form = Program.Window();
			DBASE dbase = new DBASE();
			string value = "SKAN-" + DateTime.Now.Ticks;
			dbase.update("tw__Towar", "tw_Uwagi='" + value + "'", "tw_Id=3");

			form.textBox1.Text = value;
			form.menu_skaner(null, EventArgs.Empty);
			// Exactly one hit, given as table, column and row condition.
			Assert.Equal(new[] { "tw__Towar", "tw_Uwagi", "tw_Id=3" }, form.listView1.Items.Cast<ListViewItem>().Select(r => r.SubItems[1].Text + "|" + r.SubItems[2].Text + "|" + r.SubItems[3].Text).Single().Split('|'));

			form.textBox1.Text = value + "-brak";
			form.menu_skaner(null, EventArgs.Empty);
			Assert.Equal(0, form.listView1.Items.Count);
		}

		[Fact]
		public void ServiceReportSavesTheRowsOfADocumentMadeBetweenTwoPresses()
		{
			MainForm form = Program.Window();
			DBASE dbase = new DBASE();
			string name = "PA R" + DateTime.Now.Ticks % 100000;
			form.menu_subiekt_zestawienie(null, EventArgs.Empty);
			// Inserted between the two presses, so only the second press can report it.
			dbase.insert("dok__Dokument", "dok_Id,dok_Typ,dok_NrPelny,dok_MagId", Program.NextId("dok__Dokument") + ",21,'" + name + "',1");
			form.menu_subiekt_zestawienie(null, EventArgs.Empty);

			Assert.Contains(name, File.ReadAllText("_log/_subiekt_dok_Typ 11_log.log"));
		}

		[Fact]
		public void NewOrderNoticeShowsABalloon()
		{
			MainForm form = Program.Window();
			// Waiting orders are locked first so that only the order placed at the last tick can
			// raise the balloon.
			foreach (JToken order in Program.ShopState()["orders"].Where(o => (string)o["state"] == "waiting"))
				new SEND().SEND_AND_LOAD("LOCK_TRAN", "<rand>" + order["rand"] + "</rand>");
			// more than 21 ticks with nothing waiting, as the sync timer runs them, then an order and one tick
			for (int tick = 0; tick <= 22; tick++)
			{
				if (tick == 22) Program.Order("{\"itemId\":779,\"qty\":1,\"price\":10}");
				SHOP_DATA shop = new SHOP_DATA();
				shop.get_data();
				shop.print_to_form();
			}
			// Lets the tray icon process the balloon before it is read.
			Application.DoEvents();

			// The tray icon is a private field, so it is reached by reflection.
			object tray = typeof(ICON).GetField("notifyIconA", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.icon);
			Assert.StartsWith("Są nowe transakcje do realizacji", ((baloon.NotifyIconEx)tray).LastBalloon);
		}

		[Fact]
		public void NewerVersionOnTheUpdateServerOpensTheUpdateDialog()
		{
			Program.Window();
			int shown = 0;
			Timer closer = new Timer { Interval = 200 };
			closer.Tick += delegate
			{
				// The update dialog is closed from a timer, and each one closed is counted.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is Aktualizacja).ToList()) { shown++; f.Close(); }
			};
			closer.Start();
			try
			{
				File.WriteAllText(Stubs + "update.json", "{\"version\":\"9.99\",\"text\":\"Nowa wersja\",\"action\":\"0\"}");
				Assert.True(new VERSION().check());
				Assert.Equal(1, shown);

				// Same version as the program: no dialog, and "screen":"1" must save exactly one
				// more screenshot.
				File.WriteAllText(Stubs + "update.json", "{\"version\":\"" + MainForm.UPDATER_VERSION + "\",\"text\":\"\",\"action\":\"0\",\"screen\":\"1\"}");
				int screens = Directory.GetFiles(".", "_screen_*.png").Length;
				Assert.False(new VERSION().check());
				Assert.Equal(1, shown);
				Assert.Equal(screens + 1, Directory.GetFiles(".", "_screen_*.png").Length);
			}
			finally
			{
				closer.Stop();
				File.Delete(Stubs + "update.json");
			}
		}

		[Fact]
		public void ErrorReportReachesTheReportFtpAndStatusTheUpdateServer()
		{
			Program.Window();
			string error = "Blad testowy " + DateTime.Now.Ticks;
			File.WriteAllText("_error_log/_errorlog.log", error);

			new LOG().report();

			string folder = Stubs + "ftp/reports/httpdocs/127.0.0.1";
			Assert.Contains(Directory.GetFiles(folder), f => File.ReadAllText(f) == error);
			// The error log is emptied once it has been sent.
			Assert.Equal("", File.ReadAllText("_error_log/_errorlog.log"));

			// The hash makes the stat value differ between runs, so the last report can be
			// matched.
			new ELRELOR_RAPORT().send("test" + error.GetHashCode());
			string report = (string)Program.ShopState()["reports"].Last()["query"];
			Assert.Contains("stat=test" + error.GetHashCode(), report);
			Assert.Contains("platform=Unix", report);
		}
	}
}
