/*
 * Hosts one measuring module as an MDI child form that wraps a uc_ModulAnsicht view control and
 * forwards values, alarm limits, units, language and timer settings to it. Measured data enters
 * through UpdateValues, which passes on only values whose module and recording indexes match this
 * form's tag, while the Set methods push single texts straight to the view. The form builds two
 * tool strips hidden and does not place them itself; on activation, deactivation and view changes
 * it raises events that carry the strips and their last locations, so the parent can merge or
 * withdraw them. Toolbar clicks switch the view's page, and the view's visibility events decide
 * which graph-strip buttons are visible. Picture, XML and CSV exports share one SaveFileDialog and
 * hand the chosen path to the view or to a background CSV exporter, while the spreadsheet export
 * waits for a data set to arrive through an event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ErrorLogging;
using EASYBUSCommands;
using NeedfulThings;
using static NeedfulThings.SystemInfo;
using Functions = NeedfulThings.Functions;
using EASYBUSFunctions;
using cl_ModulAnsicht;
using EBS20MGlobals;
using System.Xml;
using static EBS20MGlobals.EASYBUSNavigationPanel;
using System.Drawing.Imaging;

namespace MIDModulChild
{
    public class MDIModulAnischt : Form
    {
        
        #region "Members"


        /// <summary>
        /// Stays true from the field initializer until the constructor ends, even when construction
        /// threw, and is combined with the view's own flag in Initializing.
        /// </summary>
        public bool  b_Initializing = true;
        /// <summary>
        /// Holds the CSV options that the CSV export reads; Settings replaces the whole instance,
        /// so the export uses whatever object was assigned last.
        /// </summary>
        EBS20MGlobals.cl_EBS20MSettings priv_Settings = new EBS20MGlobals.cl_EBS20MSettings();
        bool b_UsePCSpeaker;
        private bool priv_EnhancedErrorLogging = false;
        /// <summary>
        /// Starts as DE; the SystemLanguage setter only relabels the strips when a different value
        /// is assigned, so the texts for this starting language come from InitializeToolBar and
        /// InitializeMainMenu instead.
        /// </summary>
        EASYBUSCommands.Sprache priv_SystemLanguage = EASYBUSCommands.Sprache.German;
        /// <summary>
        /// Tag of the module shown here; its ModuleProperties supply the title, indexes, cycle
        /// time, measurement kind and unit, so every member that reads them depends on a populated
        /// tag.
        /// </summary>
        EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag priv_Tag = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();
        /// <summary>
        /// Set by the first UpdateValues call, which is also the only place that makes the main
        /// tool strip visible.
        /// </summary>
        bool b_ReceivedValue = false;
        /// <summary>
        /// Relative to the working directory until it is first read through XMLPathAndFileName,
        /// which rewrites the field in place to an absolute path.
        /// </summary>
        string   str_XMLPath = "XML\\HauptMenü.XML";
        /// <summary>
        /// Resolved the same way as the XML path, on the first read through IconPathAndFileName.
        /// </summary>
        string str_IconPath = "Icons\\";
        /// <summary>
        /// Lower bound that the UpdateInterval setter applies to the computed timer interval of the
        /// view.
        /// </summary>
        int MinimalUpdateTime = 333;
        /// <summary>
        /// Factor by which the UpdateInterval setter multiplies the module's cycle time.
        /// </summary>
        int priv_i16_UpdateTime = 1;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip ms_MDIModulAnsichtMainMenu;
        /// <summary>
        /// The view control that draws, stores and exports the values; this form only routes calls
        /// and events to it and disposes it when it closes.
        /// </summary>
        private cl_ModulAnsicht.uc_ModulAnsicht ma_ModulAnsicht;
        private System.Windows.Forms.ToolStripMenuItem HM_Fenster;
        private System.Windows.Forms.ToolStripMenuItem HM_FensterNeu;
        private System.Windows.Forms.ToolStrip ts_MDIModulAnsichtToolBar;
        private System.Windows.Forms.ToolStripButton tbb_QuestionView;
        private System.Windows.Forms.ToolStripButton tbb_DisplayView;
        private System.Windows.Forms.ToolStripButton tbb_DiagrammView;
        private System.Windows.Forms.ToolStripButton tbb_TableView;
        private System.Windows.Forms.ToolStripButton tbb_ErrorView;
        private System.Windows.Forms.ToolStrip ts_GraphEdit;
        private System.Windows.Forms.ToolStripButton tbb_ShowGrid;
        private System.Windows.Forms.ToolStripButton tbb_ShowSymbols;
        private System.Windows.Forms.ToolStripButton tbb_CenterCursor;
        private System.Windows.Forms.ToolStripButton tbb_SaveGraphViewToPicture;
        private System.Windows.Forms.ToolStripButton tbb_SaveGraphToFile;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;
        private System.Windows.Forms.ToolStripButton tbb_ExportDiagramToExcelFile;
        private System.Windows.Forms.ToolStripButton tbb_ExportGraphViewToCSV;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbb_ShowLegend;
        private System.Windows.Forms.ToolStripButton tbb_TachoView;
        #endregion

        #region "Ereigniss Handles"
        public event EventHandler evh_ReadMeasuringValue;

        /// <summary>
        /// Forwards the display text to the view; like the other Set methods it catches any
        /// exception and writes it to the event log, so a failed update never reaches the caller.
        /// </summary>
        public void SetActualValue(string param_str_AnzeigeWert)
        {
            try
            {
                ma_ModulAnsicht.SetActualValue(param_str_AnzeigeWert);
            }
            catch (System.Exception ex)
            {
                // Frame 0 of a stack trace built here is this method itself; the line number read
                // from it is only filled in when symbol files are present, otherwise it is 0.
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Passes the lower alarm limit as text; any parsing or range check happens inside the
        /// view.
        /// </summary>
        public void SetMinAlarm(string param_str_MinAlarm)
        {
            try
            {
                ma_ModulAnsicht.SetMinAlarm(param_str_MinAlarm);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Passes the upper alarm limit as text, with the same logging on failure as the lower
        /// limit.
        /// </summary>
        public void SetMaxAlarm(string param_str_MaxAlarm)
        {
            try
            {
                ma_ModulAnsicht.SetMaxAlarm(param_str_MaxAlarm);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        public void SetMinValue(string param_str_MinValue)
        {
            try
            {
                ma_ModulAnsicht.SetMinValue(param_str_MinValue);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        public void SetMaxValue(string param_str_MaxValue)
        {
            try
            {
                ma_ModulAnsicht.SetMaxValue(param_str_MaxValue);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Hands the unit text to the view; the chart caption built on view changes uses the tag's
        /// unit instead, so the two are set independently.
        /// </summary>
        public void SetDisplayUnit(string param_str_DisplayUnit)
        {
            try
            {
                ma_ModulAnsicht.SetDisplayUnit (param_str_DisplayUnit);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

       #endregion

        #region "Properties"

        /// <summary>
        /// True only while both this form and the view are still initializing; once the constructor
        /// has ended, this form's part is always false.
        /// </summary>
        public bool Initializing
        {
            get 
            {
                return this.b_Initializing && ma_ModulAnsicht.Initializing; 
            }
        }

        public EBS20MGlobals.cl_EBS20MSettings Settings
        {
            get { return priv_Settings; }
            set { priv_Settings = value; }
        }

        /// <summary>
        /// Setting the tag also passes it to the view and renames the form from it, so a new tag
        /// updates the title at once.
        /// </summary>
        public EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag ModuleTag
        {
            get 
            {
                if (priv_Tag != null)
                {
                    return priv_Tag;
                }
                else
                {
                    return null;
                }
            }
            set 
            { 
                priv_Tag = value;
                ma_ModulAnsicht.ModuleTag = value;
                SetFormName();
                SetForIcon();
            }
        }

        public EBS20MGlobals.Globals.Pages ActiveTabPage
        {
            // Passes straight through to the view, which holds the page state.
            get { return ma_ModulAnsicht.ActiveTabPage; }
            set { this.ma_ModulAnsicht.ActiveTabPage = value; }
        }

        /// <summary>
        /// Builds the form's Name from the module's full identification and its title as that Name
        /// plus the module name, so an identification X with name Y gives "X - Y" and an empty
        /// module name leaves just "X". Nothing changes while the tag is null.
        /// </summary>
        private void SetFormName()
        {
            if (ModuleTag != null)
            {
                this.Name = ModuleTag.ModuleProperties.GetFullIdentification();
                if (ModuleTag.ModuleProperties.ModuleName != "")
                {
                    this.Text = this.Name + " - " + ModuleTag.ModuleProperties.ModuleName;
                }
                else
                {
                    this.Text = this.Name;
                }
            }
        }

        private void SetForIcon()
        {
        }

        /// <summary>
        /// Changing the language relabels both tool strips from the XML menu file and passes the
        /// language to the view; assigning the current value does nothing.
        /// </summary>
        public EASYBUSCommands.Sprache SystemLanguage
        {
            get { return priv_SystemLanguage; }
            set 
            {
                if (priv_SystemLanguage != value)
                {
                    priv_SystemLanguage = value;
                    // Uses the path properties rather than the fields, so relative paths are
                    // resolved before the strips are relabelled.
                    EASYBUSFunctions.MenuOperations.SetToolBarMenuNames(ref this.ts_GraphEdit, XMLPathAndFileName, IconPathAndFileName, SystemLanguage.ToString ());
                    EASYBUSFunctions.MenuOperations.SetToolBarMenuNames(ref this.ts_MDIModulAnsichtToolBar, XMLPathAndFileName, IconPathAndFileName, SystemLanguage.ToString());
                    ma_ModulAnsicht.Language = priv_SystemLanguage;
                } 
            }
        }

        public int UpdateInterval
        {
            get
            {
                return this.priv_i16_UpdateTime;
            }
            // Derives the view's timer interval as cycle time times the given factor, rounded by
            // Convert.ToInt32 and never below MinimalUpdateTime: a cycle time of 100 with factor 2
            // gives 200, which is raised to 333, while 500 with factor 3 gives 1500. It reads
            // ModuleTag, so a tag with ModuleProperties must already be set.
            set
            {
                this.priv_i16_UpdateTime = value;
                int iUpdateTime = Convert.ToInt32(((double)ModuleTag.ModuleProperties.CycleTime) * priv_i16_UpdateTime);
                if (iUpdateTime < MinimalUpdateTime)
                {
                    iUpdateTime = MinimalUpdateTime;
                }
                ma_ModulAnsicht.TimerUpdateInterval = iUpdateTime;
            }
        }

       /// <summary>
       /// A relative path is prefixed with the current directory and stored back,
       /// so the prefix is added only once: "Icons\\" becomes the current directory followed by
       /// "\\Icons\\". Rooted paths are kept as they are.
       /// </summary>
       public string IconPathAndFileName
        {
            get
            {
                if (!Path.IsPathRooted(str_IconPath))
                {
                    str_IconPath = SystemInfo.CurrentDirectory + "\\" + str_IconPath;
                }
                return str_IconPath;
            }
            set
            {
                if (!Path.IsPathRooted(value))
                {
                    str_IconPath = SystemInfo.CurrentDirectory + "\\" + value;
                }
                else
                {
                    str_IconPath = value;
                }
            }
        }

        /// <summary>
        /// Resolves like IconPathAndFileName and also pushes the resolved path to the view's
        /// XMLFile; the getter does this only when it resolves a relative path, the setter on every
        /// assignment.
        /// </summary>
        public string XMLPathAndFileName
        {
            get
            {
                if (!Path.IsPathRooted(str_XMLPath))
                {
                    str_XMLPath = SystemInfo.CurrentDirectory + "\\" + str_XMLPath;
                    ma_ModulAnsicht.XMLFile = str_XMLPath;
                }
                return str_XMLPath;
            }
            set
            {
                if (!Path.IsPathRooted(value))
                {
                    str_XMLPath = SystemInfo.CurrentDirectory + "\\" + value;
                }
                else
                {
                    str_XMLPath = value;
                }
                ma_ModulAnsicht.XMLFile = str_XMLPath;
            }
        }

       #endregion

        #region "Constructor"
        private string privstrDataBaseName;
        /// <summary>
        /// Builds the controls first, so the view exists before the tag is assigned, because the
        /// ModuleTag setter writes into the view. It then logs how long the build took, wires the
        /// events and sets the title.
        /// </summary>
        public MDIModulAnischt(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag param_ModuleTag, string instrDataBaseName)
        {
            b_Initializing = true;
            if (priv_EnhancedErrorLogging)
            {
                ErrorLogging.EventLogging.WriteEventLog("MDIModulAnischt() Initializing...", Assembly.GetExecutingAssembly(), EventLogEntryType.Information);
            }
            try
            {
                DateTime dte_StartTime = DateTime.UtcNow;
                // Must run before any use of ma_ModulAnsicht, which it creates with the database
                // name passed in here.
                InitializeComponent(instrDataBaseName);
                
                // A null tag leaves the default cl_Tag from the field initializer in place.
                if (param_ModuleTag != null)
                {
                    ModuleTag = param_ModuleTag;
                    ma_ModulAnsicht.ModuleTag = param_ModuleTag;
                }
                // Time is measured with UtcNow around the control build and written to the event
                // log in milliseconds as a success audit.
                TimeSpan tspRunTime = DateTime.UtcNow - dte_StartTime;
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " +
                                                        stackTrace.GetFrame(0).GetMethod() + "in File: " +
                                                        stackTrace.GetFrame(0).GetFileName() + " in Line: " +
                                                        stackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                                        " Time was:" + tspRunTime.TotalMilliseconds.ToString() + " mSec\n",
                                                        Assembly.GetExecutingAssembly(),
                                                        EventLogEntryType.SuccessAudit);
                // Labels both strips from the XML file and subscribes every handler, after the
                // controls and the tag are in place.
                InitializeComponents();
                SetFormName();
                SetForIcon();

                if (priv_EnhancedErrorLogging)
                {
                    ErrorLogging.EventLogging.WriteEventLog("MDIModulAnischt() Initializing finished...", Assembly.GetExecutingAssembly(), EventLogEntryType.SuccessAudit);
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
            // Runs even when construction failed and was logged, so Initializing reports false
            // afterwards in both cases.
            this.b_Initializing = false;
        }

        /// <summary>
        /// ResizeEnd fires once the user finishes a move or resize, so the view re-lays out its
        /// panels once instead of on every step.
        /// </summary>
        void MDIModulAnischt_ResizeEnd(object sender, EventArgs e)
        {
            this.ResizeComponent();
        }
        public void   ResizeComponent()
        {
            ma_ModulAnsicht.ResizePanels();
        }
        void MDIModulAnischt_Activated(object sender, EventArgs e)
        {
            this.SystemLanguage = this.priv_SystemLanguage;
            // Hands the main strip, the tag and the strip location saved at the last deactivation
            // to the listeners.
            Functions.RaiseEvent(evh_FormActivated, new object[] { this.ts_MDIModulAnsichtToolBar, this.ModuleTag, this.pt_ModulAnsichtToolBarLocation });
            // Only the graph and table pages use the graph strip, so only they announce it again,
            // with an empty diagram label.
            if (ma_ModulAnsicht.ActiveTabPage == EBS20MGlobals.Globals.Pages.GraphAnzeige)
            {
                Functions.RaiseEvent(evh_ShowDiagramMenu, new object[] { this.ts_GraphEdit, this.Text, this.pt_GraphEditLocation, this.priv_Tag, "", this });
            }
            else if (ma_ModulAnsicht.ActiveTabPage == EBS20MGlobals.Globals.Pages.TabellenAnzeige)
            {
                Functions.RaiseEvent(evh_ShowDiagramMenu, new object[] { this.ts_GraphEdit, this.Text, this.pt_GraphEditLocation, this.priv_Tag, "", this });
            }
            // The view is told it is active only after the strips have been announced.
            ma_ModulAnsicht.MDIChildWindowsIsAcitvated = true;
        }
        /// <summary>
        /// Raised with an object array holding the main tool strip, the module tag and the strip's
        /// last saved location.
        /// </summary>
        public event EventHandler evh_FormActivated = null;

        /// <summary>
        /// Raised with the main tool strip, its location at the moment of deactivation and this
        /// form.
        /// </summary>
        public event EventHandler evh_FormDeactivated = null;

        /// <summary>
        /// Raised with the graph strip, the form title, the strip's last location, the tag, a
        /// diagram label and this form; the label is empty when raised on activation.
        /// </summary>
        public event EventHandler evh_ShowDiagramMenu = null;
        /// <summary>
        /// Raised when the graph or table page stops being shown, when the large display changes
        /// visibility, and on deactivation; its array always starts with the graph strip.
        /// </summary>
        public event EventHandler evh_HideDiagramMenu = null;
        #endregion

        /// <summary>
        /// Remembers where the graph strip stood when the form last deactivated, so the next
        /// activation can hand the same position back to the listeners; it starts at 0,0.
        /// </summary>
        Point pt_GraphEditLocation = new Point();
        public Point GraphEditLocation
        {
            get
            {
                return pt_GraphEditLocation;
            }
        }

        /// <summary>
        /// Same role as the graph strip location, for the main tool strip.
        /// </summary>
        Point pt_ModulAnsichtToolBarLocation = new Point(); 
        public Point ModulAnsichtToolBarLocation
        {
            get
            {
                return pt_ModulAnsichtToolBarLocation;
            }
        }
        /// <summary>
        /// Reads both strip locations before raising the events, because listeners may move or
        /// detach the strips, and the saved points are what Activated passes back later.
        /// </summary>
        private void RemoveToolStripMenues()
        {
            try
            {

                this.pt_GraphEditLocation = ts_GraphEdit.Location;
                this.pt_ModulAnsichtToolBarLocation = ts_MDIModulAnsichtToolBar.Location;
                Functions.RaiseEvent(evh_FormDeactivated, new object[] {ts_MDIModulAnsichtToolBar, pt_ModulAnsichtToolBarLocation, this});
                Functions.RaiseEvent(evh_HideDiagramMenu, new object[] { ts_GraphEdit, pt_GraphEditLocation, this });
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

            }
        }

        /// <summary>
        /// Withdraws the strips first and then marks the view inactive; the view is only touched
        /// while the field still refers to it.
        /// </summary>
        void MDIModulAnischt_Deactivate(object sender, EventArgs e)
        {
            try
            {
                RemoveToolStripMenues();
                if (ma_ModulAnsicht != null)
                {
                    ma_ModulAnsicht.MDIChildWindowsIsAcitvated = false;
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Refuses the close while the MDI parent is closing; for any other reason the close goes
        /// ahead and first withdraws the strips, unregisters the view's events and disposes the
        /// view.
        /// </summary>
        void MDIModulAnischt_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Cancelling is the default here; only the branch below clears it.
                e.Cancel = true;
                if (e.CloseReason != CloseReason.MdiFormClosing)
                {
                    e.Cancel = false;
                    RemoveToolStripMenues();
                    ma_ModulAnsicht.UnregisterEvents();
                    ma_ModulAnsicht.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }
        #region "Methods"
        #region "private Methods"
        /// <summary>
        /// Creates the controls and lays them out at 96 DPI with fixed sizes. The menu and both
        /// tool strips start hidden, and the view fills the client area with the table page active
        /// and a timer interval of 1000 until UpdateInterval is set. The view is constructed with
        /// the stored database name, so that field must be set before it.
        /// </summary>
        private void InitializeComponent(string instrDataBaseName)
        {
            this.privstrDataBaseName = instrDataBaseName;
			this.ms_MDIModulAnsichtMainMenu = new System.Windows.Forms.MenuStrip();
            this.HM_Fenster = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_FensterNeu = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_MDIModulAnsichtToolBar = new System.Windows.Forms.ToolStrip();
            this.tbb_DisplayView = new System.Windows.Forms.ToolStripButton();
            this.tbb_DiagrammView = new System.Windows.Forms.ToolStripButton();
            this.tbb_TableView = new System.Windows.Forms.ToolStripButton();
            this.tbb_TachoView = new System.Windows.Forms.ToolStripButton();
            this.tbb_ErrorView = new System.Windows.Forms.ToolStripButton();
            this.tbb_QuestionView = new System.Windows.Forms.ToolStripButton();
            this.ts_GraphEdit = new System.Windows.Forms.ToolStrip();
            this.tbb_CenterCursor = new System.Windows.Forms.ToolStripButton();
            this.tbb_ShowSymbols = new System.Windows.Forms.ToolStripButton();
            this.tbb_ShowGrid = new System.Windows.Forms.ToolStripButton();
            this.tbb_ShowLegend = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbb_SaveGraphViewToPicture = new System.Windows.Forms.ToolStripButton();
            this.tbb_ExportGraphViewToCSV = new System.Windows.Forms.ToolStripButton();
            this.tbb_SaveGraphToFile = new System.Windows.Forms.ToolStripButton();
            this.tbb_ExportDiagramToExcelFile = new System.Windows.Forms.ToolStripButton();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.ms_MDIModulAnsichtMainMenu.SuspendLayout();
			this.ts_MDIModulAnsichtToolBar.SuspendLayout();
            this.ts_GraphEdit.SuspendLayout();
            this.ma_ModulAnsicht = new uc_ModulAnsicht(privstrDataBaseName);
            this.SuspendLayout();
            // 
            // ms_MDIModulAnsichtMainMenu
            // 
            this.ms_MDIModulAnsichtMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_Fenster});
            this.ms_MDIModulAnsichtMainMenu.Location = new System.Drawing.Point(0, 0);
            this.ms_MDIModulAnsichtMainMenu.Name = "ms_MDIModulAnsichtMainMenu";
            this.ms_MDIModulAnsichtMainMenu.Size = new System.Drawing.Size(268, 24);
            this.ms_MDIModulAnsichtMainMenu.TabIndex = 0;
            this.ms_MDIModulAnsichtMainMenu.Text = "menuStrip1";
            this.ms_MDIModulAnsichtMainMenu.Visible = false;
            // 
            // HM_Fenster
            // 
            this.HM_Fenster.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_FensterNeu});
            this.HM_Fenster.Name = "HM_Fenster";
            this.HM_Fenster.Size = new System.Drawing.Size(77, 20);
            this.HM_Fenster.Text = "HM_Fenster";
            this.HM_Fenster.Visible = false;
            // 
            // HM_FensterNeu
            // 
            this.HM_FensterNeu.Name = "HM_FensterNeu";
            this.HM_FensterNeu.Size = new System.Drawing.Size(162, 22);
            this.HM_FensterNeu.Text = "HM_FensterNeu";
            // 
            // ts_MDIModulAnsichtToolBar
            // 
            this.ts_MDIModulAnsichtToolBar.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.ts_MDIModulAnsichtToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbb_DisplayView,
            this.tbb_DiagrammView,
            this.tbb_TableView,
            this.tbb_TachoView});
            this.ts_MDIModulAnsichtToolBar.Location = new System.Drawing.Point(0, 0);
            this.ts_MDIModulAnsichtToolBar.Name = "ts_MDIModulAnsichtToolBar";
            this.ts_MDIModulAnsichtToolBar.Size = new System.Drawing.Size(268, 25);
            this.ts_MDIModulAnsichtToolBar.TabIndex = 2;
            this.ts_MDIModulAnsichtToolBar.Text = "toolStrip1";
            this.ts_MDIModulAnsichtToolBar.Visible = false;
            // 
            // tbb_DisplayView
            // 
            this.tbb_DisplayView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_DisplayView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbb_DisplayView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_DisplayView.Name = "tbb_DisplayView";
            this.tbb_DisplayView.Size = new System.Drawing.Size(23, 22);
            this.tbb_DisplayView.Text = "tbb_DisplayView";
            // 
            // tbb_DiagrammView
            // 
            this.tbb_DiagrammView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_DiagrammView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbb_DiagrammView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_DiagrammView.Name = "tbb_DiagrammView";
            this.tbb_DiagrammView.Size = new System.Drawing.Size(23, 22);
            this.tbb_DiagrammView.Text = "tbb_DiagrammView";
            // 
            // tbb_TableView
            // 
            this.tbb_TableView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_TableView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbb_TableView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_TableView.Name = "tbb_TableView";
            this.tbb_TableView.Size = new System.Drawing.Size(23, 22);
            this.tbb_TableView.Text = "tbb_TableView";
            // 
            // tbb_TachoView
            // 
            this.tbb_TachoView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_TachoView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_TachoView.Name = "tbb_TachoView";
            this.tbb_TachoView.Size = new System.Drawing.Size(23, 22);
            this.tbb_TachoView.Text = "tbb_TachoView";
            // 
            // tbb_ErrorView
            // 
            this.tbb_ErrorView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_ErrorView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_ErrorView.Name = "tbb_ErrorView";
            this.tbb_ErrorView.Size = new System.Drawing.Size(27, 27);
            this.tbb_ErrorView.Text = "tbb_ErrorView";
            // 
            // tbb_QuestionView
            // 
            this.tbb_QuestionView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_QuestionView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_QuestionView.Name = "tbb_QuestionView";
            this.tbb_QuestionView.Size = new System.Drawing.Size(27, 27);
            this.tbb_QuestionView.Text = "tbb_QuestionView";
            // 
            // ts_GraphEdit
            // 
            this.ts_GraphEdit.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.ts_GraphEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbb_CenterCursor,
            this.tbb_ShowSymbols,
            this.tbb_ShowGrid,
            this.tbb_ShowLegend,
            this.toolStripSeparator1,
            this.tbb_SaveGraphViewToPicture,
            this.tbb_ExportGraphViewToCSV});
            this.ts_GraphEdit.Location = new System.Drawing.Point(0, 0);
            this.ts_GraphEdit.Name = "ts_GraphEdit";
            this.ts_GraphEdit.Size = new System.Drawing.Size(268, 25);
            this.ts_GraphEdit.TabIndex = 3;
            this.ts_GraphEdit.Text = "toolStrip1";
            this.ts_GraphEdit.Visible = false;
            // 
            // tbb_CenterCursor
            // 
            this.tbb_CenterCursor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_CenterCursor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbb_CenterCursor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_CenterCursor.Name = "tbb_CenterCursor";
            this.tbb_CenterCursor.Size = new System.Drawing.Size(23, 22);
            this.tbb_CenterCursor.Text = "tbb_CenterCursor";
            // 
            // tbb_ShowSymbols
            // 
            this.tbb_ShowSymbols.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_ShowSymbols.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbb_ShowSymbols.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_ShowSymbols.Name = "tbb_ShowSymbols";
            this.tbb_ShowSymbols.Size = new System.Drawing.Size(23, 22);
            this.tbb_ShowSymbols.Text = "tbb_ShowSymbols";
            // 
            // tbb_ShowGrid
            // 
            this.tbb_ShowGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_ShowGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbb_ShowGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_ShowGrid.Name = "tbb_ShowGrid";
            this.tbb_ShowGrid.Size = new System.Drawing.Size(23, 22);
            this.tbb_ShowGrid.Text = "tbb_ShowGrid";
            // 
            // tbb_ShowLegend
            // 
            this.tbb_ShowLegend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_ShowLegend.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbb_ShowLegend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_ShowLegend.Name = "tbb_ShowLegend";
            this.tbb_ShowLegend.Size = new System.Drawing.Size(23, 22);
            this.tbb_ShowLegend.Text = "toolStripButton1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbb_SaveGraphViewToPicture
            // 
            this.tbb_SaveGraphViewToPicture.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_SaveGraphViewToPicture.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbb_SaveGraphViewToPicture.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_SaveGraphViewToPicture.Name = "tbb_SaveGraphViewToPicture";
            this.tbb_SaveGraphViewToPicture.Size = new System.Drawing.Size(23, 22);
            this.tbb_SaveGraphViewToPicture.Text = "tbb_SaveGraphViewToPicture";
            // 
            // tbb_ExportGraphViewToCSV
            // 
            this.tbb_ExportGraphViewToCSV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_ExportGraphViewToCSV.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbb_ExportGraphViewToCSV.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_ExportGraphViewToCSV.Name = "tbb_ExportGraphViewToCSV";
            this.tbb_ExportGraphViewToCSV.Size = new System.Drawing.Size(23, 22);
            this.tbb_ExportGraphViewToCSV.Text = "tbb_ExportGraphViewToCSV";
            // 
            // tbb_SaveGraphToFile
            // 
            this.tbb_SaveGraphToFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_SaveGraphToFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_SaveGraphToFile.Name = "tbb_SaveGraphToFile";
            this.tbb_SaveGraphToFile.Size = new System.Drawing.Size(27, 27);
            this.tbb_SaveGraphToFile.Text = "tbb_SaveGraphToFile";
            // 
            // tbb_ExportDiagramToExcelFile
            // 
            this.tbb_ExportDiagramToExcelFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_ExportDiagramToExcelFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_ExportDiagramToExcelFile.Name = "tbb_ExportDiagramToExcelFile";
            this.tbb_ExportDiagramToExcelFile.Size = new System.Drawing.Size(27, 27);
            this.tbb_ExportDiagramToExcelFile.Text = "tbb_ExportDiagramToExcelFile";
            // 
            // ma_ModulAnsicht
            // 
            this.ma_ModulAnsicht.ActiveTabPage = EBS20MGlobals.Globals.Pages.TabellenAnzeige;
            this.ma_ModulAnsicht.BackColor = System.Drawing.SystemColors.Control;
            this.ma_ModulAnsicht.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ma_ModulAnsicht.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ma_ModulAnsicht.dblYAchsenSkalierungMax = 0;
            this.ma_ModulAnsicht.dblYAchsenSkalierungMin = 0;
            this.ma_ModulAnsicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ma_ModulAnsicht.Error = false;
            this.ma_ModulAnsicht.Location = new System.Drawing.Point(0, 25);
            this.ma_ModulAnsicht.MDIChildWindowsIsAcitvated = false;
            this.ma_ModulAnsicht.ModuleTag = null;
            this.ma_ModulAnsicht.Name = "ma_ModulAnsicht";
            this.ma_ModulAnsicht.Size = new System.Drawing.Size(268, 202);
            this.ma_ModulAnsicht.TabIndex = 4;
            this.ma_ModulAnsicht.TimerUpdateInterval = 1000;
            // 
            // MDIModulAnischt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(268, 227);
            this.Controls.Add(this.ts_GraphEdit);
            this.Controls.Add(this.ma_ModulAnsicht);            
            this.Controls.Add(this.ts_MDIModulAnsichtToolBar);
            this.Controls.Add(this.ms_MDIModulAnsichtMainMenu);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.ms_MDIModulAnsichtMainMenu;
            this.Name = "MDIModulAnischt";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "MDIModulAnischt";
            this.ms_MDIModulAnsichtMainMenu.ResumeLayout(false);
            this.ms_MDIModulAnsichtMainMenu.PerformLayout();
            this.ts_MDIModulAnsichtToolBar.ResumeLayout(false);
            this.ts_MDIModulAnsichtToolBar.PerformLayout();
            this.ts_GraphEdit.ResumeLayout(false);
            this.ts_GraphEdit.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Initialisiert Toolbar und Menü und meldet die Ereignisse an
        /// </summary>
        private void InitializeComponents()
        {
            // Toolbar and menu labelling run first. Every handler below is subscribed here, once
            // per call, so calling this method a second time would run each handler twice per
            // event.
            try
            {
                InitializeToolBar();
                InitializeMainMenu();
                ma_ModulAnsicht.evh_GrapAnzeigeVisibleChanged += new System.EventHandler(ModulAnsicht_evh_GrapAnzeigeVisibleChanged);
                ma_ModulAnsicht.evh_TabellenAnzeigeVisibleChanged += new System.EventHandler(ma_ModulAnsicht_evh_TabellenAnzeigeVisibleChanged);
                ma_ModulAnsicht.evh_GrossAnzeigeVisibleChanged += new System.EventHandler(ma_ModulAnsicht_evh_GrossAnzeigeVisibleChanged);
                this.tbb_DisplayView.Click += new System.EventHandler(tbb_DisplayView_Click);
                this.tbb_DiagrammView.Click += new System.EventHandler(tbb_DiagrammView_Click);
                this.tbb_TableView.Click += new System.EventHandler(tbb_TableView_Click);
                this.tbb_ShowGrid.Click += new System.EventHandler(tbb_ShowGrid_Click);
                this.tbb_ShowSymbols.Click += new System.EventHandler(tbb_ShowSymbols_Click);
                this.Deactivate += new System.EventHandler(MDIModulAnischt_Deactivate);
                this.Activated += new System.EventHandler(MDIModulAnischt_Activated);
                this.VisibleChanged += new System.EventHandler(MDIModulAnischt_VisibleChanged);
                this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(MDIModulAnischt_FormClosing);
                this.ResizeEnd += new System.EventHandler(MDIModulAnischt_ResizeEnd);
                this.tbb_ShowLegend.Click += new System.EventHandler(tbb_ShowLegend_Click);
                this.tbb_CenterCursor.Click += new System.EventHandler(tbb_CenterCursor_Click);
                this.tbb_ExportDiagramToExcelFile.Click += new System.EventHandler(tbb_ExportDiagramToExcelFile_Click);
                this.tbb_SaveGraphToFile.Click += new System.EventHandler(tbb_SaveGraphToFile_Click);
                this.tbb_SaveGraphViewToPicture.Click += new System.EventHandler(tbb_SaveGraphViewToPicture_Click);
                this.tbb_ExportGraphViewToCSV.Click += new System.EventHandler(tbb_ExportGraphViewToCSV_Click);
                this.tbb_TachoView.Click += new System.EventHandler(tbb_TachoView_Click);
                // The dial view button is hidden after its click handler is wired, so the dial
                // page cannot be reached from this toolbar.
                this.tbb_TachoView.Visible = false;
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Switches the graph buttons as a group; the spreadsheet and CSV buttons are forced hidden
        /// whatever the argument, so the table handler calls it before ShowTableIcons to keep its
        /// CSV button.
        /// </summary>
        private void ShowGraphIcons(bool param_GraphIconsVisible)
        {
            this.tbb_CenterCursor.Visible = param_GraphIconsVisible;
            this.tbb_ExportDiagramToExcelFile.Visible = false;
            this.tbb_ExportGraphViewToCSV.Visible = false;
            this.tbb_SaveGraphToFile.Visible = param_GraphIconsVisible;
            this.tbb_SaveGraphViewToPicture.Visible = param_GraphIconsVisible;
            this.tbb_ShowGrid.Visible = param_GraphIconsVisible;
            this.tbb_ShowLegend.Visible = param_GraphIconsVisible;
            this.tbb_ShowSymbols.Visible = param_GraphIconsVisible;
        }

        /// <summary>
        /// Shows at most the CSV button and hides all the others, so calling it after
        /// ShowGraphIcons(true) would hide the graph buttons again.
        /// </summary>
        private void ShowTableIcons(bool param_GraphIconsVisible)
        {
            this.tbb_CenterCursor.Visible = false;
            this.tbb_ExportDiagramToExcelFile.Visible = false;
            this.tbb_ExportGraphViewToCSV.Visible = param_GraphIconsVisible;
            this.tbb_SaveGraphToFile.Visible = false;
            this.tbb_SaveGraphViewToPicture.Visible = false;
            this.tbb_ShowGrid.Visible = false;
            this.tbb_ShowLegend.Visible = false;
            this.tbb_ShowSymbols.Visible = false;
        }

        /// <summary>
        /// Setzt die Menüs auf den aktuell ausgewählten DefaultText in der ausgewählte Sprache
        /// </summary>
        private void InitializeMainMenu()
        {
            try
            {
                string str;
                // Uses the raw fields, which are already absolute here because InitializeToolBar
                // ran first and resolved them through the properties.
                MenuOperations.SetMainMenuNames(ref this.ms_MDIModulAnsichtMainMenu, this.str_XMLPath, this.str_IconPath, this.SystemLanguage.ToString (), out str);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Setzt die Toolbar auf den aktuell ausgewählten DefaultText in der ausgewählte Sprache
        /// </summary>
        private void InitializeToolBar()
        {
            try
            {
                // The first call reads the properties, which resolve the relative paths and store
                // them back, so the second call's raw fields are already absolute; the two lines
                // must stay in this order.
                MenuOperations.SetToolBarMenuNames(ref this.ts_MDIModulAnsichtToolBar, this.XMLPathAndFileName, this.IconPathAndFileName, this.SystemLanguage.ToString());
                MenuOperations.SetToolBarMenuNames(ref this.ts_GraphEdit, this.str_XMLPath, this.str_IconPath, this.SystemLanguage.ToString());
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        #endregion

        #region "Public functions"

        /// <summary>
        /// Accepts values for every module but passes on only those whose module index and
        /// recording index both match this form's tag; any other value is dropped. Exceptions, for
        /// instance from a tag without ModuleProperties, are logged and not rethrown.
        /// </summary>
        public void UpdateValues(cl_MeasuredValues MeasuredValue)
        {
            try
            {
                TimeSpan tspProcessTime = System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime;
                int IThreads = System.Diagnostics.Process.GetCurrentProcess().Threads.Count;
                bool bResponding = System.Diagnostics.Process.GetCurrentProcess().Responding;


                if ((MeasuredValue.ModulIndex == priv_Tag.ModuleProperties.ModuleIndexInDatabase) &&
                    (MeasuredValue.AufzeichnungsIndex == priv_Tag.ModuleProperties.AufzeichnungsIndexInDatabase) &&
                    (ma_ModulAnsicht != null))
                {
                        ma_ModulAnsicht.UpdateMeasuringValue(MeasuredValue);
                }
                // The main strip is revealed on the first call even when that value was filtered
                // out, and the flag keeps later calls from touching it again.
                if (!b_ReceivedValue)
                {
                    b_ReceivedValue = true;
                    this.ts_MDIModulAnsichtToolBar.Visible = true;
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        #endregion


        /// <summary>
        /// Ereigniß on Anzeige der Grafik
        /// </summary>
        private void ModulAnsicht_evh_GrapAnzeigeVisibleChanged(object sender, EventArgs e)
        {
            // The sender is an object array whose first element is the graph control; its Visible
            // state chooses between showing the graph buttons with a caption and hiding them.
            try
            {
                if (((sender as Object[])[0] as GraphAnzeige).Visible)
                {
                    // Table buttons are cleared first because ShowTableIcons also hides the graph
                    // buttons; in the reverse order they would end up hidden.
                    this.ShowTableIcons(false);
                    this.ShowGraphIcons(true);
                    // The caption is the localised measurement name followed by the localised unit
                    // in brackets, in the form "<measurement> [<unit>]".
                    string strDiagrammBezeichnung = EASYBUSFunctions.Functions.GetMeasurmentString(priv_Tag.ModuleProperties.AnzeigeMessArt, this.priv_SystemLanguage);
                    strDiagrammBezeichnung += " [" + EASYBUSFunctions.Functions.GetUnitString(priv_Tag.ModuleProperties.AnzeigeMessEinheit, priv_SystemLanguage) + "]";
                    Functions.RaiseEvent(evh_ShowDiagramMenu, new object[] { this.ts_GraphEdit, this.Text, this.pt_GraphEditLocation, this.priv_Tag, strDiagrammBezeichnung, this });
                }
                else
                {
                    // Only the graph buttons are hidden here; the buttons of the view that became
                    // visible are set by that view's own event.
                    this.ShowGraphIcons(false);
                    Functions.RaiseEvent(evh_HideDiagramMenu, new object[] { this.ts_GraphEdit, null, this.pt_GraphEditLocation, this });
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

            }
        }

        private void ma_ModulAnsicht_evh_TabellenAnzeigeVisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as the graph handler, but the first element is the table control;
                // the graph buttons are hidden first, so the CSV button stays visible.
                if (((sender as Object[])[0] as TabellenAnzeige).Visible)
                {
                    this.ShowGraphIcons(false);
                    this.ShowTableIcons(true);
                    string strDiagrammBezeichnung = EASYBUSFunctions.Functions.GetMeasurmentString(priv_Tag.ModuleProperties.AnzeigeMessArt, this.priv_SystemLanguage);
                    strDiagrammBezeichnung += " [" + EASYBUSFunctions.Functions.GetUnitString(priv_Tag.ModuleProperties.AnzeigeMessEinheit, priv_SystemLanguage) + "]";
                    Functions.RaiseEvent(evh_ShowDiagramMenu, new object[] { this.ts_GraphEdit, this.Text, this.pt_GraphEditLocation, this.priv_Tag, strDiagrammBezeichnung, this });
                }
                else
                {
                    this.ShowTableIcons(false);
                    Functions.RaiseEvent(evh_HideDiagramMenu, new object[] { this.ts_GraphEdit, null, this.pt_GraphEditLocation, this });
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

            }
        }

        private void ma_ModulAnsicht_evh_GrossAnzeigeVisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // The graph buttons and the diagram menu are hidden whether the large display
                // became visible or not; the visible branch additionally clears the table buttons.
                if (((sender as Object[])[0] as GrossAnzeige).Visible)
                {
                    this.ShowTableIcons(false);
                    this.ShowGraphIcons(false);
                }
                this.ShowGraphIcons(false);
                Functions.RaiseEvent(evh_HideDiagramMenu, new object[] { this.ts_GraphEdit, null, this.pt_GraphEditLocation, this });
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

            }
        }
        /// <summary>
        /// Asks the view to show the chart page; the strip buttons change only when the view
        /// reports a visibility change.
        /// </summary>
        private void tbb_DiagrammView_Click(object sender, EventArgs e)
        {
            ma_ModulAnsicht.SetTabPage(Globals.Pages.GraphAnzeige);
        }

        private void tbb_DisplayView_Click(object sender, EventArgs e)
        {
            ma_ModulAnsicht.SetTabPage (Globals.Pages.GrossAnzeige);
        }

        /// <summary>
        /// Asks the view to show the table page and also sets tbb_ErrorView visible.
        /// </summary>
        private void tbb_TableView_Click(object sender, EventArgs e)
        {
            ma_ModulAnsicht.SetTabPage(Globals.Pages.TabellenAnzeige);
            this.tbb_ErrorView.Visible = true;
        }

        private void tbb_TachoView_Click(object sender, EventArgs e)
        {
            ma_ModulAnsicht.SetTabPage(Globals.Pages.TachometerAnzeige);
            this.tbb_ErrorView.Visible = true;
        }

        #region "Events to child windows"

        /// <summary>
        /// Re-lays out the view's panels whenever the form is shown or hidden, not only after a
        /// user resize.
        /// </summary>
        void MDIModulAnischt_VisibleChanged(object sender, EventArgs e)
        {
            ma_ModulAnsicht.ResizePanels();
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            ma_ModulAnsicht.IncreaseLabel();
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            ma_ModulAnsicht.DisplayMeasuringValueOnly();
        }
        #endregion

        /// <summary>
        /// Showing or hiding the form also re-lays out the panels through VisibleChanged.
        /// </summary>
        public void ShowPanel()
        {
            this.Visible = true;
        }
        public void HidePanel()
        {
            this.Visible = false;
        }

        public void IncreaseLabelSize()
        {
            ma_ModulAnsicht.IncreaseLabel();
        }


        #endregion

        /// <summary>
        /// Flips the gridlines and passes the current symbol setting through unchanged, so the grid
        /// and symbol toggles never reset each other.
        /// </summary>
        private void tbb_ShowGrid_Click(object sender, EventArgs e)
        {
            ma_ModulAnsicht.ChangeDiagrammStyle(!ma_ModulAnsicht.ShowGridlines, ma_ModulAnsicht.ShowSymbols);
        }

        /// <summary>
        /// Flips the symbols and keeps the current gridline setting.
        /// </summary>
        private void tbb_ShowSymbols_Click(object sender, EventArgs e)
        {
            ma_ModulAnsicht.ChangeDiagrammStyle(ma_ModulAnsicht.ShowGridlines, !ma_ModulAnsicht.ShowSymbols);
        }

        private void tbb_CenterCursor_Click(object sender, EventArgs e)
        {
            this.ma_ModulAnsicht.AddAndCenterCursor();
        }

        /// <summary>
        /// Preselects the sixth filter entry, TIF, and the form's Name as file name; after the
        /// dialog, the chosen filter index decides the format, not the extension the user typed.
        /// </summary>
        private void tbb_SaveGraphViewToPicture_Click(object sender, EventArgs e)
        {
            string strFilter = "Bitmap (*.BMP)|*.BMP|Extended Metafile (*.EMF)|*.EMF|Graphics Interchange (*.GIF)|*.GIF|Joint Photographics Expert Group (*.JPG)|*.JPG|W3C Portable Network Graphics (*.PNG)|*.PNG|Tag Image File (*.TIF)|*.TIF|Windows Metafile (*.WMF)|*.WMF";
            string strAusgeDateiName = "";
            this.SaveFileDialog.SupportMultiDottedExtensions = true;
            this.SaveFileDialog.Filter = strFilter;
            this.SaveFileDialog.FilterIndex = 6;
            this.SaveFileDialog.FileName = this.Name.ToString ();
            if (this.SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                ImageFormat PictureExportFormat = ImageFormat.Png;
                string strFilename = this.SaveFileDialog.FileName;
                // Filter indexes are 1-based in the order of the filter string; index 5, PNG, and
                // any index not listed fall to default, which may stand before case 6 because C#
                // matches the cases by value, not by position.
                switch (this.SaveFileDialog.FilterIndex)
                {
                    case 1:
                        PictureExportFormat = ImageFormat.Bmp;
                        strAusgeDateiName = ".BMP";
                        break;
                    case 2:
                        PictureExportFormat = ImageFormat.Emf;
                        strAusgeDateiName = ".EMF";
                        break;
                    case 3:
                        PictureExportFormat = ImageFormat.Gif;
                        strAusgeDateiName = ".GIF";
                        break;
                    case 4:
                        PictureExportFormat = ImageFormat.Jpeg;
                        strAusgeDateiName = ".JPG";
                        break;
                    default:
                        PictureExportFormat = ImageFormat.Png;
                        strAusgeDateiName = ".PNG";
                        break;
                    case 6:
                        PictureExportFormat = ImageFormat.Tiff;
                        strAusgeDateiName = ".TIF";
                        break;
                    case 7:
                        PictureExportFormat = ImageFormat.Wmf;
                        strAusgeDateiName = ".WMF";
                        break;
                }
                // Appends the format's extension when the name does not already contain it, so
                // "Chart" with index 4 becomes "Chart.JPG".
                if (!strFilename.ToUpperInvariant().Contains(strAusgeDateiName))
                {
                    strFilename += strAusgeDateiName;
                }
                ma_ModulAnsicht.SaveGraphViewAsPicture(strFilename, PictureExportFormat);
            }
        }

        /// <summary>
        /// Reuses the shared dialog and replaces only its filter, so the file name left by an
        /// earlier export is offered again.
        /// </summary>
        private void tbb_SaveGraphToFile_Click(object sender, EventArgs e)
        {
            string strFilter = "XML-Datei (*.XML)|*.XML";
            this.SaveFileDialog.Filter = strFilter;
            if (this.SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string strFilename = this.SaveFileDialog.FileName;
                ma_ModulAnsicht.SaveGraphToFile(strFilename);
            }
        }
        /// <summary>
        /// Raised with this form and the module and recording indexes, as a request for the data
        /// set behind the table.
        /// </summary>
        public event EventHandler evh_UpdateDataSetForTableView;
        /// <summary>
        /// _evh_BuildExcelTable listens on this event and expects its sender to be an object array
        /// with the DataSet first.
        /// </summary>
        private event EventHandler evh_DataSourceTableUpdated;

        /// <summary>
        /// Subscribes the builder for a single delivery, then requests the table data with this
        /// module's indexes.
        /// </summary>
        private void tbb_ExportDiagramToExcelFile_Click(object sender, EventArgs e)
        {
            this.evh_DataSourceTableUpdated += new System.EventHandler(_evh_BuildExcelTable);
            Functions.RaiseEvent(evh_UpdateDataSetForTableView, new object[] { this, (object)this.ModuleTag.ModuleProperties.ModuleIndexInDatabase, (object)this.ModuleTag.ModuleProperties.AufzeichnungsIndexInDatabase });
        }

        private void MA_ModulAnsicht_evh_UpdateDataSetForTableView(object sender, EventArgs e)
        {
            Functions.RaiseEvent(evh_UpdateDataSetForTableView, new object[] { this, (object)this.ModuleTag.ModuleProperties.ModuleIndexInDatabase, (object)this.ModuleTag.ModuleProperties.AufzeichnungsIndexInDatabase });
        }


        /// <summary>
        /// Unsubscribes itself first, so each request builds the file once; removing a new delegate
        /// instance works because delegates for the same method and target compare equal.
        /// </summary>
        private void _evh_BuildExcelTable(object sender, EventArgs e)
        {
            evh_DataSourceTableUpdated -= new System.EventHandler(_evh_BuildExcelTable);
            // Only the first table of the delivered set is exported.
            DataTable dtExport = ((sender as object[])[0] as DataSet).Tables[0];
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.ConformanceLevel = ConformanceLevel.Document;
            xmlSettings.NewLineChars = "\r\n";
            xmlSettings.IndentChars = "\t";
            xmlSettings.Indent = true;
            xmlSettings.Encoding = Encoding.UTF8;
            // Writes to the fixed path given here, UTF-8 encoded and indented with one tab per
            // level; an existing file at that path is overwritten.
            XmlTextWriter xmlOutput = new XmlTextWriter(@"C:\Ecxel2003.XML", Encoding.UTF8);
            xmlOutput.Formatting = Formatting.Indented;
            xmlOutput.Indentation = 1;
            xmlOutput.IndentChar = '\t';
            xmlOutput.WriteStartDocument();
            // The processing instruction marks the document as a spreadsheet, so spreadsheet
            // programs open it as a workbook rather than as plain XML.
            xmlOutput.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
            xmlOutput.WriteStartElement("Workbook");
            xmlOutput.WriteAttributeString("xmlns", "c", null, "urn:schemas-microsoft-com:office:component:spreadsheet");
            xmlOutput.WriteAttributeString("xmlns", "html", null, "http://www.w3.org/TR/REC-html40"); xmlOutput.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office"); xmlOutput.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance"); xmlOutput.WriteAttributeString("xmlns", "urn:schemas-microsoft-com:office:spreadsheet");
            xmlOutput.WriteAttributeString("xmlns", "x2", null, "http://schemas.microsoft.com/office/excel/2003/xml"); xmlOutput.WriteAttributeString("xmlns", "ss", null, "urn:schemas-microsoft-com:office:spreadsheet");
            xmlOutput.WriteAttributeString("xmlns", "x", null, "urn:schemas-microsoft-com:office:excel");

            xmlOutput.WriteStartElement("OfficeDocumentSettings");
            xmlOutput.WriteAttributeString("xmlns", "urn:schemas-microsoft-com:office:office");
            xmlOutput.WriteStartElement("Colors");
            xmlOutput.WriteStartElement("Color");
            xmlOutput.WriteElementString("Index", "3");
            xmlOutput.WriteElementString("RGB", "#c0c0c0");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Color");
            xmlOutput.WriteElementString("Index", "4");
            xmlOutput.WriteElementString("RGB", "#ff0000");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteEndElement();
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("ExcelWorkbook");
            xmlOutput.WriteAttributeString("xmlns", "urn:schemas-microsoft-com:office:excel");
            xmlOutput.WriteElementString("WindowHeight", "9000");
            xmlOutput.WriteElementString("WindowWidth", "13860");
            xmlOutput.WriteElementString("WindowTopX", "240");
            xmlOutput.WriteElementString("WindowTopY", "75");
            xmlOutput.WriteElementString("ProtectStructure", "False");
            xmlOutput.WriteElementString("ProtectWindows", "False");
            xmlOutput.WriteEndElement();
            // Style definitions; the table refers to ta1, date cells use ce1 with a general-date
            // format and number cells use ce2 with a general format.
            xmlOutput.WriteStartElement("Styles");
            xmlOutput.WriteStartElement("Style");
            xmlOutput.WriteAttributeString("ss", "ID", null, "Default");
            xmlOutput.WriteAttributeString("ss", "Name", null, "Default");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Style");
            xmlOutput.WriteAttributeString("ss", "ID", null, "Result");
            xmlOutput.WriteAttributeString("ss", "Name", null, "Result");
            xmlOutput.WriteStartElement("Font");
            xmlOutput.WriteAttributeString("ss", "Bold", null, "1");
            xmlOutput.WriteAttributeString("ss", "Italic", null, "1");
            xmlOutput.WriteAttributeString("ss", "Underline", null, "Single");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("NumberFormat");
            xmlOutput.WriteAttributeString("ss", "Format", null, "Fixed");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Style");
            xmlOutput.WriteAttributeString("ss", "ID", null, "Result2");
            xmlOutput.WriteAttributeString("ss", "Name", null, "Result2");
            xmlOutput.WriteStartElement("Font");
            xmlOutput.WriteAttributeString("ss", "Bold", null, "1");
            xmlOutput.WriteAttributeString("ss", "Italic", null, "1");
            xmlOutput.WriteAttributeString("ss", "Underline", null, "Single");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("NumberFormat");
            xmlOutput.WriteAttributeString("ss", "Format", null, "General");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Style");
            xmlOutput.WriteAttributeString("ss", "ID", null, "Heading");
            xmlOutput.WriteAttributeString("ss", "Name", null, "Heading");
            xmlOutput.WriteStartElement("Alignment");
            xmlOutput.WriteAttributeString("ss", "Horizontal", null, "Center");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Font");
            xmlOutput.WriteAttributeString("ss", "Bold", null, "1");
            xmlOutput.WriteAttributeString("ss", "Italic", null, "1");
            xmlOutput.WriteAttributeString("ss", "Size", null, "16");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Style");
            xmlOutput.WriteAttributeString("ss", "ID", null, "Heading1");
            xmlOutput.WriteAttributeString("ss", "Name", null, "Heading1");
            xmlOutput.WriteStartElement("Alignment");
            xmlOutput.WriteAttributeString("ss", "Horizontal", null, "Center");
            xmlOutput.WriteAttributeString("ss", "Rotate", null, "90");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Font");
            xmlOutput.WriteAttributeString("ss", "Bold", null, "1");
            xmlOutput.WriteAttributeString("ss", "Italic", null, "1");
            xmlOutput.WriteAttributeString("ss", "Size", null, "16");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Style"); // co1
            xmlOutput.WriteAttributeString("ss", "ID", null, "co1");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Style"); // co2
            xmlOutput.WriteAttributeString("ss", "ID", null, "co2");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Style"); // ta1
            xmlOutput.WriteAttributeString("ss", "ID", null, "ta1");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Style");
            xmlOutput.WriteAttributeString("ss", "ID", null, "ce1");
            xmlOutput.WriteStartElement("NumberFormat");
            xmlOutput.WriteAttributeString("ss", "Format", null, "General Date");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Style");
            xmlOutput.WriteAttributeString("ss", "ID", null, "ce2");
            xmlOutput.WriteStartElement("NumberFormat");
            xmlOutput.WriteAttributeString("ss", "Format", null, "General");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteEndElement();
            xmlOutput.WriteEndElement();
            // The worksheet is named after the DataTable's TableName.
            xmlOutput.WriteStartElement("ss:Worksheet");
            xmlOutput.WriteAttributeString("ss", "Name", null, dtExport.TableName.ToString());

            xmlOutput.WriteStartElement("Table");
            xmlOutput.WriteAttributeString("ss", "StyleID", null, "ta1");
            // Only the first two columns get explicit widths; any further column keeps the default
            // width.
            xmlOutput.WriteStartElement("Column");
            xmlOutput.WriteAttributeString("ss", "Width", null, "142");
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("Column");
            xmlOutput.WriteAttributeString("ss", "Width", null, "120");
            xmlOutput.WriteEndElement();
            // Header row, holding one string cell per DataColumn with the column's name.
            xmlOutput.WriteStartElement("Row");
            xmlOutput.WriteAttributeString("ss", "Height", null, "13");
            xmlOutput.WriteAttributeString("ss", "AutoFitHeight", null, "0");

            foreach (DataColumn column in dtExport.Columns)
            {
                xmlOutput.WriteStartElement("Cell");
                xmlOutput.WriteStartElement("Data");
                xmlOutput.WriteAttributeString("ss", "Type", null, "String");
                xmlOutput.WriteValue(column.ColumnName.ToString());
                xmlOutput.WriteEndElement();
                xmlOutput.WriteEndElement();
            }

            xmlOutput.WriteEndElement();

            // One spreadsheet row per DataRow; within it only DateTime and Double values carry
            // data, and values of any other type write an empty cell.
            foreach (DataRow dr in dtExport.Rows)
            {
                xmlOutput.WriteStartElement("Row");
                xmlOutput.WriteAttributeString("ss", "Height", null, "13");
                foreach (DataColumn dcolumn in dtExport.Columns)
                {
                    if (dr[dcolumn.ColumnName.ToString()].GetType().FullName == "System.DateTime")
                    {
                        // Dates are written as text in the pattern "yyyy-MM-ddTHH:mm:ss.fff", and
                        // the cell type is the CLR type name "DateTime", which the spreadsheet
                        // format also uses.
                        DateTime value = (DateTime)dr[dcolumn.ColumnName];
                        xmlOutput.WriteStartElement("Cell");
                        xmlOutput.WriteAttributeString("ss", "StyleID", null, "ce1");
                        xmlOutput.WriteStartElement("Data");
                        xmlOutput.WriteAttributeString("ss", "Type", null, dr[dcolumn.ColumnName.ToString()].GetType().Name);
                        xmlOutput.WriteValue(value.ToString("yyyy-MM-ddTHH:mm:ss.fff"));
                        xmlOutput.WriteEndElement();
                        xmlOutput.WriteEndElement();
                    }
                    else if (dr[dcolumn.ColumnName.ToString()].GetType().FullName == "System.Double")
                    {
                        // Doubles are formatted with the current culture and commas are then
                        // replaced by dots, so 3,5 under a German culture is written as 3.5.
                        double value = Convert.ToDouble(dr[dcolumn.ColumnName.ToString()]);
                        xmlOutput.WriteStartElement("Cell");
                        xmlOutput.WriteAttributeString("ss", "StyleID", null, "ce2");
                        xmlOutput.WriteStartElement("Data");
                        xmlOutput.WriteAttributeString("ss", "Type", null, "Number");
                        xmlOutput.WriteValue(value.ToString().Replace(",", "."));
                        xmlOutput.WriteEndElement();
                        xmlOutput.WriteEndElement();
                    }
                    else
                    {
                        xmlOutput.WriteStartElement("Cell");
                        xmlOutput.WriteEndElement();
                    }

                }
                xmlOutput.WriteEndElement();
            }
            // Ends the Table; WorksheetOptions follows inside the still-open Worksheet element
            // before the writer is flushed and closed.
            xmlOutput.WriteEndElement();
            xmlOutput.WriteStartElement("x:WorksheetOptions");
            xmlOutput.WriteEndElement();
            xmlOutput.Flush();
            xmlOutput.Close();

        }

        /// <summary>
        /// Exports the view's data set to CSV on a background worker using the CSV settings; the
        /// export starts only for a chosen name whose last three characters, in any case, are CSV.
        /// </summary>
        private void tbb_ExportGraphViewToCSV_Click(object sender, EventArgs e)
        {
            try
            {
                this.SaveFileDialog.Filter = "Comma Seperated Values (*.CSV)|*.CSV";
                this.SaveFileDialog.FilterIndex = 1;
                this.SaveFileDialog.FileName = this.Name.ToString();
                if (this.SaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Takes the last three characters and upper-cases them, so "Chart.csv" gives
                    // "CSV"; a name shorter than three characters makes Remove throw, and the
                    // catch logs it.
                    string strSelectetExtension = SaveFileDialog.FileName.Remove(0, SaveFileDialog.FileName.Length - 3).ToUpperInvariant();
                    if (strSelectetExtension == "CSV")
                    {
                        cl_ModulAnsicht.GraphAnzeige.ExportGraphDataToCSV expCSV = new GraphAnzeige.ExportGraphDataToCSV();
                        expCSV.SystemLanguage = this.SystemLanguage;
                        expCSV.XMLPathAndFileName = this.XMLPathAndFileName;
                        object objDataSet;
                        // The view hands out its data set as object; it is cast to DataSet below,
                        // so an object of another type would throw and be logged.
                        ma_ModulAnsicht.GetDataSet(out objDataSet);

                        // Separator, text delimiter, data reduction and time format come from the
                        // CSV settings, which are cast to cl_CSVSettings for each argument; the
                        // decimal point position and the tag come from the module.
                        expCSV.StartProgressInBackground((DataSet)objDataSet, this.SaveFileDialog.FileName,
                                                         ((cl_EBS20MSettings.cl_CSVSettings)this.Settings.CSV).SeperatorString,
                                                         ((cl_EBS20MSettings.cl_CSVSettings)this.Settings.CSV).TextSeperator,
                                                         ((cl_EBS20MSettings.cl_CSVSettings)this.Settings.CSV).DataReduction,
                                                         this.ModuleTag.ModuleProperties.AnzeigeDecimalPointPosition,
                                                         this.SystemLanguage,
                                                         this.ModuleTag,
                                                         ((cl_EBS20MSettings.cl_CSVSettings)this.Settings.CSV).UseWindowsTimeFormat);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

            }
        }

        /// <summary>
        /// Passes straight through to the view's y-axis scaling minimum, which the control build
        /// sets to 0.
        /// </summary>
        public double dblYAchsenSkalierungMin
        {
            get { return ma_ModulAnsicht.dblYAchsenSkalierungMin; }
            set { ma_ModulAnsicht.dblYAchsenSkalierungMin = value; }
        }

        /// <summary>
        /// Passes straight through to the view's y-axis scaling maximum, also set to 0 by the
        /// control build.
        /// </summary>
        public double dblYAchsenSkalierungMax
        {
            get { return ma_ModulAnsicht.dblYAchsenSkalierungMax ; }
            set{ ma_ModulAnsicht.dblYAchsenSkalierungMax = value;}
        }



        /// <summary>
        /// Toggles the legend by passing the inverse of the view's current legend visibility.
        /// </summary>
        private void tbb_ShowLegend_Click(object sender, EventArgs e)
        {
            ma_ModulAnsicht.ShowLegendInformation(!ma_ModulAnsicht.IsLegendVisible);
        }

        /// <summary>
        /// Releases the component container only when disposing explicitly, then hands on to
        /// Form.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
