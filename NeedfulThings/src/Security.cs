using System;
using System.Security.Cryptography;
using System.Text;

namespace NeedfulThings
{
    public static class Security
    {
        /// <summary>
        /// MD5-Summe eines Textes (UTF-8) als Hex-String, für die Hashcodes der Module und Aufzeichnungen
        /// </summary>
        public static String CalculateMD5Sum(String param_str_Text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(param_str_Text))).Replace("-", "");
            }
        }
    }
}
