/*
 * Update dialog. start_update runs immediately when the constructor gets action 1, and otherwise
 * runs when the download button is pressed. It creates _downloads, disables both buttons, launches
 * elrelor_server_update.exe and enables the timer. Each tick reads the progress log through
 * FILES.read_curr_pos and fills both bars. At 100 percent it reports once and kills the LanveRen
 * process.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace LanveRen
{
	public class Aktualizacja : Form
	{
		
		#region Init
	private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label_d_com;
		private System.Windows.Forms.ProgressBar PB;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar PBX;
		private System.Windows.Forms.Timer timer_update;
		private System.Windows.Forms.Label label_new;

	
	void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Aktualizacja));
		this.label_new = new System.Windows.Forms.Label();
		this.timer_update = new System.Windows.Forms.Timer(this.components);
		this.PBX = new System.Windows.Forms.ProgressBar();
		this.label1 = new System.Windows.Forms.Label();
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.PB = new System.Windows.Forms.ProgressBar();
		this.label_d_com = new System.Windows.Forms.Label();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.button1 = new System.Windows.Forms.Button();
		this.button2 = new System.Windows.Forms.Button();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// label_new
		// 
		this.label_new.Location = new System.Drawing.Point(10, 71);
		this.label_new.Name = "label_new";
		this.label_new.Size = new System.Drawing.Size(472, 112);
		this.label_new.TabIndex = 5;
		// 
		// timer_update
		// 
		this.timer_update.Tick += new System.EventHandler(this.timer_update_tick);
		// 
		// PBX
		// 
		this.PBX.Location = new System.Drawing.Point(9, 212);
		this.PBX.Name = "PBX";
		this.PBX.Size = new System.Drawing.Size(476, 10);
		this.PBX.TabIndex = 6;
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(10, 20);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(476, 43);
		this.label1.TabIndex = 0;
		this.label1.Text = "Dostępna jest nowa wersja programu. Jeżeli chcesz ją pobrać i zainstalować, kliknij przycisk \'Pobierz aktualizacje\'. Jeżeli nie chcesz pobierać najnowszej aktualizacji kliknij przycisk \'Anuluj\'. Pamiętaj że system będzie pytał o aktualizację za każdym uruchomieniem programu";
		// 
		// pictureBox1
		// 
		this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
		this.pictureBox1.Location = new System.Drawing.Point(0, 0);
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.Size = new System.Drawing.Size(510, 65);
		this.pictureBox1.TabIndex = 0;
		this.pictureBox1.TabStop = false;
		// 
		// PB
		// 
		this.PB.Location = new System.Drawing.Point(9, 226);
		this.PB.Name = "PB";
		this.PB.Size = new System.Drawing.Size(476, 10);
		this.PB.TabIndex = 3;
		// 
		// label_d_com
		// 
		this.label_d_com.Location = new System.Drawing.Point(8, 193);
		this.label_d_com.Name = "label_d_com";
		this.label_d_com.Size = new System.Drawing.Size(480, 16);
		this.label_d_com.TabIndex = 4;
		this.label_d_com.Text = "Aby rozpocząć aktualizację kliknij \'Pobierz aktualizacje\'";
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.PBX);
		this.groupBox1.Controls.Add(this.label_new);
		this.groupBox1.Controls.Add(this.label_d_com);
		this.groupBox1.Controls.Add(this.PB);
		this.groupBox1.Controls.Add(this.label1);
		this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.groupBox1.Location = new System.Drawing.Point(4, 68);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(494, 244);
		this.groupBox1.TabIndex = 1;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Aktualizacja oprogramowania";
		// 
		// button1
		// 
		this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.button1.ForeColor = System.Drawing.Color.CornflowerBlue;
		this.button1.Location = new System.Drawing.Point(290, 317);
		this.button1.Name = "button1";
		this.button1.Size = new System.Drawing.Size(128, 23);
		this.button1.TabIndex = 1;
		this.button1.Text = "Pobierz aktualizacje";
		this.button1.Click += new System.EventHandler(this.Button1Click);
		// 
		// button2
		// 
		this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.button2.ForeColor = System.Drawing.Color.CornflowerBlue;
		this.button2.Location = new System.Drawing.Point(423, 317);
		this.button2.Name = "button2";
		this.button2.TabIndex = 2;
		this.button2.Text = "Anuluj";
		this.button2.Click += new System.EventHandler(this.Button2Click);
		// 
		// Aktualizacja
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.BackColor = System.Drawing.SystemColors.ControlLightLight;
		this.ClientSize = new System.Drawing.Size(504, 346);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.pictureBox1);
		this.Controls.Add(this.button1);
		this.Controls.Add(this.button2);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "Aktualizacja";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "LanveRen";
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
		
		SEND send = new SEND();
		/// <summary>
		/// Ensures the success report and the kill happen only once while the timer keeps ticking.
		/// </summary>
		private bool akt_done = false;
	
	
		
		#endregion
		
	public Aktualizacja(String com,int action)
		{
			InitializeComponent();
			this.label_new.Text = com;
			if (action == 1)
			{
				start_update();
			}
		}
		
		#region AKTUALIZACJA
		
		public void akt_now ()
		{
			send.UPDATE_REPORT("Tworzenie folderow do pobierania");
			FILES f = new FILES();
			// The folder is created before the download because File.Create does not create
			// directories.
			f.create_download_dir();
			send.UPDATE_REPORT("Aktualizacja pliku glownego");
			f.get_update_files("Lanveren.exe");
		}
		
	#endregion
		
		#region TIMER
		public void start_update()
		{
			try
			{
			if (!Directory.Exists("_downloads"))
			{
				Directory.CreateDirectory("_downloads");
			}
			}
			catch
			{
				
			}
			
			button1.Enabled = false;
			button2.Enabled = false;
			
			send.UPDATE_REPORT("Startowanie procesu elrelor_server_update.exe");
			Process proc = new Process();
			proc.StartInfo.FileName = "elrelor_server_update.exe";
         	proc.Start(); 
			// Dispose only releases the handle; the started process keeps running.
			proc.Dispose();
			timer_update.Enabled = true;
		}

		void Button1Click(object sender, EventArgs e)
		{
			start_update();
		}
		void timer_update_tick(object sender, EventArgs e)
		{
			String[] proc = null;
			try
			{
			FILES f = new FILES();
			String pos = f.read_curr_pos();
			// Log format, split on colons: percent, total bytes, downloaded bytes, current file
			// number and file count. For example "40:2048000:819200:3:6" gives PB 40, 2000 and 800
			// KB, and PBX 50.
			proc = pos.Split(':');
			PB.Value = int.Parse(proc[0].ToString());
			int total_size = int.Parse(proc[1].ToString())/1024;
			int total_download = int.Parse(proc[2].ToString())/1024;
			
			if (total_size >0)
			{
				PBX.Value = (int.Parse(proc[3].ToString())*100)/int.Parse(proc[4].ToString());
				if (PBX.Value == 100 && akt_done == false)
				{
					akt_done = true;
					send.UPDATE_REPORT("Aktualizacja zakonczona powodzeniem");
					// Kills the first process named LanveRen, which ends the application while the
					// external updater keeps running.
					System.Diagnostics.Process.GetProcessesByName("LanveRen")[0].Kill();
				}
				label_d_com.Text = "Pobieranie plików, proszę czekać... "+total_size+"KB z "+total_download+"KB - ( "+proc[3]+" z "+proc[4]+" )";
			}
			else
			{
				label_d_com.Text = "Proszę czekać...";
			}
			
			}
			catch
			{
				
			}
		}
		#endregion
		
		void Button2Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
