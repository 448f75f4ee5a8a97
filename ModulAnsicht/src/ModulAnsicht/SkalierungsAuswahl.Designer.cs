namespace ModulAnsicht
{
    partial class SkalierungsAuswahl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gb_Y_Achsen = new System.Windows.Forms.GroupBox();
            this.tlp_AuswahlYWerte = new System.Windows.Forms.TableLayoutPanel();
            this.ls_PunktPunktPunkt2 = new System.Windows.Forms.Label();
            this.ls_Von2 = new System.Windows.Forms.Label();
            this.ls_PunktPunktPunkt1 = new System.Windows.Forms.Label();
            this.ls_Von1 = new System.Windows.Forms.Label();
            this.ls_Y_Axis_Text = new System.Windows.Forms.Label();
            this.ls_Y2_Axis_Text = new System.Windows.Forms.Label();
            this.ls_Y_Axis_Unit = new System.Windows.Forms.Label();
            this.ls_Y2_Axis_Unit = new System.Windows.Forms.Label();
            this.tb_Y_MinValue = new System.Windows.Forms.TextBox();
            this.tb_Y_MaxValue = new System.Windows.Forms.TextBox();
            this.tb_Y2_MinValue = new System.Windows.Forms.TextBox();
            this.tb_Y2_MaxValue = new System.Windows.Forms.TextBox();
            this.gb_Zeit_Achse = new System.Windows.Forms.GroupBox();
            this.b_Wiederherstellen = new System.Windows.Forms.Button();
            this.b_OK = new System.Windows.Forms.Button();
            this.p_ZeitAuswahl_VonBis = new System.Windows.Forms.Panel();
            this.tlp_ZeitAuswahl_VonBis = new System.Windows.Forms.TableLayoutPanel();
            this.dTP_MinDate = new System.Windows.Forms.DateTimePicker();
            this.dTP_MaxDate = new System.Windows.Forms.DateTimePicker();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gb_Y_Achsen.SuspendLayout();
            this.tlp_AuswahlYWerte.SuspendLayout();
            this.gb_Zeit_Achse.SuspendLayout();
            this.p_ZeitAuswahl_VonBis.SuspendLayout();
            this.tlp_ZeitAuswahl_VonBis.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_Y_Achsen
            // 
            this.gb_Y_Achsen.Controls.Add(this.tlp_AuswahlYWerte);
            this.gb_Y_Achsen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_Y_Achsen.Location = new System.Drawing.Point(3, 3);
            this.gb_Y_Achsen.Name = "gb_Y_Achsen";
            this.gb_Y_Achsen.Size = new System.Drawing.Size(433, 63);
            this.gb_Y_Achsen.TabIndex = 0;
            this.gb_Y_Achsen.TabStop = false;
            this.gb_Y_Achsen.Text = "gb_Y_Achsen";
            // 
            // tlp_AuswahlYWerte
            // 
            this.tlp_AuswahlYWerte.ColumnCount = 6;
            this.tlp_AuswahlYWerte.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_AuswahlYWerte.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlp_AuswahlYWerte.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlp_AuswahlYWerte.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlp_AuswahlYWerte.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlp_AuswahlYWerte.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tlp_AuswahlYWerte.Controls.Add(this.ls_PunktPunktPunkt2, 3, 1);
            this.tlp_AuswahlYWerte.Controls.Add(this.ls_Von2, 1, 1);
            this.tlp_AuswahlYWerte.Controls.Add(this.ls_PunktPunktPunkt1, 3, 0);
            this.tlp_AuswahlYWerte.Controls.Add(this.ls_Von1, 1, 0);
            this.tlp_AuswahlYWerte.Controls.Add(this.ls_Y_Axis_Text, 0, 0);
            this.tlp_AuswahlYWerte.Controls.Add(this.ls_Y2_Axis_Text, 0, 1);
            this.tlp_AuswahlYWerte.Controls.Add(this.ls_Y_Axis_Unit, 5, 0);
            this.tlp_AuswahlYWerte.Controls.Add(this.ls_Y2_Axis_Unit, 5, 1);
            this.tlp_AuswahlYWerte.Controls.Add(this.tb_Y_MinValue, 2, 0);
            this.tlp_AuswahlYWerte.Controls.Add(this.tb_Y_MaxValue, 4, 0);
            this.tlp_AuswahlYWerte.Controls.Add(this.tb_Y2_MinValue, 2, 1);
            this.tlp_AuswahlYWerte.Controls.Add(this.tb_Y2_MaxValue, 4, 1);
            this.tlp_AuswahlYWerte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_AuswahlYWerte.Location = new System.Drawing.Point(3, 16);
            this.tlp_AuswahlYWerte.Name = "tlp_AuswahlYWerte";
            this.tlp_AuswahlYWerte.RowCount = 2;
            this.tlp_AuswahlYWerte.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_AuswahlYWerte.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_AuswahlYWerte.Size = new System.Drawing.Size(427, 44);
            this.tlp_AuswahlYWerte.TabIndex = 0;
            // 
            // ls_PunktPunktPunkt2
            // 
            this.ls_PunktPunktPunkt2.AutoSize = true;
            this.ls_PunktPunktPunkt2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_PunktPunktPunkt2.Location = new System.Drawing.Point(285, 22);
            this.ls_PunktPunktPunkt2.Name = "ls_PunktPunktPunkt2";
            this.ls_PunktPunktPunkt2.Size = new System.Drawing.Size(34, 22);
            this.ls_PunktPunktPunkt2.TabIndex = 12;
            this.ls_PunktPunktPunkt2.Text = "...";
            this.ls_PunktPunktPunkt2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_Von2
            // 
            this.ls_Von2.AutoSize = true;
            this.ls_Von2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Von2.Location = new System.Drawing.Point(176, 22);
            this.ls_Von2.Name = "ls_Von2";
            this.ls_Von2.Size = new System.Drawing.Size(34, 22);
            this.ls_Von2.TabIndex = 11;
            this.ls_Von2.Text = "von";
            this.ls_Von2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_PunktPunktPunkt1
            // 
            this.ls_PunktPunktPunkt1.AutoSize = true;
            this.ls_PunktPunktPunkt1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_PunktPunktPunkt1.Location = new System.Drawing.Point(285, 0);
            this.ls_PunktPunktPunkt1.Name = "ls_PunktPunktPunkt1";
            this.ls_PunktPunktPunkt1.Size = new System.Drawing.Size(34, 22);
            this.ls_PunktPunktPunkt1.TabIndex = 10;
            this.ls_PunktPunktPunkt1.Text = "...";
            this.ls_PunktPunktPunkt1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_Von1
            // 
            this.ls_Von1.AutoSize = true;
            this.ls_Von1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Von1.Location = new System.Drawing.Point(176, 0);
            this.ls_Von1.Name = "ls_Von1";
            this.ls_Von1.Size = new System.Drawing.Size(34, 22);
            this.ls_Von1.TabIndex = 9;
            this.ls_Von1.Text = "von";
            this.ls_Von1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_Y_Axis_Text
            // 
            this.ls_Y_Axis_Text.AutoSize = true;
            this.ls_Y_Axis_Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Y_Axis_Text.Location = new System.Drawing.Point(3, 0);
            this.ls_Y_Axis_Text.Name = "ls_Y_Axis_Text";
            this.ls_Y_Axis_Text.Size = new System.Drawing.Size(167, 22);
            this.ls_Y_Axis_Text.TabIndex = 5;
            this.ls_Y_Axis_Text.Text = "Y_Axis_Text";
            this.ls_Y_Axis_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_Y2_Axis_Text
            // 
            this.ls_Y2_Axis_Text.AutoSize = true;
            this.ls_Y2_Axis_Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Y2_Axis_Text.Location = new System.Drawing.Point(3, 22);
            this.ls_Y2_Axis_Text.Name = "ls_Y2_Axis_Text";
            this.ls_Y2_Axis_Text.Size = new System.Drawing.Size(167, 22);
            this.ls_Y2_Axis_Text.TabIndex = 6;
            this.ls_Y2_Axis_Text.Text = "Y2_Axis_Text";
            this.ls_Y2_Axis_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_Y_Axis_Unit
            // 
            this.ls_Y_Axis_Unit.AutoSize = true;
            this.ls_Y_Axis_Unit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Y_Axis_Unit.Location = new System.Drawing.Point(394, 0);
            this.ls_Y_Axis_Unit.Name = "ls_Y_Axis_Unit";
            this.ls_Y_Axis_Unit.Size = new System.Drawing.Size(30, 22);
            this.ls_Y_Axis_Unit.TabIndex = 7;
            this.ls_Y_Axis_Unit.Text = "[Y1]";
            this.ls_Y_Axis_Unit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_Y2_Axis_Unit
            // 
            this.ls_Y2_Axis_Unit.AutoSize = true;
            this.ls_Y2_Axis_Unit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Y2_Axis_Unit.Location = new System.Drawing.Point(394, 22);
            this.ls_Y2_Axis_Unit.Name = "ls_Y2_Axis_Unit";
            this.ls_Y2_Axis_Unit.Size = new System.Drawing.Size(30, 22);
            this.ls_Y2_Axis_Unit.TabIndex = 8;
            this.ls_Y2_Axis_Unit.Text = "[Y2]";
            this.ls_Y2_Axis_Unit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_Y_MinValue
            // 
            this.tb_Y_MinValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Y_MinValue.Location = new System.Drawing.Point(216, 3);
            this.tb_Y_MinValue.Name = "tb_Y_MinValue";
            this.tb_Y_MinValue.Size = new System.Drawing.Size(63, 20);
            this.tb_Y_MinValue.TabIndex = 13;
            this.tb_Y_MinValue.Text = "0";
            // 
            // tb_Y_MaxValue
            // 
            this.tb_Y_MaxValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Y_MaxValue.Location = new System.Drawing.Point(325, 3);
            this.tb_Y_MaxValue.Name = "tb_Y_MaxValue";
            this.tb_Y_MaxValue.Size = new System.Drawing.Size(63, 20);
            this.tb_Y_MaxValue.TabIndex = 14;
            this.tb_Y_MaxValue.Text = "100";
            // 
            // tb_Y2_MinValue
            // 
            this.tb_Y2_MinValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Y2_MinValue.Location = new System.Drawing.Point(216, 25);
            this.tb_Y2_MinValue.Name = "tb_Y2_MinValue";
            this.tb_Y2_MinValue.Size = new System.Drawing.Size(63, 20);
            this.tb_Y2_MinValue.TabIndex = 15;
            this.tb_Y2_MinValue.Text = "0";
            // 
            // tb_Y2_MaxValue
            // 
            this.tb_Y2_MaxValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Y2_MaxValue.Location = new System.Drawing.Point(325, 25);
            this.tb_Y2_MaxValue.Name = "tb_Y2_MaxValue";
            this.tb_Y2_MaxValue.Size = new System.Drawing.Size(63, 20);
            this.tb_Y2_MaxValue.TabIndex = 16;
            this.tb_Y2_MaxValue.Text = "100";
            // 
            // gb_Zeit_Achse
            // 
            this.gb_Zeit_Achse.Controls.Add(this.b_Wiederherstellen);
            this.gb_Zeit_Achse.Controls.Add(this.b_OK);
            this.gb_Zeit_Achse.Controls.Add(this.p_ZeitAuswahl_VonBis);
            this.gb_Zeit_Achse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_Zeit_Achse.Location = new System.Drawing.Point(3, 72);
            this.gb_Zeit_Achse.Name = "gb_Zeit_Achse";
            this.gb_Zeit_Achse.Size = new System.Drawing.Size(433, 106);
            this.gb_Zeit_Achse.TabIndex = 1;
            this.gb_Zeit_Achse.TabStop = false;
            this.gb_Zeit_Achse.Text = "gb_Zeit_Achse";
            // 
            // b_Wiederherstellen
            // 
            this.b_Wiederherstellen.Location = new System.Drawing.Point(231, 80);
            this.b_Wiederherstellen.Name = "b_Wiederherstellen";
            this.b_Wiederherstellen.Size = new System.Drawing.Size(118, 23);
            this.b_Wiederherstellen.TabIndex = 2;
            this.b_Wiederherstellen.Text = "%b_Widerherstellen%";
            this.b_Wiederherstellen.UseVisualStyleBackColor = true;
            this.b_Wiederherstellen.Click += new System.EventHandler(this.b_Wiederherstellen_Click);
            // 
            // b_OK
            // 
            this.b_OK.Location = new System.Drawing.Point(355, 80);
            this.b_OK.Name = "b_OK";
            this.b_OK.Size = new System.Drawing.Size(75, 23);
            this.b_OK.TabIndex = 1;
            this.b_OK.Text = "OK";
            this.b_OK.UseVisualStyleBackColor = true;
            this.b_OK.Click += new System.EventHandler(this.b_OK_Click);
            // 
            // p_ZeitAuswahl_VonBis
            // 
            this.p_ZeitAuswahl_VonBis.Controls.Add(this.tlp_ZeitAuswahl_VonBis);
            this.p_ZeitAuswahl_VonBis.Dock = System.Windows.Forms.DockStyle.Top;
            this.p_ZeitAuswahl_VonBis.Location = new System.Drawing.Point(3, 16);
            this.p_ZeitAuswahl_VonBis.Name = "p_ZeitAuswahl_VonBis";
            this.p_ZeitAuswahl_VonBis.Size = new System.Drawing.Size(427, 58);
            this.p_ZeitAuswahl_VonBis.TabIndex = 0;
            // 
            // tlp_ZeitAuswahl_VonBis
            // 
            this.tlp_ZeitAuswahl_VonBis.ColumnCount = 4;
            this.tlp_ZeitAuswahl_VonBis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlp_ZeitAuswahl_VonBis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_ZeitAuswahl_VonBis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlp_ZeitAuswahl_VonBis.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_ZeitAuswahl_VonBis.Controls.Add(this.dTP_MinDate, 1, 0);
            this.tlp_ZeitAuswahl_VonBis.Controls.Add(this.dTP_MaxDate, 3, 0);
            this.tlp_ZeitAuswahl_VonBis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_ZeitAuswahl_VonBis.Location = new System.Drawing.Point(0, 0);
            this.tlp_ZeitAuswahl_VonBis.Name = "tlp_ZeitAuswahl_VonBis";
            this.tlp_ZeitAuswahl_VonBis.RowCount = 2;
            this.tlp_ZeitAuswahl_VonBis.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_ZeitAuswahl_VonBis.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_ZeitAuswahl_VonBis.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp_ZeitAuswahl_VonBis.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp_ZeitAuswahl_VonBis.Size = new System.Drawing.Size(427, 58);
            this.tlp_ZeitAuswahl_VonBis.TabIndex = 0;
            // 
            // dTP_MinDate
            // 
            this.dTP_MinDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTP_MinDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dTP_MinDate.Location = new System.Drawing.Point(33, 3);
            this.dTP_MinDate.Name = "dTP_MinDate";
            this.dTP_MinDate.Size = new System.Drawing.Size(177, 20);
            this.dTP_MinDate.TabIndex = 2;
            this.dTP_MinDate.ValueChanged += new System.EventHandler(this.dTP_MinDate_ValueChanged);
            // 
            // dTP_MaxDate
            // 
            this.dTP_MaxDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dTP_MaxDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dTP_MaxDate.Location = new System.Drawing.Point(246, 3);
            this.dTP_MaxDate.Name = "dTP_MaxDate";
            this.dTP_MaxDate.Size = new System.Drawing.Size(178, 20);
            this.dTP_MaxDate.TabIndex = 3;
            this.dTP_MaxDate.ValueChanged += new System.EventHandler(this.dTP_MaxDate_ValueChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.gb_Y_Achsen, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gb_Zeit_Achse, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 38.54167F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 61.45833F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(439, 181);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // SkalierungsAuswahl
            // 
            this.AcceptButton = this.b_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(439, 181);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SkalierungsAuswahl";
            this.Text = "SkalierungsAuswahl";
            this.gb_Y_Achsen.ResumeLayout(false);
            this.tlp_AuswahlYWerte.ResumeLayout(false);
            this.tlp_AuswahlYWerte.PerformLayout();
            this.gb_Zeit_Achse.ResumeLayout(false);
            this.p_ZeitAuswahl_VonBis.ResumeLayout(false);
            this.tlp_ZeitAuswahl_VonBis.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gb_Y_Achsen;
        private System.Windows.Forms.TableLayoutPanel tlp_AuswahlYWerte;
        private System.Windows.Forms.Label ls_PunktPunktPunkt2;
        private System.Windows.Forms.Label ls_Von2;
        private System.Windows.Forms.Label ls_PunktPunktPunkt1;
        private System.Windows.Forms.Label ls_Von1;
        private System.Windows.Forms.Label ls_Y_Axis_Text;
        private System.Windows.Forms.Label ls_Y2_Axis_Text;
        private System.Windows.Forms.Label ls_Y_Axis_Unit;
        private System.Windows.Forms.Label ls_Y2_Axis_Unit;
        private System.Windows.Forms.GroupBox gb_Zeit_Achse;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox tb_Y_MinValue;
        private System.Windows.Forms.TextBox tb_Y_MaxValue;
        private System.Windows.Forms.TextBox tb_Y2_MinValue;
        private System.Windows.Forms.TextBox tb_Y2_MaxValue;
        private System.Windows.Forms.Panel p_ZeitAuswahl_VonBis;
        private System.Windows.Forms.TableLayoutPanel tlp_ZeitAuswahl_VonBis;
        private System.Windows.Forms.DateTimePicker dTP_MinDate;
        private System.Windows.Forms.DateTimePicker dTP_MaxDate;
        private System.Windows.Forms.Button b_OK;
        private System.Windows.Forms.Button b_Wiederherstellen;
    }
}
