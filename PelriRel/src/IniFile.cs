/*
 * Reads and writes string settings through the Win32 private-profile calls, rebuilding the INI
 * path from the running executable on every call instead of caching it. Both methods are static
 * and share no state apart from the file itself.
 */
using System;
using System.Text;

namespace PelriRel
{
    /// <summary>
    /// Settings live in an INI file named after the executable with its extension replaced, so
    /// "C:\Tool\PelriRel.exe" reads and writes "C:\Tool\PelriRel.ini".
    /// </summary>
    class IniFile  
    {  
        [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileString")]
        private static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, uint nSize, string lpFileName);

        [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileString")]
        private static extern uint WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        /// <summary>
        /// Does nothing when section, key or value is null or empty, so this method can neither
        /// store an empty value nor remove a key; the write's result is not checked.
        /// </summary>
        public static void SetValue(string lpAppName, string lpKeyName, string lpString)
        {
            if (string.IsNullOrEmpty(lpAppName) || string.IsNullOrEmpty(lpKeyName) || string.IsNullOrEmpty(lpString))
            {
                return;
            }

            string sAppPath = System.Windows.Forms.Application.ExecutablePath;
            sAppPath = sAppPath.Substring(0, sAppPath.LastIndexOf('.')) + ".ini";
            WritePrivateProfileString(lpAppName, lpKeyName, lpString, sAppPath);
        }

        /// <summary>
        /// Returns lpDefault without reading the file when section or key is null or empty;
        /// otherwise the Win32 call fills a 1024-character buffer with the stored value or
        /// lpDefault, so longer values come back cut short.
        /// </summary>
        public static string GetValue(string lpAppName, string lpKeyName, string lpDefault)
        {
            if (string.IsNullOrEmpty(lpAppName) || string.IsNullOrEmpty(lpKeyName))
            {
                return lpDefault;
            }

            string sAppPath = System.Windows.Forms.Application.ExecutablePath;
            sAppPath = sAppPath.Substring(0, sAppPath.LastIndexOf('.')) + ".ini";
            StringBuilder sTemp = new StringBuilder(1024);
            GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, sTemp, 1024, sAppPath);
            return sTemp.ToString();
        }
    }
}
