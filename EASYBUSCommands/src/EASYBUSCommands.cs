/*
 * Turns bus and program error codes into texts for a chosen language, can show them in a warning
 * box, and describes the fixed properties of each bus-master type. Device codes go through
 * EasyBusFehlerMeldungen to the native EASYB32E.dll, and the language is folded into the number
 * that is passed. Program codes are looked up as element names in FehlerMeldungen.XML. The
 * DialogResult overloads first call the plain text overloads and then decide whether to show a
 * box. BusMaster keeps its values in static fields, so every instance reports the settings of the
 * most recent construction.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO.Ports;
using System.Windows.Forms;
using System.IO;
using System.Timers;
using Microsoft.Win32;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;


namespace EASYBUSCommands
{
	#region Deklarationen

	/// <summary>
	/// Plain progress state for callers to fill in. The constructor gives an idle, unfinished,
	/// continuous-style state with empty text and zero percent.
	/// </summary>
	public class cl_SystemProgress
	{
		public string Text;
		public Int16 Percentage;
		public bool AutoUpdate;
		public bool IsRunning;
		public bool IsFinished;
		public ProgressBarStyle Style;

		public cl_SystemProgress()
		{
			Text = "";
			Percentage = 0;
			AutoUpdate = false;
			Style = ProgressBarStyle.Continuous;
			IsFinished = false;
			IsRunning = false;
		}
	}

	public static class SystemInformation
	{
        private static string str_XML_Path = null;
		/// <summary>
		/// Holds default(Sprache), the enum's zero value, until SystemLanguage is assigned.
		/// </summary>
		private static Sprache _u_Language;

		/// <summary>
		/// Both arrays stay null until a caller assigns them, because nothing in this class fills
		/// them.
		/// </summary>
		public static string[] MeasurmentStrings;
		public static string[] UnitStrings;

        public static string XML_Path
        {
            get { return str_XML_Path; }
            set { str_XML_Path = value; }
        }
		private static string str_Language { get { return _u_Language.ToString(); } }
		public static Sprache SystemLanguage { get { return _u_Language; } set { _u_Language = value; } }
	}

	public static class EasyBusFehlerMeldungen
	{
		/// <summary>
		/// Both native calls write a message into the caller's buffer and return its length in
		/// bytes as a char. The managed side decodes exactly that many bytes, so a returned length
		/// above 1024 makes GetString throw ArgumentOutOfRangeException.
		/// </summary>
		[DllImport("EASYB32E.dll")]
		private static extern unsafe char GetErrorMessageRet(Int16 RetValue, byte* MessageString);
		[DllImport("EASYB32E.dll")]
		private static extern unsafe char GetErrorMessageFL(double FKValue, byte* MessageString);

		/// <summary>
		/// Matching is exact and case-sensitive, so "german", an empty string or null all fall to
		/// the default branch and give English text.
		/// </summary>
		public static string GetEasybusFehlermeldung(Int16 _error, double _Float, string param_str_SystemLanguage)
		{
			Sprache SystemLanguage = Sprache.English;

			switch (param_str_SystemLanguage)
			{
				case "Czech":
					SystemLanguage = Sprache.Czech;
					break;

				case "French":
					SystemLanguage = Sprache.French;
					break;

				case "German":
					SystemLanguage = Sprache.German;
					break;

				case "Spanish":
					SystemLanguage = Sprache.Spanish;
					break;

				default:
					SystemLanguage = Sprache.English;
					break;
			}

			return GetEasybusFehlermeldung(_error, _Float, SystemLanguage);
		}

		public static unsafe string GetEasybusFehlermeldung(Int16 _error, double _Float, Sprache SystemLanguage)
		{
			string ret;
			byte[] V = new byte[1024];
			// Code -36 selects the float path, where the data value itself picks the message.
			// Every other code is offset by the language's enum value before the call: -5 with a
			// language value of 1 becomes -6.
			if (_error != -36)
			{
				// fixed pins the array so the native side can write through the pointer while the
				// garbage collector cannot move it. The pointer is valid only inside this block.
				fixed (byte* bp = &V[0])
				{
					int l = GetErrorMessageRet((Int16)(_error - (Int16)SystemLanguage), bp);
					ret = new UTF7Encoding().GetString(V, 0, l);
				}

			} // es ist keine float Fehlermeldung
			else //der Datenwert ist eine Fliesskommazahl
			{
				fixed (byte* bp = &V[0])
				{
					// On this path the language offset is added to the float value rather than
					// subtracted.
					int l = GetErrorMessageFL(_Float + (Int16)SystemLanguage, bp);
					ret = new UTF7Encoding().GetString(V, 0, l);
				}
			}
			return ret;
		}

		/// <summary>
		/// This overload has no float path, so -36 is looked up through GetErrorMessageRet like any
		/// other code.
		/// </summary>
		public static unsafe string GetEasybusFehlermeldung(Int16 _error, Sprache SystemLanguage)
		{
			string ret;
			byte[] V = new byte[1024];
			fixed (byte* bp = &V[0])
			{
				int l = GetErrorMessageRet((Int16)(_error - (Int16)SystemLanguage), bp);
				ret = new UTF7Encoding().GetString(V, 0, l);
			}
			return ret;
		}

		public static string GetEasybusFehlermeldung(Int16 _error, double _Float, out DialogResult result, Sprache SystemLanguage)
		{
			// A non-negative code still fetches the text, but it is discarded and null is
			// returned. Code -36 returns its text without a box, and only other negative codes
			// show a warning box and return the text.
			result = DialogResult.None;
			string ret = GetEasybusFehlermeldung(_error, _Float, SystemLanguage);
			if (_error == -36)
			{
				return ret;
			}
			else
			{
				if (_error < 0)
				{
					// The caption is entry 5 of MessageTextÜberschriften, and result receives the
					// button the user pressed.
					result = MessageBox.Show(null, ret, EasyBusFehlerMeldungen.MessageTextÜberschriften[5],
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return ret;
				}
				return null;
			}
		}
		public static string GetEasybusFehlermeldung(Int16 _error, out DialogResult result, Sprache SystemLanguage)
		{
			result = DialogResult.None;
			string ret = GetEasybusFehlermeldung(_error, SystemLanguage);
			if (_error == -36)
			{
				return ret;
			}
			else
			{
				if (_error < 0)
				{
					// Unlike the float overload, this box is shown with
					// MessageBoxOptions.ServiceNotification.
					result = MessageBox.Show(ret, EasyBusFehlerMeldungen.MessageTextÜberschriften[5],
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
					return ret;
				}
				return null;
			}
		}
		// Neue Version:
		//Datenbank zum Lesen per XML-Datei, siehe MSDN-> How Do I (MyTips)-> I/O-> XML->...

		//Lesen aus einer XML-Datei muss anders sein als in der alten Sprache --> einlesen der Datei, dann richtigen Strings suchen, dabei gleichzeitig Text direkt umwandeln (remove tabs und Enter)

		public static string GetProgrammFehlermeldungsText(Int16 _ErrorCode, Sprache SystemLanguage, Hersteller Manufacturer)
		{
			// For example, -12 becomes 12. Int16.MinValue has no positive counterpart and stays
			// -32768 in the default unchecked context.
			Int16 _ErrorCode_XML = (Int16)(_ErrorCode * (-1)); //wandelt den Fehlercode um im den passenden Code für die XML-Datei, da diese nur positive Zahlen verwendet, im Code aber alle negativ Codes zurückgegeben werden
			string Text;

			//neue Version mit XMLReader:
			XmlReaderSettings settings = new XmlReaderSettings();
			// Fragment conformance lets the file hold several top-level elements. Skipping
			// whitespace nodes lets ReadToFollowing and ReadStartElement land directly on
			// elements.
			settings.ConformanceLevel = ConformanceLevel.Fragment;
			settings.IgnoreWhitespace = true;
			settings.IgnoreComments = false;

			// The file name is relative to the process's current directory. Any error while
			// opening or first reading the file happens before the try block and reaches the
			// caller.
			XmlReader XML_Reader = XmlReader.Create("FehlerMeldungen.XML", settings);
			//wegen wie Java wechselndem Verhalten immer erst einmal Read() ausführen!
			XML_Reader.Read();

			string str_Language = SystemLanguage.ToString();
			string str_Manufacturer = Manufacturer.ToString();

			try
			{
				// The first attempt uses the manufacturer-specific element name. For language
				// German and code -12, the name is "German" + the manufacturer name + "12".
				string tag = str_Language + str_Manufacturer + _ErrorCode_XML.ToString();

				// If no such element exists, ReadToFollowing leaves the reader at the end and
				// ReadStartElement throws an XmlException. That exception moves the lookup to the
				// catch block.
				XML_Reader.ReadToFollowing(tag);
				XML_Reader.ReadStartElement(tag);

				Text = XML_Reader.ReadContentAsString();
				XML_Reader.ReadEndElement();
				XML_Reader.Close();
			}
			catch
			{
				XML_Reader.Close();
				// XmlReader only reads forward, so the fallback opens the file again to search
				// from the beginning.
				XML_Reader = XmlReader.Create("FehlerMeldungen.XML", settings);
				try
				{
				//wegen wie Java wechselndem Verhalten immer erst einmal Read() ausführen!
				XML_Reader.Read();
				// The fallback element name has no manufacturer part, such as "German12". If this
				// element is missing too, the exception leaves the method.
				string tag = str_Language + _ErrorCode_XML.ToString();

				XML_Reader.ReadToFollowing(tag);
				XML_Reader.ReadStartElement(tag);

				Text = XML_Reader.ReadContentAsString();
				XML_Reader.ReadEndElement();
				}
				finally
				{
					XML_Reader.Close();
				}
				Text.Replace("\n", @"\n");
			}

			// Tabs and real line breaks come from the file's indentation and are removed first.
			// This way only the escape pair written literally in the text becomes a line break: a
			// text written as A\n\rB with literal backslashes ends as A, a newline, B.
			Text = Text.Replace("\t", "");
			Text = Text.Replace("\n", "");
			Text = Text.Replace("\r", "");

			Text = Text.Replace(@"\n\r", "\n");

			return Text;
		}
		public static string GetProgrammFehlermeldungsText(Int16 _ErrorCode, Sprache SystemLanguage, Hersteller Manufacturer, out DialogResult result)
		{
			string ret = GetProgrammFehlermeldungsText(_ErrorCode, SystemLanguage, Manufacturer);
			// An empty text shows no box and reports DialogResult.Ignore instead of a user choice.
			if (ret != "")
			{
				result = MessageBox.Show(ret, EasyBusFehlerMeldungen.MessageTextÜberschriften[5],
				MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
				return ret;
			}
			else
			{
				result = DialogResult.Ignore;
				return "";
			}
		}
		/// <summary>
		/// Static initializers run before the class is first used, so the methods above can index
		/// this array. Entries 0 to 2 are German and 3 to 5 English, and every box here uses entry
		/// 5.
		/// </summary>
		private static string[] MessageTextÜberschriften = {"Hinweis","Warnung","Fehler","Hint","Warning","Fatal Error" };
	}

	/// <summary>
	/// Each instance keeps the type, capabilities and version of the master it was made for.
	/// </summary>
	public class BusMaster
	{
		BusMasterType MasterType;
		bool _b_IsBusCapable;
		bool _b_SupportsRemoteInquiry;
		bool _b_OverwriteConverterType;
		Pegelwandler cvt_ConverterType;
		Int16 _i16_AdditionalDelay;
		double _dbl_Version;

		public BusMaster(BusMasterType param_BusMasterType)
		{
			MasterType = param_BusMasterType;
			// This is a fixed capability table per master type, and EBUW232 and EBUW232A get
			// identical settings. Any value not listed, such as a cast number, takes the default
			// branch.
			switch (MasterType)
			{
				case BusMasterType.EB2000 :
				_b_IsBusCapable = false;
				_b_SupportsRemoteInquiry = false;
				_b_OverwriteConverterType = true;
				_i16_AdditionalDelay = 0;
				cvt_ConverterType = Pegelwandler.EB2000;
				break;

				case BusMasterType.EB2000MC :
				_b_IsBusCapable = true;
				_b_SupportsRemoteInquiry = true;
				_b_OverwriteConverterType = true;
				_i16_AdditionalDelay = 0;
				cvt_ConverterType = Pegelwandler.EB2000;
				break;

				case BusMasterType.EBUW232 :
				_b_IsBusCapable = true;
				_b_SupportsRemoteInquiry = true;
				_b_OverwriteConverterType = false;
				_i16_AdditionalDelay = 20;
				cvt_ConverterType = Pegelwandler.EBW1;
				break;

				case BusMasterType.EBUW232A :
				_b_IsBusCapable = true;
				_b_SupportsRemoteInquiry = true;
				_b_OverwriteConverterType = false;
				_i16_AdditionalDelay = 20;
				cvt_ConverterType = Pegelwandler.EBW1;
				break;

				case BusMasterType.EB3000 :
				_b_IsBusCapable = false;
				_b_SupportsRemoteInquiry = false;
				_b_OverwriteConverterType = true;
				_i16_AdditionalDelay = 0;
				cvt_ConverterType = Pegelwandler.EB3000;
				break;

				default :
				_b_IsBusCapable = false;
				_b_SupportsRemoteInquiry = false;
				_b_OverwriteConverterType = false;
				_i16_AdditionalDelay = 20;
				cvt_ConverterType = Pegelwandler.EB3000;
				break;
			}
		}

		public string Name
		{ get
		  {
				// EB2000MC with revision 1.5 under a culture that uses a comma gives "EB2000MC
				// V1.5". The Replace makes the separator a dot whatever the culture.
				if (ProductRevision != 0)
				{
					return MasterType.ToString() + " V" + ProductRevision.ToString().Replace(",",".");
				}
				else
				{
					return MasterType.ToString();
				}
		  }
		}
		public double ProductRevision
		{ set { if (value > 0) _dbl_Version = value; }
			get { return _dbl_Version; }
		}
		public bool IsBusCapable { get { return _b_IsBusCapable;} }
		public bool SupportsRemoteInquiry { get { return _b_SupportsRemoteInquiry; } }
		public bool OverwriteConverterType { get { return _b_OverwriteConverterType; } }
		public Int16 AdditionalDelay { get { return _i16_AdditionalDelay; } }
		public Pegelwandler ConverterType { get { return cvt_ConverterType; } }
	}
	#endregion
}
