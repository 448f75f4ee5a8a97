/*
 * Lets the user pick a line colour and a symbol colour, enter a line width and confirm with OK.
 * Each colour lives only as the BackColor of its preview picture box, which the colour properties
 * read and write and which seeds each colour dialog. The width lives only as the text box text. It
 * is clamped to 1 to 10 when the box loses focus, when Enter is typed, and again on every
 * LineWidth read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ModulAnsicht
{
    public partial class GraphLayoutSelector : Form
    {
        public Color GraphColor
        {
            get
            {
                return pb_GraphColor.BackColor;
            }
            set
            {
                pb_GraphColor.BackColor = value;
            }
        }
        public Color ShapeColor
        {
            get
            {
                return pb_ShapeColor.BackColor;
            }
            set
            {
                pb_ShapeColor.BackColor = value;
            }
        }
        public string ChangeSymbolColorButtonText
        {
            get
            {
                return b_ChangeShapeColor.Text;
            }
            set
            {
                b_ChangeShapeColor.Text = value;
            }
        }
        public string ChangeGraphColorButtonText
        {
            get
            {
                return b_ChangeGraphColor.Text;
            }
            set
            {
                b_ChangeGraphColor.Text = value;
            }
        }
        public string ChangeLineWidthText
        {
            get
            {
                return l_LinienStärke.Text;
            }
            set
            {
                l_LinienStärke.Text = value;
            }
        }

        public GraphLayoutSelector()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Seeding the dialog with the preview colour lets it open on the current choice; only
            // OK overwrites the preview, so Cancel keeps it.
            cd_Graph.Color = pb_GraphColor.BackColor;
            if (cd_Graph.ShowDialog() == DialogResult.OK)
            {
                pb_GraphColor.BackColor = cd_Graph.Color;
            }
        }

        private void b_ChangeShapeColor_Click(object sender, EventArgs e)
        {
            cd_Shape.Color = pb_ShapeColor.BackColor;
            if (cd_Shape.ShowDialog() == DialogResult.OK)
            {
                pb_ShapeColor.BackColor = cd_Shape.Color;
            }
        }

        private void b_OK_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes it and returns OK to
            // the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            int a = 0;
            TextBox tb = sender as TextBox;
            try
            {
                // Empty, non-numeric or out-of-Int32 text makes Convert.ToInt32 throw, and the
                // catch turns it into 1; "0" becomes 1, "25" becomes 10.
                a = Convert.ToInt32(tb.Text);
                if(a<1)
                {
                    a = 1;
                    tb.Text = "1";
                }

                if(a > 10)
                {
                    a = 10;
                    tb.Text = "10";
                }
            }
            catch (Exception)
            {
                tb.Text = "1";
                a = 1;
            }
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.LineFeed || e.KeyChar == (char)Keys.Enter)
            {
                // The event args are passed as null, which the leave handler never reads.
                textBox1_Leave(sender, null);
            }
        }

        public int LineWidth
        {
            get
            {
                int a = 0;
                try
                {
                    // Clamps again so a width typed without leaving the box is still in range;
                    // reading this property can rewrite the box text.
                    a = Convert.ToInt32(textBox1.Text);
                    if (a < 1)
                    {
                        a = 1;
                        textBox1.Text = "1";
                    }

                    if (a > 10)
                    {
                        a = 10;
                        textBox1.Text = "10";
                    }
                }
                catch (Exception)
                {
                    textBox1.Text = "1";
                    a = 1;
                }
                return a; 
            }
            set
            {
                textBox1.Text = value.ToString();
            }
        }
    }
}
