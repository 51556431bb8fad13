/*
 * Writes the database rows for one document: a finance record in nz__Finanse and a payment link in
 * nz_FinanseSplata, each worth the document's gross total, line items in Dok_Pozycja, VAT rows in
 * dok_vat, and stock changes in dok_MagRuch and tw_Stan. Each statement is built as a column list
 * plus a matching value list and sent through dbase, unless the shared insert field is not 1, when
 * the SQL is only shown in a message box. Successful writes append "table|key|value" strings to
 * inserted, or prior values to updated. DOK_POZ_obCenaMag only reads open stock rows to price a
 * quantity, while DOK_POZ_USTAW walks the same rows, in the order FIFO() gives, and reduces them.
 */
using System;
using InsERT;
using System.Windows.Forms;
using System.Management;

namespace LanveRen
{
    public partial class PARAGON
    {
        /// <summary>
        /// Inserts one nz__Finanse row for document iddokumentu whose original and open values both
        /// equal dok_WartTwBrutto plus dok_WartUsBrutto, with nothing paid yet, and returns the id
        /// it chose. That id is returned even when the insert fails or when only the SQL is shown,
        /// so the caller gets a number either way.
        /// </summary>
        private int NZ_FINANSE_39(int iddokumentu)
        {
            double wartosc =  dok_WartTwBrutto + dok_WartUsBrutto;
            int nzf_TypObiektu = 0;
            int nzf_DlaNieznany = 0;
            // typ_dokumentu decides who the record belongs to: 0 marks it as for no known party
            // (nzf_DlaNieznany 1, object type 0), while 1 ties it to userId_from_subiekt as
            // address and object with type 1. Any other value keeps the 0/0 defaults set above.
            switch(typ_dokumentu)
            {
                case 0:
                    nzf_TypObiektu = 0;
                    nzf_DlaNieznany = 1;
                    break;
                case 1:
                    // This field is set before the OdbiorcaId2OdbiorcaAdreshId() call below, which
                    // takes no argument, so keep the assignment ahead of that call.
                    OdbiorcaId2OdbiorcaAdreshId_ID = userId_from_subiekt;

                    // nzf_IdAdresu, nzf_IdHistoriiAdresu and nzf_IdObiektu are not declared in
                    // this method; they are written here and read only by case 1 of the next
                    // switch.
                    nzf_IdAdresu = userId_from_subiekt;
                    nzf_IdHistoriiAdresu = OdbiorcaId2OdbiorcaAdreshId();
                    nzf_IdObiektu = userId_from_subiekt;
                    nzf_TypObiektu = 1;
                    nzf_DlaNieznany = 0;
                    break;
            }
            // t serves as issue date, due date and last-payment date alike, each written as t
            // followed by midnight, so the due date equals the issue date.
            String t = data();
            int nzf_id = NID("nz__Finanse");
            // The value 39 goes into the nzf_Typ column; no column of this variable's name is
            // written.
            int nzf_IdAutoPlatnosci = 39;
            double nzf_WartoscPierwotna = wartosc;
            double nzf_WartoscPierwotnaWaluta = wartosc;
            
            double nzf_Wartosc = wartosc;
            double nzf_WartoscWaluta = wartosc;
            double nzf_Splata = 0.0;
            double nzf_SplataWaluta = 0.0;

            // Currency is fixed to PLN at rate 1, which is why every currency amount equals its
            // base amount.
            String nzf_IdWaluty = "PLN";
            double nzf_Kurs = 1.0;
            double nzf_RodzajKursu = 1.0;
            int nzf_TypOdsetek = 1;
            double nzf_StopaOdsetek = 0;

            int nzf_IdDokumentAuto = iddokumentu;

            int nzf_Status = 1;
            int nzf_IdWystawil = US;
            int nzf_Podtyp = 1;
            int nzf_Zrodlo = 3;
            int nzf_Program = 8;
            // The full number is read from dok__Dokument for iddokumentu and passed through
            // EscapeSqlText before it is placed between quotes in the value list.
            String nzf_NumerPelny = EscapeSqlText(dbase.SO("dok_NrPelny","dok__Dokument","dok_Id=" + iddokumentu + ""));

            int nzf_Import = 0;
            String nzf_TypPrzelewu = "N";
            String query1 = null;
            String query2 = null;
            // Only 0 and 1 build the column and value lists; any other typ_dokumentu leaves both
            // null. In each case the two lists must stay in the same order, column for column.
            switch (typ_dokumentu)
            {
                case 0:
                    query1 =
                        "nzf_Id,nzf_Data," +
                        "nzf_TerminPlatnosci,nzf_Typ," +
                        "nzf_WartoscPierwotna,nzf_WartoscPierwotnaWaluta," +
                        "nzf_Wartosc,nzf_WartoscWaluta," +
                        "nzf_Splata,nzf_SplataWaluta," +
                        "nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_TypOdsetek," +
                        "nzf_StopaOdsetek,nzf_DataOstatniejSplaty," +
                        "nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdWystawil," +
                        "nzf_Podtyp,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import," +
                        "nzf_DlaNieznany,nzf_TypPrzelewu";
                    // Doubles pass through CAST, while integers and the quoted strings are
                    // concatenated as they are.
                    query2 =
                        "" + nzf_id + ",'" + t + " 00:00:00','" + t + " 00:00:00'," +
                        nzf_IdAutoPlatnosci + "," + CAST(nzf_WartoscPierwotna) + "," + CAST(nzf_WartoscPierwotnaWaluta) + "," +
                        CAST(nzf_Wartosc) + "," + CAST(nzf_WartoscWaluta) + "," + CAST(nzf_Splata) + "," + CAST(nzf_SplataWaluta) + ",'" +
                        nzf_IdWaluty + "'," + CAST(nzf_Kurs) + "," + CAST(nzf_RodzajKursu) + "," + nzf_TypOdsetek + "," +
                        CAST(nzf_StopaOdsetek) + ",'" + t + " 00:00:00'," + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," +
                        nzf_Status + "," + nzf_IdWystawil + "," + nzf_Podtyp + "," + nzf_Zrodlo + "," + nzf_Program + ",'" +
                            nzf_NumerPelny + "'," + nzf_Import + "," + nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                    break;
                case 1:
                    // Same columns as case 0, with the address, address-history and object ids
                    // placed first.
                    query1 =
                        "nzf_IdAdresu,nzf_IdHistoriiAdresu,nzf_IdObiektu,nzf_Id,nzf_Data," +
                        "nzf_TerminPlatnosci,nzf_Typ,nzf_WartoscPierwotna," +
                        "nzf_WartoscPierwotnaWaluta,nzf_Wartosc," +
                        "nzf_WartoscWaluta,nzf_Splata,nzf_SplataWaluta," +
                        "nzf_IdWaluty,nzf_Kurs,nzf_RodzajKursu,nzf_TypOdsetek," +
                        "nzf_StopaOdsetek,nzf_DataOstatniejSplaty," +
                        "nzf_IdDokumentAuto,nzf_TypObiektu,nzf_Status,nzf_IdWystawil," +
                        "nzf_Podtyp,nzf_Zrodlo,nzf_Program,nzf_NumerPelny,nzf_Import," +
                        "nzf_DlaNieznany,nzf_TypPrzelewu";
                    query2 =
                        "" + nzf_IdAdresu + "," + nzf_IdHistoriiAdresu + "," +
                        nzf_IdObiektu + "," + nzf_id + ",'" + t + " 00:00:00'," +
                        "'" + t + " 00:00:00'," + nzf_IdAutoPlatnosci + "," + CAST(nzf_WartoscPierwotna) + "," +
                        CAST(nzf_WartoscPierwotnaWaluta) + "," + CAST(nzf_Wartosc) + "," +
                        CAST(nzf_WartoscWaluta) + "," + CAST(nzf_Splata) + "," + CAST(nzf_SplataWaluta) + "," +
                        "'" + nzf_IdWaluty + "'," + CAST(nzf_Kurs) + "," + CAST(nzf_RodzajKursu) + "," + nzf_TypOdsetek + "," +
                        CAST(nzf_StopaOdsetek) + ",'" + t + " 00:00:00',"
                        + nzf_IdDokumentAuto + "," + nzf_TypObiektu + "," + nzf_Status + "," + nzf_IdWystawil + "," + nzf_Podtyp + ","
                        + nzf_Zrodlo + "," + nzf_Program + ",'" + nzf_NumerPelny + "'," + nzf_Import + "," +
                        nzf_DlaNieznany + ",'" + nzf_TypPrzelewu + "'";
                    break;
            }
            // An insert value of 1 writes; any other value only shows the SQL and changes nothing.
            // A failed insert adds nothing to inserted here, and the log line is written either
            // way.
            if (insert == 1)
            {
                dbase.insert("nz__Finanse", query1, query2);
                if (dbase.get_main_error() == 0)
                {
                    inserted.Add("nz__Finanse|nzf_Id|" + nzf_id.ToString());
                }
                log("NZ_FINANSE_PARAGON - Wstawiono rekord");
            }
            else
            {
                MessageBox.Show(query1 + "\n" + query2);
            }
            return nzf_id;
        }
        /// <summary>
        /// Inserts one nz_FinanseSplata row linking nzs_IdSplaty to nzs_IdDlugu for the full gross
        /// total dok_WartTwBrutto plus dok_WartUsBrutto in PLN, dated with data() at midnight.
        /// Nothing is returned; the outcome shows only in inserted.
        /// </summary>
        private void NZ_FINANSE_SPLATA(int nzs_IdSplaty, int nzs_IdDlugu)
        {
            double wartosc = dok_WartTwBrutto + dok_WartUsBrutto;
            int nzs_Id = NID("nz_FinanseSplata");
            String t = data();
            String nzs_IdWaluty = "PLN";
            int nzs_Auto = 1;
            int nzs_Typ = 0;
            // The mapping is reversed: typ_dokumentu 0 gives nzs_Typ 1, 1 gives 0, and any other
            // value keeps the initial 0.
            switch (typ_dokumentu)
            {
                case 0:
                    nzs_Typ = 1;
                    break;
                case 1:
                    nzs_Typ = 0;
                    break;
            }

            String query1 = null;
            String query2 = null;

            // Exact string match on INI_wersja_subiekta. All ten listed versions, 1.27 through
            // 1.36, build the same ten-column insert, which adds the debt-currency amount (again
            // wartosc) and 'PLN'. Any other string, such as 1.26, 1.37 or 1.3, falls to the
            // eight-column default.
            switch (INI_wersja_subiekta)
            {
                case "1.27":
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto,nzs_WartoscWalutaDlugu,nzs_IdWalutyDlugu";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto + "," + CAST(wartosc) + ",'PLN'";
                    break;
                case "1.28":
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto,nzs_WartoscWalutaDlugu,nzs_IdWalutyDlugu";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto + "," + CAST(wartosc) + ",'PLN'";
                    break;
                case "1.29":
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto,nzs_WartoscWalutaDlugu,nzs_IdWalutyDlugu";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto + "," + CAST(wartosc) + ",'PLN'";
                    break;
                case "1.30":
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto,nzs_WartoscWalutaDlugu,nzs_IdWalutyDlugu";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto + "," + CAST(wartosc) + ",'PLN'";
                    break;
                case "1.31":
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto,nzs_WartoscWalutaDlugu,nzs_IdWalutyDlugu";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto + "," + CAST(wartosc) + ",'PLN'";
                    break;
                case "1.32":
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto,nzs_WartoscWalutaDlugu,nzs_IdWalutyDlugu";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto + "," + CAST(wartosc) + ",'PLN'";
                    break;
                case "1.33":
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto,nzs_WartoscWalutaDlugu,nzs_IdWalutyDlugu";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto + "," + CAST(wartosc) + ",'PLN'";
                    break;
                case "1.34":
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto,nzs_WartoscWalutaDlugu,nzs_IdWalutyDlugu";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto + "," + CAST(wartosc) + ",'PLN'";
                    break;
                case "1.35":
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto,nzs_WartoscWalutaDlugu,nzs_IdWalutyDlugu";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto + "," + CAST(wartosc) + ",'PLN'";
                    break;
                case "1.36":
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto,nzs_WartoscWalutaDlugu,nzs_IdWalutyDlugu";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto + "," + CAST(wartosc) + ",'PLN'";
                    break;
                default:
                    query1 =
                        "nzs_Id,nzs_IdSplaty,nzs_IdDlugu,nzs_WartoscWaluta,nzs_IdWaluty,nzs_Data,nzs_Typ,nzs_Auto";
                    query2 =
                        "" + nzs_Id + "," + nzs_IdSplaty + "," + nzs_IdDlugu + "," + CAST(wartosc) + ",'" + nzs_IdWaluty + "','" + t + " 00:00:00'," + nzs_Typ + "," + nzs_Auto;
                    break;
            }
            // Unlike NZ_FINANSE_39, a failed insert is recorded as an ERROR entry, and NID_UPDATE
            // runs after the attempt whether it succeeded or not.
            if (insert == 1)
            {
                dbase.insert("nz_FinanseSplata", query1, query2);
                if (dbase.get_main_error() == 0)
                {
                    inserted.Add("nz_FinanseSplata|nzs_Id|" + nzs_Id.ToString());
                }
                else
                {
                    inserted.Add("nz_FinanseSplata|nzs_Id|ERROR");
                }
                NID_UPDATE("nz_FinanseSplata");
            }
            else
            {
                MessageBox.Show(query1 + "\n" + query2);
            }
        }

