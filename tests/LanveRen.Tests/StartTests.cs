/*
 * Checks start-up: the main window lists the updater version plus the INI's version, base and
 * warehouse, and the helper is started only once.
 */
using System.Diagnostics;
using System.IO;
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

			// an INI without the numeric keys of later versions still starts
			form = Program.Window("play_sound", "", "KASA", "", "option_step1", "");
			Assert.Equal(4, form.listView1.Items.Count);
		}

		[Fact]
		public void HelperAlreadyRunningIsNotStartedAgain()
		{
			Program.Prepare();
			// A copy of /bin/sleep named qu_monitor runs for 60 seconds, so start_bot finds the
			// helper already running. Both calls must leave a single process.
			string helper = Path.Combine(Path.GetTempPath(), "qu_monitor");
			File.Copy("/bin/sleep", helper, true);
			Process running = Process.Start(new ProcessStartInfo(helper, "60") { UseShellExecute = false });
			try
			{
				PROCESS process = new PROCESS();
				process.start_bot();
				process.start_bot();
				Assert.Single(Process.GetProcessesByName("qu_monitor"));
			}
			finally
			{
				new PROCESS().stop_bot();
			}
			// stop_bot must also end the process this test started, within five seconds.
			Assert.True(running.WaitForExit(5000));
		}
	}
}
