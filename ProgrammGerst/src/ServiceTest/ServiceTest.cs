/*
 * The service settings that the main window hands on: the RF1 configuration file, the EBB output
 * switch, and the global time stamp of the measuring cycle (set by Form1's GlobalTimeStampTimer).
 */
using System;

namespace ServiceTest
{
    public class ServiceTest
    {
        public String RF1VerzeichnisPfadUndDateiName;
        public Boolean EnableEBBOutSupport;
        public static DateTime GlobalTimeStamp;
    }
}
