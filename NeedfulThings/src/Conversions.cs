/*
 * Static helpers: rounding a DateTime to half seconds, seconds, 5 or 10 second steps or minutes,
 * padding decimals, testing bits, converting 16-bit signed and unsigned values, parsing doubles
 * with either separator, PT100 conversions, image scaling and byte/string conversion. The time
 * rounders build a text from the rounded parts and parse it back with DateTime.Parse, so the
 * result has DateTimeKind.Unspecified and relies on the current culture reading that pattern. The
 * nested PT100 class interpolates in a table of digit/temperature pairs; each pair gets its
 * resistance from CalculatePT100Resistance. The public ResizeImage overloads compute scaling
 * factors for the private one.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Security.Principal;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using ErrorLogging;

namespace NeedfulThings
{
	public static class Conversions
	{
        // Constants of the PT100 characteristic curve (R0 = 100 Ohm)
        private static decimal PT100C1 = Convert.ToDecimal(3.90802 * Math.Pow(10, -1));
        /// <summary>
        /// Curve coefficients stored without sign; CalculatePT100Resistance subtracts the C2 and C3
        /// terms and CalculatePT100Temperature uses C1 and C2 in the inverse. Decimal keeps the
        /// sums exact once the double inputs are converted.
        /// </summary>
        private static decimal PT100C2 = Convert.ToDecimal(5.802 * Math.Pow(10, -5));
        private static decimal PT100C3 = Convert.ToDecimal(4.2735 * Math.Pow(10, -10));

        /// <summary>
        /// Round time up to the last 500 milliseconds
        /// </summary>
        /// <param name="param_DateTime">Time to convert</param>
        /// <returns>Rounded Time up to last 500 ms </returns>
        public static DateTime RoundTo500MilliSecondsInterval(DateTime param_DateTime)
        {
            // Milliseconds below 500 become .0 and from 500 on .5, so the time is cut down to the
            // half second it lies in: 12:00:07.734 gives 12:00:07.5, 12:00:07.499 gives
            // 12:00:07.0.
            string _milliSecondsAsString = "0000";

            if (param_DateTime.Millisecond >= 500)
            {
                _milliSecondsAsString = "5000";
            }

            string _RoundetDateTimeWith5HundrethMilliSeconds = string.Format("{0:yyyy-MM-dd HH:mm:ss}.{1}", param_DateTime, _milliSecondsAsString);

            return DateTime.Parse(_RoundetDateTimeWith5HundrethMilliSeconds);
        }

        public static DateTime RoundToSecondsInterval(DateTime param_DateTime)
        {
            int _secondsAsInteger = param_DateTime.Second;

            // From 500 ms on the second is rounded up: 10:15:20.600 gives 10:15:21.
            if (param_DateTime.Millisecond >= 500)
            {
                _secondsAsInteger = 1 + _secondsAsInteger;
            }

            // The second is capped at 59 instead of carrying into the next minute, so 10:15:59.800
            // gives 10:15:59.000.
            if (_secondsAsInteger >= 60)
            {
                _secondsAsInteger = 59;
            }

            string _RoundetDateTimeWith5HundrethMilliSeconds = string.Format("{0:yyyy-MM-dd HH:mm}:{1:00}.0000", param_DateTime, _secondsAsInteger);

            return DateTime.Parse(_RoundetDateTimeWith5HundrethMilliSeconds);
        }

        public static DateTime RoundToFiveSecondsInterval(DateTime param_DateTime)
        {
            int _secondsAsInteger = param_DateTime.Second;

            if (param_DateTime.Millisecond >= 500)
            {
                _secondsAsInteger = 1 + _secondsAsInteger;
            }

            if (_secondsAsInteger >= 60)
            {
                _secondsAsInteger = 59;
            }

            // After rounding to the nearest second, integer division floors to a multiple of five:
            // 12.6 s rounds to 13 and then becomes 10.
            _secondsAsInteger = 5 * (_secondsAsInteger / 5);

            string _RoundetDateTimeWith5HundrethMilliSeconds = string.Format("{0:yyyy-MM-dd HH:mm}:{1:00}.0000", param_DateTime, _secondsAsInteger);

            return DateTime.Parse(_RoundetDateTimeWith5HundrethMilliSeconds);
        }

        // Rounds the seconds to the nearest 10s interval: {0, 10, 20, 30, 40, 50}

        public static DateTime RoundTo10SecondsInterval(DateTime param_DateTime)
        {
            // Milliseconds are ignored here; the tens digit of the second is rounded up when the
            // units digit is 5 or more: 47 s gives step 4 + 1 = 5, i.e. 50 s.
            int _secondsAsStep = param_DateTime.Second / 10;

            if ((param_DateTime.Second % 10) >= 5)
            {
                _secondsAsStep = 1 + _secondsAsStep;
            }

            // Step 6 would be 60 s, so 55 to 59 s stay at 50 s instead of moving to the next
            // minute.
            if (_secondsAsStep >= 6)
            {
                _secondsAsStep = 5;
            }

            // The step is written as one digit followed by a literal 0, giving 00 to 50 seconds.
            string _RoundetDateTimeWith5HundrethMilliSeconds = string.Format("{0:yyyy-MM-dd HH:mm}:{1}0.0000", param_DateTime, _secondsAsStep);

            return DateTime.Parse(_RoundetDateTimeWith5HundrethMilliSeconds);
        }
        // This function calculates 30s minutes: if seconds count up to 30 then all is rounged to next minute.


        public static DateTime RoundToMinutesInterval(DateTime param_DateTime)
        {
            int _minutesAsInteger = param_DateTime.Minute;

            // From 30 s on the minute is rounded up; minute 59 stays 59 instead of carrying into
            // the next hour, so 14:59:45 gives 14:59:00.
            if (param_DateTime.Second >= 30)
            {
                _minutesAsInteger++;
            }

            if (_minutesAsInteger >= 60)
            {
                _minutesAsInteger = 59;
            }

            string _RoundetDateTimeWith5HundrethMilliSeconds = string.Format("{0:yyyy-MM-dd HH}:{1:00}:00.0000", param_DateTime, _minutesAsInteger);

            return DateTime.Parse(_RoundetDateTimeWith5HundrethMilliSeconds);
        }


        /// Brach Align Time to only have miliseconds of certain conditions
        /// 

        public static DateTime Make500MilliSecondsInterval(DateTime param_DateTime)
        {
            // The format keeps one fractional digit and appends three zeros, so the time is cut to
            // tenths of a second: 08:30:12.678 gives 08:30:12.6.
            string _RoundetDateTimeWith5HundrethMilliSeconds = string.Format("{0:yyyy-MM-dd HH:mm:ss.f}000", param_DateTime);

            return DateTime.Parse(_RoundetDateTimeWith5HundrethMilliSeconds);
        }

        /// <summary>
        /// Pads the fraction with zeros up to param_i16_DecimalPointPosition digits, using the
        /// separator from SystemInfo; longer fractions are left unchanged. With "," as separator,
        /// "12" and 2 give "12,00", and "3,5" with 3 gives "3,500".
        /// </summary>
        public static string FormatDigitalValueToEASYBus(string ref_str_DigitalValue, Int16 param_i16_DecimalPointPosition)
        {
            string _DigitValue = ref_str_DigitalValue;
            Double _doubleValue = Convert.ToDouble(_DigitValue);

            if (_DigitValue.Contains(SystemInfo.DecimalPointSeperator) == false)
            {
                string _TemporaryString = "";
                for (Int16 _i = 0; _i < param_i16_DecimalPointPosition; _i++)
                {
                    _TemporaryString = _TemporaryString + "0";
                }
                _DigitValue = _DigitValue + SystemInfo.DecimalPointSeperator + _TemporaryString;
            }
            else
            {
                Int32 _DecimalPointCharacterPosition;
                Int32 _AfterDecimalPointLength;
                String _AfterDecimalPoint;

                _AfterDecimalPoint = _DigitValue;
                _DecimalPointCharacterPosition = _DigitValue.IndexOf(SystemInfo.DecimalPointSeperator);
                // This length includes the separator, so the Remove below drops separator and
                // fraction and leaves the integer part.
                _AfterDecimalPointLength = _DigitValue.Length - _DecimalPointCharacterPosition;
                _AfterDecimalPoint = _AfterDecimalPoint.Remove(0, _DecimalPointCharacterPosition + 1);
                _DigitValue = _DigitValue.Remove(_DecimalPointCharacterPosition, _AfterDecimalPointLength);
                while (_AfterDecimalPoint.Length < param_i16_DecimalPointPosition)
                {
                    _AfterDecimalPoint = _AfterDecimalPoint + "0";
                }
                _DigitValue = _DigitValue + SystemInfo.DecimalPointSeperator + _AfterDecimalPoint;

            }
            return _DigitValue;
        }

        /// <summary>
        /// Each member is the mask of one bit, from Bit0 = 0x0001 to BitF = 0x8000.
        /// </summary>
        public enum BIT : int
		{
			Bit0 = 0x0001,
			Bit1 = 0x0002,
			Bit2 = 0x0004,
			Bit3 = 0x0008,
			Bit4 = 0x0010,
			Bit5 = 0x0020,
			Bit6 = 0x0040,
			Bit7 = 0x0080,
			Bit8 = 0x0100,
			Bit9 = 0x0200,
			BitA = 0x0400,
			BitB = 0x0800,
			BitC = 0x1000,
			BitD = 0x2000,
			BitE = 0x4000,
			BitF = 0x8000

		}

		/// <summary>
		/// This overload counts bits from 0: bit 3 tests mask 0x0008, so 0x000A has bits 1 and 3
		/// set.
		/// </summary>
		public static bool IsBitSet(Int32 param_i32_Value, Int16 param_i16_BitNumber)
		{
			// This function checks for a specific Bit within a value if it is set or not.

			Int32 _temp = 0;

			_temp |= 0x0001;
			_temp <<= param_i16_BitNumber;

			if ((param_i32_Value & _temp) != 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
        /// <summary>
        /// This overload counts bits from 1: bit number 1 tests mask 0x0001 and bit number 2 mask
        /// 0x0002. Which overload runs depends on the argument's static type, Int16 or UInt16.
        /// </summary>
        public static bool IsBitSet(Int32 param_i32_Value, UInt16 param_ui16_BitNumber)
        {
            // This function checks for a specific Bit within a value if it is set or not.

            Int32 _temp = 0;

            _temp |= 0x0001;
            _temp <<= (param_ui16_BitNumber-1);

            if ((param_i32_Value & _temp) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


		/// <summary>
		/// Enum.ToObject does not check that the number is a defined member, so an undefined number
		/// comes back as an enum value with that number.
		/// </summary>
		public static TypeOfEnum NumToEnum<TypeOfEnum>(int Number)
		{
			// This Function Converts an number to an Enum type

			return (TypeOfEnum)Enum.ToObject(typeof(TypeOfEnum), Number);
		}




		public static Int16 ConvertFromUInt16(ushort param_UInt16)
		{
			Int32 _UInt16Hilf=(Int32)param_UInt16;
            // Reads the 16 bits as two's complement: 0xFFFE (65534) gives -(65536 - 65534) = -2,
            // 0x8000 gives -32768, values up to 0x7FFF stay as they are.
            if ((_UInt16Hilf & 0x8000) == 0x8000)	// Highest bit is set and is a negativ number.
			{
                _UInt16Hilf = (65536 - _UInt16Hilf);
                _UInt16Hilf = -1 * _UInt16Hilf;
                
			}
            return (Int16)_UInt16Hilf;
		}

		public static ushort ConvertFromInt16(Int16 param_Int16)
		{
			Int32 _Int16Hilf = (Int32)param_Int16;
			// Inverse of ConvertFromUInt16: -2 becomes 65536 - 2 = 65534; non-negative values are
			// returned unchanged.
			if (_Int16Hilf < 0)
			{
				_Int16Hilf = (65536 + _Int16Hilf);
			}
			return (ushort)_Int16Hilf;
		}


		public static double ConvertStringToDouble(string str_param_Value)
		{
			double result = 0;

            // With a comma separator every dot is turned into a comma first, so "2.75" is read as
            // 2.75.
            if (SystemInfo.DecimalPointSeperator == ",")
            {
                str_param_Value = str_param_Value.Replace(".", ",");
            }

            try
            {
                result = Convert.ToDouble(str_param_Value);
            }
            catch
            {
                // The first parse failed, so the separator is swapped the other way and parsing is
                // tried once more; if that fails too, an exception carrying the value text and the
                // inner exception is thrown.
                try
                {
                    if (str_param_Value.Contains(".") == true)
                    {
                        str_param_Value = str_param_Value.Replace(".", ",");
                    }
                    else
                    {
                        str_param_Value = str_param_Value.Replace(",", ".");
                    }
                    // obviously problem with converting ... cor why we try to change the decimal seperator 
                    result = Convert.ToDouble(str_param_Value);
                }
                catch (Exception _Exception)
                {
                    throw new Exception("Converting string to double can not be done!\nValue:" + str_param_Value, _Exception);
                }
            }
            return result;
		}

        /// <summary>
        /// Converts between temperatures and digit values through a table of pairs, interpolating
        /// linearly on the normalized value, which is the temperature times 20. Both lookups scan
        /// for the first entry at or above the input, so the entries must stay in ascending order.
        /// </summary>
        public class GIA20EB_PT100Linearisierung
        {
            public PT100WertePaare[] WerteTabelle;
            public GIA20EB_PT100Linearisierung()
            {
                // The 22 pairs below are added in ascending temperature and digit order, which the
                // lookups rely on.
                WerteTabelle = new PT100WertePaare[0];
                //Wertepaarungen von Digit (Normwert * 20) und Temperatur mit zugehörigen Widerstand gemäß JCS3712-77
                //PT100Klasse C
                AddWertePaar(-4615, -200.00);
                AddWertePaar(-3889, -170.00);
                AddWertePaar(-3085, -136.00);
                AddWertePaar(-2273, -101.00);
                AddWertePaar(-1453, -65.00);
                AddWertePaar(-644, -29.00);
                AddWertePaar(0, 0.00);
                AddWertePaar(662, 30.00);
                AddWertePaar(1426, 65.00);
                AddWertePaar(2181, 100.00);
                AddWertePaar(2929, 135.00);
                AddWertePaar(3669, 170.00);
                AddWertePaar(4401, 205.00);
                AddWertePaar(5637, 265.00);
                AddWertePaar(7049, 335.00);
                AddWertePaar(8526, 410.00);
                AddWertePaar(10022, 488.00);
                AddWertePaar(11571, 571.00);
                AddWertePaar(13000, 650.00);
                AddWertePaar(13146, 658.00);
                AddWertePaar(14757, 750.00);
                AddWertePaar(16446, 850.00);
            }

          //  Datenumsetzung zwischen externen Meßwert und ADC Input / msDestop/msOEM Treber / DAQ manager USB

            public void AddWertePaar(Int16 param_i16_Digit, double param_dbl_TemperaturWert)
            {
                // The array grows by one element per call and the pair goes to the end, so the
                // order of the calls is the table order.
                int _inttemp = WerteTabelle.Length;
                System.Array.Resize(ref WerteTabelle, _inttemp + 1);
                WerteTabelle[_inttemp] = new PT100WertePaare(param_i16_Digit, param_dbl_TemperaturWert);
            }

            public Int32 GetDigitValueFromTemperature(double param_dbl_TemperaturWert)
            {
                decimal _dblDigit = -99999;
                bool NormWertGefunden = false;
                int _WerteTabellePosition = 0;
                int _NehmeWertPositionPlus1 = 0;

                #region Checken, ob Wert in der Tabelle enthalten sind, falls ja kommt Digit-wert raus
                // An exact temperature match returns that pair's digit without interpolation.
                foreach (PT100WertePaare WertePaar in WerteTabelle)
                {
                    if (WertePaar.TemperaturWert == param_dbl_TemperaturWert)
                    {
                        _dblDigit = (decimal)WertePaar.Digit;
                        NormWertGefunden = true;
                        break;
                    }
                }
                #endregion

                if (NormWertGefunden == false)
                {
                    #region Wenn NormWert nicht in Tabelle gefunden wurde, dann interpolieren

                    // The count of entries below the temperature is the index of the upper
                    // neighbour, and the lower neighbour is the entry before it; both must exist,
                    // so the temperature has to lie inside the table range.
                    foreach (PT100WertePaare WertePaar in WerteTabelle)
                    {
                        if (WertePaar.TemperaturWert < param_dbl_TemperaturWert)
                        {
                            _WerteTabellePosition = _WerteTabellePosition + 1;
                        }
                        else
                        {
                            _NehmeWertPositionPlus1 = _WerteTabellePosition;
                            _WerteTabellePosition = _WerteTabellePosition - 1;
                            break;
                        }
                    }

                    // Digit = lower digit + (digit span / normalized span) * (temperature * 20 -
                    // lower normalized value). For 15 °C the neighbours are (0, 0 °C, 0) and (662,
                    // 30 °C, 600): 662 / 600 * 300 = 331.
                    decimal y = Convert.ToDecimal(WerteTabelle[_NehmeWertPositionPlus1].Digit - WerteTabelle[_WerteTabellePosition].Digit);
                    decimal x = Convert.ToDecimal(WerteTabelle[_NehmeWertPositionPlus1].NormWert - WerteTabelle[_WerteTabellePosition].NormWert);
                    decimal w = Convert.ToDecimal(param_dbl_TemperaturWert * 20) - WerteTabelle[_WerteTabellePosition].NormWert;

                    _dblDigit = (y / x * w) + WerteTabelle[_WerteTabellePosition].Digit;
                    #endregion
                }

                // Math.Round on decimal rounds half to even, so an interpolated 330.5 gives 330.
                return Convert.ToInt32(Math.Round(_dblDigit, 0));
            }

            public double GetTemperatureFromDigitValue(Int32 param_i32_DigitValue)
            {
                decimal _dblGetTemp = -99999;
                bool TemperaturWertGefunden = false;
                int hilf1 = 0;
                int hilf2 = 0;

                #region Checken, ob Wert in der Tabelle enthalten sind, falls ja kommt Temperaturwert raus
                // Same lookup in the other direction: an exact digit match returns its temperature
                // directly.
                foreach (PT100WertePaare Wertepaar in WerteTabelle)
                {
                    if (Wertepaar.Digit == param_i32_DigitValue)
                    {
                        _dblGetTemp = Convert.ToDecimal(Wertepaar.TemperaturWert);
                        TemperaturWertGefunden = true;
                        break;
                    }
                }
                #endregion

                if (TemperaturWertGefunden == false)
                {
                    // As above, the count of entries with a smaller digit gives the upper
                    // neighbour, hilf2, and the entry before it the lower one, hilf1.
                    foreach (PT100WertePaare Wertepaar in WerteTabelle)
                    {
                        if (Wertepaar.Digit < param_i32_DigitValue)
                        {
                            hilf1 = hilf1 + 1;
                        }
                        else
                        {
                            hilf2 = hilf1;
                            hilf1 = hilf1 - 1;
                            break;
                        }
                    }
                    try
                    {
                        decimal y = Convert.ToDecimal(WerteTabelle[hilf2].Digit - WerteTabelle[hilf1].Digit);
                        decimal x = Convert.ToDecimal(WerteTabelle[hilf2].NormWert - WerteTabelle[hilf1].NormWert);
                        decimal w = param_i32_DigitValue - WerteTabelle[hilf1].Digit;

                        // Interpolates the normalized value between the neighbours and multiplies
                        // by 0.05 to undo the factor 20. Digit 331 between 0 and 662 gives 600 /
                        // 662 * 331 = 300, i.e. 15 °C.
                        _dblGetTemp = ((x / y * w) + WerteTabelle[hilf1].NormWert) * Convert.ToDecimal(0.05);
                    }
                    catch (Exception _Exception)
                    {
                        // If the interpolation throws, the error is logged and the method returns
                        // -99999, the start value.
                        StackTrace sTrace = new StackTrace(true);
                        EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
                    }

                }
                // The result is rounded to three decimals.
                return Math.Round(Convert.ToDouble(_dblGetTemp), 3);
            }

            /// <summary>
            /// Read-only pair built once from digit and temperature; the normalized value and the
            /// resistance are derived in the constructor.
            /// </summary>
            public class PT100WertePaare
            {
                //Klasse für die PT100 Linearisierung

                private Int16 i16_Digit;
                private Int16 i16_NormWert;
                private double dbl_TemperaturWert;
                private double dbl_WiderstandsWert;

                public PT100WertePaare(Int16 param_i16_Digit, double param_dbl_TemperaturWert)
                {
                    i16_Digit = param_i16_Digit;
                    // Convert.ToInt16 rounds to the nearest integer; 30 °C gives 600, and the
                    // table maximum of 850 °C gives 17000, still within Int16.
                    i16_NormWert = Convert.ToInt16(param_dbl_TemperaturWert * 20);
                    dbl_TemperaturWert = param_dbl_TemperaturWert;
                    // 30 °C gives 100 + 0.390802 * 30 - 0.00005802 * 900 = 111.67 Ohm after
                    // rounding.
                    dbl_WiderstandsWert = CalculatePT100Resistance(dbl_TemperaturWert);
                }
                public Int16 Digit
                {
                    get
                    {
                        return i16_Digit;
                    }
                }
                public Int16 NormWert
                {
                    get
                    {
                        return i16_NormWert;
                    }
                }
                public double TemperaturWert
                {
                    get
                    {
                        return dbl_TemperaturWert;
                    }
                }
                public double WiderstandsWert
                {
                    get
                    {
                        return dbl_WiderstandsWert;
                    }
                }
            }


        }

        /// <summary>
        /// Calculation of the temperature by the resistance according to DIN-IEC 751
        /// ------------
        /// PT100 ||
        /// ------------
        /// R(temperature) = R(0 °C) * [1 + A*T + B*T² + C*(T-100)*T^3]
        /// 
        ///       / A = + 3,90802 * 10^-1
        /// with:| B = - 5,802   * 10^-5
        ///       \ C = - 4,2735  * 10^-12
        /// 
        /// For T >= 0: C = 0
        /// 
        /// ---------------
        /// Inverse Function
        /// </summary>
        /// <param name="param_dbl_Resistance"></param>
        /// <returns></returns>
        public static double CalculatePT100Temperature(double param_dbl_Resistance)
        {
            // Only a start value; both branches below overwrite it.
            decimal _T = -99999.99999m;

            // If T is 0 or higher
            if (param_dbl_Resistance >= 100.0)
            {
                // At 100 Ohm and above, R = 100 + C1*T - C2*T² is solved for T with the smaller
                // root: T = C1/(2*C2) - sqrt(C1²/(4*C2²) - (R - 100)/C2). For R = 138.50 this
                // gives 3367.821 - 3267.821 = 100.000 °C.
                decimal _B_AndMinusSBy2C = PT100C1 / (new decimal(2) * PT100C2);
                decimal _B_AndMinusSBy2C_in_PowerOf2 = Convert.ToDecimal(Math.Pow(Convert.ToDouble(PT100C1), 2) / (4.0 * Math.Pow(Convert.ToDouble(PT100C2), 2)));
                decimal _ResistanceRMinus100ByC = Convert.ToDecimal(Convert.ToDecimal(param_dbl_Resistance - 100.0) / PT100C2);
                _T = _B_AndMinusSBy2C - Convert.ToDecimal(Math.Sqrt(Convert.ToDouble(_B_AndMinusSBy2C_in_PowerOf2 - _ResistanceRMinus100ByC)));
            }
            // If T is negative
            else
            {
                // Below 100 Ohm the temperature comes from a fifth-order polynomial in the
                // resistance instead of inverting the full curve.
                _T = Convert.ToDecimal((1.597 * 1e-10) * Math.Pow(param_dbl_Resistance, 5))
                        - Convert.ToDecimal((2.951 * 1e-8) * Math.Pow(param_dbl_Resistance, 4))
                        - Convert.ToDecimal((4.784 * 1e-6) * Math.Pow(param_dbl_Resistance, 3))
                        + Convert.ToDecimal((2.613 * 1e-3) * Math.Pow(param_dbl_Resistance, 2))
                        + Convert.ToDecimal(2.219) * Convert.ToDecimal(param_dbl_Resistance)
                        - Convert.ToDecimal(2.419 * 1e2);
            }

            // Rounded to three decimals; decimal rounding is half to even.
            return Convert.ToDouble(Math.Round(_T, 3));
        }

        /// <summary>
        /// Calculation of the resistance by the temperature according to DIN-IEC 751
        /// ------------
        /// PT100 ||
        /// ------------
        /// R(temperature) = R(0 °C) * [1 + A*T + B*T² + C*(T-100)*T^3]
        /// 
        ///       / A = + 3,90802 * 10^-1
        /// with:| B = - 5,802   * 10^-5
        ///       \ C = - 4,2735  * 10^-12
        /// 
        /// For T >= 0: C = 0
        /// </summary>
        /// <param name="param_dbl_Temperature">Tempearature</param>
        /// <returns></returns>
        public static double CalculatePT100Resistance(double param_dbl_Temperature)
        {
            decimal _Resistance = -99999.99999m;

            // If T is 0 or higher
            if (param_dbl_Temperature >= 0.0)
            {
                // At or above 0 °C only the quadratic part is used: 100 °C gives 100 + 39.0802 -
                // 0.5802 = 138.50 Ohm.
                _Resistance = (PT100C2 * (-1) * Convert.ToDecimal(Math.Pow(param_dbl_Temperature, 2)))
                                        + (PT100C1 * Convert.ToDecimal(param_dbl_Temperature))
                                        + Convert.ToDecimal(100);
            }
            // If T is negative
            else
            {
                // Below 0 °C the term -C3*(T-100)*T³ is added; for -100 °C it is -4.2735e-10 *
                // (-200) * (-1e6) ≈ -0.0855, giving 100 - 39.0802 - 0.5802 - 0.0855 = 60.25 Ohm.
                _Resistance = (PT100C3 * (-1) * ((Convert.ToDecimal(param_dbl_Temperature) - 100) * Convert.ToDecimal(Math.Pow(param_dbl_Temperature, 3))))
                                        - (PT100C2 * Convert.ToDecimal(Math.Pow(param_dbl_Temperature, 2)))
                                        + (PT100C1 * Convert.ToDecimal(param_dbl_Temperature))
                                        + Convert.ToDecimal(100);
            }

            // The resistance is rounded to two decimals of an Ohm.
            return Convert.ToDouble(Math.Round(_Resistance, 2));
        }

        public static Image ResizeImage(Image param_ImageIncoming, int param_i32_Height)
        {
            try
            {
                // One factor from the wanted height is used for both axes, so the aspect ratio is
                // kept: a 200 x 100 image with height 50 gives factor 0.5 and 100 x 50.
                double _ScalingFactorHeight = param_i32_Height / System.Convert.ToDouble(param_ImageIncoming.Height);
                return Conversions.ResizeImage(param_ImageIncoming, _ScalingFactorHeight, _ScalingFactorHeight);
            }
            catch (Exception _Exception)
            {
                StackTrace sTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + "in File: " + sTrace.GetFrame(0).GetFileName() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
            }
            // On any exception the error is logged and the input image itself is returned.
            return param_ImageIncoming;
        }

        public static Image ResizeImage(Image param_ImageIncoming, int param_i32_Height, int param_i32_Width)
        {
            try
            {
                // Here each axis gets its own factor, so the image can be stretched; the parameter
                // order is height, then width.
                double _ScalingFactorHeight = param_i32_Height / System.Convert.ToDouble(param_ImageIncoming.Height);
                double _ScalingFactorWidth = param_i32_Width / System.Convert.ToDouble(param_ImageIncoming.Width);
                return Conversions.ResizeImage(param_ImageIncoming, _ScalingFactorHeight, _ScalingFactorWidth);
            }
            catch (Exception _Exception)
            {
                StackTrace sTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + "in File: " + sTrace.GetFrame(0).GetFileName() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
            }
            return param_ImageIncoming;
        }

        private static Image ResizeImage(Image param_ImageIncoming, double param_dbl_ScalingFactorHeight, double param_dbl_ScalingFactorWidth)
        {
            try
            {
                int NewHeight = Convert.ToInt32(param_ImageIncoming.Height * param_dbl_ScalingFactorHeight);
                int NewWidth = Convert.ToInt32(param_ImageIncoming.Width * param_dbl_ScalingFactorWidth);
                // Convert.ToInt32 rounds the new sizes to the nearest integer, and Bitmap takes
                // width before height; a size of zero makes the Bitmap constructor throw, which
                // ends in the catch below and returns the input image.
                return new Bitmap(param_ImageIncoming, NewWidth, NewHeight);
            }
            catch (Exception _Exception)
            {
                StackTrace sTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " + sTrace.GetFrame(0).GetMethod().ToString() + "in File: " + sTrace.GetFrame(0).GetFileName() + " in Line: " + sTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
            }
            return param_ImageIncoming;

        }

        public static string GetStringFromASCIIBytes(byte[] param_Byte)
        {
            // Decodes the bytes as UTF-8 and removes every NUL character, so zero padding in
            // fixed-length byte fields disappears from the text.
            return System.Text.Encoding.UTF8.GetString(param_Byte, 0, param_Byte.Length).Replace("\0", "");
        }
        public static string GetStringFromASCIIValue(Int16 param_i16_ASCIIBytes)
        {
            // The low byte comes first: 0x4241 gives bytes 0x41, 0x42 and the text "AB"; a zero
            // high byte is dropped as NUL.
            byte[] _Bytes ={ (byte)(param_i16_ASCIIBytes & 0x00FF), (byte)((param_i16_ASCIIBytes & 0xFF00) >> 8) };
            return GetStringFromASCIIBytes(_Bytes);
        }

        public static string GetStringFromASCIIValue(Int32 param_i32_ASCIIBytes)
        {
            // Four bytes from least to most significant, so the first character of the text comes
            // from the lowest byte.
            byte[] _Bytes ={ (byte)(param_i32_ASCIIBytes & 0x000000FF),
							(byte)((param_i32_ASCIIBytes & 0x0000FF00) >> 8),
							(byte)((param_i32_ASCIIBytes & 0x00FF0000) >> 16), 
							(byte)((param_i32_ASCIIBytes & 0xFF000000) >> 24)
						};
            return GetStringFromASCIIBytes(_Bytes);
        }

        public static byte[] GetASCIIByteFromString(string param_str_TextToConvert)
        {
            // Null or empty text gives this two-byte array, otherwise one byte per character;
            // Encoding.ASCII replaces characters outside ASCII with '?'.
            byte[] _ConvertedString = new byte[2];
            if ((param_str_TextToConvert != null) && (param_str_TextToConvert != ""))
            {
                _ConvertedString = Encoding.ASCII.GetBytes(param_str_TextToConvert);

            }
            return _ConvertedString;
        }
	}
}
