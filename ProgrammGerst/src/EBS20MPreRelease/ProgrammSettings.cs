/*
 * Edits a cl_EBS20MSettings object in a modal dialog with two tabs: export options (column and
 * text separators, data reduction, time format with a live sample) and general switches (login
 * protection, alarm horn, CPU load, EBB output). Assigning Settings fills every control while its
 * change handlers are detached, then reattaches them. From then on each handler writes its
 * control's value straight into Settings, so there is no separate apply step. Labels and tooltips
 * are read from an XML file, keyed by the language enum name, when SystemLanguage is set after
 * XMLFile. Turning login protection on or off needs a passing PasswordCheck dialog, and a key
 * chord on the tab control reveals hidden checkboxes.
 */
using System;
using System.Windows.Forms;
using EBS20MGlobals;
using XML_Helper;

namespace EBS20MPreRelease
{
    /// <summary>
    /// Set XMLFile, then SystemLanguage, then Settings before showing the dialog. The designer
    /// already wires several handlers that dereference Settings, so editing a separator box before
    /// Settings is assigned throws a NullReferenceException.
    /// </summary>
    public class ProgrammSettings : Form
    {
        #region Public Property
        private cl_EBS20MSettings priv_old_Settings;
        /// <summary>
        /// Backing field that every change handler reads through the Settings getter and writes
        /// into.
        /// </summary>
        private cl_EBS20MSettings priv_Settings;
        public cl_EBS20MSettings Settings
        {
            get
            {
                return priv_Settings;
            }
            set
            {
                priv_Settings = value;
                priv_old_Settings = value;

                // Setting Checked or Text below raises CheckedChanged or TextChanged, so the
                // handlers are detached first; otherwise each assignment would write back into the
                // object while it is still being loaded.
                UnregisterEvents();

                tb_StringSeperator.Text = priv_Settings.CSV.TextSeperator;
                tb_RowSeperator.Text = priv_Settings.CSV.SeperatorString;
                cb_DataReduction.Checked = priv_Settings.CSV.DataReduction;
                
                cb_UseAuthentification.Checked = Settings.Security.UseAuthentification;
                cb_UseSameTableAfterRestart.Checked = Settings.Security.UseSameTableNumberAfterRestart;
                cb_StoreUserActionsInDatabase.Checked = Settings.Security.StoreUserActionsInDatabase;

                cb_UseAlarmHorn.Checked = Settings.GeneralSettings.UseAlarmHorn;
                cb_ShowProcessLoad.Checked = Settings.GeneralSettings.ShowCPULoad;
                cb_UseWindowsTimeFormat.Checked = Settings.CSV.UseWindowsTimeFormat;

                // When EnableEBBOutSupport is false the checkbox is forced unchecked and hidden.
                // Handlers are detached here, so the stored EBBOutSupport value is left untouched.
                if (Settings.GeneralSettings.EnableEBBOutSupport)
                {
                    cb_EBBOutSupport.Checked = Settings.GeneralSettings.EBBOutSupport;
                    cb_EBBOutSupport.Visible = true;
                }
                else
                {
                    cb_EBBOutSupport.Checked = false;
                    cb_EBBOutSupport.Visible = false;
                }

                // Checked mode shows the OLE Automation date, the days since 30 Dec 1899 as a
                // double; for example, noon UTC on 1 Jan 1900 prints as 2.5, with the current
                // culture's decimal separator.
                if (cb_UseWindowsTimeFormat.Checked)
                {
                    l_TimeFormatExample.Text = DateTime.UtcNow.ToOADate().ToString();
                }
                else
                {
                    // Only the exact substring ".ffff" is removed, so a format such as
                    // "HH:mm:ss.ffff" is shown as "HH:mm:ss"; other fraction patterns pass through
                    // unchanged.
                    l_TimeFormatExample.Text = DateTime.UtcNow.ToString(NeedfulThings.SystemInfo.GetDateTimeFormat.Replace(
                        ".ffff", ""));
                }

                RegisterEvents();
            }
        }
        /// <summary>
        /// Delegates compare equal by target and method, so the new EventHandler instances remove
        /// existing subscriptions. Removing one that was never attached is a no-op. This pair
        /// therefore leaves exactly one subscription per control, including those the designer
        /// already wired.
        /// </summary>
        private void UnregisterEvents()
        {
            cb_DataReduction.CheckedChanged -= new EventHandler(cb_DataReduction_CheckedChanged);
            tb_RowSeperator.TextChanged -= new EventHandler(tb_RowSeperator_TextChanged);
            tb_StringSeperator.TextChanged -= new EventHandler(tb_StringSeperator_TextChanged);
            cb_StoreUserActionsInDatabase.CheckedChanged -= new EventHandler(cb_StoreUserActionsInDatabase_CheckedChanged);
            cb_UseSameTableAfterRestart.CheckedChanged -= new EventHandler(cb_UseSameTableAfterRestart_CheckedChanged);
            cb_UseAuthentification.CheckedChanged -= new EventHandler(cb_UseAuthentification_CheckedChanged);
            cb_UseAlarmHorn.CheckedChanged -= new EventHandler(cb_UseAlarmHorn_CheckedChanged);
            cb_UseWindowsTimeFormat.CheckedChanged -= new EventHandler(cb_UseWindowsTimeFormat_CheckedChanged);
            cb_ShowProcessLoad.CheckedChanged -= new EventHandler(cb_ShowProcessLoad_CheckedChanged);
            cb_EBBOutSupport.CheckedChanged -= new EventHandler(cb_EBBOutSupport_CheckedChanged);
        }

