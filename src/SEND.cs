/*
 * Sends HTTP POST requests to fixed update URLs or to the configured host, stores the reply body
 * in getResponse and exposes it through Response. READ_SETUP must run first so that host_link, a
 * static shared by every instance, holds the setup/url value that the host-based URLs embed. Every
 * public request goes through SENDX, which catches failures and sets getResponse to "ERROR"
 * instead of throwing.
 */
using System;
using System.Data;
using System.Net;
using System.Text;
using System.IO;

namespace LanveRen
{
	public class SEND
	{
		public string getResponse = null;
		private static string host_link = null;

		public void READ_SETUP()
		{
            MAIN_DATA MAIN_DATA = new MAIN_DATA();			
		    host_link = MAIN_DATA.load_inistring("setup","url");
		}

		public void get_updater_version()
		{
			// szukamy najnowsza wersje updatera
			SENDX("http://updates.example/_priv/_get_updater_version.php");
		}

		public void GET_CODE(string code)
		{
			// zdobycie produktu w celu synchronizacji
			SENDX("http://updates.example/_priv/_subiekt.php?code="+code);
		}



		public void RESET()
		{
		}

		public void CHECK_SAVE_ALLOW(string ver)
		{
			// sprawdzamy czy mozemy zapisac plik lanveren.exe
			SENDX("http://updates.example/_priv/_lanveren_allow.php?host="+host_link+"&ver="+ver);
		}

		public void CHECK_STATE()
		{
			// wysylamy pytanie o stan elrelor_update.exe czy mozna na nim pracowac
			SENDX("http://updates.example/_priv/_lanveren.php?host="+host_link);
		}

		public void Updater_status(string param)
		{
			SENDX("http://updates.example/_priv/_updater_status.php?"+param);
		}

		public void ACT_NOW()
		{
			SENDX("http://updates.example/_priv/_lanveren_act_now_screen.php?host="+host_link);
		}



		public void UPDATE_REPORT(string comm)
		{
			// wysylamy wynik aktualizacji
			SENDX("http://updates.example/_priv/_lanveren_update_log.php?comm="+comm+"&url="+host_link);
		}

		public void CONNECT_TO_ELRELOR()
		{
			get_updater_version();
		}

		public void SEND_AND_LOAD(string command, string data_in)
		{
			if(command=="ERROR_REPORT")
			{
				data_in = data_in + "&updater_version=" + MainForm.UPDATER_VERSION;
			}
			// The command is wrapped in base tags and data_in is appended as given, so it must
			// carry its own &-separated parameters, as the ERROR_REPORT branch does.
			SENDX(host_link+"/subiekt_panel.php?serialize_data=<base>"+command+"</base>"+data_in);                  
        }
		

		private void SENDX(string data_to_send)
		{
			UTF8Encoding encoding = new UTF8Encoding();
			// The body holds only the current short time string; all request data travels in the
			// URL.
			string czas = System.DateTime.Now.ToShortTimeString();						
			byte[] bufferIn = encoding.GetBytes(czas);
			try
			{
				HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(data_to_send);

                myRequest.KeepAlive = false;

				myRequest.Timeout = 10000; // 10 sekund
				myRequest.Method = "POST";
				myRequest.ContentType = "application/x-www-form-urlencoded";
				// ContentLength must equal the number of bytes written below, or the request
				// fails.
				myRequest.ContentLength = bufferIn.Length;
				
				myRequest.UserAgent = "LanveRen - http://updates.example";

				Stream newStream = myRequest.GetRequestStream();
				newStream.Write(bufferIn, 0, bufferIn.Length );
				newStream.Flush();
				newStream.Close();

				// Get the response.
				using (HttpWebResponse myResponse = (HttpWebResponse)myRequest.GetResponse())
				using (StreamReader myStreamReader = new StreamReader(myResponse.GetResponseStream(),Encoding.GetEncoding("ISO-8859-2")))
				{
				// Each call overwrites getResponse, so Response must be read before the next
				// request.
				this.getResponse = myStreamReader.ReadToEnd();
				}
			}
			catch (System.Net.WebException e)
			{
                // When the server rejects an overlong URL, a message about product description
                // length is logged before getResponse falls back to ERROR.
                if(e.ToString().IndexOf("Request-URI Too Large")>0)
                {
                    LOG LOG = new LOG();
                    LOG.save_error_log("Za dlugi opis towaru, zmniejsz ilosc znakow w opisie towaru");
                }

				this.getResponse = "ERROR";
			}
			catch (System.Exception)
			{
                
				this.getResponse = "ERROR";
			}
		}

		public string Response()
		{
			return this.getResponse;
		}

		public SEND() {}
	}}
