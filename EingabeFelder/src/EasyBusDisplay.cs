/*
 * A text box for values of up to four digits with an optional leading minus and a decimal
 * separator at a configured position. __KeyPress lets through only digits, sign keys, backspace
 * and Enter. A sign key toggles the leading minus instead of being typed. When the caret reaches
 * the configured integer width, the separator is appended automatically. Input stops at a length
 * limit made of int_Digits plus one for the separator and one for the minus. On focus loss __Leave
 * splits the text into integer and fraction parts and rebuilds it with the fraction padded to its
 * full width. SetText and Value write values from code, accepting only text that parses as a
 * number and fits the limit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EingabeFelder
{
    public class EasyBusDisplay : System.Windows.Forms.TextBox
    {
        #region constants
        /// <summary>
        /// SonderZeichen lists keys that are never cancelled by the length limit; ErlaubteZeichen
        /// is the full set of accepted keys, and any other key is replaced with character 0.
        /// </summary>
        const string SonderZeichen = "\b"+"\r";
        const string ErlaubteZeichen = "0123456789"+"+"+"-"+"\b"+"\r";
        #endregion //constants

        #region members
        private string str_Text;
        private string str_DecimalPointSeparator;
        /// <summary>
        /// Current length limit, counting the separator and a minus; recomputed on sign-handling
        /// key presses and in SetText.
        /// </summary>
        private int int_MaxLength;
        /// <summary>
        /// Integer and fraction parts parsed from the text by SetVorkomma and SetNachkomma when the
        /// field loses focus.
        /// </summary>
        private int int_Vorkomma;
        private int int_Nachkomma;

        /// <summary>
        /// Number of digits before the separator, with 0 meaning no separator; the public
        /// DecimalPointPosition converts it to digits after the separator.
        /// </summary>
        private int int_DecimalPointPosition;
        private int int_Digits;
        private bool b_AllowNegativeValues;

        private System.ComponentModel.IContainer components;
        #endregion //members

        #region hidden methods
        /// <summary>
        /// Defaults: four digits, no separator, negatives allowed, "." as separator and a limit of
        /// 4.
        /// </summary>
        private void InitializeComponents()
        {
            int_MaxLength = 4;
            int_Vorkomma = 0;
            int_Nachkomma = 0;
            int_DecimalPointPosition = 0;
            int_Digits = 4;
            b_AllowNegativeValues = true;
            str_Text = "";
            str_DecimalPointSeparator = ".";
            AcceptsReturn = false;
            this.AcceptsTab = false;
        }

        private void __KeyPress(object sender, KeyPressEventArgs e)
        {
            if (ErlaubteZeichen.Contains(e.KeyChar.ToString()))
            {
                if (!SonderZeichen.Contains(e.KeyChar.ToString()))
                {
                    // The caret position is counted in digits, so a leading minus is discounted:
                    // in "-12" with the caret at the end, SelectionStart 3 becomes 2.
                    int _cursor_position = this.SelectionStart;
                    if (this.Text.Contains("-"))
                        _cursor_position -= 1;

                    if (int_DecimalPointPosition != 0)
                    {
                        if (e.KeyChar == '.' || e.KeyChar == ',')
                        {
                            if (_cursor_position == int_DecimalPointPosition)
                            {
                                e.KeyChar = this.DecimalPointSeperatorCharacter;
                                if (this.Text.Length == 0)
                                {
                                    this.Text = "0";
                                }
                                this.SelectionStart = _cursor_position + 1;
                            }
                            else
                                e.KeyChar = (char)0;
                        }
                        else if (_cursor_position == int_DecimalPointPosition)
                        {
                            if (!this.Text.Contains(this.DecimalPointSeperatorString))
                            {
                                this.Text = this.Text + this.DecimalPointSeperatorString;
                                this.SelectionStart = (this.Text.Contains("-") ? 1 : 0) + _cursor_position + 1;
                            }
                        }
                    }
                    if (b_AllowNegativeValues)
                    {
                        // Limit is the digit count plus one for a separator, plus one more when a
                        // minus is present: four digits with separator and minus allow 6
                        // characters.
                        if (int_DecimalPointPosition > 0)
                            int_MaxLength = int_Digits + 1;
                        else
                            int_MaxLength = int_Digits;

                        if (this.Text.Contains("-"))
                        {
                            int_MaxLength += 1;
                        }

                        // '-' toggles the minus at the front and is itself cancelled; the limit
                        // grows or shrinks by one to match.
                        if (e.KeyChar == '-')
                        {
                            if (!this.Text.Contains("-"))
                            {
                                this.Text = this.Text.Insert(0, "-");
                                e.KeyChar = (char)0;
                                this.SelectedText = null;
                                this.SelectionStart = _cursor_position + 1;
                                int_MaxLength += 1;
                            }
                            else
                            {
                                this.Text = this.Text.Remove(0, 1);
                                e.KeyChar = (char)0;
                                this.SelectedText = null;
                                if ((_cursor_position - 1) >= 0)
                                    this.SelectionStart = _cursor_position;
                                else
                                    this.SelectionStart = 0;
                                int_MaxLength -= 1;
                            }
                        }

                        // '+' only removes an existing minus; with no minus it is simply
                        // cancelled.
                        if (e.KeyChar == '+')
                        {
                            if (this.Text.Contains("-"))
                            {
                                this.Text = this.Text.Remove(0, 1);
                                e.KeyChar = (char)0;
                                this.SelectedText = null;
                                if ((_cursor_position - 1) >= 0)
                                    this.SelectionStart = _cursor_position;
                                else
                                    this.SelectionStart = 0;
                                int_MaxLength -= 1;
                            }
                            else
                                e.KeyChar = (char)0;
                        }

                    }
                    else
                    {
                        // With negatives disallowed both sign keys are cancelled.
                        if (e.KeyChar == '+' || e.KeyChar == '-')
                            e.KeyChar = (char)0;
                    }

                    // Once the text has reached the limit, further keys are cancelled; backspace
                    // and Enter keep their code.
                    if (int_MaxLength <= this.Text.Length)
                    {
                        if (!SonderZeichen.Contains(e.KeyChar.ToString()))
                            e.KeyChar = (char)0;
                    }
                }
            }
            else
                e.KeyChar = (char)0;
        }

        /// <summary>
        /// Rebuilds the text on focus loss: with an internal position of 2, "12.3" gives 12 and 3,
        /// the fraction width is 4 - 2 = 2, "3" is right-padded to "30" and the text becomes
        /// "12.30".
        /// </summary>
        private void __Leave(object sender, System.EventArgs e)
        {
            SetVorkomma();
            SetNachkomma();

            string vk = "0000";
            vk = int_Vorkomma.ToString();
            if (int_Vorkomma == 0 && int_Nachkomma != 0 && this.Text.StartsWith("-"))
                vk = "-0";

            int _maxdigits_after_comma = 0;
            _maxdigits_after_comma = (int_Digits - this.int_DecimalPointPosition);
            
            string nk = int_Nachkomma.ToString();
            int _cut = this.Text.IndexOf(this.DecimalPointSeperatorString);
            if (_cut >= 0)
                nk = nk.PadLeft(this.Text.Length - _cut - 1, '0');

            // With no separator configured the fraction width is 4, and the text becomes only the
            // integer part, so "0123" turns into "123".
            if (_maxdigits_after_comma < 4)
            {
                while (nk.Length < _maxdigits_after_comma)
                {
                    nk += "0";
                }
                this.Text = vk + this.DecimalPointSeperatorString + nk;
            }
            else
                this.Text = vk;
        }
        #endregion //hidden methods

        #region properties
        #region properties  - DecimalPoint 

        /// <summary>
        /// Picks a mask by the internal position; the trailing comments give the matching public
        /// DecimalPointPosition, so an internal 3, set by DecimalPointPosition = 1, yields "###.#".
        /// </summary>
        public string GetDecimalPointMask()
        {
            String strMask;

            switch (int_DecimalPointPosition)
            {
                case 3:
                    strMask = "###.#";//1
                    break;
                case 2:
                    strMask = "##.##";//2
                    break;
                case 1:
                    strMask = "#.###";//3
                    break;
                default:
                    strMask = "####";//0
                    break;
            }

            return strMask;
        }

        /// <summary>
        /// Normalises both separators to the configured one and removes the minus, then takes the
        /// separator's index as the integer width: "-12.5" gives 2. A leading separator, as in
        /// ".5", gives 0, the same as having none.
        /// </summary>
        private int SetDecimalPointMaskFromString(String param_str_Text)
        {
            if (param_str_Text.Contains(",") || param_str_Text.Contains("."))
            {
                String temp = param_str_Text;
                temp = param_str_Text.Replace(".", this.str_DecimalPointSeparator);
                temp = temp.Replace(",", this.str_DecimalPointSeparator);
                temp = temp.Replace("-", "");
                int_DecimalPointPosition = (short)temp.IndexOf(this.str_DecimalPointSeparator);
            }
            else
            {
                int_DecimalPointPosition = 0;
            }

            return int_DecimalPointPosition;
        }

       

        /// <summary>
        /// Integer part is the text before the separator, or the whole text when there is none;
        /// empty text is set to "0" first.
        /// </summary>
        private void SetVorkomma()
        {
            string temp = this.Text;
            if (this.Text != "")
            {
                short cut = (short)temp.IndexOf(this.DecimalPointSeperatorString);
                if (cut >= 0)
                {// decimalpoint found
                    temp = temp.Remove(cut, temp.Length - cut);
                    if (temp != "" && temp != "-")
                        int_Vorkomma = Convert.ToInt32(temp);
                    else
                        int_Vorkomma = 0;
                }
                else
                { // integer
                    int_Vorkomma = (temp == "-") ? 0 : Convert.ToInt32(temp);
                }
            }
            else
            {
                this.Text = "0";
                int_Vorkomma = 0;
            }
        }
        /// <summary>
        /// Fraction part is the text after the separator, parsed as an integer, so "05" becomes 5;
        /// __Leave pads the zeros back.
        /// </summary>
        private void SetNachkomma()
        {
            string temp = this.Text;
            if (this.Text != "")
            {
                short cut = (short)temp.IndexOf(this.DecimalPointSeperatorString);
                if (cut >= 0)
                {// decimalpoint found
                    temp = temp.Remove(0, cut+1);
                    if (temp != "")
                        int_Nachkomma = Convert.ToInt32(temp);
                    else
                        int_Nachkomma = 0;
                }
                else
                { // integer
                    int_Nachkomma = 0;
                }
            }
            else
            {
                this.Text = "0";
                int_Nachkomma = 0;
            }
        }

        /// <summary>
        /// For 1 to 3 the public value is 4 minus the internal one, i.e. digits after the
        /// separator: setting 1 gives internal 3, as in "123.4". Any other value, including 0 or 4,
        /// means no separator.
        /// </summary>
        public int DecimalPointPosition
        {
            get
            {
                switch (int_DecimalPointPosition)
                {
                    case 1:
                    case 2:
                    case 3:
                        return 4 - int_DecimalPointPosition;
                    default:
                        return 0;
                }
            }
            set
            {
                switch (value)
                {
                    case 1:
                    case 2:
                    case 3:
                        int_DecimalPointPosition = 4 - value;
                        break;
                    default:
                        int_DecimalPointPosition = 0;
                        break;
                }
            }
        }

        public string DecimalPointSeperatorString
        {
            get
            {
                return str_DecimalPointSeparator;
            }
            set
            {
                // Only "." and "," are accepted; other values are ignored and text already shown
                // is not rewritten.
                if (value == "." || value == ",")
                {
                    str_DecimalPointSeparator = value;
                }
            }
        }

        /// <summary>
        /// Char view of the same separator field, with the same restriction to '.' and ','.
        /// </summary>
        public char DecimalPointSeperatorCharacter
        {
            get
            {
                return Convert.ToChar(str_DecimalPointSeparator);
            }
            set
            {
                if (value == '.' || value == ',')
                {
                    str_DecimalPointSeparator = value.ToString();
                }
            }
        }

        #endregion //properties - DecimalPoint

        public string Value
        {
            get
            {
                return this.Text;
            }
            set
            {
                // Code writes go through SetText without changing the decimal position or the
                // negative-value setting.
                SetText(value, false);
            }
        }
        #endregion //properties

        #region methods

        #region public methods
        /// <summary>
        /// With param_b_UpdateMask the string also sets the layout: "-12.5" gives a limit of 4 + 1
        /// + 1 = 6, an internal position of 2 and enables negatives. If the string does not parse,
        /// the limit has already been reset to int_Digits and the remaining steps are skipped.
        /// </summary>
        public void SetText(String param_str_Text, bool param_b_UpdateMask)
        {
            if (param_b_UpdateMask)
            {
                try
                {
                    int_MaxLength = int_Digits;
                    Convert.ToDouble(param_str_Text);
                    if (SetDecimalPointMaskFromString(param_str_Text) > 0)
                    {
                        int_MaxLength += 1;
                    }
                    if (param_str_Text.Contains("-"))
                    {
                        b_AllowNegativeValues = true;
                        int_MaxLength += 1;
                    }
                }
                catch
                { }

            }

            SetText(param_str_Text);

        }
        #endregion public methods
        #region hidden methods

        public void SetText(String param_str_Text)
        {
            try
            {

                Convert.ToDouble(param_str_Text);
                //set intmaxlength
                if (param_str_Text.Contains(".") || param_str_Text.Contains(","))
                    int_MaxLength = int_Digits + 1;
                else
                    int_MaxLength = int_Digits;

                if (b_AllowNegativeValues == true)
                {
                    if (param_str_Text.Contains("-"))
                    {
                        // A minus gets one extra character: "-12.5" has length 5 and fits a limit
                        // of 5 + 1.
                        if (param_str_Text.Length <= (int_MaxLength + 1))
                        {
                            str_Text = param_str_Text;
                            this.Text = str_Text;
                        }
                    }
                    else
                    {
                        if (param_str_Text.Length <= int_MaxLength)
                        {
                            str_Text = param_str_Text;
                            this.Text = str_Text;
                        }
                    }
                }
                else
                {
                    // With negatives disallowed, any value containing a minus is rejected.
                    if (param_str_Text.Contains("-") == false && param_str_Text.Length <= int_MaxLength)
                    {
                        str_Text = param_str_Text;
                        this.Text = str_Text;
                    }

                }
                // Either separator is shown as the configured one, so with the default "12,5" is
                // displayed as "12.5".
                if (str_Text.Contains(".") || str_Text.Contains(","))
                {
                    str_Text = str_Text.Replace(".", this.DecimalPointSeperatorString);
                    str_Text = str_Text.Replace(",", this.DecimalPointSeperatorString);
                    this.Text = str_Text;
                }
            }
            catch
            {
            }
        }
        #endregion //hidden methods

        #endregion //methods

        #region constructor
        //constructor
        public EasyBusDisplay()
        {
            //events
            this.KeyPress += new KeyPressEventHandler(__KeyPress);
            this.Leave += new EventHandler(__Leave); 
            // The defaults are set after the handlers are attached; no key or focus event can
            // arrive before the constructor returns.
            this.Width = 40;
            InitializeComponents();
        }
        #endregion //constructor

        #region designer
        /// <summary>
        /// components is disposed only when it was assigned; the base TextBox is always disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "UserControl1";
            this.Size = new System.Drawing.Size(52, 26);
            this.ResumeLayout(false);
        }
        #endregion //designer
    }
}
