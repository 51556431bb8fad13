/*
 * Produces a readable Windows name for the running system, stores it in a field and returns it. On
 * NT-family systems it asks WMI for the operating system name, and if that query throws it maps
 * the version numbers to a fixed name. Other platforms get the runtime's version string.
 */
namespace LanveRen
{
	using System;
	using System.Management;

    public class WINDOWS_DATA
    {
        /// <summary>
        /// Holds the last result across calls on the same instance, so an unmatched version in the
        /// fallback returns the earlier value or null.
        /// </summary>
        private string INI_PLATFORM = null;

        public string platform()
        {
            OperatingSystem os = Environment.OSVersion;

            if (os.Platform == PlatformID.Win32NT)
            {
                try
                {
                    string query = "Select Name from Win32_OperatingSystem";
                    string s_INI_PLATFORM = null;
                    string[] strNazwa;
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                    using (ManagementObjectCollection found = searcher.Get())
                    foreach (ManagementObject winOs in found)
                    {
                        // If the search yields several objects, only the last Name is kept.
                        s_INI_PLATFORM = winOs["Name"] as String;
                    }
                    try
                    {
                        // Keeps the text before the first '|'; a null name throws here, is
                        // swallowed, and null is stored.
                        strNazwa = s_INI_PLATFORM.Split('|');
                        s_INI_PLATFORM = strNazwa[0];
                    }
                    catch { }
                    INI_PLATFORM = s_INI_PLATFORM;
                            
                }
                catch
                    {

                        // Fallback table: for example major 5, minor 1 gives "Windows XP"; every
                        // major 6 version is reported as Vista, and majors outside 3 to 6 set
                        // nothing.
                        switch (os.Version.Major)
                        {
                            case 3:
                                INI_PLATFORM = "Windows NT 3.51";
                                break;
                            case 4:
                                INI_PLATFORM = "Windows NT 4.0";
                                break;
                            case 5:
                                switch (os.Version.Minor)
                                {
                                    case 0:
                                        INI_PLATFORM = "Windows 2000";
                                        break;
                                    case 1:
                                        INI_PLATFORM = "Windows XP";
                                        break;
                                    case 2:
                                        INI_PLATFORM = "Windows 2003";
                                        break;
                                }
                                break;
                            case 6:
                                INI_PLATFORM = "Windows Vista";
                                break;

                        }
                    }
            }
            else
            {
                INI_PLATFORM = os.VersionString;
            }

            return INI_PLATFORM;
        }



    }
}
