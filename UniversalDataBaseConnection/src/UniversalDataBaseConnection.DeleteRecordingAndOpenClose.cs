/*
 * Deletes the rows for one module/record pair from the SQLite tables Messwerten and
 * Aufzeichnungen. It also provides the open, close, connection-string and column helpers that the
 * class's other parts use, plus a BackgroundWorker wrapper, GetAnzahlDerMesswerteInBackgound, that
 * reports its result through events. DeleteRecordingFromDataBase checks _b_WasDataBaseInitialized
 * and calls OpenDataBase, which builds a fresh connection for db_DataBaseType from the
 * ConnectionString property. It then runs the deletes and calls CloseDataBase. Only the ODBC path
 * for MSAccess and the SQLite path open and close a real connection, and each open replaces the
 * shared connection field. Every caught exception is written to the event log and shown in a
 * message box; none is rethrown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

using EASYBUSCommands;
using EASYBUSFunctions;
using NeedfulThings;
using ErrorLogging;
using Functions = NeedfulThings.Functions;

namespace UniversalDataBaseConnection
{
	/// <summary>
	/// Description of UniversalDataBaseConnection.
	/// </summary>
	public partial class UniversalDataBaseConnection
	{
		/// <summary>
		/// Static, so one language setting is shared by every instance of the class; it starts as
		/// Sprache.German.
		/// </summary>
		private static Sprache ecs_Language = Sprache.German;

        //----------------------------------------------------------------------
		public bool DeleteRecordingFromDataBase(long param_i64_ModulIndexInDatabase, long param_i64_RecordIndexInDatabase, bool param_b_MakeABackup)
		{
			if (param_b_MakeABackup) {
			}
			
			// Removes every Messwerten row and then every Aufzeichnungen row whose ModulIndex and
			// Aufzeichnung equal the two index arguments. The method returns true only when both
			// SQLite statements ran without throwing.
			long	i64_ModuleIndex = -1 ;
			// Stays false unless the SQLite branch reaches its last step, so an uninitialized
			// database, a failed open, any other database type, or an exception in either DELETE
			// all end in a false result.
			bool	b_Deleted = false;

			try{
				// When the database was never initialized, nothing is opened or closed and control
				// falls straight to the final return of false.
				if(_b_WasDataBaseInitialized)
				{
					// OpenDataBase assigns a new connection object to the shared field on every
					// call. Any result other than KEIN_FEHLER means no open connection, so the
					// method returns false at once without calling CloseDataBase.
					EASYBUSFunctions.ErrorReport.ProgrammErrors e_ProgrammErrors = OpenDataBase();

					if(e_ProgrammErrors == EASYBUSFunctions.ErrorReport.ProgrammErrors.KEIN_FEHLER)
					{
						try
						{
								switch (db_DataBaseType)
								{
								case DataBaseType.MSAccess:
						{
								try{
					if (ODBCConnection.State == System.Data.ConnectionState.Open) 
					{
					}
				}
				catch(Exception exc){
					// The StackTrace is built inside the catch block, so frame 0 is this method
					// and the reported line is where the trace was created, not where the
					// exception was thrown; the throw site appears only in exc.StackTrace. File
					// name and line come back as null and 0 when no debug symbols are available.
					StackTrace st = new StackTrace(true);
					string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
						EventLogging.WriteEventLog(message +" failed...\n" ,
	                                           System.Reflection.Assembly.GetExecutingAssembly(),
	                                           exc,
	                                           System.Diagnostics.EventLogEntryType.Error
	                                           );
	                    // MessageBox.Show is modal and blocks the calling thread until the user
	                    // presses OK, so the rest of the method, including CloseDataBase, waits
	                    // for the dialog.
	                    MessageBox.Show(message + "\n"
	                                    + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
	                                    +exc.Message.ToString() + "\n"
	                                    +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	                }
							break;}
								case DataBaseType.MSSQLServer:
					{try{
					}
					catch(Exception exc){
						StackTrace st = new StackTrace(true);
						string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
							EventLogging.WriteEventLog(message +" failed...\n" ,
		                                           System.Reflection.Assembly.GetExecutingAssembly(),
		                                           exc,
		                                           System.Diagnostics.EventLogEntryType.Error
		                                           );
		                    MessageBox.Show(message + "\n"
		                                    + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
		                                    +exc.Message.ToString() + "\n"
		                                    +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		            }
				
							break;}
								case DataBaseType.MySQL:
					{try{
									}
									catch(Exception exc){
										StackTrace st = new StackTrace(true);
										string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
											EventLogging.WriteEventLog(message +" failed...\n" ,
						                                           System.Reflection.Assembly.GetExecutingAssembly(),
						                                           exc,
						                                           System.Diagnostics.EventLogEntryType.Error
						                                           );
						                    MessageBox.Show(message + "\n"
						                                    + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
						                                    +exc.Message.ToString() + "\n"
						                                    +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						            }
							break;}
								case DataBaseType.PostgreSQL:
					{try{
									
									}
									catch(Exception exc){
										StackTrace st = new StackTrace(true);
										string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
											EventLogging.WriteEventLog(message +" failed...\n" ,
						                                           System.Reflection.Assembly.GetExecutingAssembly(),
						                                           exc,
						                                           System.Diagnostics.EventLogEntryType.Error
						                                           );
						                    MessageBox.Show(message + "\n"
						                                    + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
						                                    +exc.Message.ToString() + "\n"
						                                    +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						            }
							break;}
								case DataBaseType.SQLite:
					{try{
						// The deletes run only if the connection just opened still reports Open;
						// otherwise b_Deleted stays false and CloseDataBase is still called below.
						if(SQLiteConnection.State == ConnectionState.Open) 
						{
							// A new command replaces the shared SQLiteUpdateCommand field, so
							// after this call GetSQLitePreferences hands out this delete command.
							SQLiteUpdateCommand = new SQLiteCommand();
							SQLiteUpdateCommand.Connection = SQLiteConnection;
							
							// Parameters keep the index values out of the SQL text. Example:
							// module 3 and record 7 first delete all Messwerten rows with
							// ModulIndex 3 and Aufzeichnung 7, then the Aufzeichnungen rows with
							// the same pair.
							String SQLStrM = ("DELETE FROM Messwerten WHERE ( ModulIndex = @ModulIndex AND Aufzeichnung = @Aufzeichnung );");
							SQLiteUpdateCommand.CommandText = SQLStrM;
							// Both values are bound as 64-bit integers. The two parameters stay
							// attached to the command, so the second DELETE reuses them without
							// being bound again.
							SQLiteUpdateCommand.Parameters.AddWithValue("@ModulIndex", param_i64_ModulIndexInDatabase);
							SQLiteUpdateCommand.Parameters.AddWithValue("@Aufzeichnung", param_i64_RecordIndexInDatabase);
							// The affected-row count returned by ExecuteNonQuery is discarded, so
							// a pair that matches no rows is not an error and still leads to
							// b_Deleted becoming true.
							SQLiteUpdateCommand.ExecuteNonQuery();
							
							// No transaction is opened around the two statements, so in SQLite's
							// autocommit mode each one commits on its own. If this second
							// statement throws, the Messwerten rows are already gone and the
							// method returns false.
							SQLStrM = ("DELETE FROM Aufzeichnungen WHERE ( ModulIndex = @ModulIndex AND Aufzeichnung = @Aufzeichnung );");
							SQLiteUpdateCommand.CommandText = SQLStrM;
							SQLiteUpdateCommand.ExecuteNonQuery();
							b_Deleted = true;
						}
					}
					catch(Exception exc){
						// An exception from either DELETE lands here. After the dialog is
						// dismissed, the switch ends, CloseDataBase runs and the method returns
						// false.
						StackTrace st = new StackTrace(true);
						string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
							EventLogging.WriteEventLog(message +" failed...\n" ,
		                                           System.Reflection.Assembly.GetExecutingAssembly(),
		                                           exc,
		                                           System.Diagnostics.EventLogEntryType.Error
		                                           );
		                    MessageBox.Show(message + "\n"
		                                    + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
		                                    +exc.Message.ToString() + "\n"
		                                    +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		            }
							break;}
								}
						}
						catch(Exception exc){
							// Catches anything thrown by the switch outside the per-type handlers;
							// CloseDataBase below still runs afterwards.
							StackTrace st = new StackTrace(true);
							string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
								EventLogging.WriteEventLog(message +" failed...\n" ,
	                                           System.Reflection.Assembly.GetExecutingAssembly(),
	                                           exc,
	                                           System.Diagnostics.EventLogEntryType.Error
	                                           );
	                    MessageBox.Show(message + "\n"
	                                    + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
	                                    +exc.Message.ToString() + "\n"
	                                    +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	            }
						// Runs after every case of the switch, including those whose handler
						// caught an exception, so the connection opened above is closed again; its
						// result code is not checked.
						CloseDataBase();
					}
					else
					{
						return false;
					}
				}
			}
			catch(Exception exc){
				// Outermost handler, using the same message format as the inner ones; after it the
				// method returns whatever b_Deleted held when the exception occurred.
				StackTrace st = new StackTrace(true);
				string message = "Function: "+st.GetFrame(0).GetMethod().ToString()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber().ToString();
					EventLogging.WriteEventLog(message +" failed...\n" ,
                                           Assembly.GetExecutingAssembly(),
                                           exc,
                                           EventLogEntryType.Error
                                           );
                    MessageBox.Show(message + "\n"
                                    + Assembly.GetExecutingAssembly().ToString() + "\n"
                                    +exc.Message.ToString() + "\n"
                                    +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
			
			return b_Deleted;
		}

        //----------------------------------------------------------------------
		public void GetSQLitePreferences(out string                               out_str_ConnectionString,
		                                 out System.Data.SQLite.SQLiteConnection  out_SQLiteConnection,
		                                 out System.Data.SQLite.SQLiteCommand     out_SQLiteCommand,
		                                 out System.Data.SQLite.SQLiteCommand     out_SQLiteSelectCommand,
		                                 out System.Data.SQLite.SQLiteCommand     out_SQLiteUpdateCommand,
		                                 out System.Data.SQLite.SQLiteDataReader  out_SQLiteDataReader,
		                                 out System.Data.SQLite.SQLiteTransaction out_SQLiteTransaction,
		                                 out System.Data.SQLite.SQLiteDataAdapter out_SQLiteDataAdapter)
		{
			// Hands the caller the current SQLite connection string and object references; the out
			// parameters match, in type and order, the private fields of the nested
			// GetAnzahlDerMesswerteInBackgound class. ConnectionString is rebuilt from the current
			// settings, so it is null when the database was not initialized.
			out_str_ConnectionString = ConnectionString;
			// These are references to the same objects, not duplicates, so closing or replacing
			// state through the out values affects this instance too. The connection may already
			// be closed, because DeleteRecordingFromDataBase closes it after use.
			out_SQLiteConnection     = SQLiteConnection;
			out_SQLiteCommand        = SQLiteCommand;
			out_SQLiteSelectCommand  = SQLiteSelectCommand;
			out_SQLiteUpdateCommand  = SQLiteUpdateCommand;
			out_SQLiteDataReader     = SQLiteDataReader;
			out_SQLiteTransaction    = SQLiteTransaction;
			out_SQLiteDataAdapter    = SQLiteDataAdapter;
		}

        //----------------------------------------------------------------------
		private String ConnectionString
		{
			get
			{
				// Null marks an uninitialized database. Once the database is initialized, the
				// result is never null, and MSSQLServer and MySQL yield an empty string.
				String str_ConnectionString = null;
				if(_b_WasDataBaseInitialized)
				{
					str_ConnectionString = "";
					switch (db_DataBaseType)
					{
						case DataBaseType.MSAccess:
							// ODBC string for the Access driver, built from the database path,
							// user name and password, with each value inserted as it stands.
							str_ConnectionString = "Driver={Microsoft Access Driver (*.mdb)};DBQ=" + str_DataBase + ";\tUID=" + str_UserName + "; PWD=" + str_PassWord;
							break;
						case DataBaseType.MSSQLServer:
							break;
						case DataBaseType.MySQL:
							break;
						case DataBaseType.PostgreSQL:
							// PostgreSQL string from host, port, user, password and database name;
							// OpenDataBase has no open step for PostgreSQL, so this string is only
							// returned here.
							str_ConnectionString = "HOST=" + str_IPNumber + ";\tPORT=" + i16_PortNumber.ToString() + ";\tUID=" + str_UserName + "; PWD=" + str_PassWord + ";\tDATABASE=" + str_DataBase;
							break;
						case DataBaseType.SQLite:
							// Example: str_DataBase "measure.db" gives "Data Source=measure.db;
							// Version=3; New=True;\tCompress=True;", the string OpenDataBase
							// passes to the SQLiteConnection constructor.
							str_ConnectionString = "Data Source=" + str_DataBase + "; Version=3; New=True;\tCompress=True;";
							break;
					}
				}
				return str_ConnectionString;
			}
		}

        //----------------------------------------------------------------------
		private String BuildIndexString
		{
			get
			{
				// Yields a column definition for an identity column named Index, ending in a comma
				// and a space so further column definitions can follow it. Index is double-quoted
				// because it is an SQL keyword; an unmatched type leaves the empty string.
				String str_IndexString = "";
				switch (db_DataBaseType)
				{
					case DataBaseType.MSAccess:
						str_IndexString = "\"Index\" AUTOINCREMENT PRIMARY KEY UNIQUE, ";
						break;
					case DataBaseType.MSSQLServer:
						str_IndexString = "\"Index\" BIGINT PRIMARY KEY AUTOINCREMENT UNIQUE, ";
						break;
					case DataBaseType.MySQL:
						str_IndexString = "\"Index\" BIGINT PRIMARY KEY AUTOINCREMENT UNIQUE, ";
						break;
					case DataBaseType.PostgreSQL:
						// PostgreSQL's SERIAL type creates the auto-incrementing sequence itself,
						// so this variant has no AUTOINCREMENT keyword.
						str_IndexString = "\"Index\" SERIAL PRIMARY KEY UNIQUE, ";
						break;
					case DataBaseType.SQLite:
						str_IndexString = "\"Index\" BIGINT PRIMARY KEY AUTOINCREMENT UNIQUE, ";
						break;
				}
				return str_IndexString;
			}
		}

        //----------------------------------------------------------------------
		private DataColumnMapping[] GetDataColumns(string[] param_str_arr_RowNames)
		{
			// Maps each name to a DataColumnMapping whose source column and DataSet column carry
			// the same name, keeping the input order. Example: {"A","B"} yields the mappings A→A
			// and B→B. An empty array gives an empty result, and a null array throws
			// NullReferenceException when Length is read.
			ArrayList arl_DataColumns = new ArrayList();
			for (Int16 i = 0; i < param_str_arr_RowNames.Length; i++)
			{
				arl_DataColumns.Add(new DataColumnMapping(param_str_arr_RowNames[i], param_str_arr_RowNames[i]));
			}
			// ArrayList.ToArray(Type) creates an array of exactly that element type, which is why
			// the cast to DataColumnMapping[] succeeds.
			return (DataColumnMapping[]) arl_DataColumns.ToArray(typeof(DataColumnMapping));
		}

        //----------------------------------------------------------------------
		private EASYBUSFunctions.ErrorReport.ProgrammErrors OpenDataBase()
		{
			// Returns KEIN_FEHLER only when the newly created connection reports Open. An
			// initialized database that could not be opened, including every type other than
			// MSAccess and SQLite, gives DatenbankIsNichtGeöffnet. An uninitialized database or an
			// exception in the outer handler gives DATENBANK_FEHLER.
			try{
				if(_b_WasDataBaseInitialized)
				{
					switch (db_DataBaseType)
					{
						case DataBaseType.MSAccess:
						{
							try{
								// The field gets a new OdbcConnection each time, and the earlier
								// object is not closed here; DeleteRecordingFromDataBase pairs
								// each successful open with CloseDataBase.
								ODBCConnection = new System.Data.Odbc.OdbcConnection(ConnectionString);
								ODBCConnection.Open();
								if (ODBCConnection.State == ConnectionState.Open)
								{
									return EASYBUSFunctions.ErrorReport.ProgrammErrors.KEIN_FEHLER;
								}
							}
							catch(Exception exc){
								// A failed Open is logged and shown, then break leads to
								// DatenbankIsNichtGeöffnet rather than DATENBANK_FEHLER.
								StackTrace st = new StackTrace(true);
								string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
								EventLogging.WriteEventLog(message +" failed...\n" ,
								                           System.Reflection.Assembly.GetExecutingAssembly(),
								                           exc,
								                           System.Diagnostics.EventLogEntryType.Error
								                           );
								MessageBox.Show(message + "\n"
								                + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
								                +exc.Message.ToString() + "\n"
								                +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							break;
						}
						case DataBaseType.MSSQLServer:
							break;
						case DataBaseType.MySQL:
							break;
						case DataBaseType.PostgreSQL:
							break;
						case DataBaseType.SQLite:
						{
							try{
								// Same pattern as the ODBC branch: a fresh SQLiteConnection
								// replaces the field, and its State after Open decides the result.
								SQLiteConnection = new SQLiteConnection(ConnectionString);
								SQLiteConnection.Open();
								if (SQLiteConnection.State == ConnectionState.Open)
								{
									return EASYBUSFunctions.ErrorReport.ProgrammErrors.KEIN_FEHLER;
								}
							}
							catch(Exception exc){
								StackTrace st = new StackTrace(true);
								string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
								EventLogging.WriteEventLog(message +" failed...\n" ,
								                           System.Reflection.Assembly.GetExecutingAssembly(),
								                           exc,
								                           System.Diagnostics.EventLogEntryType.Error
								                           );
								MessageBox.Show(message + "\n"
								                + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
								                +exc.Message.ToString() + "\n"
								                +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							break;
						}
					}
					// Reached after any break, that is, after a caught open failure or for a
					// database type that has no open step in this method.
					return EASYBUSFunctions.ErrorReport.ProgrammErrors.DatenbankIsNichtGeöffnet;
				}
			}
			catch(Exception exc){
				StackTrace st = new StackTrace(true);
				// Unlike the other handlers in this part, this message carries the method and line
				// but not the file name.
				string message = "Function: "+st.GetFrame(0).GetMethod()+" in Line: "+ st.GetFrame(0).GetFileLineNumber();
				EventLogging.WriteEventLog(message +" failed...\n" ,
				                           System.Reflection.Assembly.GetExecutingAssembly(),
				                           exc,
				                           System.Diagnostics.EventLogEntryType.Error
				                           );
				MessageBox.Show(message + "\n"
				                + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
				                +exc.Message.ToString() + "\n"
				                +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			// Reached only when the database was not initialized or the outer handler caught an
			// exception.
			return EASYBUSFunctions.ErrorReport.ProgrammErrors.DATENBANK_FEHLER;
		}

        //----------------------------------------------------------------------
		private EASYBUSFunctions.ErrorReport.ProgrammErrors CloseDataBase()
		{
			// Returns KEIN_FEHLER when it closed an open connection, and also when there was
			// nothing to close, for the three types without a close step, and when the ODBC branch
			// throws. A SQLite exception or an uninitialized database returns DATENBANK_FEHLER.
			if(_b_WasDataBaseInitialized)
			{
				switch (db_DataBaseType)
				{
					case DataBaseType.MSAccess:
					{
						try{
							// Checking State first makes repeated calls harmless, because an
							// already closed connection falls through to the final KEIN_FEHLER. If
							// the field was never assigned, reading State throws
							// NullReferenceException, which is logged and shown before the same
							// KEIN_FEHLER result.
							if (ODBCConnection.State == ConnectionState.Open)
							{
								ODBCConnection.Close();
								return EASYBUSFunctions.ErrorReport.ProgrammErrors.KEIN_FEHLER;
							}
						}
						catch(Exception exc){
							StackTrace st = new StackTrace(true);
							string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
							EventLogging.WriteEventLog(message +" failed...\n" ,
							                           System.Reflection.Assembly.GetExecutingAssembly(),
							                           exc,
							                           System.Diagnostics.EventLogEntryType.Error
							                           );
							MessageBox.Show(message + "\n"
							                + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
							                +exc.Message.ToString() + "\n"
							                +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						break;
					}
					case DataBaseType.MSSQLServer:
						break;
					case DataBaseType.MySQL:
						break;
					case DataBaseType.PostgreSQL:
						break;
					case DataBaseType.SQLite:
					{
						try{
							// Same State check as the ODBC branch, so closing twice is not an
							// error; a never-assigned field throws here and takes the
							// DATENBANK_FEHLER return below.
							if (SQLiteConnection.State == ConnectionState.Open)
							{
								SQLiteConnection.Close();
								return EASYBUSFunctions.ErrorReport.ProgrammErrors.KEIN_FEHLER;
							}
						}
						catch(Exception exc){
							StackTrace st = new StackTrace(true);
							string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
							EventLogging.WriteEventLog(message +" failed...\n" ,
							                           System.Reflection.Assembly.GetExecutingAssembly(),
							                           exc,
							                           System.Diagnostics.EventLogEntryType.Error
							                           );
							MessageBox.Show(message + "\n"
							                + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
							                +exc.Message.ToString() + "\n"
							                +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							// Only the SQLite branch turns a failure into DATENBANK_FEHLER; the
							// ODBC handler above falls through to KEIN_FEHLER.
							return EASYBUSFunctions.ErrorReport.ProgrammErrors.DATENBANK_FEHLER;
						}
						break;
					}
				}
				return EASYBUSFunctions.ErrorReport.ProgrammErrors.KEIN_FEHLER;
			}
			else
			{
				return EASYBUSFunctions.ErrorReport.ProgrammErrors.DATENBANK_FEHLER;
			}
		}

        //----------------------------------------------------------------------
		private EASYBUSFunctions.ErrorReport.ProgrammErrors GetValuesFromDataBase()
		{
			// Every path through this method ends at the final return, so callers receive
			// DATENBANK_FEHLER whatever the database type or initialization state.
			try{
				if(_b_WasDataBaseInitialized)
				{
					switch (db_DataBaseType)
					{
						case DataBaseType.MSAccess:
							break;
						case DataBaseType.MSSQLServer:
							break;
						case DataBaseType.MySQL:
							break;
						case DataBaseType.PostgreSQL:
							break;
						case DataBaseType.SQLite:
							break;
					}
				}
			}
			catch(Exception exc){
				StackTrace st = new StackTrace(true);
				string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
				EventLogging.WriteEventLog(message +" failed...\n" ,
				                           System.Reflection.Assembly.GetExecutingAssembly(),
				                           exc,
				                           System.Diagnostics.EventLogEntryType.Error
				                           );
				MessageBox.Show(message + "\n"
				                + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
				                +exc.Message.ToString() + "\n"
				                +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return EASYBUSFunctions.ErrorReport.ProgrammErrors.DATENBANK_FEHLER;
		}

        //----------------------------------------------------------------------
		private EASYBUSFunctions.ErrorReport.ProgrammErrors DataBase()
		{
			// Same shape as GetValuesFromDataBase: no case of the switch does any work, so the
			// result is DATENBANK_FEHLER on every path.
			try{
				if(_b_WasDataBaseInitialized)
				{
					switch (db_DataBaseType)
					{
						case DataBaseType.MSAccess:
							break;
						case DataBaseType.MSSQLServer:
							break;
						case DataBaseType.MySQL:
							break;
						case DataBaseType.PostgreSQL:
							break;
						case DataBaseType.SQLite:
							break;
					}
				}
			}
			catch(Exception exc){
				StackTrace st = new StackTrace(true);
				string message = "Function: "+st.GetFrame(0).GetMethod()+"in File: "+ st.GetFrame(0).GetFileName() +" in Line: "+ st.GetFrame(0).GetFileLineNumber();
				EventLogging.WriteEventLog(message +" failed...\n" ,
				                           System.Reflection.Assembly.GetExecutingAssembly(),
				                           exc,
				                           System.Diagnostics.EventLogEntryType.Error
				                           );
				MessageBox.Show(message + "\n"
				                + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n"
				                +exc.Message.ToString() + "\n"
				                +exc.StackTrace.ToString() ,"Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return EASYBUSFunctions.ErrorReport.ProgrammErrors.DATENBANK_FEHLER;
		}

        //====================================================================================
		// GetAnzahlDerMesswerteInBackgound
		// Implementation of Proposed Threading Design Pattern
		public partial class GetAnzahlDerMesswerteInBackgound
		{
			/// <summary>
			/// Connection string handed to the constructor; the SQLite fields below have the same
			/// types and order as the out parameters of GetSQLitePreferences.
			/// </summary>
			private       String 								ConnectionString ;
        	private       System.Data.SQLite.SQLiteConnection SQLiteConnection;
        	private       System.Data.SQLite.SQLiteCommand    SQLiteCommand;
        	private       System.Data.SQLite.SQLiteCommand    SQLiteSelectCommand;
        	private       System.Data.SQLite.SQLiteCommand    SQLiteUpdateCommand;
        	private       System.Data.SQLite.SQLiteDataReader SQLiteDataReader;
        	private       System.Data.SQLite.SQLiteTransaction SQLiteTransaction;
		  	private       System.Data.SQLite.SQLiteDataAdapter SQLiteDataAdapter;
			
			/// <summary>
			/// Module index, record index and the computed count; ProcessHadBeenFinished sends
			/// these three values to subscribers, count first.
			/// </summary>
			private       Int64                               priv_i64_ModuleIndexInDatabase;
        	private       Int64                               priv_i64_RecordIndexInDataBase;
			private       Int64                               priv_i64_AnzahlDerMesswerte;
			private       BackgroundWorker                    bgw;
		
			/// <summary>
			/// Both flags start false in InitializeComponents and are set to not running and
			/// finished by RunWorkerCompleted.
			/// </summary>
			private       bool                                _b_ProcessFinished;
			private       bool                                _b_ProcessRunning;
		
        	// event object property: 
			private event       EventHandler                       evh_ProcessHadBeenFinished ;
			/// <summary>
			/// A manual-reset event created unsignaled; once Set, it stays signaled until Reset, so
			/// every waiting thread is released and later waits return immediately.
			/// </summary>
			public        System.Threading.EventWaitHandle   IsProcessStillRunning  = new System.Threading.ManualResetEvent(false);

            //----------------------------------------------------------------------------
            // Constructor
			public GetAnzahlDerMesswerteInBackgound(string param_str_ConnectionString)
			{
				// InitializeComponents creates the BackgroundWorker and clears both flags. The
				// internal finish event is then wired to ProcessHadBeenFinished, so the event
				// raised by RunWorkerCompleted reaches it.
				InitializeComponents();
				
				evh_ProcessHadBeenFinished += new EventHandler(ProcessHadBeenFinished);
				
				// The string is only stored; the constructor opens no connection.
				ConnectionString = param_str_ConnectionString;
			} // public GetAnzahlDerMesswerteInBackgound(string param_str_ConnectionString)
			
            //----------------------------------------------------------------------------
			// ProcessFinished property will be raised when process had been finished
			void ProcessHadBeenFinished(object sender, EventArgs e)
			{
					// Forwards completion to evh_ProcessFinished with an object array holding the
					// count, module index and record index in that order, so receivers must read
					// those positions. The arguments of the internal event are ignored; the values
					// come from the fields.
					Functions.RaiseEvent(evh_ProcessFinished, new object[]{priv_i64_AnzahlDerMesswerte, priv_i64_ModuleIndexInDatabase, priv_i64_RecordIndexInDataBase });
			} // void ProcessHadBeenFinished(object sender, EventArgs e)
			
            //----------------------------------------------------------------------------
			void InitializeComponents()
			{
                InitializeBackgroundWorker() ;
				
				_b_ProcessFinished = false;
				_b_ProcessRunning  = false;
				
			} // void InitializeComponents()
			
            //----------------------------------------------------------------------
			// Set up the BackgroundWorker object by 
			// attaching event handlers. 
			void InitializeBackgroundWorker()
			{
				// One worker per instance. WorkerReportsProgress and WorkerSupportsCancellation
				// must be true, or ReportProgress and CancelAsync throw InvalidOperationException.
				bgw = new BackgroundWorker();
				bgw.WorkerReportsProgress      = true;
				bgw.WorkerSupportsCancellation = true;
				bgw.DoWork            += new DoWorkEventHandler(DoWork);
				bgw.ProgressChanged   += new ProgressChangedEventHandler(ProgressChanged);
				// ProgressChanged and RunWorkerCompleted are raised through the
				// SynchronizationContext captured when the worker starts, which on a Windows Forms
				// thread is the UI thread.
				bgw.RunWorkerCompleted+= new RunWorkerCompletedEventHandler(RunWorkerCompleted);
			} // void InitializeBackgroundWorker()
			
            //----------------------------------------------------------------------
			private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
			{
					    if ((e.Result != null)) 
					    {
						}
				
		        // The flags change before the event is raised, so any handler that checks them
		        // already sees the finished state.
		        _b_ProcessRunning = false ;
		        _b_ProcessFinished = true;
				
				// Passes a one-element array holding null to Functions.RaiseEvent;
				// ProcessHadBeenFinished does not use these arguments and reads its values from
				// the fields.
				Functions.RaiseEvent(evh_ProcessHadBeenFinished, new object[1]) ;
			} // private void RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
			
            //---------------------------------------------------------------------------------
			private void ProgressChanged(Object sender, ProgressChangedEventArgs e)
			{
			} // private void ProgressChanged(Object sender, ProgressChangedEventArgs e)
			
		} // public class GetAnzahlDerMesswerteInBackgound
		
	} // public class UniversalDataBaseConnection
	
} // namespace UniversalDataBaseConnection