        /// <summary>
        /// Prices qty units of itemid from open dok_MagRuch rows (mr_MagId equal to WM,
        /// mr_Pozostalo above zero) without changing them. A what of 0 returns the average unit
        /// cost, 1 the total cost, and any other value 0. Rows are sorted by mr_Data in the
        /// direction FIFO() returns.
        /// </summary>
        private double DOK_POZ_obCenaMag(double qty, int itemid, int what)
        {
            double mr_Pozostalo = 0.0;
            double mr_Cena = 0.0;
            double ile_zabrano = 0.0;
            double wartosc = 0;
            double przypisaj = 0;
            double temp_qty = qty;
            dbase.SA("dok_MagRuch", "mr_MagId=" + WM + " and mr_Towid=" + itemid + " and mr_Pozostalo>0 order by mr_Data " + FIFO() + "");
            int wyniki = dbase.GET_ROWS_COUNT();
            int i = 0;
            // Each row contributes the smaller of the remaining qty and its mr_Pozostalo, at
            // mr_Cena. Example: qty 5 with rows 3 at 10 and 4 at 12. The first row takes 3 (value
            // 30, qty 2), the second takes 2 (value 54), and qty drops to -2, so later rows add
            // nothing.
            for (; i < wyniki; i = i + 1)
            {
                mr_Pozostalo = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_Pozostalo"].ToString());
                mr_Cena = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_Cena"].ToString());
                int mr_Id = int.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_Id"].ToString());
                if (qty > 0)
                {
                    // When qty equals mr_Pozostalo both tests hold; the second sets the same
                    // amount and qty becomes 0. When qty is smaller, the first test sets the
                    // amount and the else branch makes qty negative, which ends the taking.
                    if (mr_Pozostalo - qty >= 0)
                    {
                        ile_zabrano = qty;
                    }
                    if (qty >= mr_Pozostalo)
                    {
                        ile_zabrano = mr_Pozostalo;
                        qty = qty - mr_Pozostalo;
                    }
                    else
                    {
                        qty = qty - mr_Pozostalo;
                    }
                    wartosc += mr_Cena * ile_zabrano;
                }
            }
            // The division uses the original qty kept in temp_qty, not what is left: in the
            // example 54 / 5 = 10.8. If the open rows hold less than qty, the uncovered part adds
            // no value, so a single row of 3 at 10 against qty 5 gives 30 / 5 = 6.
            switch(what)
            {
                case 0: przypisaj = (wartosc / temp_qty);
                    break;
                case 1:
                    przypisaj = (wartosc);
                    break;
            }
            return przypisaj;
        }

