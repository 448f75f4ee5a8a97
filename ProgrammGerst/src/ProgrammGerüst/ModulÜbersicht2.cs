/*
 * Overview of the modules in the running recording (Ansicht → TabellenAnsicht): an MDI child titled
 * as its menu entry, with one row per module (named as its module window names it, last value, unit,
 * time). MyTag sets the rows with the modules' last values; UpdateValues writes a received value into
 * the row of its module.
 */
using System;
using System.Windows.Forms;
using EASYBUSCommands;
using EBS20MGlobals;
using XML_Helper;

namespace ProgrammGerüst
{
    public class ModulÜbersicht2 : Form
    {
        private ListView lv_Module = new ListView();
        private EASYBUSNavigationPanel.cl_Tag[] priv_MyTag = new EASYBUSNavigationPanel.cl_Tag[0];

        public Sprache SystemLanguage;
        public string IconPathAndFileName;
        public string XMLPathAndFileName;

        public ModulÜbersicht2()
        {
            lv_Module.Dock = DockStyle.Fill;
            lv_Module.View = View.Details;
            lv_Module.FullRowSelect = true;
            Controls.Add(lv_Module);
        }

        /// <summary>
        /// The modules of the recording, one row each.
        /// </summary>
        public EASYBUSNavigationPanel.cl_Tag[] MyTag
        {
            get { return priv_MyTag; }
            set
            {
                priv_MyTag = value;
                string lstr_Titel;
                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "HM_AnsichtTabellenAnsicht", SystemLanguage.ToString(), out lstr_Titel);
                Text = lstr_Titel;
                lv_Module.Columns.Clear();
                foreach (string lstr_Label in new string[] { "Modul", "Messwert", "AnzeigeEinheit", "Zeit" })
                {
                    string lstr_Text;
                    XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, lstr_Label, SystemLanguage.ToString(), out lstr_Text);
                    lv_Module.Columns.Add(lstr_Text, 120);
                }
                lv_Module.Items.Clear();
                foreach (EASYBUSNavigationPanel.cl_Tag lclTag in priv_MyTag)
                {
                    // named as its module window names it: identification, then the module name if it has one
                    string lstr_Modul = lclTag.ModuleProperties.GetFullIdentification();
                    if (lclTag.ModuleProperties.ModuleName != "")
                    {
                        lstr_Modul = lstr_Modul + " - " + lclTag.ModuleProperties.ModuleName;
                    }
                    lv_Module.Items.Add(new ListViewItem(new string[] { lstr_Modul, lclTag.ModuleProperties.Last_dbl_MeasuringValue.ToString(),
                        EASYBUSFunctions.Functions.GetUnitString(lclTag.ModuleProperties.AnzeigeMessEinheit, SystemLanguage), lclTag.ModuleProperties.Last_dt_TimeOfValue.ToLocalTime().ToString() }));
                }
            }
        }

        /// <summary>
        /// Shows the value in the row of the module it belongs to.
        /// </summary>
        public void UpdateValues(cl_MeasuredValues param_Value)
        {
            for (int i = 0; i < priv_MyTag.Length; i++)
            {
                if (priv_MyTag[i].ModuleProperties.ModuleIndexInDatabase == param_Value.ModulIndex)
                {
                    lv_Module.Items[i].SubItems[1].Text = param_Value.FloatValue.ToString();
                    lv_Module.Items[i].SubItems[3].Text = param_Value.Time.ToLocalTime().ToString();
                }
            }
        }
    }
}
