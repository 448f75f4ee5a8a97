/*
 * Starts the main window on the first idle pass and then keeps it running from later idle passes.
 * A 333 ms timer, once a recording runs, starts a background read of the newest measured values.
 * That read's finished handler appends the values to MeasuredValues under MeasuredValuesLock. The
 * next idle pass hands them to the open module windows, sets the array to null, signals
 * wh_WaitUntilValuesAreUpdated and writes queued text messages into the status box. The same idle
 * handler also sounds the module-error alarm and checks the evaluation expiry.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using C1.Win.C1Chart;
using EASYBUSCommands;
using EASYBUSFunctions;
using EBS20MGlobals;
using ErrorLogging;
using MIDModulChild;
using NeedfulThings;
using RF1Kommunikation;
using SideNavigationPanel;
using ThreadSafeAccess;
using XML_Helper;
using Diagnostics = System.Diagnostics;
using Assembly = System.Reflection.Assembly;

namespace ProgrammGerüst
{
    public partial class Form1 : Form
	{
		/// <summary>
		/// Shared by the background-finished handler, which appends to MeasuredValues, and the idle
		/// handler, which hands the values to the windows and then sets the array to null; both do
		/// their array work inside this lock.
		/// </summary>
		private readonly object MeasuredValuesLock = new object();

		/// <summary>
		/// The first call with Initialized false performs the whole startup. Later calls, unless
		/// Expired is set, run the alarm check, the value dispatch and the message flush. Every
		/// call ends with the evaluation expiry check.
		/// </summary>
		void Application_Idle(object sender, EventArgs e)
		{
			System.Diagnostics.StackTrace st = null;
			
			try
			{
				// The handler removes itself first because the Application.DoEvents calls below
				// pump messages and could raise Idle again while this pass is still running; the
				// outer finally subscribes it again in every case, including after an exception.
				Application.Idle -= Application_Idle;
				try
				{
				// Has its own flag, separate from Initialized, so the chart build starts in the
				// background on the very first idle pass, before the rest of the startup runs.
				if(!b_C1ChartInitialized)
				{
					b_C1ChartInitialized = true;
					Buildc1chartInBackground BC = new Buildc1chartInBackground();
					BC.StartProcessInBackground();
	                Application.DoEvents();
				}
				// Initialized is set to true at the end of the try and also in its catch, so a
				// startup that fails part way is logged once and is not retried on later idle
				// passes.
				if(!Initialized)
				{
					// The XML and icon paths are set before anything reads labels or icons;
					// ErrorReport gets the XML file so that its message boxes can look up their
					// texts.
					str_XMLPath = NeedfulThings.SystemInfo.CurrentDirectory + "\\XML\\";
					str_XMLName = "HauptMenü.XML";
					ErrorReport.XMLPathAndFileName = XMLPathAndFileName;
					str_IconPath = NeedfulThings.SystemInfo.CurrentDirectory + @"\Icons\";

	                try
		            {
			            // The assembly name picks the window icon. Any name other than the three
			            // listed leaves the icon as it is and turns on the time limit, which marks
			            // this run as an evaluation copy.
			            string AppName = Assembly.GetExecutingAssembly().GetName().Name;
				        if (AppName == "EBS 20M")
					    {
							Icon = new Icon(IconPath.ToString() + "EBS20MLogo.ico");
	                    }
		                else if (AppName == "EBS 60M")
			            {
							Icon = new Icon(IconPath.ToString() + "EBS60MLogo.ico");
	                    }
		                else if (AppName == "BUS-S20M")
			            {
							Icon = new Icon(IconPath.ToString() + "BUS-S20M.ico");
	                    }
		                else
			            {
				            ZeitBegrenzungAktiv = true;
	                    }
		            }
			        catch (Exception Ex)
				    {
						st = new Diagnostics.StackTrace(true);
					    EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
	                }

						// With the time limit on, less than 7 days left sets WillExpireSoon, and
						// zero or fewer minutes left sets Expired. Example: an expiration 3.5 days
						// ahead gives TotalDays 3.5, which is below 7, so the copy is soon to
						// expire; its minutes are positive, so it has not expired.
						Globals.EvaluationCopy=ZeitBegrenzungAktiv;
						if (ZeitBegrenzungAktiv)
						{
							if (((ExpirationDate - DateTime.UtcNow).TotalDays) < 7)
							{
								WillExpireSoon = true;
							}
							if (((ExpirationDate - DateTime.UtcNow).TotalMinutes) <= 0)
							{
								Expired = true;
							}
						}

					// On the first start, the three stored list and settings files in the
					// application path are deleted if present. The finally clears the first-start
					// flag in the XML file even when a deletion throws, so this cleanup happens
					// only once.
					if (IsFirstStart)
					{
						try
						{
							// Dies hier ist nur beim ersten Programmstart sichergestellt das dieser einwandfrei startet. Ist nur
							// ein Kompromiss.
							if (Directory.Exists(Globals.ApplicationPath))
							{
								if (File.Exists(Globals.ApplicationPath + "Modules.lst"))
								{
									File.Delete(Globals.ApplicationPath + "Modules.lst");
								}
								if (File.Exists(Globals.ApplicationPath + "ModuleWindows.lst"))
								{
									File.Delete(Globals.ApplicationPath + "ModuleWindows.lst");
								}
								if (File.Exists(Globals.ApplicationPath + "EBS20M.set"))
								{
									File.Delete(Globals.ApplicationPath + "EBS20M.set");
								}
							}
						}
						catch (Exception Ex)
						{
							st = new Diagnostics.StackTrace(true);
							EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
						}
						finally
						{
							SetFirstStartFlagInXMLFile(false);
						}
					}


					try
					{
						// The module tags and COM port settings start empty and new before the
						// designer components are built.
						SoundAlarm = false;
						ModuleTags = new EASYBUSNavigationPanel.cl_Tag[0];
						ComPorts = new cl_ComPortSettings();

						// Holds a UTC time despite its name. The difference taken after the tool
						// strip setup is logged below in milliseconds as a success audit.
						DateTime LocalDateTime = DateTime.UtcNow;
						InitializeComponent();

	                    Text = Assembly.GetExecutingAssembly().GetName().Name;
						Name = Assembly.GetExecutingAssembly().GetName().Name;

						SystemLanguage = Settings.GeneralSettings.SystemLanguage;

						// Repeats the icon choice made above, without the evaluation branch. An
						// unlisted name keeps the icon that is set at this point.
						if (Assembly.GetExecutingAssembly().GetName().Name == "EBS 20M")
						{
							Icon = new Icon(IconPath.ToString() + "EBS20MLogo.ico");
						}
                        else if (Assembly.GetExecutingAssembly().GetName().Name == "EBS 60M")
                        {
							Icon = new Icon(IconPath.ToString() + "EBS60MLogo.ico");
						}
						else if (Assembly.GetExecutingAssembly().GetName().Name == "BUS-S20M")
						{
							Icon = new Icon(IconPath.ToString() + "BUS-S20M.ico");
    					}

		                // Stores the name, size and position of the first control in
		                // toolStripPanel2 in the panel's Tag. The panel must hold at least one
		                // control, otherwise the index throws and the startup catch logs it.
		                cl_ToolStripPanelSettings myToolStripPanelSettings = new cl_ToolStripPanelSettings();
						myToolStripPanelSettings.Add(toolStripPanel2.Controls[0].Name, toolStripPanel2.Controls[0].Width, toolStripPanel2.Controls[0].Height);
						myToolStripPanelSettings[0].X = toolStripPanel2.Controls[0].Left;
						myToolStripPanelSettings[0].Y = toolStripPanel2.Controls[0].Top;
						toolStripPanel2.Tag = myToolStripPanelSettings;

						TimeSpan ts = (DateTime.UtcNow - LocalDateTime);
						st = new Diagnostics.StackTrace(true);
						EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " Time was:" + ts.TotalMilliseconds.ToString() + " mSec\n", Assembly.GetExecutingAssembly(), EventLogEntryType.SuccessAudit);

						// After the second component setup, the navigation panel's visibility and
						// width and the CPU-load status items follow the general settings.
						InitializeComponents();
						HM_AnsichtNavigationsPanelAnzeigen.Checked = panel1.Visible = Settings.GeneralSettings.ModulAnsichtAktiv;
						panel1.Width = Settings.GeneralSettings.ModulAnsichtBreite;
						tssl_CPULastUndUpdateZyklus.Visible = tssp_CPULoad.Visible = Settings.GeneralSettings.ShowCPULoad;

						// The main program's file version picks the build type. A private part
						// above 0 marks a beta, which adds the expiry date to the title when the
						// time limit is on and shows the test buttons in debug. A private part of
						// 0 with a build part above 0 marks an internal test version. Any other
						// version hides all four buttons. Example: x.y.3.2 is a beta and x.y.3.0
						// is an internal test version.
						FileVersionInfo FileVersion = SystemInfo.GetFileInfoFromMainProgramm();
						if (FileVersion.FilePrivatePart > 0)
						{
							{
								Text +=(" Beta Version!");
								if(ZeitBegrenzungAktiv)
								{
									// Removing ".ffff" from the date-time format leaves fractional
									// seconds out of the expiry date shown in the title.
									Text += (" Evaluation will expire on " + ExpirationDate.ToString(SystemInfo.GetDateTimeFormat.Replace(".ffff","")));
								}
								if(b_Debug)
								{
									HM_ReportABugViaFile.Visible = true;
									HM_ReportABugViaInternet.Visible = false;
									b_PopulateDataGrid.Visible = true;
									b_PopulateChart.Visible = true;
								}
								Application.DoEvents();
							}
						}
						else if (FileVersion.FilePrivatePart == 0 && FileVersion.FileBuildPart > 0)
						{
							{

								Text +=(" interne Testversion nur zur internen Verwendung!");
								HM_ReportABugViaFile.Visible = false;
								HM_ReportABugViaInternet.Visible = true;
								b_PopulateDataGrid.Visible = false;
								b_PopulateChart.Visible = false;
								Application.DoEvents();
							}
						}
						else
						{
							{
								HM_ReportABugViaFile.Visible = false;
								HM_ReportABugViaInternet.Visible = false;
								b_PopulateDataGrid.Visible = false;
								b_PopulateChart.Visible = false;
								Application.DoEvents();
							}
						}

						sp_NavigationPanel.evh_ComputerDoubleClicked += sp_NavigationPanel_evh_ComputerDoubleClicked;
						sp_NavigationPanel.evh_ComPortDoubleClicked += sp_NavigationPanel_evh_ComPortDoubleClicked;
						sp_NavigationPanel.evh_SearchModulesOnComPort += sp_NavigationPanel_evh_SearchModulesOnComPort;
						sp_NavigationPanel.evh_IncludeModuleInActualRecord += sp_NavigationPanel_evh_IncludeModuleInActualRecord;
						Application.DoEvents();
						// When the XML file's broken flag is set, the status label shows the
						// localized text for that key instead of the balloon tips.
						if(!IsBrokenFlagSetInXMLFile)
						{
							ShowUserBalloonToolTips();
						}
						else
						{
							string BrokenInfo;
							XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ProgrammWurdeUnterbrochen", SystemLanguage.ToString(), out BrokenInfo);
							tssl_Info.Text = BrokenInfo;
							tssl_Info.Visible = true;
						}
						// The timer first ticks after 1000 ms. Its first active tick switches the
						// interval to 333 ms.
						GetLastMeasuringValueBackgroundWorker = new DataBaseConnection.GetLastMeasuringValueInBackground();
						GetLastMeasuringValueBackgroundWorker.evh_ProcessFinished += this.GetLastMeasuringValueBackgroundWorker_evh_ProcessFinished;
						_MeasuringTimer.Interval = 1000;
						_MeasuringTimer.Tick += _MeasuringTimer_Tick;
						_MeasuringTimer.Start();
						Application.DoEvents();
						UniversalDataBaseConnection.UniversalDataBaseConnection Test = new UniversalDataBaseConnection.UniversalDataBaseConnection();
						(Test as object).GetType().ToString();
						Application.DoEvents();

						// Size and location are restored first. The window is then maximized, so
						// the restored bounds apply when the user un-maximizes it.
						this.Size = Settings.WindowPreferences.Size;
						EventLogging.WriteEventLog("Initializing size", EventLogEntryType.Information);
						this.Location = Settings.WindowPreferences.Location;
						EventLogging.WriteEventLog("Initializing Location", EventLogEntryType.Information);
						this.WindowState = FormWindowState.Maximized;
						EventLogging.WriteEventLog("Initializing WindowsState", EventLogEntryType.Information);
						EventLogging.WriteEventLog("Initializing Visible", EventLogEntryType.Information);

						sp_NavigationPanel.evh_ComPortRemoved += this.sp_NavigationPanel_evh_ComPortRemoved;
						sp_NavigationPanel.evhComPortAdded += this.sp_NavigationPanel_evh_ComPortAdded;

						// With no name, or a name whose file does not exist, HM_DateiNeu_Click is
						// called again and again. These loops end only once that handler leaves
						// priv_str_DataBaseName naming an existing file. An existing file is taken
						// as is, and the database-type handler runs as if the user had changed the
						// selection.
						if((priv_str_DataBaseName == null))
						{
							while(!File.Exists(priv_str_DataBaseName))
							{
								HM_DateiNeu_Click(null,null);
							}
						}
						else
						{
							if(!File.Exists(priv_str_DataBaseName))
							{
								while(!File.Exists(priv_str_DataBaseName))
								{
									HM_DateiNeu_Click(null,null);
								}
							}
							else
							{
								DataBaseName = priv_str_DataBaseName;
								cb_EinstellungenDatenbankTypAuswählen_SelectedIndexChanged(cb_EinstellungenDatenbankTypAuswählen,null);
							}
						}

						if(sp_NavigationPanel != null)
						{
							sp_NavigationPanel.MaximumModuleCount = MaximumModuleCount;
						}

						// When the broken flag is set, the code first makes sure the database file
						// exists. It then writes null values for all used modules and starts a new
						// recording with false; both branches do the same after the file check.
						try
						{
							if(IsBrokenFlagSetInXMLFile)
							{
								if(!File.Exists(priv_str_DataBaseName))
								{
									while(!File.Exists(priv_str_DataBaseName))
									{
										HM_DateiNeu_Click(null,null);
									}	
									DatenSammler.AddNullValueInDatabase(sp_NavigationPanel.GetUsedModuleTags());
									NeueAufzeichnungStarten(false);
								}
								else
								{
									DatenSammler.AddNullValueInDatabase(sp_NavigationPanel.GetUsedModuleTags());
									NeueAufzeichnungStarten(false);
								}
							}
						}
						catch (Exception Ex)
						{
							st = new Diagnostics.StackTrace(true);
							EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
						}
						// The garbage-file list comes from the settings reloaded from XML. A 5 s
						// removal timer is created only when that list is non-empty and no timer
						// exists yet, so a second timer is never made.
						this.MdiChildActivate += Form1_MdiChildActivate;
						Settings.LoadDataFromXMLFile();
						priv_ArrayOfFilesToDelete = Settings.GeneralSettings.GarbageFiles;
						if(priv_ArrayOfFilesToDelete.Count > 0 && priv_tmr_GarbageRemoval == null)
						{
							priv_tmr_GarbageRemoval = new System.Windows.Forms.Timer();
							priv_tmr_GarbageRemoval.Interval = 5000;
							priv_tmr_GarbageRemoval.Tick += this.priv_tmr_GarbageRemoval_Tick;
							priv_tmr_GarbageRemoval.Start();
						}
						Initialized = true;
					}
					catch(Exception Ex)
					{
						Initialized = true;
						st = new Diagnostics.StackTrace(true);
						EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
					}
					// Runs after the startup try as well as after its catch, so the balloon tips
					// also appear when the startup failed.
					ShowUserBalloonToolTips();
				}
				else
				{
					if (!Expired)
					{
						try
						{
							// Checks for module errors at most once per 3.5 s after the last
							// alarm. Only the first used module with a non-zero ErrorCode stamps
							// the time, queues the sound sequence through BeginInvoke and stops
							// the scan. Because the stamp changes only when an error is found,
							// every pass scans again while no module reports one.
							if (Settings.GeneralSettings.UseAlarmHorn)
							{
									TimeSpan ts = System.DateTime.UtcNow - privdtLastAlarmCheck;
									if (ts.TotalSeconds > 3.5)
									{
										foreach (EASYBUSNavigationPanel.cl_Tag t in sp_NavigationPanel.GetUsedModuleTags())
										{
											if (t.ModuleProperties.ErrorCode != 0)
											{
												privdtLastAlarmCheck = System.DateTime.UtcNow;
												BeginInvoke(new Action  
												(
																				delegate
																				{
																						SendMessageW(Handle, WM_APPCOMMAND, Handle, (IntPtr)APPCOMMAND_VOLUME_FULL);
		                                                                                NeedfulThings.Functions.Beep(new[] {3000}, new[] {750});
		                                                                                // Runs on the UI thread, since BeginInvoke posts the
		                                                                                // delegate there, so the window does not respond
		                                                                                // during this pause.
		                                                                                System.Threading.Thread.Sleep(800);
		                                                                                System.Media.SystemSounds.Hand.Play();
																				}
																)
												);
												break;
											}
										}

									}
							}
							// The timer handler is detached while values are dispatched and
							// attached again in the finally. Removing before adding there leaves
							// exactly one subscription, because removing a handler that is not
							// attached does nothing.
							_MeasuringTimer.Tick -= _MeasuringTimer_Tick;
							if (MeasuredValues != null)
							{

                                lock (MeasuredValuesLock)
                                {
                                    try
                                    {
                                        // Each value goes to every MDIModulAnischt whose module
                                        // index and recording index in the database match it, and
                                        // to every ModulÜbersicht2 without filtering. A failure in
                                        // one window is logged and the others still get the value.
                                        // Values that arrive while no MDI child is open are
                                        // dropped when the array is set to null.
                                        foreach (cl_MeasuredValues v in MeasuredValues)
                                        {
                                            if (MdiChildren.Length > 0)
                                            {
	                                            foreach (Form F in MdiChildren)
												{
													try
													{
														if(F is MDIModulAnischt)
														{
															MDIModulAnischt Anzeige = F as MDIModulAnischt;
															if (v.ModulIndex == Anzeige.ModuleTag.ModuleProperties.ModuleIndexInDatabase && v.AufzeichnungsIndex == Anzeige.ModuleTag.ModuleProperties.AufzeichnungsIndexInDatabase)
															{
																Anzeige.UpdateValues(v);
															}
														}
														else if (F is ModulÜbersicht2)
														{
															(F as ModulÜbersicht2).UpdateValues(v);
														}
													}
	                                                catch (Exception Ex)
	                                                {
		                                                st = new Diagnostics.StackTrace(true);
		                                                EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
	                                                }
												}
                                            }
                                        }
                                    }
                                    catch(Exception Ex)
                                    {
	                                    st = new Diagnostics.StackTrace(true);
	                                    EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
                                    }
                                    // Setting the array to null inside the lock makes the finished
                                    // handler start a fresh array for its next batch.
                                    MeasuredValues = null;
                                }
                            }
							// _MeasuringTimer_Tick waits up to 25 ms on this handle before it
							// starts the next background read.
							wh_WaitUntilValuesAreUpdated.Set();
							{
								try
								{
									// Each non-null queued message is appended to the status box
									// with newlines turned into tabs and "--" removed; afterwards
									// the queue becomes an empty array.
									string[] Messages = TextMessages;
									lock (Messages)
	                                {
                                        if (TextMessages.Length > 0)
                                        {
                                            foreach (string str in TextMessages)
                                            {
                                                try
                                                {
                                                    if (str != null)
                                                    {
	                                                    ThreadSafeAccess.ThreadSafeAccess.AppendText(rtb_ErrorAndStatusMessages, str.Replace("\n","\t").Replace("--",""));
                                                        
                                                    }
                                                    else
	                                                    if (TextMessages.Length == 1)
	                                                    {
		                                                    ThreadSafeAccess.ThreadSafeAccess.AppendText(rtb_ErrorAndStatusMessages, TextMessages[0].Replace("\n", "\t").Replace("--", ""));

	                                                    }
	                                                }
	                                                catch(Exception Ex)
	                                                {
		                                                st = new Diagnostics.StackTrace(true);
		                                                EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
	                                                }    
                                            }
                                            TextMessages = new string[0];
                                        }
                                    }
                                }
								catch (Exception Ex)
								{
									st = new Diagnostics.StackTrace(true);
									EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
								}
							}

						}
						catch (Exception Ex)
						{
							st = new Diagnostics.StackTrace(true);
							EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
						}
						finally
						{
							_MeasuringTimer.Tick -= _MeasuringTimer_Tick;
							_MeasuringTimer.Tick += _MeasuringTimer_Tick;
						}
					}
				}
				}
				catch (Exception Ex)
				{
					st = new Diagnostics.StackTrace(true);
					EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
				}

				// Runs on every idle pass. Expired shows the expiry message and closes and
				// disposes the window. Otherwise the days left are rounded to one decimal and
				// shown only when the rounded value is above 0. Example: 2.46 days shows "2.5",
				// while 0.04 days rounds to 0 and shows nothing.
				if(ZeitBegrenzungAktiv)
				{
					if (((ExpirationDate - DateTime.UtcNow).TotalDays) < 7)
					{
						WillExpireSoon = true;
					}
					if (((ExpirationDate - DateTime.UtcNow).TotalMinutes) <= 0)
					{
						Expired = true;
					}

					{
						if(Expired)
						{
							ErrorReport.ShowMessageBox("DateExpired");
							Close();
							Dispose();
						}
						if(WillExpireSoon)
						{
							WillExpireSoon = false;
							TimeSpan ExpiresIn = ExpirationDate - DateTime.UtcNow;
							double ExpiresInDouble = Math.Round(ExpiresIn.TotalDays,1);
							string Days = Convert.ToString(ExpiresInDouble);
							if(ExpiresInDouble > 0)
							{
								ErrorReport.ShowMessageBox("DateWillExpire", new[]{Days});
							}
						}
					}
				}

			}
			catch(Exception Ex)
			{
				st = new Diagnostics.StackTrace(true);
				EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
			}
			finally
			{
				Application.Idle += Application_Idle;
			}
		}

		private void Form1_MdiChildActivate(object sender, EventArgs e)
		{
		}

        private void sp_NavigationPanel_evh_ComPortAdded(object sender, EventArgs e)
        {
			// A newly added COM port shows the balloon tips again, but only in assisted mode.
			if (bAssistedMode)
            {
                ShowUserBalloonToolTips();
            }
        }

        private void sp_NavigationPanel_evh_ComPortRemoved(object sender, EventArgs e)
        {
			// sender is an object array whose first element is the removed port's tree node. The
			// node name minus its first three characters is parsed as a short port number; for
			// example, a name ending in "12" after those three characters gives port 12. A tail
			// that is not a number, or too large for a short, throws and is logged.
			TreeNode ModuleTreeNode = (sender as object[])[0] as TreeNode;
			try
			{
				short Port = Convert.ToInt16(ModuleTreeNode.Name.Remove(0,3));
				ComPorts.RemoveComPort(Port);
			}
			catch (Exception Ex)
			{
				Diagnostics.StackTrace st = new Diagnostics.StackTrace(true);
				EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
			}
        }

		/// <summary>
		/// sender is an object array holding the success flag, the values, the table index and the
		/// row limit, in that order. A batch is taken only when its table index differs from the
		/// stored one, so a repeated result is ignored.
		/// </summary>
		private void GetLastMeasuringValueBackgroundWorker_evh_ProcessFinished(object sender, EventArgs e)
		{
            try
            {
                if (sender != null)
                {
                    object[] o = sender as object[];
                    if (Convert.ToBoolean(o[0]))
                    {
                        cl_MeasuredValues[] lastValue = o[1] as cl_MeasuredValues[];
                        if (lastValue != null)
                        {
                            if (MesswertenTabellenIndex != Convert.ToInt64(o[2]))
                            {
								MesswertenTabellenIndex = Convert.ToInt64(o[2]);
                                RowLimit = Convert.ToInt32(o[3]);
                                if (MeasuredValues == null)
                                {
                                    MeasuredValues = new cl_MeasuredValues[0];
	                                
                                }
	                            // The append happens under the lock shared with the idle dispatch.
	                            // Example: with 4 pending values and 3 new ones, the array is
	                            // resized to 7 and the new values are copied in from offset 4.
	                            lock (MeasuredValuesLock)
	                            {
		                            if (MeasuredValues == null)
		                            {
			                            MeasuredValues = new cl_MeasuredValues[0];
		                            }
		                            ThreadSafeAccess.ThreadSafeAccess.ChangeChangeToolStripStatusLabelText(statusStrip1, tssl_DataBaseValues, String.Format("Received {0} values on {1}", lastValue.Length, DateTime.UtcNow.ToString(NeedfulThings.SystemInfo.GetTimeFormat)));
		                            int i = MeasuredValues.Length;
		                            Array.Resize(ref MeasuredValues, MeasuredValues.Length + lastValue.Length);
		                            Array.Copy(lastValue, 0, MeasuredValues, i, lastValue.Length);
	                            }
	                            LastMeasuredValue = lastValue;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, System.Diagnostics.EventLogEntryType.Error);
            }
		}

		private void _MeasuringTimer_Tick(object sender, EventArgs e)
		{

			// Runs while a recording is active, or once more after it stops. Clearing
			// RecordWasStoppedGetLastValues at once limits the fetch after a stop to one.
			if (RecordIsRunning || RecordWasStoppedGetLastValues)
			{
				try
				{
					RecordWasStoppedGetLastValues = false;
					// The handler detaches itself during this work. A new background read starts
					// only when the previous one has finished, and it gets the used module tags,
					// the last table index, the database name and the row limit.
					_MeasuringTimer.Tick -= _MeasuringTimer_Tick;
					wh_WaitUntilValuesAreUpdated.WaitOne(25);
					if (!GetLastMeasuringValueBackgroundWorker.IsBusy)
					{
						GetLastMeasuringValueBackgroundWorker.StartProcessInBackground(sp_NavigationPanel.GetUsedModuleTags(), MesswertenTabellenIndex, DataBaseName, RowLimit);
					}
				}
				catch (Exception Ex)
				{
					System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
					EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), Ex, Diagnostics.EventLogEntryType.Error);
				}
				finally
				{
					// Attaches the handler again and sets 333 ms, so once a recording is active
					// the reads run about three times per second.
					_MeasuringTimer.Tick += _MeasuringTimer_Tick;
					int interval = 333;
					_MeasuringTimer.Interval = interval;
				}
			}
		}
    }
}