        /// <summary>
        /// Inserts one Dok_Pozycja line for itemId and returns its id, also when only previewing or
        /// when the insert fails. liczba_porzadkowa counts from zero; both line-number columns
        /// store it plus one.
        /// </summary>
        private int DOK_POZYCJA(int liczba_porzadkowa, int ob_DokHanId, int ob_DokMagId, int itemId, double qty, double price, int vat, double znizka)
        {
            log("Wstawianie do dok_Pozycja, itemId : " + itemId);
            // vatid, which idVATtoVAT derives from vat, is used as a percentage in every
            // computation below and stored as ob_VatProc, while vat itself is stored as ob_VatId.
            int vatid = idVATtoVAT(vat);
            int ob_Id = NID("dok_Pozycja");
            int ob_Znak = 1;
            int ob_TowId = itemId;
            int ob_TowRodzaj = tw_Rodzaj(itemId);
            int ob_DokHanLp = liczba_porzadkowa + 1;
            int ob_DokMagLp = liczba_porzadkowa + 1;
            double ob_Ilosc = qty;
            double ob_IloscMag = qty;
            String ob_jm = EscapeSqlText(JednostkaMiary(itemId));
            // Both stock-cost values come from the open dok_MagRuch rows as they stand at this
            // moment, because DOK_POZ_obCenaMag reads them without reducing them.
            double ob_CenaMag = DOK_POZ_obCenaMag(qty,itemId,0);
            // Unit prices ignore the discount: price 100 at 23 gives 123 for both the currency
            // unit price and the gross unit price.
            double ob_CenaWaluta = (price * vatid / 100) + price;
            double ob_CenaNetto = price;
            double ob_CenaBrutto = (price * vatid / 100) + price;
            double ob_Rabat = znizka;
            double ob_WartMag = DOK_POZ_obCenaMag(qty, itemId,1);
            double ob_wartoscRabatu = 0;
            // znizka is a percent of the line's undiscounted net value. Example: qty 2, price 100,
            // znizka 10, vatid 23 gives discount 20, net 180, VAT 41.4 and gross 221.4. A znizka
            // of zero or below gives no discount.
            if (znizka > 0.0)
            {
                ob_wartoscRabatu = ((znizka / 100) * (qty * price));
            }
            else
            {
                ob_wartoscRabatu = 0;
            }

            double ob_WartNetto = (price * qty )-ob_wartoscRabatu;
            double ob_WartVat = ob_WartNetto * vatid / 100;
            double ob_WartBrutto = ob_WartNetto + ob_WartVat;
            int ob_VatId = vat;
            int ob_VatProc = vatid;
            int ob_MagId = WM;

            String query1 = null;
            String query2 = null;

            // Item kinds 1 and 8 also write ob_DokMagId; for any other kind that column is left
            // out of the insert and the parameter goes unused.
            if (tw_Rodzaj(itemId) == 1 || tw_Rodzaj(itemId) == 8)
            {
                query1 =
                "ob_Id,ob_Znak,ob_DokHanId,ob_DokMagId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                query2 =
                    "" + ob_Id + "," + ob_Znak + "," + ob_DokHanId + "," + ob_DokMagId + "," + ob_TowId + "," + ob_TowRodzaj + "," + ob_DokHanLp + ","
                    + ob_DokMagLp + "," + CAST(ob_Ilosc) + "," + CAST(ob_IloscMag) + ",'" + ob_jm + "'," + CAST(ob_CenaMag) + "," + CAST(ob_CenaWaluta) + "," + CAST(ob_CenaNetto)
                    + "," + CAST(ob_CenaBrutto) + "," + CAST(ob_Rabat) + "," + CAST(ob_WartMag) + "," + CAST(ob_WartNetto) + "," + CAST(ob_WartVat) + "," + CAST(ob_WartBrutto) + ","
                    + ob_VatId + "," + ob_VatProc + "," + ob_MagId;
            }
            else
            {
                query1 =
                "ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                query2 =
                    "" + ob_Id + "," + ob_Znak + "," + ob_DokHanId + "," + ob_TowId + "," + ob_TowRodzaj + "," + ob_DokHanLp + ","
                    + ob_DokMagLp + "," + CAST(ob_Ilosc) + "," + CAST(ob_IloscMag) + ",'" + ob_jm + "'," + CAST(ob_CenaMag) + "," + CAST(ob_CenaWaluta) + "," + CAST(ob_CenaNetto)
                    + "," + CAST(ob_CenaBrutto) + "," + CAST(ob_Rabat) + "," + CAST(ob_WartMag) + "," + CAST(ob_WartNetto) + "," + CAST(ob_WartVat) + "," + CAST(ob_WartBrutto) + ","
                    + ob_VatId + "," + ob_VatProc + "," + ob_MagId;
            }
            // Same write-or-preview switch; a failure adds an ERROR entry, and NID_UPDATE runs
            // after each attempt.
            if (insert == 1)
            {
                dbase.insert("Dok_Pozycja", query1, query2);
                if (dbase.get_main_error() == 0)
                {
                    inserted.Add("Dok_Pozycja|ob_Id|" + ob_Id.ToString());
                }
                else
                {
                    inserted.Add("Dok_Pozycja|ob_Id|ERROR");
                }
                NID_UPDATE("dok_Pozycja");
            }
            else
            {
                MessageBox.Show(query1 + "\n" + query2);
            }
            return ob_Id;
        }

