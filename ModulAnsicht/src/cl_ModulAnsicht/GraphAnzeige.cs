/*
 * Plots measured values in a C1Chart in one of two modes. In live mode, tmr_ValueUpdate hands the
 * tag's last value to AddValue for a single series. In bound mode, AddDataSource attaches a
 * DataSet and splits its tables between the Y and Y2 axes by unit. Setup waits for the first
 * Application.Idle call; after that, chart and menu handlers raise flags that PrintGraphArea
 * consumes on idle, after a plot paint, to rebuild the time labels. Repaint is batched through
 * AllowUpdating (BeginUpdate/EndUpdate), and point labels are mirrored in the DataLabel column of
 * the SQLite table Messwerten.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using System.Drawing.Imaging;
using System.Collections;

namespace cl_ModulAnsicht
{
    /// <summary>
    /// The chart is driven from Windows Forms timers, Application.Idle and control events. The
    /// tag's LastMeasuringChanged handler only sets priv_b_TableUpdateNeeded; the value itself is
    /// read later, on a tmr_ValueUpdate tick. Members that touch the crosshair markers, the context
    /// menu or the layout dialog need the first idle pass to have run, because that pass creates
    /// them.
    /// </summary>
    public class GraphAnzeige : UserControl
    {
        /// <summary>
        /// When true, AddValue stops recomputing the Y axis range from each new value. It becomes
        /// true in the first idle pass when dblYAchsenSkalierungMin/Max hold a usable pair. It
        /// takes the dialog's AutoRange answer after the SkalierungsAuswahl dialog closes with OK.
        /// It goes back to false when that dialog raises evh_DisableUserAxisScale.
        /// </summary>
        private bool b_MinAndMaxWasSetByUser = false;
        /// <summary>
        /// Re-entry guard for c1c_Graph_ChartChanged. It is set inside that handler and cleared in
        /// its finally block, so it is only true while the handler body runs.
        /// </summary>
        private bool b_UpdatingAxis = false;
        /// <summary>
        /// Set by zoom, mouse-wheel, resize and AddDataSource. In bound mode this flag is what lets
        /// the idle pass refresh the alarm zones. PrintGraphArea treats it as one of its reasons to
        /// rebuild the time labels and clears it.
        /// </summary>
        private bool b_ZoomAction = false;

        /// <summary>
        /// Null means no file was given explicitly; the XMLPathAndFileName getter then supplies a
        /// default path.
        /// </summary>
        private string priv_XMLPathAndFileName = null;

        /// <summary>
        /// Path of the XML file from which the localized captions are read through XML_Helper (axis
        /// title, menu items, layout dialog texts). The getter never yields null: without a stored
        /// value it returns XML\HauptMenü.XML below NeedfulThings.SystemInfo.CurrentDirectory.
        /// </summary>
        public string XMLPathAndFileName
        {
            set
            {
                priv_XMLPathAndFileName = value;
                // Relabelling is limited to after the first idle pass, because NameStaticLabels
                // writes to menu items and to the layout dialog, and these only exist from then
                // on.
                if (b_Initialized)
                {
                    NameStaticLabels();
                }
            }
            get
            {
                if (priv_XMLPathAndFileName == null)
                {
                    return NeedfulThings.SystemInfo.CurrentDirectory + @"\XML\HauptMenü.XML";
                }
                else
                {
                    return priv_XMLPathAndFileName;
                }
            }
        }

        private EASYBUSCommands.Sprache priv_SystemLanguage;
        /// <summary>
        /// Language passed to the XML label lookups (as its ToString text) and to the
        /// EASYBUSFunctions unit and measurement strings. Changing it after initialization relabels
        /// the static texts at once. Texts composed from unit strings, such as the series legend,
        /// keep their old wording until they are rebuilt.
        /// </summary>
        public EASYBUSCommands.Sprache SystemLanguage
        {
            set
            {
                priv_SystemLanguage = value;
                if (b_Initialized)
                {
                    NameStaticLabels();
                }
            }
            get
            {
                return priv_SystemLanguage;
            }
        }

        public short DezimalPunktPosition = 0;
        /// <summary>
        /// True from the start of the constructor until the first idle pass has finished
        /// InitializeComponents and the naming steps.
        /// </summary>
        public bool Initializing = false;

        /// <summary>
        /// Path of the SQLite file holding the Messwerten table, fixed by the constructor. Every
        /// database method opens its own connection from this value.
        /// </summary>
        private string privstrDataBaseName = null;
        private string DataBaseName
        {
            get
            {
                return privstrDataBaseName;
            }
        }

        /// <summary>
        /// Backing field of MDIChildWindowsIsAcitvated. Its value decides whether
        /// TimerUpdateInterval returns the stored interval or the cycle-based one. It also decides
        /// whether mouse moves snap the crosshair in live mode.
        /// </summary>
        private bool priv_b_MDIChildWindowsIsActivated = false;

        /// <summary>
        /// Interval to restore on deactivation. While the window is activated, the
        /// TimerUpdateInterval setter writes here instead of to priv_i32_TimerUpdateInterval, so a
        /// value set during activation only takes effect after deactivation.
        /// </summary>
        private int priv_i32_OldTimerUpdateInterval;

        /// <summary>
        /// Created in the first idle pass. Each tick re-reads TimerUpdateInterval and sets
        /// AllowUpdating to true, which releases the chart's BeginUpdate state and so sets the pace
        /// of repaints.
        /// </summary>
        private System.Windows.Forms.Timer UpdateTimer = null;

        /// <summary>
        /// Set by the chart's Transform event (a zoom, pan or scale done with the mouse).
        /// PrintGraphArea consumes it as a reason to rebuild the time labels.
        /// </summary>
        private bool b_InteractionPerformed = false;
        /// <summary>
        /// 500 ms timer, created in InitializeComponents, that blinks the chart background while
        /// Error is true.
        /// </summary>
        private System.Windows.Forms.Timer tmr_ErrorTimer;
        /// <summary>
        /// Time stamp of the last AddValue call that appended a point;
        /// ts_TimeDifferenceToLastAddedValue is measured against it.
        /// </summary>
        private DateTime dt_TimeWhenValueWasAdded;
        /// <summary>
        /// Elapsed time between the last append and the moment AddValue measured it.
        /// c1c_Graph_ChartChanged resets it to zero.
        /// </summary>
        private TimeSpan ts_TimeDifferenceToLastAddedValue = new TimeSpan(0);
        /// <summary>
        /// Threshold compared in c1c_Graph_ChartChanged: ten module cycles, capped at 10 000 ms, as
        /// set by AddValue.
        /// </summary>
        private TimeSpan ts_TimeWhenUpdateIsNeeded = new TimeSpan(0);
        /// <summary>
        /// Holds the chart's default label style after InitializeComponents has styled it.
        /// </summary>
        private C1.Win.C1Chart.Style LabelStyle;
        /// <summary>
        /// Crosshair markers on the X, Y and Y2 axes, created by AddCrossHairMarker. A Transparent
        /// color on vl_XCursor means the crosshair is off; SnapCursorAktualisieren and
        /// c1c_Graph_MouseMove test exactly that.
        /// </summary>
        private C1.Win.C1Chart.ValueLabel vl_XCursor;
        private C1.Win.C1Chart.ValueLabel vl_YCursor;
        private C1.Win.C1Chart.ValueLabel vl_Y1Cursor;

        /// <summary>
        /// Context menu of the chart and its items, built by InitializeGraphContextMenu during the
        /// first idle pass. cms_Opened rearranges the top level and the zoom submenus each time the
        /// menu opens. The item Names double as the keys for their XML captions.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cms_GraphContextMenue;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenu_Zoom;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_Zoom_Undo;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_Zoom_Auswahl;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_Zoom_Y;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_Zoom_Y2;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenu_Scale;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_Zoom_MausRadZoom;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_Zoom_MausRadZoom_X;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_DataLabel;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_DataLabel_Add;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_DataLabel_Remove;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_DataLabel_Rename;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DropDownMenuItem_PrintChart;

        /// <summary>
        /// Dialog used by c1c_Graph_MouseDoubleClick to change line color, line width and symbol
        /// color of the dashed (selected) series. Its captions come from NameGraphLayoutForm.
        /// </summary>
        private ModulAnsicht.GraphLayoutSelector gls_GraphLayoutSeletor;
        /// <summary>
        /// UTC time of the last time-label rebuild in PrintGraphArea; the constructor sets the
        /// first value.
        /// </summary>
        private DateTime priv_dt_GraphUpdateTime;
        /// <summary>
        /// Half of the module cycle time, computed in UpdateAfterChangingModuleTag.
        /// </summary>
        private TimeSpan _ts_HalfQueryTime;
        /// <summary>
        /// One-shot timer that re-attaches c1c_Graph_MouseMove 125 ms after that handler detached
        /// itself. This limits crosshair snapping to at most about eight updates per second.
        /// </summary>
        private System.Windows.Forms.Timer priv_tmr_NichtAufMausBewegungReagieren;

        /// <summary>
        /// Detaches the handlers that tie this control to the module tag and to its two polling
        /// timers. tmr_ErrorTimer is only assigned in InitializeComponents, so this method expects
        /// the first idle pass to have run.
        /// </summary>
        public void UnregisterEvents()
        {
            if (priv_Tag != null)
            {
                // The tag's event holds a reference to this control, so the subscription must be
                // released or the tag keeps the control reachable.
                priv_Tag.ModuleProperties.evh_LastMeasuringChanged -= new EventHandler(ModuleProperties_evh_LastMeasuringChanged);
            }
            // Removing with a freshly created delegate works because delegates compare equal when
            // their target and method match.
            tmr_ValueUpdate.Tick -= new EventHandler(tmr_TableUpdate_Tick);
            tmr_ErrorTimer.Tick -= new EventHandler(tmr_ErrorTimer_Tick);
        }


        /// <summary>
        /// Raised by the MDIChildWindowsIsAcitvated setter. GraphAnzeige_evh_MDIChildWasAcitvated
        /// and GraphAnzeige_evh_MDIChildWasDeactivated handle them; InitializeComponents attaches
        /// both handlers.
        /// </summary>
        private event EventHandler evh_MDIChildWasAcitvated;
        private event EventHandler evh_MDIChildWasDeactivated;

        /// <summary>
        /// Set by the hosting window, and only an actual change raises an event. The flag is stored
        /// before the event is raised, so the handlers already see the new state when they read
        /// TimerUpdateInterval.
        /// </summary>
        public bool MDIChildWindowsIsAcitvated
        {
            set
            {
                if (priv_b_MDIChildWindowsIsActivated != value)
                {
                    priv_b_MDIChildWindowsIsActivated = value;
                    if (priv_b_MDIChildWindowsIsActivated == true)
                    {
                        NeedfulThings.Functions.RaiseEvent(evh_MDIChildWasAcitvated, new Object[] { true });
                    }
                    else
                    {
                        NeedfulThings.Functions.RaiseEvent(evh_MDIChildWasDeactivated, new Object[] { true });
                    }
                }
            }
            get
            {
                return priv_b_MDIChildWindowsIsActivated;
            }
        }
        /// <summary>
        /// Lower bound in ms. The TimerUpdateInterval getter ignores a stored interval below it,
        /// and activation switches UpdateTimer to exactly this value.
        /// </summary>
        private int priv_i32_MinimumUpdateInterval = 1000;
        /// <summary>
        /// Interval stored by the setter while the window is not activated. The getter returns it
        /// when it is at least the minimum.
        /// </summary>
        private int priv_i32_TimerUpdateInterval = 1000;

        /// <summary>
        /// Update period in ms for UpdateTimer. The setter ignores zero and negative values and
        /// caps at 45000 (60000 becomes 45000). It stores the value in priv_i32_TimerUpdateInterval
        /// when the window is not activated. While activated, it stores it in
        /// priv_i32_OldTimerUpdateInterval, where the deactivation handler picks it up.
        /// </summary>
        public int TimerUpdateInterval
        {
            set
            {
                if (value > 0)
                {
                    if (value > 45000) value = 45000;

                    if (MDIChildWindowsIsAcitvated == false)
                    {
                        if (priv_i32_TimerUpdateInterval != value)
                        {
                            priv_i32_TimerUpdateInterval = value;
                        }
                    }
                    else
                    {
                        if (priv_i32_OldTimerUpdateInterval != value)
                        {
                            priv_i32_OldTimerUpdateInterval = value;
                        }
                    }
                }
            }
            // A stored interval of at least the minimum wins while the window is not activated.
            // Otherwise the interval follows the mode. Live mode uses CycleTime - 500 (CycleTime
            // 2000 gives 1500); bound mode uses 250. Zero or negative results become 1000
            // (CycleTime 300 gives -200, then 1000).
            get
            {
                int i32_TimerInterval = priv_i32_MinimumUpdateInterval;
                try
                {
                    // No DataSource means live mode, where the interval follows the module cycle
                    // time.
                    if (c1c_Graph.DataSource == null)
                    {
                        i32_TimerInterval = (Convert.ToInt32(ModuleTag.ModuleProperties.CycleTime)) - 500;
                    }
                    else
                    {
                        i32_TimerInterval = 250;
                    }
                    if (i32_TimerInterval <= 0)
                    {
                        i32_TimerInterval = 1000;
                    }
                    if (this.MDIChildWindowsIsAcitvated == false)
                    {
                        if (priv_i32_TimerUpdateInterval >= priv_i32_MinimumUpdateInterval)
                        {
                            return priv_i32_TimerUpdateInterval;
                        }
                    }
                }
                catch (Exception except)
                {
                    // A failure, for instance a tag without properties, is logged. The getter then
                    // returns whatever i32_TimerInterval holds at that point, which is still the
                    // minimum when the cycle time could not be read.
                    System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                    ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                            + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), except, EventLogEntryType.Error);
                }
                return i32_TimerInterval;
            }
        }
        /// <summary>
        /// Each tick re-reads TimerUpdateInterval, so a change of cycle time or activation takes
        /// effect on the next period. While the control is visible, the tick also releases the
        /// chart's batched BeginUpdate state. The handler is taken off the Tick event for its own
        /// run and put back at the end; the other timers in this class use the same pattern.
        /// </summary>
        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Timer).Tick -= new EventHandler(UpdateTimer_Tick);
            (sender as System.Windows.Forms.Timer).Interval = this.TimerUpdateInterval;

            System.Windows.Forms.Timer t_sender = (sender as System.Windows.Forms.Timer);
            // An invisible control stays in its BeginUpdate state, so this timer does not repaint
            // hidden charts.
            if (this.Visible == true)
            {
                this.AllowUpdating = true;
            }
            t_sender.Tick += new EventHandler(UpdateTimer_Tick);
        }

        /// <summary>
        /// Starts true, matching the chart's initial state with no pending BeginUpdate.
        /// </summary>
        private bool priv_b_AllowUpdating = true;

        /// <summary>
        /// Maps onto the chart's batching: false calls BeginUpdate and true calls EndUpdate. Only a
        /// change of value acts, so repeated assignments of the same value make no extra calls.
        /// Most user actions set it true to show their change; idle passes, AddValue and plot
        /// paints set it false again.
        /// </summary>
        private bool AllowUpdating
        {
            set
            {
                if (priv_b_AllowUpdating != value)
                {
                    priv_b_AllowUpdating = value;
                    if (priv_b_AllowUpdating == true)
                    {
                        c1c_Graph.EndUpdate();
                    }
                    else
                    {
                        c1c_Graph.BeginUpdate();
                    }
                }
            }
            get
            {
                return priv_b_AllowUpdating;
            }
        }

        /// <summary>
        /// Starts as an empty tag object, so members that read priv_Tag find an instance before
        /// ModuleTag is ever assigned.
        /// </summary>
        private EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag priv_Tag = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();

        /// <summary>
        /// Null assignments are ignored. For a new tag, the LastMeasuringChanged subscription is
        /// moved from the old tag to the new one. UpdateAfterChangingModuleTag then runs, but does
        /// its work only in live mode and after the first idle pass. Errors are logged.
        /// </summary>
        public EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag ModuleTag
        {
            set
            {
                try
                {
                    if (value != null)
                    {
                        if (priv_Tag != null)
                        {
                            priv_Tag.ModuleProperties.evh_LastMeasuringChanged -= new EventHandler(ModuleProperties_evh_LastMeasuringChanged);
                        }
                        priv_Tag = value;
                        priv_Tag.ModuleProperties.evh_LastMeasuringChanged += new EventHandler(ModuleProperties_evh_LastMeasuringChanged);
                        UpdateAfterChangingModuleTag();
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                    ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                            + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                }
            }
            get
            {
                return priv_Tag;
            }
        }

        /// <summary>
        /// Only a flag is set here; tmr_TableUpdate_Tick reads the value itself on its next tick.
        /// </summary>
        private void ModuleProperties_evh_LastMeasuringChanged(object sender, EventArgs e)
        {
            priv_b_TableUpdateNeeded = true;
        }

        private bool priv_b_TableUpdateNeeded = false;

        /// <summary>
        /// Polls the tag. When a new value was signalled and its time stamp lies in the current UTC
        /// year or later, the value goes to AddValue, which drops repeats and older times itself.
        /// The next interval is half the cycle time in live mode (CycleTime 1000 gives 500) or 250
        /// with a DataSource, with 333 ms as the floor (CycleTime 400 gives 200, raised to 333).
        /// </summary>
        private void tmr_TableUpdate_Tick(object sender, EventArgs e)
        {
            // Off the Tick event while running: AddValue calls Application.DoEvents, and this
            // handler must not run again inside that message pump.
            tmr_ValueUpdate.Tick -= new EventHandler(tmr_TableUpdate_Tick);

            if ((priv_Tag != null) && (priv_Tag.ModuleProperties != null))
            {
                // The year test keeps default time stamps (year 1) and values from earlier years
                // out of the chart.
                if ((priv_Tag.ModuleProperties.Last_dt_TimeOfValue.Year >= DateTime.UtcNow.Year) && (priv_b_TableUpdateNeeded == true))
                {
                    AddValue(priv_Tag.ModuleProperties.Last_dt_TimeOfValue, priv_Tag.ModuleProperties.Last_dbl_MeasuringValue, priv_Tag.ModuleProperties.Last_i32_ErrorCode, priv_Tag.ModuleProperties.Last_i32_SystemStatus);
                }
            }
            // 0 survives when the cycle time cannot be read, and then becomes the 333 ms floor.
            Int32 i32_Interval = 0;

            try
            {
                if (c1c_Graph.DataSource == null)
                {
                    i32_Interval = Convert.ToInt32((priv_Tag.ModuleProperties.CycleTime) / 2.0);
                }
                else
                {
                    i32_Interval = 250;
                }
            }
            catch { }

            if (i32_Interval < 333) i32_Interval = 333;
            tmr_ValueUpdate.Interval = i32_Interval;
            tmr_ValueUpdate.Tick += new EventHandler(tmr_TableUpdate_Tick);
        }

        /// <summary>
        /// Refreshes the live-mode presentation for the current tag: Y axis title, legend text, a
        /// first point from the tag's last value, and alarm zones when both limits are set. The
        /// guard skips bound mode, a null tag and any call before the first idle pass. That pass
        /// calls this method itself, so a tag assigned earlier is still picked up.
        /// </summary>
        private void UpdateAfterChangingModuleTag()
        {
            if ((c1c_Graph.DataSource == null) && (ModuleTag != null) && (b_Initialized == true))
            {
                // The TimeSpan is built from milliseconds, so a CycleTime of 1000 gives 500 ms.
                _ts_HalfQueryTime = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(ModuleTag.ModuleProperties.CycleTime / 2.0));
                // The axis title has the form 'measurement [unit]' with a space before the
                // bracket; the legend text below has none.
                string strAchsenText = EASYBUSFunctions.Functions.GetMeasurmentString(priv_Tag.ModuleProperties.AnzeigeMessArt, priv_SystemLanguage);
                strAchsenText = strAchsenText + " [" + EASYBUSFunctions.Functions.GetUnitString(priv_Tag.ModuleProperties.AnzeigeMessEinheit, priv_SystemLanguage) + "]";
                c1c_Graph.ChartArea.AxisY.Text = strAchsenText;

                string strAnzeige = EASYBUSFunctions.Functions.GetMeasurmentString(ModuleTag.ModuleProperties.AnzeigeMessArt, SystemLanguage);
                string strOrigEinheit = EASYBUSFunctions.Functions.GetUnitString(ModuleTag.ModuleProperties.AnzeigeMessEinheit, SystemLanguage);
                string strIDNumber = EASYBUSFunctions.Conversions.GetIDNumberAsString((Int32)ModuleTag.ModuleProperties.IDNumber);
                if (ModuleTag.ModuleProperties.ModuleName != "")
                {
                    strIDNumber = strIDNumber + " " + ModuleTag.ModuleProperties.ModuleName;
                }
                // Legend text: ID number, then the module name when it is not empty, then a line
                // break with measurement and unit.
                ds.Label = (strIDNumber + "\r\n" + strAnzeige + "[" + strOrigEinheit + "]");

                // Year 1 is the default DateTime, so this only skips a tag that has never held a
                // value.
                if (priv_Tag.ModuleProperties.Last_dt_TimeOfValue.Year >= 2)
                {
                    AddValue(priv_Tag.ModuleProperties.Last_dt_TimeOfValue, priv_Tag.ModuleProperties.Last_dbl_MeasuringValue, priv_Tag.ModuleProperties.Last_i32_ErrorCode, priv_Tag.ModuleProperties.Last_i32_SystemStatus);
                }
                // -999999.999999 is the marker this control uses for 'no value', the same number
                // InitializeComponents gives to SetHole. Both limits must differ from it.
                if ((priv_Tag.ModuleProperties.MinAlarm != -999999.999999) && (priv_Tag.ModuleProperties.MaxAlarm != -999999.999999))
                {
                    AddMinMaxAlarm(priv_Tag.ModuleProperties.MinAlarm, priv_Tag.ModuleProperties.MaxAlarm);
                    UpdateAlarmZones();
                }
                // These flags make the following idle passes rework the alarm zones and the time
                // labels.
                b_UpdateGraphAxis = true;
                b_UpdateMinAndMaxValue = true;
                // Refresh and Update paint synchronously. DoEvents then lets queued messages, such
                // as timer ticks and the idle pass, run before this method returns.
                this.Refresh();
                this.Update();
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Appends one live sample to ds and keeps the view around it. Repeated or older time
        /// stamps are dropped. Invalid values (negative error code or the 'no value' marker) are
        /// stored as the hole marker and show as a gap. The method then trims the series below 5000
        /// points and shifts or drops the attached labels. It recomputes the Y range unless the
        /// user fixed it or Y is zoomed out, and sets the X scroll range to the data span plus 5 s
        /// each side.
        /// </summary>
        private void AddValue(DateTime param_dt_Zeit, double param_dbl_FloatValue, Int32 param_i32_FehlerCode, Int32 param_i32_SystemStatus)
        {
            // The trimming loop removes front points until fewer than this remain, at most 11 per
            // call.
            Int32 i32_MaximumNumberOfPoints = 5000;
            Int32 i32_MaximumRemovedPointsPerCall = 10;
            // BeginUpdate and SuspendLayout are matched by ResumeLayout and EndUpdate after the
            // try block, so the pair holds even when an exception is caught.
            c1c_Graph.BeginUpdate();
            c1c_Graph.SuspendLayout();
            System.Runtime.MemoryFailPoint mfp_MemoryCheck = null;
            try
            {
                // Demands 15 MB of free memory up front. If it is not available, the constructor
                // throws InsufficientMemoryException and the handler below clears all points
                // instead of growing the series.
                mfp_MemoryCheck = new System.Runtime.MemoryFailPoint(15);
                // The series keeps the first tag it receives in its Tag. RemoveLabelFromChart,
                // AddLabelToChart and the crosshair read it to format times and values.
                if (ds.Tag == null)
                {
                    ds.Tag = priv_Tag;
                }
                bool b_AddValue = true;
                try
                {
                    // On an empty series the index -1 throws and the empty catch lets the value
                    // through. A value whose time equals the last time, or lies before it (last
                    // minus new is positive), is not added.
                    if ((DateTime)ds.X[ds.X.Length - 1] == param_dt_Zeit)
                    {
                        b_AddValue = false;
                    }
                    else if ((Convert.ToDateTime(ds.X[ds.X.Length - 1]) - param_dt_Zeit).TotalMinutes > 0.0)
                    {
                        b_AddValue = false;
                    }
                }
                catch { }

                if (b_AddValue == true)
                {
                    // For the very first value, an extra point 5 ms earlier with the same Y is
                    // written, so the series holds two points from the start.
                    if (ds.Y.Length == 0)
                    {
                        ds.X.Add(param_dt_Zeit.AddMilliseconds(-5));
                        // Error codes below zero and the 'no value' marker both become the hole
                        // marker.
                        if ((param_dbl_FloatValue != -999999.999999) && (param_i32_FehlerCode >= 0))
                        {
                            ds.Y.Add(param_dbl_FloatValue);
                        }
                        else
                        {
                            ds.Y.Add(-999999.999999);
                        }
                    }
                    ds.X.Add(param_dt_Zeit);
                    if ((param_dbl_FloatValue != -999999.999999) && (param_i32_FehlerCode >= 0))
                    {
                        ds.Y.Add(param_dbl_FloatValue);
                    }
                    else
                    {
                        ds.Y.Add(-999999.999999);
                    }

                    Int32 i32_RemovedPoints = 0;
                    bool b_PointsRemoved = false;
                    // With 5000 points the loop removes one and stops at 4999. With 5020 it
                    // removes 11 (the counter must exceed 10 to break) and leaves 5009. An
                    // oversized series therefore shrinks over several calls.
                    while (i32_MaximumNumberOfPoints <= ds.PointData.Length)
                    {
                        ds.PointData.RemoveAt(0);
                        b_PointsRemoved = true;
                        i32_RemovedPoints++;
                        if (i32_MaximumRemovedPointsPerCall < i32_RemovedPoints)
                        {
                            break;
                        }
                    }

                    // Labels are attached by point index, so removing points from the front
                    // changes which point each index names. Labels must be shifted to stay on
                    // their points.
                    if ((b_PointsRemoved == true) && (c1c_Graph.ChartLabels.LabelsCollection.Count > 0))
                    {
                        System.Collections.Generic.List<C1.Win.C1Chart.Label> lst_LabelsToRemove = new System.Collections.Generic.List<C1.Win.C1Chart.Label>();
                        foreach (C1.Win.C1Chart.Label lb_ChartLabel in c1c_Graph.ChartLabels.LabelsCollection)
                        {
                            // Example with 3 points removed: a label on index 1 is dropped, and a
                            // label on index 10 moves to index 7. Removal waits until after the
                            // loop, because the collection is still being enumerated.
                            if ((lb_ChartLabel != null) && (lb_ChartLabel.AttachMethodData.PointIndex < i32_RemovedPoints))
                            {
                                lst_LabelsToRemove.Add(lb_ChartLabel);
                            }
                            else if (lb_ChartLabel != null)
                            {
                                lb_ChartLabel.AttachMethodData.PointIndex -= i32_RemovedPoints;
                            }
                        }
                        if (lst_LabelsToRemove.Count > 0)
                        {
                            foreach (C1.Win.C1Chart.Label lb_ChartLabel in lst_LabelsToRemove)
                            {
                                c1c_Graph.ChartLabels.LabelsCollection.Remove(lb_ChartLabel);
                            }
                        }
                        lst_LabelsToRemove.Clear();
                    }

                    // Fallback range when the tag supplies neither a display range nor alarm
                    // limits: -120 to 850. After the 10 % margin the axis becomes -217 to 947.
                    double dbl_Range = 970.0;
                    double dbl_MinValue = -120.0;
                    double dbl_MaxValue = 850.0;
                    short i16_DecimalPointPosition = 1;
                    // Mouse-wheel turns with a non-positive Delta lower this Scale below 1.0.
                    // Below 1.0 the Y range is left alone until a zoom undo sets Scale back to 1.
                    if (c1c_Graph.ChartArea.AxisY.ScrollBar.Scale >= 1.0)
                    {
                        if (ModuleTag != null)
                        {
                            i16_DecimalPointPosition = ModuleTag.ModuleProperties.AnzeigeDecimalPointPosition;
                        }
                        try
                        {
                            // The display range takes precedence over the alarm limits. Both are
                            // rounded to the tag's decimal point position, which defaults to 1
                            // without a tag.
                            if ((ModuleTag.ModuleProperties.MaxDisplayRange != -999999.999999) && (ModuleTag.ModuleProperties.MinDisplayRange != -999999.999999))
                            {
                                dbl_MinValue = Math.Round(ModuleTag.ModuleProperties.MinDisplayRange, i16_DecimalPointPosition);
                                dbl_MaxValue = Math.Round(ModuleTag.ModuleProperties.MaxDisplayRange, i16_DecimalPointPosition);
                            }
                            else if ((ModuleTag.ModuleProperties.MinAlarm != -999999.999999) && (ModuleTag.ModuleProperties.MaxAlarm != -999999.999999))
                            {
                                dbl_MinValue = Math.Round(ModuleTag.ModuleProperties.MinAlarm, i16_DecimalPointPosition);
                                dbl_MaxValue = Math.Round(ModuleTag.ModuleProperties.MaxAlarm, i16_DecimalPointPosition);
                            }
                        }
                        catch
                        {
                            // If reading the tag throws, the series' own minimum and maximum Y are
                            // used instead. If that also fails, the -120/850 defaults stay.
                            try
                            {
                                dbl_MinValue = ds.MinY;
                                dbl_MaxValue = ds.MaxY;
                            }
                            catch { }
                        }
                        // Example: a display range of 0 to 100 gives a range of 100 and, after the
                        // margin, an axis of -10 to 110.
                        dbl_Range = Math.Abs(dbl_MaxValue - dbl_MinValue);
                        // A valid value outside the current axis widens the range toward it. With
                        // the axis at -10 to 110, a value of 130 adds |130 - 100| = 30, giving
                        // range 130 and maximum 130; after the margin the axis is -13 to 143. The
                        // widening is computed from absolute values.
                        if (param_i32_FehlerCode >= 0)
                        {
                            if ((param_dbl_FloatValue > c1c_Graph.ChartArea.AxisY.Max) || (param_dbl_FloatValue < c1c_Graph.ChartArea.AxisY.Min))
                            {
                                if (param_dbl_FloatValue > c1c_Graph.ChartArea.AxisY.Max)
                                {
                                    dbl_Range += Math.Abs(Math.Abs(param_dbl_FloatValue) - Math.Abs(dbl_MaxValue));
                                    dbl_MaxValue = param_dbl_FloatValue;
                                }
                                else
                                {
                                    dbl_Range += Math.Abs(Math.Abs(dbl_MinValue) - Math.Abs(param_dbl_FloatValue));
                                    dbl_MinValue = param_dbl_FloatValue;
                                }
                            }
                        }
                        // A margin of a tenth of the range is added on both sides, and the scroll
                        // bar gets the same limits.
                        if (b_MinAndMaxWasSetByUser == false)
                        {
                            c1c_Graph.ChartArea.AxisY.SetMinMax(dbl_MinValue - Math.Abs(dbl_Range / 10.0), dbl_MaxValue + Math.Abs(dbl_Range / 10.0));
                            c1c_Graph.ChartArea.AxisY.ScrollBar.Min = c1c_Graph.ChartArea.AxisY.Min;
                            c1c_Graph.ChartArea.AxisY.ScrollBar.Max = c1c_Graph.ChartArea.AxisY.Max;
                        }
                    }

                    // Fallback window of 15 s either side of the new time, used only if reading
                    // the first or last X fails.
                    double dbl_MinTimeValue = param_dt_Zeit.AddSeconds(-15).ToOADate();
                    double dbl_MaxTimeValue = param_dt_Zeit.AddSeconds(15).ToOADate();
                    try
                    {
                        // Normal case: first to last time stamp, widened by 5 s at each end, as
                        // OLE Automation dates, the unit of the chart's X values.
                        dbl_MinTimeValue = ((DateTime)ds.X[0]).AddSeconds(-5).ToOADate();
                        dbl_MaxTimeValue = ((DateTime)ds.X[ds.X.Length - 1]).AddSeconds(5).ToOADate();
                    }
                    catch { }

                    // The difference below is taken right after this stamp, so
                    // ts_TimeDifferenceToLastAddedValue is close to zero after every append.
                    dt_TimeWhenValueWasAdded = DateTime.UtcNow;
                    System.Windows.Forms.Application.DoEvents();
                    // Ten cycles, capped at 10 s: CycleTime 500 gives 5000 ms, and CycleTime 2000
                    // gives 20000, capped to 10000. CycleTime is truncated to Int32 first.
                    Int32 i32_UpdateTime = (Int32)ModuleTag.ModuleProperties.CycleTime;
                    if (i32_UpdateTime * 10 >= 10000)
                    {
                        i32_UpdateTime = 10000;
                    }
                    else
                    {
                        i32_UpdateTime = i32_UpdateTime * 10;
                    }
                    ts_TimeWhenUpdateIsNeeded = new TimeSpan(0, 0, 0, 0, i32_UpdateTime);
                    ts_TimeDifferenceToLastAddedValue = DateTime.UtcNow - dt_TimeWhenValueWasAdded;
                    // In live mode (no DataSource) the X scroll range follows the data regardless
                    // of b_MinAndMaxWasSetByUser.
                    if ((b_MinAndMaxWasSetByUser == false) || (c1c_Graph.DataSource == null))
                    {
                        c1c_Graph.ChartArea.AxisX.ScrollBar.Min = dbl_MinTimeValue;
                        c1c_Graph.ChartArea.AxisX.ScrollBar.Max = dbl_MaxTimeValue;
                    }
                }
                // This runs for dropped duplicates too, so the alarm zones are stretched to the
                // current axes on every call.
                b_UpdateGraphAxis = true;
                UpdateAlarmZones();
            }
            catch (InsufficientMemoryException)
            {
                // Out of memory: all points are discarded, and the chart restarts with the next
                // value, which again gets its extra leading point.
                ds.PointData.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                        + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
            finally
            {
                // Leaves the chart in the batched BeginUpdate state. The next AllowUpdating =
                // true, usually from UpdateTimer_Tick, calls EndUpdate and shows the new point.
                AllowUpdating = false;
            }
            // Releases the 15 MB reservation taken at the start.
            if (mfp_MemoryCheck != null)
            {
                mfp_MemoryCheck.Dispose();
            }
            c1c_Graph.ResumeLayout();
            c1c_Graph.EndUpdate();
        }

        /// <summary>
        /// Replaces any existing alarm zones with two semi-transparent rectangles. 'MinAlarm'
        /// (light blue) has its upper edge at the minimum limit; 'MaxAlarm' (light salmon) has its
        /// lower edge at the maximum limit. A call with the 'no value' marker in either limit
        /// changes nothing. UpdateAlarmZones sets the remaining edges and finds the zones by these
        /// names.
        /// </summary>
        public void AddMinMaxAlarm(double param_dbl_MinAlarm, double param_dbl_MaxAlarm)
        {
            if ((param_dbl_MinAlarm != -999999.999999) && (param_dbl_MaxAlarm != -999999.999999))
            {
                C1.Win.C1Chart.AlarmZonesCollection azc_AlarmZones = c1c_Graph.ChartArea.PlotArea.AlarmZones;
                azc_AlarmZones.Clear();

                C1.Win.C1Chart.AlarmZone az_MinAlarm = azc_AlarmZones.AddNewZone();
                az_MinAlarm.BackColor = Color.FromArgb(100, Color.LightBlue);
                az_MinAlarm.Shape = C1.Win.C1Chart.AlarmZoneShapeEnum.Rectangle;
                az_MinAlarm.Name = "MinAlarm";
                az_MinAlarm.UpperExtent = param_dbl_MinAlarm;
                az_MinAlarm.Visible = true;

                C1.Win.C1Chart.AlarmZone az_MaxAlarm = azc_AlarmZones.AddNewZone();
                az_MaxAlarm.BackColor = Color.FromArgb(100, Color.LightSalmon);
                az_MaxAlarm.Shape = C1.Win.C1Chart.AlarmZoneShapeEnum.Rectangle;
                az_MaxAlarm.Name = "MaxAlarm";
                az_MaxAlarm.LowerExtent = param_dbl_MaxAlarm;
                az_MaxAlarm.Visible = true;

                UpdateAlarmZones();
            }
        }

        /// <summary>
        /// Stretches both alarm zones 100 units beyond the current axes so they fill the plot after
        /// any zoom or scroll. With a Y axis of -10 to 110, MinAlarm reaches down to -110 and
        /// MaxAlarm up to 210. X values are OLE Automation dates, so 100 units on X are 100 days.
        /// When any zone exists, both named zones are expected, as AddMinMaxAlarm creates them
        /// together.
        /// </summary>
        private void UpdateAlarmZones()
        {
            if ((c1c_Graph.ChartArea.PlotArea.AlarmZones != null) && (c1c_Graph.ChartArea.PlotArea.AlarmZones.Count > 0))
            {
                C1.Win.C1Chart.AlarmZone az_MinAlarm = c1c_Graph.ChartArea.PlotArea.AlarmZones["MinAlarm"];
                az_MinAlarm.NearExtent = c1c_Graph.ChartArea.AxisX.Min - 100.0;
                az_MinAlarm.FarExtent = c1c_Graph.ChartArea.AxisX.Max + 100.0;
                az_MinAlarm.LowerExtent = c1c_Graph.ChartArea.AxisY.Min - 100.0;

                C1.Win.C1Chart.AlarmZone az_MaxAlarm = c1c_Graph.ChartArea.PlotArea.AlarmZones["MaxAlarm"];
                az_MaxAlarm.NearExtent = c1c_Graph.ChartArea.AxisX.Min - 100.0;
                az_MaxAlarm.FarExtent = c1c_Graph.ChartArea.AxisX.Max + 100.0;
                az_MaxAlarm.UpperExtent = c1c_Graph.ChartArea.AxisY.Max + 100.0;
            }
        }

        /// <summary>
        /// Polling timer for the tag value, started in the constructor at 500 ms;
        /// tmr_TableUpdate_Tick sets its later intervals.
        /// </summary>
        private System.Windows.Forms.Timer tmr_ValueUpdate;

        /// <summary>
        /// Only designer setup, the database column and the polling timer happen here. Chart
        /// configuration, menus and captions wait for the first Application.Idle call.
        /// </summary>
        public GraphAnzeige(string instrDataBaseName)
        {
            Initializing = true;
            // Creates c1c_Graph with its designer settings and attaches the handlers wired there
            // (scroll, size, double-click, mouse move, transform, plot paint).
            InitializeComponent();
            // Must come before AddCommentColumnToDatabase, whose connection string reads
            // DataBaseName rather than its parameter.
            privstrDataBaseName = instrDataBaseName;
            AddCommentColumnToDatabase(privstrDataBaseName);
            priv_dt_GraphUpdateTime = DateTime.UtcNow;

            // Application.Idle is a static event, so this subscription keeps the control reachable
            // until Dispose removes it.
            System.Windows.Forms.Application.Idle += new System.EventHandler(Application_Idle);
            tmr_ValueUpdate = new System.Windows.Forms.Timer();
            tmr_ValueUpdate.Interval = 500;
            tmr_ValueUpdate.Tick += new EventHandler(tmr_TableUpdate_Tick);
            tmr_ValueUpdate.Start();
        }

        /// <summary>
        /// Tears down only when called on the UI thread; from another thread the call does nothing,
        /// including base.Dispose. Timers are stopped and freed, and the static Idle subscription
        /// and chart handlers are removed. Then the designer container and the base control are
        /// disposed. The null checks cover a control disposed before its first idle pass created
        /// the timers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.InvokeRequired == false)
            {
                // With Visible false, ChartChanged and UpdateTimer_Tick no longer act during the
                // tear-down.
                this.Visible = false;
                if (tmr_ErrorTimer != null)
                {
                    tmr_ErrorTimer.Stop();
                    tmr_ErrorTimer.Tick -= new EventHandler(tmr_ErrorTimer_Tick);
                    tmr_ErrorTimer.Dispose();
                }
                if (tmr_ValueUpdate != null)
                {
                    tmr_ValueUpdate.Stop();
                    tmr_ValueUpdate.Tick -= new EventHandler(tmr_TableUpdate_Tick);
                    tmr_ValueUpdate.Dispose();
                }
                if (UpdateTimer != null)
                {
                    UpdateTimer.Stop();
                    UpdateTimer.Tick -= new EventHandler(UpdateTimer_Tick);
                    UpdateTimer.Dispose();
                }
                c1c_Graph.Dispose();
                System.Windows.Forms.Application.Idle -= new System.EventHandler(Application_Idle);
                c1c_Graph.DragLeave -= new EventHandler(c1c_Graph_DragLeave);
                c1c_Graph.DoubleClick -= new EventHandler(c1c_Graph_DoubleClick);
                c1c_Graph.DragDrop -= new DragEventHandler(c1c_Graph_DragDrop);
                c1c_Graph.MouseDown -= new MouseEventHandler(c1c_Graph_MouseDown);
                c1c_Graph.DragEnter -= new DragEventHandler(c1c_Graph_DragEnter);
                c1c_Graph.ChartChanged -= new System.EventHandler(this.c1c_Graph_ChartChanged);
                c1c_Graph.MouseWheel -= new MouseEventHandler(c1c_Graph_MouseWheel);
                c1c_Graph.Transform -= new C1.Win.C1Chart.TransformEventHandler(this.c1c_Graph_Transform);
                c1c_Graph.ShowTooltip -= new C1.Win.C1Chart.ShowTooltipEventHandler(c1c_Graph_ShowTooltip);
                c1c_Graph.Click -= new EventHandler(c1Chart1_Click);
                c1c_Graph.Dispose();

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
        }
        /// <summary>
        /// Renders the chart with the legend forced on or off, then puts the legend back as it was.
        /// Width and height behave as in GetGraphImage(ref Size).
        /// </summary>
        public Image GetGraphImage(ref int ref_i32_Width, ref int ref_i32_Height, bool param_b_ShowLegend)
        {
            bool b_LegendVisible = this.IsLegendVisible;
            if (b_LegendVisible != param_b_ShowLegend)
            {
                this.ShowLegendInformation(param_b_ShowLegend);
            }
            Image img = this.GetGraphImage(ref ref_i32_Width, ref ref_i32_Height);
            if (b_LegendVisible != param_b_ShowLegend)
            {
                this.ShowLegendInformation(b_LegendVisible);
            }
            return img;
        }
        /// <summary>
        /// Wraps the two sizes into a Size for GetGraphImage(ref Size) and copies the final image
        /// size back.
        /// </summary>
        public Image GetGraphImage(ref Int32 ref_i32_Width, ref Int32 ref_i32_Height)
        {
            Size sz_Size = new Size(ref_i32_Width, ref_i32_Height);
            Image img = this.GetGraphImage(ref sz_Size);
            ref_i32_Width = sz_Size.Width;
            ref_i32_Height = sz_Size.Height;
            return img;
        }
        public Image GetGraphImage(ref Size ref_sz_Size, bool param_b_ShowLegend)
        {
            bool b_LegendVisible = this.IsLegendVisible;
            if (b_LegendVisible != param_b_ShowLegend)
            {
                this.ShowLegendInformation(param_b_ShowLegend);
            }
            Image img = this.GetGraphImage(ref ref_sz_Size);
            if (b_LegendVisible != param_b_ShowLegend)
            {
                this.ShowLegendInformation(b_LegendVisible);
            }
            return img;
        }
        /// <summary>
        /// Renders a print-style image with scroll bars hidden and the legend laid out horizontally
        /// below the plot. A zero height or width is derived from the other, keeping the on-screen
        /// aspect ratio, and the size actually produced is written back. Afterwards all three
        /// scroll bars are set visible and the legend returns to Auto orientation at the east side.
        /// The caller owns the returned Image and must dispose it.
        /// </summary>
        public Image GetGraphImage(ref System.Drawing.Size ref_sz_Size)
        {
            c1c_Graph.ChartArea.AxisX.ScrollBar.Visible = false;
            c1c_Graph.ChartArea.AxisY.ScrollBar.Visible = false;
            c1c_Graph.ChartArea.AxisY2.ScrollBar.Visible = false;
            c1c_Graph.Legend.Orientation = C1.Win.C1Chart.LegendOrientationEnum.Horizontal;
            c1c_Graph.Legend.Compass = C1.Win.C1Chart.CompassEnum.South;

            // This first render only supplies the current aspect ratio and is disposed below.
            Image img = c1c_Graph.GetImage();
            Int32 i32_Width = ref_sz_Size.Width;
            Int32 i32_Height = ref_sz_Size.Height;
            // Example: a 372 x 401 image and a requested width of 744 with height 0 give a height
            // of 401 * 744 / 372 = 802.
            if (i32_Height == 0)
            {
                i32_Height = (Int32)((((double)img.Size.Height) * ((double)i32_Width)) / img.Size.Width);
                ref_sz_Size.Height = i32_Height;
            }
            else if (i32_Width == 0)
            {
                i32_Width = (Int32)((((double)img.Size.Width) * ((double)i32_Height)) / img.Size.Height);
                ref_sz_Size.Width = i32_Width;
            }
            img.Dispose();
            img = c1c_Graph.GetImage(ref_sz_Size);
            // The size reported back is the size of the image actually returned.
            ref_sz_Size.Width = img.Width;
            ref_sz_Size.Height = img.Height;
            c1c_Graph.ChartArea.AxisX.ScrollBar.Visible = true;
            c1c_Graph.ChartArea.AxisY.ScrollBar.Visible = true;
            c1c_Graph.ChartArea.AxisY2.ScrollBar.Visible = true;
            c1c_Graph.Legend.Orientation = C1.Win.C1Chart.LegendOrientationEnum.Auto;
            c1c_Graph.Legend.Compass = C1.Win.C1Chart.CompassEnum.East;
            return img;
        }

        /// <summary>
        /// Set at the very start of the first idle pass, so a failure during setup is logged once
        /// and not retried on later idle events.
        /// </summary>
        private bool b_Initialized = false;
        /// <summary>
        /// The series live values go to; ShowSymbols, PrintChartDialog and
        /// GetDiagramCoordinateFromMousePosition also read it. InitializeComponents replaces this
        /// placeholder with a series of group 0. AddDataSource reassigns it to each series it
        /// creates, so afterwards it refers to the last one. RemoveGraph replaces it with a fresh
        /// empty series.
        /// </summary>
        private C1.Win.C1Chart.ChartDataSeries ds = new C1.Win.C1Chart.ChartDataSeries();
        /// <summary>
        /// beim ersten Ausführen diese Funktion
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Idle(object sender, EventArgs e)
        {
            // The first call performs the deferred setup. Each later call runs PrintGraphArea when
            // a plot paint asked for it, and refreshes the alarm zones for pending axis changes.
            // Every call ends with AllowUpdating = false, so after each idle pass the chart waits
            // in BeginUpdate until something sets AllowUpdating to true.
            try
            {
                if (b_Initialized == false)
                {
                    b_Initialized = true;

                    // Order matters: InitializeComponents creates the menu items, the layout
                    // dialog and the crosshair markers that NameStaticLabels and
                    // NameGraphContextMenu fill in.
                    InitializeComponents();
                    NameStaticLabels();
                    NameGraphContextMenu();
                    Initializing = false;

                    // Both items start checked (InitializeGraphContextMenu), so the zoom action,
                    // set to X alone, is widened here to X, Y and Y2.
                    if (this.tsmi_DropDownMenuItem_Zoom_Y2.Checked == true)
                    {
                        c1c_Graph.Interaction.Actions["Zoom"].Axis |= C1.Win.C1Chart.AxisFlagEnum.Y2;
                    }
                    if (this.tsmi_DropDownMenuItem_Zoom_Y.Checked == true)
                    {
                        c1c_Graph.Interaction.Actions["Zoom"].Axis |= C1.Win.C1Chart.AxisFlagEnum.Y;
                    }

                    c1c_Graph.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.ValueLabels;

                    // Now that b_Initialized is true, this applies a tag that was assigned before
                    // initialization.
                    UpdateAfterChangingModuleTag();

                    // -1999 and 9999 count as 'not given', and so do equal limits. The default 0.0
                    // for both properties is therefore ignored and the tag's display range is
                    // used. A usable pair fixes the Y axis and stops AddValue from rescaling it.
                    if (((dblYAchsenSkalierungMin != -1999f) && (dblYAchsenSkalierungMax != 9999f))
                        && (dblYAchsenSkalierungMin != dblYAchsenSkalierungMax))
                    {
                        c1c_Graph.ChartArea.AxisY.SetMinMax(dblYAchsenSkalierungMin, dblYAchsenSkalierungMax);
                        c1c_Graph.ChartArea.AxisY.ScrollBar.Min = dblYAchsenSkalierungMin;
                        c1c_Graph.ChartArea.AxisY.ScrollBar.Max = dblYAchsenSkalierungMax;
                        b_MinAndMaxWasSetByUser = true;
                    }
                    else
                    {
                        // Without a user range, the Y axis starts at the tag's display range,
                        // without the 10 % margin AddValue adds later.
                        c1c_Graph.ChartArea.AxisY.SetMinMax(ModuleTag.ModuleProperties.MinDisplayRange, ModuleTag.ModuleProperties.MaxDisplayRange);
                        c1c_Graph.ChartArea.AxisY.ScrollBar.Min = ModuleTag.ModuleProperties.MinDisplayRange;
                        c1c_Graph.ChartArea.AxisY.ScrollBar.Max = ModuleTag.ModuleProperties.MaxDisplayRange;
                    }
                    UpdateAlarmZones();

                    // UpdateTimer is created only here, so the activation handlers can only use it
                    // after the first idle pass.
                    UpdateTimer = new System.Windows.Forms.Timer();
                    UpdateTimer.Interval = 500;
                    UpdateTimer.Tick += new EventHandler(UpdateTimer_Tick);
                    UpdateTimer.Start();
                }
                else
                {
                    // priv_b_UpdateGraphArea is raised by the PaintPlotArea handler. It is cleared
                    // before the call, so a paint during PrintGraphArea can request another pass.
                    if (priv_b_UpdateGraphArea == true)
                    {
                        try
                        {
                            priv_b_UpdateGraphArea = false;
                            PrintGraphArea();
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                            ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                                    + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                        }

                    }
                    // Alarm zones are only refreshed while visible and when group 0 has a series
                    // with at least one point. In bound mode this happens only after a zoom
                    // action.
                    if ((c1c_Graph.ChartGroups.Group0.ChartData.SeriesList.Count > 0) && Visible && (c1c_Graph.ChartGroups.Group0.ChartData.SeriesList[0].X.Length > 0))
                    {
                        // The single | evaluates both sides; for plain bools the result equals ||.
                        if ((c1c_Graph.DataSource == null) | b_ZoomAction)
                        {
                            if (b_UpdateGraphAxis)
                            {
                                b_ZoomAction = false;
                                UpdateAlarmZones();
                                b_UpdateGraphAxis = false;
                            }
                            if (b_UpdateMinAndMaxValue)
                            {
                                b_ZoomAction = false;
                                b_UpdateMinAndMaxValue = false;
                                UpdateAlarmZones();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                        + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
            finally
            {
                // Puts the chart back into BeginUpdate after every idle pass; repaint then waits
                // for the next AllowUpdating = true.
                AllowUpdating = false;
            }

        }
        /// <summary>
        /// Deferred chart setup, run once from the first idle pass. It sets the hole value, one XY
        /// series in group 0 for live data, axis titles and formats, crosshair markers, scroll bars
        /// and the label style. It also sets manual X scaling, event handlers, the context menu,
        /// mouse interaction bindings and the error blink timer. An exception is logged and skips
        /// the rest of the setup.
        /// </summary>
        private void InitializeComponents()
        {
            try
            {
                this.evh_MDIChildWasAcitvated += new EventHandler(GraphAnzeige_evh_MDIChildWasAcitvated);
                this.evh_MDIChildWasDeactivated += new EventHandler(GraphAnzeige_evh_MDIChildWasDeactivated);
                gls_GraphLayoutSeletor = new ModulAnsicht.GraphLayoutSelector();
                // Points whose Y equals -999999.999999 are holes that break the line; this is how
                // AddValue shows missing or failed values.
                c1c_Graph.ChartGroups[0].ChartData.SetHole(-999999.999999);
                c1c_Graph.ChartGroups[1].ChartData.SetHole(-999999.999999);

                // Both groups start empty. Group 0 receives the single live series; group 1 is
                // only used by AddDataSource for the Y2 axis.
                c1c_Graph.ChartGroups[0].ChartData.SeriesList.Clear();
                c1c_Graph.ChartGroups[1].ChartData.SeriesList.Clear();
                c1c_Graph.ChartGroups[0].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
                c1c_Graph.ChartGroups[1].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;

                c1c_Graph.ChartGroups[0].ChartData.SeriesList.Clear();

                ds = c1c_Graph.ChartGroups[0].ChartData.SeriesList.AddNewSeries();

                ds.PlotFilterMethod = C1.Win.C1Chart.PlotFilterMethodEnum.PixelGrid;
                ds.PlotFilter = 15;

                ds.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

                c1c_Graph.ChartArea.AxisX.Text = ("Zeit");
                c1c_Graph.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.TimeEditU;
                c1c_Graph.ChartArea.AxisX.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;

                c1c_Graph.ChartArea.AxisY.Text = ("Messwert");
                c1c_Graph.ChartArea.AxisY.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.Mixed;
                c1c_Graph.ChartArea.AxisY.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;

                c1c_Graph.ChartArea.AxisY2.Text = ("Messwert");
                c1c_Graph.ChartArea.AxisY2.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.Mixed;
                c1c_Graph.ChartArea.AxisY2.GridMajor.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;

                ds.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.None;
                ds.LineStyle.Thickness = 1;
                ds.LineStyle.Color = Color.Blue;
                // priv_Tag starts as an empty tag and ModuleTag ignores null, so this branch runs
                // even before a real tag is assigned. A tag assigned later gets its texts from
                // UpdateAfterChangingModuleTag.
                if (priv_Tag != null)
                {
                    string strAnzeige = EASYBUSFunctions.Functions.GetMeasurmentString(priv_Tag.ModuleProperties.AnzeigeMessArt, SystemLanguage);
                    string strOrigEinheit = EASYBUSFunctions.Functions.GetUnitString(priv_Tag.ModuleProperties.AnzeigeMessEinheit, SystemLanguage);
                    string strIDNumber = EASYBUSFunctions.Conversions.GetIDNumberAsString((Int32)priv_Tag.ModuleProperties.IDNumber);

                    if (priv_Tag.ModuleProperties.ModuleName != "")
                    {
                        strIDNumber = strIDNumber + " " + priv_Tag.ModuleProperties.ModuleName;
                    }
                    ds.Label = (strIDNumber + "\r\n" + strAnzeige + "[" + strOrigEinheit + "]");
                    c1c_Graph.Legend.Compass = C1.Win.C1Chart.CompassEnum.South;
                    c1c_Graph.ChartArea.AxisY.Text = (strAnzeige + "[" + strOrigEinheit + "]");
                }
                ds.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

                c1c_Graph.Interaction.Enabled = true;
                Image img = c1c_Graph.GetImage();
                C1.Win.C1Chart.Area area = c1c_Graph.ChartArea;

                // add crosshair cursor that follows the mouse movements:
                AddCrossHairMarker(area.AxisX);

                // The X and Y scroll bars are shown. The Y2 axis and its scroll bar stay hidden
                // until AddDataSource puts a series on it.
                c1c_Graph.ChartArea.AxisX.ScrollBar.Appearance = C1.Win.C1Chart.ScrollBarAppearanceEnum.Default;
                c1c_Graph.ChartArea.AxisX.ScrollBar.Alignment = StringAlignment.Far;
                c1c_Graph.ChartArea.AxisX.ScrollBar.Visible = true;

                c1c_Graph.ChartArea.AxisY.ScrollBar.Appearance = C1.Win.C1Chart.ScrollBarAppearanceEnum.Default;
                c1c_Graph.ChartArea.AxisY.ScrollBar.Alignment = StringAlignment.Far;
                c1c_Graph.ChartArea.AxisY.ScrollBar.Visible = true;

                c1c_Graph.ChartArea.AxisY2.ScrollBar.Appearance = C1.Win.C1Chart.ScrollBarAppearanceEnum.Default;
                c1c_Graph.ChartArea.AxisY2.ScrollBar.Alignment = StringAlignment.Far;
                c1c_Graph.ChartArea.AxisY2.ScrollBar.Visible = false;

                c1c_Graph.ChartArea.AxisY2.Visible = false;

                // The data labels created by AddLabelToChart get no style of their own, so they
                // appear with this font, background and rounded border.
                LabelStyle = c1c_Graph.ChartLabels.DefaultLabelStyle;
                LabelStyle.Font = this.Font;
                LabelStyle.BackColor = Color.WhiteSmoke;
                LabelStyle.Border.Color = Color.YellowGreen;
                LabelStyle.Border.BorderStyle = C1.Win.C1Chart.BorderStyleEnum.Rounded;

                // With AnnoMethod ValueLabels, the X axis shows only the value labels that
                // PrintGraphArea adds. Automatic limits and tick units are switched off.
                c1c_Graph.ChartArea.AxisX.TickMajor = C1.Win.C1Chart.TickMarksEnum.Cross;
                c1c_Graph.ChartArea.AxisX.TickMinor = C1.Win.C1Chart.TickMarksEnum.Inside;
                c1c_Graph.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.DateMon;
                c1c_Graph.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.ValueLabels;
                c1c_Graph.ChartArea.AxisX.TickLabels = C1.Win.C1Chart.TickLabelsEnum.Angled40;
                c1c_Graph.ChartArea.AxisX.AutoMax = false;
                c1c_Graph.ChartArea.AxisX.AutoMin = false;
                c1c_Graph.ChartArea.AxisX.AutoMajor = false;
                c1c_Graph.ChartArea.AxisX.AutoMinor = false;

                c1c_Graph.ChartArea.AxisX.ScrollBar.Scale = 1.0;

                DateTime dtNow = DateTime.UtcNow;
                // 10 000 000 ticks are one second, so the X axis starts as a one-second window at
                // the current UTC time.
                TimeSpan tsOffset = new TimeSpan(10000000);
                try
                {
                    c1c_Graph.ChartArea.AxisX.SetMinMax(dtNow, (dtNow + tsOffset));
                }
                catch
                {
                }

                // Invoked once by hand, before the handler is attached below, to raise
                // b_UpdateGraphAxis when the control is visible.
                c1c_Graph_ChartChanged(this, null);

                c1c_Graph.DragLeave += new EventHandler(c1c_Graph_DragLeave);
                c1c_Graph.DoubleClick += new EventHandler(c1c_Graph_DoubleClick);
                c1c_Graph.DragDrop += new DragEventHandler(c1c_Graph_DragDrop);
                c1c_Graph.MouseDown += new MouseEventHandler(c1c_Graph_MouseDown);
                c1c_Graph.DragEnter += new DragEventHandler(c1c_Graph_DragEnter);
                c1c_Graph.ChartChanged += new System.EventHandler(this.c1c_Graph_ChartChanged);
                c1c_Graph.MouseWheel += new MouseEventHandler(c1c_Graph_MouseWheel);
                c1c_Graph.SizeChanged += new System.EventHandler(this.c1c_Graph_SizeChanged);
                InitializeGraphContextMenu();
                // Mouse bindings: left drag zooms (X only until the idle pass adds Y and Y2),
                // middle drag pans, right drag with S scales and with R rotates. They act only
                // while Interaction is enabled. The Zoom_Auswahl menu item toggles it, and it
                // starts disabled a few lines below.
                c1c_Graph.Interaction.Actions["Zoom"].MouseButton = MouseButtons.Left;
                c1c_Graph.Interaction.Actions["Zoom"].Modifier = Keys.None;
                c1c_Graph.Interaction.Actions["Zoom"].Axis = C1.Win.C1Chart.AxisFlagEnum.X;
                c1c_Graph.Interaction.Actions["Translate"].MouseButton = MouseButtons.Middle;
                c1c_Graph.Interaction.Actions["Translate"].Modifier = Keys.None;
                c1c_Graph.Interaction.Actions["Scale"].MouseButton = MouseButtons.Right;
                c1c_Graph.Interaction.Actions["Scale"].Modifier = Keys.S;
                c1c_Graph.Interaction.Actions["Rotate"].MouseButton = MouseButtons.Right;
                c1c_Graph.Interaction.Actions["Rotate"].Modifier = Keys.R;
                c1c_Graph.Transform += new C1.Win.C1Chart.TransformEventHandler(this.c1c_Graph_Transform);
                c1c_Graph.Interaction.Enabled = false;
                // Tooltips appear on a click; c1c_Graph_ShowTooltip fills in the text.
                c1c_Graph.ToolTip.SelectAction = C1.Win.C1Chart.SelectActionEnum.Click;
                c1c_Graph.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler(c1c_Graph_ShowTooltip);
                c1c_Graph.Click += new EventHandler(c1Chart1_Click);
                // The error timer runs for the life of the control. It only changes colors while
                // Error is true, or while the plot still shows error colors.
                tmr_ErrorTimer = new System.Windows.Forms.Timer();
                tmr_ErrorTimer.Interval = 500;
                tmr_ErrorTimer.Tick += new EventHandler(tmr_ErrorTimer_Tick);
                tmr_ErrorTimer.Start();
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                        + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Restores the interval saved on activation and restarts UpdateTimer with
        /// TimerUpdateInterval. With the window now deactivated, the getter returns that stored
        /// value if it is at least the 1000 ms minimum.
        /// </summary>
        private void GraphAnzeige_evh_MDIChildWasDeactivated(object sender, EventArgs e)
        {
            this.priv_i32_TimerUpdateInterval = this.priv_i32_OldTimerUpdateInterval;
            UpdateTimer.Stop();
            UpdateTimer.Interval = this.TimerUpdateInterval;
            UpdateTimer.Start();
        }

        /// <summary>
        /// The activation flag is already true when this runs. TimerUpdateInterval therefore yields
        /// the cycle-based value (CycleTime - 500 live, 250 bound, 1000 on errors), and that is
        /// what is saved for the later restore. UpdateTimer then ticks at the 1000 ms minimum while
        /// the window is active.
        /// </summary>
        private void GraphAnzeige_evh_MDIChildWasAcitvated(object sender, EventArgs e)
        {
            this.priv_i32_OldTimerUpdateInterval = this.TimerUpdateInterval;
            this.priv_i32_TimerUpdateInterval = priv_i32_MinimumUpdateInterval;
            UpdateTimer.Stop();
            UpdateTimer.Interval = priv_i32_MinimumUpdateInterval;
            UpdateTimer.Start();
        }

        /// <summary>
        /// Holt den Selektierten Graphen aus der Anzeige
        /// </summary>
        /// <param name="out_ChartDataSeries">ChartDataSeries index des Selektierten Graphen</param>
        /// <param name="out_ChartGroup">Chart Group index des Selektierten Graphen</param>
        /// <returns>false, wenn der Chart an einer anderen Stelle als an dem Selektierten Graphen geklickt wurde</returns>
        private bool GetSelectedGraph(out Int32 out_ChartDataSeries, out Int32 out_ChartGroup)
        {
            // Returns group and series index of the first series drawn in KurvenFarbeMarkiert. If
            // none is, a chart with Y2 hidden and exactly one series in group 0 reports that
            // series. Otherwise the result is false with both indices 0.
            out_ChartDataSeries = 0;
            out_ChartGroup = 0;
            foreach (C1.Win.C1Chart.ChartGroup chartgroup in c1c_Graph.ChartGroups.ChartGroupsCollection)
            {
                foreach (C1.Win.C1Chart.ChartDataSeries chartdataserie in chartgroup.ChartData.SeriesList)
                {

                    // Indices are counted per group: the series counter restarts at 0 for each
                    // group, and the group counter rises by one.
                    if (chartdataserie.LineStyle.Color == KurvenFarbeMarkiert)
                    {
                        return true;
                    }
                    out_ChartDataSeries += 1;
                }
                out_ChartGroup += 1;
                out_ChartDataSeries = 0;
            }
            if (c1c_Graph.ChartArea.AxisY2.Visible == false)
            {
                if (c1c_Graph.ChartGroups[0].ChartData.SeriesList.Count == 1)
                {
                    out_ChartDataSeries = 0;
                    out_ChartGroup = 0;
                    return true;
                }
            }
            out_ChartDataSeries = 0;
            out_ChartGroup = 0;
            return false;
        }

        /// <summary>
        /// On a click, each series in turn gets line pattern None until one is hit at the mouse
        /// position; that series is dashed. c1c_Graph_MouseDoubleClick later looks for the dashed
        /// pattern to pick the series to restyle. The method returns at the first hit, so series
        /// later in the loop keep their previous pattern.
        /// </summary>
        private void c1Chart1_Click(object sender, System.EventArgs e)
        {
            // Control.MousePosition is in screen coordinates and is converted to chart-client
            // coordinates for the hit test.
            System.Drawing.Point pt_Mouse = Control.MousePosition;
            pt_Mouse = c1c_Graph.PointToClient(pt_Mouse);
            Int32 serie = -1;
            Int32 point = -1;
            foreach (C1.Win.C1Chart.ChartGroup chartgroup in c1c_Graph.ChartGroups.ChartGroupsCollection)
            {
                Int16 i16_Counter = 0;
                foreach (C1.Win.C1Chart.ChartDataSeries chartdataserie in chartgroup.ChartData.SeriesList)
                {
                    chartdataserie.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.None;

                    if (chartgroup.CoordToSeriesIndex(pt_Mouse.X, pt_Mouse.Y, C1.Win.C1Chart.PlotElementEnum.Series, ref serie, ref point) == true)
                    {
                        // Only a hit whose point output is 3 or less selects the series.
                        if (point <= 3)
                        {
                            chartgroup.ChartData[serie].LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Dash;
                            // Releases BeginUpdate so the dashed line shows at once.
                            AllowUpdating = true;
                            return;
                        }
                    }

                    i16_Counter++;
                }
            }
        }

        /// <summary>
        /// Tooltip text for a clicked series: its legend label plus the mouse position in data
        /// coordinates, with up to two decimals. X is an OLE Automation date number, so it shows as
        /// a plain number rather than a time. Outside the plot the text is emptied.
        /// </summary>
        private void c1c_Graph_ShowTooltip(object sender, C1.Win.C1Chart.ShowTooltipEventArgs e)
        {
            if ((sender is C1.Win.C1Chart.ChartDataSeries)
                && (c1c_Graph.ToolTip.PlotElement == C1.Win.C1Chart.PlotElementEnum.Series))
            {
                // This local ds shadows the field of the same name and refers to the clicked
                // series.
                C1.Win.C1Chart.ChartDataSeries ds = (C1.Win.C1Chart.ChartDataSeries)sender;

                // verify that the cursor is within the chart area

                System.Drawing.Point pt_Mouse = Control.MousePosition;
                pt_Mouse = c1c_Graph.PointToClient(pt_Mouse);
                double i32_DataXCoord = 0.0;
                double i32_DataYCoord = 0.0;
                if (ds.Group.CoordToDataCoord(pt_Mouse.X, pt_Mouse.Y, ref i32_DataXCoord, ref i32_DataYCoord) == true)
                {
                    e.TooltipText = string.Format("{0}\nx = {1:#.##}\ny = {2:#.##}", ds.Label,
                        i32_DataXCoord, i32_DataYCoord);
                }
                else
                {
                    e.TooltipText = "";
                }

            }
        }

        private void c1c_Graph_Transform(object sender, C1.Win.C1Chart.TransformEventArgs e)
        {
            b_InteractionPerformed = true;
        }

        private bool b_Error = false;

        /// <summary>
        /// Write-only switch for the error display; tmr_ErrorTimer_Tick reads it every 500 ms.
        /// </summary>
        public bool Error
        {
            set
            {
                b_Error = value;
            }
        }

        private bool b_Toggle = true;
        /// <summary>
        /// While Error is true, the plot area and the chart background swap between purple and red
        /// on each tick, so each color shows for 500 ms. When Error goes false, they return once to
        /// white and the system Control color. The check on the plot color keeps the same colors
        /// from being assigned on every tick.
        /// </summary>
        private void tmr_ErrorTimer_Tick(object sender, EventArgs e)
        {
            tmr_ErrorTimer.Tick -= new EventHandler(tmr_ErrorTimer_Tick);
            if (b_Error == true)
            {
                b_Toggle = !b_Toggle;
                if (b_Toggle == true)
                {
                    c1c_Graph.ChartArea.PlotArea.BackColor = System.Drawing.Color.Purple;
                    c1c_Graph.BackColor = Color.Purple;
                }
                else
                {
                    c1c_Graph.ChartArea.PlotArea.BackColor = System.Drawing.Color.Red;
                    c1c_Graph.BackColor = Color.Red;
                }
            }
            else
            {
                if (c1c_Graph.ChartArea.PlotArea.BackColor != Color.FromKnownColor(KnownColor.White))
                {
                    c1c_Graph.ChartArea.PlotArea.BackColor = Color.FromKnownColor(KnownColor.White);
                    c1c_Graph.BackColor = Color.FromKnownColor(KnownColor.Control);
                }
            }
            tmr_ErrorTimer.Tick += new EventHandler(tmr_ErrorTimer_Tick);
        }

        /// <summary>
        /// Shorthand with LightGray grid lines and LightGreen circle symbols.
        /// </summary>
        public void ChangeDiagrammStyle(bool param_ShowGridlines, bool param_ShowSymbols)
        {
            ChangeDiagrammStyle(param_ShowGridlines, Color.LightGray, param_ShowSymbols, Color.LightGreen);
        }
        /// <summary>
        /// Applies grid visibility and color to the major grids of X, Y and Y2. Every series in
        /// groups 0 and 1 gets circle symbols in one color, or no symbols. AllowUpdating then
        /// releases the chart so the change shows. ShowGridlines and ShowSymbols later read back
        /// only the Y grid and the series in ds.
        /// </summary>
        public void ChangeDiagrammStyle(bool param_ShowGridlines, Color param_GridColor, bool param_ShowSymbols, Color param_SymbolColor)
        {
            if (param_ShowGridlines == true)
            {
                this.c1c_Graph.ChartArea.AxisY.GridMajor.Visible = true;
                this.c1c_Graph.ChartArea.AxisY.GridMajor.Color = param_GridColor;
                this.c1c_Graph.ChartArea.AxisY2.GridMajor.Visible = true;
                this.c1c_Graph.ChartArea.AxisY2.GridMajor.Color = param_GridColor;
                this.c1c_Graph.ChartArea.AxisX.GridMajor.Visible = true;
                this.c1c_Graph.ChartArea.AxisX.GridMajor.Color = param_GridColor;
            }
            else
            {
                this.c1c_Graph.ChartArea.AxisY.GridMajor.Visible = false;
                this.c1c_Graph.ChartArea.AxisY2.GridMajor.Visible = false;
                this.c1c_Graph.ChartArea.AxisX.GridMajor.Visible = false;
            }
            if (param_ShowSymbols == true)
            {
                foreach (C1.Win.C1Chart.ChartDataSeries ds in c1c_Graph.ChartGroups[0].ChartData.SeriesList)
                {
                    ds.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.Circle;
                    ds.SymbolStyle.Color = param_SymbolColor;
                }
                foreach (C1.Win.C1Chart.ChartDataSeries ds in c1c_Graph.ChartGroups[1].ChartData.SeriesList)
                {
                    ds.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.Circle;
                    ds.SymbolStyle.Color = param_SymbolColor;
                }
            }
            else
            {
                foreach (C1.Win.C1Chart.ChartDataSeries ds in c1c_Graph.ChartGroups[0].ChartData.SeriesList)
                {
                    ds.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                }
                foreach (C1.Win.C1Chart.ChartDataSeries ds in c1c_Graph.ChartGroups[1].ChartData.SeriesList)
                {
                    ds.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                }
            }
            AllowUpdating = true;
        }

        public bool IsLegendVisible
        {
            get
            {
                return c1c_Graph.Legend.Visible;
            }
        }

        /// <summary>
        /// Sets legend visibility and repaints at once through AllowUpdating.
        /// </summary>
        public void ShowLegendInformation(bool param_b_TrueOrFalse)
        {
            c1c_Graph.Legend.Visible = param_b_TrueOrFalse;
            AllowUpdating = true;
        }

        /// <summary>
        /// Toggles the crosshair. CenterXCrosshair shows it at the middle point of the first series
        /// when it is hidden and a series exists, and hides it otherwise. The markers come from
        /// InitializeComponents, so this needs the first idle pass to have run.
        /// </summary>
        public void AddAndCenterCursor()
        {
            CenterXCrosshair(c1c_Graph.ChartArea.AxisX);
            this.vl_XCursor.Appearance = C1.Win.C1Chart.ValueLabelAppearanceEnum.ArrowMarker;
            this.vl_YCursor.Appearance = C1.Win.C1Chart.ValueLabelAppearanceEnum.ArrowMarker;
            this.vl_Y1Cursor.Appearance = C1.Win.C1Chart.ValueLabelAppearanceEnum.ArrowMarker;
            AllowUpdating = true;
        }

        /// <summary>
        /// Reads only ds, the series most recently assigned to that field, as representative of all
        /// series.
        /// </summary>
        public bool ShowSymbols
        {
            get
            {
                if (ds.SymbolStyle.Shape == C1.Win.C1Chart.SymbolShapeEnum.None)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public bool ShowGridlines
        {
            get
            {
                return this.c1c_Graph.ChartArea.AxisY.GridMajor.Visible;
            }
        }

        /// <summary>
        /// Mouse position in chart-client coordinates, the space used by the chart's hit tests and
        /// label positions.
        /// </summary>
        private Point GetClientCoordinateFromMousePosition()
        {
            Point pt_MausClientKoordinaten = Control.MousePosition;
            pt_MausClientKoordinaten = this.c1c_Graph.PointToClient(pt_MausClientKoordinaten);
            return pt_MausClientKoordinaten;
        }

        private void GetDiagramCoordinateFromMousePosition(out double out_dbl_XPos, out double out_dbl_YPos)
        {
            out_dbl_XPos = 0;
            out_dbl_YPos = 0;
            Point pt_Pos = GetClientCoordinateFromMousePosition();
            this.ds.Group.CoordToDataCoord(pt_Pos.X, pt_Pos.Y, ref out_dbl_XPos, ref out_dbl_YPos);
        }

        /// <summary>
        /// Looks up the data point nearest param_pt in group 0 only, with the chart's distance
        /// focused on the Y coordinate.
        /// </summary>
        private void GetNearestPointInDiagrammFromPoint(Point param_pt, out Int32 out_i32_DataSeries, out Int32 out_i32_DataPointIndex, out Int32 out_i32_DataDistance)
        {
            out_i32_DataPointIndex = 0;
            out_i32_DataDistance = 0;
            out_i32_DataSeries = 0;
            Int32 i32_CurChartGroupId = 0;
            c1c_Graph.ChartGroups[i32_CurChartGroupId].CoordToDataIndex
                            (param_pt.X, param_pt.Y,
                                        C1.Win.C1Chart.CoordinateFocusEnum.YCoord,
                                        ref out_i32_DataSeries, ref out_i32_DataPointIndex, ref out_i32_DataDistance);

        }

        /// <summary>
        /// Index in LabelsCollection of the label attached to the data point nearest param_pt
        /// (group 0 only), or -1 when that point has no label. Callers use it to avoid two labels
        /// on one point and to find a label to remove.
        /// </summary>
        private Int32 GetLabelIndex(Point param_pt)
        {
            Int32 i32_DataPointIndex = 0;
            Int32 i32_DataDistance = 0;
            Int32 i32_DataSeries = 0;

            this.GetNearestPointInDiagrammFromPoint(param_pt, out i32_DataSeries, out i32_DataPointIndex, out i32_DataDistance);

            Int32 i32_CurChartLabelIndex = 0;
            foreach (C1.Win.C1Chart.Label lb_ChartLabel in c1c_Graph.ChartLabels.LabelsCollection)
            {
                if ((lb_ChartLabel.AttachMethodData.GroupIndex == 0)
                    && (lb_ChartLabel.AttachMethodData.SeriesIndex == i32_DataSeries)
                    && (lb_ChartLabel.AttachMethodData.PointIndex == i32_DataPointIndex))
                {
                    return i32_CurChartLabelIndex;
                }
                i32_CurChartLabelIndex++;
            }
            return -1;
        }

        /// <summary>
        /// Removes the data label at a chart-client point. It tries first the label attached to the
        /// nearest data point, then a label whose rectangle contains the point. When the point's X
        /// is a DateTime, its comment is cleared in the database (written as empty text), and then
        /// the label is dropped. An exception, such as a series without a tag, leaves the label and
        /// returns false.
        /// </summary>
        private bool RemoveLabelFromChart(Point param_Point)
        {
            bool b_DataLabelRemoved = false;


            C1.Win.C1Chart.Label lb_CurDataLabel = null;
            Int32 i32_ChartLabelIndex = GetLabelIndex(param_Point);
            if (i32_ChartLabelIndex >= 0)
            {
                lb_CurDataLabel = c1c_Graph.ChartLabels.LabelsCollection[i32_ChartLabelIndex];
            }
            else
            {
                if (this.ClickedIntoDataLabel(param_Point) >= 0)
                {
                    lb_CurDataLabel = c1c_Graph.ChartLabels.LabelsCollection[this.ClickedIntoDataLabel(param_Point)];
                }
            }

            if (lb_CurDataLabel != null)
            {
                try
                {
                    // The series is looked up in group 0 by the label's series index; its Tag
                    // names the module whose database row is updated.
                    C1.Win.C1Chart.ChartDataSeries cds = c1c_Graph.ChartGroups.Group0.ChartData.SeriesList[lb_CurDataLabel.AttachMethodData.SeriesIndex];
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag al_tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)cds.Tag;
                    PointF ptf_Test = (PointF)cds.PointData[lb_CurDataLabel.AttachMethodData.PointIndex];
                    object obj = c1c_Graph.ChartGroups[lb_CurDataLabel.AttachMethodData.GroupIndex].ChartData[lb_CurDataLabel.AttachMethodData.SeriesIndex].X[lb_CurDataLabel.AttachMethodData.PointIndex];
                    if (obj != null)
                    {
                        DateTime dt_Value = DateTime.UtcNow;
                        if (typeof(System.DateTime) == obj.GetType())
                        {
                            dt_Value = (DateTime)obj;
                            this.DeleteCommentFromDatabase(al_tag.ModuleProperties, dt_Value);
                        }
                    }
                    c1c_Graph.ChartLabels.LabelsCollection.Remove(lb_CurDataLabel);
                    b_DataLabelRemoved = true;
                }
                catch { }
            }
            return b_DataLabelRemoved;
        }

        /// <summary>
        /// Returns the index of the first label whose rectangle, edges included, contains the
        /// point, or -1. Location and Size are compared directly with the point, so callers pass
        /// chart-client coordinates.
        /// </summary>
        private Int32 ClickedIntoDataLabel(Point param_Point)
        {
            int i32_CurChartLabelIndex = 0;
            foreach (C1.Win.C1Chart.Label lb_ChartLabel in c1c_Graph.ChartLabels.LabelsCollection)
            {
                if (param_Point.X >= lb_ChartLabel.Location.X)
                {
                    if (param_Point.X <= lb_ChartLabel.Size.Width + lb_ChartLabel.Location.X)
                    {
                        if (param_Point.Y >= lb_ChartLabel.Location.Y)
                        {
                            if (param_Point.Y <= lb_ChartLabel.Size.Height + lb_ChartLabel.Location.Y)
                            {
                                C1.Win.C1Chart.Label lb_CurDataLabel = c1c_Graph.ChartLabels.LabelsCollection[i32_CurChartLabelIndex];
                                return i32_CurChartLabelIndex;
                            }
                        }
                    }
                }
                i32_CurChartLabelIndex++;
            }
            return -1;
        }

        /// <summary>
        /// Adds a data label at the point nearest param_Point unless that point already has one
        /// (GetLabelIndex). The text has three lines: X axis title with the local time in the
        /// module's format, measurement with formatted value and unit, then user name with the
        /// current UTC time. It is written to the database first, then attached to the chart. The
        /// result only tells whether the point was free, not whether a label was added.
        /// </summary>
        private bool AddLabelToChart(Point param_Point)
        {

            if (GetLabelIndex(param_Point) < 0)
            {
                Int32 i32_ChartGroup = 0;
                Int32 i32_DataSeries = 0;
                Int32 i32_PointIndex = 0;

                Point pt_Point = new Point(param_Point.X, param_Point.Y);
                // Searches all groups for the nearest point; -1 in any index means nothing was
                // found.
                if (this.GetChartParametersFromMousePoint(pt_Point, out i32_ChartGroup, out i32_DataSeries, out i32_PointIndex) == true)
                {
                    if ((-1 != i32_ChartGroup) && (-1 != i32_DataSeries) && (-1 != i32_PointIndex))
                    {
                        // The series Tag must hold the module's cl_Tag; AddValue and AddDataSource
                        // set it.
                        EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag curTag = c1c_Graph.ChartGroups[i32_ChartGroup].ChartData[i32_DataSeries].Tag as EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;
                        DateTime dt_Value = Convert.ToDateTime(c1c_Graph.ChartGroups[i32_ChartGroup].ChartData[i32_DataSeries].X[i32_PointIndex]);
                        // The time is shown in local time, while the X value and the database key
                        // stay the series' own DateTime.
                        string strFormat = dt_Value.ToLocalTime().ToString(curTag.ModuleProperties.ActualModuleDateTimeFormat);
                        string strFormattedOrigEinheit = EASYBUSFunctions.Functions.GetUnitString(curTag.ModuleProperties.AnzeigeMessEinheit, SystemLanguage);
                        string strFormattedMessArt = EASYBUSFunctions.Functions.GetMeasurmentString(curTag.ModuleProperties.AnzeigeMessArt, SystemLanguage);
                        string strFormattedMesswert = EASYBUSFunctions.Conversions.GetMeasuringValueAsString(Convert.ToDouble(c1c_Graph.ChartGroups[i32_ChartGroup].ChartData[i32_DataSeries].Y[i32_PointIndex]), curTag.ModuleProperties.AnzeigeDecimalPointPosition);
                        string strValue = c1c_Graph.ChartArea.AxisX.Text + ": " + strFormat + "\n" + strFormattedMessArt + ": " + strFormattedMesswert + " " + strFormattedOrigEinheit + "\n";
                        string strUserName = NeedfulThings.Networking.GetLoggedInUserName();

                        // Every occurrence of the domain name text is removed from the user name.
                        strUserName = strUserName.Replace(NeedfulThings.Networking.GetDomainName(), "");
                        // The stamp uses the system date-time format without its '.ffff' part.
                        strValue = strValue + strUserName + " " + DateTime.UtcNow.ToString(NeedfulThings.SystemInfo.GetDateTimeFormat.Replace(".ffff", ""));

                        ChangeCommentTextInDatabase(curTag.ModuleProperties, dt_Value, strValue);
                        AddLabelToChart(i32_ChartGroup, i32_DataSeries, i32_PointIndex, strValue);
                    }
                }

                AllowUpdating = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the data point nearest the mouse over all chart groups. For each group with series
        /// where the point maps into data coordinates, the chart's nearest index (Y-focused) is
        /// compared by absolute distance. The smallest distance wins; ties stay with the earlier
        /// group. Without a candidate the outputs stay -1 and the result is false.
        /// </summary>
        private bool GetChartParametersFromMousePoint(Point inActualMouseCursorPosition, out Int32 outi32ChartGroup, out Int32 outi32DataSeries, out Int32 outi32PointIndex)
        {
            bool b_ParametersAccepted = false;
            outi32ChartGroup = -1;
            outi32DataSeries = -1;
            outi32PointIndex = -1;
            Int32 i32_ShortestDistance = 99999;


            C1.Win.C1Chart.ChartRegionEnum cre_CurChartRegion = c1c_Graph.ChartRegionFromCoord(inActualMouseCursorPosition.X, inActualMouseCursorPosition.Y);
            for (Int32 i32_ChartGroupCounter = 0; i32_ChartGroupCounter < c1c_Graph.ChartGroups.Count; i32_ChartGroupCounter++)
            {
                C1.Win.C1Chart.ChartGroup cg_Curchartgroup = c1c_Graph.ChartGroups[i32_ChartGroupCounter];
                if (cg_Curchartgroup.ChartData.SeriesList.Count > 0)
                {
                    float flt_XCoordinate = 0.0F;
                    float flt_YCoordinate = 0.0F;
                    if (cg_Curchartgroup.CoordToDataCoord(inActualMouseCursorPosition.X, inActualMouseCursorPosition.Y, ref flt_XCoordinate, ref flt_YCoordinate) == true)
                    {
                        Int32 i32_ChartDataSeriesIndex = 0;
                        Int32 i32_PointIndex = 0;
                        Int32 i32_ShortestDistanceFromMouseClickAndADataPoint = 99999;

                        cg_Curchartgroup.CoordToDataIndex(inActualMouseCursorPosition.X, inActualMouseCursorPosition.Y, C1.Win.C1Chart.CoordinateFocusEnum.YCoord,
                            ref i32_ChartDataSeriesIndex, ref i32_PointIndex, ref i32_ShortestDistanceFromMouseClickAndADataPoint);
                        if (Math.Abs(i32_ShortestDistanceFromMouseClickAndADataPoint) < Math.Abs(i32_ShortestDistance))
                        {
                            outi32DataSeries = i32_ChartDataSeriesIndex;
                            outi32PointIndex = i32_PointIndex;
                            i32_ShortestDistance = i32_ShortestDistanceFromMouseClickAndADataPoint;
                            outi32ChartGroup = i32_ChartGroupCounter;
                            b_ParametersAccepted = true;
                        }
                    }
                }
            }
            return b_ParametersAccepted;
        }

        /// <summary>
        /// Creates a connected chart label attached by data index, so it follows its point when the
        /// view changes. AddValue lowers PointIndex when points are trimmed from the front.
        /// </summary>
        private void AddLabelToChart(Int32 ini32ChartGroup, Int32 ini32DataSeries, Int32 ini32PointIndex, String instrText)
        {
            C1.Win.C1Chart.Label lb_ChartLabel = c1c_Graph.ChartLabels.LabelsCollection.AddNewLabel();
            lb_ChartLabel.AttachMethod = C1.Win.C1Chart.AttachMethodEnum.DataIndex;
            lb_ChartLabel.AttachMethodData.GroupIndex = ini32ChartGroup;
            lb_ChartLabel.AttachMethodData.SeriesIndex = ini32DataSeries;
            lb_ChartLabel.AttachMethodData.PointIndex = ini32PointIndex;
            lb_ChartLabel.Connected = true;

            lb_ChartLabel.Text = instrText;
            lb_ChartLabel.Visible = true;
        }
        /// <summary>
        /// Adds a DataLabel TEXT column to Messwerten when the database file exists. If the column
        /// already exists, SQLite rejects the statement and the SQLiteException is swallowed, so
        /// repeated construction leaves the schema as it is. The connection string uses
        /// DataBaseName; the parameter only serves the existence check.
        /// </summary>
        private void AddCommentColumnToDatabase(String instrSQLiteFileName)
        {
            if (instrSQLiteFileName != null)
            {
                if (System.IO.File.Exists(instrSQLiteFileName) == true)
                {
                    String instrText = "ALTER TABLE Messwerten ADD COLUMN DataLabel TEXT;";
                    using (SQLiteConnection m_dbConnection = new SQLiteConnection("Data Source=" + DataBaseName + "; Version=3; New=True; Compress=True;"))
                    {
                        using (SQLiteCommand l_cmd = m_dbConnection.CreateCommand())
                        {
                            m_dbConnection.Open();
                            if (m_dbConnection.State == ConnectionState.Open)
                            {
                                l_cmd.Connection = m_dbConnection;
                                l_cmd.CommandText = instrText;
                                try
                                {
                                    l_cmd.ExecuteNonQuery();
                                }
                                catch (SQLiteException)
                                {
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same as ChangeCommentTextInDatabase: the row must already exist, and nothing is
        /// inserted.
        /// </summary>
        private void AddCommentToDatabase(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag.cl_ModuleProperties inModuleProperties, DateTime indtTimeValue, String instrModuleText)
        {
            ChangeCommentTextInDatabase(inModuleProperties, indtTimeValue, instrModuleText);
        }
        /// <summary>
        /// Writes the comment of one sample into the Messwerten row whose Zeit and ModulIndex
        /// match. It is an UPDATE only, so a time without a stored row changes nothing, and
        /// execution errors are ignored. The time is rendered as 'yyyy-MM-ddTHH:mm:ss.ffff'; rows
        /// match only where Zeit equals that text.
        /// </summary>
        private void ChangeCommentTextInDatabase(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag.cl_ModuleProperties inModuleProperties, DateTime indtTimeValue, String instrModuleText)
        {
            string instrText = "UPDATE Messwerten SET DataLabel = @DataLabel WHERE Zeit = @Zeit AND ModulIndex = @ModulIndex;";
            string strZeit = indtTimeValue.ToString("yyyy-MM-ddTHH:mm:ss.ffff");
            using (SQLiteConnection m_dbConnection = new SQLiteConnection("Data Source=" + DataBaseName + "; Version=3; New=True; Compress=True;"))
            {
                using (SQLiteCommand l_cmd = m_dbConnection.CreateCommand())
                {
                    m_dbConnection.Open();
                    if (m_dbConnection.State == ConnectionState.Open)
                    {
                        l_cmd.Connection = m_dbConnection;
                        l_cmd.CommandText = instrText;
                        l_cmd.Parameters.AddWithValue("@DataLabel", instrModuleText);
                        l_cmd.Parameters.AddWithValue("@Zeit", strZeit);
                        l_cmd.Parameters.AddWithValue("@ModulIndex", inModuleProperties.ModuleIndexInDatabase);
                        try
                        {
                            l_cmd.ExecuteNonQuery();
                        }
                        catch { }
                        m_dbConnection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Clearing writes the empty string, which LoadAllCommentsFromDatabase filters out with
        /// DataLabel != ''.
        /// </summary>
        private void DeleteCommentFromDatabase(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag.cl_ModuleProperties inModuleProperties, DateTime indtTimeValue)
        {
            ChangeCommentTextInDatabase(inModuleProperties, indtTimeValue, "");
        }


        /// <summary>
        /// Rebuilds the chart labels from the database after data is bound. For each series in each
        /// group it reads the rows of its ModulIndex and Aufzeichnung that have a non-empty
        /// DataLabel. Each comment is attached to the first point whose X equals the row's Zeit.
        /// The search is linear, so the cost grows with rows times points.
        /// </summary>
        private void LoadAllCommentsFromDatabase()
        {
            for (Int32 i32_GraphGroup = 0; i32_GraphGroup < c1c_Graph.ChartGroups.Count; i32_GraphGroup++)
            {
                C1.Win.C1Chart.ChartGroup l_cg = c1c_Graph.ChartGroups[i32_GraphGroup];
                for (Int32 i32_GraphData = 0; i32_GraphData < l_cg.ChartData.SeriesList.Count; i32_GraphData++)
                {
                    C1.Win.C1Chart.ChartDataSeries l_cds = l_cg.ChartData.SeriesList[i32_GraphData];
                    // Each series must carry a cl_Tag: l_tag is dereferenced before the try block,
                    // so a series without one makes the whole method throw to its caller.
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag l_tag = l_cds.Tag as EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;
                    String instrText = "SELECT Zeit, DataLabel FROM Messwerten WHERE DataLabel != '' AND ModulIndex = @ModulIndex AND Aufzeichnung = @Aufzeichnung;";
                    object o_ModulIndex = l_tag.ModuleProperties.ModuleIndexInDatabase;
                    object o_Aufzeichnung = l_tag.ModuleProperties.AufzeichnungsIndexInDatabase;
                    using (SQLiteConnection m_dbConnection = new SQLiteConnection("Data Source=" + DataBaseName + "; Version=3; New=True; Compress=True;"))
                    {
                        using (SQLiteCommand l_cmd = m_dbConnection.CreateCommand())
                        {
                            m_dbConnection.Open();
                            if (m_dbConnection.State == ConnectionState.Open)
                            {
                                try
                                {
                                    l_cmd.CommandText = instrText;
                                    l_cmd.Parameters.AddWithValue("@ModulIndex", o_ModulIndex);
                                    l_cmd.Parameters.AddWithValue("@Aufzeichnung", o_Aufzeichnung);
                                    using (SQLiteDataReader reader = l_cmd.ExecuteReader())
                                    {
                                        while (reader.Read())
                                        {
                                            // Zeit is cast straight to DateTime. A failing cast,
                                            // or any other error, ends the reading for this series
                                            // through the empty catch, and the loop goes on with
                                            // the next series.
                                            DateTime dt_Zeit = (DateTime)reader[0];
                                            string str_Kommentar = reader[1].ToString();

                                            for (Int32 i32_DataPointIndex = 0; i32_DataPointIndex < l_cds.X.Length; i32_DataPointIndex++)
                                            {
                                                object obj = l_cds.X[i32_DataPointIndex];
                                                if (obj != null)
                                                {
                                                    DateTime dt_Value = DateTime.UtcNow;
                                                    if (typeof(System.DateTime) == obj.GetType())
                                                    {
                                                        dt_Value = (DateTime)obj;
                                                        // DateTime equality compares ticks only, so the
                                                        // stored time must match the point to the tick.
                                                        if (dt_Zeit == dt_Value)
                                                        {
                                                            AddLabelToChart(i32_GraphGroup, i32_GraphData, i32_DataPointIndex, str_Kommentar);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception) { }
                                m_dbConnection.Close();
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// A right click adds a data label at the data point nearest the mouse.
        /// </summary>
        private void c1c_Graph_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                Point pt_Coords = GetClientCoordinateFromMousePosition();
                AddLabelToChart(pt_Coords);
            }
        }

        /// <summary>
        /// Only a move drag carrying a chart Label, as started in c1c_Graph_MouseDown, is accepted.
        /// </summary>
        private void c1c_Graph_DragEnter(object sender, DragEventArgs e)
        {
            if ((e.AllowedEffect == DragDropEffects.Move) && (e.Data.GetDataPresent(typeof(C1.Win.C1Chart.Label))))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Dropping a label moves it vertically only. The label is centered over its point, and its
        /// Offset becomes the pixel distance from the point to the drop position: 50 when the point
        /// is at y = 200 and the drop at y = 150.
        /// </summary>
        private void c1c_Graph_DragDrop(object sender, DragEventArgs e)
        {
            if ((e.AllowedEffect == DragDropEffects.Move) && (e.Data.GetDataPresent(typeof(C1.Win.C1Chart.Label))))
            {
                System.Drawing.Point pt_MousePos = GetClientCoordinateFromMousePosition();

                C1.Win.C1Chart.Label lbl = (C1.Win.C1Chart.Label)e.Data.GetData(typeof(C1.Win.C1Chart.Label));

                lbl.Compass = C1.Win.C1Chart.LabelCompassEnum.Centered;

                int x = 0;
                int y = 0;
                c1c_Graph.ChartGroups[lbl.AttachMethodData.GroupIndex].DataIndexToCoord(lbl.AttachMethodData.SeriesIndex,
                    lbl.AttachMethodData.PointIndex, ref x, ref y);

                lbl.Offset = y - pt_MousePos.Y;

                AllowUpdating = true;
            }
        }

        private void c1c_Graph_DragLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A single left click on a chart label starts a move drag of that label. DoDragDrop blocks
        /// until the drop, which the chart accepts because AllowDrop is set in InitializeComponent.
        /// </summary>
        private void c1c_Graph_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button == System.Windows.Forms.MouseButtons.Left) && (e.Clicks == 1))
            {
                c1c_Graph.Focus();
                // Capturing the mouse keeps the following mouse events with the chart while the
                // button is down.
                c1c_Graph.Capture = true;
                Point pt_MousSchPosition = GetClientCoordinateFromMousePosition();

                C1.Win.C1Chart.ChartRegionEnum cce = c1c_Graph.ChartRegionFromCoord(pt_MousSchPosition.X, pt_MousSchPosition.Y);
                if (cce == C1.Win.C1Chart.ChartRegionEnum.Label)
                {
                    Int32 i32_ChartLabelIndex = -1;
                    C1.Win.C1Chart.Label lb_ChartLabelAtCurrentPosition = c1c_Graph.ChartLabels.LabelFromCoord(pt_MousSchPosition.X,
                            pt_MousSchPosition.Y, ref i32_ChartLabelIndex);
                    DoDragDrop(c1c_Graph.ChartLabels[i32_ChartLabelIndex], DragDropEffects.Move);
                }
            }
        }

        private void c1c_Graph_DoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs me_Mouse = (e as MouseEventArgs);

            if (me_Mouse.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Point pt_MausSchPosition = new Point(me_Mouse.X, me_Mouse.Y);
            }
        }

        /// <summary>
        /// Commits the editor when focus goes, through the same code as Leave.
        /// </summary>
        private void _rtb_LabelText_LostFocus(object sender, EventArgs e)
        {
            _rtb_LabelText_Leave(sender, e);
        }

        /// <summary>
        /// Ends a rename edit. It copies the editor text into the label it was opened for and, when
        /// the point's X is a DateTime, stores the text as that point's comment. Then the editor is
        /// disposed. Tag is set to null, so when both Leave and LostFocus fire, the second call
        /// skips the label update.
        /// </summary>
        private void _rtb_LabelText_Leave(object sender, EventArgs e)
        {
            RichTextBox rtb_LabelText = (RichTextBox)sender;
            if ((rtb_LabelText.Tag != null) && (rtb_LabelText.Tag.GetType().FullName == @"C1.Win.C1Chart.Label"))
            {
                C1.Win.C1Chart.Label lb_ChartLabel = (C1.Win.C1Chart.Label)rtb_LabelText.Tag;
                lb_ChartLabel.Text = rtb_LabelText.Text;

                // As in RemoveLabelFromChart, the series is taken from group 0 by the label's
                // series index.
                C1.Win.C1Chart.ChartDataSeries cds = c1c_Graph.ChartGroups.Group0.ChartData.SeriesList[lb_ChartLabel.AttachMethodData.SeriesIndex];
                EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag al_tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)cds.Tag;
                PointF ptf_Test = (PointF)cds.PointData[lb_ChartLabel.AttachMethodData.PointIndex];
                object obj = c1c_Graph.ChartGroups[lb_ChartLabel.AttachMethodData.GroupIndex].ChartData[lb_ChartLabel.AttachMethodData.SeriesIndex].X[lb_ChartLabel.AttachMethodData.PointIndex];
                if (obj != null)
                {

                    DateTime dt_Value = DateTime.UtcNow;
                    if (typeof(System.DateTime) == obj.GetType())
                    {
                        dt_Value = (DateTime)obj;
                        ChangeCommentTextInDatabase(al_tag.ModuleProperties, dt_Value, lb_ChartLabel.Text);
                    }
                }
            }
            rtb_LabelText.Tag = null;
            rtb_LabelText.Dispose();
            AllowUpdating = true;
        }

        /// <summary>
        /// Creates the three crosshair value labels on X, Y and Y2: arrow markers with a grid line,
        /// fixed in place, size 10. It then calls CenterXCrosshair. Because the X marker has size
        /// 10 rather than 0, CenterXCrosshair takes its hiding branch. The crosshair therefore
        /// starts switched off and appears only through AddAndCenterCursor.
        /// </summary>
        private double AddCrossHairMarker(C1.Win.C1Chart.Axis param_ax_Axis)
        {
            Point pt_CurMousePoint = this.PointToClient(Cursor.Position);
            param_ax_Axis.OnTop = true;
            // PrintGraphArea sets UnitMajor back to 1 whenever it rebuilds the time labels.
            param_ax_Axis.UnitMajor = 10;

            // position indicator for axis X
            vl_XCursor = param_ax_Axis.ValueLabels.AddNewLabel();
            vl_XCursor.Appearance = C1.Win.C1Chart.ValueLabelAppearanceEnum.ArrowMarker;
            vl_XCursor.GridLine = true;

            vl_XCursor.Moveable = false;
            vl_XCursor.MarkerSize = 10;

            vl_XCursor.Color = Color.Black;

            vl_YCursor = c1c_Graph.ChartArea.AxisY.ValueLabels.AddNewLabel();
            vl_YCursor.Appearance = C1.Win.C1Chart.ValueLabelAppearanceEnum.ArrowMarker;
            vl_YCursor.GridLine = true;
            vl_YCursor.Moveable = false;
            vl_YCursor.MarkerSize = 10;
            vl_YCursor.Color = Color.Black;
            vl_YCursor.BackColor = Color.LightSlateGray;
            vl_YCursor.NumericValue = 0.0;

            vl_Y1Cursor = c1c_Graph.ChartArea.AxisY2.ValueLabels.AddNewLabel();
            vl_Y1Cursor.Appearance = C1.Win.C1Chart.ValueLabelAppearanceEnum.ArrowMarker;
            vl_Y1Cursor.GridLine = true;
            vl_Y1Cursor.Moveable = false;
            vl_Y1Cursor.MarkerSize = 10;
            vl_Y1Cursor.Color = Color.Black;
            vl_Y1Cursor.BackColor = Color.LightSlateGray;
            vl_Y1Cursor.NumericValue = 0.0;

            CenterXCrosshair(param_ax_Axis);
            AllowUpdating = true;
            // Returns the X marker's value after CenterXCrosshair has run.
            return vl_XCursor.NumericValue;
        }

        /// <summary>
        /// Converts a chart-client pixel position into data coordinates of group 0; only those
        /// coordinates are returned.
        /// </summary>
        private void GetYCoordFromXCoord(double param_dbl_XCord, double param_dbl_YCord, out double out_dbl_DataX, out double out_dbl_DataY)
        {
            out_dbl_DataX = 0;
            out_dbl_DataY = 0;
            c1c_Graph.ChartGroups[0].CoordToDataCoord((Int32)param_dbl_XCord, (Int32)param_dbl_YCord, ref out_dbl_DataX, ref out_dbl_DataY);
            Int32 i32_Series = 0;
            Int32 i32_Point = 0;
            Int32 i32_distance = 0;
            c1c_Graph.ChartGroups[0].CoordToDataIndex((Int32)param_dbl_XCord, (Int32)param_dbl_YCord, C1.Win.C1Chart.CoordinateFocusEnum.XandYCoord, ref i32_Series, ref i32_Point, ref i32_distance);

        }

        /// <summary>
        /// Widens the Y axis so both alarm limits lie inside it with 10 units to spare. With the
        /// axis at 0 to 100 and a maximum alarm of 120, the top becomes 130. Errors, such as a
        /// missing tag, are ignored.
        /// </summary>
        private void UpdateYAxis()
        {
            try
            {
                if (c1c_Graph.ChartArea.AxisY.Max <= ModuleTag.ModuleProperties.MaxAlarm)
                {
                    c1c_Graph.ChartArea.AxisY.SetMinMax(c1c_Graph.ChartArea.AxisY.Min, ModuleTag.ModuleProperties.MaxAlarm + 10);
                    c1c_Graph.ChartArea.AxisY.ScrollBar.Max = (ModuleTag.ModuleProperties.MaxAlarm + 10);
                }
                if (c1c_Graph.ChartArea.AxisY.Min >= ModuleTag.ModuleProperties.MinAlarm)
                {
                    c1c_Graph.ChartArea.AxisY.SetMinMax(ModuleTag.ModuleProperties.MinAlarm - 10, c1c_Graph.ChartArea.AxisY.Max);
                    c1c_Graph.ChartArea.AxisY.ScrollBar.Min = (ModuleTag.ModuleProperties.MinAlarm - 10);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks the time axis for rebuilding whenever the chart reports a change while visible.
        /// The handler takes itself off the event while it runs, so changes made meanwhile do not
        /// call it recursively, and b_UpdatingAxis guards the body. Both are restored in finally.
        /// In live mode, the elapsed time since the last append is compared with
        /// ts_TimeWhenUpdateIsNeeded and reset once that has been reached.
        /// </summary>
        private void c1c_Graph_ChartChanged(object sender, EventArgs e)
        {
            if (Visible == true)
            {
                b_UpdateGraphAxis = true;
                try
                {
                    this.c1c_Graph.ChartChanged -= new System.EventHandler(this.c1c_Graph_ChartChanged);
                    if (c1c_Graph.DataSource == null)
                    {
                        if (b_UpdatingAxis == false)
                        {
                            b_UpdatingAxis = true;
                            if (ts_TimeWhenUpdateIsNeeded.TotalMilliseconds <= ts_TimeDifferenceToLastAddedValue.TotalMilliseconds)
                            {
                                b_UpdateGraphAxis = true;
                                ts_TimeDifferenceToLastAddedValue = new TimeSpan(0);
                            }
                        }
                    }
                    else
                    {
                        if (b_UpdatingAxis == false)
                        {
                            b_UpdatingAxis = true;
                            b_UpdateGraphAxis = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                    ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                            + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                }
                finally
                {
                    this.c1c_Graph.ChartChanged += new System.EventHandler(this.c1c_Graph_ChartChanged);
                    b_UpdatingAxis = false;
                }
            }
        }

        /// <summary>
        /// Shows or hides the crosshair. It is shown only when the X marker is hidden (size 0) and
        /// group 0 has a series. The markers then get their size, colors and grid lines back and go
        /// to the middle point of the first series. In every other case all three markers are
        /// hidden with size 0, empty text and Transparent colors. Errors, such as an empty series,
        /// are logged.
        /// </summary>
        private void CenterXCrosshair(C1.Win.C1Chart.Axis param_ax_Axis)
        {
            try
            {
                if ((vl_XCursor.MarkerSize == 0) && (c1c_Graph.ChartGroups[0].ChartData.SeriesList.Count > 0))
                {

                    vl_YCursor.MarkerSize = 10;
                    vl_YCursor.Color = Color.Black;
                    vl_YCursor.BackColor = Color.LightSlateGray;
                    vl_YCursor.GridLine = true;

                    vl_Y1Cursor.MarkerSize = 10;
                    vl_Y1Cursor.Color = Color.Black;
                    vl_Y1Cursor.BackColor = Color.LightSlateGray;
                    vl_Y1Cursor.GridLine = true;

                    vl_XCursor.MarkerSize = 10;
                    vl_XCursor.Color = Color.Black;
                    vl_XCursor.BackColor = Color.LightSlateGray;
                    vl_XCursor.GridLine = true;

                    // Axis midpoint: an axis from T to T + 10 min gives T + 5 min. A few lines
                    // down, this position is replaced by the middle data point.
                    DateTime dt_Max = DateTime.FromOADate(param_ax_Axis.Max);
                    DateTime dt_Min = DateTime.FromOADate(param_ax_Axis.Min);
                    TimeSpan tsSpan = dt_Max - dt_Min;
                    tsSpan = new TimeSpan(tsSpan.Ticks / 2);
                    DateTime dt_Mid = dt_Min + tsSpan;
                    // Set the double value label to the middle of the data axis
                    vl_XCursor.NumericValue = dt_Mid.ToOADate();

                    Point pt_CurMousePoint = this.PointToClient(Cursor.Position);
                    string strText = vl_XCursor.DateTimeValue.ToLocalTime().ToString("ddd " + NeedfulThings.SystemInfo.GetDateFormat + "\n" + NeedfulThings.SystemInfo.GetTimeFormat);
                    vl_XCursor.Text = strText;
                    // Middle index of the first series, e.g. 2500 for 5000 points. With 2 points
                    // or fewer it stays 0, the first point.
                    long i64_Index = 0;
                    try
                    {
                        if (c1c_Graph.ChartGroups[0].ChartData.SeriesList[0].Length > 2)
                        {
                            i64_Index = c1c_Graph.ChartGroups[0].ChartData.SeriesList[0].Length / 2;
                        }
                    }
                    catch { }

                    // Moves the X marker onto the chosen point's time and the Y marker onto its
                    // value. An empty series throws here, and the outer catch logs it.
                    vl_XCursor.DateTimeValue = Convert.ToDateTime(c1c_Graph.ChartGroups[0].ChartData.SeriesList[0].X[(Int32)(i64_Index)]);
                    vl_YCursor.NumericValue = Convert.ToDouble(c1c_Graph.ChartGroups[0].ChartData.SeriesList[0].Y[(Int32)i64_Index]);


                    if (c1c_Graph.ChartGroups[0].ChartData.SeriesList[0].Tag != null)
                    {
                        EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag curDataTag = c1c_Graph.ChartGroups[0].ChartData.SeriesList[0].Tag as EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;
                        if ((curDataTag != null) && (curDataTag.ModuleProperties != null))
                        {
                            // With a module tag on the series, the marker text uses the module's
                            // date-time format on the marker value as it is, without the
                            // local-time conversion used above.
                            vl_XCursor.Text = (DateTime.FromOADate(vl_XCursor.NumericValue).ToString(curDataTag.ModuleProperties.ActualModuleDateTimeFormat));
                            String str = EASYBUSFunctions.Conversions.GetMeasuringValueAsString(vl_YCursor.NumericValue, curDataTag.ModuleProperties.AnzeigeDecimalPointPosition);

                        }
                    }
                }
                else
                {
                    // Transparent is the state that SnapCursorAktualisieren and
                    // c1c_Graph_MouseMove check before moving the crosshair.
                    vl_XCursor.MarkerSize = 0;
                    vl_XCursor.Text = "";
                    vl_XCursor.Color = Color.Transparent;
                    vl_XCursor.BackColor = Color.Transparent;
                    vl_XCursor.GridLine = false;

                    vl_YCursor.MarkerSize = 0;
                    vl_YCursor.Text = "";
                    vl_YCursor.Color = Color.Transparent;
                    vl_YCursor.BackColor = Color.Transparent;
                    vl_YCursor.GridLine = false;

                    vl_Y1Cursor.MarkerSize = 0;
                    vl_Y1Cursor.Text = "";
                    vl_Y1Cursor.Color = Color.Transparent;
                    vl_Y1Cursor.BackColor = Color.Transparent;
                    vl_Y1Cursor.GridLine = false;

                }
                this.AllowUpdating = true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                        + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Saves the current view as an image file without scroll bars; afterwards all three scroll
        /// bars are made visible.
        /// </summary>
        public void SaveGraphViewAsPicture(String param_str_PathAndFilename, ImageFormat param_ImageFormat)
        {
            c1c_Graph.ChartArea.AxisY.ScrollBar.Visible = false;
            c1c_Graph.ChartArea.AxisY2.ScrollBar.Visible = false;
            c1c_Graph.ChartArea.AxisX.ScrollBar.Visible = false;
            c1c_Graph.SaveImage(param_str_PathAndFilename, param_ImageFormat);
            c1c_Graph.ChartArea.AxisY.ScrollBar.Visible = true;
            c1c_Graph.ChartArea.AxisY2.ScrollBar.Visible = true;
            c1c_Graph.ChartArea.AxisX.ScrollBar.Visible = true;
        }
        /// <summary>
        /// Stores the chart, data and layout, in the chart's own file format.
        /// </summary>
        public void SaveGraphToFile(String param_str_PathAndFileName)
        {
            c1c_Graph.SaveChartToFile(param_str_PathAndFileName);
        }
        /// <summary>
        /// Erstellt ein DataTable, welches den XML Daten in der Grafik entspricht
        /// </summary>
        /// <param name="out_dt_Table"></param>
        public void GetData(out System.Data.DataTable out_dt_Table)
        {
            // Exports the first series of group 0 as a table named after the module, with the
            // columns Zeit and the Y axis title. Every X value must be a DateTime, as in live
            // mode.
            out_dt_Table = new DataTable(ModuleTag.ModuleProperties.ModuleName);
            out_dt_Table.Columns.Add("Zeit", typeof(DateTime));
            out_dt_Table.Columns.Add(c1c_Graph.ChartArea.AxisY.Text, typeof(double));

            for (Int32 counter = 0; counter < c1c_Graph.ChartGroups.Group0.ChartData.SeriesList[0].Length; counter++)
            {
                out_dt_Table.Rows.Add(new object[]
                {
                    (DateTime)c1c_Graph.ChartGroups.Group0.ChartData.SeriesList[0].X[counter],
                    c1c_Graph.ChartGroups.Group0.ChartData.SeriesList[0].Y[counter]
                });
            }
        }
        /// <summary>
        /// Refreshes the captions that do not depend on data: menu items, layout dialog and the X
        /// axis title, read from XMLPathAndFileName in SystemLanguage. Needs the menu and the
        /// layout dialog, which only exist after the first idle pass.
        /// </summary>
        private void NameStaticLabels()
        {
            NameGraphContextMenu();
            NameGraphLayoutForm();
            String str = "";
            XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, "Zeit", this.SystemLanguage.ToString(), out str);
            c1c_Graph.ChartArea.AxisX.Text = (str);
        }

        /// <summary>
        /// Sets the captions of the line color, line width and symbol color buttons and the title
        /// of the layout dialog, each looked up by its key.
        /// </summary>
        private void NameGraphLayoutForm()
        {
            if (this.XMLPathAndFileName != null)
            {
                String str_HeaderText = null;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, "ChangeLineColor", this.SystemLanguage.ToString(), out str_HeaderText);
                gls_GraphLayoutSeletor.ChangeGraphColorButtonText = str_HeaderText;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, "ChangeLineWidth", this.SystemLanguage.ToString(), out str_HeaderText);
                gls_GraphLayoutSeletor.ChangeLineWidthText = str_HeaderText;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, "ChangeSymbolColor", this.SystemLanguage.ToString(), out str_HeaderText);
                gls_GraphLayoutSeletor.ChangeSymbolColorButtonText = str_HeaderText;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, "ColorSelection", this.SystemLanguage.ToString(), out str_HeaderText);
                gls_GraphLayoutSeletor.Text = str_HeaderText;
            }
        }
        /// <summary>
        /// Gives every menu item a Name and then, using that Name as key, its localized caption.
        /// The axis items get the fixed texts Y, Y2 and X here; cms_Opened replaces the Y and Y2
        /// texts with the axis titles each time the menu opens.
        /// </summary>
        private void NameGraphContextMenu()
        {
            cms_GraphContextMenue.Name = @"cms_GraphContextMenue";
            this.tsmi_DropDownMenu_Zoom.Name = @"tsmi_DropDownMenu_Zoom";
            // The undo item is looked up in the XML file under the key
            // 'tsmi_DropDownMenuItem_Zoom_All'.
            this.tsmi_DropDownMenuItem_Zoom_Undo.Name = @"tsmi_DropDownMenuItem_Zoom_All";
            this.tsmi_DropDownMenuItem_Zoom_Auswahl.Name = @"tsmi_DropDownMenuItem_Zoom_Auswahl";
            this.tsmi_DropDownMenuItem_DataLabel.Name = @"tsmi_DropDownMenuItem_DataLabel";
            this.tsmi_DropDownMenuItem_DataLabel_Add.Name = @"tsmi_DropDownMenuItem_DataLabel_Add";
            tsmi_DropDownMenuItem_DataLabel_Remove.Name = @"tsmi_DropDownMenuItem_DataLabel_Remove";
            tsmi_DropDownMenuItem_DataLabel_Rename.Name = @"tsmi_DropDownMenuItem_DataLabel_Rename";
            this.tsmi_DropDownMenuItem_Zoom_Y.Name = @"tsmi_DropDownMenuItem_Zoom_Y";
            this.tsmi_DropDownMenuItem_Zoom_Y2.Name = @"tsmi_DropDownMenuItem_Zoom_Y2";
            this.tsmi_DropDownMenu_Scale.Name = @"tsmi_DropDownMenu_Scale";
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom.Name = @"tsmi_DropDownMenuItem_Zoom_MausRadZoom";
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_X.Name = @"tsmi_DropDownMenuItem_Zoom_MausRadZoom_X";
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y.Name = @"tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y";
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2.Name = @"tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2";
            this.tsmi_DropDownMenuItem_PrintChart.Name = @"tsmi_DropDownMenuItem_PrintChart";
            if (XMLPathAndFileName != null)
            {
                cms_GraphContextMenue.Text = "cms_GraphContextMenue";
                String str_HeaderText = null;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, this.tsmi_DropDownMenu_Zoom.Name, this.SystemLanguage.ToString(), out str_HeaderText);
                tsmi_DropDownMenu_Zoom.Text = str_HeaderText;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, this.tsmi_DropDownMenuItem_Zoom_Undo.Name, this.SystemLanguage.ToString(), out str_HeaderText);
                tsmi_DropDownMenuItem_Zoom_Undo.Text = str_HeaderText;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, this.tsmi_DropDownMenuItem_Zoom_Auswahl.Name, this.SystemLanguage.ToString(), out str_HeaderText);
                tsmi_DropDownMenuItem_Zoom_Auswahl.Text = str_HeaderText;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, this.tsmi_DropDownMenuItem_DataLabel.Name, this.SystemLanguage.ToString(), out str_HeaderText);
                tsmi_DropDownMenuItem_DataLabel.Text = str_HeaderText;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, this.tsmi_DropDownMenuItem_DataLabel_Add.Name, this.SystemLanguage.ToString(), out str_HeaderText);
                tsmi_DropDownMenuItem_DataLabel_Add.Text = str_HeaderText;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, this.tsmi_DropDownMenuItem_DataLabel_Remove.Name, this.SystemLanguage.ToString(), out str_HeaderText);
                tsmi_DropDownMenuItem_DataLabel_Remove.Text = str_HeaderText;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, this.tsmi_DropDownMenuItem_DataLabel_Rename.Name, this.SystemLanguage.ToString(), out str_HeaderText);
                tsmi_DropDownMenuItem_DataLabel_Rename.Text = str_HeaderText;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, this.tsmi_DropDownMenuItem_Zoom_MausRadZoom.Name, this.SystemLanguage.ToString(), out str_HeaderText);
                tsmi_DropDownMenuItem_Zoom_MausRadZoom.Text = str_HeaderText;
                tsmi_DropDownMenuItem_Zoom_Y.Text = tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y.Text = "Y";
                tsmi_DropDownMenuItem_Zoom_Y2.Text = tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2.Text = "Y2";
                tsmi_DropDownMenuItem_Zoom_MausRadZoom_X.Text = "X";
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, this.tsmi_DropDownMenu_Scale.Name, this.SystemLanguage.ToString(), out str_HeaderText);
                tsmi_DropDownMenu_Scale.Text = str_HeaderText;
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, this.tsmi_DropDownMenuItem_PrintChart.Name, this.SystemLanguage.ToString(), out str_HeaderText);
                tsmi_DropDownMenuItem_PrintChart.Text = str_HeaderText;
            }
        }

        /// <summary>
        /// Builds the context menu once. Top level: Add, the label submenu (Remove, Rename), Zoom
        /// (Auswahl, Undo, Y, Y2), the mouse-wheel zoom (X, Y, Y2), Scale and Print. The axis items
        /// toggle themselves (CheckOnClick), and all start checked, so the wheel zooms every axis
        /// by default. MouseLeave on the menu and some items closes the whole menu once the pointer
        /// is outside it.
        /// </summary>
        private void InitializeGraphContextMenu()
        {
            cms_GraphContextMenue = new System.Windows.Forms.ContextMenuStrip();
            tsmi_DropDownMenu_Zoom = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_DataLabel = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_Zoom_MausRadZoom = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_Zoom_Auswahl = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_Zoom_Undo = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_Zoom_Y = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_Zoom_Y2 = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_Zoom_Y.CheckOnClick = true;
            tsmi_DropDownMenuItem_Zoom_Y2.CheckOnClick = true;
            tsmi_DropDownMenu_Scale = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_Zoom_MausRadZoom_X = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2 = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_Zoom_MausRadZoom_X.CheckOnClick = true;
            tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y.CheckOnClick = true;
            tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2.CheckOnClick = true;
            tsmi_DropDownMenuItem_DataLabel_Add = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_DataLabel_Remove = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_DataLabel_Rename = new ToolStripMenuItem();
            tsmi_DropDownMenuItem_PrintChart = new ToolStripMenuItem();

            this.tsmi_DropDownMenuItem_DataLabel.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmi_DropDownMenuItem_DataLabel_Remove,
            this.tsmi_DropDownMenuItem_DataLabel_Rename});

            this.tsmi_DropDownMenu_Zoom.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmi_DropDownMenuItem_Zoom_Auswahl,
            this.tsmi_DropDownMenuItem_Zoom_Undo,
            this.tsmi_DropDownMenuItem_Zoom_Y,
            this.tsmi_DropDownMenuItem_Zoom_Y2});

            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_X,
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y,
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2});

            this.cms_GraphContextMenue.Items.AddRange(new ToolStripItem[] {
            this.tsmi_DropDownMenuItem_DataLabel_Add,
            this.tsmi_DropDownMenuItem_DataLabel,
            this.tsmi_DropDownMenu_Zoom,
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom,
            this.tsmi_DropDownMenu_Scale,
            this.tsmi_DropDownMenuItem_PrintChart});
            // Assigning the strip to the chart makes it open on a right click; cms_Opened then
            // adapts it to the clicked position.
            c1c_Graph.ContextMenuStrip = cms_GraphContextMenue;

            cms_GraphContextMenue.Opened += new EventHandler(cms_Opened);
            cms_GraphContextMenue.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(evf_ContextMenue_Closing);

            cms_GraphContextMenue.MouseLeave += new EventHandler(MouseLeave);
            tsmi_DropDownMenu_Zoom.MouseLeave += new EventHandler(MouseLeave);
            tsmi_DropDownMenu_Scale.MouseLeave += new EventHandler(MouseLeave);
            tsmi_DropDownMenuItem_Zoom_Auswahl.MouseLeave += new EventHandler(MouseLeave);
            tsmi_DropDownMenuItem_Zoom_Undo.MouseLeave += new EventHandler(MouseLeave);

            // The wheel-zoom items get no Click handler: c1c_Graph_MouseWheel reads their Checked
            // state directly.
            tsmi_DropDownMenuItem_DataLabel_Add.Click += new EventHandler(tsmi_DropDownMenuItem_DataLabel_Add_Click);
            tsmi_DropDownMenuItem_DataLabel_Remove.Click += new EventHandler(tsmi_DropDownMenuItem_DataLabel_Remove_Click);
            tsmi_DropDownMenuItem_DataLabel_Rename.Click += new EventHandler(tsmi_DropDownMenuItem_DataLabel_Rename_Click);
            tsmi_DropDownMenuItem_Zoom_Auswahl.Click += new EventHandler(tsmi_DropDownMenuItem_Zoom_Auswahl_Click);
            tsmi_DropDownMenuItem_Zoom_Undo.Click += new EventHandler(tsmi_DropDownMenuItem_Zoom_Undo_Click);
            tsmi_DropDownMenuItem_Zoom_Y.Click += new EventHandler(tsmi_DropDownMenuItem_Zoom_Y_Click);
            tsmi_DropDownMenuItem_Zoom_Y2.Click += new EventHandler(tsmi_DropDownMenuItem_Zoom_Y2_Click);
            tsmi_DropDownMenu_Scale.Click += new EventHandler(tsmi_DropDownMenu_Scale_Click);
            tsmi_DropDownMenuItem_PrintChart.Click += new EventHandler(tsmi_DropDownMenuItem_PrintChart_Click);
            NameGraphContextMenu();
            // Setting Checked raises no Click, so the zoom action's axes are not touched here; the
            // first idle pass applies these states.
            this.tsmi_DropDownMenuItem_Zoom_Y2.Checked = true;
            this.tsmi_DropDownMenuItem_Zoom_Y.Checked = true;
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_X.Checked = true;
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y.Checked = true;
            this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2.Checked = true;
        }

        /// <summary>
        /// Closes the context menu and lets the message pump remove it from the screen before
        /// printing starts.
        /// </summary>
        private void tsmi_DropDownMenuItem_PrintChart_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem tsmi_CallingItem = sender as System.Windows.Forms.ToolStripMenuItem;
            if (tsmi_CallingItem.Owner.GetType() == typeof(System.Windows.Forms.ContextMenuStrip))
            {
                (tsmi_CallingItem.Owner as System.Windows.Forms.ContextMenuStrip).Close();
            }
            else
            {
                cms_GraphContextMenue.Close();
            }
            System.Windows.Forms.Application.DoEvents();
            PrintChartDialog(true);
        }

        /// <summary>
        /// Opens the SkalierungsAuswahl dialog with the current X, Y and, if shown, Y2 limits and
        /// the titles of the visible Y axes. On OK the zoom scales are reset to 1, the chosen
        /// limits go to axes and scroll bars, and the Y limits are kept in
        /// dblYAchsenSkalierungMin/Max. While open, the dialog can request automatic limits through
        /// evh_DisableUserAxisScale.
        /// </summary>
        private void tsmi_DropDownMenu_Scale_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem tsmi_CallingItem = sender as System.Windows.Forms.ToolStripMenuItem;
            if (tsmi_CallingItem.Owner.GetType() == typeof(System.Windows.Forms.ContextMenuStrip))
            {
                (tsmi_CallingItem.Owner as System.Windows.Forms.ContextMenuStrip).Close();
            }
            else
            {
                cms_GraphContextMenue.Close();
            }
            System.Windows.Forms.Application.DoEvents();

            ModulAnsicht.SkalierungsAuswahl Auswahl = new ModulAnsicht.SkalierungsAuswahl();
            Auswahl.evh_DisableUserAxisScale += new EventHandler(Auswahl_evh_DisableUserAxisScale);
            Auswahl.XMLPathAndFileName = XMLPathAndFileName;
            Auswahl.SystemLanguage = SystemLanguage;
            // One entry per visible Y axis: only Y in live mode, Y and Y2 when AddDataSource put a
            // series on Y2.
            string[] str_YAchsenText = new string[0];
            if (c1c_Graph.ChartArea.AxisY.Visible == true)
            {
                Array.Resize(ref str_YAchsenText, str_YAchsenText.Length + 1);
                str_YAchsenText[str_YAchsenText.Length - 1] = c1c_Graph.ChartArea.AxisY.Text;
            }
            if (c1c_Graph.ChartArea.AxisY2.Visible == true)
            {
                Array.Resize(ref str_YAchsenText, str_YAchsenText.Length + 1);
                str_YAchsenText[str_YAchsenText.Length - 1] = c1c_Graph.ChartArea.AxisY2.Text;
                Auswahl.MaxY2Value = c1c_Graph.ChartArea.AxisY2.Max;
                Auswahl.MinY2Value = c1c_Graph.ChartArea.AxisY2.Min;
            }
            Auswahl.MaxYValue = c1c_Graph.ChartArea.AxisY.Max;
            Auswahl.MinYValue = c1c_Graph.ChartArea.AxisY.Min;
            Auswahl.YAxisText = str_YAchsenText;
            Auswahl.MinTimeValue = DateTime.FromOADate(c1c_Graph.ChartArea.AxisX.Min);
            Auswahl.MaxTimeValue = DateTime.FromOADate(c1c_Graph.ChartArea.AxisX.Max);
            if (Auswahl.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The dialog's AutoRange answer is stored as it is; true keeps AddValue from
                // rescaling Y.
                b_MinAndMaxWasSetByUser = Auswahl.AutoRange;
                c1c_Graph.ChartArea.AxisX.ScrollBar.Scale = 1;
                c1c_Graph.ChartArea.AxisY.ScrollBar.Scale = 1;
                c1c_Graph.ChartArea.AxisY2.ScrollBar.Scale = 1;
                c1c_Graph.ChartArea.AxisY.SetMinMax(Auswahl.MinYValue, Auswahl.MaxYValue);
                c1c_Graph.ChartArea.AxisY.ScrollBar.Min = Auswahl.MinYValue;
                c1c_Graph.ChartArea.AxisY.ScrollBar.Max = Auswahl.MaxYValue;
                c1c_Graph.ChartArea.AxisY2.SetMinMax(Auswahl.MinY2Value, Auswahl.MaxY2Value);
                c1c_Graph.ChartArea.AxisY2.ScrollBar.Min = Auswahl.MinY2Value;
                c1c_Graph.ChartArea.AxisY2.ScrollBar.Max = Auswahl.MaxY2Value;
                DateTime startdate = Auswahl.MinTimeValue;
                DateTime enddate = Auswahl.MaxTimeValue;
                c1c_Graph.ChartArea.AxisX.SetMinMax(startdate.ToOADate(), enddate.ToOADate());
                c1c_Graph.ChartArea.AxisX.ScrollBar.Min = startdate.ToOADate();
                c1c_Graph.ChartArea.AxisX.ScrollBar.Max = enddate.ToOADate();
                dblYAchsenSkalierungMax = c1c_Graph.ChartArea.AxisY.Max;
                dblYAchsenSkalierungMin = c1c_Graph.ChartArea.AxisY.Min;
                b_UpdateGraphAxis = true;
                UpdateAlarmZones();
            }
            // Detached before disposal, so the dialog no longer holds a reference to this control
            // through its event.
            Auswahl.evh_DisableUserAxisScale -= new EventHandler(Auswahl_evh_DisableUserAxisScale);
            Auswahl.Dispose();
        }

        /// <summary>
        /// Handles the dialog's request for automatic limits. b_MinAndMaxWasSetByUser is cleared,
        /// and the dialog receives new Y (and Y2) limits plus a time range covering all series.
        /// With a display range on the tag, Y is that range plus 10 % each side (0 to 100 gives -10
        /// to 110, the margin AddValue uses). Otherwise the chart briefly computes its own Y and Y2
        /// limits, which are padded by 10 % and fixed again.
        /// </summary>
        private void Auswahl_evh_DisableUserAxisScale(object sender, EventArgs e)
        {
            // sender is expected to be an object array whose first element is the dialog.
            ModulAnsicht.SkalierungsAuswahl Auswahl = ((object[])sender)[0] as ModulAnsicht.SkalierungsAuswahl;

            if (ModuleTag != null)
            {
                this.b_MinAndMaxWasSetByUser = false;
                // Only MaxDisplayRange is tested for the 'no value' marker here.
                if (ModuleTag.ModuleProperties.MaxDisplayRange != -999999.999999)
                {
                    Double dbl_Difference = ModuleTag.ModuleProperties.MaxDisplayRange - ModuleTag.ModuleProperties.MinDisplayRange;
                    dbl_Difference = dbl_Difference / 10.0;
                    Auswahl.MinYValue = ModuleTag.ModuleProperties.MinDisplayRange - dbl_Difference;
                    Auswahl.MaxYValue = ModuleTag.ModuleProperties.MaxDisplayRange + dbl_Difference;

                    c1c_Graph.ChartArea.AxisY.SetMinMax(Auswahl.MinYValue, Auswahl.MaxYValue);
                }
                else
                {
                    // With AutoMin/AutoMax on, the chart derives its limits from the data. They
                    // are read, padded, and then fixed by switching automatic limits off again.
                    c1c_Graph.ChartArea.AxisY.AutoMax = true;
                    c1c_Graph.ChartArea.AxisY.AutoMin = true;
                    Double dbl_Difference = c1c_Graph.ChartArea.AxisY.Max - c1c_Graph.ChartArea.AxisY.Min;
                    dbl_Difference = dbl_Difference / 10.0;
                    Auswahl.MinYValue = c1c_Graph.ChartArea.AxisY.Min - dbl_Difference;
                    Auswahl.MaxYValue = c1c_Graph.ChartArea.AxisY.Max + dbl_Difference;
                    c1c_Graph.ChartArea.AxisY.AutoMax = false;
                    c1c_Graph.ChartArea.AxisY.AutoMin = false;
                    c1c_Graph.ChartArea.AxisY.SetMinMax(Auswahl.MinYValue, Auswahl.MaxYValue);


                    c1c_Graph.ChartArea.AxisY2.AutoMax = true;
                    c1c_Graph.ChartArea.AxisY2.AutoMin = true;
                    dbl_Difference = c1c_Graph.ChartArea.AxisY2.Max - c1c_Graph.ChartArea.AxisY2.Min;
                    dbl_Difference = dbl_Difference / 10.0;
                    Auswahl.MinY2Value = c1c_Graph.ChartArea.AxisY2.Min - dbl_Difference;
                    Auswahl.MaxY2Value = c1c_Graph.ChartArea.AxisY2.Max + dbl_Difference;
                    c1c_Graph.ChartArea.AxisY2.AutoMax = false;
                    c1c_Graph.ChartArea.AxisY2.AutoMin = false;
                    c1c_Graph.ChartArea.AxisY2.SetMinMax(Auswahl.MinY2Value, Auswahl.MaxY2Value);
                }

                // The running extremes start at the latest and earliest DateTime built here, so
                // the first series replaces both. The range is only handed to the dialog; the X
                // axis is not changed here. A series whose X values are not DateTime is skipped by
                // the catch.
                DateTime dt_MinTime = new DateTime(9999, 12, 31, 23, 59, 59);
                DateTime dt_MaxTime = new DateTime(1, 01, 01, 0, 0, 0);
                for (short counter = 0; counter < c1c_Graph.ChartGroups.Count; counter++)
                {
                    for (short counter2 = 0; counter2 < c1c_Graph.ChartGroups[counter].ChartData.SeriesList.Count; counter2++)
                    {
                        try
                        {
                            C1.Win.C1Chart.ChartDataSeries ds = c1c_Graph.ChartGroups[counter].ChartData.SeriesList[counter2];
                            if (dt_MinTime > ((DateTime)ds.X[0]).AddSeconds(-5))
                            {
                                dt_MinTime = ((DateTime)ds.X[0]).AddSeconds(-5);
                            }
                            if (dt_MaxTime < ((DateTime)ds.X[ds.X.Length - 1]).AddSeconds(5))
                            {
                                dt_MaxTime = ((DateTime)ds.X[ds.X.Length - 1]).AddSeconds(5);
                            }
                        }
                        catch { }
                    }
                }
                Auswahl.MinTimeValue = dt_MinTime;
                Auswahl.MaxTimeValue = dt_MaxTime;
            }
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked when Click fires, so the Y2 flag is added to or
        /// masked out of the zoom action's axes. Example: X|Y|Y2 with Y2 unchecked becomes X|Y.
        /// </summary>
        private void tsmi_DropDownMenuItem_Zoom_Y2_Click(object sender, EventArgs e)
        {
            if (tsmi_DropDownMenuItem_Zoom_Y2.Checked == true)
            {
                c1c_Graph.Interaction.Actions["Zoom"].Axis |= C1.Win.C1Chart.AxisFlagEnum.Y2;
            }
            else
            {
                c1c_Graph.Interaction.Actions["Zoom"].Axis = c1c_Graph.Interaction.Actions["Zoom"].Axis & ~C1.Win.C1Chart.AxisFlagEnum.Y2;
            }
        }

        /// <summary>
        /// Same as the Y2 handler, for the Y flag.
        /// </summary>
        private void tsmi_DropDownMenuItem_Zoom_Y_Click(object sender, EventArgs e)
        {
            if (tsmi_DropDownMenuItem_Zoom_Y.Checked == true)
            {
                c1c_Graph.Interaction.Actions["Zoom"].Axis |= C1.Win.C1Chart.AxisFlagEnum.Y;
            }
            else
            {
                c1c_Graph.Interaction.Actions["Zoom"].Axis = c1c_Graph.Interaction.Actions["Zoom"].Axis & ~C1.Win.C1Chart.AxisFlagEnum.Y;
            }
        }

        /// <summary>
        /// Opens an in-place RichTextBox over the label picked when the menu opened; cms_Opened
        /// stored its index in the Tag of the label submenu. The box is sized and placed like the
        /// label and focused with the caret at the start. It commits on Leave or LostFocus.
        /// </summary>
        private void tsmi_DropDownMenuItem_DataLabel_Rename_Click(object sender, EventArgs e)
        {
            RichTextBox rtb_LabelText = new RichTextBox();
            ToolStripMenuItem tsmi_ToolStripMenuItem = (ToolStripMenuItem)sender;
            if (tsmi_ToolStripMenuItem.OwnerItem.Tag != null)
            {
                int i32_LabelIndex = Convert.ToInt32(tsmi_ToolStripMenuItem.OwnerItem.Tag);
                if (i32_LabelIndex >= 0)
                {
                    C1.Win.C1Chart.Label lb_CurDataLabel = c1c_Graph.ChartLabels[i32_LabelIndex];
                    rtb_LabelText.Leave += new EventHandler(_rtb_LabelText_Leave);
                    rtb_LabelText.LostFocus += new EventHandler(_rtb_LabelText_LostFocus);

                    c1c_Graph.Controls.Add(rtb_LabelText);
                    rtb_LabelText.Text = lb_CurDataLabel.Text;
                    rtb_LabelText.Width = lb_CurDataLabel.Size.Width;
                    rtb_LabelText.Height = lb_CurDataLabel.Size.Height;
                    rtb_LabelText.Top = lb_CurDataLabel.Location.Y;
                    rtb_LabelText.Left = lb_CurDataLabel.Location.X;
                    // The box's Tag carries the label, so _rtb_LabelText_Leave knows which label
                    // to update.
                    rtb_LabelText.Tag = lb_CurDataLabel;
                    rtb_LabelText.SelectedText = "";
                    rtb_LabelText.SelectionStart = 0;
                    rtb_LabelText.SelectionLength = 0;

                    rtb_LabelText.ScrollToCaret();
                    rtb_LabelText.Select();
                    rtb_LabelText.Focus();
                    AllowUpdating = true;
                }
            }
        }

        /// <summary>
        /// Resets every axis scroll scale to 1, undoing wheel and scroll zoom. The flags make the
        /// next idle pass rebuild time labels and zones.
        /// </summary>
        private void tsmi_DropDownMenuItem_Zoom_Undo_Click(object sender, EventArgs e)
        {
            c1c_Graph.ChartArea.AxisX.ScrollBar.Scale = 1;
            c1c_Graph.ChartArea.AxisY.ScrollBar.Scale = 1;
            c1c_Graph.ChartArea.AxisY2.ScrollBar.Scale = 1;
            b_UpdateMinAndMaxValue = true;
            b_ZoomAction = true;
            AllowUpdating = true;
        }

        /// <summary>
        /// Each wheel event, whatever its Delta size, changes the Scale of every checked axis by
        /// 0.01: up for a positive Delta, down otherwise. The value is not limited here. A Y Scale
        /// below 1 also halts AddValue's automatic Y ranging until undo. No repaint is forced; it
        /// comes with the next AllowUpdating = true.
        /// </summary>
        private void c1c_Graph_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (tsmi_DropDownMenuItem_Zoom_MausRadZoom_X.Checked == true)
                {
                    c1c_Graph.ChartArea.AxisX.ScrollBar.Scale = c1c_Graph.ChartArea.AxisX.ScrollBar.Scale + 0.01;
                }
                if (tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y.Checked == true)
                {
                    c1c_Graph.ChartArea.AxisY.ScrollBar.Scale = c1c_Graph.ChartArea.AxisY.ScrollBar.Scale + 0.01;
                }
                if (tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2.Checked == true)
                {
                    c1c_Graph.ChartArea.AxisY2.ScrollBar.Scale = c1c_Graph.ChartArea.AxisY2.ScrollBar.Scale + 0.01;
                }
            }
            else
            {
                if (tsmi_DropDownMenuItem_Zoom_MausRadZoom_X.Checked == true)
                {
                    c1c_Graph.ChartArea.AxisX.ScrollBar.Scale = c1c_Graph.ChartArea.AxisX.ScrollBar.Scale - 0.01;
                }
                if (tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y.Checked == true)
                {
                    c1c_Graph.ChartArea.AxisY.ScrollBar.Scale = c1c_Graph.ChartArea.AxisY.ScrollBar.Scale - 0.01;
                }
                if (tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2.Checked == true)
                {
                    c1c_Graph.ChartArea.AxisY2.ScrollBar.Scale = c1c_Graph.ChartArea.AxisY2.ScrollBar.Scale - 0.01;
                }
            }
            b_UpdateMinAndMaxValue = true;
            b_ZoomAction = true;
        }

        /// <summary>
        /// Toggles the mouse interaction set up in InitializeComponents (drag zoom, pan, scale,
        /// rotate) and shows a cross cursor while it is on. Checked is toggled by hand because this
        /// item has no CheckOnClick.
        /// </summary>
        private void tsmi_DropDownMenuItem_Zoom_Auswahl_Click(object sender, EventArgs e)
        {
            tsmi_DropDownMenuItem_Zoom_Auswahl.Checked = !tsmi_DropDownMenuItem_Zoom_Auswahl.Checked;
            c1c_Graph.Interaction.Enabled = tsmi_DropDownMenuItem_Zoom_Auswahl.Checked;
            if (c1c_Graph.Interaction.Enabled == true)
            {
                this.Cursor = Cursors.Cross;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
            b_UpdateMinAndMaxValue = true;
            b_ZoomAction = true;
        }

        /// <summary>
        /// Removes the label at the menu's top-left corner. cms_Opened places the menu 8 pixels up
        /// and left of the click, so a click at screen (500, 300) gives (492, 292) before
        /// conversion. The chart fills this control from (0, 0), so this control's client
        /// coordinates are also the chart's.
        /// </summary>
        private void tsmi_DropDownMenuItem_DataLabel_Remove_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi_ToolStripMenuItem = (ToolStripMenuItem)sender;
            ContextMenuStrip cms_MenuStrip = (ContextMenuStrip)tsmi_ToolStripMenuItem.OwnerItem.GetCurrentParent();
            Point pt_MenuStripPosition = this.PointToClient(new Point(cms_MenuStrip.Bounds.X, cms_MenuStrip.Bounds.Y));
            RemoveLabelFromChart(pt_MenuStripPosition);
        }

        /// <summary>
        /// Closes the menu and pumps messages first, then adds a label at the data point nearest
        /// the menu's top-left corner, converted as in the Remove handler.
        /// </summary>
        private void tsmi_DropDownMenuItem_DataLabel_Add_Click(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.ToolStripMenuItem)
            {
                ContextMenuStrip cms_MenuStrip = (ContextMenuStrip)(sender as ToolStripMenuItem).GetCurrentParent();
                cms_MenuStrip.Close();
                System.Windows.Forms.Application.DoEvents();
                Point pt_MenuStripPosition = this.PointToClient(new Point(cms_MenuStrip.Bounds.X, cms_MenuStrip.Bounds.Y));
                AddLabelToChart(pt_MenuStripPosition);
            }
        }

        /// <summary>
        /// Runs each time the context menu opens. Over a data label, the label submenu (Remove,
        /// Rename) replaces the Add item; elsewhere the Add item replaces the submenu. The items
        /// are only rebuilt when the current set does not fit. The zoom submenus are rebuilt every
        /// time to list only visible axes, and their Y and Y2 items take the axis titles as text.
        /// </summary>
        private void cms_Opened(object sender, EventArgs e)
        {
            Point pt_Point;
            pt_Point = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            if (this.ClickedIntoDataLabel(this.PointToClient(pt_Point)) >= 0)
            {
                // The label index is kept in the submenu's Tag for the Rename handler; it is only
                // written when the click is on a label.
                tsmi_DropDownMenuItem_DataLabel.Tag = this.ClickedIntoDataLabel(this.PointToClient(pt_Point));
            }
            (sender as ContextMenuStrip).Left = pt_Point.X - 8;
            (sender as ContextMenuStrip).Top = pt_Point.Y - 8;
            if ((sender as ContextMenuStrip) == cms_GraphContextMenue)
            {
                if (this.ClickedIntoDataLabel(this.PointToClient(pt_Point)) >= 0)
                {
                    if (cms_GraphContextMenue.Items.Contains(tsmi_DropDownMenuItem_DataLabel) == false)
                    {
                        cms_GraphContextMenue.Items.Clear();
                        cms_GraphContextMenue.Items.AddRange(new ToolStripItem[] {
                        this.tsmi_DropDownMenuItem_DataLabel,
                        this.tsmi_DropDownMenu_Zoom,
                        this.tsmi_DropDownMenuItem_Zoom_MausRadZoom,
                        this.tsmi_DropDownMenu_Scale,
                        this.tsmi_DropDownMenuItem_PrintChart});
                    }
                }
                else
                {
                    if (cms_GraphContextMenue.Items.Contains(tsmi_DropDownMenuItem_DataLabel) == true)
                    {
                        cms_GraphContextMenue.Items.Clear();
                        cms_GraphContextMenue.Items.AddRange(new ToolStripItem[] {
                        this.tsmi_DropDownMenuItem_DataLabel_Add,
                        this.tsmi_DropDownMenu_Zoom,
                        this.tsmi_DropDownMenuItem_Zoom_MausRadZoom,
                        this.tsmi_DropDownMenu_Scale,
                        this.tsmi_DropDownMenuItem_PrintChart});
                    }

                }
            }
            // Both zoom submenus are emptied and refilled; Auswahl and Undo are only listed when
            // the Y axis is visible.
            tsmi_DropDownMenuItem_Zoom_MausRadZoom.DropDownItems.Clear();
            tsmi_DropDownMenu_Zoom.DropDownItems.Clear();
            if (c1c_Graph.ChartArea.AxisY.Visible == true)
            {
                tsmi_DropDownMenu_Zoom.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsmi_DropDownMenuItem_Zoom_Auswahl,
                this.tsmi_DropDownMenuItem_Zoom_Undo,
                this.tsmi_DropDownMenuItem_Zoom_Y});

                tsmi_DropDownMenuItem_Zoom_MausRadZoom.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_X,
                this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y});
            }
            if (c1c_Graph.ChartArea.AxisY2.Visible == true)
            {
                tsmi_DropDownMenuItem_Zoom_MausRadZoom.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2});
                tsmi_DropDownMenu_Zoom.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsmi_DropDownMenuItem_Zoom_Y2});
            }
            tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y.Text = tsmi_DropDownMenuItem_Zoom_Y.Text = c1c_Graph.ChartArea.AxisY.Text;
            tsmi_DropDownMenuItem_Zoom_MausRadZoom_Y2.Text = tsmi_DropDownMenuItem_Zoom_Y2.Text = c1c_Graph.ChartArea.AxisY2.Text;
        }

        /// <summary>
        /// Prüft, ob die Position des Cursors in irgendeine Sub-Eligenschaft fällt
        /// Wenn ja, gibt einen true zurück.
        /// </summary>
        /// <param name="param_o_Object"></param>
        /// <param name="param_pt_MousePosition"></param>
        /// <returns></returns>
        private bool IsObjectSelected(Object param_o_Object, Point param_pt_MousePosition)
        {
            // Recursive hit test of the context menu tree against a 4 x 4 pixel square around the
            // mouse; (100, 100) tests the square starting at (98, 98). A strip or drop-down counts
            // when its own Bounds touch the square, a menu item when its owning strip does, a
            // combo box when its parent does. Otherwise child items are searched, and the first
            // hit ends the search. Invisible elements and separators count as not hit.
            bool b_TrueOrFalse = false;
            if (param_o_Object is System.Windows.Forms.ContextMenuStrip)
            {
                System.Windows.Forms.ContextMenuStrip cms_CurContextMenueStrip = ((ContextMenuStrip)param_o_Object);
                if (cms_CurContextMenueStrip.Visible == true)
                {
                    Rectangle rct_CurControlemrtes = cms_CurContextMenueStrip.Bounds;

                    if (rct_CurControlemrtes.IntersectsWith(new Rectangle(param_pt_MousePosition.X - 2, param_pt_MousePosition.Y - 2, 4, 4)) == false)
                    {
                        foreach (Object o_SubObject in cms_CurContextMenueStrip.Items)
                        {
                            if (b_TrueOrFalse == true) break;
                            b_TrueOrFalse = IsObjectSelected(o_SubObject, param_pt_MousePosition);
                        }
                    }
                    else
                    {
                        b_TrueOrFalse = true;
                    }
                }
            }
            else if (param_o_Object is System.Windows.Forms.ToolStripMenuItem)
            {
                System.Windows.Forms.ToolStripMenuItem cms_CurContextMenueStrip = ((System.Windows.Forms.ToolStripMenuItem)param_o_Object);
                if (cms_CurContextMenueStrip.Visible == true)
                {
                    Rectangle rct_CurControlemrtes = cms_CurContextMenueStrip.Owner.Bounds;

                    if (rct_CurControlemrtes.IntersectsWith(new Rectangle(param_pt_MousePosition.X - 2, param_pt_MousePosition.Y - 2, 4, 4)) == false)
                    {
                        if (cms_CurContextMenueStrip.DropDownItems.Count > 0)
                        {
                            foreach (Object o_SubObject in cms_CurContextMenueStrip.DropDownItems)
                            {
                                if (b_TrueOrFalse == true) break;
                                b_TrueOrFalse = IsObjectSelected(o_SubObject, param_pt_MousePosition);
                            }
                        }
                    }
                    else
                    {
                        b_TrueOrFalse = true;
                    }
                }
            }
            else if (param_o_Object is System.Windows.Forms.ToolStripDropDownMenu)
            {
                System.Windows.Forms.ToolStripDropDownMenu cms_CurContextMenueStrip = ((System.Windows.Forms.ToolStripDropDownMenu)param_o_Object);
                if (cms_CurContextMenueStrip.Visible == true)
                {
                    Rectangle rct_CurControlemrtes = cms_CurContextMenueStrip.Bounds;

                    if (rct_CurControlemrtes.IntersectsWith(new Rectangle(param_pt_MousePosition.X - 2, param_pt_MousePosition.Y - 2, 4, 4)) == false)
                    {
                        if (cms_CurContextMenueStrip.Items.Count > 0)
                        {
                            foreach (Object o_SubObject in cms_CurContextMenueStrip.Items)
                            {

                                if (b_TrueOrFalse == true) break;
                                b_TrueOrFalse = IsObjectSelected(o_SubObject, param_pt_MousePosition);
                            }
                        }
                    }
                    else
                    {
                        b_TrueOrFalse = true;
                    }
                }
            }
            else if (param_o_Object is System.Windows.Forms.ToolStripSeparator)
            {
            }
            else if (param_o_Object is System.Windows.Forms.ToolStripComboBox)
            {
                System.Windows.Forms.ToolStripComboBox cms_CurContextMenueStrip = ((System.Windows.Forms.ToolStripComboBox)param_o_Object);
                if (cms_CurContextMenueStrip.Visible == true)
                {
                    Rectangle rct_CurControlemrtes = cms_CurContextMenueStrip.GetCurrentParent().Bounds;

                    if (rct_CurControlemrtes.IntersectsWith(new Rectangle(param_pt_MousePosition.X - 2, param_pt_MousePosition.Y - 2, 4, 4)) == true)
                    {
                        b_TrueOrFalse = true;
                    }
                }
            }
            return b_TrueOrFalse;
        }

        /// <summary>
        /// Verfolgt alle Context Menüeinträge und wird aufgerufen,
        /// wenn man im Bereich der Menüs den Cursor neu positioniert
        /// Versucht das Menü zu schließen, wenn die Maus nicht in eines seiner Untermenüs hineinzeigt
        /// </summary>
        /// <param name="param_o_MenuItem"></param>
        /// <returns></returns>
        private bool CloseMenu(Object param_o_MenuItem)
        {
            // Closes the menu chain from the given element upward. A drop-down menu is closed and
            // its owner item followed; an item leads to the strip it sits on. The walk ends by
            // closing the ContextMenuStrip, and the result is true only when one was reached.
            // ContextMenuStrip derives from ToolStripDropDownMenu, so its test must come first.
            bool b_TrueOrFalse = false;
            if (param_o_MenuItem is System.Windows.Forms.ContextMenuStrip)
            {
                ((System.Windows.Forms.ContextMenuStrip)param_o_MenuItem).Close(ToolStripDropDownCloseReason.CloseCalled);
                b_TrueOrFalse = true;
            }
            else if (param_o_MenuItem is System.Windows.Forms.ToolStripDropDownMenu)
            {
                ToolStripDropDownMenu tsdm_DropDownMenu = (System.Windows.Forms.ToolStripDropDownMenu)param_o_MenuItem;
                tsdm_DropDownMenu.Close();
                b_TrueOrFalse = CloseMenu(tsdm_DropDownMenu.OwnerItem);
            }
            else if (param_o_MenuItem is System.Windows.Forms.ToolStripDropDownItem)
            {
                ToolStripItem tsdi_DropDownMenuItem = (System.Windows.Forms.ToolStripDropDownItem)param_o_MenuItem;
                b_TrueOrFalse = CloseMenu(tsdi_DropDownMenuItem.GetCurrentParent());
            }
            return b_TrueOrFalse;
        }

        /// <summary>
        /// Wenn der Cursor über ein Feld im Context Menü verlassen wird, wird diese Methode aufgerufen
        /// und von hier aus wird der Cursor entsprechend überprüft
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MouseLeave(object sender, EventArgs e)
        {
            // The whole menu closes when the pointer has left the element and is over no part of
            // the menu tree below it.
            Point pt_MousePosition = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            if (IsObjectSelected(sender, pt_MousePosition) == false)
            {
                this.CloseMenu(sender);
            }
        }

        /// <summary>
        /// Wird vom Context Menu aufgerufen, wenn das Context Menü sich schließt.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void evf_ContextMenue_Closing(object sender, System.Windows.Forms.ToolStripDropDownClosingEventArgs e)
        {
            Point pt_MousePosition = new Point(Control.MousePosition.X, Control.MousePosition.Y);
        }
        /// <summary>
        /// Scroll bar movement: requests a label rebuild and repaints at once.
        /// </summary>
        private void c1c_Graph_Scroll(object sender, ScrollEventArgs e)
        {
            b_UpdateMinAndMaxValue = true;
            AllowUpdating = true;
        }

        /// <summary>
        /// The number of time labels depends on the plot width, so a resize requests a rebuild.
        /// </summary>
        private void c1c_Graph_SizeChanged(object sender, EventArgs e)
        {
            b_UpdateMinAndMaxValue = true;
            b_ZoomAction = true;
            AllowUpdating = true;
        }

        /// <summary>
        /// UpdateTimer_Tick leaves a hidden chart in BeginUpdate, so becoming visible requests all
        /// axis work again and repaints.
        /// </summary>
        private void GraphAnzeige_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible == true)
            {
                b_UpdateGraphAxis = true;
                b_UpdateMinAndMaxValue = true;
                AllowUpdating = true;
            }
        }

        /// <summary>
        /// Backing field of b_UpdateGraphAxis: time labels and alarm zones need work. Chart
        /// changes, resizes and new data set it; the idle pass and PrintGraphArea clear it.
        /// </summary>
        private bool priv_b_UpdateGraphAxis = true;
        /// <summary>
        /// Raised by zoom, scroll, resize and scaling actions; PrintGraphArea clears it.
        /// </summary>
        private bool b_UpdateMinAndMaxValue = true;
        /// <summary>
        /// Set by the PaintPlotArea handler; the next idle pass runs PrintGraphArea and clears it.
        /// It starts true, so the first idle pass after setup runs PrintGraphArea.
        /// </summary>
        private bool priv_b_UpdateGraphArea = true;
        private bool b_UpdateGraphAxis
        {
            set
            {
                priv_b_UpdateGraphAxis = value;
            }
            get
            {
                return priv_b_UpdateGraphAxis;
            }
        }

        /// <summary>
        /// Line color that marks a selected series for GetSelectedGraph.
        /// </summary>
        private Color KurvenFarbeMarkiert = System.Drawing.Color.BlueViolet;
        private Color MarkerFarbeMarkiert = System.Drawing.Color.DarkGreen;

        /// <summary>
        /// Sortiert die Achsen der Größe nach und dreht die Reihenfolge um (Größte zuerst)
        /// </summary>
        /// <param name="param_ModuleTag"></param>
        /// <param name="param_str_arr_AchsenIndex"></param>
        /// <returns></returns>
        private string[] SortedAxes(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] param_ModuleTag, String[] param_str_arr_AchsenIndex)
        {
            // Counts how many tags use each axis key (AnzeigeMessEinheit as text): keys ['A', 'B']
            // with tags of units A, B, B give counts [1, 2]. The index order returned by
            // NeedfulThings.Sort.BubbleSort.SortedListIndex is applied and then reversed.
            // AddDataSource puts tags of the resulting first key on Y and all others on Y2.
            int[] SortList = new int[param_str_arr_AchsenIndex.Length];
            foreach (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag ModultTag in param_ModuleTag)
            {
                for (int i = 0; i < param_str_arr_AchsenIndex.Length; i++)
                {
                    if (ModultTag.ModuleProperties.AnzeigeMessEinheit.ToString() == param_str_arr_AchsenIndex[i])
                    {
                        // The net effect is that the count rises by one.
                        SortList[i] = ++SortList[i];
                    }
                }
            }
            int[] int_SortedIndicesAfterSort = NeedfulThings.Sort.BubbleSort.SortedListIndex(SortList);
            string[] str_arr_TempSortedArray = new string[param_str_arr_AchsenIndex.Length];
            for (int i = 0; i < param_str_arr_AchsenIndex.Length; i++)
            {
                str_arr_TempSortedArray[i] = param_str_arr_AchsenIndex[int_SortedIndicesAfterSort[i]];
            }
            Array.Reverse(str_arr_TempSortedArray);
            return str_arr_TempSortedArray;
        }

        /// <summary>
        /// Hier wird das DataSet der Graphik zugefügt
        /// </summary>
        /// <param name="param_DataSet">DataSet, welches Daten inneshält</param>
        /// <param name="param_ModuleTag">Der Modultag muss ebenfalls vorhanden sein</param>
        /// <param name="param_str_arr_AchsenIndex">Der Index der aktuellen Achse, wird zum Sortiern benötigt, 
        /// wird nicht benötigt, wenn die verwendeten Tags in der gleichen Größenordnung liegen (z.B. alle °C)</param>
        public void AddDataSource(System.Data.DataSet param_DataSet,
            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] param_ModuleTag, String[] param_str_arr_AchsenIndex)
        {

            // Binds a DataSet with one table per module tag, matched by position, so
            // param_ModuleTag needs an entry for every table. Each table with rows adds series
            // that read its 'Zeit' and 'Messwert' columns. Tags whose unit equals the first key
            // from SortedAxes go to group 0 and Y, all others to group 1 and Y2. Axis ranges get a
            // 5 % margin, the X axis switches to automatic limits, and stored comments are
            // reloaded as labels at the end.
            String[] str_arr_Temp = SortedAxes(param_ModuleTag, param_str_arr_AchsenIndex);
            // Y2 is hidden first and shown again only when a series lands on it.
            c1c_Graph.ChartArea.AxisY2.Visible = false;
            c1c_Graph.ChartArea.AxisY2.ScrollBar.Visible = false;
            if (param_DataSet.Tables.Count > 0)
            {
                c1c_Graph.ChartGroups[0].Stacked = false;
                // Setting DataSource switches the control into bound mode: the timer intervals,
                // crosshair snapping and the idle pass all test DataSource for null.
                c1c_Graph.DataSource = param_DataSet;
                C1.Win.C1Chart.ChartDataSeriesCollection dsCollection1 = c1c_Graph.ChartGroups[0].ChartData.SeriesList;
                C1.Win.C1Chart.ChartDataSeriesCollection dsCollection2 = c1c_Graph.ChartGroups[1].ChartData.SeriesList;
                // Existing series, including the live one, are removed before the new ones are
                // added.
                dsCollection1.RemoveAll();
                dsCollection2.RemoveAll();

                // The running Y and Y2 limits start inverted (minimum 9999, maximum -1999), so a
                // series whose values lie inside those bounds replaces them.
                Double dbl_MinYValue = 9999.0;
                Double dbl_MaxYValue = -1999.0;
                Double dbl_MinY2Value = 9999.0;
                Double dbl_MaxY2Value = -1999.0;
                Double dblMaxTimeValue = 0.0;
                Double dblMinTimeValue = 99999.0;
                for (Int16 i16_DataSetTableCount = 0; i16_DataSetTableCount < param_DataSet.Tables.Count; i16_DataSetTableCount++)
                {
                    // Columns after the first, counted in threes: 4 columns give 1 item and 7 give
                    // 2. With 3 or fewer columns the count is 0 and the table adds no series.
                    int itemscount = (param_DataSet.Tables[i16_DataSetTableCount].Columns.Count - 1) / 3;
                    if (param_DataSet.Tables[i16_DataSetTableCount].Rows.Count > 0)
                    {
                        c1c_Graph.Legend.Visible = true;
                        for (int i = 0; i < itemscount; i++)
                        {
                            String strOrigEinheit = EASYBUSFunctions.Functions.GetUnitString(param_ModuleTag[i16_DataSetTableCount].ModuleProperties.AnzeigeMessEinheit, SystemLanguage);
                            String strAnzeige = EASYBUSFunctions.Functions.GetMeasurmentString(param_ModuleTag[i16_DataSetTableCount].ModuleProperties.AnzeigeMessArt, SystemLanguage);
                            // Each item of a table binds the same Zeit and Messwert columns; a
                            // table without a Messwert column adds no series.
                            if (param_DataSet.Tables[i16_DataSetTableCount].Columns.Contains("Messwert") == true)
                            {
                                // The tag's unit decides the axis: the first sorted key means
                                // group 0 and the Y axis.
                                if (str_arr_Temp[0] == param_ModuleTag[i16_DataSetTableCount].ModuleProperties.AnzeigeMessEinheit.ToString())
                                {
                                    if (strOrigEinheit != "")
                                    {
                                        c1c_Graph.ChartArea.AxisY.Text = strAnzeige + " [" + strOrigEinheit + "]";
                                    }
                                    else
                                    {
                                        c1c_Graph.ChartArea.AxisY.Text = strAnzeige;
                                    }
                                    // ds is reassigned to each new series, so after this method it
                                    // refers to the last one created.
                                    ds = dsCollection1.AddNewSeries();
                                    ds.Label = "";
                                    if (param_ModuleTag[i16_DataSetTableCount].ModuleProperties.ModuleName != "")
                                    {
                                        ds.Label += param_ModuleTag[i16_DataSetTableCount].ModuleProperties.ModuleName + "\n";
                                    }
                                    // The default 'Adresse' is replaced by the XML lookup result
                                    // for the same key.
                                    string str_Parameter = "Adresse";
                                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, "Adresse", this.SystemLanguage.ToString(), out str_Parameter);
                                    ds.Label += ("(" + EASYBUSFunctions.Conversions.GetIDNumberAsString((Int32)param_ModuleTag[i16_DataSetTableCount].ModuleProperties.IDNumber) + " - " + str_Parameter + ": " +
                                    param_ModuleTag[i16_DataSetTableCount].ModuleProperties.Address + " ) ");
                                    ds.Label += (param_ModuleTag[i16_DataSetTableCount].ModuleProperties.ModuleType + "\n");
                                    if ((strAnzeige != "") && (strAnzeige != " "))
                                    {
                                        ds.Label += strAnzeige + " ";
                                    }
                                    if ((strOrigEinheit != "") && (strOrigEinheit != " "))
                                    {
                                        ds.Label += "[" + strOrigEinheit + "]";
                                    }
                                    // Data fields are addressed as 'Table.Column' within the bound
                                    // DataSet.
                                    ds.X.DataField = param_DataSet.Tables[i16_DataSetTableCount].TableName + ".Zeit";
                                    ds.Y.DataField = param_DataSet.Tables[i16_DataSetTableCount].TableName + ".Messwert";
                                    // Y limits with a 5 % margin: a series from 10 to 50 gives 9.5
                                    // to 52.5. A series whose minimum is exactly 0 has 5 % of the
                                    // running maximum subtracted instead (0 to 40 gives -2). A
                                    // maximum of exactly 0 has 5 % of the running minimum added.
                                    if (dbl_MinYValue > ds.MinY)
                                    {
                                        dbl_MinYValue = ds.MinY;
                                    }
                                    if (dbl_MaxYValue < ds.MaxY)
                                    {
                                        dbl_MaxYValue = ds.MaxY;
                                    }
                                    if (dbl_MinYValue >= ds.MinY)
                                    {
                                        if (ds.MinY != 0)
                                        {
                                            dbl_MinYValue = ds.MinY - Math.Abs(ds.MinY * 0.05F);
                                        }
                                        else
                                        {
                                            dbl_MinYValue = ds.MinY - (dbl_MaxYValue * 0.05F);
                                        }
                                    }
                                    if (dbl_MaxYValue <= ds.MaxY)
                                    {
                                        if (ds.MaxY != 0)
                                        {
                                            dbl_MaxYValue = ds.MaxY + Math.Abs(ds.MaxY * 0.05F);
                                        }
                                        else
                                        {
                                            dbl_MaxYValue = ds.MaxY + (dbl_MinYValue * 0.05F);
                                        }
                                    }
                                }
                                else
                                {
                                    // The Y2 title is replaced when there are exactly two keys, or
                                    // when it still reads 'Y2' as RemoveGraph leaves it. Otherwise
                                    // further units are appended after ' / ' unless already part
                                    // of the title.
                                    if (((param_str_arr_AchsenIndex.Length == 2) || (c1c_Graph.ChartArea.AxisY2.Text == "Y2")))
                                    {
                                        if (strOrigEinheit != "")
                                        {
                                            c1c_Graph.ChartArea.AxisY2.Text = strAnzeige + " [" + strOrigEinheit + "]";
                                        }
                                        else
                                        {
                                            c1c_Graph.ChartArea.AxisY2.Text = strAnzeige;
                                        }
                                    }
                                    else
                                    {
                                        if (c1c_Graph.ChartArea.AxisY2.Text.Contains(strAnzeige + " [" + strOrigEinheit + "]") == false)
                                        {
                                            if (strOrigEinheit != "")
                                            {
                                                c1c_Graph.ChartArea.AxisY2.Text += " / " + strAnzeige + " [" + strOrigEinheit + "]";
                                            }
                                            else if (strAnzeige != "")
                                            {
                                                c1c_Graph.ChartArea.AxisY2.Text += " / " + strAnzeige;
                                            }
                                        }
                                    }
                                    ds = dsCollection2.AddNewSeries();
                                    ds.Label = "";
                                    if (param_ModuleTag[i16_DataSetTableCount].ModuleProperties.ModuleName != "")
                                    {
                                        ds.Label += param_ModuleTag[i16_DataSetTableCount].ModuleProperties.ModuleName + "\n";
                                    }
                                    string str_Parameter = "Adresse";
                                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, "Adresse", this.SystemLanguage.ToString(), out str_Parameter);
                                    ds.Label += ("(" + EASYBUSFunctions.Conversions.GetIDNumberAsString((Int32)param_ModuleTag[i16_DataSetTableCount].ModuleProperties.IDNumber) + " - " + str_Parameter + ": " +
                                    param_ModuleTag[i16_DataSetTableCount].ModuleProperties.Address + " ) ");
                                    ds.Label += (param_ModuleTag[i16_DataSetTableCount].ModuleProperties.ModuleType + "\n");
                                    if ((strAnzeige != "") && (strAnzeige != " "))
                                    {
                                        ds.Label += strAnzeige + " ";
                                    }
                                    if ((strOrigEinheit != "") && (strOrigEinheit != " "))
                                    {
                                        ds.Label += "[" + strOrigEinheit + "]";
                                    }
                                    ds.X.DataField = param_DataSet.Tables[i16_DataSetTableCount].TableName + ".Zeit";
                                    ds.Y.DataField = param_DataSet.Tables[i16_DataSetTableCount].TableName + ".Messwert";
                                    // Only a series placed in group 1 makes the Y2 axis and its
                                    // scroll bar visible.
                                    c1c_Graph.ChartArea.AxisY2.Visible = true;
                                    c1c_Graph.ChartArea.AxisY2.ScrollBar.Visible = true;
                                    // Y2 limits get the same 5 % margin, but only when the series
                                    // extends the running range. A limit of exactly 0 uses 5 % of
                                    // the current Y2 axis limit instead.
                                    if (dbl_MinY2Value > ds.MinY)
                                    {
                                        if (ds.MinY != 0)
                                        {
                                            dbl_MinY2Value = ds.MinY - Math.Abs(ds.MinY * 0.05F);
                                        }
                                        else
                                        {
                                            dbl_MinY2Value = ds.MinY - ((c1c_Graph.ChartArea.AxisY2.Max) * 0.05F);
                                        }
                                    }
                                    if (dbl_MaxY2Value < ds.MaxY)
                                    {
                                        if (ds.MaxY != 0)
                                        {
                                            dbl_MaxY2Value = ds.MaxY + Math.Abs(ds.MaxY * 0.05F);
                                        }
                                        else
                                        {
                                            dbl_MaxY2Value = ds.MaxY + ((c1c_Graph.ChartArea.AxisY2.Min) * 0.05F);
                                        }
                                    }
                                }
                                // The tag on each series is read by RemoveLabelFromChart,
                                // AddLabelToChart, the crosshair and LoadAllCommentsFromDatabase.
                                ds.Tag = param_ModuleTag[i16_DataSetTableCount];
                                ds.TooltipText = strAnzeige + " [" + strOrigEinheit + "]";
                                ds.TooltipTextLegend = strAnzeige + " [" + strOrigEinheit + "]";
                                ds.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.None;
                                ds.LineStyle.Thickness = 1;
                                ds.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

                                // X limits as OLE Automation dates: the earliest and latest over
                                // all series so far.
                                if (dblMinTimeValue > ds.MinX)
                                {
                                    dblMinTimeValue = ds.MinX;
                                }
                                if (dblMaxTimeValue < ds.MaxX)
                                {
                                    dblMaxTimeValue = ds.MaxX;
                                }
                            }
                        }
                    }

                    // These limits are applied after every table, inside the loop, so the final
                    // axes carry the running values after the last table.
                    c1c_Graph.ChartArea.AxisY.SetMinMax(dbl_MinYValue, dbl_MaxYValue);
                    c1c_Graph.ChartArea.AxisY.ScrollBar.Min = dbl_MinYValue;
                    c1c_Graph.ChartArea.AxisY.ScrollBar.Max = dbl_MaxYValue;
                    c1c_Graph.ChartArea.AxisY2.SetMinMax(dbl_MinY2Value, dbl_MaxY2Value);
                    c1c_Graph.ChartArea.AxisY2.ScrollBar.Min = dbl_MinY2Value;
                    c1c_Graph.ChartArea.AxisY2.ScrollBar.Max = dbl_MaxY2Value;
                    c1c_Graph.ChartArea.AxisX.SetMinMax(dblMinTimeValue, dblMaxTimeValue);
                    c1c_Graph.ChartArea.AxisX.ScrollBar.Max = dblMaxTimeValue;
                    c1c_Graph.ChartArea.AxisX.ScrollBar.Min = dblMinTimeValue;
                    c1c_Graph.ChartGroups[0].ShowOutline = true;
                    c1c_Graph.ChartGroups[0].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
                    c1c_Graph.ChartArea.AxisX.TickMajor = C1.Win.C1Chart.TickMarksEnum.Cross;
                    c1c_Graph.ChartArea.AxisX.TickMinor = C1.Win.C1Chart.TickMarksEnum.Inside;
                    c1c_Graph.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.DateMon;
                    c1c_Graph.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.ValueLabels;
                    c1c_Graph.ChartArea.AxisX.TickLabels = C1.Win.C1Chart.TickLabelsEnum.Angled40;
                    // In bound mode the X axis limits are automatic, unlike in live mode.
                    c1c_Graph.ChartArea.AxisX.AutoMax = true;
                    c1c_Graph.ChartArea.AxisX.AutoMin = true;
                    c1c_Graph.ChartArea.AxisX.AutoMajor = false;
                    c1c_Graph.ChartArea.AxisX.AutoMinor = false;
                    c1c_Graph.ChartArea.AxisX.ScrollBar.Scale = 1.0;
                    c1c_Graph.ChartArea.AxisY.ScrollBar.Scale = 1.0;

                    // These flags make the next idle pass rebuild time labels and zones;
                    // b_ZoomAction is what lets the idle pass act in bound mode.
                    b_UpdateMinAndMaxValue = true;
                    b_UpdateGraphAxis = true;
                    b_ZoomAction = true;
                    c1c_Graph.Legend.Text = "";
                }

                AllowUpdating = true;
            }
            // Comments are reloaded even when the DataSet has no tables; then the series already
            // in the chart are searched.
            LoadAllCommentsFromDatabase();
        }

        /// <summary>
        /// entfernt den aktuellen Graphen inkl. der DataSources
        /// </summary>
        public void RemoveGraph()
        {
            // Empties both groups and all labels, leaving group 0 with a fresh empty series in ds.
            // The axis titles return to 'Y' and 'Y2', the texts AddDataSource tests for, and Y2 is
            // hidden. DataSource stays as it is.
            c1c_Graph.ChartGroups[0].ChartData.SeriesList.RemoveAll();
            ds = c1c_Graph.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            c1c_Graph.ChartGroups[1].ChartData.SeriesList.RemoveAll();
            c1c_Graph.ChartLabels.LabelsCollection.Clear();
            c1c_Graph.ChartArea.AxisY.Text = "Y";
            c1c_Graph.ChartArea.AxisY2.Text = "Y2";
            c1c_Graph.ChartArea.AxisY2.Visible = false;
            c1c_Graph.ChartArea.AxisY2.ScrollBar.Visible = false;
        }

        /// <summary>
        /// alle aktuellen Chartdaten auslesen
        /// </summary>
        /// <param name="out_DataSet">Einfach ein DataSet, wo alles drinn ist</param>
        /// <returns></returns>
        public Boolean GetDataSet(out Object out_DataSet)
        {
            // In bound mode the bound object is returned as it is. In live mode a DataSet is built
            // with one table holding the first series of group 0. The table is named after the
            // module or, without a name, 'type - ID (address)' for EASYBus and Modbus modules;
            // other bus types throw.
            out_DataSet = new System.Data.DataSet();
            if (c1c_Graph.DataSource != null)
            {
                out_DataSet = c1c_Graph.DataSource;
                return true;
            }
            string str_TableName = "";
            if (ModuleTag.ModuleProperties.ModuleName == "")
            {
                if ((ModuleTag.ModuleProperties.BusType == EASYBUSCommands.BusType.EASYBus) || (ModuleTag.ModuleProperties.BusType == EASYBUSCommands.BusType.Modbus))
                {
                    str_TableName = ModuleTag.ModuleProperties.ModuleType
                        + " - " + EASYBUSFunctions.Conversions.GetIDNumberAsString((Int32)ModuleTag.ModuleProperties.IDNumber)
                        + " (" + ModuleTag.ModuleProperties.Address.ToString() + ")";
                }
                else
                {
                    throw new Exception("Bustype: " + ModuleTag.ModuleProperties.BusType.ToString() + " not yet supported!");
                }
            }
            else
            {
                str_TableName = ModuleTag.ModuleProperties.ModuleName;
            }
            System.Data.DataSet ds_Set = new DataSet(str_TableName);
            DataTable dt_Table = new DataTable(str_TableName);
            dt_Table.Columns.Add("Zeit", typeof(DateTime));
            dt_Table.Columns.Add(c1c_Graph.ChartArea.AxisY.Text, typeof(double));

            for (Int32 counter = 0; counter < c1c_Graph.ChartGroups.Group0.ChartData.SeriesList[0].Length; counter++)
            {
                dt_Table.Rows.Add(new object[]
                {
                    (DateTime)c1c_Graph.ChartGroups.Group0.ChartData.SeriesList[0].X[counter],
                    c1c_Graph.ChartGroups.Group0.ChartData.SeriesList[0].Y[counter]
                });

            }
            ds_Set.Tables.Add(dt_Table);
            out_DataSet = ds_Set;
            return true;
        }

        /// <summary>
        /// Attached in InitializeComponent: a transform done with the mouse requests a rebuild of
        /// the time labels.
        /// </summary>
        private void c1c_Graph_Transform_1(object sender, C1.Win.C1Chart.TransformEventArgs e)
        {
            b_UpdateMinAndMaxValue = true;
        }

        /// <summary>
        /// Restyles the selected series. In each group, the first series with a dashed line (set by
        /// c1Chart1_Click) is shown in the layout dialog, and its colors and line width are taken
        /// over on OK. break leaves only the inner loop, so a dashed series in a later group opens
        /// the dialog again. Attached to both the chart and this control.
        /// </summary>
        private void c1c_Graph_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            for (Int16 curchartgroup = 0; curchartgroup < c1c_Graph.ChartGroups.Count; curchartgroup++)
            {
                for (Int16 curchartdataserie = 0; curchartdataserie < c1c_Graph.ChartGroups[curchartgroup].ChartData.SeriesList.Count; curchartdataserie++)
                {
                    C1.Win.C1Chart.ChartLineStyle curlinestyle = c1c_Graph.ChartGroups[curchartgroup].ChartData.SeriesList[curchartdataserie].LineStyle;
                    C1.Win.C1Chart.ChartSymbolStyle curshapestyle = c1c_Graph.ChartGroups[curchartgroup].ChartData.SeriesList[curchartdataserie].SymbolStyle;
                    if (curlinestyle.Pattern == C1.Win.C1Chart.LinePatternEnum.Dash)
                    {
                        gls_GraphLayoutSeletor.ShapeColor = curshapestyle.Color;
                        gls_GraphLayoutSeletor.GraphColor = curlinestyle.Color;
                        gls_GraphLayoutSeletor.LineWidth = curlinestyle.Thickness;
                        if (gls_GraphLayoutSeletor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            curshapestyle.Color = gls_GraphLayoutSeletor.ShapeColor;
                            curlinestyle.Color = gls_GraphLayoutSeletor.GraphColor;
                            curlinestyle.Thickness = gls_GraphLayoutSeletor.LineWidth;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Re-entry guard for PrintGraphArea, true for the duration of one run.
        /// </summary>
        private bool priv_b_c1c_Graph_PaintPlotArea = false;

        /// <summary>
        /// Each plot paint asks the next idle pass to run PrintGraphArea and puts the chart into
        /// BeginUpdate. The handler detaches itself while it runs.
        /// </summary>
        private void c1c_Graph_PaintPlotArea(object sender, PaintEventArgs e)
        {
            c1c_Graph.PaintPlotArea -= new System.Windows.Forms.PaintEventHandler(this.c1c_Graph_PaintPlotArea);
            priv_b_UpdateGraphArea = true;
            this.AllowUpdating = false;
            c1c_Graph.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1c_Graph_PaintPlotArea);
        }
        /// <summary>
        /// Rebuilds the X axis value labels for the visible time window when b_UpdateGraphAxis,
        /// b_ZoomAction, b_UpdateMinAndMaxValue or b_InteractionPerformed is set. It picks a unit
        /// from the span: days, hours, minutes, seconds or milliseconds, the first whose count
        /// reaches 5. It fits as many labels as the plot width allows for the measured text width
        /// and spaces them evenly from the axis minimum. All flags are cleared afterwards, even on
        /// error.
        /// </summary>
        private void PrintGraphArea()
        {
            if (priv_b_c1c_Graph_PaintPlotArea == false)
            {
                priv_b_c1c_Graph_PaintPlotArea = true;
                try
                {
                    // Requires bound data or at least one live point; otherwise nothing is drawn
                    // and only the finally block runs.
                    if (((c1c_Graph.DataSource != null) || (c1c_Graph.ChartGroups[0].ChartData.SeriesList[0].PointData.Length > 0)))
                    {
                        if ((b_UpdateGraphAxis == true) || (b_ZoomAction == true) || (b_UpdateMinAndMaxValue == true) || (b_InteractionPerformed == true))
                        {
                            b_UpdateGraphAxis = false;
                            b_ZoomAction = false;
                            b_UpdateMinAndMaxValue = false;
                            b_InteractionPerformed = false;
                            priv_dt_GraphUpdateTime = DateTime.UtcNow;

                            DateTime dt_CurrentAxisMin;
                            DateTime dt_CurrentAxisMax;
                            if (DateTime.FromOADate(c1c_Graph.ChartArea.AxisX.Min).Year >= 2000)
                            {
                                dt_CurrentAxisMin = DateTime.FromOADate(c1c_Graph.ChartArea.AxisX.Min);
                                dt_CurrentAxisMax = DateTime.FromOADate(c1c_Graph.ChartArea.AxisX.Max);
                            }
                            else
                            {
                                // An axis minimum in an earlier year is replaced by a window of
                                // one cycle time either side of the current UTC time.
                                dt_CurrentAxisMin = DateTime.UtcNow.AddMilliseconds(ModuleTag.ModuleProperties.CycleTime * -1);
                                dt_CurrentAxisMax = DateTime.UtcNow.AddMilliseconds(ModuleTag.ModuleProperties.CycleTime);
                            }
                            DateTime curDate0 = new DateTime(dt_CurrentAxisMin.Year, dt_CurrentAxisMin.Month, dt_CurrentAxisMin.Day, dt_CurrentAxisMin.Hour,
                                dt_CurrentAxisMin.Minute, dt_CurrentAxisMin.Second, 0);
                            TimeSpan datespan = dt_CurrentAxisMax - dt_CurrentAxisMin;

                            string str_DateFormat = NeedfulThings.SystemInfo.GetDateTimeFormat;
                            int i32_TimeIntervallInMilliseconds = 0;

                            Size sz_TextSize = System.Windows.Forms.TextRenderer.MeasureText(dt_CurrentAxisMin.ToLocalTime().ToString(ModuleTag.ModuleProperties.ActualModuleDateTimeFormat.Replace(" ", "\n")), c1c_Graph.Font);
                            Int16 i16_MaximumNumberOfLabels = Convert.ToInt16(Math.Round((double)(c1c_Graph.ChartArea.PlotArea.Size.Width / (sz_TextSize.Width + 30)), 0));
                            if (i16_MaximumNumberOfLabels <= 0)
                            {
                                i16_MaximumNumberOfLabels = 1;
                            }
                            c1c_Graph.ChartArea.AxisX.UnitMajor = 1;
                            c1c_Graph.ChartArea.AxisX.UnitMinor = 1;
                            Int16 i16_ReqiredNumberOfLabels = 0;

                            //Days
                            if (datespan.TotalDays >= 5)
                            {
                                if (i16_MaximumNumberOfLabels < datespan.TotalDays)
                                {
                                    i16_ReqiredNumberOfLabels = i16_MaximumNumberOfLabels;
                                }
                                else
                                {
                                    i16_ReqiredNumberOfLabels = Convert.ToInt16(datespan.TotalDays);
                                }
                                curDate0 = new DateTime(dt_CurrentAxisMin.Year, dt_CurrentAxisMin.Month, dt_CurrentAxisMin.Day,
                                    0, 0, 0, 0);
                                i32_TimeIntervallInMilliseconds = Convert.ToInt32((datespan.TotalDays) / (i16_ReqiredNumberOfLabels));
                                datespan = new TimeSpan(i32_TimeIntervallInMilliseconds, 0, 0, 0, 0);
                            }
                            //Hours
                            else if (datespan.TotalHours >= 5)
                            {
                                if (i16_MaximumNumberOfLabels < datespan.TotalHours)
                                {
                                    i16_ReqiredNumberOfLabels = i16_MaximumNumberOfLabels;
                                }
                                else
                                {
                                    i16_ReqiredNumberOfLabels = Convert.ToInt16(datespan.TotalHours);
                                }
                                curDate0 = new DateTime(dt_CurrentAxisMin.Year, dt_CurrentAxisMin.Month, dt_CurrentAxisMin.Day,
                                    dt_CurrentAxisMin.Hour, 0, 0, 0);
                                i32_TimeIntervallInMilliseconds = Convert.ToInt32((datespan.TotalHours) / (i16_ReqiredNumberOfLabels));
                                datespan = new TimeSpan(0, i32_TimeIntervallInMilliseconds, 0, 0, 0);
                                str_DateFormat = str_DateFormat.Replace(".ffff", "");
                                str_DateFormat = str_DateFormat.Replace(":ss", "");
                            }
                            //Minutes
                            else if (datespan.TotalMinutes >= 5)
                            {
                                if (i16_MaximumNumberOfLabels < datespan.TotalMinutes)
                                {
                                    i16_ReqiredNumberOfLabels = i16_MaximumNumberOfLabels;
                                }
                                else
                                {
                                    i16_ReqiredNumberOfLabels = Convert.ToInt16(datespan.TotalMinutes);
                                }
                                curDate0 = new DateTime(dt_CurrentAxisMin.Year, dt_CurrentAxisMin.Month, dt_CurrentAxisMin.Day,
                                    dt_CurrentAxisMin.Hour, dt_CurrentAxisMin.Minute, 0, 0);
                                i32_TimeIntervallInMilliseconds = Convert.ToInt32((datespan.TotalMinutes) / (i16_ReqiredNumberOfLabels));
                                datespan = new TimeSpan(0, 0, i32_TimeIntervallInMilliseconds, 0, 0);
                                str_DateFormat = str_DateFormat.Replace(".ffff", "");
                                str_DateFormat = str_DateFormat.Replace(":ss", "");
                            }
                            //Seconds
                            else if (datespan.TotalSeconds >= 5)
                            {
                                if (i16_MaximumNumberOfLabels < datespan.TotalSeconds)
                                {
                                    i16_ReqiredNumberOfLabels = i16_MaximumNumberOfLabels;
                                }
                                else
                                {
                                    i16_ReqiredNumberOfLabels = Convert.ToInt16(datespan.TotalSeconds);
                                }
                                curDate0 = new DateTime(dt_CurrentAxisMin.Year, dt_CurrentAxisMin.Month, dt_CurrentAxisMin.Day,
                                    dt_CurrentAxisMin.Hour, dt_CurrentAxisMin.Minute, dt_CurrentAxisMin.Second, 0);
                                i32_TimeIntervallInMilliseconds = Convert.ToInt32((datespan.TotalSeconds) / (i16_ReqiredNumberOfLabels));
                                datespan = new TimeSpan(0, 0, 0, i32_TimeIntervallInMilliseconds, 0);
                                str_DateFormat = str_DateFormat.Replace(".ffff", "");
                            }
                            //TimeStamp in (1/1000)
                            else
                            {
                                if (i16_MaximumNumberOfLabels < datespan.TotalMilliseconds)
                                {
                                    i16_ReqiredNumberOfLabels = i16_MaximumNumberOfLabels;
                                }
                                else
                                {
                                    i16_ReqiredNumberOfLabels = Convert.ToInt16(datespan.TotalMilliseconds);
                                }
                                i32_TimeIntervallInMilliseconds = Convert.ToInt32((datespan.TotalMilliseconds) / (i16_ReqiredNumberOfLabels));
                                datespan = new TimeSpan(0, 0, 0, 0, i32_TimeIntervallInMilliseconds);
                                str_DateFormat = str_DateFormat.Replace(".ffff", ".f");
                            }

                            ((System.Collections.CollectionBase)c1c_Graph.ChartArea.AxisX.ValueLabels).Clear();
                            for (short i = 0; i <= i16_ReqiredNumberOfLabels; i++)
                            {

                                c1c_Graph.ChartArea.AxisX.ValueLabels.AddNewLabel();
                                c1c_Graph.ChartArea.AxisX.ValueLabels[c1c_Graph.ChartArea.AxisX.ValueLabels.Count - 1].Appearance = C1.Win.C1Chart.ValueLabelAppearanceEnum.Classic;
                                c1c_Graph.ChartArea.AxisX.AnnotationRotation = 0;
                                c1c_Graph.ChartArea.AxisX.ValueLabels[c1c_Graph.ChartArea.AxisX.ValueLabels.Count - 1].Moveable = false;
                                c1c_Graph.ChartArea.AxisX.ValueLabels[c1c_Graph.ChartArea.AxisX.ValueLabels.Count - 1].Color = (c1c_Graph.ChartArea.AxisY.ForeColor);
                                if (i == 0)
                                {

                                    c1c_Graph.ChartArea.AxisX.ValueLabels[c1c_Graph.ChartArea.AxisX.ValueLabels.Count - 1].DateTimeValue = (dt_CurrentAxisMin);
                                    curDate0 = dt_CurrentAxisMin.Add(datespan);
                                }
                                else
                                {
                                    c1c_Graph.ChartArea.AxisX.ValueLabels[c1c_Graph.ChartArea.AxisX.ValueLabels.Count - 1].DateTimeValue = curDate0;
                                    curDate0 = curDate0.Add(datespan);
                                }
                                c1c_Graph.ChartArea.AxisX.ValueLabels[c1c_Graph.ChartArea.AxisX.ValueLabels.Count - 1].Text =
                                    c1c_Graph.ChartArea.AxisX.ValueLabels[c1c_Graph.ChartArea.AxisX.ValueLabels.Count - 1].DateTimeValue.ToLocalTime().ToString(str_DateFormat.Replace(" ", "\n"));
                            }
                            if (vl_XCursor != null)
                            {
                                c1c_Graph.ChartArea.AxisX.ValueLabels.Add(vl_XCursor);
                            }
                            c1c_Graph.ChartArea.AxisX.AnnoFormatString = str_DateFormat;
                        }
                    }
                    return;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                    ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                            + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                }
                finally
                {
                    b_UpdateGraphAxis = false;
                    b_ZoomAction = false;
                    b_UpdateMinAndMaxValue = false;
                    b_InteractionPerformed = false;
                    priv_b_c1c_Graph_PaintPlotArea = false;
                    AllowUpdating = false;
                }
            }
        }

        private void priv_tmr_NichtAufMausBewegungReagieren_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Timer).Tick -= new EventHandler(priv_tmr_NichtAufMausBewegungReagieren_Tick);
            (sender as System.Windows.Forms.Timer).Stop();

            c1c_Graph.MouseMove += new MouseEventHandler(c1c_Graph_MouseMove);
        }

        private bool SnapCursorAktualisieren(Point param_pt_MausZeigerKoordinaten)
        {
            try
            {
                if (vl_XCursor.Color != Color.Transparent)
                {
                    Int32 i32_Series = 0;
                    Int32 i32_Point = 0;
                    Int32 i32_distance = 9999;
                    Int32 i32_CurChartArea = 0;
                    Point pt_CoordinateInCanvas = c1c_Graph.PointToClient(param_pt_MausZeigerKoordinaten);
                    for (Int32 i32_ChartGroup = 0; i32_ChartGroup < c1c_Graph.ChartGroups.Count; i32_ChartGroup++)
                    {
                        Int32 i32_CurSeries = 0;
                        Int32 i32_CurPoint = 0;
                        Int32 i32_Curdistance = 0;

                        if (c1c_Graph.ChartGroups[i32_ChartGroup].CoordToDataIndex(pt_CoordinateInCanvas.X, pt_CoordinateInCanvas.Y, C1.Win.C1Chart.CoordinateFocusEnum.YCoord, ref i32_CurSeries, ref i32_CurPoint, ref i32_Curdistance) == true)
                        {
                            if ((i32_CurSeries >= 0) && (i32_CurPoint >= 0) && (i32_Curdistance >= 0) && (i32_Curdistance < 50) && (i32_Curdistance <= i32_distance) && (i32_Curdistance >= 0))
                            {
                                i32_Series = i32_CurSeries;
                                i32_Point = i32_CurPoint;
                                i32_distance = i32_Curdistance;
                                i32_CurChartArea = i32_ChartGroup;
                            }
                        }
                    }

                    try
                    {
                        C1.Win.C1Chart.ChartDataSeries cds = c1c_Graph.ChartGroups[i32_CurChartArea].ChartData.SeriesList[i32_Series];
                        Double curY = Convert.ToDouble(cds.Y[i32_Point]);
                        DateTime curX = Convert.ToDateTime(cds.X[i32_Point]);
                        if (vl_XCursor.DateTimeValue != curX)
                        {
                            vl_XCursor.DateTimeValue = curX;
                            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag curDataTag = c1c_Graph.ChartGroups[i32_CurChartArea].ChartData.SeriesList[i32_Series].Tag as EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;
                            vl_XCursor.Text =
                            (curX.ToLocalTime().ToString(curDataTag.ModuleProperties.ActualModuleDateTimeFormat));

                            String str_FormattedY = NeedfulThings.Conversions.FormatDigitalValueToEASYBus(curY.ToString(), curDataTag.ModuleProperties.AnzeigeDecimalPointPosition);
                            if (i32_CurChartArea == 0)
                            {
                                vl_YCursor.Color = vl_XCursor.Color;
                                vl_YCursor.BackColor = vl_XCursor.BackColor;
                                vl_YCursor.NumericValue = curY;
                                vl_YCursor.Text = str_FormattedY;
                                vl_Y1Cursor.Color = System.Drawing.Color.Transparent;
                                vl_Y1Cursor.BackColor = System.Drawing.Color.Transparent;
                            }
                            if (i32_CurChartArea == 1)
                            {
                                vl_Y1Cursor.Color = vl_XCursor.Color;
                                vl_Y1Cursor.BackColor = vl_XCursor.BackColor;
                                vl_Y1Cursor.NumericValue = curY;
                                vl_Y1Cursor.Text = str_FormattedY;
                                vl_YCursor.Color = System.Drawing.Color.Transparent;
                                vl_YCursor.BackColor = System.Drawing.Color.Transparent;

                            }
                            AllowUpdating = true;
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                        ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                                + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    }

                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                        + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }
            return false;
        }

        /// <summary>
        /// Verantwortlich für alle Aktionen, wenn man die Maus bewegt
        /// Es wird überprüft, ob ein Anlege des Graphen darin verborgen ist.
        /// Wenn ja, wird die Kurser verschoben
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1c_Graph_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if ((MDIChildWindowsIsAcitvated == true) || (c1c_Graph.DataSource != null))
                {
                    if ((vl_XCursor != null) && (vl_XCursor.Color != System.Drawing.Color.Transparent))
                    {
                        c1c_Graph.MouseMove -= new MouseEventHandler(this.c1c_Graph_MouseMove);
                        SnapCursorAktualisieren(Cursor.Position);
                        if (priv_tmr_NichtAufMausBewegungReagieren == null)
                        {
                            priv_tmr_NichtAufMausBewegungReagieren = new System.Windows.Forms.Timer();
                        }
                        priv_tmr_NichtAufMausBewegungReagieren.Interval = 125;
                        priv_tmr_NichtAufMausBewegungReagieren.Tick += new EventHandler(priv_tmr_NichtAufMausBewegungReagieren_Tick);
                        priv_tmr_NichtAufMausBewegungReagieren.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                        + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

            }
        }

        /// <summary>
        /// Druckt den aktuellen Graph aus
        /// </summary>
        /// <param name="param_b_UsePrinterDialog"></param>
        public void PrintChartDialog(Boolean param_b_UsePrinterDialog)
        {
            if (priv_Tag != null)
            {
                if (priv_Tag.ModuleProperties.IDNumber != -1)
                {
                    c1c_Graph.Header.Text = EASYBUSFunctions.Conversions.GetIDNumberAsString((Int32)priv_Tag.ModuleProperties.IDNumber) + " " + priv_Tag.ModuleProperties.ModuleName + " " + priv_Tag.ModuleProperties.ModuleType;
                }
                else
                {
                    c1c_Graph.Header.Text = ds.Label.ToString().Replace("\n", " ");
                }
                c1c_Graph.Header.Visible = true;
            }
            c1c_Graph.ChartArea.AxisX.ScrollBar.Visible = false;
            c1c_Graph.ChartArea.AxisY.ScrollBar.Visible = false;
            c1c_Graph.ChartArea.AxisY2.ScrollBar.Visible = false;
            c1c_Graph.PrintChart(C1.Win.C1Chart.PrintScaleEnum.Unconstrained);
            c1c_Graph.Header.Visible = false;
            c1c_Graph.ChartArea.AxisX.ScrollBar.Visible = true;
            c1c_Graph.ChartArea.AxisY.ScrollBar.Visible = true;
            c1c_Graph.ChartArea.AxisY2.ScrollBar.Visible = true;
        }

        public class ExportGraphDataToCSV
        {
            private EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag priv_ModuleTag = null;
            public EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag ModuleTag
            {
                get
                {
                    return priv_ModuleTag;
                }
                set
                {
                    priv_ModuleTag = value;
                }
            }

            private string priv_XMLPathAndFileName = null;

            public string XMLPathAndFileName
            {
                set
                {
                    priv_XMLPathAndFileName = value;
                }
                get
                {
                    if (priv_XMLPathAndFileName == null)
                    {
                        return NeedfulThings.SystemInfo.CurrentDirectory + @"\XML\HauptMenü.XML";
                    }
                    else
                    {
                        return priv_XMLPathAndFileName;
                    }
                }
            }

            private EASYBUSCommands.Sprache priv_SystemLanguage;
            public EASYBUSCommands.Sprache SystemLanguage
            {
                get
                {
                    return priv_SystemLanguage;
                }
                set
                {
                    priv_SystemLanguage = value;
                }
            }

            private event System.EventHandler evh_ProcessHadBeenFinished;

            public ExportGraphDataToCSV()
            {
                InitializeComponents();
                this.evh_ProcessHadBeenFinished += new EventHandler(ExportGraphDataToCSVInBackground_evh_ProcessHadBeenFinished);
            }

            private void ExportGraphDataToCSVInBackground_evh_ProcessHadBeenFinished(object sender, EventArgs e)
            {
                NeedfulThings.Functions.RaiseEvent(evh_ProcessFinished, new object[] { this, _ts_TotalTime });
            }

            private void InitializeComponents()
            {
                InitializeBackgroundWorker();
                _b_ProcessFinished = false;
                _b_ProcessRunning = false;
            }

            private void InitializeBackgroundWorker()
            {
                bgw = new System.ComponentModel.BackgroundWorker();
                bgw.WorkerReportsProgress = true;
                bgw.WorkerSupportsCancellation = true;
                bgw.DoWork += new DoWorkEventHandler(DoWork);
                bgw.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
                bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }

            private void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {

                if (e.Cancelled == true)
                {
                }
                else if ((e.Error == null) && (e.Result != null))
                {
                    bool b_Result = (bool)e.Result;
                }
                _b_ProcessRunning = false;
                _b_ProcessFinished = true;
                NeedfulThings.Functions.RaiseEvent(evh_ProcessHadBeenFinished, new object[] { ((e.Error == null) && (e.Cancelled == false)) ? e.Result : null });
            }

            private void ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
            {
                NeedfulThings.Functions.RaiseEvent(evh_ProgressChanged, new object[] { e.ProgressPercentage, e.UserState });
            }

            private void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                bool b_DataSetOkay = true;
                _b_ProcessRunning = true;
                _b_ProcessFinished = false;
                DateTime curStart = DateTime.UtcNow;
                int[] sortindex =
                    {
                     0
                 };

                int i32_IndexCounter = 0;
                sortindex[i32_IndexCounter] = i32_IndexCounter;

                DataTable dt_Temp = new DataTable();
                try
                {
                    if ((((DataSet)DataSource).Tables.Count > 1))
                    {
                        b_DataSetOkay = false;
                    }
                    else
                    {
                        dt_Temp = ((DataSet)DataSource).Tables[0];
                    }
                }
                catch
                {
                    b_DataSetOkay = false;
                }

                if (b_DataSetOkay == true)
                {
                    for (i32_IndexCounter = 1; i32_IndexCounter < dt_Temp.Rows.Count - 1; i32_IndexCounter++)
                    {
                        if (_b_DatenReduktion == true)
                        {
                            if ((((Convert.ToDouble(dt_Temp.Rows[i32_IndexCounter - 1].ItemArray[1]) != Convert.ToDouble(dt_Temp.Rows[i32_IndexCounter].ItemArray[1]))
                                ) || ((Convert.ToDouble(dt_Temp.Rows[i32_IndexCounter + 1].ItemArray[1]) != Convert.ToDouble(dt_Temp.Rows[i32_IndexCounter].ItemArray[1])))))
                            {
                                Array.Resize(ref sortindex, sortindex.Length + 1);
                                sortindex[sortindex.Length - 1] = i32_IndexCounter;
                            }
                        }
                        else
                        {
                            Array.Resize(ref sortindex, sortindex.Length + 1);
                            sortindex[sortindex.Length - 1] = i32_IndexCounter;
                        }
                    }
                    Array.Resize(ref sortindex, sortindex.Length + 1);
                    sortindex[sortindex.Length - 1] = i32_IndexCounter;

                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(_str_FileName, false, System.Text.Encoding.UTF8))
                    {
                        // first tow is with Tablename
                        sw.Write(dt_Temp.TableName);
                        sw.Write(sw.NewLine);
                        for (i32_IndexCounter = 0; i32_IndexCounter < dt_Temp.Columns.Count; i32_IndexCounter++)
                        {

                            string str_Label = dt_Temp.Columns[i32_IndexCounter].ColumnName;
                            if (i32_IndexCounter == 0)
                            {
                                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "Zeit", SystemLanguage.ToString(), out str_Label);
                            }
                            if (!(str_Label.Contains("\n")))
                            {
                                sw.Write(str_Label);
                                if ((i32_IndexCounter + 1) < dt_Temp.Columns.Count)
                                {
                                    sw.Write(_str_CSVSeperatorString);
                                }
                            }
                            else
                            {
                                int int_CurIndex = str_Label.IndexOf("\n");
                                str_Label = str_Label.Remove(int_CurIndex);
                                sw.Write(str_Label);
                                if ((i32_IndexCounter + 1) < dt_Temp.Columns.Count)
                                {
                                    sw.Write(_str_CSVSeperatorString);
                                }
                            }
                        }
                        sw.Write(sw.NewLine);

                        for (i32_IndexCounter = 0; i32_IndexCounter < sortindex.Length; i32_IndexCounter++)
                        {
                            int i32_SortIndex = sortindex[i32_IndexCounter];
                            if (i32_SortIndex < dt_Temp.Rows.Count)
                            {
                                string str_Value;
                                DateTime dt_ActualTime = Convert.ToDateTime(dt_Temp.Rows[sortindex[i32_IndexCounter]].ItemArray[0]).ToLocalTime();
                                String str_TimeFormat = NeedfulThings.SystemInfo.GetDateTimeFormat.Replace(".ffff", ".f");
                                if (_b_UseWindowsTimeFormat == true)
                                {
                                    str_Value = dt_ActualTime.ToOADate().ToString();
                                }
                                else
                                {
                                    try
                                    {
                                        lock (ModuleTag.ModuleProperties)
                                        {
                                            str_TimeFormat = ModuleTag.ModuleProperties.ActualModuleDateTimeFormat;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                                        ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                                                + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    }
                                    str_Value = dt_ActualTime.ToString(str_TimeFormat);
                                }
                                sw.Write(str_Value);
                                sw.Write(this._str_CSVSeperatorString);
                                str_Value = Convert.ToDouble(dt_Temp.Rows[sortindex[i32_IndexCounter]].ItemArray[1]).ToString().Replace(",", ".");

                                sw.Write(str_Value);
                                sw.Write(sw.NewLine);
                            }
                            else
                            {

                                System.Windows.Forms.MessageBox.Show("CSV-Datei ungültig\nBitte neu Exportieren, Index:" + i32_SortIndex + " Length: " + sortindex.Length + " Count:" + i32_IndexCounter, "CSV-Datei ungültig", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                break;
                            }


                        }
                        sw.Close();
                    }
                }
                else
                {
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(_str_FileName, false, System.Text.Encoding.UTF8))
                    {
                        foreach (DataTable dt_Temp1 in ((DataSet)DataSource).Tables)
                        {
                            for (i32_IndexCounter = 0; i32_IndexCounter < dt_Temp1.Columns.Count; i32_IndexCounter++)
                            {
                                if (i32_IndexCounter == 0)
                                {
                                    sw.Write(dt_Temp1.TableName);
                                }
                                else
                                {
                                    sw.Write(_str_CSVSeperatorString);
                                }
                            }
                            sw.Write(sw.NewLine);
                        }


                        foreach (DataTable dt_Temp1 in ((DataSet)DataSource).Tables)
                        {
                            for (i32_IndexCounter = 0; i32_IndexCounter < dt_Temp1.Columns.Count; i32_IndexCounter++)
                            {

                                string str_Label = dt_Temp1.Columns[i32_IndexCounter].ColumnName;
                                if (!(str_Label.Contains("\n")))
                                {
                                    sw.Write(str_Label);
                                    if ((i32_IndexCounter + 1) < dt_Temp1.Columns.Count)
                                    {
                                        sw.Write(_str_CSVSeperatorString);
                                    }
                                }
                                else
                                {
                                    int int_CurIndex = str_Label.IndexOf("\n");
                                    str_Label = str_Label.Remove(int_CurIndex);
                                    sw.Write(str_Label);
                                    if ((i32_IndexCounter + 1) < dt_Temp1.Columns.Count)
                                    {
                                        sw.Write(_str_CSVSeperatorString);
                                    }
                                }
                            }
                            sw.Write(_str_CSVSeperatorString);
                        }
                        sw.Write(sw.NewLine);


                        Int32 i32_ColumnOffset = 0;
                        foreach (DataTable dt_Temp1 in ((DataSet)DataSource).Tables)
                        {
                            foreach (DataRow dt_Row in dt_Temp1.Rows)
                            {
                                for (Int32 i32_Offset = 0; i32_Offset < i32_ColumnOffset; i32_Offset++)
                                {
                                    sw.Write(_str_CSVSeperatorString);
                                }
                                for (i32_IndexCounter = 0; i32_IndexCounter < dt_Temp1.Columns.Count; i32_IndexCounter++)
                                {
                                    Double d_Value = 0.0;
                                    String str_Written = "";
                                    if (dt_Row.ItemArray[i32_IndexCounter].GetType() == DateTime.UtcNow.GetType())
                                    {
                                        str_Written = ((DateTime)dt_Row.ItemArray[i32_IndexCounter]).ToString(ModuleTag.ModuleProperties.ActualModuleDateTimeFormat);
                                    }
                                    else if (dt_Row.ItemArray[i32_IndexCounter].GetType() == d_Value.GetType())
                                    {
                                        str_Written = dt_Row.ItemArray[i32_IndexCounter].ToString().Replace(NeedfulThings.SystemInfo.DecimalPointSeperator, ".");
                                    }
                                    else
                                    {
                                        str_Written = "";
                                    }
                                    sw.Write(str_Written);
                                    sw.Write(_str_CSVSeperatorString);
                                }
                                sw.Write(sw.NewLine);
                            }
                            i32_ColumnOffset += dt_Temp1.Columns.Count;
                        }
                        sw.Close();
                    }
                }
                _ts_TotalTime = DateTime.UtcNow - curStart;
            }

            public event System.EventHandler evh_ProcessFinished;
            public event System.EventHandler evh_ProgressChanged;
            public bool StartProgressInBackground(object param_o_DataSource, String param_str_FileName, String param_str_CSVSeperatorString, String param_str_CSVTextSeperatorString, bool param_b_DataReduction, Int16 param_i16_DezimalPunktPosition, EASYBUSCommands.Sprache param_SystemLanguage, EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag param_ModuleTag, Boolean param_b_UseWindowsTimeFormat)
            {
                try
                {
                    _b_UseWindowsTimeFormat = param_b_UseWindowsTimeFormat;
                    _str_FileName = param_str_FileName;
                    _str_CSVTextSeperatorString = param_str_CSVTextSeperatorString;
                    _b_DatenReduktion = param_b_DataReduction;
                    _str_CSVSeperatorString = param_str_CSVSeperatorString;
                    this.SystemLanguage = param_SystemLanguage;
                    _i16_DezimalpunktPosition = param_i16_DezimalPunktPosition;
                    this.DataSource = param_o_DataSource;
                    this.ModuleTag = param_ModuleTag;
                    bgw.RunWorkerAsync();

                    return true;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.StackTrace stacktrace = new System.Diagnostics.StackTrace(true);

                    ErrorLogging.EventLogging.WriteEventLog("Function: " + stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: "
                            + stacktrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                }
                return false;
            }
            private bool _b_ProcessFinished = false;
            public bool ProcessFinished
            {
                get
                {
                    return _b_ProcessFinished;
                }
            }

            private bool _b_ProcessRunning = false;
            public bool ProcessRunning
            {
                get
                {
                    return _b_ProcessRunning;
                }
            }

            TimeSpan _ts_TotalTime = new TimeSpan(0);
            public TimeSpan TotalTime
            {
                get
                {
                    return _ts_TotalTime;
                }
            }

            bool _b_UseWindowsTimeFormat;
            private System.ComponentModel.BackgroundWorker bgw;
            private object DataSource;
            private Int16 _i16_DezimalpunktPosition;
            String _str_FileName;
            String _str_CSVTextSeperatorString;
            String _str_CSVSeperatorString;
            bool _b_DatenReduktion;
        }

        public double dblYAchsenSkalierungMin
        {
            set
            {
                privdblYAchsenSkalierungMin = value;
            }
            get
            {
                return privdblYAchsenSkalierungMin;
            }
        }

        public double dblYAchsenSkalierungMax
        {
            set
            {
                privdblYAchsenSkalierungMax = value;
            }
            get
            {
                return privdblYAchsenSkalierungMax;
            }
        }

        private double privdblYAchsenSkalierungMin;
        private double privdblYAchsenSkalierungMax;

        #region Komponenten Designer generierter Code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private C1.Win.C1Chart.C1Chart c1c_Graph;

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphAnzeige));
            c1c_Graph = new C1.Win.C1Chart.C1Chart();
            ((System.ComponentModel.ISupportInitialize)(c1c_Graph)).BeginInit();
            this.SuspendLayout();
            // 
            // c1c_Graph
            // 
            c1c_Graph.AllowDrop = true;
            c1c_Graph.Dock = System.Windows.Forms.DockStyle.Fill;
            c1c_Graph.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            c1c_Graph.Interaction.Enabled = true;
            c1c_Graph.Location = new System.Drawing.Point(0, 0);
            c1c_Graph.Name = "c1c_Graph";
            c1c_Graph.PropBag = resources.GetString("c1c_Graph.PropBag");
            c1c_Graph.Size = new System.Drawing.Size(372, 401);
            c1c_Graph.TabIndex = 0;
            c1c_Graph.UseDoubleBuffer = true;
            c1c_Graph.Scroll += new ScrollEventHandler(c1c_Graph_Scroll);
            c1c_Graph.SizeChanged += new System.EventHandler(this.c1c_Graph_SizeChanged);
            c1c_Graph.MouseDoubleClick += new MouseEventHandler(c1c_Graph_MouseDoubleClick);
            this.MouseDoubleClick += new MouseEventHandler(c1c_Graph_MouseDoubleClick);
            c1c_Graph.MouseMove += new MouseEventHandler(c1c_Graph_MouseMove);
            c1c_Graph.Transform += new C1.Win.C1Chart.TransformEventHandler(this.c1c_Graph_Transform_1);
            c1c_Graph.PaintPlotArea += new System.Windows.Forms.PaintEventHandler(this.c1c_Graph_PaintPlotArea);
            // 
            // GraphAnzeige
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(c1c_Graph);
            this.Name = "GraphAnzeige";
            this.Size = new System.Drawing.Size(372, 401);
            this.VisibleChanged += new EventHandler(GraphAnzeige_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(c1c_Graph)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