        /// <summary>
        /// Must follow an UnregisterEvents call; two calls in a row would attach each handler
        /// twice, and every edit would then run twice.
        /// </summary>
        private void RegisterEvents()
        {
            cb_DataReduction.CheckedChanged += new EventHandler(cb_DataReduction_CheckedChanged);
            tb_RowSeperator.TextChanged += new EventHandler(tb_RowSeperator_TextChanged);
            tb_StringSeperator.TextChanged += new EventHandler(tb_StringSeperator_TextChanged);
            cb_StoreUserActionsInDatabase.CheckedChanged += new EventHandler(cb_StoreUserActionsInDatabase_CheckedChanged);
            cb_UseSameTableAfterRestart.CheckedChanged += new EventHandler(cb_UseSameTableAfterRestart_CheckedChanged);
            cb_UseAuthentification.CheckedChanged += new EventHandler(cb_UseAuthentification_CheckedChanged);
            cb_UseAlarmHorn.CheckedChanged += new EventHandler(cb_UseAlarmHorn_CheckedChanged);
            cb_UseWindowsTimeFormat.CheckedChanged += new EventHandler(cb_UseWindowsTimeFormat_CheckedChanged);
            cb_ShowProcessLoad.CheckedChanged += new EventHandler(cb_ShowProcessLoad_CheckedChanged);
            cb_EBBOutSupport.CheckedChanged += new EventHandler(cb_EBBOutSupport_CheckedChanged);
        }

