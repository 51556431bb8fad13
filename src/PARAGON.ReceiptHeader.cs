/*
 * Builds the header row of a receipt-type document and writes it to the dok__Dokument table as one
 * SQL insert, made from a column list and a matching value list. DOK_DOKUMENT_21 first takes
 * counterparty, subtype and cash fields from typ_dokumentu. It then gets a new row id from NID, a
 * number from dok_nr_Auto and a full name from DTCC, and fills the fixed header settings. The
 * column and value strings are chosen by INI_wersja_subiekta and then by typ_dokumentu, and text
 * values pass through EscapeSqlText before being quoted. When insert is 1 the row is written,
 * recorded in inserted and the id counter updated; otherwise the two strings are only shown in a
 * message box.
 */
using System;
using System.Security.Cryptography;
using Interop.InsERT;
using System.Windows.Forms;

namespace LanveRen {
	public partial class PARAGON {
		/// <summary>
		/// Doubles each single quote so a value can sit inside a '...' SQL literal, for example
		/// it's becomes it''s. Null is returned as null, and C# string concatenation turns that
		/// null into nothing, so the literal comes out as ''.
		/// </summary>
		private static string EscapeSqlText(string value) {
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Returns the id used as dok_Id for the new row. It reads totals held in class fields
		/// (dok_WartTwBrutto, dok_WartUsBrutto, the net totals, podatek_towarow, podatek_uslug,
		/// dok_WartMag_towarow), so those have to be computed before the call.
		/// </summary>
		private int DOK_DOKUMENT_21() {			//paragon
			int doc_KontrId = 0;
			int doc_OdbiorcaId = 0;

			int doc_OdbiorcaAdreshId = 0;

			int doc_OdbiorcaId2 = 0;

			int doc_Rozliczony = 0;

			int doc_Podtyp = 0;

			int doc_KwKarta = 0;

			double doc_KwDoZaplaty = 0;

			double doc_KwReszta = 0;

			double doc_DoRozliczenia = 0;

			// This value, not doc_Rozliczony, is what the rachunek value list writes into
			// dok_Rozliczony.
			int doc_Rozliczony2 = 1;

			// The switch has two cases; for any other typ_dokumentu every counterparty, subtype
			// and cash local keeps its default from above.
			switch (typ_dokumentu) {
				case (int)dok.zamowienie_brutto:
					doc_KontrId = 0;
					doc_Podtyp = 0;
					// The cash amount is the gross total of goods plus services. dok_KwGotowka
					// reads it, so that line must stay after this switch.
					doc_DoRozliczenia = dok_WartTwBrutto + dok_WartUsBrutto;
					break;

				// The user from userId_from_subiekt becomes the payer.
				// OdbiorcaId2OdbiorcaAdreshId_ID is assigned before each call to
				// OdbiorcaId2OdbiorcaAdreshId, and this first result, doc_OdbiorcaId2, is written
				// into dok_PlatnikAdreshId.
				case (int)dok.rachunek:
					doc_KontrId = userId_from_subiekt;
					OdbiorcaId2OdbiorcaAdreshId_ID = userId_from_subiekt;
					doc_OdbiorcaId2 = OdbiorcaId2OdbiorcaAdreshId();

					// With paragon_inny_odbiorca set, the recipient is a different counterparty,
					// and its own lookup result fills dok_OdbiorcaAdreshId. Otherwise the payer id
					// is also used as the recipient.
					if (paragon_inny_odbiorca) {
						OdbiorcaId2OdbiorcaAdreshId_ID = paragon_inny_odbiorca_id;
						doc_OdbiorcaId = paragon_inny_odbiorca_id;
						doc_OdbiorcaAdreshId = OdbiorcaId2OdbiorcaAdreshId();
					} else {
						OdbiorcaId2OdbiorcaAdreshId_ID = userId_from_subiekt;
						doc_OdbiorcaId = userId_from_subiekt;
						doc_OdbiorcaAdreshId = OdbiorcaId2OdbiorcaAdreshId();
					}

					doc_Rozliczony = 0;
					doc_Podtyp = (int)pdt.retail;

					// No cash amount is set for this kind, so dok_KwGotowka is written as 0, while
					// dok_KwDoZaplaty carries the gross total.
					doc_DoRozliczenia = 0;
					doc_KwKarta = 0;
					doc_Rozliczony2 = 1;
					break;
			}

			// The same id is written as dok_Id, put into the inserted entry and returned, so it
			// ties the header to anything the caller adds for this document.
			int famDok_Dokument = NID("dok__Dokument");
			int typ_dok = (int)dok.paragon;

			int wm = WM;
			// The number depends on both the store WM and the receipt type. DTCC combines type and
			// number into the full name. TRAN_NAME keeps that name unescaped, and only the SQL
			// copy is escaped.
			int dok_nr1 = dok_nr_Auto(wm, typ_dok);
			string dok_Nazwa1 = EscapeSqlText(this.TRAN_NAME = DTCC(typ_dok, dok_nr1));
			string dok_MagName = EscapeSqlText(INI_miejsce_wystawienia.ToString());
			int dok_Wystawil1 = US;
			string dok_Uzytkownik = EscapeSqlText(US_NAZWISKO);

			int dok_Wystawil_ok = dok_Wystawil1;

			int doc_CenyPoziom = 1;
			int doc_CenyTyp = (int)ctpd.ceny_sprzedazy;
			int doc_CenyKurs = 1;
			int doc_CenyNarzut = 0;
			int doc_RabatProc = 0;
			int dok_WartOpZwr = 0;
			int dok_WartOpWyd = 0;
			double dok_WartMagP = 0;
			double dok_WartMagR = dok_WartMag_towarow;
			// Gross value of the whole document. For example, goods 100.00 plus services 23.00
			// give 123.00, which is also used as the amount due below.
			double dok_KwWartosc = dok_WartTwBrutto + dok_WartUsBrutto;
			double dok_KwGotowka = doc_DoRozliczenia;
			doc_KwDoZaplaty = dok_KwWartosc;
			string dok_Waluta = "PLN";
			int doc_WalutaKurs = 1;
			int dok_KatId = NOWA_KAT((int)dt.ee_dokumenty_kategoria);
			string doc_Tytul = EscapeSqlText(INI_tytul_paragonu);
			int doc_Status = 1;
			int doc_JestRuchMag = 1;
			int doc_JestZmianaDatyDokKas = 1;
			int doc_StatusFiskal = 0;
			int doc_JestVatAuto = 1;
			int doc_Algorytm = 0;

			int doc_StatusKsieg = 0;
			int doc_WalutaLiczbaJednostek = 1;
			int doc_WalutaRodzajKursu = 1;
			int doc_CenyLiczbaJednostek = 1;
			int doc_CenyRodzajKursu = 1;
			int dok_StatusEx = 0;
			string dbase_columns = null;
			string dbase_values = null;
			int dok_RodzajOperacjiVat = (int)opvat.sprzedaz_krajowa;

			// A single date string serves as the issue, warehouse and payment-due dates (and, from
			// 1.30, the end date). Each gets ' 00:00:00' appended, so all of them fall at midnight
			// of that day.
			string doc_ClDate0 = data();

			// Both version groups set the same unit-count and rate-kind values; 1.30 to 1.36
			// differ only by the extra dok_DataZakonczenia column at the end. Columns and values
			// are matched purely by position, so a column added, removed or moved in one string
			// has to change in the same place in the other string of that branch.
			switch (INI_wersja_subiekta) {
				case "1.29":
				case "1.28":
				case "1.27":
				case "1.26":
				case "1.25":
				case "1.24":
				case "1.23":
				case "1.22":
				case "1.21":
				case "1.20":
				case "1.19":
				case "1.18":
				case "1.17":
				case "1.16":
				case "1.12":
					doc_WalutaLiczbaJednostek = (int)subiekt.laczny_przelicznik_pol_iloczyn;
					doc_WalutaRodzajKursu = (int)subiekt.kurs_dzienny;
					doc_CenyLiczbaJednostek = (int)subiekt.laczny_przelicznik_pol_iloczyn;
					doc_CenyRodzajKursu = (int)subiekt.kurs_dzienny;
					switch (typ_dokumentu) {
						case (int)dok.zamowienie_brutto:
							// Order-type rows start with dok_KwReszta, which is 0, and carry no
							// payer or recipient columns. dok_Wystawil gets the user's name as
							// quoted text, and dok_PersonelId gets the user id.
							dbase_columns = "dok_KwReszta,dok_Id," +
														"dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId," +
														"dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto," +
														"dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_KwGotowka" +
														",dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status" +
														",dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto" +
														",dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx,dok_WalutaLiczbaJednostek,dok_WalutaRodzajKursu" +
														",dok_CenyLiczbaJednostek,dok_CenyRodzajKursu";

							// Monetary doubles go through CAST before concatenation, while integer
							// flags are appended as they are. The net, VAT and gross columns are
							// sums of goods and services; for example, net 80.00 + 20.00 gives
							// dok_WartNetto 100.00.
							dbase_values = "" + CAST(doc_KwReszta) + "," + famDok_Dokument + "," +
														typ_dok + "," + doc_Podtyp + "," + wm + "," + dok_nr1 + ",'" + dok_Nazwa1 + "','" + dok_MagName + "','" + doc_ClDate0 + " 00:00:00','" + doc_ClDate0 + " 00:00:00','" + doc_ClDate0 + " 00:00:00','" + dok_Uzytkownik + "'," + dok_Wystawil_ok + "," +
														doc_CenyPoziom + "," + doc_CenyTyp + "," + doc_CenyKurs + "," + doc_CenyNarzut + "," + doc_RabatProc + "," + CAST(dok_WartUsNetto) + "," + CAST(dok_WartUsBrutto) + "," + CAST(dok_WartTwNetto) + "," + CAST(dok_WartTwBrutto) + "," +
														dok_WartOpZwr + "," + dok_WartOpWyd + "," + CAST(dok_WartMag_towarow) + "," + CAST(dok_WartMagP) + "," + CAST(dok_WartMagR) + "," + CAST(dok_WartTwNetto + dok_WartUsNetto) + "," + CAST(podatek_towarow + podatek_uslug) + "," + CAST(dok_WartTwBrutto + dok_WartUsBrutto) + "," + CAST(dok_KwWartosc) + "," + CAST(dok_KwGotowka) +
														"," + "'" + dok_Waluta + "'," + doc_WalutaKurs + "," + dok_KatId + ",'" + doc_Tytul + "'," + doc_Status +
														"," + doc_StatusKsieg + "," + doc_StatusFiskal + "," + doc_JestRuchMag + "," + doc_JestZmianaDatyDokKas + "," + doc_JestVatAuto +
														"," + doc_Algorytm + "," + dok_RodzajOperacjiVat + "," + dok_StatusEx + "," + doc_WalutaLiczbaJednostek + "," + doc_WalutaRodzajKursu +
														"," + doc_CenyLiczbaJednostek + "," + doc_CenyRodzajKursu;
							break;

						case (int)dok.rachunek:
							// Rows of this kind start with the settlement flag, card amount and
							// amount due. These are followed by payer id, doc_OdbiorcaId2 (in
							// dok_PlatnikAdreshId), recipient id and recipient lookup value, then
							// the shared header columns.
							dbase_columns = "dok_Rozliczony,dok_KwKarta,dok_KwDoZaplaty,dok_PlatnikId,dok_PlatnikAdreshId,dok_OdbiorcaId,dok_OdbiorcaAdreshId," +
														"dok_Id,dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId," +
														"dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto," +
														"dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_KwGotowka" +
														",dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status" +
														",dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto" +
														",dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx,dok_WalutaLiczbaJednostek,dok_WalutaRodzajKursu" +
														",dok_CenyLiczbaJednostek,dok_CenyRodzajKursu";

							// Seven leading values here line up one to one with the seven leading
							// columns named above.
							dbase_values = "" +
															doc_Rozliczony2 + "," +
															doc_KwKarta + "," +
															CAST(doc_KwDoZaplaty) + "," +
															doc_KontrId + "," + doc_OdbiorcaId2 + "," + doc_OdbiorcaId + "," + doc_OdbiorcaAdreshId + "," +
															famDok_Dokument + "," + typ_dok + "," + doc_Podtyp + "," + wm + "," + dok_nr1 + ",'" + dok_Nazwa1 + "','" + dok_MagName + "','" + doc_ClDate0 + " 00:00:00','" + doc_ClDate0 + " 00:00:00','" + doc_ClDate0 + " 00:00:00','" + dok_Uzytkownik + "'," + dok_Wystawil_ok + "," +
															doc_CenyPoziom + "," + doc_CenyTyp + "," + doc_CenyKurs + "," + doc_CenyNarzut + "," + doc_RabatProc + "," + CAST(dok_WartUsNetto) + "," + CAST(dok_WartUsBrutto) + "," + CAST(dok_WartTwNetto) + "," + CAST(dok_WartTwBrutto) + "," +
															dok_WartOpZwr + "," + dok_WartOpWyd + "," + CAST(dok_WartMag_towarow) + "," + CAST(dok_WartMagP) + "," + CAST(dok_WartMagR) + "," + CAST(dok_WartTwNetto + dok_WartUsNetto) + "," + CAST(podatek_towarow + podatek_uslug) + "," + CAST(dok_WartTwBrutto + dok_WartUsBrutto) + "," + CAST(dok_KwWartosc) + "," + CAST(dok_KwGotowka) +
															"," + "'" + dok_Waluta + "'," + doc_WalutaKurs + "," + dok_KatId + ",'" + doc_Tytul + "'," + doc_Status +
															"," + doc_StatusKsieg + "," + doc_StatusFiskal + "," + doc_JestRuchMag + "," + doc_JestZmianaDatyDokKas + "," + doc_JestVatAuto +
															"," + doc_Algorytm + "," + dok_RodzajOperacjiVat + "," + dok_StatusEx + "," + doc_WalutaLiczbaJednostek + "," + doc_WalutaRodzajKursu +
															"," + doc_CenyLiczbaJednostek + "," + doc_CenyRodzajKursu;
							break;
					}
					break;

				case "1.30":
				case "1.31":
				case "1.32":
				case "1.33":
				case "1.34":
				case "1.35":
				case "1.36":
					doc_WalutaLiczbaJednostek = (int)subiekt.laczny_przelicznik_pol_iloczyn;
					doc_WalutaRodzajKursu = (int)subiekt.kurs_dzienny;
					doc_CenyLiczbaJednostek = (int)subiekt.laczny_przelicznik_pol_iloczyn;
					doc_CenyRodzajKursu = (int)subiekt.kurs_dzienny;
					switch (typ_dokumentu) {
						case (int)dok.zamowienie_brutto:
							// Identical to the older order column list except for
							// dok_DataZakonczenia appended last.
							dbase_columns = "dok_KwReszta,dok_Id," +
														"dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId," +
														"dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto," +
														"dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_KwGotowka" +
														",dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status" +
														",dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto" +
														",dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx,dok_WalutaLiczbaJednostek,dok_WalutaRodzajKursu" +
														",dok_CenyLiczbaJednostek,dok_CenyRodzajKursu,dok_DataZakonczenia";

							// The final value is the same midnight date and fills
							// dok_DataZakonczenia.
							dbase_values = "" + CAST(doc_KwReszta) + "," + famDok_Dokument + "," +
														typ_dok + "," + doc_Podtyp + "," + wm + "," + dok_nr1 + ",'" + dok_Nazwa1 + "','" + dok_MagName + "','" + doc_ClDate0 + " 00:00:00','" + doc_ClDate0 + " 00:00:00','" + doc_ClDate0 + " 00:00:00','" + dok_Uzytkownik + "'," + dok_Wystawil_ok + "," +
														doc_CenyPoziom + "," + doc_CenyTyp + "," + doc_CenyKurs + "," + doc_CenyNarzut + "," + doc_RabatProc + "," + CAST(dok_WartUsNetto) + "," + CAST(dok_WartUsBrutto) + "," + CAST(dok_WartTwNetto) + "," + CAST(dok_WartTwBrutto) + "," +
														dok_WartOpZwr + "," + dok_WartOpWyd + "," + CAST(dok_WartMag_towarow) + "," + CAST(dok_WartMagP) + "," + CAST(dok_WartMagR) + "," + CAST(dok_WartTwNetto + dok_WartUsNetto) + "," + CAST(podatek_towarow + podatek_uslug) + "," + CAST(dok_WartTwBrutto + dok_WartUsBrutto) + "," + CAST(dok_KwWartosc) + "," + CAST(dok_KwGotowka) +
														"," + "'" + dok_Waluta + "'," + doc_WalutaKurs + "," + dok_KatId + ",'" + doc_Tytul + "'," + doc_Status +
														"," + doc_StatusKsieg + "," + doc_StatusFiskal + "," + doc_JestRuchMag + "," + doc_JestZmianaDatyDokKas + "," + doc_JestVatAuto +
														"," + doc_Algorytm + "," + dok_RodzajOperacjiVat + "," + dok_StatusEx + "," + doc_WalutaLiczbaJednostek + "," + doc_WalutaRodzajKursu +
														"," + doc_CenyLiczbaJednostek + "," + doc_CenyRodzajKursu +
														",'" + doc_ClDate0 + " 00:00:00'";
							break;

						case (int)dok.rachunek:
							// Identical to the older invoice column list except for
							// dok_DataZakonczenia appended last.
							dbase_columns = "dok_Rozliczony,dok_KwKarta,dok_KwDoZaplaty,dok_PlatnikId,dok_PlatnikAdreshId,dok_OdbiorcaId,dok_OdbiorcaAdreshId," +
														"dok_Id,dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId," +
														"dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto," +
														"dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_KwGotowka" +
														",dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status" +
														",dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto" +
														",dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx,dok_WalutaLiczbaJednostek,dok_WalutaRodzajKursu" +
														",dok_CenyLiczbaJednostek,dok_CenyRodzajKursu,dok_DataZakonczenia";

							// Ends with the midnight date for dok_DataZakonczenia, keeping the
							// value count equal to the column count.
							dbase_values = "" +
															doc_Rozliczony2 + "," +
															doc_KwKarta + "," +
															CAST(doc_KwDoZaplaty) + "," +
															doc_KontrId + "," + doc_OdbiorcaId2 + "," + doc_OdbiorcaId + "," + doc_OdbiorcaAdreshId + "," +
															famDok_Dokument + "," + typ_dok + "," + doc_Podtyp + "," + wm + "," + dok_nr1 + ",'" + dok_Nazwa1 + "','" + dok_MagName + "','" + doc_ClDate0 + " 00:00:00','" + doc_ClDate0 + " 00:00:00','" + doc_ClDate0 + " 00:00:00','" + dok_Uzytkownik + "'," + dok_Wystawil_ok + "," +
															doc_CenyPoziom + "," + doc_CenyTyp + "," + doc_CenyKurs + "," + doc_CenyNarzut + "," + doc_RabatProc + "," + CAST(dok_WartUsNetto) + "," + CAST(dok_WartUsBrutto) + "," + CAST(dok_WartTwNetto) + "," + CAST(dok_WartTwBrutto) + "," +
															dok_WartOpZwr + "," + dok_WartOpWyd + "," + CAST(dok_WartMag_towarow) + "," + CAST(dok_WartMagP) + "," + CAST(dok_WartMagR) + "," + CAST(dok_WartTwNetto + dok_WartUsNetto) + "," + CAST(podatek_towarow + podatek_uslug) + "," + CAST(dok_WartTwBrutto + dok_WartUsBrutto) + "," + CAST(dok_KwWartosc) + "," + CAST(dok_KwGotowka) +
															"," + "'" + dok_Waluta + "'," + doc_WalutaKurs + "," + dok_KatId + ",'" + doc_Tytul + "'," + doc_Status +
															"," + doc_StatusKsieg + "," + doc_StatusFiskal + "," + doc_JestRuchMag + "," + doc_JestZmianaDatyDokKas + "," + doc_JestVatAuto +
															"," + doc_Algorytm + "," + dok_RodzajOperacjiVat + "," + dok_StatusEx + "," + doc_WalutaLiczbaJednostek + "," + doc_WalutaRodzajKursu +
															"," + doc_CenyLiczbaJednostek + "," + doc_CenyRodzajKursu +
															",'" + doc_ClDate0 + " 00:00:00'";
							break;
					}
					break;
			}
			// Only insert equal to 1 touches the database; any other value just displays the built
			// SQL parts, and the id is still returned.
			if (insert == 1) {
				log("DOK_DOKUMENT_PARAGON - wstawianie paragonu do DOK_DOKUMENT");
				dbase.insert("dok__Dokument", dbase_columns, dbase_values);
				// The row is recorded in inserted as table|key column|id, for example
				// dok__Dokument|dok_Id|57, only when get_main_error reports 0.
				if (dbase.get_main_error() == 0) {
					this.inserted.Add("dok__Dokument|dok_Id|" + famDok_Dokument);
				}
				log("DOK_DOKUMENT_PARAGON - wstawiono paragon do DOK_DOKUMENT");

				// The id counter for dok__Dokument is updated after the insert attempt whatever
				// get_main_error returned.
				log("UPDATE ins_ident");
				NID_UPDATE("dok__Dokument");
			}
			else {
				// Shows the column list and the value list on separate lines without writing
				// anything.
				System.Windows.Forms.MessageBox.Show(dbase_columns + "\n" + dbase_values);
			}
			return famDok_Dokument;
		}
	}
}
