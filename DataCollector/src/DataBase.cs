/*
 * Wraps a database connection for a sensor data collector. It creates the needed tables, looks up
 * modules, recordings and counts, and queues SQL insert statements for recording headers and
 * measured values. Every instance works through one static UniversalDataBaseConnection, so
 * constructing an instance reinitialises the connection that all instances use. Insert statements
 * are built as text, appended to a per-instance array, and handed in batches to the nested
 * StoreValuesInBackground worker; when a batch completes, the worker hands over whatever was
 * queued in the meantime. Longer reads (data sets, CSV export, value counts, start times) run in
 * worker classes of the connection library, and this class re-raises their completion events as
 * its own public events.
 */
using System;
using NeedfulThings;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Data.SQLite;
using ErrorLogging;
using EBS20MGlobals;
using EASYBUSCommands;
using EASYBUSFunctions;
using UniversalDataBaseConnection;
using ProgrammErrors = EASYBUSFunctions.ErrorReport.ProgrammErrors;
using cl_Tag = EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;

namespace DataCollector
{
/// <summary>
/// Instances differ only in their queued commands and their store worker; all database state lives
/// in the static connection field.
/// </summary>
public class DataBase
{
/// <summary>
/// Static, so it is shared by every DataBase instance and by the nested StoreValuesInBackground,
/// whose DoWork executes its batches through it.
/// </summary>
public static UniversalDataBaseConnection.UniversalDataBaseConnection DataBaseConnection = new UniversalDataBaseConnection.UniversalDataBaseConnection();

/// <summary>
/// Assigned only in the SQLite branch; the other initialisation branches pass the name straight to
/// the connection without keeping it.
/// </summary>
private string priv_str_DatenBankName;
/// <summary>
/// One worker per instance; its completion handler is attached in InitializeDatabase, which each
/// constructor calls exactly once.
/// </summary>
public StoreValuesInBackground StoreValuesAsBackgroundTask = new StoreValuesInBackground();
/// <summary>
/// Queue of INSERT statements not yet handed to the worker; it grows by one slot per insert and is
/// replaced by a new empty array on hand-off.
/// </summary>
private string[] priv_str_CommandTexts = new string[0];

/// <summary>
/// Reads the type from the shared static connection, so it reflects whichever instance initialised
/// it last.
/// </summary>
public UniversalDataBaseConnection.DataBaseType DataBaseType
{
get
{
return DataBaseConnection.DataBaseType;
}
}
/// <summary>
/// In this class all data will be stored into
/// and will be retrieved from a database.
/// A single SQLite file is the default database used when no database will be defined when creating an instance
/// </summary>
/// <remarks></remarks>

public DataBase()
{
InitializeDatabase();
}

/// <summary>
/// In this class all data will be stored into
/// and will be retrieved from a database.
/// </summary>
/// <param name="DataBase"></param>
/// <remarks></remarks>
public DataBase(UniversalDataBaseConnection.DataBaseType DataBase)
{
InitializeDatabase(DataBase);
}

/// <summary>
/// In this class all data will be stored into
/// and will be retrieved from a database.
/// </summary>
/// <param name="DataBase"></param>
/// <param name="DataBaseName"></param>
/// <remarks></remarks>
public DataBase(UniversalDataBaseConnection.DataBaseType DataBase, string DataBaseName)
{
InitializeDatabase(DataBase, DataBaseName);
}

/// <summary>
/// Start of the overload chain: the SQLite type is chosen here, the default name in the next
/// overload, and the connection set up in the last.
/// </summary>
private void InitializeDatabase()
{
InitializeDatabase(UniversalDataBaseConnection.DataBaseType.SQLite);
}

/// <summary>
/// Initializes the Database.
/// C:\TEST is the default Path
/// </summary>
private void InitializeDatabase(UniversalDataBaseConnection.DataBaseType DataBaseType)
{
InitializeDatabase(DataBaseType, "C:\\TEST");
}

/// <summary>
/// Initializes the Database.
/// </summary>
private void InitializeDatabase(UniversalDataBaseConnection.DataBaseType DataBaseType, string DataBaseName)
{
// Attached before the type switch, so the queue drains after each batch whatever database type is
// chosen.
StoreValuesAsBackgroundTask.evh_ProcessFinished += new System.EventHandler(StoreValuesAsBackgroundTask_evh_ProcessFinished);
// SQLite and the Vista sidebar variant return early; PostgreSQL and any unmatched type leave the
// switch and reach the PostgreSQL call below it.
switch (DataBaseType)
{
case UniversalDataBaseConnection.DataBaseType.SQLite:
priv_str_DatenBankName = DataBaseName;
DataBaseConnection.InitializeDataBase(UniversalDataBaseConnection.DataBaseType.SQLite, priv_str_DatenBankName);
return;
case UniversalDataBaseConnection.DataBaseType.PostgreSQL:
break;
default:
// The sidebar type has no case of its own, so it is caught here inside default; any other
// unmatched type skips this and falls to the PostgreSQL initialisation.
if (DataBaseType == UniversalDataBaseConnection.DataBaseType.SQLiteSingleFileVistaSidebar)
{
DataBaseConnection.InitializeDataBase(UniversalDataBaseConnection.DataBaseType.SQLiteSingleFileVistaSidebar, DataBaseName);
return;
}
break;
}
// Reached for PostgreSQL and for every unmatched type; user, password, host and port 5432 are
// fixed here, and only the database name comes from the caller.
DataBaseConnection.InitializeDataBase(UniversalDataBaseConnection.DataBaseType.PostgreSQL, DataBaseName, "pgsql", "YOUR_DATABASE_PASSWORD", "192.168.66.101", 5432);
}
//FUNKTIONSBEGINN(GetActualValue)#################################################
// ''' <summary>
// ''' GetMeasuringValue is used to retrieve all needed measuring values
// ''' of a specified sensor.
// ''' </summary>
// ''' <param name="param_i32_IDNumber">
// ''' The IDNumber of a sensor.
// ''' </param>
// ''' <param name="out_i64_Aufzeichnung">
// ''' The Number of Measuring Records from a specified sensor.
// ''' </param>
// ''' <param name="out_i16_ErrorCode">
// ''' The ErrorCode of a specified measuring Value from a sensor.
// ''' </param>
// ''' <param name="out_DateTime">
// ''' The TimeStamp when the value of a specified sensor had been measured.
// ''' </param>
// ''' <param name="out_dbl_FloatValue">
// ''' The actual value of a specified sensor
// ''' </param>
// ''' <param name="out_i32_SystemStatus">
// ''' The SystemStatus of a measuring value of a specified sensor
// ''' </param>
// ''' <returns>
// ''' Returns a value from <see cref="EASYBUSFunctions.ErrorReport.ProgrammErrors"/>
// ''' </returns>
public EASYBUSFunctions.ErrorReport.ProgrammErrors GetActualValue(int param_i32_IDNumber, out long out_i64_Aufzeichnung, out short out_i16_ErrorCode, out DateTime out_DateTime, out double out_dbl_FloatValue, out int out_i32_SystemStatus)
{
// Placeholder only; GetValue replaces it through its out parameter.
object[] out_obj_DatenArray = new object[0];
ProgrammErrors dummy = DataBaseConnection.GetValue(param_i32_IDNumber, out out_obj_DatenArray);
// On success the array is read by position: 0 timestamp, 1 error code, 2 value, 3 system status, 4
// record number. Each cast is an unboxing cast, so the stored objects must be exactly DateTime,
// short, double, int and long, or an InvalidCastException is thrown.
if (dummy == ProgrammErrors.NoError)
{
out_DateTime = (DateTime)out_obj_DatenArray[0];
out_i16_ErrorCode = (short)out_obj_DatenArray[1];
out_dbl_FloatValue = (double)out_obj_DatenArray[2];
out_i32_SystemStatus = (int)out_obj_DatenArray[3];
out_i64_Aufzeichnung = (long)out_obj_DatenArray[4];
return dummy;
}
// On any error, every out value is zero or the default DateTime, and the connection's error code
// is returned unchanged.
out_DateTime = new DateTime();
out_i16_ErrorCode = 0;
out_dbl_FloatValue = 0;
out_i32_SystemStatus = 0;
out_i64_Aufzeichnung = 0;
return dummy;
}
//FUNKTIONSENDE(GetActualValue)
//####################################################
//
//
// '''''' <summary>
// '''''' ''' Establishes a table containing information of detected modules
// '''''' ''' </summary>
public ProgrammErrors EstablishModuleTable()
{
// The result of CreateTableInDataBase is discarded; this method and the next two report the enum
// value 0 whatever happened.
DataBaseConnection.CreateTableInDataBase(DataBaseStrings.SensorListName, DataBaseStrings.SensorListRowNames, DataBaseStrings.SensorListRowTypes);
return 0;
}
//
public ProgrammErrors EstablishRecordTable()
{
DataBaseConnection.CreateTableInDataBase(DataBaseStrings.RecordTableName, DataBaseStrings.RecordRowNames, DataBaseStrings.RecordRowTypes);
return 0;
}
public ProgrammErrors EstablishValuesTable()
{
DataBaseConnection.CreateTableInDataBase(DataBaseStrings.ValuesTableName, DataBaseStrings.ValuesRowNames, DataBaseStrings.ValuesRowTypes);
return 0;
}

public ProgrammErrors EstablishUserTable()
{
// This and the two methods after it return the named NoError value; the creation result is still
// not checked.
DataBaseConnection.CreateTableInDataBase(DataBaseStrings.UserTableName, DataBaseStrings.UserRowNames, DataBaseStrings.UserRowTypes);
return ProgrammErrors.NoError;
}

public ProgrammErrors EstablishActionTable()
{
DataBaseConnection.CreateTableInDataBase(DataBaseStrings.ActionTableName, DataBaseStrings.ActionRowNames, DataBaseStrings.ActionRowTypes);
return ProgrammErrors.NoError;
}

public ProgrammErrors EstablishAcknowledgementTable()
{
DataBaseConnection.CreateTableInDataBase(DataBaseStrings.AcknowledgementTableName, DataBaseStrings.AcknowledgementRowNames, DataBaseStrings.AcknowledgementRowTypes);
return ProgrammErrors.NoError;
}

public ProgrammErrors EstablishAllNeededTables()
{
// The results of the individual creation calls are ignored; only the upgrade step that follows
// decides the returned code.
EstablishAcknowledgementTable();
EstablishActionTable();
EstablishUserTable();
EstablishModuleTable();
EstablishRecordTable();
EstablishValuesTable();
// Runs after all six creation calls, and its ProgrammErrors result becomes the result of the whole
// method.
return DataBaseConnection.UpdateTablesFromBetaVersion();
}


/// <summary>
/// Builds the column list and VALUES clause for one measured value; the caller prepends INSERT INTO
/// and the table name. The value order is module index, record number, quoted timestamp, error
/// code, value and status code.
/// </summary>
private string PrepareDataForDataBase(long param_i64_ModuleIndexInDataBase, long param_i64_AufzeichnungsNummer, cl_Measurment param_MeasuringValues)
{
string str_QueryCommand = "";
DateTime dtCreationsTime = param_MeasuringValues.QueryTime;
// SQLite gets a 'T' between date and time and the other two types a space. Any other type leaves
// the timestamp empty, which is inserted as ''.
switch (DataBaseConnection.DataBaseType)
{
case UniversalDataBaseConnection.DataBaseType.SQLiteSingleFileVistaSidebar:
str_QueryCommand = dtCreationsTime.ToString("yyyy-MM-dd HH:mm:ss.ffff");
break;
case UniversalDataBaseConnection.DataBaseType.PostgreSQL:
str_QueryCommand = dtCreationsTime.ToString("yyyy-MM-dd HH:mm:ss.ffff");
break;
case UniversalDataBaseConnection.DataBaseType.SQLite:
str_QueryCommand = dtCreationsTime.ToString("yyyy-MM-ddTHH:mm:ss.ffff");
break;
}
// The value is formatted with the current culture and any comma is then turned into a point, so
// 12,5 under a German culture is written as 12.5.
return "(" + DataBaseStrings.ValuesRow + ") VALUES (" + param_i64_ModuleIndexInDataBase.ToString() + ", " + param_i64_AufzeichnungsNummer.ToString() + ", '" + str_QueryCommand + "', " + param_MeasuringValues.ErrorCode.ToString() + ", " + param_MeasuringValues.FloatValue.ToString().Replace(",", ".") + ", " + param_MeasuringValues.StatusCode.ToString() + ");";
}


/// <summary>
/// Builds the column list and VALUES clause for one recording header. The alarms are written
/// minimum first and maximum second, the reverse of their parameter order.
/// </summary>
private string PrepareDataForDataBase(long param_i64_ModuleIndexInDataBase, long param_i64_AufzeichnungsIndexInDataBase, DateTime param_dt_StartZeit, string param_str_Identification, short param_i16_DecimalPointPosition, double param_dbl_MaxAlarm, double param_dbl_MinAlarm, short param_i16_Verzögerung, double param_dbl_CycleTime, string param_str_HashCode)
{
string str_QueryCommand = "";
DateTime dtCreationsTime = param_dt_StartZeit;
switch (DataBaseConnection.DataBaseType)
{
case UniversalDataBaseConnection.DataBaseType.SQLiteSingleFileVistaSidebar:
str_QueryCommand = dtCreationsTime.ToString("yyyy-MM-dd HH:mm:ss.ffff");
break;
case UniversalDataBaseConnection.DataBaseType.PostgreSQL:
str_QueryCommand = dtCreationsTime.ToString("yyyy-MM-dd HH:mm:ss.ffff");
break;
case UniversalDataBaseConnection.DataBaseType.SQLite:
str_QueryCommand = dtCreationsTime.ToString("yyyy-MM-ddTHH:mm:ss.ffff");
break;
}
//returns a prepared string of needed values for inserting a new record into the database
string str_Identification = (param_str_Identification ?? "").Replace("'", "''");
// Only the identification is escaped: null becomes empty and each single quote is doubled, so a'b
// is stored from 'a''b'. Decimal position and delay are shorts appended as they are, doubles get
// the comma-to-point replacement, and the hash code is quoted as given.
return "(" + DataBaseStrings.RecordTableRow + ") VALUES (" + param_i64_ModuleIndexInDataBase.ToString() + ", " + param_i64_AufzeichnungsIndexInDataBase.ToString() + ", '" + str_QueryCommand + "', '" + str_Identification + "', " + param_i16_DecimalPointPosition + ", " + param_dbl_MinAlarm.ToString().Replace(",", ".") + ", " + param_dbl_MaxAlarm.ToString().Replace(",", ".") + ", " + param_i16_Verzögerung + ", " + param_dbl_CycleTime.ToString().Replace(",", ".") + ", '" + param_str_HashCode + "');";
}
/// FUNKTIONSBEGINN(GetDataSource)#################################################
public ProgrammErrors GetDataSourceFromDataBase(string param_str_TableName, string param_str_SelectCommand, string[] param_str_arr_RowNames, out DataSet out_DS_DataSet)
{
out_DS_DataSet = null;
return DataBaseConnection.GetDataSourceFromDataBase(param_str_TableName, param_str_SelectCommand, param_str_arr_RowNames, out out_DS_DataSet);
}
/// FUNKTIONSENDE(GetDataSource)################################################
/// FUNKTIONSBEGINN(GetDataTable)#################################################

public ProgrammErrors GetDataSourceFromDataTable(string param_str_TableName, string param_str_SelectCommand, string[] param_str_arr_RowNames, ref DataTable out_DT_DataTable)
{
// Passed by ref, not out, so the caller's DataTable reaches the connection, which may fill or
// replace it.
return DataBaseConnection.GetDataTableFromDataBase(param_str_TableName, param_str_SelectCommand, param_str_arr_RowNames, ref out_DT_DataTable);
}
/// FUNKTIONSENDE(GetDataTable)####################################################
//####################################################
/// FUNKTIONSBEGINN(StoreRecordingArrayInDataBase)#################################################
public void StoreRecordingArrayInDataBase(long param_i64_ModuleIndexInDataBase, long param_i64_AufzeichnungsIndexInDataBase, DateTime param_dt_StartZeit, string param_str_Identification, short param_i16_DecimalPointPosition, double param_dbl_MaxAlarm, double param_dbl_MinAlarm, short param_i16_Verzögerung, double param_dbl_CycleTime, string param_str_HashCode)
{
// Grows the queue by one slot; the finished statement is written into that last slot below.
Array.Resize(ref priv_str_CommandTexts, priv_str_CommandTexts.Length + 1);
string str_StoreValueCommand = ("INSERT INTO \"" + DataBaseStrings.RecordTableName + "\" ") + PrepareDataForDataBase(param_i64_ModuleIndexInDataBase, param_i64_AufzeichnungsIndexInDataBase, param_dt_StartZeit, param_str_Identification, param_i16_DecimalPointPosition, param_dbl_MaxAlarm, param_dbl_MinAlarm, param_i16_Verzögerung, param_dbl_CycleTime, param_str_HashCode);
// Removes the StoppZeit column name from the column list, because the VALUES clause built above
// supplies no stop time.
str_StoreValueCommand = str_StoreValueCommand.Replace("StoppZeit, ", "");
priv_str_CommandTexts[priv_str_CommandTexts.Length - 1] = str_StoreValueCommand;
// The insert runs later on the worker; if the worker is busy, the statement waits in the queue
// until the current batch completes.
StoreCommandTextsInBackground();
}
/// FUNKTIONENDE(StoreRecordingArrayInDataBase)#################################################
/// <summary>
/// Hands the queued commands to the store worker unless it is busy; when it finishes, it takes those that came in meanwhile,
/// so that none is left behind when the recording stops.
/// </summary>
private void StoreCommandTextsInBackground()
{
// Only one batch may run at a time, because RunWorkerAsync throws when the worker is still busy.
// An empty queue starts nothing.
if (priv_str_CommandTexts.Length > 0 && StoreValuesAsBackgroundTask.IsBusy == false)
{
StoreValuesAsBackgroundTask.StartProcessInBackground(priv_str_CommandTexts);
// The worker keeps a reference to the handed array, so a new empty array replaces it here instead
// of resizing or clearing the old one.
priv_str_CommandTexts = new string[0];
}
}
/// <summary>
/// BackgroundWorker clears IsBusy before it raises its completion event, so the check in
/// StoreCommandTextsInBackground passes here and statements queued during the last batch go out
/// next.
/// </summary>
private void StoreValuesAsBackgroundTask_evh_ProcessFinished(object sender, System.EventArgs e)
{
StoreCommandTextsInBackground();
}
public void StoreValuesOfArrayInDataBase(cl_Measurment param_MeasuringValues, long param_i64_ModuleIndexInDataBase, long param_i64_AufzeichnungsIndex)
{
// Uses the same queue as recording headers, so headers and values are handed over in the order
// they were submitted.
Array.Resize(ref priv_str_CommandTexts, priv_str_CommandTexts.Length + 1);
priv_str_CommandTexts[priv_str_CommandTexts.Length - 1] = "INSERT INTO \"" + DataBaseStrings.ValuesTableName + "\" " + PrepareDataForDataBase(param_i64_ModuleIndexInDataBase, param_i64_AufzeichnungsIndex, param_MeasuringValues);
StoreCommandTextsInBackground();
}

//FUNKTIONSBEGINN(GetValueCount)#################################################

public long GetValueCount()
{
// The three overloads narrow the count from all values, to one module, to one recording of that
// module.
return DataBaseConnection.GetValueCount();
}

public long GetValueCount(long param_i64_ModuleIndexInDatabase)
{
return DataBaseConnection.GetValueCount(param_i64_ModuleIndexInDatabase);
}

public long GetValueCount(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase)
{
return DataBaseConnection.GetValueCount(param_i64_ModuleIndexInDatabase, param_i64_RecordIndexInDataBase);
}
/// FUNKTIONSENDE(GetValueCount)################################################
/// FUNKTIONSBEGINN(ModuleRecordTableString)#################################################
public string ModuleRecordTableString(long param_i64_ModuleIndexInDataBase, long param_i64_AufzeichnungsIndexInDataBase, DateTime param_dt_StartZeit, string param_str_Identification, short param_i16_DecimalPointPosition, double param_dbl_MaxAlarm, double param_dbl_MinAlarm, double param_dbl_CycleTime, short param_i16_Verzögerung)
{
string str_StoreValueCommand = "";
string HashCode = "";
// The lookup's error code is ignored; the statement uses whatever hash the connection returned.
GetModuleHashCode(param_i64_ModuleIndexInDataBase, out HashCode);

// Cycle time and delay arrive here in the opposite order to StoreRecordingArrayInDataBase and are
// passed in the order PrepareDataForDataBase expects.
str_StoreValueCommand = ("INSERT INTO \"" + DataBaseStrings.RecordTableName + "\" ") + PrepareDataForDataBase(param_i64_ModuleIndexInDataBase, param_i64_AufzeichnungsIndexInDataBase, param_dt_StartZeit, param_str_Identification, param_i16_DecimalPointPosition, param_dbl_MaxAlarm, param_dbl_MinAlarm, param_i16_Verzögerung, param_dbl_CycleTime, HashCode);
str_StoreValueCommand = str_StoreValueCommand.Replace("StoppZeit, ", "");
// Returns the statement without queuing it, unlike StartNewRecordSet, which builds the same
// statement and queues it.
return str_StoreValueCommand;
}

public ProgrammErrors StartNewRecordSet(long param_i64_ModuleIndexInDataBase, long param_i64_AufzeichnungsIndexInDataBase, DateTime param_dt_StartZeit, string param_str_Identification, short param_i16_DecimalPointPosition, double param_dbl_MaxAlarm, double param_dbl_MinAlarm, short param_i16_Verzögerung, double param_dbl_CycleTime)
{
string HashCode = "";
// The hash is fetched synchronously before queuing, so the queued statement carries the hash
// stored for the module.
GetModuleHashCode(param_i64_ModuleIndexInDataBase, out HashCode);
this.StoreRecordingArrayInDataBase(param_i64_ModuleIndexInDataBase, param_i64_AufzeichnungsIndexInDataBase, param_dt_StartZeit, param_str_Identification, param_i16_DecimalPointPosition, param_dbl_MaxAlarm, param_dbl_MinAlarm, param_i16_Verzögerung, param_dbl_CycleTime, HashCode);
// The insert has only been queued, so the returned 0 says nothing about whether it was written.
return 0;
}

public ProgrammErrors StopRunningRecordSet(long param_i64_ModuleIndexInDataBase)
{
// Does nothing: it neither queues a statement nor calls the connection.
return 0;
}

/// FUNKTIONENDE(ModuleRecordTableString)#################################################
/// FUNKTIONSBEGINN(GetActualRecordIndexFromDatabase)#################################################
public long GetActualRecordIndexFromDatabase(long param_i64_ModulIndexInDatabase)
{
// Pass-through to the shared connection; the index meaning comes from the connection's own lookup.
return DataBaseConnection.GetActualRecordIndexFromDatabase(param_i64_ModulIndexInDatabase);
}

/// FUNKTIONSENDE(GetActualRecordIndexFromDatabase)#################################################
/// FUNKTIONSBEGINN(GetRecordCount)#################################################

public long GetRecordCount()
{
// Pass-throughs that narrow the count from all recordings, to one module, to one recording.
return DataBaseConnection.GetRecordCount();
}

public long GetRecordCount(long param_i64_ModuleIndexInDatabase)
{
return DataBaseConnection.GetRecordCount(param_i64_ModuleIndexInDatabase);
}

public long GetRecordCount(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase)
{
return DataBaseConnection.GetRecordCount(param_i64_ModuleIndexInDatabase, param_i64_RecordIndexInDataBase);
}
//FUNKTIONSBEGINN(AddModuleToDatabase)#################################################
// ''' <summary>
// ''' Used to add a new Module into the database...
// ''' </summary>
public ProgrammErrors AddModuleToDatabase(long param_i64_ModuleIDNumber, short param_i16_Address, short param_i16_ComPort, short param_i16_MessartIndex, short param_i16_EinheitIndex, double param_dbl_Offset, double param_dbl_Scale)
{
// Duplicate check: if a module with the same ID, address, port, measuring type and unit already
// has a non-negative index, nothing is stored and -71000 is returned as a ProgrammErrors value.
if (DataBaseConnection.GetModuleIndexFromDatabase(param_i64_ModuleIDNumber, param_i16_Address, param_i16_ComPort, param_i16_MessartIndex, param_i16_EinheitIndex) >= 0)
{
return (ProgrammErrors)(-71000);
}
// The hash is computed from the same five keys used by the duplicate check; offset and scale take
// no part in it.
string HashCode = Globals.GetModuleHashCode(param_i64_ModuleIDNumber, param_i16_Address, param_i16_ComPort, param_i16_MessartIndex, param_i16_EinheitIndex);
// The object array must follow the column order of SensorListRow: ID, address, port, measuring
// type, unit, offset, scale and hash.
return DataBaseConnection.StoreValuesInDataBase(DataBaseStrings.SensorListName, DataBaseStrings.SensorListRow, new object[] { param_i64_ModuleIDNumber, param_i16_Address, param_i16_ComPort, param_i16_MessartIndex, param_i16_EinheitIndex, param_dbl_Offset, param_dbl_Scale, HashCode });
///FUNKTIONSENDE(AddModuleToDatabase)#################################################
}
//####################################################
/// FUNKTIONSBEGINN(GetModulIndexFromDatabase)#################################################
public long GetModuleIndexFromDatabase(long param_i64_ModuleIDNumber, short param_i16_Address, short param_i16_ComPort, short param_i16_MessartIndex, short param_i16_EinheitIndex)
{
return DataBaseConnection.GetModuleIndexFromDatabase(param_i64_ModuleIDNumber, param_i16_Address, param_i16_ComPort, param_i16_MessartIndex, param_i16_EinheitIndex);
}

/// FUNKTIONSENDE(GetModulIndexFromDatabase)#################################################

public ProgrammErrors GetModuleHashCode(long param_i64_ModuleIndexInDatabase, out string out_str_ModuleHashCode)
{
out_str_ModuleHashCode = null;
return DataBaseConnection.GetModuleHashCode(param_i64_ModuleIndexInDatabase, out out_str_ModuleHashCode);
}

// FUNKTIONSBEGINN(GetSensorNames)#################################################
public long GetSensorCount()
{
return DataBaseConnection.GetSensorCount();
}

public long GetSensorNames(out string[] AvailableSensors)
{
AvailableSensors = null;
return DataBaseConnection.GetSensorNames(out AvailableSensors);
//FUNKTIONSENDE(GetSensorNames)#################################################
}

public long GetRecords(long param_i64_SensorIndex, out string[] out_str_RecordSets)
{
out_str_RecordSets = null;
return DataBaseConnection.GetRecords(param_i64_SensorIndex, out out_str_RecordSets);
}

public bool GetDataSet(long[] param_i64_SensorIndex, long[] param_i64_RecordIndex, out DataSet out_DataSet, out double[] out_dbl_MinAlarm, out double[] out_dbl_MaxAlarm, out short[] out_i16_AnzeigeEinheit, out short[] out_i16_AnzeigeMessart, out short[] out_i16_DezimalPunktPosition, out long[] out_i64_IDNumber, out DateTime[] out_dt_StartZeit, out DateTime[] out_dt_StoppZeit, out string[] out_str_Bezeichner, out double[] out_dbl_Scale, out double[] out_dbl_Offset, out double[] out_dbl_CycleTime)
{
out_DataSet = null;
out_dbl_MinAlarm = null;
out_dbl_MaxAlarm = null;
out_i16_AnzeigeEinheit = null;
out_i16_AnzeigeMessart = null;
out_i16_DezimalPunktPosition = null;
out_i64_IDNumber = null;
out_dt_StartZeit = null;
out_dt_StoppZeit = null;
out_str_Bezeichner = null;
out_dbl_Scale = null;
out_dbl_Offset = null;
out_dbl_CycleTime = null;
return DataBaseConnection.GetDataSet(param_i64_SensorIndex, param_i64_RecordIndex, out out_DataSet, out out_dbl_MinAlarm, out out_dbl_MaxAlarm, out out_i16_AnzeigeEinheit, out out_i16_AnzeigeMessart, out out_i16_DezimalPunktPosition, out out_i64_IDNumber, out out_dt_StartZeit, out out_dt_StoppZeit, out out_str_Bezeichner, out out_dbl_Scale, out out_dbl_Offset, out out_dbl_CycleTime);
}


public bool GetDataSet(ref cl_Tag[] ref_ModuleTag, out DataSet out_DataSet, out DateTime[] out_dt_StartZeit, out DateTime[] out_dt_StoppZeit)
{
out_DataSet = null;
out_dt_StartZeit = null;
out_dt_StoppZeit = null;
return DataBaseConnection.GetDataSet(ref ref_ModuleTag, out out_DataSet, out out_dt_StartZeit, out out_dt_StoppZeit);
}

/// <summary>
/// Borrows the SQLite path and objects of the shared connection and hands them to a new worker.
/// Each call creates a new worker and a new pair of event subscriptions.
/// </summary>
public void GetSQLiteDataInBackground(cl_Tag[] ModuleTag)
{
string str_SQLitePath;
SQLiteConnection Connexion;
SQLiteCommand cmd;
SQLiteCommand cmd1;
SQLiteCommand cmd2;
SQLiteDataReader rd;
SQLiteTransaction Transaction;
SQLiteDataAdapter da;
DataBaseConnection.GetSQLitePreferences(out str_SQLitePath, out Connexion, out cmd, out cmd1, out cmd2, out rd, out Transaction, out da);

UniversalDataBaseConnection.UniversalDataBaseConnection.GetSQLiteDataSetInBackgound bw = new UniversalDataBaseConnection.UniversalDataBaseConnection.GetSQLiteDataSetInBackgound(str_SQLitePath, Connexion, cmd, cmd1, cmd2, rd, Transaction, da);
bw.evh_UpdateModuleTag += new System.EventHandler(GetSQLiteDataInBackground_evh_UpdateModuleTag);
bw.evh_ProcessFinished += new System.EventHandler(GetSQLiteDataInBackground_evh_ProcessFinished);
// Passing the parameter by ref lets the worker replace this method's array reference, which the
// caller does not see; changes to the tags inside the array are shared.
bw.StartProcessInBackground(ref ModuleTag);
}

/// <summary>
/// Raised once per tag update from the SQLite read, with a new cl_Tag wrapped in an object array as
/// sender.
/// </summary>
public event System.EventHandler evh_UpdateModuleTag;
private void GetSQLiteDataInBackground_evh_UpdateModuleTag(object sender, System.EventArgs e)
{
// The worker's sender must be an object array whose first element is a cl_Tag; otherwise the cast
// throws or cl_tag is null and the property reads below throw.
cl_Tag cl_tag = ((object[])sender)[0] as cl_Tag;

short _actualDecimalPointPosition = cl_tag.ModuleProperties.AnzeigeDecimalPointPosition;
long _ModuleIndexInDatabase = cl_tag.ModuleProperties.ModuleIndexInDatabase;
long _AufzeichnungsIndexInDatabase = cl_tag.ModuleProperties.AufzeichnungsIndexInDatabase;
long _IDNumber = cl_tag.ModuleProperties.IDNumber;
double _MinAlarm = cl_tag.ModuleProperties.MinAlarm;
double _MaxAlarm = cl_tag.ModuleProperties.MaxAlarm;
double _Offset = cl_tag.ModuleProperties._Offset;
double _Scale = cl_tag.ModuleProperties._Scale;
short _AnzeigeMessArt = cl_tag.ModuleProperties.AnzeigeMessArt;
short _AnzeigeMessEinheit = cl_tag.ModuleProperties.AnzeigeMessEinheit;
string _ModuleName = cl_tag.ModuleProperties.ModuleName;
double _CycleTime = cl_tag.ModuleProperties.CycleTime;

// A new tag is filled here, so subscribers receive a separate object rather than the worker's own
// instance.
cl_Tag Temp_ModuleTag = new cl_Tag();

Temp_ModuleTag.ModuleProperties.AufzeichnungsIndexInDatabase = _AufzeichnungsIndexInDatabase;
Temp_ModuleTag.ModuleProperties.ModuleIndexInDatabase = _ModuleIndexInDatabase;
Temp_ModuleTag.ModuleProperties.IDNumber = _IDNumber;
Temp_ModuleTag.ModuleProperties.MaxAlarm = _MaxAlarm;
Temp_ModuleTag.ModuleProperties.MinAlarm = _MinAlarm;
Temp_ModuleTag.ModuleProperties.AnzeigeDecimalPointPosition = _actualDecimalPointPosition;
Temp_ModuleTag.ModuleProperties.ModuleName = _ModuleName;
Temp_ModuleTag.ModuleProperties.CycleTime = _CycleTime;
Temp_ModuleTag.ModuleProperties.AnzeigeMessArt = _AnzeigeMessArt;
Temp_ModuleTag.ModuleProperties.AnzeigeMessEinheit = _AnzeigeMessEinheit;

NeedfulThings.Functions.RaiseEvent(evh_UpdateModuleTag, new object[] { Temp_ModuleTag });
}

public event System.EventHandler evh_GotDataSet;
private void GetSQLiteDataInBackground_evh_ProcessFinished(object sender, System.EventArgs e)
{
// Forwards the worker's sender array unchanged as the payload of evh_GotDataSet.
NeedfulThings.Functions.RaiseEvent(evh_GotDataSet, (object[])sender);
}

private void GetSQLiteCSVExportDataSetInBackgound_evh_ProcessFinished(object sender, System.EventArgs e)
{
// Forwards the export result array unchanged to subscribers of evh_GotSQLiteCSVExportDataSet.
NeedfulThings.Functions.RaiseEvent(evh_GotSQLiteCSVExportDataSet, (object[])sender);
}

private void GetSQLiteCSVExportDataSetInBackgound_evh_ProcessPercentageChanged(object sender, System.EventArgs e)
{
// Progress updates from the export worker are forwarded as they arrive, with the same sender
// array.
NeedfulThings.Functions.RaiseEvent(evh_ProcessPercentageChanged, (object[])sender);
}

public event System.EventHandler evh_GotSQLiteCSVExportDataSet;
public event System.EventHandler evh_ProcessPercentageChanged;

/// <summary>
/// Follows the same pattern as GetSQLiteDataInBackground: a new export worker per call shares the
/// connection's SQLite objects. The result arrives through evh_GotSQLiteCSVExportDataSet and
/// progress through evh_ProcessPercentageChanged.
/// </summary>
public void GetExportDataSetInBackground(long[] param_i64_SensorIndex, long[] param_i64_RecordIndex, EASYBUSCommands.Sprache param_SystemLanguage, bool param_b_DatenReduktion, bool param_b_ShowFullErrorInformation)
{
string str_SQLitePath;
SQLiteConnection Connexion;
SQLiteCommand cmd;
SQLiteCommand cmd1;
SQLiteCommand cmd2;
SQLiteDataReader rd;
SQLiteTransaction Transaction;
SQLiteDataAdapter da;
DataBaseConnection.GetSQLitePreferences(out str_SQLitePath, out Connexion, out cmd, out cmd1, out cmd2, out rd, out Transaction, out da);

UniversalDataBaseConnection.UniversalDataBaseConnection.GetSQLiteCSVExportDataSetInBackgound bw = new UniversalDataBaseConnection.UniversalDataBaseConnection.GetSQLiteCSVExportDataSetInBackgound(str_SQLitePath, Connexion, cmd, cmd1, cmd2, rd, Transaction, da);
bw.evh_ProcessFinished += new System.EventHandler(GetSQLiteCSVExportDataSetInBackgound_evh_ProcessFinished);
bw.evh_ProcessPercentageChanged += new System.EventHandler(GetSQLiteCSVExportDataSetInBackgound_evh_ProcessPercentageChanged);
bw.StartProcessInBackground(param_i64_SensorIndex, param_i64_RecordIndex, param_SystemLanguage, param_b_DatenReduktion, param_b_ShowFullErrorInformation);
}

public bool GetExportDataSet(long[] param_i64_SensorIndex, long[] param_i64_RecordIndex, out DataSet out_DataSet, EASYBUSCommands.Sprache param_SystemLanguage, bool param_b_DatenReduktion)
{
// This overload always requests full error information and hides the status column.
bool param_b_ShowStatusColumn = false;
out_DataSet = null;
return DataBaseConnection.GetExportDataSet(param_i64_SensorIndex, param_i64_RecordIndex, out out_DataSet, param_SystemLanguage, param_b_DatenReduktion, true, param_b_ShowStatusColumn);
}

public bool GetExportDataSet(long[] param_i64_SensorIndex, long[] param_i64_RecordIndex, out DataSet out_DataSet, EASYBUSCommands.Sprache param_SystemLanguage, bool param_b_DatenReduktion, bool param_b_ShowFullErrorInformation)
{
// The status column is hidden here; the level of error detail is chosen by the caller.
bool param_b_ShowStatusColumn = false;
out_DataSet = null;
return DataBaseConnection.GetExportDataSet(param_i64_SensorIndex, param_i64_RecordIndex, out out_DataSet, param_SystemLanguage, param_b_DatenReduktion, param_b_ShowFullErrorInformation, param_b_ShowStatusColumn);
}


public bool GetExportDataSet(long[] param_i64_SensorIndex, long[] param_i64_RecordIndex, out DataSet out_DataSet, EASYBUSCommands.Sprache param_SystemLanguage, bool param_b_DatenReduktion, bool param_b_ShowFullErrorInformation, bool param_b_ShowStatusColumn)
{
out_DataSet = null;
return DataBaseConnection.GetExportDataSet(param_i64_SensorIndex, param_i64_RecordIndex, out out_DataSet, param_SystemLanguage, param_b_DatenReduktion, param_b_ShowFullErrorInformation, param_b_ShowStatusColumn);
}
/// <summary>
/// Stops a measuring in the Database...
/// </summary>
/// <param name="param_i64_ModulIndexInDatabase"></param>
/// <param name="param_i64_RecordIndexInDatabase"></param>
/// <param name="param_DataTime"></param>
/// <returns></returns>
/// <remarks></remarks>
//#################################################--->FUNKTIONSBEGINN(StopMeasuringInDataBase)###########################
public long StopMeasuringInDataBase(long param_i64_ModulIndexInDatabase, long param_i64_RecordIndexInDatabase, DateTime param_DataTime)
{
return DataBaseConnection.StopMeasuringInDataBase(param_i64_ModulIndexInDatabase, param_i64_RecordIndexInDatabase, param_DataTime);
//#################################################--->FUNKTIONSENDE(StopMeasuringInDataBase)#############################
}


public ProgrammErrors CreateDatabase(UniversalDataBaseConnection.DataBaseType param_dbt_DataBaseType, string param_str_DataBaseName)
{
return DataBaseConnection.CreateDatabase(param_dbt_DataBaseType, param_str_DataBaseName);
}

public bool GetModuleTagFromDatabase(ref cl_Tag ref_ModuleTag)
{
return DataBaseConnection.GetModuleTagFromDatabase(ref ref_ModuleTag);
}

public bool AddNullValueInDatabase(cl_Tag[] param_ModuleTags)
{
return DataBaseConnection.AddNullValueInDatabase(param_ModuleTags);
//#################################################--->FUNKTIONSENDE(AddNullValueInDatabase)###########################
}

//#################################################--->FUNKTIONSBEGINN(DeleteAllModuleValuesInDataBase)#################################################
public bool DeleteAllModuleValuesInDataBase(long param_i64_ModulIndexInDatabase, bool param_b_MakeABackup)
{
return DataBaseConnection.DeleteAllModuleValuesInDataBase(param_i64_ModulIndexInDatabase, param_b_MakeABackup);
//#################################################--->FUNKTIONSENDE(DeleteAllModuleValuesInDataBase)#################################################
}

//FUNKTIONSBEGINN(DeleteRecordingFromDataBase)#################################################
public bool DeleteRecordingFromDataBase(long param_i64_ModulIndexInDatabase, long param_i64_RecordIndexInDatabase, bool param_b_MakeABackup)
{
return DataBaseConnection.DeleteRecordingFromDataBase(param_i64_ModulIndexInDatabase, param_i64_RecordIndexInDatabase, param_b_MakeABackup);

//FUNKTIONSENDE(DeleteRecordingFromDataBase)#################################################
}

public ProgrammErrors GetSensorInformation(long param_i64_ModuleIndexInDatabase, out long out_i64_IDNummer, out int out_i32_Address, out int out_i32_ComPortNumber, out int out_i32_MessArt, out int out_i32_MessEinheit)
{
out_i64_IDNummer = 0;
out_i32_Address = 0;
out_i32_ComPortNumber = 0;
out_i32_MessArt = 0;
out_i32_MessEinheit = 0;
return DataBaseConnection.GetSensorInformation(param_i64_ModuleIndexInDatabase, out out_i64_IDNummer, out out_i32_Address, out out_i32_ComPortNumber, out out_i32_MessArt, out out_i32_MessEinheit);
}

public ProgrammErrors GetRecordInformation(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase, out long out_i64_AnzahlDerAufzeichnungen, out long out_i64_AnzahlDerMesswerte, out DateTime out_dt_ErsterMesswert, out DateTime out_dt_LetzterMesswert)
{
out_i64_AnzahlDerAufzeichnungen = 0;
out_i64_AnzahlDerMesswerte = 0;
out_dt_ErsterMesswert = new DateTime();
out_dt_LetzterMesswert = new DateTime();
return DataBaseConnection.GetRecordInformation(param_i64_ModuleIndexInDatabase, param_i64_RecordIndexInDataBase, out out_i64_AnzahlDerAufzeichnungen, out out_i64_AnzahlDerMesswerte, out out_dt_ErsterMesswert, out out_dt_LetzterMesswert);
}

public void GetAnzahlDerMesswerteInBackground(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase)
{
string str_ConnectionString;
// If no connection string can be obtained, no worker starts and evh_AnzahlDerMesswerteEingegangen
// is never raised for this call.
ProgrammErrors returnValue = DataBaseConnection.GetConnectionString(out str_ConnectionString);
if (returnValue == ProgrammErrors.NoError)
{
// The worker receives only the connection string, not the SQLite objects that the other background
// reads borrow.
UniversalDataBaseConnection.UniversalDataBaseConnection.GetAnzahlDerMesswerteInBackgound AnzahlDerMesswerteInBackground = new UniversalDataBaseConnection.UniversalDataBaseConnection.GetAnzahlDerMesswerteInBackgound(str_ConnectionString);
AnzahlDerMesswerteInBackground.evh_ProcessFinished += new System.EventHandler(AnzahlDerMesswerteAbholen_evh_ProcessFinished);
AnzahlDerMesswerteInBackground.StartProcessInBackground(param_i64_ModuleIndexInDatabase, param_i64_RecordIndexInDataBase);
}
}
public event System.EventHandler evh_AnzahlDerMesswerteEingegangen;
private void AnzahlDerMesswerteAbholen_evh_ProcessFinished(object sender, System.EventArgs e)
{
// Uses as, not a cast, so a sender that is not an object array is forwarded as null.
NeedfulThings.Functions.RaiseEvent(evh_AnzahlDerMesswerteEingegangen, sender as object[]);
}

public void GetStartzeitBackground(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase)
{
string str_ConnectionString;
// Same guard as above: without a connection string, evh_StartzeitEingegangen is never raised for
// this call.
ProgrammErrors returnValue = DataBaseConnection.GetConnectionString(out str_ConnectionString);
if (returnValue == ProgrammErrors.NoError)
{
UniversalDataBaseConnection.UniversalDataBaseConnection.GetStartZeitInBackgound StartZeitInBackground = new UniversalDataBaseConnection.UniversalDataBaseConnection.GetStartZeitInBackgound(str_ConnectionString);
StartZeitInBackground.evh_ProcessFinished += new System.EventHandler(StartzeitAbholen_evh_ProcessFinished);
StartZeitInBackground.StartProcessInBackground(param_i64_ModuleIndexInDatabase, param_i64_RecordIndexInDataBase);
}
}
public event System.EventHandler evh_StartzeitEingegangen;
private void StartzeitAbholen_evh_ProcessFinished(object sender, System.EventArgs e)
{
NeedfulThings.Functions.RaiseEvent(evh_StartzeitEingegangen, sender as object[]);
}

/// <summary>
/// Runs one batch of SQL statements at a time on a BackgroundWorker through the shared static
/// connection. It reports completion with an object array holding the executor's result, the batch
/// size and this instance.
/// </summary>
public class StoreValuesInBackground
{
public event System.EventHandler evh_ProcessFinished;
public void StartProcessInBackground(string[] param_str_arr_CommandTexts)
{
// The flags are reset here and set again by DoWork on the worker thread. Calling this while IsBusy
// is true makes RunWorkerAsync throw InvalidOperationException.
_b_ProcessFinished = false;
_b_ProcessRunning = false;
// Keeps the caller's array itself, which is why DataBase swaps in a new array right after the
// hand-off.
_str_QueryCommand = param_str_arr_CommandTexts;
bgw.RunWorkerAsync();
}
private void ProcessHadBeenFinished(object sender, EventArgs e)
{
// The sender here is the worker's e.Result, passed on by RunWorkerCompleted. The count is read
// from the array of the batch that just finished.
RaiseEvent(evh_ProcessFinished, new object[] { sender, _str_QueryCommand.Length, this });
}
public System.Threading.EventWaitHandle IsProcessStillRunning = new System.Threading.ManualResetEvent(false);
private System.ComponentModel.BackgroundWorker bgw;
private bool _b_ProcessFinished;
private bool _b_ProcessRunning;
private string[] _str_QueryCommand;
private event System.EventHandler evh_ProcessHadBeenFinished;

// '''''' <summary>
// '''''' ''' Komponten werden hier Initializiert
// '''''' ''' </summary>
public StoreValuesInBackground()
{
InitializeComponents();
// The private finish event is wired once per instance, so each completed batch raises
// evh_ProcessFinished once.
evh_ProcessHadBeenFinished += new System.EventHandler(ProcessHadBeenFinished);
}
private void InitializeComponents()
{
InitializeBackgroundWorker();
_b_ProcessFinished = false;
_b_ProcessRunning = false;
}
private void InitializeBackgroundWorker()
{
bgw = new System.ComponentModel.BackgroundWorker();
bgw.WorkerReportsProgress = true;
bgw.WorkerSupportsCancellation = true;
bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(DoWork);
bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(ProgressChanged);
bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(RunWorkerCompleted);
}
private void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
{
// Runs after DoWork returns, on the starting thread when that thread has a synchronization
// context, such as a Windows Forms UI thread. The flags are updated before listeners are told.
_b_ProcessRunning = false;
_b_ProcessFinished = true;
RaiseEvent(evh_ProcessHadBeenFinished, e.Result);
}
private void ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
{
}
private void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
{
try
{
_b_ProcessRunning = true;
_b_ProcessFinished = false;
// The whole batch goes to the connection in one call; its return value becomes the completion
// result.
e.Result = DataBaseConnection.ExecuteNonQuery(_str_QueryCommand);
}
catch (Exception ex)
{
// Frame 0 is DoWork itself. The file name and line number need debug symbols; without them they
// come back as null and 0.
StackTrace stackTrace = new StackTrace(true);
string str_StackframeTrace = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
EventLogging.WriteEventLog(str_StackframeTrace + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
// The exception is caught here, so RunWorkerCompleted still fires without an error and with a null
// result, and the queue keeps draining. The message box is shown from the worker thread.
MessageBox.Show(str_StackframeTrace + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
}
}
private void RaiseEvent(EventHandler e, object o)
{
// The delegate is copied first, so an unsubscribe between the null check and the call cannot leave
// a null delegate to invoke. Handlers receive null EventArgs.
EventHandler raiseEvent = e;
if (raiseEvent != null)
raiseEvent(o, null);
}

/// <summary>
/// Set to true at the start of DoWork and to false in RunWorkerCompleted.
/// </summary>
public bool ProcessStillRunning
{
get { return _b_ProcessRunning; }
}
public bool ProcessFinished
{
get { return _b_ProcessFinished; }
}
/// <summary>
/// Mirrors BackgroundWorker.IsBusy, which DataBase checks before handing over a batch.
/// </summary>
public bool IsBusy
{
get { return bgw.IsBusy; }
}
}
}
}