        private EASYBUSCommands.Sprache ecs_Language;
        /// <summary>
        /// Setting the language immediately reloads all label and tooltip texts, which only works
        /// if XMLFile was set first.
        /// </summary>
        public EASYBUSCommands.Sprache SystemLanguage
        {
            get { return ecs_Language; }
            set
            {
                ecs_Language = value;
                NameStaticLabels ();
            }
        }
        private string XMLPathAndFileName;
        /// <summary>
        /// Write-only path to the label XML file; while it is null, NameStaticLabels does nothing.
        /// </summary>
        public string XMLFile
        {
            set { XMLPathAndFileName = value; }
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private TabControl tc_Settings;
        private TabPage tp_SecuritySettings;
        private TabPage tp_ExportSettings;
        private TableLayoutPanel tlp_ExportSettings;
        private Label ls_RowSeperator;
        private Label ls_StringSeperator;
        private CheckBox cb_DataReduction;
        private TextBox tb_RowSeperator;
        private TextBox tb_StringSeperator;
        private TableLayoutPanel tlp_Settings;
        private Button b_OK;
        private TableLayoutPanel tlp_SecuritySettings;
        private CheckBox cb_UseAuthentification;
        private CheckBox cb_UseSameTableAfterRestart;
        private CheckBox cb_StoreUserActionsInDatabase;
        private CheckBox cb_UseAlarmHorn;
        private CheckBox cb_UseWindowsTimeFormat;
        private Label l_TimeFormatExample;
        private CheckBox cb_ShowProcessLoad;
        private CheckBox cb_EBBOutSupport;

        private ToolTip priv_SystemHinweis;

        private void InitializeComponents()
        {

        }
        /// <summary>
        /// Each control text comes from one lookup keyed by an element name plus
        /// SystemLanguage.ToString(), so the enum member names must match the language entries in
        /// the XML file. The whole method is skipped when no file path has been set.
        /// </summary>
        private void NameStaticLabels()
        {
            if (XMLPathAndFileName != null)
            {
                string Label;
                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "UseSameTableAfterProgrammRestart", SystemLanguage.ToString(), out Label);
                cb_UseSameTableAfterRestart.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "StoreUserActionsInDataBase", SystemLanguage.ToString(), out Label);
                cb_StoreUserActionsInDatabase.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "UseAuthentification", SystemLanguage.ToString(), out Label);
                cb_UseAuthentification.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "DataReduction", SystemLanguage.ToString(), out Label);
                cb_DataReduction.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ColumnSeperator", SystemLanguage.ToString(), out Label);
                // The column-separator label takes its text from the "ColumnSeperator" key,
                // although the control is named for rows.
                ls_RowSeperator.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "StringSeperator", SystemLanguage.ToString(), out Label);
                ls_StringSeperator.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "UseAlarmHorn", SystemLanguage.ToString(), out Label);
                cb_UseAlarmHorn.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "WindowsTimeFormat", SystemLanguage.ToString(), out Label);
                cb_UseWindowsTimeFormat.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ShowProcessLoad", SystemLanguage.ToString(), out Label);
                cb_ShowProcessLoad.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "EnableEBBOutSupport", SystemLanguage.ToString(), out Label);
                cb_EBBOutSupport.Text = Label;

                // The tooltip appears after 1000 ms of hovering and stays for 5000 ms, with 500 ms
                // between neighbouring controls. ShowAlways shows it even when the dialog is not
                // the active window.
                if (priv_SystemHinweis != null)
                {
                    priv_SystemHinweis.Dispose();
                }
                ToolTip SystemHinweis = new ToolTip()
                {
                    AutoPopDelay = 5000,
                    InitialDelay = 1000,
                    ReshowDelay = 500,
                    ShowAlways = true
                };
                priv_SystemHinweis = SystemHinweis;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ToolTipUseSameTableAfterProgrammRestart", SystemLanguage.ToString(), out Label);
                SystemHinweis.SetToolTip(cb_UseSameTableAfterRestart, Label);

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ToolTipStoreUserActionsInDataBase", SystemLanguage.ToString(), out Label);
                SystemHinweis.SetToolTip(cb_StoreUserActionsInDatabase, Label);

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ToolTipUseAuthentification", SystemLanguage.ToString(), out Label);
                SystemHinweis.SetToolTip(cb_UseAuthentification, Label);

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ToolTipDataReduction", SystemLanguage.ToString(), out Label);
                SystemHinweis.SetToolTip(cb_DataReduction, Label);

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ToolTipRowSeperator", SystemLanguage.ToString(), out Label);
                // The same tooltip text is attached to both the textbox and its label, so hovering
                // either one explains the separator.
                SystemHinweis.SetToolTip(tb_RowSeperator, Label);
                SystemHinweis.SetToolTip(ls_RowSeperator, Label);

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ToolTipStringSeperator", SystemLanguage.ToString(), out Label);
                SystemHinweis.SetToolTip(tb_StringSeperator, Label);
                SystemHinweis.SetToolTip(ls_StringSeperator, Label);

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ToolTipUseAlarmHorn", SystemLanguage.ToString(), out Label);
                SystemHinweis.SetToolTip(cb_UseAlarmHorn, Label);

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ShowProcessLoadToolTip", SystemLanguage.ToString(), out Label);
                SystemHinweis.SetToolTip(cb_ShowProcessLoad, Label);

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "EnableEBBOutSupportToolTip", SystemLanguage.ToString(), out Label);
                SystemHinweis.SetToolTip(cb_EBBOutSupport, Label);

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "FileExport", SystemLanguage.ToString(), out Label);
                tp_ExportSettings.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "SecuritySettings", SystemLanguage.ToString(), out Label);
                tp_SecuritySettings.Text = Label;

                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ProgrammSettings", SystemLanguage.ToString(), out Label);
                this.Text = Label;
            }

        }

        /// <summary>
        /// Five-slot buffer for recent key strings, filled by AddNewPressedKeyString.
        /// </summary>
        private String[] priv_str_ArrayPressedKeys = new string[5];

        /// <summary>
        /// NameStaticLabels has no effect here because XMLFile cannot have been set yet; the
        /// SystemLanguage setter repeats it later.
        /// </summary>
        public ProgrammSettings()
        {
            InitializeComponent();
            InitializeComponents();
            NameStaticLabels();

            // After InitializeComponent the checkbox is unchecked, so the formatted branch always
            // runs here, and the sample keeps any ".ffff" part until the Settings setter replaces
            // it.
            if (cb_UseWindowsTimeFormat.Checked)
            {
                l_TimeFormatExample.Text = DateTime.UtcNow.ToOADate().ToString();
            }
            else
            {
                l_TimeFormatExample.Text = DateTime.UtcNow.ToString(NeedfulThings.SystemInfo.GetDateTimeFormat);
            }
        }

        private void tb_RowSeperator_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke is stored, including an empty box. The designer default is ",".
            Settings.CSV.SeperatorString = tb_RowSeperator.Text;
        }

        private void tb_StringSeperator_TextChanged(object sender, EventArgs e)
        {
            // Designer default is a double quote; the value is stored as typed, even when empty or
            // longer than one character.
            Settings.CSV.TextSeperator = tb_StringSeperator.Text;
        }

        private void cb_DataReduction_CheckedChanged(object sender, EventArgs e)
        {
            Settings.CSV.DataReduction = cb_DataReduction.Checked;
        }

        private void cb_UseAlarmHorn_CheckedChanged(object sender, EventArgs e)
        {
            Settings.GeneralSettings.UseAlarmHorn = cb_UseAlarmHorn.Checked;
        }

        private void cb_ShowProcessLoad_CheckedChanged(object sender, EventArgs e)
        {
            Settings.GeneralSettings.ShowCPULoad = cb_ShowProcessLoad.Checked;
        }

        private void b_OK_Click(object sender, EventArgs e)
        {
            // Edits are already written into Settings as they happen, so OK only sets the result,
            // which closes a dialog shown with ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private DialogResult ShowPasswordCheck()
        {
            using (PasswordCheck passwordCheck = new PasswordCheck(SystemLanguage, XMLPathAndFileName))
            {
                return passwordCheck.ShowDialog();
            }
        }

        /// <summary>
        /// Handlers are detached so that resetting Checked after a failed password check does not
        /// re-enter this method. A change in either direction needs PasswordCheck to return OK. For
        /// example, if the stored value is true and the user unchecks the box and then cancels the
        /// prompt, the box is set back to true and the stored value stays true.
        /// </summary>
        private void cb_UseAuthentification_CheckedChanged(object sender, EventArgs e)
        {
            UnregisterEvents();

            bool Authenticated = true;

            // Branch taken when the user tries to switch off protection that is currently enabled.
            if (Settings.Security.UseAuthentification && !cb_UseAuthentification.Checked)
            {
                if (ShowPasswordCheck() != DialogResult.OK)
                {
                    Authenticated = false;

                    cb_UseAuthentification.Checked = true;

                    Settings.Security.UseAuthentification = true;
                }
            }
            else if (!Settings.Security.UseAuthentification && cb_UseAuthentification.Checked)
            {
                if (ShowPasswordCheck() != DialogResult.OK)
                {
                    Authenticated = false;

                    cb_UseAuthentification.Checked = false;

                    Settings.Security.UseAuthentification = false;
                }
            }

            // Also reached without a prompt when the checkbox already matches the stored value, in
            // which case this writes the same value again.
            if (Authenticated)
            {
                Settings.Security.UseAuthentification = cb_UseAuthentification.Checked;
            }

            RegisterEvents();
        }

        private void cb_UseSameTableAfterRestart_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Security.UseSameTableNumberAfterRestart = cb_UseSameTableAfterRestart.Checked;
        }

        private void cb_StoreUserActionsInDatabase_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Security.StoreUserActionsInDatabase = cb_StoreUserActionsInDatabase.Checked;
        }

        private void cb_UseWindowsTimeFormat_CheckedChanged(object sender, EventArgs e)
        {
            Settings.CSV.UseWindowsTimeFormat = cb_UseWindowsTimeFormat.Checked;

            // Same sample rule as in the Settings setter, except that ".ffff" is not removed here,
            // so toggling back shows the full format including fractions.
            if (cb_UseWindowsTimeFormat.Checked)
            {
                l_TimeFormatExample.Text = DateTime.UtcNow.ToOADate().ToString();
            }
            else
            {
                l_TimeFormatExample.Text = DateTime.UtcNow.ToString(NeedfulThings.SystemInfo.GetDateTimeFormat);
            }
        }

        /// <summary>
        /// While EBB output is not enabled, any change is undone in the settings and the checkbox
        /// is hidden again. After the Shift+A style chord sets EnableEBBOutSupport, the checkbox
        /// value is stored instead.
        /// </summary>
        private void cb_EBBOutSupport_CheckedChanged(object sender, EventArgs e)
        {
            if (Settings.GeneralSettings.EnableEBBOutSupport)
            {
                Settings.GeneralSettings.EBBOutSupport = cb_EBBOutSupport.Checked;
            }
            else
            {
                Settings.GeneralSettings.EBBOutSupport = false;
                cb_EBBOutSupport.Visible = false;
            }
        }

        /// <summary>
        /// The index advances after each write; when it reaches 5 the index returns to 0 and a new
        /// empty array replaces the old one. So after the fifth key all earlier entries are gone:
        /// keys one to four fill slots 0–3, the fifth goes into slot 4, and then the buffer clears.
        /// </summary>
        private void AddNewPressedKeyString(String param_str_PressedKey)
        {
            priv_str_ArrayPressedKeys[priv_i32_PressedKeyIndex] = param_str_PressedKey;
            priv_i32_PressedKeyIndex++;

            if (priv_i32_PressedKeyIndex >= priv_str_ArrayPressedKeys.Length)
            {
                priv_i32_PressedKeyIndex = 0;
                priv_str_ArrayPressedKeys = new String[5];
            }
        }

        private int priv_i32_PressedKeyIndex = 0;
        /// <summary>
        /// Runs only while the tab control has keyboard focus.
        /// </summary>
        private void tc_Settings_KeyDown(object sender, KeyEventArgs e)
        {
            // True exactly when an odd number of modifiers is held. Shift alone gives true ==
            // true; Ctrl alone or Alt alone gives false == false; all three give true == true. No
            // modifiers, Ctrl+Alt, Shift+Ctrl or Shift+Alt fail, so a plain A does nothing.
            if (e.Shift == (e.Alt == e.Control))
            {
                switch (e.KeyCode)
                {
                    case Keys.A:
                        {
                            // Every checkbox listed becomes visible; cb_StoreUserActionsInDatabase
                            // is not among them and keeps its current visibility.
                            cb_DataReduction.Visible = true;
                            cb_EBBOutSupport.Visible = true;
                            cb_ShowProcessLoad.Visible = true;
                            cb_UseAlarmHorn.Visible = true;
                            cb_UseAuthentification.Visible = true;
                            cb_UseSameTableAfterRestart.Visible = true;
                            cb_UseWindowsTimeFormat.Visible = true;

                            // Without this flag, cb_EBBOutSupport_CheckedChanged would hide the
                            // newly shown checkbox again on its first change.
                            Settings.GeneralSettings.EnableEBBOutSupport = true;
                            
                          break;
                        }
                }
            }
        }

        /// <summary>
        /// components is only disposed when disposing from code; the finalizer path leaves managed
        /// objects alone and defers to the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (priv_SystemHinweis != null))
            {
                priv_SystemHinweis.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two tabs inside a two-row layout with OK in the bottom-right cell.
        /// cb_EBBOutSupport, cb_UseSameTableAfterRestart and cb_StoreUserActionsInDatabase start
        /// hidden. CheckedChanged is wired here for only some controls; the alarm horn, CPU load
        /// and EBB handlers are first attached by RegisterEvents.
        /// </summary>
        private void InitializeComponent()
        {
            this.tc_Settings = new System.Windows.Forms.TabControl();
            this.tp_SecuritySettings = new System.Windows.Forms.TabPage();
            this.tlp_SecuritySettings = new System.Windows.Forms.TableLayoutPanel();
            this.cb_EBBOutSupport = new System.Windows.Forms.CheckBox();
            this.cb_UseAuthentification = new System.Windows.Forms.CheckBox();
            this.cb_UseSameTableAfterRestart = new System.Windows.Forms.CheckBox();
            this.cb_StoreUserActionsInDatabase = new System.Windows.Forms.CheckBox();
            this.cb_UseAlarmHorn = new System.Windows.Forms.CheckBox();
            this.cb_ShowProcessLoad = new System.Windows.Forms.CheckBox();
            this.tp_ExportSettings = new System.Windows.Forms.TabPage();
            this.tlp_ExportSettings = new System.Windows.Forms.TableLayoutPanel();
            this.ls_RowSeperator = new System.Windows.Forms.Label();
            this.ls_StringSeperator = new System.Windows.Forms.Label();
            this.cb_DataReduction = new System.Windows.Forms.CheckBox();
            this.tb_RowSeperator = new System.Windows.Forms.TextBox();
            this.tb_StringSeperator = new System.Windows.Forms.TextBox();
            this.cb_UseWindowsTimeFormat = new System.Windows.Forms.CheckBox();
            this.l_TimeFormatExample = new System.Windows.Forms.Label();
            this.tlp_Settings = new System.Windows.Forms.TableLayoutPanel();
            this.b_OK = new System.Windows.Forms.Button();
            this.tc_Settings.SuspendLayout();
            this.tp_SecuritySettings.SuspendLayout();
            this.tlp_SecuritySettings.SuspendLayout();
            this.tp_ExportSettings.SuspendLayout();
            this.tlp_ExportSettings.SuspendLayout();
            this.tlp_Settings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tc_Settings
            // 
            this.tlp_Settings.SetColumnSpan(this.tc_Settings, 2);
            this.tc_Settings.Controls.Add(this.tp_SecuritySettings);
            this.tc_Settings.Controls.Add(this.tp_ExportSettings);
            this.tc_Settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tc_Settings.Location = new System.Drawing.Point(3, 3);
            this.tc_Settings.Name = "tc_Settings";
            this.tc_Settings.SelectedIndex = 0;
            this.tc_Settings.Size = new System.Drawing.Size(250, 217);
            this.tc_Settings.TabIndex = 0;
            this.tc_Settings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tc_Settings_KeyDown);
            // 
            // tp_SecuritySettings
            // 
            this.tp_SecuritySettings.Controls.Add(this.tlp_SecuritySettings);
            this.tp_SecuritySettings.Location = new System.Drawing.Point(4, 22);
            this.tp_SecuritySettings.Name = "tp_SecuritySettings";
            this.tp_SecuritySettings.Padding = new System.Windows.Forms.Padding(3);
            this.tp_SecuritySettings.Size = new System.Drawing.Size(242, 191);
            this.tp_SecuritySettings.TabIndex = 0;
            this.tp_SecuritySettings.Text = "tp_SecuritySettings";
            this.tp_SecuritySettings.UseVisualStyleBackColor = true;
            // 
            // tlp_SecuritySettings
            // 
            this.tlp_SecuritySettings.ColumnCount = 2;
            this.tlp_SecuritySettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_SecuritySettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_SecuritySettings.Controls.Add(this.cb_EBBOutSupport, 0, 2);
            this.tlp_SecuritySettings.Controls.Add(this.cb_UseAuthentification, 0, 0);
            this.tlp_SecuritySettings.Controls.Add(this.cb_UseSameTableAfterRestart, 0, 3);
            this.tlp_SecuritySettings.Controls.Add(this.cb_StoreUserActionsInDatabase, 0, 4);
            this.tlp_SecuritySettings.Controls.Add(this.cb_UseAlarmHorn, 0, 1);
            this.tlp_SecuritySettings.Controls.Add(this.cb_ShowProcessLoad, 0, 5);
            this.tlp_SecuritySettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_SecuritySettings.Location = new System.Drawing.Point(3, 3);
            this.tlp_SecuritySettings.Name = "tlp_SecuritySettings";
            this.tlp_SecuritySettings.RowCount = 10;
            this.tlp_SecuritySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_SecuritySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_SecuritySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_SecuritySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_SecuritySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_SecuritySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_SecuritySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_SecuritySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_SecuritySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_SecuritySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_SecuritySettings.Size = new System.Drawing.Size(236, 185);
            this.tlp_SecuritySettings.TabIndex = 0;
            // 
            // cb_EBBOutSupport
            // 
            this.cb_EBBOutSupport.AutoSize = true;
            this.tlp_SecuritySettings.SetColumnSpan(this.cb_EBBOutSupport, 2);
            this.cb_EBBOutSupport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_EBBOutSupport.Location = new System.Drawing.Point(3, 53);
            this.cb_EBBOutSupport.Name = "cb_EBBOutSupport";
            this.cb_EBBOutSupport.Size = new System.Drawing.Size(230, 19);
            this.cb_EBBOutSupport.TabIndex = 5;
            this.cb_EBBOutSupport.Text = "cb_EBBOutSupport";
            this.cb_EBBOutSupport.UseVisualStyleBackColor = true;
            this.cb_EBBOutSupport.Visible = false;
            // 
            // cb_UseAuthentification
            // 
            this.cb_UseAuthentification.AutoSize = true;
            this.tlp_SecuritySettings.SetColumnSpan(this.cb_UseAuthentification, 2);
            this.cb_UseAuthentification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_UseAuthentification.Location = new System.Drawing.Point(3, 3);
            this.cb_UseAuthentification.Name = "cb_UseAuthentification";
            this.cb_UseAuthentification.Size = new System.Drawing.Size(230, 19);
            this.cb_UseAuthentification.TabIndex = 0;
            this.cb_UseAuthentification.Text = "cb_UseAuthentification";
            this.cb_UseAuthentification.UseVisualStyleBackColor = true;
            this.cb_UseAuthentification.CheckedChanged += new System.EventHandler(this.cb_UseAuthentification_CheckedChanged);
            // 
            // cb_UseSameTableAfterRestart
            // 
            this.cb_UseSameTableAfterRestart.AutoSize = true;
            this.tlp_SecuritySettings.SetColumnSpan(this.cb_UseSameTableAfterRestart, 2);
            this.cb_UseSameTableAfterRestart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_UseSameTableAfterRestart.Location = new System.Drawing.Point(3, 78);
            this.cb_UseSameTableAfterRestart.Name = "cb_UseSameTableAfterRestart";
            this.cb_UseSameTableAfterRestart.Size = new System.Drawing.Size(230, 19);
            this.cb_UseSameTableAfterRestart.TabIndex = 1;
            this.cb_UseSameTableAfterRestart.Text = "cb_UseSameTableAfterRestart";
            this.cb_UseSameTableAfterRestart.UseVisualStyleBackColor = true;
            this.cb_UseSameTableAfterRestart.Visible = false;
            this.cb_UseSameTableAfterRestart.CheckedChanged += new System.EventHandler(this.cb_UseSameTableAfterRestart_CheckedChanged);
            // 
            // cb_StoreUserActionsInDatabase
            // 
            this.cb_StoreUserActionsInDatabase.AutoSize = true;
            this.tlp_SecuritySettings.SetColumnSpan(this.cb_StoreUserActionsInDatabase, 2);
            this.cb_StoreUserActionsInDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_StoreUserActionsInDatabase.Location = new System.Drawing.Point(3, 103);
            this.cb_StoreUserActionsInDatabase.Name = "cb_StoreUserActionsInDatabase";
            this.cb_StoreUserActionsInDatabase.Size = new System.Drawing.Size(230, 19);
            this.cb_StoreUserActionsInDatabase.TabIndex = 2;
            this.cb_StoreUserActionsInDatabase.Text = "cb_StoreUserActionsInDatabase";
            this.cb_StoreUserActionsInDatabase.UseVisualStyleBackColor = true;
            this.cb_StoreUserActionsInDatabase.Visible = false;
            this.cb_StoreUserActionsInDatabase.CheckedChanged += new System.EventHandler(this.cb_StoreUserActionsInDatabase_CheckedChanged);
            // 
            // cb_UseAlarmHorn
            // 
            this.cb_UseAlarmHorn.AutoSize = true;
            this.tlp_SecuritySettings.SetColumnSpan(this.cb_UseAlarmHorn, 2);
            this.cb_UseAlarmHorn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_UseAlarmHorn.Location = new System.Drawing.Point(3, 28);
            this.cb_UseAlarmHorn.Name = "cb_UseAlarmHorn";
            this.cb_UseAlarmHorn.Size = new System.Drawing.Size(230, 19);
            this.cb_UseAlarmHorn.TabIndex = 3;
            this.cb_UseAlarmHorn.Text = "cb_UseAlarmHorn";
            this.cb_UseAlarmHorn.UseVisualStyleBackColor = true;
            // 
            // cb_ShowProcessLoad
            // 
            this.cb_ShowProcessLoad.AutoSize = true;
            this.tlp_SecuritySettings.SetColumnSpan(this.cb_ShowProcessLoad, 2);
            this.cb_ShowProcessLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_ShowProcessLoad.Location = new System.Drawing.Point(3, 128);
            this.cb_ShowProcessLoad.Name = "cb_ShowProcessLoad";
            this.cb_ShowProcessLoad.Size = new System.Drawing.Size(230, 19);
            this.cb_ShowProcessLoad.TabIndex = 4;
            this.cb_ShowProcessLoad.Text = "cb_ShowProcessLoad";
            this.cb_ShowProcessLoad.UseVisualStyleBackColor = true;
            // 
            // tp_ExportSettings
            // 
            this.tp_ExportSettings.Controls.Add(this.tlp_ExportSettings);
            this.tp_ExportSettings.Location = new System.Drawing.Point(4, 22);
            this.tp_ExportSettings.Name = "tp_ExportSettings";
            this.tp_ExportSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tp_ExportSettings.Size = new System.Drawing.Size(242, 191);
            this.tp_ExportSettings.TabIndex = 1;
            this.tp_ExportSettings.Text = "tp_ExportSettings";
            this.tp_ExportSettings.UseVisualStyleBackColor = true;
            // 
            // tlp_ExportSettings
            // 
            this.tlp_ExportSettings.ColumnCount = 2;
            this.tlp_ExportSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 79.23729F));
            this.tlp_ExportSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.76271F));
            this.tlp_ExportSettings.Controls.Add(this.ls_RowSeperator, 0, 0);
            this.tlp_ExportSettings.Controls.Add(this.ls_StringSeperator, 0, 1);
            this.tlp_ExportSettings.Controls.Add(this.cb_DataReduction, 0, 2);
            this.tlp_ExportSettings.Controls.Add(this.tb_RowSeperator, 1, 0);
            this.tlp_ExportSettings.Controls.Add(this.tb_StringSeperator, 1, 1);
            this.tlp_ExportSettings.Controls.Add(this.cb_UseWindowsTimeFormat, 0, 3);
            this.tlp_ExportSettings.Controls.Add(this.l_TimeFormatExample, 0, 4);
            this.tlp_ExportSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_ExportSettings.Location = new System.Drawing.Point(3, 3);
            this.tlp_ExportSettings.Name = "tlp_ExportSettings";
            this.tlp_ExportSettings.RowCount = 10;
            this.tlp_ExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_ExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_ExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_ExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_ExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_ExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_ExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_ExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_ExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_ExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_ExportSettings.Size = new System.Drawing.Size(236, 185);
            this.tlp_ExportSettings.TabIndex = 1;
            // 
            // ls_RowSeperator
            // 
            this.ls_RowSeperator.AutoSize = true;
            this.ls_RowSeperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_RowSeperator.Location = new System.Drawing.Point(3, 0);
            this.ls_RowSeperator.Name = "ls_RowSeperator";
            this.ls_RowSeperator.Size = new System.Drawing.Size(181, 25);
            this.ls_RowSeperator.TabIndex = 0;
            this.ls_RowSeperator.Text = "ls_RowSeperator";
            this.ls_RowSeperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_StringSeperator
            // 
            this.ls_StringSeperator.AutoSize = true;
            this.ls_StringSeperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_StringSeperator.Location = new System.Drawing.Point(3, 25);
            this.ls_StringSeperator.Name = "ls_StringSeperator";
            this.ls_StringSeperator.Size = new System.Drawing.Size(181, 25);
            this.ls_StringSeperator.TabIndex = 1;
            this.ls_StringSeperator.Text = "ls_StringSeperator";
            this.ls_StringSeperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cb_DataReduction
            // 
            this.cb_DataReduction.AutoSize = true;
            this.tlp_ExportSettings.SetColumnSpan(this.cb_DataReduction, 2);
            this.cb_DataReduction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_DataReduction.Location = new System.Drawing.Point(3, 53);
            this.cb_DataReduction.Name = "cb_DataReduction";
            this.cb_DataReduction.Size = new System.Drawing.Size(230, 19);
            this.cb_DataReduction.TabIndex = 3;
            this.cb_DataReduction.Text = "cb_DataReduction";
            this.cb_DataReduction.UseVisualStyleBackColor = true;
            this.cb_DataReduction.CheckedChanged += new System.EventHandler(this.cb_DataReduction_CheckedChanged);
            // 
            // tb_RowSeperator
            // 
            this.tb_RowSeperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_RowSeperator.Location = new System.Drawing.Point(190, 3);
            this.tb_RowSeperator.Name = "tb_RowSeperator";
            this.tb_RowSeperator.Size = new System.Drawing.Size(43, 20);
            this.tb_RowSeperator.TabIndex = 4;
            this.tb_RowSeperator.Text = ",";
            this.tb_RowSeperator.TextChanged += new System.EventHandler(this.tb_RowSeperator_TextChanged);
            // 
            // tb_StringSeperator
            // 
            this.tb_StringSeperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_StringSeperator.Location = new System.Drawing.Point(190, 28);
            this.tb_StringSeperator.Name = "tb_StringSeperator";
            this.tb_StringSeperator.Size = new System.Drawing.Size(43, 20);
            this.tb_StringSeperator.TabIndex = 5;
            this.tb_StringSeperator.Text = "\"";
            this.tb_StringSeperator.TextChanged += new System.EventHandler(this.tb_StringSeperator_TextChanged);
            // 
            // cb_UseWindowsTimeFormat
            // 
            this.cb_UseWindowsTimeFormat.AutoSize = true;
            this.tlp_ExportSettings.SetColumnSpan(this.cb_UseWindowsTimeFormat, 2);
            this.cb_UseWindowsTimeFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_UseWindowsTimeFormat.Location = new System.Drawing.Point(3, 78);
            this.cb_UseWindowsTimeFormat.Name = "cb_UseWindowsTimeFormat";
            this.cb_UseWindowsTimeFormat.Size = new System.Drawing.Size(230, 19);
            this.cb_UseWindowsTimeFormat.TabIndex = 6;
            this.cb_UseWindowsTimeFormat.Text = "cb_UseWindowsTimeFormat";
            this.cb_UseWindowsTimeFormat.UseVisualStyleBackColor = true;
            this.cb_UseWindowsTimeFormat.CheckedChanged += new System.EventHandler(this.cb_UseWindowsTimeFormat_CheckedChanged);
            // 
            // l_TimeFormatExample
            // 
            this.l_TimeFormatExample.AutoSize = true;
            this.l_TimeFormatExample.Location = new System.Drawing.Point(3, 100);
            this.l_TimeFormatExample.Name = "l_TimeFormatExample";
            this.l_TimeFormatExample.Size = new System.Drawing.Size(110, 13);
            this.l_TimeFormatExample.TabIndex = 7;
            this.l_TimeFormatExample.Text = "l_TimeFormatExample";
            // 
            // tlp_Settings
            // 
            this.tlp_Settings.ColumnCount = 2;
            this.tlp_Settings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_Settings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_Settings.Controls.Add(this.b_OK, 1, 1);
            this.tlp_Settings.Controls.Add(this.tc_Settings, 0, 0);
            this.tlp_Settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_Settings.Location = new System.Drawing.Point(0, 0);
            this.tlp_Settings.Name = "tlp_Settings";
            this.tlp_Settings.RowCount = 2;
            this.tlp_Settings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_Settings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlp_Settings.Size = new System.Drawing.Size(256, 251);
            this.tlp_Settings.TabIndex = 1;
            // 
            // b_OK
            // 
            this.b_OK.Dock = System.Windows.Forms.DockStyle.Right;
            this.b_OK.Location = new System.Drawing.Point(178, 226);
            this.b_OK.Name = "b_OK";
            this.b_OK.Size = new System.Drawing.Size(75, 22);
            this.b_OK.TabIndex = 1;
            this.b_OK.Text = "OK";
            this.b_OK.UseVisualStyleBackColor = true;
            this.b_OK.Click += new System.EventHandler(this.b_OK_Click);
            // 
            // ProgrammSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 251);
            this.Controls.Add(this.tlp_Settings);
            this.Name = "ProgrammSettings";
            this.Text = "ProgrammSettings";
            this.tc_Settings.ResumeLayout(false);
            this.tp_SecuritySettings.ResumeLayout(false);
            this.tlp_SecuritySettings.ResumeLayout(false);
            this.tlp_SecuritySettings.PerformLayout();
            this.tp_ExportSettings.ResumeLayout(false);
            this.tlp_ExportSettings.ResumeLayout(false);
            this.tlp_ExportSettings.PerformLayout();
            this.tlp_Settings.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
