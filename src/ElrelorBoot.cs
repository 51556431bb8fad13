 /*
  * Turns a pipe-separated shop order into a sales receipt in the accounting database, and also
  * holds the helpers around that work: logging, error-report upload, a fade-in splash form and a
  * scanner that searches every table for a value. PARAGON.PA runs in two passes over the order.
  * The first pass sums net, tax and warehouse values per item kind and per VAT id. The second pass
  * writes the header records, then one position per item, updates stock and reports each position
  * back over SEND. LOG writes text files under _log and _error_log, and the other classes use it.
  * SKANER must run skan_schema before read_table, because read_table walks the table list that
  * skan_schema fills.
  */
 using System;
using System.Threading;
using System.Data;
using System.IO;
using System.Management;
using System.Text;
using System.Windows.Forms;

namespace LanveRen
{
    //-------------------------------------------------------------------------------
    #region PARAGON 
    public partial class PARAGON
    {
        /* USTAWIENIA */

        private static string INI_tytul_wz     = null, 
                              INI_wersja_subiekta    = null,
                              INI_tytul_paragonu      = null, 
                              INI_miejsce_wystawienia = null,
                              US_NAZWISKO             = null;
        /// <summary>
        /// Static settings fields. Every PARAGON instance shares them.
        /// </summary>
        private static int    KASA_GLOWNA      = 0,
                              WM               = 0,
                              US               = 0;

        /*-------------------------------------------*/
       
