/*
 * Builds one nz__Finanse row for the document iddokumentu: a cash receipt when typ_dokumentu is 0
 * and a bank deposit when it is 1. NZ_FINANSE_17 first sets the values that depend on the document
 * type, then computes the values both types share: the next id, the date, the title taken from the
 * document's dok_NrPelny, the category, the issuer, the cash desk and the number. Next it picks a
 * column-name string and a value string by the exact INI_wersja_subiekta text and by document
 * type. Only when the insert member is 1 are the two strings passed to dbase.insert; in any other
 * mode they are shown in a message box. After a write, the outcome is added to inserted and
 * NID_UPDATE runs for nz__Finanse, and the computed id is returned in both modes.
 */
using System;
using System.Windows.Forms;

namespace LanveRen
{
    public partial class PARAGON
    {
        /// <summary>
        /// Besides its parameter, NZ_FINANSE_17 reads class state that must be set before the call:
        /// typ_dokumentu, INI_wersja_subiekta, insert, dok_WartTwBrutto, dok_WartUsBrutto,
        /// paragon_inny_odbiorca, the two recipient ids, US and US_NAZWISKO. iddokumentu is used in
        /// two places: as the lookup key for the document number and as nzf_IdDokumentAuto in the
        /// row. For bank deposits the method also writes class members:
        /// OdbiorcaId2OdbiorcaAdreshId_ID, nzf_IdAdresu, nzf_IdHistoriiAdresu and nzf_IdObiektu. On
        /// a write it appends to inserted.
        /// </summary>
        private int NZ_FINANSE_17(int iddokumentu)
        {
            // This gross amount goes to both nzf_Wartosc and nzf_WartoscWaluta, and is the sum of
            // the two document totals. For example, 100.00 and 23.00 give 123.00. The
            // original-amount and repayment columns get CAST(zero), so these two columns are the
            // only ones in the row that carry the amount.
            double wartosc = dok_WartTwBrutto + dok_WartUsBrutto;
            // The type-dependent values start at these defaults and are overwritten by the switch
            // below. For a typ_dokumentu other than 0 or 1 they keep the defaults, and
            // nzf_NumerPelny stays null.
            int nzf_TypObiektu = 0;
            // nzf_DlaNieznany ends up 1 for cash rows and 0 for bank rows. It is the third value
            // from the end in every list, just before nzf_TypPrzelewu.
            int nzf_DlaNieznany = 0;
            // nzf_Zrodlo ends up 3 for cash rows and 7 for bank rows. Every list writes it right
            // after nzf_Wystawil.
            int nzf_Zrodlo = 0;
            string nzf_NumerPelny = null;
            int nzf_Typ = 0;
            int nzf_GenerujTytulem = 0;
            // Both get the same RACH_BANKOWY(1) result, written only to a bank deposit row. Both
            // calls run for cash receipts too, where no column uses them.
            int nzf_IdRachunku = RACH_BANKOWY(1);
            int nzf_IdRachunkuHist = RACH_BANKOWY(1);
            // Stays 0 for cash receipts. Only the bank deposit list writes it.
            int nzf_IdRachObiekt = 0;

            // This switch sets the values that differ between the two document types. Case 0 fills
            // only locals. Case 1 also writes four class members that the bank deposit value
            // strings read later, so this switch must stay before the version switch.
            switch (typ_dokumentu)
            {
                // Cash receipt: nzf_Typ 17, nzf_Zrodlo 3, nzf_TypObiektu 0 and the full number
                // from DTCC_KASOWE(). No address or object id is set, because the cash lists have
                // no such columns.
                case 0:
                    // nzf_GenerujTytulem is written only in the bank deposit list.
                    nzf_TypObiektu = 0;
                    // Here nzf_DlaNieznany 1 goes with nzf_TypObiektu 0. The bank branch pairs 0
                    // with nzf_TypObiektu 1 and a set nzf_IdObiektu.
                    nzf_DlaNieznany = 1;
                    nzf_Zrodlo = 3;
                    // DTCC_KASOWE() is the only source of nzf_NumerPelny that goes through
                    // EscapeSqlText. Its result is placed between single quotes in dane, like the
                    // other escaped texts numer and nzf_Wystawil.
                    nzf_NumerPelny = EscapeSqlText(DTCC_KASOWE());
                    // nzf_Typ is 17 here and 19 for bank deposits. In the cash list it is the
                    // fourth value, after nzf_LiczbaJednostek, nzf_Id and nzf_Data. In the 1.12
                    // cash list it is the third.
                    nzf_Typ = 17;
                    nzf_GenerujTytulem = 0;
                    break;
                // Bank deposit: sets the address and object members that only the bank lists
                // write. It also sets nzf_TypObiektu 1, nzf_Zrodlo 7, nzf_Typ 19 and
                // nzf_GenerujTytulem 1, and looks up the account of userId_from_subiekt.
                case 1:
                    // paragon_inny_odbiorca decides which id becomes the address:
                    // paragon_inny_odbiorca_id when it is true, otherwise userId_from_subiekt.
                    // nzf_IdObiektu below is userId_from_subiekt in both cases. So with another
                    // recipient the row's address id and object id differ, for example address 42
                    // and object 7.
                    if (paragon_inny_odbiorca)
                    {
                        // OdbiorcaId2OdbiorcaAdreshId_ID and nzf_IdAdresu get the same id in each
                        // branch. Both assignments happen before OdbiorcaId2OdbiorcaAdreshId() is
                        // called on the shared path below.
                        OdbiorcaId2OdbiorcaAdreshId_ID = paragon_inny_odbiorca_id;
                        // nzf_IdAdresu is not declared in this method, so it is a class member. A
                        // cash receipt leaves it holding whatever an earlier call put there, but
                        // no cash list writes it.
                        nzf_IdAdresu = paragon_inny_odbiorca_id;
                    }
                    else
                    {
                        // With no other recipient, userId_from_subiekt fills the address member
                        // and nzf_IdAdresu here, and nzf_IdObiektu a few lines below.
                        OdbiorcaId2OdbiorcaAdreshId_ID = userId_from_subiekt;
                        nzf_IdAdresu = userId_from_subiekt;
                    }
                    // This call comes after both branches have assigned
                    // OdbiorcaId2OdbiorcaAdreshId_ID. Moving it above the if/else would call it
                    // before that member is set for this document. Its result becomes
                    // nzf_IdHistoriiAdresu, the eighth value of the bank deposit list.
                    nzf_IdHistoriiAdresu = OdbiorcaId2OdbiorcaAdreshId();
                    // The object id is userId_from_subiekt whatever paragon_inny_odbiorca says. It
                    // is the ninth bank value, just before nzf_Id.
                    nzf_IdObiektu = userId_from_subiekt;
                    nzf_TypObiektu = 1;
                    // 0 goes with nzf_TypObiektu 1 and a set nzf_IdObiektu. Case 0 instead pairs 1
                    // with nzf_TypObiektu 0.
                    nzf_DlaNieznany = 0;
                    nzf_Zrodlo = 7;
                    // This is a fixed text placed between single quotes as nzf_NumerPelny, the
                    // 31st bank value. It does not go through EscapeSqlText, and no number is
                    // generated here the way DTCC_KASOWE() generates one for cash.
                    nzf_NumerPelny = "wpłata bankowa";
                    nzf_Typ = 19;
                    // This 1 is written only by the bank lists, as their sixth value. The 0 from
                    // case 0 never reaches a row.
                    nzf_GenerujTytulem = 1;
                    // The account of userId_from_subiekt, whereas nzf_IdRachunku and
                    // nzf_IdRachunkuHist always use 1.
                    nzf_IdRachObiekt = RACH_BANKOWY(userId_from_subiekt);
                    break;
                // For any other typ_dokumentu nothing is set here. No version branch below has a
                // case for it either, so tablica and dane stay null.
                default:
                    break;
            }
            // Every list appends the text 00:00:00 to this string inside the same quotes. The
            // stored value is therefore whatever data() returns, followed by a space and that
            // midnight time.
            string datetime = data();
            // The id is one more than the NID value for nz__Finanse: if NID returns 5000, the row
            // gets nzf_Id 5001. NID_UPDATE is called only in the insert branch, so in preview mode
            // nothing advances for nz__Finanse.
            int nzf_Id = NID("nz__Finanse") + 1;
            // zero and jeden are doubles, like wartosc, and are always written through CAST. zero
            // fills nzf_WartoscPierwotna, nzf_WartoscPierwotnaWaluta, nzf_Splata and
            // nzf_SplataWaluta. jeden fills nzf_Kurs.
            double zero = 0;
            double jeden = 1;

            // Both stay null unless the version switch matches INI_wersja_subiekta and
            // typ_dokumentu is 0 or 1. tablica holds the column names and dane holds the values in
            // the same order, and both are passed to dbase.insert or to the message box.
            string tablica = null;
            string dane = null;
            // Reads dok_NrPelny from dok__Dokument with the condition dok_Id= followed by the
            // parameter. For id 812 the condition is dok_Id=812. The escaped result is written,
            // quoted, as nzf_Tytulem in every list.
            string numer = EscapeSqlText(dbase.SO("dok_NrPelny", "dok__Dokument", "dok_Id=" + iddokumentu));

            // These constants are written by position. bzero goes to nzf_RodzajKursu and
            // nzf_StopaOdsetek, and jeden2 to nzf_LiczbaJednostek and nzf_Status. Changing one of
            // them changes the row in every version branch.
            double bzero = 0;
            // This copy of the parameter is the 16th of 30 cash values, after nzf_StopaOdsetek. In
            // the bank lists it is the first value.
            int nzf_IdDokumentAuto = iddokumentu;
            // jeden2 is an int, so it is concatenated directly, whereas the double jeden goes
            // through CAST.
            int jeden2 = 1;
            // The category id is read with GET_PARAM for the paragon document kind and the key
            // dkp_KasaKatId, then parsed with int.Parse. A null or non-numeric string throws here,
            // before anything is inserted or shown. A value with surrounding spaces such as " 12 "
            // parses to 12.
            int nzf_IdKategorii = int.Parse(GET_PARAM((int)dok.paragon, 0, "dkp_KasaKatId"));
            // The issuer id and name come from US and US_NAZWISKO. The name is escaped because it
            // sits between quotes in dane. In the cash list they are the 20th and 21st values, in
            // the bank list the 27th and 28th.
            int nzf_IdWystawil = US;
            string nzf_Wystawil = EscapeSqlText(US_NAZWISKO);
            // The constant 8 is written as nzf_Program in every list, as the 23rd cash value and
            // the 30th bank value.
            int nzf_Program = 8;
            // Both are computed for both types, but only the cash lists write them.
            // NZ_FINANSE_NUM() is therefore also called for bank deposits.
            int nzf_IdKasy = KASA_GLOWNA;
            int nzf_Numer = NZ_FINANSE_NUM();
            // nzf_Import, nzf_Zaliczka and nzf_TypPrzelewu are the same for both document types.
            // Together with nzf_DlaNieznany they make up the last four values of every list.
            int nzf_Import = 0;
            int nzf_Zaliczka = 1;
            // This value is written last, quoted, in every list. It is a literal, so it does not
            // go through EscapeSqlText.
            string nzf_TypPrzelewu = "N";

            // The version is matched by exact string equality: "1.3" does not select 1.30, and a
            // value with extra spaces matches nothing. The handled versions are 1.12 and 1.16
            // through 1.36. Any other value, such as 1.13, 1.15 or 1.37, leaves tablica and dane
            // null.
            switch (INI_wersja_subiekta)
            {
                // Every version except 1.12 uses this layout: a 30-column cash list and a
                // 35-column bank list.
                case "1.29":
                    // The cases of this inner switch mirror cases 0 and 1 of the first switch. A
                    // new document type needs a case in the first switch and in every version
                    // branch.
                    switch (typ_dokumentu)
                    {
                        // This cash list pairs with case 0 of the first switch, which set nzf_Typ
                        // 17, nzf_Zrodlo 3 and the escaped DTCC_KASOWE() text.
                        case 0: // KP
                            // Values in dane are matched to these columns only by position, so
                            // both strings must keep the same count and order: 30 names here and
                            // 30 values below. Read in pairs: jeden2 goes to nzf_LiczbaJednostek,
                            // wartosc to both nzf_Wartosc and nzf_WartoscWaluta, and numer to
                            // nzf_Tytulem.
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            // For nzf_Id 5001 the string starts with 1,5001, then the quoted date
                            // and time, then 17. Next come CAST values of 0, 0, wartosc, wartosc,
                            // 0 and 0, then 'PLN', CAST(jeden), CAST(bzero), the quoted numer and
                            // CAST(bzero). iddokumentu is the 16th value and jeden2 comes again as
                            // the 18th.
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        // This case reads nzf_IdAdresu, nzf_IdHistoriiAdresu and nzf_IdObiektu,
                        // which case 1 of the first switch set earlier in the same call.
                        case 1: // WPB
                            // The bank deposit list has 35 columns, and its values are also
                            // matched by position. Unlike the cash list it has no nzf_IdKasy or
                            // nzf_Numer. It adds nzf_IdRachObiekt, nzf_IdRachunku,
                            // nzf_IdRachunkuHist, nzf_GenerujTytulem, and the address, address
                            // history and object ids set in the first switch. Here
                            // nzf_IdDokumentAuto comes first instead of following
                            // nzf_StopaOdsetek.
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            // Matches the 35 names above by position.
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.28 has the same two lists as 1.29. Take nzf_Id 5001, iddokumentu 812 and
                // userId_from_subiekt 7 with no other recipient. The bank values then start with
                // 812, 1, the account of 7, RACH_BANKOWY(1) twice, 1, 7, the address history id, 7
                // and 5001.
                case "1.28":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.27 has the same lists as 1.29. nzf_Status is the 18th cash value and the 25th
                // bank value. In both lists it takes the same jeden2 as nzf_LiczbaJednostek.
                case "1.27":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.26 has the same lists as 1.29. Each list quotes six values: the date, 'PLN',
                // numer, nzf_Wystawil, nzf_NumerPelny and nzf_TypPrzelewu. Of these, numer,
                // nzf_Wystawil and the cash nzf_NumerPelny go through EscapeSqlText. The others
                // are literals or the data() string.
                case "1.26":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.25 has the same lists as 1.29. nzf_IdKasy and nzf_Numer are the 24th and 25th
                // cash values, just before nzf_NumerPelny. The bank list has neither column, so
                // its nzf_NumerPelny is the 31st value.
                case "1.25":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.24 has the same lists as 1.29. nzf_Wartosc and nzf_WartoscWaluta are the 7th
                // and 8th cash values but the 15th and 16th bank values. The bank list puts nine
                // columns before nzf_Id: nzf_IdDokumentAuto, nzf_LiczbaJednostek,
                // nzf_GenerujTytulem and six account, address and object ids. The cash list puts
                // only one there.
                case "1.24":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;

                // 1.23 has the same lists as 1.29. nzf_Tytulem is the 14th cash value and the 22nd
                // bank value. It always carries numer, the document's escaped dok_NrPelny.
                // nzf_NumerPelny carries the type-dependent text from the first switch.
                case "1.23":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.22 has the same lists as 1.29. nzf_TypObiektu is 0 in a cash row and 1 in a
                // bank row. In the bank list it follows nzf_StopaOdsetek directly as the 24th
                // value. In the cash list nzf_IdDokumentAuto sits between them, so it is the 17th
                // value.
                case "1.22":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.21 has the same lists as 1.29. The last five values have the same form in both
                // lists: the quoted nzf_NumerPelny, nzf_Import 0, nzf_Zaliczka 1, nzf_DlaNieznany
                // (1 for cash, 0 for bank) and the quoted N.
                case "1.21":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.20 has the same lists as 1.29. nzf_IdKategorii, nzf_IdWystawil, nzf_Wystawil,
                // nzf_Zrodlo and nzf_Program follow nzf_Status in both lists. They are values 19
                // to 23 in cash rows and 26 to 30 in bank rows.
                case "1.20":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.19 has the same lists as 1.29. nzf_IdWaluty is the quoted PLN and nzf_Kurs is
                // CAST(jeden). They are the 11th and 12th cash values and the 19th and 20th bank
                // values, so the rate is 1 in every row this method writes.
                case "1.19":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.18 has the same lists as 1.29. The 35 bank names are joined by 34 commas, and
                // the values must give 35 items as well. A comma inside a quoted value, for
                // example in nzf_Wystawil, stays part of one SQL string literal.
                case "1.18":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.17 has the same lists as 1.29. The bank value string begins with
                // nzf_IdDokumentAuto unquoted and then jeden2, so for iddokumentu 812 it starts
                // with 812,1.
                case "1.17":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.16 is the lowest of the consecutive versions with the 30/35 layout. Below it,
                // only 1.12 is handled, and its lists are shorter.
                case "1.16":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // Version 1.12 has no nzf_LiczbaJednostek column. Its cash list drops the leading
                // jeden2 (29 columns), and its bank list drops the jeden2 after nzf_IdDokumentAuto
                // (34 columns). These two lists must stay one column shorter than the other
                // versions' lists.
                case "1.12":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            // These 29 names are the 30-column cash list without its first entry,
                            // and every other name keeps its order. Each value therefore sits one
                            // place earlier: nzf_Typ is 3rd instead of 4th, and iddokumentu is
                            // 15th instead of 16th.
                            tablica = "nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            // Starts with nzf_Id, because this version has no nzf_LiczbaJednostek to
                            // put jeden2 in.
                            dane = "" + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            // In these 34 names, nzf_IdRachObiekt follows nzf_IdDokumentAuto
                            // directly, so every later bank value moves up one place. For example,
                            // nzf_Id is the 9th value instead of the 10th.
                            tablica = "nzf_IdDokumentAuto,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            // There is no jeden2 after nzf_IdDokumentAuto here, matching the absent
                            // nzf_LiczbaJednostek column in the list above.
                            dane = "" + nzf_IdDokumentAuto + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.30 uses the same layout as 1.16 to 1.29. Its place after 1.12 does not matter,
                // because string cases match by value, not by order.
                case "1.30":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.31 has the same lists as 1.29. nzf_Id is the second cash value, so for nzf_Id
                // 5001 the cash value string starts with 1,5001.
                case "1.31":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.32 has the same lists as 1.29. nzf_Numer is the 25th cash value and comes from
                // NZ_FINANSE_NUM(), which is called once before this switch. nzf_IdKasy, the 24th
                // value, is KASA_GLOWNA.
                case "1.32":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.33 has the same lists as 1.29. nzf_RodzajKursu and nzf_StopaOdsetek both take
                // CAST(bzero), with numer between them as nzf_Tytulem. These are values 13 to 15
                // in cash rows and 21 to 23 in bank rows.
                case "1.33":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.34 has the same lists as 1.29. The original-amount pair before the amount and
                // the repayment pair after it take CAST(zero), at cash positions 5, 6, 9 and 10
                // and bank positions 13, 14, 17 and 18.
                case "1.34":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.35 has the same lists as 1.29. nzf_Data is the 3rd cash value and the 11th
                // bank value, written as the data() string and 00:00:00 inside one pair of quotes.
                case "1.35":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
                // 1.36 has the same lists as 1.29 and is the last case. The outer switch has no
                // default, so an unlisted version goes straight to the insert check with both
                // strings null.
                case "1.36":
                    switch (typ_dokumentu)
                    {
                        case 0: // KP
                            tablica = "nzf_LiczbaJednostek,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_IdKasy,nzf_Numer,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + jeden2 + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + "," + nzf_IdKasy + "," + nzf_Numer + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        case 1: // WPB
                            tablica = "nzf_IdDokumentAuto,nzf_LiczbaJednostek,nzf_IdRachObiekt,nzf_IdRachunku,nzf_IdRachunkuHist,nzf_GenerujTytulem,nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data,nzf_Typ,nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta,nzf_Wartosc,nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta,nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_Tytulem,nzf_StopaOdsetek,nzf_TypObiektu,nzf_Status,nzf_IdKategorii,nzf_IdWystawil,nzf_Wystawil,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import,nzf_Zaliczka,nzf_DlaNieznany,nzf_TypPrzelewu";
                            dane = "" + nzf_IdDokumentAuto + "," + jeden2 + "," + nzf_IdRachObiekt + "," + nzf_IdRachunku + "," + nzf_IdRachunkuHist + "," + nzf_GenerujTytulem + "," + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," + nzf_IdObiektu + "," + nzf_Id + ",'" + datetime + " 00:00:00'," + nzf_Typ + "," + CAST(zero) + "," + CAST(zero) + "," + CAST(wartosc) + "," + CAST(wartosc) + "," + CAST(zero) + "," + CAST(zero) + ",'" + "PLN" + "'," + CAST(jeden) + "," + CAST(bzero) + ",'" + numer + "'," + CAST(bzero) + "," + nzf_TypObiektu + "," + jeden2 + "," + nzf_IdKategorii + "," + nzf_IdWystawil + ",'" + nzf_Wystawil + "'," + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," + nzf_Zaliczka + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                            break;
                        default: break;
                    }
                    break;
            }
            // Only insert == 1 writes the row. In every other mode the row is previewed only:
            // NID_UPDATE is not called, nothing is added to inserted, and nzf_Id is still returned
            // even though no row carries it.
            if (insert == 1)
            {
                // The two strings are passed as built. Their item counts match only because each
                // branch writes its names and values in the same order. When no case matched, both
                // are null here.
                dbase.insert("nz__Finanse", tablica, dane);
                // Each attempted insert appends exactly one entry to inserted. The entry is
                // table|key column|id, or table|key column|ERROR when get_main_error() is
                // non-zero. For nzf_Id 5001 the entry is nz__Finanse|nzf_Id|5001.
                if (dbase.get_main_error() == 0) inserted.Add("nz__Finanse|nzf_Id|" + nzf_Id.ToString()); else inserted.Add("nz__Finanse|nzf_Id|" + "ERROR");
                // NID_UPDATE runs after the outcome is recorded, whether or not get_main_error()
                // reported an error. So the step on nz__Finanse follows every attempted insert.
                NID_UPDATE("nz__Finanse");
                // The same text is logged for cash and bank rows, whatever the error check above
                // found.
                log("NZ_FINANSE_WZ - Wstawiono KP");
            }
            else
            {
                // Preview mode: the column list and the value list are shown one above the other
                // in a message box. Any insert value other than 1, such as 0 or 2, lands here.
                // Nothing is written and inserted is left unchanged.
                MessageBox.Show(tablica + "\n" + dane);
            }
            // The caller gets nzf_Id even when the insert reported an error. In that case only
            // inserted holds the ERROR entry, and the return value itself does not show the
            // failure.
            return nzf_Id;
        }
    }
}
