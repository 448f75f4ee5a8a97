using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

using System.Windows.Forms;
using System.Drawing;

namespace ThreadSafeAccess
{
	/// <summary>
	/// Howtos assistance
	/// </summary>
	public static class ThreadSafeAccess
	{
		#region Members

		//-------------------------------------------------------------------------------

		/// <summary>
		/// Get the GUID of this class
		/// </summary>
		public static Guid GUID
		{ get {

				return new Guid("{88808635-f5b3-46ff-a6de-1338910c20d8}");
		} }
		/// <summary>
		/// Get the current version of this class
		/// </summary>
		public static Version Version
		{ get {

				return Assembly.GetExecutingAssembly().GetName().Version;
		} }

		/// <summary>
		/// Get the name of the file
		/// </summary>
		public static string Filename
		{ get {

				return System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location);
		} }

		/// <summary>
		/// Released on
		/// </summary>
		public static DateTime ProgrammedOn
		{ get {

				return new DateTime(2008, 12, 1, 10, 50, 00, DateTimeKind.Utc);
		} }

		/// <summary>
		/// Programmed from...
		/// </summary>
		public static string ProgrammedFrom
		{ get {

				return "Doe, Jane";
		} }

		//-------------------------------------------------------------------------------

		#endregion Members


		#region MemberMethoden

		#region Label

