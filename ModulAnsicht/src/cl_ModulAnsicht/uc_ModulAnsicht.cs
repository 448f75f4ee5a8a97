/*
 * Hosts four displays for one measurement module (large value, trend graph, table and tacho) in
 * one user control and shows one of them at a time, chosen through a page index that wraps around.
 * The owner pushes settings such as the user XML file, language, module tag, alarm limits, label
 * modes and graph style through forwarding members, which pass them on to the displays that use
 * them. New measurements enter through UpdateMeasuringValue, which writes them into the module tag
 * object that all four displays share. Construction runs InitializeComponent first to create the
 * displays, then InitializeComponents to copy settings, wire the MDI activation events and select
 * the starting page. Most members use the display fields without a null check, so they need a
 * fully constructed control.
 */
#region Using Directives

    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using System.Threading;
    using System;
    using System.Reflection;
    using System.Diagnostics;

    using NeedfulThings;

    using EASYBUSCommands;
    using EBS20MGlobals;
    using static EBS20MGlobals.EASYBUSNavigationPanel;

    using ErrorLogging;

#endregion

#region Namespace
    namespace cl_ModulAnsicht
    {
#endregion

        /// <summary>
        /// Every page switch empties Controls and re-adds only the selected display, so the other
        /// three stay alive as fields but are not child controls while hidden.
        /// </summary>
        public class uc_ModulAnsicht : UserControl
        {
            #region Private Attributes
            /// <summary>
            /// Number of pages handled by the switch in TabPageIndex; any requested index equal to
            /// or above it wraps to 0, e.g. NextTabPage on page 3 asks for 4 and lands on page 0.
            /// </summary>
            const short  TabPageCount = 4;
            /// <summary>
            /// Index of the shown page, -1 until a page is first accepted; negative requests never
            /// overwrite it.
            /// </summary>
            private short _i16_TabPageIndex = -1;
            private System.ComponentModel.IContainer components;

            // Pfad mit dem Namen der Benutzerdatei
            private string XMLPathAndFileName;

            // Die aktuellen Systemsprache
            private Sprache SystemLanguage;

            // Flag um zu kennzeichnen, ob ein Kind-Fenster aktiviert ist, oder nicht
            private bool priv_b_MDIChildWindowsIsActivated;
            #endregion

            #region Public Attributes
            /// <summary>
            /// True while the tag-taking constructor runs; it is reset after the catch, so also
            /// after a logged failure, and the other constructor never touches it.
            /// </summary>
            public  bool Initializing;
            #endregion

            #region Event Handler Registrations
            /// <summary>
            /// Raised by the MDIChildWindowsIsAcitvated setter when the flag turns true or false;
            /// InitializeComponents subscribes the handlers that pass the state on to the graph
            /// display.
            /// </summary>
            private event EventHandler evh_MDIChildWasAcitvated;
            private event EventHandler evh_MDIChildWasDeactivated;
            #endregion

            #region User Controls
            
                /// <summary>
                /// The four display fields stay null until InitializeComponent creates them, and
                /// most members below dereference them directly.
                /// </summary>
                private GraphAnzeige GraphAnzeige;

                private GrossAnzeige GrossAnzeige;

                private TabellenAnzeige TabellenAnzeige;

                private ModulAnsicht.TachoAnzeige TachoAnzeige;
            #endregion

            /// <summary>
            /// Abmelden der Events der Anzeigen
            /// </summary>
            public void UnregisterEvents()
            {
                // Forwards unregistration to the graph, large and table displays; there is no null
                // check, so the displays must already exist.
                GraphAnzeige.UnregisterEvents();
                GrossAnzeige.UnregisterEvents();
                TabellenAnzeige.UnregisterEvents();
            }

            #region Proerties
                /// <summary>
                /// Setzen der Benutzerdatei für die Anzeigen
                /// </summary>
                public string XMLFile
                {
                    set
                    {
                        // The path is kept in the field as well, so a later InitializeComponents
                        // call copies this path to the displays instead of null.
                        XMLPathAndFileName = value;
                        GraphAnzeige.XMLPathAndFileName    = XMLPathAndFileName;
                        GrossAnzeige.XMLPathAndFileName    = XMLPathAndFileName;
                        TabellenAnzeige.XMLPathAndFileName = XMLPathAndFileName;
                        TachoAnzeige.XMLPathAndFileName    = XMLPathAndFileName;
                    }
                }

                /// <summary>
                /// Setzen / Abfragen des Flags, das anzeigt ob ein Kindfenster aktiviert ist oder nicht
                /// von Aussen
                /// </summary>
                public bool MDIChildWindowsIsAcitvated
                {
                    get{ return priv_b_MDIChildWindowsIsActivated; }
                    set
                    {
                        try
                        {
                            // Only a real change raises an event, so setting the same value twice
                            // notifies nobody.
                            if (priv_b_MDIChildWindowsIsActivated != value)
                            {
                                priv_b_MDIChildWindowsIsActivated = value;
                                // True raises the activated event, whose handler passes the flag
                                // to the graph only while the graph is visible; false raises the
                                // deactivated event, which clears the graph's flag whether it is
                                // visible or not.
                                if (priv_b_MDIChildWindowsIsActivated)
                                    NeedfulThings.Functions.RaiseEvent(evh_MDIChildWasAcitvated, new object[]{true});
                                else
                                    NeedfulThings.Functions.RaiseEvent(evh_MDIChildWasDeactivated, new object[]{true});
                            }
                        }
                        catch(Exception error)
                        {
                            // Frame 0 of a new StackTrace is the method that creates it, so the
                            // log entry names this setter; the exception is logged and not
                            // rethrown.
                            StackTrace StackTracePanel = new StackTrace(true);
                            EventLogging.WriteEventLog("Function: " + StackTracePanel.GetFrame(0).GetMethod().ToString() + 
                                                        " in Line: " + StackTracePanel.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                                                        Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                        }
                    }
                }

                /// <summary>
                /// Ausgabe des Update-Intervall des Timers in den www-Ansichten
                /// </summary>
                public int TimerUpdateInterval
                {
                    // Only the graph display takes this interval; the ModuleTag setter and
                    // InitializeComponents overwrite it from the tag's CycleTime when
                    // ModuleProperties exists.
                    get{ return GraphAnzeige.TimerUpdateInterval; }
                    set{ GraphAnzeige.TimerUpdateInterval = value; }
                }

                /// <summary>
                /// Module tag shared with all four displays; UpdateMeasuringValue writes incoming
                /// values into its ModuleProperties.
                /// </summary>
                private cl_Tag priv_ModuleTag;
                /// <summary>
                /// Einstellen des Modul Tags in das ModulAnsicht UserControl hinein
                /// </summary>
                public cl_Tag ModuleTag
                {
                    get{ return priv_ModuleTag; }
                    set
                    {
                        // A null tag is ignored and the previous tag stays, so this setter cannot
                        // clear the tag.
                        if(value != null)
                        {
                            try
                            {
                                // Reference comparison: assigning the tag already held does
                                // nothing, so the displays are not handed the same tag again.
                                if(value != priv_ModuleTag)
                                {
                                    priv_ModuleTag = value;
                                    GraphAnzeige.ModuleTag = priv_ModuleTag;
                                    GrossAnzeige.ModuleTag = priv_ModuleTag;

                                    // Without ModuleProperties the graph keeps its previous timer
                                    // interval and gets no alarm lines below.
                                    if(priv_ModuleTag.ModuleProperties != null)
                                        GraphAnzeige.TimerUpdateInterval = Convert.ToInt32(ModuleTag.ModuleProperties.CycleTime);
                                    TabellenAnzeige.ModuleTag = priv_ModuleTag;
                                    TachoAnzeige.ModuleTag = priv_ModuleTag;

                                    // By this point all four displays hold the new tag, so a
                                    // failing alarm setup is logged on its own without undoing
                                    // those assignments.
                                    try
                                    {
                                        if(priv_ModuleTag.ModuleProperties != null)
                                            GraphAnzeige.AddMinMaxAlarm(priv_ModuleTag.ModuleProperties.MinAlarm, priv_ModuleTag.ModuleProperties.MaxAlarm);
                                    }
                                    catch(Exception error)
                                    {
                                        StackTrace StackTracePanel = new StackTrace(true);
                                        EventLogging.WriteEventLog("Function: " + StackTracePanel.GetFrame(0).GetMethod().ToString() + 
                                                                    " in Line: " + StackTracePanel.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                                                                    Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                    }
                                }
                            }
                            catch(Exception error)
                            {
                                // Logged and not rethrown; the caller of the setter sees no
                                // exception.
                                StackTrace StackTracePanel = new StackTrace(true);
                                EventLogging.WriteEventLog("Function: " + StackTracePanel.GetFrame(0).GetMethod().ToString() + 
                                                            " in Line: " + StackTracePanel.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                                                            Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                            }    
                        }
                    }
                }
            #endregion

            #region Events

                /// <summary>
                /// Y axis scaling of the trend graph, passed straight through; InitializeComponent
                /// starts both limits at 0.
                /// </summary>
                public double dblYAchsenSkalierungMin
                {
                    get { return GraphAnzeige.dblYAchsenSkalierungMin; }
                    set { GraphAnzeige.dblYAchsenSkalierungMin = value; }
                }
                public double dblYAchsenSkalierungMax
                {
                    get { return GraphAnzeige.dblYAchsenSkalierungMax; }
                    set { GraphAnzeige.dblYAchsenSkalierungMax = value; }
                }

                /// <summary>
                /// Raised only from the table branch of the page switch, with the table display as
                /// the single item in the argument array.
                /// </summary>
                public event EventHandler evh_UpdateDataSetForTableView;
            #endregion

            /// <summary>
            /// Methode um die Fenster für Tabellenansiche, Graphische Ansicht, Große Anzeige und die 
            /// Trendanzeige ansteuern zu können.
            /// </summary>
            #region TabPage Property
            public Globals.Pages ActiveTabPage
            {
                get
                {
                    // Reads the stored index rather than the visible control, so it reports the
                    // last accepted page.
                    return Conversions.NumToEnum<Globals.Pages>(TabPageIndex);
                }
                set
                {
                    // The enum value is used directly as the index: values 0 to 3 pick a page, 4
                    // and above wrap to 0, and negative values leave the current page in place.
                    TabPageIndex = (short)value;
                }
            }

            /// <summary>
            /// Single page switch used by ActiveTabPage, SetTabPage, NextTabPage, PreviousTabPage
            /// and InitializeComponents; every assignment rebuilds the child controls, even when
            /// the same page is requested again.
            /// </summary>
            private short TabPageIndex
            {
                get
                {
                    return _i16_TabPageIndex;
                }
                set
                {
                    // Layout is suspended while the children are rebuilt; ResumeLayout stands
                    // after the catch, so it still runs when a step inside fails.
                    SuspendLayout();

                    try
                    {
                        // Removes whichever display was shown, so afterwards only the display
                        // added by the chosen case is a child.
                        Controls.Clear();
                    
                        // Hiding all four keeps Visible meaningful elsewhere: ResizePanels, the
                        // MDI activated handler and the final ResizePanel check below rely on only
                        // the chosen display being visible.
                        HideAllPanels();

                        // Bleder Aufruf..., dann nehme den letzten PageIndex und setze diesen
                        if (value >= 0)
                            _i16_TabPageIndex = value;

                        // Both checks run in this order, so any value from 4 upward ends at 0,
                        // while a negative value leaves the previous index for the switch.
                        if (value >= TabPageCount)
                            _i16_TabPageIndex = 0;

                        // If the index is still -1 because no page was ever accepted and a
                        // negative value came in, no case matches and the control stays empty.
                        switch (_i16_TabPageIndex)
                        {
                            // Große Anzeige
                            case 0:
                            {
                                Controls.Add(GrossAnzeige);
                                GrossAnzeige.Visible = true;
                                GrossAnzeige.Dock = DockStyle.Fill;

                                ActiveControl = GrossAnzeige;
                                    Functions.RaiseEvent(evh_GrossAnzeigeVisibleChanged,
                                                 new object[]{GrossAnzeige});

                                    // Leaving the trend view clears the graph's MDI flag here and
                                    // in the table branch; the tacho branch leaves the flag as it
                                    // is.
                                    GraphAnzeige.MDIChildWindowsIsAcitvated = false;

                                GrossAnzeige.Refresh();
                                    break;
                            }

                            // Trend - Ansicht
                            case 1:
                            {
                                Controls.Add(GraphAnzeige);
                                GraphAnzeige.Visible = true;
                                GraphAnzeige.Dock = DockStyle.Fill;
                                GraphAnzeige.Refresh();
                                
                                Functions.RaiseEvent(evh_GrapAnzeigeVisibleChanged,
                                              new object[]{GraphAnzeige});

                                // The graph gets the MDI flag back only if this control's own flag
                                // is still set, because the activated handler skips the graph
                                // while it is hidden.
                                if (MDIChildWindowsIsAcitvated)
                                    GraphAnzeige.MDIChildWindowsIsAcitvated = true;

                                break;
                            }

                            // Tabellen - Ansicht
                            case 2:
                            {
                                // The data request is raised before the table becomes a child and
                                // visible, so subscribers can fill the table display passed in the
                                // array before it is painted.
                                Functions.RaiseEvent(evh_UpdateDataSetForTableView,new object[]{ this.TabellenAnzeige });
                            
                                Controls.Add(TabellenAnzeige);
                                TabellenAnzeige.Visible = true;
                            
                                TabellenAnzeige.Dock = DockStyle.Fill;
                            
                                TabellenAnzeige.Refresh();
                                GraphAnzeige.MDIChildWindowsIsAcitvated = false;

                                Functions.RaiseEvent(evh_TabellenAnzeigeVisibleChanged,
                                              new object[]{this.TabellenAnzeige});
                                break;
                            }

                            case 3:
                            {
                                Controls.Add(TachoAnzeige);
                                TachoAnzeige.Visible = true;
                                TachoAnzeige.Dock = DockStyle.Fill;
                                TachoAnzeige.Refresh();
                                // The tag is handed to the tacho again each time its page opens,
                                // after the refresh, so it reads the tag currently held by this
                                // control.
                                TachoAnzeige.ModuleTag = priv_ModuleTag;
                                break;
                            }
                        }
                    }
                    catch(Exception error)
                    {
                        // Logged and not rethrown; layout is still resumed and the control
                        // refreshed below.
                        StackTrace StackTracePanel = new StackTrace(true);
                        EventLogging.WriteEventLog("Function: " + StackTracePanel.GetFrame(0).GetMethod().ToString() + 
                                                    " in Line: " + StackTracePanel.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                                                    Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                    }

                    ResumeLayout();
                
                    // The large display is resized only after layout has resumed and the control
                    // repainted, so ResizePanel sees the size the docked display ended up with.
                    Refresh();

                    // Nur in der GrossenAnsicht kann die Label auf Benutzergrösse angepasst werden...
                    if(GrossAnzeige.Visible)
                        GrossAnzeige.ResizePanel();		
                }
            }

            /// <summary>
            /// Each display is checked for null before hiding, unlike most other members here.
            /// </summary>
            private void HideAllPanels()
            {
                if(GraphAnzeige != null)
                    GraphAnzeige.Visible = false;
                if (GrossAnzeige != null)
                    GrossAnzeige.Visible = false;
                if (TabellenAnzeige != null)
                    TabellenAnzeige.Visible = false;
                if(TachoAnzeige != null)
                    TachoAnzeige.Visible = false;
            }

            #endregion Message Properties

            /// <summary>
            /// Konstruktor...
            /// </summary>
            public uc_ModulAnsicht(cl_Tag param_ModuleTag, string instrDataBaseName)
            {
                Initializing = true;

                try
                {
                    // Creates the displays; it has to run before the ModuleTag setter below, which
                    // writes the tag into them.
                    InitializeComponent(instrDataBaseName);

                    if(param_ModuleTag != null)
                    {
                        ModuleTag = param_ModuleTag;
                        GraphAnzeige.ModuleTag = ModuleTag;
                    }

                    // Runs after the tag is set so the graph's timer interval can be taken from
                    // the tag's CycleTime.
                    InitializeComponents();
                }
                catch(Exception error)
                {
                    // Construction failures are only logged, so the object can be returned with
                    // some display fields still null, and later members would then fail on them.
                    StackTrace StackTracePanel = new StackTrace(true);
                    EventLogging.WriteEventLog("Function: " + StackTracePanel.GetFrame(0).GetMethod().ToString() + 
                                                " in Line: " + StackTracePanel.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                                                Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                }
                Initializing = false;
            }

            public uc_ModulAnsicht(string instrDataBaseName)
            {
                try
                {
                    // priv_ModuleTag is always null in a new instance, so this branch runs;
                    // without a tag the displays keep the tags loaded from the resources in
                    // InitializeComponent.
                    if (ModuleTag == null)
                    {
                        InitializeComponent(instrDataBaseName);
                        InitializeComponents();
                    }
                }
                catch(Exception error)
                {
                    StackTrace StackTracePanel = new StackTrace(true);
                    EventLogging.WriteEventLog("Function: " + StackTracePanel.GetFrame(0).GetMethod().ToString() + 
                                                " in Line: " + StackTracePanel.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                                                Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                }
            }
            /// <summary>
            /// Public, and each call adds one more pair of MDI event subscriptions, so after
            /// repeated calls each change of the activation flag reaches the handlers several
            /// times.
            /// </summary>
            public void InitializeComponents()
            {
                try
                {
                    #region Event Handling
                        this.evh_MDIChildWasAcitvated += new System.EventHandler(this.uc_ModulAnsicht_evh_MDIChildWasAcitvated);
                        this.evh_MDIChildWasDeactivated += new System.EventHandler(this.uc_ModulAnsicht_evh_MDIChildWasDeactivated);
                    #endregion

                    // When called from a constructor, XMLPathAndFileName and SystemLanguage have
                    // not been set yet, so the displays receive null and the enum's default value,
                    // replacing the values from InitializeComponent.
                    GrossAnzeige.XMLPathAndFileName = XMLPathAndFileName;
                    GrossAnzeige.SystemLanguage     = SystemLanguage;
                    GraphAnzeige.XMLPathAndFileName = XMLPathAndFileName;
                    GraphAnzeige.SystemLanguage     = SystemLanguage;
                    if(ModuleTag != null && ModuleTag.ModuleProperties != null)
                    {
                        GraphAnzeige.TimerUpdateInterval = Convert.ToInt32(ModuleTag.ModuleProperties.CycleTime);
                    }
                    TabellenAnzeige.XMLPathAndFileName = XMLPathAndFileName;
                    TabellenAnzeige.SystemLanguage     = SystemLanguage;
                    TachoAnzeige.XMLPathAndFileName    = XMLPathAndFileName;
                    TachoAnzeige.SystemLanguage        = SystemLanguage;

                    // Starting from 1, NextTabPage requests 2, so a new control opens on the table
                    // view; when this runs inside a constructor, no outside code can have
                    // subscribed to evh_UpdateDataSetForTableView yet.
                    _i16_TabPageIndex = 1;
                    NextTabPage();

                }
                catch(Exception error)
                {
                    // Logged and not rethrown; if the failure happens before the page switch, the
                    // index stays at -1 and no display is shown.
                    StackTrace StackTracePanel = new StackTrace(true);
                    EventLogging.WriteEventLog("Function: " + StackTracePanel.GetFrame(0).GetMethod().ToString() + 
                                                " in Line: " + StackTracePanel.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                                                Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                }
            }
            #region Event Handler for evh_MDIChildWasActivated/Deactivated
                /// <summary>
                /// Clears the graph's flag whether or not the graph is visible.
                /// </summary>
                private void uc_ModulAnsicht_evh_MDIChildWasDeactivated(object sender, EventArgs e)
                {
                        GraphAnzeige.MDIChildWindowsIsAcitvated = false;
                }

                private void uc_ModulAnsicht_evh_MDIChildWasAcitvated(object sender, EventArgs e)
                {
                    // Nur wenn die Graph Anzeige sichtbar ist, dann braucht diese für das MDI-Child-Window sichtbar zu sein...
                    if(GraphAnzeige.Visible)
                        GraphAnzeige.MDIChildWindowsIsAcitvated = true;
                }
            #endregion

            #region Event Handler for LayoutTestChanged

                public event EventHandler evh_TabellenAnzeigeVisibleChanged;
                /// <summary>
                /// Forwards the table's visibility only when ActiveTabPage is not None; the boxed
                /// bool is passed as the sender, not this control.
                /// </summary>
                private void TabellenAnzeige_VisibleChanged(object sender, EventArgs e)
                {
                    if(ActiveTabPage != Globals.Pages.None)
                        RaiseEvent(evh_TabellenAnzeigeVisibleChanged, TabellenAnzeige.Visible);
                }
                /// <summary>
                /// Aufruf des Event für die Tabellen-Ansicht/Anzeige
                /// </summary>
                /// <param name="e">EventHandler, der aufgerufen werden soll</param>
                /// <param name="o">Parameter des Objektes, an das ein Event geschickt wird</param>
                private void RaiseEvent(EventHandler e, object o)
                {
                    // The null check skips events without subscribers; receivers get the passed
                    // object as sender and null instead of EventArgs.
                    if (e != null) 
                        e(o, null);
                }
                
                private void GraphAnzeige_VisibleChanged(object sender, EventArgs e)
                {
                    // Unlike the table handler, this forwards the graph's visibility without
                    // checking the active page.
                    RaiseEvent(evh_GrapAnzeigeVisibleChanged, GraphAnzeige.Visible); 
                }

                public event EventHandler evh_GrapAnzeigeVisibleChanged;
                
                private void GrossAnzeige_VisibleChanged(object sender, EventArgs e)
                {
                    RaiseEvent(evh_GrossAnzeigeVisibleChanged, GrossAnzeige.Visible);
                }

                public event EventHandler evh_GrossAnzeigeVisibleChanged;

            #endregion

            #region functions for tab management
                /// <summary>
                /// Methode um die Tabseite direkt einzustellen
                /// </summary>
                /// <param name="param_Pages">Globals.Pages - Page die mann direkt einstellen will</param>
                public void SetTabPage(Globals.Pages param_Pages)
                {
                    // None is ignored and the shown page stays; any other value goes through the
                    // same wrap and ignore rules as TabPageIndex.
                    if(param_Pages != Globals.Pages.None)
                        TabPageIndex = (short)param_Pages;
                }

                public void NextTabPage()
                {
                    // Reads the index and writes it back plus one, which runs the full page
                    // switch; from page 3 it wraps to page 0.
                    TabPageIndex++;
                }

                public void PreviousTabPage()
                {
                    // From page 0 this requests -1, which TabPageIndex ignores, so page 0 is
                    // rebuilt instead of wrapping to page 3.
                    TabPageIndex--;
                }
                public void ResizePanels()
                {
                    ResizePanels(false);
                }

                /// <summary>
                /// True resizes the large display even while it is hidden; false resizes it only
                /// while it is shown.
                /// </summary>
                public void ResizePanels(bool param_b_TrueOrFalse)
                {
                    if (param_b_TrueOrFalse)
                    {
                        GrossAnzeige.ResizePanel();
                        return;
                    }
                    
                    if (GrossAnzeige.Visible)
                        GrossAnzeige.ResizePanel();
                }
            #endregion

            #region Kommandos für die Clipboard Bar
                /// <summary>
                /// Reads the error state from the large display only, but writes it to both the
                /// large display and the graph.
                /// </summary>
                public bool Error
                {
                    get{ return GrossAnzeige.ErrorState; }
                    set
                    {
                        GrossAnzeige.ErrorState = value;
                        GraphAnzeige.Error      = value;
                    }
                }
                /// <summary>
                /// The label modes and label size exist only on the large display; these calls
                /// forward to it whichever page is shown.
                /// </summary>
                public void DisplayAllInforamtion()
                {
                    GrossAnzeige.ShowAllLabels();
                }

                public void DisplayMeasuringValueOnly()
                {
                    GrossAnzeige.ShowOnlyValueLabels();
                }

                public void DisplayMinimalInforamtion()
                {
                    GrossAnzeige.ShowMinimalLabels();
                }

                public void IncreaseLabel()
                {
                    GrossAnzeige.IncreaseLabel();
                }

                /// <summary>
                /// Sets the shown text of the large display directly, separate from the value
                /// UpdateMeasuringValue writes into the module tag.
                /// </summary>
                public void SetActualValue(string param_str_MeasuringValue)
                {
                    GrossAnzeige.DisplayValue = param_str_MeasuringValue;
                }

                public void SetDisplayUnit(string param_str_DisplayUnit)
                {
                    GrossAnzeige.DisplayUnit = param_str_DisplayUnit;
                }

                public void ChangeDiagrammStyle(bool param_ShowGridlines, bool param_ShowSymbols)
                {
                    GraphAnzeige.ChangeDiagrammStyle(param_ShowGridlines, param_ShowSymbols);
                }

                public void AddAndCenterCursor()
                {
                    GraphAnzeige.AddAndCenterCursor();
                }

                public bool ShowGridlines
                {
                    get{ return GraphAnzeige.ShowGridlines; }
                }

                public bool ShowSymbols
                {
                    get{ return GraphAnzeige.ShowSymbols; }
                }

                /// <summary>
                /// Alarm and display limits go as strings to the large display only; the graph gets
                /// its alarm lines from the tag in the ModuleTag setter.
                /// </summary>
                public void SetMaxAlarm(string param_str_MaxAlarm)
                {
                    GrossAnzeige.MaxAlarm = param_str_MaxAlarm;
                }
                
                public void SetMinAlarm(string param_str_MinAlarm)
                {
                    GrossAnzeige.MinAlarm = param_str_MinAlarm;
                }

                public void SetMaxValue(string param_str_MaxValue)
                {
                    GrossAnzeige.MaxDisplay = param_str_MaxValue;
                }

                public void SetMinValue(string param_str_MinValue)
                {
                    GrossAnzeige.MinDisplay = param_str_MinValue;
                }

                /// <summary>
                /// Graph actions forward to the graph display whichever page is currently shown.
                /// </summary>
                public void SaveGraphViewAsPicture(string param_str_PathAndFilename, ImageFormat param_ImageFormat)
                {
                    GraphAnzeige.SaveGraphViewAsPicture(param_str_PathAndFilename, param_ImageFormat);
                }

                public void SaveGraphToFile(string param_str_PathAndFileName)
                {
                    GraphAnzeige.SaveGraphToFile(param_str_PathAndFileName);
                }

                public void ShowLegendInformation(bool param_b_TrueOrFalse)
                {
                    GraphAnzeige.ShowLegendInformation(param_b_TrueOrFalse);
                }

                public bool IsLegendVisible
                {
                    get{ return GraphAnzeige.IsLegendVisible; }
                }
            #endregion
            
            #region Sprachenverwaltung
                /// <summary>
                /// Write-only; the stored language is also what InitializeComponents copies to the
                /// displays if it runs again.
                /// </summary>
                public EASYBUSCommands.Sprache Language
                {
                    set
                    {
                        SystemLanguage = value;
                        GraphAnzeige.SystemLanguage = SystemLanguage;
                        GrossAnzeige.SystemLanguage = SystemLanguage;
                        TabellenAnzeige.SystemLanguage = SystemLanguage;
                        TachoAnzeige.SystemLanguage = SystemLanguage;
                    }
                }
            #endregion

            #region Update - Funktionen
                /// <summary>
                /// Update des Messwertes
                /// </summary>
                /// <param name="Value">aktueller Messwert</param>
                public void UpdateMeasuringValue(cl_MeasuredValues Value)
                {	
                    // There is no catch, so a null Value, tag or ModuleProperties throws to the
                    // caller after the finally block runs.
                    try
                    {
                        // Der Wert geht über den Modul Tag an die Anzeigen; der Zeitpunkt zuletzt, sein Setter meldet evh_LastMeasuringChanged
                        priv_ModuleTag.ModuleProperties.Last_dbl_MeasuringValue = Value.FloatValue;
                        priv_ModuleTag.ModuleProperties.Last_i32_ErrorCode      = Value.ErrorCode;
                        priv_ModuleTag.ModuleProperties.Last_i32_SystemStatus   = Value.SystemStatus;
                        priv_ModuleTag.ModuleProperties.Last_dt_TimeOfValue     = Value.Time;
                    }
                    finally
                    {
                        // Sleep(0) gives up the rest of the current time slice to other ready
                        // threads, also when an exception is on its way out.
                        Thread.Sleep(0);
                    }
                }
            #endregion

            /// <summary>
            /// Forwards the graph's data set; its actual type is set by the graph display.
            /// </summary>
            public void GetDataSet(out object out_DataSet)
            {
                GraphAnzeige.GetDataSet(out out_DataSet);
            }

            #region Event Handler for SizeChanged
                private void uc_ModulAnsicht_SizeChanged(object sender, EventArgs e)
                {
                    // Runs on every size change, also while the large display is hidden, unlike
                    // ResizePanels().
                    GrossAnzeige.ResizePanel();
                }
            #endregion

            protected override void Dispose(bool disposing)
            {
                // components is disposed only when disposing is true and a container was assigned.
                if(disposing && components != null)
                    components.Dispose();

                base.Dispose(disposing);
                // After a page switch only one display is a child, and base.Dispose disposes only
                // child controls, so the displays are disposed here explicitly as well.
                GraphAnzeige.Dispose();
                TabellenAnzeige.Dispose();
                GrossAnzeige.Dispose();
                TachoAnzeige.Dispose();
            }

            /// <summary>
            /// Creates the four displays with a two-by-two layout on a 348 by 344 control and adds
            /// all of them as children; the first page switch clears this and docks one display to
            /// fill. Each display's starting tag comes from this class's resources, and SizeChanged
            /// is wired here to the resize handler.
            /// </summary>
            private void InitializeComponent(string instrDataBaseName)
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uc_ModulAnsicht));
                this.GraphAnzeige = new GraphAnzeige(instrDataBaseName);
                this.GrossAnzeige = new GrossAnzeige();
                this.TabellenAnzeige = new TabellenAnzeige();
                this.TachoAnzeige = new ModulAnsicht.TachoAnzeige();
                this.SuspendLayout();
                // 
                // GraphAnzeige
                // 
                this.GraphAnzeige.dblYAchsenSkalierungMax = 0D;
                this.GraphAnzeige.dblYAchsenSkalierungMin = 0D;
                this.GraphAnzeige.Location = new System.Drawing.Point(3, 3);
                this.GraphAnzeige.MDIChildWindowsIsAcitvated = false;
                this.GraphAnzeige.ModuleTag = ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)(resources.GetObject("GraphAnzeige.ModuleTag")));
                this.GraphAnzeige.Name = "GraphAnzeige";
                this.GraphAnzeige.Size = new System.Drawing.Size(167, 158);
                this.GraphAnzeige.SystemLanguage = EASYBUSCommands.Sprache.German;
                this.GraphAnzeige.TabIndex = 0;
                this.GraphAnzeige.TimerUpdateInterval = 1000;
                this.GraphAnzeige.XMLPathAndFileName = "C:\\WINDOWS\\Microsoft.NET\\Framework\\v2.0.50727\\XML\\HauptMenü.XML";
                // 
                // GrossAnzeige
                // 
                this.GrossAnzeige.BackColor = System.Drawing.SystemColors.Control;
                this.GrossAnzeige.DisplayValue = "-1888.8";
                this.GrossAnzeige.ErrorState = false;
                this.GrossAnzeige.Location = new System.Drawing.Point(3, 167);
                this.GrossAnzeige.Margin = new System.Windows.Forms.Padding(0);
                this.GrossAnzeige.ModuleTag = ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)(resources.GetObject("GrossAnzeige.ModuleTag")));
                this.GrossAnzeige.Name = "GrossAnzeige";
                this.GrossAnzeige.Size = new System.Drawing.Size(167, 158);
                this.GrossAnzeige.SystemLanguage = EASYBUSCommands.Sprache.German;
                this.GrossAnzeige.TabIndex = 1;
                this.GrossAnzeige.XMLPathAndFileName = null;
                // 
                // TabellenAnzeige
                // 
                this.TabellenAnzeige.ChangeDateTimeFormat = "yyyy-MM-dd HH:mm:ss";
                this.TabellenAnzeige.Location = new System.Drawing.Point(176, 3);
                this.TabellenAnzeige.ModuleTag = ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)(resources.GetObject("TabellenAnzeige.ModuleTag")));
                this.TabellenAnzeige.Name = "TabellenAnzeige";
                this.TabellenAnzeige.Size = new System.Drawing.Size(167, 158);
                this.TabellenAnzeige.SystemLanguage = EASYBUSCommands.Sprache.German;
                this.TabellenAnzeige.TabIndex = 2;
                this.TabellenAnzeige.XMLPathAndFileName = null;
                // 
                // TachoAnzeige
                // 
                this.TachoAnzeige.Location = new System.Drawing.Point(176, 167);
                this.TachoAnzeige.ModuleTag = ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)(resources.GetObject("TachoAnzeige.ModuleTag")));
                this.TachoAnzeige.Name = "TachoAnzeige";
                this.TachoAnzeige.Size = new System.Drawing.Size(167, 174);
                this.TachoAnzeige.SystemLanguage = EASYBUSCommands.Sprache.German;
                this.TachoAnzeige.TabIndex = 3;
                this.TachoAnzeige.XMLPathAndFileName = null;
                // 
                // uc_ModulAnsicht
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.SystemColors.Control;
                this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
                this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.Controls.Add(this.TachoAnzeige);
                this.Controls.Add(this.TabellenAnzeige);
                this.Controls.Add(this.GrossAnzeige);
                this.Controls.Add(this.GraphAnzeige);
                this.Name = "uc_ModulAnsicht";
                this.Size = new System.Drawing.Size(348, 344);
                this.SizeChanged += new System.EventHandler(this.uc_ModulAnsicht_SizeChanged);
                this.ResumeLayout(false);

            }

        }
    
#region Namespace
    }
#endregion