        /// <summary>
        /// Reads su_Algorytm and returns the sort suffix for mr_Data: 0 gives ascending order
        /// (oldest first), and any other integer gives " desc" (newest first). int.Parse throws if
        /// the stored value is not an integer. The leading space in " desc" matters because
        /// DOK_POZ_USTAW appends the result directly after mr_Data.
        /// </summary>
        private String FIFO()
        {
            String FIFO = dbase.SO("su_Algorytm", "su_Parametr", "su_Id='1'");
            if (int.Parse(FIFO) == 0)
            {
                return "";
            }
            else
            {
                return " desc";
            }
        }

        /// <summary>
        /// Takes zdjetych units from dok_MagRuch row mr_Id. It sets that row's mr_Pozostalo to
        /// mr_Ilosc_nowa, then inserts a new row that points back to it through mr_DoId and
        /// mr_SeriaId, is tied to DOKpozident, and holds quantity and remainder zdjetych at
        /// mr_Cena. Any exception is only logged, so a failure after the update leaves that update
        /// in place without the new row.
        /// </summary>
        private void DOK_MAG_RUCH_UPDATE(double mr_Cena, int mr_TowId, int mr_Id, double mr_Ilosc_nowa, double zdjetych, int DOKpozident)
        {
            try
            {
                // The new row's id is taken before either write, and NID_UPDATE runs only after
                // the insert attempt.
                int magid = NID("dok_magruch");
                String t = data();

                int mr_DoId = mr_Id;
                int mr_SeriaId = mr_Id;
                int mr_PozId = DOKpozident;
                double mr_Ilosc = zdjetych;
                double mr_Pozostalo = zdjetych;

                String query1 = "mr_Pozostalo='" + DoubleReplacer(mr_Ilosc_nowa) + "'";
                String query2 = "mr_Id=" + mr_Id;

                if (insert == 1)
                {
                    // The old remainder is read before the update so that the updated entry holds
                    // the value the row had; only the text before the first comma is kept.
                    String tablica = dbase.SO("mr_Pozostalo", "dok_MagRuch", "mr_Id=" + mr_Id + "");
                    dbase.update("dok_MagRuch", query1, query2);
                    if (dbase.get_main_error() == 0)
                    {
                        String[] tab = (tablica).Split(new char[] { ',' });
                        string zapisywanie = "mr_Pozostalo='" + tab[0] + "'|mr_Id='" + mr_Id.ToString() + "'";
                        updated.Add("dok_MagRuch|" + zapisywanie);
                    }
                }
                else
                {
                    MessageBox.Show(query1 + "\n" + query2);
                }
                // The insert is attempted whatever the outcome of the update above.
                query1 =
                    "mr_Id,mr_DoId,mr_SeriaId,mr_PozId,mr_TowId,mr_Data,mr_Ilosc,mr_Pozostalo,mr_Cena";
                query2 =
                    "" + magid + "," + mr_DoId + "," + mr_SeriaId + "," + mr_PozId + "," + mr_TowId + ",'" + t + " 00:00:00','"
                    + DoubleReplacer(mr_Ilosc) + "','" + DoubleReplacer(mr_Pozostalo) + "'," + CAST(mr_Cena) + "";
                if (insert == 1)
                {
                    dbase.insert("dok_MagRuch", query1, query2);
                    if (dbase.get_main_error() == 0)
                    {
                        inserted.Add("dok_MagRuch|mr_Id|" + magid.ToString());
                    }
                    else
                    {
                        inserted.Add("dok_MagRuch|mr_Id|ERROR");
                    }
                    NID_UPDATE("dok_magruch");
                }
                else
                {
                    MessageBox.Show(query1 + "\n" + query2);
                }
            }
            catch (Exception e)
            {
                log(e.ToString());
            }
        }

