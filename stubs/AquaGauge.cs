// Plain stand-in for the bought dial gauge (namespace AquaControls), written from its caller here
// (ModulAnsicht TachoAnzeige.cs); no registry serves the control. It holds only the members TachoAnzeige
// uses and keeps what it sets (value, display range, alarm limits, switches, colours). It draws
// them plainly: a ring in DialColor, the dial text, the value as text ("----" while FehlerAktiv)
// and the display range below it.
using System.Drawing;
using System.Windows.Forms;

namespace AquaControls
{
    /// <summary>
    /// Setters backed by fields call Invalidate, so the next paint shows the new value, while the
    /// auto-properties such as the alarm limits and symbol switches are only stored and never
    /// drawn. OnPaint fits the ring to the smaller client side less 8, but at least 10: a 200 by
    /// 120 control gets a centred 112-pixel ring.
    /// </summary>
    public class AquaGauge : UserControl
    {
        private float flt_Value, flt_MinValue, flt_MaxValue = 100F;
        private bool b_FehlerAktiv;
        private string str_DialText;
        private Color col_DialColor = Color.White, col_FarbeDerSkalenTexte = Color.White, col_FarbeDesZeigers = Color.Red;

        public AquaGauge()
        {
            ResizeRedraw = true;
        }

        public bool AlarmGrenzenAnzeigen { get; set; }
        public bool AlarmMaxAktiv { get; set; }
        public bool AlarmMinAktiv { get; set; }
        public bool DigitalWertAnzeigen { get; set; }
        public bool EinheitAnzeigen { get; set; }
        public bool FehlerSymbolEinschalten { get; set; }
        public bool HalteSymbolEinschalten { get; set; }
        public bool KritischSymbolEinschalten { get; set; }
        public bool OptimalenBereichAnzeigen { get; set; }
        public bool OptischeAlarmMeldung { get; set; }
        public bool WarndreieckEinschalten { get; set; }
        public float AlarmMax { get; set; }
        public float AlarmMin { get; set; }
        public float Glossiness { get; set; }
        public byte AlphaHintergrund { get; set; }
        public Color FarbeDerSkalenTeilung { get; set; }
        public Color FarbeDerZeigerAchse { get; set; }

        public float Value { get { return flt_Value; } set { flt_Value = value; Invalidate(); } }
        public float MinValue { get { return flt_MinValue; } set { flt_MinValue = value; Invalidate(); } }
        public float MaxValue { get { return flt_MaxValue; } set { flt_MaxValue = value; Invalidate(); } }
        public bool FehlerAktiv { get { return b_FehlerAktiv; } set { b_FehlerAktiv = value; Invalidate(); } }
        public string DialText { get { return str_DialText; } set { str_DialText = value; Invalidate(); } }
        public Color DialColor { get { return col_DialColor; } set { col_DialColor = value; Invalidate(); } }
        public Color FarbeDerSkalenTexte { get { return col_FarbeDerSkalenTexte; } set { col_FarbeDerSkalenTexte = value; Invalidate(); } }
        public Color FarbeDesZeigers { get { return col_FarbeDesZeigers; } set { col_FarbeDesZeigers = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int i32_Durchmesser = System.Math.Max(10, System.Math.Min(ClientSize.Width, ClientSize.Height) - 8);
            Rectangle rct_Ring = new Rectangle((ClientSize.Width - i32_Durchmesser) / 2, (ClientSize.Height - i32_Durchmesser) / 2, i32_Durchmesser, i32_Durchmesser);
            using (Pen stift = new Pen(DialColor, 3))
            using (Font font_Wert = new Font(Font.FontFamily, i32_Durchmesser / 8F, FontStyle.Bold))
            using (SolidBrush pinsel_Wert = new SolidBrush(FarbeDesZeigers))
            using (SolidBrush pinsel_Texte = new SolidBrush(FarbeDerSkalenTexte))
            using (StringFormat format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                e.Graphics.DrawEllipse(stift, rct_Ring);
                float x = rct_Ring.Left + rct_Ring.Width / 2F;
                e.Graphics.DrawString(DialText ?? "", Font, pinsel_Texte, x, rct_Ring.Top + rct_Ring.Height * 0.3F, format);
                e.Graphics.DrawString(FehlerAktiv ? "----" : Value.ToString(), font_Wert, pinsel_Wert, x, rct_Ring.Top + rct_Ring.Height * 0.5F, format);
                e.Graphics.DrawString(MinValue.ToString() + " ... " + MaxValue.ToString(), Font, pinsel_Texte, x, rct_Ring.Top + rct_Ring.Height * 0.7F, format);
            }
        }
    }
}
