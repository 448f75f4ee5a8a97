// Plain stand-in for the bought chart control (namespace C1.Win.C1Chart), written from its callers
// here (ModulAnsicht GraphAnzeige.cs, ProgrammGerst Form1.LastMeasuringValue.cs); no registry serves the control. It holds only the
// members those callers use and keeps what they set: series points, axes, value labels, data
// labels, alarm zones, legend and header. It draws them plainly: alarm zones as filled rectangles,
// each series as a line between its points, scaled to the axes' Min/Max (taken from the data where
// Auto*), labels as framed text. GetImage, SaveImage and PrintChart put out that drawing, the
// coordinate conversions use the same arithmetic, SaveChartToFile writes what the chart holds as XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace C1.Win.C1Chart
{
    public enum AlarmZoneShapeEnum { Rectangle }
    public enum AnnotationMethodEnum { Mixed, ValueLabels }
    public enum AttachMethodEnum { DataIndex }
    [Flags]
    public enum AxisFlagEnum { X = 1, Y = 2, Y2 = 4 }
    public enum BorderStyleEnum { Rounded }
    public enum Chart2DTypeEnum { XYPlot }
    public enum ChartRegionEnum { ChartArea, Label }
    public enum CompassEnum { East, South }
    public enum CoordinateFocusEnum { XandYCoord, YCoord }
    public enum FormatEnum { NumericGeneral, DateMon, Time, TimeEditU }
    public enum LabelCompassEnum { Centered }
    public enum LegendOrientationEnum { Auto, Horizontal }
    public enum LinePatternEnum { Solid, Dash, None }
    public enum PlotElementEnum { Series }
    public enum PlotFilterMethodEnum { PixelGrid }
    public enum PrintScaleEnum { Unconstrained }
    public enum ScrollBarAppearanceEnum { Default }
    public enum SelectActionEnum { Click }
    public enum SymbolShapeEnum { None, Circle }
    public enum TickLabelsEnum { Angled40 }
    public enum TickMarksEnum { Cross, Inside }
    public enum ValueLabelAppearanceEnum { Classic, ArrowMarker }

    public delegate void ShowTooltipEventHandler(object sender, ShowTooltipEventArgs e);
    public delegate void TransformEventHandler(object sender, TransformEventArgs e);

    public class ShowTooltipEventArgs : EventArgs
    {
        public string TooltipText { get; set; }
    }

    public class TransformEventArgs : EventArgs
    {
    }

    public class C1Chart : Control, ISupportInitialize
    {
        public C1Chart()
        {
            ChartArea = new Area(this);
            ChartGroups = new ChartGroups(this);
            ChartLabels = new ChartLabels(this);
            ResizeRedraw = true;
        }

        public Area ChartArea { get; private set; }
        public ChartGroups ChartGroups { get; private set; }
        public ChartLabels ChartLabels { get; private set; }
        public object DataSource { get; set; }
        public Interaction Interaction { get; } = new Interaction();
        public Legend Legend { get; } = new Legend();
        public Header Header { get; } = new Header();
        public ChartToolTip ToolTip { get; } = new ChartToolTip();
        /// <summary>
        /// PropBag is only stored in this stub. On C1Chart, setting it loads the chart layout that
        /// the string holds.
        /// </summary>
        public string PropBag { get; set; }
        public bool UseDoubleBuffer { get { return DoubleBuffered; } set { DoubleBuffered = value; } }
        protected override Size DefaultSize { get { return new Size(300, 200); } }

        /// <summary>
        /// Of these events, this stub raises only two: ChartChanged, from EndUpdate, and
        /// PaintPlotArea, after each paint. Scroll, Transform and ShowTooltip are never raised, and
        /// no tooltip is ever shown from ToolTip or a series' TooltipText. C1Chart raises them on
        /// axis scrolling, interactive zooming or panning, and tooltip display.
        /// </summary>
        public event EventHandler ChartChanged;
        public event PaintEventHandler PaintPlotArea;
        public event ScrollEventHandler Scroll;
        public event TransformEventHandler Transform;
        public event ShowTooltipEventHandler ShowTooltip;

        /// <summary>
        /// BeginUpdate does nothing in this stub, and no property setter repaints. Changes show
        /// only at the next EndUpdate, resize or other repaint. C1Chart repaints after changes
        /// itself and holds that back only between BeginUpdate and EndUpdate.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }

        public void EndUpdate()
        {
            Invalidate();
            if (ChartChanged != null)
            {
                ChartChanged(this, EventArgs.Empty);
            }
        }

        public ChartRegionEnum ChartRegionFromCoord(int x, int y)
        {
            int i32_Index = -1;
            return ChartLabels.LabelFromCoord(x, y, ref i32_Index) != null ? ChartRegionEnum.Label : ChartRegionEnum.ChartArea;
        }

        public Image GetImage()
        {
            return GetImage(Size);
        }

        public Image GetImage(Size sz_Size)
        {
            Bitmap bmp_Bild = new Bitmap(Math.Max(1, sz_Size.Width), Math.Max(1, sz_Size.Height));
            using (Graphics g = Graphics.FromImage(bmp_Bild))
            {
                Zeichnen(g, bmp_Bild.Size);
            }
            return bmp_Bild;
        }

        public void SaveImage(string str_Dateiname, ImageFormat format)
        {
            using (Image img_Bild = GetImage())
            {
                img_Bild.Save(str_Dateiname, format);
            }
        }

        public void PrintChart(PrintScaleEnum scale)
        {
            using (PrintDocument pd_Druck = new PrintDocument())
            {
                pd_Druck.PrintPage += delegate (object sender, PrintPageEventArgs e)
                {
                    using (Image img_Bild = GetImage())
                    {
                        e.Graphics.DrawImage(img_Bild, e.MarginBounds);
                    }
                };
                pd_Druck.Print();
            }
        }

        /// <summary> Schreibt Achsen, Reihen mit ihren Punkten und die Datenlabels als XML </summary>
        public void SaveChartToFile(string str_Dateiname)
        {
            // C1Chart's file holds the chart's whole property set and can be read back with
            // LoadChartFromFile. This stub's XML keeps only axis text and limits, series points
            // and data labels, with no styles, colours, alarm zones or legend.
            using (XmlWriter xml = XmlWriter.Create(str_Dateiname, new XmlWriterSettings { Indent = true }))
            {
                xml.WriteStartElement("Chart");
                foreach (Axis achse in new Axis[] { ChartArea.AxisX, ChartArea.AxisY, ChartArea.AxisY2 })
                {
                    xml.WriteStartElement("Axis");
                    xml.WriteAttributeString("Text", achse.Text);
                    xml.WriteAttributeString("Min", Schreibweise(achse.Min));
                    xml.WriteAttributeString("Max", Schreibweise(achse.Max));
                    xml.WriteEndElement();
                }
                foreach (ChartGroup gruppe in ChartGroups.ChartGroupsCollection)
                {
                    foreach (ChartDataSeries serie in gruppe.ChartData.SeriesList)
                    {
                        xml.WriteStartElement("Series");
                        xml.WriteAttributeString("Group", Schreibweise(gruppe.Nummer));
                        xml.WriteAttributeString("Label", serie.Label);
                        for (int i = 0; i < serie.Length; i++)
                        {
                            xml.WriteStartElement("Point");
                            xml.WriteAttributeString("X", Schreibweise(serie.X[i]));
                            xml.WriteAttributeString("Y", Schreibweise(serie.Y[i]));
                            xml.WriteEndElement();
                        }
                        xml.WriteEndElement();
                    }
                }
                foreach (Label label in ChartLabels.LabelsCollection)
                {
                    xml.WriteStartElement("Label");
                    xml.WriteAttributeString("Group", Schreibweise(label.AttachMethodData.GroupIndex));
                    xml.WriteAttributeString("Series", Schreibweise(label.AttachMethodData.SeriesIndex));
                    xml.WriteAttributeString("Point", Schreibweise(label.AttachMethodData.PointIndex));
                    xml.WriteAttributeString("Text", label.Text);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
        }

        private static string Schreibweise(object o_Wert)
        {
            return (o_Wert is DateTime) ? ((DateTime)o_Wert).ToString("o") : Convert.ToString(o_Wert, CultureInfo.InvariantCulture);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Zeichnen(e.Graphics, ClientSize);
            base.OnPaint(e);
            if (PaintPlotArea != null)
            {
                PaintPlotArea(this, e);
            }
        }

        /// <summary> Die Fläche der Kurven, bei einem Bild der Größe sz_Size </summary>
        internal Rectangle Diagrammflaeche(Size sz_Size)
        {
            int i32_Links = 60, i32_Oben = 20, i32_Rechts = 30, i32_Unten = 60;
            if (Header.Visible)
            {
                i32_Oben += Font.Height + 4;
            }
            if (ChartArea.AxisY2.Visible)
            {
                i32_Rechts += 60;
            }
            if (Legend.Visible)
            {
                Size sz_Legende = Legende(null, Point.Empty);
                if (Legend.Compass == CompassEnum.South)
                {
                    i32_Unten += sz_Legende.Height;
                }
                else
                {
                    i32_Rechts += sz_Legende.Width;
                }
            }
            return new Rectangle(i32_Links, i32_Oben, Math.Max(1, sz_Size.Width - i32_Links - i32_Rechts), Math.Max(1, sz_Size.Height - i32_Oben - i32_Unten));
        }

        internal Rectangle Diagrammflaeche()
        {
            return Diagrammflaeche(ClientSize);
        }

        private void Zeichnen(Graphics g, Size sz_Size)
        {
            Rectangle rct_Flaeche = Diagrammflaeche(sz_Size);
            Axis[] achsen = new Axis[] { ChartArea.AxisX, ChartArea.AxisY, ChartArea.AxisY2 };
            Skala[] skalen = new Skala[] { new Skala(achsen[0], rct_Flaeche), new Skala(achsen[1], rct_Flaeche), new Skala(achsen[2], rct_Flaeche) };
            g.Clear(BackColor);
            using (SolidBrush pinsel = new SolidBrush(ChartArea.PlotArea.BackColor))
            {
                g.FillRectangle(pinsel, rct_Flaeche);
            }
            g.SetClip(rct_Flaeche);
            foreach (AlarmZone zone in ChartArea.PlotArea.AlarmZones)
            {
                if (zone.Visible)
                {
                    float x1 = skalen[0].Pixel(zone.NearExtent), x2 = skalen[0].Pixel(zone.FarExtent);
                    float y1 = skalen[1].Pixel(zone.UpperExtent), y2 = skalen[1].Pixel(zone.LowerExtent);
                    using (SolidBrush pinsel = new SolidBrush(zone.BackColor))
                    {
                        g.FillRectangle(pinsel, Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
                    }
                }
            }
            for (int i = 0; i < achsen.Length; i++)
            {
                achsen[i].Zeichnen(g, rct_Flaeche, skalen[i], true);
            }
            foreach (ChartGroup gruppe in ChartGroups.ChartGroupsCollection)
            {
                Skala skala_Y = skalen[gruppe.Nummer + 1];
                foreach (ChartDataSeries serie in gruppe.ChartData.SeriesList)
                {
                    // In this stub only Dash changes the pen, so a Pattern of None still draws a
                    // solid line, and a Thickness below 1 is drawn as 1. In C1Chart, None draws no
                    // line, which is how a series shows symbols only.
                    using (Pen stift = new Pen(serie.LineStyle.Color, Math.Max(1, serie.LineStyle.Thickness)))
                    {
                        if (serie.LineStyle.Pattern == LinePatternEnum.Dash)
                        {
                            stift.DashStyle = DashStyle.Dash;
                        }
                        foreach (PointF[] strecke in serie.Strecken(skalen[0], skala_Y))
                        {
                            g.DrawLine(stift, strecke[0], strecke[1]);
                        }
                    }
                    if (serie.SymbolStyle.Shape == SymbolShapeEnum.Circle)
                    {
                        using (SolidBrush pinsel = new SolidBrush(serie.SymbolStyle.Color))
                        {
                            for (int i = 0; i < serie.Length; i++)
                            {
                                if (serie.Gueltig(i))
                                {
                                    g.FillEllipse(pinsel, skalen[0].Pixel(serie.XWert(i)) - 3, skala_Y.Pixel(serie.YWert(i)) - 3, 6, 6);
                                }
                            }
                        }
                    }
                }
            }
            g.ResetClip();
            g.DrawRectangle(Pens.Gray, rct_Flaeche);
            for (int i = 0; i < achsen.Length; i++)
            {
                achsen[i].Zeichnen(g, rct_Flaeche, skalen[i], false);
            }
            Style style = ChartLabels.DefaultLabelStyle;
            foreach (Label label in ChartLabels.LabelsCollection)
            {
                Point pt_Anker;
                if (label.Visible && label.Anker(rct_Flaeche, out pt_Anker))
                {
                    Rectangle rct_Label = label.Rahmen(pt_Anker);
                    using (Pen stift = new Pen(style.Border.Color))
                    using (SolidBrush pinsel = new SolidBrush(style.BackColor))
                    {
                        if (label.Connected)
                        {
                            g.DrawLine(stift, pt_Anker, new Point(rct_Label.X + rct_Label.Width / 2, rct_Label.Y + rct_Label.Height / 2));
                        }
                        g.FillRectangle(pinsel, rct_Label);
                        g.DrawRectangle(stift, rct_Label);
                        g.DrawString(label.Text, style.Font, Brushes.Black, rct_Label.X + 2, rct_Label.Y + 2);
                    }
                }
            }
            if (Legend.Visible)
            {
                Legende(g, Legend.Compass == CompassEnum.South ? new Point(rct_Flaeche.Left, rct_Flaeche.Bottom + 60)
                    : new Point(rct_Flaeche.Right + (ChartArea.AxisY2.Visible ? 70 : 10), rct_Flaeche.Top));
            }
            if (Header.Visible)
            {
                Schreiben(g, Header.Text, Font, ForeColor, Color.Transparent, sz_Size.Width / 2, 4, StringAlignment.Center, StringAlignment.Near);
            }
        }

        /// <summary> Zeichnet die Legende ab pt_Start (g == null: misst nur) und gibt ihre Größe zurück </summary>
        private Size Legende(Graphics g, Point pt_Start)
        {
            int i32_Breite = 0, i32_Hoehe = 0;
            foreach (ChartGroup gruppe in ChartGroups.ChartGroupsCollection)
            {
                foreach (ChartDataSeries serie in gruppe.ChartData.SeriesList)
                {
                    Size sz_Text = Size.Ceiling(Messen(serie.Label, Font));
                    int x = pt_Start.X, y = pt_Start.Y;
                    if (Legend.Compass == CompassEnum.South)
                    {
                        x += i32_Breite;
                        i32_Breite += sz_Text.Width + 35;
                        i32_Hoehe = Math.Max(i32_Hoehe, sz_Text.Height + 8);
                    }
                    else
                    {
                        y += i32_Hoehe;
                        i32_Breite = Math.Max(i32_Breite, sz_Text.Width + 35);
                        i32_Hoehe += sz_Text.Height + 4;
                    }
                    if (g != null)
                    {
                        using (Pen stift = new Pen(serie.LineStyle.Color, Math.Max(1, serie.LineStyle.Thickness)))
                        {
                            g.DrawLine(stift, x, y + sz_Text.Height / 2, x + 20, y + sz_Text.Height / 2);
                        }
                        Schreiben(g, serie.Label, Font, ForeColor, Color.Transparent, x + 25, y, StringAlignment.Near, StringAlignment.Near);
                    }
                }
            }
            return new Size(i32_Breite, i32_Hoehe);
        }

        private static readonly Bitmap bmp_Messbild = new Bitmap(1, 1);

        internal static SizeF Messen(string str_Text, Font font)
        {
            lock (bmp_Messbild)
            {
                using (Graphics g = Graphics.FromImage(bmp_Messbild))
                {
                    return g.MeasureString(str_Text ?? "", font);
                }
            }
        }

        /// <summary> Schreibt str_Text an (x, y), ausgerichtet nach waagrecht / senkrecht, auf dem Hintergrund col_Hinten </summary>
        internal static void Schreiben(Graphics g, string str_Text, Font font, Color col_Farbe, Color col_Hinten, float x, float y, StringAlignment waagrecht, StringAlignment senkrecht)
        {
            SizeF sz_Text = Messen(str_Text, font);
            x -= (waagrecht == StringAlignment.Center) ? sz_Text.Width / 2 : (waagrecht == StringAlignment.Far) ? sz_Text.Width : 0;
            y -= (senkrecht == StringAlignment.Center) ? sz_Text.Height / 2 : (senkrecht == StringAlignment.Far) ? sz_Text.Height : 0;
            if (col_Hinten.A != 0)
            {
                using (SolidBrush pinsel = new SolidBrush(col_Hinten))
                {
                    g.FillRectangle(pinsel, x, y, sz_Text.Width, sz_Text.Height);
                }
            }
            using (SolidBrush pinsel = new SolidBrush(col_Farbe))
            {
                g.DrawString(str_Text ?? "", font, pinsel, x, y);
            }
        }

        /// <summary> Ein Wert der Daten als Zahl: Zeiten als OLE-Datum, leere Werte als NaN </summary>
        internal static double Zahl(object o_Wert)
        {
            if (o_Wert is DateTime)
            {
                return ((DateTime)o_Wert).ToOADate();
            }
            if ((o_Wert == null) || (o_Wert is DBNull))
            {
                return double.NaN;
            }
            return Convert.ToDouble(o_Wert, CultureInfo.InvariantCulture);
        }
    }

    /// <summary> Umrechnung zwischen den Werten einer Achse und den Pixeln der Diagrammfläche </summary>
    internal class Skala
    {
        private readonly double dbl_Min, dbl_Max, dbl_Anfang, dbl_Laenge;

        internal Skala(Axis achse, Rectangle rct_Flaeche)
        {
            dbl_Min = achse.Min;
            dbl_Max = achse.Max;
            if (dbl_Max == dbl_Min)
            {
                dbl_Max = dbl_Min + 1.0;
            }
            dbl_Anfang = achse.IstX ? rct_Flaeche.Left : rct_Flaeche.Bottom;
            dbl_Laenge = achse.IstX ? rct_Flaeche.Width : -rct_Flaeche.Height;
        }

        internal float Pixel(double dbl_Wert)
        {
            return (float)Math.Max(-100000.0, Math.Min(100000.0, dbl_Anfang + (dbl_Wert - dbl_Min) / (dbl_Max - dbl_Min) * dbl_Laenge));
        }

        internal double Wert(double dbl_Pixel)
        {
            return dbl_Min + (dbl_Pixel - dbl_Anfang) / dbl_Laenge * (dbl_Max - dbl_Min);
        }
    }

    public class Area
    {
        internal Area(C1Chart chart)
        {
            AxisX = new Axis(chart, 0);
            AxisY = new Axis(chart, 1);
            AxisY2 = new Axis(chart, 2);
            PlotArea = new PlotArea(chart);
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public PlotArea PlotArea { get; private set; }
    }

    public class PlotArea
    {
        private readonly C1Chart chart;

        internal PlotArea(C1Chart param_chart)
        {
            chart = param_chart;
        }

        public AlarmZonesCollection AlarmZones { get; } = new AlarmZonesCollection();
        public Color BackColor { get; set; } = Color.White;
        public Size Size { get { return chart.Diagrammflaeche().Size; } }
    }

    public class AlarmZonesCollection : IEnumerable
    {
        private readonly List<AlarmZone> zonen = new List<AlarmZone>();

        public int Count { get { return zonen.Count; } }
        public AlarmZone this[string name] { get { return zonen.Find(z => z.Name == name); } }

        public AlarmZone AddNewZone()
        {
            AlarmZone zone = new AlarmZone();
            zonen.Add(zone);
            return zone;
        }

        public void Clear()
        {
            zonen.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return zonen.GetEnumerator();
        }
    }

    public class AlarmZone
    {
        public Color BackColor { get; set; }
        public AlarmZoneShapeEnum Shape { get; set; }
        public string Name { get; set; }
        public double UpperExtent { get; set; }
        public double LowerExtent { get; set; }
        public double NearExtent { get; set; }
        public double FarExtent { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary> Achse 0 = X (alle Reihen), 1 = Y (Gruppe 0), 2 = Y2 (Gruppe 1) </summary>
    public class Axis
    {
        private readonly C1Chart chart;
        private readonly int i32_Nummer;
        private double dbl_Min = 0.0, dbl_Max = 1.0;

        internal Axis(C1Chart param_chart, int param_i32_Nummer)
        {
            chart = param_chart;
            i32_Nummer = param_i32_Nummer;
            ScrollBar = new AxisScrollBar(this);
        }

        internal bool IstX { get { return i32_Nummer == 0; } }

        public bool AutoMin { get; set; } = true;
        public bool AutoMax { get; set; } = true;
        public bool AutoMajor { get; set; } = true;
        public bool AutoMinor { get; set; } = true;
        public double UnitMajor { get; set; }
        public double UnitMinor { get; set; }
        public bool OnTop { get; set; }
        public bool Visible { get; set; } = true;
        public string Text { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;
        public FormatEnum AnnoFormat { get; set; }
        public string AnnoFormatString { get; set; }
        public AnnotationMethodEnum AnnoMethod { get; set; }
        public int AnnotationRotation { get; set; }
        public TickLabelsEnum TickLabels { get; set; }
        public TickMarksEnum TickMajor { get; set; }
        public TickMarksEnum TickMinor { get; set; }
        public AxisGrid GridMajor { get; } = new AxisGrid();
        public AxisScrollBar ScrollBar { get; private set; }
        public ValueLabelsCollection ValueLabels { get; } = new ValueLabelsCollection();

        /// <summary> Der sichtbare Bereich: die gesetzten oder (Auto*) die Grenzen der Daten, gedehnt um ScrollBar.Scale </summary>
        public double Min { get { return Sichtbar(-1.0); } }
        public double Max { get { return Sichtbar(1.0); } }

        public void SetMinMax(double param_dbl_Min, double param_dbl_Max)
        {
            Untergrenze = param_dbl_Min;
            Obergrenze = param_dbl_Max;
        }

        public void SetMinMax(DateTime param_dt_Min, DateTime param_dt_Max)
        {
            SetMinMax(param_dt_Min.ToOADate(), param_dt_Max.ToOADate());
        }

        internal double Untergrenze
        {
            get { return AutoMin ? Datengrenze(true, dbl_Min) : dbl_Min; }
            set { dbl_Min = value; AutoMin = false; }
        }

        internal double Obergrenze
        {
            get { return AutoMax ? Datengrenze(false, dbl_Max) : dbl_Max; }
            set { dbl_Max = value; AutoMax = false; }
        }

        private double Sichtbar(double dbl_Seite)
        {
            double dbl_Unten = Untergrenze, dbl_Oben = Obergrenze;
            return (dbl_Unten + dbl_Oben) / 2.0 + dbl_Seite * (dbl_Oben - dbl_Unten) / 2.0 * ScrollBar.Scale;
        }

        /// <summary> Kleinster oder größter gültiger Wert der Reihen dieser Achse; ohne Daten dbl_Sonst </summary>
        private double Datengrenze(bool b_Kleinster, double dbl_Sonst)
        {
            double dbl_Grenze = double.NaN;
            foreach (ChartGroup gruppe in chart.ChartGroups.ChartGroupsCollection)
            {
                if (IstX || (gruppe.Nummer == i32_Nummer - 1))
                {
                    foreach (ChartDataSeries serie in gruppe.ChartData.SeriesList)
                    {
                        for (int i = 0; i < serie.Length; i++)
                        {
                            if (serie.Gueltig(i))
                            {
                                double dbl_Wert = IstX ? serie.XWert(i) : serie.YWert(i);
                                if (double.IsNaN(dbl_Grenze) || (b_Kleinster ? dbl_Wert < dbl_Grenze : dbl_Wert > dbl_Grenze))
                                {
                                    dbl_Grenze = dbl_Wert;
                                }
                            }
                        }
                    }
                }
            }
            return double.IsNaN(dbl_Grenze) ? dbl_Sonst : dbl_Grenze;
        }

        internal string Beschriftung(double dbl_Wert)
        {
            if (AnnoFormat == FormatEnum.NumericGeneral)
            {
                return dbl_Wert.ToString("G5");
            }
            return DateTime.FromOADate(dbl_Wert).ToString(string.IsNullOrEmpty(AnnoFormatString) ? "g" : AnnoFormatString);
        }

        /// <summary> b_Innen: Gitter- und Markierungslinien in der Fläche, sonst die Beschriftung daneben </summary>
        internal void Zeichnen(Graphics g, Rectangle rct_Flaeche, Skala skala, bool b_Innen)
        {
            if (!Visible)
            {
                return;
            }
            List<ValueLabel> striche = new List<ValueLabel>();
            // This stub always puts five evenly spaced labels and grid lines from Min to Max. It
            // ignores AutoMajor, UnitMajor, UnitMinor, TickMajor, TickMinor, TickLabels,
            // AnnotationRotation and OnTop. C1Chart places the ticks at UnitMajor steps when
            // AutoMajor is off and applies those settings.
            if (AnnoMethod != AnnotationMethodEnum.ValueLabels)
            {
                double dbl_Min = Min, dbl_Max = Max;
                for (int i = 0; i <= 4; i++)
                {
                    double dbl_Wert = dbl_Min + (dbl_Max - dbl_Min) * i / 4.0;
                    striche.Add(new ValueLabel() { NumericValue = dbl_Wert, Text = Beschriftung(dbl_Wert), Color = ForeColor });
                }
            }
            foreach (ValueLabel vl in ValueLabels)
            {
                striche.Add(vl);
            }
            foreach (ValueLabel vl in striche)
            {
                float f_Pixel = skala.Pixel(vl.NumericValue);
                if (b_Innen)
                {
                    bool b_Gitter = ValueLabels.Contains(vl) ? (vl.GridLine && (vl.Color.A != 0)) : GridMajor.Visible;
                    if (b_Gitter)
                    {
                        // Grid lines are always solid here, whatever GridMajor.Pattern says.
                        // C1Chart draws them in that pattern.
                        using (Pen stift = new Pen(ValueLabels.Contains(vl) ? vl.Color : GridMajor.Color))
                        {
                            if (IstX)
                            {
                                g.DrawLine(stift, f_Pixel, rct_Flaeche.Top, f_Pixel, rct_Flaeche.Bottom);
                            }
                            else
                            {
                                g.DrawLine(stift, rct_Flaeche.Left, f_Pixel, rct_Flaeche.Right, f_Pixel);
                            }
                        }
                    }
                }
                else if (IstX)
                {
                    C1Chart.Schreiben(g, vl.Text, chart.Font, vl.Color, vl.BackColor, f_Pixel, rct_Flaeche.Bottom + 3, StringAlignment.Center, StringAlignment.Near);
                }
                else
                {
                    C1Chart.Schreiben(g, vl.Text, chart.Font, vl.Color, vl.BackColor, (i32_Nummer == 1) ? rct_Flaeche.Left - 3 : rct_Flaeche.Right + 3, f_Pixel,
                        (i32_Nummer == 1) ? StringAlignment.Far : StringAlignment.Near, StringAlignment.Center);
                }
            }
            if (!b_Innen)
            {
                if (IstX)
                {
                    C1Chart.Schreiben(g, Text, chart.Font, ForeColor, Color.Transparent, rct_Flaeche.Left + rct_Flaeche.Width / 2, rct_Flaeche.Bottom + 58, StringAlignment.Center, StringAlignment.Far);
                }
                else
                {
                    C1Chart.Schreiben(g, Text, chart.Font, ForeColor, Color.Transparent, (i32_Nummer == 1) ? rct_Flaeche.Left : rct_Flaeche.Right, rct_Flaeche.Top - 2,
                        (i32_Nummer == 1) ? StringAlignment.Near : StringAlignment.Far, StringAlignment.Far);
                }
            }
        }
    }

    public class AxisGrid
    {
        public Color Color { get; set; } = Color.LightGray;
        public LinePatternEnum Pattern { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary> Min und Max sind der Bereich der Achse, Scale der sichtbare Anteil davon </summary>
    public class AxisScrollBar
    {
        private readonly Axis achse;

        internal AxisScrollBar(Axis param_achse)
        {
            achse = param_achse;
        }

        /// <summary>
        /// In this stub no scroll bar is ever drawn, whatever Visible, Alignment and Appearance
        /// say; Scale only widens or narrows the shown range about its centre through Axis.Min and
        /// Max. C1Chart shows a scroll bar that the user can drag when Visible is set.
        /// </summary>
        public StringAlignment Alignment { get; set; }
        public ScrollBarAppearanceEnum Appearance { get; set; }
        public double Min { get { return achse.Untergrenze; } set { achse.Untergrenze = value; } }
        public double Max { get { return achse.Obergrenze; } set { achse.Obergrenze = value; } }
        public double Scale { get; set; } = 1.0;
        public bool Visible { get; set; }
    }

    public class ValueLabelsCollection : CollectionBase
    {
        public ValueLabel this[int index] { get { return (ValueLabel)InnerList[index]; } }

        public ValueLabel AddNewLabel()
        {
            ValueLabel vl = new ValueLabel();
            InnerList.Add(vl);
            return vl;
        }

        public int Add(ValueLabel vl)
        {
            return InnerList.Add(vl);
        }

        internal bool Contains(ValueLabel vl)
        {
            return InnerList.Contains(vl);
        }
    }

    public class ValueLabel
    {
        /// <summary>
        /// Appearance, Moveable and MarkerSize are only stored in this stub. Every value label is
        /// drawn as plain text beside its axis, and none can be dragged. C1Chart draws ArrowMarker
        /// labels as markers and lets the user drag Moveable ones.
        /// </summary>
        public ValueLabelAppearanceEnum Appearance { get; set; }
        public bool GridLine { get; set; }
        public bool Moveable { get; set; }
        public int MarkerSize { get; set; }
        public Color Color { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Transparent;
        public double NumericValue { get; set; }
        public DateTime DateTimeValue { get { return DateTime.FromOADate(NumericValue); } set { NumericValue = value.ToOADate(); } }
        public string Text { get; set; } = "";
    }

    public class ChartGroups
    {
        internal ChartGroups(C1Chart chart)
        {
            ChartGroupsCollection = new ChartGroup[] { new ChartGroup(chart, 0), new ChartGroup(chart, 1) };
        }

        public ChartGroup[] ChartGroupsCollection { get; private set; }
        public ChartGroup this[int index] { get { return ChartGroupsCollection[index]; } }
        public int Count { get { return ChartGroupsCollection.Length; } }
        public ChartGroup Group0 { get { return ChartGroupsCollection[0]; } }
    }

    /// <summary> Gruppe 0 wird an AxisY, Gruppe 1 an AxisY2 gezeichnet </summary>
    public class ChartGroup
    {
        internal readonly C1Chart Chart;
        internal readonly int Nummer;

        internal ChartGroup(C1Chart chart, int i32_Nummer)
        {
            Chart = chart;
            Nummer = i32_Nummer;
            ChartData = new ChartData(this);
        }

        public ChartData ChartData { get; private set; }
        /// <summary>
        /// ChartType, Stacked and ShowOutline are only stored. Every group is drawn as unstacked
        /// lines, whereas C1Chart stacks the series of a group when Stacked is set.
        /// </summary>
        public Chart2DTypeEnum ChartType { get; set; }
        public bool Stacked { get; set; }
        public bool ShowOutline { get; set; }

        private Skala SkalaX(Rectangle rct_Flaeche)
        {
            return new Skala(Chart.ChartArea.AxisX, rct_Flaeche);
        }

        private Skala SkalaY(Rectangle rct_Flaeche)
        {
            return new Skala((Nummer == 0) ? Chart.ChartArea.AxisY : Chart.ChartArea.AxisY2, rct_Flaeche);
        }

        /// <summary> Datenwerte zum Pixel (x, y); true, wenn er in der Diagrammfläche liegt </summary>
        public bool CoordToDataCoord(int x, int y, ref double dataX, ref double dataY)
        {
            Rectangle rct_Flaeche = Chart.Diagrammflaeche();
            dataX = SkalaX(rct_Flaeche).Wert(x);
            dataY = SkalaY(rct_Flaeche).Wert(y);
            return rct_Flaeche.Contains(x, y);
        }

        public bool CoordToDataCoord(int x, int y, ref float dataX, ref float dataY)
        {
            double dbl_X = 0.0, dbl_Y = 0.0;
            bool b_Innen = CoordToDataCoord(x, y, ref dbl_X, ref dbl_Y);
            dataX = (float)dbl_X;
            dataY = (float)dbl_Y;
            return b_Innen;
        }

        /// <summary>
        /// Der nächste Punkt zum Pixel (x, y): bei YCoord je Reihe der Punkt mit dem nächsten x und als Abstand
        /// sein senkrechter Abstand, bei XandYCoord der Punkt mit dem kürzesten Abstand. Abstand in Pixeln.
        /// </summary>
        public bool CoordToDataIndex(int x, int y, CoordinateFocusEnum focus, ref int series, ref int point, ref int distance)
        {
            Rectangle rct_Flaeche = Chart.Diagrammflaeche();
            Skala sx = SkalaX(rct_Flaeche), sy = SkalaY(rct_Flaeche);
            bool b_Gefunden = false;
            double dbl_Bester = double.MaxValue;
            for (int s = 0; s < ChartData.SeriesList.Count; s++)
            {
                ChartDataSeries serie = ChartData.SeriesList[s];
                int i32_Punkt = -1;
                double dbl_Rang = double.MaxValue, dbl_Abstand = 0.0;
                for (int p = 0; p < serie.Length; p++)
                {
                    if (serie.Gueltig(p))
                    {
                        double dx = sx.Pixel(serie.XWert(p)) - x, dy = sy.Pixel(serie.YWert(p)) - y;
                        double dbl_Euklid = Math.Sqrt(dx * dx + dy * dy);
                        double dbl_R = (focus == CoordinateFocusEnum.YCoord) ? Math.Abs(dx) : dbl_Euklid;
                        if (dbl_R < dbl_Rang)
                        {
                            dbl_Rang = dbl_R;
                            i32_Punkt = p;
                            dbl_Abstand = (focus == CoordinateFocusEnum.YCoord) ? Math.Abs(dy) : dbl_Euklid;
                        }
                    }
                }
                if ((i32_Punkt >= 0) && (dbl_Abstand < dbl_Bester))
                {
                    dbl_Bester = dbl_Abstand;
                    series = s;
                    point = i32_Punkt;
                    distance = (int)Math.Round(dbl_Abstand);
                    b_Gefunden = true;
                }
            }
            return b_Gefunden;
        }

        /// <summary> Die Reihe, deren Linie dem Pixel (x, y) am nächsten liegt, und ihr Abstand in Pixeln </summary>
        public bool CoordToSeriesIndex(int x, int y, PlotElementEnum element, ref int series, ref int distance)
        {
            Rectangle rct_Flaeche = Chart.Diagrammflaeche();
            Skala sx = SkalaX(rct_Flaeche), sy = SkalaY(rct_Flaeche);
            bool b_Gefunden = false;
            double dbl_Bester = double.MaxValue;
            for (int s = 0; s < ChartData.SeriesList.Count; s++)
            {
                foreach (PointF[] strecke in ChartData.SeriesList[s].Strecken(sx, sy))
                {
                    double dx = strecke[1].X - strecke[0].X, dy = strecke[1].Y - strecke[0].Y, dbl_Laenge = dx * dx + dy * dy;
                    double t = (dbl_Laenge == 0.0) ? 0.0 : Math.Max(0.0, Math.Min(1.0, ((x - strecke[0].X) * dx + (y - strecke[0].Y) * dy) / dbl_Laenge));
                    double ex = strecke[0].X + t * dx - x, ey = strecke[0].Y + t * dy - y;
                    double dbl_Abstand = Math.Sqrt(ex * ex + ey * ey);
                    if (dbl_Abstand < dbl_Bester)
                    {
                        dbl_Bester = dbl_Abstand;
                        series = s;
                        distance = (int)Math.Round(dbl_Abstand);
                        b_Gefunden = true;
                    }
                }
            }
            return b_Gefunden;
        }

        public bool DataIndexToCoord(int series, int point, ref int x, ref int y)
        {
            return DataIndexToCoord(series, point, Chart.Diagrammflaeche(), ref x, ref y);
        }

        internal bool DataIndexToCoord(int series, int point, Rectangle rct_Flaeche, ref int x, ref int y)
        {
            if ((series < 0) || (series >= ChartData.SeriesList.Count) || (point < 0) || (point >= ChartData.SeriesList[series].Length))
            {
                return false;
            }
            ChartDataSeries serie = ChartData.SeriesList[series];
            x = (int)Math.Round(SkalaX(rct_Flaeche).Pixel(serie.XWert(point)));
            y = (int)Math.Round(SkalaY(rct_Flaeche).Pixel(serie.YWert(point)));
            return true;
        }
    }

    public class ChartData
    {
        internal double? Loch;

        internal ChartData(ChartGroup gruppe)
        {
            SeriesList = new ChartDataSeriesCollection(gruppe);
        }

        public ChartDataSeriesCollection SeriesList { get; private set; }
        public ChartDataSeries this[int index] { get { return SeriesList[index]; } }

        /// <summary> Punkte mit diesem Y-Wert werden nicht gezeichnet, die Linie setzt dort aus </summary>
        public void SetHole(double dbl_Wert)
        {
            Loch = dbl_Wert;
        }
    }

    public class ChartDataSeriesCollection
    {
        private static readonly Color[] Farben = { Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown };
        private readonly ChartGroup gruppe;
        private readonly List<ChartDataSeries> serien = new List<ChartDataSeries>();

        internal ChartDataSeriesCollection(ChartGroup param_gruppe)
        {
            gruppe = param_gruppe;
        }

        public int Count { get { return serien.Count; } }
        public ChartDataSeries this[int index] { get { return serien[index]; } }

        public ChartDataSeries AddNewSeries()
        {
            ChartDataSeries serie = new ChartDataSeries() { Group = gruppe };
            serie.LineStyle.Color = Farben[serien.Count % Farben.Length];
            serien.Add(serie);
            return serie;
        }

        public void RemoveAll()
        {
            serien.Clear();
        }

        public void Clear()
        {
            serien.Clear();
        }

        public List<ChartDataSeries>.Enumerator GetEnumerator()
        {
            return serien.GetEnumerator();
        }
    }

    public class ChartDataSeries
    {
        public ChartDataSeries()
        {
            X = new ChartDataArray(this);
            Y = new ChartDataArray(this);
            PointData = new ChartPointData(this);
        }

        public ChartGroup Group { get; internal set; }
        public string Label { get; set; } = "";
        public string TooltipText { get; set; }
        public string TooltipTextLegend { get; set; }
        public ChartLineStyle LineStyle { get; } = new ChartLineStyle();
        public ChartSymbolStyle SymbolStyle { get; } = new ChartSymbolStyle();
        /// <summary>
        /// PlotFilter and PlotFilterMethod are only stored here, so every valid point is drawn.
        /// C1Chart uses them to thin out the points it draws.
        /// </summary>
        public int PlotFilter { get; set; }
        public PlotFilterMethodEnum PlotFilterMethod { get; set; }
        public object Tag { get; set; }
        public ChartDataArray X { get; private set; }
        public ChartDataArray Y { get; private set; }
        public ChartPointData PointData { get; private set; }
        public int Length { get { return Math.Min(X.Length, Y.Length); } }
        public double MinX { get { return Grenze(true, true); } }
        public double MaxX { get { return Grenze(true, false); } }
        public double MinY { get { return Grenze(false, true); } }
        public double MaxY { get { return Grenze(false, false); } }

        internal double XWert(int i)
        {
            return C1Chart.Zahl(X[i]);
        }

        internal double YWert(int i)
        {
            return C1Chart.Zahl(Y[i]);
        }

        /// <summary> false für Löcher (SetHole) und leere Werte </summary>
        internal bool Gueltig(int i)
        {
            double dbl_Y = YWert(i);
            return !double.IsNaN(XWert(i)) && !double.IsNaN(dbl_Y) && !((Group != null) && (Group.ChartData.Loch == dbl_Y));
        }

        /// <summary> Kleinster oder größter gültiger Wert; ohne Punkte 0 </summary>
        private double Grenze(bool b_X, bool b_Kleinster)
        {
            double dbl_Grenze = double.NaN;
            for (int i = 0; i < Length; i++)
            {
                if (Gueltig(i))
                {
                    double dbl_Wert = b_X ? XWert(i) : YWert(i);
                    if (double.IsNaN(dbl_Grenze) || (b_Kleinster ? dbl_Wert < dbl_Grenze : dbl_Wert > dbl_Grenze))
                    {
                        dbl_Grenze = dbl_Wert;
                    }
                }
            }
            return double.IsNaN(dbl_Grenze) ? 0.0 : dbl_Grenze;
        }

        /// <summary> Die Linienstücke zwischen aufeinander folgenden gültigen Punkten, in Pixeln </summary>
        internal List<PointF[]> Strecken(Skala sx, Skala sy)
        {
            List<PointF[]> strecken = new List<PointF[]>();
            PointF? pt_Vorher = null;
            for (int i = 0; i < Length; i++)
            {
                if (!Gueltig(i))
                {
                    pt_Vorher = null;
                    continue;
                }
                PointF pt_Jetzt = new PointF(sx.Pixel(XWert(i)), sy.Pixel(YWert(i)));
                if (pt_Vorher != null)
                {
                    strecken.Add(new PointF[] { pt_Vorher.Value, pt_Jetzt });
                }
                pt_Vorher = pt_Jetzt;
            }
            return strecken;
        }
    }

    /// <summary> Die X- oder Y-Werte einer Reihe; DataField "Tabelle.Spalte" liest sie aus dem DataSet in DataSource </summary>
    public class ChartDataArray
    {
        private readonly ChartDataSeries serie;
        private readonly List<object> werte = new List<object>();
        private string str_DataField;

        internal ChartDataArray(ChartDataSeries param_serie)
        {
            serie = param_serie;
        }

        public int Length { get { return werte.Count; } }
        public object this[int index] { get { return werte[index]; } }

        public void Add(object o_Wert)
        {
            werte.Add(o_Wert);
        }

        public void Clear()
        {
            werte.Clear();
        }

        public void RemoveAt(int index)
        {
            werte.RemoveAt(index);
        }

        public string DataField
        {
            get
            {
                return str_DataField;
            }
            // This setter copies the column's values only once. It does so only when the series
            // belongs to a group, which AddNewSeries gives it, and DataSource is a DataSet holding
            // the named table. A DataField set before DataSource loads nothing, and later changes
            // to DataSource or to the table are not picked up. C1Chart stays bound to its data
            // source.
            set
            {
                str_DataField = value;
                DataSet ds_Daten = (serie.Group != null) ? serie.Group.Chart.DataSource as DataSet : null;
                int i32_Punkt = (value != null) ? value.LastIndexOf('.') : -1;
                if ((ds_Daten != null) && (i32_Punkt > 0) && ds_Daten.Tables.Contains(value.Substring(0, i32_Punkt)))
                {
                    werte.Clear();
                    foreach (DataRow zeile in ds_Daten.Tables[value.Substring(0, i32_Punkt)].Rows)
                    {
                        werte.Add(zeile[value.Substring(i32_Punkt + 1)]);
                    }
                }
            }
        }
    }

    /// <summary> Die Punkte einer Reihe als PointF (Zeiten als OLE-Datum); RemoveAt und Clear nehmen X und Y zusammen weg </summary>
    public class ChartPointData
    {
        private readonly ChartDataSeries serie;

        internal ChartPointData(ChartDataSeries param_serie)
        {
            serie = param_serie;
        }

        public int Length { get { return serie.Length; } }
        public object this[int index] { get { return new PointF((float)serie.XWert(index), (float)serie.YWert(index)); } }

        public void RemoveAt(int index)
        {
            serie.X.RemoveAt(index);
            serie.Y.RemoveAt(index);
        }

        public void Clear()
        {
            serie.X.Clear();
            serie.Y.Clear();
        }
    }

    public class ChartLineStyle
    {
        public Color Color { get; set; } = Color.Blue;
        public LinePatternEnum Pattern { get; set; }
        public int Thickness { get; set; } = 1;
    }

    public class ChartSymbolStyle
    {
        public Color Color { get; set; } = Color.Black;
        public SymbolShapeEnum Shape { get; set; }
    }

    public class ChartLabels
    {
        internal ChartLabels(C1Chart chart)
        {
            LabelsCollection = new LabelsCollection(chart);
        }

        public Style DefaultLabelStyle { get; } = new Style();
        public LabelsCollection LabelsCollection { get; private set; }
        public Label this[int index] { get { return LabelsCollection[index]; } }

        /// <summary> Das sichtbare Label, in dessen Rahmen (x, y) liegt, und sein Index; sonst null und -1 </summary>
        public Label LabelFromCoord(int x, int y, ref int index)
        {
            for (int i = 0; i < LabelsCollection.Count; i++)
            {
                Label label = LabelsCollection[i];
                if (label.Visible && new Rectangle(label.Location, label.Size).Contains(x, y))
                {
                    index = i;
                    return label;
                }
            }
            index = -1;
            return null;
        }
    }

    public class LabelsCollection
    {
        private readonly C1Chart chart;
        private readonly List<Label> labels = new List<Label>();

        internal LabelsCollection(C1Chart param_chart)
        {
            chart = param_chart;
        }

        public int Count { get { return labels.Count; } }
        public Label this[int index] { get { return labels[index]; } }

        public Label AddNewLabel()
        {
            Label label = new Label(chart);
            labels.Add(label);
            return label;
        }

        public void Remove(Label label)
        {
            labels.Remove(label);
        }

        public void Clear()
        {
            labels.Clear();
        }

        public List<Label>.Enumerator GetEnumerator()
        {
            return labels.GetEnumerator();
        }
    }

    /// <summary> Ein Datenlabel: ein Rahmen mit Text, mittig über seinem Punkt, um Offset Pixel nach oben versetzt </summary>
    public class Label
    {
        private readonly C1Chart chart;

        internal Label(C1Chart param_chart)
        {
            chart = param_chart;
        }

        public AttachMethodEnum AttachMethod { get; set; }
        public AttachMethodData AttachMethodData { get; } = new AttachMethodData();
        public LabelCompassEnum Compass { get; set; }
        public bool Connected { get; set; }
        public int Offset { get; set; }
        public string Text { get; set; } = "";
        public bool Visible { get; set; } = true;
        public Size Size { get { return Size.Ceiling(C1Chart.Messen(Text, chart.ChartLabels.DefaultLabelStyle.Font)) + new Size(4, 4); } }

        public Point Location
        {
            get
            {
                Point pt_Anker;
                return Anker(chart.Diagrammflaeche(), out pt_Anker) ? Rahmen(pt_Anker).Location : Point.Empty;
            }
        }

        /// <summary> Der Punkt, an dem das Label hängt; false, wenn es ihn nicht gibt </summary>
        internal bool Anker(Rectangle rct_Flaeche, out Point pt_Anker)
        {
            int x = 0, y = 0;
            bool b_Da = (AttachMethodData.GroupIndex >= 0) && (AttachMethodData.GroupIndex < chart.ChartGroups.Count)
                && chart.ChartGroups[AttachMethodData.GroupIndex].DataIndexToCoord(AttachMethodData.SeriesIndex, AttachMethodData.PointIndex, rct_Flaeche, ref x, ref y);
            pt_Anker = new Point(x, y);
            return b_Da;
        }

        internal Rectangle Rahmen(Point pt_Anker)
        {
            Size sz_Groesse = Size;
            return new Rectangle(pt_Anker.X - sz_Groesse.Width / 2, pt_Anker.Y - Offset - sz_Groesse.Height / 2, sz_Groesse.Width, sz_Groesse.Height);
        }
    }

    public class AttachMethodData
    {
        public int GroupIndex { get; set; }
        public int SeriesIndex { get; set; }
        public int PointIndex { get; set; }
    }

    public class Style
    {
        public Color BackColor { get; set; } = Color.White;
        public Font Font { get; set; } = Control.DefaultFont;
        public StyleBorder Border { get; } = new StyleBorder();
    }

    public class StyleBorder
    {
        /// <summary>
        /// BorderStyle is only stored, so labels get a square frame here. C1Chart rounds the
        /// frame's corners for Rounded.
        /// </summary>
        public BorderStyleEnum BorderStyle { get; set; }
        public Color Color { get; set; } = Color.Black;
    }

    public class Interaction
    {
        /// <summary>
        /// Enabled and Actions have no effect in this stub: no mouse zoom, translate, scale or
        /// rotate ever happens. C1Chart performs these actions with the set buttons and keys when
        /// Interaction is enabled.
        /// </summary>
        public bool Enabled { get; set; }
        public Dictionary<string, InteractionAction> Actions { get; } = new Dictionary<string, InteractionAction>()
        {
            { "Zoom", new InteractionAction() }, { "Translate", new InteractionAction() }, { "Scale", new InteractionAction() }, { "Rotate", new InteractionAction() }
        };
    }

    public class InteractionAction
    {
        public AxisFlagEnum Axis { get; set; }
        public Keys Modifier { get; set; }
        public MouseButtons MouseButton { get; set; }
    }

    public class Legend
    {
        public bool Visible { get; set; }
        /// <summary>
        /// Orientation and Text are ignored here. Entries run across for South and down for any
        /// other Compass, with no legend title. C1Chart shows Text as the legend's title and lays
        /// the entries out by Orientation.
        /// </summary>
        public LegendOrientationEnum Orientation { get; set; }
        public CompassEnum Compass { get; set; }
        public string Text { get; set; }
    }

    public class Header
    {
        public bool Visible { get; set; }
        public string Text { get; set; }
    }

    public class ChartToolTip
    {
        public SelectActionEnum SelectAction { get; set; }
        public PlotElementEnum PlotElement { get; set; }
    }
}

namespace C1.Win.C1Chart.Extended
{
    /// <summary> Nur damit es den Namensraum gibt, den Form1.SetupAndMessages.cs mit using einbindet </summary>
    internal static class Namensraum
    {
    }
}
