/*
 * Polls the shop server through SEND and acts on the reply. Setup values decide the <send> and
 * <price_type> parts of each request. The usual order of calls is READ_SETUP, then get_data to
 * fill response, then print_to_form, which parses response in show and then runs monit_action.
 * Pending transactions are gathered in pa, new users are inserted through INSERT_USER, and a sound
 * reminder repeats on a counter. The price type, the sound counter and the send flag are static,
 * so every instance shares them.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using LanveRen;

namespace LanveRen
{
	public class SHOP_DATA
	{
		/// <summary>
		/// Holds transaction replies without duplicates; it is emptied only by clear_pa.
		/// </summary>
		public ArrayList pa = new ArrayList();
		SEND send = new SEND();
		public int user_to_add = 0;
		public string response=null;
		DBASE dbase = new DBASE();
		
		/// <summary>
		/// Static, so the value read by READ_SETUP applies to every instance. The default is 1, and
		/// a failed parse keeps the previous value.
		/// </summary>
		private static int INI_PRICE_TYPE = 1;
		private int tran_to_realize = 0;
		private int userId = 0;
		private string INI_RODZAJ_DOKUMENTY = "PA";
		
		private static int monit_action_sound = 0;
		
		/// <summary>
		/// 0 when the document type is PA and 1 otherwise; every request sends it as &lt;send&gt;.
		/// </summary>
		private static int QShopbought_send = 0;
		
		void log (string ta)
		{
			LOG lo = new LOG();
			lo.save_log(ta);
		}
		
		public void READ_SETUP ()
		{
			MAIN_DATA main = new MAIN_DATA();
			
			// An empty setting falls back to PA, which also sets the send flag to 0.
			INI_RODZAJ_DOKUMENTY = main.load_inistring("setup","rodzaj_dokumentu").ToString ();
			if (INI_RODZAJ_DOKUMENTY == "")
			{
				INI_RODZAJ_DOKUMENTY = "PA";
			}
			if (INI_RODZAJ_DOKUMENTY == "PA")
			{
				QShopbought_send = 0;
			}
			else
			{
				QShopbought_send = 1;
			}
			
			try
			{
				INI_PRICE_TYPE = int.Parse(main.load_inistring("setup","price_type").ToString());
			}
			catch
			{
			}
			
		}
		
		#region PA
		
		/// <summary>
		/// The same list instance is cleared and returned.
		/// </summary>
		public ArrayList clear_pa ()
		{
			this.pa.Clear();
			return pa;
		}
		
		public ArrayList return_pa ()
		{
			return pa;
		}
		
		#endregion
		
		public int return_userId ()
		{
			return userId;
		}
		
		public void monit_action ()
		{
			#region IF
			// Trace of the counter while transactions are pending: at 0 the sound and balloon
			// fire, then each call adds 1, and at 20 the counter becomes -1 and then 0. The
			// reminder therefore repeats every 21 calls. With nothing pending the counter returns
			// to 0, so the next call that finds transactions plays at once.
			if (tran_to_realize>0)
			{
				log ("Monit action - sa transakcje do realizacji");
				if (monit_action_sound == 0)
				{
				PLAY_SOUND dz = new PLAY_SOUND();
				dz.PLAY();
				log ("Play sound");
				MainForm.TheMainForm.show_baloon("","Są nowe transakcje do realizacji\nPrzejdź do panelu zarządzania sklepem");
				}
				else if (monit_action_sound == 20)
				{
					monit_action_sound = -1;
				}
			}
			else
			{
				monit_action_sound = -1;
			}
			
			
			monit_action_sound ++;
			// Users are handled before transactions, and transactions are fetched only when no
			// user is waiting. Nothing is done while tryb_INSERT_USER is set.
			if (MainForm.TheMainForm.tryb_INSERT_USER == false)
			{
				if (get_user_to_add()>0)
				{
					log ("jest nowy uzytkownik do dodania");
					INSERT_USER pe = new INSERT_USER();
					pe.get_user_data ();
					pe.create_group ();
					// An existing NIP leads to update_by_NIP instead of an insert, after the data
					// and group have been prepared.
					if (pe.check_if_NIP_exists() == false)
					{
					// Versions 1.12 to 1.19 use insert_user_1_12, 1.20 and 1.21 have their own
					// methods, and 1.22 to 1.36 use insert_user_1_22. Any other string inserts
					// nothing.
					switch (MainForm.TheMainForm.subiekt_wersja)
					{
						case "1.12":
							log ("wstawianie uzytkownika - wersja 1.12");
							pe.insert_user_1_12();
						break;
						case "1.16":
							log ("wstawianie uzytkownika - wersja 1.16");
							pe.insert_user_1_12();
						break;
						case "1.17":
							log ("wstawiania uzytkownika - wersja 1.17");
							pe.insert_user_1_12();
						break;
						case "1.18":
							log ("wstawiania uzytkownika - wersja 1.18");
							pe.insert_user_1_12();
						break;
						case "1.19":
							log ("wstawiania uzytkownika - wersja 1.19");
							pe.insert_user_1_12();
						break;
						case "1.20":
							log ("wstawiania uzytkownika - wersja 1.20");
							pe.insert_user_1_20();
						break;
						case "1.21":
							log ("wstawiania uzytkownika - wersja 1.21");
							pe.insert_user_1_21();
						break;
						case "1.22":
							log ("wstawiania uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.23":
							log ("wstawiania uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.24":
							log ("wstawiania uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.25":
							log ("wstawiania uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.26":
							log ("wstawiania uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.27":
							log ("wstawiania uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.28":
							log ("wstawiania uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.29":
							log ("wstawianie uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.30":
							log ("wstawianie uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.31":
							log ("wstawianie uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.32":
							log ("wstawianie uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.33":
							log ("wstawianie uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.34":
							log ("wstawianie uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.35":
							log ("wstawianie uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
						case "1.36":
							log ("wstawianie uzytkownika - wersja 1.22");
							pe.insert_user_1_22();
						break;
					}
					}
					else
					{
						
						pe.update_by_NIP();
					}
				}
				else
				{
					log ("brak uzytkownika do dodania");
					if (get_transaction_num() >0)
					{
						log ("sa nowe transakcje do realizacji");
						string r = get_order_by_rand();
						// Empty parts are skipped: "a|b|" gives a and b. Each rand is fetched, and
						// its reply is added only if pa does not already contain it.
						String[] rnd = r.Split('|');
						foreach (string tx in rnd)
						{
							if (tx != "")
							{
								log("odczyt RAND"+tx.ToString());
								string z = get_transaction_rand (tx);
								if (pa.Contains(z) == false)
								{
									pa.Add(z.ToString());
									log ("transakcja"+z.ToString());
								}
							}
						}
					}
				}
			}
			#endregion
		}
		
		
		/// <summary>
		/// The connection flag is set to true first and reset to false on any exception. This
		/// includes a null response when get_data has not been called.
		/// </summary>
		public void print_to_form ()
		{
			try
			{
				MainForm.TheMainForm.podlaczono_do_sklepu = true;
				show();
				monit_action();
			}
			catch (Exception)
			{
				MainForm.TheMainForm.podlaczono_do_sklepu = false;
			}
		}
		
		private string get_transaction_rand (string rand)
		{
			send.SEND_AND_LOAD("get_order_rand", "<rand>"+rand+"</rand><send>"+QShopbought_send+"</send><price_type>"+INI_PRICE_TYPE.ToString()+"</price_type>");
			return send.getResponse.ToString ();
		}
		
		private string get_transaction (string userid)
		{
			// The parse also stores the id that return_userId reports, and non-numeric input
			// throws.
			userId = int.Parse(userid.ToString());
			send.SEND_AND_LOAD("get_order","<userid>"+userid+"</userid><send>"+QShopbought_send+"</send>");
			return send.getResponse.ToString ();
		}
		
		private int get_transaction_num ()
		{
			int ret = 0;
			send.SEND_AND_LOAD("get_order_num","<send>"+QShopbought_send+"</send>");
			try
			{
				// An empty or non-numeric reply counts as zero transactions.
				ret = int.Parse(send.getResponse.ToString());
			}
			catch
			{
				ret = 0;
			}
			return ret;
		}
		
		private string get_order_by_rand ()
		{
			send.SEND_AND_LOAD("get_order_by_rand","<send>"+QShopbought_send+"</send>");
	        return send.getResponse.ToString();
		}
		
		private string get_order_userid ()
		{
			send.SEND_AND_LOAD("get_order_userid","<send>"+QShopbought_send+"</send>");
	        return send.getResponse.ToString();
		}
		
		public void get_data ()
		{
			send.SEND_AND_LOAD("SHOP_DATA","<send>"+QShopbought_send+"</send>");
			response = send.getResponse.ToString();
		}
		
		public void show ()
		{
			// Fields used by index: 13 is the version, 14 a removed transaction name, 12 an item
			// id, 6 the pending transaction count and 2 the users to add. Fewer than 14 fields
			// makes proc[13] throw out to print_to_form.
			String[] proc = response.Split('|');
			
			// On a mismatch the main form is closed and the counts below are left unchanged.
			if (proc[13] != MainForm.UPDATER_VERSION)
			{
				MainForm.TheMainForm.show_baloon("","Aktualny program LANVEREN nie jest kompatybilny z Twoim sklepem. Skontaktuj się z dystrybutorem aplikacji");
				Thread.Sleep(10);
				MainForm.TheMainForm.Close();
				return;
			}
			
			try
			{
				if (proc[14] != "")
				{
					// Single quotes are doubled for the SQL literal, and the insert runs only when
					// NUM reports no existing row.
					string tran_name = proc[14].Replace("'", "''");
					if (dbase.NUM("ElreLor_removed_tran where tran_name='"+tran_name+"'") == 0)
					{
					dbase.insert("ElreLor_removed_tran","tran_name","'"+tran_name+"'");
					}
				}
			}
			catch
			{
			}
			
			try
			{
				// A non-numeric item id is silently skipped through the catch.
				int itemId = int.Parse(proc[12].ToString());
				string Symbol = dbase.SO("tw_Symbol","tw__Towar","tw_Id='"+itemId+"'").ToString();
				dbase.insert("ElreLor_IDs","itemId,executed,Symbol","'"+itemId+"','0','"+Symbol.Replace("'", "''")+"'");
			}
			catch
			{
				
			}
			
			// These parses sit outside any try, so non-numeric fields throw out to print_to_form.
			tran_to_realize =int.Parse(proc[6].ToString());
			user_to_add = int.Parse(proc[2].ToString());
		}
		
		
		public int get_user_to_add ()
		{
			return user_to_add;
		}
		
	}
}
