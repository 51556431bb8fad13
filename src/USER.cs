/*
 * Finds one customer in kh__Kontrahent and sends its data to the server under INSERT_USER. The
 * customer must have an email and an address symbol, a type 1 address row, must not be blocked,
 * must have no ElreLor_user row, and its kh_Symbol must not start with SKLEP; four setup flags
 * narrow the choice further. The constructor reads the flags once and Export turns them into extra
 * where clauses. After each send the customer gets an ElreLor_user row, with inserted 1 on an OK
 * reply and 0 otherwise, and that row moves the next call on to another customer.
 */
using System;
using System.Windows.Forms;

namespace LanveRen
{
    /// <summary>
    /// Sends customers not yet recorded in ElreLor_user to the shop, one per call to Export.
    /// </summary>
    public class USER
    {
    	#region log save
    	/// <summary>
    	/// Creates a fresh LOG for every message and hands the text to save_log.
    	/// </summary>
    	void log(string ta)
    	{
    		LOG log = new LOG();
    		log.save_log(ta);
    	}
    	#endregion
        
	/// <summary>
	/// One DBASE serves both selects in Export; each result is read back through dax() by the table
	/// name passed to EXECUTE_SELECT.
	/// </summary>
	DBASE dbase=new DBASE();
	/// <summary>
	/// exp_user_opt1 and exp_user_opt2 pick the kh_Rodzaj filter, exp_user_opt3 adds kh_OdbDet=1
	/// and exp_user_opt4 requires a non-empty adr_NIP.
	/// </summary>
	bool exp_user_opt1=false;
	bool exp_user_opt2=false;
      bool exp_user_opt3=false;
        bool exp_user_opt4=true;
        public USER()
        {
	MAIN_DATA md=new MAIN_DATA();
	// bool.Parse accepts only true or false, in any letter case, so any other value for the first
	// three flags throws out of the constructor.
	exp_user_opt1=bool.Parse(md.load_inistring("setup","exp_user_opt1").ToString());
	exp_user_opt2=bool.Parse(md.load_inistring("setup","exp_user_opt2").ToString());
        exp_user_opt3=bool.Parse(md.load_inistring("setup", "exp_user_opt3").ToString());

            try
                {
                // Read inside its own try, so a missing or malformed exp_user_opt4 leaves the
                // initial true in place.
                exp_user_opt4 = bool.Parse(md.load_inistring("setup", "exp_user_opt4").ToString());
                }
                catch (Exception ex)
                {
                }

        }
    	//wysylanie aktualizacji w kolejce
	public void Export()
	{

            try
	        {
                // Stays null when neither type flag is set; concatenating null with a string gives
                // just the string, so the appends below still work. Example: opt1 true, opt2
                // false, opt3 true and opt4 true give " and kh_Rodzaj=1 and kh_OdbDet=1 and
                // adr_NIP!=''".
                string opt1_string = null;
                if ((exp_user_opt1 == true) && (exp_user_opt2 != true))
                    opt1_string = " and kh_Rodzaj=1";
                if ((exp_user_opt2 == true) && (exp_user_opt1 != true))
                    opt1_string = " and kh_Rodzaj=2";
                // With both type flags set the filter becomes kh_Rodzaj=0, not 1 or 2.
                if ((exp_user_opt1 == true) && (exp_user_opt2 == true))
                opt1_string = " and kh_Rodzaj=0";

                if (exp_user_opt3 == true)
                {
                    opt1_string = opt1_string + " and kh_OdbDet=1";
                }

                if (exp_user_opt4 == true)
                {
                    opt1_string = opt1_string + " and adr_NIP!=''";
                }

                // The column order of this select list fixes the row indexes read below, so adding
                // or moving a column means shifting those indexes.
                string commands = "select ElreLor_user.kh_Id,kh__Kontrahent.kh_Id,kh_EMail as email,";
                commands = commands + "adr_Nazwa as nazwa,adr_NazwaPelna as nazwa_pelna,adr_Telefon as telefon,";
                commands = commands + "adr_Faks as fax,adr_Ulica as ulica,adr_NrDomu as nr_domu,adr_NrLokalu as nr_lokalu,";
                commands = commands + "adr_Adres as adres,adr_Kod as kod,adr_Miejscowosc as miasto,adr_IdWojewodztwo as wojewodztwo,";
                commands = commands + "adr_NIP as nip,adr_Symbol as symbol,kh__Kontrahent.kh_Osoba,kh_Imie,kh_Nazwisko";
                commands = commands + " from";
                commands = commands + " kh__Kontrahent ";
                commands = commands + "left join ";
                commands = commands + "Adr__Ewid on kh__Kontrahent.kh_Id=Adr__Ewid.adr_IdObiektu ";
                commands = commands + "left join ";
                commands = commands + "ElreLor_user on kh__Kontrahent.kh_Id = ElreLor_user.kh_Id ";
                // The left join with the null check keeps only customers without a ElreLor_user row.
                // Symbols starting with SKLEP are excluded.
                commands = commands + "where kh_EMail!='' and adr_Symbol!='' and adr_TypAdresu='1' and kh_Zablokowany='False' and ElreLor_user.kh_id is null and kh_Symbol not like 'SKLEP%'" + opt1_string;


		// Results land in the kh__Kontrahent table of dax(), and GET_ROWS_COUNT gives the number
		// of matching customers.
		dbase.EXECUTE_SELECT(commands, "kh__Kontrahent");
		int count_rows=dbase.GET_ROWS_COUNT();

            // Only the first row is exported. The next call picks the next customer, because this
            // one gets a ElreLor_user row below.
            if (count_rows > 0)
		{
			// Indexes follow the select list. Column 0 is ElreLor_user.kh_Id, so the customer id is
			// column 1.
			string userId= dbase.dax().Tables["kh__Kontrahent"].Rows[0][1].ToString();
			string email=dbase.dax().Tables["kh__Kontrahent"].Rows[0][2].ToString();
			string nazwa=dbase.dax().Tables["kh__Kontrahent"].Rows[0][3].ToString();
		    string nazwa_pelna=dbase.dax().Tables["kh__Kontrahent"].Rows[0][4].ToString();
			string telefon=dbase.dax().Tables["kh__Kontrahent"].Rows[0][5].ToString();
			string fax=dbase.dax().Tables["kh__Kontrahent"].Rows[0][6].ToString();
			string ulica=dbase.dax().Tables["kh__Kontrahent"].Rows[0][7].ToString();
			string nr_domu=dbase.dax().Tables["kh__Kontrahent"].Rows[0][8].ToString();
			string nr_lokalu=dbase.dax().Tables["kh__Kontrahent"].Rows[0][9].ToString();
			string adres=dbase.dax().Tables["kh__Kontrahent"].Rows[0][10].ToString();
			string kod=dbase.dax().Tables["kh__Kontrahent"].Rows[0][11].ToString();
			string miasto=dbase.dax().Tables["kh__Kontrahent"].Rows[0][12].ToString();
                        string wojewodztwo = dbase.dax().Tables["kh__Kontrahent"].Rows[0][13].ToString();
			string NIP=dbase.dax().Tables["kh__Kontrahent"].Rows[0][14].ToString();
                        string symbol = dbase.dax().Tables["kh__Kontrahent"].Rows[0][15].ToString();
                        string osoba_fizyczna = dbase.dax().Tables["kh__Kontrahent"].Rows[0][16].ToString();
                        string imie = dbase.dax().Tables["kh__Kontrahent"].Rows[0][17].ToString();
                        string nazwisko = dbase.dax().Tables["kh__Kontrahent"].Rows[0][18].ToString();
                        string imie_zastap = null;
                        string nazwisko_zastap = null;
                        // With both kh_Imie and kh_Nazwisko filled, they are used as they are.
                        // With only kh_Nazwisko, it is split on spaces into a first and a second
                        // word, so "Jan Kowalski" gives Jan and Kowalski, and any further words
                        // are dropped. A single word has no index 1, so the
                        // IndexOutOfRangeException is caught, the whole word becomes the first
                        // name and the surname is empty. With an empty kh_Nazwisko both stay null
                        // and the imie and nazwisko tags go out empty.
                        if (nazwisko != "")
                        {
                            if(imie!="")
                            {
                            imie_zastap=imie;
                                nazwisko_zastap=nazwisko;
                            }
                        else
                        {
                            try
                            {
                            string[] imie_nazwisko=nazwisko.Split(' ');
                                imie_zastap=imie_nazwisko[0];
                                nazwisko_zastap=imie_nazwisko[1];
                            }
                            catch
                            {
                                imie_zastap=nazwisko;
                                nazwisko_zastap="";
                            }
                        
                        }
                       
                        }


                        try
                      {
                          // Replaces the province id with its woj_Nazwa, doubling any quotes in
                          // the id. When no row comes back, Rows[0] throws and the catch puts in
                          // the fixed name; any other failure of this lookup ends the same way.
                          dbase.EXECUTE_SELECT("select woj_Nazwa from sl_Wojewodztwo where woj_Id='" + wojewodztwo.Replace("'", "''") + "'", "sl_Wojewodztwo"); 
                        wojewodztwo=dbase.dax().Tables["sl_Wojewodztwo"].Rows[0][0].ToString();
                      }
                      catch(Exception wox)
                      {
                      wojewodztwo="zachodniopomorskie";
                      }


			//wstawienie nowego uzytkownika
			string PA_INH = "<a>" + userId + "</a>" +
				"<b>"+email+"</b>" +
				"<c>"+nazwa+"</c>" +
                                "<d>" + NIP + "</d>" +
				"<e>" + telefon + "</e>" +
				"<f>" + fax + "</f>"+
				"<g>"+ulica+"</g>"+
				"<h>"+nr_domu+"</h>"+
                                "<i>"+nr_lokalu+"</i>"+
				"<j>"+kod+"</j>"+
				"<k>"+miasto+"</k>"+
				"<l>"+wojewodztwo+"</l>"+
				"<m>"+email+"</m>"+
				"<n>"+osoba_fizyczna+"</n>"+
                                "<o>" + nazwa_pelna + "</o>"+
                                "<imie>" + imie_zastap+ "</imie>" +
                                "<nazwisko>" + nazwisko_zastap + "</nazwisko>";
			// The payload uses the tags a to o plus imie and nazwisko, with the email in both b
			// and m. It is logged as plain text and is percent-encoded with Uri.EscapeDataString
			// only for sending.
			log("export data"+PA_INH);
			SEND send = new SEND();
			send.SEND_AND_LOAD("INSERT_USER",Uri.EscapeDataString(PA_INH));
			// The balloon with the customer name is shown before the reply is checked, so it also
			// appears when the insert fails.
			MainForm.TheMainForm.show_baloon("user_upd",nazwa);

			log("Exportowanie uzytkownika:"+userId);
                        // Any reply other than OK still records the customer, with inserted 0.
                        // Either way the ElreLor_user row keeps this customer out of later
                        // selects, so this method does not send it again.
                        if(send.Response()!="OK")
                        {
				log("Exportowanie uzytkownika - nie wstawiono:"+send.Response());
			// The id is quoted, with single quotes doubled, in the same way as in the province
			// lookup.
			dbase.insert("ElreLor_user","kh_Id,inserted","'"+userId.Replace("'", "''")+"','0'");
			}
			else
                        {
	                log("Exportowanie uzytkownika - zakonczono powodzeniem:"+userId);
			dbase.insert("ElreLor_user","kh_Id,inserted","'"+userId.Replace("'", "''")+"','1'");
			}
		
		}
        }
            catch (Exception ex)
            {
                //no connection for subiekt
            }
	}
    }
}
