/*
 * Builds and writes one line item of a trade document into the Dok_Pozycja table. DOK_POZYCJA
 * works out unit prices, the discount, net, VAT and gross values from the quantity, net unit
 * price, VAT id and discount percent. It then chooses a column list and a matching value list from
 * INI_wersja_subiekta and from what tw_Rodzaj returns for the item. When the insert field is 1, it
 * runs the insert, logs the outcome in inserted and calls NID_UPDATE. Otherwise it only shows the
 * statement text in a MessageBox. The id taken from NID at the start is returned in every case.
 */
using System;
using System.Windows.Forms;
using InsERT;
using System.Data.SqlClient;

namespace LanveRen
{
    public partial class ZAMOWIENIE
    {
        /// <summary>
        /// Inserts one item row for document ob_DokHanId and returns its new ob_Id.
        /// liczba_porzadkowa is the zero-based position of the line, price is the net unit price,
        /// vat is a VAT id rather than a percent, and znizka is a discount percent. The class
        /// fields INI_PRICE_TYPE, INI_wersja_subiekta, ob_comment, WM, insert, dbase and inserted
        /// all shape the result, so they must be set before this is called. The return value gives
        /// no sign of whether the row was written.
        /// </summary>
        private int DOK_POZYCJA(int liczba_porzadkowa, int ob_DokHanId, int itemId, double qty, double price, int vat, double znizka)
        {
            // Turns the VAT id into a whole-number percent. It stays an int, but every formula
            // below multiplies it by a double before dividing by 100, so no integer division
            // happens. For example, 23 becomes 0.23 of the price, not 0.
            int ob_vat_proc_tow = idVATtoVAT(vat);
            // The new row id comes from NID before any SQL is built. The same number is written to
            // ob_Id, logged in inserted and returned, even when the insert is skipped or fails.
            int nowy_id_zasobu = NID("dok_Pozycja");
            // Always 1.
            int ob_Znak = 1;
            int towid = itemId;
            // The item kind returned by tw_Rodzaj is written to ob_TowRodzaj. A separate call
            // further down decides the column layout.
            int towrodzaj = tw_Rodzaj(itemId);
            // Converts the zero-based position to the one-based line number stored in both
            // ob_DokHanLp and ob_DokMagLp. For example, the first line, passed as 0, is stored as
            // 1 in both columns.
            int ob_DokHanLp = liczba_porzadkowa + 1;
            int ob_DokMagLp = liczba_porzadkowa + 1;
            // The same quantity fills both ob_Ilosc and ob_IloscMag, so no unit conversion is
            // applied between the two.
            double ob_ilosc = qty;
            double ilosc = qty;
            // The unit name is escaped because it is placed between single quotes in the value
            // list.
            string jednostkaMiary = EscapeSqlText(JednostkaMiary(itemId));
            // This weighted-average figure is what lands in ob_CenaMag, by position in the value
            // list.
            double magazynowa_sredni_weg = SREDNIA_WAZONA(itemId);
            double cenaWaluta = 0;
            // INI_PRICE_TYPE 0 stores the gross unit price in ob_CenaWaluta, and any other value
            // stores the net one. For example, price 100 at 23% gives 100*23/100+100 = 123 when
            // the flag is 0, and 100 otherwise.
            if (INI_PRICE_TYPE == 0)
            {
                cenaWaluta = (price * ob_vat_proc_tow) / 100 + price;
            }
            else
            {
                cenaWaluta = price;
            }
            // The unit prices are taken before any discount. cenaB is always gross, whatever
            // INI_PRICE_TYPE holds. For example, 50 at 23% gives cenaN 50 and cenaB 61.5.
            double cenaN = price;
            double cenaB = (price * ob_vat_proc_tow) / 100 + price;
            // The raw discount percent is written to ob_Rabat as given, including zero or a
            // negative number.
            double rabat = znizka;
            // wartoscRabatu keeps the value 0 throughout and is the value placed in ob_WartMag.
            // The discount amount itself lives in ob_wartoscRabatu, which only feeds wartoscN and
            // is not in the value list.
            double wartoscRabatu = 0;
            double ob_wartoscRabatu = 0;
            // Only a positive percent produces a discount amount. With zero or a negative percent
            // the amount is 0, so the net value stays at price times quantity.
            if (znizka > 0)
            {
                // The discount applies to the whole line, not to each unit. For example, qty 2,
                // price 50 and znizka 10 give (10/100)*(2*50) = 10. znizka is a double, so 10/100
                // is 0.1 rather than 0.
                ob_wartoscRabatu = (znizka / 100) * (qty * price);
            }
            else
            {
                ob_wartoscRabatu = 0;
            }
            // Net line value after the discount. Continuing the example, 2*50-10 = 90.
            double wartoscN = price * qty - ob_wartoscRabatu;
            double wartoscV = (wartoscN * ob_vat_proc_tow) / 100;
            // VAT is charged on the discounted net value and is not rounded here. For example, 90
            // at 23% gives 20.7, so wartoscB becomes 110.7.
            double ob_WartVat = (wartoscN * ob_vat_proc_tow) / 100;
            // wartoscB is net plus VAT. ob_WartVat is the VAT value that is written.
            double wartoscB = wartoscN + ob_WartVat;
            // ob_VatId gets the id passed in, while ob_VatProc gets the percent derived from it.
            int ob_VatId = vat;
            int ob_VatProc = ob_vat_proc_tow;
            // The warehouse id comes from the class field WM, not from a parameter.
            int ob_MagId = WM;
            // Both strings are declared without a value. The compiler accepts their use after the
            // switch only because every case and both inner branches assign them, so any new
            // branch must set both.
            string insert_ob, valuess;
            // The text (null) is later wrapped in single quotes. ob_NumerSeryjny therefore
            // receives those six characters as a string, not an SQL NULL.
            string ob_Kod = "(null)";
            // An ob_comment of "0" is stored as an empty description, and anything else is escaped
            // for quoting. The value is used only in the branches whose column list starts with
            // ob_Opis.
            string ob_opis = ob_comment == "0" ? "" : EscapeSqlText(ob_comment);
            // ttt controls the column layout: results 1 and 8 add ob_Opis at the front for the
            // listed versions.
            int ttt = tw_Rodzaj(itemId);
            // The version is matched as an exact string. Any text not listed, such as a different
            // spelling or extra spaces, and also null, falls to the default branch.
            switch (INI_wersja_subiekta)
            {
                // Versions 1.23 through 1.36 all use ob_KategoriaId, written as the quoted text
                // -1, right after the optional ob_Opis.
                case "1.23":
                    // Only kinds 1 and 8 receive the description column. For other kinds
                    // ob_comment is not stored at all.
                    if (ttt == 1 || ttt == 8)
                    {
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        // Values are matched to insert_ob only by position, so a column added or
                        // moved in one string must move the same way in the other. By position,
                        // wartoscRabatu fills ob_WartMag. This list has 25 entries for 25 columns.
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        // Same layout as the 25-column list above, minus ob_Opis, giving 24
                        // columns. The value list must therefore start with the quoted -1 for
                        // ob_KategoriaId.
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        // The 24 values follow the column order. Quoted text goes to
                        // ob_KategoriaId, ob_NumerSeryjny and ob_jm; the integers are written as
                        // they are; the double amounts and ob_VatProc go through CAST.
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    // Without this break the case would not compile in C#, since fall-through
                    // between non-empty cases is not allowed.
                    break;
                // This case builds lists identical to 1.23, character for character. A change to
                // the columns here has to be repeated in every versioned case.
                case "1.24":
                    // The same kind test as in 1.23. Items of kind 1 or 8 get the description, all
                    // others do not.
                    if (ttt == 1 || ttt == 8)
                    {
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        // 24 columns, with the same order and values as the non-description branch
                        // of 1.23.
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Also identical to 1.23. From 1.23 to 1.36 there are 14 versioned cases, each
                // with two branches, so one column change means editing 28 string pairs plus the
                // default branch.
                case "1.25":
                    if (ttt == 1 || ttt == 8)
                    {
                        // Column 1 is ob_Opis, and it takes the escaped ob_comment or an empty
                        // string.
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        // Same 24-column layout, beginning with ob_KategoriaId.
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Identical lists again. A new version string needs its own case like this one, or
                // it gets the shorter default layout.
                case "1.26":
                    if (ttt == 1 || ttt == 8)
                    {
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        // In the example of qty 2, price 50, 10% and 23% VAT, the money slots read
                        // 2, 2, the average price, the price per INI_PRICE_TYPE, 50, 61.5, 10, 0,
                        // 90, 20.7 and 110.7.
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Identical to 1.23, with the description present only for kinds 1 and 8.
                case "1.27":
                    if (ttt == 1 || ttt == 8)
                    {
                        // ob_Id takes nowy_id_zasobu, ob_DokHanId takes the document id passed in,
                        // and ob_TowId takes itemId.
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Identical to 1.23.
                case "1.28":
                    if (ttt == 1 || ttt == 8)
                    {
                        // 25 columns. Each name in this string has its value at the same index in
                        // valuess.
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Identical to 1.23.
                case "1.29":
                    if (ttt == 1 || ttt == 8)
                    {
                        // Each value is joined without a space after its comma, so the number and
                        // order of commas must stay in step with the column string.
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Identical to 1.23.
                case "1.30":
                    if (ttt == 1 || ttt == 8)
                    {
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Identical to 1.23.
                case "1.31":
                    if (ttt == 1 || ttt == 8)
                    {
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Identical to 1.23.
                case "1.32":
                    if (ttt == 1 || ttt == 8)
                    {
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Identical to 1.23.
                case "1.33":
                    if (ttt == 1 || ttt == 8)
                    {
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Identical to 1.23.
                case "1.34":
                    if (ttt == 1 || ttt == 8)
                    {
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Identical to 1.23.
                case "1.35":
                    if (ttt == 1 || ttt == 8)
                    {
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // This is the last versioned case, and it is identical to 1.23.
                case "1.36":
                    if (ttt == 1 || ttt == 8)
                    {
                        insert_ob = "ob_Opis,ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_opis + "','-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        insert_ob = "ob_KategoriaId,ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'-1','" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
                // Any unmatched version drops both ob_Opis and ob_KategoriaId. Both inner branches
                // are the same here, so the item kind makes no difference and ob_comment is never
                // stored.
                default:
                    if (ttt == 1 || ttt == 8)
                    {
                        // 23 columns: the versioned layout without ob_Opis and ob_KategoriaId,
                        // starting at ob_NumerSeryjny.
                        insert_ob = "ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        // The 23 values start with the quoted (null) for ob_NumerSeryjny, then the
                        // id and the rest in the same order as the versioned lists.
                        valuess =
                        "'" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    else
                    {
                        // Same 23 columns as the branch above.
                        insert_ob = "ob_NumerSeryjny,ob_Id,ob_Znak,ob_DokHanId,ob_TowId,ob_TowRodzaj,ob_DokHanLp,ob_DokMagLp,ob_Ilosc,ob_IloscMag,ob_jm,ob_CenaMag,ob_CenaWaluta,ob_CenaNetto,ob_CenaBrutto,ob_Rabat,ob_WartMag,ob_WartNetto,ob_WartVat,ob_WartBrutto,ob_VatId,ob_VatProc,ob_MagId";
                        valuess =
                        "'" + ob_Kod + "'," + nowy_id_zasobu + "," + ob_Znak + "," + ob_DokHanId + "," + towid + "," + towrodzaj + "," + ob_DokHanLp + "," + ob_DokMagLp + "," +
                        CAST(ob_ilosc) + "," + CAST(ilosc) + ",'" + jednostkaMiary + "'," + CAST(magazynowa_sredni_weg) + "," + CAST(cenaWaluta) + "," + CAST(cenaN) + "," +
                        CAST(cenaB) + "," + CAST(rabat) + "," + CAST(wartoscRabatu) + "," + CAST(wartoscN) + "," + CAST(ob_WartVat) + "," + CAST(wartoscB) + "," + ob_VatId + "," +
                        CAST(ob_VatProc) + "," + ob_MagId;
                    }
                    break;
            }
            // Only 1 runs a real insert. Every other value shows the statement as a preview and
            // writes nothing.
            if (insert == 1)
            {
                // The column list and the value list go in as separate strings, together with the
                // table name.
                dbase.insert("Dok_Pozycja", insert_ob, valuess);

                // An error code of 0 counts as success. Any other code is logged as a failure.
                if (dbase.get_main_error() == 0)
                {
                    // Log entries use the form table|key column|id. For example,
                    // Dok_Pozycja|ob_Id|57 for new id 57.
                    inserted.Add("Dok_Pozycja" + "|" + "ob_Id" + "|" + nowy_id_zasobu);
                }
                else
                {
                    // When the insert fails, the id in the entry is replaced by the word ERROR,
                    // but the method still returns nowy_id_zasobu.
                    inserted.Add("Dok_Pozycja" + "|" + "ob_Id" + "|" + "ERROR");
                }

                // Runs after the insert attempt whether it succeeded or failed, and only when
                // insert is 1.
                NID_UPDATE("dok_Pozycja");
            }
            else
            {
                // Preview mode shows the column list, a line break and then the values. Nothing is
                // added to inserted and NID_UPDATE is not called.
                MessageBox.Show(insert_ob + "\n" + valuess);
            }

            // Every path returns the id taken at the start, including the preview and a failed
            // insert, so callers must check inserted to learn the outcome.
            return nowy_id_zasobu;
        }
    }
}
