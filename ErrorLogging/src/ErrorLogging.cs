/*
 * Reports a fatal exception and then ends the process. ExceptionRaised shows the message to the
 * user, writes the exception and its innermost cause to the event log through EventLogging, and
 * then kills the current process. GetExceptionString separately turns an exception and its direct
 * inner exception into a multi-line text block.
 */
using System;
namespace ErrorLogging
{
    public static class ErrorLogging
    {
        /// <summary>
        /// Builds one labelled block for the outer exception and one for its direct InnerException,
        /// if there is one, each with stack trace, declaring namespace, declaring type name, type
        /// GUID and message; deeper nested exceptions are not included.
        /// </summary>
        private static string GetExceptionString(Exception param_exc_Exception)
        {
            string str_StringBuilder = "";
            Exception exc_Exception = param_exc_Exception;
            if (exc_Exception != null)
            {
                string str_ErrorLine = exc_Exception.StackTrace;
                string str_ErrorNamespace = exc_Exception.TargetSite.DeclaringType.Namespace;
                string str_ErrorApplication = exc_Exception.TargetSite.DeclaringType.FullName;
                string str_GUID = exc_Exception.TargetSite.DeclaringType.GUID.ToString();
                string str_Message = exc_Exception.Message;
                str_StringBuilder = "Base Exception:";
                str_StringBuilder += "\nIn Line: " + str_ErrorLine;
                str_StringBuilder += "\nFrom Namespace: " + str_ErrorNamespace;
                str_StringBuilder += "\nIn Application: " + str_ErrorApplication;
                str_StringBuilder += "\nApplication GUID: " + str_GUID;
                str_StringBuilder += "\nFollowing ErrorMessage: " + str_Message;
            }
            exc_Exception = param_exc_Exception.InnerException;

            if (exc_Exception != null)
            {
                string str_ErrorLine = exc_Exception.StackTrace;
                string str_ErrorNamespace = exc_Exception.TargetSite.DeclaringType.Namespace;
                string str_ErrorApplication = exc_Exception.TargetSite.DeclaringType.FullName;
                string str_GUID = exc_Exception.TargetSite.DeclaringType.GUID.ToString();
                string str_Message = exc_Exception.Message;
                str_StringBuilder += "\nBase Exception:";
                str_StringBuilder += "\nIn Line: " + str_ErrorLine;
                str_StringBuilder += "\nFrom Namespace: " + str_ErrorNamespace;
                str_StringBuilder += "\nIn Application: " + str_ErrorApplication;
                str_StringBuilder += "\nApplication GUID: " + str_GUID;
                str_StringBuilder += "\nFollowing ErrorMessage: " + str_Message;
            }
            return str_StringBuilder;
        }
        public static void ExceptionRaised(Exception param_exc_Exception)
        {
            // The message box is modal, so nothing is logged until the user clicks OK.
            System.Windows.Forms.MessageBox.Show(param_exc_Exception.Message + "\nApplication will exit now",
               "RUNTIME-ERROR",
               System.Windows.Forms.MessageBoxButtons.OK,
               System.Windows.Forms.MessageBoxIcon.Hand);
            Exception exc_MainException = param_exc_Exception;
            // GetBaseException returns the innermost exception of the chain, or the exception
            // itself when it has no inner one; for A wrapping B wrapping C it yields C.
            Exception exc_BaseException = param_exc_Exception.GetBaseException();
            EventLogging.WriteEventLog("MainException:", System.Reflection.Assembly.GetExecutingAssembly(), exc_MainException, System.Diagnostics.EventLogEntryType.Error);
            // The reference check avoids a duplicate entry when there is no inner exception; with
            // a chain, the innermost cause gets its own entry in addition to being listed in the
            // main one.
            if (exc_BaseException != null && !ReferenceEquals(exc_BaseException, exc_MainException))
            {
                EventLogging.WriteEventLog("BaseException:", System.Reflection.Assembly.GetExecutingAssembly(), exc_BaseException, System.Diagnostics.EventLogEntryType.Error);
            }
            // Kill runs only after both log writes return; WriteEventLog catches its own errors,
            // so a failed write still reaches this point.
            System.Diagnostics.Process myProcess = System.Diagnostics.Process.GetCurrentProcess();
            myProcess.Kill();
        }
    }
}
