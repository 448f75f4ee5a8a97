/*
 * Shows the latest readings of one module as a growing grid: a polling timer turns each changed
 * reading into a row of a DataTable, and the DataGridView, run in virtual mode, pulls cell values
 * from that table on demand. The module's change event only raises a flag. The 500 ms timer tick
 * on the UI thread does all the work: it reads the module's last time, value, error code and
 * status, formats them to text and trims the oldest rows. Grid columns are built in the
 * constructor, and column and
 * menu labels come from the XML language file whenever its path or the language is set. Callers
 * set ModuleTag to attach to a module and call UnregisterEvents to detach.
 */
using System;
using System.Reflection;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using NeedfulThings;
using EBS20MGlobals;
using EASYBUSCommands;

namespace cl_ModulAnsicht
{
  /// <summary>
  /// Rows live in the DataTable field and the grid only mirrors its row count, so every change to
  /// the table must be followed by setting the grid's RowCount.
  /// </summary>
  public class TabellenAnzeige : UserControl
  {
    private DataGridView dgv_Tabelle;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Starts as an empty tag rather than null, so the setter and UnregisterEvents always have an
    /// old tag to detach from; the ModuleTag setter refuses null, so it never becomes null
    /// afterwards.
    /// </summary>
    private EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag priv_Tag = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();
    /// <summary>
    /// Backing store for the virtual-mode grid: column 0 holds the reading time as DateTime, and
    /// columns 1 to 3 hold the value, error and status text. Rows are only appended at the end and
    /// removed from the front, so row order is arrival order.
    /// </summary>
    private DataTable DataTable;
    private string priv_XMLPathAndFileName;
    private EASYBUSCommands.Sprache priv_SystenLanguage;
    private System.Windows.Forms.Timer tmr_ValueUpdate;
    /// <summary>
    /// Set by the module's change event and by a new ModuleTag, and cleared by the timer tick once
    /// it adds a row; several changes between two ticks therefore yield a single row with the
    /// newest values.
    /// </summary>
    private bool priv_b_TableUpdateNeeded;
    private ContextMenuStrip cms_Tabelle;
    private ToolStripMenuItem cms_SelectAll;
    private ToolStripMenuItem cms_CopyToClipboard;

    public long AufzeichnungsIndexInDatabase = 1;

    /// <summary>
    /// Unregister the component event handler when this component is not displayed or when the UI context is changed.
    /// </summary>
    public void UnregisterEvents()
    {
      // Removal with a new delegate works because delegates compare equal by target and method.
      // The timer keeps running; its ticks just call nothing afterwards.
      if (null != priv_Tag)
      {
        this.priv_Tag.ModuleProperties.evh_LastMeasuringChanged -= new System.EventHandler(this.ModuleProperties_evh_LastMeasuringChanged);
      }
      tmr_ValueUpdate.Tick -= tmr_TableUpdate_Tick;
    }

    public string XMLPathAndFileName
    {
      get
      {
        return priv_XMLPathAndFileName;
      }
      set
      {
        // Null and an unchanged path are ignored, so labels are read from the file only when the
        // path really changes.
        if ((value != null) && (priv_XMLPathAndFileName != value))
        {
          priv_XMLPathAndFileName = value;

          NameStaticLabels();
        }
      }
    }

    public EASYBUSCommands.Sprache SystemLanguage
    {
      get
      {
        return priv_SystenLanguage;
      }
      set
      {
        priv_SystenLanguage = value;
        // Labels are reread only once a language file is known; setting the language first just
        // stores it for NameStaticLabels to use when the path arrives.
        if (priv_XMLPathAndFileName != null)
        {
          NameStaticLabels();
        }
      }
    }

    public EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag ModuleTag
    {
      get
      {
        return priv_Tag;
      }
      set
      {
        // Null and the same tag are ignored, which also keeps the handler from being attached
        // twice to one tag.
        if ((value != null)&&(priv_Tag != value))
        {
          if (null != priv_Tag)
          {
            this.priv_Tag.ModuleProperties.evh_LastMeasuringChanged -= new System.EventHandler(this.ModuleProperties_evh_LastMeasuringChanged);
          }
          priv_Tag = value;
          // Writes into grid column 1 through ChangeDateTimeFormat, so the grid columns must
          // already exist when a tag is assigned.
          ChangeDateTimeFormat = priv_Tag.ModuleProperties.ActualModuleDateTimeFormat;
          // Forces the next tick to add a row with the new module's last reading, even if its
          // change event hasn't fired yet.
          priv_b_TableUpdateNeeded = true;
          this.priv_Tag.ModuleProperties.evh_LastMeasuringChanged += new System.EventHandler(this.ModuleProperties_evh_LastMeasuringChanged);
        }
      }
    }


