using NeedfulThings;
namespace MIDModulChild
{
    partial class DataBaseTreeViewer
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Benutzte Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlp_MainPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tv_DataBaseInfo = new System.Windows.Forms.TreeView();
            this.ls_SelectedInformation = new System.Windows.Forms.Label();
            this.rtb_SelectedInformation = new System.Windows.Forms.RichTextBox();
            this.tlp_MainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlp_MainPanel
            // 
            this.tlp_MainPanel.ColumnCount = 1;
            this.tlp_MainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_MainPanel.Controls.Add(this.tv_DataBaseInfo, 0, 0);
            this.tlp_MainPanel.Controls.Add(this.ls_SelectedInformation, 0, 1);
            this.tlp_MainPanel.Controls.Add(this.rtb_SelectedInformation, 0, 2);
            this.tlp_MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_MainPanel.Location = new System.Drawing.Point(0, 0);
            this.tlp_MainPanel.Name = "tlp_MainPanel";
            this.tlp_MainPanel.RowCount = 3;
            this.tlp_MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tlp_MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tlp_MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_MainPanel.Size = new System.Drawing.Size(365, 584);
            this.tlp_MainPanel.TabIndex = 0;
            // 
            // tv_DataBaseInfo
            // 
            this.tv_DataBaseInfo.CheckBoxes = true;
            this.tv_DataBaseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv_DataBaseInfo.Location = new System.Drawing.Point(3, 3);
            this.tv_DataBaseInfo.Name = "tv_DataBaseInfo";
            this.tv_DataBaseInfo.Size = new System.Drawing.Size(359, 418);
            this.tv_DataBaseInfo.TabIndex = 0;
            this.tv_DataBaseInfo.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.tv_DataBaseInfo.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // ls_SelectedInformation
            // 
            this.ls_SelectedInformation.AutoSize = true;
            this.ls_SelectedInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_SelectedInformation.Location = new System.Drawing.Point(3, 424);
            this.ls_SelectedInformation.Name = "ls_SelectedInformation";
            this.ls_SelectedInformation.Size = new System.Drawing.Size(359, 18);
            this.ls_SelectedInformation.TabIndex = 1;
            this.ls_SelectedInformation.Text = "%Informationen%";
            // 
            // rtb_SelectedInformation
            // 
            this.rtb_SelectedInformation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtb_SelectedInformation.DetectUrls = false;
            this.rtb_SelectedInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb_SelectedInformation.Location = new System.Drawing.Point(3, 445);
            this.rtb_SelectedInformation.Name = "rtb_SelectedInformation";
            this.rtb_SelectedInformation.ReadOnly = true;
            this.rtb_SelectedInformation.Size = new System.Drawing.Size(359, 136);
            this.rtb_SelectedInformation.TabIndex = 2;
            this.rtb_SelectedInformation.Text = "";
            // 
            // DataBaseTreeViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlp_MainPanel);
            this.Name = "DataBaseTreeViewer";
            this.Size = new System.Drawing.Size(365, 584);
            this.tlp_MainPanel.ResumeLayout(false);
            this.tlp_MainPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.TableLayoutPanel tlp_MainPanel;
        private System.Windows.Forms.TreeView tv_DataBaseInfo;
        private System.Windows.Forms.Label ls_SelectedInformation;
        private System.Windows.Forms.RichTextBox rtb_SelectedInformation;



    }
}
