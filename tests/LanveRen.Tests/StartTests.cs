using System.Windows.Forms;
using Xunit;

namespace LanveRen.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowShowsTheSettingsOfTheIni()
		{
			MainForm form = Program.Window("wersja_subiekta", "1.30", "subiekt_baza", "FIRMA", "subiekt_magazyn_nazwa", "Magazyn testowy");

			ListView.ListViewItemCollection rows = form.listView1.Items;
			Assert.Equal(4, rows.Count);
			Assert.Equal(MainForm.UPDATER_VERSION, rows[0].SubItems[3].Text);
			Assert.Equal("1.30", rows[1].SubItems[3].Text);
			Assert.Equal("FIRMA", rows[2].SubItems[3].Text);
			Assert.Equal("Magazyn testowy", rows[3].SubItems[3].Text);
			Assert.Equal("1.30", form.subiekt_wersja);
		}
	}
}
