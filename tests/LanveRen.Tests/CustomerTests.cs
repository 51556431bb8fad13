using System;
using System.Linq;
using Xunit;

namespace LanveRen.Tests
{
	/// <summary>Customers both ways between the ERP and the shop.</summary>
	public class CustomerTests
	{
		static int InShop(string khId)
		{
			return Program.ShopState()["erp_customers"].Count(c => (string)c["a"] == khId);
		}

		[Fact]
		public void ErpCustomerReachesTheShopOnce()
		{
			MainForm form = Program.Window();
			DBASE dbase = new DBASE();
			// The id is built from the clock so reruns on the same database get fresh rows. For
			// example, second 45 and millisecond 123 give 75 followed by 123, that is "75123".
			string id = (60 + DateTime.Now.Second % 30).ToString() + DateTime.Now.Millisecond;
			dbase.insert("kh__Kontrahent", "kh_Id,kh_Symbol,kh_Rodzaj,kh_EMail,kh_IdGrupa,kh_Zablokowany,kh_OdbDet,kh_Osoba", id + ",'ZIELINSKI" + id + "',0,'z" + id + "@example.com',1,0,0,1");
			dbase.insert("adr__Ewid", "adr_Id,adr_IdObiektu,adr_TypAdresu,adr_Symbol,adr_Nazwa,adr_NIP,adr_IdWojewodztwo", id + "," + id + ",1,'ZIELINSKI" + id + "','Anna & Jan Zielińscy','111222" + id + "',7");

			// Up to six ticks until the customer appears, then one more to prove it is not sent a
			// second time.
			for (int i = 0; i < 6 && InShop(id) == 0; i++) form.timer_tick(null, EventArgs.Empty);
			form.timer_tick(null, EventArgs.Empty);

			Assert.Equal(1, InShop(id));
			Assert.Equal("Anna & Jan Zielińscy", (string)Program.ShopState()["erp_customers"].First(c => (string)c["a"] == id)["c"]);
			Assert.Equal("mazowieckie", (string)Program.ShopState()["erp_customers"].First(c => (string)c["a"] == id)["l"]);
			// Exactly one ElreLor_user row records that the customer was sent.
			Assert.Equal(1, dbase.NUM("ElreLor_user where kh_Id=" + id));
		}

		[Fact]
		public void ShopCustomerLandsInTheErpAndAKnownNipUpdatesIt()
		{
			MainForm form = Program.Window();
			DBASE dbase = new DBASE();
			// A clock-based NIP keeps each run's customer new, so the first post creates rather
			// than updates.
			string nip = "77" + DateTime.Now.Ticks % 100000000;
			string shopId = Program.Shop("/customer", "{\"b\":\"ola@example.com\",\"c\":\"Ola Nowa\",\"o\":\"Aleksandra Nowa\",\"d\":\"" + nip + "\",\"g\":\"Polna\",\"h\":\"1\",\"j\":\"70-100\",\"k\":\"Szczecin\",\"l\":\"zachodniopomorskie\",\"n\":\"1\",\"imie\":\"Aleksandra\",\"nazwisko\":\"Nowa\"}");

			form.timer_tick(null, EventArgs.Empty);

			string khId = dbase.SO("adr_IdObiektu", "adr__Ewid", "adr_NIP='" + nip + "' and adr_TypAdresu=1");
			Assert.StartsWith("SKLEP", dbase.SO("kh_Symbol", "kh__Kontrahent", "kh_Id=" + khId));
			Assert.Equal("Ola Nowa", dbase.SO("adr_Nazwa", "adr__Ewid", "adr_IdObiektu=" + khId));
			// The shop's "zachodniopomorskie" must be stored as province id 16.
			Assert.Equal("16", dbase.SO("adr_IdWojewodztwo", "adr__Ewid", "adr_IdObiektu=" + khId));
			Assert.Equal(1, dbase.NUM("adr_Historia where adrh_IdAdresu=" + dbase.SO("adr_Id", "adr__Ewid", "adr_IdObiektu=" + khId)));
			Assert.Equal(khId, (string)Program.ShopState()["customers"].First(c => (string)c["a"] == shopId)["kh_Id"]);

			int customers = dbase.NUM("kh__Kontrahent");
			// Same NIP with a new e-mail and street: the existing customer is updated and no
			// customer is added.
			Program.Shop("/customer", "{\"b\":\"ola.nowa@example.com\",\"c\":\"Ola Nowa-Kowal\",\"d\":\"" + nip + "\",\"g\":\"Leśna\",\"h\":\"2\",\"k\":\"Police\"}");
			form.timer_tick(null, EventArgs.Empty);

			Assert.Equal(customers, dbase.NUM("kh__Kontrahent"));
			Assert.Equal("ola.nowa@example.com", dbase.SO("kh_EMail", "kh__Kontrahent", "kh_Id=" + khId));
			Assert.Equal("Leśna", dbase.SO("adr_Ulica", "adr__Ewid", "adr_IdObiektu=" + khId));
		}
	}
}
