/*
 * Hosts a FlowLayoutPanel in a tool strip and lets callers show or hide a caption label, a check
 * box and a text box inside it. Each visibility property adds or removes its child and then sets
 * the item's Width to the panel's preferred width. A new child is placed relative to whatever is
 * last in the panel, so the order in which the visibility properties are switched on decides the
 * left-to-right order. Key presses in the text box are filtered against AllowedCharacters, and
 * Enter, Tab, focus loss or the mouse leaving raise TextBoxLeave. Every text change strips leading
 * zeros, resizes the box and raises TextChanged with the new text as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace EingabeFelder
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All) ]
    public class ExtendedToolStripTextBox : ToolStripControlHost
    {
        /// <summary>
        /// Cached values behind the public properties; the visibility flags record the last
        /// requested state, while the child controls themselves are added to or removed from the
        /// panel.
        /// </summary>
        string str_Description;
        bool b_DescriptionTextVisible;
        string str_CheckBoxText;
        bool b_CheckBoxVisible;
        bool b_TextBoxVisible;

        #region private

        /// <summary>
        /// FlowLayoutPanel is the hosted control itself, taken from Control in the constructor; the
        /// other three children exist from construction on but appear only while their visibility
        /// property is true.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel;
        private System.Windows.Forms.Label Label;
        private System.Windows.Forms.CheckBox CheckBox;
        private System.Windows.Forms.TextBox TextBox;

        #endregion //private

        #region properties
        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return str_Description; }
            set
            {
                try
                {
                    str_Description = value;
                    Label.Text = value;
                    // The label is sized to its preferred width so the caption is not clipped and
                    // the panel's preferred width, which later sets the item's Width, grows with
                    // the text.
                    Label.Width = Label.PreferredSize.Width;
                }
                catch (Exception e)
                {
                    throw new Exception("ToolStripTextBoxWithDescribtion, set Description failed", e); 
                }
            }

        }
        /// <summary>
        /// Description Text Visibility
        /// </summary>
        public bool DescriptionTextVisible
        {
            get { return b_DescriptionTextVisible; }
            set
            {
                b_DescriptionTextVisible = value;
                if (value)
                {
                    Point NxtCtrlPos = NextControlPosition;
                    // Centres the caption vertically against the text box: a text box preferred
                    // height of 20 and a label preferred height of 13 give an offset of 3.5, added
                    // to the next position's Y.
                    double lbl_y = ((double)TextBox.PreferredSize.Height - Label.PreferredSize.Height) * 0.5;
                    // Convert.ToInt16 rounds half to even, so with Y at 0 the offset 3.5 becomes
                    // 4.
                    NxtCtrlPos.Y = System.Convert.ToInt16(Math.Round(NxtCtrlPos.Y + lbl_y, 1));

                    FlowLayoutPanel.Controls.Add(Label);
                    Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    Label.Top = Label.Location.Y + NxtCtrlPos.Y;
                    // The label is looked up again by the Name the constructor gave it and moved
                    // to the computed position.
                    FlowLayoutPanel.Controls[Label.Name].Location = NxtCtrlPos;
                    // The tool strip reserves exactly the width the currently visible children
                    // need.
                    Width = FlowLayoutPanel.PreferredSize.Width;
                }
                else
                {
                    FlowLayoutPanel.Controls.Remove(Label);
                    Width = FlowLayoutPanel.PreferredSize.Width;
                    
                }
            }
        }
        /// <summary>
        /// Returns the left edge plus left padding and the top of the last child in the panel, or
        /// (0,0) when the panel is empty or not yet assigned; each visibility setter reads it
        /// before adding its own child.
        /// </summary>
        private Point NextControlPosition
        {
            get
            {
                Point pt_NextControlPosition = new Point(0, 0);
                if (FlowLayoutPanel != null && FlowLayoutPanel.Controls.Count > 0)
                {
                    int x = FlowLayoutPanel.Controls[FlowLayoutPanel.Controls.Count - 1].Bounds.X + FlowLayoutPanel.Controls[FlowLayoutPanel.Controls.Count - 1].Padding.Left;
                    int y = FlowLayoutPanel.Controls[FlowLayoutPanel.Controls.Count - 1].Bounds.Y;
                    pt_NextControlPosition = new System.Drawing.Point(x, y);
                }
                return pt_NextControlPosition;
            }
        }

        public string CheckBoxText
        {
            get { return str_CheckBoxText; }
            set
            {
                try
                {
                    str_CheckBoxText = value;
                    CheckBox.Text = value;
                    // Same resizing as for the description, so the check box caption is not
                    // clipped.
                    CheckBox.Width = CheckBox.PreferredSize.Width;

                }
                catch (Exception e)
                {
                    throw new Exception("ToolStripTextBoxWithDescribtion, set Description failed", e);
                }
            }
        }
        /// <summary>
        /// CheckBox Visibility
        /// </summary>
        public bool CheckBoxVisible
        {
            get { return b_CheckBoxVisible; }
            set
            {
                b_CheckBoxVisible = value;
                if (value)
                {
                    Point NxtCtrlPos = NextControlPosition;

                    FlowLayoutPanel.Controls.Add(CheckBox);
                    FlowLayoutPanel.Controls[CheckBox.Name].Location = NxtCtrlPos;
                    Width = FlowLayoutPanel.PreferredSize.Width;
                }
                else
                {
                    FlowLayoutPanel.Controls.Remove(CheckBox);
                    Width = FlowLayoutPanel.PreferredSize.Width;
                }
            }
        }

        /// <summary>
        /// Reads and writes the inner text box directly; once the handlers are attached, a write
        /// runs TextBox_TextChanged, so leading zeros are stripped and TextChanged is raised.
        /// </summary>
        public string Text
        {
            get { return TextBox.Text; }
            set
            {
                try
                {
                    TextBox.Text = value;
                }
                catch (Exception e)
                {
                    throw new Exception("ToolStripTextBoxWithDescribtion, set Description failed", e);
                }
            }

        }
        /// <summary>
        /// TextBox Visibility
        /// </summary>
        public bool TextBoxVisible
        {
            get { return b_TextBoxVisible; }
            set
            {
                b_TextBoxVisible = value;
                if (value)
                {
                    Point NxtCtrlPos = NextControlPosition;
                    FlowLayoutPanel.Controls.Add(TextBox);
                    FlowLayoutPanel.Controls[TextBox.Name].Location = NxtCtrlPos;
                    Width = FlowLayoutPanel.PreferredSize.Width;
                }
                else
                {
                    FlowLayoutPanel.Controls.Remove(TextBox);
                    Width = FlowLayoutPanel.PreferredSize.Width;
                }
            }
        }
        #endregion //properties

        #region constructors
        private void SizeWasChanged()
        {
        }
        /// <summary>
        /// Creates a child only when it is still null, so both the constructor and the subscribe
        /// overrides can call it without replacing controls that already exist or already have
        /// handlers attached.
        /// </summary>
        private void InitializeControlElements()
        {
            if (Label == null)
            {
                Label = new System.Windows.Forms.Label();
            }
             if (CheckBox == null)
            {
                CheckBox = new System.Windows.Forms.CheckBox();
            }
             if (TextBox == null)
            {
                TextBox = new System.Windows.Forms.TextBox();
            }
        }
        /// <summary>
        /// Creates new ToolStripTextBox 
        /// </summary>
        public ExtendedToolStripTextBox()
            : base(new FlowLayoutPanel())
        {
            // The children must exist before they are named and before the visibility setters
            // below touch them.
            InitializeControlElements();
            FlowLayoutPanel = (System.Windows.Forms.FlowLayoutPanel)this.Control;
            FlowLayoutPanel.BackColor = System.Drawing.Color.Transparent;

            // These names are what the visibility setters use to find the children in the panel's
            // control collection.
            Label.Name = this.Name + ".Label";
            CheckBox.Name = this.Name + ".CheckBox";
            TextBox.Name = this.Name + ".TextBox";

            // Switching all three off leaves the panel empty and sizes the item from it; callers
            // then enable the parts in the order they should appear.
            this.CheckBoxVisible = false;
            this.TextBoxVisible = false;
            this.DescriptionTextVisible = false;
        }

        #endregion //constructor

        protected override void OnSubscribeControlEvents(Control control)
        {
            InitializeControlElements();

            base.OnSubscribeControlEvents(control);
            // Removal below uses new delegate instances; this works because delegates to the same
            // method on the same target compare equal.
            CheckBox.CheckedChanged += new System.EventHandler(CheckBox_CheckedChanged);
            TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
            TextBox.TextChanged += new System.EventHandler(TextBox_TextChanged);
            TextBox.Leave += new EventHandler(TextBox_Leave);
            TextBox.MouseLeave += new EventHandler(TextBox_MouseLeave);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            InitializeControlElements();

            base.OnUnsubscribeControlEvents(control);
            CheckBox.CheckedChanged -= new System.EventHandler(CheckBox_CheckedChanged);
            TextBox.TextChanged -= new System.EventHandler(TextBox_TextChanged);
            TextBox.Leave -= new EventHandler(TextBox_Leave);
        }

        #region CheckBox
        /// <summary>
        /// Forwards the inner check box's CheckedChanged with the check box as sender.
        /// </summary>
        public event System.EventHandler CheckChanged;
        private void CheckBox_CheckedChanged(object sender, System.EventArgs e)
        {

            if (CheckChanged != null)
            {
                CheckChanged(sender, e);
            }
        }
        #endregion

        #region TextBox

        /// <summary>
        /// Every typed character other than Enter, Tab and backspace must occur in this string.
        /// </summary>
        private string priv_str_AllowedCharacters;

        public string AllowedCharacters
        {
            get { return priv_str_AllowedCharacters; }
            set { priv_str_AllowedCharacters = value; }
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // While AllowedCharacters has no value, key presses are not filtered.
            if (priv_str_AllowedCharacters != null && !priv_str_AllowedCharacters.Contains(e.KeyChar.ToString()))
            {
                // Enter and Tab are swallowed and treated like leaving the field, raising
                // TextBoxLeave with the inner text box as sender.
                if (e.KeyChar.ToString() == "\r" || e.KeyChar.ToString() == "\t")
                {
                    e.Handled = true;
                    e.KeyChar = (char)0;
                    if (TextBoxLeave != null)
                        TextBoxLeave(TextBox, new System.EventArgs());

                }
                else if (e.KeyChar.ToString() != "\b")
                {
                    // Any other character that is not allowed is replaced with character 0;
                    // backspace keeps its code so deleting still works.
                    e.KeyChar = (char)0;
                }
            }
        }
        /// <summary>
        /// Moving the mouse off the text box also counts as leaving it.
        /// </summary>
        void TextBox_MouseLeave(object sender, EventArgs e)
        {
            if (TextBoxLeave != null)
                TextBoxLeave(TextBox, e);
        }

        private void TextBox_TextChanged(object sender, System.EventArgs e)
        {
            // The handler detaches itself so that its own Text assignments below do not re-enter
            // it; it reattaches at the end.
            TextBox.TextChanged -= new System.EventHandler(TextBox_TextChanged);
            var textbox = sender as TextBox;
            // Removes leading zeros one at a time: "007" becomes "7", and "000" becomes empty and
            // is then set to "0" below.
            while (textbox.Text.IndexOf("0") == 0 && textbox.Text.Length > 0)
            {
                textbox.Text = textbox.Text.Remove(0, 1);
            }

            if (textbox.Text.Length == 0)
            {
                textbox.Text = "0";
            }
            // Assigning Text moves the caret, so it is put back at the end for further typing.
            textbox.SelectionStart = textbox.Text.Length;
            // Up to five characters the box keeps a fixed width of 42; longer text uses the
            // preferred width plus 7.
            if (textbox.Text.Length > 5)
                textbox.Width = textbox.PreferredSize.Width + 7;
            else
                textbox.Width = 42;

            FlowLayoutPanel.Width = FlowLayoutPanel.PreferredSize.Width;
            if (TextChanged != null)
            {
                // The sender passed to subscribers is the text string, not the control.
                TextChanged(textbox.Text, e);
            }

            TextBox.TextChanged += new System.EventHandler(TextBox_TextChanged);
        }

        #endregion

        #region Events & Delegates

        public event System.EventHandler TextChanged;

        public event System.EventHandler TextBoxLeave;
        /// <summary>
        /// Forwards focus loss of the inner text box as TextBoxLeave.
        /// </summary>
        private void TextBox_Leave(object sender, System.EventArgs e)
        {
            if (TextBoxLeave != null)
            {
                TextBoxLeave(sender, e);
            }
        }

        #endregion
    }
}
