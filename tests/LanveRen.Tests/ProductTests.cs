using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LanveRen.Tests
{
	/// <summary>Products from the ERP to the shop: the live queue and the full update.</summary>
	public class ProductTests
	{
		static readonly string Ftp = "/tmp/lanveren-stubs/ftp/shop/sklep/";

		static JToken Product(int id) { return Program.ShopState()["products"][id.ToString()]; }

		static int Updates(int id)
		{
			JToken p = Product(id);
			// A product never sent has no updates count and counts as 0.
			return p == null || p["updates"] == null ? 0 : (int)p["updates"];
		}

		[Fact]
		public void ChangedProductReachesTheShopOnTheNextTick()
		{
			MainForm form = Program.Window();
			DBASE dbase = new DBASE();
			dbase.delete("ElreLor_Pic", "Pic_Id=1");
			dbase.delete("ElreLor_description", "itemId=1");
			File.Delete(Ftp + "_pic/1_0.jpg");
			File.Delete(Ftp + "_opisy/1.html");
			File.WriteAllBytes("_pic/1_0.jpg", new byte[1000]);
			dbase.update("tw__Towar", "tw_Nazwa='Krzesło dębowe " + DateTime.Now.Ticks + "'", "tw_Id=1");
			dbase.update("tw_Cena", "tc_CenaNetto1=111.5", "tc_IdTowar=1");
			dbase.update("tw_Stan", "st_Stan=st_Stan+1", "st_TowId=1 and st_MagId=1");
			string name = dbase.SO("tw_Nazwa", "tw__Towar", "tw_Id=1");
			// Stock values may carry a decimal part after a comma, so only the whole part is
			// parsed. Available stock is stock minus reserved.
			int stock = int.Parse(dbase.SO("st_Stan", "tw_Stan", "st_TowId=1 and st_MagId=1").Split(',')[0]) - int.Parse(dbase.SO("st_StanRez", "tw_Stan", "st_TowId=1 and st_MagId=1").Split(',')[0]);

			form.timer_tick(null, EventArgs.Empty);

			JToken p = Product(1);
			Assert.Equal(name, (string)p["tw_nazwa"]);
			// The net price 111.5 reaches the shop as "111,5000".
			Assert.Equal("111,5000", (string)p["tc_CenaNetto1"]);
			Assert.Equal(stock.ToString(), (string)p["avl"]);
			Assert.True((bool)p["active"]);
			// The queue entry is removed once the product is sent.
			Assert.Equal(0, dbase.NUM("ElreLor_IDs where itemId=1"));
			Assert.Equal(22, new FileInfo(Ftp + "_pic/1_0.jpg").Length);
			Assert.Contains("Krzesło dębowe", File.ReadAllText(Ftp + "_opisy/1.html"));
		}

		[Fact]
		public void ProductNoLongerInTheErpIsSwitchedOff()
		{
			MainForm form = Program.Window();
			DBASE dbase = new DBASE();
			// The first tick only queues item 990 from the shop. The second finds it missing in
			// the ERP, switches it off and clears the queue.
			Program.Shop("/queue?itemId=990");
			form.timer_tick(null, EventArgs.Empty);
			Assert.Equal(1, dbase.NUM("ElreLor_IDs where itemId=990"));

			form.timer_tick(null, EventArgs.Empty);

			Assert.False((bool)Product(990)["active"]);
			Assert.Equal(0, dbase.NUM("ElreLor_IDs where itemId=990"));
		}

		[Fact]
		public void FullUpdateSendsEveryProductOverThePriceFilterAndTheDictionaries()
		{
			// With a minimum price of 60, items 1, 2 and 4 get one more update each and item 3
			// gets none.
			MainForm form = Program.Window("akt_min_price", "60");
			int[] before = { Updates(1), Updates(2), Updates(3), Updates(4) };

			form.menu_akt_all(null, EventArgs.Empty);
			DateTime end = DateTime.Now.AddSeconds(60);
			// The full update runs while the form keeps working. Messages are pumped for up to 60
			// s until item 4 has been updated.
			while (DateTime.Now < end && Updates(4) == before[3])
			{
				for (int i = 0; i < 50; i++) { Application.DoEvents(); Thread.Sleep(10); }
			}

			Assert.Equal(new[] { before[0] + 1, before[1] + 1, before[2], before[3] + 1 }, new[] { Updates(1), Updates(2), Updates(3), Updates(4) });
			JToken dictionaries = Program.ShopState()["dictionaries"];
			Assert.Equal("Kolor", (string)dictionaries["UPDATE_CECHA"]["twp_Nazwa1"]);
			Assert.Equal("Detaliczna", (string)dictionaries["UPDATE_QIPN"]["twp_NazwaCeny1"]);
			Assert.Equal("2", (string)dictionaries["UPDATE_MAG"]["num"]);
			Assert.Equal("Polska", (string)dictionaries["UPDATE_COUNTRY"]["pa_Nazwa1"]);
			Assert.Equal("Zaktualizowano", form.listView1.Items[0].SubItems[2].Text);
		}
	
		[Fact]
		public void EachProductInOneTickCarriesOnlyItsOwnValues()
		{
			MainForm form = Program.Window("upd7", "False", "state_mag_recount", "True");
			DBASE dbase = new DBASE();
			// Two fresh neighbouring ids. For a seconds value of 123 that gives off = 5246 and on
			// = 5247.
			int off = 5000 + (int)(DateTime.Now.Ticks / 10000000 % 100000) * 2, on = off + 1;
			foreach (int id in new[] { off, on })
			{
				// Only "on" has tw_SklepInternet set to 1.
				dbase.insert("tw__Towar", "tw_Id,tw_Symbol,tw_Nazwa,tw_Rodzaj,tw_SklepInternet,tw_IdGrupa,tw_IdVatSp,tw_IdProducenta,tw_Pole1,tw_Charakter", id + ",'T" + id + "','Towar " + id + "',1," + (id == on ? 1 : 0) + ",1,100,1,'pole',''");
				dbase.insert("tw_Cena", "tc_IdTowar,tc_CenaNetto1,tc_CenaBrutto1", id + ",10,12.3");
				dbase.insert("tw_Stan", "st_TowId,st_MagId,st_Stan,st_StanRez", id + ",1,4.5,0");
			}
			int doc = Program.NextId("dok__Dokument");
			dbase.insert("dok__Dokument", "dok_Id,dok_Typ,dok_MagId", doc + ",21,1");
			dbase.insert("dok_Pozycja", "ob_Id,ob_DokHanId,ob_TowId,ob_MagId,ob_Ilosc", Program.NextId("dok_Pozycja") + "," + doc + "," + on + ",1,2");
			// Two positions for "on": 2 in warehouse 1 and 3 in warehouse 2.
			dbase.insert("dok_Pozycja", "ob_Id,ob_DokHanId,ob_TowId,ob_MagId,ob_Ilosc", Program.NextId("dok_Pozycja") + "," + doc + "," + on + ",2,3");

			form.timer_tick(null, EventArgs.Empty);

			// The product not meant for the shop is flagged with nfs "1".
			Assert.Equal("1", (string)Product(off)["nfs"]);
			JToken p = Product(on);
			Assert.Equal("0", (string)p["nfs"]);
			Assert.Equal("5", (string)p["all_avl"]);
			Assert.Equal("4", (string)p["avl"]);
			// These fields must be absent for this product, although the same tick also sends the
			// other one.
			Assert.Null(p["tw_Charakter"]);
			Assert.Null(p["tw_Pole1"]);
		}
	}
}
