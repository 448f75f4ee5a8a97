/*
 * Counts rows in the SQLite tables Aufzeichnungen and Messwerten, either for the whole table, for
 * one module index, or for one module index plus record number. Every public method takes the same
 * path: check _b_WasDataBaseInitialized, call OpenDataBase, switch on db_DataBaseType, and, only
 * in the SQLite branch, build a COUNT statement and run it through the class fields SQLiteCommand
 * and SQLiteDataReader on SQLiteConnection, bound to SQLiteTransaction. The result is -1 when no
 * query produced a value, 0 when reading the count column threw, and the row count otherwise.
 * Exceptions are logged through EventLogging and the outer handlers also show a modal MessageBox,
 * so none reaches the caller. Because the command and reader live in shared fields that each call
 * overwrites, two calls running at once on one instance would replace each other's objects.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EASYBUSCommands;
using ErrorLogging;
using ManagedEASYBus;
using NeedfulThings;
using EASYBUSFunctions;
using System.Data.SQLite;



namespace UniversalDataBaseConnection
{
	public partial class UniversalDataBaseConnection
	{
		
		/// <summary>
		/// Counts Aufzeichnungen rows that match both a module index and a record number. For
		/// module 3 and record 7 the statement becomes "SELECT COUNT (*) FROM Aufzeichnungen WHERE
		/// ModulIndex = 3 AND Aufzeichnung = 7". This overload wraps the reader and the command in
		/// finally blocks, so the reader is closed and the command disposed even when ExecuteReader
		/// or Read throws.
		/// </summary>
		public Int64 GetRecordCount(Int64 param_i64_ModuleIndexInDatabase, Int64 param_i64_RecordIndexInDataBase)
		{
			
			// -1 survives when the database was not initialized, OpenDataBase reports anything but
			// NO_ERROR, the type is not SQLite, the connection is not Open, or an exception occurs
			// before GetInt64 runs.
			Int64 i64_Count = -1;
			
			try {
				if (_b_WasDataBaseInitialized == true) {
					
					// OpenDataBase is called on every count; any other result code skips the
					// switch entirely and returns -1 without a message or log entry.
					EASYBUSFunctions.ErrorReport.ProgrammErrors programmerrors = OpenDataBase();
					
					if (programmerrors == ErrorReport.ProgrammErrors.NO_ERROR) {
						// Only the SQLite case issues a query; for MSAccess, MSSQLServer, MySQL
						// and PostgreSQL the case ends at break and the method returns -1.
						switch (db_DataBaseType) {
							case DataBaseType.MSAccess:
								if (ODBCConnection.State == ConnectionState.Open) {
							  
								}
								break;
							case DataBaseType.MSSQLServer:
								break;
							case DataBaseType.MySQL:
								break;
							case DataBaseType.PostgreSQL:
								break;
							
							case DataBaseType.SQLite:
								try {
									// A connection in any state other than Open, such as Closed or
									// Broken, skips the query without a message and keeps -1.
									if (SQLiteConnection.State == ConnectionState.Open) {
										// A fresh command is created per call and stored in the
										// shared SQLiteCommand field, replacing whatever object
										// the field held before.
										SQLiteCommand = new SQLiteCommand();
										try {
										// The command uses whatever transaction object the
										// SQLiteTransaction field currently holds, so the count
										// runs in the same transaction context as other commands
										// built from these fields.
										SQLiteCommand.Transaction = SQLiteTransaction;
	 									SQLiteCommand.Connection = SQLiteConnection;
										
	 									// Both parameters are Int64, so ToString produces numeric
	 									// text only and the statement contains nothing but integer
	 									// literals after the equals signs.
	 									String strSQLStatement = "SELECT COUNT (*) FROM Aufzeichnungen WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString() + " AND Aufzeichnung = " + param_i64_RecordIndexInDataBase.ToString();
	 									
										
										SQLiteCommand.CommandText = strSQLStatement;
	 									// ExecuteReader overwrites the shared SQLiteDataReader
	 									// field. COUNT without GROUP BY yields exactly one row, so
	 									// Read returns true whenever the statement itself
	 									// succeeded.
	 									SQLiteDataReader = SQLiteCommand.ExecuteReader();
	 									try {
	 									if (SQLiteDataReader.Read() == true) {
	 										
	 										try {
	 											// The single column at ordinal 0 holds the COUNT
	 											// result, read as a 64-bit integer matching the
	 											// return type.
	 											i64_Count = SQLiteDataReader.GetInt64(0);
	 										} catch (Exception ex) {
	 											
	 											StackTrace stackTrace = new StackTrace(true);
												// new StackTrace(true) puts the current method at
												// frame 0, and the reported line is where the trace
												// was built; without debug symbols GetFileLineNumber
												// gives 0.
												String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
												EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
	 											
	 											// This handler only logs, without a MessageBox, and
	 											// returns 0, which is the same value a query with no
	 											// matching rows gives.
	 											i64_Count = 0;
											}
	 										
	 									}
	 									
	 									} finally {
	 										// The reader is closed here before the outer finally
	 										// disposes its command, so inner resources are
	 										// released before outer ones.
	 										SQLiteDataReader.Close();
	 									}
	 									} finally {
	 										SQLiteCommand.Dispose();
	 									}
	 									
									}
								} catch (Exception ex) {
									// Catches errors from the SQLite branch such as a missing
									// table or a failed ExecuteReader; GetFileName returns null
									// without symbols, which the concatenation turns into empty
									// text.
									StackTrace stackTrace = new StackTrace(true);
									String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
									EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
								    
						  			// MessageBox.Show blocks the calling thread until the user
						  			// presses OK; afterwards the method still returns i64_Count,
						  			// which is -1 unless the count was read before the failure.
						  			MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								break;
						}
					}
				}
			} catch (Exception ex) {
				// Catches what escapes the inner handlers, for example an exception from
				// OpenDataBase or a NullReferenceException when the MSAccess case reads State on a
				// null ODBCConnection.
				StackTrace stackTrace = new StackTrace(true);
				String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
				EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
				
		  		MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
			}
					
			// The caller gets -1, 0 or the row count; exceptions never propagate out of this
			// method.
			return i64_Count;
		}
		
		/// <summary>
		/// Counts Aufzeichnungen rows for one module across all record numbers. For module 3 the
		/// statement is "SELECT COUNT (*) FROM Aufzeichnungen WHERE ModulIndex = 3". No finally
		/// blocks are used here: the reader is closed on the normal path, and the command object
		/// stays in the SQLiteCommand field after the call.
		/// </summary>
		public Int64 GetRecordCount(Int64 param_i64_ModuleIndexInDatabase)
		{
			
			Int64 i64_Count = -1;
			
			try {
				if (_b_WasDataBaseInitialized == true) {
					
					EASYBUSFunctions.ErrorReport.ProgrammErrors programmerrors = OpenDataBase();
					
					if (programmerrors == ErrorReport.ProgrammErrors.NO_ERROR) {
						switch (db_DataBaseType) {
							case DataBaseType.MSAccess:
								if (ODBCConnection.State == ConnectionState.Open) {

								}
								break;
							case DataBaseType.MSSQLServer:
								break;
							case DataBaseType.MySQL:
								break;
							case DataBaseType.PostgreSQL:
								break;
							
							case DataBaseType.SQLite:
								try {
									if (SQLiteConnection.State == ConnectionState.Open) {
										SQLiteCommand = new SQLiteCommand();
										// Binding the same SQLiteTransaction field as the other
										// counters keeps every count on the shared connection in
										// one transaction context.
										SQLiteCommand.Transaction = SQLiteTransaction;   
										SQLiteCommand.Connection = SQLiteConnection;
										
										// Only the module filter is applied, so the result covers
										// every Aufzeichnung value stored for that module.
										String strSQLStatement = "SELECT COUNT (*) FROM Aufzeichnungen WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString();
										
										
										SQLiteCommand.CommandText = strSQLStatement;
										// The previous reader in the shared field is replaced
										// here; it is not closed by this line.
										SQLiteDataReader = SQLiteCommand.ExecuteReader();
										if (SQLiteDataReader.Read() == true) {
	 										
	 										try {
	 											i64_Count = SQLiteDataReader.GetInt64(0);
	 										} catch (Exception ex) {
	 											
	 											StackTrace stackTrace = new StackTrace(true);
												String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
												EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
	 											
	 											// A failing GetInt64 is absorbed here, so execution
	 											// continues to the Close call below with a result of
	 											// 0.
	 											i64_Count = 0;
											}
	 										
	 									}
	 									
	 									// Because the GetInt64 exception is caught inside, this
	 									// Close runs both after a successful read and after a
	 									// failed one; it is skipped only when ExecuteReader or
	 									// Read throws.
	 									SQLiteDataReader.Close();
	 									
									}
								} catch (Exception ex) {
									StackTrace stackTrace = new StackTrace(true);
									String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
									// Same logging and dialog pattern as the other handlers; the
									// method name in the message comes from frame 0 of the trace,
									// which is this overload.
									EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
								    
						  			MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								break;
						}
					}
				}
			} catch (Exception ex) {
				StackTrace stackTrace = new StackTrace(true);
				String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
				EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
				
		  		MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
			}
					
			return i64_Count;
		}
		
		
		/// <summary>
		/// Counts every row of Aufzeichnungen without a filter. Compared with the filtered
		/// overloads it adds a try block around the whole switch and separate handlers in most
		/// cases, so a failure is logged and shown by the handler closest to where it occurred.
		/// </summary>
		public Int64 GetRecordCount()
		{
			
			Int64 i64_Count = -1;
			
			try {
				if (_b_WasDataBaseInitialized == true) {
					
					EASYBUSFunctions.ErrorReport.ProgrammErrors programmerrors = OpenDataBase();
					
					if (programmerrors == ErrorReport.ProgrammErrors.NO_ERROR) {
						try {
							// Each case has its own handler, but as in the other counters only the
							// SQLite case runs a query; every other type returns -1.
							switch (db_DataBaseType) {
								case DataBaseType.MSAccess:
									try {
										// Reading State throws if ODBCConnection is null, and that
										// exception is handled by the catch just below rather than
										// the outer ones.
										if (ODBCConnection.State == ConnectionState.Open) {
											
										}
									} catch (Exception ex) {
										StackTrace stackTrace = new StackTrace(true);
										String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
										EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
						  				MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
									}
									break;
								case DataBaseType.MSSQLServer:
									try {
										
										
									} catch (Exception ex) {
										StackTrace stackTrace = new StackTrace(true);
										String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
										EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
										MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
									}
									break;
								case DataBaseType.MySQL:
									try {
										
									} catch (Exception ex) {
										StackTrace stackTrace = new StackTrace(true);
										String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
										EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
										MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
									}
									break;
								case DataBaseType.PostgreSQL:
									break;
								
								case DataBaseType.SQLite:
									try {
										if (SQLiteConnection.State == ConnectionState.Open) {
											SQLiteCommand = new SQLiteCommand();
											SQLiteCommand.Transaction = SQLiteTransaction;   
			 								SQLiteCommand.Connection = SQLiteConnection;
											
			 								// With no parameters the statement is fixed text, and
			 								// its result is the total row count of the table.
			 								String strSQLStatement = "SELECT COUNT (*) FROM Aufzeichnungen";
			 								
											
											SQLiteCommand.CommandText = strSQLStatement;
			 								SQLiteDataReader = SQLiteCommand.ExecuteReader();
			 								// COUNT (*) returns one row even for an empty table,
			 								// in which case the value read is 0, not -1.
			 								if (SQLiteDataReader.Read() == true) {
			 										
			 									try {
			 										i64_Count = SQLiteDataReader.GetInt64(0);
			 									} catch (Exception ex) {
			 										
			 										StackTrace stackTrace = new StackTrace(true);
													String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
													EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
			 										
			 										i64_Count = 0;
												}
			 										
			 								}
			 									
			 								// The reader is closed before leaving the case so the
			 								// shared field does not keep an open reader on the
			 								// connection after this call.
			 								SQLiteDataReader.Close();
			 									
										}
									} catch (Exception ex) {
										StackTrace stackTrace = new StackTrace(true);
										String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
										EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
									    
							  			MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
									}
									break;
							}
						} catch (Exception ex) {
							// Catches anything thrown in the switch outside the per-case handlers,
							// including exceptions raised while a case handler builds its message
							// or shows its dialog.
							StackTrace stackTrace = new StackTrace(true);
							String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
							EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
							MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);	
						}
					}
				}
			} catch (Exception ex) {
				// Outermost handler, reached mainly by failures in OpenDataBase or in reading
				// _b_WasDataBaseInitialized-dependent setup before the switch.
				StackTrace stackTrace = new StackTrace(true);
				String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
				EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
				
		  		MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
			}
					
			return i64_Count;
		}
		
		
		
		
		/// <summary>
		/// Counts Messwerten rows for one module index and one record number, using the same filter
		/// columns ModulIndex and Aufzeichnung as the Aufzeichnungen counter. For module 2 and
		/// record 5 the filter reads "WHERE ModulIndex = 2 AND Aufzeichnung = 5".
		/// </summary>
		public Int64 GetValueCount(Int64 param_i64_ModuleIndexInDatabase, Int64 param_i64_RecordIndexInDataBase)
		{
			
			Int64 i64_Count = -1;
			
			try {
				if (_b_WasDataBaseInitialized == true) {
					
					EASYBUSFunctions.ErrorReport.ProgrammErrors programmerrors = OpenDataBase();
					
					if (programmerrors == ErrorReport.ProgrammErrors.NO_ERROR) {
						switch (db_DataBaseType) {
							case DataBaseType.MSAccess:
								if (ODBCConnection.State == ConnectionState.Open) {
							  
								}
								break;
							case DataBaseType.MSSQLServer:
								break;
							case DataBaseType.MySQL:
								break;
							case DataBaseType.PostgreSQL:
								break;
							
							case DataBaseType.SQLite:
								try {
									if (SQLiteConnection.State == ConnectionState.Open) {
										SQLiteCommand = new SQLiteCommand();
										// The command joins the transaction held in
										// SQLiteTransaction, as in the other counters on this
										// connection.
										SQLiteCommand.Transaction = SQLiteTransaction;   
	 									SQLiteCommand.Connection = SQLiteConnection;
										
	 									// The table name here is Messwerten, so this count is
	 									// independent of the Aufzeichnungen table even though the
	 									// filter values are the same.
	 									String strSQLStatement = "SELECT COUNT (*) FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString() + " AND Aufzeichnung = " + param_i64_RecordIndexInDataBase.ToString();
	 									
										
										SQLiteCommand.CommandText = strSQLStatement;
	 									SQLiteDataReader = SQLiteCommand.ExecuteReader();
	 									if (SQLiteDataReader.Read() == true) {
	 										
	 										try {
	 											i64_Count = SQLiteDataReader.GetInt64(0);
	 										} catch (Exception ex) {
	 											
	 											StackTrace stackTrace = new StackTrace(true);
												String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
												EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
	 											
	 											// Returns 0 on a failed read, matching the behavior
	 											// of the record counters.
	 											i64_Count = 0;
											}
	 										
	 									}
	 									
	 									// Runs after both a successful and a failed GetInt64,
	 									// since that failure is caught inside; it is skipped when
	 									// ExecuteReader or Read throws.
	 									SQLiteDataReader.Close();
	 									
									}
								} catch (Exception ex) {
									StackTrace stackTrace = new StackTrace(true);
									String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
									EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
								    
						  			// The dialog appears for SQL failures such as a missing
						  			// Messwerten table, and the method then returns -1.
						  			MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								break;
						}
					}
				}
			} catch (Exception ex) {
				StackTrace stackTrace = new StackTrace(true);
				String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
				EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
				
		  		MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
			}
					
			return i64_Count;
		}
		
		
		
		
		/// <summary>
		/// Counts Messwerten rows for one module across all record numbers. For module 2 the
		/// statement is "SELECT COUNT ("Index") FROM Messwerten WHERE ModulIndex = 2".
		/// </summary>
		public Int64 GetValueCount(Int64 param_i64_ModuleIndexInDatabase)
		{
			
			Int64 i64_Count = -1;
			
			try {
				if (_b_WasDataBaseInitialized == true) {
					
					EASYBUSFunctions.ErrorReport.ProgrammErrors programmerrors = OpenDataBase();
					
					if (programmerrors == ErrorReport.ProgrammErrors.NO_ERROR) {
						switch (db_DataBaseType) {
							case DataBaseType.MSAccess:
								if (ODBCConnection.State == ConnectionState.Open) {
									
								}
								break;
							case DataBaseType.MSSQLServer:
								break;
							case DataBaseType.MySQL:
								break;
							case DataBaseType.PostgreSQL:
								break;
							
							case DataBaseType.SQLite:
								try {
									if (SQLiteConnection.State == ConnectionState.Open) {
										SQLiteCommand = new SQLiteCommand();
										SQLiteCommand.Transaction = SQLiteTransaction;   
	 									SQLiteCommand.Connection = SQLiteConnection;
										
	 									// COUNT of a column counts only rows whose Index value is
	 									// not NULL, so this equals the row count only when Index
	 									// is never NULL; the double quotes make Index an
	 									// identifier, since INDEX is an SQLite keyword.
	 									String strSQLStatement = "SELECT COUNT (\"Index\") FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString();
	 									
										
										SQLiteCommand.CommandText = strSQLStatement;
	 									SQLiteDataReader = SQLiteCommand.ExecuteReader();
	 									if (SQLiteDataReader.Read() == true) {
	 										
	 										try {
	 											// The non-null count arrives as a 64-bit integer in
	 											// column 0 of the single result row.
	 											i64_Count = SQLiteDataReader.GetInt64(0);
	 										} catch (Exception ex) {
	 											
	 											StackTrace stackTrace = new StackTrace(true);
												String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
												EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
	 											
	 											// A read failure yields 0 here, the same as a module
	 											// with no Messwerten rows.
	 											i64_Count = 0;
											}
	 										
	 									}
	 									
	 									// The reader is closed after the read attempt; the command
	 									// object remains in the SQLiteCommand field.
	 									SQLiteDataReader.Close();
	 									
									}
								} catch (Exception ex) {
									StackTrace stackTrace = new StackTrace(true);
									String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
									EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
								    
						  			// After the user dismisses the dialog, execution continues to
						  			// the return below with -1 unless the count had already been
						  			// read.
						  			MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								break;
						}
					}
				}
			} catch (Exception ex) {
				StackTrace stackTrace = new StackTrace(true);
				String strErrorMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
				EventLogging.WriteEventLog(strErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
				
		  		MessageBox.Show(strErrorMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
			}
					
			// Like every counter in this class, the value is -1, 0 or the count, and exceptions
			// have been logged rather than rethrown.
			return i64_Count;
		}
	}
}