        /// <summary>
        /// Główne ciało procesu realizacji zamówienia
        /// </summary>
        /// <param name="inh"> tablica z dokumentem zamówienia</param>
        public void PA(string inh)
        {
            try
            {
                // Keeps the raw order string on the instance, so other members of PARAGON can read
                // it after this call.
                main_inh = inh;  
                // Nothing in this method raises this counter, so the send condition further down
                // depends only on the database failure count.
                int total_error = 0;

                int    st, ty, vat_id, itemid, test;
                double qty, price, popust, cena_netto_01;
                // Declared outside the item loops. It only matters when popust > 0, and that
                // branch always assigns it before use.
                double wartosc_popustu = 0;
                int non_exists_flag   = 0;

                log("PA odczyt paragonu");
  
                // These totals are instance fields, so they are zeroed here. Without this, a
                // second receipt on the same instance would add to the first one's sums.
                dok_WartUsNetto = 0;
                dok_WartUsBrutto = 0;
                dok_WartTwNetto = 0;
                dok_WartTwBrutto = 0;
                podatek_towarow = 0;
                podatek_uslug = 0;
                dok_WartMag_towarow = 0;
                dok_WartMag_uslug = 0;

                string id = inh;
                // Field layout for N = total_items: [0] is N, [1..N] are item ids, [N+1..2N]
                // quantities, [2N+1..3N] net unit prices, [3N+1..4N] a per-item value echoed back
                // in the ORDER_UPDATE message, and [4N+1..5N] percent discounts. For example, N=2
                // puts the ids at 1–2, quantities at 3–4, prices at 5–6, echo values at 7–8 and
                // discounts at 9–10.
                string[] id_items = id.Split('|');

                // A malformed count or item field throws here or in the loops below, and the outer
                // catch sends it to CONTROLL.
                int total_items = int.Parse(id_items[0]);

                log("PA sprawdzam obecnosc identyfikatora produktu czy jest taki w subiekcie ID:" + id_items[1]);
                // Counts the order items that PA_IDitems_Check reports as absent (result 0). A
                // single absent id stops the whole receipt before anything is written.
                for (st = 0; st <= total_items - 1; st++)
                {
                    if (PA_IDitems_Check(int.Parse(id_items[st + 1])) == 0)
                    {
                        non_exists_flag++;
                    }
                }
                // This message only names the first id, and it is logged whether or not the check
                // above found a missing item.
                log("PA identyfikator produktu istnieje ID:" + id_items[1]);
               
                if (non_exists_flag == 0)
                {

                    log("PA Proces dodawania paragonu");

                    // First pass, totals only. Kinds 1 and 8 count as goods and kind 2 as
                    // services. Any other kind adds nothing here but still gets a position in the
                    // second pass.
                    for (ty = 0; ty < total_items; ty++)
                    {
                        cena_netto_01 = 0;

                        itemid = int.Parse(id_items[ty + 1]);

                        /* TOWAR */
                        if(tw_Rodzaj(itemid) == 1 || tw_Rodzaj(itemid) == 8)
                        {
                            // The offsets follow the block layout described at the split: block 1
                            // holds quantity, block 2 price, block 4 discount.
                            qty = double.Parse(id_items[ty + (total_items * 1) + 1]); // ilosc
                            price = double.Parse(id_items[ty + (total_items * 2) + 1]); // ostatnia cena netto
                            vat_id = ITEM2VATID(itemid); // ID podatku VAT
                            // The discount is a percent of the line value. For example, qty=2,
                            // price=10 and popust=15 give wartosc_popustu=3 and cena_netto_01=17.
                            popust = double.Parse(id_items[ty + (total_items * 4) + 1]); // wartosc rabatu
                           
                            if (popust > 0)
                            {

                                wartosc_popustu = popust / 100 * (qty * price);
                                cena_netto_01 = (qty * price) - wartosc_popustu;
                            }
                            else
                            {
                                cena_netto_01 = (qty * price);
                            }

                            // Tax is per line: net line value times the rate from idVATtoVAT,
                            // divided by 100. For example, a net line of 17 at rate 23 adds 3.91
                            // to podatek_towarow.
                            dok_WartTwNetto = dok_WartTwNetto + cena_netto_01;
                            podatek_towarow += (cena_netto_01) * this.idVATtoVAT(vat_id) / 100;

                            // The warehouse value is accumulated separately from the sale value,
                            // because DOK_POZ(qty, itemid) prices the issued quantity by stock
                            // rather than by the shop price.
                            dok_WartMag_towarow += this.DOK_POZ(qty, itemid);

                            // Logs the running warehouse total after each goods line.
                            log("VAR this.dok_WartMag_towarow: " + dok_WartMag_towarow.ToString());

                            // Gross per bucket is the line's net value plus the same tax amount
                            // added to the VAT bucket. So the three arrays stay consistent, with
                            // gross = net + VAT for each vat_id.
                            if (popust > 0)
                            {
                                // These per-rate buckets are indexed by vat_id, so each id
                                // ITEM2VATID can return must be a valid index into all three
                                // arrays.
                                tablica_netto_towarow[vat_id] = tablica_netto_towarow[vat_id] + (((price * qty) - wartosc_popustu));
                                tablica_vat_towarow[vat_id] = tablica_vat_towarow[vat_id] + ((cena_netto_01) * this.idVATtoVAT(vat_id) / 100);
                                tablica_brutto_towarow[vat_id] = tablica_brutto_towarow[vat_id] + (((price * qty) - wartosc_popustu) + ((cena_netto_01) * this.idVATtoVAT(vat_id) / 100));
                            }
                            else
                            {
                                tablica_netto_towarow[vat_id] = tablica_netto_towarow[vat_id] + ((price * qty));
                                tablica_vat_towarow[vat_id] = tablica_vat_towarow[vat_id] + ((cena_netto_01) * this.idVATtoVAT(vat_id) / 100);
                                tablica_brutto_towarow[vat_id] = tablica_brutto_towarow[vat_id] + ((price * qty) + ((cena_netto_01) * this.idVATtoVAT(vat_id) / 100));
                            }							

                            // This is the stock level before anything is posted. It is compared
                            // after TW_STAN_MINUS to prove that exactly qty units left the stock.
                            this.itemId_avl_start[ty] = itemId2left(itemid);
                        }
                        
                        /* USLUGA */
                        if (tw_Rodzaj(itemid) == 2)
                        {
                            // Services use the same parsing and discount maths as goods, but feed
                            // the separate *_uslug totals and buckets.
                            qty = double.Parse(id_items[ty + (total_items * 1) + 1]); // ilosc
                            price = double.Parse(id_items[ty + (total_items * 2) + 1]); // ostatnia cena netto
                            vat_id = ITEM2VATID(itemid); // ID podatku VAT
                            popust = double.Parse(id_items[ty + (total_items * 4) + 1]); // wartosc rabatu

                            if (popust > 0)
                            {

                                wartosc_popustu = popust / 100 * (qty * price);
                                cena_netto_01 = (qty * price) - wartosc_popustu;
                            }
                            else
                            {
                                cena_netto_01 = (qty * price);
                            }


                            dok_WartUsNetto = dok_WartUsNetto + cena_netto_01;
                            podatek_uslug += (cena_netto_01) * this.idVATtoVAT(vat_id) / 100;

                            // Services also go through DOK_POZ, so their warehouse value is kept
                            // apart from goods in dok_WartMag_uslug.
                            dok_WartMag_uslug += this.DOK_POZ(qty, itemid);

                            // These buckets are indexed by vat_id just like the goods arrays, so
                            // the same index range applies.
                            if (popust > 0)
                            {
                                tablica_netto_uslug[vat_id] = tablica_netto_uslug[vat_id] + (((price * qty) - wartosc_popustu));
                                tablica_vat_uslug[vat_id] = tablica_vat_uslug[vat_id] + ((cena_netto_01) * this.idVATtoVAT(vat_id) / 100);
                                tablica_brutto_uslug[vat_id] = tablica_brutto_uslug[vat_id] + (((price * qty) - wartosc_popustu) + ((cena_netto_01) * this.idVATtoVAT(vat_id) / 100));
                            }
                            else
                            {
                                tablica_netto_uslug[vat_id] = tablica_netto_uslug[vat_id] + ((price * qty));
                                tablica_vat_uslug[vat_id] = tablica_vat_uslug[vat_id] + ((cena_netto_01) * this.idVATtoVAT(vat_id) / 100);
                                tablica_brutto_uslug[vat_id] = tablica_brutto_uslug[vat_id] + ((price * qty) + ((cena_netto_01) * this.idVATtoVAT(vat_id) / 100));
                            }							
                        }
                    }

                    // The whole receipt's tax is the sum of the goods and service tax collected in
                    // the first pass.
                    PA_podatek_calosciowy = podatek_towarow + podatek_uslug;

                    // Gross equals net plus the accumulated tax. For example, net 17 with tax 3.91
                    // gives 20.91.
                    dok_WartTwBrutto = dok_WartTwNetto + podatek_towarow;
                    dok_WartUsBrutto = dok_WartUsNetto + podatek_uslug;
                  
                    // glowne pole logowania z zamowienia do subiekta 

                    if (true)
                    {
                        // The header order matters. The receipt header's id comes first, because
                        // the finance record, the WZ document and every later position all take it
                        // as a parameter.
                        log("PA - DOK_DOKUMENT_PARAGON");
                        // wpis ogolny do tabeli dok_dokument dla paragonu fiks
                        int dok_dokumentID = DOK_DOKUMENT_21();

                        log("PA - NZ_FINANSE_39");
                        // wpis ogolny dla tabeli nz_finanse od wyplaty
                        int nz_finanse39_ID = NZ_FINANSE_39(dok_dokumentID);

                        // The WZ document is tied to the receipt header. Its id goes to each
                        // DOK_POZYCJA call below.
                        log("PA - DOK_DOKUMENT_WZ");
                        // wpis do tabeli dok_dokument jako WZ
                        int dok_wz = DOK_DOKUMENT_11(dok_dokumentID);

                        // sprawdzenie w ustawieniach ktory wpis w tabeli nz_finanse zrobic
                        int nz_finanse_id = 0;
                        // typ_dokumentu chooses whether a separate finance entry and its
                        // settlement are created and linked to the payment record from
                        // NZ_FINANSE_39.
                        switch (typ_dokumentu)
                        {
                            // paragon vs rachunek
                            case 0:
                                log("PA - NZ_FINANSE_17");
                                nz_finanse_id = NZ_FINANSE_17(dok_dokumentID);
                       
                                // NZ_FINANSE_SPLATA links the new finance entry to the payment
                                // entry, so both ids must already exist.
                                log("PA - NZ_FINANSE_SPLATA");
                                // formalizacja splaty
                                NZ_FINANSE_SPLATA(nz_finanse_id, nz_finanse39_ID);

                            break;
                            // For type 1, the listed setting values leave nz_finanse_id at 0 and
                            // create no entry. Any other value, including a null setting (a null
                            // string matches no case in a C# switch), falls to default and behaves
                            // like type 0.
                            case 1: 
                                /*
                                 wersja programu
                                 */ 
                                switch(INI_wersja_subiekta){
                                    case "1.21":
                                        break;
                                    case "1.22":
                                        break;
                                    case "1.23":
                                        break;
                                    case "1.24":
                                        break;
                                    case "1.25":
                                        break;
                                    case "1.26":
                                        break;
                                    case "1.27":
                                        break;
                                    case "1.28":
                                        break;
                                    case "1.29":
                                        break;
                                    case "1.30":
                                        break;
                                    case "1.31":
                                        break;
                                    case "1.32":
                                        break;
                                    case "1.33":
                                        break;
                                    case "1.34":
                                        break;
                                    case "1.35":
                                        break;
                                    case "1.36":
                                        break;
                                    default:
                                        log("PA - NZ_FINANSE_17");
                                        nz_finanse_id = NZ_FINANSE_17(dok_dokumentID);
                       
                                        log("PA - NZ_FINANSE_SPLATA");
                                        // formalizacja splaty
                                        NZ_FINANSE_SPLATA(nz_finanse_id, nz_finanse39_ID);
                                        break;




                                }
                            break;
                        }

                        // Second pass, one iteration per item. It re-parses the same fields with
                        // the same offsets, so the index test matches the ty used in the first
                        // pass. That is why itemId_avl_start[test] holds this item's starting
                        // stock.
                        for (test = 0; test < total_items; test++)
                        {
                            itemid = int.Parse(id_items[test + 1]);			// id towaru
                            qty = double.Parse(id_items[test + 1 + total_items]);		// ilosc 
                            price = double.Parse(id_items[test + 1 + (total_items * 2)]);	// cena jednoski 
                            vat_id = this.ITEM2VATID(int.Parse(id_items[test + 1])); 	// id podatku vat 
                            cena_netto_01 = double.Parse(id_items[test + 1 + (total_items * 4)]); // wartosc rabatu procentowego 

                            log("PA - DOK_POZYCJA_PARAGON");
                            // Each position gets the item's index and both document ids. Its
                            // returned id is used in the stock update and in the ORDER_UPDATE
                            // message.
                            int dok_poz = DOK_POZYCJA(test, dok_dokumentID, dok_wz, itemid, qty, price, vat_id, cena_netto_01);


                            // Stock is touched only for goods (kinds 1 and 8). Services get a
                            // position but no stock change or quantity check.
                            if (tw_Rodzaj(itemid) == 1 || tw_Rodzaj(itemid) == 8)
                            {
                                log("PA - DOK_POZ_USTAW");
                                DOK_POZ_USTAW(qty, itemid, dok_poz);
                               
                                    log("PA - TW_STAN_MINUS");
                                    this.TW_STAN_MINUS(itemid, qty);
    
                                    log("PA - Kontrola zdjetych ilości");
                                    // Reads the stock after TW_STAN_MINUS, to compare with the
                                    // level saved in the first pass.
                                    this.itemId_avl_end[test] = itemId2left(itemid);
                               
                                    // w tym miejscu następuje kontrola zdjetych towarów

                                    decimal avlCalc = decimal.Parse(this.itemId_avl_start[test].ToString()) - decimal.Parse(this.itemId_avl_end[test].ToString());
                                    // Both sides are compared as decimals built from their string
                                    // forms. The difference of two doubles can miss the exact
                                    // quantity: 5.0 − 4.7 as double is not exactly 0.3, but the
                                    // decimal difference is.
                                    decimal qtyCalc = decimal.Parse(qty.ToString());
 
                                    log("PA - ItemID: " + itemid.ToString() + ", przed wystawieniem paragonu : " + this.itemId_avl_start[test].ToString() + ", Po wystawieniu paragonu : " + this.itemId_avl_end[test].ToString());
                                    log("PA - ItemID: " + itemid.ToString() + ", ilosc zdjetych podczas realizacji : " + avlCalc.ToString() + ", zakupiono sztuk : " + qty.ToString());

                                    // A mismatch does not stop the loop. It only sets the shared
                                    // flag that sends the run to CONTROLL at the end.
                                    if (avlCalc != qtyCalc)
                                    {
                                        blad_kontroli_sum = true;
                                        errorlog("PA - Błąd kontroli ilości");
                                    } 

                                    // A set wstaw_i_usun flag also marks the check as failed,
                                    // whatever the counted difference was.
                                    if (wstaw_i_usun == true)
                                    {
                                        // rowniez blad kontroli sum przy dodawaniu i usuwaniu
                                        blad_kontroli_sum = true;
                                    }
                            }

                            // A position is reported back only while the database shows no
                            // failures. Once a failure appears, later items in the loop are not
                            // reported.
                            if  (total_error == 0 && dbase.GET_FAILURES() == 0)
                            {
                                SEND send = new SEND();

                                // liniowe wysylanie odpowiedzi z ustawieniem blokady
                                string set_order = "<data>" + id_items[test + 1 + (total_items * 3)] + "</data>";
                                // The message carries the item's echo value from block 3, the
                                // receipt id, the position id and the transaction name, as
                                // consecutive XML-like elements.
                                set_order = set_order + "<dok_dokumentID>" + dok_dokumentID + "</dok_dokumentID>";
                                set_order = set_order + "<dok_poz>" + dok_poz + "</dok_poz>";
                                set_order = set_order + "<tran_name>" + TRAN_NAME + "</tran_name>"; // identyfikator tranzakcji

                                // One synchronous send per item, so the number of ORDER_UPDATE
                                // calls equals the number of items posted while the condition
                                // above held.
                                send.SEND_AND_LOAD("ORDER_UPDATE", set_order);  
                            }

                            log("PA - get_order_update");
                            // Emptied after every item, so position ids collected for one item do
                            // not carry into the next.
                            dok_pozID.Clear();
                            

                        }

                        // Runs after the loop, so the VAT calculation sees every position of the
                        // receipt.
                        CALCULATE_VAT(dok_dokumentID);
                        // Called once per receipt after all records exist in both tables.
                        this.NID_UPDATE("dok__Dokument");
                        this.NID_UPDATE("nz__Finanse");

                    }

                    // Any database failure or stock mismatch sends the run to CONTROLL instead of
                    // the success message.
                    if (this.dbase.GET_FAILURES() > 0 || blad_kontroli_sum == true)
                    {
                        CONTROLL();
                    }
                    else
                    {
                        MainForm.TheMainForm.show_baloon("paragon_ok", "Sprawdź program Subiekt - pojawił się nowy dokument sprzedaży");
                        // Blocks the calling thread for ten seconds after the success balloon.
                        Thread.Sleep(10000);
                    }
                  
                }
                else
                {
                    // Shown when at least one order item failed the existence check. No document
                    // or stock change has been made at this point.
                    MessageBox.Show("Wystąpił błąd przy wystawianiu paragonu. W sklepie jest towar którego nie ma w Subiekcie.",
					 "LanveRen",
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop,
					MessageBoxDefaultButton.Button1);
                }    
                
            }
            catch (Exception)
            {
                // Every exception in the method ends here, including parse errors and index errors
                // from a short order string, and the details are dropped before CONTROLL runs.
                CONTROLL();
            }
        }
    }
    #endregion
    //-------------------------------------------------------------------------------
    #region ELRELOR_RAPORT
    class ELRELOR_RAPORT
    {
        /// <summary>
        /// Builds a query string from the url and version settings, the platform name, the given
        /// status and the updater version, then passes it to Updater_status. If a setting is null,
        /// its ToString throws, and the empty catch means nothing is sent.
        /// </summary>
        public void send(string stat)
        {
            try
            {
                SEND            send            = new SEND();
                MAIN_DATA       mainData        = new MAIN_DATA();
                WINDOWS_DATA    _windows        = new WINDOWS_DATA();
                string host = mainData.load_inistring("setup","url");
                string subiekt = mainData.load_inistring("setup", "wersja_subiekta");
                string pltrm = _windows.platform();
                send.Updater_status("host=" + host.ToString() + "&subiekt=" + subiekt.ToString() + "&platform=" + pltrm.ToString() + "&stat=" + stat.ToString() + "&app_version=" + MainForm.UPDATER_VERSION);
            }
            catch { }
        }
    }
    #endregion
    //-------------------------------------------------------------------------------
    #region RAPORT
    class RAPORT
    {
        public string open (string file)
        {
            // Reads a whole file from the _log folder. A missing file throws to the caller.
            FileStream read_log = File.Open("_log/" + file, FileMode.Open);
            StreamReader sr_read = new StreamReader(read_log);
            string ret;
            ret = sr_read.ReadToEnd();
            read_log.Close();
            return ret;
        }
        /// <summary>
        /// The file name is built from asc: "ftp" gives _log/_ftp_log.log. CreateText truncates, so
        /// after each call the file holds only outx plus a line break.
        /// </summary>
        public void SAVE(string asc, string outx)
        {
            // Creating the file first means the FileInfo path below always points at an existing
            // file. It still needs the _log folder to exist.
            if (!File.Exists("_log/_" + asc + "_log.log"))
            {
                FileStream create_log  = File.Create("_log/_" + asc + "_log.log");
                create_log.Close();
            }
            try
            {
                FileInfo     file_checker = new FileInfo("_log/_" + asc + "_log.log");
                StreamWriter open_file    = file_checker.CreateText();
                open_file.WriteLine(outx);
                open_file.Close();
            }
            catch
            {
            }
        }
    }
    #endregion
    //-------------------------------------------------------------------------------
    #region about
    /// <summary>
    /// Description of about.
    /// </summary>
    public class about : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Opacity in percent. It goes from 0 to 100, one step per timer tick.
        /// </summary>
        private float fOpacity = 0;
     
