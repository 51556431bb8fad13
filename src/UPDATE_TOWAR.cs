/*
 * Copies item data from the local database (through DBASE) to a remote endpoint reached through
 * SEND, as commands whose payload is a string of tags, and uploads description HTML and picture
 * files by FTP. READ_SETUP must run first, because it loads the mostly static settings that the
 * query builders, the upd1..upd9 switches and the warehouse filter read. A run starts with
 * akt_line, which makes a WinForms timer call akt_line_start once per item. Each tick picks the
 * item at index pos and calls UPDATE, which runs prepare_data on a background thread and pumps
 * messages until that thread ends. prepare_data sends a fixed sequence of commands, each through
 * Send, which counts every non-"OK" reply in update_towar_error. akt_line_start then reads that
 * counter, with itemId_exist and itemId_not_for_shop, to label the item, clears the counter and
 * schedules the next tick.
 */
namespace LanveRen
{
    using ftp_Client;
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// A single instance carries a whole run, so per-item fields such as itemId, itemId_exist,
    /// liczba_zdjec and id_grupy_glownej keep their last values between items unless a step assigns
    /// them again.
    /// </summary>
    internal class UPDATE_TOWAR
    {
        /// <summary>
        /// Stock minus reserved stock of the current item, summed over the selected warehouses by
        /// AKT_AVL; znacznik reads it, so AKT_AVL has to run before UPDATE_9 is built.
        /// </summary>
        private int itemId_avl = 0;
        /// <summary>
        /// Number of picture rows found by ID2PIC; when it is 0 after the picture step,
        /// prepare_data sends UPDATE_16.
        /// </summary>
        private int all_num_pic = 0;
        private static int INI_STEP1 = 0;
        /// <summary>
        /// Warehouse id used as the single st_MagId filter in tbwu case 3 and in large_query
        /// whenever ALL_MAG_AKT is false.
        /// </summary>
        private static int WM = 0;
        /// <summary>
        /// Base address for the link that insert_www writes into tw_WWW.
        /// </summary>
        private static string URL = null;
        private static string folder_pic = null;
        /// <summary>
        /// FTP host, with user and password that are passed through crypting.crypt_data.decode
        /// before every connection and a base path to which "/_pic" or "/_opisy" is appended.
        /// </summary>
        private static string FTP_host = null;
        private static string FTP_user = null;
        private static string FTP_pass = null;
        private static string FTP_patch = null;
        /// <summary>
        /// Sent unchanged as &lt;stat&gt; in UPDATE_9 and as &lt;P2&gt; in UPDATE_111.
        /// </summary>
        private static string OPTION_STEP12 = null;
        /// <summary>
        /// Inserted as text into the price comparison of the item list in akt_line_start and into
        /// the WHERE clause of large_query.
        /// </summary>
        private static string AKT_MIN_PRICE = null;
        /// <summary>
        /// Set while UPDATE_5 is built, from an exact match on the group name, and sent in
        /// UPDATE_9; being static, it keeps the previous item's value when upd4 is off and UPDATE_5
        /// is not built.
        /// </summary>
        public static bool is_gratis = false;
        public static bool UPLOAD_PIC = false;
        public static bool ORDER_ZERO = false;
        public static bool ORDER_ZERO_SPEC = false;
        /// <summary>
        /// Read as raw text with no parsing and forwarded in UPDATE_13 as
        /// &lt;order_zero_price_start&gt;.
        /// </summary>
        public static string ORDER_ZERO_PRICE_START = null;
        /// <summary>
        /// When true, AKT_AVL also sends per-warehouse stock (UPDATE_17) and the stock filters use
        /// ALL_MAG_AKT_STRING; READ_SETUP forces it back to false when no warehouse is marked.
        /// </summary>
        public static bool ALL_MAG_AKT = false;
        /// <summary>
        /// Prefix "&lt;itemId&gt;..&lt;/itemId&gt;&lt;menuid_cat&gt;..&lt;/menuid_cat&gt;" set by
        /// IDTOWAR2PM and put in front of every upload_data payload, so UPDATE_7 reuses whatever
        /// UPDATE_6 (or an earlier item) left here.
        /// </summary>
        private string id_grupy_glownej = null;
        /// <summary>
        /// Name of the price column used as the default price: compared with AKT_MIN_PRICE when
        /// listing items and sent in &lt;P1&gt; and &lt;default_price&gt;.
        /// </summary>
        private static string INI_domyslna_cena_nazwa = null;
        /// <summary>
        /// Item being processed; UPDATE sets it before starting the worker thread, and
        /// prepare_data, AKT_AVL, znacznik, sl_Wlasny, Send's error report and LogNow all read it.
        /// </summary>
        private int itemId = 0;
        /// <summary>
        /// Copy of the table selector last given to upload_rekord, used there to name the output
        /// tags.
        /// </summary>
        private int ikwt = 0;
        /// <summary>
        /// Picture count written by ID2PIC and used as the loop bound in upload_pic, which caps it
        /// at 15 in place.
        /// </summary>
        private int liczba_zdjec = 0;
        /// <summary>
        /// Count of non-"OK" replies seen by Send since the last clear_update_error; any value
        /// above zero marks the item as failed.
        /// </summary>
        private int update_towar_error = 0;
        /// <summary>
        /// Zero-based index of the next item in the run's list; 0 makes akt_line_start run its
        /// one-time setup, and it only grows after an item completes.
        /// </summary>
        private int pos = 0;
        /// <summary>
        /// Resume point read from the position log; only items whose tw_Id is greater than this are
        /// listed.
        /// </summary>
        private static int tw_upd_start = 0;
        private double UPD_all_time = 0;
        /// <summary>
        /// Timer that drives akt_line_start; the handler disables it on entry and re-enables it to
        /// schedule the next item.
        /// </summary>
        private System.Windows.Forms.Timer Clock_update;
        private string UPD_to_end_time = null;
        private string UPD_to_end_timex = null;
        private static string ALL_MAG_AKT_STRING = null;
        /// <summary>
        /// Set when the instance is created, so the remaining-time estimate measures from
        /// construction rather than from the call to akt_line.
        /// </summary>
        private DateTime UPD_startTime = System.DateTime.Now;
        private string procentx = null;
        /// <summary>
        /// Result of CHECK_ITEMID for the last item of type 1 (1 for other handled types);
        /// akt_line_start treats values above 0 as a successful update.
        /// </summary>
        public int itemId_exist = 0;
        /// <summary>
        /// Ordered quantity computed by znacznik and sent as &lt;ordered&gt;; it is only reassigned
        /// when matching order lines exist.
        /// </summary>
        private int zamowiona_ilosc_u_dostawcy = 0;
        /// <summary>
        /// 1 when the item's tw_SklepInternet flag is false, reset to 0 at the start of each
        /// prepare_data that finds the item.
        /// </summary>
        public int itemId_not_for_shop = 0;
        /// <summary>
        /// Item currently being updated; the watchdog compares it between ticks to detect a run
        /// that stopped advancing.
        /// </summary>
        public int current_akt_ID = 0;
        /// <summary>
        /// Values collected by sl_Wlasny for the custom field tags; the other three lists beside it
        /// are cleared there but never filled.
        /// </summary>
        private ArrayList pole_roz_value = new ArrayList();
        private ArrayList pole_roz = new ArrayList();
        private ArrayList pole_roz_idSlownika = new ArrayList();
        private ArrayList pole_roz_nazwa = new ArrayList();
        /// <summary>
        /// Row count of the item list taken at pos 0; progress and the end of the run are measured
        /// against it.
        /// </summary>
        private int akt_line_rows_count = 0;
        /// <summary>
        /// Watchdog timer set to 300000 ms (5 minutes) by check_timer and stopped when the run
        /// finishes.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Text of the last non-"OK" reply; LogNow adds it to its entry and then clears it.
        /// </summary>
        private string error_response_text = null;
        /// <summary>
        /// Entries added by LogNow while the item has errors, sent joined and base64-encoded in
        /// UPDATE_END and then cleared.
        /// </summary>
        private ArrayList error_while_update = new ArrayList();
        /// <summary>
        /// Holds at most one item id, the one seen at the previous watchdog tick.
        /// </summary>
        private ArrayList akt_id_check = new ArrayList();

        /// <summary>
        /// Section switches read from the ini, all defaulting to true: upd1 price, upd2
        /// availability, upd3 descriptions, upd4 group, upd5 features, upd6 producer, upd7
        /// tw_Pole1..8 and field numbering, upd8 &lt;powiazania&gt;, upd9 custom fields from
        /// sl_Wlasny.
        /// </summary>
        private static bool upd1 = true;
        private static bool upd2 = true;
        private static bool upd3 = true;
        private static bool upd4 = true;
        private static bool upd5 = true;
        private static bool upd6 = true;
        private static bool upd7 = true;
        private static bool upd8 = true;
        private static bool upd9 = true;

        /// <summary>
        /// When true and the item had no errors, prepare_data writes the item's link into tw_WWW
        /// before UPDATE_END.
        /// </summary>
        private static bool update_www = true;

        /// <summary>
        /// price_recount adds the sales unit to UPDATE_2; state_mag_recount multiplies stock by the
        /// unit taken from tw_JednMiarySprz in AKT_AVL.
        /// </summary>
        private static bool price_recount = false;
        private static bool state_mag_recount = false;

        /// <summary>
        /// Read by UpdAdditionalQuery to build a symbol prefix filter; option 1 takes precedence
        /// over option 2.
        /// </summary>
        private static bool option_update_1 = false;
        private static bool option_update_2 = false;
        private static string option_update_1_prefix = null;
        private static string option_update_2_prefix = null;

        //Variables
        private DBASE dbase = new DBASE();

        /// <summary>
        /// Shared LOG used for trace and error logs and for the &lt;reason&gt; code in UPDATE_END;
        /// several methods create their own local LOG or DBASE instead of using the fields.
        /// </summary>
        private LOG log = new LOG();
        private CONVERT convert = new CONVERT();
        private SEND send = new SEND();

        /// <summary>
        /// Fills the static settings from the "setup" section and the warehouse section. Most flags
        /// sit in their own try block, so a missing or unparsable value leaves the field at its
        /// previous value (the initializer on the first call).
        /// </summary>
        public void READ_SETUP()
        {
            MAIN_DATA main_data = new MAIN_DATA();
            INI_STEP1 = main_data.load_ini("setup", "option_step1");
            OPTION_STEP12 = main_data.load_inistring("setup", "option_step12");
            WM = main_data.load_ini("setup", "subiekt_magazyn");
            folder_pic = main_data.load_inistring("setup", "folder_pic");
            FTP_host = main_data.load_inistring("setup", "host");
            URL = main_data.load_inistring("setup", "url");
            FTP_user = main_data.load_inistring("setup", "user");
            FTP_pass = main_data.load_inistring("setup", "pass");
            FTP_patch = main_data.load_inistring("setup", "path");
            AKT_MIN_PRICE = main_data.load_inistring("setup", "akt_min_price");

            // Not guarded: if the upload_pic value is missing or is not "True"/"False", the
            // exception leaves READ_SETUP here, and none of the settings after this line are read.
            UPLOAD_PIC = bool.Parse(main_data.load_inistring("setup", "upload_pic").ToString());

            //domyslna cena przekazywana do sklepu aktualizacji
            INI_domyslna_cena_nazwa = main_data.load_inistring("setup", "domyslna_cena_nazwa");
            // An empty setting falls back to the tc_CenaNetto1 column.
            if (INI_domyslna_cena_nazwa == "")
            {
                INI_domyslna_cena_nazwa = "tc_CenaNetto1";
            }

            //wszystkie magazyny
            try
            {
                ALL_MAG_AKT = bool.Parse(main_data.load_inistring("setup", "all_mag_akt").ToString());
            }
            catch
            {
            }
            //wlacz automatyczne zamowienia
            try
            {
                ORDER_ZERO = bool.Parse(main_data.load_inistring("setup", "order_zero").ToString());
            }
            catch
            {
            }

            try
            {
                ORDER_ZERO_SPEC = bool.Parse(main_data.load_inistring("setup", "order_zero_spec").ToString());
            }
            catch
            {
            }

            try
            {
                ORDER_ZERO_PRICE_START = main_data.load_inistring("setup", "order_zero_price_start");
            }
            catch
            {
            }
            // The six switches share one try, so one bad value resets all six to true, including
            // those already parsed; e.g. upd1=False with an invalid upd3 ends with upd1 true.
            try
            {
                upd1 = bool.Parse(main_data.load_inistring("setup", "upd1").ToString());

                upd2 = bool.Parse(main_data.load_inistring("setup", "upd2").ToString());

                upd3 = bool.Parse(main_data.load_inistring("setup", "upd3").ToString());

                upd4 = bool.Parse(main_data.load_inistring("setup", "upd4").ToString());

                upd5 = bool.Parse(main_data.load_inistring("setup", "upd5").ToString());

                upd6 = bool.Parse(main_data.load_inistring("setup", "upd6").ToString());
            }
            catch (Exception)
            {
                upd1 = true;
                upd2 = true;
                upd3 = true;
                upd4 = true;
                upd5 = true;
                upd6 = true;
            }
            // update_www, upd7, upd8 and upd9 each fall back to true on their own when unreadable.
            try
            {
                update_www = bool.Parse(main_data.load_inistring("setup", "update_www").ToString());
            }
            catch
            {
                update_www = true;
            }
            try
            {
                upd7 = bool.Parse(main_data.load_inistring("setup", "upd7").ToString());
            }
            catch
            {
                upd7 = true;
            }

            try
            {
                upd8 = bool.Parse(main_data.load_inistring("setup", "upd8").ToString());
            }
            catch
            {
                upd8 = true;
            }

            try
            {
                upd9 = bool.Parse(main_data.load_inistring("setup", "upd9").ToString());
            }
            catch
            {
                upd9 = true;
            }
            // Builds an OR list from the "magazyny"+base section: "num" entries, each "id|flag";
            // with entries "1|True", "2|False", "3|True" the result is "tw_Stan.st_MagId='1' or
            // tw_Stan.st_MagId='3'".
            ALL_MAG_AKT_STRING = null;
            int mm = 0;
            try
            {
                string baza = main_data.load_inistring("setup", "subiekt_baza").ToString();
                int magazynow = main_data.load_ini("magazyny" + baza, "num");
                for (int x = 0; x < magazynow; x++)
                {
                    // An entry without a '|' makes mag[1] throw, and the catch ends the scan,
                    // keeping only the warehouses added so far.
                    string[] mag = main_data.load_inistring("magazyny" + baza, x.ToString()).Split('|');
                    if (mag[1] == "True")
                    {
                        mm++;
                        if (mm == 1)
                        {
                            ALL_MAG_AKT_STRING = ALL_MAG_AKT_STRING + "tw_Stan.st_MagId='" + EscapeSqlText(mag[0]) + "'";
                        }
                        else
                        {
                            ALL_MAG_AKT_STRING = ALL_MAG_AKT_STRING + " or tw_Stan.st_MagId='" + EscapeSqlText(mag[0]) + "'";
                        }
                    }
                }
            }
            catch
            {
            }
            // With no marked warehouse the OR list is empty, so the all-warehouse mode is switched
            // off and tbwu never builds "where ()" from it.
            if (mm == 0)
            {
                ALL_MAG_AKT = false;
            }

            //przeliczanie jednostek sprzedazy
            try
            {
                price_recount = bool.Parse(main_data.load_inistring("setup", "price_recount").ToString());
            }
            catch
            {
            }
            try
            {
                state_mag_recount = bool.Parse(main_data.load_inistring("setup", "state_mag_recount").ToString());
            }
            catch
            {
            }
            // These four share one try; a failure keeps the values read before it and leaves the
            // rest unchanged.
            try
            {
                option_update_1 = bool.Parse(main_data.load_inistring("setup", "option_update_1").ToString());
                option_update_2 = bool.Parse(main_data.load_inistring("setup", "option_update_2").ToString());
                option_update_1_prefix = main_data.load_inistring("setup", "option_update_1_prefix").ToString();
                option_update_2_prefix = main_data.load_inistring("setup", "option_update_2_prefix").ToString();
            }
            catch { }
        }

