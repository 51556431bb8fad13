/*
 * Runs the sync against the shop panel. The first tick must mark the form connected and send
 * exactly one more SHOP_DATA command. Reading the panel with a different updater version must
 * dispose the main window.
 */
using System;
using System.Linq;
using Xunit;

namespace LanveRen.Tests
{
	/// <summary>The sync tick against the shop panel stand-in.</summary>
	public class ShopTests
	{
		[Fact]
		public void FirstTickReachesTheShop()
		{
			MainForm form = Program.Window();
			int before = Program.ShopState()["commands"].Count(c => (string)c == "SHOP_DATA");

			form.timer_tick(null, EventArgs.Empty);

			Assert.True(form.podlaczono_do_sklepu);
			Assert.Equal(before + 1, Program.ShopState()["commands"].Count(c => (string)c == "SHOP_DATA"));
		}

		[Fact]
		public void PanelOfAnotherVersionClosesTheProgram()
		{
			MainForm form = Program.Window();
			form.Show();
			string version = MainForm.UPDATER_VERSION;
			try
			{
				// The static version is changed so that it differs from the panel's, and it is
				// restored in finally for later tests.
				MainForm.UPDATER_VERSION = "0.1";
				SHOP_DATA shop = new SHOP_DATA();
				shop.get_data();
				shop.print_to_form();
			}
			finally
			{
				MainForm.UPDATER_VERSION = version;
			}
			Assert.True(form.IsDisposed);
		}
	}
}
