/*
 * Holds the data each navigation-tree node carries, plus a helper that builds unique node name
 * strings. cl_Tag bundles tooltip and menu payloads with a cl_ModuleProperties object and forwards
 * that object's measuring events under its own name. cl_ModuleProperties keeps one module's
 * identity, ranges, alarm limits and polling-cycle state. It rebuilds its ParsedTransmitFunctions
 * command objects once version, address and ID are all positive, and it round-trips through
 * ISerializable and through TextForSaveFile/FromXMLText XML. ComPortContextMenuSettings keeps
 * per-port flags that override the converter type and baud rate and saves them as XML.
 */
namespace EBS20MGlobals
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using System.Xml;
    using EASYBUSCommands;
    using EASYBUSFunctions;
    using ErrorLogging;
    using NeedfulThings;
    using System.Runtime.InteropServices;

    public partial class EASYBUSNavigationPanel
    {

        /// <summary>
        /// Overload without an address. It rejects GALRERIO, because that bus has no usable name
        /// without an address, and otherwise passes -1 as the address. For RF1 this produces a name
        /// containing "_Address-1_". Example: "COM3", EASYBus, 1234 gives "COM3_1234".
        /// </summary>
        public static string BuildUniqueNodeName(string param_str_ComPortNameAndNumber, BusType param_bt_BusType, long param_i64_ModuleIDNumber)
        {
            // Only GALRERIO throws here. RF1 also embeds the address in the four-argument overload
            // but is let through with -1.
            if (param_bt_BusType == BusType.GALRERIO)
                throw new Exception("BELVIVAN modules needs an address for getting an unique name string!");
            else
                return EASYBUSNavigationPanel.BuildUniqueNodeName(param_str_ComPortNameAndNumber, param_bt_BusType, param_i64_ModuleIDNumber, -1);
        }

        /// <summary>
        /// Builds the node key by concatenation, choosing the pattern by bus type. Example: "COM3",
        /// RF1, ID 1234, address 5 gives "COM3_Address5_1234". The same inputs on EASYBus give
        /// "COM3_1234".
        /// </summary>
        public static string BuildUniqueNodeName(string param_str_ComPortNameAndNumber, BusType param_bt_BusType,
            long param_i64_ModuleIDNumber, short param_i16_ModuleAddress)
        {
            string _str_ComPortNameAndNumber = "";

            switch (param_bt_BusType)
            {

                case BusType.Modbus:
                    // Modbus ignores every argument and yields an empty string, so all Modbus
                    // modules map to the same name.
                    _str_ComPortNameAndNumber = "";
                    break;

                case BusType.RF1:
                    // RF1 and GALRERIO use the same pattern. The port string, the literal
                    // "_Address", the address and the ID are joined in that order.
                    _str_ComPortNameAndNumber = param_str_ComPortNameAndNumber + "_Address" + param_i16_ModuleAddress.ToString() + "_" + param_i64_ModuleIDNumber.ToString();
                    break;

                case BusType.GALRERIO:
                    _str_ComPortNameAndNumber = param_str_ComPortNameAndNumber + "_Address" + param_i16_ModuleAddress.ToString() + "_" + param_i64_ModuleIDNumber.ToString();
                    break;

                default:
                    // Any other bus type, EASYBus included, uses port plus ID with no address.
                    _str_ComPortNameAndNumber = param_str_ComPortNameAndNumber + "_" + param_i64_ModuleIDNumber.ToString();
                    break;
            }

            return _str_ComPortNameAndNumber;
        }

        #region  Variables_Global 

        /// <summary>
        /// Public static and mutable, so one value is shared by every panel and any code can change
        /// it for all of them.
        /// </summary>
        public static int TimeDeviation = 25; //Zeitabweichung bis 25 Millisec. zulässsig       

        #endregion

        /// <summary>
        /// Per-node payload, serializable as a whole. It holds three nested objects that its
        /// constructor replaces with fresh instances.
        /// </summary>
        [Serializable]
        public class cl_Tag
        {

            /// <summary>
            /// Name plus a loosely typed content array for a node's tooltip.
            /// </summary>
            [Serializable]
            public class cl_ToolTipText
            {
                public string Name;
                public object[] Content;

                public cl_ToolTipText()
                {
                    this.Name = "";
                    // Content starts as a one-slot array holding null, not as an empty array, so
                    // Length is 1 before anything is stored.
                    this.Content = new object[1];
                }
            }

            /// <summary>
            /// Same shape as cl_ToolTipText, used for a node's menu settings.
            /// </summary>
            [Serializable]
            public class cl_MenuSettings
            {
                public string Name;
                public object[] Content;

                public cl_MenuSettings()
                {
                    this.Name = "";
                    this.Content = new object[1];
                }
            }
            /*********************************************************************************************************/
            [Serializable]
            public class cl_ModuleProperties : ISerializable
            {
                #region  Variables_Private 

                /// <summary>
                /// A value of -1 marks an unset identity field. SensorListHashCode and
                /// RecordListHashCode test these exact sentinels, so changing a default changes
                /// when those codes come back null.
                /// </summary>
                private long _i64_ModuleIDNumber = -1;
                private string _str_ModuleType = "";
                private short _i16_ModuleAddress = -1;
                private short _i16_VersionNumber = -1;
                private string _str_ModuleName = "";

                /// <summary>
                /// Channel number, channel count and the rising-ID flag are kept as plain values.
                /// Only the ChannelNumber getter reinterprets them, per bus type.
                /// </summary>
                private short _i16_ChannelNumber = -1;
                private short _i16_ChannelCount = -1;
                private bool _b_RisingIDNumbers = false;

                /// <summary>
                /// Status, error and float value hold the most recent reading. LastMeasuringValue
                /// picks between error text and a formatted number based on the sign of the error
                /// code.
                /// </summary>
                private short _i16_StatusCode = 0;
                private short _i16_ErrorCode = 0;
                private double _dbl_FloatValue = 0;

                /// <summary>
                /// Alarm limits, ranges, offset and scale all start at -999999.999999 until
                /// assigned by a property, XML load or deserialization.
                /// </summary>
                private double _dbl_MaxAlarm = -999999.999999;
                private double _dbl_MinAlarm = -999999.999999;
                private short _i16_AlarmDelay = -1;

                private string _str_PortName = "";
                private short _i16_PortNumber = -1;

                private long _i64_ModuleIndexInDatabase = -1;
                private long _i64_AufzeichnungsIndexInDatabase = -1;

                /// <summary>
                /// Offset and scale are the raw doubles exposed as _Offset and _Scale. They are
                /// separate from the Offset command object declared further down.
                /// </summary>
                private double _dbl_Offset = -999999.999999;
                private double _dbl_Scale = -999999.999999;


                private double _dbl_MinRange = -999999.999999;
                private double _dbl_MaxRange = -999999.999999;

                private short _i16_DeviceUnit = -22222;                  //-22222.. Zur erkenntnis das der Wert noch nicht gesetzt wurde
                private short _i16_DeviceKindOfMeasure = -22222;         //-22222.. Zur erkenntnis das der Wert noch nicht gesetzt wurde

                private double _dbl_DisplayMinRange = -999999.999999;
                private double _dbl_DisplayMaxRange = -999999.999999;
                private short _i16_DisplayDecimalPointPosition = -1;
                /// <summary>
                /// These two display-side sentinels, together with the ID, address and port, gate
                /// both hash-code members. Until AnzeigeMessEinheit and AnzeigeMessArt are set,
                /// those members return null.
                /// </summary>
                private short _i16_DisplayUnit = -22222;                 //-22222.. Zur erkenntnis das der Wert noch nicht gesetzt wurde
                private short _i16_DisplayKindOfMeasure = -22222;        //-22222.. Zur erkenntnis das der Wert noch nicht gesetzt wurde

                /// <summary>
                /// Public field. The default constructor sets it to "Modul".
                /// </summary>
                public string Name = "";

                /// <summary>
                /// Cycle time in milliseconds. QueryMeThisTime multiplies it by 10000 ticks per
                /// millisecond to build TimeSpans.
                /// </summary>
                private double priv_CycleTime = 0;
                /// <summary>
                /// Countdown in milliseconds. ResetQueryTime refills it with CycleTime, and
                /// UpdateQueryTime subtracts elapsed time from it.
                /// </summary>
                private double priv_TimeToQuery = 0;
                /// <summary>
                /// Reference stamp for QueryMeThisTime. In this class it is written only by
                /// ResetQueryTime and by deserialization.
                /// </summary>
                private DateTime priv_dt_LastQueryTime;
                private bool priv_IncludeInRecord = false;
                /// <summary>
                /// Latched to false by QueryMeThisTime or UpdateQueryTime on an overrun. Reading
                /// CycleTimeComplied returns the value and restores true.
                /// </summary>
                private bool priv_CycleTimeComplied = true;
                /// <summary>
                /// Overrun recorded by UpdateQueryTime. dblOverRun holds the one from
                /// QueryMeThisTime, and OverrunTime reports the larger of the two.
                /// </summary>
                private double priv_dbl_OverrunTime = 0;
                private short priv_ShowMDIWindow = 0;
                private double dblOverRun = 0;

                #endregion

                #region  Variables_Global 

                /// <summary>
                /// Drives nearly every getter and two setters. Assign it before ModuleType or
                /// PortName, because those setters throw depending on it. FromXMLText sets it first
                /// for this reason.
                /// </summary>
                public BusType BusType = BusType.EASYBus;

                public ParsedTransmitFunctions.cl_sub_Result ResultOfTransmit;

                /// <summary>
                /// Stores command MinAlarmGrenze
                /// </summary>
                public ParsedTransmitFunctions.MinAlarmGrenze MinAlarmGrenze;
                /// <summary>
                /// Stores command MaxAlarmGrenze
                /// </summary>
                public ParsedTransmitFunctions.MaxAlarmGrenze MaxAlarmGrenze;
                /// <summary>
                /// Stores command Offset
                /// </summary>
                public ParsedTransmitFunctions.Offset Offset;
                /// <summary>
                /// Stores command DisplayDecimalPointPosition
                /// </summary>
                public ParsedTransmitFunctions.DisplayDecimalPointPosition DisplayDecimalPointPosition;
                /// <summary>
                /// Stores command MinAnzeigeBereichsGrenze
                /// </summary>
                public ParsedTransmitFunctions.MinAnzeigeBereichsGrenze MinAnzeigeBereichsGrenze;
                /// <summary>
                /// Stores command MaxAnzeigeBereichsGrenze
                /// </summary>
                public ParsedTransmitFunctions.MaxAnzeigeBereichsGrenze MaxAnzeigeBereichsGrenze;

                #endregion

                #region  Properties_Public 

                /// <summary>
                /// Gets/sets the value of the StatusCode property.
                /// </summary>
                public short StatusCode { get { return _i16_StatusCode; } set { _i16_StatusCode = value; } }

                /// <summary>
                /// Gets/sets the value of the ErrorCode property.
                /// </summary>
                public short ErrorCode { get { return _i16_ErrorCode; } set { _i16_ErrorCode = value; } }

                /// <summary>
                /// Gets/sets the value of the FloatValue property.
                /// </summary>
                public double FloatValue { get { return _dbl_FloatValue; } set { _dbl_FloatValue = value; } }

                /// <summary>
                /// Returns text for the last reading. A negative error code yields the message from
                /// Functions.GetErrorMessage, with the language enum narrowed to short. Zero or
                /// positive yields the float value formatted with the display decimal-point
                /// position.
                /// </summary>
                public string LastMeasuringValue(Sprache param_Sprache)
                {
                    if (_i16_ErrorCode < 0)
                        return EASYBUSFunctions.Functions.GetErrorMessage(_i16_ErrorCode, _dbl_FloatValue, (short)param_Sprache);
                    else
                        return EASYBUSFunctions.Conversions.GetMeasuringValueAsString(_dbl_FloatValue, _i16_DisplayDecimalPointPosition);
                }

                /// <summary>
                /// Gets/sets the value of the ModuleName property.
                /// </summary>
                public string ModuleName
                {
                    // The stored name is returned only for EASYBus and other unlisted buses. RF1
                    // builds a name from the ID, and Modbus and GALRERIO return an empty string.
                    // The setter always stores the value, so a name set on a GALRERIO module reads
                    // back as "".
                    get
                    {
                        string _str_ValueOut = "";

                        switch (this.BusType)
                        {
                            case BusType.RF1:
                                // The 64-bit ID is narrowed to int before being formatted.
                                _str_ValueOut = "RF1 - " + EASYBUSFunctions.Conversions.GetIDNumberAsString((int)_i64_ModuleIDNumber);
                                break;

                            case BusType.EASYBus:
                                _str_ValueOut = _str_ModuleName;
                                break;

                            case BusType.Modbus:
                                break;

                            case BusType.GALRERIO:
                                break;

                            default:
                                _str_ValueOut = _str_ModuleName;
                                break;
                        }

                        return _str_ValueOut;
                    }

                    set { _str_ModuleName = value; }
                }


                /// <summary>
                /// Gets/sets the value of the ModuleType property.
                /// </summary>
                public string ModuleType
                {
                    // The type is derived, not stored. RF1 returns a fixed string and Modbus
                    // returns null. Every other bus looks it up from the ID through
                    // Functions.GetType, and a "?" result is replaced by "Unknown Module".
                    // _str_ModuleType is not read here.
                    get
                    {
                        #region function code...

                        // Starts as null so the Modbus case returns null instead of an empty
                        // string.
                        string str_Typ = null;

                        switch (this.BusType)
                        {
                            case BusType.RF1:
                                return "Welvetor RF1";

                            case BusType.Modbus:
                                return str_Typ;
                        }

                        EASYBUSFunctions.Functions.GetType((int)_i64_ModuleIDNumber, out str_Typ);
                        if (str_Typ == "?")
                            str_Typ = "Unknown Module";

                        return str_Typ;
                        #endregion
                    }

                    // Throws for EASYBus and GALRERIO. For other buses the value goes to
                    // _str_ModuleType, which the getter does not use but GetObjectData does save.
                    set
                    {
                        if (this.BusType == BusType.EASYBus || this.BusType == BusType.GALRERIO)
                            throw new Exception("Type is defined from IDNumber for GALRERIO and EASYBus devices");
                        else
                            _str_ModuleType = value;
                    }
                }

                /// <summary>
                /// Gets/sets the value of the Address property.
                /// </summary>
                public short Address
                {
                    // Modbus reports 0. Every other bus reports the stored address, including the
                    // -1 sentinel.
                    get
                    {
                        #region function code...

                        short _i16_ValueOut = 0;

                        switch (this.BusType)
                        {
                            case BusType.Modbus:
                                break;

                            default:
                                _i16_ValueOut = _i16_ModuleAddress;
                                break;
                        }

                        return _i16_ValueOut;
                        #endregion
                    }
                    // Stores the address, then rebuilds the command objects once version, address
                    // and ID are all above zero. FromXMLText sets Address, IDNumber and
                    // VersionNumber in that order, so the rebuild first fires on whichever of them
                    // completes the set, and again on every later change.
                    set
                    {
                        _i16_ModuleAddress = value;
                        // BuildModuleFunctions reads the Address and IDNumber getters, which
                        // return 0 on Modbus. The raw fields checked here can be positive while
                        // the command objects receive zeros.
                        if (_i16_VersionNumber > 0 && _i16_ModuleAddress > 0 && _i64_ModuleIDNumber > 0)
                            this.BuildModuleFunctions();
                    }
                }

                /// <summary>
                /// Gets/sets the value of the IDNumber property.
                /// </summary>
                public long IDNumber
                {
                    // Same rule as Address: Modbus reports 0, and other buses report the stored
                    // ID, -1 included.
                    get
                    {
                        #region function code...

                        long _i64_ValueOut = 0;

                        switch (this.BusType)
                        {
                            case BusType.Modbus:
                                break;

                            default:
                                _i64_ValueOut = _i64_ModuleIDNumber;
                                break;
                        }

                        return _i64_ValueOut;
                        #endregion
                    }
                    set
                    {
                        // Same store-then-rebuild rule as the Address setter.
                        _i64_ModuleIDNumber = value;
                        if (_i16_VersionNumber > 0 && _i16_ModuleAddress > 0 && _i64_ModuleIDNumber > 0)
                            this.BuildModuleFunctions();
                    }
                }

                /// <summary>
                /// Gets/sets the value of the VersionNumber property.
                /// </summary>
                public short VersionNumber
                {
                    get { return _i16_VersionNumber; }

                    // Same store-then-rebuild rule. The version is returned unchanged by the
                    // getter on every bus.
                    set
                    {
                        _i16_VersionNumber = value;
                        if (_i16_VersionNumber > 0 && _i16_ModuleAddress > 0 && _i64_ModuleIDNumber > 0)
                            this.BuildModuleFunctions();
                    }
                }

                /// <summary>
                /// Gets/sets the value of the ChannelCount property.
                /// </summary>
                public short ChannelCount { get { return _i16_ChannelCount; } set { _i16_ChannelCount = value; } }

                /// <summary>
                /// Gets/sets the value of the RisingIDNumbers property.
                /// </summary>
                public bool RisingIDNumbers { get { return _b_RisingIDNumbers; } set { _b_RisingIDNumbers = value; } }

                /// <summary>
                /// Gets/sets the value of the PortName property.
                /// </summary>
                public string PortName
                {
                    // Always returns "COM", or null on Modbus, regardless of what was set. The
                    // stored _str_PortName reaches only serialization.
                    get
                    {
                        #region function code...

                        string _str_ValueOut = null;

                        switch (this.BusType)
                        {
                            case BusType.Modbus:
                                break;

                            default:
                                _str_ValueOut = "COM";
                                break;
                        }

                        return _str_ValueOut;
                        #endregion
                    }
                    // Throws for EASYBus and GALRERIO, which is why FromXMLText skips this
                    // property for those buses.
                    set
                    {
                        if (this.BusType == BusType.EASYBus || this.BusType == BusType.GALRERIO)
                            throw new Exception("Portname is fixed to COM for GALRERIO and EASYBus devices");
                        else
                            _str_PortName = value;
                    }
                }

                /// <summary>
                /// Gets/sets the value of the PortNumber property.
                /// </summary>
                public short PortNumber
                {
                    // Modbus reports 0. Other buses report the stored port number.
                    get
                    {
                        #region function code...

                        short _i16_ValueOut = 0;

                        switch (this.BusType)
                        {
                            case BusType.Modbus:
                                break;

                            default:
                                _i16_ValueOut = _i16_PortNumber;
                                break;
                        }

                        return _i16_ValueOut;
                        #endregion
                    }
                    set { _i16_PortNumber = value; }
                }

                /// <summary>
                /// Gets/sets the value of the ChannelNumber property.
                /// </summary>
                public short ChannelNumber
                {
                    // On RF1 the channel is the module address, whatever the channel count; both
                    // branches assign the same value. Modbus gives 0, and other buses give the
                    // stored channel number.
                    get
                    {
                        #region function code...

                        short _i16_ValueOut = 0;

                        switch (this.BusType)
                        {
                            case BusType.Modbus:
                                break;

                            case BusType.RF1:
                                if (_i16_ChannelCount > 0)
                                    _i16_ValueOut = _i16_ModuleAddress;
                                else
                                    _i16_ValueOut = _i16_ModuleAddress;
                                break;

                            default:
                                _i16_ValueOut = _i16_ChannelNumber;
                                break;
                        }

                        return _i16_ValueOut;
                        #endregion
                    }
                    set { _i16_ChannelNumber = value; }
                }

                /// <summary>
                /// Gets/sets the value of the MaxAlarm property.
                /// </summary>
                public double MaxAlarm { get { return _dbl_MaxAlarm; } set { _dbl_MaxAlarm = value; } }

                /// <summary>
                /// Gets/sets the value of the MinAlarm property.
                /// </summary>
                public double MinAlarm { get { return _dbl_MinAlarm; } set { _dbl_MinAlarm = value; } }

                /// <summary>
                /// Gets/sets the value of the AlarmDelay property.
                /// </summary>
                public short AlarmDelay { get { return _i16_AlarmDelay; } set { _i16_AlarmDelay = value; } }

                /// <summary>
                /// Gets/sets the value of the GeräteMessArt property.
                /// </summary>
                public short GeräteMessArt { get { return _i16_DeviceKindOfMeasure; } set { _i16_DeviceKindOfMeasure = value; } }

                /// <summary>
                /// Gets/sets the value of the GeräteMessEinheit property.
                /// </summary>
                public short GeräteMessEinheit { get { return _i16_DeviceUnit; } set { _i16_DeviceUnit = value; } }

                /// <summary>
                /// Gets/sets the value of the MinRange property.
                /// </summary>
                public double MinRange { get { return _dbl_MinRange; } set { _dbl_MinRange = value; } }

                /// <summary>
                /// Gets/sets the value of the MaxRange property.
                /// </summary>
                public double MaxRange { get { return _dbl_MaxRange; } set { _dbl_MaxRange = value; } }

                /// <summary>
                /// Gets/sets the value of the AnzeigeDecimalPointPosition property.
                /// </summary>
                public short AnzeigeDecimalPointPosition
                {
                    get { return _i16_DisplayDecimalPointPosition; }
                    set { _i16_DisplayDecimalPointPosition = value; }
                }

                /// <summary>
                /// Gets/sets the value of the AnzeigeMessArt property.
                /// </summary>
                public short AnzeigeMessArt { get { return _i16_DisplayKindOfMeasure; } set { _i16_DisplayKindOfMeasure = value; } }
                /// <summary>
                /// Gets/sets the value of the AnzeigeMessEinheit property.
                /// </summary>
                public short AnzeigeMessEinheit { get { return _i16_DisplayUnit; } set { _i16_DisplayUnit = value; } }

                /// <summary>
                /// Gets/sets the value of the MinDisplayRange property.
                /// </summary>
                public double MinDisplayRange { get { return _dbl_DisplayMinRange; } set { _dbl_DisplayMinRange = value; } }

                /// <summary>
                /// Gets/sets the value of the MaxDisplayRange property.
                /// </summary>
                public double MaxDisplayRange { get { return _dbl_DisplayMaxRange; } set { _dbl_DisplayMaxRange = value; } }

                /// <summary>
                /// Gets/sets the value of the _Offset property.
                /// </summary>
                public double _Offset { get { return _dbl_Offset; } set { _dbl_Offset = value; } }

                /// <summary>
                /// Gets/sets the value of the _Scale property.
                /// </summary>
                public double _Scale { get { return _dbl_Scale; } set { _dbl_Scale = value; } }

                /// <summary>
                /// Get your current DateTimeFormat(windows settings read only) as a readable string adjusted to the current cycle time,
                /// for storing this values in a database...
                /// </summary>
                public string ActualModuleDateTimeFormat
                {
                    // Shortens the fractional-second part of SystemInfo.GetDateTimeFormat to suit
                    // the cycle time. The replacements only take effect if that format contains
                    // ".ffff". Examples: 2500 ms keeps ".f", 1050 ms ".ff", 1005 ms ".fff", and
                    // 1250 ms leaves the format unchanged. 5000 ms drops ".ffff", and 60000 ms
                    // drops ":ss.ffff".
                    get
                    {
                        string dateTimeFormat = SystemInfo.GetDateTimeFormat;
                        try
                        {
                            // Remainder of the cycle below a full second. Example: 2500 % 1000 =
                            // 500, which selects ".f".
                            double module_ms = CycleTime % 1000;

                            if (module_ms != 0)
                            {
                                if (module_ms >= 500)
                                    dateTimeFormat = SystemInfo.GetDateTimeFormat.Replace(".ffff", ".f");
                                else if (module_ms < 500)
                                {
                                    // Remainders from 100 to 499 match neither inner test, so the
                                    // full ".ffff" format stays.
                                    if (module_ms < 10)
                                        dateTimeFormat = SystemInfo.GetDateTimeFormat.Replace(".ffff", ".fff");
                                    else if (module_ms < 100)
                                        dateTimeFormat = SystemInfo.GetDateTimeFormat.Replace(".ffff", ".ff");
                                }
                            }
                            else
                            {
                                // Reached only when the cycle is a whole number of seconds.
                                // Example: 90000 ms gives 90 s, and 90 % 60 = 30, so only ".ffff"
                                // is removed.
                                module_ms = Convert.ToInt64(CycleTime / 1000.0);
                                dateTimeFormat = SystemInfo.GetDateTimeFormat.Replace(".ffff", "");
                                module_ms = module_ms % 60;
                                if (module_ms == 0)
                                    dateTimeFormat = SystemInfo.GetDateTimeFormat.Replace(":ss.ffff", "");
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logs through EventLogging with method, file and line from stack
                            // frame 0. The getter then returns whichever format had been chosen
                            // before the failure.
                            StackTrace stackTrace = new StackTrace(true);
                            string functionsinfo = "Function, StoragePathAndFileName: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                            EventLogging.WriteEventLog(functionsinfo + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                        }
                        return dateTimeFormat;
                    }
                }


                /// <returns>True when time to query, otherwise False</returns>
                public bool QueryMeThisTime(DateTime indtCurrentTimeStamp)
                {
                    // Starts from true and only a too-early call turns it false. Example with
                    // CycleTime 2500: the window runs from 1875 to 3125 ms. 1000 ms elapsed gives
                    // false, 2500 gives true, and 4000 gives true while recording an 875 ms
                    // overrun. The last-query stamp is not moved here; ResetQueryTime does that.
                    bool query_me = true;

                    try
                    {
                        //Zeitabgleich... ob die Zeit seit der letzten Abfrage groesser der kleinen Zykluszeit ist!
                        var time_span_cy_time_small = new TimeSpan((long)(10000 * CycleTime * 0.75));
                        // The setters feed ResetQueryTime from DateTime.UtcNow, so the stored
                        // stamp is UTC-based. DateTime subtraction ignores Kind, so a local-time
                        // argument would be off by the UTC offset.
                        TimeSpan time_difference = indtCurrentTimeStamp - priv_dt_LastQueryTime;

                        if (time_difference < time_span_cy_time_small)
                        {
                            //--- ...wenn nein, ausblenden
                            query_me = false;
                        }

                        //Zeitabgleich... ob die Zeit seit der letzten Abfrage groesser der grosse Zykluszeit ist! 
                        var time_span_cy_time_big = new TimeSpan((long)(10000 * CycleTime * 1.25));
                        if (time_difference > time_span_cy_time_big)
                        {
                            // Overrun is measured past the upper limit, not past the cycle itself.
                            // That gives 4000 - 3125 = 875 in the example above.
                            dblOverRun = time_difference.Subtract(time_span_cy_time_big).TotalMilliseconds;
                            priv_CycleTimeComplied = false;
                        }
                    }
                    catch
                    {
                    }

                    // Any exception is swallowed, and the method returns whatever query_me held at
                    // that point.
                    return query_me;
                }


                /// <summary>
                /// Read-and-reset: the first read after an overrun returns false, and every later
                /// read returns true until another overrun. A debugger watch on this property also
                /// clears the flag.
                /// </summary>
                public bool CycleTimeComplied { get { bool ctc = priv_CycleTimeComplied; priv_CycleTimeComplied = true; return ctc; } }

                /// <summary>
                /// Gets/sets the value of the UseModuleInRecording property.
                /// </summary>
                public bool UseModuleInRecording
                {
                    get { return priv_IncludeInRecord; }
                    // Setting true refills the countdown and stamps the current time, then returns
                    // without raising anything. Setting false raises evh_MesauringWasStopped on
                    // every set.
                    set
                    {
                        priv_IncludeInRecord = value;

                        if (priv_IncludeInRecord == true)
                        {
                            ResetQueryTime(NeedfulThings.Conversions.Make500MilliSecondsInterval(System.DateTime.UtcNow));
                            return;
                        }

                        //send this event also when using module in report state was not changed!
                        Globals.RaiseEvent(this.evh_MesauringWasStopped, this);
                    }
                }
                /// <summary>
                /// Gets/sets the value of the CycleTime property.
                /// </summary>
                public double CycleTime
                {
                    get { return priv_CycleTime; }
                    // Changing the cycle also restarts the countdown and the reference stamp, so a
                    // new cycle is measured from the moment it was set.
                    set
                    {
                        priv_CycleTime = value;
                        ResetQueryTime(NeedfulThings.Conversions.Make500MilliSecondsInterval(System.DateTime.UtcNow));
                    }
                }

                /// <summary>
                /// Tolerance of 20 % of the cycle, falling back to 50 ms when the cycle is zero or
                /// negative. Example: 2500 gives 500, and 0 gives 50.
                /// </summary>
                private double Deviation
                {
                    get
                    {
                        double _d_Deviation = 20 * priv_CycleTime / 100;
                        if (_d_Deviation <= 0)
                            _d_Deviation = 50;

                        return _d_Deviation;
                    }
                }
                /// <summary>
                /// Same pattern at 5 %. Example: 2500 gives 125, and a non-positive cycle again
                /// gives 50.
                /// </summary>
                private double DeviationForCycleTime
                {
                    get
                    {
                        double _d_Deviation = 5 * priv_CycleTime / 100;
                        if (_d_Deviation <= 0)
                            _d_Deviation = 50;

                        return _d_Deviation;
                    }
                }
                /// <summary>
                /// Gets/sets the value of the LastQueryTime property.
                /// </summary>
                public DateTime LastQueryTime
                {
                    // Read-only despite the summary. It changes only through ResetQueryTime or
                    // deserialization.
                    get { return priv_dt_LastQueryTime; }
                }

                /// <summary>
                /// Gets/sets the value of the TimeToQuery property.
                /// </summary>
                public double TimeToQuery
                {
                    // 9999 is reported while the module is excluded from recording, otherwise the
                    // remaining countdown.
                    get
                    {
                        if (priv_IncludeInRecord == false)
                            return 9999;
                        else
                            return priv_TimeToQuery;
                    }
                }

                /// <summary>
                /// Only acts while recording. It subtracts the elapsed time from the countdown,
                /// then flags an overrun when the elapsed time exceeds CycleTime plus Deviation.
                /// Example: cycle 2500 and deviation 500; an elapsed 3200 stores 700 and clears the
                /// compliance flag, while 2900 changes nothing.
                /// </summary>
                public void UpdateQueryTime(double param_dbl_MinimalQueryTime)
                {
                    if (priv_IncludeInRecord == true)
                    {
                        // The lock covers only the countdown subtraction. The compliance flag and
                        // overrun writes below happen outside it.
                        lock (this)
                        {
                            priv_TimeToQuery = priv_TimeToQuery - param_dbl_MinimalQueryTime;
                        }

                        // With a positive Deviation the second test implies the first, so the
                        // effective condition is elapsed greater than CycleTime + Deviation.
                        if ((param_dbl_MinimalQueryTime - CycleTime) > 0 &&
                            ((CycleTime + Deviation) - param_dbl_MinimalQueryTime) < 0)
                        {
                            priv_CycleTimeComplied = false;

                            priv_dbl_OverrunTime = param_dbl_MinimalQueryTime - CycleTime;
                        }
                    }
                }

                public double OverrunTime
                {
                    get
                    {
                        // Reports the larger of the two recorded overruns and zeroes both. A
                        // second read returns 0. Example: 875 and 700 give 875.
                        double _dbl_Overrun = Math.Max(dblOverRun, priv_dbl_OverrunTime);
                        priv_dbl_OverrunTime = 0;
                        dblOverRun = 0;

                        return _dbl_Overrun;
                    }
                }

                public void ResetQueryTime(System.DateTime indtCurrentTimeStamp)
                {
                    // Refills the countdown with the current cycle and sets the stamp
                    // QueryMeThisTime measures from.
                    priv_TimeToQuery = CycleTime;
                    priv_dt_LastQueryTime = indtCurrentTimeStamp;
                }

                /// <summary>
                /// Gets/sets the value of the ModuleIndexInDatabase property.
                /// </summary>
                public long ModuleIndexInDatabase
                {
                    get { return _i64_ModuleIndexInDatabase; }
                    set { _i64_ModuleIndexInDatabase = value; }
                }

                /// <summary>
                /// Gets/sets the value of the AufzeichnungsIndexInDatabase property.
                /// </summary>
                public long AufzeichnungsIndexInDatabase
                {
                    get { return _i64_AufzeichnungsIndexInDatabase; }
                    set { _i64_AufzeichnungsIndexInDatabase = value; }
                }


                /// <summary>
                /// Returns a sting which describes your selection. You can use string for storing your settings in a database hashtable (as row ID)
                /// </summary>
                public string SensorListHashCode
                {
                    // Returns null until ID, address, port and the two display codes all differ
                    // from their sentinels. It then delegates to Globals.GetModuleHashCode with
                    // the raw fields, so the Modbus zeroing in the getters does not apply.
                    get
                    {
                        string _hashCode = null;
                        if (_i64_ModuleIDNumber != -1 && _i16_ModuleAddress != -1 && _i16_PortNumber != -1 &&
                            _i16_DisplayKindOfMeasure != -22222 && _i16_DisplayUnit != -22222)
                            _hashCode = Globals.GetModuleHashCode(_i64_ModuleIDNumber, _i16_ModuleAddress, _i16_PortNumber,
                                _i16_DisplayKindOfMeasure, _i16_DisplayUnit);

                        return _hashCode;
                    }
                }

                /// <summary>
                /// Returns an unique hashcode of my current sensor and the arguments...
                /// </summary>
                public string RecordListHashCode(System.DateTime param_dt_StartZeit)
                {
                    string _hashCode = null;
                    if (_i64_ModuleIndexInDatabase != -1 && _i64_AufzeichnungsIndexInDatabase != -1 && _i16_PortNumber != -1 &&
                        _i16_DisplayKindOfMeasure != -22222 && _i16_DisplayUnit != -22222)
                        _hashCode = Globals.GetRecordHashCode(_i64_ModuleIndexInDatabase, _i64_AufzeichnungsIndexInDatabase, param_dt_StartZeit, _str_ModuleName,
                            _i16_DisplayDecimalPointPosition, _dbl_MaxAlarm, _dbl_MinAlarm, _i16_AlarmDelay, SensorListHashCode);

                    return _hashCode;
                }

                public short ShowMDIWindow { get { return priv_ShowMDIWindow; } set { priv_ShowMDIWindow = value; } }

                #endregion

                #region  Events_Private 

                public event EventHandler evh_MeasuringHasToBePerformed;
                public event EventHandler evh_MesauringWasStopped;

                public event EventHandler evh_LastMeasuringChanged;
                #endregion

                #region  Properties_Private 

                /// <summary>
                /// Builds "type - ID" for EASYBus and other unlisted buses, and GALRERIO appends "
                /// (address)". Modbus and RF1 yield an empty string, which TextForSaveFile turns
                /// into the bare element name "MODUL_".
                /// </summary>
                public string GetFullIdentification()
                {
                    string _str_FullName = "";
                    switch (this.BusType)
                    {
                        case BusType.Modbus:
                            break;

                        case BusType.RF1:
                            break;

                        case BusType.GALRERIO:
                            _str_FullName = this.ModuleType + " - " + EASYBUSFunctions.Conversions.GetIDNumberAsString((int)_i64_ModuleIDNumber);
                            _str_FullName = _str_FullName + " (" + this.Address.ToString() + ")";
                            break;

                        default:
                            _str_FullName = this.ModuleType + " - " + EASYBUSFunctions.Conversions.GetIDNumberAsString((int)_i64_ModuleIDNumber);
                            break;
                    }
                    return _str_FullName;
                }


                public string GetPortNameAndNumber()
                {
                    // String concatenation treats a null PortName as empty. A Modbus module
                    // therefore yields "0", and an EASYBus module on port 3 yields "COM3".
                    return this.PortName + this.PortNumber.ToString();
                }

                /// <summary>
                /// Gets/sets the value of the Last_dt_TimeOfValue property.
                /// </summary>
                public System.DateTime Last_dt_TimeOfValue
                {
                    get { return priv_dt_LastTimeOfValue; }
                    set
                    {
                        // Every assignment raises evh_LastMeasuringChanged, even when the value is
                        // the same. The constructor and deserialization both assign it, so both
                        // raise it.
                        priv_dt_LastTimeOfValue = value;
                        NeedfulThings.Functions.RaiseEvent(this.evh_LastMeasuringChanged, this);
                    }
                }
                #endregion

                #region  ToSave 

                private System.DateTime priv_dt_LastTimeOfValue;
                public double Last_dbl_MeasuringValue;
                public int Last_i32_SystemStatus;
                public int Last_i32_ErrorCode;

                public TimeSpan Period;

                /// <summary>
                /// Order matters. The CycleTime setter refills the countdown with 2500. Setting
                /// UseModuleInRecording to false raises evh_MesauringWasStopped, before any cl_Tag
                /// has subscribed. The placeholder timestamp assignment raises
                /// evh_LastMeasuringChanged.
                /// </summary>
                public cl_ModuleProperties()
                {
                    this.BusType = BusType.EASYBus;
                    this.Name = "Modul";
                    this.CycleTime = 2500;
                    this.UseModuleInRecording = false;
                    this.Last_dt_TimeOfValue = new DateTime(1, 1, 1, 1, 1, 1);
                    this.Last_dbl_MeasuringValue = 0;
                    this.Last_i32_SystemStatus = 0;
                    this.Last_i32_ErrorCode = 0;
                }

                /// <summary>
                /// Reads each key that GetObjectData writes, so the key names in both methods must
                /// stay in step. A missing or mistyped key throws inside the try. Fields after it
                /// keep their initial values and the exception is only logged.
                /// </summary>
                private cl_ModuleProperties(SerializationInfo info, StreamingContext context)
                {
                    try
                    {
                        // Writes go straight to the backing fields, so the ID, address and version
                        // setters do not rebuild the command objects. The objects restored further
                        // down are used as they were saved.
                        this._i64_ModuleIDNumber = (Int64)info.GetInt64("IDNumber");
                        this._str_ModuleType = (string)info.GetString("ModuleType");
                        this._i16_ModuleAddress = (short)info.GetInt16("ModuleAddress");
                        this._i16_VersionNumber = (short)info.GetInt16("VersionNumber");
                        this._str_ModuleName = (string)info.GetString("ModuleName");

                        this._i16_ChannelNumber = (short)info.GetInt16("ChannelNumber");

                        this._i16_StatusCode = (short)info.GetInt16("StatusCode");
                        this._i16_ErrorCode = (short)info.GetInt16("ErrorCode");
                        this._dbl_FloatValue = (double)info.GetDouble("FloatValue");

                        this._i16_DisplayKindOfMeasure = (short)info.GetInt16("MessArt");
                        this._i16_DisplayUnit = (short)info.GetInt16("MessEinheit");

                        this._dbl_MaxAlarm = (double)info.GetDouble("MaxAlarm");
                        this._dbl_MinAlarm = (double)info.GetDouble("MinAlarm");
                        this._i16_AlarmDelay = (short)info.GetInt16("AlarmDelay");

                        this._dbl_Scale = (double)info.GetDouble("Scale");

                        this._dbl_MinRange = (double)info.GetDouble("MinRange");
                        this._dbl_MaxRange = (double)info.GetDouble("MaxRange");

                        this._i16_DeviceUnit = (short)info.GetInt16("GeräteEinheit");
                        this._i16_DeviceKindOfMeasure = (short)info.GetInt16("GeräteMessart");

                        this._dbl_DisplayMinRange = (double)info.GetDouble("AnzeigeMinRange");
                        this._dbl_DisplayMaxRange = (double)info.GetDouble("AnzeigeMaxRange");

                        this._i16_DisplayUnit = (short)info.GetInt16("MessEinheit");
                        this._i16_DisplayKindOfMeasure = (short)info.GetInt16("MessArt");

                        this._str_PortName = (string)info.GetString("PortName");
                        this._i16_PortNumber = (short)info.GetInt16("PortNumber");

                        this._i64_ModuleIndexInDatabase = (Int64)info.GetInt64("ModuleIndexInDataBase");
                        this._i64_AufzeichnungsIndexInDatabase = (Int64)info.GetInt64("AufzeichnungsIndexInDataBase");

                        this.Name = (string)info.GetString("Name");
                        this.priv_CycleTime = (double)info.GetDouble("CycleTime");
                        this.priv_TimeToQuery = (double)info.GetDouble("TimeToQuery");
                        this.priv_dt_LastQueryTime = (DateTime)info.GetDateTime("LastQueryTime");
                        this.priv_IncludeInRecord = (bool)info.GetBoolean("IncluedInRecord");
                        this.priv_CycleTimeComplied = (bool)info.GetBoolean("CycleTimeComplied");

                        // The six command objects come back as serialized objects under their own
                        // keys. "DecimalPointPosition" holds the command object, not the short
                        // display field.
                        this.MinAlarmGrenze = (ParsedTransmitFunctions.MinAlarmGrenze)info.GetValue("MinAlarmGrenze", typeof(ParsedTransmitFunctions.MinAlarmGrenze));
                        this.MaxAlarmGrenze = (ParsedTransmitFunctions.MaxAlarmGrenze)info.GetValue("MaxAlarmGrenze", typeof(ParsedTransmitFunctions.MaxAlarmGrenze));
                        this.DisplayDecimalPointPosition = (ParsedTransmitFunctions.DisplayDecimalPointPosition)info.GetValue("DecimalPointPosition", typeof(ParsedTransmitFunctions.DisplayDecimalPointPosition));
                        this.Offset = (ParsedTransmitFunctions.Offset)info.GetValue("Offset", typeof(ParsedTransmitFunctions.Offset));
                        this.MinAnzeigeBereichsGrenze = (ParsedTransmitFunctions.MinAnzeigeBereichsGrenze)info.GetValue("MinAnzeigeBereichsGrenze", typeof(ParsedTransmitFunctions.MinAnzeigeBereichsGrenze));
                        this.MaxAnzeigeBereichsGrenze = (ParsedTransmitFunctions.MaxAnzeigeBereichsGrenze)info.GetValue("MaxAnzeigeBereichsGrenze", typeof(ParsedTransmitFunctions.MaxAnzeigeBereichsGrenze));

                        // Assigned through the property, so deserialization raises
                        // evh_LastMeasuringChanged on the new object.
                        this.Last_dt_TimeOfValue = (DateTime)info.GetDateTime("LastDateTime");
                        this.Last_dbl_MeasuringValue = (double)info.GetDouble("LastMeasuringValue");
                        this.Last_i32_SystemStatus = (int)info.GetInt32("LastSystemStatus");
                        this.Last_i32_ErrorCode = (int)info.GetInt32("LastErrorCode");
                    }
                    catch (Exception ex)
                    {
                        // The failure is logged but not rethrown, so the formatter still receives
                        // a partly filled object.
                        StackTrace stackTrace = new StackTrace(true);
                        string functionsinfo = "Function, StoragePathAndFileName: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                        EventLogging.WriteEventLog(functionsinfo + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    }
                }

                /// <summary>
                /// Explicit interface implementation, reachable only through ISerializable. It
                /// stores raw fields instead of property results, so saved values are not affected
                /// by the bus-type rules in the getters. A failure is logged and the remaining keys
                /// are simply not written.
                /// </summary>
                void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
                {
                    try
                    {

                        info.AddValue("IDNumber", this._i64_ModuleIDNumber);
                        info.AddValue("ModuleType", this._str_ModuleType);
                        info.AddValue("ModuleAddress", this._i16_ModuleAddress);
                        info.AddValue("VersionNumber", this._i16_VersionNumber);
                        info.AddValue("ModuleName", this._str_ModuleName);

                        info.AddValue("ChannelNumber", this._i16_ChannelNumber);

                        info.AddValue("StatusCode", this._i16_StatusCode);
                        info.AddValue("ErrorCode", this._i16_ErrorCode);
                        info.AddValue("FloatValue", this._dbl_FloatValue);

                        info.AddValue("MaxAlarm", this._dbl_MaxAlarm);
                        info.AddValue("MinAlarm", this._dbl_MinAlarm);
                        info.AddValue("AlarmDelay", this._i16_AlarmDelay);

                        info.AddValue("Scale", this._dbl_Scale);

                        info.AddValue("MinRange", this._dbl_MinRange);
                        info.AddValue("MaxRange", this._dbl_MaxRange);

                        info.AddValue("GeräteEinheit", this._i16_DeviceUnit);
                        info.AddValue("GeräteMessart", this._i16_DeviceKindOfMeasure);

                        info.AddValue("AnzeigeMinRange", this._dbl_DisplayMinRange);
                        info.AddValue("AnzeigeMaxRange", this._dbl_DisplayMaxRange);

                        info.AddValue("MessEinheit", this._i16_DisplayUnit);
                        info.AddValue("MessArt", this._i16_DisplayKindOfMeasure);

                        info.AddValue("PortName", this._str_PortName);
                        info.AddValue("PortNumber", this._i16_PortNumber);

                        info.AddValue("ModuleIndexInDataBase", this._i64_ModuleIndexInDatabase);
                        info.AddValue("AufzeichnungsIndexInDataBase", this._i64_AufzeichnungsIndexInDatabase);

                        info.AddValue("Name", this.Name);
                        info.AddValue("CycleTime", this.priv_CycleTime);
                        info.AddValue("TimeToQuery", this.priv_TimeToQuery);
                        info.AddValue("LastQueryTime", this.priv_dt_LastQueryTime);
                        info.AddValue("IncluedInRecord", this.priv_IncludeInRecord);
                        info.AddValue("CycleTimeComplied", this.priv_CycleTimeComplied);

                        // Stores the command object under the key the deserialization constructor
                        // reads back for DisplayDecimalPointPosition.
                        info.AddValue("DecimalPointPosition", this.DisplayDecimalPointPosition);

                        info.AddValue("MinAlarmGrenze", this.MinAlarmGrenze);
                        info.AddValue("MaxAlarmGrenze", this.MaxAlarmGrenze);
                        info.AddValue("Offset", this.Offset);
                        info.AddValue("MinAnzeigeBereichsGrenze", this.MinAnzeigeBereichsGrenze);
                        info.AddValue("MaxAnzeigeBereichsGrenze", this.MaxAnzeigeBereichsGrenze);

                        info.AddValue("LastDateTime", this.Last_dt_TimeOfValue);
                        info.AddValue("LastMeasuringValue", this.Last_dbl_MeasuringValue);
                        info.AddValue("LastSystemStatus", this.Last_i32_SystemStatus);
                        info.AddValue("LastErrorCode", this.Last_i32_ErrorCode);
                    }
                    catch (Exception ex)
                    {
                        StackTrace stackTrace = new StackTrace(true);
                        string functionsinfo = "Function, StoragePathAndFileName: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                        EventLogging.WriteEventLog(functionsinfo + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    }
                }
                #endregion

                #region  Functions_Private 

                /// <summary>
                /// Replaces all six command objects with new ones built from the ID (narrowed to
                /// int), address and version as the getters report them. Called from the three
                /// identity setters whenever all three raw values are positive.
                /// </summary>
                private void BuildModuleFunctions()
                {
                    this.MinAlarmGrenze = new ParsedTransmitFunctions.MinAlarmGrenze((int)IDNumber, Address, VersionNumber);
                    this.MaxAlarmGrenze = new ParsedTransmitFunctions.MaxAlarmGrenze((int)IDNumber, Address, VersionNumber);
                    this.DisplayDecimalPointPosition = new ParsedTransmitFunctions.DisplayDecimalPointPosition((int)IDNumber, Address, VersionNumber);
                    this.Offset = new ParsedTransmitFunctions.Offset((int)IDNumber, Address, VersionNumber);
                    this.MinAnzeigeBereichsGrenze = new ParsedTransmitFunctions.MinAnzeigeBereichsGrenze((int)IDNumber, Address,
                                                                                                          VersionNumber);
                    this.MaxAnzeigeBereichsGrenze = new ParsedTransmitFunctions.MaxAnzeigeBereichsGrenze((int)IDNumber, Address,
                                                                                                          VersionNumber);

                }

                #endregion

                #region  Functions_Public 

                /***********************************************************************************/
                public bool TextForSaveFile(out System.Xml.XmlNode out_XMLNode)
                {
                    // Each call replaces the shared static TreeViewSaver._XMLDoc with a new
                    // document and builds the node inside it. The returned node belongs to that
                    // document, so attaching it to another XmlDocument requires ImportNode.
                    // Element names here must match the ones FromXMLText looks up.
                    try
                    {
                        XML_Helper.XML_Helper_Functions.TreeViewSaver._XMLDoc = new System.Xml.XmlDocument();
                        // Spaces and parentheses become underscores to form an element name.
                        // Example: "AB - 123 (4)" gives "MODUL_AB_-_123__4_".
                        string elementName = "MODUL_" + this.GetFullIdentification().Replace(" ", "_").Replace("(", "_").Replace(")", "_");
                        System.Xml.XmlNode XMLElement = XML_Helper.XML_Helper_Functions.TreeViewSaver._XMLDoc.CreateElement(elementName);

                        // Address, ID, type, name, channel, port and port number are written
                        // through their getters, so Modbus saves zeros or nulls and PortName is
                        // always "COM" on other buses. The raw-field entries further down are
                        // saved unmodified.
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("Address", this.Address));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("BusType", this.BusType));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i64_ModuleIDNumber", this.IDNumber));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_VersionNumber", this.VersionNumber));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_str_ModuleType", this.ModuleType));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_str_ModuleName", this.ModuleName));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_ChannelNumber", this.ChannelNumber));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_ChannelCount", this.ChannelCount));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_b_RisingIDNumbers", this.RisingIDNumbers));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_StatusCode", this._i16_StatusCode));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_ErrorCode", this._i16_ErrorCode));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_dbl_FloatValue", this._dbl_FloatValue));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_dbl_MaxAlarm", this._dbl_MaxAlarm));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_dbl_MinAlarm", this._dbl_MinAlarm));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_AlarmDelay", this.AlarmDelay));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_str_PortName", this.PortName));
                        // The port number is saved under the element name "_str_PortNumber", and
                        // FromXMLText reads it back under the same name.
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_str_PortNumber", this.PortNumber));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i64_ModuleIndexInDatabase", this.ModuleIndexInDatabase));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i64_AufzeichnungsIndexInDatabase", this.AufzeichnungsIndexInDatabase));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_dbl_Offset", this._dbl_Offset));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_dbl_Scale", this._dbl_Scale));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_dbl_MinRange", this._dbl_MinRange));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_dbl_MaxRange", this._dbl_MaxRange));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_DeviceUnit", this._i16_DeviceUnit));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_DeviceKindOfMeasure", this._i16_DeviceKindOfMeasure));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_dbl_DisplayMinRange", this._dbl_DisplayMinRange));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_dbl_DisplayMaxRange", this._dbl_DisplayMaxRange));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_DisplayDecimalPointPosition", this._i16_DisplayDecimalPointPosition));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_DisplayUnit", this._i16_DisplayUnit));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("_i16_DisplayKindOfMeasure", this._i16_DisplayKindOfMeasure));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("priv_IncludeInRecord", this.priv_IncludeInRecord));
                        XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("priv_CycleTime", this.priv_CycleTime));

                        // The node becomes the root of the fresh document. Because the document is
                        // new on each call, there is never a second root to conflict with.
                        XML_Helper.XML_Helper_Functions.TreeViewSaver._XMLDoc.AppendChild(XMLElement);

                        out_XMLNode = XMLElement;
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // On failure the error is logged, the out node is null and the method
                        // returns false. Success returns true.
                        StackTrace stackTrace = new StackTrace(true);
                        string functionsinfo = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                        EventLogging.WriteEventLog(functionsinfo + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                        out_XMLNode = null;
                    }
                    return false;
                }

                #endregion

                #region  Event_Handling 

                #endregion

            }
            /*********************************************************************************************************/

            #region  Variables_Private 

            #endregion

            #region  Variables_Global 
            public event EventHandler evh_MeasuringHasToBePerformed;

            public event EventHandler evh_MesauringWasStopped;


            /// <summary>
            /// The constructor overwrites all three initializers. Only the instances created there
            /// get the event subscriptions.
            /// </summary>
            public cl_ToolTipText ToolTip = new cl_ToolTipText();
            public cl_MenuSettings MenuSettings = new cl_MenuSettings();
            public cl_ModuleProperties ModuleProperties = new cl_ModuleProperties();

            /// <summary>
            /// Creates the three parts, then subscribes to the module's two measuring events so
            /// that they are re-raised by this tag.
            /// </summary>
            public cl_Tag()
            {
                this.ToolTip = new cl_ToolTipText();
                this.MenuSettings = new cl_MenuSettings();
                this.ModuleProperties = new cl_ModuleProperties();

                // The subscription is made after cl_ModuleProperties is constructed, so the
                // stopped event raised inside that constructor reaches no handler of this tag.
                this.ModuleProperties.evh_MesauringWasStopped += new EventHandler(ModuleProperties_evh_MesauringWasStopped);
                this.ModuleProperties.evh_MeasuringHasToBePerformed += new EventHandler(ModuleProperties_evh_MeasuringHasToBePerformed);

            }

            /***********************************************************************************/
            public static cl_Tag FromXMLText(System.Xml.XmlNode param_XMLNode)
            {
                // Rebuilds a tag from a node produced by cl_ModuleProperties.TextForSaveFile.
                // BusType is set first because later setters depend on it. Any missing element
                // makes SelectSingleNode return null and throws. Numbers are parsed with Convert,
                // which uses the current culture.
                cl_Tag ClassOut = new cl_Tag();

                try
                {
                    //		--- Hiermit werden die Daten wieder rekonstruiert...

                    if (param_XMLNode.SelectSingleNode("BusType").InnerXml == "GALRERIO")
                        ClassOut.ModuleProperties.BusType = BusType.GALRERIO;
                    else if (param_XMLNode.SelectSingleNode("BusType").InnerXml == "Modbus")
                        ClassOut.ModuleProperties.BusType = BusType.Modbus;
                    else if (param_XMLNode.SelectSingleNode("BusType").InnerXml == "RF1")
                        ClassOut.ModuleProperties.BusType = BusType.RF1;
                    else
                        ClassOut.ModuleProperties.BusType = BusType.EASYBus;

                    //		--- Module settings...
                    ClassOut.ModuleProperties.Address = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("Address").InnerXml);
                    // Setting Address, IDNumber and VersionNumber in sequence triggers
                    // BuildModuleFunctions once all three are positive.
                    ClassOut.ModuleProperties.IDNumber = System.Convert.ToInt64(param_XMLNode.SelectSingleNode("_i64_ModuleIDNumber").InnerXml.ToString());
                    ClassOut.ModuleProperties.VersionNumber = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_VersionNumber").InnerXml);

                    // InnerText decodes XML entities, so names containing characters such as
                    // ampersands come back as saved. The numeric fields use InnerXml, which does
                    // not decode them.
                    ClassOut.ModuleProperties.ModuleName = System.Convert.ToString(param_XMLNode.SelectSingleNode("_str_ModuleName").InnerText);

                    ClassOut.ModuleProperties.ChannelNumber = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_ChannelNumber").InnerXml);
                    ClassOut.ModuleProperties.ChannelCount = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_ChannelCount").InnerXml);
                    ClassOut.ModuleProperties.RisingIDNumbers = System.Convert.ToBoolean(param_XMLNode.SelectSingleNode("_b_RisingIDNumbers").InnerXml);

                    ClassOut.ModuleProperties.StatusCode = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_StatusCode").InnerXml);
                    ClassOut.ModuleProperties.ErrorCode = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_ErrorCode").InnerXml);
                    ClassOut.ModuleProperties.FloatValue = System.Convert.ToDouble(param_XMLNode.SelectSingleNode("_dbl_FloatValue").InnerXml);

                    ClassOut.ModuleProperties.MaxAlarm = System.Convert.ToDouble(param_XMLNode.SelectSingleNode("_dbl_MaxAlarm").InnerXml);
                    ClassOut.ModuleProperties.MinAlarm = System.Convert.ToDouble(param_XMLNode.SelectSingleNode("_dbl_MinAlarm").InnerXml);
                    ClassOut.ModuleProperties.AlarmDelay = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_AlarmDelay").InnerXml);

                    // PortName is restored only for buses whose setter accepts it. For EASYBus and
                    // GALRERIO the getter returns "COM" anyway.
                    if (ClassOut.ModuleProperties.BusType != BusType.GALRERIO && ClassOut.ModuleProperties.BusType != BusType.EASYBus)
                        ClassOut.ModuleProperties.PortName = System.Convert.ToString(param_XMLNode.SelectSingleNode("_str_PortName").InnerText);

                    ClassOut.ModuleProperties.PortNumber = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_str_PortNumber").InnerXml);

                    ClassOut.ModuleProperties.ModuleIndexInDatabase = System.Convert.ToInt64(param_XMLNode.SelectSingleNode("_i64_ModuleIndexInDatabase").InnerXml);
                    ClassOut.ModuleProperties.AufzeichnungsIndexInDatabase = System.Convert.ToInt64(param_XMLNode.SelectSingleNode("_i64_AufzeichnungsIndexInDatabase").InnerXml);

                    ClassOut.ModuleProperties._Offset = System.Convert.ToDouble(param_XMLNode.SelectSingleNode("_dbl_Offset").InnerXml);
                    ClassOut.ModuleProperties._Scale = System.Convert.ToDouble(param_XMLNode.SelectSingleNode("_dbl_Scale").InnerXml);

                    ClassOut.ModuleProperties.MinRange = System.Convert.ToDouble(param_XMLNode.SelectSingleNode("_dbl_MinRange").InnerXml);
                    ClassOut.ModuleProperties.MaxRange = System.Convert.ToDouble(param_XMLNode.SelectSingleNode("_dbl_MaxRange").InnerXml);
                    ClassOut.ModuleProperties.GeräteMessEinheit = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_DeviceUnit").InnerXml);
                    ClassOut.ModuleProperties.GeräteMessArt = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_DeviceKindOfMeasure").InnerXml);

                    ClassOut.ModuleProperties.MinDisplayRange = System.Convert.ToDouble(param_XMLNode.SelectSingleNode("_dbl_DisplayMinRange").InnerXml);
                    ClassOut.ModuleProperties.MaxDisplayRange = System.Convert.ToDouble(param_XMLNode.SelectSingleNode("_dbl_DisplayMaxRange").InnerXml);
                    ClassOut.ModuleProperties.AnzeigeDecimalPointPosition = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_DisplayDecimalPointPosition").InnerXml);
                    ClassOut.ModuleProperties.AnzeigeMessEinheit = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_DisplayUnit").InnerXml);
                    ClassOut.ModuleProperties.AnzeigeMessArt = System.Convert.ToInt16(param_XMLNode.SelectSingleNode("_i16_DisplayKindOfMeasure").InnerXml);

                    // UseModuleInRecording is set before CycleTime. When true, the countdown is
                    // first refilled with the default 2500 and then with the loaded cycle. When
                    // false, the stopped event reaches this tag's forwarding handler, which is
                    // already wired.
                    ClassOut.ModuleProperties.UseModuleInRecording = System.Convert.ToBoolean(param_XMLNode.SelectSingleNode("priv_IncludeInRecord").InnerXml);
                    ClassOut.ModuleProperties.CycleTime = System.Convert.ToDouble(param_XMLNode.SelectSingleNode("priv_CycleTime").InnerXml);
                }
                catch (Exception ex)
                {
                    // Unlike the other catch blocks, this one rethrows after logging, wrapping the
                    // cause together with the executing assembly's full name.
                    StackTrace stackTrace = new StackTrace(true);
                    string functionsinfo = "Function, StoragePathAndFileName: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                    EventLogging.WriteEventLog(functionsinfo + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    throw new Exception(functionsinfo + " failed...\n" + Assembly.GetExecutingAssembly().FullName.ToString(), ex);
                }

                return ClassOut;
            }

            #region  Functions_Public 

            /// <summary>
            /// Re-raises through Globals.RaiseEvent with the tag, not the module properties, as
            /// sender, so listeners of the tag see the tag.
            /// </summary>
            void ModuleProperties_evh_MeasuringHasToBePerformed(object sender, EventArgs e)
            {
                Globals.RaiseEvent(this.evh_MeasuringHasToBePerformed, this);
            }

            #endregion

            /***********************************************************************************/
            void ModuleProperties_evh_MesauringWasStopped(object sender, EventArgs e)
            {
                // Same forwarding for the stopped event, again with the tag as sender.
                Globals.RaiseEvent(this.evh_MesauringWasStopped, this);
            }


            #endregion
        }

        /// <summary>
        /// Per-port options. The GALRERIO and TLogg flags override ConverterType, and EASYBus,
        /// TLogg and GALRERIO constrain BaudRate; RF1 affects neither. The options are saved as XML
        /// by TextForSaveFile.
        /// </summary>
        [Serializable]
        public class ComPortContextMenuSettings
        {
            #region  Variables_Private 

            #endregion

            #region  Variables_Global 

            public bool EASYBus;
            public bool GALRERIO;
            public bool RF1;
            public bool TLogg;

            /// <summary>
            /// Set to 0 by the constructor and written to the XML as-is.
            /// </summary>
            public int AdditionalDelay;

            private EASYBUSCommands.Pegelwandler priv_ConverterType;
            /// <summary>
            /// Stored baud rate, starting at 4800. The BaudRate property decides when this value is
            /// used or replaced.
            /// </summary>
            private short priv_i16_BaudRate = 4800;

            public short PortNumber;

            #endregion

            #region  Properties_Private 


            #endregion

            #region  Properties_Public 


            #endregion

            public ComPortContextMenuSettings()
            {
                this.EASYBus = false;
                this.GALRERIO = false;
                this.TLogg = false;

                this.AdditionalDelay = 0;

                // Goes through the setter, so only the stored converter changes. The getter can
                // still report another value while GALRERIO or TLogg is set.
                this.ConverterType = Pegelwandler.STN6047Genuine;
            }

            /// <summary>
            /// Get or set the converter type by property 'ConverterType'.
            /// </summary>
            public Pegelwandler ConverterType
            {
                // GALRERIO takes precedence over TLogg. If both are true, UseDtr is returned. Only
                // when neither flag is set does the stored converter come back.
                get
                {
                    if (GALRERIO == true)
                        return Pegelwandler.UseDtr;
                    else if (TLogg == true)
                        return Pegelwandler.UseDtrInverted;
                    else
                        return priv_ConverterType;
                }
                set { priv_ConverterType = value; }
            }


            /// <summary>
            /// Gets/Sets the baudrate by property 'BaudRate'. Is predifined when devicetype (by property 'ConverterType') is EASYBus or GALRERIO.
            /// </summary>
            public short BaudRate
            {
                // EASYBus or TLogg always reports 4800. Otherwise the stored value is reported,
                // whether or not GALRERIO is set.
                get
                {
                    if (EASYBus == true)
                        return 4800;
                    if (TLogg == true)
                        return 4800;

                    if (GALRERIO == true)
                        return priv_i16_BaudRate;

                    return priv_i16_BaudRate;
                }
                // EASYBus or TLogg forces the stored value to 4800. GALRERIO accepts only 4800 or
                // 3840 and silently keeps the previous value otherwise; for example, 9600 leaves
                // it unchanged. With none of those flags set, any value is stored.
                set
                {
                    if (EASYBus == true)
                        priv_i16_BaudRate = 4800;
                    else if (TLogg == true)
                        priv_i16_BaudRate = 4800;
                    else if (GALRERIO == true)
                    {
                        if (value == 4800 || value == 3840)
                            priv_i16_BaudRate = value;
                    }
                    else
                        priv_i16_BaudRate = value;
                }
            }

            #region  Functions_Public 

            /***********************************************************************************/
            public bool TextForSaveFile(out System.Xml.XmlNode out_XMLNode, string ComPortNameAndNumber)
            {
                // The port string is used directly as the element name. A string that is not a
                // valid XML name makes CreateElement throw; the error is then logged and the out
                // node is null. Like the module version, it replaces the shared static document.
                try
                {
                    //HDD liste...
                    XML_Helper.XML_Helper_Functions.TreeViewSaver._XMLDoc = new System.Xml.XmlDocument();
                    System.Xml.XmlNode XMLElement = XML_Helper.XML_Helper_Functions.TreeViewSaver._XMLDoc.CreateElement(ComPortNameAndNumber);

                    XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("EASYBus", this.EASYBus));
                    XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("GALRERIO", this.GALRERIO));
                    XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("TLogg", this.TLogg));
                    XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("AdditionalDelay", this.AdditionalDelay));
                    // The effective converter from the getter is saved as a number, so a converter
                    // forced by GALRERIO or TLogg is saved instead of the stored one.
                    short converter = (short)this.ConverterType;
                    XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("ConverterType", converter));
                    XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("BaudRate", this.BaudRate));
                    XMLElement.AppendChild(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("RF1", this.RF1));

                    XML_Helper.XML_Helper_Functions.TreeViewSaver._XMLDoc.AppendChild(XMLElement);

                    out_XMLNode = XMLElement;
                }
                catch (Exception ex)
                {
                    StackTrace stackTrace = new StackTrace(true);
                    string functionsinfo = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                    EventLogging.WriteEventLog(functionsinfo + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    out_XMLNode = null;
                }
                // Both paths reach this line, so the result is false even when the node was built.
                // Callers can tell success only by a non-null out_XMLNode.
                return false;
            }
            #endregion
        }
    }
}
