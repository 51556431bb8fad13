/*
 * Builds an order document from a pipe-separated order string and creates inter-warehouse move
 * documents through the InsERT GT objects. ZA_netto checks every product id first, then adds net,
 * tax and stock values into shared fields and into per-VAT-id arrays sized by array_resize. It
 * then writes the document and one position per item, reports each position to the server, and
 * ends with CALCULATE_VAT and NID_UPDATE, or with CONTROLL when dbase counted failures.
 * MM_MoveSubiekt opens a session from setup values and saves one move of the listed items between
 * the warehouse pair picked by type; MMAllowMove decides from stock levels whether such a move is
 * needed.
 */
using InsERT;
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LanveRen
{
    public partial class ZAMOWIENIE
    {
    /// <summary>
    /// Converts both values with Convert.ToInt32 and compares the results, so VatArray sorts in
    /// ascending numeric order and its last element is the largest VAT id. A value that cannot
    /// convert makes Convert.ToInt32 throw.
    /// </summary>
    public class CustomComparer : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            return _comparer.Compare(Convert.ToInt32(x), Convert.ToInt32(y));
        }
        private System.Collections.Comparer _comparer = new System.Collections.Comparer(System.Globalization.CultureInfo.CurrentCulture);
    }

        
	
        #region Nowe zamowienie
        /// <summary>
        /// Runs two passes over the same items: the first only adds up totals and the second writes
        /// the document and its positions. Nothing is written unless every product id passed the
        /// check.
        /// </summary>
        public void ZA_netto(string inh)
        {
      
      try
            {
                main_inh = inh;

                int success = 0;
      log("PA odczyt zamowienia");

	    int non_exists_flag = 0;
	    int itemid;
	    double qty;
	    double price;
	    int vat_id;
	    double popust;
	    double wartosc_popustu=0.0;
           
	        // These totals are fields, so they are reset here before the first pass adds to them.
	        dok_WartUsNetto = 0.0;
		dok_WartUsBrutto = 0.0;
		dok_WartTwNetto = 0.0;
		dok_WartTwBrutto = 0.0;
		podatek_towarow = 0.0;
		podatek_uslug = 0.0;
		dok_WartMag_towarow = 0.0;
		dok_WartMag_uslug = 0.0;        

            // Element 0 is the item count N, followed by six blocks of N values: ids, quantities,
            // prices, a data value echoed in ORDER_UPDATE, discount percents and comments. Item
            // i's value in block k sits at i + 1 + N * k. Example with N = 2 and
            // "2|10|11|1|3|5|2|x|y|0|10|c1|c2": item 1 has id 11, quantity 3, price 2, data y,
            // discount 10 and comment c2.
            string[] ProductINH = inh.Split('|');

            int NumberOfProducts = int.Parse(ProductINH[0]);

            double WartoscNetto;

            log("ZA sprawdzam obecnosc identyfikatora produktu czy jest taki w subiekcie ID:" + ProductINH[1].ToString());
            // Every id is checked before anything is written. Each id for which PA_IDitems_Check
            // returns 0 is counted and kept in non_exists, and a single miss sends the whole order
            // to the error branch below.
            for (int i = 0; i <= NumberOfProducts - 1; i++)
            {
                if (PA_IDitems_Check(int.Parse(ProductINH[i + 1].ToString())) == 0)
                {
                    non_exists_flag = non_exists_flag + 1;
                    non_exists.Add(ProductINH[i + 1].ToString());
                }
            }
            log("ZA identyfikator produktu istnieje ID:" + ProductINH[1].ToString());
            //Sytuacja wszyscy w subiekcie są 
            if (non_exists_flag == 0)
            {
                log("ZA Proces dodawania zamowienia");
                //optymalizujemy licze kazdego typu

                ArrayList VatArray = new ArrayList();
                // Collects each item's VAT id, sorts the ids and resizes the arrays to the largest
                // id plus one, so every vat_id is a valid index; ids 3, 1 and 5 give length 6.
                // With no items, VatArray[-1] throws, the empty catch absorbs it and the arrays
                // keep their length.
                try
                {
                    for (int t = 0; t < NumberOfProducts; t++)
                    {
                        itemid = int.Parse(ProductINH[t + 1].ToString());
                        vat_id = ITEM2VATID(itemid);
                        VatArray.Add(vat_id);
                    }

                    VatArray.Sort(new CustomComparer());
                   
                    int max_vat_item_ID = int.Parse(VatArray[VatArray.Count - 1].ToString());
                    array_resize(max_vat_item_ID + 1);

                }
                catch
                {
                }


                for (int i = 0; i < NumberOfProducts; i++)
                {
                    itemid = int.Parse(ProductINH[i + 1].ToString());
                        #region towar
                        // Kinds 1 and 8 add to the goods totals and kind 2 adds to the service
                        // totals. An item of any other kind adds to neither, but still gets a
                        // position in the second pass.
                        if (tw_Rodzaj(itemid) == 1 || tw_Rodzaj(itemid) == 8) //TOWAR, WYDATEK
                        {

                            qty = double.Parse(ProductINH[(i + 1) + NumberOfProducts].ToString());
                            price = double.Parse(ProductINH[(i + 1) + NumberOfProducts * 2].ToString());
                            vat_id = ITEM2VATID(itemid);
                            popust = double.Parse(ProductINH[(i + 1) + NumberOfProducts * 4].ToString());

                            #region popust tnetto obliczenie
                            if (popust > 0)
                            {
                                // The discount is a percent of quantity times price, and the
                                // result of idVATtoVAT is used as a percent rate. Example:
                                // quantity 2, price 50, discount 10 and rate 23 give a discount of
                                // 10, net 90, tax 20.7 and gross 110.7.
                                wartosc_popustu = popust / 100 * (qty * price);
                                WartoscNetto = ((qty * price) - wartosc_popustu);
                            }
                            else
                            {
                                WartoscNetto = qty * price;
                            }
                            #endregion
                            dok_WartTwNetto = dok_WartTwNetto + WartoscNetto;
                            podatek_towarow = podatek_towarow + WartoscNetto * idVATtoVAT(vat_id) / 100;
                            dok_WartMag_towarow = dok_WartMag_towarow + DOK_POZ(qty, itemid); //update wartosci magazynowych

                            #region wyliczanie wartosci
                            if (popust > 0)
                            {
                                // For each VAT id, the net added equals WartoscNetto, and the
                                // gross is that net plus its tax, the same amounts that went into
                                // the goods totals.
                                tablica_netto_towarow[vat_id] = tablica_netto_towarow[vat_id] + ((qty * price) - wartosc_popustu);
                                tablica_vat_towarow[vat_id] = tablica_vat_towarow[vat_id] + (WartoscNetto * idVATtoVAT(vat_id) / 100);
                                tablica_brutto_towarow[vat_id] = tablica_brutto_towarow[vat_id] + (((qty * price) - wartosc_popustu) + (WartoscNetto * idVATtoVAT(vat_id) / 100));

                            }
                            else
                            {
                                tablica_netto_towarow[vat_id] = tablica_netto_towarow[vat_id] + (qty * price);
                                tablica_vat_towarow[vat_id] = tablica_vat_towarow[vat_id] + (WartoscNetto * idVATtoVAT(vat_id) / 100);
                                tablica_brutto_towarow[vat_id] = tablica_brutto_towarow[vat_id] + ((qty * price) + (WartoscNetto * idVATtoVAT(vat_id) / 100));
                            }
                            #endregion
                        }
                        #endregion
                        #region usluga
                        // Services use the same arithmetic as goods but add to their own fields
                        // and arrays, so the two gross totals are formed separately.
                        if (tw_Rodzaj(itemid) == 2) //USLUGA
                        {
                            qty = double.Parse(ProductINH[(i + 1) + NumberOfProducts].ToString());
                            price = double.Parse(ProductINH[(i + 1) + NumberOfProducts * 2].ToString());
                            vat_id = ITEM2VATID(itemid);
                            popust = double.Parse(ProductINH[(i + 1) + NumberOfProducts * 4].ToString());

                            #region popust tnetto obliczenie
                            if (popust > 0)
                            {
                                wartosc_popustu = popust / 100 * (qty * price);
                                WartoscNetto = ((qty * price) - wartosc_popustu);
                            }
                            else
                            {
                                WartoscNetto = qty * price;
                            }
                            #endregion

                            dok_WartUsNetto = dok_WartUsNetto + WartoscNetto;
                            podatek_uslug = podatek_uslug + WartoscNetto * idVATtoVAT(vat_id) / 100;
                            dok_WartMag_uslug = dok_WartMag_uslug + DOK_POZ(qty, itemid);

                            #region wyliczanie wartosci
                            if (popust > 0)
                            {
                                tablica_netto_uslug[vat_id] = tablica_netto_uslug[vat_id] + ((qty * price) - wartosc_popustu);
                                tablica_vat_uslug[vat_id] = tablica_vat_uslug[vat_id] + (WartoscNetto * idVATtoVAT(vat_id) / 100);
                                tablica_brutto_uslug[vat_id] = tablica_brutto_uslug[vat_id] + (((qty * price) - wartosc_popustu) + (WartoscNetto * idVATtoVAT(vat_id) / 100));

                            }
                            else
                            {
                                tablica_netto_uslug[vat_id] = tablica_netto_uslug[vat_id] + (qty * price);
                                tablica_vat_uslug[vat_id] = tablica_vat_uslug[vat_id] + (WartoscNetto * idVATtoVAT(vat_id) / 100);
                                tablica_brutto_uslug[vat_id] = tablica_brutto_uslug[vat_id] + ((qty * price) + (WartoscNetto * idVATtoVAT(vat_id) / 100));
                            }
                            #endregion

                        }
                        #endregion
                    }

               
                // Gross for each kind is its net plus its summed tax, and PA_podatek_calosciowy is
                // the tax of both kinds together.
                PA_podatek_calosciowy = podatek_towarow + podatek_uslug;
                dok_WartTwBrutto = dok_WartTwNetto + podatek_towarow;
                dok_WartUsBrutto = dok_WartUsNetto + podatek_uslug;

                //WSTAWIENIE DOK_DOKUMENT

                bool Proces_flag = true;
                        if (Proces_flag == true)
                        {
                            log("ZA - DOK_DOKUMENT_ZAMOWIENIE");
                            // DOK_DOKUMENT_16 returns the id of the new document, which every
                            // position, each ORDER_UPDATE and the final CALCULATE_VAT refer to.
                            int dok_docid = DOK_DOKUMENT_16();
                            string add_option_info = null;
                            // Second pass: each item's fields are parsed again from the same
                            // blocks used in the first pass.
                            for (int i = 0; i < NumberOfProducts; i++)
                            {
                                int itm_id = int.Parse(ProductINH[i + 1].ToString());
                                double qty1 = double.Parse(ProductINH[(i + 1) + NumberOfProducts].ToString());
                                double price1 = double.Parse(ProductINH[(i + 1) + NumberOfProducts * 2].ToString());
                                int VATID = ITEM2VATID(itm_id);

                                // The discount percentage from the fifth block, the same value as
                                // popust above.
                                double popust1 = double.Parse(ProductINH[(i + 1) + NumberOfProducts * 4].ToString());

                                // The comment is stored in the ob_comment field just before
                                // DOK_POZYCJA is called for this item.
                                ob_comment = ProductINH[(i + 1) + NumberOfProducts * 5].ToString();

                                log("ZA - DOK_POZYCJA_PARAGON");
                                // DOK_POZYCJA gets the item's index in the order along with its
                                // id, quantity, price, VAT id and discount, and returns the
                                // position id that is sent in ORDER_UPDATE.
                                int dok_id_poz = DOK_POZYCJA(i, dok_docid, itm_id, qty1, price1, VATID, popust1);

                                if (tw_Rodzaj(itm_id) == 1 || tw_Rodzaj(itm_id) == 8) //TOWAR, WYDATEK
                                {
                                    log("ZA - TW_STAN_MINUS");
                                    // Only the goods and expense kinds call TW_STAN_PLUS with the
                                    // ordered quantity; services and other kinds change no stock
                                    // here.
                                    TW_STAN_PLUS(itm_id, qty1);
                                    log("ZA - Kontrola zarezerwowanych ilości");
                                }

                                if (tw_Rodzaj(itm_id) == 2) //USLUGA
                                {
                                }

                                // dok_pozID is cleared at the end of each item, so each round
                                // appends only the ids gathered for the current position, each
                                // followed by a pipe.
                                for (int t = 0; t < dok_pozID.Count; t++)
                                {
                                    add_option_info = add_option_info + dok_pozID[t] + "|";
                                }

                                #region PROGRESS BAR INFO
                                 // An update is sent for each position only while dbase has
                                 // counted no failures. success is still 0 here, so once a failure
                                 // is counted, the remaining positions send no update.
                                 if (success == 0 && dbase.GET_FAILURES() == 0)
                                {
                                    SEND send = new SEND();
                                    string update_inh = "<data>" + ProductINH[(i + 1) + NumberOfProducts * 3].ToString() + "</data>" + "<dok_dokumentID>" + dok_docid + "</dok_dokumentID>" + "<dok_poz>" + dok_id_poz + "</dok_poz>";
                                    update_inh = update_inh+"<tran_name>"+TRAN_NAME+"</tran_name>";
                                    send.SEND_AND_LOAD("ORDER_UPDATE", update_inh);
                                    
                                }
                                #endregion
                                log("ZA - get_order_update");

                                dok_pozID.Clear();
                            }
                            
                            CALCULATE_VAT(dok_docid);

                            NID_UPDATE("dok__Dokument");
                        }
			//skoro nie wystapiły problemy to informujemy
			if (dbase.GET_FAILURES() > 0)
				CONTROLL();
			else 
			{
				MainForm.TheMainForm.show_baloon("zamowienie_ok",
					"Sprawdź program Subiekt - pojawiło się nowe zamówienie od klienta");

                        // Blocks the calling thread for 10 seconds after the success balloon.
                        System.Threading.Thread.Sleep(10000);
			}
		}
            else
                {

                    // The missing ids are joined with a trailing pipe, so 7 and 9 give 7|9|, and
                    // sent under ERROR_PRODUCT_GET_NAME and then under ERROR_PRODUCT. The first
                    // reply is split on pipes, and each non-empty part becomes a line starting
                    // with a dash; A|B| becomes -A and -B on separate lines in the balloon.
                    SEND send = new SEND();
                    string notproduct = null;
                    string notproduct_code = null;
                    for (int i = 0; i < non_exists.Count; i++)
                    {
                        notproduct = notproduct + non_exists[i] + "|";
                    }

                    send.SEND_AND_LOAD("ERROR_PRODUCT_GET_NAME", "<towar>" + notproduct + "</towar>");
                    string[] separator = send.Response().Split('|');
                    for (int i = 0; i < separator.Length; i++)
                    {
                        if (separator[i].Length > 0)
                        {
                            notproduct_code = notproduct_code + "-" + separator[i] + "\n";
                        }
                    }
                    

                    send.SEND_AND_LOAD("ERROR_PRODUCT", "<towar>" + notproduct + "</towar>");

                    MainForm.TheMainForm.baloon_flag = "ERROR";
                    MainForm.TheMainForm.show_baloon("zamowienie_error",
                     "Wystąpił błąd przy wystawianiu zamówienia. W sklepie jest towar którego nie ma w Subiekcie.\n" +
                     "Sprawdź czy pracujesz na prawidłowym podmiocie\n" +
                     "Brakujące towary lub usługi :\n"+notproduct_code);
                }
            }
        
      catch (Exception ex)
            {
                SEND send = new SEND();
                // Every exception, parse errors included, ends here. It is sent to the server
                // base64-encoded and not rethrown, and what was written is rolled back.
                send.SEND_AND_LOAD("ERROR_REPORT", "<report>" +convert.base64Encode(ex.ToString()) + "</report>");
                CONTROLL();
            }
        }
		#endregion

        /// <summary>
        /// ZA_netto appends to non_exists and never clears it, so ids from a rejected order stay
        /// there until this runs.
        /// </summary>
        public void release_memory()
	{
		updated.Clear();
		inserted.Clear();
		zestawienie_A_num.Clear();
		zestawienie_baza.Clear();
		zestawienie_result.Clear();
		zestawienie_B_num.Clear();
		zestawienie_num.Clear();
		removed_control.Clear();
		updated_control.Clear();
		control.Clear();
            dok_pozID.Clear();
        non_exists.Clear();
	}
	/// <summary>
	/// All nine arrays get the same length. Array.Resize keeps existing values up to the new length
	/// and fills new slots with 0, so a larger size keeps earlier sums and a smaller one drops the
	/// tail.
	/// </summary>
	public void array_resize(int size)
	{
                Array.Resize(ref tablica_netto_towarow, size);
                Array.Resize(ref tablica_vat_towarow, size);
                Array.Resize(ref tablica_brutto_towarow, size);
                Array.Resize(ref tablica_netto_uslug, size);
                Array.Resize(ref tablica_vat_uslug, size);
                Array.Resize(ref tablica_brutto_uslug, size);
                 Array.Resize(ref tablica_netto, size);
                Array.Resize(ref tablica_vat, size);
                Array.Resize(ref tablica_brutto, size);
	}
        #region Jednostka miary pobierania
        /// <summary>
        /// Returns the item's tw_JednMiary, or szt. when SO gives null for it.
        /// </summary>
        private string JednostkaMiary(int itemId)
        {
            string jednostkaMiary = null;
            string value = dbase.SO("tw_JednMiary", "tw__Towar", "tw_Id=" + itemId);
            if (value != null)
                jednostkaMiary = value;
            else
                jednostkaMiary = "szt.";
            return jednostkaMiary;
        }
        #endregion


        #region Przesuniecia Midzymagazynowe
        /// <summary>
        /// Type 0 moves between the mm1_a and mm2_a warehouses with the note wysyłka; any other
        /// type uses the b pair and odbiór osobisty. Each MoveArray entry is itemId|quantity, with
        /// both parts parsed as int, so 15|3 adds item 15 with IloscJm 3.
        /// </summary>
        public void MM_MoveSubiekt(ArrayList MoveArray,int type)
        {
            GT GT = new GTClass();

            Subiekt Subiekt;

            int IDMagazynuNadawczego = 0;

            int IDMagazynuOdbierajacego = 0;

            string dostawa = null;

            if (type == 0)
                {
                IDMagazynuNadawczego = int.Parse(SYSTEM.LoadIni("setup","mm1_a_magazyn"));
                IDMagazynuOdbierajacego = int.Parse(SYSTEM.LoadIni("setup", "mm2_a_magazyn"));
                dostawa = " wysyłka";

            }
                else
                {
                IDMagazynuNadawczego = int.Parse(SYSTEM.LoadIni("setup", "mm1_b_magazyn"));
                IDMagazynuOdbierajacego = int.Parse(SYSTEM.LoadIni("setup", "mm2_b_magazyn"));
                dostawa = " odbiór osobisty";
                }


            string mssql_server = SYSTEM.LoadIni("setup", "subiekt_server");
            string mssql_user = SYSTEM.LoadIni("setup", "subiekt_user");
            string mssql_pass = SYSTEM.LoadIni("setup", "subiekt_pass");
            string subiekt_name = SYSTEM.LoadIni("setup", "subiekt_baza");


            string ini_op_login = SYSTEM.LoadIni("setup", "US_NAZWISKO");
            int ini_op_id = int.Parse(SYSTEM.LoadIni("setup", "US"));
            string ini_op_password = SYSTEM.LoadIni("setup", "US_PASS");

            string ini_data_wystawienia_login = "";
            string ini_data_wystawienia_pass="";

            // The session is configured from values read straight from the setup section. This
            // setup, Uruchom and the int.Parse calls above all run outside the try below, so their
            // exceptions reach the caller.
            GT.Produkt = InsERT.ProduktEnum.gtaProduktSubiekt;
            GT.Serwer = SYSTEM.LoadIni("setup", "subiekt_server"); 
            GT.Autentykacja = InsERT.AutentykacjaEnum.gtaAutentykacjaMieszana;
            GT.Uzytkownik = SYSTEM.LoadIni("setup", "subiekt_user"); 
            GT.UzytkownikHaslo = SYSTEM.LoadIni("setup", "subiekt_pass");
            GT.Baza = SYSTEM.LoadIni("setup", "subiekt_baza"); 
            GT.Operator = SYSTEM.LoadIni("setup", "US_NAZWISKO"); 
            GT.OperatorHaslo = SYSTEM.LoadIni("setup", "US_PASS"); 
            // Uruchom's result is cast to Subiekt, and its window is hidden before the document is
            // built.
            Subiekt = (Subiekt)GT.Uruchom(0, 0);
            Subiekt.Okno.Widoczne = false;
            

            
                // Failures while building or saving the document are written with save_error_log
                // and followed by report; they are not rethrown.
                try
                {
            //ALL OK MAKE MM

          
            SuDokument SuDokument = Subiekt.SuDokumentyManager.DodajMM();
                    SuDokument.DataMagazynowa = DateTime.Now.Date;
                    SuDokument.DataOtrzymania = DateTime.Now.Date;
                    SuDokument.DataWystawienia = DateTime.Now.Date;
                    SuDokument.MiejsceWystawienia = SYSTEM.LoadIni("setup","miejsce_wystawienia");
                    SuDokument.Uwagi = "Przesunięcie LanveRen: "+dostawa;
                    SuDokument.MagazynNadawczyId=IDMagazynuNadawczego;
                    SuDokument.MagazynOdbiorczyId=IDMagazynuOdbierajacego;
                for (int i = 0; i < MoveArray.Count; i++)
		        {
                       string[] separator = MoveArray[i].ToString().Split('|');
                       SuPozycja SuPozycja = (SuPozycja)SuDokument.Pozycje.Dodaj(int.Parse(separator[0]));
                       SuPozycja.IloscJm = int.Parse(separator[1]);
                }
                // The document is saved before anything is sent. An exception in the report block
                // below is swallowed by that block's own empty catch and does not reach the outer
                // one.
                SuDokument.Zapisz();
                try
                {
	                    string num = MoveArray.Count.ToString();

                    // Warehouse names are looked up in sl_Magazyn by id, only to build the
                    // itemDesc text.
                    string magazyn1_nazwa = dbase.SO("mag_Nazwa", "sl_Magazyn", "mag_Id=" + IDMagazynuNadawczego);
                    string magazyn2_nazwa = dbase.SO("mag_Nazwa", "sl_Magazyn", "mag_Id=" + IDMagazynuOdbierajacego);

                    string fvname = "Przesunięcie z magazynu : " + magazyn1_nazwa + " na magazyn " + magazyn2_nazwa;

                    // The report carries transaction_rand, the entry count, the note, the
                    // description and userId, then one itemId0, itemId1 and so on tag per entry,
                    // each holding the raw id|quantity string.
                    string PA_INH = "<rand>" + transaction_rand.ToString() +
                        "</rand><num>" + num +
                        "</num><itemName>" + SuDokument.Uwagi +
                        "</itemName><itemDesc>" + fvname +
                        "</itemDesc><userid>" + userId.ToString() + "</userid>";

                    for (int f = 0; f < MoveArray.Count; f++)
                    {
                        PA_INH = PA_INH + "<itemId" + f + ">" + MoveArray[f].ToString() + "</itemId" + f + ">";
                    }




                    SEND send = new SEND();
                    send.SEND_AND_LOAD("InsertDocument", PA_INH);
                }
                catch (Exception ex3) { }
                }
                catch (Exception ex2)
                {
                    LOG log = new LOG();
                    log.save_error_log(ex2.ToString());
                    log.report();
                }
        }
        /// <summary>
        /// Static settings are shared by every ZAMOWIENIE instance; only their starting values
        /// appear here, such as the default order title and INI_PRICE_TYPE 1.
        /// </summary>
        static bool INI_tytul_zamowienia_bool = false;
        static string INI_tytul_wz = null;
        static string INI_wersja_subiekta = null;
        static string INI_tytul_zamowienia = "Zamówienie od klienta";
        static string INI_miejsce_wystawienia = null;
        static string US_NAZWISKO = null;
        static int KASA_GLOWNA = 0;
        static int WM = 0;
        static int US = 0;
        static int INI_PRICE_TYPE = 1;
        public static bool OrderLeaveRoz = false;
        static bool mm_move_a = false;
        static bool mm_move_b = false;
        #endregion

	#region MM ALLOW
	/// <summary>
	/// Returns true only when the source warehouse holds at least ProductQty and the target holds
	/// less than ProductQty. Example for quantity 3: source 5 and target 1 give true, source 5 and
	/// target 4 give false, source 2 gives false, and source 0 gives false without reading the
	/// target.
	/// </summary>
	private bool MMAllowMove(int itemId, int ProductQty, int type)
	{
            bool allow = false;

            int MM1_magazyn=0;
            int MM2_magazyn = 0 ;

            double magazyn1_stan=0;
            double magazyn2_stan=0;


            // Uses its own new DBASE rather than the dbase member used by ZA_netto.
            DBASE dbase = new DBASE();

            // Types other than 0 and 1 leave both warehouse ids at 0.
            switch (type)
            {
                case 0:
                    MM1_magazyn = int.Parse(SYSTEM.LoadIni("setup","mm1_a_magazyn"));
                    MM2_magazyn = int.Parse(SYSTEM.LoadIni("setup", "mm2_a_magazyn"));
                    break;

                case 1:
                    MM1_magazyn = int.Parse(SYSTEM.LoadIni("setup","mm1_b_magazyn"));
                    MM2_magazyn = int.Parse(SYSTEM.LoadIni("setup", "mm2_b_magazyn"));
                    break;

            }
            //CZY TOWAR JEST NA STANIE NA DANYM MAGAZYNIE
            this.log("MMAllowMove - Sprawdzanie czy towar z przesuwanego magazynu jest dostepny na stanie");
            // The stock text from SO goes through double.Parse, so a null or non-numeric value
            // throws out of this method.
            magazyn1_stan =double.Parse(dbase.SO("st_Stan","tw_Stan","st_Towid=" + itemId + " and st_MagId=" + MM1_magazyn + ""));


            this.log("MMAllowMove - liczba na magazynie: " + magazyn1_stan +", itemId: "+itemId+",st_MagId: "+MM1_magazyn+"");
            if (magazyn1_stan > 0)
            {
                //blokada jezeli nie ma wystarczajaco przedmiotow na stanie
                if (magazyn1_stan >= ProductQty)
                {
                    this.log("MMAllowMove - Liczba towarow na stanie wieksza lub rowna zakupionej, sprawdzanie czy jest potrzebne przesunięcie");
                magazyn2_stan = double.Parse(dbase.SO("st_Stan", "tw_Stan", "st_Towid=" + itemId+ " and st_MagId=" + MM2_magazyn + ""));

                //nie ma towaru na docelowym magazynie , przesuwamy
                if (magazyn2_stan >= ProductQty)
                    allow = false;
                else
                    allow = true;

                }
                //gdy wartosc na magazynie 1 jest niewystarczajaca nie mozna zrobic przesunięcia
                else if (magazyn1_stan < ProductQty)
                    {
                    this.log("MMAllowMove - Liczba towarow na stanie mniejsza od liczby zakupionej, zablokuj przesuniecie");
                    allow = false;
                }

                }

            return allow;
        }
	#endregion

    }
}
