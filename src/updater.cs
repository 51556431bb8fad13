namespace LanveRen
{
	using System;

    public class SUBIEKT_WERSJA
    {
        public string s_wersja = null;
        public void READ_SETUP()
        {
            MAIN_DATA DATASK = new MAIN_DATA();
            MainForm.TheMainForm.subiekt_wersja = DATASK.load_inistring("setup", "wersja_subiekta");
        }
    }

    public class CRYPTING
    {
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
            for (x = 0; x < s_sps.Length - 1; x++)
            {
                s_okres = int.Parse(s_sps[x]) - 33;
                decode_string = Convert.ToChar(s_okres).ToString();
                wyn += decode_string;
            }
            return wyn;
        }
    }

    public class CONVERT
    {
        public string base64Encode(string data)
        {
            try
            {
                byte[] encData_byte = new byte[data.Length];
                encData_byte = System.Text.Encoding.UTF8.GetBytes(data);
                string encodedData = Convert.ToBase64String(encData_byte);
                return encodedData;
            }
            catch (Exception ex)
            {
                throw new Exception("Error in base64Encode" + ex.Message);
            }
        }

        public string replacer_back(string dfx)
        {
            return dfx;
        }

        public string replacer(string dfx)
        {
            return dfx;
        }

        public string SpecialReplace(string dfx)   // Specjalne znaki, ktore trzeba wyczyscic 
        {
            return dfx.Replace("&quot;", "\"");
        }

        public string rpl(string dfx)
        {
            return dfx.Replace("+", "&#43;");
        }
    }
}
