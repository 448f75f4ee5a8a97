namespace ProgrammGerüst
{
    partial class Form1
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.ms_MainMenu = new System.Windows.Forms.MenuStrip();
            this.HM_Datei = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_DatenBankNeu = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_DatenBankAuswählen = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_DatenBankInformationen = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_DateiFehlerlisteDrucken = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_DateiBeenden = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_Einstellungen = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenProgramm = new System.Windows.Forms.ToolStripMenuItem();
            this.cb_EinstellungenSprache = new System.Windows.Forms.ToolStripComboBox();
            this.HM_EinstellungenDatenbank = new System.Windows.Forms.ToolStripMenuItem();
            this.cb_EinstellungenDatenbankTypAuswählen = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.HM_EinstellungenDatenbankVerbindungTesten = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.HM_EinstellungenDatenbankDatenbankLeeren = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenDatenbankDatenbankLöschen = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenCOMPort = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenModuleAuswaehlen = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenDrucker = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenBericht = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenBerichtDiagramm = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenBerichtTabelle = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenBerichtFehlerliste = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenBerichtKommentare = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenFehlerliste = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenFehlerlisteAnzeigen = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_EinstellungenFehlerlisteLeeren = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_Ansicht = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_AnsichtNavigationsPanelAnzeigen = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_AnsichtTabellenAnsicht = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_Aufzeichnung = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_AufzeichnungStarten = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_AufzeichnungStoppen = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_AufzeichnungPausieren = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_Tools = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_ToolsDataViewer = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_Fenster = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_FensterUntereinander = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_FensterUnsichtbar = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_Hilfe = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_HelpQuestionMark = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_HelpShortReference = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_HelpSystemInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_ReportABugViaFile = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_ReportABugViaInternet = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_UserManual = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_Sprache = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_SpracheEnglisch = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_SpracheDeutsch = new System.Windows.Forms.ToolStripMenuItem();
            this.HM_SpracheTschechisch = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tssl_Info = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssp_ProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tssl_DataBaseInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssp_CPULoad = new System.Windows.Forms.ToolStripProgressBar();
            this.tssl_CPULastUndUpdateZyklus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssl_DataBaseValues = new System.Windows.Forms.ToolStripStatusLabel();
            this.ts_ToolBar = new System.Windows.Forms.ToolStrip();
            this.tbb_NeueAufzeichnungStarten = new System.Windows.Forms.ToolStripButton();
            this.tbb_AktuelleAufzeichnungUnterbrechen = new System.Windows.Forms.ToolStripButton();
            this.tbb_AktuelleAufzeichnungStoppen = new System.Windows.Forms.ToolStripButton();
            this.toolStripPanel2 = new System.Windows.Forms.ToolStripPanel();
            this.rtb_ErrorAndStatusMessages = new System.Windows.Forms.RichTextBox();
            this.b_PopulateChart = new System.Windows.Forms.Button();
            this.b_PopulateDataGrid = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.sp_NavigationPanel = new SideNavigationPanel.SidePanel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.ms_MainMenu.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.ts_ToolBar.SuspendLayout();
            this.toolStripPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ms_MainMenu
            // 
            this.ms_MainMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ms_MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_Datei,
            this.HM_Einstellungen,
            this.HM_Ansicht,
            this.HM_Aufzeichnung,
            this.HM_Tools,
            this.HM_Fenster,
            this.HM_Hilfe,
            this.HM_Sprache});
            this.ms_MainMenu.Location = new System.Drawing.Point(0, 0);
            this.ms_MainMenu.MdiWindowListItem = this.HM_Fenster;
            this.ms_MainMenu.Name = "ms_MainMenu";
            this.ms_MainMenu.Size = new System.Drawing.Size(826, 24);
            this.ms_MainMenu.TabIndex = 0;
            this.ms_MainMenu.Text = "menuStrip1";
            this.ms_MainMenu.MenuDeactivate += new System.EventHandler(this.ms_MainMenu_MenuDeactivate);
            // 
            // HM_Datei
            // 
            this.HM_Datei.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_DatenBankNeu,
            this.HM_DatenBankAuswählen,
            this.HM_DatenBankInformationen,
            this.HM_DateiFehlerlisteDrucken,
            this.HM_DateiBeenden});
            this.HM_Datei.Name = "HM_Datei";
            this.HM_Datei.Size = new System.Drawing.Size(71, 20);
            this.HM_Datei.Text = "HM_Datei";
            // 
            // HM_DatenBankNeu
            // 
            this.HM_DatenBankNeu.Name = "HM_DatenBankNeu";
            this.HM_DatenBankNeu.Size = new System.Drawing.Size(232, 22);
            this.HM_DatenBankNeu.Text = "HM_DateiNeu";
            this.HM_DatenBankNeu.Click += new System.EventHandler(this.HM_DateiNeu_Click);
            // 
            // HM_DatenBankAuswählen
            // 
            this.HM_DatenBankAuswählen.Name = "HM_DatenBankAuswählen";
            this.HM_DatenBankAuswählen.Size = new System.Drawing.Size(232, 22);
            this.HM_DatenBankAuswählen.Text = "HM_DatenBankAuswählen";
            this.HM_DatenBankAuswählen.Click += new System.EventHandler(this.HM_DateiLaden_Click);
            // 
            // HM_DatenBankInformationen
            // 
            this.HM_DatenBankInformationen.Name = "HM_DatenBankInformationen";
            this.HM_DatenBankInformationen.Size = new System.Drawing.Size(232, 22);
            this.HM_DatenBankInformationen.Text = "HM_DatenBankInformationen";
            this.HM_DatenBankInformationen.Click += new System.EventHandler(this.HM_DateiInformationen_Click);
            // 
            // HM_DateiFehlerlisteDrucken
            // 
            this.HM_DateiFehlerlisteDrucken.Name = "HM_DateiFehlerlisteDrucken";
            this.HM_DateiFehlerlisteDrucken.Size = new System.Drawing.Size(232, 22);
            this.HM_DateiFehlerlisteDrucken.Text = "HM_DateiFehlerlisteDrucken";
            this.HM_DateiFehlerlisteDrucken.Visible = false;
            // 
            // HM_DateiBeenden
            // 
            this.HM_DateiBeenden.Name = "HM_DateiBeenden";
            this.HM_DateiBeenden.Size = new System.Drawing.Size(232, 22);
            this.HM_DateiBeenden.Text = "HM_DateiBeenden";
            this.HM_DateiBeenden.Click += new System.EventHandler(this.HM_DateiBeenden_Click);
            // 
            // HM_Einstellungen
            // 
            this.HM_Einstellungen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_Einstellungen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_EinstellungenProgramm,
            this.cb_EinstellungenSprache,
            this.HM_EinstellungenDatenbank,
            this.HM_EinstellungenCOMPort,
            this.HM_EinstellungenModuleAuswaehlen,
            this.HM_EinstellungenDrucker,
            this.HM_EinstellungenBericht,
            this.HM_EinstellungenFehlerliste});
            this.HM_Einstellungen.Name = "HM_Einstellungen";
            this.HM_Einstellungen.Size = new System.Drawing.Size(115, 20);
            this.HM_Einstellungen.Text = "HM_Einstellungen";
            // 
            // HM_EinstellungenProgramm
            // 
            this.HM_EinstellungenProgramm.Name = "HM_EinstellungenProgramm";
            this.HM_EinstellungenProgramm.Size = new System.Drawing.Size(275, 22);
            this.HM_EinstellungenProgramm.Text = "HM_EinstellungenProgramm";
            this.HM_EinstellungenProgramm.Click += new System.EventHandler(this.HM_EinstellungenProgramm_Click);
            // 
            // cb_EinstellungenSprache
            // 
            this.cb_EinstellungenSprache.Name = "cb_EinstellungenSprache";
            this.cb_EinstellungenSprache.Size = new System.Drawing.Size(121, 23);
            this.cb_EinstellungenSprache.Visible = false;
            // 
            // HM_EinstellungenDatenbank
            // 
            this.HM_EinstellungenDatenbank.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cb_EinstellungenDatenbankTypAuswählen,
            this.toolStripSeparator1,
            this.HM_EinstellungenDatenbankVerbindungTesten,
            this.toolStripSeparator2,
            this.HM_EinstellungenDatenbankDatenbankLeeren,
            this.HM_EinstellungenDatenbankDatenbankLöschen});
            this.HM_EinstellungenDatenbank.Name = "HM_EinstellungenDatenbank";
            this.HM_EinstellungenDatenbank.Size = new System.Drawing.Size(275, 22);
            this.HM_EinstellungenDatenbank.Text = "HM_EinstellungenDatenbank";
            this.HM_EinstellungenDatenbank.Visible = false;
            // 
            // cb_EinstellungenDatenbankTypAuswählen
            // 
            this.cb_EinstellungenDatenbankTypAuswählen.Name = "cb_EinstellungenDatenbankTypAuswählen";
            this.cb_EinstellungenDatenbankTypAuswählen.Size = new System.Drawing.Size(121, 23);
            this.cb_EinstellungenDatenbankTypAuswählen.SelectedIndexChanged += new System.EventHandler(this.cb_EinstellungenDatenbankTypAuswählen_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(325, 6);
            // 
            // HM_EinstellungenDatenbankVerbindungTesten
            // 
            this.HM_EinstellungenDatenbankVerbindungTesten.Name = "HM_EinstellungenDatenbankVerbindungTesten";
            this.HM_EinstellungenDatenbankVerbindungTesten.Size = new System.Drawing.Size(328, 22);
            this.HM_EinstellungenDatenbankVerbindungTesten.Text = "HM_EinstellungenDatenbankVerbindungTesten";
            this.HM_EinstellungenDatenbankVerbindungTesten.Click += new System.EventHandler(this.HM_EinstellungenDatenbankVerbindungTesten_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(325, 6);
            // 
            // HM_EinstellungenDatenbankDatenbankLeeren
            // 
            this.HM_EinstellungenDatenbankDatenbankLeeren.Name = "HM_EinstellungenDatenbankDatenbankLeeren";
            this.HM_EinstellungenDatenbankDatenbankLeeren.Size = new System.Drawing.Size(328, 22);
            this.HM_EinstellungenDatenbankDatenbankLeeren.Text = "HM_EinstellungenDatenbankDatenbankLeeren";
            // 
            // HM_EinstellungenDatenbankDatenbankLöschen
            // 
            this.HM_EinstellungenDatenbankDatenbankLöschen.Name = "HM_EinstellungenDatenbankDatenbankLöschen";
            this.HM_EinstellungenDatenbankDatenbankLöschen.Size = new System.Drawing.Size(328, 22);
            this.HM_EinstellungenDatenbankDatenbankLöschen.Text = "HM_EinstellungenDatenbankDatenbankLöschen";
            // 
            // HM_EinstellungenCOMPort
            // 
            this.HM_EinstellungenCOMPort.Name = "HM_EinstellungenCOMPort";
            this.HM_EinstellungenCOMPort.Size = new System.Drawing.Size(275, 22);
            this.HM_EinstellungenCOMPort.Text = "HM_EinstellungenCOMPort";
            this.HM_EinstellungenCOMPort.Visible = false;
            this.HM_EinstellungenCOMPort.Click += new System.EventHandler(this.HM_EinstellungenCOMPort_Click);
            // 
            // HM_EinstellungenModuleAuswaehlen
            // 
            this.HM_EinstellungenModuleAuswaehlen.Name = "HM_EinstellungenModuleAuswaehlen";
            this.HM_EinstellungenModuleAuswaehlen.Size = new System.Drawing.Size(275, 22);
            this.HM_EinstellungenModuleAuswaehlen.Text = "HM_EinstellungenModuleAuswaehlen";
            this.HM_EinstellungenModuleAuswaehlen.Visible = false;
            this.HM_EinstellungenModuleAuswaehlen.Click += new System.EventHandler(this.HM_EinstellungenModuleAuswaehlen_Click);
            // 
            // HM_EinstellungenDrucker
            // 
            this.HM_EinstellungenDrucker.Name = "HM_EinstellungenDrucker";
            this.HM_EinstellungenDrucker.Size = new System.Drawing.Size(275, 22);
            this.HM_EinstellungenDrucker.Text = "HM_EinstellungenDrucker";
            this.HM_EinstellungenDrucker.Visible = false;
            // 
            // HM_EinstellungenBericht
            // 
            this.HM_EinstellungenBericht.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_EinstellungenBerichtDiagramm,
            this.HM_EinstellungenBerichtTabelle,
            this.HM_EinstellungenBerichtFehlerliste,
            this.HM_EinstellungenBerichtKommentare});
            this.HM_EinstellungenBericht.Name = "HM_EinstellungenBericht";
            this.HM_EinstellungenBericht.Size = new System.Drawing.Size(275, 22);
            this.HM_EinstellungenBericht.Text = "HM_EinstellungenBericht";
            this.HM_EinstellungenBericht.Visible = false;
            // 
            // HM_EinstellungenBerichtDiagramm
            // 
            this.HM_EinstellungenBerichtDiagramm.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_EinstellungenBerichtDiagramm.CheckOnClick = true;
            this.HM_EinstellungenBerichtDiagramm.Name = "HM_EinstellungenBerichtDiagramm";
            this.HM_EinstellungenBerichtDiagramm.Size = new System.Drawing.Size(276, 22);
            this.HM_EinstellungenBerichtDiagramm.Text = "HM_EinstellungenBerichtDiagramm";
            // 
            // HM_EinstellungenBerichtTabelle
            // 
            this.HM_EinstellungenBerichtTabelle.Checked = true;
            this.HM_EinstellungenBerichtTabelle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_EinstellungenBerichtTabelle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HM_EinstellungenBerichtTabelle.CheckOnClick = true;
            this.HM_EinstellungenBerichtTabelle.Name = "HM_EinstellungenBerichtTabelle";
            this.HM_EinstellungenBerichtTabelle.Size = new System.Drawing.Size(276, 22);
            this.HM_EinstellungenBerichtTabelle.Text = "HM_EinstellungenBerichtTabelle";
            // 
            // HM_EinstellungenBerichtFehlerliste
            // 
            this.HM_EinstellungenBerichtFehlerliste.Checked = true;
            this.HM_EinstellungenBerichtFehlerliste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_EinstellungenBerichtFehlerliste.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HM_EinstellungenBerichtFehlerliste.CheckOnClick = true;
            this.HM_EinstellungenBerichtFehlerliste.Name = "HM_EinstellungenBerichtFehlerliste";
            this.HM_EinstellungenBerichtFehlerliste.Size = new System.Drawing.Size(276, 22);
            this.HM_EinstellungenBerichtFehlerliste.Text = "HM_EinstellungenBerichtFehlerliste";
            // 
            // HM_EinstellungenBerichtKommentare
            // 
            this.HM_EinstellungenBerichtKommentare.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_EinstellungenBerichtKommentare.CheckOnClick = true;
            this.HM_EinstellungenBerichtKommentare.Name = "HM_EinstellungenBerichtKommentare";
            this.HM_EinstellungenBerichtKommentare.Size = new System.Drawing.Size(276, 22);
            this.HM_EinstellungenBerichtKommentare.Text = "HM_EinstellungenBerichtKommentare";
            // 
            // HM_EinstellungenFehlerliste
            // 
            this.HM_EinstellungenFehlerliste.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_EinstellungenFehlerlisteAnzeigen,
            this.HM_EinstellungenFehlerlisteLeeren});
            this.HM_EinstellungenFehlerliste.Name = "HM_EinstellungenFehlerliste";
            this.HM_EinstellungenFehlerliste.Size = new System.Drawing.Size(275, 22);
            this.HM_EinstellungenFehlerliste.Text = "HM_EinstellungenFehlerliste";
            this.HM_EinstellungenFehlerliste.Visible = false;
            // 
            // HM_EinstellungenFehlerlisteAnzeigen
            // 
            this.HM_EinstellungenFehlerlisteAnzeigen.Checked = true;
            this.HM_EinstellungenFehlerlisteAnzeigen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_EinstellungenFehlerlisteAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HM_EinstellungenFehlerlisteAnzeigen.CheckOnClick = true;
            this.HM_EinstellungenFehlerlisteAnzeigen.Name = "HM_EinstellungenFehlerlisteAnzeigen";
            this.HM_EinstellungenFehlerlisteAnzeigen.Size = new System.Drawing.Size(272, 22);
            this.HM_EinstellungenFehlerlisteAnzeigen.Text = "HM_EinstellungenFehlerlisteAnzeigen";
            // 
            // HM_EinstellungenFehlerlisteLeeren
            // 
            this.HM_EinstellungenFehlerlisteLeeren.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_EinstellungenFehlerlisteLeeren.Name = "HM_EinstellungenFehlerlisteLeeren";
            this.HM_EinstellungenFehlerlisteLeeren.Size = new System.Drawing.Size(272, 22);
            this.HM_EinstellungenFehlerlisteLeeren.Text = "HM_EinstellungenFehlerlisteLeeren";
            // 
            // HM_Ansicht
            // 
            this.HM_Ansicht.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_AnsichtNavigationsPanelAnzeigen,
            this.HM_AnsichtTabellenAnsicht});
            this.HM_Ansicht.Name = "HM_Ansicht";
            this.HM_Ansicht.Size = new System.Drawing.Size(84, 20);
            this.HM_Ansicht.Text = "HM_Ansicht";
            // 
            // HM_AnsichtNavigationsPanelAnzeigen
            // 
            this.HM_AnsichtNavigationsPanelAnzeigen.Checked = true;
            this.HM_AnsichtNavigationsPanelAnzeigen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_AnsichtNavigationsPanelAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HM_AnsichtNavigationsPanelAnzeigen.CheckOnClick = true;
            this.HM_AnsichtNavigationsPanelAnzeigen.Name = "HM_AnsichtNavigationsPanelAnzeigen";
            this.HM_AnsichtNavigationsPanelAnzeigen.Size = new System.Drawing.Size(280, 22);
            this.HM_AnsichtNavigationsPanelAnzeigen.Text = "HM_AnsichtNavigationsPanelAnzeigen";
            this.HM_AnsichtNavigationsPanelAnzeigen.Click += new System.EventHandler(this.hMAnsichtNavigationsPanelAnzeigenToolStripMenuItem_Click);
            // 
            // HM_AnsichtTabellenAnsicht
            // 
            this.HM_AnsichtTabellenAnsicht.Name = "HM_AnsichtTabellenAnsicht";
            this.HM_AnsichtTabellenAnsicht.Size = new System.Drawing.Size(280, 22);
            this.HM_AnsichtTabellenAnsicht.Text = "HM_AnsichtTabellenAnsicht";
            this.HM_AnsichtTabellenAnsicht.Click += new System.EventHandler(this.HM_AnsichtTabellenAnsicht_Click);
            // 
            // HM_Aufzeichnung
            // 
            this.HM_Aufzeichnung.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_AufzeichnungStarten,
            this.HM_AufzeichnungStoppen,
            this.HM_AufzeichnungPausieren});
            this.HM_Aufzeichnung.Name = "HM_Aufzeichnung";
            this.HM_Aufzeichnung.Size = new System.Drawing.Size(118, 20);
            this.HM_Aufzeichnung.Text = "HM_Aufzeichnung";
            // 
            // HM_AufzeichnungStarten
            // 
            this.HM_AufzeichnungStarten.Name = "HM_AufzeichnungStarten";
            this.HM_AufzeichnungStarten.Size = new System.Drawing.Size(224, 22);
            this.HM_AufzeichnungStarten.Text = "HM_AufzeichnungStarten";
            this.HM_AufzeichnungStarten.Click += new System.EventHandler(this.HM_AufzeichnungStarten_Click);
            // 
            // HM_AufzeichnungStoppen
            // 
            this.HM_AufzeichnungStoppen.Name = "HM_AufzeichnungStoppen";
            this.HM_AufzeichnungStoppen.Size = new System.Drawing.Size(224, 22);
            this.HM_AufzeichnungStoppen.Text = "HM_AufzeichnungStoppen";
            this.HM_AufzeichnungStoppen.Click += new System.EventHandler(this.HM_AufzeichnungStoppen_Click);
            // 
            // HM_AufzeichnungPausieren
            // 
            this.HM_AufzeichnungPausieren.Name = "HM_AufzeichnungPausieren";
            this.HM_AufzeichnungPausieren.Size = new System.Drawing.Size(224, 22);
            this.HM_AufzeichnungPausieren.Text = "HM_AufzeichnungPausieren";
            this.HM_AufzeichnungPausieren.Visible = false;
            this.HM_AufzeichnungPausieren.Click += new System.EventHandler(this.HM_AufzeichnungPausieren_Click);
            // 
            // HM_Tools
            // 
            this.HM_Tools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_ToolsDataViewer});
            this.HM_Tools.Name = "HM_Tools";
            this.HM_Tools.Size = new System.Drawing.Size(73, 20);
            this.HM_Tools.Text = "HM_Tools";
            // 
            // HM_ToolsDataViewer
            // 
            this.HM_ToolsDataViewer.Name = "HM_ToolsDataViewer";
            this.HM_ToolsDataViewer.Size = new System.Drawing.Size(187, 22);
            this.HM_ToolsDataViewer.Text = "HM_ToolsDataViewer";
            this.HM_ToolsDataViewer.Click += new System.EventHandler(this.HM_ToolsDataViewer_Click);
            // 
            // HM_Fenster
            // 
            this.HM_Fenster.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_Fenster.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_FensterUntereinander,
            this.HM_FensterUnsichtbar});
            this.HM_Fenster.Name = "HM_Fenster";
            this.HM_Fenster.Size = new System.Drawing.Size(82, 20);
            this.HM_Fenster.Text = "HM_Fenster";
            // 
            // HM_FensterUntereinander
            // 
            this.HM_FensterUntereinander.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_FensterUntereinander.Name = "HM_FensterUntereinander";
            this.HM_FensterUntereinander.Size = new System.Drawing.Size(212, 22);
            this.HM_FensterUntereinander.Text = "HM_FensterUntereinander";
            this.HM_FensterUntereinander.Click += new System.EventHandler(this.untereinanderToolStripMenuItem_Click);
            // 
            // HM_FensterUnsichtbar
            // 
            this.HM_FensterUnsichtbar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_FensterUnsichtbar.Name = "HM_FensterUnsichtbar";
            this.HM_FensterUnsichtbar.Size = new System.Drawing.Size(212, 22);
            this.HM_FensterUnsichtbar.Text = "HM_FensterUnsichtbar";
            this.HM_FensterUnsichtbar.Visible = false;
            this.HM_FensterUnsichtbar.Click += new System.EventHandler(this.unsichtbarToolStripMenuItem_Click);
            // 
            // HM_Hilfe
            // 
            this.HM_Hilfe.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_Hilfe.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_HelpQuestionMark,
            this.HM_HelpShortReference,
            this.HM_HelpSystemInformation,
            this.HM_ReportABugViaFile,
            this.HM_ReportABugViaInternet,
            this.HM_UserManual});
            this.HM_Hilfe.Name = "HM_Hilfe";
            this.HM_Hilfe.Size = new System.Drawing.Size(69, 20);
            this.HM_Hilfe.Text = "HM_Hilfe";
            // 
            // HM_HelpQuestionMark
            // 
            this.HM_HelpQuestionMark.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_HelpQuestionMark.Name = "HM_HelpQuestionMark";
            this.HM_HelpQuestionMark.Size = new System.Drawing.Size(225, 22);
            this.HM_HelpQuestionMark.Text = "HM_HelpQuestionMark";
            this.HM_HelpQuestionMark.Click += new System.EventHandler(this.HM_HelpQuestionMark_Click);
            // 
            // HM_HelpShortReference
            // 
            this.HM_HelpShortReference.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_HelpShortReference.Name = "HM_HelpShortReference";
            this.HM_HelpShortReference.Size = new System.Drawing.Size(225, 22);
            this.HM_HelpShortReference.Text = "HM_HelpShortReference";
            this.HM_HelpShortReference.Visible = false;
            this.HM_HelpShortReference.Click += new System.EventHandler(this.HM_HelpShortReference_Click);
            // 
            // HM_HelpSystemInformation
            // 
            this.HM_HelpSystemInformation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.HM_HelpSystemInformation.Name = "HM_HelpSystemInformation";
            this.HM_HelpSystemInformation.Size = new System.Drawing.Size(225, 22);
            this.HM_HelpSystemInformation.Text = "HM_HelpSystemInformation";
            this.HM_HelpSystemInformation.Visible = false;
            this.HM_HelpSystemInformation.Click += new System.EventHandler(this.HM_HelpSystemInformation_Click);
            // 
            // HM_ReportABugViaFile
            // 
            this.HM_ReportABugViaFile.Name = "HM_ReportABugViaFile";
            this.HM_ReportABugViaFile.Size = new System.Drawing.Size(225, 22);
            this.HM_ReportABugViaFile.Text = "HM_ReportABugViaFile";
            this.HM_ReportABugViaFile.Visible = false;
            this.HM_ReportABugViaFile.Click += new System.EventHandler(this.hMReportABugToFileToolStripMenuItem_Click);
            // 
            // HM_ReportABugViaInternet
            // 
            this.HM_ReportABugViaInternet.Name = "HM_ReportABugViaInternet";
            this.HM_ReportABugViaInternet.Size = new System.Drawing.Size(225, 22);
            this.HM_ReportABugViaInternet.Text = "HM_ReportABugViaInternet";
            this.HM_ReportABugViaInternet.Visible = false;
            this.HM_ReportABugViaInternet.Click += new System.EventHandler(this.hMReportABugViaInternetToolStripMenuItem_Click);
            // 
            // HM_UserManual
            // 
            this.HM_UserManual.Name = "HM_UserManual";
            this.HM_UserManual.Size = new System.Drawing.Size(225, 22);
            this.HM_UserManual.Text = "HM_UserManual";
            this.HM_UserManual.Click += new System.EventHandler(this.HM_UserManual_Click);
            // 
            // HM_Sprache
            // 
            this.HM_Sprache.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HM_SpracheEnglisch,
            this.HM_SpracheDeutsch,
            this.HM_SpracheTschechisch});
            this.HM_Sprache.Name = "HM_Sprache";
            this.HM_Sprache.Size = new System.Drawing.Size(86, 20);
            this.HM_Sprache.Text = "HM_Sprache";
            // 
            // HM_SpracheEnglisch
            // 
            this.HM_SpracheEnglisch.Name = "HM_SpracheEnglisch";
            this.HM_SpracheEnglisch.Size = new System.Drawing.Size(206, 22);
            this.HM_SpracheEnglisch.Text = "HM_SpracheEnglisch";
            this.HM_SpracheEnglisch.Click += new System.EventHandler(this.HM_SpracheEnglisch_Click);
            // 
            // HM_SpracheDeutsch
            // 
            this.HM_SpracheDeutsch.Checked = true;
            this.HM_SpracheDeutsch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HM_SpracheDeutsch.Name = "HM_SpracheDeutsch";
            this.HM_SpracheDeutsch.Size = new System.Drawing.Size(206, 22);
            this.HM_SpracheDeutsch.Text = "HM_SpracheDeutsch";
            this.HM_SpracheDeutsch.Click += new System.EventHandler(this.HM_SpracheDeutsch_Click);
            // 
            // HM_SpracheTschechisch
            // 
            this.HM_SpracheTschechisch.Name = "HM_SpracheTschechisch";
            this.HM_SpracheTschechisch.Size = new System.Drawing.Size(206, 22);
            this.HM_SpracheTschechisch.Text = "HM_SpracheTschechisch";
            this.HM_SpracheTschechisch.Click += new System.EventHandler(this.HM_SpracheTschechisch_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssl_Info,
            this.tssp_ProgressBar,
            this.tssl_DataBaseInfo,
            this.tssp_CPULoad,
            this.tssl_CPULastUndUpdateZyklus,
            this.tssl_DataBaseValues});
            this.statusStrip1.Location = new System.Drawing.Point(0, 662);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.statusStrip1.Size = new System.Drawing.Size(826, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tssl_Info
            // 
            this.tssl_Info.Name = "tssl_Info";
            this.tssl_Info.Size = new System.Drawing.Size(50, 17);
            this.tssl_Info.Text = "tssl_Info";
            this.tssl_Info.Visible = false;
            // 
            // tssp_ProgressBar
            // 
            this.tssp_ProgressBar.Name = "tssp_ProgressBar";
            this.tssp_ProgressBar.Size = new System.Drawing.Size(500, 16);
            this.tssp_ProgressBar.Visible = false;
            // 
            // tssl_DataBaseInfo
            // 
            this.tssl_DataBaseInfo.Name = "tssl_DataBaseInfo";
            this.tssl_DataBaseInfo.Size = new System.Drawing.Size(98, 17);
            this.tssl_DataBaseInfo.Text = "tssl_DataBaseInfo";
            this.tssl_DataBaseInfo.Visible = false;
            // 
            // tssp_CPULoad
            // 
            this.tssp_CPULoad.Name = "tssp_CPULoad";
            this.tssp_CPULoad.Size = new System.Drawing.Size(100, 16);
            this.tssp_CPULoad.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.tssp_CPULoad.Visible = false;
            // 
            // tssl_CPULastUndUpdateZyklus
            // 
            this.tssl_CPULastUndUpdateZyklus.Name = "tssl_CPULastUndUpdateZyklus";
            this.tssl_CPULastUndUpdateZyklus.Size = new System.Drawing.Size(118, 17);
            this.tssl_CPULastUndUpdateZyklus.Text = "toolStripStatusLabel1";
            this.tssl_CPULastUndUpdateZyklus.Visible = false;
            // 
            // tssl_DataBaseValues
            // 
            this.tssl_DataBaseValues.Name = "tssl_DataBaseValues";
            this.tssl_DataBaseValues.Size = new System.Drawing.Size(111, 17);
            this.tssl_DataBaseValues.Text = "tssl_DataBaseValues";
            this.tssl_DataBaseValues.Visible = false;
            // 
            // ts_ToolBar
            // 
            this.ts_ToolBar.Dock = System.Windows.Forms.DockStyle.None;
            this.ts_ToolBar.ImageScalingSize = new System.Drawing.Size(27, 27);
            this.ts_ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbb_NeueAufzeichnungStarten,
            this.tbb_AktuelleAufzeichnungUnterbrechen,
            this.tbb_AktuelleAufzeichnungStoppen});
            this.ts_ToolBar.Location = new System.Drawing.Point(3, 0);
            this.ts_ToolBar.Name = "ts_ToolBar";
            this.ts_ToolBar.Size = new System.Drawing.Size(74, 34);
            this.ts_ToolBar.TabIndex = 2;
            this.ts_ToolBar.Text = "toolStrip1";
            // 
            // tbb_NeueAufzeichnungStarten
            // 
            this.tbb_NeueAufzeichnungStarten.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_NeueAufzeichnungStarten.Image = ((System.Drawing.Image)(resources.GetObject("tbb_NeueAufzeichnungStarten.Image")));
            this.tbb_NeueAufzeichnungStarten.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_NeueAufzeichnungStarten.Name = "tbb_NeueAufzeichnungStarten";
            this.tbb_NeueAufzeichnungStarten.Size = new System.Drawing.Size(31, 31);
            this.tbb_NeueAufzeichnungStarten.Text = "toolStripButton1";
            this.tbb_NeueAufzeichnungStarten.Click += new System.EventHandler(this.tbb_NeueAufzeichnungStarten_Click);
            // 
            // tbb_AktuelleAufzeichnungUnterbrechen
            // 
            this.tbb_AktuelleAufzeichnungUnterbrechen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_AktuelleAufzeichnungUnterbrechen.Image = ((System.Drawing.Image)(resources.GetObject("tbb_AktuelleAufzeichnungUnterbrechen.Image")));
            this.tbb_AktuelleAufzeichnungUnterbrechen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_AktuelleAufzeichnungUnterbrechen.Name = "tbb_AktuelleAufzeichnungUnterbrechen";
            this.tbb_AktuelleAufzeichnungUnterbrechen.Size = new System.Drawing.Size(31, 31);
            this.tbb_AktuelleAufzeichnungUnterbrechen.Text = "toolStripButton2";
            this.tbb_AktuelleAufzeichnungUnterbrechen.Visible = false;
            // 
            // tbb_AktuelleAufzeichnungStoppen
            // 
            this.tbb_AktuelleAufzeichnungStoppen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbb_AktuelleAufzeichnungStoppen.Image = ((System.Drawing.Image)(resources.GetObject("tbb_AktuelleAufzeichnungStoppen.Image")));
            this.tbb_AktuelleAufzeichnungStoppen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbb_AktuelleAufzeichnungStoppen.Name = "tbb_AktuelleAufzeichnungStoppen";
            this.tbb_AktuelleAufzeichnungStoppen.Size = new System.Drawing.Size(31, 31);
            this.tbb_AktuelleAufzeichnungStoppen.Text = "toolStripButton3";
            this.tbb_AktuelleAufzeichnungStoppen.Click += new System.EventHandler(this.tbb_AktuelleAufzeichnungStoppen_Click);
            // 
            // toolStripPanel2
            // 
            this.toolStripPanel2.Controls.Add(this.ts_ToolBar);
            this.toolStripPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolStripPanel2.Location = new System.Drawing.Point(0, 24);
            this.toolStripPanel2.Name = "toolStripPanel2";
            this.toolStripPanel2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.toolStripPanel2.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.toolStripPanel2.Size = new System.Drawing.Size(826, 34);
            this.toolStripPanel2.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.toolStripPanel2_ControlAdded);
            // 
            // rtb_ErrorAndStatusMessages
            // 
            this.rtb_ErrorAndStatusMessages.Dock = System.Windows.Forms.DockStyle.Top;
            this.rtb_ErrorAndStatusMessages.Location = new System.Drawing.Point(0, 58);
            this.rtb_ErrorAndStatusMessages.Name = "rtb_ErrorAndStatusMessages";
            this.rtb_ErrorAndStatusMessages.ReadOnly = true;
            this.rtb_ErrorAndStatusMessages.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.rtb_ErrorAndStatusMessages.Size = new System.Drawing.Size(826, 38);
            this.rtb_ErrorAndStatusMessages.TabIndex = 11;
            this.rtb_ErrorAndStatusMessages.Text = "";
            // 
            // b_PopulateChart
            // 
            this.b_PopulateChart.Location = new System.Drawing.Point(739, 170);
            this.b_PopulateChart.Name = "b_PopulateChart";
            this.b_PopulateChart.Size = new System.Drawing.Size(75, 23);
            this.b_PopulateChart.TabIndex = 15;
            this.b_PopulateChart.Text = "Populate";
            this.b_PopulateChart.UseVisualStyleBackColor = true;
            this.b_PopulateChart.Visible = false;
            this.b_PopulateChart.Click += new System.EventHandler(this.b_PopulateChart_Click);
            // 
            // b_PopulateDataGrid
            // 
            this.b_PopulateDataGrid.Location = new System.Drawing.Point(739, 141);
            this.b_PopulateDataGrid.Name = "b_PopulateDataGrid";
            this.b_PopulateDataGrid.Size = new System.Drawing.Size(75, 23);
            this.b_PopulateDataGrid.TabIndex = 20;
            this.b_PopulateDataGrid.Text = "Populate";
            this.b_PopulateDataGrid.UseVisualStyleBackColor = true;
            this.b_PopulateDataGrid.Visible = false;
            this.b_PopulateDataGrid.Click += new System.EventHandler(this.b_PopulateDataGrid_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(739, 199);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 22;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // OpenFileDialog
            // 
            this.OpenFileDialog.DefaultExt = "db3";
            this.OpenFileDialog.FileName = "OpenFileDialog";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.sp_NavigationPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 96);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(311, 566);
            this.panel1.TabIndex = 26;
            // 
            // sp_NavigationPanel
            // 
            this.sp_NavigationPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.sp_NavigationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sp_NavigationPanel.ImagePath = "\\Icons";
            this.sp_NavigationPanel.IsRecordRunning = false;
            this.sp_NavigationPanel.Location = new System.Drawing.Point(0, 0);
            this.sp_NavigationPanel.MaximumModuleCount = ((short)(20));
            this.sp_NavigationPanel.Name = "sp_NavigationPanel";
            this.sp_NavigationPanel.Size = new System.Drawing.Size(311, 566);
            this.sp_NavigationPanel.SystemLanguage = EASYBUSCommands.Sprache.German;
            this.sp_NavigationPanel.TabIndex = 8;
            this.sp_NavigationPanel.XMLPathAndFileName = null;
            this.sp_NavigationPanel.evh_ModuleDoubleClicked += new System.EventHandler(this.sp_NavigationPanel_evh_ModuleDoubleClicked);
            this.sp_NavigationPanel.evh_CollapseModuleSelection += new System.EventHandler(this.sp_NavigationPanel_evh_CollapseModuleSelection);
            this.sp_NavigationPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.sp_NavigationPanel_Scroll);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(311, 96);
            this.splitter1.MinExtra = 0;
            this.splitter1.MinSize = 0;
            this.splitter1.Name = "splitter1";
            this.splitter1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.splitter1.Size = new System.Drawing.Size(3, 566);
            this.splitter1.TabIndex = 27;
            this.splitter1.TabStop = false;
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            this.splitter1.DoubleClick += new System.EventHandler(this.splitter1_DoubleClick);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(314, 96);
            this.splitter2.MinExtra = 0;
            this.splitter2.MinSize = 0;
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(512, 3);
            this.splitter2.TabIndex = 30;
            this.splitter2.TabStop = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(826, 684);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.rtb_ErrorAndStatusMessages);
            this.Controls.Add(this.toolStripPanel2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.ms_MainMenu);
            this.Controls.Add(this.b_PopulateDataGrid);
            this.Controls.Add(this.b_PopulateChart);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.ms_MainMenu;
            this.Name = "Form1";
            this.Text = "EBS 20M";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.ms_MainMenu.ResumeLayout(false);
            this.ms_MainMenu.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ts_ToolBar.ResumeLayout(false);
            this.ts_ToolBar.PerformLayout();
            this.toolStripPanel2.ResumeLayout(false);
            this.toolStripPanel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
 }
