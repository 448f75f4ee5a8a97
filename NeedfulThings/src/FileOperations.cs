using System.Diagnostics;
using System.IO;


namespace NeedfulThings
{
    public static class FileOperations
    {
        /// <summary>
        /// This is Static library wrapper of FileVersionInfo.GetVersionInfo
        /// </summary>
        /// <param name="param_str_FileName">Full Filename with path e.g. "D:\\MyFilesPath\\myProgram.exe"</param>
        /// <returns>If the given File does not exist or any error occured it returns a NULL other birt returns a complete FileVersionInfo class object</returns>
        public static FileVersionInfo GetFileVersion(string param_str_FileName)
        {
            if (File.Exists(param_str_FileName))
            {
                try
                {
                    return FileVersionInfo.GetVersionInfo(param_str_FileName);
                }
                catch
                {
                    // Do nothing - return null at the end.
                }
            }
            return null;
        }
    }
}
