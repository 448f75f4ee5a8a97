namespace SideNavigationPanel
{
    partial class SidePanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.easybusNavigationPanel1 = new EBS20MGlobals.EASYBUSNavigationPanel();
            this.SuspendLayout();
            // 
            // easybusNavigationPanel1
            // 
            this.easybusNavigationPanel1.AllowDrop = true;
            this.easybusNavigationPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.easybusNavigationPanel1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.easybusNavigationPanel1.ImagePath = "\\Icons";
            this.easybusNavigationPanel1.IsRecordRunning = false;
            this.easybusNavigationPanel1.Location = new System.Drawing.Point(0, 0);
            this.easybusNavigationPanel1.MaximumModuleCount = ((short)(20));
            this.easybusNavigationPanel1.Name = "easybusNavigationPanel1";
            this.easybusNavigationPanel1.ShowNodeToolTips = true;
            this.easybusNavigationPanel1.Size = new System.Drawing.Size(390, 553);
            this.easybusNavigationPanel1.SystemLanguage = EASYBUSCommands.Sprache.English;
            this.easybusNavigationPanel1.TabIndex = 0;
            this.easybusNavigationPanel1.XMLPathAndFileName = null;
            this.easybusNavigationPanel1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.easybusNavigationPanel1_AfterSelect);
            this.easybusNavigationPanel1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.easybusNavigationPanel1_NodeMouseDoubleClick);
            // 
            // SidePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.easybusNavigationPanel1);
            this.Name = "SidePanel";
            this.Size = new System.Drawing.Size(390, 553);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
