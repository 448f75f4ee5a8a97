/*
 * Shows and collects a chart's visible range: lower and upper limits for one or two value axes in
 * text boxes, and a start and end time in two date pickers. Callers fill the value and time
 * properties and YAxisText, then read them back after OK. Setters round numbers to four places and
 * turn times to local; getters parse the text back to double and return times in UTC. Setting
 * SystemLanguage or a valid XMLPathAndFileName reloads every caption through NameStaticLabels. The
 * restore button raises evh_DisableUserAxisScale and clears AutoRange.
 */
using System;
using System.IO;
using System.Windows.Forms;

using EASYBUSCommands;
using ErrorLogging;
using NeedfulThings;
using XML_Helper;


namespace ModulAnsicht
{
    public partial class SkalierungsAuswahl : Form
    {
        private Sprache _SystemLanguage;
        public Sprache SystemLanguage
        {
            get { return _SystemLanguage; }
            set
            {
                _SystemLanguage = value;
                NameStaticLabels();
            }
        }

        /// <summary>
        /// True from the constructor and set false only by the restore button, so once pressed it
        /// stays false for this instance.
        /// </summary>
        private bool priv_b_AutoRange;
        public bool AutoRange
        {
            get { return priv_b_AutoRange; }
        }

        // path und file to xml
        private string _XMLPathAndFileName;
        public string XMLPathAndFileName
        {
            get
            {
                // The default path is built lazily and is not checked for existence.
                if (_XMLPathAndFileName == null)
                {
                    _XMLPathAndFileName = SystemInfo.CurrentDirectory + @"\XML\HauptMenü.XML";
                }

                return _XMLPathAndFileName;
            }
            set
            {
                // A path that does not exist is ignored, so the previous path and captions stay.
                if (File.Exists(value))
                {
                    _XMLPathAndFileName = value;
                    NameStaticLabels();
                }
            }
        }

        #region Initialisierung
        public SkalierungsAuswahl()
        {
            InitializeComponent();

            // Removing ".ffff" drops fractional seconds from the shown time; a format without that
            // substring is used unchanged.
            this.dTP_MaxDate.CustomFormat = SystemInfo.GetDateTimeFormat.Replace(".ffff", "");
            this.dTP_MinDate.CustomFormat = SystemInfo.GetDateTimeFormat.Replace(".ffff", "");

            priv_b_AutoRange = true;
        }

        /// <summary>
        /// Every lookup reuses the same text variable, and the language's ToString() value is the
        /// language key, so the XML entries must be named after it.
        /// </summary>
        private void NameStaticLabels()
        {
            string text;

            // get caption for "Skalierung..."
            XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "tsmi_DropDownMenu_Scale", SystemLanguage.ToString(), out text);
            this.Text = text;

            // get caption for y-axis groupbox
            XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "YAxis", SystemLanguage.ToString(), out text);
            gb_Y_Achsen.Text = text;

