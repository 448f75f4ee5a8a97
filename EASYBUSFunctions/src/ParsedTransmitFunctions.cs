/*
 * Reads and writes single device settings (alarm limits, display range limits, offset, display
 * decimal point position) through one shared pattern. Each wrapper class owns a cl_sub_Commando,
 * which optionally opens a COM port, calls Functions.Transmit and records the outcome in a
 * cl_Result holding a reading and a writing cl_sub_Result. The wrappers pick a transmit code from
 * the firmware type taken from the ID number. For type 0x07900000 they exchange 16-bit integers
 * and scale them by a decimal point position read through a companion DisplayDecimalPointPosition;
 * other types exchange float values directly. Any negative error code stored in a cl_sub_Result
 * can raise an error message box.
 */
using System;
using System.Linq;
using EASYBUSCommands;
using NeedfulThings;

namespace EASYBUSFunctions
{
    /// <summary>
    /// Holds no members of its own; it only groups the nested wrapper, command and result types.
    /// </summary>
    public static class ParsedTransmitFunctions
    {
        /// <summary>
        /// Reads the decimal point position as a short; the alarm and display range wrappers use it
        /// to scale raw integers for firmware type 0x07900000.
        /// </summary>
        [Serializable]
        public sealed class DisplayDecimalPointPosition
        {
            /// <summary>
            /// Last position read or written. It is handed out only through Value, which gates it
            /// on the state of the last read.
            /// </summary>
            short priv_Value;

            /// <summary>
            /// Every call goes through this command object; its Result holds the reading and
            /// writing outcome that ResultOfReading and ResultOfWriting expose.
            /// </summary>
            cl_sub_Commando Commando;
            /// <summary>
            /// Gives the cached position only if the last read ran and ended with ErrorCode &gt;=
            /// 0, otherwise -22222, the same value a fresh cl_sub_Result carries in IntegerValue. A
            /// successful Set alone leaves the reading result untouched, so it does not switch this
            /// gate.
            /// </summary>
            public short Value { get { if (ResultOfReading.WasExecuted == true && ResultOfReading.ErrorCode >= 0) return priv_Value; else return -22222; } }

