/*
 * Builds and numbers documents for an order against an external bookkeeping database, reached
 * through the DBASE helper, with SA loading a table, SO reading one value, GET_ROWS_COUNT and
 * dax() exposing the last result. READ_SETUP has to run first, because later steps read the store,
 * cash register and program version that it loads from the setup file. NID and NID_UPDATE read and
 * advance the shared id counters in ins_ident, which NOWA_KAT uses when it creates a category.
 * DTCC and DTCC_KASOWE join a running number with suffixes switched on in nr_Parametr. DOK_POZ and
 * SREDNIA_WAZONA work out stock cost from the delivery rows in dok_MagRuch.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Data;
using System.Collections;

namespace LanveRen
{
    public partial class ZAMOWIENIE
    {
        /// <summary>
        /// Each per-rate array is indexed directly by VAT rate id, so an id must stay below this
        /// size. At 8 bytes per double, one array takes about 8 MB, and the nine arrays below take
        /// about 72 MB for every instance.
        /// </summary>
        private const int ROZMIAR_TABLIC_TOWAROW = 1000000; //sumy towarów według id stawki VAT
        private const int ROZMIAR_TABLIC_USLUG = 1000000; //sumy usług według id stawki VAT

        private DataSet dbase_dok_poz_ustaw;
        private DataSet przywracanie_dset;

        /// <summary>
        /// Both quantity arrays hold 100 slots, so any index used with them must be 0–99.
        /// </summary>
        private double[] itemId_avl_start = new double[100]; // tablica z dostepnymi ilosciami
        private double[] itemId_avl_end = new double[100]; // tablica z docelowymi ilosciami

        private double[] tablica_netto_towarow = new double[ROZMIAR_TABLIC_TOWAROW];
        private double[] tablica_vat_towarow = new double[ROZMIAR_TABLIC_TOWAROW];
        private double[] tablica_brutto_towarow = new double[ROZMIAR_TABLIC_TOWAROW];

        private double[] tablica_netto_uslug = new double[ROZMIAR_TABLIC_USLUG];
        private double[] tablica_vat_uslug = new double[ROZMIAR_TABLIC_USLUG];
        private double[] tablica_brutto_uslug = new double[ROZMIAR_TABLIC_USLUG];

        //zbiorczo
        private double[] tablica_netto = new double[ROZMIAR_TABLIC_TOWAROW];
        private double[] tablica_vat = new double[ROZMIAR_TABLIC_TOWAROW];
        private double[] tablica_brutto = new double[ROZMIAR_TABLIC_TOWAROW];

        //zmienne tymczasowe dla subiekta
        public string transaction_rand = null;
        public string transaction_nr = null;
        public int typ_dokumentu = 0;
        public int userId = 0;
        public int nzf_IdAdresu = 0;
        public int nzf_IdHistoriiAdresu = 0;
        public int nzf_IdObiektu = 0;

        /// <summary>
        /// NID_UPDATE writes the new counter value only while this is 1; any other value just shows
        /// a message.
        /// </summary>
        private int insert=1;

        public string zamowiony_dokument = null;
        public string zamowienie_uwagi = null;

        public bool zamowienie_inny_odbiorca = false;
        public int zamowienie_inny_odbiorca_id = 0;

        /// <summary>
        /// Object id that OdbiorcaId2OdbiorcaAdreshId uses to find a billing address.
        /// </summary>
        private int OdbiorcaId2OdbiorcaAdreshId_ID = 0;


        public double PA_podatek_calosciowy = 0;

        public bool blad_kontroli_sum = false;

        public string TRAN_NAME = null; //nazwa transakcji

        private bool wstaw_i_usun = false;

        private ArrayList updated = new ArrayList(); //tablica z id w morpho sql (przyciete) do update
        private ArrayList inserted = new ArrayList(); //tablica z id w morpho sql (przyciete) do insert

        private ArrayList zestawienie_A_num = new ArrayList();
        private ArrayList zestawienie_baza = new ArrayList();
        private ArrayList zestawienie_result = new ArrayList();
        private ArrayList zestawienie_B_num = new ArrayList();
        private ArrayList zestawienie_num = new ArrayList();

        private ArrayList removed_control = new ArrayList();
        private ArrayList updated_control = new ArrayList();

        private ArrayList control = new ArrayList();

        private ArrayList dok_pozID = new ArrayList(); //tablica id z tabeli dok_MagPoz

        private ArrayList non_exists = new ArrayList();

        public string main_inh = null;

        private double dok_WartMag_towarow = 0;
        private double dok_WartMag_uslug = 0;

        private double podatek_towarow = 0;
        private double podatek_uslug = 0;

        private double dok_WartUsNetto = 0;
        private double dok_WartUsBrutto = 0;

        private double dok_WartTwNetto = 0;
        private double dok_WartTwBrutto = 0;

        public int zestawienie_step = 0;

        private bool control_ster = true;
        private int numer_dok_kasowego = 0;

        public int userId_from_subiekt=0;

        public string ob_comment=null; //zmienna z QHID lub OpisDokHandlowego

        public CONVERT convert = new CONVERT();
        public DBASE dbase = new DBASE();

        public ZAMOWIENIE()
        {
            //mam nadzieje ze to wyczysci array liste
            updated.Clear();
            inserted.Clear();
            dok_pozID.Clear();
            removed_control.Clear();
            updated_control.Clear();
            control.Clear();
        }

        /// <summary>
        /// Leaves any value that is missing or does not parse at what it was before, because each
        /// parse sits in its own try with an empty catch. An empty order title falls back to the
        /// built-in default text. Since mm_move_a and mm_move_b share one try, a valid a with an
        /// invalid b sets a but leaves b unchanged.
        /// </summary>
        public void READ_SETUP()
        {
            MAIN_DATA MAIN = new MAIN_DATA();

            INI_miejsce_wystawienia = MAIN.load_inistring("setup", "miejsce_wystawienia");
            WM = MAIN.load_ini("setup", "subiekt_magazyn");
            US = MAIN.load_ini("setup", "US");
            INI_wersja_subiekta = MAIN.load_inistring("setup", "wersja_subiekta");
            US_NAZWISKO = MAIN.load_inistring("setup", "US_NAZWISKO");
            INI_tytul_wz = MAIN.load_inistring("setup", "tytul_wz");
            KASA_GLOWNA = MAIN.load_ini("setup", "KASA");
            INI_tytul_zamowienia = MAIN.load_inistring("setup", "tytul_zamowienia");
            if (INI_tytul_zamowienia == "")
            {
                INI_tytul_zamowienia = "Zamówienie od klienta";
            };
            
            try { INI_tytul_zamowienia_bool = bool.Parse(MAIN.load_inistring("setup", "tytul_zamowienia_bool").ToString()); }
            catch { };

            try { OrderLeaveRoz = bool.Parse(MAIN.load_inistring("setup", "OrderLeaveRoz").ToString()); }
            catch { };

            try { INI_PRICE_TYPE = int.Parse(MAIN.load_inistring("setup", "price_type").ToString()); }
            catch { };

            try { mm_move_a = bool.Parse(MAIN.load_inistring("setup", "mm_move_a").ToString()); mm_move_b = bool.Parse(MAIN.load_inistring("setup", "mm_move_b").ToString()); }
            catch { };
        }

        private void errorlog(string text)
        {
            // MessageBox.Show blocks the calling thread until the user closes the box.
            MessageBox.Show(text);
        }

        private void log(string text)
        {
            LOG log = new LOG();
            log.save_log(text);
        }

        /// <summary>
        /// The counter is read fresh through NID and then stored as id + 1. With ido_wartosc = 41,
        /// the row becomes 42. checked makes a counter at int.MaxValue throw OverflowException
        /// instead of wrapping.
        /// </summary>
        private void NID_UPDATE(string baza)
        {
            int id = NID(baza);
            int iid = checked(id + 1);
            if (insert == 1)
            {
                dbase.update("ins_ident", "ido_wartosc='" + iid + "'", "ido_nazwa='" + baza + "'");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("udpate ins_ident");
            }
        }

        private int NID(string baza)
        {
            DBASE db = new DBASE();
            // Throws if the counter row is missing or its value is not an integer.
            return int.Parse(db.SO("ido_wartosc", "ins_ident", "ido_nazwa='" + baza + "'").ToString());
        }

        /// <summary>
        /// Returns the cost of taking qty units from stock, first in, first out. Delivery rows that
        /// still have stock are walked in mr_PozId order, and one unit is charged at a time at that
        /// row's mr_Cena. Example: qty 3 with rows (2 left at 10) and (5 left at 12) gives 10 + 10
        /// + 12 = 32. If the stock runs short, only the units found are charged. The loops count
        /// whole steps, so qty 1.5 charges two units and 2.5 remaining allows three.
        /// </summary>
        private double DOK_POZ(double qty, int itemid)
        {
            double cena_suma_dostaw = 0;
            double qty_pozostalo = 0;
            double cena_suma_dostaw_dla47 = 0;

            dbase.SA("dok_MagRuch", "mr_MagId>0 and mr_Towid=" + itemid + " and mr_Pozostalo>0 order by mr_PozId");

            int mr_MagRuch_NumberRow = dbase.GET_ROWS_COUNT();
            for (int i = 0; i < mr_MagRuch_NumberRow; i++)
            {
                qty_pozostalo = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_Pozostalo"].ToString());
                cena_suma_dostaw_dla47 = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_Cena"].ToString());
                for (int j = 0; j < qty_pozostalo; j++)
                {
                    if (qty > 0)
                    {
                        cena_suma_dostaw += cena_suma_dostaw_dla47;
                        qty--;
                    }
                }
            }
            return cena_suma_dostaw;
        }

        /// <summary>
        /// Turns a rate id into its whole-number rate by reading vat_Stawka and keeping the text
        /// before the first comma. For example, "23,00" gives 23.
        /// </summary>
        private int idVATtoVAT(int idvat)
        {
            string vat_value = dbase.SO("vat_Stawka", "sl_StawkaVat","vat_Id=" + idvat);
            string[] eachstring = vat_value.Split(',');
            return int.Parse(eachstring[0].ToString());
        }

        public bool check_name_exists(string nazwa)
        {
            // The result of SO is not used; only the row count of this lookup decides the answer.
            dbase.SO("tw_Id", "tw__Towar", "tw_Nazwa='" + EscapeSqlText(nazwa) + "' and tw_Rodzaj='2'");
            if (dbase.GET_ROWS_COUNT() > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        private int ITEM2VATID(int itemId)
        {
            return int.Parse(dbase.SO("tw_IdVatSp", "tw__Towar", "tw_Id='" + itemId + "'").ToString());
        }

        /*** SPRAWDZENIE CZY PRODUKT/USLUGA/BRAK ***/
        private int PA_IDitems_Check(int itemId)
        {
            int found = 0;
            dbase.SA("tw__Towar", "tw_Id='" + itemId + "'");
            if (dbase.GET_ROWS_COUNT() == 0)
            {
                //brak towaru/uslugi lub blad :(
            }
            else
            {
                found = dbase.GET_ROWS_COUNT();
                if (dbase.dax().Tables["tw__Towar"].Rows[0]["tw_Rodzaj"].ToString() == "2")
                {
                    found = 1;
                }
            }
            return found;
        }

        public bool user_IdExist()
        {
            int kh_id = 0;
            bool result = false;
            try
            {
                // A missing customer, a non-numeric value or any other failure counts as id 0, so
                // the method returns false.
                kh_id = int.Parse(dbase.SO("kh_Id", "kh__Kontrahent", "kh_Id=" + userId_from_subiekt + "").ToString());
            }
            catch
            {
                kh_id = 0;
            }

            if (kh_id == 0)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Gives the next document number for this store and type within the current year. The year
        /// is matched as text inside dok_DataWyst, and the query is sorted descending so that the
        /// highest dok_Nr comes first. With no row it returns 1; otherwise it returns the highest
        /// number + 1.
        /// </summary>
        private int dok_nr_Auto(int mag, int doktyp)
        {
            DateTime time = DateTime.Now;
            string numerdokumentu = dbase.SO("dok_Nr", "dok__Dokument", "dok_MagId=" + mag + " and dok_Typ=" + doktyp + " and dok_DataWyst like '%" + time.Year.ToString() + "%' order by dok_Nr desc");
            if (dbase.GET_ROWS_COUNT() == 0)
            {
                return 1;
            }
            else
            {
                return checked(int.Parse(numerdokumentu.ToString()) + 1);
            }
        }

        /// <summary>
        /// Builds the next cash-document number: the highest nzf_Numer of the current year + 1, or
        /// 1 if the lookup fails or finds nothing. Suffixes enabled in the type-17 nr_Parametr row
        /// are then added. Example: last number 41 with np_NrRoz and np_NrMiesiac on in month 3
        /// gives "42/ROZ/3". The bare number is also kept in numer_dok_kasowego.
        /// </summary>
        public string DTCC_KASOWE()
        {
            DateTime time = DateTime.Now;
            int numerki = 0;
            try
            {
                numerki = checked(1 + int.Parse(dbase.SO("nzf_Numer", "nz__Finanse", "nzf_Numer>0 and nzf_Data like '%" + time.Year.ToString() + "%' order by nzf_Numer desc").ToString()));
            }
            catch
            {
                numerki = 1;
            }
            string roz_dti = dbase.SO("ks_Symbol", "dks_Kasa", "ks_Id='" + KASA_GLOWNA + "'");
            string dokument = numerki.ToString();

            dbase.SA("nr_Parametr", "np_Typ='17'");
            // Assumes a type-17 parameter row exists, since Rows[0] throws otherwise.
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrRoz"].ToString() == "True")
            {
                dokument += "/ROZ";
            }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrSymbolRej"].ToString() == "True")
            {
                dokument += "/" + roz_dti;
            }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrMiesiac"].ToString() == "True")
            {
                dokument += "/" + DateTime.Now.Month.ToString();
            }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrRok"].ToString() == "True")
            {
                dokument += "/" + DateTime.Now.ToString("yyyy");
            }
            numer_dok_kasowego = numerki;
            return dokument;
        }

        //niezwykle przydatna funkcja tworzaca nr dok na podstawie ustawien z nr_Parametrow
        private string DTCC(int dtc, int numer_dok)
        {
            string opis_dok = dbase.SO("mag_Symbol", "sl_magazyn", "mag_Id='" + WM + "'");
            string roz_dti = null;

            //ROZ/SYM/1/2077
            dbase.SA("nr_Parametr", "np_Typ='" + dtc + "'");
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrRoz"].ToString() == "True")
            {
                roz_dti += "/ROZ";
            }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrSymbolRej"].ToString() == "True")
            {
                roz_dti += "/" + opis_dok;
            }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrMiesiac"].ToString() == "True")
            {
                roz_dti += "/" + DateTime.Now.Month.ToString();
            }
            if (dbase.dax().Tables["nr_Parametr"].Rows[0]["np_NrRok"].ToString() == "True")
            {
                roz_dti += "/" + DateTime.Now.ToString("yyyy");
            }

            string dti = null;

            switch (dtc)
            {
                case 10: dti = "PZ " + numer_dok + "" + roz_dti; break;
                case 16: dti = "ZK " + numer_dok + "" + roz_dti; break;
                case 11: dti = "WZ " + numer_dok + "" + roz_dti; break;
                case 17: dti = "KP " + numer_dok + "" + roz_dti; break;
            }

            return dti;
        }

        /// <summary>
        /// Maps codes 0–3 to fixed category texts; any other code returns null.
        /// </summary>
        private string GETNAZWA(int swit)
        {
            string xx = null;
            switch (swit)
            {
                case 0: xx = "Zamówienie - ELRELOR"; break;
                case 1: xx = "Zamówienie ze sklepu www"; break;
                case 2: xx = "WZ - ELRELOR"; break;
                case 3: xx = "Wydanie magazynowe wystawiane przez sklep www"; break;
            }
            return xx;
        }

        //tworzenie nowej kategorii jesli nie istnieje
        private int NOWA_KAT(int nazwa)
        {
            int result = 0;
            string nowa_kat = dbase.SO("kat_Id", "sl_kategoria", "kat_Nazwa='" + GETNAZWA(nazwa) + "'");
            if (dbase.GET_ROWS_COUNT() == 0)
            {
                int kat = NID("sl_Kategoria");
                string npole = "kat_Id,kat_Nazwa,kat_Typ,kat_Podtytul";
                string nvalue = "" + kat + ",'" + GETNAZWA(nazwa) + "',2,'" + GETNAZWA(checked(nazwa + 1)) + "'";
                dbase.insert("sl_kategoria", npole, nvalue);
                NID_UPDATE("sl_Kategoria");
                result = kat;
            }
            else
            {
                result = int.Parse(nowa_kat.ToString());
            }
            return result;
        }

        public string GET_PARAM(int typ_dok, int podtyp_dok, string what)
        {
            log("Pobieramy parametr dla typu:" + typ_dok + " i podtypu:" + podtyp_dok);
            string dok_kat = dbase.SO(what, "dok_Parametr", "dkp_Typ='" + typ_dok + "' and dkp_Podtyp='" + podtyp_dok + "'");
            if (dok_kat == "")
            {
                // A missing parameter is replaced by the id of category code 0, creating that
                // category if needed.
                return NOWA_KAT(0).ToString(); //nowy obiekt
            }
            return dok_kat;
        }

        public int OdbiorcaId2OdbiorcaAdreshId()
        {
            string nzf_IdAdresu2 = null;
            // Takes the address of type 1 for the object, then its newest history row (highest
            // adrh_Id). Both ids are stored in the nzf_ fields, and the history id is also
            // returned. Parsing throws if either lookup finds nothing.
            nzf_IdAdresu2 = dbase.SO("adr_Id", "adr__Ewid", "adr_IdObiektu='" + OdbiorcaId2OdbiorcaAdreshId_ID + "' and adr_TypAdresu=1");
            string nzf_IdHistoriiAdresu2 = dbase.SO("adrh_Id", "adr_Historia", "adrh_IdAdresu='" + nzf_IdAdresu2 + "' order by adrh_Id desc");
            nzf_IdAdresu = int.Parse(nzf_IdAdresu2.ToString());
            nzf_IdHistoriiAdresu = int.Parse(nzf_IdHistoriiAdresu2.ToString());
            return int.Parse(nzf_IdHistoriiAdresu2.ToString());
        }

        /// <summary>
        /// Average cost of the remaining stock, weighted by mr_Pozostalo. Example: rows (2 left at
        /// 10) and (3 left at 20) give (20 + 60) / 5 = 16. It returns 0 when no rows match.
        /// </summary>
        public double SREDNIA_WAZONA(int mr_TowId)
        {
            double mr_Pozostalo = 0;
            double mr_Cena = 0;
            double mr_ilosc = 0;
            double SUMA = 0;
            double SUMA2 = 0;
            double srednia = 0;

            log("Srednia wazona dla "+mr_TowId);
            dbase.SA("dok_MagRuch", "mr_TowId=" + mr_TowId + " and mr_Pozostalo>0 and mr_MagId IS NOT NULL");
            int mr_MagRuch_NumberRow = dbase.GET_ROWS_COUNT();
            if (mr_MagRuch_NumberRow > 0)
            {
                for (int i = 0; i < mr_MagRuch_NumberRow; i++)
                {
                    mr_Pozostalo = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_Pozostalo"].ToString());
                    mr_Cena = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_Cena"].ToString());
                    mr_ilosc = double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_ilosc"].ToString());

                    SUMA = SUMA + (mr_Cena * mr_Pozostalo);
                    SUMA2 = SUMA2 + mr_Pozostalo;
                }
                srednia = SUMA / SUMA2;
            }
            else
            {
                srednia = 0;
            }
            return srednia;
        }

        /// <summary>
        /// Builds an SQL expression rather than a number. The comma-to-dot replace handles a double
        /// that is printed with a comma decimal separator, and the result is rounded to 2 places
        /// and cast to MONEY. For example, "12,345" becomes 12.35.
        /// </summary>
        private string CAST(double val)
        {
            return "CAST(ROUND(replace('" + val + "', ',', '.'),2) AS MONEY )";
        }

        public int WY_CHECK(int sw)
        {
            SEND X = new SEND();
            X.SEND_AND_LOAD("CHECK_" + sw, "");
            // The reply to CHECK_<sw> has to be an integer; other text makes int.Parse throw.
            return int.Parse(X.Response().ToString());
        }

        private string data()
        {
            // Versions 1.18 through 1.36 get yyyyMMdd; 1.36 breaks out to the final return, which
            // also gives yyyyMMdd. Any other value, including null, uses the default yyyy-MM-dd.
            switch (INI_wersja_subiekta)
            {
                default:
                    return DateTime.Now.ToString("yyyy-MM-dd");
                case "1.28":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.27":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.26":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.25":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.24":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.23":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.22":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.21":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.20":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.19":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.18":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.29":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.30":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.31":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.32":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.33":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.34":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.35":
                    return DateTime.Now.ToString("yyyyMMdd");
                case "1.36":
                    break;
            }
            return DateTime.Now.ToString("yyyyMMdd");
        }
    }
}
