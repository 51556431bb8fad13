/*
 * Main window and tray program that keeps a shop and the ERP in sync. START runs the start-up
 * steps in a fixed order. After that, every timer tick pushes queued product changes and customers
 * to the shop and then pulls shop orders into receipts or orders, whichever the ini setting
 * selects. The tray menu starts full product updates, service reports and the two-click ERP
 * comparison. show_baloon and act_proc can be called from other threads and marshal onto the UI
 * thread.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace LanveRen
{
	/// <summary>
	/// Główne okno: lista statusu, wskaźniki synchronizacji, menu w zasobniku i zegar synchronizacji.
	/// </summary>
	public class MainForm : Form
	{
		public static MainForm TheMainForm = null;
		public static string UPDATER_VERSION = "1.36";
		public static string update_error_reason = "";
		public static string update_prod_additional_data = "";

		public ListView listView1;
		public TextBox textBox1;
		public Label live_update_on;
		public Label live_update_off;
		public Timer timer;
		private ProgressBar progressBar1;
		private Label label_proc;

		public DANE_ZE_SKLEPU dane = new DANE_ZE_SKLEPU();
		public ICON icon = null;

		public string baloon_flag = null;
		public bool ESCAPE_CLICKED = false;
		public bool podlaczono_do_sklepu = false;
		public string subiekt_wersja = null;
		public bool tryb_LOGUJ_ZDARZENIA = false;
		public bool tryb_INSERT_USER = false;
		public string wersja_aplikacji = UPDATER_VERSION;

		public string INI_wersja_subiekta = null;
		public string INI_subiekt_baza = null;
		public string INI_subiekt_magazyn_nazwa = null;
		/// <summary>
		/// "PA" until READ_SETUP runs; it selects receipts (PARAGON) over orders (ZAMOWIENIE) in
		/// take_orders and the menus.
		/// </summary>
		private string INI_rodzaj_dokumentu = "PA";

		// jeden przebieg synchronizacji naraz (UPDATE pompuje komunikaty)
		private bool sync_running = false;
		// zamowienia juz pobrane do subiekta w tym uruchomieniu
		private ArrayList orders_taken = new ArrayList();
		// ostatnio zrealizowany dokument i zestawienia serwisowe
		private PARAGON last_paragon = null;
		private ZAMOWIENIE last_zamowienie = null;
		private PARAGON zestawienie_paragon = null;
		private ZAMOWIENIE zestawienie_zamowienie = null;
		private UPDATE_TOWAR akt_towary = null;

		public MainForm()
		{
			// Set before the controls are built, so other classes can reach the form through
			// TheMainForm as soon as it exists.
			TheMainForm = this;
			InitializeComponent();
		}

		void InitializeComponent()
		{
			this.listView1 = new ListView();
			this.textBox1 = new TextBox();
			this.live_update_on = new Label();
			this.live_update_off = new Label();
			this.progressBar1 = new ProgressBar();
			this.label_proc = new Label();
			this.timer = new Timer();

			this.listView1.Location = new Point(4, 4);
			this.listView1.Size = new Size(472, 250);
			this.listView1.Name = "listView1";

			this.textBox1.Location = new Point(4, 260);
			this.textBox1.Size = new Size(300, 20);
			this.textBox1.Name = "textBox1";

			this.live_update_on.Location = new Point(310, 262);
			this.live_update_on.Size = new Size(166, 18);
			this.live_update_on.ForeColor = Color.Green;
			this.live_update_on.Text = "Synchronizacja włączona";

			this.live_update_off.Location = new Point(310, 262);
			this.live_update_off.Size = new Size(166, 18);
			this.live_update_off.ForeColor = Color.Red;
			this.live_update_off.Text = "Synchronizacja wyłączona";
			this.live_update_off.Visible = false;

			this.progressBar1.Location = new Point(4, 286);
			this.progressBar1.Size = new Size(472, 10);

			this.label_proc.Location = new Point(4, 300);
			this.label_proc.Size = new Size(472, 16);

			this.timer.Interval = 10000;
			this.timer.Tick += new EventHandler(this.timer_tick);

			this.ContextMenu = new ContextMenu(new MenuItem[] {
				new MenuItem("Pokaż okno", delegate { this.Show(); }),
				new MenuItem("Włącz synchronizację", delegate { new PROCESS().ON(); }),
				new MenuItem("Wyłącz synchronizację", delegate { new PROCESS().OFF(); }),
				new MenuItem("Aktualizuj wszystkie towary", new EventHandler(this.menu_akt_all)),
				new MenuItem("Lista transakcji", new EventHandler(this.menu_transakcje)),
				new MenuItem("Skaner bazy (szukaj wartości z pola tekstowego)", new EventHandler(this.menu_skaner)),
				new MenuItem("Zestawienie Subiekta (przed i po dokumencie)", new EventHandler(this.menu_subiekt_zestawienie)),
				new MenuItem("Zestawienie serwisowe ostatniego dokumentu", new EventHandler(this.menu_serwis_zestawienie)),
				new MenuItem("Aktualizuj program", delegate { new VERSION().update_now(); }),
				new MenuItem("Wyślij raport błędów", delegate { new LOG().report(); }),
				new MenuItem("-"),
				new MenuItem("Zakończ", delegate { this.Close(); })
			});

			this.ClientSize = new Size(480, 320);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.live_update_on);
			this.Controls.Add(this.live_update_off);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label_proc);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.Text = "LanveRen";
			this.KeyDown += new KeyEventHandler(this.MainForm_KeyDown);
			this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
		}

		#region Start

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			MainForm form = new MainForm();
			// When START returns false, the message loop never starts and the form is only
			// disposed.
			if (form.START())
			{
				Application.Run(form);
			}
			else
			{
				form.Dispose();
			}
		}

		/// <summary>Kolejne kroki startu programu; false gdy program ma się zakończyć.</summary>
		public bool START()
		{
			MAIN_DATA main = new MAIN_DATA();
			main.create_ini();
			// A missing shop url only warns; start-up goes on.
			if (main.check_ini() == 0)
			{
				MessageBox.Show("Nie ustawiono adresu sklepu (url) w pliku lanveren.ini", "LanveRen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			PROCESS process = new PROCESS();
			// A second running copy ends start-up before the splash, tray icon or database
			// triggers.
			if (process.check("lanveren"))
			{
				MessageBox.Show("Program LanveRen jest już uruchomiony", "LanveRen", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}
			about splash = new about(0);
			splash.ShowDialog();

			RELOAD_ALL reload = new RELOAD_ALL();
			reload.RELOAD();

			// The icon has to exist before the connection check, because show_baloon does nothing
			// while icon is null.
			icon = new ICON();
			icon.START_ICON();

			CONNECTION_CHECK connection = new CONNECTION_CHECK();
			if (connection.check() == false)
			{
				baloon_flag = "error";
				show_baloon("", "Brak połączenia z bazą danych Subiekta GT\nSprawdź ustawienia serwera w pliku lanveren.ini");
			}

			// The triggers fill ElreLor_IDs, which update_products drains on each tick.
			DBASE dbase = new DBASE();
			dbase.CREATE_TRIGGER_TWTOWAR();
			dbase.CREATE_TRIGGER_DOKPOZYCJA();

			process.start_bot();

			ELRELOR_RAPORT raport = new ELRELOR_RAPORT();
			raport.send("start");

			VERSION version = new VERSION();
			version.check();

			// Only the exact text "False" turns sync off; an empty or missing value, or "false",
			// turns it on.
			if (main.load_inistring("setup", "live_update") == "False")
			{
				process.OFF();
			}
			else
			{
				process.ON();
			}
			return true;
		}

		/// <summary>Odczyt ustawień okna głównego z pliku ini.</summary>
		public void READ_SETUP()
		{
			MAIN_DATA main = new MAIN_DATA();
			INI_wersja_subiekta = main.load_inistring("setup", "wersja_subiekta");
			INI_subiekt_baza = main.load_inistring("setup", "subiekt_baza");
			INI_subiekt_magazyn_nazwa = main.load_inistring("setup", "subiekt_magazyn_nazwa");
			INI_rodzaj_dokumentu = main.load_inistring("setup", "rodzaj_dokumentu");
			// An empty setting falls back to receipts.
			if (INI_rodzaj_dokumentu == "")
			{
				INI_rodzaj_dokumentu = "PA";
			}
			// bool.Parse throws on an empty or unrecognised value, so a missing key means false.
			try
			{
				tryb_LOGUJ_ZDARZENIA = bool.Parse(main.load_inistring("setup", "tryb_loguj_zdarzenia"));
			}
			catch
			{
				tryb_LOGUJ_ZDARZENIA = false;
			}
			try
			{
				tryb_INSERT_USER = bool.Parse(main.load_inistring("setup", "tryb_insert_user"));
			}
			catch
			{
				tryb_INSERT_USER = false;
			}
		}

		void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Stopped first, so no tick can start while shutdown reports, stops the bot and
			// removes the icon.
			timer.Enabled = false;
			ELRELOR_RAPORT raport = new ELRELOR_RAPORT();
			raport.send("stop");
			PROCESS process = new PROCESS();
			process.stop_bot();
			if (icon != null)
			{
				icon.kill_icon();
			}
		}

		void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview lets Escape reach the form whichever control has focus; the key only sets
			// the flag.
			if (e.KeyCode == Keys.Escape)
			{
				ESCAPE_CLICKED = true;
			}
		}

		#endregion

		#region Komunikaty

		public void start_timer()
		{
			timer.Enabled = true;
		}

		/// <summary>Dymek w zasobniku; wołany także z wątku aktualizacji towaru.</summary>
		public void show_baloon(string flag, string text)
		{
			// BeginInvoke queues the call on the UI thread and returns without waiting.
			if (InvokeRequired)
			{
				BeginInvoke(new Action<string, string>(show_baloon), flag, text);
				return;
			}
			if (icon == null)
			{
				return;
			}
			// flag must not be null; "" and "user_upd" show the text unchanged.
			if (flag.StartsWith("akt"))
			{
				text = "Aktualizacja towarów" + text;
			}
			icon.display(text);
		}

		/// <summary>Postęp kroku aktualizacji towaru; wołany z wątku aktualizacji.</summary>
		public void act_proc(int proc, string text)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<int, string>(act_proc), proc, text);
				return;
			}
			// ProgressBar rejects values outside 0..100, so the value is clamped: 130 shows 100,
			// and -5 shows 0.
			progressBar1.Value = Math.Max(0, Math.Min(100, proc));
			label_proc.Text = text;
		}

		#endregion

		#region Synchronizacja

		internal void timer_tick(object sender, EventArgs e)
		{
			// A tick that arrives while a pass is still running is dropped rather than nested.
			if (sync_running)
			{
				return;
			}
			sync_running = true;
			try
			{
				// The order is fixed: products, then customers, then the shop's data, and finally
				// orders taken from that data.
				update_products();

				USER user = new USER();
				user.Export();

				SHOP_DATA shop = new SHOP_DATA();
				shop.get_data();
				shop.print_to_form();
				take_orders(shop);
			}
			catch (Exception ex)
			{
				LOG log = new LOG();
				log.save_error_log(ex.ToString());
			}
			finally
			{
				sync_running = false;
			}
		}

		/// <summary>Towary z kolejki ElreLor_IDs, którą wypełniają triggery, trafiają do sklepu.</summary>
		void update_products()
		{
			UPDATE_TOWAR towar = new UPDATE_TOWAR();
			DBASE dbase = new DBASE();
			dbase.SA("ElreLor_IDs", "executed=0" + towar.UpdAdditionalQuery());
			ArrayList ids = new ArrayList();
			// An item queued several times is sent once.
			for (int i = 0; i < dbase.GET_ROWS_COUNT(); i++)
			{
				int itemId = int.Parse(dbase.dax().Tables["ElreLor_IDs"].Rows[i]["itemId"].ToString());
				if (!ids.Contains(itemId))
				{
					ids.Add(itemId);
				}
			}
			if (ids.Count > 0)
			{
				dane.prepare_list_update();
			}
			for (int i = 0; i < ids.Count; i++)
			{
				int itemId = (int)ids[i];
				towar.clear_update_error();
				// The second column counts the items still waiting: with 3 ids it shows "2", "1",
				// "0".
				dane.LIST_ADD_update(towar.get_update_name(itemId), (ids.Count - i - 1).ToString());
				towar.UPDATE(itemId);
			}
		}

		/// <summary>
		/// Zamówienia ze sklepu do subiekta. Odpowiedź get_order_rand: bloki pozycji, a po nich
		/// nagłówek rand|klient sklepu|kontrahent subiekta|inny odbiorca|numer|zamówiony dokument|uwagi.
		/// </summary>
		void take_orders(SHOP_DATA shop)
		{
			foreach (string inh in shop.return_pa())
			{
				string[] f = inh.Split('|');
				// The header is always the last seven fields, however many position fields come
				// first. With 12 fields, h=5: rand is f[5] and the notes are f[11].
				int h = f.Length - 7;
				string rand = f[h];
				// Empty or already-taken rands are skipped, so an order is taken at most once per
				// run.
				if (rand == "" || orders_taken.Contains(rand))
				{
					continue;
				}
				// The rand is recorded before processing, so an order that fails is not retried
				// until restart.
				orders_taken.Add(rand);
				// A non-numeric id throws. The exception leaves take_orders and skips the
				// remaining orders and clear_pa, and timer_tick logs it.
				int shop_user = int.Parse(f[h + 1]);
				int subiekt_user = int.Parse(f[h + 2]);
				int inny_odbiorca = int.Parse(f[h + 3]);
				if (INI_rodzaj_dokumentu == "PA")
				{
					PARAGON pa = new PARAGON();
					pa.transaction_rand = rand;
					// Set to 1 when the order names an ERP contractor, and 0 otherwise.
					pa.typ_dokumentu = subiekt_user > 0 ? 1 : 0;
					pa.userId_from_subiekt = subiekt_user;
					pa.paragon_inny_odbiorca = inny_odbiorca > 0;
					pa.paragon_inny_odbiorca_id = inny_odbiorca;
					pa.userId = shop_user;
					// The receipt is issued only when PA_CHECK gives 0; orders have no such check.
					if (pa.PA_CHECK(inh) == 0)
					{
						pa.PA(inh);
						last_paragon = pa;
					}
				}
				else
				{
					ZAMOWIENIE za = new ZAMOWIENIE();
					za.transaction_rand = rand;
					za.transaction_nr = f[h + 4];
					za.zamowiony_dokument = f[h + 5];
					za.zamowienie_uwagi = f[h + 6];
					za.userId_from_subiekt = subiekt_user;
					za.zamowienie_inny_odbiorca = inny_odbiorca > 0;
					za.zamowienie_inny_odbiorca_id = inny_odbiorca;
					za.userId = shop_user;
					za.ZA(inh);
					last_zamowienie = za;
				}
			}
			// Empties the shop data's order list once every header has been handled.
			shop.clear_pa();
		}

		#endregion

		#region Menu

		internal void menu_akt_all(object sender, EventArgs e)
		{
			akt_towary = new UPDATE_TOWAR();
			akt_towary.cecha();
			akt_towary.opis_cen();
			akt_towary.storage();
			akt_towary.Country();
			akt_towary.prepare_data_state();
			dane.prepare_list_for_akt_data();
			akt_towary.akt_line();
		}

		internal void menu_transakcje(object sender, EventArgs e)
		{
			dane.get_data_count = 0;
			// Asks for 0 in receipt mode and 1 in order mode.
			dane.get_data(INI_rodzaj_dokumentu == "PA" ? 0 : 1);
		}

		internal void menu_skaner(object sender, EventArgs e)
		{
			SKANER skaner = new SKANER();
			skaner.szukane = textBox1.Text;
			skaner.skan_schema();
			skaner.read_table();
		}

		/// <summary>Pierwsze wywołanie liczy wiersze przed dokumentem, drugie zapisuje różnicę.</summary>
		internal void menu_subiekt_zestawienie(object sender, EventArgs e)
		{
			if (INI_rodzaj_dokumentu == "PA")
			{
				if (zestawienie_paragon == null)
				{
					zestawienie_paragon = new PARAGON();
				}
				// The step is read before the call, so this click can tell whether it completes
				// the pair.
				bool drugie = zestawienie_paragon.zestawienie_step > 0;
				zestawienie_paragon.SUBIEKT_ZESTAWIENIE();
				if (drugie)
				{
					// After the second click the object is dropped, so the next click starts a new
					// count.
					zestawienie_paragon = null;
				}
			}
			else
			{
				if (zestawienie_zamowienie == null)
				{
					zestawienie_zamowienie = new ZAMOWIENIE();
				}
				bool drugie = zestawienie_zamowienie.zestawienie_step > 0;
				zestawienie_zamowienie.SUBIEKT_ZESTAWIENIE();
				if (drugie)
				{
					zestawienie_zamowienie = null;
				}
			}
		}

		internal void menu_serwis_zestawienie(object sender, EventArgs e)
		{
			if (INI_rodzaj_dokumentu == "PA")
			{
				// Does nothing until a document of the current kind has been taken in this run.
				if (last_paragon != null)
				{
					last_paragon.SERWIS_ZESTAWIENIE();
				}
			}
			else
			{
				if (last_zamowienie != null)
				{
					last_zamowienie.SERWIS_ZESTAWIENIE();
				}
			}
		}

		#endregion
	}
}
