using Xunit;

namespace LanveRen.Tests
{
	/// <summary>The ERP database through the SQL Server stand-in.</summary>
	public class DatabaseTests
	{
		[Fact]
		public void ConnectionCheckPassesOnlyWhenTheDatabaseAnswers()
		{
			Program.Window();
			Assert.True(new CONNECTION_CHECK().check());

			// With the server set to port 1434 the check must fail.
			Program.Window("subiekt_server", "127.0.0.1,1434");
			Assert.False(new CONNECTION_CHECK().check());
		}

		[Fact]
		public void StartInstallsTheTriggersThatQueueChangedProducts()
		{
			Program.Window();
			DBASE dbase = new DBASE();
			dbase.CREATE_TRIGGER_TWTOWAR();
			dbase.CREATE_TRIGGER_DOKPOZYCJA();
			// Two calls must leave three ElreLor triggers.
			Assert.Equal(3, dbase.NUM("sysobjects where type='TR' and name like 'ElreLor%'"));

			dbase.delete("ElreLor_IDs", "itemId=3");
			dbase.update("tw__Towar", "tw_Uwagi='zmiana'", "tw_Id=3");
			Assert.Equal("LAM-003", dbase.SO("Symbol", "ElreLor_IDs", "itemId=3 and executed=0"));

			dbase.delete("ElreLor_IDs", "itemId=3");
			// An update touching only st_StanRez queues nothing, while one touching st_Stan queues
			// the product.
			dbase.update("tw_Stan", "st_StanRez=st_StanRez", "st_TowId=3 and st_MagId=2");
			Assert.Equal(0, dbase.NUM("ElreLor_IDs where itemId=3"));
			dbase.update("tw_Stan", "st_Stan=st_Stan", "st_TowId=3 and st_MagId=2");
			Assert.Equal(1, dbase.NUM("ElreLor_IDs where itemId=3"));
			dbase.delete("ElreLor_IDs", "itemId=3");

			// removing them goes on past one that is already gone
			dbase.EXECUTE_UPDATE("DROP TRIGGER ElreLor_TwTowar_Update", "tw__Towar");
			dbase.REMOVE_TRIGGER();
			Assert.Equal(0, dbase.NUM("sysobjects where type='TR' and name like 'ElreLor%'"));
			// Restored so that later tests still get changed products queued.
			dbase.CREATE_TRIGGER_TWTOWAR();
			dbase.CREATE_TRIGGER_DOKPOZYCJA();
		}
	}
}
