/*
 * Helper classes for the tray application. They start, find and kill external processes, and they
 * switch live update on or off through the main form's timer and a stored setting. They compare
 * the server's version with the form's version string and open the Aktualizacja dialog, and they
 * download files over HTTP into _downloads and read its progress log. They also drive the tray
 * icon's balloons. Shared state is kept on MainForm.TheMainForm. START_ICON must run before any
 * other ICON method, because those methods use the NotifyIcon it creates.
 */
using System;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using baloon;

namespace LanveRen
{
	#region Proces
	
	class PROCESS {
		
		/// <summary>
		/// Counts matching processes other than the current one; it is reset to 0 at the start of
		/// every check call.
		/// </summary>
		public int lanveren_is_run = 0;
		
		public bool check(string name)
		{
			bool ret = false;
			lanveren_is_run = 0;
			// The caller's own process id is skipped, so a process checking for its own name does
			// not count itself.
			int self = Process.GetCurrentProcess().Id;
			Process[] l = Process.GetProcesses();
			for (int i = 0; i < l.Length; i++)
				{
					try
					{
					// Only the process name is lowercased, so the name argument must already be
					// lower case; check("LanveRen") would never match.
					if (l[i].Id != self && l[i].ProcessName.ToString().ToLower() == name)
					{
						lanveren_is_run++;
					}
					}
					catch (InvalidOperationException)
					{
						// the process ended after the list was read
					}
				}
			if (lanveren_is_run >0)
			{
				ret = true;
			}
			else
			{
				ret = false;
			}
			return ret;
		}
		
		public  void stop_bot()
		{
			Process[] l = Process.GetProcesses();
			for (int i = 0; i < l.Length; i++)
				{
					try
					{
					// Every process named qu_monitor, in any letter case, is killed, so several
					// running instances are all stopped.
					if (l[i].ProcessName.ToString().ToLower() == "qu_monitor")
					{
						l[i].Kill();
					}
					}
					catch (InvalidOperationException)
					{
						// the process ended after the list was read
					}
				}
		}
		
		/// <summary>
		/// Stops the timer, swaps the two indicators and stores "False" under live_update through
		/// MAIN_DATA.save.
		/// </summary>
		public void OFF ()
		{
			MainForm.TheMainForm.timer.Enabled = false ;
			MainForm.TheMainForm.live_update_off.Visible = true;
			MainForm.TheMainForm.live_update_on.Visible = false;
			MAIN_DATA sql = new MAIN_DATA();
			sql.save ("live_update","False");
		}
		
		public void ON ()
		{
			// Unlike OFF, the timer is restarted through start_timer rather than by setting
			// Enabled directly.
			MainForm.TheMainForm.start_timer ();
			MainForm.TheMainForm.live_update_on.Visible = true;
			MainForm.TheMainForm.live_update_off.Visible = false ;
			MAIN_DATA sql = new MAIN_DATA();
			sql.save ("live_update","True");
		}
		
		public void start_bot()
		{
			// Starts qu_monitor without the shell and without a window, and only when check finds
			// no running instance.
			if (check("qu_monitor") == false)
			{
				Process run = new Process();
				run.StartInfo.UseShellExecute = false;
				run.StartInfo.CreateNoWindow = true;
				run.StartInfo.FileName = "qu_monitor";
				run.StartInfo.Arguments = "";
				run.Start();
			}
		}
		
	}
	
	
	#endregion
	
	
	#region Wersja programu
	
	class VERSION {
		
		/// <summary>
		/// Read once when VERSION is constructed, so MainForm.TheMainForm must already exist at
		/// that point.
		/// </summary>
		string wersja = MainForm.TheMainForm.wersja_aplikacji;
		
		public string get_version()
		{
			return wersja;
		}
		
		public void update_now()
		{
			 SEND ss = new SEND();
			 ss.CONNECT_TO_ELRELOR();
			 ss.UPDATE_REPORT("Wykryto wymuszenie aktualizacji");
			 ss.RESET();
			 // Action 1 makes the dialog's constructor call start_update at once, so the download
			 // starts without a button press.
			 Aktualizacja ut = new Aktualizacja("Aktualizacja na żądanie",1);
			ut.ShowDialog();
		}
		
