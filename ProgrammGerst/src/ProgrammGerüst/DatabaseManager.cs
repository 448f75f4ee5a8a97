/*
 * Datei → Informationen: a modal window that shows the database file's information and content in
 * MIDModulChild's DataBaseTreeViewer. Created read-only while a recording runs: then no query is made and
 * only the file's name is shown.
 */
using System.Windows.Forms;
using EASYBUSCommands;
using MIDModulChild;

namespace ProgrammGerüst
{
    public class DatabaseManager : Form
    {
        private DataBaseTreeViewer dbtv_DatenbankInformation = new DataBaseTreeViewer();
        private bool priv_b_ReadOnly;

        public DatabaseManager(bool param_b_ReadOnly)
        {
            priv_b_ReadOnly = param_b_ReadOnly;
            Size = new System.Drawing.Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            dbtv_DatenbankInformation.Dock = DockStyle.Fill;
            Controls.Add(dbtv_DatenbankInformation);
        }

        public string XMLPathAndFileName
        {
            get { return dbtv_DatenbankInformation.XMLPathAndFileName; }
            set { dbtv_DatenbankInformation.XMLPathAndFileName = value; }
        }

        public Sprache SystemLanguage
        {
            get { return dbtv_DatenbankInformation.SystemLanguage; }
            set { dbtv_DatenbankInformation.SystemLanguage = value; }
        }

        public string DataBasePathAndFileName
        {
            get { return dbtv_DatenbankInformation.DataBasePathAndFileName; }
            set
            {
                Text = value;
                if (!priv_b_ReadOnly)
                {
                    dbtv_DatenbankInformation.DataBasePathAndFileName = value;
                }
            }
        }
    }
}