    /// <summary>
    /// Touches no control and only sets a flag, so it doesn't matter which thread raises the event;
    /// the row is built later by the timer tick.
    /// </summary>
    void ModuleProperties_evh_LastMeasuringChanged(object sender, EventArgs e)
    {
      priv_b_TableUpdateNeeded = true;
    }

    /// <summary>
    /// Switches the grid to virtual mode over the given table, overriding the designer's auto-size
    /// settings with None. It must run after ChangeValueDataGridViewHeaders has added the columns,
    /// because it sets widths on columns 0 and 1.
    /// </summary>
    private void PrepareVirtualModeValueDataGridView(DataTable indtValues)
    {
      dgv_Tabelle.AllowUserToAddRows = false;
      dgv_Tabelle.AllowUserToDeleteRows = false;
      dgv_Tabelle.AllowUserToOrderColumns = false;
      dgv_Tabelle.AllowUserToResizeColumns = true;
      dgv_Tabelle.AllowUserToResizeRows = false;
      dgv_Tabelle.AutoSize = false;
      dgv_Tabelle.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
      dgv_Tabelle.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

      dgv_Tabelle.ReadOnly = true;
      dgv_Tabelle.VirtualMode = true;
      dgv_Tabelle.AllowDrop = false;

      DataGridViewCellStyle BackAndForeColor = new DataGridViewCellStyle();
      BackAndForeColor.ForeColor = Color.Black;
      BackAndForeColor.BackColor = Color.LightBlue;
      dgv_Tabelle.AlternatingRowsDefaultCellStyle = BackAndForeColor;
      // The table is kept in Tag, from where dgv_Tabelle_CellValueNeeded reads it.
      dgv_Tabelle.Tag = indtValues;
      dgv_Tabelle.CellValueNeeded += new DataGridViewCellValueEventHandler(dgv_Tabelle_CellValueNeeded);
      dgv_Tabelle.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgv_Tabelle_CellFormatting);

      dgv_Tabelle.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      dgv_Tabelle.ColumnCount = indtValues.Columns.Count;
      // Starts at the table's current count, which is zero on the constructor path; afterwards the
      // timer tick keeps it in step.
      dgv_Tabelle.RowCount = indtValues.Rows.Count;
      dgv_Tabelle.Columns[0].Width = 130;
      dgv_Tabelle.Columns[1].Width = 60;
    }


    /// <summary>
    /// Colors the whole row's background red when its error text (column 2) isn't empty; otherwise,
    /// only the status cell (column 3) gets red text when status text is present. Because the check
    /// reads the row's own cells, the color follows the row when old rows are trimmed.
    /// </summary>
    private void dgv_Tabelle_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
    {
      if ((e.RowIndex < dgv_Tabelle.Rows.Count)&&(e.ColumnIndex < dgv_Tabelle.Columns.Count))
      {
        if ("" != dgv_Tabelle.Rows[e.RowIndex].Cells[2].Value.ToString())
        {
          e.CellStyle.BackColor = System.Drawing.Color.Red;
        }
        else if ((""!= dgv_Tabelle.Rows[e.RowIndex].Cells[3].Value.ToString()) && (3 == e.ColumnIndex))
        {
          e.CellStyle.ForeColor = System.Drawing.Color.Red;
        }
        // Times are stored as taken from the module and shifted to local time only for display;
        // values of Kind Utc or Unspecified are converted, while Local ones stay as they are.
        if (e.Value.GetType() == typeof(System.DateTime))
        {
          System.DateTime time = (System.DateTime)e.Value;
          time = time.ToLocalTime();
          e.Value = time;
        }
      }
    }

    /// <summary>
    /// Virtual-mode source: the grid asks for each cell it shows and gets the matching item of the
    /// DataTable held in Tag. Out-of-range indices leave the value unset instead of throwing.
    /// </summary>
    private void dgv_Tabelle_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      DataTable dt = dgv_Tabelle.Tag as DataTable;

