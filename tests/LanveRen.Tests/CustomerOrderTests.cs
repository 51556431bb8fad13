using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LanveRen.Tests
{
	/// <summary>Shop orders into the ERP as customer orders (rodzaj_dokumentu other than PA).</summary>
	public class CustomerOrderTests
	{
		/// <summary>
		/// The services quantity may be fractional. For "1.5" the net value is 200 + 80 * 1.5 =
		/// 320, VAT at 23% is 73.6 and gross is 393.6.
		/// </summary>
		[Theory]
		[InlineData("1", "1")]
		[InlineData("0", "1")]
		[InlineData("1", "1.5")]
		public void OrderBecomesCustomerOrderWithReservedStock(string priceType, string services)
		{
			MainForm form = Program.Window("rodzaj_dokumentu", "ZA", "price_type", priceType);
			DBASE dbase = new DBASE();
			Program.Deliver(1, 2);
			// Reservations are read before the order, so the check below holds whatever earlier
			// runs reserved. Item 1 must grow by its ordered 2.
			double reserved = Program.Stock("st_StanRez", 1);
			string rand = Program.Order("{\"itemId\":1,\"qty\":2,\"price\":100},{\"itemId\":4,\"qty\":" + services + ",\"price\":80}", ",\"erp_user\":2,\"remarks\":\"Odbiór osobisty\"");
			double net = 200 + 80 * double.Parse(services, System.Globalization.CultureInfo.InvariantCulture);

			form.timer_tick(null, EventArgs.Empty);

			JToken order = Program.ShopOrder(rand);
			Assert.Equal("realized", (string)order["state"]);
			// The ERP document is found by the number the shop received back as tran_name.
			string[] doc = dbase.SOA("dok_Id,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_PlatnikId", "dok__Dokument", "dok_NrPelny='" + (string)order["tran_name"] + "' and dok_Typ=16");
			Assert.Equal(net, Program.Num(doc[1]), 2);
			Assert.Equal(net * 0.23, Program.Num(doc[2]), 2);
			Assert.Equal(net * 1.23, Program.Num(doc[3]), 2);
			Assert.Equal("2", doc[4]);
			// One position for each order line.
			Assert.Equal(2, dbase.NUM("dok_Pozycja where ob_DokHanId=" + doc[0]));
			Assert.Equal(reserved + 2, Program.Stock("st_StanRez", 1));
		}

		[Fact]
		public void OrderOfAnUnknownItemWritesNothingAndTellsTheShop()
		{
			MainForm form = Program.Window("rodzaj_dokumentu", "ZA");
			DBASE dbase = new DBASE();
			// Both counts are taken first because the ERP and shop state carry over between tests.
			int documents = dbase.NUM("dok__Dokument");
			int errors = Program.ShopState()["commands"].Count(c => ((string)c).StartsWith("ERROR_PRODUCT"));
			// The known line must not be written either: the whole order is refused.
			Program.Order("{\"itemId\":1,\"qty\":1,\"price\":100},{\"itemId\":778,\"qty\":1,\"price\":50}");

			form.timer_tick(null, EventArgs.Empty);

			Assert.Equal(documents, dbase.NUM("dok__Dokument"));
			Assert.True(Program.ShopState()["commands"].Count(c => ((string)c).StartsWith("ERROR_PRODUCT")) > errors);
		}

		[Fact]
		public void FailureInTheMiddleRollsTheWrittenRowsBack()
		{
			MainForm form = Program.Window("rodzaj_dokumentu", "ZA");
			DBASE dbase = new DBASE();
			int documents = dbase.NUM("dok__Dokument");
			Program.Deliver(1, 1);
			string rand = Program.Order("{\"itemId\":1,\"qty\":1,\"price\":100}", ",\"erp_user\":2");
			Program.TickWith(form, Program.NoPositionCounter, Program.PositionCounterBack);

			// The order ends in error and the document count is unchanged, so rows written before
			// the failure were rolled back.
			Assert.Equal("error", (string)Program.ShopOrder(rand)["state"]);
			Assert.Equal(documents, dbase.NUM("dok__Dokument"));
		}

		[Fact]
		public void ShippingOrderMovesGoodsBetweenWarehousesFirst()
		{
			MainForm form = Program.Window("rodzaj_dokumentu", "ZA", "mm_move_a", "True", "mm_move_b", "False");
			DBASE dbase = new DBASE();
			Program.Deliver(1, 1);
			int moves = dbase.NUM("dok__Dokument where dok_Typ=13");
			string rand = Program.Order("{\"itemId\":1,\"qty\":1,\"price\":100,\"warehouse\":1},{\"itemId\":3,\"qty\":1,\"price\":50,\"warehouse\":2}", ",\"erp_user\":3,\"remarks\":\"Wysyłka przez kuriera\"");

			form.timer_tick(null, EventArgs.Empty);

			string order = dbase.SO("dok_Id", "dok__Dokument", "dok_NrPelny='" + (string)Program.ShopOrder(rand)["tran_name"] + "' and dok_Typ=16");
			// The move is the newest type 13 document with an id below the order's, so it was
			// written before the order.
			string[] move = dbase.SOA("dok_Id,dok_MagId,dok_DoMagId", "dok__Dokument", "dok_Typ=13 and dok_Id<" + order + " order by dok_Id desc");
			Assert.Equal(moves + 1, dbase.NUM("dok__Dokument where dok_Typ=13"));
			// Only the line ordered from warehouse 1 is moved, into warehouse 2. Item 3, ordered
			// from warehouse 2, does not appear in the move.
			Assert.Equal(new[] { "1", "2" }, new[] { move[1], move[2] });
			Assert.Equal("1", dbase.SO("ob_TowId", "dok_Pozycja", "ob_DokHanId=" + move[0]));
			Assert.Equal(1, dbase.NUM("dok_Pozycja where ob_DokHanId=" + move[0]));
			Assert.Contains(Program.ShopState()["documents"], d => (string)d["rand"] == rand);
		}
	}
}
