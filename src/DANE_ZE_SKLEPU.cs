/*
 * Sets up one shared list view on the main form for several different tables and fills it with
 * rows. Each prepare method resets the row counter, switches the list to details view with grid
 * lines and full-row selection, clears columns and items, and then adds its own column set. The
 * add methods then append rows whose cells must match the columns in place. get_data fetches
 * records one at a time and shows download progress, and the two counter fields carry state
 * between calls.
 */
using System;
using System.Windows.Forms;

namespace LanveRen
{
	public class DANE_ZE_SKLEPU
	{
		/// <summary>
		/// Here the whole setup sits inside one try, so an exception at any step silently skips the
		/// steps after it. The other prepare methods let column errors reach the caller.
		/// </summary>
		public void prepare_list_for_akt_data()
		{
			try
			{
				this.LIST_ADD_X = 0;
				MainForm.TheMainForm.listView1.FullRowSelect = true;
				MainForm.TheMainForm.listView1.GridLines = true;
				MainForm.TheMainForm.listView1.View = System.Windows.Forms.View.Details;
				// Columns and items are both cleared so that no row from an earlier layout stays
				// under the new headers.
				MainForm.TheMainForm.listView1.Columns.Clear();
				try
				{
					MainForm.TheMainForm.listView1.Items.Clear();
				}
				catch
				{
				}
				MainForm.TheMainForm.listView1.Columns.Add("L.P.", 35, HorizontalAlignment.Center);
				MainForm.TheMainForm.listView1.Columns.Add("Nazwa produktu", 300, HorizontalAlignment.Left);
				MainForm.TheMainForm.listView1.Columns.Add("Status", 90, HorizontalAlignment.Left);
				MainForm.TheMainForm.listView1.Columns.Add("Godzina", 55, HorizontalAlignment.Left);
			}
			catch
			{
			}
		}

		public void prepare_list_main()
		{
			this.LIST_ADD_X = 0;
			MainForm.TheMainForm.listView1.FullRowSelect = true;
			MainForm.TheMainForm.listView1.GridLines = true;
			MainForm.TheMainForm.listView1.View = System.Windows.Forms.View.Details;
			MainForm.TheMainForm.listView1.Columns.Clear();
			try
			{
				MainForm.TheMainForm.listView1.Items.Clear();
			}
			catch
			{
			}
			// A width of 0 hides the number column but keeps it first, so the later cells still
			// line up with their headers.
			MainForm.TheMainForm.listView1.Columns.Add("L.P.", 0, HorizontalAlignment.Center);
			MainForm.TheMainForm.listView1.Columns.Add("Nazwa opcji", 130, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Opis", 210, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Wersja", 100, HorizontalAlignment.Left);
		}

