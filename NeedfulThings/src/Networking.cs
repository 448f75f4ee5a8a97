/*
 * Collects identity and network facts about the local machine: the current user name, host name,
 * domain, first adapter MAC address and first resolved IP address. Each method catches every
 * exception, writes it to the event log with the method, file and line taken from stack frame 0,
 * and returns a fixed fallback value instead of throwing. GetIPAddress depends on GetMachineName
 * and resolves the host name that the reverse lookup of the loopback address yields.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Management;
using System.Security.Principal;
using System.Diagnostics;
using System.Reflection;
using ErrorLogging;

namespace NeedfulThings
{
	public static class Networking
	{
		/// <summary>
		/// Retrieves the name of the user executing the current process
		/// </summary>
		/// <returns>Username</returns>
		public static string GetLoggedInUserName()
		{
			//this function determines the username of the currently logged in user.

			try
			{
				if (SystemInformation.Network)
				{
					WindowsIdentity windowsUser = WindowsIdentity.GetCurrent();
					WindowsPrincipal principal = new WindowsPrincipal(windowsUser);
					return principal.Identity.Name;
				}
				else
				{
					return SystemInformation.UserName;
				}
			}
			catch (Exception _Exception)
			{
				StackTrace sTrace = new StackTrace(true);
				EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + "in File: " + sTrace.GetFrame(0).GetFileName() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
			}
			// This is reached only after a logged exception, so callers receive an empty string
			// rather than null.
			return "";
		}

		public static string GetMachineName()
		{
			string hostName = "Unknown Machine";
			try
			{
				hostName = Dns.GetHostEntry(new IPAddress(new byte[] { 127, 0, 0, 1 })).HostName;
			}
			catch (Exception _Exception)
			{
				StackTrace sTrace = new StackTrace(true);
				EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + "in File: " + sTrace.GetFrame(0).GetFileName() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
			}
			return hostName;
		}

		public static string GetDomainName()
		{
			//this function determines the domain of the current user.

			try
			{
				// Without a network, and after an exception, the method falls through to "n/a".
				if (SystemInformation.Network)
				{
					return (Environment.UserDomainName);
				}
			}
			catch (Exception _Exception)
			{
				StackTrace sTrace = new StackTrace(true);
				EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + "in File: " + sTrace.GetFrame(0).GetFileName() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
			}
			return ("n/a");
		}

		public static string GetMACAddress()
		{
			//this function determines the MAC Addresses found on this PC

			string myMACAddress = string.Empty;

			try
			{
				if (SystemInformation.Network)
				{
					//get the MAC address
					using (ManagementClass objMC = new ManagementClass("Win32_NetworkAdapter"))
					if (objMC != null)
					{
						using (ManagementObjectCollection objMOC = objMC.GetInstances())
						if (objMOC != null)
						{
							// Adapters whose MacAddress is null are skipped; the loop stops at the
							// first adapter that yields a non-empty value, so the result depends
							// on WMI enumeration order.
							foreach (ManagementObject objMO in objMOC)
							{
								// Each management object is disposed once it has been inspected,
								// including the one at which the loop breaks.
								using (objMO)
								if (objMO != null)
								{
									if (objMO["MacAddress"] != null)
									{
										myMACAddress = objMO["MacAddress"].ToString();
									}
									if (myMACAddress != string.Empty)
									{
										break;  // we only want the first mac address
									}
								}
							}
						}
					}
				}
			}
			catch (Exception _Exception)
			{
				StackTrace sTrace = new StackTrace(true);
				EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + "in File: " + sTrace.GetFrame(0).GetFileName() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
			}
			// This covers the cases of no network, no adapter with an address, and WMI failures
			// alike.
			if (myMACAddress == string.Empty)
			{
				myMACAddress = "FF-FF-FF-FF-FF-FF";
			}
			return myMACAddress;
		}


		public static string GetIPAddress()
		{
			string ipAddress = "255.255.255.255";

			try
			{
				ipAddress = Dns.GetHostEntry(GetMachineName()).AddressList[0].ToString().Replace("{",
											"").Replace("}", "");
			}
			catch (Exception _Exception)
			{
				StackTrace sTrace = new StackTrace(true);
				EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + "in File: " + sTrace.GetFrame(0).GetFileName() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
			}
			return ipAddress;

		}
	}
}
