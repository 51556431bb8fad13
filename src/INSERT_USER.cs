/*
 * Brings a customer waiting in the online shop into the ERP as a contractor, and then reports the
 * contractor's kh_Id back to the shop. All methods share the customer fields and kh_Id, so the
 * calls must run in order. get_user_data fills the fields first. create_group sets grupa before
 * any insert. check_if_NIP_exists either finds kh_Id for update_by_NIP or sends the caller to one
 * of the insert_user variants. New ids come from the ins_ident counters, which are advanced only
 * after all three inserts succeed.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace LanveRen
{
	/// <summary>
	/// Klient czekajacy w sklepie trafia do subiekta (kh__Kontrahent, adr__Ewid, adr_Historia),
	/// a sklep dostaje jego kh_Id. Pola jak w USER.Export, w druga strone.
	/// </summary>
	public class INSERT_USER
	{
		#region log save
		void log(string ta)
		{
			LOG log = new LOG();
			log.save_log(ta);
		}
		#endregion

		DBASE dbase = new DBASE();
		SEND send = new SEND();

		/// <summary>
		/// Filled only by get_user_data; a tag the shop did not send leaves its field "".
		/// </summary>
		string shop_id = "", email = "", nazwa = "", nazwa_pelna = "", NIP = "", telefon = "", fax = "", ulica = "", nr_domu = "", nr_lokalu = "",
			kod = "", miasto = "", wojewodztwo = "", osoba_fizyczna = "", imie = "", nazwisko = "";
		int grupa = 0;
		int kh_Id = 0;

		/// <summary>
		/// Finds the first &lt;name&gt;…&lt;/name&gt; pair, across line breaks and non-greedily, so
		/// "&lt;c&gt;A&lt;/c&gt;&lt;c&gt;B&lt;/c&gt;" gives "A". A missing tag gives "".
		/// </summary>
		string tag(string data, string name)
		{
			Match m = Regex.Match(data, "<" + name + ">(.*?)</" + name + ">", RegexOptions.Singleline);
			return m.Success ? m.Groups[1].Value : "";
		}

		/// <summary>Dane klienta czekajacego w sklepie.</summary>
		public void get_user_data()
		{
			send.SEND_AND_LOAD("GET_USER", "");
			string r = send.Response();
			shop_id = tag(r, "a");
			email = tag(r, "b");
			nazwa = tag(r, "c");
			NIP = tag(r, "d");
			telefon = tag(r, "e");
			fax = tag(r, "f");
			ulica = tag(r, "g");
			nr_domu = tag(r, "h");
			nr_lokalu = tag(r, "i");
			kod = tag(r, "j");
			miasto = tag(r, "k");
			wojewodztwo = tag(r, "l");
			osoba_fizyczna = tag(r, "n");
			nazwa_pelna = tag(r, "o");
			imie = tag(r, "imie");
			nazwisko = tag(r, "nazwisko");
			log("pobrano uzytkownika ze sklepu:" + shop_id);
		}

		/// <summary>Grupa klientow sklepu w sl_GrupaKh, dodawana gdy jej nie ma.</summary>
		public void create_group()
		{
			// The group is looked up by its fixed name, so repeated calls reuse the first row
			// instead of adding duplicates.
			DataTable t = dbase.EXECUTE_PARAM("SELECT grk_Id FROM sl_GrupaKh WHERE grk_Nazwa=@p0", "Sklep internetowy");
			if (t.Rows.Count > 0)
			{
				grupa = int.Parse(t.Rows[0][0].ToString());
				return;
			}
			grupa = NID("sl_GrupaKh");
			dbase.EXECUTE_PARAM("INSERT INTO sl_GrupaKh(grk_Id,grk_Nazwa) VALUES(@p0,@p1)", grupa, "Sklep internetowy");
			NID_UPDATE("sl_GrupaKh", grupa);
		}

		/// <summary>Czy kontrahent o tym NIP jest juz w subiekcie (adres glowny).</summary>
		public bool check_if_NIP_exists()
		{
			// An empty NIP counts as not found and leaves kh_Id as it was.
			if (NIP == "")
			{
				return false;
			}
			DataTable t = dbase.EXECUTE_PARAM("SELECT adr_IdObiektu FROM adr__Ewid WHERE adr_NIP=@p0 AND adr_TypAdresu=1", NIP);
			// When nothing matches, kh_Id is reset to 0, which makes the method return false.
			kh_Id = t.Rows.Count > 0 ? int.Parse(t.Rows[0][0].ToString()) : 0;
			return kh_Id > 0;
		}

		/// <summary>
		/// Each variant passes the kh__Kontrahent columns after kh_REGON, with a leading comma, in
		/// the same order as the values in insert_user's wartosci.
		/// </summary>
		public void insert_user_1_12()
		{
			insert_user("");
		}

		public void insert_user_1_20()
		{
			insert_user(",kh_Osoba");
		}

		public void insert_user_1_21()
		{
			insert_user(",kh_Osoba,kh_Imie,kh_Nazwisko");
		}

		public void insert_user_1_22()
		{
			insert_user(",kh_Osoba,kh_Imie,kh_Nazwisko,kh_OdbDet");
		}

		/// <summary>Aktualizacja danych kontrahenta o znanym NIP.</summary>
		public void update_by_NIP()
		{
			dbase.EXECUTE_PARAM("UPDATE kh__Kontrahent SET kh_EMail=@p0,kh_Imie=@p1,kh_Nazwisko=@p2 WHERE kh_Id=@p3", email, imie, nazwisko, kh_Id);
			dbase.EXECUTE_PARAM("UPDATE adr__Ewid SET adr_Nazwa=@p0,adr_NazwaPelna=@p1,adr_Telefon=@p2,adr_Faks=@p3,adr_Ulica=@p4,adr_NrDomu=@p5,adr_NrLokalu=@p6,adr_Adres=@p7,adr_Kod=@p8,adr_Miejscowosc=@p9,adr_IdWojewodztwo=@p10 WHERE adr_IdObiektu=@p11 AND adr_TypAdresu=1",
				nazwa, nazwa_pelna, telefon, fax, ulica, nr_domu, nr_lokalu, adres(), kod, miasto, woj_Id(), kh_Id);
			log("zaktualizowano kontrahenta o NIP:" + NIP);
			to_shop();
		}

		/// <summary>Nowy kontrahent z adresem glownym; kolumny_wersji to kolumny kh__Kontrahent danej wersji subiekta.</summary>
		void insert_user(string kolumny_wersji)
		{
			kh_Id = NID("kh__Kontrahent");
			int adr_Id = NID("adr__Ewid");
			int adrh_Id = NID("adr_Historia");
			string symbol = "SKLEP" + kh_Id;
			// The shop's flag is accepted as either "1" or "True"; anything else makes a company.
			bool osoba = osoba_fizyczna == "1" || osoba_fizyczna == "True";
			// The first seven values match the fixed columns; the rest match the optional columns
			// in order: kh_Osoba, kh_Imie, kh_Nazwisko, kh_OdbDet.
			object[] wartosci = { kh_Id, symbol, 0, email, grupa, 0, "", osoba ? 1 : 0, imie, nazwisko, 0 };
			// The leading comma makes Split give one empty element, so Length-1 counts the
			// columns. For ",kh_Osoba,kh_Imie,kh_Nazwisko": 4-1=3, ile=10, parameters @p0..@p9,
			// ending at nazwisko.
			int ile = 7 + (kolumny_wersji == "" ? 0 : kolumny_wersji.Split(',').Length - 1);
			string parametry = "@p0";
			for (int i = 1; i < ile; i++)
			{
				parametry += ",@p" + i;
			}
			object[] uzyte = new object[ile];
			Array.Copy(wartosci, uzyte, ile);
			dbase.EXECUTE_PARAM("INSERT INTO kh__Kontrahent(kh_Id,kh_Symbol,kh_Rodzaj,kh_EMail,kh_IdGrupa,kh_Zablokowany,kh_REGON" + kolumny_wersji + ") VALUES(" + parametry + ")", uzyte);
			// If the contractor row fails, the method stops before the address rows and before any
			// counter moves, so the same ids are read again next time.
			if (dbase.get_main_error() == 1)
			{
				log("nie wstawiono kontrahenta:" + shop_id);
				return;
			}
			// Address type 1 is the main address, the one that check_if_NIP_exists and
			// update_by_NIP select; the country id is fixed at 1.
			dbase.EXECUTE_PARAM("INSERT INTO adr__Ewid(adr_Id,adr_IdObiektu,adr_TypAdresu,adr_Symbol,adr_Nazwa,adr_NazwaPelna,adr_Telefon,adr_Faks,adr_Ulica,adr_NrDomu,adr_NrLokalu,adr_Adres,adr_Kod,adr_Miejscowosc,adr_IdWojewodztwo,adr_IdPanstwo,adr_NIP) VALUES(@p0,@p1,1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,1,@p14)",
				adr_Id, kh_Id, symbol, nazwa, nazwa_pelna, telefon, fax, ulica, nr_domu, nr_lokalu, adres(), kod, miasto, woj_Id(), NIP);
			dbase.EXECUTE_PARAM("INSERT INTO adr_Historia(adrh_Id,adrh_IdAdresu,adrh_Nazwa,adrh_NazwaPelna,adrh_Ulica,adrh_NrDomu,adrh_NrLokalu,adrh_Kod,adrh_Miejscowosc,adrh_NIP) VALUES(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)",
				adrh_Id, adr_Id, nazwa, nazwa_pelna, ulica, nr_domu, nr_lokalu, kod, miasto, NIP);
			// Each counter is stored as used id + 1. For example, kh_Id 57 leaves ido_wartosc at
			// 58.
			NID_UPDATE("kh__Kontrahent", kh_Id);
			NID_UPDATE("adr__Ewid", adr_Id);
			NID_UPDATE("adr_Historia", adrh_Id);
			log("wstawiono kontrahenta:" + symbol);
			to_shop();
		}

		/// <summary>Sklep dostaje kh_Id kontrahenta, ktorym jest jego klient.</summary>
		void to_shop()
		{
			// The shop links its customer a to the contractor kh_id.
			send.SEND_AND_LOAD("USER_ID", "<a>" + shop_id + "</a><kh_id>" + kh_Id + "</kh_id>");
			MainForm.TheMainForm.show_baloon("user_upd", nazwa);
		}

		string adres()
		{
			// For example, "Polna", "5", "3" gives "Polna 5/3"; an empty nr_lokalu gives "Polna
			// 5".
			return ulica + " " + nr_domu + (nr_lokalu != "" ? "/" + nr_lokalu : "");
		}

		int woj_Id()
		{
			DataTable t = dbase.EXECUTE_PARAM("SELECT woj_Id FROM sl_Wojewodztwo WHERE woj_Nazwa=@p0", wojewodztwo);
			// An unknown or empty province name gives 0.
			return t.Rows.Count > 0 ? int.Parse(t.Rows[0][0].ToString()) : 0;
		}

		int NID(string baza)
		{
			DataTable t = dbase.EXECUTE_PARAM("SELECT ido_wartosc FROM ins_ident WHERE ido_nazwa=@p0", baza);
			// Reads the counter without advancing it; it expects a row for every table name it is
			// given.
			return int.Parse(t.Rows[0][0].ToString());
		}

		void NID_UPDATE(string baza, int uzyty)
		{
			dbase.EXECUTE_PARAM("UPDATE ins_ident SET ido_wartosc=@p0 WHERE ido_nazwa=@p1", uzyty + 1, baza);
		}
	}
}