      if ((e.RowIndex < dt.Rows.Count)&&(e.ColumnIndex < dt.Columns.Count))
      {
        e.Value = dt.Rows[e.RowIndex].ItemArray[e.ColumnIndex];
      }
    }

    /// <summary>
    /// Adds one text column per DataTable column, taking the caption as name and the data type as
    /// value type. This runs on the UI thread: synchronously through Invoke when called from
    /// another thread, directly otherwise. Any exception from this setup is swallowed.
    /// </summary>
    private void ChangeValueDataGridViewHeaders(DataTable indtValues)
    {
      System.Action last_action = delegate
      {
          // If an earlier setup left a table in Tag, its CellValueNeeded handler is detached
          // first, so PrepareVirtualModeValueDataGridView can attach it again without duplicates.
          if (dgv_Tabelle.Tag != null)
          {
              dgv_Tabelle.CellValueNeeded -= new DataGridViewCellValueEventHandler(dgv_Tabelle_CellValueNeeded);
              dgv_Tabelle.Tag = null;
          }
          // Initialize the DataGridView.
          for (int i = 0; i < indtValues.Columns.Count; i++)
          {
              dgv_Tabelle.Columns.Add(new System.Windows.Forms.DataGridViewTextBoxColumn());

              dgv_Tabelle.Columns[i].Name = indtValues.Columns[i].Caption;
              dgv_Tabelle.Columns[i].ValueType = indtValues.Columns[i].DataType;
              dgv_Tabelle.Columns[i].MinimumWidth = 2;

              if (typeof(System.DateTime) == (dgv_Tabelle.Columns[i].ValueType))
              {
                  // Date columns use the system date-time format with four fractional-second
                  // digits cut to one, so a format ending in ss.ffff shows tenths of a second as
                  // ss.f.
                  dgv_Tabelle.Columns[i].DefaultCellStyle.Format = NeedfulThings.SystemInfo.GetDateTimeFormat.Replace(".ffff", ".f");
              }
          }

          dgv_Tabelle.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      };

      try
      {
              if (dgv_Tabelle.InvokeRequired)
              {
                  dgv_Tabelle.Invoke(last_action);
              }
              else
              {
                  last_action();
              }
      }
      catch (Exception)
      {
      }
    }

    delegate void UpdateValueDataGridViewCallback(DataTable indtValues);
        
    /// <summary>
    /// Runs the whole grid setup on the grid's thread: from another thread it reposts itself with
    /// BeginInvoke and returns at once, so the caller doesn't wait. The columns are created here,
    /// which is why the time header is set right after.
    /// </summary>
    private void UpdateValueDataGridView(DataTable indtValues)
    {
      if (dgv_Tabelle.InvokeRequired)
      {
        UpdateValueDataGridViewCallback method = new UpdateValueDataGridViewCallback(UpdateValueDataGridView);
        dgv_Tabelle.BeginInvoke(method, new object[] { indtValues });
        return;
      }
      else
      {
        ChangeValueDataGridViewHeaders(indtValues);
        PrepareVirtualModeValueDataGridView(indtValues);

        string strHeaderText = "";
        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "Zeit", SystemLanguage.ToString(), out strHeaderText);
        dgv_Tabelle.Columns[0].HeaderText = strHeaderText;
      }
    }


    private void FillValueDataGridViewThreadFunction(DataTable indtValues)
    {
        UpdateValueDataGridView(indtValues);
    }


    /// <summary>
    /// Starts a lowest-priority thread whose only job is to call UpdateValueDataGridView. When the
    /// grid's handle exists, that call posts the setup back to the UI thread, so the columns appear
    /// after the constructor has returned.
    /// </summary>
    private void FillValueDataGridView(DataTable indtValues)
    {
        new Thread(() => { FillValueDataGridViewThreadFunction(indtValues); }) { Priority = ThreadPriority.Lowest }.Start();
    }

    
    /// <summary>
    /// Adds at most one row per tick from the module's last reading. The handler detaches itself
    /// first and reattaches at the end, so no nested tick can run it again while the body is still
    /// working.
    /// </summary>
    private void tmr_TableUpdate_Tick(object sender, EventArgs e)
    {
        // Once the table holds 5000 rows, the 15 oldest are dropped; with one row added per tick,
        // its size stays between 4985 and 5000.
        int MaxAnzahlTabellenZeilen = 5000;
        int AnzZeilenLevel = 15;
        tmr_ValueUpdate.Tick -= tmr_TableUpdate_Tick;

        if (priv_b_TableUpdateNeeded)
        {
            try
            {
                // Asks the runtime whether 15 MB can be allocated; when it can't, the constructor
                // throws InsufficientMemoryException.
                var MemFP = new System.Runtime.MemoryFailPoint(15);
                if (null != priv_Tag)
                {
                    if (null != priv_Tag.ModuleProperties)
                    {

                        // Readings stamped before the current UTC year, such as an unset default
                        // DateTime, are skipped and the flag stays set, so every following tick
                        // retries until a current timestamp arrives.
                        if (priv_Tag.ModuleProperties.Last_dt_TimeOfValue.Year >= DateTime.UtcNow.Year)
                        {
                            //Anzahl Datenzeilen vor update im tabellenansicht
                            int FirstDataGridViewRow = dgv_Tabelle.FirstDisplayedScrollingRowIndex;
                            int AnzTabelleRows = dgv_Tabelle.Rows.Count;
                            //maximale Anzahl Sichtbarer Zeilen im Tabellenfeld
                            int DisplayedRowCount = 0;
                            int IndexFisrtVisibleRow = 0;
                            DisplayedRowCount = dgv_Tabelle.DisplayedRowCount(false);
                            if (null != dgv_Tabelle.FirstDisplayedCell)
                            {
                                IndexFisrtVisibleRow = dgv_Tabelle.FirstDisplayedCell.RowIndex;
                            }
                            //Index letzte Sichtbare Zeile
                            int IndexLastVisibleRow = IndexFisrtVisibleRow + DisplayedRowCount;

                            //wenn last zeile sichtbar
                            bool AutomaticRowScroll = false;
                            // Auto-scroll happens only when the last row is already visible. With
                            // 100 rows, first visible row 80 and 20 displayed, 80 + 20 = 100 >=
                            // 100, so the view follows new rows; scrolled up to row 10, 10 + 20 =
                            // 30 < 100 and the view stays put.
                            if (IndexLastVisibleRow >= AnzTabelleRows)
                            {
                                AutomaticRowScroll = true;
                            }
                            // Cleared before the values are read, so a change event raised after
                            // this point sets the flag again and leads to another row on a later
                            // tick.
                            priv_b_TableUpdateNeeded = false;

                            DateTime Local_Time = priv_Tag.ModuleProperties.Last_dt_TimeOfValue;
                            double Local_wert = priv_Tag.ModuleProperties.Last_dbl_MeasuringValue;
                            int Local_errorCode = priv_Tag.ModuleProperties.Last_i32_ErrorCode;
                            int Local_status = priv_Tag.ModuleProperties.Last_i32_SystemStatus;

                            string local_strmeasuringValue = "";
                            string local_strErrorMessage = "";
                            string local_strSatusMessage = "";
                            // With an error code, the value column stays empty and the error text
                            // is built from code and value; without one, the value is formatted
                            // with the module's decimal point position. A non-empty error text is
                            // what turns the row red in dgv_Tabelle_CellFormatting.
                            if (0 != Local_errorCode)
                            {
                                local_strErrorMessage = ManagedEASYBus.EASYBusFehlerMeldungen.SprachAusgabe.Texte((ManagedEASYBus.EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen)Local_errorCode, Local_wert);
                            }
                            else 
                            {
                                local_strmeasuringValue = ManagedEASYBus.EASYBusHilfsFunktionen.FloatAlsTextGenerieren(priv_Tag.ModuleProperties.Last_dbl_MeasuringValue, (int)ModuleTag.ModuleProperties.AnzeigeDecimalPointPosition);
                            }
                            // Status text is filled only for a non-zero status, and that text is
                            // what gives the status cell its red text.
                            if (0 != Local_status)
                            {
                                local_strSatusMessage = ManagedEASYBus.EASYBusStatusFlags.SprachAusgabe.Texte(Local_status);
                            }

                            // The order must match the DataTable columns built in the constructor:
                            // time, value, error, status.
                            object[] DataRow = { Local_Time, local_strmeasuringValue, local_strErrorMessage, local_strSatusMessage };
                            DataTable.Rows.Add(DataRow);

                            if (MaxAnzahlTabellenZeilen <= DataTable.Rows.Count)
                            {
                                // Each RemoveAt(0) shifts the remaining rows up, so removing index
                                // 0 fifteen times drops the fifteen oldest: 5000 rows become 4985.
                                for (int alteZeilenLoeschenIndex = 0; alteZeilenLoeschenIndex < AnzZeilenLevel; alteZeilenLoeschenIndex++)
                                {
                                    DataTable.Rows.RemoveAt(0);
                                }
                            }
                            // In virtual mode the grid holds no rows of its own; setting RowCount
                            // is what makes new rows appear and trimmed ones disappear.
                            dgv_Tabelle.RowCount = DataTable.Rows.Count;
                            if (AutomaticRowScroll)
                            {
                                //aktuelle zeile scrollen
                                FirstDataGridViewRow = dgv_Tabelle.Rows.Count;
                                if (0 < FirstDataGridViewRow)
                                {
                                    // Scrolls to the newest row, e.g. index 4984 with 4985 rows;
                                    // the guard keeps an empty grid from being given index -1.
                                    dgv_Tabelle.FirstDisplayedScrollingRowIndex = (FirstDataGridViewRow - 1);
                                }
                            }
                        }
                    }
                }
            }
            catch (InsufficientMemoryException)
            {
            }
            catch (Exception ex)
            {
                // The stack trace is created here, so its first frame names this tick handler
                // rather than the throwing method; the exception itself is passed along, and the
                // tick still reattaches itself afterwards.
                System.Diagnostics.StackTrace StacktraceMessage = new System.Diagnostics.StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + StacktraceMessage.GetFrame(0).GetMethod().ToString() + " in Line: " + StacktraceMessage.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n"
                  , System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        // Reattached whether or not a row was added, so polling continues at the constructor's 500
        // ms interval.
        tmr_ValueUpdate.Tick += tmr_TableUpdate_Tick;
    }
    
    private void tmr_TableUpdate_Tick_old(object sender, EventArgs e)
    {
      tmr_ValueUpdate.Tick -= tmr_TableUpdate_Tick;
      dgv_Tabelle.SuspendLayout();
      int MaxAnzahlTabellenZeilen = 2500; 
      int AnzZeilenLevel = 5;

      if (priv_b_TableUpdateNeeded)
      {
        //Anzahl Datenzeilen vor update im tabellenansicht
        int FirstDataGridViewRow = dgv_Tabelle.FirstDisplayedScrollingRowIndex;
        int AnzTabelleRows = dgv_Tabelle.Rows.Count;
        //maximale Anzahl Sichtbarer Zeilen im Tabellenfeld
        int DisplayedRowCount = 0;
        int IndexFisrtVisibleRow = 0;
        DisplayedRowCount = dgv_Tabelle.DisplayedRowCount(false);
        if (null != dgv_Tabelle.FirstDisplayedCell)
        {
          IndexFisrtVisibleRow = dgv_Tabelle.FirstDisplayedCell.RowIndex;
        }
        //Index letzte Sichtbare Zeile
        int IndexLastVisibleRow = IndexFisrtVisibleRow + DisplayedRowCount;

        //wenn last zeile sichtbar
        bool AutomaticRowScroll = false;
        if (IndexLastVisibleRow >= AnzTabelleRows)
        {
          AutomaticRowScroll = true;
        }

        try
        {
          var MemFP = new System.Runtime.MemoryFailPoint(10);
          if (null != priv_Tag)
          {
            if (null != priv_Tag.ModuleProperties)
            {

              if (priv_Tag.ModuleProperties.Last_dt_TimeOfValue.Year >= DateTime.UtcNow.Year)
              {
                DateTime Local_Time = priv_Tag.ModuleProperties.Last_dt_TimeOfValue;
                double Local_wert = priv_Tag.ModuleProperties.Last_dbl_MeasuringValue;
                int Local_errorCode = priv_Tag.ModuleProperties.Last_i32_ErrorCode;
                int Local_status = priv_Tag.ModuleProperties.Last_i32_SystemStatus;

                DataGridViewRow MessungDataRow = new System.Windows.Forms.DataGridViewRow();

                priv_b_TableUpdateNeeded = false;
                MessungDataRow.CreateCells(dgv_Tabelle);
                MessungDataRow.Cells[0].Value = Local_Time.ToLocalTime();
                if (Local_errorCode >= 0)
                {
                  MessungDataRow.Cells[1].Value = EASYBUSFunctions.Conversions.GetMeasuringValueAsString(Local_wert, ModuleTag.ModuleProperties.AnzeigeDecimalPointPosition);

                  string ausanzeigenderSystemstatus = "";
                  EASYBUSFunctions.Functions.GetStatusMessage(Local_status, (short)SystemLanguage, out ausanzeigenderSystemstatus);
                  MessungDataRow.Cells[2].Value = ausanzeigenderSystemstatus;
                  if (Local_status != 0)
                  {
                    MessungDataRow.Cells[2].Style.ForeColor = Color.Red;

                    MessungDataRow.Cells[1].Style.ForeColor = Color.Red;
                    MessungDataRow.Cells[0].Style.ForeColor = Color.Red;
                  }
                  dgv_Tabelle.DefaultCellStyle.BackColor = Color.White;
                }
                else
                {
                  MessungDataRow.Cells[2].Value = EASYBUSFunctions.Functions.GetErrorMessage((short)Local_errorCode, Local_wert, (short)SystemLanguage);
                  foreach (DataGridViewCell Data in MessungDataRow.Cells)
                  {
                    Data.Style.BackColor = Color.Magenta;
                  }
                }
                dgv_Tabelle.Rows.Add(MessungDataRow);

                if (MaxAnzahlTabellenZeilen <= dgv_Tabelle.Rows.Count)
                {
                  for (int i = 0; i < AnzZeilenLevel; i++)
                  {
                    dgv_Tabelle.Rows[i].Selected = true;
                  }
                  foreach (DataGridViewRow SelectedRow in dgv_Tabelle.SelectedRows)
                  {
                    dgv_Tabelle.Rows.Remove(SelectedRow);
                  }
                }

                if (AutomaticRowScroll)
                {
                  try
                  {
                    //aktuelle zeile scrollen
                    if ((dgv_Tabelle.Rows.Count - dgv_Tabelle.FirstDisplayedScrollingRowIndex) >= 20)
                    {
                      dgv_Tabelle.FirstDisplayedScrollingRowIndex = dgv_Tabelle.Rows.Count - 1;
                    }
                  }
                  catch (Exception ex)
                  {
                    System.Diagnostics.StackTrace StacktraceMessage = new System.Diagnostics.StackTrace(true);
                    ErrorLogging.EventLogging.WriteEventLog("Function: " + StacktraceMessage.GetFrame(0).GetMethod().ToString() + " in Line: " + StacktraceMessage.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n"
                      , System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                  }
                }
              }
            }
          }
        }
        catch (InsufficientMemoryException memEx) //kannn nur beim Anlegen einer neuen Zeile von SelectedRow auftreten
        {
          dgv_Tabelle.Rows.Clear();
        }
        catch (Exception ex)
        {
          System.Diagnostics.StackTrace StacktraceMessage = new System.Diagnostics.StackTrace(true);
          ErrorLogging.EventLogging.WriteEventLog("Function: " + StacktraceMessage.GetFrame(0).GetMethod().ToString() + " in Line: " + StacktraceMessage.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n"
            , System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
        }

        if (AutomaticRowScroll)
        {
          //aktuelle zeile scrollen
          FirstDataGridViewRow = dgv_Tabelle.Rows.Count;
          if (0 < FirstDataGridViewRow)
          {
            dgv_Tabelle.FirstDisplayedScrollingRowIndex = (FirstDataGridViewRow - 1);
          }
        }
      }
      int local_tmrInterval = 0;
      try
      {
        local_tmrInterval = Convert.ToInt32(priv_Tag.ModuleProperties.CycleTime / 1.5);
      }
      catch (Exception ex)
      {
        System.Diagnostics.StackTrace StacktraceMessage = new System.Diagnostics.StackTrace(true);
        ErrorLogging.EventLogging.WriteEventLog("Function: " + StacktraceMessage.GetFrame(0).GetMethod().ToString() + " in Line: " + StacktraceMessage.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n"
          , System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
      }

      if (local_tmrInterval < 500)
      {
        local_tmrInterval = 500;
      }
      tmr_ValueUpdate.Interval = local_tmrInterval;
      dgv_Tabelle.ResumeLayout();
      tmr_ValueUpdate.Tick += tmr_TableUpdate_Tick;
    }


    /// <summary>
    /// Reads six labels from the XML file for the current language: the two menu entries and all
    /// four column headers. The grid's four columns must exist, since columns 0 to 3 are indexed
    /// directly.
    /// </summary>
    private void NameStaticLabels()
    {
        string EingabeBoxTextZeiger;
        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "CopyToClipboard", SystemLanguage.ToString(), out EingabeBoxTextZeiger);
        cms_CopyToClipboard.Text = EingabeBoxTextZeiger;
        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "SelectAll", SystemLanguage.ToString(), out EingabeBoxTextZeiger);
        cms_SelectAll.Text = EingabeBoxTextZeiger;

        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "Zeit", SystemLanguage.ToString(), out EingabeBoxTextZeiger);
        dgv_Tabelle.Columns[0].HeaderText = EingabeBoxTextZeiger;

        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "Messwert", SystemLanguage.ToString(), out EingabeBoxTextZeiger);
        dgv_Tabelle.Columns[1].HeaderText = EingabeBoxTextZeiger;

        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "Error", SystemLanguage.ToString(), out EingabeBoxTextZeiger);
        dgv_Tabelle.Columns[2].HeaderText = EingabeBoxTextZeiger;
        
        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "Status", SystemLanguage.ToString(), out EingabeBoxTextZeiger);
        dgv_Tabelle.Columns[3].HeaderText = EingabeBoxTextZeiger;
    }

    /// <summary>
    /// Reads and writes the default cell format of grid column 1; the ModuleTag setter feeds it the
    /// module's date-time format.
    /// </summary>
    public string ChangeDateTimeFormat
    {
      get
      {
        return dgv_Tabelle.Columns[1].DefaultCellStyle.Format.ToString();
      }
      set
      {
         dgv_Tabelle.Columns[1].DefaultCellStyle.Format = value;
      }
    }

    /// <summary>
    /// The designer controls must exist before the context menu and clipboard mode are set, and the
    /// DataTable must be built before UpdateValueDataGridView hands it to the grid setup, which
    /// creates the columns before the constructor returns (the designer and ModuleTag write into them).
    /// </summary>
    public TabellenAnzeige()
    {
      InitializeComponent();
      dgv_Tabelle.ContextMenuStrip = cms_Tabelle;

      // Copying always includes the header row, whatever part of the grid is selected.
      dgv_Tabelle.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
      DataTable = new DataTable();
      DataTable.Columns.Add();
      DataTable.Columns.Add();
      DataTable.Columns.Add();
      DataTable.Columns.Add();
      DataTable.Columns[0].DataType = typeof(System.DateTime);
      DataTable.Columns[1].DataType = typeof(string);
      DataTable.Columns[2].DataType = typeof(string);
      DataTable.Columns[3].DataType = typeof(string);
      
      // These captions become the grid column names in ChangeValueDataGridViewHeaders; the visible
      // headers are replaced by the language-file labels.
      DataTable.Columns[0].Caption = "Time";
      DataTable.Columns[1].Caption = "Value";
      DataTable.Columns[2].Caption = "Error";
      DataTable.Columns[3].Caption = "Status";

      tmr_ValueUpdate = new System.Windows.Forms.Timer();
      // This is the polling period: readings that arrive faster are collapsed to the newest one
      // per tick.
      tmr_ValueUpdate.Interval = 500;
      tmr_ValueUpdate.Tick += new EventHandler(tmr_TableUpdate_Tick);
      tmr_ValueUpdate.Start();

      UpdateValueDataGridView(DataTable);
    }

    public void UpdateElements(DataSet _ds)
    {
    }

    /// <summary>
    /// Replaces the numeric SystemStatus column of the first table with a Status text column in the
    /// current language. The new column is written by index 3, so the table must have exactly three
    /// columns before Status is added.
    /// </summary>
    public void FormatDataSetElements(ref DataSet _ds)
    {
      _ds.Tables[0].Columns.Add("Status", System.Type.GetType("System.String"));
      foreach (System.Data.DataRow EinzelneMeasureItem in _ds.Tables[0].Rows)
      {
        string ausanzeigenderSystemstatus = "";
        EASYBUSFunctions.Functions.GetStatusMessage(System.Convert.ToInt32(EinzelneMeasureItem["SystemStatus"]), (short)SystemLanguage, out ausanzeigenderSystemstatus);
        EinzelneMeasureItem[3] = ausanzeigenderSystemstatus;
      }
      // SystemStatus is removed only after every row has its text, since each row's conversion
      // reads it.
      _ds.Tables[0].Columns.Remove("SystemStatus");
    }
    
    public void SetDataTable(DataTable param_dt)
    {
     
    }
    


    /// <summary>
    /// Selects every row; with full-row selection, a following copy takes the whole table.
    /// </summary>
    private void cms_SelectAll_Click(object sender, EventArgs e)
    {
      dgv_Tabelle.SelectAll();
    }

    /// <summary>
    /// Puts the selected rows, with header text, on the clipboard; passing true keeps the data
    /// there after the application exits.
    /// </summary>
    private void cms_CopyToClipboard_Click(object sender, EventArgs e)
    {
      lock (dgv_Tabelle)
      {
        Clipboard.SetDataObject(dgv_Tabelle.GetClipboardContent(), true);
      }
    }



    #region Component Designer generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer's components container is disposed here; base.Dispose then disposes the
      // child controls such as the grid.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        this.dgv_Tabelle = new System.Windows.Forms.DataGridView();
        this.cms_Tabelle = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.cms_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
        this.cms_CopyToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        ((System.ComponentModel.ISupportInitialize)(this.dgv_Tabelle)).BeginInit();
        this.cms_Tabelle.SuspendLayout();
        this.SuspendLayout();
        // 
        // dgv_Tabelle
        // 
        this.dgv_Tabelle.AllowUserToAddRows = false;
        this.dgv_Tabelle.AllowUserToDeleteRows = false;
        this.dgv_Tabelle.AllowUserToResizeColumns = false;
        this.dgv_Tabelle.AllowUserToResizeRows = false;
        dataGridViewCellStyle1.BackColor = System.Drawing.Color.Aqua;
        this.dgv_Tabelle.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
        this.dgv_Tabelle.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
        this.dgv_Tabelle.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
        this.dgv_Tabelle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.dgv_Tabelle.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dgv_Tabelle.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dgv_Tabelle.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
        this.dgv_Tabelle.Location = new System.Drawing.Point(0, 0);
        this.dgv_Tabelle.Name = "dgv_Tabelle";
        this.dgv_Tabelle.ReadOnly = true;
        this.dgv_Tabelle.RowHeadersVisible = false;
        this.dgv_Tabelle.Size = new System.Drawing.Size(451, 456);
        this.dgv_Tabelle.TabIndex = 0;
        // 
        // cms_Tabelle
        // 
        this.cms_Tabelle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cms_SelectAll,
            this.cms_CopyToClipboard});
        this.cms_Tabelle.Name = "cms_Tabelle";
        this.cms_Tabelle.Size = new System.Drawing.Size(196, 48);
        // 
        // cms_SelectAll
        // 
        this.cms_SelectAll.Name = "cms_SelectAll";
        this.cms_SelectAll.Size = new System.Drawing.Size(195, 22);
        this.cms_SelectAll.Text = "cms_SelectAll";
        this.cms_SelectAll.Click += new System.EventHandler(this.cms_SelectAll_Click);
        // 
        // cms_CopyToClipboard
        // 
        this.cms_CopyToClipboard.Name = "cms_CopyToClipboard";
        this.cms_CopyToClipboard.Size = new System.Drawing.Size(195, 22);
        this.cms_CopyToClipboard.Text = "cms_CopyToClipboard";
        this.cms_CopyToClipboard.Click += new System.EventHandler(this.cms_CopyToClipboard_Click);
        // 
        // TabellenAnzeige
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.dgv_Tabelle);
        this.Name = "TabellenAnzeige";
        this.Size = new System.Drawing.Size(451, 456);
        ((System.ComponentModel.ISupportInitialize)(this.dgv_Tabelle)).EndInit();
        this.cms_Tabelle.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion
  }
}