		public void prepare_list_for_skaner()
		{
			this.LIST_ADD_X = 0;
			MainForm.TheMainForm.listView1.FullRowSelect = true;
			MainForm.TheMainForm.listView1.GridLines = true;
			MainForm.TheMainForm.listView1.View = System.Windows.Forms.View.Details;
			MainForm.TheMainForm.listView1.Columns.Clear();
			try
			{
				MainForm.TheMainForm.listView1.Items.Clear();
			}
			catch
			{
			}
			MainForm.TheMainForm.listView1.Columns.Add("L.P.", 35, HorizontalAlignment.Center);
			MainForm.TheMainForm.listView1.Columns.Add("Nazwa bazy", 100, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Kolumna", 100, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("ID rekordu", 190, HorizontalAlignment.Left);
		}

		public void prepare_list_for_tranerror()
		{
			this.LIST_ADD_X = 0;
			MainForm.TheMainForm.listView1.FullRowSelect = true;
			MainForm.TheMainForm.listView1.GridLines = true;
			MainForm.TheMainForm.listView1.View = System.Windows.Forms.View.Details;
			MainForm.TheMainForm.listView1.Columns.Clear();
			try
			{
				MainForm.TheMainForm.listView1.Items.Clear();
			}
			catch
			{
			}
			MainForm.TheMainForm.listView1.Columns.Add("L.P.", 35, HorizontalAlignment.Center);
			MainForm.TheMainForm.listView1.Columns.Add("Nazwa produktu", 150, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Zakupiona ilość", 90, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Ilość w subiekcie", 105, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Brakuje", 60, HorizontalAlignment.Left);
		}

		public void prepare_list_update()
		{
			this.LIST_ADD_X = 0;
			MainForm.TheMainForm.listView1.FullRowSelect = true;
			MainForm.TheMainForm.listView1.GridLines = true;
			MainForm.TheMainForm.listView1.View = System.Windows.Forms.View.Details;
			MainForm.TheMainForm.listView1.Columns.Clear();
			try
			{
				MainForm.TheMainForm.listView1.Items.Clear();
			}
			catch
			{
			}
			MainForm.TheMainForm.listView1.Columns.Add("L.P.", 35, HorizontalAlignment.Center);
			MainForm.TheMainForm.listView1.Columns.Add("Operacja", 80, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Nazwa produktu", 270, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("W kolejce", 70, HorizontalAlignment.Left);
		}

		public void prepare_list()
		{
			this.LIST_ADD_X = 0;
			MainForm.TheMainForm.listView1.FullRowSelect = true;
			MainForm.TheMainForm.listView1.GridLines = true;
			MainForm.TheMainForm.listView1.View = System.Windows.Forms.View.Details;
			MainForm.TheMainForm.listView1.Columns.Clear();
			try
			{
				MainForm.TheMainForm.listView1.Items.Clear();
			}
			catch
			{
			}
			MainForm.TheMainForm.listView1.Columns.Add("L.P.", 35, HorizontalAlignment.Center);
			MainForm.TheMainForm.listView1.Columns.Add("Nazwa produktu", 210, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Cena netto", 70, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Ilość", 50, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Zakupione przez", 111, HorizontalAlignment.Left);
		}

		/// <summary>
		/// This counts every item, including rows from LIST_ADD_update that do not advance
		/// LIST_ADD_X, so it can differ from the last row number shown.
		/// </summary>
		public int get_list_rows_num()
		{
			return MainForm.TheMainForm.listView1.Items.Count;
		}

		public void ListView_Clear()
		{
			try
			{
				// Only the rows are removed and the columns stay. Resetting the counter restarts
				// numbering at 1.
				this.LIST_ADD_X = 0;
				MainForm.TheMainForm.listView1.Items.Clear();
			}
			catch
			{
			}
		}

		public void LIST_ADD_update(string nazwa, string kolejka)
		{
			try
			{
				// The first cell is always "1" and LIST_ADD_X is left alone. The four cells fit
				// the four columns set by prepare_list_update.
				ListViewItem listViewItem = new ListViewItem("1", 0);
				listViewItem.SubItems.Add("Aktualizacja towaru");
				listViewItem.SubItems.Add(nazwa);
				listViewItem.SubItems.Add(kolejka);
				MainForm.TheMainForm.listView1.Items.AddRange(new ListViewItem[]
				{
					listViewItem
				});
			}
			catch
			{
			}
		}

		/// <summary>
		/// inx is split on '|' and its first three fields fill columns two to four. For example,
		/// "Mleko|3.50|2|x" gives the row 1, Mleko, 3.50, 2. If there are fewer than three fields,
		/// or inx is null, the exception is swallowed after the counter has already moved, so the
		/// next row number skips one.
		/// </summary>
		public void LIST_ADD(string inx)
		{
			try
			{
				this.LIST_ADD_X = checked(this.LIST_ADD_X + 1);
				string[] array = inx.Split(new char[]
				{
					'|'
				});
				ListViewItem value = new ListViewItem(this.LIST_ADD_X.ToString(), 0);
				value.SubItems.Add(array[0]);
				value.SubItems.Add(array[1]);
				value.SubItems.Add(array[2]);
				MainForm.TheMainForm.listView1.Items.AddRange(new ListViewItem[]
				{
					value
				});
			}
			catch
			{
			}
		}

		public void get_data(int what)
		{
			try
			{
				// Only the first call of a run, with the count at 0, rebuilds the columns. Later
				// calls append to the same list.
				if (this.get_data_count == 0)
				{
					this.prepare_list();
				}
				SEND sEND = new SEND();
				// The request carries the type and the index of the record wanted. For example,
				// what=2 and count 5 send "<send>2</send><limit>5</limit>".
				sEND.SEND_AND_LOAD("TRAN_DATA", string.Concat(new object[]
				{
					"<send>",
					what,
					"</send><limit>",
					this.get_data_count,
					"</limit>"
				}));
				CONVERT cONVERT = new CONVERT();
				string text = cONVERT.replacer_back(sEND.getResponse);
				// Only the first '#' segment is used. Its '|' fields 0–2 are shown, field 3 is the
				// buyer and field 5 is the total record count.
				string[] array = text.Split(new char[]
				{
					'#'
				});
				string[] array2 = array[0].Split(new char[]
				{
					'|'
				});
				// Integer division is used. With count 3 and total 8, 300/8 is 37, plus 1 gives
				// 38%. A total of 0 throws, and the catch resets the count.
				int value = checked(this.get_data_count * 100 / int.Parse(array2[5].ToString()) + 1);
				MainForm.TheMainForm.icon.display("Pobieranie:" + value.ToString() + "%");
				this.LIST_ADD(array[0].ToString());
				// The fourth field, the buyer, goes to the list's fifth column.
				MainForm.TheMainForm.listView1.Items[MainForm.TheMainForm.listView1.Items.Count - 1].SubItems.Add(array2[3]);
				this.get_data_count = checked(this.get_data_count + 1);
				// One request per record, and each step calls itself, so recursion depth grows
				// with the record count. get_data_count is reset to 0 when the total is reached,
				// and when a request fails partway, so the next call starts from zero.
				if (this.get_data_count != int.Parse(array2[5].ToString()))
				{
					this.get_data(what);
				}
				else
				{
					// Resetting the count makes the next get_data call rebuild the list and start
					// again from the first record.
					this.get_data_count = 0;
					MainForm.TheMainForm.icon.display("Pobieranie zakończone");
				}
			}
			catch
			{
				// Rows added before the failure stay in the list.
				this.get_data_count = 0;
			}
		}

		public void prepare_list_data()
		{
			this.LIST_ADD_X = 0;
			MainForm.TheMainForm.listView1.FullRowSelect = true;
			MainForm.TheMainForm.listView1.GridLines = true;
			MainForm.TheMainForm.listView1.View = System.Windows.Forms.View.Details;
			MainForm.TheMainForm.listView1.Columns.Clear();
			try
			{
				MainForm.TheMainForm.listView1.Items.Clear();
			}
			catch
			{
			}
			MainForm.TheMainForm.listView1.Columns.Add("L.P.", 0, HorizontalAlignment.Center);
			MainForm.TheMainForm.listView1.Columns.Add("Nazwa", 350, HorizontalAlignment.Left);
			MainForm.TheMainForm.listView1.Columns.Add("Wartość", 80, HorizontalAlignment.Left);
		}

		/// <summary>
		/// The running row number shown in the first column. Every prepare method and
		/// ListView_Clear reset it.
		/// </summary>
		private int LIST_ADD_X = 0;

		/// <summary>
		/// The index of the next record to request. A nonzero value set from outside skips
		/// prepare_list and starts at that index.
		/// </summary>
		public int get_data_count = 0;
	}
}
