/*
 * Builds one order header row for dok__Dokument and inserts it, returning the id reserved for that
 * row. The row's id comes from NID and its number from dok_nr_Auto. Payer and recipient address
 * ids come from OdbiorcaId2OdbiorcaAdreshId, which is fed through the shared field
 * OdbiorcaId2OdbiorcaAdreshId_ID. Totals are added up from class-level goods and service sums.
 * INI_wersja_subiekta then picks one of three column layouts, and two parallel comma-separated
 * strings are built: column names and SQL literals. The row is written only when insert is 1, a
 * success is recorded in inserted, and NID_UPDATE closes the id reservation; EscapeSqlText doubles
 * single quotes in every user or configuration text placed in the SQL.
 */
using System;
using InsERT;

namespace LanveRen
{
    public partial class ZAMOWIENIE
    {

    /// <summary>
    /// Assembles the header values, chooses the column layout by the exact version string, then
    /// either inserts the row or shows the built SQL parts in a message box, depending on insert.
    /// In both cases it returns dok_id, the id taken from NID at the start.
    /// </summary>
    private int DOK_DOKUMENT_16()
    {
        // dok_Podtyp, dok_StatusFisk, dok_WartKoszt, dok_Rabat, dok_RabatProc and dok_Rozliczony
        // keep their zero on every path and are written as zero, so each column in the list still
        // gets a value.
        int dok_Podtyp = 0;
        int PLATNIK_ID = 0;
        int OdbiorcaAdreshId_OLD = 0;
        int OdbiorcaId = 0;
        int OdbiorcaAdreshId = 0;
        int dok_StatusFisk = 0;
        double dok_WartKoszt = 0;
        double dok_Rabat = 0;
        double dok_RabatProc = 0;
        int dok_Rozliczony = 0;

        // The payer is always the contractor id held in userId_from_subiekt, whether or not the
        // goods go to another recipient.
        PLATNIK_ID = userId_from_subiekt;

        // OdbiorcaId2OdbiorcaAdreshId takes no argument. Each call here is preceded by setting
        // OdbiorcaId2OdbiorcaAdreshId_ID to the contractor whose address id is wanted, so keep
        // that order when adding calls.
        OdbiorcaId2OdbiorcaAdreshId_ID = userId_from_subiekt;
        // The payer's address id, looked up before the recipient branch; it is later written into
        // dok_PlatnikAdreshId.
        OdbiorcaAdreshId_OLD = OdbiorcaId2OdbiorcaAdreshId();

        // When zamowienie_inny_odbiorca is set, the recipient and its address come from
        // zamowienie_inny_odbiorca_id. After this branch the shared lookup field is left holding
        // the recipient id.
        if (zamowienie_inny_odbiorca == true)
        {
            OdbiorcaId2OdbiorcaAdreshId_ID = zamowienie_inny_odbiorca_id;
            OdbiorcaId = zamowienie_inny_odbiorca_id;
            OdbiorcaAdreshId = OdbiorcaId2OdbiorcaAdreshId();
        }
        else
        {
            // Without another recipient, payer and recipient are the same contractor. The
            // recipient address id then comes from the same lookup as OdbiorcaAdreshId_OLD.
            OdbiorcaId2OdbiorcaAdreshId_ID = userId_from_subiekt;
            OdbiorcaId = userId_from_subiekt;
            OdbiorcaAdreshId = OdbiorcaId2OdbiorcaAdreshId();
        }

        dok_StatusFisk = 0;
        dok_RabatProc = 0;
        // The id is taken before any SQL is built because it is both written into dok_Id and
        // returned. NID_UPDATE is called with the same table name after the insert attempt.
        int dok_id = this.NID("dok__Dokument");
        int dok_Typ = 16;
        int dok_magid = WM;
        // The document number is derived from the warehouse WM and the fixed type 16, so these two
        // values must be set before this call.
        int dok_nr = dok_nr_Auto(dok_magid, dok_Typ);
        // The text keeps its leading space, so the stored value starts with a blank before the
        // order marker and transaction_rand.
        string dok_NrPelnyOryg = " ID zamówienia:" + transaction_rand;

        // The chained assignment stores the same full number in the TRAN_NAME field, so code using
        // TRAN_NAME sees the number of the document built here.
        string dok_NrPelny = this.TRAN_NAME = DTCC(dok_Typ, dok_nr);
        string dok_MscWyst = INI_miejsce_wystawienia.ToString();
        // This local holds US and only feeds dok_PersonelId. The dok_OdbiorcaId column itself
        // takes OdbiorcaId, chosen in the recipient branch above.
        int dok_OdbiorcaId = US;
        string dok_Wystawil = US_NAZWISKO;
        int dok_PersonelId = dok_OdbiorcaId;
        int dok_CenyPoziom = 1;
        int dok_CenyTyp = INI_PRICE_TYPE;
        int dok_CenyKurs = 1;
        int dok_CenyNarzut = 0;

        int dok_RabatProc_1 = 0;

        // Service net and gross totals are copied unchanged from the class fields and written to
        // dok_WartUsNetto and dok_WartUsBrutto.
        double dok_WartUsNETTO_1 = dok_WartUsNetto;
        double dok_WartUsBRUTTO_1 = dok_WartUsBrutto;

        int dok_WartExportNetto = 0;
        int dok_WartExportBrutto = 0;
        double dok_WartOpZwr = 0;
        double dok_WartOpWyd = 0;
        double dok_WartMargines = 0;

        // The document totals are goods plus services. For example, goods net 100 and services net
        // 20 give 120. VAT of 23 and 4.6 gives 27.6, and gross of 123 and 24.6 gives 147.6.
        double document_wartosc_netto_1 = dok_WartTwNetto + dok_WartUsNetto;
        double document_wartosc_vat_1 = podatek_towarow + podatek_uslug;
        double document_wartosc_brutto_1 = dok_WartTwBrutto + dok_WartUsBrutto;

        // The gross total is written twice: once as dok_WartBrutto and once, by position, into
        // dok_KwWartosc.
        double dok_WartBrutto = document_wartosc_brutto_1;
        double dok_WartUslugDystrybucyjnych = 0;

        String dok_Waluta = "PLN";
        int dok_WalutaKurs = 1;
        // dok_KatId is whatever NOWA_KAT(0) returns; it is written as a plain integer.
        int dok_KatId = NOWA_KAT(0);

        string dok_Tytul = INI_tytul_zamowienia;
        int dok_Status = 7; // Status 7 = niezatwierdzony, 39 = oczekujący na aut., 23-depozyt zamówienie
        int dok_StatusKsieg = 0;
        int dok_JestRuchMag = 1; //bool
        int dok_JestZmianaDatyDokKas = 1; //bool
        int dok_JestVatAuto = 1; //bool
        int dok_Algorytm = 0;

        int dok_RodzajOperacjiVat = 0;

        int dok_StatusEx = 0;

        int dok_WalutaRodzajKursu = 1; //bool
        int dok_WalutaLiczbaJednostek = 1;
        int dok_CenyRodzajKursu = 1; //bool
        int dok_CenyLiczbaJednostek = 1;


        // Both strings stay null until a version case fills them. The default case leaves them
        // null and they are passed on as they are.
        string sql_fields_ = null;
        string sql_data_ = null;

        // Every date column gets this value followed by " 00:00:00". With six such columns, issue,
        // warehouse, payment term, completion and both rate dates are all today at midnight, so
        // data() must return a date-only text.
        string dzis = data();

        int dok_WalutaIdBanku = 1;
        int dok_CenyIdBanku = 1;

        // When INI_tytul_zamowienia_bool is true, the remarks take the order's own
        // zamowienie_uwagi. Otherwise they repeat INI_tytul_zamowienia, the same text used for
        // dok_Tytul.
        string dok_Uwagi_1 = INI_tytul_zamowienia_bool ? zamowienie_uwagi : INI_tytul_zamowienia;

        // Transaction number and ordered document joined by a colon. For example, "T7" and "X1"
        // give "T7:X1"; the result is written to dok_Podtytul in the newer layouts.
        string order_nr_full = transaction_nr + ":" + zamowiony_dokument;
        // Keeps at most the first 50 characters: a 60-character string is cut to 50, and a
        // 50-character one is kept whole. Escaping happens afterwards, and each doubled quote
        // reads back as one character, so the stored text stays within 50.
        string order_nr_full_max50 = (order_nr_full.Length >= 50) ? order_nr_full.Substring(0, 50) : order_nr_full;

        // The match is on the exact string, so "1.3" or "1.33 " falls to default. Versions 1.33 to
        // 1.36 write 65 columns, 1.18 to 1.32 write 64 (no dok_NrRoz), and 1.12, 1.16 and 1.17
        // write 63 (no dok_NrRoz and no dok_Podtytul).
        switch (INI_wersja_subiekta)
        {
            // This layout starts with dok_NrRoz and dok_Podtytul. It is repeated word for word for
            // 1.34, 1.35 and 1.36, so a column change has to be made in all four blocks.
            case ("1.33"):
                {
                    // The value is one of two fixed strings, which is why it is quoted without
                    // EscapeSqlText.
                    string dok_NrRoz = OrderLeaveRoz ? "" : "ROZ"; // Nr-Roz - zamówienie zostawia sie w buforze a finalizuje w menu handlowym
                    // Values bind to these columns by position, not by name.
                    // dok_WartUslugDystrybucyjnych fills dok_KwKredyt, dok_RabatProc fills
                    // dok_KwKarta, dok_WartKoszt fills dok_KwDoZaplaty and OdbiorcaAdreshId_OLD
                    // fills dok_PlatnikAdreshId. Further on, the export and operation values fill
                    // dok_WartOpZwr through dok_WartMagR, and dok_Rabat fills dok_KwGotowka.
                    sql_fields_ = "dok_NrRoz,dok_Podtytul,dok_NrPelnyOryg,dok_Uwagi,dok_CenyDataKursu,dok_CenyIdBanku,dok_WalutaIdBanku,dok_WalutaDataKursu,dok_KwKredyt,dok_TerminRealizacji,dok_Rozliczony,dok_KwKarta,dok_KwDoZaplaty,dok_PlatnikId,dok_PlatnikAdreshId,dok_OdbiorcaId,dok_OdbiorcaAdreshId,dok_Id,dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId,dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto,dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_KwGotowka,dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status,dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto,dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx,dok_WalutaLiczbaJednostek,dok_WalutaRodzajKursu,dok_CenyLiczbaJednostek,dok_CenyRodzajKursu";
                    // Text values are wrapped in single quotes after EscapeSqlText. Floating
                    // values go through CAST, while integers and the 0/1 flags are concatenated
                    // directly, and each entry ends with a comma except the last. Inserting or
                    // removing one entry shifts every later value onto the wrong column.
                    sql_data_ =
                        "'" + dok_NrRoz + "'," +
                        "'" + EscapeSqlText(order_nr_full_max50) + "'," +
                        "'" + EscapeSqlText(dok_NrPelnyOryg) + "'," +
                        "'" + EscapeSqlText(dok_Uwagi_1) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        dok_CenyIdBanku + "," +
                        dok_WalutaIdBanku + "," +
                        "'" + dzis + " 00:00:00'," +
                        CAST(dok_WartUslugDystrybucyjnych) + "," +
                        "'" + dzis + " 00:00:00'," +
                        dok_Rozliczony + "," +
                        CAST(dok_RabatProc) + "," +
                        CAST(dok_WartKoszt) + "," +
                        PLATNIK_ID + "," +
                        OdbiorcaAdreshId_OLD + "," +
                        OdbiorcaId + "," +
                        OdbiorcaAdreshId + "," +
                        dok_id + "," +
                        dok_Typ + "," +
                        dok_Podtyp + "," +
                        dok_magid + "," +
                        dok_nr + "," +
                        "'" + EscapeSqlText(dok_NrPelny) + "'," +
                        "'" + EscapeSqlText(dok_MscWyst) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + EscapeSqlText(dok_Wystawil) + "'," +
                        dok_PersonelId + "," +
                        dok_CenyPoziom + "," +
                        dok_CenyTyp + "," +
                        dok_CenyKurs + "," +
                        dok_CenyNarzut + "," +
                        dok_RabatProc_1 + "," +
                        CAST(dok_WartUsNETTO_1) + "," +
                        CAST(dok_WartUsBRUTTO_1) + "," +
                        CAST(dok_WartTwNetto) + "," +
                        CAST(dok_WartTwBrutto) + "," +
                        dok_WartExportNetto + "," +
                        dok_WartExportBrutto + "," +
                        CAST(dok_WartOpZwr) + "," +
                        CAST(dok_WartOpWyd) + "," +
                        CAST(dok_WartMargines) + "," +
                        CAST(document_wartosc_netto_1) + "," +
                        CAST(document_wartosc_vat_1) + "," +
                        CAST(document_wartosc_brutto_1) + "," +
                        CAST(dok_WartBrutto) + "," +
                        CAST(dok_Rabat) + "," +
                        "'" + dok_Waluta + "'," +
                        dok_WalutaKurs + "," +
                        dok_KatId + "," +
                        "'" + EscapeSqlText(dok_Tytul) + "'," +
                        dok_Status + "," +
                        dok_StatusKsieg + "," +
                        dok_StatusFisk + "," +
                        dok_JestRuchMag + "," +
                        dok_JestZmianaDatyDokKas + "," +
                        dok_JestVatAuto + "," +
                        dok_Algorytm + "," +
                        dok_RodzajOperacjiVat + "," +
                        dok_StatusEx + "," +
                        dok_WalutaLiczbaJednostek + "," +
                        dok_WalutaRodzajKursu + "," +
                        dok_CenyLiczbaJednostek + "," +
                        dok_CenyRodzajKursu;
                    // Leaving the case here keeps the built strings from being overwritten by
                    // another layout.
                    break;
                }
            // Same 65 columns and values as 1.33, with the same positional pairing.
            case ("1.34"):
                {
                    string dok_NrRoz = OrderLeaveRoz ? "" : "ROZ"; // Nr-Roz - zamówienie zostawia sie w buforze a finalizuje w menu handlowym
                    // Identical to the 1.33 column list; keep the two in step.
                    sql_fields_ = "dok_NrRoz,dok_Podtytul,dok_NrPelnyOryg,dok_Uwagi,dok_CenyDataKursu,dok_CenyIdBanku,dok_WalutaIdBanku,dok_WalutaDataKursu,dok_KwKredyt,dok_TerminRealizacji,dok_Rozliczony,dok_KwKarta,dok_KwDoZaplaty,dok_PlatnikId,dok_PlatnikAdreshId,dok_OdbiorcaId,dok_OdbiorcaAdreshId,dok_Id,dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId,dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto,dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_KwGotowka,dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status,dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto,dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx,dok_WalutaLiczbaJednostek,dok_WalutaRodzajKursu,dok_CenyLiczbaJednostek,dok_CenyRodzajKursu";
                    sql_data_ =
                        "'" + dok_NrRoz + "'," +
                        "'" + EscapeSqlText(order_nr_full_max50) + "'," +
                        "'" + EscapeSqlText(dok_NrPelnyOryg) + "'," +
                        "'" + EscapeSqlText(dok_Uwagi_1) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        dok_CenyIdBanku + "," +
                        dok_WalutaIdBanku + "," +
                        "'" + dzis + " 00:00:00'," +
                        CAST(dok_WartUslugDystrybucyjnych) + "," +
                        "'" + dzis + " 00:00:00'," +
                        dok_Rozliczony + "," +
                        CAST(dok_RabatProc) + "," +
                        CAST(dok_WartKoszt) + "," +
                        PLATNIK_ID + "," +
                        OdbiorcaAdreshId_OLD + "," +
                        OdbiorcaId + "," +
                        OdbiorcaAdreshId + "," +
                        dok_id + "," +
                        dok_Typ + "," +
                        dok_Podtyp + "," +
                        dok_magid + "," +
                        dok_nr + "," +
                        "'" + EscapeSqlText(dok_NrPelny) + "'," +
                        "'" + EscapeSqlText(dok_MscWyst) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + EscapeSqlText(dok_Wystawil) + "'," +
                        dok_PersonelId + "," +
                        dok_CenyPoziom + "," +
                        dok_CenyTyp + "," +
                        dok_CenyKurs + "," +
                        dok_CenyNarzut + "," +
                        dok_RabatProc_1 + "," +
                        CAST(dok_WartUsNETTO_1) + "," +
                        CAST(dok_WartUsBRUTTO_1) + "," +
                        CAST(dok_WartTwNetto) + "," +
                        CAST(dok_WartTwBrutto) + "," +
                        dok_WartExportNetto + "," +
                        dok_WartExportBrutto + "," +
                        CAST(dok_WartOpZwr) + "," +
                        CAST(dok_WartOpWyd) + "," +
                        CAST(dok_WartMargines) + "," +
                        CAST(document_wartosc_netto_1) + "," +
                        CAST(document_wartosc_vat_1) + "," +
                        CAST(document_wartosc_brutto_1) + "," +
                        CAST(dok_WartBrutto) + "," +
                        CAST(dok_Rabat) + "," +
                        "'" + dok_Waluta + "'," +
                        dok_WalutaKurs + "," +
                        dok_KatId + "," +
                        "'" + EscapeSqlText(dok_Tytul) + "'," +
                        dok_Status + "," +
                        dok_StatusKsieg + "," +
                        dok_StatusFisk + "," +
                        dok_JestRuchMag + "," +
                        dok_JestZmianaDatyDokKas + "," +
                        dok_JestVatAuto + "," +
                        dok_Algorytm + "," +
                        dok_RodzajOperacjiVat + "," +
                        dok_StatusEx + "," +
                        dok_WalutaLiczbaJednostek + "," +
                        dok_WalutaRodzajKursu + "," +
                        dok_CenyLiczbaJednostek + "," +
                        dok_CenyRodzajKursu;
                    break;
                }
            //€ 1.35
            case ("1.35"):
                {
                    // Same 65 columns and values as 1.33 and 1.34; dok_NrRoz again depends on
                    // OrderLeaveRoz.
                    string dok_NrRoz = OrderLeaveRoz ? "" : "ROZ"; // Nr-Roz - zamówienie zostawia sie w buforze a finalizuje w menu handlowym
                    // Identical to the 1.33 column list; keep the two in step.
                    sql_fields_ = "dok_NrRoz,dok_Podtytul,dok_NrPelnyOryg,dok_Uwagi,dok_CenyDataKursu,dok_CenyIdBanku,dok_WalutaIdBanku,dok_WalutaDataKursu,dok_KwKredyt,dok_TerminRealizacji,dok_Rozliczony,dok_KwKarta,dok_KwDoZaplaty,dok_PlatnikId,dok_PlatnikAdreshId,dok_OdbiorcaId,dok_OdbiorcaAdreshId,dok_Id,dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId,dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto,dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_KwGotowka,dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status,dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto,dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx,dok_WalutaLiczbaJednostek,dok_WalutaRodzajKursu,dok_CenyLiczbaJednostek,dok_CenyRodzajKursu";
                    sql_data_ =
                        "'" + dok_NrRoz + "'," +
                        "'" + EscapeSqlText(order_nr_full_max50) + "'," +
                        "'" + EscapeSqlText(dok_NrPelnyOryg) + "'," +
                        "'" + EscapeSqlText(dok_Uwagi_1) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        dok_CenyIdBanku + "," +
                        dok_WalutaIdBanku + "," +
                        "'" + dzis + " 00:00:00'," +
                        CAST(dok_WartUslugDystrybucyjnych) + "," +
                        "'" + dzis + " 00:00:00'," +
                        dok_Rozliczony + "," +
                        CAST(dok_RabatProc) + "," +
                        CAST(dok_WartKoszt) + "," +
                        PLATNIK_ID + "," +
                        OdbiorcaAdreshId_OLD + "," +
                        OdbiorcaId + "," +
                        OdbiorcaAdreshId + "," +
                        dok_id + "," +
                        dok_Typ + "," +
                        dok_Podtyp + "," +
                        dok_magid + "," +
                        dok_nr + "," +
                        "'" + EscapeSqlText(dok_NrPelny) + "'," +
                        "'" + EscapeSqlText(dok_MscWyst) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + EscapeSqlText(dok_Wystawil) + "'," +
                        dok_PersonelId + "," +
                        dok_CenyPoziom + "," +
                        dok_CenyTyp + "," +
                        dok_CenyKurs + "," +
                        dok_CenyNarzut + "," +
                        dok_RabatProc_1 + "," +
                        CAST(dok_WartUsNETTO_1) + "," +
                        CAST(dok_WartUsBRUTTO_1) + "," +
                        CAST(dok_WartTwNetto) + "," +
                        CAST(dok_WartTwBrutto) + "," +
                        dok_WartExportNetto + "," +
                        dok_WartExportBrutto + "," +
                        CAST(dok_WartOpZwr) + "," +
                        CAST(dok_WartOpWyd) + "," +
                        CAST(dok_WartMargines) + "," +
                        CAST(document_wartosc_netto_1) + "," +
                        CAST(document_wartosc_vat_1) + "," +
                        CAST(document_wartosc_brutto_1) + "," +
                        CAST(dok_WartBrutto) + "," +
                        CAST(dok_Rabat) + "," +
                        "'" + dok_Waluta + "'," +
                        dok_WalutaKurs + "," +
                        dok_KatId + "," +
                        "'" + EscapeSqlText(dok_Tytul) + "'," +
                        dok_Status + "," +
                        dok_StatusKsieg + "," +
                        dok_StatusFisk + "," +
                        dok_JestRuchMag + "," +
                        dok_JestZmianaDatyDokKas + "," +
                        dok_JestVatAuto + "," +
                        dok_Algorytm + "," +
                        dok_RodzajOperacjiVat + "," +
                        dok_StatusEx + "," +
                        dok_WalutaLiczbaJednostek + "," +
                        dok_WalutaRodzajKursu + "," +
                        dok_CenyLiczbaJednostek + "," +
                        dok_CenyRodzajKursu;
                    break;
                }
                 //€ 1.36
            case ("1.36"):
                {
                    // Same 65 columns and values as the three blocks above; this is the newest
                    // version matched by the switch.
                    string dok_NrRoz = OrderLeaveRoz ? "" : "ROZ"; // Nr-Roz - zamówienie zostawia sie w buforze a finalizuje w menu handlowym
                    // Identical to the 1.33 column list; keep the two in step.
                    sql_fields_ = "dok_NrRoz,dok_Podtytul,dok_NrPelnyOryg,dok_Uwagi,dok_CenyDataKursu,dok_CenyIdBanku,dok_WalutaIdBanku,dok_WalutaDataKursu,dok_KwKredyt,dok_TerminRealizacji,dok_Rozliczony,dok_KwKarta,dok_KwDoZaplaty,dok_PlatnikId,dok_PlatnikAdreshId,dok_OdbiorcaId,dok_OdbiorcaAdreshId,dok_Id,dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId,dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto,dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_KwGotowka,dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status,dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto,dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx,dok_WalutaLiczbaJednostek,dok_WalutaRodzajKursu,dok_CenyLiczbaJednostek,dok_CenyRodzajKursu";
                    sql_data_ =
                        "'" + dok_NrRoz + "'," +
                        "'" + EscapeSqlText(order_nr_full_max50) + "'," +
                        "'" + EscapeSqlText(dok_NrPelnyOryg) + "'," +
                        "'" + EscapeSqlText(dok_Uwagi_1) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        dok_CenyIdBanku + "," +
                        dok_WalutaIdBanku + "," +
                        "'" + dzis + " 00:00:00'," +
                        CAST(dok_WartUslugDystrybucyjnych) + "," +
                        "'" + dzis + " 00:00:00'," +
                        dok_Rozliczony + "," +
                        CAST(dok_RabatProc) + "," +
                        CAST(dok_WartKoszt) + "," +
                        PLATNIK_ID + "," +
                        OdbiorcaAdreshId_OLD + "," +
                        OdbiorcaId + "," +
                        OdbiorcaAdreshId + "," +
                        dok_id + "," +
                        dok_Typ + "," +
                        dok_Podtyp + "," +
                        dok_magid + "," +
                        dok_nr + "," +
                        "'" + EscapeSqlText(dok_NrPelny) + "'," +
                        "'" + EscapeSqlText(dok_MscWyst) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + EscapeSqlText(dok_Wystawil) + "'," +
                        dok_PersonelId + "," +
                        dok_CenyPoziom + "," +
                        dok_CenyTyp + "," +
                        dok_CenyKurs + "," +
                        dok_CenyNarzut + "," +
                        dok_RabatProc_1 + "," +
                        CAST(dok_WartUsNETTO_1) + "," +
                        CAST(dok_WartUsBRUTTO_1) + "," +
                        CAST(dok_WartTwNetto) + "," +
                        CAST(dok_WartTwBrutto) + "," +
                        dok_WartExportNetto + "," +
                        dok_WartExportBrutto + "," +
                        CAST(dok_WartOpZwr) + "," +
                        CAST(dok_WartOpWyd) + "," +
                        CAST(dok_WartMargines) + "," +
                        CAST(document_wartosc_netto_1) + "," +
                        CAST(document_wartosc_vat_1) + "," +
                        CAST(document_wartosc_brutto_1) + "," +
                        CAST(dok_WartBrutto) + "," +
                        CAST(dok_Rabat) + "," +
                        "'" + dok_Waluta + "'," +
                        dok_WalutaKurs + "," +
                        dok_KatId + "," +
                        "'" + EscapeSqlText(dok_Tytul) + "'," +
                        dok_Status + "," +
                        dok_StatusKsieg + "," +
                        dok_StatusFisk + "," +
                        dok_JestRuchMag + "," +
                        dok_JestZmianaDatyDokKas + "," +
                        dok_JestVatAuto + "," +
                        dok_Algorytm + "," +
                        dok_RodzajOperacjiVat + "," +
                        dok_StatusEx + "," +
                        dok_WalutaLiczbaJednostek + "," +
                        dok_WalutaRodzajKursu + "," +
                        dok_CenyLiczbaJednostek + "," +
                        dok_CenyRodzajKursu;
                    break;
                }

            // All fifteen versions from 1.18 to 1.32 share one layout, which drops dok_NrRoz.
            // OrderLeaveRoz therefore has no effect for them.
            case ("1.18"):
            case ("1.19"):
            case ("1.20"):
            case ("1.21"):
            case ("1.22"):
            case ("1.23"):
            case ("1.24"):
            case ("1.25"):
            case ("1.26"):
            case ("1.27"):
            case ("1.28"):
            case ("1.29"):
            case ("1.30"):
            case ("1.31"):
            case ("1.32"):
                {
                    // The list starts at dok_Podtytul, so the first value must be the truncated
                    // order number.
                    sql_fields_ = "dok_Podtytul,dok_NrPelnyOryg,dok_Uwagi,dok_CenyDataKursu,dok_CenyIdBanku,dok_WalutaIdBanku,dok_WalutaDataKursu,dok_KwKredyt,dok_TerminRealizacji,dok_Rozliczony,dok_KwKarta,dok_KwDoZaplaty,dok_PlatnikId,dok_PlatnikAdreshId,dok_OdbiorcaId,dok_OdbiorcaAdreshId,dok_Id,dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId,dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto,dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_KwGotowka,dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status,dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto,dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx,dok_WalutaLiczbaJednostek,dok_WalutaRodzajKursu,dok_CenyLiczbaJednostek,dok_CenyRodzajKursu";
                    // This is the 1.33 value list without its first entry; the pairing from
                    // dok_Podtytul onwards is unchanged.
                    sql_data_ =
                    "'" + EscapeSqlText(order_nr_full_max50) + "'," +
                        "'" + EscapeSqlText(dok_NrPelnyOryg) + "'," +
                        "'" + EscapeSqlText(dok_Uwagi_1) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        dok_CenyIdBanku + "," +
                        dok_WalutaIdBanku + "," +
                        "'" + dzis + " 00:00:00'," +
                        CAST(dok_WartUslugDystrybucyjnych) + "," +
                        "'" + dzis + " 00:00:00'," +
                        dok_Rozliczony + "," +
                        CAST(dok_RabatProc) + "," +
                        CAST(dok_WartKoszt) + "," +
                        PLATNIK_ID + "," +
                        OdbiorcaAdreshId_OLD + "," +
                        OdbiorcaId + "," +
                        OdbiorcaAdreshId + "," +
                        dok_id + "," +
                        dok_Typ + "," +
                        dok_Podtyp + "," +
                        dok_magid + "," +
                        dok_nr + "," +
                        "'" + EscapeSqlText(dok_NrPelny) + "'," +
                        "'" + EscapeSqlText(dok_MscWyst) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + EscapeSqlText(dok_Wystawil) + "'," +
                        dok_PersonelId + "," +
                        dok_CenyPoziom + "," +
                        dok_CenyTyp + "," +
                        dok_CenyKurs + "," +
                        dok_CenyNarzut + "," +
                        dok_RabatProc_1 + "," +
                        CAST(dok_WartUsNETTO_1) + "," +
                        CAST(dok_WartUsBRUTTO_1) + "," +
                        CAST(dok_WartTwNetto) + "," +
                        CAST(dok_WartTwBrutto) + "," +
                        dok_WartExportNetto + "," +
                        dok_WartExportBrutto + "," +
                        CAST(dok_WartOpZwr) + "," +
                        CAST(dok_WartOpWyd) + "," +
                        CAST(dok_WartMargines) + "," +
                        CAST(document_wartosc_netto_1) + "," +
                        CAST(document_wartosc_vat_1) + "," +
                        CAST(document_wartosc_brutto_1) + "," +
                        CAST(dok_WartBrutto) + "," +
                        CAST(dok_Rabat) + "," +
                        "'" + dok_Waluta + "'," +
                        dok_WalutaKurs + "," +
                        dok_KatId + "," +
                        "'" + EscapeSqlText(dok_Tytul) + "'," +
                        dok_Status + "," +
                        dok_StatusKsieg + "," +
                        dok_StatusFisk + "," +
                        dok_JestRuchMag + "," +
                        dok_JestZmianaDatyDokKas + "," +
                        dok_JestVatAuto + "," +
                        dok_Algorytm + "," +
                        dok_RodzajOperacjiVat + "," +
                        dok_StatusEx + "," +
                        dok_WalutaLiczbaJednostek + "," +
                        dok_WalutaRodzajKursu + "," +
                        dok_CenyLiczbaJednostek + "," +
                        dok_CenyRodzajKursu;
                    break;
                }
            // Versions 1.12, 1.16 and 1.17 also drop dok_Podtytul, so the transaction and
            // ordered-document text is not stored. Versions such as 1.13 to 1.15 are not listed
            // and reach default.
            case ("1.12"):
            case ("1.16"):
            case ("1.17"):
                {
                    sql_fields_ = "dok_NrPelnyOryg,dok_Uwagi,dok_CenyDataKursu,dok_CenyIdBanku,dok_WalutaIdBanku,dok_WalutaDataKursu,dok_KwKredyt,dok_TerminRealizacji,dok_Rozliczony,dok_KwKarta,dok_KwDoZaplaty,dok_PlatnikId,dok_PlatnikAdreshId,dok_OdbiorcaId,dok_OdbiorcaAdreshId,dok_Id,dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId,dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto,dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_KwGotowka,dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status,dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto,dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx,dok_WalutaLiczbaJednostek,dok_WalutaRodzajKursu,dok_CenyLiczbaJednostek,dok_CenyRodzajKursu";
                    // The list starts at dok_NrPelnyOryg; the rest matches the longer layouts one
                    // for one.
                    sql_data_ =
                        "'" + EscapeSqlText(dok_NrPelnyOryg) + "'," +
                        "'" + EscapeSqlText(dok_Uwagi_1) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        dok_CenyIdBanku + "," +
                        dok_WalutaIdBanku + "," +
                        "'" + dzis + " 00:00:00'," +
                        CAST(dok_WartUslugDystrybucyjnych) + "," +
                        "'" + dzis + " 00:00:00'," +
                        dok_Rozliczony + "," +
                        CAST(dok_RabatProc) + "," +
                        CAST(dok_WartKoszt) + "," +
                        PLATNIK_ID + "," +
                        OdbiorcaAdreshId_OLD + "," +
                        OdbiorcaId + "," +
                        OdbiorcaAdreshId + "," +
                        dok_id + "," +
                        dok_Typ + "," +
                        dok_Podtyp + "," +
                        dok_magid + "," +
                        dok_nr + "," +
                        "'" + EscapeSqlText(dok_NrPelny) + "'," +
                        "'" + EscapeSqlText(dok_MscWyst) + "'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + dzis + " 00:00:00'," +
                        "'" + EscapeSqlText(dok_Wystawil) + "'," +
                        dok_PersonelId + "," +
                        dok_CenyPoziom + "," +
                        dok_CenyTyp + "," +
                        dok_CenyKurs + "," +
                        dok_CenyNarzut + "," +
                        dok_RabatProc_1 + "," +
                        CAST(dok_WartUsNETTO_1) + "," +
                        CAST(dok_WartUsBRUTTO_1) + "," +
                        CAST(dok_WartTwNetto) + "," +
                        CAST(dok_WartTwBrutto) + "," +
                        dok_WartExportNetto + "," +
                        dok_WartExportBrutto + "," +
                        CAST(dok_WartOpZwr) + "," +
                        CAST(dok_WartOpWyd) + "," +
                        CAST(dok_WartMargines) + "," +
                        CAST(document_wartosc_netto_1) + "," +
                        CAST(document_wartosc_vat_1) + "," +
                        CAST(document_wartosc_brutto_1) + "," +
                        CAST(dok_WartBrutto) + "," +
                        CAST(dok_Rabat) + "," +
                        "'" + dok_Waluta + "'," +
                        dok_WalutaKurs + "," +
                        dok_KatId + "," +
                        "'" + EscapeSqlText(dok_Tytul) + "'," +
                        dok_Status + "," +
                        dok_StatusKsieg + "," +
                        dok_StatusFisk + "," +
                        dok_JestRuchMag + "," +
                        dok_JestZmianaDatyDokKas + "," +
                        dok_JestVatAuto + "," +
                        dok_Algorytm + "," +
                        dok_RodzajOperacjiVat + "," +
                        dok_StatusEx + "," +
                        dok_WalutaLiczbaJednostek + "," +
                        dok_WalutaRodzajKursu + "," +
                        dok_CenyLiczbaJednostek + "," +
                        dok_CenyRodzajKursu;
                    break;
                }
            // An unlisted version builds nothing, and the null strings go to the insert or to the
            // message box unchanged.
            default:
                {
                    break;
                }
        }



        // insert is a class field; only the value 1 writes to the database, and any other value
        // shows the built SQL parts instead.
        if (insert == 1)
        {
            this.log("DOK_DOKUMENT_ZAMOWIENIE - wstawianie zamowienia do DOK_DOKUMENT");
            // The column list and the value list are handed over as separate strings, so their
            // counts must agree for the chosen version.
            dbase.insert("dok__Dokument", sql_fields_, sql_data_);
            // The row is recorded in inserted only when get_main_error reports 0 after the insert.
            if (dbase.get_main_error() == 0)
            {
                // Entries use the form table|key column|id. For example, dok_id 1234 gives
                // "dok__Dokument|dok_Id|1234".
                inserted.Add("dok__Dokument|dok_Id|" + dok_id);
            }
            this.log("DOK_DOKUMENT_ZAMOWIENIE - wstawiono zamowienie do DOK_DOKUMENT");
            this.log("UPDATE ins_ident");
            // This runs after every insert attempt, including one where get_main_error was not 0.
            this.NID_UPDATE("dok__Dokument");
        }
        else
        {
            // The two strings are shown on two lines; no row is written and NID_UPDATE is not
            // called on this path.
            System.Windows.Forms.MessageBox.Show(sql_fields_ + "\n" + sql_data_);
        }
        // The id from NID is returned whether or not a row was written.
        return dok_id;
    }

    /// <summary>
    /// Makes a text safe to place inside a single-quoted SQL literal by doubling each quote. For
    /// example, a'b becomes a''b. It keeps no state and is used for every text value above except
    /// the fixed ones.
    /// </summary>
    private static string EscapeSqlText(string value)
    {
        // A null input gives null. When that is concatenated between the quotes, C# treats it as
        // empty, so the literal becomes ''.
        return value == null ? null : value.Replace("'", "''");
    }

    }
}
