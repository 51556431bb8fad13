/*
 * Reads values from lanveren.ini in the system folder and reversibly encodes text as numbers. code
 * shifts each character code up by 33 and writes it in decimal followed by 'A'; decode splits on
 * 'A' and shifts back.
 */
namespace crypting
{
	using System;
	using Ini;

    class crypt_data
    {
        string folderini = Environment.GetFolderPath(Environment.SpecialFolder.System);

        string load_inistring(string section, string what)
        {
            IniFile ini = new IniFile(folderini + "\\lanveren.ini");
            return ini.IniReadValue(section, what);
        }

        public static string code(string s)
        {
            string okres = "";
            string s_wyn = s;
            foreach (char c in s_wyn)
            {
                char c_okres = Convert.ToChar(c);
                int i_okres = Convert.ToInt32(c_okres) + 33;
                okres += Convert.ToString(i_okres) + "|";
            }
            return okres.Replace("|", "A").ToString();
        }

        public static string decode(string s)
        {
            s = s.Replace("A", "|");
            string[] s_sps;
            string decode_string;
            string wyn = "";
            int x, s_okres = 0;
            char[] znak = new char[] { '|' };
            s_sps = s.Split(znak);
            decode_string = null;
            wyn = null;
            // Stops before the last element, the empty piece after the trailing separator; for
            // example "130A" decodes to "a" (130 - 33 = 97). Empty input returns null.
            for (x = 0; x < s_sps.Length - 1; x++)
            {
                s_okres = int.Parse(s_sps[x]) - 33;
                decode_string = Convert.ToChar(s_okres).ToString();
                wyn += decode_string;
            }
            return wyn;
        }
    }
}