        /// <summary>
        /// akt_line_start reads this after UPDATE returns to decide between success and error for
        /// the item.
        /// </summary>
        public int get_update_error()
        {
            return update_towar_error;
        }

        public void clear_update_error()
        {
            update_towar_error = 0;
        }

        /// <summary>
        /// Returns 1 only when the STAT reply is exactly "1"; any other reply gives 0.
        /// </summary>
        private int check_connection()
        {
            send.SEND_AND_LOAD("STAT", "<data>1</data>");
            if (send.Response() == "1")
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Sums ob_Ilosc over positions of this item in documents with dok_typ=15 and dok_Status=6,
        /// keeping the text before the first ',' of each value, so "12,0000" counts as 12 and
        /// unparsable values are skipped. Returns true only when current stock is zero or below and
        /// stock plus that sum is positive; e.g. itemId_avl -2 and 5 ordered gives 3 &gt; 0, so
        /// true. With no matching rows it returns false and leaves zamowiona_ilosc_u_dostawcy
        /// unchanged.
        /// </summary>
        private bool znacznik()
        {
            dbase.SA("dok__Dokument inner join dok_Pozycja on dok__Dokument.dok_Id=dok_Pozycja.ob_DokHanId", "dok_typ=15 and dok_Status=6 and dok_Pozycja.ob_TowId=" + itemId.ToString());
            int rows = dbase.GET_ROWS_COUNT();
            if (rows > 0)
            {
                int ilosc_towaru_u_dostawcy_w_KD = 0;
                for (int x = 0; x < rows; x++)
                {
                    try
                    {
                        string[] ilosc = dbase.dax().Tables[0].Rows[x]["ob_Ilosc"].ToString().Split(',');
                        ilosc_towaru_u_dostawcy_w_KD = ilosc_towaru_u_dostawcy_w_KD + int.Parse(ilosc[0]);
                    }
                    catch
                    {
                    }
                }
                zamowiona_ilosc_u_dostawcy = ilosc_towaru_u_dostawcy_w_KD;
                if (itemId_avl + ilosc_towaru_u_dostawcy_w_KD > 0 && itemId_avl <= 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Every reply other than exactly "OK" counts as an error. A reply that begins with "Blad
        /// walidacji kodu" is copied, minus any "OK", to MainForm.update_error_reason. Any other
        /// reply is base64-encoded with '&gt;' replaced by "%3e" and reported through
        /// RESPONSE_ERROR. That report goes through send directly, so it is not itself checked or
        /// counted, and a failure while reporting is ignored.
        /// </summary>
        private void Send(string command, string data)
        {
            send.SEND_AND_LOAD(command, data);
            if (send.Response() != "OK")
            {
                error_response_text = send.Response();
                if (send.Response().IndexOf("Blad walidacji kodu") == 0)
                {
                    MainForm.update_error_reason = "\n" + send.Response().Replace("OK", "");
                }
                else
                {
                    try
                    {
                        string base64Text = convert.base64Encode(error_response_text.Replace(">", "%3e"));
                        send.SEND_AND_LOAD("RESPONSE_ERROR", "<itemId>" + itemId + "</itemId><command>" + command + "</command><error>" + base64Text + "</error>");
                    }
                    catch
                    {
                    }
                }
                update_towar_error++;
            }
        }

        /// <summary>
        /// Any exception from the lookup gives "" instead of passing up.
        /// </summary>
        public string get_update_name(int itemId)
        {
            string name = null;
            try
            {
                name = dbase.SO("tw_Nazwa", "tw__Towar", "tw_Id='" + itemId + "'");
            }
            catch
            {
                name = "";
            }
            return name;
        }

        /// <summary>
        /// Runs prepare_data on a background thread only when the item row is found, otherwise
        /// sends SWITCH_OFF. While the thread runs, the loop waits up to 10 ms at a time and calls
        /// Application.DoEvents, so the calling UI thread keeps handling messages, including timer
        /// ticks, until the worker ends. this.itemId is assigned only on the found path.
        /// </summary>
        public void UPDATE(int itemId)
        {
            dbase.SO("tw_SklepInternet", "tw__Towar", "tw_Id='" + itemId + "'");

            if (dbase.GET_ROWS_COUNT() > 0)
            {
                this.itemId = itemId;
                ManualResetEvent doneEvent = new ManualResetEvent(false);
                Thread updatenow = new Thread(prepare_data);
                updatenow.IsBackground = true;
                updatenow.Name = "thread1";
                updatenow.Start();
                while (updatenow.IsAlive)
                {
                    if (WaitHandle.WaitAll(new ManualResetEvent[] { doneEvent }, 10, true))
                    {
                        break;
                    }
                    Application.DoEvents();
                }
            }
            else
            {
                Send("SWITCH_OFF", "<itemId>" + itemId + "</itemId>");
            }
            // The item's entry in ElreLor_IDs is removed after both paths, whether it was updated
            // or switched off.
            dbase.delete("ElreLor_IDs", "itemId='" + itemId + "'");
        }

        /// <summary>
        /// Returns the SQL piece that upload_rekord places between the table name and nazwa_where;
        /// the selector matches the IKWT column list. E.g. selector 10 with an empty nazwa_where
        /// yields "select * from tw__towar  where tw_Id =5". An unknown selector returns null,
        /// which string concatenation treats as empty.
        /// </summary>
        private string tbwu(int swith)
        {
            string addition = null;
            if (INI_STEP1 == 1)
            {
                addition = "";
            }
            else
            {
                addition = "";
            }
            string result = null;
            switch (swith)
            {
                case 0:
                    result = " where tw_Id";
                    break;

                case 1:
                    result = " where grt_Id>1";
                    break;

                case 2:
                    result = " inner join tw__Towar on tw_Cena.tc_IdTowar=tw__Towar.tw_Id";
                    break;

                case 3:
                    // Case 3 filters by the single warehouse WM or by the OR list; case 11 always
                    // uses the list and is only built when ALL_MAG_AKT is true, where READ_SETUP
                    // guarantees the list is not empty.
                    if (ALL_MAG_AKT == false)
                    {
                        result = " inner join tw__Towar on tw_Stan.st_TowId=tw__Towar.tw_Id where tw_Stan.st_MagId='" + WM + "' " + addition + "";
                    }
                    else
                    {
                        result = " inner join tw__Towar on tw_Stan.st_TowId=tw__Towar.tw_Id where (" + ALL_MAG_AKT_STRING + ") " + addition + "";
                    }
                    break;

                case 4:
                    result = "";
                    break;

                case 5:
                    result = " inner join tw__Towar on tw_ZdjecieTw.zd_IdTowar=tw__Towar.tw_Id";
                    break;

                case 6:
                    result = "";
                    break;

                case 7:
                    result = " INNER JOIN adr__Ewid ON adr_IdObiektu=kh_Id where adr__Ewid.adr_TypAdresu='1'";
                    break;

                case 8:
                    result = "";
                    break;

                case 9:
                    result = " inner join tw__towar on  tw__Towar.tw_IdGrupa=sl_GrupaTw.grt_Id";
                    break;

                case 10:
                    result = " where tw_Id";
                    break;
                case 11:
                    result = " inner join tw__Towar on tw_Stan.st_TowId=tw__Towar.tw_Id where (" + ALL_MAG_AKT_STRING + ") " + addition + "";
                    break;

                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Column lists per table selector: with wn == 1 it returns the list length as text,
        /// otherwise the name at index wh, and an index past the end throws
        /// IndexOutOfRangeException. Any unknown selector returns "1". upload_rekord uses these
        /// names as column lookups, as tag names and as switch labels; that switch compares
        /// case-sensitively, so "tw_nazwa" and "tw_opis" must keep this spelling to get their
        /// special encoding.
        /// </summary>
        private string IKWT(int control, int wh, int wn)
        {
            switch (control)
            {
                case 0:
                    string[] towarfields = new string[]{
                          "tw_Id"
                          ,"tw_zablokowany"
                          ,"tw_symbol"
                          ,"tw_nazwa"
                          ,"tw_opis"
                          ,"tw_PKWiU"
                          ,"tw_SWW"
                          ,"tw_IdGrupa"
                          ,"tw_SklepInternet"
                          ,"tw_IdVatSp"
                          ,"tw_Masa"
                          ,"tw_IdProducenta"
                          ,"tw_Pole1"
                          ,"tw_Pole2"
                          ,"tw_Pole3"
                          ,"tw_Pole4"
                          ,"tw_Pole5"
                          ,"tw_Pole6"
                          ,"tw_Pole7"
                          ,"tw_Pole8"
                          ,"tw_DostSymbol"
                          ,"tw_JednMiary"
                          ,"tw_IdOpakowanie"
                          ,"tw_IdKrajuPochodzenia"
                          ,"tw_CzasDostawy"
                          ,"tw_PodstKodKresk"
                          ,"tw_Rodzaj"
                    };
                    // Selector 0 lists 27 columns, the full field set sent in UPDATE_1.
                    if (wn == 1) { return towarfields.Length.ToString(); }
                    else { return towarfields[wh].ToString(); }

                case 1:
                    string[] grupatw = new string[]{
                         "grt_Id"
                        ,"grt_Nazwa"
                    };
                    if (wn == 1) { return grupatw.Length.ToString(); }
                    else { return grupatw[wh].ToString(); }

                case 2:
                    string[] cenatw = new string[]{
                         "tc_IdTowar"
                        ,"tc_CenaNetto1"
                        ,"tc_CenaBrutto1"
                        ,"tc_CenaNetto2"
                        ,"tc_CenaBrutto2"
                        ,"tc_CenaNetto3"
                        ,"tc_CenaBrutto3"
                        ,"tc_CenaNetto4"
                        ,"tc_CenaBrutto4"
                        ,"tc_CenaNetto5"
                        ,"tc_CenaBrutto5"
                        ,"tc_CenaNetto6"
                        ,"tc_CenaBrutto6"
                        ,"tc_CenaNetto7"
                        ,"tc_CenaBrutto7"
                        ,"tc_CenaNetto8"
                        ,"tc_CenaBrutto8"
                        ,"tc_CenaNetto9"
                        ,"tc_CenaBrutto9"
                        ,"tc_CenaNetto10"
                        ,"tc_CenaBrutto10"
                    };
                    if (wn == 1) { return cenatw.Length.ToString(); }
                    else { return cenatw[wh].ToString(); }

                case 3:
                    string[] staw = new string[]{
                         "st_TowId"
                        ,"st_Stan"
                    };
                    if (wn == 1) { return staw.Length.ToString(); }
                    else { return staw[wh].ToString(); }

                case 4:
                    string[] vatw = new string[]{
                         "vat_Id"
                        ,"vat_Stawka"
                    };
                    if (wn == 1) { return vatw.Length.ToString(); }
                    else { return vatw[wh].ToString(); }

                case 5:
                    string[] zdjecia = new string[]{
                         "zd_Id"
                        ,"zd_IdTowar"
                    };
                    if (wn == 1) { return zdjecia.Length.ToString(); }
                    else { return zdjecia[wh].ToString(); }

                case 6:
                    string[] cechatw = new string[]{
                         "ctw_Id"
                        ,"ctw_Nazwa"
                    };
                    if (wn == 1) { return cechatw.Length.ToString(); }
                    else { return cechatw[wh].ToString(); }

                case 7:
                    string[] khewid = new string[]{
                         "kh_Id"
                        ,"kh_Symbol"
                        ,"kh_Rodzaj"
                        ,"kh_REGON"
                        ,"kh_EMail"
                        ,"kh_IdGrupa"
                        ,"adr_TypAdresu"
                        ,"adr_Nazwa"
                        ,"adr_NazwaPelna"
                        ,"adr_Telefon"
                        ,"adr_Faks"
                        ,"adr_Ulica"
                        ,"adr_NrDomu"
                        ,"adr_NrLokalu"
                        ,"adr_Adres"
                        ,"adr_Kod"
                        ,"adr_Miejscowosc"
                        ,"adr_IdWojewodztwo"
                        ,"adr_IdPanstwo"
                        ,"adr_NIP"
                    };
                    if (wn == 1) { return khewid.Length.ToString(); }
                    else { return khewid[wh].ToString(); }

                case 8:
                    string[] grupkon = new string[]{
                         "grk_Id"
                        ,"grk_Nazwa"
                    };
                    if (wn == 1) { return grupkon.Length.ToString(); }
                    else { return grupkon[wh].ToString(); }

                case 9:
                    string[] grupatow = new string[]{
                         "grt_Id"
                        ,"grt_Nazwa"
                        ,"tw_id"
                    };
                    // This list's "tw_id" is written in lower case and is also used as the tag
                    // name.
                    if (wn == 1) { return grupatow.Length.ToString(); }
                    else { return grupatow[wh].ToString(); }

                case 10:
                    string[] opisatw = new string[]{
                         "tw_Id"
                        ,"tw_Charakter"
                        ,"tw_Uwagi"
                    };
                    if (wn == 1) { return opisatw.Length.ToString(); }
                    else { return opisatw[wh].ToString(); }

                default:
                    return "1";
            }
        }

        /// <summary>
        /// Sends the item's tw_Stan rows as UPDATE_3 through the generic upload_rekord path with
        /// selector 3; it relies on the itemId field, and any exception is swallowed.
        /// </summary>
        public void prepare_data_state()
        {
            try
            {
                upload_rekord("UPDATE_3", "tw_Stan", "and tw_Stan.st_Towid", itemId, 3);
            }
            catch { }
        }

        /// <summary>
        /// A missing row or unparsable value falls back to 1.
        /// </summary>
        public int tw_Rodzaj(int itemId)
        {
            int rodzaj = 0;
            try
            {
                rodzaj = int.Parse(dbase.SO("tw_Rodzaj", "tw__Towar", "tw_ID='" + itemId.ToString() + "'").ToString());
            }
            catch
            {
                rodzaj = 1; //szablon zostanie uzyty jako towar
            }
            return rodzaj;
        }

        /// <summary>
        /// Per-item worker started by UPDATE. It first records the active flag through
        /// LocalBaseInShop, then checks the name, then sends the item's sections in a fixed order,
        /// each guarded by its upd switch. It ends with UPDATE_END, which reports the duration and
        /// any errors. Nothing is sent at all when LocalBaseInShop returns false.
        /// </summary>
        public void prepare_data()
        {
            string[] towar = dbase.SOA("tw_SklepInternet,tw_Nazwa,tw_Rodzaj", "tw__Towar", "tw_Id='" + itemId + "'");
            // The row may be gone, or the select failed, since UPDATE found it.
            if (towar[0] == "")
            {
                return;
            }
            bool towar_aktywny = bool.Parse(towar[0]);
            string itemName = towar[1];
            int tw_rodzaj = int.Parse(towar[2]);

            // Active items always continue; inactive ones continue only when they were never
            // recorded or were last recorded as active, so an item is switched off once.
            bool to_shop = LocalBaseInShop(itemId, towar_aktywny);
            itemId_not_for_shop = 0;
            if (towar_aktywny == false)
            {
                itemId_not_for_shop = 1;
            }
            if (to_shop)
            {
                if (towar_aktywny)
                {
                    StepDisplay(5, "Sprawdzanie nazwy");
                    DateTime time_top = System.DateTime.Now;
                    LogNow("Sprawdzanie czy nazwa jest zgodna");
                    // A failed name check is seen only through update_towar_error, which
                    // akt_line_start clears after each item, so the test below reflects this reply
                    // when driven from a run.
                    Send("CHECK_NAME", "<name>" + Uri.EscapeDataString(itemName) + "</name>");
                    LogNow("Koniec sprawdzania zgodnosci nazwy");
                    // Only type 1 items stop on a failed name check; other types go on, but the
                    // counter stays above zero, so their UPDATE_END carries the error data.
                    if (update_towar_error > 0 && tw_rodzaj == 1)
                    {
                        Send("ERROR_NAME", "<itemId>" + itemId.ToString() + "</itemId><name>" + Uri.EscapeDataString(itemName) + "</name><tw_rodzaj>" + tw_rodzaj + "</tw_rodzaj>");
                        LogNow("Nazwa niezgodna , blad aktualizacji");
                        log.save_error_log("Bledna nazwa towaru");
                        
                        DANE_ZE_SKLEPU dane = new DANE_ZE_SKLEPU();
                        dane.prepare_list_for_akt_data();
                        // The time is built from unpadded hour and minute, so 9:05 is written as
                        // "9:5".
                        dane.LIST_ADD(itemName + "|błąd aktualizacji|" + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString());
                    }
                    else
                    {
                        // Sent for every item type, before the check for supported types.
                        Send("SERVICE_TW_RODZAJ", "<itemId>" + itemId.ToString() + "</itemId><tw_rodzaj>" + tw_rodzaj + "</tw_rodzaj>");
                        // Types 1, 2 and 8 are handled; any other type only shows a message,
                        // though CHECK_ITEMID and UPDATE_END below still run.
                        if (tw_rodzaj==1 || tw_rodzaj ==2 || tw_rodzaj ==8)
                        {
                            // These four exact names, compared case-sensitively, send a single
                            // command each and skip the whole data upload.
                            if (itemName == "WYSYŁKA0")
                            {
                                Send("UPDATE_14", "<itemId>" + itemId.ToString() + "</itemId>");
                                StepDisplay(100, "Aktualizacja informacji o wysyłce");
                            }
                            else if (itemName == "WYSYŁKA")
                            {
                                Send("UPDATE_10", "<itemId>" + itemId.ToString() + "</itemId>");
                                StepDisplay(100, "Aktualizacja informacji o wysyłce");
                            }
                            else if (itemName == "POBRANIE0")
                            {
                                Send("UPDATE_15", "<itemId>" + itemId.ToString() + "</itemId>");
                                StepDisplay(100, "Aktualizacja informacji o wysyłce");
                            }
                            else if (itemName == "POBRANIE")
                            {
                                Send("UPDATE_12", "<itemId>" + itemId.ToString() + "</itemId>");
                                StepDisplay(100, "Aktualizacja informacji o wysyłce");
                            }
                            else
                            {
                                // Independent of the current item: takes the first document whose
                                // dok_DoDokNrPelny contains "ID zamówienia" and sends the text
                                // after its first ':' as <rand>. It then overwrites
                                // dok_DoDokNrPelny with that text, so the LIKE filter stops
                                // matching and each document is sent once. With no such document,
                                // Rows[0] throws and the catch skips the step.
                                try
                                {
                                    dbase.SA("dok__Dokument", "dok_DoDokId!='' and dok_DoDokNrPelny like '%ID zamówienia%'");
                                    string znacznik = dbase.dax().Tables["dok__Dokument"].Rows[0]["dok_DoDokId"].ToString();
                                    if (znacznik != "")
                                    {
                                        string[] nr_pelny = dbase.dax().Tables["dok__Dokument"].Rows[0]["dok_DoDokNrPelny"].ToString().Split(':');
                                        send.SEND_AND_LOAD("TRAN_REALIZE", "<rand>" + nr_pelny[1] + "</rand><doknrpelny>" + dbase.dax().Tables["dok__Dokument"].Rows[0]["Dok_NrPelny"].ToString() + "</doknrpelny>");
                                        dbase.update("dok__Dokument", "dok_DoDokNrPelny='" + EscapeSqlText(nr_pelny[1]) + "'", "dok_DoDokId='" + EscapeSqlText(znacznik) + "'");
                                        MainForm.TheMainForm.show_baloon("zrealizowano_zamowienie", nr_pelny[1]);
                                    }
                                }
                                catch (Exception)
                                {
                                }

                                try
                                {
                                    // Same pattern for documents whose dok_Podtytul contains
                                    // "NP:": for "NP:123" the number sent is "123", only the part
                                    // between the first and second ':'. The subtitle is replaced
                                    // by it so the document is not picked up again. A reply
                                    // starting with '|' shows its second field; an exact "OK"
                                    // shows the other balloon.
                                    dbase.SA("dok__Dokument", "dok_NrPelnyOryg like '%ID zamówienia%' and dok_Podtytul like '%NP:%'");
                                    string znacznik = dbase.dax().Tables["dok__Dokument"].Rows[0]["dok_Podtytul"].ToString();
                                    if (znacznik != "")
                                    {
                                        string id = dbase.dax().Tables["dok__Dokument"].Rows[0]["dok_Id"].ToString();
                                        string[] nr_pelny = dbase.dax().Tables["dok__Dokument"].Rows[0]["dok_NrPelnyOryg"].ToString().Split(':');
                                        string[] podtytul = dbase.dax().Tables["dok__Dokument"].Rows[0]["dok_Podtytul"].ToString().Split(':');
                                        string numer_paczki = podtytul[1];
                                        string rand = nr_pelny[1];
                                        dbase.update("dok__Dokument", "dok_Podtytul='" + EscapeSqlText(numer_paczki) + "'", "dok_Id='" + EscapeSqlText(id) + "'");

                                        send.SEND_AND_LOAD("TRAN_SEND_SHIPP_NUMBER", "<rand>" + rand + "</rand><np>" + numer_paczki + "</np>");
                                        if (send.Response().IndexOf('|') == 0)
                                        {
                                            string[] odpowiedz = send.Response().Split('|');
                                            MainForm.TheMainForm.show_baloon("wyslanojuz_idpaczki", odpowiedz[1]);
                                        }
                                        else if (send.Response() == "OK")
                                        {
                                            MainForm.TheMainForm.show_baloon("wyslano_idpaczki", "Numer nadanej paczki");
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                try
                                {
                                    // Takes the first entry of ElreLor_removed_tran; only when no
                                    // document with that dok_NrPelny exists any more is
                                    // TRAN_REMOVED sent and the entry deleted, otherwise it stays
                                    // to be checked during the next item's update.
                                    dbase.SA("ElreLor_removed_tran", "tran_name!=''");
                                    string removed_pp = dbase.dax().Tables["ElreLor_removed_tran"].Rows[0]["tran_name"].ToString();
                                    dbase.SA("dok__Dokument", "dok_NrPelny='" + EscapeSqlText(removed_pp) + "'");
                                    int rows = dbase.GET_ROWS_COUNT();
                                    if (rows == 0)
                                    {
                                        if (removed_pp != "")
                                        {
                                            Send("TRAN_REMOVED", "<tran_name>" + removed_pp + "</tran_name>");
                                            dbase.delete("ElreLor_removed_tran", "tran_name='" + EscapeSqlText(removed_pp) + "'");
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                if (towar_aktywny == true)
                                {
                                    // Order matters: UPDATE_1 sends the 27 item columns (plus
                                    // custom fields), then UPDATE_111 the aggregated row from
                                    // large_query, before the optional sections.
                                    Send("ACTIVE", "<active>True</active><itemId>" + itemId + "</itemId>");
                                    LogNow("wlaczanie towaru poniewaz jest aktywny");
                                    upload_rekord("UPDATE_1", "tw__towar", "", itemId, 0);
                                    LogNow("UPDATE_1");
                                    large_query(itemId);
                                    LogNow("UPDATE_111");
                                    if (upd1)
                                    {
                                        StepDisplay(10, "Aktualizacja ceny towaru");
                                        upload_rekord("UPDATE_2", "tw_Cena", "and tw_Cena.tc_IdTowar", itemId, 2);
                                        LogNow("UPDATE_2");
                                    }

                                    // AKT_AVL sets itemId_avl, which znacznik reads while UPDATE_9
                                    // is built below; with upd2 off that value is left from an
                                    // earlier item.
                                    if (upd2)
                                    {
                                        StepDisplay(20, "Aktualizacja dostępności");
                                        AKT_AVL();
                                        LogNow("AKT_AVL");
                                    }

                                    // Turning a switch off does not just skip the section: the
                                    // matching "_remove" command is sent instead, for upd3 to
                                    // upd6.
                                    if (upd3)
                                    {
                                        StepDisplay(30, "Aktualizacja opisów");
                                        // Selector 10 reads tw_Charakter, which upload_rekord
                                        // sends as an HTML file by FTP when its hash changed, not
                                        // as a tag.
                                        upload_rekord("UPDATE_4", "tw__towar", "", itemId, 10);
                                        LogNow("UPDATE_4");
                                    }
                                    else
                                    {
                                        StepDisplay(40, "Usuwanie opsiów towarów");
                                        Send("UPDATE_4_remove", "<itemId>" + itemId + "</itemId>");
                                    }

                                    if (upd4)
                                    {
                                        StepDisplay(50, "Aktualizacja grupy towarowej");
                                        upload_rekord("UPDATE_5", "sl_GrupaTw", "where tw__Towar.tw_Id", itemId, 9);
                                        LogNow("UPDATE_5");
                                    }
                                    else
                                    {
                                        StepDisplay(50, "Usuwanie informacji o grupie towarowej");
                                        Send("UPDATE_5_remove", "<itemId>" + itemId + "</itemId>");
                                    }
                                    if (upd5)
                                    {
                                        StepDisplay(60, "Aktualizacja cech towarów");
                                        // IDTOWAR2PM runs as the argument, before upload_data, so
                                        // it sets id_grupy_glownej for this item before the prefix
                                        // is used.
                                        upload_data("UPDATE_6", IDTOWAR2PM(itemId));
                                        LogNow("UPDATE_6");
                                    }
                                    else
                                    {
                                        StepDisplay(60, "Usuwanie informacji o cechach towarów");
                                        Send("UPDATE_6_remove", "<itemId>" + itemId + "</itemId>");
                                    }

                                    if (upd6)
                                    {
                                        StepDisplay(70, "Aktualizacja producenta");
                                        // IDTOWAR2PRODUCER does not set id_grupy_glownej, so
                                        // UPDATE_7 gets the prefix left by UPDATE_6; with upd5 off
                                        // that is an earlier item's prefix, or null before any.
                                        upload_data("UPDATE_7", IDTOWAR2PRODUCER(itemId));
                                        LogNow("UPDATE_7");
                                    }
                                    else
                                    {
                                        StepDisplay(70, "Usuwanie informacji o producencie");
                                        Send("UPDATE_7_remove", "<itemId>" + itemId + "</itemId>");
                                    }

                                    StepDisplay(75, "Aktualizacja gratisów");
                                    // Operands are evaluated left to right, so znacznik() runs
                                    // before zamowiona_ilosc_u_dostawcy is appended and <ordered>
                                    // carries the value it just computed.
                                    Send("UPDATE_9", "<is_gratis>" + is_gratis + "</is_gratis><itemId>" + itemId + "</itemId><stat>" + OPTION_STEP12 + "</stat><znacznik>" + (znacznik()) + "</znacznik><ordered>" + zamowiona_ilosc_u_dostawcy + "</ordered>");
                                    LogNow("UPDATE_9");
                                    if (UPLOAD_PIC == true)
                                    {
                                        LogNow("ID2PIC");
                                        // ID2PIC returns false when the picture fingerprint
                                        // changed; only then are the files rewritten and uploaded.
                                        if (ID2PIC(itemId) == false)
                                        {
                                            StepDisplay(80, "Aktualizacja zdjęć towarów");
                                            upload_pic(itemId);
                                            LogNow("upload_pic");
                                        }
                                        else
                                        {
                                            StepDisplay(80, "Aktualizacja zdjęć - pomijanie...");
                                            LogNow("UPDATE_8 - brak zmian CRC");
                                        }
                                        // If the fingerprint query in ID2PIC failed, all_num_pic
                                        // keeps its previous value, so this test can use an
                                        // earlier item's count.
                                        if (all_num_pic == 0)
                                        {
                                            Send("UPDATE_16", "<itemId>" + itemId.ToString() + "</itemId>");
                                        }
                                    }

                                    StepDisplay(90, "Aktualizacja ceny domyślnej");
                                    // The bools render as "True" or "False" in the payload.
                                    Send("UPDATE_13", "<itemId>" + itemId.ToString() + "</itemId><sell>" + ORDER_ZERO.ToString() + "</sell><order_zero_spec>" + ORDER_ZERO_SPEC + "</order_zero_spec><order_zero_price_start>" + ORDER_ZERO_PRICE_START + "</order_zero_price_start>");
                                    LogNow("UPDATE_13");
                                }
                            }
                        }
                        else
                        {
                            StepDisplay(100, "Nieobsługiwany typ towaru");
                        }

                        if (tw_rodzaj == 1)
                        {
                            // A reply that is not an integer leaves itemId_exist at 0, which
                            // akt_line_start reports as an error unless the item is marked as not
                            // for shop.
                            send.SEND_AND_LOAD("CHECK_ITEMID", "<itemId>" + itemId + "</itemId>");
                            LogNow("CHECK_ITEMID");
                            try
                            {
                                itemId_exist = int.Parse(send.Response().ToString());
                            }
                            catch
                            {
                                itemId_exist = 0;
                            }
                        }
                        else
                        {
                            itemId_exist = 1;
                        }
                    }

                    // czas aktualizacji
                    VERSION ver = new VERSION();
                    DateTime time_end = System.DateTime.Now;
                    // Duration runs from just before the name check to here, so it includes every
                    // command sent for the item.
                    TimeSpan ts = time_end - time_top;
                    LogNow("UPDATE_END");

                    // With errors, the LogNow entries are joined with a trailing '|' ("a" and "b"
                    // give "a|b|"), base64-encoded and sent as <upd_data>, and the list is emptied
                    // for the next item.
                    if (update_towar_error > 0)
                    {
                        string data = null;
                        for (int i = 0; i < error_while_update.Count; i++)
                        {
                            data = data + error_while_update[i].ToString() + "|";
                        }
                        error_while_update.Clear();
                        Send("UPDATE_END", "<du>" + ts.ToString() + "</du><nfs>" + itemId_not_for_shop.ToString() + "</nfs><upd_data>" + convert.base64Encode(data) + "</upd_data><itemId>" + itemId + "</itemId><error>" + update_towar_error + "</error>" + "<name>" + convert.replacer(itemName) + "</name><wersja_updatera>" + MainForm.UPDATER_VERSION + "</wersja_updatera><reason>" + log.GET_ERROR_CODE() + "</reason>" + "");
                    }
                    else
                    {
                        // tw_WWW is written only for items that had no error replies so far.
                        if (update_www)
                        {
                            insert_www(itemId);
                        }
                        Send("UPDATE_END", "<du>" + ts.ToString() + "</du><nfs>" + itemId_not_for_shop.ToString() + "</nfs><itemId>" + itemId + "</itemId><error>" + update_towar_error + "</error>" + "<name>" + convert.replacer(itemName) + "</name><wersja_updatera>" + MainForm.UPDATER_VERSION + "</wersja_updatera><reason>" + log.GET_ERROR_CODE() + "</reason>" + "");
                    }
                    LogNow("koniec aktualizacji towaru");
                    StepDisplay(100, "Koniec aktualizacji towaru");
                }
                else
                {
                    // Item was active before and is now unchecked: switches it off and sends
                    // UPDATE_END with a zero duration and no error list.
                    StepDisplay(100, "Koniec aktualizacji towaru");
                    Send("ACTIVE", "<active>False</active><itemId>" + itemId + "</itemId>");
                    LogNow("Wyłączanie odznaczonego towaru");
                    Send("UPDATE_END", "<du>00:00:00</du><nfs>" + itemId_not_for_shop.ToString() + "</nfs><itemId>" + itemId + "</itemId><error>" + update_towar_error + "</error>" + "<name>" + convert.replacer(itemName) + "</name><wersja_updatera>" + MainForm.UPDATER_VERSION + "</wersja_updatera><reason>" + log.GET_ERROR_CODE() + "</reason>" + "");
                }
            }
        }

        /// <summary>
        /// Link is URL + "/show.php?id=" + id, cut to its first 250 characters; e.g. a
        /// 240-character URL plus 13 fixed characters and a 4-digit id is 257 long, so the last 7
        /// characters are dropped.
        /// </summary>
        private void insert_www(int itemId)
        {
            string url_www = URL + "/show.php?id=" + itemId.ToString();
            string url_result = null;
            if (url_www.Length > 250)
            {
                url_result = url_www.Substring(0, 250);
            }
            else
            {
                url_result = url_www;
            }
            dbase.update("tw__Towar", "tw_WWW='" + EscapeSqlText(url_result) + "'", "tw_Id='" + itemId + "'");
        }

        public int check_if_itemId_exists()
        {
            return itemId_exist;
        }

        /// <summary>
        /// Uploads _pic/{itemId}_{x}.jpg for x below liczba_zdjec, which ID2PIC set just before.
        /// Each file gets its own login and a close in finally. After each upload UPDATE_8 is sent
        /// through send directly, so its reply is not counted as an item error. A reply other than
        /// "OK" or any exception deletes the ElreLor_pic row, so the next ID2PIC sees no stored
        /// fingerprint and writes the files again. Files missing on disk are skipped.
        /// </summary>
        private void upload_pic(int itemId)
        {
            try
            {
                FtpClient clientinternet = new FtpClient(FTP_host, crypting.crypt_data.decode(FTP_user), crypting.crypt_data.decode(FTP_pass), FTP_patch + "/_pic");
                // More than 15 pictures are capped at 15, and the cap is written back into the
                // field.
                if (liczba_zdjec > 15)
                {
                    liczba_zdjec = 15;
                }
                for (int x = 0; x < liczba_zdjec; x++)
                {
                    if (System.IO.File.Exists("_pic/" + itemId.ToString() + "_" + x.ToString() + ".jpg"))
                    {
                        try
                        {
                            clientinternet.Login();
                            try
                            {
                                clientinternet.BinaryMode = true;
                                clientinternet.Upload("_pic/" + itemId.ToString() + "_" + x.ToString() + ".jpg", false);
                            }
                            finally
                            {
                                clientinternet.Close();
                            }
                            send.SEND_AND_LOAD("UPDATE_8", "<pic>" + itemId.ToString() + "</pic><x>" + x + "</x>");
                            if (send.Response() != "OK")
                            {
                                dbase.delete("ElreLor_pic", "Pic_Id='" + itemId.ToString() + "'");
                            }
                            LogNow("UPDATE_8");
                        }
                        catch (Exception)
                        {
                            dbase.delete("ElreLor_pic", "Pic_Id='" + itemId.ToString() + "'");
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns "producerId^base64(name)|" for the first producer row whose address type is '1',
        /// or the text "null". upload_data splits "null" into a single piece, so it sends
        /// &lt;num&gt;0&lt;/num&gt; and no data.
        /// </summary>
        private string IDTOWAR2PRODUCER(int ID_towar)
        {
            DBASE dbase = new DBASE();
            dbase.EXECUTE_SELECT("select adr_IdObiektu,adr_Nazwa from tw__Towar inner join Adr__Ewid on tw__Towar.tw_IdProducenta = Adr__Ewid.adr_IdObiektu where adr_TypAdresu='1' and tw_Id='" + ID_towar.ToString() + "'", "tw__Towar");
            if (dbase.GET_ROWS_COUNT() > 0)
            {
                return dbase.dax().Tables["tw__Towar"].Rows[0][0].ToString() + "^" + convert.base64Encode(dbase.dax().Tables["tw__Towar"].Rows[0][1].ToString()) + "|";
            }
            else
            {
                return "null";
            }
        }

        /// <summary>
        /// MD5 of the ASCII bytes of the text as 32 lowercase hex digits; characters outside ASCII
        /// are encoded as '?' before hashing.
        /// </summary>
        public static string MD5Encrypt(string valueString)
        {
            string result = string.Empty;
            MD5CryptoServiceProvider MD5Obj = new MD5CryptoServiceProvider();
            Byte[] buffer = Encoding.ASCII.GetBytes(valueString);
            buffer = MD5Obj.ComputeHash(buffer);
            for (int counter = 0; counter < buffer.Length; counter++)
                result += buffer[counter].ToString("x2").ToLower();
            return result;
        }

        /// <summary>
        /// Returns true when the item's pictures match the fingerprint stored in ElreLor_Pic, false
        /// when they were rewritten to disk. The fingerprint is the MD5 of the text of a sum, taken
        /// in zd_Glowne-descending order, of each picture's byte length plus its zd_Id times its
        /// position. Two pictures of 1000 and 2000 bytes with ids 7 and 9 give 1000 + 0 + 2000 + 9
        /// = 3009, hashed as "3009". The first picture's id never counts, and the int sum wraps
        /// silently on overflow.
        /// </summary>
        public bool ID2PIC(int itemId)
        {
            int tw_image_id = 0;
            string crc = null;
            string crcdb = null;
            int rows = 0;

            try
            {
                dbase.EXECUTE_SELECT("select crc from ElreLor_Pic where Pic_id=" + itemId, "ElreLor_Pic");
                rows = dbase.GET_ROWS_COUNT();
                if (rows > 0)
                {
                    crcdb = dbase.dax().Tables["ElreLor_Pic"].Rows[0]["crc"].ToString();
                }
            }
            catch { }

            try
            {                
                dbase.EXECUTE_SELECT("select DATALENGTH(zd_Zdjecie),zd_Id from tw_ZdjecieTw where zd_IdTowar=" + itemId + " order by zd_Glowne desc", "tw_ZdjecieTw");
                rows = dbase.GET_ROWS_COUNT();
                // liczba_zdjec and all_num_pic are set from this count; if the query throws, both
                // keep their earlier values.
                liczba_zdjec = rows;
                if (rows > 0)
                {                    
                    for (int x = 0; x < rows; x++)
                    {
                        int id = int.Parse(dbase.dax().Tables["tw_ZdjecieTw"].Rows[x][1].ToString());
                        tw_image_id = tw_image_id + (int.Parse(dbase.dax().Tables["tw_ZdjecieTw"].Rows[x][0].ToString()) + (id * x));
                    }
                    crc = MD5Encrypt(tw_image_id.ToString());
                }
                all_num_pic = rows;
            }
            catch {}

            // Files are written in the same zd_Glowne order and named by position, so index x
            // matches the names upload_pic looks for; the stored fingerprint is replaced only if
            // all writes succeed.
            if (crcdb != crc)
            {
                // zmienil sie plik zdjecia aktualizuj
                try
                {
                    dbase.EXECUTE_SELECT("select * from tw_ZdjecieTw where zd_IdTowar=" + itemId + " order by zd_Glowne desc", "tw_ZdjecieTw");
                    rows = dbase.GET_ROWS_COUNT();
                    liczba_zdjec = rows;

                    if (rows > 0)
                    {
                        
                        for (int x = 0; x < rows; x++)
                        {
                            byte[] thumbnail1 = (byte[])dbase.dax().Tables["tw_ZdjecieTw"].Rows[x]["zd_Zdjecie"];
                            FileStream fileOnDisk1 = new FileStream("_pic/" + itemId.ToString() + "_" + x.ToString() + ".jpg", FileMode.Create, FileAccess.Write);
                            fileOnDisk1.Write(thumbnail1, 0, thumbnail1.Length);
                            fileOnDisk1.Flush();
                            fileOnDisk1.Close();
                        }
                        
                    }
                    dbase.delete("ElreLor_Pic", "Pic_Id='" + itemId.ToString() + "'");
                    dbase.insert("ElreLor_Pic", "Pic_Id,crc", "'" + itemId + "','" + crc + "'");

                }
                catch (Exception)
                {
                    MainForm.TheMainForm.baloon_flag = "error";
                    MainForm.TheMainForm.show_baloon("", "Wystąpił błąd zapisu zdjęcia na dysku komputera\nSprawdź czy program LanveRen\njest uruchomiony z uprawnieniami administratora");
                }
                // Returns false even when writing failed, so upload_pic still runs and uploads
                // whatever files exist.
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Sets id_grupy_glownej from the item's tw_IdGrupa and returns its features as
        /// "ctw_Id^ctw_Nazwa|" per feature, ordered by name. Any exception returns "", which
        /// upload_data sends as zero records. If the first query throws, id_grupy_glownej keeps its
        /// previous value.
        /// </summary>
        private string IDTOWAR2PM(int ID_towar)
        {
            string e = "";
            try
            {
                DBASE dbase = new DBASE();
                dbase.EXECUTE_SELECT("select tw_IdGrupa from tw__Towar where tw_Id='" + ID_towar.ToString() + "'", "tw__Towar");
                id_grupy_glownej = "<itemId>" + ID_towar.ToString() + "</itemId><menuid_cat>" + dbase.dax().Tables[0].Rows[0][0].ToString() + "</menuid_cat>";

                ArrayList ar = new ArrayList();
                dbase.EXECUTE_SELECT("select ctw_Id,ctw_Nazwa from sl_CechaTw inner join Tw_CechaTw on Tw_CechaTw.cht_IdCecha = sl_CechaTw.ctw_Id where Tw_CechaTw.cht_IdTowar='" + ID_towar.ToString() + "' order by ctw_Nazwa", "sl_CechaTw");
                int rows = dbase.GET_ROWS_COUNT();
                string x = null;
                if (rows > 0)
                {
                    for (int c = 0; c < rows; c++)
                    {
                        x = x + dbase.dax().Tables["sl_CechaTw"].Rows[c]["ctw_Id"].ToString() + "^" + dbase.dax().Tables["sl_CechaTw"].Rows[c]["ctw_Nazwa"].ToString() + "|";
                    }
                    e = x;
                }
                else
                {
                    e = "";
                }
            }
            catch
            {
            }
            return e;
        }

        /// <summary>
        /// Data holds records ended by '|' and fields split by '^'; the piece after the last '|' is
        /// dropped, so "3^A|8^B|" gives &lt;num&gt;2&lt;/num&gt; with tags data_0_0 to data_1_1,
        /// while "3^A" without the bar gives zero records. UPDATE_6 base64-encodes each field;
        /// other commands send fields as given. The whole payload, prefix and tags included, passes
        /// through convert.replacer.
        /// </summary>
        public void upload_data(string komenda, string data)
        {
            string[] rekordy = data.Split('|');
            string x = "<num>" + (rekordy.Length - 1) + "</num>";
            for (int i = 0; i < (rekordy.Length - 1); i++)
            {
                string[] pola = rekordy[i].Split('^');
                for (int j = 0; j < pola.Length; j++)
                {
                    switch (komenda)
                    {
                        case "UPDATE_6":
                            x = x + "<data_" + i + "_" + j + ">" + convert.base64Encode(pola[j]) + "</data_" + i + "_" + j + ">";
                            break;

                        default:
                            x = x + "<data_" + i + "_" + j + ">" + pola[j] + "</data_" + i + "_" + j + ">";
                            break;
                    }
                }
            }
            Send(komenda, convert.replacer(id_grupy_glownej + x));
        }

        /// <summary>
        /// Returns the krp_Nazwa for the id, or "" on any exception such as no matching row or an
        /// empty id that makes the WHERE clause incomplete.
        /// </summary>
        private string kod_kraju_2_name(string id)
        {
            string result = "";
            try
            {
                DBASE dbase = new DBASE();
                dbase.EXECUTE_SELECT("select * from sl_KrajPochodzenia where krp_Id=" + id.ToString() + "", "sl_KrajPochodzenia");
                result = dbase.dax().Tables[0].Rows[0]["krp_Nazwa"].ToString();
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Selects the rows of one table for one record id and sends only the first row, one tag
        /// per IKWT column, though &lt;num&gt; reports the full row count and &lt;num_rec&gt; is
        /// always 0. Per-column rules pick base64, country name lookup or omission. For the item
        /// table it also compares the MD5 of tw_Charakter with ElreLor_description and, when they
        /// differ, uploads the description as an HTML file by FTP. The stored hash is updated only
        /// after a successful upload.
        /// </summary>
        public void upload_rekord(string komenda, string nazwa_bazy, string nazwa_where, int id_rekordu, int baza_swith)
        {
            string tw_Charakter_crc_form_db = null;
            string tw_Charakter_crc = null;
            bool tw_Charakter = false;
            bool ftp_upload_failed = false;

            // The comparison is case-sensitive; prepare_data passes "tw__towar" in lower case for
            // UPDATE_1 and UPDATE_4, which is what enables the description check.
            if (nazwa_bazy == "tw__towar")
            {
                try
                {
                    dbase.EXECUTE_SELECT("select crc from ElreLor_description where itemId=" + id_rekordu.ToString(), "ElreLor_description");
                    if (dbase.GET_ROWS_COUNT() > 0)
                    {
                        tw_Charakter_crc_form_db = dbase.dax().Tables["ElreLor_description"].Rows[0]["crc"].ToString();
                    }
                }
                catch { }

                try
                {
                    dbase.EXECUTE_SELECT("select tw_Charakter from tw__Towar where tw_Id=" + id_rekordu.ToString(), "tw__Towar");
                    if (dbase.GET_ROWS_COUNT() > 0)
                    {
                        tw_Charakter_crc = MD5Encrypt(dbase.dax().Tables["tw__Towar"].Rows[0][0].ToString());
                    }
                }
                catch { }
            }

            ikwt = baza_swith;
            dbase.EXECUTE_SELECT("select * from " + nazwa_bazy + " " + tbwu(baza_swith) + " " + nazwa_where + "=" + id_rekordu.ToString(), nazwa_bazy);
            if (dbase.GET_ROWS_COUNT() > 0)
            {
                string x = null;
                string data = null;
                int IKWT_ilosc_pol = int.Parse(IKWT(baza_swith, 0, 1));

                // <num_cols> is the full IKWT column count even when some columns produce no tag.
                x = x + "<num>" + dbase.GET_ROWS_COUNT() + "</num><num_cols>" + IKWT_ilosc_pol + "</num_cols><num_rec>0</num_rec>";
                int pole_w_db = 0;
                for (int y = 0; y < IKWT_ilosc_pol; y++)
                {
                    data = "";
                    switch (IKWT(baza_swith, y, 0))
                    {
                        // The country id is replaced by its name from sl_KrajPochodzenia before
                        // encoding; an unknown id leaves the field empty, so no tag is written.
                        case "tw_IdKrajuPochodzenia":
                            data = dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString();
                            data = convert.base64Encode(convert.replacer(kod_kraju_2_name(data)));
                            break;

                        case "tw_Charakter":
                            // The description is uploaded only when the MD5 of tw_Charakter
                            // differs from the one stored in ElreLor_description.
                            if (tw_Charakter_crc != tw_Charakter_crc_form_db)
                            {
                                // data stays "", so tw_Charakter never becomes a tag; the
                                // description reaches the remote side only as the file
                                // _opis/{itemId}.html, named from the itemId field rather than
                                // id_rekordu.
                                tw_Charakter = true;
                                CONVERT html_convert = new CONVERT();
                                // Only the exact text "charset=windows-1250" is rewritten to
                                // "charset=UTF-8".
                                string html_code = dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString().Replace("charset=windows-1250", "charset=UTF-8");

                                // An empty description skips the upload but leaves
                                // ftp_upload_failed false, so its hash is still stored and the
                                // empty text is not retried.
                                if (html_code.Length > 0)
                                {
                                    try
                                    {
                                        FILES html = new FILES();
                                        html.create_opis("_opis/" + itemId.ToString() + ".html", html_code.ToString());
                                        try
                                        {
                                            FtpClient clientinternet = new FtpClient(FTP_host, crypting.crypt_data.decode(FTP_user), crypting.crypt_data.decode(FTP_pass), FTP_patch + "/_opisy");
                                            
                                            clientinternet.Login();
                                            try
                                            {
                                                clientinternet.Upload("_opis/" + itemId.ToString() + ".html", false);
                                            }
                                            finally
                                            {
                                                clientinternet.Close();
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // A failed connection, login or upload is logged and
                                            // blocks the hash update, so the next run sees the old
                                            // hash and tries again.
                                            LOG log = new LOG();
                                            log.ftp_log(e.ToString());
                                            ftp_upload_failed = true;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        LOG log = new LOG();
                                        log.ftp_log(e.ToString());
                                        ftp_upload_failed = true;
                                    }
                                }
                            }
                            break;

                        case "tw_nazwa":
                            data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;

                        case "tw_opis":
                            data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;

                        case "tw_Pole1":
                            // tw_Pole1..8 are sent only when upd7 is on; otherwise data stays ""
                            // and the tag is omitted.
                            if (upd7)
                                data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;

                        case "tw_Pole2":
                            if (upd7)
                                data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;

                        case "tw_Pole3":
                            if (upd7)
                                data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;

                        case "tw_Pole4":
                            if (upd7)
                                data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;

                        case "tw_Pole5":
                            if (upd7)
                                data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;

                        case "tw_Pole6":
                            if (upd7)
                                data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;

                        case "tw_Pole7":
                            if (upd7)
                                data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;

                        case "tw_Pole8":
                            if (upd7)
                                data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;
                        case "tw_DostSymbol":
                            data = convert.base64Encode(convert.replacer(dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString()));
                            break;
                        // Columns without a special rule pass only through convert.replacer and
                        // are not base64-encoded.
                        default:
                            string outputData = dbase.dax().Tables[nazwa_bazy].Rows[0][IKWT(baza_swith, y, 0)].ToString();
                            data = convert.replacer(outputData);
                            break;
                    }

                    // An empty value produces no tag at all, so empty and missing columns look the
                    // same in the payload.
                    if (data != "")
                    {
                        x = x + "<" + IKWT(ikwt, y, 0) + ">" + data + "</" + IKWT(ikwt, y, 0) + ">";
                    }
                    // Runs once per column with the same result: is_gratis is true only when the
                    // group name equals "ELRELOR - gratisy" exactly.
                    if (komenda == "UPDATE_5")
                    {
                        if (dbase.dax().Tables[0].Rows[0]["grt_Nazwa"].ToString() == "ELRELOR - gratisy")
                        {
                            is_gratis = true;
                        }
                        else
                        {
                            is_gratis = false;
                        }
                    }
                }
                if (komenda == "UPDATE_2")
                {
                    if (price_recount == true)
                    {
                        string jednostka_sprzedazy = null;
                        try
                        {
                            // This select replaces the tw__Towar table in the shared DBASE, which
                            // is safe here only because the column loop above has finished.
                            dbase.EXECUTE_SELECT("select tw_JednMiarySprz from tw__Towar where tw_Id=" + id_rekordu.ToString() + "", "tw__Towar");
                            if (dbase.GET_ROWS_COUNT() > 0)
                            {
                                jednostka_sprzedazy = dbase.dax().Tables["tw__Towar"].Rows[0][0].ToString();
                                x = x + "<price_recount>" + jednostka_sprzedazy.ToString() + "</price_recount>";
                            }
                        }
                        catch
                        {
                        }
                    }
                    x = x + "<default_price>" + INI_domyslna_cena_nazwa + "</default_price>";
                }
                if (komenda == "UPDATE_1")
                {
                    // Either custom field source enables <pola_wlasne>; <powiazania> always
                    // carries upd8 as "True" or "False".
                    if (upd7 || upd9)
                    {
                        x += "<pola_wlasne>True</pola_wlasne>";
                    }
                    x = x + "<powiazania>" + upd8.ToString() + "</powiazania>";

                    if (upd9)
                    {
                        try
                        {
                            // sl_Wlasny throws when the item has no pw_Dane row; the catch then
                            // leaves the custom field tags out.
                            x += sl_Wlasny();
                        }
                        catch { }
                    }
                }

                Send(komenda, x);
            }
            else
            {
                // No group row for the item means the group is removed remotely; the check uses
                // the itemId field, not id_rekordu.
                if (komenda == "UPDATE_5" && itemId > 0)
                {
                    Send("UPDATE_5_remove", "<itemId>" + itemId.ToString() + "</itemId>");
                }
            }

            
            // The hash is stored only when the description was processed and any FTP upload
            // succeeded.
            if (nazwa_bazy == "tw__towar" && tw_Charakter == true && ftp_upload_failed == false)
            {
                if (tw_Charakter_crc != tw_Charakter_crc_form_db)
                {
                    dbase.delete("ElreLor_description", "itemId='" + id_rekordu.ToString() + "'");
                    dbase.insert("ElreLor_description", "itemId,crc", "'" + id_rekordu.ToString() + "','" + tw_Charakter_crc + "'");
                }
            }
        }

        /// <summary>
        /// Builds &lt;tw_PoleN&gt; tags from the item's pw_Dane row with pwd_TypObiektu '-14', the
        /// lowest pwd_Id when several exist. Non-empty values are collected in fixed order:
        /// pwd_Data01..10, pwd_Liczba01..10, pwd_Tekst01..10, pwd_Kwota01..10, then pwd_Fk01..10
        /// resolved to display values. Empty values are skipped, so numbering closes the gaps:
        /// filled Data02 and Tekst05 become two consecutive tags.
        /// </summary>
        private string sl_Wlasny()
        {
            pole_roz_value.Clear();
            pole_roz.Clear();
            pole_roz_nazwa.Clear();
            pole_roz_idSlownika.Clear();

            string typObiektu = null;
            dbase.SB("pw_Dane", "pwd_IdObiektu=" + itemId + " and pwd_TypObiektu='-14' order by pwd_Id asc");
            typObiektu = dbase.day().Tables["pw_Dane"].Rows[0]["pwd_TypObiektu"].ToString();
            /*pwd_Data01, pwd_Data02 ... pwd_Data10*/
            string nr_data = null;
            // Suffixes are two digits: 1 to 9 become "01".."09" and 10 stays "10", matching the
            // column names.
            for (int x = 1; x <= 10; x++)
            {
                if (x == 10)
                {
                    nr_data = "10";
                }
                else
                {
                    nr_data = "0" + x.ToString();
                }

                string pwd_Data = dbase.day().Tables["pw_Dane"].Rows[0]["pwd_Data" + nr_data].ToString();
                if (pwd_Data.Length > 0)
                {
                    pole_roz_value.Add(pwd_Data);
                }
            }

            /*pwd_Liczba1, pwd_Liczba2 ... pwd_Liczba10*/
            string nr_liczba = null;
            for (int x = 1; x <= 10; x++)
            {
                if (x == 10)
                {
                    nr_liczba = "10";
                }
                else
                {
                    nr_liczba = "0" + x.ToString();
                }

                string pwd = dbase.day().Tables["pw_Dane"].Rows[0]["pwd_Liczba" + nr_liczba].ToString();
                if (pwd.Length > 0)
                {
                    pole_roz_value.Add(pwd);
                }
            }

            /*pwd_Tekst1, pwd_Tekst2 ... pwd_Tekst10*/
            string nr_tekst = null;
            for (int x = 1; x <= 10; x++)
            {
                if (x == 10)
                {
                    nr_tekst = "10";
                }
                else
                {
                    nr_tekst = "0" + x.ToString();
                }

                string pwd = dbase.day().Tables["pw_Dane"].Rows[0]["pwd_Tekst" + nr_tekst].ToString();
                if (pwd.Length > 0)
                {
                    pole_roz_value.Add(pwd);
                }
            }

            /*pwd_Kwota1, pwd_Kwota2 ... pwd_Kwota10*/
            string nr_kwota = null;
            for (int x = 1; x <= 10; x++)
            {
                if (x == 10)
                {
                    nr_kwota = "10";
                }
                else
                {
                    nr_kwota = "0" + x.ToString();
                }

                string pwd = dbase.day().Tables["pw_Dane"].Rows[0]["pwd_Kwota" + nr_kwota].ToString();
                if (pwd.Length > 0)
                {
                    pole_roz_value.Add(pwd);
                }
            }

            /*pwd_Fk1, pwd_Fk2 ... pwd_Fk10*/

            try
            {
                string nr_fk = null;

                for (int x = 1; x <= 10; x++)
                {
                    if (x == 10)
                    {
                        nr_fk = "10";
                    }
                    else
                    {
                        nr_fk = "0" + x.ToString();
                    }

                    string pwd = dbase.day().Tables["pw_Dane"].Rows[0]["pwd_Fk" + nr_fk].ToString();

                    if (pwd.Length > 0)
                    {
                        /*Na poczatek pobierz na podstawie typObiektu wraz z pwd_Fk[xu] oraz pwp_Select rekord pwp_Select*/
                        string pwdFK = "pwd_Fk" + nr_fk;
                        // A foreign-key value is resolved only when pw_Pole defines that field
                        // with pwp_Typ 5 or 6; otherwise nothing is added for it.
                        dbase.SC("pw_Pole", "pwp_TypObiektu='-14' and (pwp_Typ='5' or pwp_Typ='6') and pwp_Pole='" + pwdFK + "'");
                        int rowsSL = dbase.GET_ROWS_COUNT();
                        if (rowsSL > 0)
                        {
                            string pwp_Select = dbase.SCD().Tables["pw_Pole"].Rows[0]["pwp_Select"].ToString(); //(SELECT tw_Id,tw_Nazwa FROM tw__Towar) pobieranie bezposrednio dla tabeli towar

                            string field1 = null;
                            string field2 = null;
                            string sel_from = null;
                            string sel = null;
                            string step = null;
                            try
                            {
                                step = null;
                                // Parses pwp_Select by spaces: the token after "SELECT" gives
                                // field1 (its part before a comma), the remaining select tokens
                                // with field1 and commas removed give field2, and tokens after
                                // "FROM" are joined into sel_from. "SELECT tw_Id,tw_Nazwa FROM
                                // tw__Towar" gives tw_Id, tw_Nazwa and tw__Towar, and the lookup
                                // reads tw_Nazwa where tw_Id equals the stored value.
                                string[] osobno = pwp_Select.Split(' ');
                                foreach (string osob in osobno)
                                {
                                    switch (step)
                                    {
                                        case "SELECT":
                                            if (field1 == null)
                                            {
                                                try
                                                {
                                                    string[] czesci = osob.Split(',');
                                                    field1 = czesci[0];
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            if (osob != "FROM")
                                            {
                                                field2 = field2 + osob.Replace(field1, "").Replace(",", "");
                                            }
                                            break;

                                        case "FROM":
                                            sel_from += osob;
                                            break;

                                        default:
                                            break;
                                    }
                                    if (osob == "SELECT")
                                    {
                                        step = "SELECT";
                                    }
                                    if (osob == "FROM")
                                    {
                                        step = "FROM";
                                    }
                                }

                                dbase.SD(sel_from, field1 + "='" + EscapeSqlText(pwd) + "'");
                                sel = dbase.SDD().Tables[sel_from].Rows[0][field2].ToString();
                                dbase.SD_CLEAR();
                            }
                            catch (Exception)
                            {
                                step = null;
                                string[] osobno = pwp_Select.Split(' ');
                                // Fallback when the parsed lookup fails: the fourth
                                // space-separated token is taken as the table, and
                                // ColumnNameDetect supplies its id and name columns, while the
                                // table queried is still sel_from from the first attempt.
                                string tabela = osobno[3];
                                string column_name = ColumnNameDetect(tabela);
                                string[] ss = column_name.Split('|');
                                try
                                {
                                    dbase.SD(sel_from, ss[0] + "='" + EscapeSqlText(pwd) + "'");
                                    sel = dbase.SDD().Tables[sel_from].Rows[0][ss[1]].ToString();
                                    dbase.SD_CLEAR();
                                }
                                catch
                                {
                                }
                            }
                            // If neither lookup succeeds, sel is null and is still added; when the
                            // tag loop below reaches it, ToString throws and the catch ends that
                            // loop, leaving out this value and all after it.
                            pole_roz_value.Add(sel);
                            dbase.SC_CLEAR();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            dbase.day_clear();

            // Extra custom fields are numbered after the named product parameters. With upd7 on
            // and 3 non-empty twp_Nazwa names, nr_pola becomes 4, so the first extra value is sent
            // as tw_Pole4. With upd7 off, numbering starts at tw_Pole1.
            int nr_pola = 0; // zacznij od jednego , bo parametr ulegnie zwiekszeniu
            if(upd7)
            {
                // Counts the non-empty twp_Nazwa1..8 in tw_Parametr row 1; those names occupy the
                // first tw_Pole numbers.
                dbase.SB("tw_Parametr", "twp_Id=1");
                for (int x = 1; x <= 8; x++)
                {
                    string twp_Wartosc = dbase.day().Tables["tw_Parametr"].Rows[0]["twp_Nazwa" + x].ToString();
                    if (twp_Wartosc.Length > 0)
                    {
                        nr_pola++;
                    }
                }
            }
            nr_pola++;
            dbase.day_clear();
            string nfo2 = null;
            try
            {
                foreach (object wartosc in pole_roz_value)
                {
                    // Each value passes through convert.replacer and then base64.
                    nfo2 = nfo2 + "<tw_Pole" + nr_pola + ">" + convert.base64Encode(convert.replacer(wartosc.ToString())) + "</tw_Pole" + nr_pola + ">";
                    nr_pola++;
                }
            }
            catch { }
            dbase.day_clear();
            return nfo2;
        }

        /// <summary>
        /// Mode 0 asks whether to stop the run. Yes shows a stopped message and does not re-enable
        /// the item timer, so the chain ends with pos kept. No calls akt_line, which continues at
        /// the same pos. ESCAPE_CLICKED is reset first so the same press is not handled twice.
        /// </summary>
        public void COMM(int tryb)
        {
            MainForm.TheMainForm.ESCAPE_CLICKED = false;
            COMMX cx = new COMMX();
            switch (tryb)
            {
                case 0:
                    if (cx.display_C_OK("Czy napewno chcesz przerwać aktualizację ?") == true)
                    {
                        MainForm.TheMainForm.baloon_flag = "warning";
                        MainForm.TheMainForm.show_baloon("akt_aso", " - przerwano\nMożesz ponowić aktualizację ponownie.");
                    }
                    else
                    {
                        akt_line();
                    }
                    break;

                case 1:
                    break;
            }
        }

        /// <summary>
        /// Sends the eight product parameter names of tw_Parametr row 1 as UPDATE_CECHA, empty
        /// names included.
        /// </summary>
        public void cecha()
        {
            dbase.SA("tw_Parametr", "twp_Id='1'");
            string nfo = null;
            string[] kolumny = new string[] { "twp_Nazwa1", "twp_Nazwa2", "twp_Nazwa3", "twp_Nazwa4", "twp_Nazwa5", "twp_Nazwa6", "twp_Nazwa7", "twp_Nazwa8" };
            for (int x = 0; x < kolumny.Length; x++)
            {
                nfo = nfo + "<" + kolumny[x] + ">" + dbase.dax().Tables["tw_Parametr"].Rows[0][kolumny[x]].ToString() + "</" + kolumny[x] + ">";
            }
            Send("UPDATE_CECHA", convert.replacer(nfo));
        }

        // dostepnosc towaru
        public void AKT_AVL()
        {
            // Sales-unit multiplier, used only when state_mag_recount is on: the digits of
            // tw_JednMiarySprz are joined by parse_throught_int, so "1,5" gives 15, and 0 or a
            // failed read becomes 1.
            double magazyn_JednMiarySprz = 0; //domyslnie
            if (state_mag_recount == true)
            {
                try
                {
                    // jednostka sprzedazy
                    dbase.EXECUTE_SELECT("select tw_JednMiarySprz from tw__Towar where tw_Id=" + itemId.ToString() + "", "tw__Towar");
                    if (dbase.GET_ROWS_COUNT() > 0)
                    {
                        magazyn_JednMiarySprz = parse_throught_int(dbase.dax().Tables["tw__Towar"].Rows[0][0].ToString());
                        if (magazyn_JednMiarySprz == 0)
                            magazyn_JednMiarySprz = 1;
                    }
                }
                catch
                {
                    magazyn_JednMiarySprz = 1;
                }
            }

            // Per-warehouse detail for UPDATE_17: for each row x it sends st_magId{x}, the
            // warehouse id from the third column, st_Stan{x} and st_StanRez{x}. Values are
            // multiplied by the unit when recounting, otherwise the text before the first ','. Any
            // exception drops UPDATE_17 entirely.
            if (ALL_MAG_AKT == true)
            {
                try
                {
                    string nfo = null;
                    int mag_rows = 0;
                    dbase.EXECUTE_SELECT("select st_Stan,st_StanRez,st_MagId from tw_Stan " + tbwu(11) + " and tw_Stan.st_TowId=" + itemId, "tw_Stan");
                    mag_rows = dbase.GET_ROWS_COUNT();
                    string[] nfo_array = null;
                    string[] nfo_array2 = null;

                    for (int x = 0; x < mag_rows; x++)
                    {
                        int st_StanRez = 0;

                        if (state_mag_recount == true)
                        {
                            double magx_avl = double.Parse(dbase.dax().Tables["tw_Stan"].Rows[x][0].ToString()) * magazyn_JednMiarySprz;
                            double magx_avl_rez = double.Parse(dbase.dax().Tables["tw_Stan"].Rows[x][1].ToString()) * magazyn_JednMiarySprz;
                            st_StanRez = int.Parse(dbase.dax().Tables["tw_Stan"].Rows[x][2].ToString());

                            nfo = nfo + "<st_magId" + x + ">" + st_StanRez.ToString() + "</st_magId" + x + ">";
                            nfo = nfo + "<st_Stan" + x + ">" + magx_avl.ToString() + "</st_Stan" + x + ">";
                            nfo = nfo + "<st_StanRez" + x + ">" + magx_avl_rez.ToString() + "</st_StanRez" + x + ">";
                        }
                        else
                        {
                            nfo_array = dbase.dax().Tables["tw_Stan"].Rows[x][0].ToString().Split(',');
                            nfo_array2 = dbase.dax().Tables["tw_Stan"].Rows[x][1].ToString().Split(',');
                            st_StanRez = int.Parse(dbase.dax().Tables["tw_Stan"].Rows[x][2].ToString());
                            nfo = nfo + "<st_magId" + x + ">" + st_StanRez.ToString() + "</st_magId" + x + ">";
                            nfo = nfo + "<st_Stan" + x + ">" + nfo_array[0].ToString() + "</st_Stan" + x + ">";
                            nfo = nfo + "<st_StanRez" + x + ">" + nfo_array2[0].ToString() + "</st_StanRez" + x + ">";
                        }
                    }

                    nfo = nfo + "<itemId>" + itemId.ToString() + "</itemId><num>" + mag_rows.ToString() + "</num>";
                    Send("UPDATE_17", nfo);
                }
                catch
                {
                }
            }

            MainForm.update_prod_additional_data = "";
            int avl = 0;
            // avl is the sum over the selected warehouses of stock minus reserved, using the text
            // before the first ','; rows (10,0000; 2,0000) and (3,0000; 0,0000) give 8 + 3 = 11.
            // In the recount path each product is truncated to int before subtracting, and a
            // failed row is skipped. The plain path has no try, so a failed parse leaves AKT_AVL
            // here.
            dbase.EXECUTE_SELECT("select st_Stan,st_StanRez from tw_Stan " + tbwu(3) + " and tw_Stan.st_TowId=" + itemId, "tw_Stan");
            int mags_rows = dbase.GET_ROWS_COUNT();
            for (int x = 0; x < mags_rows; x++)
            {
                if (state_mag_recount == true)
                {
                    try
                    {
                        double magx_avl = double.Parse(dbase.dax().Tables["tw_Stan"].Rows[x][0].ToString()) * magazyn_JednMiarySprz;
                        double magx_avl_rez = double.Parse(dbase.dax().Tables["tw_Stan"].Rows[x][1].ToString()) * magazyn_JednMiarySprz;
                        int avl_wh_xx = (int)magx_avl;
                        int avl_wz_xx = (int)magx_avl_rez;
                        avl = avl + (avl_wh_xx - avl_wz_xx);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    string[] nfo_array = dbase.dax().Tables["tw_Stan"].Rows[x][0].ToString().Split(',');
                    string[] nfo_array2 = dbase.dax().Tables["tw_Stan"].Rows[x][1].ToString().Split(',');
                    avl = avl + (int.Parse(nfo_array[0]) - int.Parse(nfo_array2[0]));
                }
            }
            int all_avl = 0;
            int avl_swiezo = 0;
            string avl_string = null;
            itemId_avl = avl;
            ArrayList magnames = new ArrayList();
            ArrayList magvals = new ArrayList();
            try
            {
                // Builds the summary shown with the item: warehouses that appear on documents of
                // type 21 or 2 for this item, each with its quantity on those types minus its
                // quantity on type 14, plus a total.
                string magazyny = "dok__Dokument.dok_Typ = 21 or dok__Dokument.dok_Typ = 2";
                dbase.EXECUTE_SELECT("SELECT distinct(ob_MagId),mag_Nazwa FROM dok__Dokument INNER JOIN dok_Pozycja ON dok_Pozycja.ob_DokHanId = dok__Dokument.dok_Id INNER JOIN tw__Towar ON dok_Pozycja.ob_TowId = tw__Towar.tw_Id inner join sl_Magazyn on dok_Pozycja.ob_MagId = sl_Magazyn.mag_Id where (" + magazyny + ") and tw_Id=" + itemId, "distinct(ob_MagId)");
                int magwh = dbase.GET_ROWS_COUNT();
                if (magwh > 0)
                {
                    for (int x = 0; x < magwh; x++)
                    {
                        magnames.Add(dbase.dax().Tables[0].Rows[x][0].ToString());
                        magvals.Add(dbase.dax().Tables[0].Rows[x][1].ToString());
                    }
                    for (int x = 0; x < magwh; x++)
                    {
                        // pobieranie przyjec magazynowych
                        string magId = magnames[x].ToString();
                        magazyny = "dok__Dokument.dok_Typ = 21 or dok__Dokument.dok_Typ = 2";
                        dbase.EXECUTE_SELECT("SELECT sum(ob_Ilosc) FROM dok__Dokument INNER JOIN dok_Pozycja ON dok_Pozycja.ob_DokHanId = dok__Dokument.dok_Id INNER JOIN tw__Towar ON dok_Pozycja.ob_TowId = tw__Towar.tw_Id where (" + magazyny + ") and ob_MagId=" + magId + " and tw_Id=" + itemId, "sum(ob_Ilosc)");
                        int wiersze_przyjec = dbase.GET_ROWS_COUNT();
                        if (wiersze_przyjec > 0)
                        {
                            string[] suma_przyjec = dbase.dax().Tables[0].Rows[0][0].ToString().Split(',');
                            avl_swiezo = int.Parse(suma_przyjec[0]);

                            //pobieranie rozchodow
                            try
                            {
                                magazyny = "dok__Dokument.dok_Typ = 14";
                                dbase.EXECUTE_SELECT("SELECT sum(ob_Ilosc) FROM dok__Dokument INNER JOIN dok_Pozycja ON dok_Pozycja.ob_DokHanId = dok__Dokument.dok_Id INNER JOIN tw__Towar ON dok_Pozycja.ob_TowId = tw__Towar.tw_Id where (" + magazyny + ") and ob_MagId=" + magId + " and tw_Id=" + itemId, "sum(ob_Ilosc)");
                                int wiersze_rozchodow = dbase.GET_ROWS_COUNT();

                                if (wiersze_rozchodow > 0)
                                {
                                    string[] suma_rozchodow = dbase.dax().Tables[0].Rows[0][0].ToString().Split(',');
                                    avl_swiezo = avl_swiezo - int.Parse(suma_rozchodow[0]);
                                }
                            }
                            catch
                            {
                            }
                        }
                        // avl_swiezo is not reset per warehouse; it is reassigned by each receipt
                        // sum, which the distinct query above makes present for every listed
                        // warehouse.
                        all_avl = all_avl + avl_swiezo;
                        avl_string = avl_string + "\n" + magvals[x].ToString() + " : " + avl_swiezo;
                    }
                }
                // Reached only without exceptions; otherwise the summary stays "" while all_avl
                // keeps any partial total for UPDATE_3.
                MainForm.update_prod_additional_data = "\nSprzedano:" + avl_string + "\nRazem : " + all_avl.ToString();
            }
            catch
            {
            }

            string all_mags = "<itemId>" + itemId.ToString() + "</itemId><avl>" + avl + "</avl><all_avl>" + all_avl + "</all_avl>";
            // UPDATE_3 carries the selected-warehouse availability and the sales total;
            // prepare_data_state uses the same command name with a different payload.
            Send("UPDATE_3", all_mags);
        }

        /// <summary>
        /// Sends the ten price-level names from tw_Parametr row 1 as UPDATE_QIPN; a DBNull value
        /// becomes an empty tag.
        /// </summary>
        public void opis_cen()
        {
            dbase.SA("tw_Parametr", "twp_Id='1'");
            string x = null;
            string[] twp_Nazwa = new string[] { "twp_NazwaCeny1", "twp_NazwaCeny2", "twp_NazwaCeny3", "twp_NazwaCeny4", "twp_NazwaCeny5", "twp_NazwaCeny6", "twp_NazwaCeny7", "twp_NazwaCeny8", "twp_NazwaCeny9", "twp_NazwaCeny10" };
            for (int c = 0; c < twp_Nazwa.Length; c++)
            {
                x = x + "<" + twp_Nazwa[c] + ">" + dbase.dax().Tables["tw_Parametr"].Rows[0][twp_Nazwa[c]] + "</" + twp_Nazwa[c] + ">";
            }
            Send("UPDATE_QIPN", convert.replacer(x));
        }

        /// <summary>
        /// Starts the 5-minute watchdog. Tick is subscribed on every call, so each further call
        /// makes every tick run the handler once more.
        /// </summary>
        public void check_timer()
        {
            timer.Interval = 300000;
            timer.Start();
            timer.Tick += new System.EventHandler(update_check_timer_tick);
        }

        /// <summary>
        /// If the item at this tick equals the one stored at the previous tick, the run is taken as
        /// stuck: an error is logged and akt_line starts a new item timer. The stored id is not
        /// replaced in that case, so it fires again at each following tick while the id stays the
        /// same. Otherwise the current id is stored.
        /// </summary>
        private void update_check_timer_tick(object sender, EventArgs e)
        {            
            if(akt_id_check.Contains((object)current_akt_ID.ToString()))
            {                
                log.save_error_log("Zaciecie aktualizacji towaru:" + current_akt_ID.ToString());
                akt_line();
            }
            else
            {
                akt_id_check.Clear();
                akt_id_check.Add((object)current_akt_ID.ToString());
            }
        }

        public void report_update_error()
        {
        }

        /// <summary>
        /// Each call creates a new 10 ms timer wired to akt_line_start and replaces the previous
        /// Clock_update; the handler runs one item per tick.
        /// </summary>
        public void akt_line()
        {
            Clock_update = new System.Windows.Forms.Timer();
            Clock_update.Interval = 10;
            Clock_update.Start();
            Clock_update.Tick += new System.EventHandler(akt_line_start);
        }

        /// <summary>
        /// Handles one item per tick. At pos 0 it reads the resume point, asks whether to resume,
        /// counts the matching items and starts the watchdog. Every tick then fetches the item at
        /// pos, updates it, shows progress, records the result, advances pos and either re-enables
        /// the timer or ends the run. The outer catch swallows anything the inner handlers let
        /// through.
        /// </summary>
        public void akt_line_start(object sender, EventArgs ece)
        {
            Clock_update.Enabled = false;
            try
            {                
                LOG log = new LOG();
                if (pos == 0)
                {
                    try
                    {
                        // A resume value that cannot be parsed leaves tw_upd_start as it was.
                        tw_upd_start = int.Parse(log.read_pos_log().ToString());
                    }
                    catch
                    {
                    }

                    if (tw_upd_start > 0)
                    {
                        COMMX commx = new COMMX();
                        if (commx.display_C_OK("Wykryto że nie została dokończona aktualizacja, czy wznowić od punktu zakończenia ?") == true)
                        {
                        }
                        else
                        {
                            // Declining restarts from the first item, since every tw_Id is above
                            // 0.
                            tw_upd_start = 0;
                        }
                    }

                    DBASE dbase = new DBASE();
                    // Items with tw_Id above the resume point whose default price column is at
                    // least AKT_MIN_PRICE, in tw_Id order and joined with their prices; only the
                    // row count is kept here.
                    dbase.SOA_INNER_JOIN("tw_Id,tw_Nazwa,tw_SklepInternet", "Tw__Towar", "tw_Id>" + tw_upd_start + " and " + INI_domyslna_cena_nazwa + ">=" + AKT_MIN_PRICE + " order by tw__Towar.tw_Id", pos, "INNER JOIN tw_Cena on tw__Towar.tw_Id=tw_Cena.tc_IdTowar");
                    akt_line_rows_count = dbase.GET_ROWS_COUNT();

                    check_timer();
                }

                // With no items the chain stops here, while the watchdog started above keeps
                // running.
                if (akt_line_rows_count == 0)
                {
                    MainForm.TheMainForm.baloon_flag = "warning";
                    MainForm.TheMainForm.show_baloon("akt", "\nBrak towarów spełniających wybrane kryteria - sprawdź cenę netto w ustawieniach programu.");
                }
                else
                {
                    double procent = 0;
                    string tw_SklepInternet = null;

                    try
                    {
                        // Fetches the item at index pos from the same filtered list; the returned
                        // array is read as tw_Id, tw_Nazwa and tw_SklepInternet.
                        string[] towar = dbase.SOA_INNER_JOIN("tw_Id,tw_Nazwa,tw_SklepInternet", "Tw__Towar", "tw_Id>" + tw_upd_start + " and " + INI_domyslna_cena_nazwa + ">=" + AKT_MIN_PRICE + " order by tw__Towar.tw_Id", pos, "INNER JOIN tw_Cena on tw__Towar.tw_Id=tw_Cena.tc_IdTowar");
                        double UPD_all_time_size = 0;
                        int total = 0;
                        try
                        {
                            // Integer arithmetic before storing in a double: pos 2 of 7 items
                            // gives 300 / 7 = 42, and pos 0 of 300 items gives 0, shown as 1. It
                            // reaches 100 only when pos + 1 equals the row count, which is how the
                            // end of the run is detected.
                            total = checked(int.Parse(pos.ToString()) + 1);
                            procent = checked(total * 100) / akt_line_rows_count;
                            if (procent == 0)
                            {
                                procent = 1;
                            }
                            UPD_all_time_size = UPD_all_time / procent * 100;
                            procentx = procent.ToString();
                        }
                        catch (Exception ss)
                        {
                        }
                        double predkosc_aktualizacji = 0;
                        double pozostalo_czasu = 0;
                        DateTime time_end = System.DateTime.Now;
                        TimeSpan ts = new TimeSpan();
                        try
                        {
                            ts = time_end - UPD_startTime;
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Items per second since UPD_startTime, then remaining items divided
                            // by that rate: 10 items in 50 s is 0.2 per second, so 90 left give
                            // 450 s, shown as "00:07:30". Only the hours component is shown, so
                            // 90000 s appears as "01:00:00".
                            predkosc_aktualizacji = total / ts.TotalSeconds;
                            pozostalo_czasu = (akt_line_rows_count - total) / predkosc_aktualizacji;
                        }
                        catch
                        {
                        }

                        TimeSpan t = TimeSpan.FromSeconds(pozostalo_czasu);
                        string upd_to_end = t.Hours.ToString("00") + ":" + t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00");

                        UPD_to_end_time = "\nDo końca aktualizacji " + upd_to_end + "\nWykonano " + procentx + " %";
                        if (bool.Parse(towar[2]) == true)
                        {
                            tw_SklepInternet = "Tak";
                        }
                        else
                        {
                            tw_SklepInternet = "Nie";
                        }
                        //spróbuj najpierw wydobyc nazwe przed aktualizacja
                        string itemName = get_update_name(int.Parse(towar[0]));
                        MainForm.TheMainForm.show_baloon("akt", "\n" + towar[1] + "\n" + checked(int.Parse(pos.ToString()) + 1).ToString() + " z " + akt_line_rows_count.ToString() + UPD_to_end_time);
                        // Whole seconds elapsed, used for the total-time message at the end of the
                        // run.
                        UPD_all_time = double.Parse(Math.Floor(ts.TotalSeconds).ToString());
                        int itemId = int.Parse(towar[0]);
                        current_akt_ID = itemId;
                        // Blocks until the worker thread ends while still pumping messages, so the
                        // watchdog tick can run during it.
                        UPDATE(itemId);
                        string arrIMG_OK_ERROR = null;
                        // No errors and a positive itemId_exist means updated. No errors and a
                        // zero itemId_exist means unchecked when the item is marked not for shop,
                        // and an error otherwise. Both fields keep an earlier item's values when
                        // prepare_data returns before setting them.
                        if (get_update_error() == 0)
                        {

                            if (check_if_itemId_exists() > 0)
                            {
                                arrIMG_OK_ERROR = "Zaktualizowano";
                            }
                            else
                            {
                                if (itemId_not_for_shop != 0)
                                {
                                    arrIMG_OK_ERROR = "Odznaczony";
                                }
                                else
                                {
                                    arrIMG_OK_ERROR = "Błąd aktualizacji";
                                    log.save_error_log("Blad aktualizacji towaru" + itemId.ToString());
                                }
                            }
                            MainForm.TheMainForm.show_baloon("akt", "\nZaktualizowano poprawnie\n" + itemName.ToString() + UPD_to_end_time);
                        }
                        else
                        {
                            report_update_error();
                            MainForm.TheMainForm.baloon_flag = "error";
                            arrIMG_OK_ERROR = "Błąd aktualizacji";
                            // The error balloon is not shown for the item named "WYSYŁKA".
                            if (itemName.ToString() != "WYSYŁKA")
                            {
                                MainForm.TheMainForm.show_baloon("akt", "\nBłąd aktualizacji\n" + itemName.ToString());
                            }
                        }

                        string clock = time_end.Hour.ToString("00") + ":" + time_end.Minute.ToString("00") + ":" + time_end.Second.ToString("00");
                        MainForm.TheMainForm.dane.ListView_Clear();
                        MainForm.TheMainForm.dane.LIST_ADD(itemName + "|" + arrIMG_OK_ERROR + "|" + clock);
                        // Cleared here so the next item starts with a zero error count.
                        clear_update_error();

                        pos = checked(pos + 1);
                        // The resume point written is this.itemId, which UPDATE assigns only for
                        // items whose row was found; after a SWITCH_OFF it is still the previous
                        // item's id.
                        log.save_lastupdate_log(this.itemId.ToString());
                        if (MainForm.TheMainForm.ESCAPE_CLICKED)
                        {
                            COMM(0);
                        }
                        else
                        {
                            // At 100 percent the resume log is cleared and the watchdog stopped;
                            // otherwise re-enabling the timer schedules the next item.
                            if (procent == 100)
                            {
                                log.clear_last_update();
                                timer.Stop();

                                TimeSpan tss = TimeSpan.FromSeconds(UPD_all_time);
                                string upd_to_endss = tss.Hours.ToString("00") + ":" + tss.Minutes.ToString("00") + ":" + tss.Seconds.ToString("00");

                                MainForm.TheMainForm.show_baloon("akt", " - zakończono aktualizację\nAktualizacja trwała:" + upd_to_endss);
                            }
                            else
                            {
                                Clock_update.Enabled = true;
                            }
                        }
                    }
                    catch (System.StackOverflowException)
                    {
                        MainForm.TheMainForm.baloon_flag = "error";
                        MainForm.TheMainForm.show_baloon("akt", " - Wystąpił błąd \nWznawianie za 10 sekund");                
                        // Sleeps on the UI thread for the full 10 seconds before re-enabling the
                        // timer, which retries the same pos.
                        System.Threading.Thread.Sleep(10000);
                        Clock_update.Enabled = true;
                    }
                    catch(System.IndexOutOfRangeException xxs)
                    {
                        // An IndexOutOfRangeException anywhere in the step, such as reading a
                        // returned array that is too short, is handled as the end of the run:
                        // resume log cleared, watchdog stopped, total time shown.
                        log.clear_last_update();
                        timer.Stop();

                        TimeSpan tss = TimeSpan.FromSeconds(UPD_all_time);
                        string upd_to_endss = tss.Hours.ToString("00") + ":" + tss.Minutes.ToString("00") + ":" + tss.Seconds.ToString("00");

                        MainForm.TheMainForm.show_baloon("akt", " - zakończono aktualizację\nAktualizacja trwała:" + upd_to_endss);
                    }
                    catch (Exception ee)
                    {
                        MainForm.TheMainForm.baloon_flag = "error";
                        MainForm.TheMainForm.show_baloon("akt", " - Brak połączenia ze sklepem \nWznawianie za 10 sekund");               

                        // After 10 seconds the same pos is retried, because pos is advanced only
                        // after a completed item; nothing is retried if escape was pressed or the
                        // run had reached 100 percent.
                        System.Threading.Thread.Sleep(10000);
                        if (MainForm.TheMainForm.ESCAPE_CLICKED == true)
                        {
                            COMM(0);
                        }
                        else
                        {
                            if (procent != 100)
                            {
                                Clock_update.Enabled = true;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends one aggregated row for the item as UPDATE_111: stock sums plus item, VAT, group,
        /// feature, producer and price columns, all joined by inner joins. The select list has
        /// exactly 50 columns, which the loop below reads by position. An item lacking any joined
        /// row (no feature, no producer address of type '1', price below the minimum) returns no
        /// row. Rows[0] then throws, and only the P1 and P2 tags are sent, or a null payload if the
        /// query itself failed.
        /// </summary>
        public void large_query(int itemId)
        {
            string x = null;
            try
            {
                //Duzy wybor danych
                string query_avl = "select sum(st_Stan)st_Stan,sum(st_StanRez)st_StanRez,grt_Id,tw_Symbol,tw_Id,tw_Nazwa,tw_PKWiU,tw_Sww,tw_DostSymbol,tw_CzasDostawy,tw_IdGrupa,tw_SklepInternet,tw_Pole1,tw_Pole2,tw_Pole3,tw_Pole4,tw_Pole5,tw_Pole6,tw_Pole7,tw_Pole8,tw_Uwagi,tw_IdProducenta,tw_Masa,tw_IdGrupa,vat_Stawka,grt_Nazwa,ctw_Nazwa,adr_Nazwa, tc_CenaNetto0,tc_CenaNetto1,tc_CenaNetto2,tc_CenaNetto3,tc_CenaNetto4,tc_CenaNetto5,tc_CenaNetto6,tc_CenaNetto7,tc_CenaNetto8,tc_CenaNetto9,tc_CenaNetto10,tc_CenaBrutto0,tc_CenaBrutto1,tc_CenaBrutto2,tc_CenaBrutto3,tc_CenaBrutto4,tc_CenaBrutto5,tc_CenaBrutto6,tc_CenaBrutto7,tc_CenaBrutto8,tc_CenaBrutto9,tc_CenaBrutto10";
                query_avl = query_avl + " from tw_Stan ";
                query_avl = query_avl + " inner join tw__Towar on tw__Towar.tw_Id = tw_Stan.st_TowId ";
                query_avl = query_avl + " inner join sl_StawkaVAT on tw__Towar.tw_IdVatSp = sl_StawkaVAT.vat_Id ";
                query_avl = query_avl + " inner join sl_GrupaTw on tw__Towar.tw_IdGrupa = sl_GrupaTw.grt_Id ";
                query_avl = query_avl + " inner join tw_CechaTw on tw__Towar.tw_Id = tw_CechaTw.cht_IdTowar ";
                query_avl = query_avl + " inner join sl_CechaTw on sl_CechaTw.ctw_Id = tw_CechaTw.cht_IdCecha ";
                query_avl = query_avl + " inner join kh__Kontrahent on tw__Towar.tw_IdProducenta = kh__Kontrahent.kh_Id ";
                query_avl = query_avl + " inner join adr__Ewid on adr__Ewid.adr_IdObiektu = kh__Kontrahent.kh_Id ";
                query_avl = query_avl + " inner join tw_Cena on tw__Towar.tw_Id = tw_Cena.tc_IdTowar ";
                // The minimum price is compared with tc_CenaNetto1, not with the configured
                // default price column.
                query_avl = query_avl + " where st_TowId='" + itemId + "' and adr_TypAdresu='1' and tc_CenaNetto1>=" + AKT_MIN_PRICE;
                if (ALL_MAG_AKT == false)
                {
                    query_avl = query_avl + " and st_MagId='" + WM + "' ";
                }
                // Grouping includes ctw_Nazwa, so an item with several features yields one row per
                // feature, and only the first row returned is sent; the query has no ORDER BY.
                query_avl = query_avl + " group by grt_Id,tw_Symbol,tw_Id,tw_Nazwa,tw_PKWiU,tw_Sww,tw_DostSymbol,tw_CzasDostawy,tw_IdGrupa,tw_SklepInternet,tw_Pole1,tw_Pole2,tw_Pole3,tw_Pole4,tw_Pole5,tw_Pole6,tw_Pole7,tw_Pole8,tw_Uwagi,tw_IdProducenta,tw_Masa,tw_IdGrupa,vat_Stawka,grt_Nazwa,ctw_Nazwa,adr_Nazwa,tc_CenaNetto0,tc_CenaNetto1,tc_CenaNetto2,tc_CenaNetto3,tc_CenaNetto4,tc_CenaNetto5,tc_CenaNetto6,tc_CenaNetto7,tc_CenaNetto8,tc_CenaNetto9,tc_CenaNetto10,tc_CenaBrutto0,tc_CenaBrutto1,tc_CenaBrutto2,tc_CenaBrutto3,tc_CenaBrutto4,tc_CenaBrutto5,tc_CenaBrutto6,tc_CenaBrutto7,tc_CenaBrutto8,tc_CenaBrutto9,tc_CenaBrutto10";
                dbase.EXECUTE_SELECT(query_avl, "tw_Stan");
                x = "<P1>" + INI_domyslna_cena_nazwa + "</P1>";
                x = x + "<P2>" + OPTION_STEP12 + "</P2>";
                for (int xq = 0; xq < 50; xq++)
                {
                    // Tag names are the result column names, so the two sums appear as st_Stan and
                    // st_StanRez.
                    x = x + "<" + dbase.dax().Tables["tw_Stan"].Columns[xq].ColumnName.ToString() + ">" + dbase.dax().Tables["tw_Stan"].Rows[0][xq].ToString() + "</" + dbase.dax().Tables["tw_Stan"].Columns[xq].ColumnName.ToString() + ">";
                }
            }
            catch
            {
            }
            Send("UPDATE_111", x);
        }

        /// <summary>
        /// Keeps only the digit characters and parses them: "12" gives 12, "-3" gives 3, "1,5"
        /// gives 15, and no digits gives 0. More digits than int can hold throw an
        /// OverflowException to the caller.
        /// </summary>
        private int parse_throught_int(string a)
        {
            string b = string.Empty;
            int val = 0;
            for (int i = 0; i < a.Length; i++)
            {
                if (Char.IsDigit(a[i]))
                    b += a[i];
            }
            if (b.Length > 0)
                val = int.Parse(b);
            return val;
        }

        //table can contain nazwa anywhere
        private string ColumnNameDetect(string table_name)
        {
            // Lists the table's columns whose names match "%_Id%" or the name pattern (kh_Symbol
            // for kh__Kontrahent, otherwise _Nazwa) and takes the first two rows as id and name
            // columns, in whatever order the server returns them. In LIKE, '_' matches any single
            // character. Fewer than two matches throw to the caller.
            string temp = null;
            switch (table_name)
            {
                case "kh__Kontrahent":
                    temp = "kh_Symbol";
                    break;

                default:
                    temp = "_Nazwa";
                    break;
            }
            string zapytanie = "select column_name from information_schema.columns where (column_name like '%_Id%' or column_name like '%" + temp + "%' ) and table_name ='" + EscapeSqlText(table_name) + "'";
            dbase.EXECUTE_SELECT(zapytanie, "information_schema.columns");
            string kolumna_id = dbase.dax().Tables["information_schema.columns"].Rows[0][0].ToString();
            string kolumna_nazwy = dbase.dax().Tables["information_schema.columns"].Rows[1][0].ToString();
            return kolumna_id + "|" + kolumna_nazwy;
        }

        /// <summary>
        /// Sends every warehouse with mag_Id &gt; 0 as 1-based numbered tags followed by
        /// &lt;num&gt; (two warehouses give mag_Id1..mag_Glowny2 and &lt;num&gt;2&lt;/num&gt;);
        /// mag_Glowny is listed twice, so its tag appears twice per warehouse. It then sends all
        /// addresses of type '7' the same way as UPDATE_MAG_DATA.
        /// </summary>
        public void storage()
        {
            dbase.SA("sl_Magazyn", "mag_Id>0");
            string x = null;
            string[] pole = new string[] { "mag_Id", "mag_Symbol", "mag_Nazwa", "mag_Glowny", "mag_Opis", "mag_Glowny" };
            int a = dbase.GET_ROWS_COUNT();
            for (int c = 0; c < a; c++)
            {
                for (int y = 0; y < pole.Length; y++)
                {
                    x = x + "<" + pole[y] + (c + 1) + ">" + dbase.dax().Tables["sl_Magazyn"].Rows[c][pole[y]].ToString() + "</" + pole[y] + (c + 1) + ">";
                }
            }
            Send("UPDATE_MAG", convert.replacer(x + "<num>" + a.ToString() + "</num>"));
            dbase.SA("adr__Ewid", "adr_TypAdresu='7'");
            string x2 = null;
            string[] pole2 = new string[] { "adr_IdObiektu", "adr_Ulica", "adr_NrDomu", "adr_NrLokalu", "adr_Kod", "adr_Miejscowosc" };
            int a2 = dbase.GET_ROWS_COUNT();
            for (int c2 = 0; c2 < a2; c2++)
            {
                for (int y = 0; y < pole2.Length; y++)
                {
                    x2 = x2 + "<" + pole2[y] + (c2 + 1) + ">" + dbase.dax().Tables["adr__Ewid"].Rows[c2][pole2[y]].ToString() + "</" + pole2[y] + (c2 + 1) + ">";
                }
            }
            Send("UPDATE_MAG_DATA", convert.replacer(x2 + "<num>" + a2.ToString() + "</num>"));
        }

        /// <summary>
        /// Sends every country with pa_Id &gt; 0 as 1-based numbered id, name and EU-code tags,
        /// followed by the count.
        /// </summary>
        public void Country()
        {
            dbase.SA("sl_Panstwo", "pa_Id>0");
            string x = null;
            string[] pole = new string[] { "pa_Id", "pa_Nazwa", "pa_KodPanstwaUE" };
            int a = dbase.GET_ROWS_COUNT();
            for (int c = 0; c < a; c++)
            {
                for (int y = 0; y < pole.Length; y++)
                {
                    x = x + "<" + pole[y] + (c + 1) + ">" + dbase.dax().Tables["sl_Panstwo"].Rows[c][pole[y]].ToString() + "</" + pole[y] + (c + 1) + ">";
                }
            }
            Send("UPDATE_COUNTRY", convert.replacer(x + "<num>" + a.ToString() + "</num>"));
        }

        /// <summary>
        /// Forwards the progress value and text to MainForm.act_proc.
        /// </summary>
        private void StepDisplay(int num, string name)
        {
            MainForm.TheMainForm.act_proc(num, name);
        }

        /// <summary>
        /// The error count is cumulative for the item, so after the first error every later LogNow
        /// adds an entry, even for steps that succeeded. The reply text is cleared afterwards, so
        /// only the entry right after a failure carries it.
        /// </summary>
        public void LogNow(string what)
        {
            if (MainForm.TheMainForm.tryb_LOGUJ_ZDARZENIA == true)
            {
                log.save_trace_log("itemID : " + itemId + " - " + what + " - ERROR:" + get_update_error().ToString() + ":" + error_response_text);
            }
            if (get_update_error() > 0)
            {
                error_while_update.Add("itemID : " + itemId + " - " + what + " - ERROR:" + get_update_error().ToString() + ":" + error_response_text);
            }
            error_response_text = null;
        }
        /// <summary>
        /// ElreLor_updated keeps the last known for_shop flag per item. An active item is inserted
        /// or updated to True and always returns true. An inactive item with a row is set to False
        /// and returns true only if the row was True before. An inactive item without a row is
        /// inserted as False and returns true. An item left unchecked for two runs therefore is
        /// switched off in the first run and skipped in the second. An unreadable flag counts as
        /// false.
        /// </summary>
        private bool LocalBaseInShop(int itemId, bool to_shop)
        {
            dbase.SA("ElreLor_updated", "itemId='" + itemId.ToString() + "'");
            int rows = dbase.GET_ROWS_COUNT();
            bool result = false;
            bool was_aktywny = false;
            try
            {
                was_aktywny = bool.Parse(dbase.dax().Tables[0].Rows[0]["for_shop"].ToString());
            }
            catch
            {
            }
            if (to_shop)
            {
                if (rows == 0)
                {
                    dbase.insert("ElreLor_updated", "itemId,for_shop", "'" + itemId.ToString() + "','True'");
                }
                else
                {
                    dbase.update("ElreLor_updated", "for_shop='True'", "itemId='" + itemId.ToString() + "'");
                }
                result = true;
            }
            else
            {
                if (rows > 0)
                {
                    dbase.update("ElreLor_updated", "for_shop='False'", "itemId='" + itemId.ToString() + "'");
                    if (was_aktywny == true)
                    {
                        //wlaczony towar - wylacz w sklepie
                        result = true;
                    }
                    else
                    {
                        //wylaczony towar - nie wylaczaj w sklepie
                        result = false;
                    }
                }
                else
                {
                    dbase.insert("ElreLor_updated", "itemId,for_shop", "'" + itemId.ToString() + "','False'");
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns " and Symbol like 'AB%'" for option 1 with prefix AB, the "not like" form for
        /// option 2 when option 1 is off, and null when neither is set.
        /// </summary>
        public string UpdAdditionalQuery()
        {
            string result = null;
            if (option_update_1 == true)
            {
                result = " and Symbol like '" + EscapeSqlText(option_update_1_prefix) + "%'";
            }
            else if (option_update_2 == true)
            {
                result = " and Symbol not like '" + EscapeSqlText(option_update_2_prefix) + "%'";
            }
            return result;
        }

        /// <summary>
        /// Doubles each single quote, so a'b becomes a''b; null stays null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }
    }
}
