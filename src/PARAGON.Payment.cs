using System;
using System.Windows.Forms;

namespace LanveRen
{
    public partial class PARAGON
    {
        /// <summary>
        /// Builds one nz__Finanse row for document iddokumentu and returns its nzf_Id. The column
        /// list and value list are chosen by INI_wersja_subiekta and typ_dokumentu. When insert is
        /// not 1, the two strings are shown in a message box instead of being written. For a bank
        /// deposit the method also sets the instance fields OdbiorcaId2OdbiorcaAdreshId_ID,
        /// nzf_IdAdresu, nzf_IdHistoriiAdresu and nzf_IdObiektu, and they keep those values after
        /// it returns.
        /// </summary>
        private int NZ_FINANSE_17(int iddokumentu)
        {
            // The row amount is the sum of the two gross values; for example, 80 and 20 give 100.
            // It goes into nzf_Wartosc and nzf_WartoscWaluta, while the original-amount and
            // repayment columns are written as zero.
            double a = dok_WartTwBrutto + dok_WartUsBrutto;
            int e = 0;
            int m = 0;
            int s = 0;
            string x = null;
            int y = 0;
            int aa = 0;
            // ab and ac get the same RACH_BANKOWY(1) result and are written to nzf_IdRachunku and
            // nzf_IdRachunkuHist of a bank deposit row. Both calls run for cash receipts too,
            // where no column uses them.
            int ab = RACH_BANKOWY(1);
            int ac = RACH_BANKOWY(1);
            // ad stays 0 for cash receipts. Only the bank deposit list writes it, to
            // nzf_IdRachObiekt.
            int ad = 0;

            // Sets the values that differ by document type. 0 is the cash receipt (KP) and 1 is
            // the bank deposit (WPB), as the column-list cases below label them. Any other value
            // keeps the zero and null defaults, and the version switch then builds no SQL for it.
            switch (typ_dokumentu)
            {
                case 0:
                    // e, m, s, y and aa differ between the two types. They go to nzf_TypObiektu,
                    // nzf_DlaNieznany, nzf_Zrodlo, nzf_Typ and nzf_GenerujTytulem; aa is written
                    // only in the bank deposit list.
                    e = 0;
                    m = 1;
                    s = 3;
                    // Escaped because it is placed inside quotes as nzf_NumerPelny.
                    x = EscapeSqlText(DTCC_KASOWE());
                    y = 17;
                    aa = 0;
                    break;
                case 1:
                    // The address ids follow paragon_inny_odbiorca_id when another recipient is
                    // chosen, and userId_from_subiekt otherwise. nzf_IdObiektu below is always
                    // userId_from_subiekt, so the object and the address can belong to different
                    // ids.
                    if (paragon_inny_odbiorca)
                    {
                        // These are instance fields, not locals, so what is set here stays on the
                        // object after this call. The value list reads nzf_IdAdresu back when it
                        // is built.
                        OdbiorcaId2OdbiorcaAdreshId_ID = paragon_inny_odbiorca_id;
                        nzf_IdAdresu = paragon_inny_odbiorca_id;
                    }
                    else
                    {
                        OdbiorcaId2OdbiorcaAdreshId_ID = userId_from_subiekt;
                        nzf_IdAdresu = userId_from_subiekt;
                    }
                    // Called only after OdbiorcaId2OdbiorcaAdreshId_ID has been set in the branch
                    // above. The cash branch leaves these fields untouched, and the cash column
                    // list does not use them.
                    nzf_IdHistoriiAdresu = OdbiorcaId2OdbiorcaAdreshId();
                    nzf_IdObiektu = userId_from_subiekt;
                    e = 1;
                    m = 0;
                    s = 7;
                    // This fixed text is written as nzf_NumerPelny for bank deposits. It has no
                    // apostrophe, so it is used without escaping.
                    x = "wpłata bankowa";
                    y = 19;
                    aa = 1;
                    // ad is the RACH_BANKOWY result for userId_from_subiekt, whereas ab and ac
                    // always use 1.
                    ad = RACH_BANKOWY(userId_from_subiekt);
                    break;
                default:
                    break;
            }
            // The time is always midnight, because the value lists append 00:00:00 to whatever
            // data() returns.
            string datetime = data();
            // The new row's nzf_Id is one above what NID returns for nz__Finanse; for example,
            // 5000 gives 5001. The same number is used for the insert, the inserted entry and the
            // return value.
            int inc = NID("nz__Finanse") + 1;
            // zero fills the four original-amount and repayment columns. jeden is written as
            // nzf_Kurs, and the currency is fixed to PLN in the value lists.
            double zero = 0;
            double jeden = 1;

            string tablica = null;
            string dane = null;
            double wartosc;
            // The full number of the source document (dok_NrPelny where dok_Id equals iddokumentu)
            // is written as nzf_Tytulem for both types. It is escaped because it sits inside
            // quotes. iddokumentu is an int and is appended without quotes.
            string numer = EscapeSqlText(dbase.SO("dok_NrPelny", "dok__Dokument", "dok_Id=" + iddokumentu));

            // These constants are written by position. bzero goes to nzf_RodzajKursu and
            // nzf_StopaOdsetek, jeden2 to nzf_LiczbaJednostek and nzf_Status, osiem to
            // nzf_Program, zerotyp to nzf_Import, jedentyp to nzf_Zaliczka, and ndsp to
            // nzf_TypPrzelewu. Changing one of them changes the row in every version branch.
            double bzero = 0;
            int ziden = iddokumentu;
            int jeden2 = 1;
            // This is read before anything is written. A value that does not parse as an int
            // throws here, so no row is inserted and NID_UPDATE is not reached. The parsed value
            // goes to nzf_IdKategorii for both document types.
            int kp = int.Parse(GET_PARAM((int)dok.paragon, 0, "dkp_KasaKatId"));
            int uzytkownik = US;
            // Escaped because it is placed inside quotes as nzf_Wystawil.
            string uzytnazw = EscapeSqlText(US_NAZWISKO);
            int osiem = 8;
            // kasaid and kassymb are computed for both types, but only the cash lists write them
            // (to nzf_IdKasy and nzf_Numer). NZ_FINANSE_NUM() is therefore also called for bank
            // deposits.
            int kasaid = KASA_GLOWNA;
            int kassymb = NZ_FINANSE_NUM();
            int zerotyp = 0;
            int jedentyp = 1;
            string ndsp = "N";

            // wartosc is set once here and is not changed afterwards, so every branch writes the
            // same amount.
            wartosc = a;

            // Only the exact version strings listed here produce a column list. Any other string,
            // such as 1.13 or 1.37, leaves tablica and dane null. Every case except 1.12 repeats
            // identical strings, so a column change has to be copied into each case by hand.
            switch (INI_wersja_subiekta)
            {
                case "1.29":
                    // The inner switch matches only 0 and 1. A type with no case leaves both
                    // strings null for this version too.
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            // Values in dane are matched to these columns only by position, so
                            // both strings must keep the same count and order: 30 names here and
                            // 30 values below. Read in pairs: jeden2 goes to nzf_LiczbaJednostek,
                            // inc to nzf_Id, y to nzf_Typ, wartosc to both nzf_Wartosc and
                            // nzf_WartoscWaluta, numer to nzf_Tytulem, ziden to
                            // nzf_IdDokumentAuto, e to nzf_TypObiektu, kp to nzf_IdKategorii, s to
                            // nzf_Zrodlo, kasaid to nzf_IdKasy, kassymb to nzf_Numer, x to
                            // nzf_NumerPelny, m to nzf_DlaNieznany and ndsp to nzf_TypPrzelewu.
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            // Same order as the column names above. String values are wrapped in
                            // single quotes and numbers are not; the date gets its midnight time
                            // inline.
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            // The bank deposit list has 35 columns, and its values are also
                            // matched by position. Unlike the cash list it has no nzf_IdKasy or
                            // nzf_Numer, so kasaid and kassymb are not written. It adds ad to
                            // nzf_IdRachObiekt, ab to nzf_IdRachunku, ac to nzf_IdRachunkuHist, aa
                            // to nzf_GenerujTytulem, and the address, address history and object
                            // ids set in the first switch. Here nzf_IdDokumentAuto comes first
                            // instead of following nzf_StopaOdsetek.
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            // Matches the 35 names above by position: ziden first, then jeden2,
                            // ad, ab, ac, aa, and the address, history and object ids, then inc.
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.28":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.27":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.26":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.25":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.24":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;

                case "1.23":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.22":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.21":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.20":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.19":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.18":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.17":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.16":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                // Version 1.12 has no nzf_LiczbaJednostek column. Its cash list drops the leading
                // jeden2 (29 columns), and its bank list drops the jeden2 after ziden (34
                // columns). These two lists must stay one column shorter than the other versions'
                // lists.
                case "1.12":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            // Starts with inc, because this version has no nzf_LiczbaJednostek to
                            // put jeden2 in.
                            dane = "" + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            // There is no jeden2 after ziden here, matching the absent
                            // nzf_LiczbaJednostek column in the list above.
                            dane = "" + ziden + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.30":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.31":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.32":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.33":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.34":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.35":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
                case "1.36":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + ziden + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + "," + kasaid + "," + kassymb + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + ziden + "," + jeden2 + "," + ad + "," + ab + "," + ac + "," + aa + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + inc + ",'" + datetime + " 00:00:00'," + y + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + e + "," + jeden2 + "," + kp + "," + uzytkownik + ",'" + uzytnazw + "'," + s + "," + osiem + ",'" + x + "'," + zerotyp + "," + jedentyp + "," + m + ",'" + ndsp + "'";
                            break;
                        default: break;
                    }
                    break;
            }
            // Only insert == 1 writes the row. In every other mode the row is previewed only:
            // NID_UPDATE is not called, nothing is added to inserted, and inc is still returned
            // even though no row carries it.
            if (insert == 1)
            {
                // tablica and dane are passed exactly as built. If no version or type case
                // matched, they are null at this point.
                dbase.insert("nz__Finanse", tablica, dane);
                // Each attempted insert appends exactly one entry to inserted. The entry is
                // table|key column|id, or table|key column|ERROR when get_main_error() is
                // non-zero. For inc 5001 the entry is nz__Finanse|nzf_Id|5001.
                if (dbase.get_main_error() == 0) inserted.Add("nz__Finanse|nzf_Id|" + inc.ToString()); else inserted.Add("nz__Finanse|nzf_Id|" + "ERROR");
                // Runs after the insert whether or not get_main_error() reported a failure.
                NID_UPDATE("nz__Finanse");
                // The log text is the same for cash receipts and bank deposits.
                log("NZ_FINANSE_WZ - Wstawiono KP");
            }
            else
            {
                // Preview only: column names are shown on the first line and values on the second.
                // Nothing is written, and nothing is added to inserted.
                MessageBox.Show(tablica + "\n" + dane);
            }
            // Returned in write and preview modes alike, and also when get_main_error() was
            // non-zero. The inserted entry is the only place that records a failed insert.
            return inc;
        }
    }
}
