/*
 * Wraps SQL Server access behind string-built queries. READ_SETUP loads four settings into static
 * fields and rebuilds the connection string, and each query method opens its own SqlConnection
 * from that string. SELECT results go into one of four DataSets, and callers read them back
 * through dax, day, SCD or SDD. Each successful SELECT also stores its row count in num. Each
 * catch in this class handles only SqlException: it bumps a per-kind counter or ERROR and appends
 * text to error_list. The trigger and table setup methods send DDL through a private helper and
 * swallow every failure in empty catch blocks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Windows.Forms;

namespace LanveRen
{
   /// <summary>
   /// Opakowanie bazy danych
   /// </summary>
   public class DBASE
   {
      /// <summary>
      /// Set to 0 at the start of EXECUTE_INSERT, EXECUTE_DELETE, EXECUTE_UPDATE and EXECUTE_PARAM,
      /// and set to 1 when they catch a SqlException. The SELECT methods leave it unchanged, so
      /// get_main_error reflects only the last of those four calls.
      /// </summary>
      public int ERROR = 0;
      /// <summary>
      /// Running totals per statement kind. The EXECUTE_* methods, SC and SD increment them, and
      /// nothing in this class resets them. GET_FAILURES sums the four failure counters.
      /// </summary>
      public int EXECUTE_INSERT_SUCCESS = 0;
      public int EXECUTE_INSERT_FAILURE = 0;
      public int EXECUTE_SELECT_SUCCESS = 0;
      public int EXECUTE_SELECT_FAILURE = 0;
      public int EXECUTE_UPDATE_FAILURE = 0;
      public int EXECUTE_UPDATE_SUCCESS = 0;
      public int EXECUTE_DELETE_FAILURE = 0;
      public int EXECUTE_DELETE_SUCCESS = 0;

      private string dbase = null;
      /// <summary>
      /// Shared by EXECUTE_SELECT, EXECUTE_DELETE, EXECUTE_UPDATE and CREATE_TRIGGER_KROLIK. Each
      /// of these calls replaces both fields, so dax, SO and SOA see only the result of the latest
      /// such call.
      /// </summary>
      private SqlDataAdapter da;
      private DataSet ds;
      /// <summary>
      /// Filled only by EXECUTE_SELECT_SB (through SB), read through day and emptied by day_clear.
      /// </summary>
      private SqlDataAdapter db;
      private DataSet dt;
      /// <summary>
      /// Row count of the table filled by the latest successful EXECUTE_SELECT, EXECUTE_SELECT_SB,
      /// SC or SD. A failed SELECT leaves the previous value in place.
      /// </summary>
      private int num = 0;
      /// <summary>
      /// Used only by SC, read through SCD and emptied by SC_CLEAR.
      /// </summary>
      private SqlDataAdapter dc;
      private DataSet du;
      /// <summary>
      /// Used only by SD, read through SDD and emptied by SD_CLEAR, so an SD result survives a
      /// later SC or EXECUTE_SELECT.
      /// </summary>
      private SqlDataAdapter dd;
      private DataSet dw;


      /// <summary>
      /// Static, so every instance shares whatever the most recent READ_SETUP call loaded.
      /// </summary>
      private static string INI_subiekt_server = null;
      private static string INI_subiekt_baza = null;
      private static string INI_subiekt_user = null;
      private static string INI_subiekt_pass = null;
      /// <summary>
      /// Static initialisers run in textual order, so this string is built while the four settings
      /// are still null. READ_SETUP must run before any query for the connection to use the loaded
      /// settings.
      /// </summary>
      private static string sql_conn = "Server=" + INI_subiekt_server + ";Database=" + INI_subiekt_baza + ";User ID=" + INI_subiekt_user + ";Password=" + INI_subiekt_pass + ";";



      /// <summary>
      /// Holds one string per caught SqlException: a kind prefix with a bar ("INSERT|", "DELETE|",
      /// "UPDATE|", "SELECT|", "PARAM|"), then the query and the exception text. It grows until
      /// CLEAR_LIST_OF_FAILURES empties it.
      /// </summary>
      ArrayList error_list = new ArrayList();
      ArrayList column_list = new ArrayList();

      int column_num = 0;





      /// <summary>
      /// Pobranie danych konfiguracyjnych
      /// </summary>
      public void READ_SETUP()
      {
          MAIN_DATA mn = new MAIN_DATA();
         INI_subiekt_server = mn.load_inistring("setup", "subiekt_server");
         INI_subiekt_baza = mn.load_inistring("setup", "subiekt_baza");
         INI_subiekt_user = mn.load_inistring("setup", "subiekt_user");
         INI_subiekt_pass = mn.load_inistring("setup", "subiekt_pass");
         // Rebuilt here because the static initialiser ran before these values were known. Every
         // later connection in any instance uses this string.
         sql_conn = "Server=" + INI_subiekt_server + ";Database=" + INI_subiekt_baza + ";User ID=" + INI_subiekt_user + ";Password=" + INI_subiekt_pass + ";";
      }

      /// <summary>
      /// Czyszczenie pod³¹czonego zbioru danych
      /// </summary>
      public void clear_dataset()
      {
         // ds stays null until EXECUTE_SELECT, EXECUTE_DELETE, EXECUTE_UPDATE or the trigger
         // helper creates it, so calling this first throws NullReferenceException.
         ds.Clear();
      }

      /// <summary>
      /// Czyszczenie listy b³êdów
      /// </summary>
      public void CLEAR_LIST_OF_FAILURES()
      {
         error_list.Clear();
      }

      /// <summary>
      /// Pobranie listy b³êdów
      /// </summary>
      public ArrayList GET_LIST_OF_FAILURES()
      {
         return error_list;
      }

      public int GET_INSERT_FAILURES()
      {
         return EXECUTE_INSERT_FAILURE;
      }

      public int GET_DELETE_FAILURES()
      {
         return EXECUTE_DELETE_FAILURE;
      }

      /// <summary>
      /// Pobranie iloœci b³êdów
      /// </summary>
      public int GET_FAILURES()
      {
         // EXECUTE_PARAM has no counter, so its failures appear only in error_list and ERROR, not
         // in this sum.
         return EXECUTE_INSERT_FAILURE + EXECUTE_UPDATE_FAILURE + EXECUTE_SELECT_FAILURE + EXECUTE_DELETE_FAILURE;
      }

      /// <summary>
      /// Pobranie informacji o b³êdzie
      /// </summary>
      public int get_main_error()
      {
         return ERROR;
      }







      /// <summary>
      /// Wykonanie polecenia INSERT
      /// </summary>
      public void EXECUTE_INSERT(string query, string dbase)
      {
         ERROR = 0;
         SqlConnection check_connection = new SqlConnection(sql_conn);
         try
         {
            check_connection.Open();

            SqlCommand sc = check_connection.CreateCommand();
            // The query goes between BEGIN TRANSACTION and COMMIT TRANSACTION lines in one batch.
            // For example, "INSERT INTO t(a) VALUES(1)" is sent as three lines executed together.
            sc.CommandText = "BEGIN TRANSACTION" + "\n" + query + "\n" + "COMMIT TRANSACTION";
            sc.ExecuteReader();
            EXECUTE_INSERT_SUCCESS++;


         }
         catch (SqlException e)
         {
            ERROR = 1;
            EXECUTE_INSERT_FAILURE++;
            // The logged text repeats the whole wrapped batch as it was sent, not only the bare
            // query.
            error_list.Add("INSERT|BEGIN TRANSACTION" + "\n" + query + "\n" + "COMMIT TRANSACTION" + "\n" + e.ToString());
         }
         finally
         {
            // Runs on success and on any exception. Exceptions other than SqlException still close
            // the connection and then propagate to the caller.
            check_connection.Close();
         }

      }

      /// <summary>
      /// Wykonywanie polecenia DELETE
      /// </summary>
      public void EXECUTE_DELETE(string query, string dbase)
      {
         ERROR = 0;
         try
         {
            SqlConnection check_connection = new SqlConnection(sql_conn);
            // The statement runs through SqlDataAdapter.Fill, which opens and closes the
            // connection itself. This replaces the shared da and ds, so an earlier SELECT result
            // held in ds is no longer reachable through dax.
            da = new SqlDataAdapter(query, check_connection);
            ds = new DataSet();
            da.Fill(ds, dbase);
            EXECUTE_DELETE_SUCCESS++;
         }
         catch (SqlException e)
         {
            ERROR = 1;
            EXECUTE_DELETE_FAILURE++;
            error_list.Add("DELETE|" + query + "\n" + e.ToString());
         }
      }

      /// <summary>
      /// Wykonanie polecenia UPDATE
      /// </summary>
      public void EXECUTE_UPDATE(string query, string dbase)
      {
         ERROR = 0;
         try
         {
            SqlConnection check_connection = new SqlConnection(sql_conn);
            // Same Fill-based execution as EXECUTE_DELETE, and it replaces the shared ds in the
            // same way.
            da = new SqlDataAdapter(query, check_connection);
            ds = new DataSet();
            da.Fill(ds, dbase);
            check_connection.Close();
            check_connection.Dispose();
            EXECUTE_UPDATE_SUCCESS++;

         }
         catch (SqlException e)
         {
            ERROR = 1;
            EXECUTE_UPDATE_FAILURE++;
            error_list.Add("UPDATE|" + query + "\n" + e.ToString());
         }
      }



      /// <summary>
      /// Wykonanie polecenia SELECT
      /// </summary>
      public void SC(string dbase, string query)
      {
         try
         {
            SqlConnection check_connection = new SqlConnection(sql_conn);
            // The second argument is only the condition. SC("tw__Towar", "tw_Id=5") runs SELECT *
            // FROM tw__Towar WHERE tw_Id=5 and fills du.Tables["tw__Towar"]. The argument order
            // (table, condition) is the reverse of EXECUTE_SELECT's (query, table).
            dc = new SqlDataAdapter("SELECT * FROM " + dbase + " WHERE " + query, check_connection);
            du = new DataSet();
            dc.Fill(du, dbase);
            check_connection.Close();
            check_connection.Dispose();
            EXECUTE_SELECT_SUCCESS++;
            num = du.Tables[dbase].Rows.Count;
         }
         catch (SqlException e)
         {
            // du was already replaced before Fill threw, so SCD then returns an empty DataSet
            // rather than the earlier result.
            EXECUTE_SELECT_FAILURE++;
            error_list.Add("SELECT|" + query + " ERROR !" + "\n\n" + e.ToString());
         }
      }

      /// <summary>
      /// Pobranie wyniku zapytanie z funkcji SC
      /// </summary>
      public DataSet SCD()
      {
         return du;
      }

      /// <summary>
      /// Czyszczenie zapytania z funkcji SC
      /// </summary>
      public void SC_CLEAR()
      {
         // DataSet.Clear removes the rows of every table in du but keeps the tables themselves.
         // num is not reset.
         du.Clear();
      }



      /// <summary>
      /// Wykonanie polecenia SELECT
      /// </summary>
      public void SD(string dbase, string query)
      {
         try
         {
            SqlConnection check_connection = new SqlConnection(sql_conn);
            // Works like SC but fills dd and dw, so its result is independent of SC's.
            dd = new SqlDataAdapter("SELECT * FROM " + dbase + " WHERE " + query, check_connection);
            dw = new DataSet();
            dd.Fill(dw, dbase);
            check_connection.Close();
            check_connection.Dispose();
            EXECUTE_SELECT_SUCCESS++;
            num = dw.Tables[dbase].Rows.Count;
         }
         catch (SqlException e)
         {
            EXECUTE_SELECT_FAILURE++;
            error_list.Add("SELECT|" + query + " ERROR !" + "\n\n" + e.ToString());
         }
      }

      /// <summary>
      /// Czyszczenie zapytania z funkcji SD
      /// </summary>
      public void SD_CLEAR()
      {
         dw.Clear();
      }




      /// <summary>
      /// Wykonanie polecenia SELECT
      /// </summary>
      public void EXECUTE_SELECT_SB(string query, string dbase)
      {
         try
         {
            SqlConnection check_connection = new SqlConnection(sql_conn);
            // Takes a complete query. The second argument only names the DataTable created in dt.
            db = new SqlDataAdapter(query, check_connection);
            dt = new DataSet();
            db.Fill(dt, dbase);
            check_connection.Close();
            check_connection.Dispose();
            EXECUTE_SELECT_SUCCESS++;
            num = dt.Tables[dbase].Rows.Count;
         }
         catch (SqlException e)
         {
            EXECUTE_SELECT_FAILURE++;
            error_list.Add("SELECT|" + query + " ERROR !" + "\n\n" + e.ToString());
         }
      }


      /// <summary>
      /// Wykonanie polecenia SELECT
      /// </summary>
      public void EXECUTE_SELECT(string query, string dbase)
      {
         try
         {
            SqlConnection check_connection = new SqlConnection(sql_conn);
            // Takes a complete query, and dbase names the result table in ds. SO, SOA, NUM,
            // SA_TOP, SA_NOTWHERE, SA and tw_SklepInternet all read their results from here.
            da = new SqlDataAdapter(query, check_connection);
            ds = new DataSet();
            da.Fill(ds, dbase);
            check_connection.Close();
            check_connection.Dispose();
            EXECUTE_SELECT_SUCCESS++;
            num = ds.Tables[dbase].Rows.Count;
         }
         catch (SqlException e)
         {
            EXECUTE_SELECT_FAILURE++;
            error_list.Add("SELECT|" + query + " ERROR !" + "\n\n" + e.ToString());
         }
      }

      /// <summary>
      /// Wykonanie zapytania z parametrami @p0, @p1 ... (wartosci w kolejnosci)
      /// </summary>
      public DataTable EXECUTE_PARAM(string query, params object[] values)
      {
         ERROR = 0;
         DataTable table = new DataTable();
         try
         {
            // The using block disposes the connection even when Fill throws. Fill opens and closes
            // the connection itself.
            using (SqlConnection check_connection = new SqlConnection(sql_conn))
            {
               SqlCommand sc = new SqlCommand(query, check_connection);
               // Binds values by position: values[0] to @p0, values[1] to @p1, and so on. For
               // example, EXECUTE_PARAM("SELECT * FROM t WHERE a=@p0 AND b=@p1", 5, "x") sends 5
               // and "x".
               for (int i = 0; i < values.Length; i++)
               {
                  // A parameter whose Value is null counts as not supplied, so null elements
                  // become DBNull.Value and reach the server as SQL NULL. AddWithValue takes the
                  // SQL type from each value's .NET type.
                  sc.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
               }
               new SqlDataAdapter(sc).Fill(table);
            }
         }
         catch (SqlException e)
         {
            ERROR = 1;
            error_list.Add("PARAM|" + query + "\n" + e.ToString());
         }
         // Returns a new DataTable on every call, which stays empty after a SqlException. This
         // method does not touch ds or num.
         return table;
      }

      /// <summary>
      /// Zwraca iloœæ wierszy pobran¹ przez zapytanie SELECT
      /// </summary>
      public int GET_ROWS_COUNT()
      {
         return num;
      }

      /// <summary>
      /// Zwraca jeden obiekt (z okreœlonej komórki w okreœlony wiersz) z zapytania SELECT
      /// </summary>
      public string SO(string obj, string from, string where)
      {
         string query = "SELECT " + obj + " FROM " + from + " where " + where;
         EXECUTE_SELECT(query, from);
         try
         {
            // obj must match the result column's name. With "t.col" the result column is named
            // "col", so the lookup throws and "" is returned. "" is also returned when the query
            // matched no row or failed, and DBNull.ToString also yields "".
            return ds.Tables[from].Rows[0][obj].ToString();
         }
         catch
         {
            return "";
         }
      }


      /// <summary>
      /// Zwraca wiele obiekt (z okreœlonej komórki w okreœlony wiersz) z zapytania SELECT
      /// </summary>
      public string[] SOA_INNER_JOIN(string obj, string from, string where, int pos, string inner)
      {
         // inner is inserted verbatim between the table and WHERE, for example "INNER JOIN tw_Stan
         // ON st_TowId = tw_Id". The rows are still stored under the name given in from.
         string query = "SELECT " + obj + " FROM " + from + " " + inner + " where " + where;
         EXECUTE_SELECT(query, from);
         // The list is split on commas without trimming, so "a,b" works but "a, b" looks up a
         // column named " b" and throws.
         string[] sql = obj.Split(',');
         string[] array = null;
         array = new string[sql.Length];
         for (int i = 0; i < sql.Length; i++)
         {
            // pos is a zero-based row index. Unlike SO there is no catch here, so an out-of-range
            // pos, a missing column or a failed query throws to the caller.
            array[i] = ds.Tables[from].Rows[pos][sql[i]].ToString();
         }
         return array;
      }



      /// <summary>
      /// Zwraca wiele obiekt (z okreœlonej komórki w okreœlony wiersz) z zapytania SELECT
      /// </summary>
      public string[] SOA(string obj, string from, string where, int pos)
      {
         string query = "SELECT " + obj + " FROM " + from + " where " + where;
         EXECUTE_SELECT(query, from);
         string[] sql = obj.Split(',');
         string[] array = null;
         array = new string[sql.Length];
         for (int i = 0; i < sql.Length; i++)
         {
            // Same as SOA_INNER_JOIN without the join: no catch, and pos picks the row.
            array[i] = ds.Tables[from].Rows[pos][sql[i]].ToString();
         }
         return array;
      }

      /// <summary>
      /// Zwraca wiele obiektów z zapytania SELECT, lecz pobiera je z pierwszego rzêdu
      /// (puste, gdy nie ma wiersza, jak w SO)
      /// </summary>
      public string[] SOA(string obj, string from, string where)
      {
         string query = "SELECT " + obj + " FROM " + from + " where " + where;
         EXECUTE_SELECT(query, from);
         string[] sql = obj.Split(',');
         string[] array = null;
         array = new string[sql.Length];
         for (int i = 0; i < sql.Length; i++)
         {
            // Each column has its own try, so a missing row or column yields "" only for that
            // element. The array length always equals the number of comma-separated parts in obj.
            try
            {
               array[i] = ds.Tables[from].Rows[0][sql[i]].ToString();
            }
            catch
            {
               array[i] = "";
            }
         }
         return array;
      }

      /// <summary>
      /// Zwraca iloœæ wierszy tabeli
      /// </summary>
      /// <param name="from">nazwa tabeli</param>
      public int NUM(string from)
      {
         // SELECT @@ROWCOUNT FROM a table returns one row per table row, so num ends up equal to
         // the table's row count. A 3-row table gives 3. If the query fails, the previous num is
         // returned.
         string query = "SELECT @@ROWCOUNT FROM " + from;
         EXECUTE_SELECT(query, from);
         return GET_ROWS_COUNT();
      }

      /// <summary>
      /// Pobranie okreœlonej iloœci pierwszych zapytañ
      /// </summary>
      public void SA_TOP(int top, string from, string order)
      {
         // top is formatted as text. SA_TOP(10, "tw__Towar", "tw_Id") runs "SELECT top 10 * FROM
         // tw__Towar order by tw_Id", and the rows are read through dax().Tables["tw__Towar"].
         string query = "SELECT top " + top + " * FROM " + from + " order by " + order;
         EXECUTE_SELECT(query, from);
      }

      public ArrayList GET_COLUMN_NUM()
      {
         return column_list;
      }


      public void SA_NOTWHERE(string from)
      {
         string query = "SELECT * FROM " + from;
         EXECUTE_SELECT(query, from);
      }

      /// <summary>
      /// EXECUTE_SELECT_SB
      /// </summary>
      public void SB(string from, string where)
      {
         // Builds the same query as SA, but the result goes to dt (read through day) instead of
         // ds. Using SB keeps a result that a later SA or SO call would overwrite.
         string query = "SELECT * FROM " + from + " where " + where;
         EXECUTE_SELECT_SB(query, from);
      }
      /// <summary>
      /// EXECUTE_SELECT
      /// </summary>
      public void SA(string from, string where)
      {
         string query = "SELECT * FROM " + from + " where " + where;
         EXECUTE_SELECT(query, from);
      }

      public void day_clear()
      {
         dt.Clear();
      }
      public void dax_clear()
      {
         ds.Clear();
      }
      /// <summary>
      /// These return the current DataSet objects themselves. A clear method empties the object a
      /// caller already holds, while a new query swaps in a fresh DataSet and leaves the caller's
      /// reference unchanged.
      /// </summary>
      public DataSet SDD()
      {
         return dw;
      }
      public DataSet day()
      {
         return dt;
      }
      public DataSet dax()
      {
         return ds;
      }
      /// <summary>
      /// INSERT INTO ???(???) VALUES(???)
      /// </summary>
      public void insert(string data_base, string column, string values)
      {
         // column and values are inserted verbatim, so string literals must carry their own
         // quotes. For example, insert("ElreLor_User", "kh_Id,inserted", "5,0").
         string query = "INSERT INTO " + data_base + "(" + column + ") VALUES(" + values + ")";
         EXECUTE_INSERT(query, data_base);
      }

      /// <summary>
      /// UPDATE ??? set ??? where ???
      /// </summary>
      public void update(string data_base, string setx, string where)
      {
         // setx is inserted verbatim after set, for example "executed=1,query_count=2".
         string query = "UPDATE " + data_base + " set " + setx + " where " + where;
         EXECUTE_UPDATE(query, data_base);
      }

      /// <summary>
      /// Sprawdza czy towar o Id jest towarem internetowy
      /// </summary>
      /// <param name="itemId">Id towaru</param>
      /// <returns>funkcja zwraca liczbe wierszy zwróconych przez zapytanie</returns>
      public int tw_SklepInternet(string itemId)
      {
         // A null itemId becomes an empty string, and each single quote is doubled so the value
         // stays one T-SQL literal (O'B becomes O''B). The return is num, which after a failed
         // query still holds the previous count.
         EXECUTE_SELECT("select tw_Id from tw__Towar where tw_SklepInternet='1' and tw_Id='" + (itemId ?? "").Replace("'", "''") + "'", "tw__Towar");
         return GET_ROWS_COUNT();
      }

      public void delete(string data_base, string where)
      {
         // where is inserted verbatim, and execution goes through EXECUTE_DELETE's Fill path.
         string query = "DELETE FROM " + data_base + " where " + where;
         EXECUTE_DELETE(query, data_base);
      }




      /// <summary>
      /// Runs any statement through Fill on the shared da and ds with no catch, so a SqlException
      /// reaches the caller. It replaces ds, which is what lets the sysobjects checks read their
      /// result through dax() right after the call.
      /// </summary>
      private void CREATE_TRIGGER_KROLIK(string query, string dbase)
      {
         SqlConnection check_connection = new SqlConnection(sql_conn);
         da = new SqlDataAdapter(query, check_connection);
         ds = new DataSet();
         da.Fill(ds, dbase);
      }



      /// <summary>
      /// First drops trigger ElreLor_twStan_update, ignoring any failure. Then, for each of two
      /// triggers, it queries sysobjects for that name with type 'TR' and issues CREATE TRIGGER
      /// only when the query yields no row.
      /// </summary>
      public void CREATE_TRIGGER_DOKPOZYCJA()
      {
         try
         {
            CREATE_TRIGGER_KROLIK("DROP TRIGGER ElreLor_twStan_update", "tw_Stan");
         }
         catch
         {

         }

         try
         {
            string query = null;
            CREATE_TRIGGER_KROLIK("SELECT name FROM sysobjects WHERE name = 'ElreLor_DokPozycja_Insert' AND type = 'TR'", "sysobjects");
            string name = null;
            try
            {
               // Reads the row of the sysobjects query run just before. When there is no row the
               // lookup throws, name becomes "", and the trigger is created.
               name = dax().Tables["sysobjects"].Rows[0]["name"].ToString();
            }
            catch
            {
               name = "";
            }
            if (name == "")
            {
               query = "CREATE TRIGGER ElreLor_DokPozycja_insert ";
               query += "ON dok_Pozycja ";
               query += "FOR INSERT,UPDATE ";
               query += "AS ";
               query += "INSERT INTO ElreLor_IDs(itemId,executed,Symbol) ";
               // For each dok_Pozycja row inserted or updated, this queues ob_TowId into
               // ElreLor_IDs with executed 0 and the matching tw_Symbol. The LEFT JOIN keeps a row
               // whose item has no tw__Towar match, with a null Symbol.
               query += "SELECT i.ob_TowId,0,t.tw_Symbol FROM Inserted i LEFT JOIN tw__Towar t ON t.tw_Id = i.ob_TowId";
               try
               {
                  CREATE_TRIGGER_KROLIK(query, "dok_Pozycja");
               }
               catch
               {

               }
            }


            // The outer try covers this second check as well, so an unexpected exception earlier
            // in the block skips it.
            CREATE_TRIGGER_KROLIK("SELECT name FROM sysobjects WHERE name = 'ElreLor_tw_Stan_update' AND type = 'TR'", "sysobjects");
            name = null;
            try
            {
               name = dax().Tables["sysobjects"].Rows[0]["name"].ToString();
            }
            catch
            {
               name = "";
            }
            if (name == "")
            {
               query = "CREATE TRIGGER ElreLor_tw_Stan_update ";
               query += "ON tw_Stan ";
               query += "FOR UPDATE AS ";
               // IF UPDATE(st_Stan) limits the trigger to updates that touch st_Stan. WHERE
               // i.st_TowId>0 drops rows whose item id is zero or negative.
               query += "IF UPDATE(st_Stan) ";
               query += "INSERT INTO ElreLor_IDs(itemId,executed,Symbol) ";
               query += "SELECT i.st_TowId,0,t.tw_Symbol FROM Inserted i LEFT JOIN tw__Towar t ON t.tw_Id = i.st_TowId WHERE i.st_TowId>0";

               try
               {
                  CREATE_TRIGGER_KROLIK(query, "tw_Stan");
               }
               catch
               {
               }
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Usuwanie wszysktich triggerów
      /// </summary>
      public void REMOVE_TRIGGER()
      {
         // Each DROP has its own try, so a trigger that does not exist does not stop the remaining
         // drops. The second argument only names the DataSet table.
         try
         {
            CREATE_TRIGGER_KROLIK("DROP TRIGGER ElreLor_TwTowar_Update", "tw_Towar");
         }
         catch
         {
         }
         try
         {
            CREATE_TRIGGER_KROLIK("DROP TRIGGER ElreLor_tw_Stan_Update", "tw_Stan");
         }
         catch
         {
         }
         try
         {
            CREATE_TRIGGER_KROLIK("DROP TRIGGER ElreLor_DokPozycja_insert", "Dok_Pozycja");
         }
         catch
         {
         }
      }

      /// <summary>
      /// Zak³adanie triggera TW_Towar
      /// </summary>
      public void CREATE_TRIGGER_TWTOWAR()
      {
         try
         {
            // Creates trigger ElreLor_TwTowar_Update on tw__Towar if sysobjects has no trigger of
            // that name, then tries to create the helper tables. Any CREATE that fails, for
            // example because the table already exists, is caught and ignored.
            CREATE_TRIGGER_KROLIK("SELECT name FROM sysobjects WHERE name = 'ElreLor_TwTowar_Update' AND type = 'TR'", "sysobjects");
            string name = null;
            try
            {
               name = dax().Tables["sysobjects"].Rows[0]["name"].ToString();
            }
            catch
            {
               name = "";
            }
            if (name == "")
            {
               string query = "CREATE TRIGGER ElreLor_TwTowar_Update ";
               query += "ON tw__Towar ";
               query += "FOR INSERT,UPDATE ";
               query += "AS ";
               query += "INSERT INTO ElreLor_IDs(itemId,executed,Symbol) ";
               // Unlike the other triggers, this copies tw_Id and tw_Symbol straight from
               // Inserted, without a join.
               query += "SELECT i.tw_Id,0,i.tw_Symbol FROM Inserted i ";
               try
               {
                  CREATE_TRIGGER_KROLIK(query, "tw__Towar");
               }
               catch
               {
               }
            }
         }
         catch
         {
         }

         try
         {
            // These three CREATE TABLE calls share one try. If ElreLor_User already exists, the
            // exception also skips creating ElreLor_IDs and ElreLor_control.
            string query = "CREATE TABLE ElreLor_User(kh_Id INT,inserted INT) ";
            CREATE_TRIGGER_KROLIK(query, "ElreLor_User");

            string query2 = "CREATE TABLE ElreLor_IDs(itemId INT,executed INT,query_count INT) ";
            CREATE_TRIGGER_KROLIK(query2, "ElreLor_IDs");

            string query3 = "CREATE TABLE ElreLor_control(base VARCHAR(255),col_name VARCHAR(255),id INT,kolejnosc INT) ";
            CREATE_TRIGGER_KROLIK(query3, "ElreLor_control");
         }
         catch
         {
         }

         try
         {
            string query5 = "CREATE TABLE ElreLor_removed_tran(tran_name VARCHAR(255)) ";
            CREATE_TRIGGER_KROLIK(query5, "ElreLor_removed_tran");
         }
         catch
         {

         }

         try
         {
            string query7 = "CREATE TABLE ElreLor_updated(itemId INT,for_shop bit)";
            CREATE_TRIGGER_KROLIK(query7, "ElreLor_updated");
         }
         catch
         {

         }

         try
         {
            string query8 = "CREATE TABLE ElreLor_Pic(Pic_Id INT,crc VARCHAR(32)) ";
            CREATE_TRIGGER_KROLIK(query8, "ElreLor_Pic");
         }
         catch
         {

         }
         try
         {
            string query9 = "CREATE TABLE ElreLor_description(itemId INT,crc VARCHAR(32)) ";
            CREATE_TRIGGER_KROLIK(query9, "ElreLor_description");
         }
         catch
         {

         }
         try
         {
            // ElreLor_IDs as created above has no Symbol column, yet all three triggers insert
            // into it. This ALTER therefore has to run after the CREATE, and it is caught when the
            // column already exists.
            string query10 = "ALTER TABLE ElreLor_IDs ADD Symbol VARCHAR(255)";
            CREATE_TRIGGER_KROLIK(query10, "ElreLor_IDs");
         }
         catch
         {

         }
      }
   }
}
