/*
 * Writes entries to the Windows event log under a source name and a log name taken from the entry
 * assembly's file version metadata. RegisterApplication is meant to run first: it checks that the
 * target log exists, creates the source if needed and switches logging on or off through a shared
 * static flag. The WriteEventLog overloads chain from a caption and an assembly, optionally with
 * an exception, down to the overload that writes the entry, and each one checks the flag. Errors
 * are caught and shown in message boxes rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
namespace ErrorLogging
{
    public static class EventLogging
    {
        /// <summary>
        /// Starts true, so writes are attempted even before RegisterApplication runs;
        /// RegisterApplication leaves it false unless the log exists and no exception occurs.
        /// </summary>
        private static bool priv_b_EventLoggingIsEnabled = true;
        /// <summary>
        /// Recomputed on every access from the entry assembly's first module: the file version's
        /// OriginalFilename with its last four characters removed, so "Tool.exe" (8 characters)
        /// becomes "Tool".
        /// </summary>
        private static string EventLogSource
        {
            get
            {
                System.Diagnostics.FileVersionInfo _
                    = System.Diagnostics.FileVersionInfo.GetVersionInfo(
                        System.Reflection.Assembly.GetEntryAssembly().GetModules()[0].FullyQualifiedName
                        );

                return _.OriginalFilename.Remove(_.OriginalFilename.Length - 4);
            }
        }
        /// <summary>
        /// When set, replaces the company name as the log name, but only if it has at least five
        /// characters.
        /// </summary>
        public static string EventLogSourceName = null;
        private static string EventLogProtocol
        {
            get
            {
                // A set name shorter than five characters gives an empty log name, so "Abc" is not
                // used; a null name falls back to the entry file's CompanyName.
                string str_EventLogProtocol = "";
                if (EventLogSourceName != null)
                {
                    if (EventLogSourceName.Length >= 5)
                    {
                        str_EventLogProtocol = EventLogSourceName;
                    }
                }
                else
                {
                    str_EventLogProtocol = System.Diagnostics.FileVersionInfo.GetVersionInfo(
                        System.Reflection.Assembly.GetEntryAssembly().GetModules()[0].FullyQualifiedName
                        ).CompanyName;
                }
                return str_EventLogProtocol;
            }
        }
        public static void RegisterApplication()
        {
            try
            {
                // Cleared first so that an exception or a missing log leaves logging disabled.
                priv_b_EventLoggingIsEnabled = false;
                if (System.Diagnostics.EventLog.Exists(EventLogProtocol))
                {
                    // The source is created for the log named here; an existing source is left
                    // unchanged.
                    if (!System.Diagnostics.EventLog.SourceExists(EventLogSource))
                    { System.Diagnostics.EventLog.CreateEventSource(EventLogSource, EventLogProtocol); }
                    priv_b_EventLoggingIsEnabled = true;
                }
            }
            catch (System.Security.SecurityException secEx_Exception)
            {
                priv_b_EventLoggingIsEnabled = false;
                System.Windows.Forms.MessageBox.Show(
                   "Quelle: " + EventLogSource + "\n" +
                   "Protokoll: " + EventLogProtocol + "\n" +
                   secEx_Exception.Message,
                   System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name.ToString());
            }
            catch (Exception Ex_Exception)
            {
                priv_b_EventLoggingIsEnabled = false;
                System.Windows.Forms.MessageBox.Show(
                    "Quelle: " + EventLogSource + "\n" +
                    "Protokoll: " + EventLogProtocol + "\n" +
                    Ex_Exception.Message,
                    System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name.ToString());
            }
        }
        public static void WriteEventLog(string param_str_EventLogCaption,
            System.Reflection.Assembly param_Assembly,
            System.Diagnostics.EventLogEntryType param_elt_EventLogType)
        {
            try
            {
                if (priv_b_EventLoggingIsEnabled)
                {
                    // Passes a null exception, so the entry holds only the caption and the module
                    // name.
                    WriteEventLog(param_str_EventLogCaption, param_Assembly, null, param_elt_EventLogType);
                }
            }
            catch (Exception Ex_Exception)
            {
                System.Windows.Forms.MessageBox.Show(Ex_Exception.Message, "EventLog");
            }
        }
        public static void WriteEventLog(string param_str_EventLogCaption,
            System.Reflection.Assembly param_Assembly,
            Exception param_exc,
            System.Diagnostics.EventLogEntryType param_elt_EventLogType)
        {
            try
            {
                if (priv_b_EventLoggingIsEnabled)
                {
                    // Entry layout: the caption, then "From:" and the given assembly's module
                    // name, then, when there is an exception, its message and stack trace.
                    string str_EventLogMessage = param_str_EventLogCaption + "\nFrom:" +
               param_Assembly.ManifestModule.Name.ToString() + "\n";
                    if (param_exc != null)
                    {
                        str_EventLogMessage += "Exception:\n" + param_exc.Message.ToString() +
                        "\nStack Trace:\n" + param_exc.StackTrace;
                        // Numbers each nested exception from 1, going inward: for A wrapping B
                        // wrapping C, B is #1 and C is #2.
                        Int16 i_CountInnerExceptions = 1;
                        Exception exc = param_exc.InnerException;

                        while (exc != null)
                        {
                            str_EventLogMessage += "\n InnerException #" + i_CountInnerExceptions.ToString() + ":\n" + exc.Message.ToString()
                            + "\nStack Trace:\n" + exc.StackTrace;

                            i_CountInnerExceptions += 1;
                            exc = exc.InnerException;
                        }
                    }
                    WriteEventLog(str_EventLogMessage, param_elt_EventLogType);
                }
            }
            catch (Exception Ex_Exception)
            {
                System.Windows.Forms.MessageBox.Show(Ex_Exception.Message, "EventLog");
            }
        }
        public static void WriteEventLog(string param_str_EventLogMessage,
            System.Diagnostics.EventLogEntryType param_elt_EventLogType)
        {
            try
            {
                if (priv_b_EventLoggingIsEnabled)
                {
                    // The constructor already receives the log name, the local machine "." and the
                    // source; the property assignments below set the same values again.
                    using (System.Diagnostics.EventLog _EventLog = new System.Diagnostics.EventLog(EventLogProtocol, ".", EventLogSource))
                    {
                        _EventLog.Source = EventLogSource;
                        _EventLog.Log = EventLogProtocol;
                        _EventLog.MachineName = ".";
                        _EventLog.BeginInit();
                        _EventLog.WriteEntry(param_str_EventLogMessage, param_elt_EventLogType);
                        _EventLog.EndInit();
                        _EventLog.Close();
                    }
                }
            }
            catch (System.Security.SecurityException secEx_Exception)
            {
                // On failure, the message box shows the source and log names and then every log on
                // the local machine, so the names of the available logs are visible.
                string str_EventLogs = "Quelle: " + EventLogSource + "\n" +
                   "Protokoll: " + EventLogProtocol + "\n" +
                   secEx_Exception.Message;
                System.Diagnostics.EventLog[] aeL_EventLogs = System.Diagnostics.EventLog.GetEventLogs(".");
                foreach (System.Diagnostics.EventLog el in aeL_EventLogs)
                {
                    str_EventLogs += "\nLogfile: " + el.Log.ToString() + " DisplayedName: " + el.LogDisplayName;
                }
                System.Windows.Forms.MessageBox.Show(
                    str_EventLogs,
                    System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name.ToString());
            }
            catch (Exception Ex_Exception)
            {
                string str_EventLogs = "Quelle: " + EventLogSource + "\n" +
                   "Protokoll: " + EventLogProtocol + "\n" +
                   Ex_Exception.Message;
                System.Diagnostics.EventLog[] aeL_EventLogs = System.Diagnostics.EventLog.GetEventLogs(".");
                foreach (System.Diagnostics.EventLog el in aeL_EventLogs)
                {
                    str_EventLogs += "\nLogfile: " + el.Log.ToString() + " DisplayedName: " + el.LogDisplayName;
                }
                System.Windows.Forms.MessageBox.Show(
                    str_EventLogs,
                    System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name.ToString());
            }
        }
    }
}
