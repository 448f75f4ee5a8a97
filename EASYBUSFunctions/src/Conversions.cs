/*
 * Converts values between EASYBus word formats and .NET types, and maps ID numbers and codes to
 * key strings. A bus integer carries a two-bit decimal point position in bits 14–15 and a value
 * offset by 2048 in the low 14 bits; ConvertToEASYBusInteger and ConvertFromEASYBusInteger are
 * inverses for ordinary values. Floats travel as two 16-bit words, and two-character strings as
 * little-endian byte pairs. ID numbers carry a type field in bits 20–27, selected with the mask
 * 0x0ff00000, which drives the key lookup and the logger and multichannel tests. The class is
 * static and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using EASYBUSCommands;
using EASYBUSFunctions;

namespace EASYBUSFunctions
{
    public static class Conversions
    {
        /// <summary>
        /// Formats a value with exactly in_i32_DezimalPunktPosition fractional digits, cut off
        /// rather than rounded, using the current culture's decimal separator.
        /// </summary>
        public static string EASYBusFloatAlsTextGenerieren(double in_dbl_FloatWert, int in_i32_DezimalPunktPosition)
        {
            // The integer part and the fraction are split; the fraction is taken as a positive
            // amount for both signs, and the sign travels in the integer part.
            double i32_ganzeZahl = System.Math.Truncate(in_dbl_FloatWert);
            double dbl_Nachkommastellen;

            if (in_dbl_FloatWert < 0)
            {
                // Subtracting as decimal keeps the fraction's digits as written: 1.1 gives 0.1
                // rather than the 0.10000000000000009 of a double subtraction.
                dbl_Nachkommastellen = (double)((decimal)i32_ganzeZahl - (decimal)in_dbl_FloatWert);
            }
            else
            {
                dbl_Nachkommastellen = (double)((decimal)in_dbl_FloatWert - (decimal)i32_ganzeZahl);
            }

            // Shifting by 10^position and truncating drops any further digits: 3.057 with position
            // 2 gives 0.057 × 100 = 5.7, which becomes 5.
            dbl_Nachkommastellen = (double)System.Math.Truncate((decimal)dbl_Nachkommastellen * (decimal)System.Math.Pow(10, in_i32_DezimalPunktPosition));

            int i32_GanzeZahl = (int)i32_ganzeZahl;

            // Left padding restores leading zeros, so the 5 above becomes "05" and the text is
            // 3.05.
            string str_Nachkommastellen = dbl_Nachkommastellen.ToString().PadLeft(in_i32_DezimalPunktPosition, '0');

            // With position 0 the fraction prints as "0", which is longer than zero digits and is
            // cut to empty, so 3 gives "3" followed by a trailing separator.
            if (str_Nachkommastellen.Length > in_i32_DezimalPunktPosition)
            {
                str_Nachkommastellen = str_Nachkommastellen.Substring(0, in_i32_DezimalPunktPosition);
            }

            // Truncating -0.5 gives an integer part of 0, which prints without a sign, so the
            // minus is added here: -0.5 with position 1 gives "-0.5", while for -2.5 the "-2"
            // already carries it.
            return (in_dbl_FloatWert < 0 && i32_GanzeZahl == 0 ? "-" : "") + i32_GanzeZahl.ToString() + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + str_Nachkommastellen;
        }

        #region EASY-BUS-Integer <--> Double

        /// <summary>
        /// Returns only the scaled value; the position and success flag are dropped, so status
        /// words come back as their 100000000-based numbers.
        /// </summary>
        public static double ConvertFromEASYBusInteger(UInt16 param_ui16_IntegerValue)
        {
            UInt16 ui16_DummyDezimalPunktPosition;
            return ConvertFromEASYBusInteger(param_ui16_IntegerValue, out ui16_DummyDezimalPunktPosition);
        }

        /// <summary>
        /// Returns the value and passes out the position, but drops the success flag.
        /// </summary>
        public static double ConvertFromEASYBusInteger(UInt16 param_ui16_IntegerValue, out UInt16 out_ui16_DezimalPunktPosition)
        {
            double out_dbl_Messwert = 0;
            ConvertFromEASYBusInteger(param_ui16_IntegerValue, out out_ui16_DezimalPunktPosition, out out_dbl_Messwert);
            return out_dbl_Messwert;
        }

        /// <summary>
        /// Splits a bus word into a decimal point position and a value. Returns true only for
        /// ordinary measurements; status words return false with a code number in out_dbl_Messwert.
        /// </summary>
        public static bool ConvertFromEASYBusInteger(UInt16 param_ui16_IntegerValue, out UInt16 out_ui16_DezimalPunktPosition, out double out_dbl_Messwert)
        {
            bool b_ReturnWert = false;

            out_dbl_Messwert = 0;
            out_ui16_DezimalPunktPosition = 0;

            try
            {
                // Bits 14–15 give a position from 0 to 3; the remaining 14 bits are the raw value.
                out_ui16_DezimalPunktPosition = (UInt16)((param_ui16_IntegerValue & 0xC000) >> 14);	// Bit 14 + 15 = Dezimalpunkt

                UInt16 ui16_Messwert = (UInt16)(param_ui16_IntegerValue & 0x3FFF);
                // Raw values 0x3EB1–0x3FFF are not measurements: out_dbl_Messwert becomes the raw
                // value minus 0x3FE0 plus 100000000 (0x3FE1 gives 100000001). The position output
                // is reused as a code chosen below and stays 0 for unlisted values.
                if ((ui16_Messwert >= 0x3eb1) && (ui16_Messwert <= 0x3fff))				// 16049 bis 16383 --> Überlauf und negativ.
                {
                    out_ui16_DezimalPunktPosition = 0;

                    out_dbl_Messwert = (ui16_Messwert + 100000000) - 0x3fe0;		// Wird gebraucht um die Messwerte genau zu erfassen

                    // Mapping made by this switch: 0x3FE0 → 1, 0x3FE1 → 2, 0x3FEA → 11, 0x3FEB →
                    // 7, 0x3FEC → 8, 0x3FED → 9.
                    switch ((int)(ui16_Messwert + 100000000) - 0x3fe0)	// Alle verschiedenen Werte für Fehlermeldungen-Statusabfage sowie -- 1 und ++1, da sonst unverständlich (Fehlermeldungen werden immer oben angezeigt)
                    {
                        case 100000000:
                            out_ui16_DezimalPunktPosition = 1;
                            break;
                        case 100000001:
                            out_ui16_DezimalPunktPosition = 2;
                            break;
                        case 100000010:
                            out_ui16_DezimalPunktPosition = 11;
                            break;
                        case 100000011:
                            out_ui16_DezimalPunktPosition = 7;
                            break;
                        case 100000012:
                            out_ui16_DezimalPunktPosition = 8;
                            break;
                        case 100000013:
                            out_ui16_DezimalPunktPosition = 9;
                            break;
                    }
                }
                else
                {
                    // Oberhalb von 2048 startet der Messwert, da die unteren 2048 Zahlen für Fehlermeldungen, sowie der Dezimalpunktposition belegt werden.

                    out_dbl_Messwert = ui16_Messwert - 2048;
                    // The 2048 offset has just been removed; this divides by 10^position. Example:
                    // 0x4CD2 has position 1 and raw value 0x0CD2 = 3282, giving (3282 − 2048) / 10
                    // = 123.4. A raw value of 0 gives -2048, the lowest value.
                    out_dbl_Messwert /= System.Math.Pow((double)10, (double)out_ui16_DezimalPunktPosition);

                    b_ReturnWert = true;
                }
            }
            catch (Exception)
            {
            }

            return b_ReturnWert;
        }

        /// <summary>
        /// Inverse of ConvertFromEASYBusInteger for values below 16352 (0x3FE0): scale by
        /// 10^position, round to an integer, add 2048, and put the position in bits 14–15. Example:
        /// 123.4 with position 1 → 1234 + 2048 = 3282, OR 0x4000 = 0x4CD2.
        /// </summary>
        public static UInt16 ConvertToEASYBusInteger(double param_dbl_FloatValue, UInt16 param_ui16_DecimalPointPosition)
        {
            if (param_dbl_FloatValue < 16352)
            {
                // Convert.ToInt32 rounds halves to even, and Convert.ToUInt16 throws
                // OverflowException when the sum falls outside 0–65535, for example when the
                // scaled value is below -2048.
                UInt16 ui16_Dummy = System.Convert.ToUInt16(System.Convert.ToInt32(param_dbl_FloatValue * System.Math.Pow((double)10, System.Convert.ToDouble(param_ui16_DecimalPointPosition))) + 2048);	// Diese Berechnung ist erforderlich, da das padding nur zu 14 Bit = um derer 2 ist!
                ui16_Dummy = System.Convert.ToUInt16(ui16_Dummy | (param_ui16_DecimalPointPosition << 14));
                return ui16_Dummy;
            }
            else
            {
                // Values from 16352 up are sent unscaled as the raw word, ignoring the position,
                // and ConvertFromEASYBusInteger reads them back as status words (16352 becomes
                // 0x3FE0). Values above 65535 throw OverflowException.
                return System.Convert.ToUInt16(param_dbl_FloatValue);
            }
        }
        #endregion

        #region Conversion Unterstützung

        /// <summary>
        /// Parses hex digits into a signed 16-bit value, so "FFFF" gives -1; null, unparsable input
        /// or more than four significant digits gives 0.
        /// </summary>
        public static Int16 ConvertHexStringToInt16(string HexValue)
        {
            Int16 Number;
            try
            {
                Number = Int16.Parse(HexValue, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                Number = 0;
            }
            return Number;
        }
        /// <summary>
        /// Lower-case hex padded to at least four digits, e.g. 10 → "000a".
        /// </summary>
        public static string GetHexString(UInt16 param_ui16_Number)
        {
            string str_return = string.Format("{0:x}", param_ui16_Number);
            while (str_return.Length < 4)
            {
                str_return = str_return.Insert(0, "0");
            }
            return str_return;
        }
        /// <summary>
        /// Packs the character codes of the first two characters into a 16-bit number, the first as
        /// the low byte and the second as the high byte: "AB" → 0x41, 0x42 → "4241" → 16961. A
        /// one-character string leaves the high byte 0; an empty string makes the index throw.
        /// </summary>
        public static Int16 ConvertHexToDecimalNumber(string HexValue)
        {
            char[] cHexValue = HexValue.ToCharArray();
            Int16 FirstPart, SecondPart = 0;
            FirstPart = System.Convert.ToInt16(cHexValue[0]);
            if (cHexValue.Length > 1)
            {
                SecondPart = System.Convert.ToInt16(cHexValue[1]);
            }
            string HexPart = string.Format("{0:x2}", SecondPart) + string.Format("{0:x2}", FirstPart);
            Int16 Value = Int16.Parse(HexPart, System.Globalization.NumberStyles.HexNumber);
            return Value;
        }
        /// <summary>
        /// Inverse of ConvertHexToDecimalNumber: the number becomes four hex digits, the low byte
        /// becomes the first character and the high byte the second, so 16961 (0x4241) gives "AB".
        /// </summary>
        public static string ConvertDecimalToHexNumber(Int16 DecNumber)
        {
            string HexValue = string.Format("{0:x}", DecNumber);
            while (HexValue.Length < 4)
            {
                HexValue = "0" + HexValue;
            }
            char[] FirstFour = new char[2];
            Int16 Number;
            try
            {
                Number = System.Convert.ToInt16(HexValue.Remove(2));
            }
            catch
            {
                Number = 0;
            }
            // Remove(2, 2) keeps the first two digits, the high byte, and Remove(0, 2) keeps the
            // last two, the low byte; the final concatenation puts the low-byte character first.
            Number = Int16.Parse(HexValue.Remove(2, 2), System.Globalization.NumberStyles.HexNumber);
            FirstFour[0] = System.Convert.ToChar(Number);
            Number = Int16.Parse(HexValue.Remove(0, 2), System.Globalization.NumberStyles.HexNumber);
            FirstFour[1] = System.Convert.ToChar(Number);
            HexValue = FirstFour[1].ToString() + FirstFour[0].ToString();
            return HexValue;
        }
        #endregion

        #region Konvertierung EasyBus-Integer in Float
        /// <summary>
        /// Builds a float from two bus words: param_ui16_IntegerWert2 is the high half and
        /// param_ui16_IntegerWert1 the low half of the IEEE 754 bit pattern.
        /// </summary>
        public unsafe static Fehlermeldungen ConvertIntsToFloat(UInt16 param_ui16_IntegerWert1, UInt16 param_ui16_IntegerWert2, out float out_flt_Float)
        {
            // 0xFFFF als oberes Wort...Modul nicht vorhanden
            if (param_ui16_IntegerWert2 == 0xffff)
            {
                // A high word of 0xFFFF with a low word of 0xFFFF or 0x0000 means no module: the
                // out value is 0 and ERROR_MODUL_NICHT_VORHANDEN is returned. A 0xFFFF high word
                // with any other low word is decoded normally.
                if ((param_ui16_IntegerWert1 == 0xffff) || (param_ui16_IntegerWert1 == 0x0000))
                {	// FFFF als Parameter 'f'...oder 0x0000 bei multi-kanal-Geräten
                    out_flt_Float = 0;
                    return Fehlermeldungen.ERROR_MODUL_NICHT_VORHANDEN;
                }
            }
            // For high words from 0x8000 up, the product wraps to a negative int in the default
            // unchecked context; only the bit pattern matters, because the pointer cast reads
            // these 32 bits as a float. Example: 0x3F80 and 0x0000 give 0x3F800000 = 1.0f.
            int i32_Rohwert = param_ui16_IntegerWert2 * 65536 + param_ui16_IntegerWert1;
            float* Messwert;
            int* MW;
            MW = &i32_Rohwert;
            Messwert = (float*)MW;
            float value1 = *Messwert;
            out_flt_Float = value1;
            return Fehlermeldungen.KEINE_FEHLER;
        }
        #endregion

        #region Konvertierung EasyBus-Float in zwei Integer
        /// <summary>
        /// Inverse of ConvertIntsToFloat: the float's 32 bits are split into high and low words,
        /// and it always reports KEINE_FEHLER.
        /// </summary>
        public unsafe static Fehlermeldungen ConvertFloatToInts(out UInt16 out_ui16_IntegerWert1, out UInt16 out_ui16_IntegerWert2, float param_flt_Float)
        {
            UInt16 Integer1, Integer2;
            int* LongToTypeConverter = (int*)&param_flt_Float;
            // The shift is arithmetic, but the cast to UInt16 keeps only the low 16 bits, so sign
            // extension has no effect: 1.0f gives a high word of 0x3F80 and a low word of 0x0000.
            Integer2 = (UInt16)(*LongToTypeConverter >> 16);
            Integer1 = (UInt16)(*LongToTypeConverter);
            out_ui16_IntegerWert1 = Integer1;
            out_ui16_IntegerWert2 = Integer2;
            return Fehlermeldungen.KEINE_FEHLER;
        }
        #endregion

        #region IDNummer + ALT-Format Tools
        /// <summary>
        /// Picks a key string from the type field in bits 20–27 of the ID, and unlisted types give
        /// "?". Example: 0x02512345 masks to 0x02500000, so with channel -1 the result is "TF".
        /// </summary>
        public static string GetImageKeyFromIDNumber(Int32 IDNumber, Int16 ChannelNumber)
        {
            string ImageKey = "";
            string StandardKey = "?";
            switch (IDNumber & 0x0ff00000)
            {
                case 0x08000000: //Switch
                case 0x08200000: //AlarmSwitch
                case 0x09000000: //AlarmSwitchUhr
                    StandardKey = "SWITCH";
                    break;
                case 0x00000000: //T8
                case 0x00200000: //T8/B
                case 0x00400000: //T8/A
                case 0x00500000: //T8/C
                case 0x01200000: //T8/KO
                    StandardKey = "T";
                    break;
                case 0x02500000: //TF4
                case 0x05200000: //TF8
                    // These types return a per-channel key for a positive channel and the combined
                    // key otherwise; a positive channel that is not listed keeps the "?" set at
                    // the start.
                    if (ChannelNumber > 0)
                    {
                        switch (ChannelNumber)
                        {
                            case 1: StandardKey = "F"; break;
                            case 2: StandardKey = "T"; break;
                        }
                    }
                    else
                    {
                        StandardKey = "TF";
                    }
                    break;
                case 0x02300000: //TFD4
                    if (ChannelNumber > 0)
                    {
                        switch (ChannelNumber)
                        {
                            case 1: StandardKey = "T"; break;
                            case 2: StandardKey = "F"; break;
                            case 3: StandardKey = "D"; break;
                            case 4: StandardKey = "?"; break;
                        }
                    }
                    else
                    {
                        StandardKey = "TFD";
                    }
                    break;
                case 0x01500000: //TFD
                    StandardKey = "TFD";
                    break;
                case 0x02000000: //F8
                case 0x02200000: //F8/D
                    StandardKey = "F";
                    break;
                case 0x06200000: //NormSignaleingang 
                    StandardKey = "NORMSIGNAL";
                    break;
                case 0x03200000: //EasyBus-Imp 
                    StandardKey = "IMPULS";
                    break;
                case 0x07000000: //mv415-020 (-021) (1) 
                case 0x07100000: //mv415-200        (2) 
                case 0x07200000: //mv415-300        (3)
                case 0x07600000: //mv440-020 (-021) (1) 
                case 0x07700000: //mv440-200        (2) 
                case 0x07800000: //mv440-300        (3)
                case 0x07900000: //mv460            (1)
                case 0x09200000: //mv480            (1)
                    StandardKey = "REGLER";
                    break;
                case 0x05800000: //EB3000
                    StandardKey = "EB3000";
                    break;
                case 0x03800000: //CO
                    StandardKey = "CO";
                    break;
                case 0x03700000: //CO2
                    StandardKey = "CO2";
                    break;
                case 0x04200000: //D8
                    StandardKey = "D";
                    break;
                default:
                    StandardKey = "?";
                    break;
            }
            return StandardKey;
        }

        /// <summary>
        /// Passes channel -1, so the channel-dependent types get their combined key.
        /// </summary>
        public static string GetImageKeyFromIDNumber(Int32 IDNumber)
        {
            return GetImageKeyFromIDNumber(IDNumber, (short)-1);
        }
        #endregion

        #region Misc
        /// <summary>
        /// Maps a measuring kind code to a key; several codes share one key, and unlisted codes
        /// give "?".
        /// </summary>
        public static string GetImageKeyFromMeasuringKind(Int16 MeasuringKind)
        {
            string MeasuringKindAsString = "?";
            switch (MeasuringKind)
            {
                case 1: //'T' 
                case 2: //'T2'
                    MeasuringKindAsString = "T";
                    break;
                case 10://F
                case 11://F1
                case 12://F2
                case 13://F3
                case 14://F4
                case 15://F5
                case 16://F6
                case 17://F7
                case 18://F8
                    MeasuringKindAsString = "F";
                    break;
                case 20://d1
                case 21://d2
                case 22://d3
                case 23://d4
                case 24://d5
                case 25://d6
                case 26://reserved
                case 27://d7
                case 28://d8
                    MeasuringKindAsString = "D";
                    break;
                case 30://Cond1
                case 31://Cond2
                case 32://Cond3
                case 33://Cond4
                case 34://Cond5
                case 35://Cond6
                    MeasuringKindAsString = "LEITFÄHIGKEIT";
                    break;
                case 40://ph1
                case 41://ph2
                case 42://ph3
                case 43://ph4
                    MeasuringKindAsString = "PH";
                    break;
                case 50://O2flüssig1
                case 51://O2flüssig2
                case 52://O2flüssig3
                    MeasuringKindAsString = "O2FLÜSSIG";
                    break;
                case 53://O2Gas1
                case 54://O2Gas2
                    MeasuringKindAsString = "O2GAS";
                    break;
                case 60://CO
                    MeasuringKindAsString = "CO";
                    break;
                case 61://CO2
                    MeasuringKindAsString = "CO2";
                    break;
                case 70://Dist1
                case 71://Dist2
                case 72://Dist3
                    MeasuringKindAsString = "DISTANZ";
                    break;
                case 160: //norm. Ausgang 1
                case 180: //norm. Ausgang 2
                case 100: //Normsignaleingang
                case 101:
                    MeasuringKindAsString = "NORMSIGNAL";
                    break;
                case 103:
                    MeasuringKindAsString = "IMPULS";
                    break;
                case 200:
                    MeasuringKindAsString = "R";
                    break;
                default:
                    MeasuringKindAsString = "?";
                    break;
            }
            return MeasuringKindAsString;
        }
        /// <summary>
        /// Maps unit codes with a table of its own, which differs in places from
        /// GetImageKeyFromMeasuringKind, e.g. it returns lower-case "ph" where the other returns
        /// "PH".
        /// </summary>
        public static string GetImageKeyFromUnitCode(Int16 MeasuringCode)
        {
            string MeasuringKindAsString = "?";
            switch (MeasuringCode)
            {
                case 1://'T'
                case 2://'T2'
                case 3://'°F'
                    MeasuringKindAsString = "T";
                    break;
                case 10://F
                    MeasuringKindAsString = "F";
                    break;
                case 18://F8
                case 19://d1
                case 20://d2
                case 21://d3
                case 22://d4
                case 23://d5
                case 24://d6
                case 25://d7
                case 27://d8
                case 28://D
                case 29://D1
                    MeasuringKindAsString = "D";
                    break;
                case 30://Cond1
                case 31://Cond2
                case 32://Cond3
                    MeasuringKindAsString = "LEITFÄHIGKEIT";
                    break;
                case 40://ph
                case 42://ph2
                    MeasuringKindAsString = "ph";
                    break;
                case 45://O2flüssig1
                case 46://O2flüssig2
                    MeasuringKindAsString = "O2FLÜSSIG";
                    break;
                case 47://O2Gas1
                    MeasuringKindAsString = "O2GAS";
                    break;
                case 50://O2flüssig1
                    MeasuringKindAsString = "NORMSIGNAL";
                    break;
                case 53://CO
                case 55://CO2
                    MeasuringKindAsString = "IMPULS";
                    break;
                case 70://Dist1
                case 71://Dist2
                case 72://Dist3
                case 73://Dist4
                    MeasuringKindAsString = "DISTANZ";
                    break;
                case 79://Fluss1
                case 80://Fluss2
                case 81://Fluss3
                case 82://Fluss4
                case 83://Fluss5
                case 84://Fluss6
                    MeasuringKindAsString = "DURCHFLUSS";
                    break;
                case 90://Gewicht1
                case 91://Gewicht2
                case 92://Gewicht3
                case 93://Gewicht4
                    MeasuringKindAsString = "GEWICHT";
                    break;
                case 100://NS1
                case 101://NS2
                case 102://NS3
                    MeasuringKindAsString = "NORMSIGNAL";
                    break;
                case 105://NS4
                case 106://NS5
                case 107://NS6
                    MeasuringKindAsString = "NORMSIGNAL";
                    break;
                case 111://NS7
                case 112://NS8
                    MeasuringKindAsString = "NORMSIGNAL";
                    break;
                case 115://NS9
                case 116://NS10
                    MeasuringKindAsString = "NORMSIGNAL";
                    break;
                case 119://NS11
                    MeasuringKindAsString = "NORMSIGNAL";
                    break;
                case 120://°
                case 121://°/°
                case 122://(-)°
                case 123://°C
                case 124://°F
                case 125://°R
                case 126://°K
                    MeasuringKindAsString = "R";
                    break;
                case 152://pH-potential
                case 153://redox-potential
                    MeasuringKindAsString = "PPM";
                    break;
                default:
                    MeasuringKindAsString = "?";
                    break;
            }
            return MeasuringKindAsString;
        }
        /// <summary>
        /// Swaps 1 and 3, keeps 2, and turns anything else into 0, so bus position 1 means 3
        /// decimals.
        /// </summary>
        public static Int16 ConvertFromEasyBusDecimalPointPosition(Int16 param_i16_EasybusDecimalPointPosition)
        {
            Int16 i16_DecimalPointPosition = 0;
            switch (param_i16_EasybusDecimalPointPosition)
            {
                case 1: i16_DecimalPointPosition = 3; break;
                case 2: i16_DecimalPointPosition = 2; break;
                case 3: i16_DecimalPointPosition = 1; break;
                default: i16_DecimalPointPosition = 0; break;
            }
            return i16_DecimalPointPosition;
        }
        /// <summary>
        /// Uses the same table as ConvertFromEasyBusDecimalPointPosition; the table is its own
        /// inverse for 0–3, so both directions give the same result.
        /// </summary>
        public static Int16 ConvertToEasyBusDecimalPointPosition(Int16 param_i16_DecimalPointPosition)
        {
            Int16 i16_EasybusDecimalPointPosition = 0;
            switch (param_i16_DecimalPointPosition)
            {
                case 1: i16_EasybusDecimalPointPosition = 3; break;
                case 2: i16_EasybusDecimalPointPosition = 2; break;
                case 3: i16_EasybusDecimalPointPosition = 1; break;
                default: i16_EasybusDecimalPointPosition = 0; break;
            }
            return i16_EasybusDecimalPointPosition;
        }

        /// <summary>
        /// Formats an ID as eight lower-case hex digits with a space after the third: 0x02512345 →
        /// "025 12345". GetIDNumberFromString reads this form back.
        /// </summary>
        public static string GetIDNumberAsString(Int32 param_i32_IDNumber)
        {
            string str_return = string.Format("{0:x}", param_i32_IDNumber);
            while (str_return.Length < 8)
            {
                str_return = str_return.Insert(0, "0");
            }
            str_return = str_return.Insert(3, " ");
            return str_return.Replace("\t", "").Replace("\0", "");
        }
        public static Int32 GetIDNumberFromString(string param_str_IDNumber)
        {
            Int32 i32_IDNumber = 0;
            // Only the nine-character form with exactly one space is accepted. Anything else, or
            // digits that are not hex, returns 0, which cannot be told apart from the ID 0.
            if (param_str_IDNumber.Length == 9)
            {
                string str_Dummy = param_str_IDNumber.Replace(" ", "");
                if (str_Dummy.Length == 8)
                {
                    try
                    {
                        i32_IDNumber = Int32.Parse(str_Dummy, System.Globalization.NumberStyles.AllowHexSpecifier);
                    }
                    catch
                    {
                    }
                }
            }
            return i32_IDNumber;
        }
        public static Int32 GetFollowingIDNumber(Int32 param_i32_IDNumber)
        {
            return GetFollowingIDNumber(param_i32_IDNumber, (Int16)1);
        }
        /// <summary>
        /// Steps through IDs as if their hex digits were decimal: the hex text is read as a decimal
        /// number, the offset is added, and the result is read back as hex. Example: 0x02500009 →
        /// 2500009 + 1 = 2500010 → 0x02500010. An ID with hex digits A–F makes the decimal
        /// conversion throw FormatException.
        /// </summary>
        public static Int32 GetFollowingIDNumber(Int32 param_i32_IDNumber, Int16 ModuleOffset)
        {
            Int32 i32_Return = -1;
            Int64 i64_IDNumber = System.Convert.ToInt64(param_i32_IDNumber.ToString("X"));	// '// In den dezimalen Bereich konvertieren, mit Hexwert
            i64_IDNumber += ModuleOffset;							// '                    // 1 draufrechen, um auf jeweils nächsthöhere Adresse zu springen
            // A negative result gives -1.
            if (i64_IDNumber >= 0)
            {								// '                    // Überprüfung...der Comp darf keine neg. Zahlen haben
                i32_Return = System.Convert.ToInt32(i64_IDNumber.ToString(), 16);
            }
            return i32_Return;
        }
        public static Int32 GetPreviousIDNumber(Int32 param_i32_IDNumber)
        {
            return GetPreviousIDNumber(param_i32_IDNumber, (Int16)1);
        }
        /// <summary>
        /// Mirror of GetFollowingIDNumber: 0x02500010 with offset 1 gives 0x02500009, and stepping
        /// below 0 returns -1.
        /// </summary>
        public static Int32 GetPreviousIDNumber(Int32 param_i32_IDNumber, Int16 ModuleOffset)
        {
            Int32 i32_Return = -1;
            Int64 i64_IDNumber = System.Convert.ToInt64(param_i32_IDNumber.ToString("X"));		// '// In den dezimalen Bereich konvertieren, mit Hexwert
            i64_IDNumber -= ModuleOffset;									// '                    // 1 abrechen, um auf jeweils vorherige Adresse zu springen
            if (i64_IDNumber >= 0)
            {
                i32_Return = System.Convert.ToInt32(i64_IDNumber.ToString(), 16);
            }
            return i32_Return;
        }
        #endregion

        #region Loggerdetection
        /// <summary>
        /// True when bits 20–27 of the ID match a listed type; every other type returns false.
        /// </summary>
        public static bool IsLogger(Int32 param_i32_IDNumber)
        {
            bool b_IsLogger = true;
            switch (param_i32_IDNumber & 0x0ff00000)
            {
                case 0x00200000:	//'T8/B
                case 0x01200000:  //'T8/L
                case 0x02200000:  //'TF8/D
                case 0x02300000:  //'TFD4
                case 0x03200000:  //'3/410
                case 0x03300000:  //'3/416
                case 0x04200000:  //'D8
                case 0x04300000:  //'D8/L
                case 0x05200000:  //'TF8
                case 0x05300000:  //'TF8/L
                case 0x06200000:  //'Normsignale
                case 0x06300000:  //'Normsignale/L
                case 0x07200000:  //mv 415
                case 0x07300000:
                case 0x08200000:  //'AlarmSwitch
                case 0x09200000:  //mv 480
                case 0x09300000:
                    b_IsLogger = true;
                    break;
                default:
                    b_IsLogger = false;
                    break;
            }
            return b_IsLogger;
        }
        /// <summary>
        /// Same mask as IsLogger with its own list; the switch always replaces the initial true.
        /// </summary>
        public static bool IsMultiChannel(Int32 param_i32_IDNumber)
        {
            bool b_IsMultiChannel = true;
            switch (param_i32_IDNumber & 0x0ff00000)
            {
                case 0x02300000: //'TFD4-Modul
                case 0x02500000: //'TF4-Modul
                case 0x05200000: //'T/F8
                case 0x05800000: //'EB3k
                case 0x07200000: //mv 415
                case 0x07900000: //mv 460
                case 0x08100000: //mv 800
                    b_IsMultiChannel = true;
                    break;
                default:
                    b_IsMultiChannel = false;
                    break;
            }
            return b_IsMultiChannel;
        }
        #endregion

        /// <summary>
        /// Builds a custom format with one leading digit and param_DecimalPointPosition fractional
        /// digits, e.g. 2 → "0.00"; zero or a negative position gives "0". ToString rounds to that
        /// width (3.14159 → "3.14"), unlike EASYBusFloatAlsTextGenerieren, which truncates.
        /// </summary>
        public static string GetMeasuringValueAsString(double param_FloatValue, short param_DecimalPointPosition)
        {
            string str_Format = "0";
            if (param_DecimalPointPosition > 0)
            {
                str_Format += ".";
            }
            for (short i16_Index = param_DecimalPointPosition; i16_Index > 0; i16_Index--)
            {
                str_Format += "0";
            }
            // The format has no group separators, so the one comma or point is the decimal mark;
            // both are replaced with NeedfulThings.SystemInfo.DecimalPointSeperator whatever the
            // current culture produced.
            return param_FloatValue.ToString(str_Format).Replace(",", NeedfulThings.SystemInfo.DecimalPointSeperator).Replace(".", NeedfulThings.SystemInfo.DecimalPointSeperator);
        }
    }
}
