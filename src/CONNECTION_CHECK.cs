/*
 * Probes the database by selecting mag_Id from sl_Magazyn and returns false when GET_ROWS_COUNT
 * reports zero.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LanveRen
{
	public class CONNECTION_CHECK
	{
		public bool check ()
		{
			DBASE d = new DBASE();
			d.SO("mag_Id","sl_Magazyn","mag_Id>0");
			if (d.GET_ROWS_COUNT() == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}
