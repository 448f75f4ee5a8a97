/*
 * Tools → DataViewer: a non-modal window that shows the recorded values of a database. It works on
 * a copy of the file in My Documents\db3_Temp\, so a running recording is not disturbed; the tree
 * (MIDModulChild DataBaseTreeViewer) lists sensors and records, and the values of the ticked records fill the
 * table. The window makes itself visible only when the copy could be made. On closing it raises
 * evh_FormClosed with the copy's path, so that the main window deletes the copy.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DataCollector;
using EASYBUSCommands;
using EBS20MGlobals;
using MIDModulChild;
using NeedfulThings;
using UniversalDataBaseConnection;

namespace ProgrammGerüst
{
    public class DataViewer : Form
    {
        public event EventHandler evh_FormClosed;

        public cl_EBS20MSettings Settings;

        private DataBaseTreeViewer dbtv_Datenbank = new DataBaseTreeViewer();
        private DataGridView dgv_Messwerte = new DataGridView();
        private DataBase priv_DataBase;
        private string priv_str_Kopie;

        public DataViewer(string param_str_XMLPathAndFileName, Sprache param_SystemLanguage, string param_str_DataBaseName, bool param_b_RecordIsRunning)
        {
            Size = new System.Drawing.Size(800, 500);
            dbtv_Datenbank.Dock = DockStyle.Left;
            dbtv_Datenbank.Width = 300;
            dgv_Messwerte.Dock = DockStyle.Fill;
            dgv_Messwerte.ReadOnly = true;
            Controls.Add(dgv_Messwerte);
            Controls.Add(dbtv_Datenbank);
            XMLPathAndFileName = param_str_XMLPathAndFileName;
            SystemLanguage = param_SystemLanguage;
            if (File.Exists(param_str_DataBaseName))
            {
                string lstr_TempPath = SystemInfo.DirectoryPath.MyDocuments + "\\db3_Temp\\";
                Directory.CreateDirectory(lstr_TempPath);
                priv_str_Kopie = lstr_TempPath + DateTime.UtcNow.Ticks + "_" + Path.GetFileName(param_str_DataBaseName);
                File.Copy(param_str_DataBaseName, priv_str_Kopie);
                priv_DataBase = new DataBase(DataBaseType.SQLite, priv_str_Kopie);
                Text = param_str_DataBaseName;
                dbtv_Datenbank.priv_str_PrivOriginalFileName = param_str_DataBaseName;
                dbtv_Datenbank.DataBasePathAndFileName = priv_str_Kopie;
                dbtv_Datenbank.SelectionChanged += dbtv_Datenbank_SelectionChanged;
                FormClosed += DataViewer_FormClosed;
                Visible = true;
            }
        }

        public string XMLPathAndFileName
        {
            get { return dbtv_Datenbank.XMLPathAndFileName; }
            set { dbtv_Datenbank.XMLPathAndFileName = value; }
        }

        public Sprache SystemLanguage
        {
            get { return dbtv_Datenbank.SystemLanguage; }
            set { dbtv_Datenbank.SystemLanguage = value; }
        }

        private void dbtv_Datenbank_SelectionChanged(object sender, EventArgs e)
        {
            EASYBUSNavigationPanel.cl_Tag[] lTags = dbtv_Datenbank.GetSelectedModules();
            DataSet lDataSet;
            DateTime[] ldt_Start, ldt_Stopp;
            priv_DataBase.GetDataSet(ref lTags, out lDataSet, out ldt_Start, out ldt_Stopp);
            dgv_Messwerte.DataSource = lDataSet.Tables.Count > 0 ? lDataSet.Tables[0] : null;
        }

        private void DataViewer_FormClosed(object sender, FormClosedEventArgs e)
        {
            NeedfulThings.Functions.RaiseEvent(evh_FormClosed, priv_str_Kopie);
        }
    }
}
