using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using System.IO;
using System.Diagnostics;

namespace NeedfulThings
{
    /// <summary>
    /// This is a wrapper class around some static functions of the System.Environment and System.IO.class
    /// </summary>
    public static class SystemInfo
    {
        public static string DecimalPointSeperator
        {
            get
            {
                return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            }
        }
        /// <summary>
        /// The local (assemblies) directory path
        /// </summary>
        public static string CurrentDirectory
        {
            get
            {
                string _temp;

                try
                {
                    _temp = Path.GetDirectoryName(Assembly.GetCallingAssembly().GetName().CodeBase).Replace(@"file:\", "").Replace("file:", "");
                }
                catch
                {
                    _temp = Environment.CurrentDirectory.ToString();
                }

                return _temp;
            }
        }

        /// <summary>
        /// The file name of the executing assembly - example "MyProgram.exe"
        /// </summary>
        public static string FileName
        {
            get
            {
                string _temp;

                _temp = Assembly.GetCallingAssembly().FullName.ToString();

                int _position = _temp.IndexOf(", Version");

                return _temp.Remove(_position);
            }
        }

        /// <summary>
        /// Got the FileVersion and other file informations of the assembly that symbolling the start point of the whole Application!
        /// </summary>
        /// <returns></returns>
        public static FileVersionInfo GetFileInfoFromMainProgramm()
        {
            return FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().GetModules()[0].FullyQualifiedName);
        }

        public static string GetTimeFormat
        {
            get
            {
                return (System.Globalization.DateTimeFormatInfo.InvariantInfo.LongTimePattern + ".ffff");
            }
        }
        public static string GetDateFormat
        {
            get
            {
                return System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            }
        }
        public static string GetDateTimeFormat
        {
            get
            {
                return (GetDateFormat + " " + GetTimeFormat);
            }
        }
        /// <summary>
        /// This is a Nested Class only for retrieving several defined directory paths
        /// </summary>
        public static class DirectoryPath
        {
            ///<summary>
            /// Get the Desktop directory - example C:\Documents and Settings\[user]\Desktop
            /// </summary>
            public static string Desktop
            {
                get
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.Desktop).ToString();
                }
            }
            /// <summary>
            /// Allusers Application data path - C:\Documents and Settings\All Users\Application Data
            /// </summary>
            public static string CommonApplicationData
            {
                get
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).ToString();
                }
            }
            /// <summary>
            /// Activ user local Application data path - example (WIN XP) "C:\Documents and Settings\[user]\Local Settings\Application Data"
            /// </summary>
            public static string LocalApplicationData
            {
                get
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).ToString();
                }
            }
            /// <summary>
            /// Activ user Application data path - example (WIN XP) "C:\Documents and Settings\[user]\Application Data"
            /// </summary>
            public static string ApplicationData
            {
                get
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToString();
                }
            }
            /// <summary>
            /// Activ user Eigene Dateien data path - example (WIN XP) "C:\Documents and Settings\[user]\Eigene Dateien"
            /// </summary>
            public static string Personal
            {
                get
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToString();
                }
            }
            /// <summary>
            /// System32 path = example (WIN XP) "c:\Windows\system32"
            /// </summary>
            public static string System32
            {
                get
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.System).ToString();
                }
            }

            /// <summary>
            /// Got "Eigene Dateien" path - Same as Personal!
            /// </summary>
            public static string MyDocuments
            {
                get
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToString();
                }
            }
        }
    }

}
