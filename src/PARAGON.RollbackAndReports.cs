/*
 * Rolls back a failed receipt and builds diagnostic reports for the PARAGON class, working through
 * the shared dbase object and the inserted and updated record lists. Each entry of those lists is
 * a '|'-separated record whose first field is a table name. CONTROLL collects those table names
 * and calls PRZYWRACANIE, which deletes queued inserts in a fixed table order, replays the
 * updates, then logs and reports. PA_CHECK checks requested quantities against stock.
 * SUBIEKT_ZESTAWIENIE compares table counts taken on two separate calls and dumps the newest rows,
 * while SERWIS_ZESTAWIENIE dumps the rows named by the record lists.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Net.Mail;
using System.Management;

namespace LanveRen
{
    public partial class PARAGON
    {
        /// <summary>
        /// Gathers the distinct table names (the first '|' field) from updated and inserted into
        /// control, which is not cleared here and so keeps names from earlier calls, then runs the
        /// rollback. The sum of dbase.NUM over those tables is taken once before and once after
        /// PRZYWRACANIE, and tmp collects every record text, one per line.
        /// </summary>
        private void CONTROLL()
        {
            string tmp = null;
            string[] xrec = null;
            string[] uprec = null;
            foreach (string upd in updated)
            {
                tmp += upd + "\n";
                uprec = upd.Split('|');
                // The Contains check keeps each table name once; e.g. three inserts into
                // Dok_Pozycja add it a single time.
                if (!control.Contains(uprec[0]))
                {
                    control.Add(uprec[0].ToString());
                }
            }
            foreach (string ins in inserted)
            {
                tmp += ins + "\n";
                xrec = ins.Split('|');
                if (!control.Contains(xrec[0]))
                {
                    control.Add(xrec[0].ToString());
                }
            }
            int k = 0;
            foreach (string cntl in control)
            {
                k += int.Parse(dbase.NUM(cntl.ToString()).ToString());
            }
            // When wstaw_i_usun is set, the modal message box holds the rollback until the user
            // clicks OK.
            if (wstaw_i_usun)
            {
                MessageBox.Show("Wstawiono paragon, kliknij OK aby go usunąć.");
            }
            // PRZYWRACANIE empties inserted and updated, so it must run after the loops above that
            // read them.
            PRZYWRACANIE();
            k = 0;
            foreach (string cntl in control)
            {
                k += int.Parse(dbase.NUM(cntl.ToString()).ToString());
            }
        }

        /// <summary>
        /// Gives the kolejnosc value stored with each queued insert, which PRZYWRACANIE sorts by:
        /// nz_FinanseSplata rows get 0 and go first, dok__Dokument rows get 4 and go last. A table
        /// name not in the switch also gets 0 and is deleted with the first group.
        /// </summary>
        private int PRZYWRACANIE_POS(string base_name)
        {
            int pos = 0;
            switch (base_name)
            {
                case "nz_FinanseSplata":
                    pos = 0;
                    break;
                case "nz__Finanse":
                    pos = 1;
                    break;
                case "dok_MagRuch":
                    pos = 2;
                    break;
                case "Dok_Pozycja":
                    pos = 3;
                    break;
                case "dok__Dokument":
                    pos = 4;
                    break;
            }
            return pos;
        }

        /// <summary>
        /// Undoes one failed receipt. Inserted rows are queued in ElreLor_control with their delete
        /// order, deleted in that order, and then the updates are replayed. After that a log is
        /// written and a report is sent. When it returns, inserted, updated and both counter lists
        /// are empty.
        /// </summary>
        private void PRZYWRACANIE()
        {
            string sql_column = null;
            string sql_value = null;
            for (int i_num = 0; i_num < inserted.Count; i_num++)
            {
                string ins_rec = inserted[i_num].ToString();
                string[] xrec = ins_rec.Split('|');
                sql_column = "base,col_name,id,kolejnosc";
                // base and col_name are quoted, id goes in unquoted, and kolejnosc comes from
                // PRZYWRACANIE_POS. For example, 'dok__Dokument|dok_Id|123' yields
                // 'dok__Dokument','dok_Id',123,4.
                sql_value = "'" + xrec[0] + "','" + xrec[1] + "'," + xrec[2] + "," + PRZYWRACANIE_POS(xrec[0]) + "";
                // An id of ERROR means the insert has no key, so nothing is queued for it.
                if (xrec[2] != "ERROR")
                {
                    dbase.insert("ElreLor_control", sql_column, sql_value);
                }
            }
            // Reading the queue back sorted by kolejnosc makes the deletes run from position 0 up
            // to 4, whatever order the inserts happened in.
            dbase.SA("ElreLor_control", "id>0 order by kolejnosc");
            przywracanie_dset = dbase.dax();
            for (int i_num = 0; i_num < przywracanie_dset.Tables["ElreLor_control"].Rows.Count; i_num++)
            {
                string base_cont1 = przywracanie_dset.Tables["ElreLor_control"].Rows[i_num]["col_name"].ToString();
                string base_cont2 = przywracanie_dset.Tables["ElreLor_control"].Rows[i_num]["id"].ToString();
                string base_cont3 = przywracanie_dset.Tables["ElreLor_control"].Rows[i_num]["base"].ToString();
                // With control_ster off, nothing is deleted; the DELETE that would run is only
                // shown in a message box.
                if (control_ster)
                {
                    if (base_cont2 != "ERROR")
                    {
                        dbase.delete(base_cont3, base_cont1 + "='" + base_cont2 + "'");
                    }
                    // Only a delete with dbase.ERROR at 0 is counted in removed_control, which
                    // feeds the 'usuniętych' figure in the log.
                    if (dbase.ERROR == 0)
                    {
                        removed_control.Add(base_cont3);
                    }
                }
                else
                {
                    MessageBox.Show("DELETE FROM " + base_cont3 + " where " + base_cont1 + "=" + base_cont2);
                }
            }
            // The queue rows are removed after use so the next rollback starts from an empty
            // ElreLor_control.
            dbase.delete("ElreLor_control", "id>0");
            string[] recup = null;
            foreach (string upd_rec in updated)
            {
                recup = upd_rec.Split('|');
                if (control_ster)
                {
                    // Each updated record is passed as table, second field and third field to
                    // dbase.update; SERWIS_ZESTAWIENIE uses that third field as the row condition
                    // for the same table.
                    dbase.update(recup[0], recup[1], recup[2]);
                    if (dbase.ERROR == 0)
                    {
                        updated_control.Add(recup[0]);
                    }
                }
                else
                {
                    MessageBox.Show("UPDATE:" + recup[0] + " " + recup[1] + " " + recup[2]);
                }
            }
            string log_msg = null;
            // The failure count comes from dbase, whose failure list is emptied at the end of this
            // method; all counts are copied into the text before the lists are cleared below.
            log_msg = "SQL Failures:" + dbase.GET_FAILURES().ToString() + "\n";
            if (blad_kontroli_sum)
            {
                log_msg += "Błąd kontroli sum:" + main_inh + "\n";
            }
            log_msg += "Liczba wstawionych:" + inserted.Count.ToString() + "\n";
            log_msg += "Liczba zaktualizowanych:" + updated.Count.ToString() + "\n";
            log_msg += "Liczba usuniętych:" + removed_control.Count.ToString() + "\n";
            log_msg += "Liczba odaktualizowanych:" + updated_control.Count.ToString() + "\n";
            // Clearing here leaves inserted, updated and both counter lists empty for the next
            // receipt.
            przywracanie_dset.Clear();
            inserted.Clear();
            updated.Clear();
            removed_control.Clear();
            updated_control.Clear();

            string failures_msg = null;
            // Each recorded failure is appended, followed by a separator line.
            if (dbase.GET_FAILURES() > 0)
            {
                foreach (string error in dbase.GET_LIST_OF_FAILURES())
                {
                    failures_msg += error + "\n---------------------------------------------------------\n";
                }
                log_msg += failures_msg + "\n";
            }
            LOG log = new LOG();
            log.save_error_log(log_msg);

            MainForm.TheMainForm.show_baloon("paragon_error", "Próba wystawienia paragonu zakończona niepowodzeniem\nWpisane dane przywrócono do poprzedniego stanu\nPrzygotowywanie raportu do wysłania, proszę czekać...");
            // PA_ERROR sends UPDATE_11 for the current transaction_rand before the report step.
            this.PA_ERROR();
            // Blocks the calling thread for 10 seconds; on the UI thread the form does not respond
            // meanwhile.
            System.Threading.Thread.Sleep(10000);
            log.report();
            // Emptying the failure list last means the next rollback's log holds only failures
            // recorded after this point.
            dbase.CLEAR_LIST_OF_FAILURES();
        }

        /// <summary>
        /// Works across two calls that share state through zestawienie_step and the zestawienie_*
        /// lists. The first call stores dbase.NUM for each entry of TABLES and sets the step to 1.
        /// Any later call stores new values, takes per-entry differences and saves the newest rows
        /// of each entry as a report named subiekt_ plus the matching COLUMNS_B label.
        /// </summary>
        public void SUBIEKT_ZESTAWIENIE()
        {
            // TABLES, COLUMNS_A and COLUMNS_B are read together by index, so they must keep the
            // same length and order; dok__Dokument and nz__Finanse appear twice, once per label in
            // COLUMNS_B.
            string[] TABLES = { 
                                  "dok__Dokument",
                                  "nz__Finanse",  
                                  "dok__Dokument",  
                                  "nz__Finanse",  
                                  "nz_FinanseSplata", 
                                  "Dok_Pozycja", 
                                  "dok_MagRuch",
                                  "dok_vat"
                              };

            string[] COLUMNS_A = { 
                                  "dok_id", 
                                  "nzf_Id",  
                                  "dok_Id", 
                                  "nzf_Id", 
                                  "nzs_Id",
                                  "ob_Id",
                                  "mr_Id",
                                  "vt_Id"
                                 };


            string[] COLUMNS_B = { 
                                  "dok_Typ 11", 
                                  "nzf_Typ 17", 
                                  "dok_Typ 21", 
                                  "nzf_Typ 39", 
                                  "nzs_Id",
                                  "ob_Id",
                                  "mr_Id",
                                  "vt_Id"
                                 };


            foreach (string tbl in TABLES)
            {
                if (zestawienie_step == 0)
                {
                    int cnt = int.Parse(dbase.NUM(tbl).ToString());
                    zestawienie_A_num.Add(dbase.NUM(tbl).ToString());
                    MainForm.TheMainForm.show_baloon("service", tbl + ":" + cnt.ToString() + "\n");
                }
                else
                {
                    int cnt = int.Parse(dbase.NUM(tbl).ToString());
                    zestawienie_B_num.Add(cnt.ToString());
                    MainForm.TheMainForm.show_baloon("service", tbl + ":" + cnt.ToString() + "\n");
                }
            }
            if (zestawienie_step > 0)
            {
                string raport = null;
                int pos = 0;
                string raport_p = null;
                foreach (string tbl in TABLES)
                {
                    // Positions 0 to 7 of the A and B lists are paired. For example, 40 before and
                    // 42 after gives 2, so the two newest rows are fetched below.
                    int ile = int.Parse(zestawienie_B_num[pos].ToString()) - int.Parse(zestawienie_A_num[pos].ToString());
                    zestawienie_num.Add(ile);
                    pos++;
                }
                pos = 0;
                int inc = 0;
                string text_now = null;
                RAPORT raprob = new RAPORT();
                try
                {
                    for (int xk = 0; xk < zestawienie_num.Count; xk++)
                    {
                        int new_one = 0;
                        raport_p += TABLES[xk] + ":" + zestawienie_num[xk] + "\n";

                        try
                        {
                            // Fetches that many rows ordered by the COLUMNS_A column descending,
                            // so the highest ids come first. A failure is ignored, and the header
                            // for that entry is still written.
                            dbase.SA_TOP(int.Parse(zestawienie_num[xk].ToString()), TABLES[xk], COLUMNS_A[xk] + " desc");
                        }
                        catch
                        {
                        }

                        text_now = null;
                        text_now += TABLES[xk] + "=>" + COLUMNS_B[xk] + "\n-------------------------------------\n";

                        // Once a table is in zestawienie_baza, new_one is 1, so the second
                        // dok__Dokument and nz__Finanse entries print the second-newest row
                        // instead of the newest.
                        if (zestawienie_baza.Contains(TABLES[xk]))
                        {
                            new_one = 1;
                        }
                        else
                        {
                            new_one = 0;
                        }
                        zestawienie_baza.Add(TABLES[xk]);
                        // A missing table or row is swallowed, for example when only one row was
                        // fetched but new_one is 1, and the header-only text is still saved.
                        try
                        {
                            if (dbase.GET_ROWS_COUNT() > 0)
                            {
                                for (int k = 0; k < dbase.dax().Tables[TABLES[xk]].Columns.Count; k++)
                                {
                                    inc++; //zwiekszenie licznika pól w raporcie
                                    string spacelinex = null; //linia spacji
                                    string spacelinexi = null; //linia kropek
                                    string nazwa_kolumny = dbase.dax().Tables[TABLES[xk]].Columns[k].ToString(); //pobranie nazwy kolumny
                                    string pole_zawartosc = dbase.dax().Tables[TABLES[xk]].Rows[new_one][nazwa_kolumny].ToString(); //pobranie danych kumuny z wiersza
                                    // Pads with dots so the text before each value is 61
                                    // characters long; e.g. the 6-letter dok_Id gets 54 dots after
                                    // its colon. A name of 60 or more characters gets no dots.
                                    int elements = 60 - nazwa_kolumny.Length;
                                    for (int j = 0; j < elements; j++)
                                    {
                                        spacelinex += ".";
                                    }
                                    int id_length = 5 - inc.ToString().Length;
                                    for (int j = 0; j < id_length; j++)
                                    {
                                        spacelinexi += ".";
                                    }
                                    text_now += nazwa_kolumny + ":" + spacelinex + "" + pole_zawartosc + "\n";
                                }
                            }
                        }
                        catch
                        {
                        }

                        raport += "\n\n" + text_now;
                        // Each entry is saved separately under subiekt_ plus its COLUMNS_B label,
                        // e.g. subiekt_dok_Typ 11.
                        raprob.SAVE("subiekt_" + COLUMNS_B[xk], text_now);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                }
                MainForm.TheMainForm.show_baloon("service", "Zakończono");
            }
            // Only the first call switches the step, so every later call compares against the A
            // counts stored by that first call.
            if (zestawienie_step == 0)
            {
                zestawienie_step = 1;
                MainForm.TheMainForm.show_baloon("service", "Oczekiwanie na komendę :)");
            }
        }

        /// <summary>
        /// Dumps every column of the rows named by inserted and saves the text of the first eight
        /// records as elrelor_ reports. It then selects rows for updated, using each record's third
        /// field as the condition, and formats them the same way with an extra colon before the
        /// value.
        /// </summary>
        public void SERWIS_ZESTAWIENIE()
        {
            RAPORT raprob = new RAPORT();
            string[] COLUMNS_B = { 
                                  "dok_Typ 21", 
                                  "nzf_Typ 39", 
                                  "dok_Typ 11", 
                                  "nzf_Typ 17", 
                                  "nzs_Id",
                                  "ob_Id",
                                  "mr_Id",
                                  "vt_Id"
                                 };

            string raport = null;
            int inc = 0; int pos = 0;
            foreach (string ist in inserted)
            {
                pos++;
                string[] xrec = ist.Split('|');
                // Each inserted record is looked up by its own key column and value; e.g.
                // Dok_Pozycja|ob_Id|57 selects ob_Id='57'.
                dbase.SA(xrec[0], xrec[1] + "='" + xrec[2] + "'");
                string text_now = null;
                // text_now is not reset per row, so the text saved for a row also holds the rows
                // before it.
                for (int i = 0; i < dbase.dax().Tables[xrec[0]].Rows.Count; i++)
                {
                    text_now += xrec[0] + "\n-------------------------------------\n";
                    for (int k = 0; k < dbase.dax().Tables[xrec[0]].Columns.Count; k++)
                    {
                        inc++; //zwiekszenie licznika pól w raporcie
                        string spacelinex = null; //linia spacji
                        string spacelinexi = null; //linia kropek
                        string nazwa_kolumny = dbase.dax().Tables[xrec[0]].Columns[k].ToString(); //pobranie nazwy kolumny
                        string pole_zawartosc = dbase.dax().Tables[xrec[0]].Rows[i][nazwa_kolumny].ToString(); //pobranie danych kumuny z wiersza
                        int wartosc = 60 - nazwa_kolumny.Length;
                        for (int j = 0; j < wartosc; j++)
                        {
                            spacelinex += ".";
                        }
                        int id_length = 5 - inc.ToString().Length;
                        for (int j = 0; j < id_length; j++)
                        {
                            spacelinexi += ".";
                        }
                        text_now += nazwa_kolumny + ":" + spacelinex + "" + pole_zawartosc + "\n";
                    }
                    // pos counts inserted records from 1, so only the first eight get a report,
                    // and the label comes from that position, not from the record's table.
                    if (pos <= COLUMNS_B.Length)
                    {
                        raprob.SAVE("elrelor_" + COLUMNS_B[pos - 1], text_now);
                    }
                }
                raport += "\n\n" + text_now;
            }
            dbase.dax_clear();
            string raport_pozycji = null;
            foreach (string upd in updated)
            {
                string[] rec = upd.Split('|');
                // For updated records the third field is used directly as the selection condition.
                dbase.SA(rec[0], rec[2]);
                string text_now = null;
                for (int i = 0; i < dbase.dax().Tables[rec[0]].Rows.Count; i++)
                {
                    text_now += rec[0] + "\n-------------------------------------\n";
                    for (int k = 0; k < dbase.dax().Tables[rec[0]].Columns.Count; k++)
                    {
                        string spacelinex = null; //linia spacji
                        string nazwa_kolumny = dbase.dax().Tables[rec[0]].Columns[k].ToString(); //pobranie nazwy kolumny
                        string pole_zawartosc = dbase.dax().Tables[rec[0]].Rows[i][nazwa_kolumny].ToString(); //pobranie danych kumuny z wiersza
                        int wartosc = 60 - nazwa_kolumny.Length;
                        for (int j = 0; j < wartosc; j++)
                        {
                            spacelinex += ".";
                        }
                        text_now += nazwa_kolumny + ":" + spacelinex + ":" + pole_zawartosc + "\n";
                    }
                }
                raport_pozycji += "\n\n" + text_now;
            }
        }

        /// <summary>
        /// Rounds to two decimals by formatting and parsing back, both in the current culture; e.g.
        /// 3.14159 becomes "3.14" and then 3.14.
        /// </summary>
        double zaokraglanie(double uoi)
        {
            return double.Parse(uoi.ToString("#.00").ToString());
        }

        /// <summary>
        /// Reads tw_Rodzaj for the item from tw__Towar; PA_CHECK enforces stock only when this
        /// returns 1.
        /// </summary>
        public int tw_Rodzaj(int itemId)
        {
            return int.Parse(dbase.SO("tw_Rodzaj", "tw__Towar", "tw_ID='" + itemId.ToString() + "'").ToString());
        }

        /// <summary>
        /// Expects inh as a count, then that many ids, then as many quantities; e.g. "2|15|27|1|3"
        /// asks for item 15 once and item 27 three times. Returns how many items are unknown or
        /// short in warehouse WM. A non-zero result also fills the DANE_ZE_SKLEPU list with the
        /// recorded shortages.
        /// </summary>
        public int PA_CHECK(string inh)
        {
            log("PA_CHECK:" + inh.ToString());
            MainForm.TheMainForm.show_baloon("", "Są nowe paragony do wystawienia");
            System.Collections.ArrayList ERROR_ARRAY = new System.Collections.ArrayList();
            int CONTROLL_ERROR = 0;
            int _itemId = 0;
            double _item_qty = 0;
            int _item_avail = 0;
            string[] spr_tab = inh.Split('|');
            int how_many = int.Parse(spr_tab[0]);
            string katalog_logi = null;
            string katalog_logi1 = null;
            for (int i = 0; i < how_many; i++)
            {
                _itemId = int.Parse(spr_tab[i + 1].ToString());
                _item_avail = PA_IDitems_Check(_itemId);
                log("PA_IDitems_Check - itemId:" + _itemId.ToString() + " exist:" + _item_avail.ToString());
                katalog_logi1 += _itemId + ":" + _item_avail.ToString() + "\n";
                log("PA_CHECK - EXIST:" + _item_avail.ToString());
                log("PA_CHECK_QTY:" + spr_tab[i + 1 + how_many]);
                if (_item_avail == 1) //podano prawidłowy kod, towar istnieje
                {
                    _item_qty = double.Parse(spr_tab[i + 1 + how_many].ToString()); //ilosc towaru
                    dbase.SA("tw_Stan", "st_Towid=" + _itemId + " and st_MagId=" + WM + "");
                    // Reads row 0 of tw_Stan, so the item needs a stock row in warehouse WM.
                    string st_Stan = dbase.dax().Tables["tw_Stan"].Rows[0]["st_Stan"].ToString();
                    string st_StanRez = dbase.dax().Tables["tw_Stan"].Rows[0]["st_StanRez"].ToString();
                    // Only the part before the comma is used; e.g. "10,0000" in stock minus
                    // "2,0000" reserved gives 8 available.
                    string[] st_Stan_tmp = st_Stan.Split(',');
                    string[] st_StanRez_tmp = st_StanRez.Split(',');
                    int ile = int.Parse(st_Stan_tmp[0].ToString()) - int.Parse(st_StanRez_tmp[0].ToString());
                    log("TOWAR ISTNIEJE - qtys:" + _item_qty.ToString() + " ile:" + ile.ToString() + " tw_Rodzaj:" + tw_Rodzaj(_itemId) + " itemId:" + _itemId.ToString());
                    // For example, asking for 10 with 8 available gives a shortage of 2, stored as
                    // name|10|8|2.
                    if (_item_qty > ile && tw_Rodzaj(_itemId) == 1) //podano ilosc wieksza od tej istniejacej w subiekcie ! a towar nie jest uslugowy
                    {
                        log("TOWAR NIE ISTNIEJE - qtys:" + _item_qty.ToString() + " ile:" + ile.ToString() + " tw_Rodzaj:" + tw_Rodzaj(_itemId) + " itemId:" + _itemId.ToString());
                        string nazwa_tw = dbase.SO("tw_Nazwa", "tw__Towar", "tw_Id='" + _itemId + "'");
                        SEND send = new SEND();
                        // LOCK_TRAN is sent with transaction_rand for each short item found.
                        send.SEND_AND_LOAD("LOCK_TRAN", "<rand>" + transaction_rand.ToString() + "</rand>");
                        double ilosc_towar = _item_qty - ile;
                        // Identical shortage entries are stored once.
                        if (!ERROR_ARRAY.Contains(nazwa_tw + "|" + _item_qty + "|" + ile + "|" + ilosc_towar))
                        {
                            ERROR_ARRAY.Add(nazwa_tw + "|" + _item_qty + "|" + ile + "|" + ilosc_towar);
                        }
                        MainForm.TheMainForm.show_baloon("", "Wystąpił błąd podczas wystawiania paragonu\nBrak towaru w subiekcie:" + nazwa_tw + "\nZakupiono sztuk:" + _item_qty + " dostępne w subiekcie:" + ile + "\nUzupełnij stany magazynowe towarów na liscie programu");
                        CONTROLL_ERROR++;
                    }
                }
                else
                {
                    // An unknown item counts as an error but adds nothing to ERROR_ARRAY, so the
                    // list shown below can be empty while the result is non-zero.
                    CONTROLL_ERROR++;
                    log("PA_CHECK - prepare_list_for_tranerror++ EXIST:" + _item_avail.ToString());
                }
            }
            if (CONTROLL_ERROR > 0) //jeśli jest taka ilosc bledow
            {
                MainForm.TheMainForm.show_baloon("", "Pojawił się błąd. Zakupiono towar którego nie ma aktualnie w Subiekcie ! Usuń transakcję o identyfikatorze :" + this.transaction_rand);
                DANE_ZE_SKLEPU dane_ze_sklepu = new DANE_ZE_SKLEPU();
                dane_ze_sklepu.ListView_Clear();
                dane_ze_sklepu.prepare_list_for_tranerror();
                foreach (string foreers in ERROR_ARRAY)
                {
                    dane_ze_sklepu.LIST_ADD(foreers);
                }
            }
            return CONTROLL_ERROR;
        }

        /// <summary>
        /// The per-rate arrays share the index i. Goods and service amounts with a positive net are
        /// added onto the running totals, then DOK_VAT is called once for each rate whose net total
        /// is positive. The totals are added to and not reset here, so they keep whatever they held
        /// before the call.
        /// </summary>
        public void CALCULATE_VAT(int dok_DoDokId)
        {
            for (int i = 0; i < tablica_netto_towarow.Length; i++)
            {
                if (tablica_netto_towarow[i] > 0)
                {
                    tablica_netto[i] += tablica_netto_towarow[i];
                    tablica_vat[i] += tablica_vat_towarow[i];
                    tablica_brutto[i] += tablica_brutto_towarow[i];
                }
            }

            for (int i = 0; i < tablica_netto_uslug.Length; i++)
            {
                if (tablica_netto_uslug[i] > 0)
                {
                    tablica_netto[i] += tablica_netto_uslug[i];
                    tablica_vat[i] += tablica_vat_uslug[i];
                    tablica_brutto[i] += tablica_brutto_uslug[i];
                }
            }

            for (int i = 0; i < tablica_netto.Length; i++)
            {
                if (tablica_netto[i] > 0)
                {
                    DOK_VAT(dok_DoDokId, i, idVATtoVAT(i), tablica_netto[i], tablica_vat[i], tablica_brutto[i]);
                }
            }
        }

        /// <summary>
        /// Sums mr_Pozostalo over all dok_MagRuch rows of the item in warehouse WM; with no rows
        /// the result is 0.
        /// </summary>
        public double itemId2left(int itemId)
        {
            double sum = 0;
            dbase.SA("dok_MagRuch", "mr_TowId=" + itemId.ToString() + " and mr_MagId=" + WM.ToString());
            for (int i = 0; i < dbase.dax().Tables["dok_MagRuch"].Rows.Count; i++)
            {
                sum += double.Parse(dbase.dax().Tables["dok_MagRuch"].Rows[i]["mr_Pozostalo"].ToString());
            }
            return double.Parse(sum.ToString());
        }

        public void PA_ERROR()
        {
            SEND send = new SEND();
            send.SEND_AND_LOAD("UPDATE_11", "<rand>" + transaction_rand + "</rand>");
        }

        /// <summary>
        /// Formats with the current culture and turns commas into dots; e.g. 12.5 in a
        /// comma-decimal culture gives "12.5" instead of "12,5".
        /// </summary>
        string DoubleReplacer(double obj)
        {
            string result = null;
            result = obj.ToString().Replace(",", ".");
            return result;
        }

        /// <summary>
        /// Falls back to "szt." when dbase.SO returns null for the item.
        /// </summary>
        string JednostkaMiary(int itemId)
        {
            string result = null;
            string table = dbase.SO("tw_JednMiary", "tw__Towar", "tw_Id=" + itemId.ToString() + "");
            if (table != null)
            {
                result = table;
            }
            else
            {
                result = "szt.";
            }
            return result;
        }
    }
}
