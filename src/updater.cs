/*
 * Holds a setup reader and string helpers. READ_SETUP writes the setup value wersja_subiekta into
 * the main form's shared instance, so that form must exist first; CONVERT offers Base64 encoding
 * and small entity replacements.
 */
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

    public class CONVERT
    {
        public string base64Encode(string data)
        {
            try
            {
                byte[] encData_byte = new byte[data.Length];
                // Encodes as UTF-8 before Base64, so "ab" becomes "YWI="; any failure, including
                // null input, is rethrown with the message prefixed.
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
            // Turns a plus sign into its numeric character reference &#43;.
            return dfx.Replace("+", "&#43;");
        }
    }
}
