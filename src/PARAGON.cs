/*
 * Builds warehouse and cash document records for a sales database. It loads setup values, then
 * hands out table keys from the ins_ident counters and numbers documents per warehouse, type and
 * year. It formats full document numbers from the nr_Parametr flags and inserts a dok__Dokument
 * row that points to an earlier document. Most queries go through the shared dbase object, and
 * GET_ROWS_COUNT() and dax() are read right after an SA or SO call, so those reads must stay
 * directly after the query they belong to. Callers set typ_dokumentu, userId_from_subiekt, the
 * receiver fields and the value totals before calling DOK_DOKUMENT_11, and READ_SETUP must run
 * first.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

namespace LanveRen
{
    public partial class PARAGON
    {
        /// <summary>
        /// Sizes the item arrays below. One million doubles take 8,000,000 bytes per array, so the
        /// nine arrays sized by the two constants allocate about 72 MB for each PARAGON instance.
        /// </summary>
        const int ROZMIAR_TABLIC_TOWAROW = 1000000;
        DataSet dbase_dok_poz_ustaw;
        DataSet przywracanie_dset;

        public DBASE dbase = new DBASE();
        double[] itemId_avl_start = new double[100];
        double[] itemId_avl_end = new double[100];

        double[] tablica_netto_towarow = new double[ROZMIAR_TABLIC_TOWAROW];
        double[] tablica_vat_towarow = new double[ROZMIAR_TABLIC_TOWAROW];
        double[] tablica_brutto_towarow = new double[ROZMIAR_TABLIC_TOWAROW];

        /// <summary>
        /// A const field can be used before its textual declaration, so ROZMIAR_TABLIC_USLUG
        /// declared further down sizes these three arrays.
        /// </summary>
        double[] tablica_netto_uslug = new double[ROZMIAR_TABLIC_USLUG];
        double[] tablica_vat_uslug = new double[ROZMIAR_TABLIC_USLUG];
        double[] tablica_brutto_uslug = new double[ROZMIAR_TABLIC_USLUG];

        double[] tablica_netto = new double[ROZMIAR_TABLIC_TOWAROW];
        double[] tablica_vat = new double[ROZMIAR_TABLIC_TOWAROW];
        double[] tablica_brutto = new double[ROZMIAR_TABLIC_TOWAROW];

        const int ROZMIAR_TABLIC_USLUG = 1000000;
        public string transaction_rand = null;
        public int typ_dokumentu = 0;
        public int userId = 0;
        public int nzf_IdAdresu = 0;
        public int nzf_IdHistoriiAdresu = 0;
        public int nzf_IdObiektu = 0;
        /// <summary>
        /// Write switch: when it is 1, NID_UPDATE and DOK_DOKUMENT_11 write to the database. Any
        /// other value makes them show a message box in place of the write.
        /// </summary>
        int insert = 1;
        public bool paragon_inny_odbiorca = false;
        public int paragon_inny_odbiorca_id = 0;
        /// <summary>
        /// Input to OdbiorcaId2OdbiorcaAdreshId. It holds the contractor whose address is looked up
        /// and must be set before each call.
        /// </summary>
        int OdbiorcaId2OdbiorcaAdreshId_ID = 0;
        public double PA_podatek_calosciowy = 0;
        public bool blad_kontroli_sum = false;


        public string TRAN_NAME = null;

        bool wstaw_i_usun = false;
        ArrayList updated = new ArrayList();
        /// <summary>
        /// Holds entries of the form "table|key column|id", added by DOK_DOKUMENT_11 after an
        /// insert that reported no error.
        /// </summary>
        ArrayList inserted = new ArrayList();
        ArrayList zestawienie_A_num = new ArrayList();
        ArrayList zestawienie_baza = new ArrayList();
        ArrayList zestawienie_result = new ArrayList();
        ArrayList zestawienie_B_num = new ArrayList();
        ArrayList zestawienie_num = new ArrayList();
        ArrayList removed_control = new ArrayList();
        ArrayList updated_control = new ArrayList();
        ArrayList control = new ArrayList();
        ArrayList dok_pozID = new ArrayList();


        public string main_inh = null;
        /// <summary>
        /// The goods totals below (dok_WartMag_towarow, podatek_towarow, dok_WartTwNetto,
        /// dok_WartTwBrutto) are copied into the document row by DOK_DOKUMENT_11, so they must be
        /// filled before it runs.
        /// </summary>
        double dok_WartMag_towarow = 0;
        double dok_WartMag_uslug = 0;
        double podatek_towarow = 0;
        double podatek_uslug = 0;
        double dok_WartUsNetto = 0;
        double dok_WartUsBrutto = 0;
        double dok_WartTwNetto = 0;
        double dok_WartTwBrutto = 0;
        public int zestawienie_step = 0;
        bool control_ster = true;
        /// <summary>
        /// Numeric part of the last cash document number, stored by DTCC_KASOWE.
        /// </summary>
        int numer_dok_kasowego = 0;
        public int userId_from_subiekt = 0;
        

        public PARAGON()
        {
            updated.Clear();
            inserted.Clear();
            dok_pozID.Clear();
            removed_control.Clear();
            updated_control.Clear();
            control.Clear();
        }


        /// <summary>
        /// Loads the "setup" section into the warehouse id WM, the tax office values, the titles,
        /// the version string and the main cash desk id. DTCC, DTCC_KASOWE, data() and
        /// DOK_DOKUMENT_11 read these values, so this must run before them.
        /// </summary>
        public void READ_SETUP()
        {
            MAIN_DATA INI = new MAIN_DATA();
            INI_miejsce_wystawienia = INI.load_inistring("setup", "miejsce_wystawienia");
            WM = INI.load_ini("setup", "subiekt_magazyn");
            US = INI.load_ini("setup", "US");

            INI_tytul_paragonu = INI.load_inistring("setup", "tytul_paragonu");
            INI_wersja_subiekta = INI.load_inistring("setup", "wersja_subiekta");
            US_NAZWISKO = INI.load_inistring("setup", "US_NAZWISKO");
            INI_tytul_wz = INI.load_inistring("setup", "tytul_wz");
            KASA_GLOWNA = INI.load_ini("setup", "KASA");

        }
        void errorlog(string text)
        {
            MessageBox.Show(text);
        }
        private void log(string text)
        {
            LOG log = new LOG();
            log.save_log(text);

        }




        /// <summary>
        /// Advances a table's key counter. It re-reads the current value and writes value + 1.
        /// Callers take NID(baza) as the new row's key, insert the row, then call this: a counter
        /// at 41 gives the row key 41 and leaves 42 for the next row.
        /// </summary>
        void NID_UPDATE(string baza)
        {
            int last_nid = NID(baza);
            int new_nid = last_nid + 1;
            if (insert == 1)
            {
                dbase.update("ins_ident", "ido_wartosc='" + new_nid + "'", "ido_nazwa='" + baza + "'");

            }
            else
            {
                // With the write switch off, only a message appears and the counter stays
                // unchanged.
                MessageBox.Show("udpate ins_ident");
            }

        }

        /// <summary>
        /// Reads the current counter through its own DBASE object rather than the shared dbase
        /// field. int.Parse throws if the name has no row or the value is not a number.
        /// </summary>
        int NID(string baza)
        {
            DBASE NID_get = new DBASE();
            return int.Parse(NID_get.SO("ido_wartosc", "ins_ident", "ido_nazwa='" + baza + "'").ToString());
        }


        /// <summary>
        /// Prices a quantity from stock movements with stock left, for warehouse WM and the given
        /// item, ordered by mr_Data with the FIFO() suffix. It adds each row's price once per unit
        /// until qty runs out. Rows (3 left at 10) and (5 left at 12) with qty 4 give 3×10 + 1×12 =
        /// 42. Units are whole: 2.5 left runs three steps, and qty 0.5 still takes one full price.
        /// Asking for more than is in stock returns the value of all stock.
        /// </summary>
        double DOK_POZ(double qty, int itemid)
        {
            double val = 0;
            double qt = 0;
            double cen = 0;


            dbase.SA("dok_MagRuch", "mr_MagId="+WM+" and mr_Towid="+itemid+" and mr_Pozostalo>0 order by mr_Data "+FIFO());
            int rows = dbase.GET_ROWS_COUNT();
            for (int i = 0; i < rows; i++)
            {
                
                // Reads the result of the SA call above through dax(), so no other dbase query may
                // run inside this loop.
                qt = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_Pozostalo"].ToString());
                cen = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_Cena"].ToString());

                for (int j = 0; j < qt; j++)
                {
                    if (qty > 0)
                    {
                        val = val + cen;
                        qty--;

                    }
                }

            }

            return val;
        }
        /// <summary>
        /// Turns a VAT id into its integer rate by keeping the text before the first comma, so
        /// "23,00" gives 23.
        /// </summary>
        int idVATtoVAT(int idvat)
        {
            string dane = dbase.SO("vat_Stawka", "sl_StawkaVat", "vat_Id=" + idvat);
            string[] tb = dane.Split(',');
            return int.Parse(tb[0].ToString());
        }

        /// <summary>
        /// Returns the item's sales VAT id. int.Parse throws when the item is missing.
        /// </summary>
        int ITEM2VATID(int itemId)
        {
            return int.Parse(dbase.SO("tw_IdVatSp", "tw__Towar", "tw_Id='" + itemId + "'").ToString());

        }

        /// <summary>
        /// Returns 0 when no item matches. Otherwise it returns the row count, forced to 1 when the
        /// first row's tw_Rodzaj is "2".
        /// </summary>
        int PA_IDitems_Check(int itemId)
        {
            int _out = 0;
            dbase.SA("tw__Towar", "tw_Id='" + itemId + "'");
            if (dbase.GET_ROWS_COUNT() == 0)
            {

            }
            else
            {
                _out = dbase.GET_ROWS_COUNT();
                string rodzaj = dbase.dax().Tables["tw__Towar"].Rows[0]["tw_Rodzaj"].ToString();
                if (rodzaj == "2")
                {
                    _out = 1;
                }
            }
            return _out;
        }




        /// <summary>
        /// Checks that userId_from_subiekt names a contractor. Any exception during the lookup is
        /// treated as id 0, and id 0 gives false.
        /// </summary>
        public bool user_IdExist()
        {
            int max_user_Id_TEST = 0;
            bool ok = false;
            try
            {

                max_user_Id_TEST = int.Parse(dbase.SO("kh_Id", "kh__Kontrahent", "kh_Id=" + userId_from_subiekt + "").ToString());
            }
            catch
            {
                max_user_Id_TEST = 0;
            }
            if (max_user_Id_TEST == 0)
            {
                ok = false;
            }
            else
            {
                ok = true;
            }
            return ok;
        }


        /// <summary>
        /// Next document number for a warehouse and type within the current year. The query matches
        /// the year's digits anywhere in the date text and orders numbers descending, so the first
        /// row holds the highest: 57 gives 58.
        /// </summary>
        int dok_nr_Auto(int mag, int doktyp)
        {

            DateTime dt = DateTime.Now;


            string numer = dbase.SO("dok_Nr", "dok__Dokument", "dok_MagId=" + mag + " and dok_Typ=" + doktyp + " and dok_DataWyst like '%" + dt.Year.ToString() + "%' order by dok_Nr desc");// dataWyst jest typu datetime

            // The row count of the SO query just above decides the result. With no document this
            // year the numbering restarts at 1.
            if (dbase.GET_ROWS_COUNT() == 0) { return 1; }
            else { return int.Parse(numer.ToString()) + 1; }


        }

        /// <summary>
        /// Builds the next cash receipt number across nz__Finanse for the current year, then
        /// appends suffixes in a fixed order (ROZ, cash desk symbol, month, year) according to the
        /// flags of nr_Parametr type 17. Number 15 with only the symbol "K1" and the month (3) on
        /// gives "15/K1/3". The numeric part is kept in numer_dok_kasowego.
        /// </summary>
        public string DTCC_KASOWE()
        {
            DateTime dt = DateTime.Now;
            int numer = 0;
            try
            {
                numer = 1 + int.Parse(dbase.SO("nzf_Numer", "nz__Finanse", "nzf_Numer>0 and nzf_Data like '%" + dt.Year.ToString() + "%' order by nzf_Numer desc").ToString());
            }
            catch { numer = 1; }


            string symbol = dbase.SO("ks_Symbol", "dks_Kasa", "ks_Id='" + KASA_GLOWNA + "'");
            string dokstr = numer.ToString();
            dbase.SA("nr_Parametr", "np_Typ='17'"); //17 - Wpłaty do kasy systemu Handel

            // Rows[0] throws if nr_Parametr has no row for type 17. The flags are compared as the
            // text "True".
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrRoz"].ToString() == "True") { dokstr = dokstr + "/ROZ"; }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrSymbolRej"].ToString() == "True") { dokstr = dokstr + "/" + symbol + ""; }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrMiesiac"].ToString() == "True") { dokstr = dokstr + "/" + System.DateTime.Now.Month + ""; }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrRok"].ToString() == "True") { dokstr = dokstr + "/" + System.DateTime.Now.ToString("yyyy") + ""; }

            numer_dok_kasowego = numer;
            return dokstr;

        }

        /// <summary>
        /// Builds a full document number: a prefix chosen by type, the number, then the suffixes
        /// enabled for that type, with the symbol taken from warehouse WM. Type 11, number 58, with
        /// only the symbol "MAG" on gives "WZ 58/MAG". numerstr starts null, which concatenates as
        /// empty, so all flags off gives "WZ 58".
        /// </summary>
        string DTCC(int dtc, int numer_dok)
        {
            string symbol = dbase.SO("mag_Symbol", "sl_magazyn", "mag_Id='" + WM + "'");
            string numerstr = null;
            dbase.SA("nr_Parametr", "np_Typ='" + dtc.ToString() + "'");

            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrRoz"].ToString() == "True") { numerstr = numerstr + "/ROZ"; }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrSymbolRej"].ToString() == "True") { numerstr = numerstr + "/" + symbol + ""; }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrMiesiac"].ToString() == "True") { numerstr = numerstr + "/" + System.DateTime.Now.Month + ""; }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrRok"].ToString() == "True") { numerstr = numerstr + "/" + System.DateTime.Now.ToString("yyyy") + ""; }


            string dokstr = null;

            // Types other than 10, 11, 17 and 21 leave the result null.
            switch (dtc)
            {
                case 10: dokstr = "PZ " + numer_dok + "" + numerstr; break;
                case 21: dokstr = "PA " + numer_dok + "" + numerstr; break;
                case 11: dokstr = "WZ " + numer_dok + "" + numerstr; break;
                case 17: dokstr = "KP " + numer_dok + "" + numerstr; break;
            }


            return dokstr;
        }

        /// <summary>
        /// Returns one of four fixed category names for 0 to 3, and null for any other value.
        /// </summary>
        string GETNAZWA(int swit)
        {
            string wybrany = null;


            switch (swit)
            {
                case 0: wybrany = "Paragon - ELRELOR"; break;
                case 1: wybrany = "Paragon ze sklepu www"; break;
                case 2: wybrany = "WZ - ELRELOR"; break;
                case 3: wybrany = "Wydanie magazynowe wystawiane przez sklep www"; break;
            }

            return wybrany;
        }

        /// <summary>
        /// Finds the category whose name is GETNAZWA(nazwa), or creates it. The title is
        /// GETNAZWA(nazwa) and the subtitle is GETNAZWA(nazwa + 1). With nazwa 0 that gives
        /// "Paragon - ELRELOR" with subtitle "Paragon ze sklepu www". Only 0 to 2 give both a name
        /// and a subtitle.
        /// </summary>
        int NOWA_KAT(int nazwa)
        {
            int ret = 0;
            // Looks the category up by name. When none exists, it takes a new key from NID,
            // inserts the category with kat_Typ 2 and advances the counter. With nazwa 3 the null
            // subtitle is written as ''.
            string RET = dbase.SO("kat_Id", "sl_kategoria", "kat_Nazwa='" + GETNAZWA(nazwa) + "'"); if (dbase.GET_ROWS_COUNT() == 0)
            {
                int nid = NID("sl_Kategoria");
                string kolumny = "kat_Id,kat_Nazwa,kat_Typ,kat_Podtytul";
                string dane = "" + nid + ",'" + GETNAZWA(nazwa) + "',2,'" + GETNAZWA(nazwa + 1) + "'";
                dbase.insert("sl_kategoria", kolumny, dane);
                // dbase.insert above runs whatever the write switch says, while NID_UPDATE
                // advances the counter only when insert is 1. The new key is returned either way.
                NID_UPDATE("sl_Kategoria"); ret = nid;

            }
            else { ret = int.Parse(RET.ToString()); }
            return ret;
        }

        /// <summary>
        /// Reads one column of dok_Parametr for a type and subtype. An empty result falls back to
        /// the id of the category made or found by NOWA_KAT(0), as text.
        /// </summary>
        public string GET_PARAM(int typ_dok, int podtyp_dok, string what)
        {
            log("Pobieramy parametr dla typu:"+typ_dok.ToString()+" i podtypu:"+podtyp_dok.ToString());
            string zwrot = dbase.SO(what, "dok_Parametr", "dkp_Typ='" + typ_dok.ToString() + "' and dkp_Podtyp='" + podtyp_dok.ToString() + "'"); if(zwrot==""){return NOWA_KAT(0).ToString(); } else { return zwrot; } 
        }

        /// <summary>
        /// Finds the type 1 address of contractor OdbiorcaId2OdbiorcaAdreshId_ID, then its newest
        /// history row (highest adrh_Id). Both ids are stored in nzf_IdAdresu and
        /// nzf_IdHistoriiAdresu, and the history id is returned. int.Parse throws when the
        /// contractor has no such address.
        /// </summary>
        public int OdbiorcaId2OdbiorcaAdreshId()
        {
            string adr_id = dbase.SO("adr_Id", "adr__Ewid", "adr_IdObiektu='" + OdbiorcaId2OdbiorcaAdreshId_ID + "' and adr_TypAdresu=1");
            string adrh_id = dbase.SO("adrh_Id", "adr_Historia", "adrh_IdAdresu='" + adr_id + "' order by adrh_Id desc");
            nzf_IdAdresu = int.Parse(adr_id.ToString());
            nzf_IdHistoriiAdresu = int.Parse(adrh_id.ToString());
            return int.Parse(adrh_id.ToString());

        }
        string CAST(double val)
        {//zwraca text, dlatego ze wstawiany bedzie jako text do zapytania sql. zaokrągla do setnych
            // val is turned into text by the current culture, which may write a decimal comma, so
            // SQL replace swaps it for a dot before ROUND: 12.345 written as '12,345' becomes
            // 12.35.
            return "CAST(ROUND(replace(\'" + val + "\', \',\', \'.\'),2) AS MONEY )";
        }

        /// <summary>
        /// Inserts a type 11 document linked to dok_DoDokIdx and returns its key. Steps run in
        /// order: receiver lookup, key from NID, next number, full number, insert, recording in
        /// inserted, counter update. The key is returned even when the insert is skipped or reports
        /// an error.
        /// </summary>
        int DOK_DOKUMENT_11(int dok_DoDokIdx)
        {
            int imp = 1;
            int na_kogo = 0;
            int OdbiorcaAdreshId = 0;
            int imp_id = 0;
            int imp_adres_id = 0;

            // Type 0 leaves payer and receiver unset. Type 1 uses the customer as payer and either
            // paragon_inny_odbiorca_id or the same customer as receiver. Each address lookup
            // overwrites nzf_IdAdresu and nzf_IdHistoriiAdresu, so they end up holding the
            // receiver's address.
            switch (typ_dokumentu)
            {
                #region paragon na kase
                case 0:

                    break;//paragon
                #endregion
                case 1:

                    na_kogo = userId_from_subiekt;
                    OdbiorcaId2OdbiorcaAdreshId_ID = userId_from_subiekt;
                    OdbiorcaAdreshId = OdbiorcaId2OdbiorcaAdreshId();

                    if (paragon_inny_odbiorca)
                    {
                        OdbiorcaId2OdbiorcaAdreshId_ID = paragon_inny_odbiorca_id;
                        imp_id = paragon_inny_odbiorca_id;
                        imp_adres_id = OdbiorcaId2OdbiorcaAdreshId();
                    }
                    else
                    {
                        OdbiorcaId2OdbiorcaAdreshId_ID = userId_from_subiekt;
                        imp_id = userId_from_subiekt;
                        imp_adres_id = OdbiorcaId2OdbiorcaAdreshId();
                    }
                    break;
            }


            // The key is read before the insert and is advanced only after it.
            int doksid = NID("dok__Dokument");

            int typ = 11; //10 - przyjęcie zewnętrzne  //11-wydanie zewnętrzne  //17-wpłaty do kasy systemu handel
            int mag = WM;

            int nr = dok_nr_Auto(mag, typ);
            string dtcc = DTCC(typ, nr);
            int doc_dodok = dok_DoDokIdx;
            // Copies the linked document's full number into dok_DoDokNrPelny.
            string nrpelny_dodok = dbase.SO("dok_NrPelny", "dok__Dokument", "dok_Id=" + doc_dodok + "");

            string miejsce_wystawienia = INI_miejsce_wystawienia.ToString();
            int us = US;
            string us_nazwisko = US_NAZWISKO;



            int dok_CenyPoziom = 1;
            int dok_CenyTyp = 0;
            int dok_CenyKurs = 1;
            int dok_CenyNarzut = 0;
            int dok_RabatProc = 0;
            int wart_us_netto = 0;
            int wart_us_brutto = 0;
            int dok_WartOpZwr = 0;
            int dok_WartOpWyd = 0;

            // The stock, net, VAT and gross values come from fields the caller fills in. The
            // amount due repeats the gross total.
            double dok_WartMagP = 0;
            double dok_WartMag = dok_WartMag_towarow;
            double dok_WartMagR = dok_WartMag_towarow;
            double dok_WartNetto = dok_WartTwNetto;
            double dok_WartVat = podatek_towarow;
            double dok_WartBrutto = dok_WartTwBrutto;
            double dok_KwWartosc = dok_WartBrutto;


            string waluta = "PLN";
            int dok_WalutaKurs = 1;

            // Category comes from the dkp_WZKatId column for dok.paragon with subtype 0, falling
            // back to NOWA_KAT(0) when empty.
            int kateg_akt = int.Parse(GET_PARAM((int)dok.paragon, 0, "dkp_WZKatId"));
            string tytul_wz = INI_tytul_wz;
            int dok_Status = 1;//substatus 
            int dok_StatusKsieg = 0;
            int dok_StatusFiskal = 0;// - 1 - tak, 0 - nie dok_wylacz_fiskal
            int dok_JestRuchMag = 1;
            int dok_JestZmianaDatyDokKas = 1;// - 1 - tak, 0 - nie
            int dok_JestVatAuto = 0;// - 1 - tak, 0 - nie
            int dok_Algorytm = 0;
            int dok_RodzajOperacjiVat = 0;//- 1 - wewnątrzunijna, 0 - krajowa
            int dok_StatusEx = 0;
            // The date text from data() gets " 00:00:00" appended for every date column below.
            string data_dok = data();


            string kolumny = null;
            string dane = null;

            switch (typ_dokumentu)
            {
                #region paragon na kase
                // Column names and values must stay paired by position. Type 1 adds four leading
                // payer and receiver columns, and any other typ_dokumentu leaves both strings
                // null.
                case 0:
                    kolumny = "dok_Id,dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_DoDokId,dok_DoDokNrPelny,dok_DoDokDataWyst,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId,dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto,dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status,dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto,dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx";
                    dane = "" + doksid + "," + typ + "," + imp + "," + mag + "," + nr + ",'" + EscapeSqlText(dtcc) + "','" + doc_dodok + "','" + EscapeSqlText(nrpelny_dodok) + "','" + data_dok + " 00:00:00','" + EscapeSqlText(miejsce_wystawienia) + "','" + data_dok + " 00:00:00','" + data_dok + " 00:00:00','" + data_dok + " 00:00:00','" + EscapeSqlText(us_nazwisko) + "'," + us + "," + dok_CenyPoziom + "," + dok_CenyTyp + "," + dok_CenyKurs + "," + dok_CenyNarzut + "," + dok_RabatProc + "," + CAST(wart_us_netto) + "," + CAST(wart_us_brutto) + "," + CAST(dok_WartTwNetto) + "," + CAST(dok_WartTwBrutto) + "," + dok_WartOpZwr + "," + dok_WartOpWyd + "," + CAST(dok_WartMag) + "," + CAST(dok_WartMagP) + "," + CAST(dok_WartMagR) + "," + CAST(dok_WartNetto) + "," + CAST(dok_WartVat) + "," + CAST(dok_WartBrutto) + "," + CAST(dok_KwWartosc) + ",'" + waluta + "'," + dok_WalutaKurs + "," + kateg_akt + ",'" + EscapeSqlText(tytul_wz) + "'," + dok_Status + "," + dok_StatusKsieg + "," + dok_StatusFiskal + "," + dok_JestRuchMag + "," + dok_JestZmianaDatyDokKas + "," + dok_JestVatAuto + "," + dok_Algorytm + "," + dok_RodzajOperacjiVat + "," + dok_StatusEx + "";
                    break;
                #endregion
                case 1:
                    kolumny = "dok_PlatnikId,dok_PlatnikAdreshId,dok_OdbiorcaId,dok_OdbiorcaAdreshId,dok_Id,dok_Typ,dok_Podtyp,dok_MagId,dok_Nr,dok_NrPelny,dok_DoDokId,dok_DoDokNrPelny,dok_DoDokDataWyst,dok_MscWyst,dok_DataWyst,dok_DataMag,dok_PlatTermin,dok_Wystawil,dok_PersonelId,dok_CenyPoziom,dok_CenyTyp,dok_CenyKurs,dok_CenyNarzut,dok_RabatProc,dok_WartUsNetto,dok_WartUsBrutto,dok_WartTwNetto,dok_WartTwBrutto,dok_WartOpZwr,dok_WartOpWyd,dok_WartMag,dok_WartMagP,dok_WartMagR,dok_WartNetto,dok_WartVat,dok_WartBrutto,dok_KwWartosc,dok_Waluta,dok_WalutaKurs,dok_KatId,dok_Tytul,dok_Status,dok_StatusKsieg,dok_StatusFiskal,dok_JestRuchMag,dok_JestZmianaDatyDokKas,dok_JestVatAuto,dok_Algorytm,dok_RodzajOperacjiVat,dok_StatusEx";
                    dane = "" + na_kogo + "," + OdbiorcaAdreshId + "," + imp_id + "," + imp_adres_id + "," + doksid + "," + typ + "," + imp + "," + mag + "," + nr + ",'" + EscapeSqlText(dtcc) + "','" + doc_dodok + "','" + EscapeSqlText(nrpelny_dodok) + "','" + data_dok + " 00:00:00','" + EscapeSqlText(miejsce_wystawienia) + "','" + data_dok + " 00:00:00','" + data_dok + " 00:00:00','" + data_dok + " 00:00:00','" + EscapeSqlText(us_nazwisko) + "'," + us + "," + dok_CenyPoziom + "," + dok_CenyTyp + "," + dok_CenyKurs + "," + dok_CenyNarzut + "," + dok_RabatProc + "," + CAST(wart_us_netto) + "," + CAST(wart_us_brutto) + "," + CAST(dok_WartTwNetto) + "," + CAST(dok_WartTwBrutto) + "," + dok_WartOpZwr + "," + dok_WartOpWyd + "," + CAST(dok_WartMag) + "," + CAST(dok_WartMagP) + "," + CAST(dok_WartMagR) + "," + CAST(dok_WartNetto) + "," + CAST(dok_WartVat) + "," + CAST(dok_WartBrutto) + "," + CAST(dok_KwWartosc) + ",'" + waluta + "'," + dok_WalutaKurs + "," + kateg_akt + ",'" + EscapeSqlText(tytul_wz) + "'," + dok_Status + "," + dok_StatusKsieg + "," + dok_StatusFiskal + "," + dok_JestRuchMag + "," + dok_JestZmianaDatyDokKas + "," + dok_JestVatAuto + "," + dok_Algorytm + "," + dok_RodzajOperacjiVat + "," + dok_StatusEx + "";
                    break;//wydanie zewnetrzne
            }

            // With the write switch off, the column list and values are only shown in a message
            // box, and no counter changes.
            if (insert == 1)
            {
                log("DOK_DOKUMENT_PARAGON - wstawianie paragonu do DOK_DOKUMENT");
                dbase.insert("dok__Dokument", kolumny, dane);

                // Only an insert with no reported error is recorded, for example
                // "dok__Dokument|dok_Id|1042". The counter advances either way.
                if (dbase.get_main_error() == 0) { inserted.Add("dok__Dokument|dok_Id|" + doksid); }
                log("DOK_DOKUMENT_PARAGON - wstawiono paragon do DOK_DOKUMENT");

                NID_UPDATE("dok__Dokument");




            }
            else { MessageBox.Show("" + kolumny + "\n" + dane + ""); }
            return doksid;
        }
        /// <summary>
        /// Sends "CHECK_" plus sw with an empty payload (sw 3 sends "CHECK_3") and parses the reply
        /// as an integer. int.Parse throws on any other reply.
        /// </summary>
        public int WY_CHECK(int sw)
        {

            SEND SEND = new SEND();
            SEND.SEND_AND_LOAD("CHECK_" + sw + "", "");
            return int.Parse(SEND.Response().ToString());
        }
        /// <summary>
        /// Versions 1.18 to 1.36 get an eight-digit date with no separators. Any other value, null
        /// included, gets the dashed form yyyy-MM-dd.
        /// </summary>
        string data()
        {
            switch (INI_wersja_subiekta)
            {

                case "1.28": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.27": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.26": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.25": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.24": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.23": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.22": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.21": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.20": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.19": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.18": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.29": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.30": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.31": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.32": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.33": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.34": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.35": return System.DateTime.Now.ToString("yyyyMMdd");
                case "1.36": return System.DateTime.Now.ToString("yyyyMMdd");
                default: return System.DateTime.Now.ToString("yyyy-MM-dd");
            }

        }
    }
}
