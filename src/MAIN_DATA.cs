/*
 * Reads and writes settings in an INI file named from ini_name in the Windows system folder; each
 * call opens its own IniFile on that path, and save writes only to the setup section.
 */
using System;
using Ini;

namespace LanveRen
{
	internal class MAIN_DATA
	{
		
		private string ini_name = "lanveren";

		/// <summary>
		/// Returns 0 when setup/url reads as an empty string, else 1.
		/// </summary>
		public int check_ini()
		{
			string file_version = null;

			file_version = this.load_inistring("setup","url");
			if(file_version == "")
				return 0;
			else
				return 1;
		}

		public string load_inistring(string section, string what)
		{
			string all = null;
			IniFile ini = new IniFile(Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\" + ini_name + ".ini");
			all = ini.IniReadValue(section, what);
			return all;
		}

		public int load_ini(string section, string what)
		{
			string all = null;
			IniFile ini = new IniFile(Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\" + ini_name + ".ini");
			all = ini.IniReadValue(section, what);
			int ret = 0;
			// Text that fails TryParse, such as "abc", leaves ret at 0.
			Int32.TryParse(all, out ret);
            return ret;
		}

		public void save(string what, string val)
		{

			IniFile ini = new IniFile(Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\" + ini_name + ".ini");
			ini.IniWriteValue("setup", what, val);

		}

		public void create_ini()
		{
			if(this.load_inistring("setup","tytul_zamowienia_bool")=="") this.save("tytul_zamowienia_bool","True");
		}
	}
}