		/// <summary>
		/// This tuple changes the text of a label
		/// </summary>
		/// <param name="param_Label">The label</param>
		/// <param name="param_str_NewLabelText">The new text</param>
		public static void ChangeLabelText(Label param_Label, string param_str_NewLabelText)
		{
			try
			{
				if (param_Label != null)
				{
					if (param_Label.InvokeRequired)
					{
						ChangeLabelTextCallback cTemp =
									new ChangeLabelTextCallback (ChangeLabelText);
						param_Label.BeginInvoke(cTemp, new object[] {param_Label, param_str_NewLabelText});
					}
					else
					{
						param_Label.Text = param_str_NewLabelText;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		/// <summary>
		/// Braucht man für den Zugriff auf ein Control
		/// </summary>
		/// <param name="param_Label"></param>
		/// <param name="param_str_NewText"></param>
		private delegate void ChangeLabelTextCallback(Label param_Label, string param_str_NewLabelText);

		#endregion

		#region TextBox

		/// <summary>
		/// Mit dieser Methode wird der Text der TextBox verändert
		/// </summary>
		/// <param name="param_TextBox">Die TextBox</param>
		/// <param name="param_str_NewTextBoxText">Der neue Text</param>
		public static void ChangeTextBoxText(TextBox param_TextBox, string param_str_NewTextBoxText)
		{
			try
			{
				if (param_TextBox != null)
				{
					if (param_TextBox.InvokeRequired)
					{
						ChangeTextBoxTextCallback cTemp =
									new ChangeTextBoxTextCallback (ChangeTextBoxText);
						param_TextBox.BeginInvoke(cTemp, new object[] {param_TextBox, param_str_NewTextBoxText});
					}
					else
					{
						param_TextBox.Text = param_str_NewTextBoxText;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ChangeTextBoxTextCallback(TextBox param_TextBox, string param_str_NewTextBoxText);

		#endregion

		#region ComboBox

		/// <summary>
		/// This method changes the selected index of a combobox
		/// </summary>
		/// <param name="param_ComboBox">The combobox</param>
		/// <param name="param_str_NewText">The text</param>
		public static void ChangeComboBoxItem(ComboBox param_ComboBox, int param_i32_ComboBoxItemNumber)
		{
			try
			{
				if (param_ComboBox != null)
				{
					if (param_ComboBox.InvokeRequired)
					{
						ChangeComboBoxItemCallback cTemp =
								new ChangeComboBoxItemCallback (ChangeComboBoxItem);
						param_ComboBox.BeginInvoke(cTemp, new object[] { param_ComboBox, param_i32_ComboBoxItemNumber });
					}
					else
					{
						param_ComboBox.SelectedIndex = param_i32_ComboBoxItemNumber;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ChangeComboBoxItemCallback(ComboBox param_ComboBox, int param_i32_ComboBoxItemNumber);

		/// <summary>
		/// Diese Methode ändert das checked-Property der Checkbox
		/// </summary>
		/// <param name="param_CheckBox">Die Checkbox</param>
		/// <param name="param_str_NewText">Der Text</param>
		public static void ChangeCheckBoxChecked(CheckBox param_CheckBox, bool param_b_Checked)
		{
			try
			{
				// Die GUI wird ja nachträglich verändert, dh die Datentypen werden einzeln
				// behandelt.
				if (param_CheckBox != null)
				{
					if (param_CheckBox.InvokeRequired)
					{
						ChangeCheckBoxCheckedCallback cTemp =
								new ChangeCheckBoxCheckedCallback (ChangeCheckBoxChecked);
						param_CheckBox.BeginInvoke(cTemp, new object[] { param_CheckBox, param_b_Checked });
					}
					else
					{
						param_CheckBox.Checked = param_b_Checked;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ChangeCheckBoxCheckedCallback(CheckBox param_CheckBox, bool param_b_Checked);

		#endregion ComboBox

		#region Label

		/// <summary>
		/// This method changes the color of a label
		/// </summary>
		/// <param name="param_Label">The label</param>
		/// <param name="param_Color">The color</param>
		public static void ChangeLabelColor(Label param_Label, System.Drawing.Color param_Color)
		{
			try
			{
				if (param_Label != null)
				{
					if (param_Label.InvokeRequired)
					{
						ChangeLabelColorCallback cTemp =
									new ChangeLabelColorCallback (ChangeLabelColor);
						param_Label.BeginInvoke(cTemp, new object[] {param_Label, param_Color});
					}
					else
					{
						param_Label.ForeColor = param_Color;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ChangeLabelColorCallback(Label param_Label, System.Drawing.Color param_Color);

		#endregion Label

		#region ProgressBar

		/// <summary>
		/// Diese Methode ändert den Wert der Progressbar
		/// </summary>
		/// <param name="param_StatusStrip">Der übergeordnete StatusStrip</param>
		/// <param name="param_ProgressBar">Die ToolStripProgressBar</param>
		/// <param name="param_Progress">Der Wert</param>
		public static void ChangeProgressBar(StatusStrip param_StatusStrip, ToolStripProgressBar param_ProgressBar, int param_Progress)
		{
			try
			{
				if (param_StatusStrip != null && param_ProgressBar != null && param_Progress >= 0)
				{
					if (param_StatusStrip.InvokeRequired)
					{
						ChangeProgressBarCallback cTemp =
									new ChangeProgressBarCallback (ChangeProgressBar);
						param_StatusStrip.BeginInvoke(cTemp, new object[] {
																	param_StatusStrip,
																	param_ProgressBar,
																	param_Progress
																	});
					}
					else
					{
						param_ProgressBar.Value = param_Progress;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ChangeProgressBarCallback(StatusStrip param_StatusStrip, ToolStripProgressBar param_ProgressBar, int param_Progress);

		#endregion ProgressBar

		#region ToolStripStatusLabel

		/// <summary>
		/// This method changes the text of a StatusStrip's label
		/// </summary>
		/// <param name="param_StatusStrip">The statusstrip holding the label</param>
		/// <param name="param_Label">The label to be changed</param>
		/// <param name="param_str_NewLabelText">The new text of the label</param>
		public static void ChangeChangeToolStripStatusLabelText(StatusStrip param_StatusStrip, ToolStripStatusLabel param_Label, string param_str_NewLabelText)
		{
			try
			{
				if (param_StatusStrip != null && param_Label != null)
				{
					if (param_StatusStrip.InvokeRequired)
					{
						ChangeToolStripStatusLabelTextCallback cTemp =
									new ChangeToolStripStatusLabelTextCallback (ChangeChangeToolStripStatusLabelText);
						param_StatusStrip.BeginInvoke(cTemp, new object[] {
																	param_StatusStrip,
																	param_Label,
																	param_str_NewLabelText
																	});
					}
					else
					{
						param_Label.Text = param_str_NewLabelText;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ChangeToolStripStatusLabelTextCallback(StatusStrip param_StatusStrip, ToolStripStatusLabel param_Label, string param_str_NewLabelText);

		#endregion ToolStripStatusLabel

		#region RichTextBox

		/// <summary>
		/// This method appends text to a RichTextBox control
		/// </summary>
		/// <param name="param_RichTextBox">The RichTextBox control</param>
		/// <param name="param_TextToAppend">The text to be appended</param>
		public static void AppendText(RichTextBox param_RichTextBox, string param_TextToAppend)
		{
			try
			{
				if (param_RichTextBox != null)
				{
					if (param_RichTextBox.InvokeRequired)  
					{ 
						AppendTextCallback cTemp =
									new AppendTextCallback (AppendText);
						param_RichTextBox.BeginInvoke(cTemp, new object[] { param_RichTextBox, param_TextToAppend }); 
					} 
					else  
					{
						#region History überschreitung ausschließen

						if(param_TextToAppend.Length > 3000)
						{
							param_RichTextBox.Clear();
						}

						while (param_RichTextBox.Text.Length > 7500)
						{
							// finde letzten Zeilenumbruch
							int i32_LastPosOfNextLine = param_RichTextBox.Text.LastIndexOf("\n");

							// Lösche letzte Zeile
							param_RichTextBox.Text = param_RichTextBox.Text.Remove(i32_LastPosOfNextLine);
						}

						#endregion

						// Schreibe nun den Text
						param_RichTextBox.Text = param_TextToAppend + "\n" + param_RichTextBox.Text; 

						// Gehe auf die oberste Linie des RichTextBoxen
						param_RichTextBox.Select(0, 0);

						// Scrolle hoch
						param_RichTextBox.ScrollToCaret();
					} 
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void AppendTextCallback(RichTextBox param_RichTextBox, string param_TextToAppend);

		#endregion RichTextBox

		#region ToolStripLabel

		/// <summary>
		/// This method changes the text of a ToolStrip's label
		/// </summary>
		/// <param name="param_ToolStrip">The toolstrip holding the ToolStripLabel</param>
		/// <param name="param_Label">The label to be changed</param>
		/// <param name="param_str_NewLabelText">The new text of the label</param>
		public static void ChangeToolStripLabelText(ToolStrip param_ToolStrip, ToolStripLabel param_Label, string param_str_NewLabelText)
		{
			try
			{
				if (param_ToolStrip != null && param_Label != null)
				{
					if (param_ToolStrip.InvokeRequired)
					{
						ChangeToolStripLabelTextCallback cTemp =
									new ChangeToolStripLabelTextCallback (ChangeToolStripLabelText);
						param_ToolStrip.BeginInvoke(cTemp, new object[] {
																	param_ToolStrip,
																	param_Label,
																	param_str_NewLabelText});
					}
					else
					{
						param_Label.Text = param_str_NewLabelText;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ChangeToolStripLabelTextCallback(ToolStrip param_ToolStrip, ToolStripLabel param_Label, string param_str_NewLabelText);

		#endregion ToolStripStatusLabel

		#region DataGridViewCell

		/// <summary>
		/// This method changes the value of a cell
		/// </summary>
		/// <param name="param_Cell">The cell to be changed</param>
		/// <param name="param_Value">The new value</param>
		public static void ChangeDataGridViewCellValue(DataGridView param_DataGridView, DataGridViewCell param_Cell, object param_Value)
		{
			try
			{
				if (param_Cell != null && param_DataGridView != null && param_Value != null)
				{
					if (param_DataGridView.InvokeRequired)
					{
						try
						{
							ChangeDataGridViewCellValueCallback cTemp =
									new ChangeDataGridViewCellValueCallback (ChangeDataGridViewCellValue);
							param_DataGridView.BeginInvoke(cTemp, new object[] { param_DataGridView, param_Cell, param_Value });
						}
						catch (Exception exc)
						{
							// StackTrace beziehen
							StackTrace stackTrace = new StackTrace(true);

							// Ausgabe
							ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
													+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
													+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
						}
					}
					else
					{
						param_Cell.Value = param_Value;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}
		private delegate void ChangeDataGridViewCellValueCallback(DataGridView param_DataGridView, DataGridViewCell param_Cell, object param_Value);

		#endregion DataGridViewCell

		#region PictureBox

		/// <summary>
		/// This method changes the visibility of a pictureBox
		/// </summary>
		/// <param name="param_PictureBox">the picturebox</param>
		/// <param name="param_Visible">The visibility</param>
		public static void ChangePictureBoxVisibility(PictureBox param_PictureBox, bool param_Visible)
		{
			if (param_PictureBox != null)
			{
				if (param_PictureBox.InvokeRequired)
				{
					ChangePictureBoxVisibilityCallback cTemp =
									new ChangePictureBoxVisibilityCallback (ChangePictureBoxVisibility);
					param_PictureBox.BeginInvoke(cTemp, new object[] { param_PictureBox, param_Visible });
				}
				else
				{
					param_PictureBox.Visible = param_Visible;
				}
			}
		}

		private delegate void ChangePictureBoxVisibilityCallback(PictureBox param_PictureBox, bool param_Visible);

		//-----------------------------------------------------------------------------------------------

		/// <summary>
		/// This method loads a picture into a pictureBox
		/// </summary>
		/// <param name="param_PictureBox">the picturebox</param>
		/// <param name="param_Visible">the path and name of the file</param>
		public static void ChangePictureBoxImage(PictureBox param_PictureBox, string param_PathAndFileName)
		{
			try
			{
				if (param_PictureBox != null)
				{
					if (param_PictureBox.InvokeRequired)
					{
						ChangePictureBoxImageCallback cTemp =
									new ChangePictureBoxImageCallback (ChangePictureBoxImage);
						param_PictureBox.BeginInvoke(cTemp, new object[] { param_PictureBox, param_PathAndFileName });
					}
					else
					{
						Image img_Old = param_PictureBox.Image;
						param_PictureBox.Image = Image.FromFile(param_PathAndFileName);
						if (img_Old != null)
						{
							img_Old.Dispose();
						}
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ChangePictureBoxImageCallback(PictureBox param_PictureBox, string param_PathAndFileName);

		#endregion PictureBox

		#region ToolStripStatusLabel

		/// <summary>
		/// Diese Methode ändert die Texte der ToolStripStatusLabel
		/// </summary>
		/// <param name="param_StatusStrip">Das StatusStrip-Element</param>
		/// <param name="param_Label">Das Label</param>
		/// <param name="param_str_NewLabelText">Der neue Text des Labels</param>
		public static void ChangeStatusStripLabelText(StatusStrip param_StatusStrip, ToolStripLabel param_Label, string param_str_NewLabelText)
		{
			try
			{
				if (param_StatusStrip != null && param_Label != null)
				{
					if (param_StatusStrip.InvokeRequired)
					{
						ChangeStatusStripLabelTextCallback cTemp =
									new ChangeStatusStripLabelTextCallback (ChangeStatusStripLabelText);
						param_StatusStrip.BeginInvoke(cTemp, new object[] {
																	param_StatusStrip,
																	param_Label,
																	param_str_NewLabelText});
					}
					else
					{
						param_Label.Text = param_str_NewLabelText;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ChangeStatusStripLabelTextCallback(StatusStrip param_StatusStrip, ToolStripLabel param_Label, string param_str_NewLabelText);

		#endregion ToolStripStatusLabel

		#region Datenzugriff

		/// <summary>
		/// This method changes the displayed data of a DataConnection
		/// </summary>
		/// <param name="param_DataGridView">The DataConnection control</param>
		/// <param name="param_DataSource">The new datasource</param>
		public static void ChangeDataSetThreadSave(DataGridView param_DataGridView, Object param_DataSource)
		{
			try
			{
				if (param_DataGridView != null && param_DataSource != null)
				{
					if (param_DataGridView.InvokeRequired)
					{
						// Die veränderung des Datensatzes wird ggf. asynchron mit dem System-Thread aufgeführt.
						ChangeDataSetCallback cTemp =
									new ChangeDataSetCallback (ChangeDataSetThreadSave);
						param_DataGridView.BeginInvoke(cTemp, new object[] { param_DataGridView, param_DataSource });
					}
					else
					{
						param_DataGridView.DataSource = param_DataSource;
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ChangeDataSetCallback(DataGridView param_DataGridView, Object param_DataSource);

		#endregion

		#region ComboBox

		/// <summary>
		/// This method adds a combobox item
		/// </summary>
		/// <param name="param_ComboBox">The combobox</param>
		/// <param name="param_ObjectToAdd">The to be added object</param>
		public static void AddComboBoxItem(ComboBox param_ComboBox, object param_ObjectToAdd)
		{
			try
			{
				if (param_ComboBox != null && param_ObjectToAdd != null)
				{
					if (param_ComboBox.InvokeRequired)
					{
						AddComboBoxItemCallback cTemp =
									new AddComboBoxItemCallback (AddComboBoxItem);
						param_ComboBox.BeginInvoke(cTemp, new object[] { param_ComboBox, param_ObjectToAdd });
					}
					else
					{
						param_ComboBox.Items.Add(param_ObjectToAdd);
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void AddComboBoxItemCallback(ComboBox param_ComboBox, object param_ObjectToAdd);

		/// <summary>
		/// This method clears a combobox
		/// </summary>
		/// <param name="param_ComboBox">The combobox</param>
		public static void ClearComboBoxItems(ComboBox param_ComboBox)
		{
			try
			{
				if (param_ComboBox != null)
				{
					if (param_ComboBox.InvokeRequired)
					{
						ClearComboBoxItemsCallback cTemp =
									new ClearComboBoxItemsCallback (ClearComboBoxItems);
						param_ComboBox.BeginInvoke(cTemp, new object[] { param_ComboBox });
					}
					else
					{
						param_ComboBox.Items.Clear();
					}
				}
			}
			catch (Exception exc)
			{
				// StackTrace beziehen
				StackTrace stackTrace = new StackTrace(true);

				// Ausgabe
				ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
										+ " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString()
										+ " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);

			}
		}

		private delegate void ClearComboBoxItemsCallback(ComboBox param_ComboBox);

		#endregion


		#endregion
	}
}