        /// <summary>
        /// Lowers st_Stan in tw_Stan for itemId and st_MagId WM by qty, reading the current value
        /// first. double.Parse and ToString follow the current culture, and Replace turns a comma
        /// decimal into a dot before the value enters SQL; for example, 10.5 less 2 is written as
        /// 8.5. The updated entry keeps the old value together with the same where clause.
        /// </summary>
        private void TW_STAN_MINUS(int itemId, double qty)
        {
            String st_Stan = dbase.SO("st_Stan", "tw_Stan", "st_Towid=" + itemId + " and st_MagId=" + WM + "");
            double st_Stan_zmienna = double.Parse(st_Stan) - qty;
            String query1 = "st_Stan='" + st_Stan_zmienna.ToString().Replace(",", ".") + "'";
            String query2 = "st_Towid=" + CAST(itemId) + " and st_MagId=" + WM + "";
            if (insert == 1)
            {
                dbase.update("tw_Stan", query1, query2);
                if (dbase.get_main_error() == 0)
                {
                    string log2 = "st_Stan='" + st_Stan.Replace(",", ".") + "'|" + query2;
                    updated.Add("tw_Stan|" + log2);
                }
            }
            else
            {
                MessageBox.Show(query1 + "\n" + query2);
            }
        }

        /// <summary>
        /// Consumes qty units of itemid from open dok_MagRuch rows, using the same order and the
        /// same taking rule as DOK_POZ_obCenaMag. It calls DOK_MAG_RUCH_UPDATE once for each row it
        /// touches, passing DOKpozidentx as the position id.
        /// </summary>
        private void DOK_POZ_USTAW(double qty, int itemid, int DOKpozidentx)
        {
            double mr_Cena = 0.0;
            double mr_Pozostalo = 0.0;
            double ile_zabrano = 0.0;
            dbase.SA("dok_MagRuch", "mr_MagId=" + WM + " and mr_Towid=" + itemid + " and mr_Pozostalo>0 order by mr_Data" + FIFO() + "");
            int magsubiektwyniki = dbase.GET_ROWS_COUNT();
            // The rows are saved in dbase_dok_poz_ustaw and read from there on each pass, while
            // DOK_MAG_RUCH_UPDATE runs its own queries through dbase between passes.
            dbase_dok_poz_ustaw = dbase.dax();
            int i = 0;
            for (; i < magsubiektwyniki; i = i + 1)
            {
                mr_Pozostalo = double.Parse(dbase_dok_poz_ustaw.Tables["dok_MagRuch"].Rows[i]["mr_Pozostalo"].ToString());
                mr_Cena = double.Parse(dbase_dok_poz_ustaw.Tables["dok_MagRuch"].Rows[i]["mr_Cena"].ToString());
                int mr_Id = int.Parse(dbase_dok_poz_ustaw.Tables["dok_MagRuch"].Rows[i]["mr_Id"].ToString());
                // Example: qty 5 with row A holding 3 at 10 and row B holding 4 at 12. A is set to
                // 0 with a new row of 3, leaving qty 2; B is set to 2 with a new row of 2, and qty
                // falls to -2, so no further row is touched. A row equal to the remaining qty
                // takes the first branch and drops to 0.
                if (qty > 0)
                {
                    if (mr_Pozostalo - qty >= 0)
                    {
                        ile_zabrano = qty;
                    }
                    if (qty >= mr_Pozostalo)
                    {
                        ile_zabrano = mr_Pozostalo;
                        qty = qty - mr_Pozostalo;
                        DOK_MAG_RUCH_UPDATE(mr_Cena, itemid, mr_Id, 0, ile_zabrano, DOKpozidentx);
                    }
                    else
                    {
                        // This branch passes qty itself as the amount taken; ile_zabrano is not
                        // used here.
                        DOK_MAG_RUCH_UPDATE(mr_Cena, itemid, mr_Id, mr_Pozostalo - qty, qty, DOKpozidentx);
                        qty = qty - mr_Pozostalo;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one dok_vat row for document vt_DokId with the given rate and amounts, using the
        /// same write-or-preview switch, an ERROR entry on failure, and NID_UPDATE after the
        /// attempt.
        /// </summary>
        private void DOK_VAT(int vt_DokId, int vt_VatId, double vt_VatProc, double vt_WartNetto, double vt_WartVat, double vt_WartBrutto)
        {
                Int32 vt_Id = NID("dok_vat");
                 String query1 = "vt_Id,vt_DokId,vt_VatId,vt_VatProc,vt_WartNetto,vt_WartVat,vt_WartBrutto";
                 String query2 = "" + vt_Id + "," + vt_DokId + "," + vt_VatId + "," + CAST(vt_VatProc) + "," + CAST(vt_WartNetto) + "," + CAST(vt_WartVat) + "," + CAST(vt_WartBrutto) + "";

                if (insert == 1)
                {
                    dbase.insert("dok_vat", query1, query2);
                    if (dbase.get_main_error() == 0)
                    {
                        inserted.Add("dok_vat|vt_Id|" + vt_Id);
                    }
                    else
                    {
                        inserted.Add("dok_vat|vt_Id|ERROR");
                    }
                    NID_UPDATE("dok_vat");
                }
                else
                {
                    MessageBox.Show(query1 + "\n" + query2);
                }
        }
    }    
}
