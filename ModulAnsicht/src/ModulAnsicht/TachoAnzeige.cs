/*
 * A user control that fills itself with a dial gauge and mirrors one module tag's latest measured
 * value, alarm limits and display range onto it. Assigning ModuleTag pushes the current values
 * once, switches on the alarm and range markings, and starts a five-second timer. Each tick then
 * rereads the same tag object and refreshes limits, range and value. A negative error code puts
 * the gauge into its error state instead of moving the pointer. The timer is created in the
 * constructor, started only by the ModuleTag setter, and stopped and disposed in Dispose.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using AquaControls;
using EASYBUSCommands;
using EBS20MGlobals;
using ErrorLogging;








namespace ModulAnsicht
{
    public class TachoAnzeige : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Created in the constructor rather than added to components, so Dispose has to stop and
        /// dispose it separately.
        /// </summary>
        private System.Windows.Forms.Timer tmrUpdateTimer;

        /// <summary> XML Datei auf dem Client </summary>
        private string priv_XMLPathAndFileName;

        /// <summary> Systemsprache (global) </summary>
        private Sprache priv_SystenLanguage;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Built in InitializeComponent with FehlerAktiv set to true, so the dial shows its error
        /// state until a valid tag arrives.
        /// </summary>
        private AquaGauge aquaGauge1;

        





        /// <summary> EASYLABBus Methode Class </summary>
        private EASYBUSNavigationPanel.cl_Tag priv_Tag = new EASYBUSNavigationPanel.cl_Tag();



        /// <summary>
        /// Any exception during construction is written to the event log and swallowed, so creating
        /// the control never throws.
        /// </summary>
        public TachoAnzeige()
        {
            try
            {
                InitializeComponent();

                this.aquaGauge1.Dock = System.Windows.Forms.DockStyle.Fill;

                
                tmrUpdateTimer = new System.Windows.Forms.Timer();
                // 5000 ms gives the five-second refresh; the timer stays idle until ModuleTag is
                // assigned.
                tmrUpdateTimer.Interval = 5000;
                tmrUpdateTimer.Tick += new System.EventHandler(this.tmrUpdateTimer_Tick);
                
            }
            catch (System.Exception ex)
            {
                // StackTrace(true) captures file information; frame 0 is this constructor, so the
                // log names it and, when symbols are available, its line.
                System.Diagnostics.StackTrace ST = new System.Diagnostics.StackTrace(true);
                EventLogging.WriteEventLog("Function: " + ST.GetFrame(0).GetMethod().ToString()
                    + " in Line: " + ST.GetFrame(0).GetFileLineNumber().ToString()
                    + " failed...\n",
                    System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Timer - aktuelle Anzeige aktualisiert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmrUpdateTimer_Tick(object sender, System.EventArgs e)
        {
            if (this.aquaGauge1 != null)
            {
                if (priv_Tag != null)
                {
                    // Each tick reads the values stored on the tag's ModuleProperties, so the
                    // display is only as current as that object.
                    double dbl_MeasuringValue = priv_Tag.ModuleProperties.Last_dbl_MeasuringValue;
                    int li32_ErrorCode = priv_Tag.ModuleProperties.Last_i32_ErrorCode;
                    int li32_SystemStatus = priv_Tag.ModuleProperties.Last_i32_SystemStatus;
                    int i32_DecPnt = priv_Tag.ModuleProperties.AnzeigeDecimalPointPosition;
                    string str_Unit = EASYBUSFunctions.Functions.GetUnitString(priv_Tag.ModuleProperties.AnzeigeMessEinheit, SystemLanguage);
                    // Limits and range are copied on every tick, whatever the error code, so
                    // changes to them show up within five seconds.
                    this.aquaGauge1.AlarmMax = (float)priv_Tag.ModuleProperties.MaxAlarm;
                    this.aquaGauge1.AlarmMin = (float)priv_Tag.ModuleProperties.MinAlarm;
                    this.aquaGauge1.MaxValue = (float)priv_Tag.ModuleProperties.MaxDisplayRange;
                    this.aquaGauge1.MinValue = (float)priv_Tag.ModuleProperties.MinDisplayRange;

                    // Zero or a positive code counts as valid; for example, -1 takes the error
                    // branch and leaves the last shown value in place.
                    if (li32_ErrorCode >= 0)
                    {
                        if (li32_SystemStatus != 0)
                        {
                            //ist im Service Mode, ein Fehler wird angezeigt !!!!!!!!
                            this.aquaGauge1.FehlerSymbolEinschalten = true;
                        }
                        else
                        {
                            //ist im Service Mode, Fehler wird ausgeschaltet
                            this.aquaGauge1.FehlerSymbolEinschalten = false;
                        }

                        // Clears the error and critical indications left by an earlier negative
                        // code, so the gauge recovers as soon as the code is non-negative again.
                        this.aquaGauge1.FehlerAktiv = false;
                        this.aquaGauge1.KritischSymbolEinschalten = false;
                        this.aquaGauge1.FehlerSymbolEinschalten = (li32_SystemStatus != 0);
                        this.aquaGauge1.Value = (float)dbl_MeasuringValue;
                    }
                    else
                    {
                        // Value is not written here, so the pointer keeps the last valid reading
                        // while the error is shown.
                        this.aquaGauge1.FehlerAktiv = true;
                        this.aquaGauge1.KritischSymbolEinschalten = true;
                    }

                }
            }


        }




        /// <summary> XML Datei auf dem Client </summary>
        public string XMLPathAndFileName
        {
            get {return priv_XMLPathAndFileName;}
            set {priv_XMLPathAndFileName = value;}
        }

        /// <summary> Systemsprache (global) </summary>
        public Sprache SystemLanguage
        {
            get {return priv_SystenLanguage;}
            set {priv_SystenLanguage = value;}
        }

        /// <summary> Tag des Moduls im Verwaltungssystem </summary>
        public EASYBUSNavigationPanel.cl_Tag ModuleTag
        {
            get 
            {
                // priv_Tag starts as a new cl_Tag instance, so this returns that default object
                // until another tag, or null, is assigned.
                if (priv_Tag != null)
                {
                    return (EASYBUSNavigationPanel.cl_Tag)priv_Tag;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Reference comparison: assigning the same instance again changes nothing and does
                // not re-push the values.
                if (priv_Tag != value)
                {
                    priv_Tag = value;
                    // Returning here skips the property reads; a running timer keeps ticking, but
                    // its null check on priv_Tag makes each tick do nothing.
                    if (priv_Tag == null)
                    {
                        return;
                    }

                    double dbl_MeasuringValue = priv_Tag.ModuleProperties.Last_dbl_MeasuringValue;
                    int li32_ErrorCode = priv_Tag.ModuleProperties.Last_i32_ErrorCode;
                    int li32_SystemStatus = priv_Tag.ModuleProperties.Last_i32_SystemStatus;



                    // The first push after assignment also turns on both alarm limits and the
                    // limit and optimal-range markings, which the designer leaves off.
                    if (li32_ErrorCode >= 0)
                    {
                        this.aquaGauge1.Visible = true;
                        this.aquaGauge1.Dock = System.Windows.Forms.DockStyle.Fill;
                        this.aquaGauge1.FehlerAktiv = false;
                        this.aquaGauge1.Value = (float)dbl_MeasuringValue;

                        this.aquaGauge1.AlarmMax = (float)priv_Tag.ModuleProperties.MaxAlarm;
                        this.aquaGauge1.AlarmMin = (float)priv_Tag.ModuleProperties.MinAlarm;
                        this.aquaGauge1.MaxValue = (float)priv_Tag.ModuleProperties.MaxDisplayRange;
                        this.aquaGauge1.MinValue = (float)priv_Tag.ModuleProperties.MinDisplayRange;

                        this.aquaGauge1.AlarmMaxAktiv = true;
                        this.aquaGauge1.AlarmMinAktiv = true;
                        this.aquaGauge1.AlarmGrenzenAnzeigen = true;
                        this.aquaGauge1.OptimalenBereichAnzeigen = true;
                        this.aquaGauge1.AlarmGrenzenAnzeigen = true;


                    }
                    else
                    {
                        this.aquaGauge1.FehlerAktiv = true;
                    }
                    // This is the only place the timer is started, so later ticks rely on a tag
                    // having been set here first.
                    if (tmrUpdateTimer.Enabled == false)
                    {
                        tmrUpdateTimer.Start();
                    }

                }
            }
        }



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components never holds the timer, so it is stopped first to end further Tick events
            // and then disposed explicitly.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (tmrUpdateTimer != null)
                {
                    tmrUpdateTimer.Stop();
                    tmrUpdateTimer.Dispose();
                }
            }
            // The base class disposal runs in both cases, after the control's own resources are
            // released.
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.aquaGauge1 = new AquaControls.AquaGauge();
            this.SuspendLayout();
            // 
            // aquaGauge1
            // 
            this.aquaGauge1.AlarmGrenzenAnzeigen = true;
            this.aquaGauge1.AlarmMax = 100F;
            this.aquaGauge1.AlarmMaxAktiv = false;
            this.aquaGauge1.AlarmMin = 0F;
            this.aquaGauge1.AlarmMinAktiv = false;
            this.aquaGauge1.AlphaHintergrund = ((byte)(180));
            this.aquaGauge1.AutoSize = true;
            this.aquaGauge1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.aquaGauge1.BackColor = System.Drawing.Color.Black;
            this.aquaGauge1.DialColor = System.Drawing.Color.White;
            this.aquaGauge1.DialText = null;
            this.aquaGauge1.DigitalWertAnzeigen = true;
            this.aquaGauge1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aquaGauge1.EinheitAnzeigen = true;
            this.aquaGauge1.FarbeDerSkalenTeilung = System.Drawing.Color.White;
            this.aquaGauge1.FarbeDerSkalenTexte = System.Drawing.Color.WhiteSmoke;
            this.aquaGauge1.FarbeDerZeigerAchse = System.Drawing.Color.Blue;
            this.aquaGauge1.FarbeDesZeigers = System.Drawing.Color.DarkRed;
            this.aquaGauge1.FehlerAktiv = true;
            this.aquaGauge1.FehlerSymbolEinschalten = false;
            this.aquaGauge1.Glossiness = 11.36364F;
            this.aquaGauge1.HalteSymbolEinschalten = false;
            this.aquaGauge1.KritischSymbolEinschalten = false;
            this.aquaGauge1.Location = new System.Drawing.Point(0, 0);
            this.aquaGauge1.MaxValue = 100F;
            this.aquaGauge1.MinimumSize = new System.Drawing.Size(150, 150);
            this.aquaGauge1.MinValue = 0F;
            this.aquaGauge1.Name = "aquaGauge1";
            this.aquaGauge1.OptimalenBereichAnzeigen = true;
            this.aquaGauge1.OptischeAlarmMeldung = true;
            this.aquaGauge1.Size = new System.Drawing.Size(451, 451);
            this.aquaGauge1.TabIndex = 0;
            this.aquaGauge1.Value = 0F;
            this.aquaGauge1.WarndreieckEinschalten = false;
            // 
            // TachoAnzeige
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.aquaGauge1);
            this.Name = "TachoAnzeige";
            this.Size = new System.Drawing.Size(451, 456);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