        /// <summary>
        /// The form starts fully transparent, and the timer fades it in.
        /// </summary>
        public about(int swith)
        {
                    InitializeComponent();
           this.Opacity = 0;
        }	
        
        /// <summary>
        /// The background image and icon come from the resources tied to the about type. The timer
        /// is enabled here, so the fade starts as soon as the form's message loop runs.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager res = new System.Resources.ResourceManager(typeof(about));

            this.timer1        = new System.Windows.Forms.Timer(this.components);

            // timer 
            this.timer1.Enabled = true;
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer_tick);
            // timer

            this.AutoScaleBaseSize         = new System.Drawing.Size(5, 13);
            this.BackColor                 = System.Drawing.Color.Black;
            this.BackgroundImage           = ((System.Drawing.Image)(res.GetObject("$this.BackgroundImage")));
            this.ClientSize                = new System.Drawing.Size(450, 250);
            this.FormBorderStyle           = System.Windows.Forms.FormBorderStyle.None;
            this.Icon                      = ((System.Drawing.Icon)(res.GetObject("$this.Icon")));
            this.MinimizeBox               = false;
            this.Name                      = "about";
            this.ShowInTaskbar             = false;
            this.StartPosition             = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost                   = true;
            this.Click                    += new System.EventHandler(this.splash_click);

            this.Load                     += new System.EventHandler(this.AboutLoad);                    
         }

        /// <summary>
        /// With a 10 ms interval and one step per tick, full opacity arrives after 100 ticks.
        /// fOpacity only gets whole-number steps, so the exact == 100 test is reached.
        /// </summary>
        private void timer_tick(Object sender, EventArgs e)
        {
            try
            {
                fOpacity += 1;
                this.Opacity = fOpacity / 100f;					
            
                if(fOpacity == 100)
                {
                    // Holds the fully visible splash for three seconds on the UI thread, then
                    // stops the timer and closes. Any error while fading closes the form at once.
                    Thread.Sleep(3000); 
                    timer1.Enabled = false;
                    this.Close();
                }
            }
            catch 
            {
                this.Close();
            }
        }
       
        void splash_click(object sender, System.EventArgs e)
        {
            // zamkniecie okna splash screen po kliknieciu
            this.Close();
        }
      
        void AboutLoad(object sender, System.EventArgs e)
        {
          
        }
    }
    #endregion
    //-------------------------------------------------------------------------------
    #region LOG
    class LOG
    {
        /// <summary>
        /// Holds the current day in dni_format. Each method recomputes it, so the log file switches
        /// to a new name when the date changes.
        /// </summary>
        string dni = null;
        string dni_format = "MM_dd_yy";
		
        /// <summary>
        /// ASCII encoding writes every non-ASCII character as '?'. For example, "Błąd" is saved as
        /// "B??d".
        /// </summary>
        ASCIIEncoding encoding=new ASCIIEncoding();
			
	
		/// <summary>
		/// Ensures the _log folder exists before an FTP log write. A failure to create it is
		/// ignored, and the write that follows then throws.
		/// </summary>
		private void ftp_log_prepare()
		{
			dni = DateTime.Now.ToString(dni_format);
			 if (!Directory.Exists("_log"))
            {
                try
                {
                    System.IO.Directory.CreateDirectory("_log");
                }
                catch { }
            }		
		}
		
        /// <summary>
        /// Writes the entry and then shows a balloon naming that day's _ftp_ log file. Exceptions
        /// from save_ftp_log are not caught here.
        /// </summary>
        public void ftp_log(string data)
        {
           this.ftp_log_prepare();
           dni = DateTime.Now.ToString(dni_format);
		   save_ftp_log(data);
           MainForm.TheMainForm.show_baloon("","Wystąpił problem z serwerem FTP, sprawdź ustawienia FTP w opcjach\nlogi dostępne w katalogu _log/_ftp_" + dni +".log");
			
		}
		  
		/// <summary>
		/// The newest entry goes at the top. The method reads the whole day's file, then rewrites
		/// it as the new line, a line break and the old text.
		/// </summary>
		public void save_ftp_log(string logtext)
		{
			dni = DateTime.Now.ToString(dni_format);	
		    string file_old = null;
			string date_log = null;
			 
			// The separator line is written without a timestamp. Every other entry gets one.
			if (logtext == "------------------------------------------------------ ")
			{
				date_log = "";
			}
			else
			{			
				// In a .NET custom format, '/' is the culture's date separator, so the time parts
				// are joined with that character and not always with a slash.
				date_log = (DateTime.Now.ToString("HH/mm/ss"));
			}
			
			try
			{	
				// A missing day file is not an error. The read fails, file_old stays null, and
				// concatenating null adds nothing, so the new file holds just the first entry.
				FileStream read_log = File.Open("_log/_ftp_" + dni.ToString() + ".log", FileMode.Open);
                StreamReader sr_read = new StreamReader(read_log);
                file_old = sr_read.ReadToEnd();
                sr_read.Close();
			}
			catch {  }		
			
			string log_new = date_log + " " + logtext;
			Byte[] data=encoding.GetBytes(log_new.ToString() + "\n" + file_old);
						
			// OpenOrCreate does not truncate. That still works because the new bytes are the old
			// text plus a prefix, so they cover the full old length.
			FileStream write_right_now= new FileStream("_log/_ftp_" + dni.ToString() + ".log",FileMode.OpenOrCreate, FileAccess.Write);			
			// write data to the file	
			write_right_now.Write(data, 0,data.Length);
			// clear the buffer and close it
			write_right_now.Flush();
			write_right_now.Close();
		}
				
        /// <summary>
        /// Returns the error log's text and empties the file, so each error is read once. Returns
        /// null if the file cannot be read. In that case the file is not cleared.
        /// </summary>
        public string GET_ERROR_CODE()
        {
            string file_old = null;
            try
            {	
                FileStream read_log = new FileStream("_error_log/_errorlog.log", FileMode.Open, FileAccess.Read);
                StreamReader sr_read = new StreamReader(read_log);
                file_old = sr_read.ReadToEnd();
                sr_read.Close();
                read_log.Close();
                clear_log();
            }
            catch { }

            return file_old;
        }
         
        /// <summary>
        /// Uploads a timestamped copy of the error log into a remote folder named after the host
        /// setting, then deletes the copy and clears the log. Any failure skips the rest silently,
        /// and the error log is kept.
        /// </summary>
        public void report()
        {
           //raport o bledach
           try
           {
                MAIN_DATA mainData = new MAIN_DATA();
                // The colons of the current time are replaced, because ':' is not allowed in
                // Windows file names, and so are the slashes of a date in some cultures.
                string plik_nazwa = DateTime.Now.ToString().Replace(":", ".").Replace("/", ".");
                // If a copy with the same second-resolution name already exists, File.Copy throws
                // and the whole report is skipped.
                System.IO.File.Copy("_error_log/_errorlog.log", "_error_log/_error_log[" + plik_nazwa +"].log");
                ftp_Client.FtpClient REPORT = new ftp_Client.FtpClient("reports.example", "FTP_USER", "FTP_PASSWORD", "httpdocs");            
                REPORT.Login();
                try
                {
                    try
                    {
                        // MakeDir fails when the folder already exists. That failure is ignored,
                        // so ChangeDir works on the first upload and on later ones.
                        REPORT.MakeDir(mainData.load_inistring("setup", "host"));
                    }
                    catch 
                    {

                    }
                
                    REPORT.ChangeDir(mainData.load_inistring("setup", "host"));
                    REPORT.Upload("_error_log/_error_log[" + plik_nazwa + "].log", true);
                }
                finally
                {
                    // The FTP session is closed even when changing folders or uploading throws.
                    // The exception then still reaches the outer catch.
                    REPORT.Close();
                }
                System.IO.File.Delete("_error_log/_error_log[" + plik_nazwa + "].log");
                // The message and the log clearing follow only an upload that went through.
                MainForm.TheMainForm.show_baloon("", "Raport o powstałym błędzie został wysłany do producenta aplikacji.\nSkontaktuj się z producentem aplikacji odnośnie dalszych wskazówek");
                Thread.Sleep(10000); 
                clear_log();
           }
           catch { }
        }
		
        /// <summary>
        /// CreateText on an existing path truncates it, so the last-update log is left empty.
        /// </summary>
        public void clear_last_update()
        {
            try
            {
                FileInfo file_checker = new FileInfo("_log/_last.log");
                StreamWriter output_file = file_checker.CreateText();
                output_file.Close();
            }
            catch
            {
            }	
        }
		
        /// <summary>
        /// Empties the error log in the same way: it opens it for writing and closes it at once.
        /// </summary>
        private void clear_log()
        {
            try
            {
                FileInfo file_checker = new FileInfo("_error_log/_errorlog.log");
                StreamWriter output_file = file_checker.CreateText();
                output_file.Close();
            }
            catch
            {
            }
        } 
				
        /// <summary>
        /// Creates _error_log and an empty _errorlog.log only when the folder is missing. Returns 1
        /// only if that creation throws. An existing folder returns 0 without checking for the
        /// file.
        /// </summary>
        private int create_folder()
        {
   
            int error = 0;
            if (!Directory.Exists("_error_log"))
            {
                try
                {
                    System.IO.Directory.CreateDirectory("_error_log");
                    File.CreateText("_error_log/_errorlog.log").Close();
                }
                catch
                {
                    error = 1;
                }
            }
            return error;
        }
				
	    /// <summary>
	    /// Same prepend-and-rewrite scheme as save_ftp_log. The timestamp has a microsecond-level
	    /// fraction, so close calls can be told apart. A missing _trace_log.log makes the open
	    /// throw, and the entry is dropped.
	    /// </summary>
	    public void save_trace_log(string logtext)
		{
            try
            {
                string date_log = null;
                if (logtext == "------------------------------------------------------ ")
                {
                    date_log = "";
                }
                else
                {
                    date_log = (DateTime.Now.ToString("HH:mm:ss ffffff"));
                }

                FileStream read_log = File.Open("_log/_trace_log.log", FileMode.Open);
                StreamReader sr_read = new StreamReader(read_log);
                string file_old = sr_read.ReadToEnd();
                sr_read.Close();
                string log_new = date_log + " " + logtext;

                Byte[] data = encoding.GetBytes(log_new.ToString() + "\n" + file_old);

                FileStream write_right_now = new FileStream("_log/_trace_log.log", FileMode.OpenOrCreate, FileAccess.Write);
                // write data to the file	
                write_right_now.Write(data, 0, data.Length);

                // clear the buffer and close it
                write_right_now.Flush();
                write_right_now.Close();
                log_new = null;
                // Forces a full collection after every trace write. Each write already copies the
                // whole file into memory twice, once as text and once as bytes.
                GC.Collect();
            }
            catch { }
		}
				 	
	    /// <summary>
	    /// Writes only when event logging is switched on in the main form. There is no try/catch
	    /// here, so a missing _log/_log.log or a locked file throws to the caller.
	    /// </summary>
	    public void save_log(string logtext)
		{
            if (MainForm.TheMainForm.tryb_LOGUJ_ZDARZENIA == true)
            { 
                string date_log = null;
                if (logtext == "------------------------------------------------------ ")
                {
                    date_log = "";
                }
                else
                {
                    date_log = (DateTime.Now.ToString("HH/mm/ss"));
                }
			
                FileStream read_log = File.Open("_log/_log.log", FileMode.Open);
                StreamReader sr_read = new StreamReader(read_log);
                string file_old = sr_read.ReadToEnd();
                sr_read.Close();
                string log_new = date_log + " " + logtext;
			 
                Byte[] data=encoding.GetBytes(log_new.ToString() + "\n" + file_old);
						
                FileStream write_right_now= new FileStream("_log/_log.log",FileMode.OpenOrCreate, FileAccess.Write);			
                // write data to the file	
                write_right_now.Write(data, 0,data.Length);
			
                // clear the buffer and close it
                write_right_now.Flush();
                write_right_now.Close();
                log_new = null;
                GC.Collect();

            }
		}
				
        /// <summary>
        /// Reads a whole file. A missing file throws to the caller.
        /// </summary>
        public string read(string file)
        {
            string output = null;
            FileStream read_log = File.Open(file, FileMode.Open);
            StreamReader sr_read = new StreamReader(read_log);
            output = sr_read.ReadToEnd();
            sr_read.Close();

            return output;
        }
        /// <summary>
        /// Returns the last-update log's text, or null if it cannot be read.
        /// </summary>
        public string read_pos_log()
        {
            string output = null;
            try
            {
                output = read("_log/_last.log");

            }
            catch { }

            return output;
        }
        /// <summary>
        /// If the file does not exist yet, this call only creates it empty and data is not written.
        /// Only when the file exists is it truncated with FileMode.Create and filled with the ASCII
        /// bytes of data.
        /// </summary>
        public void save_file(string file, string data)
        {
            try
            {
                if (!File.Exists(file))
                {
                    File.Create(file).Close();
                }
                else
                {
                    Byte[] d = encoding.GetBytes(data);

                    FileStream write_data = new FileStream(file, FileMode.Create, FileAccess.Write);
                    // write data to the file	
                    write_data.Write(d, 0, d.Length);

                    // clear the buffer and close it
                    write_data.Flush();
                    write_data.Close();
                }
            }
            catch { 
            }

        }
        /// <summary>
        /// The return code of create_folder is ignored. save_file catches its own errors, so this
        /// call never throws.
        /// </summary>
        public void save_lastupdate_log(string log)
        {
            try
            {
                create_folder();
                save_file("_log/_last.log", log);
            }
            catch { }

        }
        /// <summary>
        /// The error log is replaced, not appended: each call leaves only the latest text in the
        /// file.
        /// </summary>
        public void save_error_log(string log)
        {
            try
            {
                create_folder();
                save_file("_error_log/_errorlog.log", log);
            }
            catch { }
        }
        /// <summary>
        /// The first call only creates _memory.log and writes nothing. Later calls prepend a
        /// timestamped entry in the same way as the other logs.
        /// </summary>
        public void MemoryLog(string logtext)
        {
            try
            {
                if (!File.Exists("_log/_memory.log"))
                {

                    File.Create("_log/_memory.log").Close();
                }
                else
                {

                    string date_log = null;

                    if (logtext == "------------------------------------------------------ ")
                    {
                        date_log = "";
                    }
                    else
                    {
                        date_log = (DateTime.Now.ToString("HH/mm/ss"));
                    }


                    FileStream read_log = File.Open("_log/_memory.log", FileMode.Open);
                    StreamReader sr_read = new StreamReader(read_log);
                    string file_old = sr_read.ReadToEnd();
                    sr_read.Close();
                    string log_new = date_log + " " + logtext;

                    Byte[] data = encoding.GetBytes(log_new.ToString() + "\n" + file_old);

                    FileStream write_right_now = new FileStream("_log/_memory.log", FileMode.OpenOrCreate, FileAccess.Write);
                    // write data to the file	
                    write_right_now.Write(data, 0, data.Length);

                    // clear the buffer and close it
                    write_right_now.Flush();
                    write_right_now.Close();
                    log_new = null;
                    GC.Collect();
                }
            }
            catch { }
        }
    }
    #endregion
    //-------------------------------------------------------------------------------
    #region SKANER
    class SKANER
    {
        /// <summary>
        /// Each SKANER has its own DBASE. read_table expects SA and SA_NOTWHERE to leave their
        /// results in dax() under a table named like the query target.
        /// </summary>
        DBASE                     dbase   = new DBASE();
        System.Collections.ArrayList        lista_baz          = new System.Collections.ArrayList();
        /// <summary>
        /// The value searched for. Matching is exact, case-sensitive string equality against each
        /// cell's ToString.
        /// </summary>
        public string                       szukane            = null;
        /// <summary>
        /// Bounds are exclusive: a table is scanned only if min_rows &lt; rows &lt; max_rows. With
        /// the default 0, empty tables are skipped.
        /// </summary>
        public int                          min_rows           = 0;
        public int                          max_rows           = 10000000;

        /// <summary>
        /// Fills lista_baz with the names of all base tables, taken from the row count of the
        /// schema query. Calling it twice adds the names again, and read_table then scans those
        /// tables twice.
        /// </summary>
        public void skan_schema()
        {
            this.dbase.SA("INFORMATION_SCHEMA.TABLES", "TABLE_TYPE='BASE TABLE'");

            int licznik = 0;
            licznik = this.dbase.GET_ROWS_COUNT();

            for (int i = 0; i < licznik; i++)
            {
                lista_baz.Add(this.dbase.dax().Tables["INFORMATION_SCHEMA.TABLES"].Rows[i]["TABLE_NAME"].ToString());
            }
        }

        /// <summary>
        /// Loads each listed table in full and compares every cell with szukane. Each match adds
        /// "table|column|firstColumn=firstValue" through LIST_ADD. For example, a match in column
        /// Name of the row whose first column Id is 5 in table T adds "T|Name|Id=5".
        /// </summary>
        public void read_table()
        {
            DANE_ZE_SKLEPU param = new DANE_ZE_SKLEPU();
                        param.prepare_list_for_skaner();
            int l = lista_baz.Count;
            for (int i = 0; i < l; i++)
            {

                this.dbase.SA_NOTWHERE(lista_baz[i].ToString());
               

                int licz_kol = this.dbase.dax().Tables[lista_baz[i].ToString()].Columns.Count;

                int licz_row = this.dbase.dax().Tables[lista_baz[i].ToString()].Rows.Count;

                if (licz_row > min_rows && licz_row < max_rows)
                {

                    for (int j = 0; j < licz_row; j++)
                    {
                        for (int k = 0; k < licz_kol; k++)
                        {
                            string gkey = this.dbase.dax().Tables[lista_baz[i].ToString()].Columns[k].ColumnName.ToString();
                            // The row is identified by its first column's name and value. That
                            // identifies the row uniquely only when the first column is unique.
                            string key = this.dbase.dax().Tables[lista_baz[i].ToString()].Columns[0].ColumnName.ToString() + "=" +
                                this.dbase.dax().Tables[lista_baz[i].ToString()].Rows[j][0].ToString();
                            string value = this.dbase.dax().Tables[lista_baz[i].ToString()].Rows[j][k].ToString();
                            if (szukane == value)
                            {
                                // Pauses one second on every match before recording it, so the
                                // scan slows down in proportion to the number of hits.
                                System.Threading.Thread.Sleep(1000);
                                param.LIST_ADD(lista_baz[i].ToString() + "|" + gkey + "|" + key);
                            }

                            int pozostalo = licz_row - j;
                            
                               // Updates the progress text once per cell, with table index, row,
                               // column and the remaining row count. This runs on the calling
                               // thread.
                               MainForm.TheMainForm.textBox1.Text = ":" + lista_baz[i].ToString() + " " + i.ToString() + " z " + l.ToString() + ":" +
                                j.ToString() + " i kolumny nr:" + k.ToString() + "\nDo końca rekordów:" +
                                pozostalo.ToString();
                           
                        }
                    }
                }
            }
        }
    }
#endregion
}
