/*
 * Reports version information for the program and its libraries. GetSystemFileInformation builds a
 * list of text lines: first the executable in the application base directory, then each name in
 * NeededDLLs.ProgrammDLLs that exists there, then EASYB32E.dll from the Windows system32 folder if
 * it is present. AreDLLsOutdated checks only that system32 library and returns descriptions of
 * problems, where an empty array means it found none. Absent libraries are skipped or reported as
 * text, not thrown.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace EASYBUSFunctions
{
    /// <summary>
    /// System functions an constants
    /// </summary>
    public static class ComputerSytem
    {
        /// <summary>
        /// Needed DLL´s program
        /// </summary>
        #region Needed DLLs
        public static class NeededDLLs
        {
            /// <summary>
            /// Names looked up in the application base directory; their order here is the order of
            /// their lines in GetSystemFileInformation's result.
            /// </summary>
            public static String[] ProgrammDLLs=
            {
                "Display.dll",
                "DragAndDropHelper.dll",
                "EASYBUSFunctions.dll",
                "EASYBUSCommands.dll",
                "EasyBusElemente.dll",
                "EASYBUSModule.dll",
                "XML_Helper.dll"
            };
            /// <summary>
            /// Bounds the loop in GetSystemFileInformation and follows the array length, so adding
            /// a name to ProgrammDLLs needs no other change.
            /// </summary>
            public static Int16 NumberOfProgramDLLFiles
            {
                get { return ((Int16)ProgrammDLLs.Length); }
            }
        }
        #endregion

        /// <summary>
        /// Get FileVersion info.
        /// The first file must be the program!
        /// FileVersions get read in this function
        /// </summary>
        #region GetSystemFileInformation
        public static String[] GetSystemFileInformation(String param_str_FileName)
        {
            // Trimming and then appending a backslash leaves exactly one separator, whether or not
            // BaseDirectory already ends with one.
            String str_Directory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\') + "\\";
            String str_ProgramFileName = param_str_FileName + ".exe";
            String[] str_VersionInformation = new String[1];

            // Entry 0 is the executable, named from the caller's argument plus ".exe", with the
            // product version fields; it ends with two line breaks to set it apart from the
            // library lines.
            FileVersionInfo pfvin_File = FileVersionInfo.GetVersionInfo(str_Directory + str_ProgramFileName);
            str_VersionInformation[0] = param_str_FileName + "\t" + "Version: " + pfvin_File.ProductMajorPart.ToString() + "." +
                                               pfvin_File.ProductMinorPart.ToString() + "." +
                                               pfvin_File.ProductBuildPart.ToString() + "." +
                                               pfvin_File.ProductPrivatePart.ToString() + "\r\n" + "\r\n";

            /*******************************************************/

            for (Int16 i = 0; i < NeededDLLs.NumberOfProgramDLLFiles; i++)
            {
                // Each library found grows the array by one and fills the new last slot, so the
                // length is 1 plus the files found, plus one more if EASYB32E.dll exists.
                if (System.IO.File.Exists(str_Directory + NeededDLLs.ProgrammDLLs[i]))
                {
                    //Add one eleemnt for next file
                    Array.Resize(ref str_VersionInformation, str_VersionInformation.Length + 1);

                    FileAttributes fae_File = System.IO.File.GetAttributes(str_Directory + NeededDLLs.ProgrammDLLs[i]);

                    pfvin_File = System.Diagnostics.FileVersionInfo.GetVersionInfo(str_Directory + NeededDLLs.ProgrammDLLs[i]);
                    // Library lines are labelled with OriginalFilename from the file's version
                    // resource, not with the name from ProgrammDLLs, and end with a single line
                    // break.
                    str_VersionInformation[str_VersionInformation.Length - 1] = pfvin_File.OriginalFilename.ToString() + "\t" + "Version: " + pfvin_File.ProductMajorPart.ToString() + "." +
                                                                                           pfvin_File.ProductMinorPart.ToString() + "." +
                                                                                           pfvin_File.ProductBuildPart.ToString() + "." +
                                                                                           pfvin_File.ProductPrivatePart.ToString() + "\r\n";
                }
                else { }//Missing files are no reason for exceptions
            }

            /*******************************************************/
            String str_Directory_EASYB32E = System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\";
            // EASYB32E.dll is looked up under %SystemRoot%\system32 instead of the program
            // directory and is appended last when it exists.
            if (System.IO.File.Exists(str_Directory_EASYB32E + "EASYB32E.dll"))
            {
            pfvin_File = FileVersionInfo.GetVersionInfo(str_Directory_EASYB32E + "EASYB32E.dll");
            //Add one eleemnt for next file
            Array.Resize(ref str_VersionInformation, str_VersionInformation.Length + 1);
            str_VersionInformation[str_VersionInformation.Length - 1] = pfvin_File.OriginalFilename.ToString() + "\t" + "Version: " + pfvin_File.ProductMajorPart.ToString() + "." +
                                                                                           pfvin_File.ProductMinorPart.ToString() + "." +
                                                                                           pfvin_File.ProductBuildPart.ToString() + "." +
                                                                                           pfvin_File.ProductPrivatePart.ToString() + "\r\n";
            }
            else { }//Missing files are no reason for exceptions

            /*******************************************************/

            return (str_VersionInformation);
        }
        #endregion

        /// <summary>
        /// Check wether DLLs in windows/system32 are outdated
        /// </summary>
        #region AreDLLsOutdated
        public static String[] AreDLLsOutdated()
        {
            // Returns an array of problem descriptions; an empty array means EASYB32E.dll exists
            // and passed the version check.
            String str_Directory_EASYB32E = System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\";
            String[] strs_FilesThatAreOutdated=new String[0];

            // A missing library gives a one-element array and returns at once, so no version is
            // read.
            if (!System.IO.File.Exists(str_Directory_EASYB32E + "EASYB32E.dll"))
            {
                Array.Resize(ref strs_FilesThatAreOutdated, strs_FilesThatAreOutdated.Length + 1);
                strs_FilesThatAreOutdated[strs_FilesThatAreOutdated.Length-1] = "EASYB32E.dll" + " missing !";
                return (strs_FilesThatAreOutdated);
            }
            System.Diagnostics.FileVersionInfo pfvin_EASY_B32E = FileVersionInfo.GetVersionInfo(str_Directory_EASYB32E + "EASYB32E.dll");
            // Accepted when the major part is above 1, or the version is 1.x with minor above 6,
            // or it is 1.6 with build 3 or higher; 1.6.2 goes to the else branch, while 1.6.3,
            // 1.7.0 and 2.0.0 do not. Unlike GetSystemFileInformation, this reads the file
            // version, not the product version.
            if(pfvin_EASY_B32E.FileMajorPart>1
                || (pfvin_EASY_B32E.FileMajorPart==1 && pfvin_EASY_B32E.FileMinorPart>6)
                || (pfvin_EASY_B32E.FileMajorPart==1 && pfvin_EASY_B32E.FileMinorPart==6 && pfvin_EASY_B32E.FileBuildPart>=3))
            {
                //Do nothing
            } else
            {
                Array.Resize(ref strs_FilesThatAreOutdated, strs_FilesThatAreOutdated.Length + 1);
                strs_FilesThatAreOutdated[strs_FilesThatAreOutdated.Length-1] = pfvin_EASY_B32E.OriginalFilename + " Version: " + pfvin_EASY_B32E.FileVersion.ToString() + " < " + "1.6.5.0" + " !";
            }

            return (strs_FilesThatAreOutdated);
        }
        #endregion
    }
}