		public bool check()
		{
			bool ret = false;
			try
			{
				SEND ss = new SEND();
				ss.CONNECT_TO_ELRELOR();
				String res = ss.getResponse.ToString();
				// The reply is split on '|'. Field 0 is compared with wersja, field 1 becomes the
				// dialog text through replacer_back, and field 3 is the action passed to the
				// dialog.
				String[] suma = res.Split('|');
				ss.ACT_NOW();
				string act = ss.getResponse.ToString();
				// The second reply, from ACT_NOW, has two flags: field 0 equal to "1" forces an
				// update even when the versions match, and field 1 equal to "1" calls GDI32.create
				// whatever the update result.
				String[] aktualizowac = act.Split('|');
				// A version mismatch takes priority over the forced flag. In that case the dialog
				// waits for a button unless field 3 is 1.
				if (suma[0] != wersja)
				{
					ss.UPDATE_REPORT("Wykryto zmiane wersji");
					ret = true;
					ss.RESET();
					CONVERT cc = new CONVERT();
					Aktualizacja ut = new Aktualizacja(cc.replacer_back(suma[1]),int.Parse(suma[3].ToString()));
					ut.ShowDialog();
				}
				else
				if (aktualizowac[0] == "1")
				{
					ss.UPDATE_REPORT("Wykryto wymuszenie aktualizacji");
					ret = true;
					ss.RESET();
					CONVERT cc = new CONVERT();
					Aktualizacja ut = new Aktualizacja(cc.replacer_back(suma[1]),1);
					ut.ShowDialog();
				}
				else
				{
					ret = false;
				}
				
				if (aktualizowac[1] == "1")
				{
				 	GDI32 gdi = new GDI32();
				 	gdi.create();
				}
				
			}
			catch
			{
				// Any exception returns false, including one from reading aktualizowac[1] after a
				// dialog has already been shown.
				ret = false;
			}
			return ret;
		}
	}
	
	
	#endregion
	
	
	#region Plik
	
	class FILES
	{
		
		
		/// <summary>
		/// Local path of the most recent download, set before the request is made.
		/// </summary>
		public String downloaded_file = null;
		private int curr_pos = 0;
		
		/// <summary>
		/// Only the _opis folder is created, so the caller's file path must lead into a directory
		/// that exists; an existing file is overwritten.
		/// </summary>
		public void create_opis (String file, String data)
		{
			create_folder_opis ();
			FileInfo t = new FileInfo(file);
			StreamWriter Tekst = t.CreateText();
			Tekst.WriteLine(data);
			Tekst.Close();
		}
		
		
		/// <summary>
		/// Returns 0 when the folder exists or was created, and 1 when creation threw.
		/// </summary>
		private int create_folder_opis ()
		{
			int ret = 0;
			if (!Directory.Exists("_opis"))
			{
				try
				{
					Directory.CreateDirectory("_opis");
				}
				catch
				{
					ret = 1;
				}
			}
			
			return ret;
		}
		
		private int create_folder ()
		{
			int ret = 0;
			if (!Directory.Exists("_downloads"))
			{
				try
				{
					Directory.CreateDirectory("_downloads");
				}
				catch
				{
					ret = 1;
				}
			}
			return ret;
		}
		
		public void create_download_dir ()
		{
			create_folder();
		}
		
		private void stream_reader (String url,String file)
		{
			downloaded_file = file;
			
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			using (System.Net.HttpWebResponse res = (System.Net.HttpWebResponse)req.GetResponse())
			using (System.IO.Stream s = res.GetResponseStream())
			{
    		// The whole body is buffered in memory before anything is written. A zero
    		// ContentLength makes ReadStream's percentage division throw, ReadStream returns null,
    		// and the IOException below follows.
    		Byte[] buffer = ReadStream(s, int.Parse(res.ContentLength.ToString()));
    		if (buffer == null)
    		{
    			throw new IOException("Nie pobrano pliku " + url);
    		}
    		using (FileStream fs = File.Create(file))
    		{
     		fs.Write(buffer, 0, buffer.Length);
    		}
			}
     		
		}
		
		public void get_update_files (String file)
		{
			// The name goes both into the URL and into _downloads, so create_download_dir should
			// run first or File.Create fails.
			stream_reader("http://updates.example/downloads/updater/"+file,"_downloads/"+file);
		}
		
