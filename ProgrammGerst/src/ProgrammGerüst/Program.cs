/*
 * Runs a splash screen as the application's main form while queuing a description of every
 * assembly loaded during that time for the splash screen to read. The load handler is attached
 * before Application.Run and detached after it returns, so only loads during the splash phase are
 * reported. Exceptions in either method are written to the event log, not rethrown.
 */
using System;
using System.Windows.Forms;
using ErrorLogging;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using XML_Helper;
using System.Xml.Serialization;

namespace ProgrammGerüst
{
    static class Program
    {

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {

            try
            {               
                // Subscribed before the splash screen is created, so assemblies loaded while
                // constructing it are queued too.
                AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(CurrentDomain_AssemblyLoad);
                
                Application.EnableVisualStyles();
                // Must be called before any window is created, or Windows Forms throws.
                Application.SetCompatibleTextRenderingDefault(false);

                // Blocks until the splash screen closes.
                Application.Run(new EBS20MPreRelease.SplashScreen());

                AppDomain.CurrentDomain.AssemblyLoad -= new AssemblyLoadEventHandler(CurrentDomain_AssemblyLoad);
            }
            catch (Exception ex)
            {
                // Frame 0 is this method; file name and line number are only filled when debug
                // symbols are available.
                var myStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog(("Function: " + myStackTrace.GetFrame(0).GetMethod() + "in File: " + myStackTrace.GetFrame(0).GetFileName()) + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
    
        }
        #region SplashForm Events
        static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            try
            {
                EBS20MPreRelease.SplashScreen.AssemblyLoaded.Enqueue(args.LoadedAssembly.GetName().Name.ToString() + " V" + args.LoadedAssembly.GetName().Version.Major + "." + args.LoadedAssembly.GetName().Version.Minor + "." + args.LoadedAssembly.GetName().Version.Build + "." + args.LoadedAssembly.GetName().Version.Revision + " ");
            }
            catch (Exception ex)
            {
                var myStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog(("Function: " + myStackTrace.GetFrame(0).GetMethod() + "in File: " + myStackTrace.GetFrame(0).GetFileName()) + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        static void Form_VisibleChanged(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
