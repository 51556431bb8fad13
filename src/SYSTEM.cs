/*
 * Reads one ini setting through MAIN_DATA.load_inistring.
 */
namespace LanveRen
{
	public class SYSTEM
	{
		public static string LoadIni(string section, string what)
		{
			MAIN_DATA MAIN_DATA = new MAIN_DATA();
			return MAIN_DATA.load_inistring(section, what);
		}
	}
}