            // get caption for x-axis groupbox
            XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "TimeAxis", SystemLanguage.ToString(), out text);
            gb_Zeit_Achse.Text = text;

            // get button text for "take measured range"/Wiederherstellen
            XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "Wiederherstellen", SystemLanguage.ToString(), out text);
            b_Wiederherstellen.Text = text;

            // get text for "von" in both y-axis rows
            XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "von", SystemLanguage.ToString(), out text);
            ls_Von1.Text = text;
            ls_Von2.Text = text;
        }
        #endregion Initialisierung

        #region properties etc.
        /// <summary>
        /// Exactly one name hides the whole second row; any other length shows it and uses the
        /// first two entries, so at least one entry is needed.
        /// </summary>
        public string[] YAxisText
        {
            set
            {
                if(value.Length == 1)
                {
                    this.ls_PunktPunktPunkt2.Visible = false;
                    this.ls_Von2.Visible = false;
                    this.ls_Y2_Axis_Text.Visible = false;
                    this.ls_Y2_Axis_Unit.Visible = false;
                    this.tb_Y2_MinValue.Visible = false;
                    this.tb_Y2_MaxValue.Visible = false;

                    this.ls_Y_Axis_Text.Text = value[0];
                }
                else
                {
                    this.ls_PunktPunktPunkt2.Visible = true;
                    this.ls_Von2.Visible = true;
                    this.ls_Y2_Axis_Text.Visible = true;
                    this.ls_Y2_Axis_Unit.Visible = true;
                    this.tb_Y2_MinValue.Visible = true;
                    this.tb_Y2_MaxValue.Visible = true;

                    this.ls_Y_Axis_Text.Text = value[0];
                    this.ls_Y2_Axis_Text.Text = value[1];
                }
            }
        }

        #region properties related to real data
        public double MinYValue
        {
            get
            {
                if (this.tb_Y_MinValue != null)
                {
                    return Convert.ToDouble(this.tb_Y_MinValue.Text);
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // Rounds to four decimals before display, e.g. 12.345678 shows as 12.3457.
                this.tb_Y_MinValue.Text = Math.Round(value, 4).ToString();
            }
        }
        public double MaxYValue
        {
            get
            {
                if (this.tb_Y_MaxValue != null)
                {
                    return Convert.ToDouble(this.tb_Y_MaxValue.Text);
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.tb_Y_MaxValue.Text = Math.Round(value, 4).ToString();
            }
        }
        public double MinY2Value
        {
            get
            {
                if (this.tb_Y2_MinValue != null)
                {
                    return Convert.ToDouble(this.tb_Y2_MinValue.Text);
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.tb_Y2_MinValue.Text = Math.Round(value, 4).ToString();
            }
        }
        public double MaxY2Value
        {
            get
            {
                if (this.tb_Y2_MaxValue != null)
                {
                    return Convert.ToDouble(this.tb_Y2_MaxValue.Text);
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.tb_Y2_MaxValue.Text = Math.Round(value, 4).ToString();
            }
        }

        /// <summary>
        /// The picker holds local time and callers see UTC; a value that falls outside the picker's
        /// MinDate or MaxDate throws when set.
        /// </summary>
        public DateTime MinTimeValue
        {
            get
            {
                return dTP_MinDate.Value.ToUniversalTime();
            }
            set
            {
                dTP_MinDate.Value = value.ToLocalTime();
            }
        }
        /// <summary>
        /// Because each picker's bound follows the other, set MaxTimeValue first when moving the
        /// range later and MinTimeValue first when moving it earlier, or the second assignment can
        /// fall outside the bound.
        /// </summary>
        public DateTime MaxTimeValue
        {
            get
            {
                return dTP_MaxDate.Value.ToUniversalTime();
            }
            set
            {
                dTP_MaxDate.Value = value.ToLocalTime();
            }
        }
        #endregion properties ralated to real data
        #endregion properties etc.



        private void dTP_MaxDate_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the start from passing the end; the two handlers together hold start <= end.
            this.dTP_MinDate.MaxDate = this.dTP_MaxDate.Value;
        }

        private void dTP_MinDate_ValueChanged(object sender, EventArgs e)
        {
            this.dTP_MaxDate.MinDate = this.dTP_MinDate.Value;
        }

        private void b_OK_Click(object sender, EventArgs e)
        {
            // b_OK is the AcceptButton, so Enter also reaches this handler.
            if (!IsValidNumber(this.tb_Y_MinValue) || !IsValidNumber(this.tb_Y_MaxValue)
                || !IsValidNumber(this.tb_Y2_MinValue) || !IsValidNumber(this.tb_Y2_MaxValue))
            {
                // keep the dialog open and point at the box that does not hold a number
                this.DialogResult = DialogResult.None;
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private bool IsValidNumber(TextBox tb)
        {
            double d;
            if (!tb.Visible || double.TryParse(tb.Text, out d))
            {
                return true;
            }
            tb.Focus();
            tb.SelectAll();
            return false;
        }

        // when user editted fields he wants to keep them, even if they are not related to the data anymore. Prevents auto range correction.
        public event EventHandler evh_DisableUserAxisScale;
        private void b_Wiederherstellen_Click(object sender, EventArgs e)
        {
            // The event is raised before the flag changes, so handlers that read AutoRange during
            // it still see the old value.
            Functions.RaiseEvent(evh_DisableUserAxisScale, this);
            priv_b_AutoRange = false;
        }
    }
}
