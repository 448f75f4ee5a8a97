/*
 * Shows one module's latest measured value in large type, with its unit, the module name and the
 * alarm and display limits. Assigning ModuleTag copies name, unit and limits from the tag and
 * subscribes to its evh_LastMeasuringChanged event. That event only raises a flag; a 500 ms timer
 * later writes the value, the limits and the alarm colours into the labels. ResizePanel lays the
 * labels out from the current size, the chosen label mode and the value size in percent, and fits
 * the fonts to the texts. The limit captions are read from an XML file in the chosen language, so
 * setting XMLPathAndFileName or SystemLanguage reloads them.
 */
#region Using Directives

    using System.Drawing;
    using System.Windows.Forms;
    using System;
    using System.Reflection;
    using System.Diagnostics;

    using EASYBUSCommands;
    using static EBS20MGlobals.EASYBUSNavigationPanel;

    using ErrorLogging;

#endregion

#region Namespace
    namespace cl_ModulAnsicht
    {
#endregion

        /// <summary>
        /// Große Anzeige (Tabseite 0): der letzte Messwert mit Einheit, darunter Alarm- und Anzeigegrenzen.
        /// Die Werte kommen wie bei der Tabellenanzeige aus dem Modul Tag (evh_LastMeasuringChanged setzt nur
        /// ein Flag, der Timer schreibt die Label); ein Alarm färbt den Messwert rot.
        /// </summary>
        public class GrossAnzeige : UserControl
        {
            #region Private Attributes
            private System.ComponentModel.IContainer components;
            private Label lbl_ModulName;
            private Label lbl_Messwert;
            private Label lbl_Einheit;
            private Label lbl_MaxAlarm;
            private Label lbl_MinAlarm;
            private Label lbl_MaxAnzeige;
            private Label lbl_MinAnzeige;
            private System.Windows.Forms.Timer tmr_ValueUpdate;

            /// <summary>
            /// The tag whose values are shown; only one is subscribed at a time, because the
            /// ModuleTag setter detaches the previous tag first.
            /// </summary>
            private cl_Tag priv_Tag;
            private string priv_XMLPathAndFileName;
            private Sprache priv_SystemLanguage;
            /// <summary>
            /// Backing field of ErrorState; it only affects the background of the value label, not
            /// the alarm text colours.
            /// </summary>
            private bool priv_b_ErrorState;
            /// <summary>
            /// Set by the measurement event and by ModuleTag, cleared by the timer once it has
            /// written a value; while false, every tick returns at once.
            /// </summary>
            private bool priv_b_UpdateNeeded;

            // Texte der Grenzen und ihre Beschriftungen aus der XML Datei
            private string str_MaxAlarm = "";
            /// <summary>
            /// The four value strings are kept apart from their captions so NameStaticLabels can
            /// rebuild the label texts when only the captions change; an empty string stands for a
            /// limit that is not set.
            /// </summary>
            private string str_MinAlarm = "";
            private string str_MaxDisplay = "";
            private string str_MinDisplay = "";
            /// <summary>
            /// Default captions, used until NameStaticLabels has read them from the XML file.
            /// </summary>
            private string str_MaxAlarmText = "Max. Alarm";
            private string str_MinAlarmText = "Min. Alarm";
            private string str_MaxDisplayText = "Max.";
            private string str_MinDisplayText = "Min.";

            // Größe des Messwertes in Prozent der verfügbaren Fläche (IncreaseLabel)
            private short i16_LabelGroesse = 80;

            // welche Label die Anzeige zeigt (ShowAllLabels, ShowMinimalLabels, ShowOnlyValueLabels)
            private bool b_ModulNameZeigen = true;
            /// <summary>
            /// These flags are also read by ResizePanel, which gives hidden rows no space.
            /// </summary>
            private bool b_AlarmZeigen = true;
            private bool b_AnzeigeZeigen = true;
            #endregion

            #region Constructor
            public GrossAnzeige()
            {
                InitializeComponent();

                // The timer is created outside InitializeComponent and starts at once; its ticks
                // do nothing until a tag is assigned and the update flag is set.
                tmr_ValueUpdate = new System.Windows.Forms.Timer();
                tmr_ValueUpdate.Interval = 500;
                tmr_ValueUpdate.Tick += new EventHandler(tmr_ValueUpdate_Tick);
                tmr_ValueUpdate.Start();
            }
            #endregion

            /// <summary>
            /// Abmelden der Events des Modul Tags
            /// </summary>
            public void UnregisterEvents()
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method, so this detaches the handler added in ModuleTag.
                if (priv_Tag != null)
                    priv_Tag.ModuleProperties.evh_LastMeasuringChanged -= new EventHandler(ModuleProperties_evh_LastMeasuringChanged);
                // Only the Tick handler is removed; the timer itself keeps running until Dispose
                // stops it.
                tmr_ValueUpdate.Tick -= new EventHandler(tmr_ValueUpdate_Tick);
            }

            #region Properties
            public string XMLPathAndFileName
            {
                get { return priv_XMLPathAndFileName; }
                set
                {
                    priv_XMLPathAndFileName = value;
                    // Reloads the captions; NameStaticLabels returns at once while the path is
                    // null.
                    NameStaticLabels();
                }
            }

            public Sprache SystemLanguage
            {
                get { return priv_SystemLanguage; }
                set
                {
                    priv_SystemLanguage = value;
                    // Captions and unit text both depend on the language, so both are rebuilt; the
                    // unit only once a tag exists.
                    NameStaticLabels();
                    if (priv_Tag != null)
                        DisplayUnit = EASYBUSFunctions.Functions.GetUnitString(priv_Tag.ModuleProperties.AnzeigeMessEinheit, priv_SystemLanguage);
                }
            }

            /// <summary>
            /// Modul Tag: übernimmt Name, Einheit, Alarm- und Anzeigegrenzen und meldet sich für die Messwerte an
            /// </summary>
            public cl_Tag ModuleTag
            {
                get { return priv_Tag; }
                set
                {
                    // A null value or the tag already shown leaves everything unchanged, so
                    // assigning the same tag twice does not subscribe the handler twice.
                    if ((value == null) || (value == priv_Tag))
                        return;

                    try
                    {
                        // The old tag is detached before priv_Tag is replaced; otherwise its
                        // events would keep setting the update flag for a tag no longer shown.
                        if (priv_Tag != null)
                            priv_Tag.ModuleProperties.evh_LastMeasuringChanged -= new EventHandler(ModuleProperties_evh_LastMeasuringChanged);
                        priv_Tag = value;

                        cl_Tag.cl_ModuleProperties Eigenschaften = priv_Tag.ModuleProperties;
                        lbl_ModulName.Text = Eigenschaften.GetFullIdentification();
                        if (Eigenschaften.ModuleName != "")
                            lbl_ModulName.Text += " - " + Eigenschaften.ModuleName;
                        DisplayUnit = EASYBUSFunctions.Functions.GetUnitString(Eigenschaften.AnzeigeMessEinheit, SystemLanguage);
                        // GrenzenAnzeigen reads priv_Tag, so it has to run after the assignment
                        // above.
                        GrenzenAnzeigen();

                        // The flag lets the next tick show the tag's last value without waiting
                        // for a new measurement event.
                        priv_b_UpdateNeeded = true;
                        priv_Tag.ModuleProperties.evh_LastMeasuringChanged += new EventHandler(ModuleProperties_evh_LastMeasuringChanged);
                    }
                    catch (Exception error)
                    {
                        // Errors go to the event log with the method and line of this frame and
                        // are not rethrown to the caller.
                        StackTrace StackTracePanel = new StackTrace(true);
                        EventLogging.WriteEventLog("Function: " + StackTracePanel.GetFrame(0).GetMethod().ToString() +
                                                    " in Line: " + StackTracePanel.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                                                    Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                    }
                }
            }

            /// <summary>
            /// Fehlerzustand des Moduls, hinterlegt den Messwert rot
            /// </summary>
            public bool ErrorState
            {
                get { return priv_b_ErrorState; }
                set
                {
                    priv_b_ErrorState = value;
                    // Resetting uses the control's own BackColor, so the value label matches the
                    // panel again.
                    lbl_Messwert.BackColor = priv_b_ErrorState ? Color.Red : BackColor;
                }
            }

            public string DisplayValue
            {
                get { return lbl_Messwert.Text; }
                set
                {
                    lbl_Messwert.Text = value;
                    // Every new text re-fits the font, since a longer text needs a smaller size to
                    // fit the same rectangle.
                    ResizePanel();
                }
            }

            public string DisplayUnit
            {
                get { return lbl_Einheit.Text; }
                set
                {
                    lbl_Einheit.Text = value;
                    ResizePanel();
                }
            }

            public string MaxAlarm
            {
                get { return str_MaxAlarm; }
                set
                {
                    str_MaxAlarm = value;
                    // The label shows caption and value, e.g. caption "Max. Alarm" and value "50"
                    // give "Max. Alarm: 50"; an unset limit leaves only "Max. Alarm: ".
                    lbl_MaxAlarm.Text = str_MaxAlarmText + ": " + str_MaxAlarm;
                }
            }

            public string MinAlarm
            {
                get { return str_MinAlarm; }
                set
                {
                    str_MinAlarm = value;
                    lbl_MinAlarm.Text = str_MinAlarmText + ": " + str_MinAlarm;
                }
            }

            public string MaxDisplay
            {
                get { return str_MaxDisplay; }
                set
                {
                    str_MaxDisplay = value;
                    lbl_MaxAnzeige.Text = str_MaxDisplayText + ": " + str_MaxDisplay;
                }
            }

            public string MinDisplay
            {
                get { return str_MinDisplay; }
                set
                {
                    str_MinDisplay = value;
                    lbl_MinAnzeige.Text = str_MinDisplayText + ": " + str_MinDisplay;
                }
            }
            #endregion

            #region Label modes
            /// <summary>
            /// Modulname, Messwert, Einheit, Alarm- und Anzeigegrenzen
            /// </summary>
            public void ShowAllLabels()
            {
                SetLabelsVisible(true, true, true);
            }

            /// <summary>
            /// nur Messwert und Einheit
            /// </summary>
            public void ShowOnlyValueLabels()
            {
                SetLabelsVisible(false, false, false);
            }

            /// <summary>
            /// Messwert, Einheit und Alarmgrenzen
            /// </summary>
            public void ShowMinimalLabels()
            {
                SetLabelsVisible(false, true, false);
            }

            /// <summary>
            /// Vergrößert den Messwert in Schritten von 10 %, nach der vollen Fläche beginnt es wieder bei 50 %
            /// </summary>
            public void IncreaseLabel()
            {
                // Starting at 80 the size goes 90, 100, then 110 is over the limit and becomes 50,
                // so the cycle runs 50 to 100.
                i16_LabelGroesse += 10;
                if (i16_LabelGroesse > 100)
                    i16_LabelGroesse = 50;
                ResizePanel();
            }

            /// <summary>
            /// Stores the mode for ResizePanel and shows or hides the name row and the alarm and
            /// display-limit labels, each limit kind as a pair.
            /// </summary>
            private void SetLabelsVisible(bool param_b_ModulName, bool param_b_Alarm, bool param_b_Anzeige)
            {
                b_ModulNameZeigen = param_b_ModulName;
                b_AlarmZeigen     = param_b_Alarm;
                b_AnzeigeZeigen   = param_b_Anzeige;
                lbl_ModulName.Visible  = b_ModulNameZeigen;
                lbl_MaxAlarm.Visible   = b_AlarmZeigen;
                lbl_MinAlarm.Visible   = b_AlarmZeigen;
                lbl_MaxAnzeige.Visible = b_AnzeigeZeigen;
                lbl_MinAnzeige.Visible = b_AnzeigeZeigen;
                ResizePanel();
            }
            #endregion

            /// <summary>
            /// Verteilt die Label auf die Fläche und passt die Schrift des Messwertes an die Größe an
            /// </summary>
            public void ResizePanel()
            {
                // Below 10 pixels in either direction the layout is skipped, e.g. for a collapsed
                // control.
                int i32_Breite = ClientSize.Width;
                int i32_Hoehe = ClientSize.Height;
                if ((i32_Breite < 10) || (i32_Hoehe < 10))
                    return;

                // A text row is a tenth of the height but never less than the font height plus 4
                // pixels. At the designer size 348 x 344 with all labels shown, and a font that
                // allows 34 pixels, the name takes 0 to 34, the display limits start at 310, the
                // alarm limits at 276, leaving 242 pixels of height for value and unit.
                int i32_Zeile = Math.Max(i32_Hoehe / 10, Font.Height + 4);
                int i32_Oben = 0;
                int i32_Unten = i32_Hoehe;

                if (b_ModulNameZeigen)
                {
                    lbl_ModulName.SetBounds(0, 0, i32_Breite, i32_Zeile);
                    i32_Oben = i32_Zeile;
                }
                if (b_AnzeigeZeigen)
                {
                    // Rows are stacked from the bottom: display limits lowest, alarm limits above
                    // them; each pair splits the width in halves, the right half taking any odd
                    // pixel.
                    i32_Unten -= i32_Zeile;
                    lbl_MaxAnzeige.SetBounds(0, i32_Unten, i32_Breite / 2, i32_Zeile);
                    lbl_MinAnzeige.SetBounds(i32_Breite / 2, i32_Unten, i32_Breite - i32_Breite / 2, i32_Zeile);
                }
                if (b_AlarmZeigen)
                {
                    i32_Unten -= i32_Zeile;
                    lbl_MaxAlarm.SetBounds(0, i32_Unten, i32_Breite / 2, i32_Zeile);
                    lbl_MinAlarm.SetBounds(i32_Breite / 2, i32_Unten, i32_Breite - i32_Breite / 2, i32_Zeile);
                }

                // The unit gets the right quarter of the width and the value the rest; with width
                // 348 that is 87 and 261 pixels. The height is kept at least 1 so the font fit
                // always gets a positive area.
                int i32_EinheitBreite = i32_Breite / 4;
                int i32_WertHoehe = Math.Max(i32_Unten - i32_Oben, 1);
                lbl_Messwert.SetBounds(0, i32_Oben, i32_Breite - i32_EinheitBreite, i32_WertHoehe);
                lbl_Einheit.SetBounds(i32_Breite - i32_EinheitBreite, i32_Oben, i32_EinheitBreite, i32_WertHoehe);

                lbl_Messwert.Font = PassendeSchrift(lbl_Messwert.Text, lbl_Messwert.Size, i16_LabelGroesse);
                // The unit's font is fitted at half the value's percentage, so it stays smaller
                // than the value.
                lbl_Einheit.Font = PassendeSchrift(lbl_Einheit.Text, lbl_Einheit.Size, (short)(i16_LabelGroesse / 2));
            }

            /// <summary>
            /// Schrift, in der der Text den angegebenen Anteil der Fläche ausfüllt
            /// </summary>
            private Font PassendeSchrift(string param_str_Text, Size param_sz_Flaeche, short param_i16_Prozent)
            {
                // Measures the text at a reference size of 100 points and scales linearly: the
                // smaller of the width and height ratios keeps both inside the area, then the
                // percentage is applied. Example: area 261 x 242 and a measured text of 300 x 150
                // give factor min(0.87, 1.61) = 0.87 and, at 80 %, about 69.6 points.
                float f_Groesse = 100f;
                Size sz_Text;
                using (Font fnt_Mass = new Font(Font.FontFamily, f_Groesse, FontStyle.Bold))
                {
                    // A null or empty text is measured as "0", so the measured size is not zero
                    // and the divisions below have a real text width.
                    sz_Text = TextRenderer.MeasureText(((param_str_Text == null) || (param_str_Text == "")) ? "0" : param_str_Text, fnt_Mass);
                }
                float f_Faktor = Math.Min((float)param_sz_Flaeche.Width / sz_Text.Width, (float)param_sz_Flaeche.Height / sz_Text.Height);
                // Six points is the lower bound, so very small areas still get a usable font size.
                f_Groesse = Math.Max(f_Groesse * f_Faktor * param_i16_Prozent / 100f, 6f);
                return new Font(Font.FontFamily, f_Groesse, FontStyle.Bold);
            }

            /// <summary>
            /// Alarm- und Anzeigegrenzen aus dem Modul Tag
            /// </summary>
            private void GrenzenAnzeigen()
            {
                MaxAlarm   = GrenzeAlsText(priv_Tag.ModuleProperties.MaxAlarm);
                MinAlarm   = GrenzeAlsText(priv_Tag.ModuleProperties.MinAlarm);
                MaxDisplay = GrenzeAlsText(priv_Tag.ModuleProperties.MaxDisplayRange);
                MinDisplay = GrenzeAlsText(priv_Tag.ModuleProperties.MinDisplayRange);
            }

            private string GrenzeAlsText(double param_dbl_Grenze)
            {
                // -999999.999999 marks a limit that is not set; it is shown as empty text, and the
                // alarm check in the timer skips such limits too.
                if (param_dbl_Grenze == -999999.999999)
                    return "";
                return EASYBUSFunctions.Conversions.GetMeasuringValueAsString(param_dbl_Grenze, priv_Tag.ModuleProperties.AnzeigeDecimalPointPosition);
            }

            private void NameStaticLabels()
            {
                // Without a path, the default or previously read captions stay.
                if (priv_XMLPathAndFileName == null)
                    return;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "MaxAlarm", SystemLanguage.ToString(), out str_MaxAlarmText);
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "MinAlarm", SystemLanguage.ToString(), out str_MinAlarmText);
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "MaxAnzeige", SystemLanguage.ToString(), out str_MaxDisplayText);
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "MinAnzeige", SystemLanguage.ToString(), out str_MinDisplayText);
                // Assigning the stored values to their own properties rebuilds each label text
                // with the new caption.
                MaxAlarm = str_MaxAlarm;
                MinAlarm = str_MinAlarm;
                MaxDisplay = str_MaxDisplay;
                MinDisplay = str_MinDisplay;
            }

            #region Event Handler
            private void ModuleProperties_evh_LastMeasuringChanged(object sender, EventArgs e)
            {
                // Only flags the change; the labels are written in the timer tick, which a Windows
                // Forms timer raises on the UI thread.
                priv_b_UpdateNeeded = true;
            }

            /// <summary>
            /// Schreibt den letzten Messwert und die Grenzen des Modul Tags in die Anzeige; liegt er außerhalb der Alarmgrenzen
            /// oder meldet das Modul Min/Max Alarm, wird er rot
            /// </summary>
            private void tmr_ValueUpdate_Tick(object sender, EventArgs e)
            {
                if (!priv_b_UpdateNeeded || (priv_Tag == null) || (priv_Tag.ModuleProperties == null))
                    return;

                try
                {
                    cl_Tag.cl_ModuleProperties Eigenschaften = priv_Tag.ModuleProperties;
                    // A value time stamp from an earlier year than the current UTC year is not
                    // shown; returning before the flag is cleared makes every later tick check
                    // again.
                    if (Eigenschaften.Last_dt_TimeOfValue.Year < DateTime.UtcNow.Year)
                        return;
                    priv_b_UpdateNeeded = false;
                    // The limits are read again on each update, so a change of the tag's limits
                    // shows with the next value.
                    GrenzenAnzeigen();

                    double dbl_Wert = Eigenschaften.Last_dbl_MeasuringValue;
                    bool b_MaxAlarm = false;
                    bool b_MinAlarm = false;
                    // A negative error code shows the error text instead of a number; both alarm
                    // flags stay false, so the colours go back to normal.
                    if (Eigenschaften.Last_i32_ErrorCode < 0)
                    {
                        DisplayValue = EASYBUSFunctions.Functions.GetErrorMessage((short)Eigenschaften.Last_i32_ErrorCode, dbl_Wert, (short)SystemLanguage);
                    }
                    else
                    {
                        DisplayValue = EASYBUSFunctions.Conversions.GetMeasuringValueAsString(dbl_Wert, Eigenschaften.AnzeigeDecimalPointPosition);
                        // An alarm comes either from the module's status bit or from the value
                        // crossing a set limit. Example: MaxAlarm 50 and a value of 52.3 turn the
                        // value and the Max. Alarm label red even without the status bit.
                        b_MaxAlarm = ((Eigenschaften.Last_i32_SystemStatus & (int)ManagedEASYBus.EASYBusStatusFlags.eStatusFlags.MaxAlarm) != 0) ||
                                     ((Eigenschaften.MaxAlarm != -999999.999999) && (dbl_Wert > Eigenschaften.MaxAlarm));
                        b_MinAlarm = ((Eigenschaften.Last_i32_SystemStatus & (int)ManagedEASYBus.EASYBusStatusFlags.eStatusFlags.MinAlarm) != 0) ||
                                     ((Eigenschaften.MinAlarm != -999999.999999) && (dbl_Wert < Eigenschaften.MinAlarm));
                    }
                    // Alarms change the text colour; ErrorState changes the background
                    // independently.
                    lbl_Messwert.ForeColor = (b_MaxAlarm || b_MinAlarm) ? Color.Red : ForeColor;
                    lbl_MaxAlarm.ForeColor = b_MaxAlarm ? Color.Red : ForeColor;
                    lbl_MinAlarm.ForeColor = b_MinAlarm ? Color.Red : ForeColor;
                }
                catch (Exception error)
                {
                    StackTrace StackTracePanel = new StackTrace(true);
                    EventLogging.WriteEventLog("Function: " + StackTracePanel.GetFrame(0).GetMethod().ToString() +
                                                " in Line: " + StackTracePanel.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                                                Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                }
            }

            private void GrossAnzeige_SizeChanged(object sender, EventArgs e)
            {
                ResizePanel();
            }
            #endregion

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (components != null)
                        components.Dispose();
                    // The timer was not added to components, so it is stopped and disposed here
                    // separately.
                    tmr_ValueUpdate.Stop();
                    tmr_ValueUpdate.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Labels get only name and alignment here; their positions and fonts come from
            /// ResizePanel, which the SizeChanged handler calls on every size change.
            /// </summary>
            private void InitializeComponent()
            {
                this.lbl_ModulName = new System.Windows.Forms.Label();
                this.lbl_Messwert = new System.Windows.Forms.Label();
                this.lbl_Einheit = new System.Windows.Forms.Label();
                this.lbl_MaxAlarm = new System.Windows.Forms.Label();
                this.lbl_MinAlarm = new System.Windows.Forms.Label();
                this.lbl_MaxAnzeige = new System.Windows.Forms.Label();
                this.lbl_MinAnzeige = new System.Windows.Forms.Label();
                this.SuspendLayout();
                // 
                // lbl_ModulName
                // 
                this.lbl_ModulName.Name = "lbl_ModulName";
                this.lbl_ModulName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lbl_Messwert
                // 
                this.lbl_Messwert.Name = "lbl_Messwert";
                this.lbl_Messwert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // 
                // lbl_Einheit
                // 
                this.lbl_Einheit.Name = "lbl_Einheit";
                this.lbl_Einheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lbl_MaxAlarm
                // 
                this.lbl_MaxAlarm.Name = "lbl_MaxAlarm";
                this.lbl_MaxAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lbl_MinAlarm
                // 
                this.lbl_MinAlarm.Name = "lbl_MinAlarm";
                this.lbl_MinAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lbl_MaxAnzeige
                // 
                this.lbl_MaxAnzeige.Name = "lbl_MaxAnzeige";
                this.lbl_MaxAnzeige.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // lbl_MinAnzeige
                // 
                this.lbl_MinAnzeige.Name = "lbl_MinAnzeige";
                this.lbl_MinAnzeige.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // 
                // GrossAnzeige
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.lbl_ModulName);
                this.Controls.Add(this.lbl_Messwert);
                this.Controls.Add(this.lbl_Einheit);
                this.Controls.Add(this.lbl_MaxAlarm);
                this.Controls.Add(this.lbl_MinAlarm);
                this.Controls.Add(this.lbl_MaxAnzeige);
                this.Controls.Add(this.lbl_MinAnzeige);
                this.Name = "GrossAnzeige";
                this.Size = new System.Drawing.Size(348, 344);
                this.SizeChanged += new System.EventHandler(this.GrossAnzeige_SizeChanged);
                this.ResumeLayout(false);

            }

        }

#region Namespace
    }
#endregion
