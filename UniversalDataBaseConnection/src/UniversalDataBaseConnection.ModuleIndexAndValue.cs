/*
 * Provides lookups and updates for sensor modules and their measurements, and every method follows
 * the same path. If the _b_WasDataBaseInitialized flag is set, it calls OpenDataBase and then
 * switches on db_DataBaseType. Only the SQLite branches run SQL, against the tables
 * Aufzeichnungen, SensorListe and Messwerten; the MSAccess, MSSQLServer, MySQL and PostgreSQL
 * branches do no database work. The SQLite branches share the connection, command, reader and
 * transaction fields of the partial class, so a later call replaces the objects an earlier call
 * left in them. Failures are written to the event log and, in most handlers, also shown in a modal
 * message box; the methods then return a sentinel (-1 or GET_VALUE_ERROR) instead of throwing.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.Odbc;
using ManagedEASYBus;
using ErrorLogging;
using NeedfulThings;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        /// <summary>
        /// Sets StoppZeit on the Aufzeichnungen rows whose ModulIndex and Aufzeichnung match the
        /// two indexes, using param_DataTime as the stop time. It returns the row count from
        /// ExecuteNonQuery: 1 for a single match, 0 when nothing matches. It returns -1 when the
        /// database is not initialized, OpenDataBase fails, the type is not SQLite, the connection
        /// is not open, or an exception is caught.
        /// </summary>
        public long StopMeasuringInDataBase(long param_i64_ModulIndexInDatabase, long param_i64_RecordIndexInDatabase, DateTime param_DataTime)
        {
            // -1 marks "no statement ran", so callers can tell it apart from 0, which means the
            // UPDATE ran but matched no row.
            long i64_ReturnValue = -1;
            try
            {
                // Without initialization nothing is opened or logged, and the method returns -1
                // without any message.
                if (this._b_WasDataBaseInitialized == true)
                {
                    // OpenDataBase has to succeed before any branch touches a connection. Any
                    // result other than NO_ERROR skips the switch silently and leaves the return
                    // value at -1.
                    EASYBUSFunctions.ErrorReport.ProgrammErrors e_Error = OpenDataBase();
                    if (e_Error == EASYBUSFunctions.ErrorReport.ProgrammErrors.NO_ERROR)
                    {
                        try
                        {
                            // Only the SQLite case assigns i64_ReturnValue. Every other database
                            // type falls through its case and returns -1.
                            switch (this.db_DataBaseType)
                            {
                                case DataBaseType.MSAccess:
                                    {
                                        try
                                        {
                                            // The ODBC connection state is checked, but nothing
                                            // runs inside the check, so for MSAccess the method
                                            // returns -1 whether or not the connection is open.
                                            if (this.ODBCConnection.State == System.Data.ConnectionState.Open)
                                            {
                                            }
                                        }

                                        catch (Exception ex)
                                        {
                                            // Frame 0 of a StackTrace created here is this method
                                            // itself. The message therefore names this method, and
                                            // the file and line where the trace was built. File
                                            // name and line number come only from debug symbols;
                                            // without them the file is null and the line is 0.
                                            StackTrace OwnStackTrace = new StackTrace(true);
                                            String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                            // The event log entry is written before the message
                                            // box, so the failure is still recorded if the user
                                            // leaves the box open.
                                            EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                            // MessageBox.Show is modal and blocks the calling
                                            // thread until the user closes it. This method is
                                            // therefore only usable where a UI thread may wait.
                                            MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                    break;

                                case DataBaseType.MSSQLServer:
                                    {
                                        try
                                        {
                                        }

                                        catch (Exception ex)
                                        {
                                            StackTrace OwnStackTrace = new StackTrace(true);
                                            String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                            EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                            MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                    break;

                                case DataBaseType.MySQL:
                                    {
                                        try
                                        {
                                        }

                                        catch (Exception ex)
                                        {
                                            StackTrace OwnStackTrace = new StackTrace(true);
                                            String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                            EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                            MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                    break;

                                case DataBaseType.PostgreSQL:
                                    {
                                    }
                                    break;

                                case DataBaseType.SQLite:
                                    {
                                        try
                                        {
                                            // If the SQLite connection is not open after
                                            // OpenDataBase, nothing is updated and -1 is returned
                                            // without any log entry.
                                            if (this.SQLiteConnection.State == System.Data.ConnectionState.Open)
                                            {
                                                // A fresh command is created on each call and stored
                                                // in SQLiteUpdateCommand, so its Parameters
                                                // collection starts empty. The three AddWithValue
                                                // calls below are the only parameters bound.
                                                this.SQLiteUpdateCommand = new SQLiteCommand();
                                                this.SQLiteUpdateCommand.Connection = this.SQLiteConnection;

                                                // The values reach the statement through named
                                                // parameters, not string concatenation. Both WHERE
                                                // conditions must hold, so a row is updated only
                                                // when its module and record index match together.
                                                string St_SQLiteComand = "UPDATE Aufzeichnungen SET StoppZeit = @StoppZeit" + " WHERE ( " + "ModulIndex = @ModulIndex" + " AND " + "Aufzeichnung = @Aufzeichnung" + " );";
                                                this.SQLiteUpdateCommand.CommandText = St_SQLiteComand;
                                                // The time is converted to UTC before formatting. A
                                                // DateTime of Kind Local or Unspecified is shifted
                                                // by the local offset; a Utc value stays unchanged.
                                                // The "ffff" specifier truncates rather than rounds,
                                                // so 12:30:45.67891 is stored as "12:30:45.6789".
                                                this.SQLiteUpdateCommand.Parameters.AddWithValue("@StoppZeit", param_DataTime.ToUniversalTime().ToString(@"yyyy-MM-ddTHH:mm:ss.ffff"));
                                                this.SQLiteUpdateCommand.Parameters.AddWithValue("@ModulIndex", param_i64_ModulIndexInDatabase);
                                                this.SQLiteUpdateCommand.Parameters.AddWithValue("@Aufzeichnung", param_i64_RecordIndexInDatabase);
                                                // ExecuteNonQuery returns the number of rows the
                                                // UPDATE changed. If several Aufzeichnungen rows
                                                // share the same ModulIndex/Aufzeichnung pair, all
                                                // of them get the stop time and the count is above
                                                // 1.
                                                i64_ReturnValue = SQLiteUpdateCommand.ExecuteNonQuery();
                                            }
                                        }

                                        catch (Exception ex)
                                        {
                                            StackTrace OwnStackTrace = new StackTrace(true);
                                            String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                            EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                            MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                    break;
                            }

                        }

                        catch (Exception ex)
                        {
                            // Catches exceptions raised in the switch outside the per-case
                            // handlers, logs them and shows them. The method then still returns
                            // whatever i64_ReturnValue holds.
                            StackTrace OwnStackTrace = new StackTrace(true);
                            String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                            EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                            MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // The outermost handler covers OpenDataBase and the flag check. An exception
                // thrown while opening ends here and the result stays -1.
                StackTrace OwnStackTrace = new StackTrace(true);
                String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The value is -1 on every path except a completed SQLite UPDATE.
            return i64_ReturnValue;
        }

        /// <summary>
        /// Finds the "Index" of the SensorListe row whose IDNummer, Adresse, COMPort, MessArt and
        /// Einheit all equal the five arguments. For example, ID 1234 at address 1 on port 3
        /// matches only a row that agrees on all five columns, including measurement type and unit.
        /// Returns that index, or -1 when no row matches, the type is not SQLite, or anything
        /// fails.
        /// </summary>
        public long GetModuleIndexFromDatabase(Int64 param_i64_ModuleIDNumber, Int16 param_i16_Address, Int16 param_i16_ComPort, Int16 param_i16_MessartIndex, Int16 param_i16_EinheitIndex)
        {
            // -1 is the "not found" result; a valid SQLite row index found this way is positive.
            long i64_ReturnVaule = -1;
            try
            {
                // As in the other methods, an uninitialized instance returns -1 without opening
                // anything.
                if (this._b_WasDataBaseInitialized == true)
                {
                    EASYBUSFunctions.ErrorReport.ProgrammErrors e_Error = OpenDataBase();
                    if (e_Error == EASYBUSFunctions.ErrorReport.ProgrammErrors.NO_ERROR)
                    {
                        try
                        {
                            switch (this.db_DataBaseType)
                            {
                                case DataBaseType.MSAccess:
                                    {
                                        try
                                        {
                                            if (this.ODBCConnection.State == System.Data.ConnectionState.Open)
                                            {
                                            }
                                        }

                                        catch (Exception ex)
                                        {
                                            StackTrace OwnStackTrace = new StackTrace(true);
                                            String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                            EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                            MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                    break;

                                case DataBaseType.MSSQLServer:
                                    {
                                        try
                                        {
                                        }

                                        catch (Exception ex)
                                        {
                                            StackTrace OwnStackTrace = new StackTrace(true);
                                            String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                            EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                            MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                    break;

                                case DataBaseType.MySQL:
                                    {
                                        try
                                        {
                                        }

                                        catch (Exception ex)
                                        {
                                            StackTrace OwnStackTrace = new StackTrace(true);
                                            String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                            EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                            MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                    break;

                                case DataBaseType.PostgreSQL:
                                    {
                                    }
                                    break;

                                case DataBaseType.SQLite:
                                    {
                                        try
                                        {
                                            if (this.SQLiteConnection.State == System.Data.ConnectionState.Open)
                                            {
                                                this.SQLiteTransaction = this.SQLiteConnection.BeginTransaction();
                                                this.SQLiteTransaction.Commit();

                                                // A new command object replaces the one in the
                                                // shared SQLiteCommand field, so parameters bound by
                                                // an earlier call are not carried over.
                                                this.SQLiteCommand = new SQLiteCommand();
                                                this.SQLiteCommand.Transaction = this.SQLiteTransaction;
                                                this.SQLiteCommand.Connection = this.SQLiteConnection;

                                                // "Index" is written in double quotes because INDEX
                                                // is an SQL keyword, and a bare Index would not
                                                // parse as a column name. All five conditions are
                                                // joined with AND, so a partial match (for example,
                                                // the right ID on another COM port) returns nothing.
                                                string St_SQLiteComand = "SELECT" + " \"Index\"" + " FROM " + "SensorListe" + " WHERE ( " + "IDNummer = @IDNummer" + " AND " + "Adresse = @Adresse" + " AND " + "COMPort = @COMPort" + " AND " + "MessArt = @MessArt" + " AND " + "Einheit = @Einheit" + " );";
                                                this.SQLiteCommand.CommandText = St_SQLiteComand;
                                                // The arguments are bound with their C# types (Int64
                                                // for the ID, Int16 for the rest). SQLite compares
                                                // them as integer values against the stored columns.
                                                this.SQLiteCommand.Parameters.AddWithValue("@IDNummer", param_i64_ModuleIDNumber);
                                                this.SQLiteCommand.Parameters.AddWithValue("@Adresse", param_i16_Address);
                                                this.SQLiteCommand.Parameters.AddWithValue("@COMPort", param_i16_ComPort);
                                                this.SQLiteCommand.Parameters.AddWithValue("@MessArt", param_i16_MessartIndex);
                                                this.SQLiteCommand.Parameters.AddWithValue("@Einheit", param_i16_EinheitIndex);

                                                // The reader is kept in the shared SQLiteDataReader
                                                // field, which GetValue and GetLastDateTime also
                                                // use.
                                                this.SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                // Only the first row is read. If several SensorListe
                                                // rows carry the same five values, whichever the
                                                // query returns first wins, and the others are
                                                // ignored.
                                                if (this.SQLiteDataReader.Read())
                                                {
                                                    try
                                                    {
                                                        // GetInt64 throws if the column is NULL or not an
                                                        // integer. The inner handler logs that case, and -1
                                                        // is kept.
                                                        i64_ReturnVaule = this.SQLiteDataReader.GetInt64(0);
                                                    }

                                                    catch (Exception ex)
                                                    {
                                                        StackTrace OwnStackTrace = new StackTrace(true);
                                                        // This message omits the file name that the other
                                                        // handlers include and shows only method and line.
                                                        String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                                        EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                                        MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    }
                                                }

                                                // The reader is closed both after a successful read
                                                // and after a failed one. It is only skipped when an
                                                // exception escapes before this line, in which case
                                                // the outer SQLite handler catches it.
                                                this.SQLiteDataReader.Close();
                                            }
                                        }

                                        catch (Exception ex)
                                        {
                                            StackTrace OwnStackTrace = new StackTrace(true);
                                            String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                            EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                            MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                    break;
                            }
                        }

                        catch (Exception ex)
                        {
                            StackTrace OwnStackTrace = new StackTrace(true);
                            String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                            EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                            MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                StackTrace OwnStackTrace = new StackTrace(true);
                String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Returns the found index or -1. The spelling i64_ReturnVaule is the local name used
            // throughout this method.
            return i64_ReturnVaule;
        }

        /// <summary>
        /// Returns the last measuring value from Database
        /// </summary>
        public EASYBUSFunctions.ErrorReport.ProgrammErrors GetValue(Int64 param_i64_IDNumber, out Object[] out_o_Values)
        {
            // out_o_Values starts as null, so any path that does not reach the second query leaves
            // the caller with null.
            out_o_Values = null;
            try
            {
                // When the database is not initialized, the code falls through to the
                // GET_VALUE_ERROR return at the end.
                if (this._b_WasDataBaseInitialized == true)
                {
                    EASYBUSFunctions.ErrorReport.ProgrammErrors e_Error = OpenDataBase();
                    if (e_Error == EASYBUSFunctions.ErrorReport.ProgrammErrors.NO_ERROR)
                    {
                        // Only the SQLite case fills out_o_Values. For the other types the switch
                        // does nothing and the method reaches the NO_ERROR return with the array
                        // still null.
                        switch (this.db_DataBaseType)
                        {

                            case DataBaseType.MSAccess:
                                {
                                    if (this.ODBCConnection.State == System.Data.ConnectionState.Open)
                                    {
                                    }
                                }
                                break;

                            case DataBaseType.MSSQLServer:
                                {
                                    
                                }
                                break;

                            case DataBaseType.MySQL:
                                {
                                    
                                }
                                break;

                            case DataBaseType.PostgreSQL:
                                {
                                  
                                }
                                break;

                            case DataBaseType.SQLite:
                                {
                                    // If the SQLite connection is not open, no query runs and the
                                    // method still returns NO_ERROR with a null array.
                                    if (this.SQLiteConnection.State == System.Data.ConnectionState.Open)
                                    {
                                        this.SQLiteTransaction = this.SQLiteConnection.BeginTransaction();
                                        this.SQLiteTransaction.Commit();

                                        // The command is recreated here, so only the @IDNummer
                                        // parameter is bound for the first query.
                                        this.SQLiteCommand = new SQLiteCommand();
                                        this.SQLiteCommand.Transaction = this.SQLiteTransaction;
                                        this.SQLiteCommand.Connection = this.SQLiteConnection;

                                        //Get Max Index from Measuring Values
                                        string St_SQLiteComand = "SELECT" + " MAX(\"Index\")" + " FROM (" + "SELECT" + " \"Index\"" + " FROM " + "\"Messwerten\"" + " WHERE " + "ModulIndex IN (SELECT \"Index\" FROM SensorListe WHERE IDNummer = @IDNummer)" + ")";
                                        // The inner query picks every Messwerten row whose
                                        // ModulIndex is any SensorListe index carrying this
                                        // IDNummer, so all sensor rows sharing the ID count. For
                                        // example, sensors with Index 3 and 7 both having the ID,
                                        // and Messwerten rows 10 (module 3), 12 (module 7) and 15
                                        // (module 3), give MAX = 15.
                                        this.SQLiteCommand.CommandText = St_SQLiteComand;
                                        this.SQLiteCommand.Parameters.AddWithValue("@IDNummer", param_i64_IDNumber);
                                        this.SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                        // MAX over an empty set still yields one row holding NULL,
                                        // so Read always finds a row. The NULL test below is what
                                        // detects "no measurements".
                                        this.SQLiteDataReader.Read();
                                        // No measurement for this ID ends the method with
                                        // GET_VALUE_ERROR after closing the reader, leaving
                                        // out_o_Values null.
                                        if (this.SQLiteDataReader.IsDBNull(0))
                                        {
                                            this.SQLiteDataReader.Close();
                                            return EASYBUSFunctions.ErrorReport.ProgrammErrors.GET_VALUE_ERROR;
                                        }
                                        // The largest Index is taken as the most recent
                                        // measurement, so this relies on Index growing with each
                                        // insert.
                                        Int64 i64_Index = this.SQLiteDataReader.GetInt64(0);
                                        // The reader must be closed before the same command object
                                        // runs the second query.
                                        this.SQLiteDataReader.Close();

                                        //Get Data Set from Measuring Values
                                        St_SQLiteComand = "SELECT" + " *" + " FROM " + "\"Messwerten\"" + " WHERE " + "\"Index\""  + " = @Index";
                                        this.SQLiteCommand.CommandText = St_SQLiteComand;
                                        // The parameters are cleared because the command object is
                                        // reused. Otherwise @IDNummer would stay bound next to
                                        // @Index.
                                        this.SQLiteCommand.Parameters.Clear();
                                        this.SQLiteCommand.Parameters.AddWithValue("@Index", i64_Index);
                                        this.SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                        // Read is not checked here, because the index was just
                                        // taken from the same table and the row is expected to
                                        // exist.
                                        this.SQLiteDataReader.Read();
                                        // Columns are read by position: ordinal 0 (the Index) is
                                        // skipped and ordinals 1 to 6 are taken. A change to the
                                        // Messwerten column order breaks these reads or the casts.
                                        Int32 i32_Aufzeichnung = this.SQLiteDataReader.GetInt32(1)        /* 1 Column: Aufzeichnung */;
                                        Int64 i64_ModultIndex = this.SQLiteDataReader.GetInt64(2)         /* 2 Column: ModulIndex */;
                                        // GetDateTime converts the stored Zeit value. If it is
                                        // text, it must be in a date format the SQLite provider
                                        // can parse.
                                        DateTime TimeStamp_Zeit = this.SQLiteDataReader.GetDateTime(3)    /* 3 Column: Zeit */;
                                        Int16 i16_Einheit = this.SQLiteDataReader.GetInt16(4)             /* 4 Column: Einheit */;
                                        // GetFloat returns a single-precision value that is
                                        // widened to Double. Precision is limited to float, so
                                        // 21.3 may come back as 21.2999992370605.
                                        Double d_Wert = this.SQLiteDataReader.GetFloat(5)                 /* 5 Column: Wert */;
                                        Int32 i32_Status = this.SQLiteDataReader.GetInt32(6)              /* 6 Column: Status */;

                                        // The array order differs from the column order. [0] is
                                        // Zeit, [1] Einheit, [2] Wert, [3] Status, [4] ModulIndex
                                        // and [5] Aufzeichnung, and callers index it by this
                                        // order.
                                        out_o_Values = new Object[] {TimeStamp_Zeit, i16_Einheit, d_Wert, i32_Status, i64_ModultIndex, i32_Aufzeichnung};

                                        // The reader is closed before returning, so the next
                                        // method can reuse the shared reader field.
                                        this.SQLiteDataReader.Close();
                                    }
                                }
                                break;
                        }
                        // Reached after the switch for every database type once OpenDataBase has
                        // succeeded, whether or not values were filled.
                        return EASYBUSFunctions.ErrorReport.ProgrammErrors.NO_ERROR;
                    }
                }
            }

            catch (Exception ex)
            {
                StackTrace OwnStackTrace = new StackTrace(true);
                String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Returned when the database is not initialized, OpenDataBase failed, or an exception
            // was caught above.
            return EASYBUSFunctions.ErrorReport.ProgrammErrors.GET_VALUE_ERROR;
        }

        /// <summary>
        /// Returns the DataTime from last Measuement Value in DataBase
        /// </summary>
        public EASYBUSFunctions.ErrorReport.ProgrammErrors GetLastDateTime(Int64 param_i64_ModuleIndexInDatabase, out DateTime out_dt_LastQueryTime)
        {
            // The out value defaults to the current UTC time, so callers receive "now" whenever no
            // stored time is found.
            out_dt_LastQueryTime = DateTime.UtcNow;
            try
            {
                // An uninitialized instance skips to the GET_VALUE_ERROR return, with the out
                // value left at the current UTC time.
                if (this._b_WasDataBaseInitialized == true)
                {
                    EASYBUSFunctions.ErrorReport.ProgrammErrors e_Error = OpenDataBase();
                    if (e_Error == EASYBUSFunctions.ErrorReport.ProgrammErrors.NO_ERROR)
                    {
                        switch (this.db_DataBaseType)
                        {

                            // For every type except SQLite, the method returns NO_ERROR with the
                            // default time from the first line.
                            case DataBaseType.MSAccess:
                                {
                                    if (this.ODBCConnection.State == System.Data.ConnectionState.Open)
                                    {
                                    }
                                }
                                break;

                            case DataBaseType.MSSQLServer:
                                {
                                }
                                break;

                            case DataBaseType.MySQL:
                                {
                                }
                                break;

                            case DataBaseType.PostgreSQL:
                                {
                                }
                                break;

                            case DataBaseType.SQLite:
                                {
                                    try
                                    {
                                        if (this.SQLiteConnection.State == System.Data.ConnectionState.Open)
                                        {
                                            // The new command is attached to whatever transaction
                                            // object the shared SQLiteTransaction field currently
                                            // holds from an earlier call.
                                            this.SQLiteCommand = new SQLiteCommand();
                                            this.SQLiteCommand.Transaction = this.SQLiteTransaction;
                                            this.SQLiteCommand.Connection = this.SQLiteConnection;

                                            //Get Max Index from Measuring Values
                                            string St_SQLiteComand = "SELECT" + " MAX(\"Index\")" + " FROM (" + "SELECT" + " \"Index\"" + " FROM " + "Messwerten" + " WHERE " + "ModulIndex" + " = @ModulIndex" + ")";
                                            // Unlike GetValue, this query filters Messwerten
                                            // directly by the database module index rather than by
                                            // the sensor ID number.
                                            this.SQLiteCommand.CommandText = St_SQLiteComand;
                                            this.SQLiteCommand.Parameters.AddWithValue("@ModulIndex", param_i64_ModuleIndexInDatabase);
                                            // An aggregate over no rows gives one NULL row, so
                                            // Read succeeds even when the module has no
                                            // measurements.
                                            this.SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                            this.SQLiteDataReader.Read();
                                            // This break leaves the switch from inside the try, so
                                            // the finally block still runs. The method returns
                                            // NO_ERROR with the default UTC time.
                                            if (this.SQLiteDataReader.IsDBNull(0))
                                                break;
                                            Int64 i64_Index = this.SQLiteDataReader.GetInt64(0);
                                            // The reader is closed so the same command can execute
                                            // the second SELECT.
                                            this.SQLiteDataReader.Close();

                                            //Get time stamp of the last Measuring Value
                                            St_SQLiteComand = "SELECT" + " Zeit" + " FROM " + "\"Messwerten\"" + " WHERE " + "\"Index\"" + " = @Index";
                                            this.SQLiteCommand.CommandText = St_SQLiteComand;
                                            // Clearing the parameters drops @ModulIndex, so only
                                            // @Index is bound for the time lookup.
                                            this.SQLiteCommand.Parameters.Clear();
                                            this.SQLiteCommand.Parameters.AddWithValue("@Index", i64_Index);
                                            this.SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                            this.SQLiteDataReader.Read();
                                            // The stored Zeit is returned as read. Its Kind
                                            // depends on how the provider converts it, not on the
                                            // UtcNow default above.
                                            out_dt_LastQueryTime = this.SQLiteDataReader.GetDateTime(0);
                                        }
                                    }

                                    catch (Exception ex)
                                    {
                                        // This handler only writes to the event log and shows no
                                        // message box. After it, the method continues to the
                                        // NO_ERROR return with the default time.
                                        StackTrace OwnStackTrace = new StackTrace(true);
                                        String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                        EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    }

                                    finally
                                    {
                                        // The finally block closes the reader and then the SQLite
                                        // connection on every SQLite path, found or not, so the
                                        // next database call must go through OpenDataBase again.
                                        this.SQLiteDataReader.Close();
                                        this.SQLiteConnection.Close();
                                    }
                                }
                                break;
                        }
                        // Returned after the switch for all database types once OpenDataBase
                        // succeeded, including the no-data and caught-exception cases of the
                        // SQLite branch.
                        return EASYBUSFunctions.ErrorReport.ProgrammErrors.NO_ERROR;
                    }
                }
            }

            catch (Exception ex)
            {
                StackTrace OwnStackTrace = new StackTrace(true);
                String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Returned only when the database is not initialized, OpenDataBase failed, or an
            // exception escaped the switch.
            return EASYBUSFunctions.ErrorReport.ProgrammErrors.GET_VALUE_ERROR;
        }

        /// <summary>
        /// Reads the connection string of the active connection type without calling OpenDataBase,
        /// so it works on a closed connection as long as initialization took place.
        /// </summary>
        public EASYBUSFunctions.ErrorReport.ProgrammErrors GetConnectionString(out String out_str_ConnectionString)
        {
            // The out string starts empty, so every failing path hands back "" rather than null.
            out_str_ConnectionString = "";
            try
            {           
                // Without initialization the switch is skipped and the final GET_VALUE_ERROR is
                // returned.
                if (this._b_WasDataBaseInitialized == true)
                {
                    switch (this.db_DataBaseType)
                    {

                        case DataBaseType.MSAccess:
                            {
                                try
                                {
                                    // For MSAccess the string comes from the ODBC connection
                                    // object. If that object is null, the exception is caught
                                    // below and the method falls through.
                                    out_str_ConnectionString = this.ODBCConnection.ConnectionString;
                                    return EASYBUSFunctions.ErrorReport.ProgrammErrors.NO_ERROR;
                                }

                                catch (Exception ex)
                                {
                                    StackTrace OwnStackTrace = new StackTrace(true);
                                    String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            break;

                        case DataBaseType.MSSQLServer:
                            {
                                try
                                {
                                }

                                catch (Exception ex)
                                {
                                    StackTrace OwnStackTrace = new StackTrace(true);
                                    String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            break;

                        case DataBaseType.MySQL:
                            {
                                try
                                {
                                }

                                catch (Exception ex)
                                {
                                    StackTrace OwnStackTrace = new StackTrace(true);
                                    String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            break;

                        case DataBaseType.PostgreSQL:
                            {
                            }
                            break;

                        case DataBaseType.SQLite:
                            {
                                try
                                {
                                    // For SQLite the string comes from the shared
                                    // SQLiteConnection. Reading ConnectionString does not require
                                    // the connection to be open.
                                    out_str_ConnectionString = this.SQLiteConnection.ConnectionString;
                                    return EASYBUSFunctions.ErrorReport.ProgrammErrors.NO_ERROR;
                                }

                                catch (Exception ex)
                                {
                                    StackTrace OwnStackTrace = new StackTrace(true);
                                    String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + OwnStackTrace.GetFrame(0).GetFileName() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            break;
                    }
                    // Any case that does not return lands here: MSSQLServer, MySQL, PostgreSQL, or
                    // an MSAccess or SQLite case whose read threw. All of them report
                    // DatenbankNichtInitialisiert.
                    return EASYBUSFunctions.ErrorReport.ProgrammErrors.DatenbankNichtInitialisiert;
                }
            }

            catch (Exception ex)
            {
                StackTrace OwnStackTrace = new StackTrace(true);
                // Like the inner handler in GetModuleIndexFromDatabase, this message gives only
                // method and line, without the file name.
                String St_Message = "Function: " + OwnStackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + OwnStackTrace.GetFrame(0).GetFileLineNumber().ToString();
                EventLogging.WriteEventLog(St_Message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                MessageBox.Show(St_Message + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Reached when the database is not initialized, or when an exception escapes the
            // switch.
            return EASYBUSFunctions.ErrorReport.ProgrammErrors.GET_VALUE_ERROR;
        }
    }
}