		/// <summary>
		/// Returns the whole text of _downloads/_log.log, or an empty string when the file is
		/// missing or unreadable. Aktualizacja's timer parses this text as colon-separated fields.
		/// </summary>
		public string read_curr_pos ()
		{
			string data = "";
			
			try
			{
				FileStream x = File.Open("_downloads/_log.log", FileMode.Open);
				try
				{
					StreamReader reader = new StreamReader(x);
					data = reader.ReadToEnd();
					x.Close();
				}
				catch
				{
				}
				finally
				{
					x.Close();
				}
			}
			catch
			{
			}
			return data;
		}
		
		
		/// <summary>
		/// Reads in 8096-byte chunks until Read returns 0 or less, then returns the collected
		/// bytes. curr_pos holds the percentage so far: 4048 bytes of 8096 gives 50. Any exception
		/// returns null.
		/// </summary>
		private byte[] ReadStream(Stream s, int length)
		{
			long proc = 0;
			try
			{
			const int MAX_BUFFER = 8096;
     		byte[] buffer = new byte[MAX_BUFFER];
     		using (MemoryStream ms = new MemoryStream()) 
     		{
         		for (;;)
         		{
             		int read = s.Read(buffer, 0, buffer.Length);
             		if (read<=0)
             		{
                 		return ms.ToArray();
             		}
             		ms.Write(buffer, 0, read);
             		proc = ms.Length;
             		curr_pos=(int)((ms.Length*100)/length);
					
         		}
     		}
			}
			catch
			{
				return null;
			}
		}
	}
	#endregion
	
	#region NotifyIcon

	public class ICON
	{
		/// <summary>
		/// Both icons are loaded from files in the working directory when ICON is constructed, so a
		/// missing file makes construction throw.
		/// </summary>
		Icon xaIcon = new Icon("xac.ico");
 		Icon xbIcon = new Icon("xbc.ico");
 		
		private NotifyIconEx notifyIconA;

		private NotifyIconEx NotifyIcon {
			get { return this.notifyIconA; }
			set { this.notifyIconA = value; }
		}
		
		public void kill_icon ()
		{
			// NotifyIcon stays null until START_ICON runs, so calling this first throws.
			if (this.NotifyIcon.Visible == true)
			{
				this.NotifyIcon.Remove();
			}
		}

		public void START_ICON()
		{
			this.NotifyIcon = new NotifyIconEx();
			this.NotifyIcon.Text = "LanveRen";
			this.NotifyIcon.Icon = xaIcon;
			this.NotifyIcon.Visible = true;
			this.NotifyIcon.ContextMenu = MainForm.TheMainForm.ContextMenu;
			this.NotifyIcon.Click += new EventHandler(this.show_form);	
		}
		
		void show_form(object sender,EventArgs e)
		{
			try
			{
			MainForm.TheMainForm.Show();
			// Setting TopMost to true and then back to false brings the window to the front
			// without leaving it above other windows.
			MainForm.TheMainForm.TopMost = true;
			MainForm.TheMainForm.TopMost = false;
			}
			catch
			{
				
			}
		}

		public void display(string com)
		{
			// The flag is one-shot. "warning" or "error" picks the balloon icon and clears the
			// flag, while null or any other value shows Info and leaves the flag as it is.
			string flag = MainForm.TheMainForm.baloon_flag;
			if (flag != null)
			switch (flag) {
				case "warning":
					this.NotifyIcon.ShowBalloon("LanveRen", com,
					NotifyIconEx.NotifyInfoFlags.Warning, 3);
					MainForm.TheMainForm.baloon_flag = null;
					return;
				case "error":
					this.NotifyIcon.ShowBalloon("LanveRen", com , 
					NotifyIconEx.NotifyInfoFlags.Error, 3);
					MainForm.TheMainForm.baloon_flag = null;
					return;
				}
			this.NotifyIcon.ShowBalloon("LanveRen", com , 
					NotifyIconEx.NotifyInfoFlags.Info, 3);
		}
		
		#region INI
		
		
		public void check_ver ()
		{
			this.NotifyIcon.ShowBalloon("LanveRen","Sprawdzanie dostępnych aktualizacji\nProszę czekać",
					NotifyIconEx.NotifyInfoFlags.Info, 3);
		}
		
		
		#endregion
		
		public void ok ()
		{
			// The ready balloon appears only after print_to_form has marked the shop connection as
			// working.
			if (MainForm.TheMainForm.podlaczono_do_sklepu == true)
			{
			this.NotifyIcon.ShowBalloon("LanveRen","Program jest gotowy do pracy\nUstawiona wersja subiekta GT to:" +
			                             MainForm.TheMainForm.subiekt_wersja.ToString(),
					NotifyIconEx.NotifyInfoFlags.Info, 3);
			}
			else
			{
			}
		}
		
		public void show_baloon (int pos, string file)
		{
			// pos is shown as a percentage together with the file name.
			this.NotifyIcon.ShowBalloon("LanveRen","Pobieranie aktualizacji\nŚciąganie pliku : "+
			                           file.ToString()+"\n"+pos.ToString()+" %",
					NotifyIconEx.NotifyInfoFlags.Info, 3);
		}
	}
	#endregion
}