            //*Constructor
            public DisplayDecimalPointPosition(int param_i32_IDNumber, short param_i16_Address, short param_i16_VersionNumber)
            {
                // Built without COM port settings, so this command never opens or closes a port
                // itself.
                Commando = new cl_sub_Commando(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber, "MinAlarmGrenze");
            }
            //*Functions
            private short GetStandardFunction(out short out_i16_DecimalPointPosition)
            {
                // Preset to 0 so a failed transmit still leaves the out value defined.
                out_i16_DecimalPointPosition = 0;
                // Standard read: both the float and the integer slot are sent as 0 and the answer
                // comes back in ResultOfReading.
                short Error = Commando.Get(EBTransmitFunktion.transmitKommandaVarible, 0, 0);
                if (Error >= 0)
                {
                    // Narrows the returned IntegerValue to short; only done when the transmit
                    // reported no error.
                    out_i16_DecimalPointPosition = (short)Commando.Result.ResultOfReading.IntegerValue;
                }
                return Error;
            }
            /// <summary>
            /// Indirect read for devices that need a device-specific function code instead of the
            /// standard command.
            /// </summary>
            private short GetGerätespezifischeFunktion(out short out_i16_DecimalPointPosition, int GerätespezifischerFunktionsCode)
            {
                out_i16_DecimalPointPosition = 0;
                // The function code travels in the float slot of the transmit call, not in the
                // integer slot.
                short Error = Commando.Get(EBTransmitFunktion.transmitKommandiIndirekt, GerätespezifischerFunktionsCode, 0);
                if (Error >= 0)
                {
                    out_i16_DecimalPointPosition = (short)Commando.Result.ResultOfReading.IntegerValue;
                }
                return Error;
            }
            /// <summary>
            /// Short overloads pass the current ShowErrorMessageBox setting back in, so the setting
            /// is left as it is.
            /// </summary>
            public short Get(out short out_i16_DecimalPointPosition, out cl_sub_Result out_Ergebnis) { return Get(out out_i16_DecimalPointPosition, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            public short Set(ref short ref_i16_DecimalPointPosition, out cl_sub_Result out_Ergebnis) { return Set(ref ref_i16_DecimalPointPosition, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            /// <summary>
            /// Chooses the read path from firmware type and version and caches the result in
            /// priv_Value on success.
            /// </summary>
            public short Get(out short out_i16_DecimalPointPosition, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                // Assignment persists on the command object and applies to all later calls made
                // without an explicit flag.
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;
                out_i16_DecimalPointPosition = 0;

                // Returned unchanged when no branch below assigns Error, for example type
                // 0x07800000 with version 15, which matches none of 13, 14, 16, below 13 or above
                // 16.
                short Error = -38;

                // FirmwareType is the ID number masked with 0x0FF00000, so only those bits decide
                // the branch.
                switch (Commando.FirmwareType)
                {
                    case 0x07800000:
                        // Versions 13, 14 and 16 and all versions below 13 use the device-specific
                        // read with code 5; only versions above 16 use the standard read.
                        switch (Commando.FirmwareVersion)
                        {
                            case 13:// PM industrial
                                Error = GetGerätespezifischeFunktion(out out_i16_DecimalPointPosition, 5);
                                break;
                            case 14:// PM industrial MNi
                                Error = GetGerätespezifischeFunktion(out out_i16_DecimalPointPosition, 5);
                                break;
                            case 16:// PM7
                                Error = GetGerätespezifischeFunktion(out out_i16_DecimalPointPosition, 5);
                                break;
                            default:
                                if (Commando.FirmwareVersion < 13)// PM System
                                {
                                    Error = GetGerätespezifischeFunktion(out out_i16_DecimalPointPosition, 5);
                                }
                                else if (Commando.FirmwareVersion > 16)
                                {
                                    Error = GetStandardFunction(out out_i16_DecimalPointPosition);
                                }
                                break;
                        }
                        break;
                    // Every firmware type other than 0x07800000 uses the standard read regardless
                    // of version.
                    default:
                        Error = GetStandardFunction(out out_i16_DecimalPointPosition);
                        break;
                }
                // Hands the caller the same reading result object held by the command, not a copy,
                // so later calls change what it shows.
                out_Ergebnis = Commando.Result.ResultOfReading;
                // On failure the previous cached position stays in priv_Value.
                if (Error >= 0)
                {
                    priv_Value = out_i16_DecimalPointPosition;
                }
                return Error;
            }
            /// <summary>
            /// Writes a position through the indirect command for every firmware type and returns
            /// the device's echoed value through the ref parameter.
            /// </summary>
            public short Set(ref short ref_i16_DecimalPointPosition, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;
                // Widened to int because Commando.Set takes the integer slot by ref.
                int ValueToUse = ref_i16_DecimalPointPosition;
                // Code 5, the same code the read path uses, plus 0x100: 5 + 256 = 261 goes in the
                // float slot.
                double AdressToUSe = 5 + 0x100;

                // Commando.Set copies values back into AdressToUSe and ValueToUse on success or
                // error -44; the method reads the echo from ResultOfWriting instead.
                short Error = Commando.Set(EBTransmitFunktion.transmitKommandiIndirekt, ref AdressToUSe, ref ValueToUse);
                if (Error >= 0)
                {
                    // Replaces the caller's value with the written integer as reported back,
                    // narrowed to short.
                    ref_i16_DecimalPointPosition = (short)Commando.Result.ResultOfWriting.IntegerValue;
                }
                // Runs even after a failed write, in which case priv_Value takes the caller's
                // unchanged input.
                priv_Value = ref_i16_DecimalPointPosition;

                out_Ergebnis = Commando.Result.ResultOfWriting;
                return Error;
            }

            /// <summary>
            /// Read-through to the command's reading result; it changes after each Get on this
            /// instance.
            /// </summary>
            public cl_sub_Result ResultOfReading { get { return Commando.Result.ResultOfReading; } }
            public cl_sub_Result ResultOfWriting { get { return Commando.Result.ResultOfWriting; } }
        }
        /// <summary>
        /// Reads and writes the offset; for firmware type 0x07900000 it uses a fixed scale of one
        /// decimal place instead of a decimal point read.
        /// </summary>
        [Serializable]
        public sealed class Offset
        {
            double priv_Value;

            cl_sub_Commando Commando;

            /// <summary>
            /// Same gate as the other wrappers: the cached value only after a successful read,
            /// otherwise -999999.999999, which matches the FloatValue default of a fresh
            /// cl_sub_Result.
            /// </summary>
            public double Value { get { if (ResultOfReading.WasExecuted == true && ResultOfReading.ErrorCode >= 0)return priv_Value; else return -999999.999999; } }

            //*Constructor
            public Offset(int param_i32_IDNumber, short param_i16_Address, short param_i16_VersionNumber)
            {
                Commando = new cl_sub_Commando(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber, "MinAlarmGrenze");
            }
            // *Functions
            public short Get(out double out_dbl_Offset, out cl_sub_Result out_Ergebnis) { return Get(out out_dbl_Offset, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            public short Set(ref double ref_dbl_Offset, out cl_sub_Result out_Ergebnis) { return Set(ref ref_dbl_Offset, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            /// <summary>
            /// Picks integer or float transfer by firmware type and always stores the outcome in
            /// priv_Value, which is 0 after a failed read.
            /// </summary>
            public short Get(out double out_dbl_Offset, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;
                out_dbl_Offset = 0;

                short Error = -38;

                switch (Commando.FirmwareType)
                {
                    case 0x07900000:
                        // 0 * 10 adds nothing, so Parameter equals the enum value for the offset
                        // parameter.
                        int Parameter = 0 * 10 + (int)EBParameterModul.ParameterModulOffset;
                        // The parameter number goes in the float slot of an indirect read.
                        Error = Commando.Get(EBTransmitFunktion.transmitKommandiIndirekt, Parameter, 0);
                        if (Error >= 0)
                        {
                            // Converts the raw 16-bit answer and divides by 10^1; a raw 25 becomes
                            // 2.5.
                            out_dbl_Offset = NeedfulThings.Conversions.ConvertFromUInt16((UInt16)Commando.Result.ResultOfReading.IntegerValue) / Math.Pow(10, 1);
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                    default:
                        // Float-capable types read the offset with a dedicated transmit code and
                        // take FloatValue unchanged.
                        Error = Commando.Get(EBTransmitFunktion.EBReadOffset, 0, 0);
                        if (Error >= 0)
                        {
                            out_dbl_Offset = Commando.Result.ResultOfReading.FloatValue;
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                }
                // Stored without checking Error, so a failed read caches the 0 preset above.
                priv_Value = out_dbl_Offset;
                return Error;
            }
            /// <summary>
            /// Writes the offset: scaled integer via the indirect command for type 0x07900000, a
            /// direct float command otherwise.
            /// </summary>
            public short Set(ref double ref_dbl_Offset, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;

                short Error = -38;

                switch (Commando.FirmwareType)
                {
                    case 0x07900000:
                        // Multiplies by 10 until the culture-formatted string has no '.' or ','
                        // left, so both separators are checked; 12.5 prints as "12.5", becomes 125
                        // and the loop stops.
                        while (ref_dbl_Offset.ToString().Contains(".") == true || ref_dbl_Offset.ToString().Contains(",") == true)
                        {
                            ref_dbl_Offset = ref_dbl_Offset * 10;
                        }
                        int Parameter = 0 * 10 + (int)EBParameterModul.ParameterModulOffset;
                        // Truncates the scaled double to Int16 and passes it through
                        // ConvertFromInt16 into the integer slot.
                        int val = NeedfulThings.Conversions.ConvertFromInt16((Int16)ref_dbl_Offset);
                        // Write addressing adds 0x100 to the parameter number; the read path sends
                        // the number without it.
                        double ToUse = Parameter + 0x100;

                        Error = Commando.Set(EBTransmitFunktion.transmitKommandiIndirekt, ref ToUse, ref val);
                        if (Error >= 0)
                        {
                            ref_dbl_Offset = NeedfulThings.Conversions.ConvertFromUInt16((UInt16)Commando.Result.ResultOfReading.IntegerValue) / Math.Pow(10, 1);
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                    default:
                        // The default path sends the offset itself in the float slot and 0 in the
                        // integer slot.
                        double Adress = ref_dbl_Offset;
                        int Value = 0;
                        Error = Commando.Set(EBTransmitFunktion.transmitKommandaSetOffset, ref Adress, ref Value);
                        if (Error >= 0)
                        {
                            ref_dbl_Offset = Commando.Result.ResultOfReading.FloatValue;
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                }
                // Caches only on success; a failed write keeps the previous priv_Value.
                if (Error >= 0)
                {
                    priv_Value = ref_dbl_Offset;
                }
                return Error;
            }

            public cl_sub_Result ResultOfReading { get { return Commando.Result.ResultOfReading; } }
            public cl_sub_Result ResultOfWriting { get { return Commando.Result.ResultOfWriting; } }
        }
        /// <summary>
        /// Reads and writes the lower alarm limit per channel; it is the only wrapper here with a
        /// constructor that routes transfers through a COM port.
        /// </summary>
        [Serializable]
        public sealed class MinAlarmGrenze
        {
            double priv_Value;
            /// <summary>
            /// Separate reader for the decimal point; it has its own command object built without
            /// COM settings, so its reads never open a port.
            /// </summary>
            DisplayDecimalPointPosition DecimalPointPosition;
            cl_sub_Commando Commando;

            /// <summary>
            /// Unlike the other wrappers, a Value read before any Get triggers a live read when a
            /// COM port is configured.
            /// </summary>
            public double Value
            {
                get
                {
                    // After an executed read, a non-negative ErrorCode gives the cache; a negative
                    // one falls through to the sentinel below without a new read.
                    if (ResultOfReading.WasExecuted == true)
                    {
                        if (ResultOfReading.ErrorCode >= 0)
                            return priv_Value;
                    }
                    else if (Commando.IsComPortUsed == true)
                    {
                        cl_sub_Result Result;
                        // Channel -1 matches neither case in Get, so the read uses the channel 1
                        // parameter; priv_Value is the out target, so a failed read leaves it at 0
                        // and that 0 is returned.
                        Get(out priv_Value, -1, out Result);
                        return priv_Value;
                    }
                    return -999999.999999;
                }
            }

            //Constructor
            public MinAlarmGrenze(int param_i32_IDNumber, short param_i16_Address, short param_i16_VersionNumber)
            {
                DecimalPointPosition = new DisplayDecimalPointPosition(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber);
                Commando = new cl_sub_Commando(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber, "MinAlarmGrenze");
            }
            /// <summary>
            /// Same as the short constructor but hands port number, baud rate and level converter
            /// type to the command, which then opens and closes the port around every transfer.
            /// </summary>
            public MinAlarmGrenze(int param_i32_IDNumber, short param_i16_Address, short param_i16_VersionNumber, short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_Pegelwandler)
            {
                DecimalPointPosition = new DisplayDecimalPointPosition(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber);
                Commando = new cl_sub_Commando(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber, "MinAlarmGrenze", param_i16_ComPortNumber, param_i16_BaudRate, param_i16_Pegelwandler);
            }
            //Functions
            public short Get(out double out_dbl_MinAlarmGrenze, short param_i16_ChannelNumber, out cl_sub_Result out_Ergebnis) { return Get(out out_dbl_MinAlarmGrenze, param_i16_ChannelNumber, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            public short Set(ref double ref_dbl_MinAlarmGrenze, short param_i16_ChannelNumber, out cl_sub_Result out_Ergebnis) { return Set(ref ref_dbl_MinAlarmGrenze, param_i16_ChannelNumber, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            /// <summary>
            /// Reads one channel's lower alarm limit; channel only matters for firmware type
            /// 0x07900000.
            /// </summary>
            public short Get(out double out_dbl_MinAlarmGrenze, short param_i16_ChannelNumber, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;
                out_dbl_MinAlarmGrenze = 0;
                // Placeholder only; both branches replace it with the command's reading result.
                out_Ergebnis = new cl_sub_Result();

                short Error = -38;

                switch (Commando.FirmwareType)
                {
                    case 0x07900000:
                        // Preset to channel 1 so any channel number other than 1 or 2 reads
                        // channel 1.
                        int Parameter = (int)EBParameterModul.ParameterModulMinAlarmWert1;
                        switch (param_i16_ChannelNumber)
                        {
                            case 1: Parameter = (int)EBParameterModul.ParameterModulMinAlarmWert1;
                                break;
                            case 2: Parameter = (int)EBParameterModul.ParameterModulMinAlarmWert2;
                                break;
                        }

                        // Indirect read with the parameter number in the float slot, as in the
                        // offset read.
                        Error = Commando.Get(EBTransmitFunktion.transmitKommandiIndirekt, Parameter, 0);
                        if (Error >= 0)
                        {
                            // Raw 16-bit answer converted to int before scaling.
                            int wert = NeedfulThings.Conversions.ConvertFromUInt16((UInt16)Commando.Result.ResultOfReading.IntegerValue);
                            short DecPointPos = 0;
                            cl_sub_Result Ergebnis = new cl_sub_Result();
                            // Second transfer on the separate decimal point reader; its error code
                            // is not used, and on failure DecPointPos is 0 so the raw value goes
                            // through unscaled.
                            short Fehler = DecimalPointPosition.Get(out DecPointPos, out Ergebnis);
                            // Divides by 10^DecPointPos: raw 1234 with position 2 gives 12.34.
                            out_dbl_MinAlarmGrenze = wert / Math.Pow(10, DecPointPos);
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                    default:
                        // Other types read the limit as a float with a dedicated code and ignore
                        // the channel.
                        Error = Commando.Get(EBTransmitFunktion.transmitKommandaMinAlarm, 0, 0);
                        if (Error >= 0)
                        {
                            out_dbl_MinAlarmGrenze = Commando.Result.ResultOfReading.FloatValue;
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                }

                // Cached whatever the outcome; a failed read stores the 0 preset.
                priv_Value = out_dbl_MinAlarmGrenze;
                return Error;
            }
            /// <summary>
            /// Writes one channel's lower alarm limit; the caller's double is scaled, sent, and
            /// replaced by the value reported back.
            /// </summary>
            public short Set(ref double ref_dbl_MinAlarmGrenze, short param_i16_ChannelNumber, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;

                short Error = -38;

                switch (Commando.FirmwareType)
                {
                    case 0x07900000:
                        // Strips decimal places by repeated ×10 until the formatted number shows
                        // no separator; 3.75 becomes 375.
                        while (ref_dbl_MinAlarmGrenze.ToString().Contains(".") == true || ref_dbl_MinAlarmGrenze.ToString().Contains(",") == true)
                        {
                            ref_dbl_MinAlarmGrenze = ref_dbl_MinAlarmGrenze * 10;
                        }

                        // As in Get, channels other than 1 and 2 fall back to channel 1.
                        int Parameter = (int)EBParameterModul.ParameterModulMinAlarmWert1;
                        switch (param_i16_ChannelNumber)
                        {
                            case 1: Parameter = (int)EBParameterModul.ParameterModulMinAlarmWert1;
                                break;
                            case 2: Parameter = (int)EBParameterModul.ParameterModulMinAlarmWert2;
                                break;
                        }

                        // Truncating cast to Int16 before conversion into the integer slot.
                        int val = NeedfulThings.Conversions.ConvertFromInt16((Int16)ref_dbl_MinAlarmGrenze);
                        // Parameter number plus 0x100, the write addressing also used by the
                        // offset and decimal point writes.
                        double ToUse = Parameter + 0x100;

                        // Sends the indirect write; ToUse and val receive the echoed values when
                        // Commando.Set copies them back.
                        Error = Commando.Set(EBTransmitFunktion.transmitKommandiIndirekt, ref ToUse, ref val);
                        if (Error >= 0)
                        {
                            val = NeedfulThings.Conversions.ConvertFromUInt16((UInt16)Commando.Result.ResultOfReading.IntegerValue);
                            short DecPointPos = 0;
                            cl_sub_Result Ergebnis = new cl_sub_Result();
                            // Reads the decimal point again after the write to scale the returned
                            // integer for the caller.
                            short Fehler = DecimalPointPosition.Get(out DecPointPos, out Ergebnis);
                            ref_dbl_MinAlarmGrenze = val / Math.Pow(10, DecPointPos);
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                    default:
                        // Float-capable types send the limit itself in the float slot with 0 as
                        // integer.
                        double Adress = ref_dbl_MinAlarmGrenze;
                        int i32 = 0;
                        Error = Commando.Set(EBTransmitFunktion.transmitKommandaSetMinAlarm, ref Adress, ref i32);
                        if (Error >= 0)
                        {
                            ref_dbl_MinAlarmGrenze = Commando.Result.ResultOfReading.FloatValue;
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                }
                // Only a successful write updates the cache.
                if (Error >= 0)
                {
                    priv_Value = ref_dbl_MinAlarmGrenze;
                }
                return Error;
            }
            
            public cl_sub_Result ResultOfReading { get { return Commando.Result.ResultOfReading; } }
            public cl_sub_Result ResultOfWriting { get { return Commando.Result.ResultOfWriting; } }
        }
        /// <summary>
        /// Same pattern as MinAlarmGrenze for the upper alarm limit, but with no COM port
        /// constructor and no live read in Value.
        /// </summary>
        [Serializable]
        public sealed class MaxAlarmGrenze
        {
            double priv_Value;
            DisplayDecimalPointPosition DecimalPointPosition;
            cl_sub_Commando Commando;

            /// <summary>
            /// Returns the cache only after an executed, error-free read, otherwise -999999.999999.
            /// </summary>
            public double Value { get { if (ResultOfReading.WasExecuted == true && ResultOfReading.ErrorCode >= 0)return priv_Value; else return -999999.999999; } }

            //Constructor
            public MaxAlarmGrenze(int param_i32_IDNumber, short param_i16_Address, short param_i16_VersionNumber)
            {
                DecimalPointPosition = new DisplayDecimalPointPosition(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber);
                Commando = new cl_sub_Commando(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber, "MaxAlarmGrenze");
            }

            //Functions
            public short Get(out double out_dbl_MaxAlarmGrenze, short param_i16_ChannelNumber, out cl_sub_Result out_Ergebnis) { return Get(out out_dbl_MaxAlarmGrenze, param_i16_ChannelNumber, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            public short Set(ref double ref_dbl_MaxAlarmGrenze, short param_i16_ChannelNumber, out cl_sub_Result out_Ergebnis) { return Set(ref ref_dbl_MaxAlarmGrenze, param_i16_ChannelNumber, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            /// <summary>
            /// Reads one channel's upper alarm limit.
            /// </summary>
            public short Get(out double out_dbl_MaxAlarmGrenze, short param_i16_ChannelNumber, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;
                out_dbl_MaxAlarmGrenze = 0;

                short Error = -38;

                switch (Commando.FirmwareType)
                {
                    case 0x07900000:
                        int Parameter = (int)EBParameterModul.ParameterModulMaxAlarmWert1;
                        // Channel numbers other than 1 and 2 keep the channel 1 parameter set just
                        // above.
                        switch (param_i16_ChannelNumber)
                        {
                            case 1: Parameter = (int)EBParameterModul.ParameterModulMaxAlarmWert1;
                                break;
                            case 2: Parameter = (int)EBParameterModul.ParameterModulMaxAlarmWert2;
                                break;
                        }

                        Error = Commando.Get(EBTransmitFunktion.transmitKommandiIndirekt, Parameter, 0);
                        if (Error >= 0)
                        {
                            int wert = NeedfulThings.Conversions.ConvertFromUInt16((UInt16)Commando.Result.ResultOfReading.IntegerValue);
                            short DecPointPos = 0;
                            cl_sub_Result Ergebnis = new cl_sub_Result();
                            // Decimal point read on the separate reader; a failure leaves
                            // DecPointPos at 0 and skips scaling.
                            short Fehler = DecimalPointPosition.Get(out DecPointPos, out Ergebnis);
                            // Raw 500 with position 1 gives 50.0.
                            out_dbl_MaxAlarmGrenze = wert / Math.Pow(10, DecPointPos);
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                    default:
                        Error = Commando.Get(EBTransmitFunktion.transmitKommandaMaxAlarm, 0, 0);
                        if (Error >= 0)
                        {
                            out_dbl_MaxAlarmGrenze = Commando.Result.ResultOfReading.FloatValue;
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                }

                // Caches even a failed read's 0.
                priv_Value = out_dbl_MaxAlarmGrenze;
                return Error;
            }
            /// <summary>
            /// Writes one channel's upper alarm limit using the same scaling loop and 0x100 write
            /// addressing as the lower limit.
            /// </summary>
            public short Set(ref double ref_dbl_MaxAlarmGrenze, short param_i16_ChannelNumber, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;

                short Error = -38;

                switch (Commando.FirmwareType)
                {
                    case 0x07900000:
                        // Multiplies until the string form has no decimal separator in either
                        // culture style.
                        while (ref_dbl_MaxAlarmGrenze.ToString().Contains(".") == true || ref_dbl_MaxAlarmGrenze.ToString().Contains(",") == true)
                        {
                            ref_dbl_MaxAlarmGrenze = ref_dbl_MaxAlarmGrenze * 10;
                        }

                        int Parameter = (int)EBParameterModul.ParameterModulMaxAlarmWert1;
                        switch (param_i16_ChannelNumber)
                        {
                            case 1: Parameter = (int)EBParameterModul.ParameterModulMaxAlarmWert1;
                                break;
                            case 2: Parameter = (int)EBParameterModul.ParameterModulMaxAlarmWert2;
                                break;
                        }

                        int val = NeedfulThings.Conversions.ConvertFromInt16((Int16)ref_dbl_MaxAlarmGrenze);
                        double ToUse = Parameter + 0x100;

                        // Indirect write; on success the value is read back and scaled for the
                        // caller.
                        Error = Commando.Set(EBTransmitFunktion.transmitKommandiIndirekt, ref ToUse, ref val);
                        if (Error >= 0)
                        {
                            val = NeedfulThings.Conversions.ConvertFromUInt16((UInt16)Commando.Result.ResultOfReading.IntegerValue);
                            short DecPointPos = 0;
                            cl_sub_Result Ergebnis = new cl_sub_Result();
                            short Fehler = DecimalPointPosition.Get(out DecPointPos, out Ergebnis);
                            ref_dbl_MaxAlarmGrenze = val / Math.Pow(10, DecPointPos);
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                    default:
                        double Adress = ref_dbl_MaxAlarmGrenze;
                        int i32 = 0;
                        // Direct float write for types other than 0x07900000.
                        Error = Commando.Set(EBTransmitFunktion.transmitKommandaSetMaxAlarm, ref Adress, ref i32);
                        if (Error >= 0)
                        {
                            ref_dbl_MaxAlarmGrenze = Commando.Result.ResultOfReading.FloatValue;
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                }
                // Cache update only after a successful write.
                if (Error >= 0)
                {
                    priv_Value = ref_dbl_MaxAlarmGrenze;
                }
                return Error;
            }

            public cl_sub_Result ResultOfReading { get { return Commando.Result.ResultOfReading; } }
            public cl_sub_Result ResultOfWriting { get { return Commando.Result.ResultOfWriting; } }
        }
        /// <summary>
        /// Reads and writes the lower display range limit; there is no channel, so one parameter
        /// number serves both directions.
        /// </summary>
        [Serializable]
        public sealed class MinAnzeigeBereichsGrenze
        {
            double priv_Value;
            DisplayDecimalPointPosition DecimalPointPosition;
            cl_sub_Commando Commando;
            /// <summary>
            /// Same gate as the alarm wrappers but without any live read: sentinel unless the last
            /// read ran and succeeded.
            /// </summary>
            public double Value
            {
                get
                {
                    if (ResultOfReading.WasExecuted == true)
                    {
                        if (ResultOfReading.ErrorCode >= 0)return priv_Value;
                    }
                    return -999999.999999;
                }
            }
            //*Constructor
            public MinAnzeigeBereichsGrenze(int param_i32_IDNumber, short param_i16_Address, short param_i16_VersionNumber)
            {
                DecimalPointPosition = new DisplayDecimalPointPosition(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber);
                Commando = new cl_sub_Commando(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber, "MinAlarmGrenze");
            }
            //*Functions
            public short Get(out double out_dbl_MinAnzeigeBereichsGrenze, out cl_sub_Result out_Ergebnis) { return Get(out out_dbl_MinAnzeigeBereichsGrenze, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            public short Set(ref double ref_dbl_MinAnzeigeBereichsGrenze, out cl_sub_Result out_Ergebnis) { return Set(ref ref_dbl_MinAnzeigeBereichsGrenze, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            /// <summary>
            /// Picks integer-with-decimal-point or float transfer by firmware type, then caches the
            /// outcome.
            /// </summary>
            public short Get(out double out_dbl_MinAnzeigeBereichsGrenze, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;
                out_dbl_MinAnzeigeBereichsGrenze = 0;
                out_Ergebnis = new cl_sub_Result();

                short Error = -38;

                switch (Commando.FirmwareType)
                {
                    case 0x07900000:
                        // Single parameter number; no channel switch here.
                        int Parameter = (int)EBParameterModul.ParameterModulMinAnzeigeWert;
                        Error = Commando.Get(EBTransmitFunktion.transmitKommandiIndirekt, Parameter, 0);
                        if (Error >= 0)
                        {
                            int wert = NeedfulThings.Conversions.ConvertFromUInt16((UInt16)Commando.Result.ResultOfReading.IntegerValue);
                            short DecPointPos = 0;
                            cl_sub_Result Ergebnis = new cl_sub_Result();
                            // Decimal point read on the separate reader, result code ignored.
                            short Fehler = DecimalPointPosition.Get(out DecPointPos, out Ergebnis);
                            // Raw 2000 with position 3 gives 2.0.
                            out_dbl_MinAnzeigeBereichsGrenze = wert / Math.Pow(10, DecPointPos);
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                    default:
                        Error = Commando.Get(EBTransmitFunktion.transmitKommandaMinAnzgrenze, 0, 0);
                        if (Error >= 0)
                        {
                            out_dbl_MinAnzeigeBereichsGrenze = Commando.Result.ResultOfReading.FloatValue;
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                }

                // Stored whether or not the read succeeded.
                priv_Value = out_dbl_MinAnzeigeBereichsGrenze;
                return Error;
            }
            /// <summary>
            /// Writes the lower display range limit.
            /// </summary>
            public short Set(ref double ref_dbl_MinAnzeigeBereichsGrenze, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;

                short Error = -38;

                switch (Commando.FirmwareType)
                {
                    case 0x07900000:
                        // Removes the fractional part by ×10 steps, e.g. -1.5 becomes -15.
                        while (ref_dbl_MinAnzeigeBereichsGrenze.ToString().Contains(".") == true || ref_dbl_MinAnzeigeBereichsGrenze.ToString().Contains(",") == true)
                        {
                            ref_dbl_MinAnzeigeBereichsGrenze = ref_dbl_MinAnzeigeBereichsGrenze * 10;
                        }

                        int Parameter = (int)EBParameterModul.ParameterModulMinAnzeigeWert;

                        // Narrowed to Int16 and converted for the integer slot.
                        int val = NeedfulThings.Conversions.ConvertFromInt16((Int16)ref_dbl_MinAnzeigeBereichsGrenze);
                        // Write address is the parameter number plus 0x100.
                        double ToUse = Parameter + 0x100;

                        Error = Commando.Set(EBTransmitFunktion.transmitKommandiIndirekt, ref ToUse, ref val);
                        if (Error >= 0)
                        {
                            val = NeedfulThings.Conversions.ConvertFromUInt16((UInt16)Commando.Result.ResultOfReading.IntegerValue);
                            short DecPointPos = 0;
                            cl_sub_Result Ergebnis = new cl_sub_Result();
                            short Fehler = DecimalPointPosition.Get(out DecPointPos, out Ergebnis);
                            ref_dbl_MinAnzeigeBereichsGrenze = val / Math.Pow(10, DecPointPos);
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                    default:
                        double Adress = ref_dbl_MinAnzeigeBereichsGrenze;
                        int i32 = 0;

                        // Direct float write for types other than 0x07900000, sending the limit in
                        // the float slot.
                        Error = Commando.Set(EBTransmitFunktion.transmitKommandaSetMinAnzgrenze, ref Adress, ref i32);
                        if (Error >= 0)
                        {
                            ref_dbl_MinAnzeigeBereichsGrenze = Commando.Result.ResultOfReading.FloatValue;
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                }

                // Failed writes leave the cache alone.
                if (Error >= 0)
                {
                    priv_Value = ref_dbl_MinAnzeigeBereichsGrenze;
                }
                return Error;
            }

            public cl_sub_Result ResultOfReading { get { return Commando.Result.ResultOfReading; } }
            public cl_sub_Result ResultOfWriting { get { return Commando.Result.ResultOfWriting; } }
        }
        /// <summary>
        /// Mirror of MinAnzeigeBereichsGrenze for the upper display range limit.
        /// </summary>
        [Serializable]
        public sealed class MaxAnzeigeBereichsGrenze
        {
            double priv_Value;
            DisplayDecimalPointPosition DecimalPointPosition;
            cl_sub_Commando Commando;

            /// <summary>
            /// Sentinel -999999.999999 unless the last read ran without error.
            /// </summary>
            public double Value { get { if (ResultOfReading.WasExecuted == true && ResultOfReading.ErrorCode >= 0)return priv_Value; else return -999999.999999; } }

            //*Constructor
            public MaxAnzeigeBereichsGrenze(int param_i32_IDNumber, short param_i16_Address, short param_i16_VersionNumber)
            {
                DecimalPointPosition = new DisplayDecimalPointPosition(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber);
                Commando = new cl_sub_Commando(param_i32_IDNumber, param_i16_Address, param_i16_VersionNumber, "MinAlarmGrenze");
            }
            //*Functions
            public short Get(out double out_dbl_MaxAnzeigeBereichsGrenze, out cl_sub_Result out_Ergebnis) { return Get(out out_dbl_MaxAnzeigeBereichsGrenze, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            public short Set(ref double ref_dbl_MaxAnzeigeBereichsGrenze, out cl_sub_Result out_Ergebnis) { return Set(ref ref_dbl_MaxAnzeigeBereichsGrenze, out out_Ergebnis, Commando.ShowErrorMessageBox); }
            /// <summary>
            /// Reads the upper display range limit and caches the outcome.
            /// </summary>
            public short Get(out double out_dbl_MaxAnzeigeBereichsGrenze, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;
                out_dbl_MaxAnzeigeBereichsGrenze = 0;
                out_Ergebnis = new cl_sub_Result();

                short Error = -38;

                switch (Commando.FirmwareType)
                {
                    case 0x07900000:
                        // Single parameter number for the upper display limit.
                        int Parameter = (int)EBParameterModul.ParameterModulMaxAnzeigeWert;
                        Error = Commando.Get(EBTransmitFunktion.transmitKommandiIndirekt, Parameter, 0);
                        if (Error >= 0)
                        {
                            int wert = NeedfulThings.Conversions.ConvertFromUInt16((UInt16)Commando.Result.ResultOfReading.IntegerValue);
                            short DecPointPos = 0;
                            cl_sub_Result Ergebnis = new cl_sub_Result();
                            short Fehler = DecimalPointPosition.Get(out DecPointPos, out Ergebnis);
                            // Raw 9999 with position 2 gives 99.99.
                            out_dbl_MaxAnzeigeBereichsGrenze = wert / Math.Pow(10, DecPointPos);
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                    default:
                        Error = Commando.Get(EBTransmitFunktion.transmitKommandaMaxAnzgrenze, 0, 0);
                        if (Error >= 0)
                        {
                            out_dbl_MaxAnzeigeBereichsGrenze = Commando.Result.ResultOfReading.FloatValue;
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                }
                priv_Value = out_dbl_MaxAnzeigeBereichsGrenze;
                return Error;
            }
            /// <summary>
            /// Writes the upper display range limit.
            /// </summary>
            public short Set(ref double ref_dbl_MaxAnzeigeBereichsGrenze, out cl_sub_Result out_Ergebnis, bool param_b_ShowErrorMessageBox)
            {
                Commando.ShowErrorMessageBox = param_b_ShowErrorMessageBox;

                short Error = -38;

                switch (Commando.FirmwareType)
                {
                    case 0x07900000:
                        // Scales by 10 until no decimal separator remains in the string form.
                        while (ref_dbl_MaxAnzeigeBereichsGrenze.ToString().Contains(".") == true || ref_dbl_MaxAnzeigeBereichsGrenze.ToString().Contains(",") == true)
                        {
                            ref_dbl_MaxAnzeigeBereichsGrenze = ref_dbl_MaxAnzeigeBereichsGrenze * 10;
                        }

                        int Parameter = (int)EBParameterModul.ParameterModulMaxAnzeigeWert;

                        // Truncating cast to Int16 before conversion.
                        int val = NeedfulThings.Conversions.ConvertFromInt16((Int16)ref_dbl_MaxAnzeigeBereichsGrenze);
                        double ToUse = Parameter + 0x100;

                        // Indirect write at parameter plus 0x100.
                        Error = Commando.Set(EBTransmitFunktion.transmitKommandiIndirekt, ref ToUse, ref val);
                        if (Error >= 0)
                        {
                            val = NeedfulThings.Conversions.ConvertFromUInt16((UInt16)Commando.Result.ResultOfReading.IntegerValue);
                            short DecPointPos = 0;
                            cl_sub_Result Ergebnis = new cl_sub_Result();
                            short Fehler = DecimalPointPosition.Get(out DecPointPos, out Ergebnis);
                            ref_dbl_MaxAnzeigeBereichsGrenze = val / Math.Pow(10, DecPointPos);
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                    default:
                        double Adress = ref_dbl_MaxAnzeigeBereichsGrenze;
                        int v32 = 0;

                        // Direct float write with 0 in the integer slot.
                        Error = Commando.Set(EBTransmitFunktion.transmitKommandaSetMaxAnzgrenze, ref Adress, ref v32);
                        if (Error >= 0)
                        {
                            ref_dbl_MaxAnzeigeBereichsGrenze = Commando.Result.ResultOfReading.FloatValue;
                        }
                        out_Ergebnis = Commando.Result.ResultOfReading;
                        break;
                }
                // Cache updated only on success.
                if (Error >= 0)
                {
                    priv_Value = ref_dbl_MaxAnzeigeBereichsGrenze;
                }
                return Error;
            }

            public cl_sub_Result ResultOfReading { get { return Commando.Result.ResultOfReading; } }
            public cl_sub_Result ResultOfWriting { get { return Commando.Result.ResultOfWriting; } }
        }

        /// <summary>
        /// Performs one read or one write transfer per call and records it in its cl_Result; when
        /// built with COM settings it opens the port before and closes it after each transfer.
        /// </summary>
        [Serializable]
        public class cl_sub_Commando : System.Runtime.Serialization.ISerializable
        {
            /// <summary>
            /// Single result pair shared by Get and Set; the wrapper classes expose it directly to
            /// callers.
            /// </summary>
            cl_Result CommandoResult;

            int ID_Number;
            short Address;
            /// <summary>
            /// Derived from the ID number by the IDNumber setter and never set on its own except by
            /// deserialization.
            /// </summary>
            int TypeNumber;
            short VersionNumber;

            /// <summary>
            /// Defaults used when the short constructor runs; field initializers also run in the
            /// serialization constructor, so a deserialized command gets these values and
            /// UseComPort false.
            /// </summary>
            short COMSchnittstelle = 1;
            short PegelWandlerType = 6;
            short BaudRate = 4800;

            /// <summary>
            /// Set only by the COM port constructor; switches on the open/close steps in Get and
            /// Set.
            /// </summary>
            bool UseComPort = false;

            /// <summary>
            /// Both settings live in the result objects, so the command stores neither itself.
            /// </summary>
            public Sprache SystemLanguage { get { return Result.SystemLanguage; } set { Result.SystemLanguage = value; } }
            public bool ShowErrorMessageBox { get { return Result.ShowErrorMessageBox; } set { Result.ShowErrorMessageBox = value; } }
            public bool IsComPortUsed { get { return UseComPort; } }
            public cl_Result Result { get { return CommandoResult; } }
            /// <summary>
            /// Write-only: keeps the full ID and masks it with 0x0FF00000, so ID 0x07912345 yields
            /// FirmwareType 0x07900000.
            /// </summary>
            public int IDNumber { set { TypeNumber = 0x0FF00000 & value; ID_Number = value; } }
            public short FirmwareVersion { get { return VersionNumber; } }
            public int FirmwareType { get { return TypeNumber; } }
            public short ModuleAddress { get { return Address; } }

            //*Constructor

            public cl_sub_Commando(int param_i32_IDNumber, short param_i16_Address, short param_i16_VersionNumber, string param_str_Befehl)
            {
                // IDNumber goes through the setter so TypeNumber is derived at construction.
                VersionNumber = param_i16_VersionNumber;
                IDNumber = param_i32_IDNumber;
                Address = param_i16_Address;
                // The command string only becomes part of the result names "Read …" and "Write …".
                CommandoResult = new cl_Result(param_str_Befehl);
            }
            /// <summary>
            /// Same initialisation as the short constructor, then records the port settings and
            /// enables port use.
            /// </summary>
            public cl_sub_Commando(int param_i32_IDNumber, short param_i16_Address, short param_i16_VersionNumber, string param_str_Befehl, short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_Pegelwandler)
            {
                VersionNumber = param_i16_VersionNumber;
                IDNumber = param_i32_IDNumber;
                Address = param_i16_Address;
                CommandoResult = new cl_Result(param_str_Befehl);

                UseComPort = true;
                PegelWandlerType = param_i16_Pegelwandler;
                COMSchnittstelle = param_i16_ComPortNumber;
                BaudRate = param_i16_BaudRate;
            }
            //Functions
            public short Get(EBTransmitFunktion param_TransmitCode, double param_dbl_FloatValue, int param_i32_IntegerValue)
            {
                // WasExecuted flips to true before the transfer, so it means "attempted", not
                // "succeeded"; ErrorCode tells success.
                CommandoResult.ResultOfReading.WasExecuted = false;
                // Input values are loaded into the result fields, which Transmit then uses by ref
                // as input and output.
                CommandoResult.ResultOfReading.FloatValue = param_dbl_FloatValue;
                CommandoResult.ResultOfReading.IntegerValue = param_i32_IntegerValue;
                CommandoResult.ResultOfReading.WasExecuted = true;
                // Reset to 0 so a previous error does not carry over; 0 does not trigger the
                // message box.
                CommandoResult.ResultOfReading.ErrorCode = 0;

                if (UseComPort == true)
                {
                    // With a port configured, the open result becomes the error code, and a
                    // negative one skips the transfer and the close.
                    CommandoResult.ResultOfReading.ErrorCode = Functions.OpenCom(COMSchnittstelle, BaudRate, PegelWandlerType);
                }
                if (CommandoResult.ResultOfReading.ErrorCode < 0)
                {
                }
                else
                {
                    // Transmit reads and overwrites Priority, FloatValue and IntegerValue in
                    // place, so the reading result ends up holding the device's answer.
                    CommandoResult.ResultOfReading.ErrorCode = Functions.Transmit(Address, param_TransmitCode, ref CommandoResult.ResultOfReading.Priority, ref CommandoResult.ResultOfReading.FloatValue, ref CommandoResult.ResultOfReading.IntegerValue);
                    if (CommandoResult.ResultOfReading.ErrorCode < 0)
                    {
                        if (UseComPort == true)
                        {
                            // After a failed transfer the port is closed but the close result is
                            // dropped, keeping the transfer's error code.
                            short CloseErrorcode = Functions.CloseCom(COMSchnittstelle);
                            if (CloseErrorcode < 0)
                            { }
                        }
                    }
                    else
                    {
                        if (UseComPort == true)
                        {
                            // After a successful transfer the close result replaces the error
                            // code, so a failed close makes the whole read report an error.
                            CommandoResult.ResultOfReading.ErrorCode = Functions.CloseCom(COMSchnittstelle);
                            if (CommandoResult.ResultOfReading.ErrorCode < 0)
                            {
                            }
                        }
                    }
                }
                // Caller receives the same code now stored in ResultOfReading.ErrorCode.
                return CommandoResult.ResultOfReading.ErrorCode;
            }
            /// <summary>
            /// Write transfer; unlike Get, it copies the device's returned values back into the
            /// caller's ref arguments.
            /// </summary>
            public short Set(EBTransmitFunktion param_TransmitCode, ref double ref_dbl_FloatValue, ref int ref_i32_IntegerValue)
            {
                // Same attempted flag pattern as Get; ErrorCode is not reset here, but every path
                // below assigns it before returning.
                CommandoResult.ResultOfWriting.WasExecuted = false;
                CommandoResult.ResultOfWriting.FloatValue = ref_dbl_FloatValue;
                CommandoResult.ResultOfWriting.IntegerValue = ref_i32_IntegerValue;
                CommandoResult.ResultOfWriting.WasExecuted = true;

                if (UseComPort == true)
                {
                    // A failed open returns at once: no transfer, no close, ref arguments
                    // unchanged.
                    CommandoResult.ResultOfWriting.ErrorCode = Functions.OpenCom(COMSchnittstelle, BaudRate, PegelWandlerType);
                    if (CommandoResult.ResultOfWriting.ErrorCode < 0)
                        return CommandoResult.ResultOfWriting.ErrorCode;
                }
                // The values sent are the ones just loaded into ResultOfWriting; Transmit updates
                // them in place.
                CommandoResult.ResultOfWriting.ErrorCode = Functions.Transmit(Address, param_TransmitCode, ref CommandoResult.ResultOfWriting.Priority, ref CommandoResult.ResultOfWriting.FloatValue, ref CommandoResult.ResultOfWriting.IntegerValue);
                if (CommandoResult.ResultOfWriting.ErrorCode < 0)
                {
                    // Error -44 is the one negative code for which the returned values are still
                    // copied back.
                    if (CommandoResult.ResultOfWriting.ErrorCode == -44)
                    {
                        ref_dbl_FloatValue = CommandoResult.ResultOfWriting.FloatValue;
                        ref_i32_IntegerValue = CommandoResult.ResultOfWriting.IntegerValue;
                    }
                    else
                    {
                    }
                }
                else
                {
                    // Success path: the caller sees the values as reported by the device.
                    ref_dbl_FloatValue = CommandoResult.ResultOfWriting.FloatValue;
                    ref_i32_IntegerValue = CommandoResult.ResultOfWriting.IntegerValue;
                }
                if (UseComPort == true)
                {
                    // Close result is discarded, so the returned code is always the transfer's or
                    // the open's.
                    Functions.CloseCom(COMSchnittstelle);
                }
                return CommandoResult.ResultOfWriting.ErrorCode;
            }

            //* Serializing Constructor
            private cl_sub_Commando(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                try
                {
                    // Keys must match those written in GetObjectData; COM settings and UseComPort
                    // are not among them.
                    CommandoResult = (cl_Result)info.GetValue("CommandoResult", typeof (cl_Result));
                    ID_Number = info.GetInt32("ID_Number");
                    Address = info.GetInt16("Address");
                    TypeNumber = info.GetInt32("TypeNumber");
                    VersionNumber = info.GetInt16("VersionNumber");
                }
                catch (Exception ex)
                {
                    // Frame 0 of a new trace is this constructor, so the message names it with
                    // file and line when symbols are present.
                    System.Diagnostics.StackTrace Backtrace = new System.Diagnostics.StackTrace(true);
                    string Errorstring = "Function: " + Backtrace.GetFrame(0).GetMethod().ToString() + "in File: " + Backtrace.GetFrame(0).GetFileName() + " in Line: " + Backtrace.GetFrame(0).GetFileLineNumber();
                    ErrorLogging.EventLogging.WriteEventLog(Errorstring + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                    // Logs, then wraps the original exception with the assembly name appended and
                    // throws, so deserialization fails.
                    throw new Exception(Errorstring + " failed...\n" + System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), ex);
                }
            }
            // REQUIRED if ISerializable is implemented
            void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                try
                {
                    // Writes exactly the five fields the serialization constructor reads back.
                    info.AddValue("CommandoResult", CommandoResult);
                    info.AddValue("ID_Number", ID_Number);
                    info.AddValue("Address", Address);
                    info.AddValue("TypeNumber", TypeNumber);
                    info.AddValue("VersionNumber", VersionNumber);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.StackTrace Backtrace = new System.Diagnostics.StackTrace(true);
                    // Same message building as the serialization constructor, here naming
                    // GetObjectData.
                    string Errorstring = "Function: " + Backtrace.GetFrame(0).GetMethod().ToString() + "in File: " + Backtrace.GetFrame(0).GetFileName() + " in Line: " + Backtrace.GetFrame(0).GetFileLineNumber();
                    ErrorLogging.EventLogging.WriteEventLog(Errorstring + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                    throw new Exception(Errorstring + " failed...\n" + System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), ex);
                }
            }
        }
        /// <summary>
        /// Pairs the outcome of the last read with the outcome of the last write of one command.
        /// </summary>
        [Serializable]
        public class cl_Result : System.Runtime.Serialization.ISerializable
        {
            /// <summary>
            /// Public and mutable; cl_sub_Commando writes into these fields by ref during
            /// transfers.
            /// </summary>
            public cl_sub_Result ResultOfReading;
            public cl_sub_Result ResultOfWriting;

            /// <summary>
            /// Getter reports the reading side only; the setter keeps both sides in step.
            /// </summary>
            public bool ShowErrorMessageBox
            {
                get { return ResultOfReading.ShowErrorMessageBox; }
                // Assigning both sides keeps read and write error popups on one setting.
                set { ResultOfReading.ShowErrorMessageBox = value; ResultOfWriting.ShowErrorMessageBox = value; }
            }
            /// <summary>
            /// Language used by the error message box, also kept in step on both sides.
            /// </summary>
            public Sprache SystemLanguage
            {
                get { return ResultOfReading.SystemLanguage; }
                set { ResultOfReading.SystemLanguage = value; ResultOfWriting.SystemLanguage = value; }
            }

            //Konstructor
            public cl_Result(string param_str_Commando)
            {
                ResultOfReading = new cl_sub_Result();
                ResultOfWriting = new cl_sub_Result();
                // Names appear in error messages, e.g. "Read MinAlarmGrenze".
                ResultOfReading.CommandoName = "Read " + param_str_Commando;
                ResultOfWriting.CommandoName = "Write " + param_str_Commando;
            }
            //Deserialisierender Konstructor
            private cl_Result(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                // Keys "Lesen" and "Schreiben" must match those added in GetObjectData.
                ResultOfReading = (cl_sub_Result)info.GetValue("Lesen", typeof (cl_sub_Result));
                ResultOfWriting = (cl_sub_Result)info.GetValue("Schreiben", typeof (cl_sub_Result));
            }
            // REQUIRED if ISerializable is implemented
            void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                // Each nested result serializes itself through its own ISerializable code.
                info.AddValue("Lesen", ResultOfReading);
                info.AddValue("Schreiben", ResultOfWriting);
            }
        }
        /// <summary>
        /// Holds one transfer outcome: values, priority, error code and whether the transfer was
        /// attempted.
        /// </summary>
        [Serializable]
        public class cl_sub_Result : System.Runtime.Serialization.ISerializable
        {
            public string CommandoName = "";
            /// <summary>
            /// Backing field for ErrorCode; writing through the property can raise the message box.
            /// </summary>
            short priv_ErrorCode;
            /// <summary>
            /// Passed by ref to Transmit, so it holds whatever the device call left there.
            /// </summary>
            public short Priority;
            public int IntegerValue;
            public double FloatValue;
            public bool WasExecuted;
            /// <summary>
            /// Defaults to true, so a negative ErrorCode shows a box unless a caller turns it off.
            /// </summary>
            public bool ShowErrorMessageBox = true;
            /// <summary>
            /// Not serialized, so it returns to default(Sprache) after deserialization.
            /// </summary>
            public Sprache SystemLanguage = default(Sprache);

            /// <summary>
            /// Sentinel defaults -22222 and -999999.999999 are what the wrapper Value properties
            /// return when no valid read exists.
            /// </summary>
            public cl_sub_Result()
            {
                // Assigning 0 through the property raises no box, since only negative codes do.
                ErrorCode = 0;
                IntegerValue = -22222;
                FloatValue = -999999.999999;
                Priority = 0;
                WasExecuted = false;
            }
            /// <summary>
            /// Marks the result as executed at once; ErrorCode is set before FloatValue, so a box
            /// raised here sees FloatValue as 0.
            /// </summary>
            public cl_sub_Result(short param_i16_ErrorCode, short param_i16_Priority, int param_i32_IntegerValue, double param_dbl_FloatValue)
            {
                ErrorCode = param_i16_ErrorCode;
                IntegerValue = param_i32_IntegerValue;
                FloatValue = param_dbl_FloatValue;
                Priority = param_i16_Priority;
                WasExecuted = true;
            }

            /// <summary>
            /// Every assignment, including those in Get, Set and deserialization, passes through
            /// this check.
            /// </summary>
            public short ErrorCode
            {
                get { return priv_ErrorCode; }
                set
                {
                    priv_ErrorCode = value;
                    // Only negative codes count as errors; 0 and positive codes are stored
                    // silently.
                    if (priv_ErrorCode < 0)
                    {
                        // The box receives the current FloatValue and CommandoName, so their
                        // values at the moment of assignment appear in the message.
                        if (ShowErrorMessageBox == true) { ErrorReport.ShowMessageBox(ErrorCode, FloatValue, CommandoName, SystemLanguage); }
                    }
                }
            }

            //Konstructor
            private cl_sub_Result(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                // WasExecuted, ShowErrorMessageBox and SystemLanguage are not restored, so a
                // deserialized result reads as not executed.
                Priority = info.GetInt16("Priority");
                // A stored negative code shows the box again during deserialization, because
                // ShowErrorMessageBox is back at its initial true.
                ErrorCode = info.GetInt16("ErrorCode");
                IntegerValue = info.GetInt32("IntegerValue");
                FloatValue = info.GetDouble("FloatValue");
                CommandoName = info.GetString("CommandoName");
            }
            // REQUIRED if ISerializable is implemented
            void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                // Writes the five values the serialization constructor reads; the flags and
                // language are left out.
                info.AddValue("Priority", Priority);
                info.AddValue("ErrorCode", ErrorCode);
                info.AddValue("IntegerValue", IntegerValue);
                info.AddValue("FloatValue", FloatValue);
                info.AddValue("CommandoName", CommandoName);
            }
        }
    }
}
