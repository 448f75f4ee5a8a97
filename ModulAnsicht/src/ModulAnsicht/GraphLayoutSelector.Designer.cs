namespace ModulAnsicht
{
    partial class GraphLayoutSelector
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

        private void InitializeComponent()
        {
            this.cd_Graph = new System.Windows.Forms.ColorDialog();
            this.b_ChangeGraphColor = new System.Windows.Forms.Button();
            this.b_ChangeShapeColor = new System.Windows.Forms.Button();
            this.pb_GraphColor = new System.Windows.Forms.PictureBox();
            this.pb_ShapeColor = new System.Windows.Forms.PictureBox();
            this.b_OK = new System.Windows.Forms.Button();
            this.cd_Shape = new System.Windows.Forms.ColorDialog();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.l_LinienStärke = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pb_GraphColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_ShapeColor)).BeginInit();
            this.SuspendLayout();
            // 
            // b_ChangeGraphColor
            // 
            this.b_ChangeGraphColor.Location = new System.Drawing.Point(12, 12);
            this.b_ChangeGraphColor.Name = "b_ChangeGraphColor";
            this.b_ChangeGraphColor.Size = new System.Drawing.Size(124, 23);
            this.b_ChangeGraphColor.TabIndex = 0;
            this.b_ChangeGraphColor.Text = "b_ChangeGraphColor";
            this.b_ChangeGraphColor.UseVisualStyleBackColor = true;
            this.b_ChangeGraphColor.Click += new System.EventHandler(this.button1_Click);
            // 
            // b_ChangeShapeColor
            // 
            this.b_ChangeShapeColor.Location = new System.Drawing.Point(12, 41);
            this.b_ChangeShapeColor.Name = "b_ChangeShapeColor";
            this.b_ChangeShapeColor.Size = new System.Drawing.Size(124, 23);
            this.b_ChangeShapeColor.TabIndex = 1;
            this.b_ChangeShapeColor.Text = "b_ChangeShapeColor";
            this.b_ChangeShapeColor.UseVisualStyleBackColor = true;
            this.b_ChangeShapeColor.Click += new System.EventHandler(this.b_ChangeShapeColor_Click);
            // 
            // pb_GraphColor
            // 
            this.pb_GraphColor.Location = new System.Drawing.Point(142, 12);
            this.pb_GraphColor.Name = "pb_GraphColor";
            this.pb_GraphColor.Size = new System.Drawing.Size(30, 23);
            this.pb_GraphColor.TabIndex = 2;
            this.pb_GraphColor.TabStop = false;
            // 
            // pb_ShapeColor
            // 
            this.pb_ShapeColor.Location = new System.Drawing.Point(142, 41);
            this.pb_ShapeColor.Name = "pb_ShapeColor";
            this.pb_ShapeColor.Size = new System.Drawing.Size(30, 23);
            this.pb_ShapeColor.TabIndex = 3;
            this.pb_ShapeColor.TabStop = false;
            // 
            // b_OK
            // 
            this.b_OK.Location = new System.Drawing.Point(97, 96);
            this.b_OK.Name = "b_OK";
            this.b_OK.Size = new System.Drawing.Size(75, 23);
            this.b_OK.TabIndex = 4;
            this.b_OK.Text = "OK";
            this.b_OK.UseVisualStyleBackColor = true;
            this.b_OK.Click += new System.EventHandler(this.b_OK_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(142, 70);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(30, 20);
            this.textBox1.TabIndex = 5;
            this.textBox1.Text = "1";
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // l_LinienStärke
            // 
            this.l_LinienStärke.AutoSize = true;
            this.l_LinienStärke.Location = new System.Drawing.Point(12, 73);
            this.l_LinienStärke.Name = "l_LinienStärke";
            this.l_LinienStärke.Size = new System.Drawing.Size(74, 13);
            this.l_LinienStärke.TabIndex = 6;
            this.l_LinienStärke.Text = "l_LinienStärke";
            // 
            // GraphLayoutSelector
            // 
            this.AcceptButton = this.b_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(184, 129);
            this.Controls.Add(this.l_LinienStärke);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.b_OK);
            this.Controls.Add(this.pb_ShapeColor);
            this.Controls.Add(this.pb_GraphColor);
            this.Controls.Add(this.b_ChangeShapeColor);
            this.Controls.Add(this.b_ChangeGraphColor);
            this.Name = "GraphLayoutSelector";
            this.Text = "GraphLayoutSelector";
            ((System.ComponentModel.ISupportInitialize)(this.pb_GraphColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_ShapeColor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ColorDialog cd_Graph;
        private System.Windows.Forms.Button b_ChangeGraphColor;
        private System.Windows.Forms.Button b_ChangeShapeColor;
        private System.Windows.Forms.PictureBox pb_GraphColor;
        private System.Windows.Forms.PictureBox pb_ShapeColor;
        private System.Windows.Forms.Button b_OK;
        private System.Windows.Forms.ColorDialog cd_Shape;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label l_LinienStärke;
    }
}
