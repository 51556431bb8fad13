/*
 * Turns a pipe-delimited shop order into an order document with positions in the accounting
 * database, raises reserved stock and reports each position back to the server, and undoes the
 * written rows when anything fails. ZA may first route the order through MMShipping or
 * MMReception, based on the order remarks; these can switch the warehouse WM. It then runs
 * ZA_brutto or ZA_netto according to INI_PRICE_TYPE and calls READ_SETUP afterwards. ZA_brutto
 * converts gross prices to net, fills per-VAT-rate tables, writes the document and positions, and
 * raises reserved stock through TW_STAN_PLUS. Writes are tracked in the shared lists inserted
 * (table|column|id) and updated (table|old set|where); on SQL failures or an exception, CONTROLL
 * and PRZYWRACANIE delete those rows in a fixed table order, write the old values back, then log
 * and report. SUBIEKT_ZESTAWIENIE and SERWIS_ZESTAWIENIE dump table row counts and rows into text
 * reports.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

namespace LanveRen
{
    public partial class ZAMOWIENIE
    {
        //---------------------------------
        // MULTI MAGAZYN Sortowanie FIFO/LIFO
        //---------------------------------
        private string FIFO()
        {
            string tmp;
            // Reads su_Parametr of the su_Algorytm row with su_Id 1 and returns a suffix for an
            // ORDER BY clause: 0 gives an empty string (default ascending order), and any other
            // integer gives " desc". A value that is not an integer makes int.Parse throw.
            tmp = dbase.SO("su_Algorytm", "su_Parametr", "su_Id='1'");
            if (int.Parse(tmp) == 0)
            {
                return "";
            }
            return " desc";
        }

        //---------------------------------
        // TW STANDARD MODE  - dodanie towaru do rezerwacji
        //---------------------------------
        private void TW_STAN_PLUS(Int32 itemId, double qty)
        {
            //---------------------------------
            // Pobranie aktualnego stanu
            //---------------------------------
            string st_StanRez = dbase.SO("st_StanRez", "tw_Stan", "st_Towid=" + itemId + " and st_MagId=" + WM + "");
            //---------------------------------
            // Dodanie do aktualnego stanu tego co wlasnie zarezerwowano
            //---------------------------------
            double tw_stan = (double.Parse(st_StanRez) + qty);
            // The stored reserved quantity is parsed in the current culture and increased by qty.
            // For example, a stored 2,5 plus qty 3 gives 5.5, which is written through CAST into
            // the SQL text.
            string set = "st_StanRez=" + CAST(tw_stan) + "";
            string where = "st_Towid=" + itemId + " and st_MagId=" + WM + "";
            // insert acts as a switch: only when it is 1 is the row written. Any other value just
            // shows the SET and WHERE text in a message box and records nothing for rollback.
            if (insert == 1)
            {
                dbase.update("tw_Stan", set, where);
                // The old value is recorded only when the update reports no error, so PRZYWRACANIE
                // restores only rows that were actually changed.
                if (dbase.get_main_error() == 0)
                {
                    // The entry format is table|set|where, with commas in the old value turned
                    // into dots so it reads as a SQL number. For example,
                    // tw_Stan|st_StanRez='2.5'|st_Towid=7 and st_MagId=1 is later passed straight
                    // back to dbase.update.
                    string report = "st_StanRez='" + st_StanRez.Replace(",", ".") + "'|" + where;
                    updated.Add("tw_Stan|" + report);
                }
            }
            else
            {
                MessageBox.Show(set + "\n" + where);
            }
        }
        //---------------------------------
        // KONTROLA USUN - LOG
        //---------------------------------
        private void CONTROLL()
        {
            // utmp collects every change entry as text, one per line; record holds each table name
            // while the rows are counted.
            string utmp = null, record;

            // Gathers the distinct table names (the text before the first pipe) from both change
            // lists into control. That list is not cleared in this method.
            foreach (string stmp in updated)
            {
                utmp += (string)stmp + "\n";

                string[] strtmp = stmp.Split('|');
                if (!control.Contains(strtmp[0]))
                {
                    control.Add(strtmp[0].ToString());
                }
            }
            foreach (string stmp in inserted)
            {
                utmp += (string)stmp + "\n";

                string[] strtmp = stmp.Split('|');
                if (!control.Contains(strtmp[0]))
                {
                    control.Add(strtmp[0].ToString());
                }
            }

            // Sprawdzenie przed wykonaniem testu
            int num = 0;
            // Sums dbase.NUM over those tables before the rollback; the same sum is taken again
            // after PRZYWRACANIE has run.
            foreach (object wtmp in control)
            {
                record = (string)wtmp;
                num += int.Parse(dbase.NUM(record.ToString()).ToString());
            }

            // When wstaw_i_usun is set, this modal box pauses with the order still in the database
            // until the user clicks OK, after which the order is removed.
            if (wstaw_i_usun)
            {
                MessageBox.Show("Wstawiono zamówienie, kliknij OK aby je usunąć.");
            }
            // Rolls back every recorded insert and update and clears both lists, so the second
            // count sees the tables as they are after the rollback.
            PRZYWRACANIE();

            //---------------------------------
            // Sprawdzenie po wykonaniu testu
            //---------------------------------
            num = 0;
            foreach (object wtmp in control)
            {
                record = (string)wtmp;
                num += int.Parse(dbase.NUM(record.ToString()).ToString());
            }
        }
        /// <summary>
        /// Gives the delete order used by PRZYWRACANIE, lowest first: payments 0, finance 1, stock
        /// movements 2, positions 3, document header 4, so dok__Dokument rows are deleted last. Any
        /// other table name falls through to 0 and is deleted alongside the payments. Names must
        /// match exactly, including the double underscores.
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
        //----------------------------------------------------
        // KONTROLA USUN - LOG
        //----------------------------------------------------
        private void PRZYWRACANIE()
        {
            // Step one copies each inserted entry table|column|id into ElreLor_control together
            // with its order key from PRZYWRACANIE_POS, so the rows can be read back sorted by
            // kolejnosc.
            string[] strtmp;

            // Insert dla ostatecznego stanu kontroli
            for (int i = 0; i < inserted.Count; i++)
            {
                string record = inserted[i].ToString();
                strtmp = record.Split('|');

                string col1 = "base,col_name,id,kolejnosc";
                // base and col_name are quoted but the id goes in unquoted. For example,
                // Dok_Pozycja|ob_Id|55 becomes the values 'Dok_Pozycja','ob_Id',55,3.
                string col2 = "'" + strtmp[0] + "','" + strtmp[1] + "'," + strtmp[2] + "," +
                PRZYWRACANIE_POS(strtmp[0]) + "";

                string where = col2;

                // Entries whose id is the text ERROR are not stored, so no delete is attempted for
                // them.
                if (strtmp[2] != "ERROR")
                {
                    dbase.insert("ElreLor_control", col1, where);
                }
            }


            // Reads the control rows sorted by kolejnosc; rows with equal keys come back in
            // whatever order the database returns.
            dbase.SA("ElreLor_control", "id>0 order by kolejnosc");
            przywracanie_dset = dbase.dax();

            // Usuwanie dodanych danych z log_control
            for (int i = 0; i < przywracanie_dset.Tables["ElreLor_control"].Rows.Count; i = i + 1)
            {
                string col_name = przywracanie_dset.Tables["ElreLor_control"].Rows[i]["col_name"].ToString();
                string id = przywracanie_dset.Tables["ElreLor_control"].Rows[i]["id"].ToString();
                string base_name = przywracanie_dset.Tables["ElreLor_control"].Rows[i]["base"].ToString();

                // control_ster works like insert in TW_STAN_PLUS: when it is false, nothing is
                // deleted and each planned DELETE is only shown in a message box.
                if (control_ster)
                {
                    if (id != "ERROR")
                    {
                        dbase.delete(base_name, col_name + "='" + id + "'");
                    }
                    // A table is counted as removed whenever dbase.ERROR is 0 after this step; the
                    // count only feeds the report.
                    if (dbase.ERROR == 0)
                    {
                        removed_control.Add((string)base_name);
                    }
                }
                else
                {
                    MessageBox.Show("DELETE FROM " + base_name + " where " + col_name + "=" + id + "");
                }
            }
            // Empties the control table once all deletes have been tried, so the next rollback
            // starts from an empty list.
            dbase.delete("ElreLor_control", "id>0");

            //----------------------------------------------------
            // UPDATE - usun z listy - zastap stara wartoscia UPDATE
            //----------------------------------------------------
            foreach (string record in updated)
            {
                // Each updated entry is table|set|where holding the old values, so this update
                // writes back what was there before the change.
                strtmp = record.Split('|');
                if (control_ster)
                {
                    dbase.update(strtmp[0], strtmp[1], strtmp[2]);
                    if (dbase.ERROR == 0)
                    {
                        updated_control.Add((string)strtmp[0]);
                    }
                }
                else
                {
                    MessageBox.Show("UPDATE:" + strtmp[0] + " " + strtmp[1] + " " + strtmp[2]);
                }
            }

            // Stworz wynik
            string report;
            report = null;
            // GET_FAILURES and the list counts are read before the Clear calls below; moving those
            // calls up would make the report show zeros.
            report = "SQL Failures:" + dbase.GET_FAILURES() + "\n";
            // main_inh is the raw order text saved by ZA_brutto; it is added to the report only
            // when blad_kontroli_sum is set.
            if (blad_kontroli_sum)
            {
                report += "Błąd kontroli sum:" + main_inh + "\n";

            }

            report += "Liczba wstawionych:" + inserted.Count + "\n";
            report += "Liczba zaktualizowanych:" + updated.Count + "\n";
            report += "Liczba usuniętych:" + removed_control.Count + "\n";
            report += "Liczba odaktualizowanych:" + updated_control.Count + "\n";

            przywracanie_dset.Clear();

            // Clears both change lists so a later order does not roll back this order's rows a
            // second time.
            inserted.Clear();
            updated.Clear();
            removed_control.Clear();
            updated_control.Clear();

            string sql_failures;
            sql_failures = null;
            // Each failed SQL text held by the database helper is appended to the report,
            // separated by a dashed line.
            if (dbase.GET_FAILURES() > 0)
            {
                foreach (string stmp in dbase.GET_LIST_OF_FAILURES())
                {
                    sql_failures += stmp + "\n---------------------------------------------------------\n";
                }
                report += sql_failures + "\n";
            }

            // The report is saved to the error log first. Then the user is told the data was
            // restored, the server is notified through PA_ERROR, and only after a 10 second pause
            // on this thread is the log sent by report().
            LOG log_object = new LOG();
            log_object.save_error_log(report);

            MainForm.TheMainForm.show_baloon("paragon_error", "Próba wystawienia zamówienia zakończona niepowodzeniem\nWpisane dane przywrócono do poprzedniego stanu\nPrzygotowywanie raportu do wysłania, proszę czekać...");

            PA_ERROR();

            Thread.Sleep(10000);

            log_object.report();

            // The failure list is cleared last, after it went into the report, so GET_FAILURES
            // starts at 0 for the next order. ZA_brutto uses that count to choose between success
            // and rollback.
            dbase.CLEAR_LIST_OF_FAILURES();
        }
        //----------------------------------------------------
        // SUBIEKT ZESTAWIENIE POS_MONEY
//----------------------------------------------------
        public void SUBIEKT_ZESTAWIENIE()
        {
            // The three arrays are parallel: the table name, the key column used to sort newest
            // rows first, and the label used in report names. dok__Dokument and nz__Finanse each
            // appear twice, under two different type labels.
            string[] base_name = {"dok__Dokument",
            "nz__Finanse",
            "dok__Dokument",
            "nz__Finanse",
            "nz_FinanseSplata",
            "Dok_Pozycja",
            "dok_MagRuch",
            "dok_vat"};

            string[] cond = {"dok_id",
            "nzf_Id",
            "dok_Id",
            "nzf_Id",
            "nzs_Id",
            "ob_Id",
            "mr_Id",
            "vt_Id" };

            string[] description = {"dok_Typ 11",
            "nzf_Typ 17",
            "dok_Typ 21",
            "nzf_Typ 39",
            "nzs_Id",
            "ob_Id",
            "mr_Id",
            "vt_Id"};

            // On the first call (step 0), each table's row count goes into zestawienie_A_num; on
            // later calls it goes into zestawienie_B_num. Both lists are only appended to here.
            foreach (string ptmp in base_name)
            {
                if (zestawienie_step == 0)
                {
                    int num = int.Parse(dbase.NUM(ptmp).ToString());
                    zestawienie_A_num.Add(dbase.NUM(ptmp).ToString());
                    MainForm.TheMainForm.show_baloon("service", "" + ptmp + ":" + num + "\n");
                }
                else
                {
                    int num = int.Parse(dbase.NUM(ptmp).ToString());
                    zestawienie_B_num.Add(num.ToString());
                    MainForm.TheMainForm.show_baloon("service", "" + ptmp + ":" + num + "\n");
                }
            }


            //---------------------------------
            // SPRAWDZENE PO
            //---------------------------------
            if (zestawienie_step > 0)
            {
                string dwie_tabele;
                dwie_tabele = null;

                int zz;
                zz = 0;

                foreach (string ptmp in base_name)
                {
                    // diff is the number of rows added between the two calls. For example,
                    // dok__Dokument at 100 rows on the first call and 102 later gives 2.
                    int diff = int.Parse(zestawienie_B_num[zz].ToString()) - int.Parse(zestawienie_A_num[zz].ToString());
                    zestawienie_num.Add(diff);
                    zz = zz + 1;
                }

                zz = 0;
                int optional_ok = 0;
                string string_dwie_tabele = null;

                RAPORT log_object = new RAPORT();

                try
                {
                    for (int i = 0; i < zestawienie_num.Count; i++)
                    {
                        int fix = 0;
                        string_dwie_tabele = string_dwie_tabele + base_name[i] + ":" + zestawienie_num[i] + "\n";

                        try
                        {
                            // Loads the newest diff rows of the table, sorted by the key column
                            // descending; any exception here is ignored.
                            dbase.SA_TOP(int.Parse(zestawienie_num[i].ToString()), base_name[i], cond[i] + " desc");
                        }
                        catch { }
                        dwie_tabele = null;
                        dwie_tabele = dwie_tabele + base_name[i] + "=>" + description[i] + "\n-------------------------------------\n";

                        // fix picks which loaded row is printed: 0 for the first occurrence of a
                        // table name and 1 when the same name came earlier. With two new
                        // dok__Dokument rows, the dok_Typ 11 label gets the newest row and dok_Typ
                        // 21 the second newest. zestawienie_baza is not cleared here, so on a
                        // later comparison every table counts as already seen.
                        if (zestawienie_baza.Contains(base_name[i]))
                        {
                            fix = 1;
                        }
                        else
                        {
                            fix = 0;
                        }
                        zestawienie_baza.Add(base_name[i]);

                        try
                        {
                            // Columns of row fix are written only when rows were returned. If
                            // fewer than fix + 1 rows came back, the indexer throws and the inner
                            // catch drops that table's column list.
                            if (dbase.GET_ROWS_COUNT() > 0)
                            {
                                for (int u = 0; u < dbase.dax().Tables[base_name[i]].Columns.Count; u = u + 1)
                                {
                                    optional_ok = optional_ok + 1;
                                    string wypelnij_jeden = null;
                                    string wypelnij_drugi = null;
                                    string nazwa_kolumny = dbase.dax().Tables[base_name[i]].Columns[u].ToString();
                                    string nazwa_wartosci = dbase.dax().Tables[base_name[i]].Rows[fix][nazwa_kolumny].ToString();

                                    // Pads the column name with dots up to 60 characters before
                                    // the value; for example, dok_Id (6 characters) gets 54 dots.
                                    int wypelnij_j = 60 - nazwa_kolumny.Length;
                                    for (int j = 0; j < wypelnij_j; j = j + 1)
                                    {
                                        wypelnij_jeden += ".";
                                    }
                                    int wypelnij_d = 5 - optional_ok.ToString().Length;
                                    for (int q = 0; q < wypelnij_d; q = q + 1)
                                    {
                                        wypelnij_drugi += ".";
                                    }

                                    dwie_tabele = dwie_tabele + "" + nazwa_kolumny + ":" + wypelnij_jeden.ToString() + "" + nazwa_wartosci + "\n";
                                }
                            }
                        }
                        catch { }
                        string_dwie_tabele = string_dwie_tabele + "\n\n" + dwie_tabele;
                        // Each table block is saved separately under subiekt_ plus its label, for
                        // example subiekt_dok_Typ 11.
                        log_object.SAVE("subiekt_" + description[i], dwie_tabele);
                    }
                }
                catch (Exception)
                {

                }

                MainForm.TheMainForm.show_baloon("service", "Zakończono");
            }

            // After the first call the step stays at 1, so every later call compares against the
            // counts stored on the first call.
            if (zestawienie_step == 0)
            {
                zestawienie_step = 1;
                MainForm.TheMainForm.show_baloon("service", "Oczekiwanie na komendę :)");
            }



        }
        //----------------------------------------------------
        // SERWIS ZESTAWIENIE POS_MONEY
        //----------------------------------------------------
        public void SERWIS_ZESTAWIENIE()
        {
            RAPORT log_object = new RAPORT();
            // base_name here only supplies labels for report names, matched by position in
            // inserted. The first inserted entry is saved as elrelor_dok_Typ 21, the second as
            // elrelor_nzf_Typ 39, and entries past the eighth are not saved.
            string[] base_name = {"dok_Typ 21",
            "nzf_Typ 39",
            "dok_Typ 11",
            "nzf_Typ 17",
            "nzs_Id",
            "ob_Id",
            "mr_Id",
            "vt_Id"};

            string zestawienie_body_A;
            zestawienie_body_A = null;

            string dwie_tabele;
            dwie_tabele = null;

            int count_i;
            count_i = 0;

            int count_z;
            count_z = 0;

            foreach (string ptmp in inserted)
            {
                count_i = count_i + 1;

                string[] strtmp = ptmp.Split('|');

                // Selects the rows of the recorded table whose recorded column equals the recorded
                // id.
                dbase.SA(strtmp[0], strtmp[1] + "='" + strtmp[2] + "'");

                dwie_tabele = null;

                // Each row found adds a header and one dotted line per column, in the same
                // 60-character layout as SUBIEKT_ZESTAWIENIE.
                for (int i = 0; i < dbase.dax().Tables[strtmp[0]].Rows.Count; i = i + 1)
                {
                    dwie_tabele = dwie_tabele + strtmp[0] + "\n-------------------------------------\n";
                    for (int u = 0; u < dbase.dax().Tables[strtmp[0]].Columns.Count; u = u + 1)
                    {
                        count_z = count_z + 1;
                        string wypelnij_jeden = null;
                        string wypelnij_drugi = null;
                        string nazwa_kolumny = dbase.dax().Tables[strtmp[0]].Columns[u].ToString();
                        string nazwa_wartosci = dbase.dax().Tables[strtmp[0]].Rows[i][nazwa_kolumny].ToString();

                        int wypelnij_j = 60 - nazwa_kolumny.Length;
                        for (int j = 0; j < wypelnij_j; j = j + 1)
                        {
                            wypelnij_jeden += ".";
                        }
                        int wypelnij_d = 5 - count_z.ToString().Length;
                        for (int q = 0; q < wypelnij_d; q = q + 1)
                        {
                            wypelnij_drugi += ".";
                        }

                        dwie_tabele = dwie_tabele + "" + nazwa_kolumny + ":" + wypelnij_jeden.ToString() + "" + nazwa_wartosci + "\n";
                    }
                    // The save sits inside the row loop, so with several matching rows the same
                    // report name is written once per row, with the text grown so far.
                    if (count_i <= base_name.Length)
                    {
                        log_object.SAVE("elrelor_" + base_name[count_i - 1], dwie_tabele);
                    }


                }

                zestawienie_body_A = zestawienie_body_A + "\n\n" + dwie_tabele;
            }

            //---------------------------------
            // DANE AKTUALIZOWANE 
            //---------------------------------
            dbase.dax_clear();

            string update_body;
            update_body = null;

            // Rows changed by updates are read back after dax_clear emptied the tables loaded
            // above; their text only collects in update_body.
            foreach (string ptmp in updated)
            {
                string[] strtmp = ptmp.Split('|');

                // strtmp[2] is the where clause of the entry, for example st_Towid=7 and
                // st_MagId=1 for a stock row.
                dbase.SA(strtmp[0], strtmp[2]);

                string dwie_tabele_z_aktualizacji;
                dwie_tabele_z_aktualizacji = null;

                for (int i = 0; i < dbase.dax().Tables[strtmp[0]].Rows.Count; i = i + 1)
                {
                    dwie_tabele_z_aktualizacji = dwie_tabele_z_aktualizacji + strtmp[0] + "\n-------------------------------------\n";
                    for (int u = 0; u < dbase.dax().Tables[strtmp[0]].Columns.Count; u = u + 1)
                    {
                        string wypelnij_jeden = null;
                        string nazwa_kolumny = dbase.dax().Tables[strtmp[0]].Columns[u].ToString();
                        string nazwa_wartosci = dbase.dax().Tables[strtmp[0]].Rows[i][nazwa_kolumny].ToString();

                        int wypelnij_j = 60 - nazwa_kolumny.Length;
                        for (int j = 0; j < wypelnij_j; j = j + 1)
                        {
                            wypelnij_jeden += ".";
                        }

                        // Unlike the inserted-row layout, this one puts a colon both before and
                        // after the dots.
                        dwie_tabele_z_aktualizacji = dwie_tabele_z_aktualizacji + "" + nazwa_kolumny + ":" + wypelnij_jeden.ToString() + ":" + nazwa_wartosci + "\n";

                    }


                }

                update_body = update_body + "\n\n" + dwie_tabele_z_aktualizacji;

            }

        }
        //--------------------------------------
        // ZAOKRAGLENIA
        //--------------------------------------
        private double zaokraglanie(double uoi)
        {
            // Rounds to two decimals by formatting with #.00 and parsing back, both in the current
            // culture; for example, 3.14159 gives 3.14. Values below 1 format without a leading
            // zero (.50) and still parse.
            return double.Parse(uoi.ToString("#.00").ToString());
        }
        //--------------------------------------
        // TYP ARTYKULU :: Rodzaje asortymentu :: Towar = 1; Materiał = 8; Usługa = 2
        //--------------------------------------
        public int tw_Rodzaj(int itemId)
        {
            // Each call runs its own query against tw__Towar; a result that is not an integer
            // makes int.Parse throw.
            return int.Parse(dbase.SO("tw_Rodzaj", "tw__Towar", "tw_ID='" + itemId.ToString() + "'").ToString());
        }
        //--------------------------------------
        // TWORZENIE TABLICY STAWEK VAT PODATKU ICH RAZEM
        //--------------------------------------

        public void CALCULATE_VAT(int dok_DoDokId)
        {
            // Adds the per-rate goods and services amounts into the combined tablica_netto,
            // tablica_vat and tablica_brutto, indexed by VAT id. A rate is added only where its
            // net amount is above 0, and the sums add onto whatever the combined arrays already
            // hold. The loops run to each source array's length, so the combined arrays must be at
            // least as long.
            for (int i = 0; i < tablica_netto_towarow.Length; i++)
            {

                if (tablica_netto_towarow[i] > 0)
                {
                    tablica_netto[i] = tablica_netto[i] + tablica_netto_towarow[i];
                    tablica_vat[i] = tablica_vat[i] + tablica_vat_towarow[i];
                    tablica_brutto[i] = tablica_brutto[i] + tablica_brutto_towarow[i];
                }

            }
            for (int i = 0; i < tablica_netto_uslug.Length; i++)
            {

                if (tablica_netto_uslug[i] > 0)
                {
                    tablica_netto[i] = tablica_netto[i] + tablica_netto_uslug[i];
                    tablica_vat[i] = tablica_vat[i] + tablica_vat_uslug[i];
                    tablica_brutto[i] = tablica_brutto[i] + tablica_brutto_uslug[i];
                }

            }
        }

        public void PA_ERROR()
        {
            // Called from PRZYWRACANIE after a rollback; sends transaction_rand, wrapped in a rand
            // element, to the server under the UPDATE_11 command.
            SEND request_object = new SEND();
            request_object.SEND_AND_LOAD("UPDATE_11", "<rand>" + transaction_rand + "</rand>");
        }
        //--------------------------------------
        // ROUND FOR #.xxx numbers
        //--------------------------------------
        private double round_up(double inx)
        {
            // Rounds to 3 decimals with halves going away from zero: 2.0625 becomes 2.063 and
            // -2.0625 becomes -2.063, where the default to-even rounding would give 2.062.
            return Math.Round(inx, 3, MidpointRounding.AwayFromZero);
        }
//--------------------------------------
        // MULTI MAGAZYN AUTO Shipping
//--------------------------------------
        private void MMShipping(string inh)
        {
            // Runs only when mm_move_a is set. The order string has the same layout as in
            // ZA_brutto: row count N first, item ids at 1..N, quantities at N+1..2N and source ids
            // at 6N+1..7N.
            int i = 0;
            try
            {
                if (mm_move_a)
                {
                    ArrayList array_out = new ArrayList(); //out
                    ArrayList array_source = new ArrayList();

                    string[] category = inh.Split('|');

                    int num_of_rows = int.Parse(category[0]);

                    for (i = 0; i < num_of_rows; i++)
                    {
                        // For example, with N = 2 the source ids are read from fields 13 and 14.
                        // Zero or negative source ids are ignored, and duplicates are counted
                        // once.
                        int source_id = int.Parse(category[i + 1 + (num_of_rows * 6)]);
                        if (!array_source.Contains(source_id) && source_id > 0)
                        {
                            array_source.Add(source_id);
                        }
                    }
                    
                    // Items are moved only when the order draws on at least two distinct sources;
                    // with one source, nothing moves and WM stays as it is.
                    if (array_source.Count >= 2)
                    {
                        for (i = 0; i < num_of_rows; i++)
                        {
                            int item_id = int.Parse(category[i + 1]);
                            // Quantities are parsed as int, so a fractional quantity throws. That
                            // ends the routine in the catch below, which logs and reports the
                            // error without rethrowing.
                            int item_qty = int.Parse(category[i + 1 + num_of_rows].ToString());

                            // MMAllowMove with direction 0 decides per item; accepted items are
                            // kept as id|qty for MM_MoveSubiekt.
                            if (MMAllowMove(item_id, item_qty, 0))
                            {
                                array_out.Add(item_id.ToString() + "|" + item_qty.ToString());
                            }
                        }
                    }
                    if (array_out.Count > 0)
                    {
                        // out
                        MM_MoveSubiekt(array_out, 0);
                        // After a move, if the ini key mm_zk_a is true, WM switches to
                        // mm2_a_magazyn; later stock updates such as TW_STAN_PLUS use WM.
                        // bool.Parse throws on anything other than true or false.
                        bool b = bool.Parse(SYSTEM.LoadIni("setup", "mm_zk_a"));
                        if (b)
                        {
                            WM = int.Parse(SYSTEM.LoadIni("setup", "mm2_a_magazyn"));
                        }
                    }
                }
            }
            catch (Exception err)
            {
                LOG log = new LOG();
                log.save_error_log(err.ToString());
                log.report();
            }
        }
        //--------------------------------------
        // MULTI MAGAZYN Przyjecia Magazynowe
        //--------------------------------------
        private void MMReception(string inh)
        {
            int i = 0;

            try
            {
                // Runs only when mm_move_b is set. Unlike shipping there is no source check: every
                // item is offered to MMAllowMove with direction 1.
                if (mm_move_b)
                {
                    ArrayList array = new ArrayList(); //out
                    string[] category = inh.Split('|');

                    int num_of_rows = int.Parse(category[0]);

                    for (i = 0; i < num_of_rows; i++)
                    {
                        int item_id = int.Parse(category[i + 1]);
                        int item_qty = int.Parse(category[i + 1 + num_of_rows].ToString());

                        if (MMAllowMove(item_id, item_qty, 1))
                        {
                            array.Add(item_id.ToString() + "|" + item_qty.ToString());
                        }
                    }
                    if (array.Count > 0)
                    {
                        MM_MoveSubiekt(array, 1);
                        // Same WM switch as in shipping, using mm_zk_b and mm3_b_magazyn.
                        bool b = bool.Parse(SYSTEM.LoadIni("setup", "mm_zk_b"));
                        if (b)
                        {
                            WM = int.Parse(SYSTEM.LoadIni("setup", "mm3_b_magazyn"));
                        }
                    }
                }
            }
            catch (Exception err)
            {
                LOG log = new LOG();
                log.save_error_log(err.ToString());
                log.report();
            }

        }
        //--------------------------------------
        // ZAMOWIENIE
        //--------------------------------------
        public void ZA(string inh)
        {
            // Routing depends on text in zamowienie_uwagi: shipping wording is checked first,
            // pickup wording second, and anything else goes straight to the order with no moves.
            if (mm_move_b || mm_move_a)
            {

                if (zamowienie_uwagi.IndexOf("Wysyłka przez") != -1)
                {
                    // Multi magazyn 2
                    MMShipping(inh);
                }
                else if (zamowienie_uwagi.IndexOf("Odbiór w siedzibie firmy") != -1)
                {
                    // Multi magazyn 3
                    MMReception(inh);
                    // For pickup orders the WM switch is repeated here whether or not MMReception
                    // moved anything, so with mm_zk_b true the order is booked in mm3_b_magazyn.
                    bool b = bool.Parse(SYSTEM.LoadIni("setup", "mm_zk_b"));
                    if (b)
                    {
                        WM = int.Parse(SYSTEM.LoadIni("setup", "mm3_b_magazyn"));
                    }
                }
    }

            // INI_PRICE_TYPE 0 treats shop prices as gross and goes to ZA_brutto; any other value
            // uses ZA_netto.
            if (INI_PRICE_TYPE == 0)
            {
                ZA_brutto(inh);
            }
            else
            {
                ZA_netto(inh);
            }

            if (mm_move_b || mm_move_a)
            {
                // READ_SETUP runs whenever either move flag is set, the same condition under which
                // WM may have been switched above.
                READ_SETUP();
            }
        }
        public void ZA_brutto(string inh)
        {
            try
            {
                // main_inh keeps the raw order text for the rollback report. For N products, inh
                // holds N, then blocks of N fields each: ids, quantities, gross prices, per-row
                // data echoed to the server, discount percents, comments and source ids.
                main_inh = inh;
                int success = 0;

                log("PA odczyt zamowienia");

                int non_exists_flag = 0;

                double qty = 0;
                double price = 0;
                int vat_id = 0;
                double popust = 0;
                double wartosc_popustu = 0;

                // Document totals are reset for every order; the per-rate tables are not reset
                // here.
                dok_WartUsNetto = 0;
                dok_WartUsBrutto = 0;
                dok_WartTwNetto = 0;
                dok_WartTwBrutto = 0;

                podatek_towarow = 0;
                podatek_uslug = 0;

                dok_WartMag_towarow = 0;
                dok_WartMag_uslug = 0;

                string[] ProductINH = inh.Split('|');
                int NumberOfProducts = int.Parse(ProductINH[0]);

                double WartoscNetto = 0;



                bool error = false;
                log("ZA sprawdzam obecnosc identyfikatora produktu czy jest taki w subiekcie ID:" + ProductINH[1]);
                // Every id is checked first. Any id for which PA_IDitems_Check returns 0 sends the
                // whole order to the error branch, and nothing is written. non_exists is appended
                // to and not cleared in this method.
                for (int i = 0; i <= (NumberOfProducts - 1); i++)
                {

                    if (PA_IDitems_Check(int.Parse(ProductINH[i + 1])) == 0)
                    {
                        non_exists_flag = non_exists_flag + 1;
                        non_exists.Add(ProductINH[i + 1]);
                        error = true;
                    }
                }
                log("ZA identyfikator produktu istnieje ID:" + ProductINH[1]);

                int itemid;

                if (!error)
                {
                    log("ZA Proces dodawania zamowienia");

                    // Takes the last element after sorting with CustomComparer as the highest VAT
                    // id and passes it plus one to array_resize, so vat_id can index the per-rate
                    // arrays directly. Any exception here, including one from an empty order, is
                    // swallowed.
                    ArrayList inne = new ArrayList();
                    try
                    {
                        for (int i = 0; i < NumberOfProducts; i++)
                        {
                            itemid = int.Parse(ProductINH[i + 1]);
                            vat_id = ITEM2VATID(itemid);
                            inne.Add(vat_id);
                        }
                        inne.Sort(new CustomComparer());
                        int max_vat_value = int.Parse(inne[inne.Count - 1].ToString());
                        array_resize(max_vat_value + 1);
                    }
                    catch { }

                    //---------------------------------
                    // WLASCIWE PRZETWARZANIE
                    //---------------------------------
                    for (int i = 0; i < NumberOfProducts; i++)
                    {
                        // Kinds 1 and 8 are booked as goods and 2 as services. Items of any other
                        // kind add nothing to the totals but still get a position below. tw_Rodzaj
                        // queries the database on each call.
                        itemid = int.Parse(ProductINH[i + 1]);

                        //----------------------------------------------
                        // TOWARY
                        //----------------------------------------------
                        if (tw_Rodzaj(itemid) == 1 || tw_Rodzaj(itemid) == 8)
                        {
                            qty = double.Parse(ProductINH[1 + i + NumberOfProducts]);
                            price = double.Parse(ProductINH[1 + i + (NumberOfProducts * 2)]);
                            vat_id = ITEM2VATID(itemid);
                            popust = double.Parse(ProductINH[1 + i + (NumberOfProducts * 4)]);

                            // Dla platnosci zwyklych
                            // NETTO
                            //
                            double tax_vat = idVATtoVAT(vat_id) / 100.0;

                            // The shop price is gross and is converted to net by dividing by 1 +
                            // rate: a price of 123 at a rate of 23 gives tax_vat 0.23 and a net
                            // unit price of 100.
                            price = price / (1 + tax_vat);

                            // The discount is a percent of the net line value: qty 2 at net 100
                            // with popust 10 gives a discount of 20 and WartoscNetto 180.
                            // wartosc_popustu is reassigned only when popust is above 0.
                            if (popust > 0)
                            {
                                // KWOTA RABATU
                                wartosc_popustu = ((popust / 100) * (qty * price));
                                // NETTO
                                WartoscNetto = qty * price - wartosc_popustu;
                            }
                            else
                            {
                                // NETTO
                                WartoscNetto = qty * price;
                            }


                            dok_WartTwNetto = dok_WartTwNetto + WartoscNetto;

                            // Tax is computed on the discounted net value: 180 at 23 percent adds
                            // 41.4.
                            podatek_towarow = podatek_towarow + WartoscNetto * idVATtoVAT(vat_id) / 100;

                            // WARTOSC MAGAZYNOWA NETTO
                            dok_WartMag_towarow = dok_WartMag_towarow + DOK_POZ(qty, itemid);

                            // Continuing the example, the net slot for this vat_id gets 180, the
                            // VAT slot 41.4 and the gross slot 221.4.
                            if (popust > 0)
                            {
                                tablica_netto_towarow[vat_id] += price * qty - wartosc_popustu;
                                tablica_vat_towarow[vat_id] += WartoscNetto * idVATtoVAT(vat_id) / 100;
                                tablica_brutto_towarow[vat_id] += price * qty - wartosc_popustu + WartoscNetto * idVATtoVAT(vat_id) / 100;
                            }
                            else
                            {
                                tablica_netto_towarow[vat_id] += price * qty;
                                tablica_vat_towarow[vat_id] += WartoscNetto * idVATtoVAT(vat_id) / 100;
                                tablica_brutto_towarow[vat_id] += price * qty + WartoscNetto * idVATtoVAT(vat_id) / 100;
                            }
                        }
                        //----------------------------------------------
                        // USLUGI
                        //----------------------------------------------
                        if (tw_Rodzaj(itemid) == 2)
                        {
                            qty = double.Parse(ProductINH[1 + i + NumberOfProducts]);
                            price = double.Parse(ProductINH[1 + i + (NumberOfProducts * 2)]);
                            vat_id = ITEM2VATID(itemid);
                            popust = double.Parse(ProductINH[1 + i + (NumberOfProducts * 4)]);

                            // Dla platnosci zwyklych
                            // NETTO

                            double tax_vat = idVATtoVAT(vat_id) / 100.0;

                            // Services use the same arithmetic as goods but add to the service
                            // totals and service tables, which CALCULATE_VAT later merges with the
                            // goods tables.
                            price = price / (1 + tax_vat);

                            if (popust > 0)
                            {
                                // KWOTA RABATU
                                wartosc_popustu = ((popust / 100) * (qty * price));
                                // NETTO
                                WartoscNetto = qty * price - wartosc_popustu;
                            }
                            else
                            {
                                // NETTO
                                WartoscNetto = qty * price;
                            }

                            dok_WartUsNetto = dok_WartUsNetto + WartoscNetto;

                            podatek_uslug = podatek_uslug + WartoscNetto * idVATtoVAT(vat_id) / 100;

                            // WARTOSC MAGAZYNOWA NETTO
                            dok_WartMag_uslug = dok_WartMag_uslug + DOK_POZ(qty, itemid);

                            if (popust > 0)
                            {
                                tablica_netto_uslug[vat_id] += price * qty - wartosc_popustu;
                                tablica_vat_uslug[vat_id] += WartoscNetto * idVATtoVAT(vat_id) / 100;
                                tablica_brutto_uslug[vat_id] += price * qty - wartosc_popustu + WartoscNetto * idVATtoVAT(vat_id) / 100;
                            }
                            else
                            {
                                tablica_netto_uslug[vat_id] += price * qty;
                                tablica_vat_uslug[vat_id] += WartoscNetto * idVATtoVAT(vat_id) / 100;
                                tablica_brutto_uslug[vat_id] += price * qty + WartoscNetto * idVATtoVAT(vat_id) / 100;
                            }

                        }
                    }
                    // Gross per kind is net plus that kind's tax; PA_podatek_calosciowy holds the
                    // tax of both kinds.
                    PA_podatek_calosciowy = podatek_towarow + podatek_uslug;

                    dok_WartTwBrutto = dok_WartTwNetto + podatek_towarow;
                    dok_WartUsBrutto = dok_WartUsNetto + podatek_uslug;

                    bool Proces_flag = true;

                    // Umieszczenie wartosci w bazie

                    if (Proces_flag == true)
                    {
                        log("ZA - DOK_DOKUMENT_ZAMOWIENIE");

                        // The document header is created first; its id links every position and is
                        // sent back to the server with each row.
                        int dok_DoDokId = DOK_DOKUMENT_16();
                        string uwaga = null;

                        for (int i = 0; i < NumberOfProducts; i++)
                        {
                            // DOK_POZYCJA_PARAGON
                            int dok_TowId;
                            double dok_Ilosc;
                            double dok_CenaPrzedRabatemBezLaczenia;
                            int dok_VAT;
                            double dok_obcena_calkowita;

                            int PA_return;

                            dok_TowId = int.Parse(ProductINH[i + 1]);
                            dok_Ilosc = double.Parse(ProductINH[i + 1 + NumberOfProducts]);


                            // The gross unit price is read again and divided by the same 1 + rate,
                            // so the position gets the net price computed above. Field 4N, the
                            // discount percent, is passed as dok_CenaPrzedRabatemBezLaczenia.
                            dok_obcena_calkowita = double.Parse(ProductINH[i + 1 + (NumberOfProducts * 2)]);
                            dok_VAT = ITEM2VATID(dok_TowId);
                            dok_CenaPrzedRabatemBezLaczenia = double.Parse(ProductINH[i + 1 + (NumberOfProducts * 4)]);
                            // ob_comment is a shared field overwritten on every row, so it holds
                            // this row's comment when DOK_POZYCJA runs.
                            ob_comment = ProductINH[i + 1 + (NumberOfProducts * 5)];

                            double tax_vat = idVATtoVAT(dok_VAT) / 100.0;

                            dok_obcena_calkowita = dok_obcena_calkowita / (1 + tax_vat);

                            // Dodaj do dok_Pozycja
                            log("ZA - DOK_POZYCJA_PARAGON");

                            PA_return = DOK_POZYCJA(i, dok_DoDokId, dok_TowId, dok_Ilosc, dok_obcena_calkowita, dok_VAT, dok_CenaPrzedRabatemBezLaczenia);

                            if (tw_Rodzaj(dok_TowId) == 1 || tw_Rodzaj(dok_TowId) == 8)
                            {

                                //---------------------------------
                                // TW STAN PLUS
                                //---------------------------------
                                log("ZA - TW_STAN_MINUS");
                                // Only goods raise the reserved quantity, in warehouse WM, which
                                // the multi-warehouse routing may have switched; each change is
                                // recorded in updated for rollback.
                                TW_STAN_PLUS(dok_TowId, dok_Ilosc);
                                //---------------------------------
                                // Control ZA
                                //---------------------------------
                                log("ZA - Kontrola zarezerwowanych ilości");
                            }
                            if (tw_Rodzaj(dok_TowId) == 2)
                            {
                            }
                    
                            // uwaga collects the ids in dok_pozID for each row; dok_pozID is
                            // cleared after every row, while uwaga keeps growing over the whole
                            // order.
                            for (int q = 0; q < dok_pozID.Count; q = q + 1)
                            {
                                uwaga += dok_pozID[q] + "|";
                            }

                            // Rows are reported to the server only while no SQL failure has been
                            // recorded; after the first failure, later rows are not sent.
                            if (success == 0 && dbase.GET_FAILURES() == 0)
                            {
                                SEND request = new SEND();

                                // The message carries field 3N for this row, the document id, the
                                // value returned by DOK_POZYCJA and TRAN_NAME.
                                string update_inh = "<data>" + ProductINH[i + 1 + (NumberOfProducts * 3)] + "</data>";
                                update_inh += "<dok_dokumentID>" + dok_DoDokId + "</dok_dokumentID>";
                                update_inh += "<dok_poz>" + PA_return + "</dok_poz>";
                                update_inh += "<tran_name>" + TRAN_NAME + "</tran_name>";

                                request.SEND_AND_LOAD("ORDER_UPDATE", update_inh);

                            }


                            log("ZA - get_order_update");


                            dok_pozID.Clear();
        
                        }

                        // After all positions are written, the goods and services per-rate tables
                        // are merged, then NID_UPDATE runs for dok__Dokument.
                        CALCULATE_VAT(dok_DoDokId);

                        NID_UPDATE("dok__Dokument");

                    }


                    // Any SQL failure recorded during the order triggers CONTROLL, which deletes
                    // the inserted rows and restores updated values. Otherwise the user is told a
                    // new order arrived, and this thread waits 10 seconds.
                    if (dbase.GET_FAILURES() > 0)
                    {

                        CONTROLL();

                    }
                    else
                    {
                        MainForm.TheMainForm.show_baloon("zamowienie_ok", "Sprawdź program Subiekt - pojawiło się nowe zamówienie od klienta");
                        Thread.Sleep(10000);
                    }

                }
                else
                {
                    // Dopasowanie artykułow ze sklepu do artykulow ze strony

                    SEND request_object = new SEND();

                    string successof = null, report = null;

                    // Missing ids are joined with a trailing pipe, for example 5|9|, and sent to
                    // ERROR_PRODUCT_GET_NAME. The response is split on pipes, and each non-empty
                    // part becomes one dash-prefixed line in the message.
                    for (int j = 0; j < non_exists.Count; j++)
                    {
                        successof = successof + non_exists[j] + "|";
                    }

                    request_object.SEND_AND_LOAD("ERROR_PRODUCT_GET_NAME", "<towar>" + successof + "</towar>");

                    string send_data = request_object.Response();

                    string[] separator = send_data.Split('|');

                    // Prezentacja w komunikacie
                    for (int j = 0; j < separator.Length; j++)
                    {
                        if (separator[j].Length > 0)
                        {
                            report = report + "-" + separator[j] + "\n";
                        }

                    }

                    // ERROR_PRODUCT then sends the same id list, and baloon_flag is set to ERROR
                    // before the error balloon is shown.
                    request_object.SEND_AND_LOAD("ERROR_PRODUCT", "<towar>" + successof + "</towar>");
                    MainForm.TheMainForm.baloon_flag = "ERROR";
                    MainForm.TheMainForm.show_baloon("zamowienie_error", "Wystąpił błąd przy wystawianiu zamówienia. W sklepie jest towar którego nie ma w Subiekcie.\nSprawdź czy pracujesz na prawidłowym podmiocie\nBrakujące towary lub usługi :\n" + report + "");
                }
            }
            catch (Exception err)
            {
                // Any exception during the order is sent base64-encoded as ERROR_REPORT and then
                // rolled back through CONTROLL, using whatever inserts and updates were recorded
                // so far.
                SEND error_request = new SEND();
                error_request.SEND_AND_LOAD("ERROR_REPORT", "<report>" + convert.base64Encode(err.ToString()) + "</report>");
                CONTROLL();
            }



        }



    }



}
