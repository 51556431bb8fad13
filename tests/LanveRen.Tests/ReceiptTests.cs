/*
 * Runs shop orders through MainForm.timer_tick and checks the ERP tables afterwards. Each test
 * sets the window to receipts and seeds stock and an order through Program helpers. It then runs
 * one tick, reads the shop order back by the key Program.Order returned, and counts rows with
 * DBASE. A realized order must leave a receipt with its positions, a linked document, a VAT row
 * and lower stock. Locked, unknown-item and failing orders must leave the document counts as they
 * were.
 */
using System;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LanveRen.Tests
{
	/// <summary>Shop orders into the ERP as receipts (rodzaj_dokumentu PA) through the sync tick.</summary>
	public class ReceiptTests
	{
		[Theory]
		[InlineData(0)]
		[InlineData(2)]
		public void OrderBecomesReceiptWithItsIssueAndStockGoesDown(int customer)
		{
			MainForm form = Program.Window("rodzaj_dokumentu", "PA");
			DBASE dbase = new DBASE();
			// Two chairs and one table are delivered first so the ordered quantities are in stock.
			// Item 4 is not delivered, and its stock is not checked.
			Program.Deliver(1, 2);
			Program.Deliver(2, 1);
			double chairs = Program.Stock("st_Stan", 1), tables = Program.Stock("st_Stan", 2);
			string rand = Program.Order("{\"itemId\":1,\"qty\":2,\"price\":100},{\"itemId\":2,\"qty\":1,\"price\":400},{\"itemId\":4,\"qty\":1,\"price\":80}", ",\"erp_user\":" + customer);

			form.timer_tick(null, EventArgs.Empty);

			JToken order = Program.ShopOrder(rand);
			Assert.Equal("realized", (string)order["state"]);
			string name = (string)order["tran_name"];
			Assert.StartsWith("PA ", name);
			string[] receipt = dbase.SOA("dok_Id,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_PlatnikId", "dok__Dokument", "dok_NrPelny='" + name + "' and dok_Typ=21");
			// The net value is 2×100 + 1×400 + 1×80 = 680, and VAT at 23% is 680 × 0.23 = 156.4.
			Assert.Equal(680, Program.Num(receipt[1]), 2);
			Assert.Equal(680 * 0.23, Program.Num(receipt[2]), 2);
			Assert.Equal(Program.Num(receipt[1]) + Program.Num(receipt[2]), Program.Num(receipt[3]), 2);
			// Prefixing "0" lets an empty payer column parse as 0 in the customer-0 case, while
			// "02" still parses as 2.
			Assert.Equal(customer, int.Parse("0" + receipt[4]));
			Assert.Equal(3, dbase.NUM("dok_Pozycja where ob_DokHanId=" + receipt[0]));
			Assert.Equal(1, dbase.NUM("dok__Dokument where dok_Typ=11 and dok_DoDokId=" + receipt[0]));
			Assert.Equal(1, dbase.NUM("dok_vat where vt_DokId=" + receipt[0]));
			Assert.Equal(chairs - 2, Program.Stock("st_Stan", 1));
			Assert.Equal(tables - 1, Program.Stock("st_Stan", 2));
			foreach (JToken line in order["lines"]) Assert.NotNull(line["dok_poz"]);

			// the service report of the receipt: the rows past the eight named ones get no file
			form.menu_serwis_zestawienie(null, EventArgs.Empty);
			Assert.Contains(name, System.IO.File.ReadAllText("_log/_elrelor_dok_Typ 21_log.log"));
		}

		[Fact]
		public void OrderForMoreThanTheStockIsLockedAndWritesNothing()
		{
			MainForm form = Program.Window("rodzaj_dokumentu", "PA");
			DBASE dbase = new DBASE();
			int documents = dbase.NUM("dok__Dokument");
			// Fifty of item 3 are more than its stock, so the whole order is locked, including the
			// item-1 line.
			string rand = Program.Order("{\"itemId\":1,\"qty\":1,\"price\":100},{\"itemId\":3,\"qty\":50,\"price\":50}");

			form.timer_tick(null, EventArgs.Empty);

			Assert.Equal("locked", (string)Program.ShopOrder(rand)["state"]);
			Assert.Equal(documents, dbase.NUM("dok__Dokument"));
		}

		[Fact]
		public void OrderOfAnItemTheErpDoesNotHaveWritesNothing()
		{
			MainForm form = Program.Window("rodzaj_dokumentu", "PA");
			DBASE dbase = new DBASE();
			int documents = dbase.NUM("dok__Dokument");
			// Item 777 is unknown to the ERP, so no document and no position for it may appear.
			// The order state is not asserted here.
			string rand = Program.Order("{\"itemId\":1,\"qty\":1,\"price\":100},{\"itemId\":777,\"qty\":1,\"price\":50}");

			form.timer_tick(null, EventArgs.Empty);

			Assert.Equal(documents, dbase.NUM("dok__Dokument"));
			Assert.Equal(0, dbase.NUM("dok_Pozycja where ob_TowId=777"));
		}
	
		[Theory]
		[InlineData("ALTER TABLE dok_vat RENAME TO dok_vat_off", "ALTER TABLE dok_vat_off RENAME TO dok_vat")]
		[InlineData(Program.NoPositionCounter, Program.PositionCounterBack)]
		public void FailureInTheMiddleRollsTheWrittenRowsBack(string fail, string mend)
		{
			MainForm form = Program.Window("rodzaj_dokumentu", "PA");
			DBASE dbase = new DBASE();
			int documents = dbase.NUM("dok__Dokument"), positions = dbase.NUM("dok_Pozycja");
			// One chair is delivered so the order is not locked for stock and the tick gets as far
			// as the write that breaks.
			Program.Deliver(1, 1);
			double chairs = Program.Stock("st_Stan", 1);
			string rand = Program.Order("{\"itemId\":1,\"qty\":1,\"price\":100}");
			// TickWith receives the statement that breaks the database and the one that mends it.
			// In the first case, dok_vat is renamed away and then renamed back.
			Program.TickWith(form, fail, mend);

			Assert.Equal("error", (string)Program.ShopOrder(rand)["state"]);
			Assert.Equal(documents, dbase.NUM("dok__Dokument"));
			Assert.Equal(positions, dbase.NUM("dok_Pozycja"));
			Assert.Equal(chairs, Program.Stock("st_Stan", 1));
		}
	}
}
