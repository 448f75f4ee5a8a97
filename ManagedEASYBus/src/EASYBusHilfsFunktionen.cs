/*
 * Builds request telegrams for the bus, checks and decodes the bytes that come back, converts
 * measured values, dates and serial numbers, and estimates reply timeouts. A telegram is a run of
 * three-byte groups: the first byte of each group is sent as 0xFF minus its value, the second is
 * sent as is, and the third is a check byte computed by CRC over the first two. The first group
 * holds the address and a header whose bits 1 and 2 give the length class. The builder overloads
 * fill the header through HeaderErzeugen and DatenLaengeErmitteln and the payload through
 * FloatCodieren, OADateFloatCodieren or plain integer splits. The array-based decoders first run
 * CRCBerechnen over the data groups and then reverse the same byte layout. The only shared state
 * is a static flag set by InterneProgrammierungZulassen, which both device builders read to decide
 * whether address 253 is accepted.
 */
using System;
using System.Windows;
using System.Resources;
using ManagedEASYBus;

namespace ManagedEASYBus
{
    /// <summary>
    /// Every member is static and works on values or arrays supplied by the caller, and nothing is
    /// kept between calls apart from the programming flag below. Decoders report problems through
    /// the returned error enum. The telegram builders return null for addresses they do not accept
    /// and throw for commands that have no case.
    /// </summary>
    public static class EASYBusHilfsFunktionen
    {
        #region private Member-Variablen

        /// <summary>
        /// Process-wide switch read by both device telegram builders: address 253 is accepted only
        /// while it is true. It starts false and is changed only by InterneProgrammierungZulassen,
        /// so setting it affects every caller in the process, not only the one that set it.
        /// </summary>
        static bool privbInterneProgrammierungZulassen = false;
        #endregion


        /// <summary>
        /// Folds a signed device error and an accompanying float into one code. Error -36 is
        /// special: the float is truncated and used as the code, so (-36, 123.9) gives 123. Any
        /// other negative error gives its magnitude, so -5 gives 5. Zero or positive errors give 0.
        /// </summary>
        public static long StandardFehlerCodeErzeugen(Int16 ini16Error, double indblFloatWert)
        {
            Int64 lngStandardFehlerCode;

            if (ini16Error == -36)
            {
                // The cast truncates toward zero, so 123.9 becomes 123 and -2.7 becomes -2; this
                // branch does not bound the result to positive values.
                lngStandardFehlerCode = (Int64)indblFloatWert;
            }
            else if (ini16Error < 0)
            {
                // The Int16 is promoted to int before the multiplication, so even -32768 gives
                // 32768 without overflowing.
                lngStandardFehlerCode = -1 * ini16Error;
            }
            else
            {
                lngStandardFehlerCode = 0;
            }

            return lngStandardFehlerCode;          
        }
        //*************************************************************************
        public static long StandardStatusCodeErzeugen(Int32 ini32StatusCode)
        {
            // Widens the 32-bit status without change, so a negative status stays negative: -1
            // gives -1, not 0xFFFFFFFF.
            Int64 lngStandardGeräteStausCode = ini32StatusCode;

            return lngStandardGeräteStausCode;

        }

        //*************************************************************************

        #region Kodierung und Dekodieren der EASYBus-Nachricht

        public static UInt16 UInt16Decodieren(byte inbyByte0, byte inbyByte1)
        {
            UInt16 ui16Integer;

            // Undoes the wire rule for a byte pair. The first byte is stored as 0xFF minus its
            // value, so subtracting it from 255 restores the high byte, and the second byte is the
            // low byte as sent. Example: 0xFE and 0x10 give 0x01 << 8 | 0x10 = 0x0110.
            ui16Integer = (UInt16)(((UInt16)(255 - inbyByte0) << 8) | (UInt16)inbyByte1);

            return ui16Integer;
        }

        /// <summary>
        /// Joins two already decoded 16-bit halves with the first half high, so 0x0123 and 0x4567
        /// give 0x01234567. The inputs come from UInt16Decodieren, so no complement is undone here.
        /// </summary>
        public static UInt32 UInt32Decodieren(UInt16 inui16Wert1, UInt16 inui16Wert2)
        {
            UInt32 uiIntegerWert;

            uiIntegerWert = ((UInt32)inui16Wert1 << 16) | ((UInt32)inui16Wert2);
            return uiIntegerWert;
        }

        /// <summary>
        /// Same join as UInt32Decodieren but into a signed result. A first half of 0x8000 or more
        /// is shifted into bit 31 and makes the value negative, so 0xFFFF and 0xFFFF give -1.
        /// Shifts never raise an overflow, so this needs no unchecked context.
        /// </summary>
        public static Int32 Int32Decodieren(UInt16 inui16Wert1, UInt16 inui16Wert2)
        {
            Int32 i32IntegerWert;

            i32IntegerWert = ((Int32)inui16Wert1 << 16) | ((Int32)inui16Wert2);
            return i32IntegerWert;
        }

        /// <summary>
        /// Reads an integer from a received telegram whose bytes start with the address group. It
        /// checks the data groups with CRCBerechnen first and then accepts only 6 or 9 bytes. A
        /// 6-byte telegram carries 16 bits in bytes 3 and 4. A 9-byte telegram carries 32 bits in
        /// bytes 3, 4, 6 and 7, skipping the check bytes at 5 and 8.
        /// </summary>
        public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen IntegerWertDecodieren(byte[] inbArrEASYBusDatenBytes, byte ini8ByteLaenge, out Int32 outptri32IntegerWert)
        {
            // Assigned first so that every early return leaves the out value defined as 0.
            outptri32IntegerWert = 0;

            // The CRC test runs before the length test, so a telegram shorter than 6 bytes passes
            // it, because CRCBerechnen checks nothing below 6, and is then rejected as a wrong
            // length. Any non-zero result of the cast counts as failure.
            if ((int)CRCBerechnen(inbArrEASYBusDatenBytes, ini8ByteLaenge) != 0)
            {
                return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.CRCCodeFalsch;
            }

            // A 12-byte telegram is rejected here even though CRCBerechnen would have checked its
            // third data group.
            if (ini8ByteLaenge != 6 && ini8ByteLaenge != 9)
            {
                return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
            }

            if (ini8ByteLaenge == 6)
            {
                // The 16-bit value is widened without sign, so 0xFFFF yields 65535, not -1.
                outptri32IntegerWert = (Int32)UInt16Decodieren(inbArrEASYBusDatenBytes[3], inbArrEASYBusDatenBytes[4]);
            }
            else if (ini8ByteLaenge == 9)
            {
                UInt16 ui16Wert1 = UInt16Decodieren(inbArrEASYBusDatenBytes[3], inbArrEASYBusDatenBytes[4]);
                UInt16 ui16Wert2 = UInt16Decodieren(inbArrEASYBusDatenBytes[6], inbArrEASYBusDatenBytes[7]);
                // Example: bytes 3, 4, 6 and 7 of 0xED, 0x34, 0xA9 and 0x78 give halves 0x1234 and
                // 0x5678, and so 0x12345678.
                outptri32IntegerWert = Int32Decodieren(ui16Wert1, ui16Wert2);
            }

            return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
        }

        //**************************************************************************
        public static byte CRC(byte inbyByte0, byte inbyByte1)
        {
            byte by_return = 0;
            // Builds the 16-bit working word from the two bytes as they appear on the wire. The
            // first argument is the plain value of a complemented byte, so 255 minus it gives the
            // byte as sent: CRC(address, header) runs over 0xFF - address, which is what byte 0
            // holds. Every caller in this class passes the un-complemented first value for this
            // reason.
            UInt16 ui16Crc = (UInt16)((UInt16)(255 - inbyByte0) << 8 | (UInt16)inbyByte1);
            unchecked
            {
                // Moves all 16 bits through the register. Whenever the top bit is set before a
                // shift, 0x0700 is XORed in afterwards, which touches only the high byte with
                // 0x07. After 16 rounds the high byte holds the check value, and the UInt16 casts
                // drop the bit shifted out at the top.
                for (UInt16 i = 0; i < 16; i++)
                {
                    if ((ui16Crc & 0x8000) == 0x8000)
                    {
                        ui16Crc = (UInt16)((UInt16)(ui16Crc << 1) ^ 0x0700);
                    }
                    else
                    {
                        ui16Crc <<= 1;
                    }
                }
            }

            // The high byte is returned as 255 minus its value. Receivers compare the check byte
            // on the wire directly against this result, as CRCBerechnen does.
            by_return = (byte)(255 - (ui16Crc >> 8));
            return by_return;
        }

        /// <summary>
        /// Checks the data groups of a received telegram. For each group that lies fully inside
        /// ini8ByteLaenge (bytes 3–5, 6–8 and 9–11) it recomputes CRC over the first two bytes and
        /// compares the result with the third. The address group's check byte at index 2 is not
        /// tested here. Lengths under 6 check nothing and return OK, and the first mismatch returns
        /// CRCCodeFalsch. The array must hold at least ini8ByteLaenge bytes, up to 12, or indexing
        /// throws.
        /// </summary>
        public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen CRCBerechnen(byte[] inPtrEASYBusDatenBytes, byte ini8ByteLaenge)
        {
            // 0xFF minus byte 3 turns the received byte back into its plain value, which CRC
            // complements again, so the check runs over the bytes exactly as received.
            if (ini8ByteLaenge >= 6 && inPtrEASYBusDatenBytes[5] != CRC((byte)(0xFF - inPtrEASYBusDatenBytes[3]), inPtrEASYBusDatenBytes[4]))
            {
                return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.CRCCodeFalsch;
            }
            if (ini8ByteLaenge >= 9 && inPtrEASYBusDatenBytes[8] != CRC((byte)(0xFF - inPtrEASYBusDatenBytes[6]), inPtrEASYBusDatenBytes[7]))
            {
                return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.CRCCodeFalsch;
            }
            if (ini8ByteLaenge >= 12 && inPtrEASYBusDatenBytes[11] != CRC((byte)(0xFF - inPtrEASYBusDatenBytes[9]), inPtrEASYBusDatenBytes[10]))
            {
                return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.CRCCodeFalsch;
            }
            return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
        }


        #endregion

        #region FloatWert aus der Datengeneration laut GALRERIO Tabelle

        /// <summary>
        /// Writes an OLE Automation date as a count of whole seconds after 35431.0 into four bytes
        /// at offsets +0, +1, +3 and +4. Offsets +2 and +5 are left for the check bytes, which the
        /// caller computes. A value outside the accepted range writes nothing and returns
        /// WertAusserhalbDesGueltigenBereichs, so the buffer keeps whatever it held before.
        /// </summary>
        public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen OADateFloatCodieren(byte[] refi8PtrByte, Int32 ini32ArrayPosition, /*in*/ double indblOADate)
        {
            EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen eRueckgabe = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.NichtInitialisiert;

            if (indblOADate < 35431.0 || indblOADate > 85141.26963)
            {
                eRueckgabe = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.WertAusserhalbDesGueltigenBereichs;
            }
            else
            {
	            // The tiny addend keeps a product such as 86399.9999999, caused by float rounding,
	            // from truncating one second short; a date one day past the base gives 86400. The
	            // cast truncates, so fractions of a second are dropped.
	            UInt64 ui64DezimalDatum = (UInt64)(0.000001 + ((indblOADate - 35431.0) * 86400.0));
                // The count is written big-endian over two groups: the lowest byte goes to +4
                // plain, the next to +3 complemented, the third to +1 plain and the top byte to +0
                // complemented. Example: 86400 = 0x00015180 gives 0xFF, 0x01 at +0 and +1 and
                // 0xAE, 0x80 at +3 and +4. Only the low 32 bits of the count reach the buffer.
                refi8PtrByte[ini32ArrayPosition + 4] = (byte)(ui64DezimalDatum);
                ui64DezimalDatum >>= 8;
                refi8PtrByte[ini32ArrayPosition + 3] = (byte)(ui64DezimalDatum ^ 0xFF);
                ui64DezimalDatum >>= 8;
                refi8PtrByte[ini32ArrayPosition + 1] = (byte)(ui64DezimalDatum);
                ui64DezimalDatum >>= 8;
                refi8PtrByte[ini32ArrayPosition + 0] = (byte)(ui64DezimalDatum ^ 0xFF);
                eRueckgabe = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
            }
            return eRueckgabe;
        }
        #region OAdate

        /// <summary>
        /// Reads a date from a telegram of at least 12 bytes. The length is tested before the CRC,
        /// so shorter input is rejected without reading the check bytes. The date comes from bytes
        /// 6, 7, 9 and 10, the same positions the clock-setting builder fills through
        /// OADateFloatCodieren at offset 6.
        /// </summary>
        public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen OADateFloatDecodieren(byte[] inPtrEASYBusDatenBytes, byte inbyByteLaenge, out double outdblOADate)
        {
            outdblOADate = 0.0;

            if (inbyByteLaenge < 12)
            {
                return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
            }

            if ((int)CRCBerechnen(inPtrEASYBusDatenBytes, inbyByteLaenge) != 0)
            {
                return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.CRCCodeFalsch;
            }

            return OADateFloatDecodieren(inPtrEASYBusDatenBytes[6], inPtrEASYBusDatenBytes[7], inPtrEASYBusDatenBytes[9], inPtrEASYBusDatenBytes[10], out outdblOADate);
        }

        /// <summary>
        /// Reverses OADateFloatCodieren. The complemented bytes 6 and 9 are flipped back with XOR
        /// 0xFF, and the four bytes are joined high to low into a seconds count, which is divided
        /// by 86400 and added to 35431.0. Example: 0xFF, 0x01, 0xAE and 0x80 give 0x00015180 =
        /// 86400 seconds, one day after the base. No range check is made, so every input returns
        /// OK.
        /// </summary>
        public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen OADateFloatDecodieren(byte inbyByte6, byte inbyByte7, byte inbyByte9, byte inbyByte10, out double outdblOADate)
        {
            UInt64 ui64DezimalDatum = (byte)(inbyByte6 ^ 0xFF);
            ui64DezimalDatum = (ui64DezimalDatum << 8) | inbyByte7;
            ui64DezimalDatum = (ui64DezimalDatum << 8) | (byte)(inbyByte9 ^ 0xFF);
            ui64DezimalDatum = (ui64DezimalDatum << 8) | inbyByte10;

            double dbl = (double)ui64DezimalDatum / 86400.0;
            outdblOADate = dbl + 35431.0;

            return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
        }


        /// <summary>
        /// Builds a DateTime of Kind Unspecified from the parts and returns its OLE Automation
        /// value. The DateTime constructor throws ArgumentOutOfRangeException for impossible parts
        /// such as month 13 or February 30. The sbyte parameters cap month, day and time parts at
        /// 127 before that check is reached.
        /// </summary>
        public static double InOADateKonvertieren(Int16 ini16Jahr, sbyte ini8Monat, sbyte ini8Tag, sbyte ini8Stunde, sbyte ini8Minute, sbyte ini8Sekunde)
        {
            double dblOADate = 0.0;

            DateTime dtTime = new DateTime(ini16Jahr, ini8Monat, ini8Tag, ini8Stunde, ini8Minute, ini8Sekunde);

            dblOADate = dtTime.ToOADate();

            return dblOADate;
        }

        public static string OADateAlsTextGenerieren(double indblOADate)
        {
            string strOADate = "";

            // FromOADate throws ArgumentException for values outside the OLE date range. In the
            // pattern, ':' stands for the culture's time separator, so the output can vary with
            // culture, and ffff shows ten-thousandths of a second.
            strOADate = DateTime.FromOADate(indblOADate).ToString("yyyy-MM-dd HH:mm:ss.ffff");

            return strOADate;
        }

        /// <summary>
        /// Turns a local time into the form used on the logger. With the flag set it keeps the
        /// local wall clock and only removes any daylight-saving shift; without the flag it
        /// converts to UTC. ToUniversalTime treats a Kind of Local or Unspecified as local time and
        /// leaves a Utc value unchanged. ConvertLoggerTimeToUTCTime is the matching reverse path.
        /// </summary>
        public static DateTime ConvertToLoggerTime(DateTime indtTime, bool inbUseGSOFTTimeFormat)
        {
            DateTime convertedTime = indtTime;

            if(inbUseGSOFTTimeFormat)
            {
                convertedTime = ConvertLocalTimeToGSoftTime(indtTime);
            }
            else
            {
                // Convert to UTC
                convertedTime = indtTime.ToUniversalTime();
            }

            return convertedTime;
        }

        /// <summary>
        /// Reverse of ConvertToLoggerTime. With the flag set the daylight shift is added back and
        /// the result is converted to UTC. Without the flag the value is taken as UTC already and
        /// returned untouched, Kind included.
        /// </summary>
        public static DateTime ConvertLoggerTimeToUTCTime(DateTime indtTime, bool inbUseGSOFTTimeFormat)
        {
            DateTime utcTime = indtTime;
            if (inbUseGSOFTTimeFormat)
            {
                utcTime = ConvertFromGSoftTime(indtTime).ToUniversalTime();
            }
            return utcTime;
        }

        /// <summary>
        /// Example: in a zone with a one-hour daylight delta, 14:00 in summer becomes 13:00 and
        /// 14:00 in winter stays 14:00. Zones that do not use daylight saving pass the value
        /// through unchanged.
        /// </summary>
        static DateTime ConvertLocalTimeToGSoftTime(DateTime indtTime)
        {
            DateTime convertedTime = indtTime;

            TimeSpan daylight = new TimeSpan(0);

            if (TimeZoneInfo.Local.SupportsDaylightSavingTime && TimeZoneInfo.Local.IsDaylightSavingTime(convertedTime))
            {
                // The delta is negated so that Add below subtracts it. GetDaylightChanges supplies
                // the delta for the value's calendar year.
                daylight = TimeZone.CurrentTimeZone.GetDaylightChanges(convertedTime.Year).Delta.Negate();
            }
            convertedTime = convertedTime.Add(daylight);

            return convertedTime;
        }

        /// <summary>
        /// Adds the daylight delta back when the passed time falls inside daylight saving, so 13:00
        /// in summer with a one-hour delta returns 14:00. The test is made on the passed value
        /// itself, which in this form is already standard time.
        /// </summary>
        static DateTime ConvertFromGSoftTime(DateTime indtGSoftTime)
        {
            DateTime convertedTime = indtGSoftTime;

            TimeSpan daylight = new TimeSpan(0);

            if (TimeZoneInfo.Local.SupportsDaylightSavingTime && TimeZoneInfo.Local.IsDaylightSavingTime(convertedTime))
            {
                daylight = TimeZone.CurrentTimeZone.GetDaylightChanges(convertedTime.Year).Delta;
            }
            convertedTime = convertedTime.Add(daylight);

            return convertedTime;
        }
        #endregion
        #region FloatWert
        /// <summary>
        /// Scales the value by 10 to the power of the decimal position and writes it in one of two
        /// formats. The short 2-byte format goes to +0 and +1; the extended 4-byte format goes to
        /// +0, +1, +3 and +4. The check bytes at +2 and +5 are left to the caller. Nothing checks
        /// that the array is long enough for the chosen format, and OK is always returned.
        /// </summary>
        public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen FloatCodieren(ref byte[] refbyArrByte, Int32 i32ArrayPosition, double inFloatWert, bool inbErweitertesFormat, Int16 ini16DezimalPunktPosition)
		{
			// Example: 21.5 at position 1 gives 215.0; a negative position divides instead.
			double dblValue = inFloatWert * Math.Pow(10, ini16DezimalPunktPosition);

			if (false == inbErweitertesFormat)
			{
				// Adding 2048 and then truncating means the short format holds scaled values from
				// -2048 upward, rounded down. Example: 21.46 at position 1 gives 214.6 + 2048 =
				// 2262.6, stored as 2262, which decodes as 21.4.
				UInt16 wuVar2 = (UInt16)(dblValue + 2048);

                byte byVar4 = (byte)(wuVar2 >> 8);

				// Only six bits of the high byte stay for the value, which makes a 14-bit field;
				// the top two bits carry the decimal position, so only positions 0 to 3 survive
				// the byte cast. Example: 21.5 at position 1 is 2263 = 0x08D7, whose high byte
				// becomes 0x08 | 0x40 = 0x48, sent as 0xB7 followed by 0xD7.
				byVar4 &= 63;
				byVar4 |= (byte)(ini16DezimalPunktPosition << 6);
				refbyArrByte[i32ArrayPosition + 0] = (byte)(0xFF - byVar4);
				refbyArrByte[i32ArrayPosition + 1] = (byte)(wuVar2 & 0xFF);
			}
			else
			{
				// Extended format. The value is rounded with Math.Round, whose default sends
				// halves to the even neighbour (2.5 to 2), then the offset 33554432 is subtracted
				// and the result is cut to 27 bits with wrap-around. Example: 12.5 at position 1
				// gives 125, and 125 - 33554432 wraps to 0xFE00007D, which the mask turns into
				// 0x0600007D.
				UInt32 dwVar1 = (UInt32)(Int32)Math.Round(dblValue) - 33554432u;
                dwVar1 &= 0x7FFFFFF;
                // The decimal position plus 15 fills the top five bits, 27 to 31. Position 1 gives
                // 16 << 27 = 0x80000000, so the word above becomes 0x8600007D.
                UInt32 dwVar2 = (UInt32)ini16DezimalPunktPosition;
				dwVar2 += 15;
                dwVar2 <<= 27; //-> in 5 Bit schreiben

				dwVar1 |= dwVar2;
                byte byVar3;
			    // Bytes go out high to low, with the first byte of each pair complemented:
			    // 0x8600007D becomes 0x79, 0x00 at +0 and +1 and 0xFF, 0x7D at +3 and +4.
			    byVar3 = (byte)(0xFF & (dwVar1 >> 24));
				refbyArrByte[i32ArrayPosition + 0] = (byte)(0xFF - byVar3);
				byVar3 = (byte)(0xFF & (dwVar1 >> 16));
                refbyArrByte[i32ArrayPosition + 1] = byVar3;
				byVar3 = (byte)(0xFF & (dwVar1 >> 8));
                refbyArrByte[i32ArrayPosition + 3] = (byte)(0xFF - byVar3);
				byVar3 = (byte)(0xFF & dwVar1);
                refbyArrByte[i32ArrayPosition + 4] = byVar3;
            }
			return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
		}
        //Umrechnungsformel für den Wert und den Exponenten laut GSOFT-Tabelle GALRERIO 3000 Serie-Datenkommunikation
        public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen GALRERIOFloatDekodieren32(byte Byte1, byte Byte2, byte Byte3, byte Byte4, out double outdblFliesspunkt, out Int16 outi16Dezimalpunkt)
		{
			// Decodes four bytes, none of them complemented, as a 27-bit value field plus a 5-bit
			// exponent field taken from the top of Byte1. On the value path the returned status
			// stays NichtInitialisiert, because nothing below replaces it. Only the error-code
			// path returns a different status, RueckgabewertIstFehlercode.
			EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen eFehler = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.NichtInitialisiert;
			UInt32 ui32Int = 0;
			double dblZahl = 0.0;
			int iPostitionDp = 0;

			outdblFliesspunkt = (double)0;
			outi16Dezimalpunkt = (Int16)0;

			//Wert zusammensetzen
			ui32Int = 0;
			// The bytes join high to low, so Byte1 lands in bits 24–31. Its top five bits form the
			// exponent field, which the mask below strips from the value.
			ui32Int |= Byte1; ui32Int <<= 8;
			ui32Int |= Byte2; ui32Int <<= 8;
			ui32Int |= Byte3; ui32Int <<= 8;
			ui32Int |= Byte4;
			//Wert-Nutzbits ausmaskieren
			ui32Int &= 0x7FFFFFF;

			//exponent ausrechnen
			iPostitionDp = Byte1;
            if ((iPostitionDp & 0x07) != 0)
            {
                iPostitionDp |= 0xFF00;
            }
			//unteren 3 Bits raus schieben und durch Versatz wird negativ in positiv gewandelt also Wert + 15
            iPostitionDp >>= 3;

			// The field is Byte1's top five bits; adding 15 and keeping five bits works modulo 32.
			// Example: Byte1 0x98 has field 19, and 19 + 15 = 34 leaves 2.
			iPostitionDp += 15;
			//0001 1111  Bit-Mask  nur 5 Bit für den Datacode nutzbar
			iPostitionDp &= 0x1F;

			// A 27-bit field at or above 133554432 is an error code, not a measurement. Below that
			// threshold the field is a signed 27-bit number whose bit 26 is the sign.
			if ((Int32)ui32Int < 133554432)
			{
                // Wenn das Vorzeichenbit vorhanden ist dann ist der Wert negativ
                if ((ui32Int & 0x4000000) == 0x4000000)
                {
                    // Sign extension: setting bits 27–31 turns the 27-bit two's complement into a
                    // 32-bit one before the offset is removed.
                    ui32Int |= 0xF8000000;
                }
        		//der Versatz der Umrechnung
				ui32Int -= 33554432;
			}
            else
			{
				// Error path: both offsets are removed, so a field of 133554437 reports 5 while
				// the decimal position stays 0. The 32-bit value encoder below builds such fields
				// from inputs of 2000 and above; 2005 gives exactly this 133554437.
				ui32Int -= 33554432;
				ui32Int -= 100000000;
				outdblFliesspunkt = ui32Int;
				eFehler = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode;
				return eFehler;
			}

			dblZahl = (Int32)ui32Int;
            // Both branches divide by 10 to the power of the exponent, so a field of 1234 with
            // exponent 2 yields 12.34. The field is read as signed, so sign-extended values stay
            // negative.
            if (iPostitionDp == 2)
            {
                dblZahl /= 100.0;
                outdblFliesspunkt = dblZahl;
                outi16Dezimalpunkt = (Int16)(iPostitionDp);
            }
            else
            {
                dblZahl /= Math.Pow(10, iPostitionDp);
                outdblFliesspunkt = dblZahl;
                outi16Dezimalpunkt = (Int16)(iPostitionDp);
            }

            return eFehler;
		}
		/// <summary>
        /// <para>Umrechnungsroutine laut GSOFT-Tabelle für die Berechnung von einem Double-Wert in HexWert mit den Stellen vor und nach dem Dezimalpunkt</para>
        /// </summary>
		public static UInt32 GALRERIOWertFuerEasybusCodieren32(double indblWert, Int16 inDP, out byte outByte1, out byte outByte2, out byte outByte3, out byte outByte4)
		{
			// Every path below overwrites all four out bytes, so these 0xFF defaults never reach
			// the caller. The returned word carries the same bits as the four bytes, with Byte1
			// highest.
			outByte1 = 0xFF;
			outByte2 = 0xFF;
			outByte3 = 0xFF;
			outByte4 = 0xFF;

            UInt32 ui32Wert;
            Int16 i16Zahl;

            // Inputs of 2000 and more take the error-code branch at the bottom. Only values below
            // 2000 are range-checked and scaled.
            if (indblWert < 2000)
            {
                // Values under -33554432 are replaced by a fixed word at or above the 133554432
                // error threshold, so a decoder reports them as an error instead of a wrapped
                // measurement.
                if ((indblWert <= 99999999) && (indblWert >= -33554432))
                {
                    Int32 i32DP = (Int32)inDP;
                    // Only positions 1, 2 and 3 scale the value. Position 0 and any other position
                    // leave it unscaled, while the exponent field below still records the position
                    // that was passed.
                    switch (i32DP)
                    {
                        case 1:
                            {
                                indblWert *= 10;
                                break;
                            }
                        case 2:
                            {
                                indblWert *= 100;
                                break;
                            }
                        case 3:
                            {
                                indblWert *= 1000;
                                break;
                            }
                    }

                    // Math.Round sends halves to the even neighbour. The offset and 27-bit mask
                    // are the same as in the extended FloatCodieren path, so -5 at position 0
                    // gives 0x05FFFFFB.
                    ui32Wert = (UInt32)(Int32)Math.Round(indblWert);
                    ui32Wert -= 33554432;
                    ui32Wert &= 0x7FFFFFF;
                }
                else
                {
                    ui32Wert = 133570803;
                }
            }
            else
            {

                // For error-code inputs the whole part above 2000 is added to both offsets. 2005
                // gives 5 + 100000000 + 33554432 = 133554437, and 2005.9 gives the same because
                // the cast truncates.
                i16Zahl = (Int16)(indblWert - 2000);
                ui32Wert = (UInt32)(i16Zahl + 100000000 + 33554432);
            }

            UInt32 ui32Exponent;
            // The exponent goes into the top five bits, so position 2 gives 17 << 27 = 0x88000000.
            // On the measurement path the mask above has already cleared bits 27–31 of the value,
            // so the OR cannot collide with it.
            ui32Exponent = (UInt32)((inDP + 15) << 27);

            ui32Wert |= ui32Exponent;

            // The word is split high to low without complementing, unlike FloatCodieren, so these
            // bytes are not in wire form.
            outByte4 = (byte)((UInt32)0xFF & ui32Wert);
			outByte3 = (byte)((UInt32)0xFF & (ui32Wert >> 8));
			outByte2 = (byte)((UInt32)0xFF & (ui32Wert >> 16));
			outByte1 = (byte)((UInt32)0xFF & (ui32Wert >> 24));

            return ui32Wert;
        }

		/// <summary>
		/// Short-format shortcut that writes into a caller's telegram at the given offset; the
		/// builders use it for their 2-byte value fields.
		/// </summary>
		public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen FloatCodieren(ref byte[] refbyArrByte, Int32 i32ArrayPosition, double inFloatWert, Int16 ini16DezimalPunktPosition)
		{
            return FloatCodieren(ref refbyArrByte, i32ArrayPosition, inFloatWert, false, ini16DezimalPunktPosition);
		}
		/// <summary>
		/// Writes the short format into a two-byte array. If the caller's array has any other
		/// length, ref replaces it with a new one; a null array throws NullReferenceException at
		/// the Length test.
		/// </summary>
		public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen FloatCodieren(ref byte[] refbyArrByte, double inFloatWert, Int16 ini16DezimalPunktPosition)
		{
            if (2 != refbyArrByte.Length)
            {
                refbyArrByte = new byte[2];
            }
			return FloatCodieren(ref refbyArrByte, 0, inFloatWert, false, ini16DezimalPunktPosition);
		}
        public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen FloatCodieren(out Int32 outi32IntegerWert, double inFloatWert, Int16 ini16DezimalPunktPosition)
		{
            byte[] arrby = new byte[2];

			EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen eFehler = FloatCodieren(ref arrby, inFloatWert, ini16DezimalPunktPosition);
            // Subtraction binds tighter than the shift, so this reads (0xFF - arrby[0]) << 8 |
            // arrby[1] and un-complements the first byte into the high half. Example: 21.5 at
            // position 1 is sent as 0xB7, 0xD7 and returned as 0x48D7.
            outi32IntegerWert = 0xFF - arrby[0] << 8 | arrby[1];

			return eFehler;
		}

		/// <summary>
		/// Decodes the extended format written by FloatCodieren from bytes 0, 1, 3 and 4 of the
		/// value field, skipping the check byte between the pairs. The decimal position is the top
		/// five bits minus 15. A negative position is reported as
		/// UebertragungsfehlerDezimalpunktInformationUngueltig with the value left at 0.
		/// </summary>
		public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen FloatDecodieren(byte inbyByte0, byte inbyByte1, byte inbyByte3, byte inbyByte4, out double outdblFloatWert, out Int16 outi16DezimalPunktPosition)
		{
			EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen eFehler = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.AntwortKannNichtDekodiertWerden;

			outdblFloatWert = 0.0;
            outi16DezimalPunktPosition = 0;

			UInt16 ui16Integer = UInt16Decodieren(inbyByte0, inbyByte1);
			UInt16 ui16Wert2 = UInt16Decodieren(inbyByte3, inbyByte4);

			// UInt16Decodieren undoes each complement, so the word equals what FloatCodieren built
			// before splitting it: 0x79, 0x00, 0xFF, 0x7D give 0x8600007D.
			UInt32 ui32Integer = UInt32Decodieren(ui16Integer, ui16Wert2);
			//Nutzbits Wert und Vorzeichen behalten, alle andere Bits werden gelöscht
			ui32Integer &= 0x07FFFFFF;
			//Prüfung ob Integer-Wert
            if (ui32Integer < 133554432)
            {
                //Dez.-Pkt und Exponent werden losgelöst
                outi16DezimalPunktPosition = (Int16)(((0xff - inbyByte0) >> 3) - 15);
                // 0xFF minus byte 0 restores the top byte, and its top five bits minus 15 give the
                // position: 0x86 >> 3 = 16, minus 15 gives 1. Fields under 15 come out negative
                // and are rejected.
                if (outi16DezimalPunktPosition < 0)
                {
                    eFehler = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.UebertragungsfehlerDezimalpunktInformationUngueltig;
                }
                else
                {
                    // The 27-bit field is sign-extended and the offset is added back with 32-bit
                    // wrap-around. Example: 0x0600007D becomes 0xFE00007D and then 0x7D = 125,
                    // which position 1 turns into 12.5.
                    if ((ui32Integer & 0x4000000) == 0x4000000)
                    {
                        ui32Integer |= 0xF8000000;
                    }
                    //Grundwert wird wieder addiert
                    ui32Integer += 33554432;
                    outdblFloatWert = (Int32)ui32Integer;
                    //Faktor mit Potenz für Wert nach Dez.-Pkt wird berechnet
                    double dblFaktor = Math.Pow(10, (double)outi16DezimalPunktPosition);
                    outdblFloatWert = outdblFloatWert / dblFaktor;
                    eFehler = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
                }
            }
            else
            {
                // A field at or above 133554432 is treated as an error code. The value is lowered
                // by 33554432 and by 16352, and the position is forced to 0.
                eFehler = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode;
                outi16DezimalPunktPosition = 0;
                outdblFloatWert = ui32Integer - 33554432.0 - 16352.0;
            }

            return eFehler;
		}


		//*************************************************************************
		public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen FloatDecodieren(byte[] inbArrEASYBusDatenBytes, byte ini8ByteLaenge, out double outdblFloatWert, out Int16 outi16DezimalPunktPosition)
		{
            // Picks the format from the telegram length once the data groups pass CRCBerechnen.
            // Six bytes carry the short format in bytes 3 and 4; nine bytes carry the extended
            // format in bytes 3, 4, 6 and 7. Any other length, 12 included, returns
            // FalscheNachrichtenLaenge with value and position 0.
            outdblFloatWert = 0.0;
            outi16DezimalPunktPosition = 0;

            if ((int)CRCBerechnen(inbArrEASYBusDatenBytes, ini8ByteLaenge) != 0)
            {
                return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.CRCCodeFalsch;
            }

            if (ini8ByteLaenge == 6)
            {
                return FloatDecodieren(inbArrEASYBusDatenBytes[3], inbArrEASYBusDatenBytes[4], out outdblFloatWert, out outi16DezimalPunktPosition);
            }
            else if (ini8ByteLaenge == 9)
            {
                return FloatDecodieren(inbArrEASYBusDatenBytes[3], inbArrEASYBusDatenBytes[4], inbArrEASYBusDatenBytes[6], inbArrEASYBusDatenBytes[7], out outdblFloatWert, out outi16DezimalPunktPosition);
            }

            return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
        }
        public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen FloatDecodieren(byte inbyByte0, byte inbyByte1, out double outdblFloatWert, out Int16 outi16DezimalPunktPosition)
        {
            // The -1 here is only a placeholder, because the called overload assigns the position
            // again on every path.
            outi16DezimalPunktPosition = -1;
            UInt16 usSF = UInt16Decodieren(inbyByte0, inbyByte1);

            return FloatDecodieren(usSF, out outdblFloatWert, out outi16DezimalPunktPosition);
        }
        //*************************************************************************
        public static EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen FloatDecodieren(UInt16 inui16Integer, out double outdblFloatWert, out Int16 outi16DezimalPunktPosition)
        {
            // Short format: the top two bits are the decimal position and the low 14 bits hold the
            // value plus 2048. Fields 16352 to 16383 are error codes, reported as 100000000 to
            // 100000031 with the position left at -1.
            outi16DezimalPunktPosition = -1;
            Int16 ss = (Int16)((inui16Integer & 0xC000) >> 14);
            inui16Integer &= 0x3FFF;
           
            if ((inui16Integer >= 16352) &&
                (inui16Integer <= 16383))
            {
                outdblFloatWert = inui16Integer + 100000000.0 - 16352.0;
                return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode;
            }
            else
            {
                // Example: word 0x48D7 gives position 1 and field 0x08D7 = 2263, so (2263 - 2048)
                // / 10 = 21.5. A field of 0 at position 1 decodes as -204.8.
                Int32 ssg = (Int32)Math.Pow(10, ss);
                Int32 s31 = (Int32)(inui16Integer - 2048.0);
                outdblFloatWert = (double)s31 / (double)ssg;
                outi16DezimalPunktPosition = ss;

                return EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
            }
        }
        /// <summary>
        /// Formats with a custom pattern that always shows at least one integer digit. Positions 1
        /// to 100 add exactly that many decimals, so 21.5 at 2 gives 21.50 with the culture's
        /// decimal separator. Position 0, negative positions and positions above 100 give whole
        /// numbers. The leading # signs do not cap the digit count, so 1234567 still prints in
        /// full.
        /// </summary>
        public static string FloatAlsTextGenerieren(double indblFloatWert, Int32 ini32DezimalPunktPosition)
		{
			string strText = "#####0";

			if (ini32DezimalPunktPosition >= 1 && ini32DezimalPunktPosition <= 100)
			{
				strText += ".";
				strText += new string('0', ini32DezimalPunktPosition);
			}

			string strTextWert;
			strTextWert = indblFloatWert.ToString(strText);

			return strTextWert;
		}
		#endregion


		//*********************************************************************
		public static UInt16 MaximaleAntwortZeitErmitteln(EASYBusKnotenBefehle.eEASYBusKnotenBefehl inEASYBusKnotenBefehl, EASYBusPegelWandler.ePegelWandler inPegelWandler)
		{
			// The budget is in milliseconds: 119 + 155 = 274. Converter value 0 doubles it and
			// adds 80, giving 628. The EB3000 member adds 110 instead, giving 384.
			UInt16 ui16MaximaleAntwortZeit = 119; //119 ms

			UInt16 ui16MaximaleTransmitZeitK = 80; //80ms

			//maximale Übertragungszeit für die EASYBusAntwort
			UInt16 ui16MaximaleTransmitZeitEAntwort = 155;

			ui16MaximaleAntwortZeit += ui16MaximaleTransmitZeitEAntwort;
			// The converter is compared by its numeric value 0, so whichever member has that value
			// gets the doubled budget.
			if (0 == (int)inPegelWandler) //RS232 nutzt RS485 in diesem Modus
			{
				//doppelte Signallaufzeit + Sendezeit von PC an den ersten Knoten
				ui16MaximaleAntwortZeit = (UInt16)(ui16MaximaleAntwortZeit + ui16MaximaleAntwortZeit + ui16MaximaleTransmitZeitK);

			}
			if (EASYBusPegelWandler.ePegelWandler.EB3000 == inPegelWandler)
			{
				ui16MaximaleAntwortZeit += 110;//110 ms dann muss RS232-Puffer mitgezählt werden
			}
			return ui16MaximaleAntwortZeit;
		}
		public static UInt16 MaximaleAntwortZeitErmitteln(EASYBusBefehle.eEASYBusBefehl inEASYBusBefehl, EASYBusPegelWandler.ePegelWandler inPegelWandler)
		{
			UInt16 ui16MaximaleAntwortZeit;
			UInt16 ui16Zuschlag = 4;

			//maximale Übertragungszeit für Anfrage und Antwort
			UInt16 ui16MaximaleTransmitZeitEAntwort;

			//Maximale Verarbeitungszeit der Befehle im EASYbus-Gerät
			UInt16 ui16MaximaleVerarbeitungsZeit;

			UInt16 ui16MaximaleTransmitZeitK = 80; //80ms

			// Commands fall into three timing groups. The first two share a 33 ms transfer time
			// with 20 or 10 ms of processing. Every command not listed gets 100 ms of transfer
			// time and 40 ms of processing.
			switch (inEASYBusBefehl)
			{
				case EASYBusBefehle.eEASYBusBefehl.AnzeigeWertLesen:
				case EASYBusBefehle.eEASYBusBefehl.SystemStatusLesen:
				case EASYBusBefehle.eEASYBusBefehl.MinWertSpeicherLesen:
				case EASYBusBefehle.eEASYBusBefehl.MaxWertSpeicherLesen:
				case EASYBusBefehle.eEASYBusBefehl.SerienNummerLesen:
				case EASYBusBefehle.eEASYBusBefehl.SuchFunktion:
				case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMinLesen:
				case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMaxLesen:
				case EASYBusBefehle.eEASYBusBefehl.AlarmFunktionLesen:
				case EASYBusBefehle.eEASYBusBefehl.Bezeichner01Lesen:
				case EASYBusBefehle.eEASYBusBefehl.Bezeichner23Lesen:
				case EASYBusBefehle.eEASYBusBefehl.Bezeichner45Lesen:
				case EASYBusBefehle.eEASYBusBefehl.Bezeichner67Lesen:
				case EASYBusBefehle.eEASYBusBefehl.Bezeichner89Lesen:
				case EASYBusBefehle.eEASYBusBefehl.BezeichnerABLesen:
				case EASYBusBefehle.eEASYBusBefehl.BezeichnerCDLesen:
				case EASYBusBefehle.eEASYBusBefehl.BezeichnerEFLesen:
				case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMinLesen:
				case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMaxLesen:
				case EASYBusBefehle.eEASYBusBefehl.AnzeigeEinheitLesen:
				case EASYBusBefehle.eEASYBusBefehl.AnzeigeDezimalPunktPositionLesen:
				case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichsMessArtErweiterungLesen:
				case EASYBusBefehle.eEASYBusBefehl.KanalZahlLesen:
				case EASYBusBefehle.eEASYBusBefehl.OffsetKorrekturLesen:
				case EASYBusBefehle.eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungLesen:
				case EASYBusBefehle.eEASYBusBefehl.LoggerZyklusLesen:
				case EASYBusBefehle.eEASYBusBefehl.LoggerZyklusSetzen:
				case EASYBusBefehle.eEASYBusBefehl.AnzahlDerLoggerDatenLesen:
				case EASYBusBefehle.eEASYBusBefehl.LoggerAnzahlDerFilesLesen:
					ui16MaximaleTransmitZeitEAntwort = 33;
					ui16MaximaleVerarbeitungsZeit = 20;
					break;
				case EASYBusBefehle.eEASYBusBefehl.AnzeigeWertSetzen:
				case EASYBusBefehle.eEASYBusBefehl.Bezeichner01Setzen:
				case EASYBusBefehle.eEASYBusBefehl.Bezeichner23Setzen:
				case EASYBusBefehle.eEASYBusBefehl.Bezeichner45Setzen:
				case EASYBusBefehle.eEASYBusBefehl.Bezeichner67Setzen:
				case EASYBusBefehle.eEASYBusBefehl.Bezeichner89Setzen:
				case EASYBusBefehle.eEASYBusBefehl.BezeichnerABSetzen:
				case EASYBusBefehle.eEASYBusBefehl.BezeichnerCDSetzen:
				case EASYBusBefehle.eEASYBusBefehl.BezeichnerEFSetzen:
				case EASYBusBefehle.eEASYBusBefehl.AnzeigeDezimalPunktPositionSetzen:
				case EASYBusBefehle.eEASYBusBefehl.OffsetKorrekturSetzen:
				case EASYBusBefehle.eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungSetzen:
				case EASYBusBefehle.eEASYBusBefehl.LoggerDatenLesen:
				case EASYBusBefehle.eEASYBusBefehl.LoggerAufzeichnungStarten:
				case EASYBusBefehle.eEASYBusBefehl.LoggerLeseZeigerSetzen:
				case EASYBusBefehle.eEASYBusBefehl.LoggerStartStoppZeitLesen:
				case EASYBusBefehle.eEASYBusBefehl.EchtZeitUhrLesen:
				case EASYBusBefehle.eEASYBusBefehl.EchtZeitUhrSetzen:
				case EASYBusBefehle.eEASYBusBefehl.ZeitpunktDerLetzenZeitKorrekturLesen:
				case EASYBusBefehle.eEASYBusBefehl.LoggerFileZeigerSetzen:
				case EASYBusBefehle.eEASYBusBefehl.SensorModulZuruecksetzen:
				case EASYBusBefehle.eEASYBusBefehl.GeraeteSpezifischeFunktion:
				case EASYBusBefehle.eEASYBusBefehl.ProgrammKennungLesen:
					ui16MaximaleTransmitZeitEAntwort = 33;
					ui16MaximaleVerarbeitungsZeit = 10;
					break;
		        default:
					ui16MaximaleTransmitZeitEAntwort = 100;
					ui16MaximaleVerarbeitungsZeit = 40;
					break;
            }
			// The transfer time is counted twice, once for the request and once for the reply,
			// plus a 4 ms margin. The first group gives 20 + 4 + 33 + 33 = 90, the second 80 and
			// the default 244.
			ui16MaximaleAntwortZeit = (UInt16)(ui16MaximaleVerarbeitungsZeit + ui16Zuschlag + ui16MaximaleTransmitZeitEAntwort + ui16MaximaleTransmitZeitEAntwort);
			// Example: a first-group command with converter value 0 gets 90 + 90 + 80 = 260 ms;
			// with the EB3000 member it gets 90 + 110 = 200 ms.
			if (0 == (int)inPegelWandler) //Wenn RS232 verwendet wird
			{
				//doppelte Signallaufzeit + Sendezeit von PC an den ersten Knoten
                ui16MaximaleAntwortZeit = (UInt16)(ui16MaximaleAntwortZeit + ui16MaximaleAntwortZeit + ui16MaximaleTransmitZeitK);
			}
			if (EASYBusPegelWandler.ePegelWandler.EB3000 == inPegelWandler)
			{
				ui16MaximaleAntwortZeit += 110; //110 ms dann muss RS232-Puffer mitgezählt werden
			}
			return ui16MaximaleAntwortZeit;
		}

		//********************************************************************

		#endregion
		//**********************************************************************

		#region BefehlErstellen
		public static EASYBusDLC.eEASYBusDLC DatenLaengeErmitteln(EASYBusBefehle.eEASYBusBefehl inEASYBusBefehl)
        {
            // Maps a command to the length class its request is sent with, which HeaderErzeugen
            // packs into the header. Commands not listed give UngueltigeNachrichtenLaenge.
            EASYBusDLC.eEASYBusDLC EBBefehlLaenge = EASYBusDLC.eEASYBusDLC.UngueltigeNachrichtenLaenge;

            switch (inEASYBusBefehl)
            {
                //3 Byte Telegramm
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeWertLesen:
                case EASYBusBefehle.eEASYBusBefehl.SystemStatusLesen:
                case EASYBusBefehle.eEASYBusBefehl.NoAchnowlede:
                case EASYBusBefehle.eEASYBusBefehl.MinWertSpeicherLesen:
                case EASYBusBefehle.eEASYBusBefehl.MaxWertSpeicherLesen:
                case EASYBusBefehle.eEASYBusBefehl.SerienNummerLesen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeDezimalPunktPositionLesen:
                    EBBefehlLaenge = EASYBusDLC.eEASYBusDLC.DreiByteNachricht;
                    break;

                //6 Byte Telegramm
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeWertSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMinLesen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMaxLesen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmVerzoegerungLesen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmFunktionLesen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner01Lesen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner23Lesen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner45Lesen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner67Lesen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner89Lesen:
                case EASYBusBefehle.eEASYBusBefehl.BezeichnerABLesen:
                case EASYBusBefehle.eEASYBusBefehl.BezeichnerCDLesen:
                case EASYBusBefehle.eEASYBusBefehl.BezeichnerEFLesen:
                case EASYBusBefehle.eEASYBusBefehl.MessBereichMinLesen:
                case EASYBusBefehle.eEASYBusBefehl.MessBereichMaxLesen:
                case EASYBusBefehle.eEASYBusBefehl.MessBereichEinheitLesen:
                case EASYBusBefehle.eEASYBusBefehl.MessBereichDezimalPunktLesen:
                case EASYBusBefehle.eEASYBusBefehl.MessBereichMessartLesen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeMessArtLesen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMinLesen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMaxLesen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeEinheitLesen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichsMessArtErweiterungLesen:
                case EASYBusBefehle.eEASYBusBefehl.KanalZahlLesen:
                case EASYBusBefehle.eEASYBusBefehl.SteigungsKorrekturLesen:
                case EASYBusBefehle.eEASYBusBefehl.OffsetKorrekturLesen:
                case EASYBusBefehle.eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungLesen:
                case EASYBusBefehle.eEASYBusBefehl.AltitudeLesen:
                case EASYBusBefehle.eEASYBusBefehl.AbschaltVerzoegerungLesen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerZyklusLesen:
                case EASYBusBefehle.eEASYBusBefehl.AnzahlDerLoggerDatenLesen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerZustandLesen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerStartStoppZeitLesen:
                case EASYBusBefehle.eEASYBusBefehl.EchtZeitUhrLesen:
                case EASYBusBefehle.eEASYBusBefehl.ZeitpunktDerLetzenZeitKorrekturLesen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerAnzahlDerFilesLesen:
                case EASYBusBefehle.eEASYBusBefehl.SensorModulZuruecksetzen:
                case EASYBusBefehle.eEASYBusBefehl.ProgrammKennungLesen:
				case EASYBusBefehle.eEASYBusBefehl.InterneFunktion:
                    EBBefehlLaenge = EASYBusDLC.eEASYBusDLC.SechsByteNachricht;
                    break;

                //9 Byte Telegramm
                case EASYBusBefehle.eEASYBusBefehl.AdresseZuweisen:
                case EASYBusBefehle.eEASYBusBefehl.SuchFunktion:
                case EASYBusBefehle.eEASYBusBefehl.KonfigurationsFlagLesen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMinSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMaxSetzen:
                case EASYBusBefehle.eEASYBusBefehl.MinWertSpeicherSetzen:
                case EASYBusBefehle.eEASYBusBefehl.MaxWertSpeicherSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmVerzoegerungSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmFunktionSetzen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner01Setzen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner23Setzen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner45Setzen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner67Setzen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner89Setzen:
                case EASYBusBefehle.eEASYBusBefehl.BezeichnerABSetzen:
                case EASYBusBefehle.eEASYBusBefehl.BezeichnerCDSetzen:
                case EASYBusBefehle.eEASYBusBefehl.BezeichnerEFSetzen:
                case EASYBusBefehle.eEASYBusBefehl.KonfigurationsFlagSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeMessArtSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMinSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeEinheitSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeDezimalPunktPositionSetzen:
                case EASYBusBefehle.eEASYBusBefehl.SteigungsKorrekturSetzen:
                case EASYBusBefehle.eEASYBusBefehl.OffsetKorrekturSetzen:
                case EASYBusBefehle.eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AltitudeSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AbschaltVerzoegerungSetzen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerDatenLesen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerZyklusSetzen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerAufzeichnungStarten:
                case EASYBusBefehle.eEASYBusBefehl.LoggerLeseZeigerSetzen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerFileZeigerSetzen:
                case EASYBusBefehle.eEASYBusBefehl.GeraeteSpezifischeFunktion:
                    EBBefehlLaenge = EASYBusDLC.eEASYBusDLC.NeunByteNachricht;
                    break;

                // Setting the clock is classed as variable length; the value builder sends it as
                // 12 bytes.
                case EASYBusBefehle.eEASYBusBefehl.EchtZeitUhrSetzen:
                    EBBefehlLaenge = EASYBusDLC.eEASYBusDLC.VariableNachricht;
                    break;

                default:
                    EBBefehlLaenge = EASYBusDLC.eEASYBusDLC.UngueltigeNachrichtenLaenge;
                    break;
            }
            
            return EBBefehlLaenge;
        }

        /// <summary>
        /// Builds header byte 1. Bits 8 to 11 of the command value move into the high nibble, the
        /// length class goes into bits 1 and 2, and bit 0 stays clear. Example: a command value of
        /// 0x0F12 puts 0xF0 in the high nibble, and the command decoder further down rebuilds
        /// 0x0F00 from that nibble.
        /// </summary>
        public static byte HeaderErzeugen(EASYBusBefehle.eEASYBusBefehl inEASYBusBefehl)
        {
            UInt32 ui32Befehl = (UInt32)inEASYBusBefehl;

            byte byHeader = (byte)((ui32Befehl >> 4) & 0xF0);
            byHeader |= (byte)((byte)DatenLaengeErmitteln(inEASYBusBefehl) << 1);

            return byHeader;
        }

        /// <summary>
        /// Builds request telegrams that carry no value: 3 bytes for plain reads and 6 bytes, with
        /// the command's low byte in byte 3, for the rest. Addresses up to 240, 251 and 255 always
        /// pass. Address 254 passes only for five commands, and 253 only while internal programming
        /// is enabled. Any other address returns null with length -1, and an accepted address with
        /// a command that has no case throws.
        /// </summary>
        public static byte[] EASYBusDatenBytesErmitteln(byte inbyAdresse, EASYBusBefehle.eEASYBusBefehl inEASYBusBefehl, out Int16 outi16ByteLaenge, out bool outbTextVorhanden)
        {
            outbTextVorhanden = false;
            outi16ByteLaenge = -1;
            byte[] arrbyEasybusTelegram = null;
            bool bWorkAroundInternesProtokoll = false;

            // For address 254 only the five commands below pass. Of these, only SystemStatusLesen
            // and ProgrammKennungLesen have a case in the switch further down, so the other three
            // reach its default and throw.
            if( 254 == inbyAdresse)
            {
                switch( inEASYBusBefehl)
                {
                    case EASYBusBefehle.eEASYBusBefehl.SystemStatusLesen: 
                    case EASYBusBefehle.eEASYBusBefehl.KonfigurationsFlagLesen:
                    case EASYBusBefehle.eEASYBusBefehl.KonfigurationsFlagSetzen:
                    case EASYBusBefehle.eEASYBusBefehl.ProgrammKennungLesen:
                    case EASYBusBefehle.eEASYBusBefehl.InterneFunktion:
                        bWorkAroundInternesProtokoll = true;
                        break;

                    default:
                        outi16ByteLaenge = -1;
                        arrbyEasybusTelegram = null;
                        break;
                }
            }

            if (inbyAdresse <= 240 || inbyAdresse == 255 ||
                inbyAdresse == 251 ||
                (254 == inbyAdresse && true == bWorkAroundInternesProtokoll)||
                (253 == inbyAdresse && true == privbInterneProgrammierungZulassen))
            {
	            switch (inEASYBusBefehl)
                {
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeWertLesen:              //Easybus Spec chapter 4.2 and 4.3  //Addresse darf auch Broadcast sein
                    case EASYBusBefehle.eEASYBusBefehl.SystemStatusLesen:             // Protokoll V3.001 Kap 4.6
                    case EASYBusBefehle.eEASYBusBefehl.MinWertSpeicherLesen:
                    case EASYBusBefehle.eEASYBusBefehl.MaxWertSpeicherLesen:
                    case EASYBusBefehle.eEASYBusBefehl.SerienNummerLesen:             // Protokoll V3.001 Kap 4.26
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeDezimalPunktPositionLesen:
                        {
                            outi16ByteLaenge = 3;
                            arrbyEasybusTelegram = new byte[outi16ByteLaenge];
                            // The address byte is sent complemented, so address 1 goes out as
                            // 0xFE.
                            arrbyEasybusTelegram[0] = (byte)(0xFF - inbyAdresse);
                            // The decimal-point read reuses the display-value header, so on the
                            // wire it is identical to a display value read.
                            if (EASYBusBefehle.eEASYBusBefehl.AnzeigeDezimalPunktPositionLesen == inEASYBusBefehl)
                            {
                                arrbyEasybusTelegram[1] = HeaderErzeugen(EASYBusBefehle.eEASYBusBefehl.AnzeigeWertLesen);
                            }
                            else
                            {
                                arrbyEasybusTelegram[1] = HeaderErzeugen(inEASYBusBefehl);
                            }

                            // Check byte over the address group. The address is passed
                            // un-complemented, as CRC expects.
                            arrbyEasybusTelegram[2] = CRC(inbyAdresse, arrbyEasybusTelegram[1]);

                            if (EASYBusBefehle.eEASYBusBefehl.SystemStatusLesen != inEASYBusBefehl)
                            {
                                outbTextVorhanden = true;
                            }
                            break;
                        }

                    case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMinLesen:				//Protokoll V3.002 Kap 8.2
                    case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMaxLesen:             //Protokoll V3.002 Kap 8.2
                    case EASYBusBefehle.eEASYBusBefehl.AlarmVerzoegerungLesen:
                    case EASYBusBefehle.eEASYBusBefehl.AlarmFunktionLesen:
                    case EASYBusBefehle.eEASYBusBefehl.MessBereichMinLesen:
                    case EASYBusBefehle.eEASYBusBefehl.MessBereichMaxLesen:
                    case EASYBusBefehle.eEASYBusBefehl.MessBereichEinheitLesen:
                    case EASYBusBefehle.eEASYBusBefehl.MessBereichDezimalPunktLesen:
                    case EASYBusBefehle.eEASYBusBefehl.MessBereichMessartLesen:
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeMessArtLesen:
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMinLesen:
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMaxLesen:
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeEinheitLesen:
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichsMessArtErweiterungLesen:
                    case EASYBusBefehle.eEASYBusBefehl.KanalZahlLesen:
                    case EASYBusBefehle.eEASYBusBefehl.SteigungsKorrekturLesen:         //Protokoll V3.002 Kap 8.3
                    case EASYBusBefehle.eEASYBusBefehl.OffsetKorrekturLesen:
                    case EASYBusBefehle.eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungLesen:
                    case EASYBusBefehle.eEASYBusBefehl.AltitudeLesen:					//Protokoll V3.002 Kap 8.3
                    case EASYBusBefehle.eEASYBusBefehl.AbschaltVerzoegerungLesen:       //Protokoll V3.002 Kap 8.3

                    case EASYBusBefehle.eEASYBusBefehl.Bezeichner01Lesen:				//EASYBus Spec chapter 4.11
                    case EASYBusBefehle.eEASYBusBefehl.Bezeichner23Lesen:				//EASYBus Spec chapter 4.11
                    case EASYBusBefehle.eEASYBusBefehl.Bezeichner45Lesen:				//EASYBus Spec chapter 4.11
                    case EASYBusBefehle.eEASYBusBefehl.Bezeichner67Lesen:				//EASYBus Spec chapter 4.11
                    case EASYBusBefehle.eEASYBusBefehl.Bezeichner89Lesen:				//EASYBus Spec chapter 4.11
                    case EASYBusBefehle.eEASYBusBefehl.BezeichnerABLesen:				//EASYBus Spec chapter 4.11
                    case EASYBusBefehle.eEASYBusBefehl.BezeichnerCDLesen:				//EASYBus Spec chapter 4.11
                    case EASYBusBefehle.eEASYBusBefehl.BezeichnerEFLesen:				//EASYBus Spec chapter 4.11
                    case EASYBusBefehle.eEASYBusBefehl.LoggerZyklusLesen:				//Protokoll V3.002 Kap 9.14
                    case EASYBusBefehle.eEASYBusBefehl.AnzahlDerLoggerDatenLesen:		//Protokoll V3.002 Kap 9.16
                    case EASYBusBefehle.eEASYBusBefehl.LoggerZustandLesen:				//Protokoll V3.002 Kap 9.24
                    case EASYBusBefehle.eEASYBusBefehl.LoggerStartStoppZeitLesen:       //logger start/stop timing
                    case EASYBusBefehle.eEASYBusBefehl.EchtZeitUhrLesen:
                    case EASYBusBefehle.eEASYBusBefehl.ZeitpunktDerLetzenZeitKorrekturLesen:
                    case EASYBusBefehle.eEASYBusBefehl.LoggerAnzahlDerFilesLesen:
                    case EASYBusBefehle.eEASYBusBefehl.SensorModulZuruecksetzen:         // Protokoll V3.002 Kap 9.17
                    case EASYBusBefehle.eEASYBusBefehl.SensorModulNeuStarten:
                    case EASYBusBefehle.eEASYBusBefehl.ProgrammKennungLesen:			//Anfrage nach Programm Version
                        {
                            //DLC 6 Bytes
                            outi16ByteLaenge = 6;
                            arrbyEasybusTelegram = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegram[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegram[1] = HeaderErzeugen(inEASYBusBefehl);
                            arrbyEasybusTelegram[2] = CRC(inbyAdresse, arrbyEasybusTelegram[1]);
                            // Byte 3 holds the command's low byte complemented and byte 4 is 0. A
                            // low byte of 0x12 goes out as 0xED, 0x00 followed by CRC(0x12, 0x00).
                            // The command's higher bits travel only in the header nibble.
                            arrbyEasybusTelegram[3] = (byte)((0xFF - (int)inEASYBusBefehl) & 0xFF);
                            arrbyEasybusTelegram[4] = (byte)0x00;
                            arrbyEasybusTelegram[5] = CRC((byte)(0xFF - arrbyEasybusTelegram[3]), arrbyEasybusTelegram[4]);
                           
                            switch (inEASYBusBefehl)
                            {
                                case EASYBusBefehle.eEASYBusBefehl.AlarmVerzoegerungLesen:
                                case EASYBusBefehle.eEASYBusBefehl.AlarmFunktionLesen:
                                case EASYBusBefehle.eEASYBusBefehl.MessBereichDezimalPunktLesen:
                                case EASYBusBefehle.eEASYBusBefehl.AnzeigeDezimalPunktPositionLesen:
                                case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichsMessArtErweiterungLesen:
                                case EASYBusBefehle.eEASYBusBefehl.KanalZahlLesen:
                                case EASYBusBefehle.eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungLesen:
                                case EASYBusBefehle.eEASYBusBefehl.AbschaltVerzoegerungLesen:
                                case EASYBusBefehle.eEASYBusBefehl.LoggerZyklusLesen:
                                case EASYBusBefehle.eEASYBusBefehl.AnzahlDerLoggerDatenLesen:
                                case EASYBusBefehle.eEASYBusBefehl.LoggerStartStoppZeitLesen:
                                case EASYBusBefehle.eEASYBusBefehl.LoggerAnzahlDerFilesLesen:
                                case EASYBusBefehle.eEASYBusBefehl.SensorModulZuruecksetzen:
                                case EASYBusBefehle.eEASYBusBefehl.SensorModulNeuStarten:
                                    {
                                        outbTextVorhanden = false;  
                                        break;
                                    }                      
                                 default:
                                    {
                                        //Daher muß das BitFlag Text Vorhanden gesetzt sein.
                                        outbTextVorhanden = true;
                                        break;
                                    }
                            }
                            break;
                        }
                    // Same 3-byte form as the plain reads, with this command's own header and the
                    // flag left false.
                    case EASYBusBefehle.eEASYBusBefehl.NoAchnowlede:              //no response according to Chapter 4.1.1 easybus protocol specification
                    {
                        outi16ByteLaenge = 3;
                        arrbyEasybusTelegram = new byte[outi16ByteLaenge];
                        arrbyEasybusTelegram[0] = (byte)(0xFF - inbyAdresse);
                        arrbyEasybusTelegram[1] = HeaderErzeugen(inEASYBusBefehl);
                        arrbyEasybusTelegram[2] = CRC(inbyAdresse, arrbyEasybusTelegram[1]);
                        break;
                    }
					// Any command without a case here throws, including the value-carrying ones
					// when they are passed to this overload directly.
					default:
						{
							throw new Exception("Not implemented");
						}
                }
            }
            // Stays null, with length -1, when the address was not accepted.
            return arrbyEasybusTelegram;
        }

        public static byte[] EASYBusDatenBytesErmitteln(byte inbyAdresse, EASYBusBefehle.eEASYBusBefehl inEASYBusBefehl, double indblFloatWert, Int32 ini32IntegerWert, out Int16 outi16ByteLaenge, out bool outbTextVorhanden)
        {
			// Forwards with the short value format; the extended format is chosen only through the
			// overload that takes the extra flag.
			return EASYBusDatenBytesErmitteln(inbyAdresse, inEASYBusBefehl, indblFloatWert, false, ini32IntegerWert, out outi16ByteLaenge, out outbTextVorhanden);
        }
        /// <summary>
        /// Sets the shared flag from a code: the one matching constant turns it on and any other
        /// value turns it off. A later call with a different code therefore disables address 253
        /// again for every caller.
        /// </summary>
        public static void InterneProgrammierungZulassen(UInt32 inui32SicherheitsCode)
        {
            if (0xFFFFFFFD == inui32SicherheitsCode)
            {
                privbInterneProgrammierungZulassen = true;
            }
            else
            {
                privbInterneProgrammierungZulassen = false;
            }
        }
        /// <summary>
        /// Easybus data mit erweitertem Format
        /// </summary>
		public static byte[] EASYBusDatenBytesErmitteln(byte inbyAdresse, EASYBusBefehle.eEASYBusBefehl inEASYBusBefehl, double indblFloatWert, bool inbErweitertesDatenFormat, Int32 ini32IntegerWert, out Int16 outi16ByteLaenge, out bool outbTextVorhanden)
        {
            // Builds request telegrams that carry a value. The address rule matches the value-less
            // overload except that 254 is never accepted here. The meaning of indblFloatWert and
            // ini32IntegerWert changes per command: in value fields the float is the value and the
            // integer its decimal position, while elsewhere either one may be a selector, a raw
            // integer or a flag. Commands without a case fall through to the value-less overload,
            // which may throw.
            outbTextVorhanden = false;
            byte[] arrbyEasybusTelegramm = null;
            outi16ByteLaenge = -1;

            if (inbyAdresse <= 240 || inbyAdresse == 255 || inbyAdresse == 251
                || (253 == inbyAdresse && true == privbInterneProgrammierungZulassen))
            {
                switch (inEASYBusBefehl)
                {
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeWertSetzen:               //Protokoll V3.002 Kap 8.2
                        {
                            outi16ByteLaenge = 6;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                            arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                            // Short-format value in bytes 3 and 4, with the integer argument used
                            // as the decimal position. Byte 5 has to be computed after this call
                            // because it checks those two bytes.
                            FloatCodieren(ref arrbyEasybusTelegramm, 3, indblFloatWert, (Int16)ini32IntegerWert);
                            arrbyEasybusTelegramm[5] = CRC((byte)(0xFF - arrbyEasybusTelegramm[3]), arrbyEasybusTelegramm[4]); // CRC-Aufruf
                            break;
                        }

                    case EASYBusBefehle.eEASYBusBefehl.AdresseZuweisen:             //Protokoll V3.002 Kap 4.3
                    case EASYBusBefehle.eEASYBusBefehl.SuchFunktion:
                        {
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);

                            arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                            // The 32-bit integer is spread over two groups, high word first, with
                            // the first byte of each group complemented: 0x12345678 gives 0xED,
                            // 0x34 and then 0xA9, 0x78.
                            arrbyEasybusTelegramm[3] = (byte)(ini32IntegerWert >> 24);
                            arrbyEasybusTelegramm[3] = (byte)(0xFF - arrbyEasybusTelegramm[3]);
                            arrbyEasybusTelegramm[4] = (byte)(ini32IntegerWert >> 16);
                            arrbyEasybusTelegramm[5] = CRC((byte)(0xFF - arrbyEasybusTelegramm[3]), arrbyEasybusTelegramm[4]);

                            arrbyEasybusTelegramm[6] = (byte)(ini32IntegerWert >> 8);
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - arrbyEasybusTelegramm[6]);
                            arrbyEasybusTelegramm[7] = (byte)ini32IntegerWert;
                            arrbyEasybusTelegramm[8] = CRC((byte)(0xFF - arrbyEasybusTelegramm[6]), arrbyEasybusTelegramm[7]);
                            break;
                        }
                    case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMinSetzen:
                    case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMaxSetzen:  
                    case EASYBusBefehle.eEASYBusBefehl.MinWertSpeicherSetzen:   // Protokoll V3.002 Kap 9.20
                    case EASYBusBefehle.eEASYBusBefehl.MaxWertSpeicherSetzen:   // Protokoll V3.002 Kap 9.21
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMinSetzen:
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                        {
                            outbTextVorhanden = true;
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                            arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                            // The command group holds the low byte complemented in byte 3 and 0 in
                            // byte 4, the same layout as the 6-byte reads; the value follows in
                            // bytes 6 and 7.
                            arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                            arrbyEasybusTelegramm[4] = 0;
                            arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                            // Short-format value at offset 6. FloatCodieren writes only bytes 6
                            // and 7 for this format, so byte 8 is computed afterwards.
                            FloatCodieren(ref arrbyEasybusTelegramm, 6, indblFloatWert, (Int16)ini32IntegerWert);
                            arrbyEasybusTelegramm[8] = CRC((byte)(arrbyEasybusTelegramm[6] ^ 0xFF), arrbyEasybusTelegramm[7]);
                            break;
                        }

                    case EASYBusBefehle.eEASYBusBefehl.InterneFunktion:
                        {   // wie EASYBusBefehle.eEASYBusBefehl.GeraeteSpezifischeFunktion
							// Values below 256 send a 6-byte telegram with the fixed header 0xF2,
							// whose length field is 1. From 256 upward a 9-byte telegram with
							// header 0xF4 and length field 2 is sent, with the value minus 256 in
							// byte 4 and the integer's low 16 bits in bytes 6 and 7; 300 sends 44
							// in byte 4.
							if( indblFloatWert < 256 )
                            {
							    outbTextVorhanden = false;
                                outi16ByteLaenge = 6;
                                arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                                arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                           	    arrbyEasybusTelegramm[1] = 0xF2;
                                arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                                arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                                arrbyEasybusTelegramm[4] = (byte)indblFloatWert;
                                arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                                break;
							}
                            else
                            {
							    outbTextVorhanden = false;
                                outi16ByteLaenge = 9;
                                arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                                arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                                arrbyEasybusTelegramm[1] = 0xF4;
                                arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                                arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                                arrbyEasybusTelegramm[4] = (byte)(indblFloatWert - 256);
                                arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                                // Only the integer's low 16 bits are sent. The Int16 cast
                                // sign-extends the shifted high byte, and the byte casts keep 8
                                // bits each.
                                arrbyEasybusTelegramm[7] = (byte)((System.Int16)ini32IntegerWert & 0xFF);
                                ini32IntegerWert = ((System.Int16)ini32IntegerWert >> 8);
                                arrbyEasybusTelegramm[6] = (byte)(0xFF - ini32IntegerWert);
                                arrbyEasybusTelegramm[8] = CRC((byte)ini32IntegerWert, arrbyEasybusTelegramm[7]);
                                break;
							}
                        }

                    case EASYBusBefehle.eEASYBusBefehl.AlarmVerzoegerungSetzen:
                        {
                            outbTextVorhanden = false;
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                            arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                            arrbyEasybusTelegramm[4] = 0;
                            arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                            // The 16-bit integer goes into bytes 6 and 7 with the high byte
                            // complemented, so 0x0102 gives 0xFE, 0x02. The shifted Int16 can be
                            // negative, but 0xFF minus it followed by the byte cast still yields
                            // the right complement modulo 256; -1 gives 0x00, 0xFF.
                            arrbyEasybusTelegramm[7] = (byte)((Int16)ini32IntegerWert & 0xFF);
                            ini32IntegerWert = (Int16)ini32IntegerWert >> 8;
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - ini32IntegerWert);
                            arrbyEasybusTelegramm[8] = CRC((byte)ini32IntegerWert, arrbyEasybusTelegramm[7]);

                            break;
                        }
                    case EASYBusBefehle.eEASYBusBefehl.Bezeichner01Setzen:
                    case EASYBusBefehle.eEASYBusBefehl.Bezeichner23Setzen:
                    case EASYBusBefehle.eEASYBusBefehl.Bezeichner45Setzen:
                    case EASYBusBefehle.eEASYBusBefehl.Bezeichner67Setzen:
                    case EASYBusBefehle.eEASYBusBefehl.Bezeichner89Setzen:
                    case EASYBusBefehle.eEASYBusBefehl.BezeichnerABSetzen:
                    case EASYBusBefehle.eEASYBusBefehl.BezeichnerCDSetzen:
                    case EASYBusBefehle.eEASYBusBefehl.BezeichnerEFSetzen:
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeMessArtSetzen:				// Protokoll V3.002 Kap 8.2   Feld MessartAufAnzeigeschreiben
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeEinheitSetzen:				// Protokoll V3.002 Kap 8.2
                    case EASYBusBefehle.eEASYBusBefehl.AnzeigeDezimalPunktPositionSetzen:
                    case EASYBusBefehle.eEASYBusBefehl.AltitudeSetzen:						// Protokoll V3.002 Kap 8.3
                    case EASYBusBefehle.eEASYBusBefehl.AbschaltVerzoegerungSetzen:			//Protokoll V3.002 Kap 8.3
                        {
                            // Same 16-bit layout as the alarm delay case, except that the flag is
                            // set.
                            outbTextVorhanden = true;
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                            arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                            arrbyEasybusTelegramm[4] = 0;
                            arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                            arrbyEasybusTelegramm[7] = (byte)((Int16)ini32IntegerWert & 0xFF);
                            ini32IntegerWert = (Int16)ini32IntegerWert >> 8;
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - ini32IntegerWert);
                            arrbyEasybusTelegramm[8] = CRC((byte)ini32IntegerWert, arrbyEasybusTelegramm[7]);
                            break;
                        }

                    case EASYBusBefehle.eEASYBusBefehl.SteigungsKorrekturSetzen:			//Protokoll V3.002 Kap 8.3
                    case EASYBusBefehle.eEASYBusBefehl.OffsetKorrekturSetzen:               //Protokoll V3.002 Kap 8.3
                        {
                            outbTextVorhanden = true;
                            // Without the extended flag this sends 9 bytes with a short-format
                            // value. With the flag it sends 12 bytes, with the 4-byte extended
                            // value in bytes 6, 7, 9 and 10 and byte 4 set to 1.
                            if (false == inbErweitertesDatenFormat)
                            {
                                outi16ByteLaenge = 9;
                                arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                                arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                                arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                                arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                                arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                                arrbyEasybusTelegramm[4] = 0;
                                arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                                FloatCodieren(ref arrbyEasybusTelegramm, 6, indblFloatWert, inbErweitertesDatenFormat, (Int16)ini32IntegerWert);
                                arrbyEasybusTelegramm[8] = CRC((byte)(arrbyEasybusTelegramm[6] ^ 0xFF), arrbyEasybusTelegramm[7]);
                            }
                            else
                            {
                                outi16ByteLaenge = 12;
                                arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                                arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                                arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                                // Adding 2 raises the length field in bits 1 and 2 by one step,
                                // from the 9-byte class to the 12-byte one, in line with the fixed
                                // headers 0xF4 and 0xF6 that go with 9 and 12 bytes elsewhere.
                                arrbyEasybusTelegramm[1] = (byte)(arrbyEasybusTelegramm[1] + 2); // Backward Kompatibilität herstellen
                                arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                                arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                                arrbyEasybusTelegramm[4] = 1;
                                arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                                FloatCodieren(ref arrbyEasybusTelegramm, 6, indblFloatWert, inbErweitertesDatenFormat, (Int16)ini32IntegerWert);
                                arrbyEasybusTelegramm[8] = CRC((byte)(arrbyEasybusTelegramm[6] ^ 0xFF), arrbyEasybusTelegramm[7]);
                                // Each value pair gets its own check byte after the write: byte 8
                                // covers 6 and 7, and byte 11 covers 9 and 10.
                                arrbyEasybusTelegramm[11] = CRC((byte)(arrbyEasybusTelegramm[9] ^ 0xFF), arrbyEasybusTelegramm[10]);
                            }
                            break;
                        }

                    case EASYBusBefehle.eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungSetzen:// Protokoll V3.002 Kap 8.3
                    case EASYBusBefehle.eEASYBusBefehl.LoggerZyklusSetzen:					//Protokoll V3.002 Kap 9.19
                    case EASYBusBefehle.eEASYBusBefehl.LoggerLeseZeigerSetzen:
                    case EASYBusBefehle.eEASYBusBefehl.LoggerFileZeigerSetzen:
					{
						// Here the float argument selects the format rather than carrying a value.
						// A value of 0 sends the integer as 16 bits in 9 bytes. A value of 1 sends
						// all 32 bits in 12 bytes, with header 0xF6 and byte 4 set to 1. Anything
						// else throws, and the flag stays false in both forms.
						if (0 == indblFloatWert)
						{
							outi16ByteLaenge = 9;
							arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
							arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
							arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
							arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
							arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
							arrbyEasybusTelegramm[4] = 0;
							arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
							// The UInt16 cast keeps the low 16 bits for byte 7. The high byte
							// comes from the Int16 view, which agrees with it modulo 256.
							arrbyEasybusTelegramm[7] = (byte)((UInt16)ini32IntegerWert & 0xFF);
							ini32IntegerWert = (Int16)ini32IntegerWert >> 8;
							arrbyEasybusTelegramm[6] = (byte)(0xFF - ini32IntegerWert);
							arrbyEasybusTelegramm[8] = CRC((byte)ini32IntegerWert, arrbyEasybusTelegramm[7]);
						}
						else if (1 == indblFloatWert)
						{
							outi16ByteLaenge = 12;
							arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = 0xF6;
							arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
							arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
							arrbyEasybusTelegramm[4] = 1;
							arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
							// Same 32-bit split as the address assignment case, starting at byte 6
							// instead of byte 3.
							arrbyEasybusTelegramm[6] = (byte)(ini32IntegerWert >> 24);
							arrbyEasybusTelegramm[6] = (byte)(0xFF - arrbyEasybusTelegramm[6]);
							arrbyEasybusTelegramm[7] = (byte)(ini32IntegerWert >> 16);
							arrbyEasybusTelegramm[8] = CRC((byte)(0xFF - arrbyEasybusTelegramm[6]), arrbyEasybusTelegramm[7]);
							arrbyEasybusTelegramm[9] = (byte)(ini32IntegerWert >> 8);
							arrbyEasybusTelegramm[9] = (byte)(0xFF - arrbyEasybusTelegramm[9]);
							arrbyEasybusTelegramm[10] = (byte)ini32IntegerWert;
							arrbyEasybusTelegramm[11] = CRC((byte)(0xFF - arrbyEasybusTelegramm[9]), arrbyEasybusTelegramm[10]);
						}
						else
						{
							throw new Exception("Not implemented");
						}
						break;
					}
                    case EASYBusBefehle.eEASYBusBefehl.LoggerAufzeichnungStarten:			//Protokoll V3.002 Kap 9.14
                        {
                            // Packs both arguments into one 16-bit field: the integer is shifted
                            // up by 13 and ORed with the float's whole part, and only the low 16
                            // bits are sent. The integer therefore keeps three bits, and floats
                            // under 8192 keep bits of their own. Example: integer 2 and float 5
                            // give 16389 = 0x4005, sent as 0xBF, 0x05.
                            Int32 i32Wert = ini32IntegerWert << 13 | (Int32)indblFloatWert;
                            outbTextVorhanden = true;
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                            arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                            arrbyEasybusTelegramm[4] = 0;
                            arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                            arrbyEasybusTelegramm[7] = (byte)((Int16)i32Wert & 0xFF);
                            i32Wert = (Int16)i32Wert >> 8;
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - i32Wert);
                            arrbyEasybusTelegramm[8] = CRC((byte)i32Wert, arrbyEasybusTelegramm[7]);
                            break;
                        }
                    case EASYBusBefehle.eEASYBusBefehl.LoggerDatenLesen:                    //Protokoll V3.002 Kap 9.18
                        {
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                            arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                            // Byte 4 carries the integer's low byte instead of 0, and the 16-bit
                            // field in bytes 6 and 7 comes from the float; the flag stays false.
                            arrbyEasybusTelegramm[4] = (byte)ini32IntegerWert;
                            arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);

                            ini32IntegerWert = (Int32)indblFloatWert;
                            arrbyEasybusTelegramm[7] = (byte)((UInt16)ini32IntegerWert & 0xFF);
                            ini32IntegerWert = (Int16)ini32IntegerWert >> 8;
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - ini32IntegerWert);
                            arrbyEasybusTelegramm[8] = CRC((byte)ini32IntegerWert, arrbyEasybusTelegramm[7]);
                            break;
                        }

                    case EASYBusBefehle.eEASYBusBefehl.KonfigurationsFlagLesen:
                        {
                            outbTextVorhanden = true;
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                            arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((0xFF - (int)inEASYBusBefehl) & 0xFF);
                            arrbyEasybusTelegramm[4] = 0;
                            arrbyEasybusTelegramm[5] = CRC((byte)(0xFF - arrbyEasybusTelegramm[3]), arrbyEasybusTelegramm[4]);

                            // The 16-bit field comes from the float's whole part, cast through
                            // Int16.
                            Int16 i16Wert = (Int16)indblFloatWert;

                            arrbyEasybusTelegramm[7] = (byte)(i16Wert & 0xFF);
                            i16Wert >>= 8;
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - i16Wert);
                            arrbyEasybusTelegramm[8] = CRC((byte)i16Wert, arrbyEasybusTelegramm[7]);
                            break;
                        }

                    case EASYBusBefehle.eEASYBusBefehl.KonfigurationsFlagSetzen:
                        {
                            outbTextVorhanden = true;
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                            arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                            arrbyEasybusTelegramm[4] = 0;
                            arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);

                            Int16 i16Wert = (Int16)indblFloatWert;

                            // Bit 15 of the field carries the integer as yes or no: 0 clears it
                            // and any other value sets it. Example: float 5 with integer 1 gives
                            // 0x8005, sent as 0x7F, 0x05.
                            if (0 == ini32IntegerWert)
                            {
                                i16Wert &= 0x7FFF;
                            }
                            else
                            {
                                i16Wert = (Int16)((UInt16)i16Wert | 0x8000);
                            }

                            arrbyEasybusTelegramm[7] = (byte)(i16Wert & 0xFF);
                            i16Wert >>= 8;
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - i16Wert);
                            arrbyEasybusTelegramm[8] = CRC((byte)i16Wert, arrbyEasybusTelegramm[7]);
                            break;
                        }

                    case EASYBusBefehle.eEASYBusBefehl.EchtZeitUhrSetzen:					//Protokoll V3.002 Kap 9.31
                        {
                            outbTextVorhanden = true;
                            outi16ByteLaenge = 12;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inEASYBusBefehl);
                            arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                            arrbyEasybusTelegramm[4] = 1;
                            arrbyEasybusTelegramm[5] = CRC((byte)(byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                            // The date goes into bytes 6, 7, 9 and 10. The returned status is not
                            // checked, so for an out-of-range date those bytes stay 0 from the new
                            // array, and the check bytes are still computed over them.
                            OADateFloatCodieren(arrbyEasybusTelegramm, 6, indblFloatWert);
                            arrbyEasybusTelegramm[8] = CRC((byte)(arrbyEasybusTelegramm[6] ^ 0xFF), arrbyEasybusTelegramm[7]);
                            arrbyEasybusTelegramm[11] = CRC((byte)(arrbyEasybusTelegramm[9] ^ 0xFF), arrbyEasybusTelegramm[10]);
                            break;
                        }
                    case EASYBusBefehle.eEASYBusBefehl.GeraeteSpezifischeFunktion:
                        {	//Geräte spezifische Funktion
							// Built byte for byte like the InterneFunktion case above; only the
							// command's low byte in byte 3 differs.
							if( indblFloatWert < 256 )
                            {
							    outbTextVorhanden = false;
                                outi16ByteLaenge = 6;
                                arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                                arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                           	    arrbyEasybusTelegramm[1] = 0xF2;
                                arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                                arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                                arrbyEasybusTelegramm[4] = (byte)indblFloatWert;
                                arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                                break;
							}
                            else
                            {
							    outbTextVorhanden = false;
                                outi16ByteLaenge = 9;
                                arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                                arrbyEasybusTelegramm[0] = (byte)(0xFF - inbyAdresse);
                                arrbyEasybusTelegramm[1] = 0xF4;
                                arrbyEasybusTelegramm[2] = CRC(inbyAdresse, arrbyEasybusTelegramm[1]);
                                arrbyEasybusTelegramm[3] = (byte)((byte)inEASYBusBefehl ^ (byte)0xFF);
                                arrbyEasybusTelegramm[4] = (byte)(indblFloatWert - 256);
                                arrbyEasybusTelegramm[5] = CRC((byte)inEASYBusBefehl, arrbyEasybusTelegramm[4]);
                                arrbyEasybusTelegramm[7] = (byte)((System.Int16)ini32IntegerWert & 0xFF);
                                ini32IntegerWert = ((System.Int16)ini32IntegerWert >> 8);
                                arrbyEasybusTelegramm[6] = (byte)(0xFF - ini32IntegerWert);
                                arrbyEasybusTelegramm[8] = CRC((byte)ini32IntegerWert, arrbyEasybusTelegramm[7]);
                                break;
							}
                        }
					default:
						{	//default entspricht in der Ausführung den gleichlautenden des Easybustelegramms ohne Werte
							// Value-less commands are delegated unchanged, and the flag and length
							// come from that overload.
							arrbyEasybusTelegramm = EASYBusDatenBytesErmitteln(inbyAdresse, inEASYBusBefehl, out outi16ByteLaenge, out outbTextVorhanden);
							break;
						}
                }
            }
            return arrbyEasybusTelegramm;
        }
        #endregion

        #region EASYBusAntwortenDekodieren
        /// <summary>
        /// Length class for node commands, used by the node version of HeaderErzeugen. Unlike the
        /// device mapping, a command that is not listed throws instead of returning
        /// UngueltigeNachrichtenLaenge.
        /// </summary>
        public static EASYBusDLC.eEASYBusDLC DatenLaengeErmitteln(EASYBusKnotenBefehle.eEASYBusKnotenBefehl inEASYBusKnotenBefehlBefehl)
        {
            EASYBusDLC.eEASYBusDLC EBBefehlLaenge = EASYBusDLC.eEASYBusDLC.UngueltigeNachrichtenLaenge;

            switch (inEASYBusKnotenBefehlBefehl)
            {
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.RepeaterFunktionLesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.SerienNummerLesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner01Lesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner23Lesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner45Lesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner67Lesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner89Lesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.BezeichnerABLesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.BezeichnerCDLesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.BezeichnerEFLesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.KnotenZurueckSetzen:

                    EBBefehlLaenge = EASYBusDLC.eEASYBusDLC.SechsByteNachricht;
                    break;

                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.KonfigurationsFlagLesen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.RepeaterFunktionSetzen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner23Setzen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner45Setzen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner67Setzen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner89Setzen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.BezeichnerABSetzen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.BezeichnerCDSetzen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.BezeichnerEFSetzen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.KonfiguraitonsFlagSetzen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.GeraeteSpezifischeKnotenFunktion:
                    EBBefehlLaenge = EASYBusDLC.eEASYBusDLC.NeunByteNachricht;
                    break;

                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.NeueSubAdresseZuweisen:
                case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.SuchFunktion:

                    EBBefehlLaenge = EASYBusDLC.eEASYBusDLC.VariableNachricht;
                    break;

                default:
                    throw new Exception("KnotenBefehl Länge nicht definiert");
            }

            return EBBefehlLaenge;
        }

        /// <summary>
        /// Unlike the device header, the high nibble holds the node address rather than command
        /// bits, so address 5 gives 0x50 plus the length class in bits 1 and 2. The mask keeps only
        /// the address's low four bits, and the node builder accepts only 0 to 15.
        /// </summary>
        public static byte HeaderErzeugen(EASYBusKnotenBefehle.eEASYBusKnotenBefehl inEASYBusKnotenBefehlBefehl, byte inbKnotenAdresse)
        {
            UInt32 ui32Befehl = inbKnotenAdresse;

            byte byHeader = (byte)((ui32Befehl << 4) & 0xF0);
            byHeader |= (byte)((byte)DatenLaengeErmitteln(inEASYBusKnotenBefehlBefehl) << 1);

            return byHeader;
        }


        /// <summary>
        /// Builds node telegrams. Byte 0 is always 3, and its check uses 252 because 255 - 252 = 3
        /// is the byte as sent. The node address goes into the header's high nibble and the
        /// command's complemented low byte into byte 3. Addresses above 15 return null with length
        /// -1, and unknown commands throw.
        /// </summary>
        public static byte[] EASYBusDatenBytesErmitteln(byte inbyKnotenAdresse, EASYBusKnotenBefehle.eEASYBusKnotenBefehl inKnotenBefehl, double indblFloatWert, Int32 ini32IntegerWert, out Int16 outi16ByteLaenge)
        {
            byte[] arrbyEasybusTelegramm = null;
            outi16ByteLaenge = -1;

            if (inbyKnotenAdresse <= 15)
            {
                switch (inKnotenBefehl)
                {
                    //easybus spec chapter 5.1.5
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.RepeaterFunktionLesen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.SerienNummerLesen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner01Lesen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner23Lesen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner45Lesen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner67Lesen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.Bezeichner89Lesen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.BezeichnerABLesen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.BezeichnerCDLesen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.BezeichnerEFLesen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.KnotenZurueckSetzen:
                        {
                            outi16ByteLaenge = 6;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = 3;
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inKnotenBefehl,inbyKnotenAdresse);
                            arrbyEasybusTelegramm[2] = CRC(252, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((0xFF - (int)inKnotenBefehl) & 0xFF);
                            arrbyEasybusTelegramm[4] = 0;
                            arrbyEasybusTelegramm[5] = CRC((byte)(0xFF - arrbyEasybusTelegramm[3]), arrbyEasybusTelegramm[4]);
                            break;
                        }

                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.NeueSubAdresseZuweisen:
                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.SuchFunktion:
                        {
                            //DLC 12 Bytes, 9 Bytes für Abfrage + CRC
                            outi16ByteLaenge = 12;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = 3;
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inKnotenBefehl, inbyKnotenAdresse);
                            arrbyEasybusTelegramm[2] = CRC(252, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((0xFF - (int)inKnotenBefehl) & 0xFF);
                            // Byte 4 is 1 in this 12-byte form, as in the device builders' 12-byte
                            // forms, and 0 in the shorter node forms.
                            arrbyEasybusTelegramm[4] = 1;
                            arrbyEasybusTelegramm[5] = CRC((byte)(0xFF - arrbyEasybusTelegramm[3]), arrbyEasybusTelegramm[4]);
                            arrbyEasybusTelegramm[6] = (byte)(ini32IntegerWert >> 24);
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - arrbyEasybusTelegramm[6]);
                            arrbyEasybusTelegramm[7] = (byte)(ini32IntegerWert >> 16);
                            arrbyEasybusTelegramm[8] = CRC((byte)(0xFF - arrbyEasybusTelegramm[6]), arrbyEasybusTelegramm[7]);
                            arrbyEasybusTelegramm[9] = (byte)(ini32IntegerWert >> 8);
                            arrbyEasybusTelegramm[9] = (byte)(0xFF - arrbyEasybusTelegramm[9]);
                            arrbyEasybusTelegramm[10] = (byte)ini32IntegerWert;
                            arrbyEasybusTelegramm[11] = CRC((byte)(0xFF - arrbyEasybusTelegramm[9]), arrbyEasybusTelegramm[10]);
                            break;
                        }

                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.KonfigurationsFlagLesen:
                        {
                            // Response type Length 9 Bytes
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = 3;
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inKnotenBefehl, inbyKnotenAdresse);
                            arrbyEasybusTelegramm[2] = CRC(252, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((0xFF - (int)inKnotenBefehl) & 0xFF);
                            arrbyEasybusTelegramm[4] = 0;

                            arrbyEasybusTelegramm[5] = CRC((byte)(0xFF - arrbyEasybusTelegramm[3]), arrbyEasybusTelegramm[4]);


                            Int16 ui16Wert;
                            // The 16-bit field comes from the float's whole part, with the high
                            // byte complemented in byte 6.
                            ui16Wert = (Int16)indblFloatWert;

                            arrbyEasybusTelegramm[7] = (byte)(ui16Wert & 0xFF);
                            ui16Wert >>= 8;
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - ui16Wert);
                            arrbyEasybusTelegramm[8] = CRC((byte)ui16Wert, arrbyEasybusTelegramm[7]);
                            break;
                        }

                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.KonfiguraitonsFlagSetzen:
                        {
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = 3;
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inKnotenBefehl, inbyKnotenAdresse);
                            arrbyEasybusTelegramm[2] = CRC(252, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((0xFF - (int)inKnotenBefehl) & 0xFF);
                            arrbyEasybusTelegramm[4] = 0;

                            arrbyEasybusTelegramm[5] = CRC((byte)(0xFF - arrbyEasybusTelegramm[3]), arrbyEasybusTelegramm[4]);


                            Int16 ui16Wert = (Int16)ini32IntegerWert;

                            // The integer acts as yes or no for bit 15 of the 16-bit field taken
                            // from the float. The UInt16 cast keeps the float's whole part, so
                            // float 5 with integer 0 sends 0x0005.
                            if (ui16Wert == 0)
                            {
                                ui16Wert = (Int16)((UInt16)indblFloatWert & 0x7FFF);
                            }
                            else
                            {
                                ui16Wert = (Int16)((UInt16)indblFloatWert | 0x8000);
                            }

                            arrbyEasybusTelegramm[7] = (byte)(ui16Wert & 0xFF);
                            ui16Wert >>= 8;
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - ui16Wert);
                            arrbyEasybusTelegramm[8] = CRC((byte)ui16Wert, arrbyEasybusTelegramm[7]);
                            break;
                        }

                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.RepeaterFunktionSetzen:
                        {
                            outi16ByteLaenge = 9;
                            arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                            arrbyEasybusTelegramm[0] = 3;
                            arrbyEasybusTelegramm[1] = HeaderErzeugen(inKnotenBefehl, inbyKnotenAdresse);
                            arrbyEasybusTelegramm[2] = CRC(252, arrbyEasybusTelegramm[1]);
                            arrbyEasybusTelegramm[3] = (byte)((0xFF - (int)inKnotenBefehl) & 0xFF);
                            arrbyEasybusTelegramm[4] = 0;

                            arrbyEasybusTelegramm[5] = CRC((byte)(0xFF - arrbyEasybusTelegramm[3]), arrbyEasybusTelegramm[4]);

                            byte byWert;
                            // The repeater setting sends the integer's low 16 bits, with the high
                            // byte complemented in byte 6.
                            byWert = (byte)(ini32IntegerWert & 0xFF);
                            arrbyEasybusTelegramm[7] = byWert;
                            byWert = (byte)((Int16)(ini32IntegerWert) >> 8);
                            arrbyEasybusTelegramm[6] = (byte)(0xFF - byWert);
                            arrbyEasybusTelegramm[8] = CRC(byWert, arrbyEasybusTelegramm[7]);

                            break;
                        }

                    case EASYBusKnotenBefehle.eEASYBusKnotenBefehl.GeraeteSpezifischeKnotenFunktion:
                        {
                            // Floats under 65536 send a 9-byte telegram with the float's whole
                            // part in bytes 6 and 7. Larger values switch to 12 bytes: OR 0x06
                            // forces the length field to 3, and the integer's low 16 bits are
                            // added in bytes 9 and 10.
                            if (65536 > indblFloatWert)
                            {
                                outi16ByteLaenge = 9;
                                arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                                arrbyEasybusTelegramm[0] = 3;
                                arrbyEasybusTelegramm[1] = HeaderErzeugen(inKnotenBefehl, inbyKnotenAdresse);
                                arrbyEasybusTelegramm[2] = CRC(252, arrbyEasybusTelegramm[1]);
                                arrbyEasybusTelegramm[3] = (byte)((0xFF - (int)inKnotenBefehl) & 0xFF);
                                arrbyEasybusTelegramm[4] = 0;
                                arrbyEasybusTelegramm[5] = CRC((byte)(0xFF - arrbyEasybusTelegramm[3]), arrbyEasybusTelegramm[4]);

                                Int16 ui16Wert = (Int16)indblFloatWert;

                                byte byWert;
                                byWert = (byte)(ui16Wert & 0xFF);
                                arrbyEasybusTelegramm[7] = byWert;
                                ui16Wert >>= 8;
                                arrbyEasybusTelegramm[6] = (byte)(0xFF - ui16Wert);
                                arrbyEasybusTelegramm[8] = CRC((byte)ui16Wert, arrbyEasybusTelegramm[7]);
                            }
                            else
                            {
                                outi16ByteLaenge = 12;
                                arrbyEasybusTelegramm = new byte[outi16ByteLaenge];
                                arrbyEasybusTelegramm[0] = 3;
                                arrbyEasybusTelegramm[1] = HeaderErzeugen(inKnotenBefehl, inbyKnotenAdresse);
                                arrbyEasybusTelegramm[1] = (byte)(arrbyEasybusTelegramm[1] | 0x06);
                                arrbyEasybusTelegramm[2] = CRC(252, arrbyEasybusTelegramm[1]);
                                arrbyEasybusTelegramm[3] = (byte)((0xFF - (int)inKnotenBefehl) & 0xFF);
                                arrbyEasybusTelegramm[4] = 1;
                                arrbyEasybusTelegramm[5] = CRC((byte)(0xFF - arrbyEasybusTelegramm[3]), arrbyEasybusTelegramm[4]);

                                Int16 ui16Wert;

                                ui16Wert = (Int16)indblFloatWert;

                                byte byWert;
                                byWert = (byte)(ui16Wert & 0xFF);
                                arrbyEasybusTelegramm[7] = byWert;
                                ui16Wert >>= 8;
                                arrbyEasybusTelegramm[6] = (byte)(0xFF - ui16Wert);
                                arrbyEasybusTelegramm[8] = CRC((byte)ui16Wert, arrbyEasybusTelegramm[7]);

                                byWert = (byte)(ini32IntegerWert & 0xFF);
                                arrbyEasybusTelegramm[10] = byWert;
                                byWert = (byte)((Int16)(ini32IntegerWert) >> 8);
                                arrbyEasybusTelegramm[9] = (byte)(0xFF - byWert);
                                arrbyEasybusTelegramm[11] = CRC(byWert, arrbyEasybusTelegramm[10]);
                            }
                            break;
                        }                    
					default:
						throw new Exception("KnotenFunktion unbekannt");

                }
            }

            return arrbyEasybusTelegramm;

        }

        /// <summary>
        /// Tells a receiver how many bytes still follow the first three once the header is known:
        /// 0, 3, 6 or 9 for the four classes and -2 for anything else. A 9-byte class leaves 6 more
        /// to read after bytes 0 to 2. The starting value of -1 is never returned.
        /// </summary>
        public static Int16 FehlendeDatenBytesBerechnen(EASYBusDLC.eEASYBusDLC inEASYBusDLC)
        {
            Int16 ui16NenneswertDatenbytes = -1;
            switch (inEASYBusDLC)
            {
                case EASYBusDLC.eEASYBusDLC.DreiByteNachricht: ui16NenneswertDatenbytes = 0; break;
                case EASYBusDLC.eEASYBusDLC.SechsByteNachricht: ui16NenneswertDatenbytes = 3; break;
                case EASYBusDLC.eEASYBusDLC.NeunByteNachricht: ui16NenneswertDatenbytes = 6; break;
                case EASYBusDLC.eEASYBusDLC.VariableNachricht: ui16NenneswertDatenbytes = 9; break;
                case EASYBusDLC.eEASYBusDLC.UngueltigeNachrichtenLaenge:
                default: ui16NenneswertDatenbytes = -2; break;
            }

            return ui16NenneswertDatenbytes;
        }

        //bepunkt 1) DLC wird ermittelt. Antwort zum DLC->Byte1 bit(5..1)
        public static EASYBusDLC.eEASYBusDLC DatenLaengeErmitteln(byte[] inDatanBytesVonEASYBusVerbindung, SByte inui8DatenLaenge)
        {
            // Needs only bytes 0 and 1. The class is bits 1 and 2 of the header, so 0xF4 gives 2
            // and 0xF6 gives 3. The array must really hold two bytes when the length says so, and
            // a null array with a length of 2 or more throws.
            if (inui8DatenLaenge >= 2)
            {
                return (EASYBusDLC.eEASYBusDLC)((inDatanBytesVonEASYBusVerbindung[1] >> 1) & 0x03);
            }

            return EASYBusDLC.eEASYBusDLC.UngueltigeNachrichtenLaenge;
        }

        //Punkte 2) Antwortbit und 3) befehlscode der easybus nachricht
        public static EASYBusBefehle.eEASYBusBefehl EASYBusBefehlErmitteln(byte[] inDatanBytesVonEASYBusVerbindung, SByte inui8DatenLaenge)
        {
            // Recovers the command from a received telegram, returning NoAchnowlede for a null
            // array. Bit 0 of the header and the address, 0xFF minus byte 0, choose the route. For
            // any address other than 252, both branches below compute the same result: the
            // header's high nibble moved to bits 8–11, or, when a longer telegram's nibble maps to
            // F2CodeGueltig, 0x0F00 ORed with the plain command byte from byte 3.
            EASYBusBefehle.eEASYBusBefehl eBefehl = EASYBusBefehle.eEASYBusBefehl.NoAchnowlede;

            if (null != inDatanBytesVonEASYBusVerbindung)
            {
                byte ui8Adresse = (byte)(0xFF - inDatanBytesVonEASYBusVerbindung[0]);	//von FF abziehen

                //Einsortieren des Bits ist eine Antwort ?
                bool bEasybusAntwort = !((inDatanBytesVonEASYBusVerbindung[1] & 0x01) == 0x01);

                if (false == bEasybusAntwort)
                {
                    //Antwortbyte ist im Datenpaket
                    if (252 != ui8Adresse)
                    {
                        if (3 == inui8DatenLaenge)
                        {
                            // Example: header 0x32 yields command value 0x300, the inverse of the
                            // shift in HeaderErzeugen for commands whose low byte is 0.
                            eBefehl = (EASYBusBefehle.eEASYBusBefehl)((int)(inDatanBytesVonEASYBusVerbindung[1] & 0xF0) << 4);
                        }
                        else
                        {
                            eBefehl = (EASYBusBefehle.eEASYBusBefehl)((int)(inDatanBytesVonEASYBusVerbindung[1] & 0xF0) << 4);
                            if (EASYBusBefehle.eEASYBusBefehl.F2CodeGueltig == eBefehl)
                            {
                                // Example: byte 3 = 0xED gives 0x0F00 | 0x12 = 0x0F12. Byte 3 is
                                // read here, so any length other than 3 must come with at least
                                // four bytes in the array.
                                eBefehl = (EASYBusBefehle.eEASYBusBefehl)(0x0F00 | (0xFF - inDatanBytesVonEASYBusVerbindung[3]));
                            }
                        }
                    }
                    else
                    {
                        //Broadcast nachricht
                        if (3 == inui8DatenLaenge)
                        {
                            // At address 252 with bit 0 set, a 3-byte telegram is reported as
                            // NoAchnowlede, and longer ones take the command from byte 3 without
                            // looking at the header nibble.
                            eBefehl = EASYBusBefehle.eEASYBusBefehl.NoAchnowlede;
                        }
                        else
                        {
                            eBefehl = (EASYBusBefehle.eEASYBusBefehl)(0x0F00 | (0xFF - inDatanBytesVonEASYBusVerbindung[3]));
                        }
                    }
                }
                else  //no answer according to Chapter 4.1.1 easybus protocol specification
                {
                    if (252 != ui8Adresse)
                    {
                        if (3 == inui8DatenLaenge)
                        {
                            eBefehl = (EASYBusBefehle.eEASYBusBefehl)((int)(inDatanBytesVonEASYBusVerbindung[1] & 0xF0) << 4);
                        }
                        else
                        {
                            eBefehl = (EASYBusBefehle.eEASYBusBefehl)((int)(inDatanBytesVonEASYBusVerbindung[1] & 0xF0) << 4);

                            if (EASYBusBefehle.eEASYBusBefehl.F2CodeGueltig == eBefehl)
                            {
                                eBefehl = (EASYBusBefehle.eEASYBusBefehl)(0x0F00 | (0xFF - inDatanBytesVonEASYBusVerbindung[3]));
                            }
                        }
                    }
                    else
                    {
						// At address 252 with bit 0 clear, the result is
						// GeraeteSpezifischeFunktion whatever the other bytes hold.
						eBefehl = EASYBusBefehle.eEASYBusBefehl.GeraeteSpezifischeFunktion;
                    }
                }
            }
            return eBefehl;
        }

        /// <summary>
        /// Treats a command as a read unless it appears in the list of set commands below, so any
        /// command not listed, unknown values included, counts as a read.
        /// </summary>
        public static Boolean IstLeseBefehl(EASYBusBefehle.eEASYBusBefehl inEASYBusBefehl)
        {
            Boolean bLesen = true;

            switch (inEASYBusBefehl)
            {
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeWertSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AdresseZuweisen:
                case EASYBusBefehle.eEASYBusBefehl.StatusLoeschenOderSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMinSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmGrenzeMaxSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmVerzoegerungSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AlarmFunktionSetzen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner01Setzen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner23Setzen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner45Setzen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner67Setzen:
                case EASYBusBefehle.eEASYBusBefehl.Bezeichner89Setzen:
                case EASYBusBefehle.eEASYBusBefehl.BezeichnerABSetzen:
                case EASYBusBefehle.eEASYBusBefehl.BezeichnerCDSetzen:
                case EASYBusBefehle.eEASYBusBefehl.BezeichnerEFSetzen:
                case EASYBusBefehle.eEASYBusBefehl.KonfigurationsFlagSetzen:
                case EASYBusBefehle.eEASYBusBefehl.MinWertSpeicherSetzen:
                case EASYBusBefehle.eEASYBusBefehl.MaxWertSpeicherSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeMessArtSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMinSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeEinheitSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AnzeigeDezimalPunktPositionSetzen:
                case EASYBusBefehle.eEASYBusBefehl.SteigungsKorrekturSetzen:
                case EASYBusBefehle.eEASYBusBefehl.OffsetKorrekturSetzen:
                case EASYBusBefehle.eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AltitudeSetzen:
                case EASYBusBefehle.eEASYBusBefehl.AbschaltVerzoegerungSetzen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerZyklusSetzen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerAufzeichnungStarten:
                case EASYBusBefehle.eEASYBusBefehl.LoggerLeseZeigerSetzen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerStartStoppZeitSetzen:
                case EASYBusBefehle.eEASYBusBefehl.EchtZeitUhrSetzen:
                case EASYBusBefehle.eEASYBusBefehl.LoggerFileZeigerSetzen:
                    {
                        bLesen = false;
                        break;
                    }
                default:
                    break;

            }

            return bLesen;
        }

        #region _Standardproduktion

        #region Herstellercheck


        /// <summary>
        /// The manufacturer is the top four bits of the serial number. Enum.IsDefined receives a
        /// UInt32 here and throws ArgumentException if the enum's underlying type differs.
        /// Undefined manufacturers count as not handheld.
        /// </summary>
        public static Boolean IstEinHandmessgerät(UInt32 inui32SerienNummer)
        {
            Boolean bIstHandmessgerät = false;

            UInt32 ui32HerstellerMaske = inui32SerienNummer & 0xF0000000;
            if (Enum.IsDefined(typeof(EASYBusSerienNummern.eHersteller), ui32HerstellerMaske))
            {
                EASYBusSerienNummern.eHersteller eInHerstellerID = (EASYBusSerienNummern.eHersteller)ui32HerstellerMaske;

                switch (eInHerstellerID)
                {
                    case EASYBusSerienNummern.eHersteller.DORTARENHandMessgeraete:
                        {
                            // OR-ing 0xF0000000 sets bits 28–31, so of the mask 0x38100000 only
                            // bits 27 and 20 still matter, and of 0x38000000 only bit 27. Both
                            // tests therefore give false whenever bit 27 is set, and only a clear
                            // bit 27 gives true; low bits 0x08000000 give false and 0x00001234
                            // give true.
                            UInt32 ui32GeraeteID = inui32SerienNummer | 0xF0000000;

                            if (0x38100000 == (ui32GeraeteID & 0x38100000))
                            {
                                bIstHandmessgerät = false;
                            }
                            else if (0x38000000 == (ui32GeraeteID & 0x38000000))
                            {
                                bIstHandmessgerät = false;
                            }
                            else
                            {
                                bIstHandmessgerät = true;
                            }
                            break;
                        }

                    case EASYBusSerienNummern.eHersteller.SELRENOHandMessGeraete:
                    case EASYBusSerienNummern.eHersteller.BelsaviaHandMessGeraete:
                    case EASYBusSerienNummern.eHersteller.OEMHandMessgeraet:
                    case EASYBusSerienNummern.eHersteller.DORTARENHandMessgeraeteOhneSchnittstelleMitPruefProtokoll:
                        {
                            // After the OR, bit 30 is always set, so the mask 0x48000000 reduces
                            // to bit 27. Here too only serial numbers with bit 27 clear count as
                            // handheld.
                            UInt32 ui32GeraeteID = inui32SerienNummer | 0xF0000000;

                            if (0x48000000 == (ui32GeraeteID & 0x48000000))
                            {
                                bIstHandmessgerät = false;
                            }
                            else
                            {
                                bIstHandmessgerät = true;
                            }

                            break;
                        }

                    default:
                        bIstHandmessgerät = false;
                        break;
                }
            }

            return bIstHandmessgerät;
        }


        /// <summary>
        /// Devices that are not handheld always count as unique. For a handheld, low 16 bits of
        /// 4864 (0x1300) or more give true, so a handheld with low bits 0x1300 is unique.
        /// </summary>
        public static Boolean IstEindeutigeSerienNummer(UInt32 inui32SerienNummer)
        {
            Boolean bIstEindeutigeSerienNummer = false;

            if (false != EASYBusHilfsFunktionen.IstEinHandmessgerät(inui32SerienNummer))
            {
                if (4864 <= (inui32SerienNummer & 0xFFFF))
                {
                    bIstEindeutigeSerienNummer = true;
                }
                else
                {
                    UInt32 ui32GeraeteID = inui32SerienNummer | 0xF0000000;

                    if (0x38100000 == (ui32GeraeteID & 0x38100000))
                    {
                        bIstEindeutigeSerienNummer = true;
                    }
                    else if (0x38000000 == (ui32GeraeteID & 0x38000000))
                    {
                        bIstEindeutigeSerienNummer = true;
                    }
                    else if (0x48000000 == (ui32GeraeteID & 0x48000000))
                    {
                        bIstEindeutigeSerienNummer = true;
                    }
                }
            }
            else
            {
                //Wenn Gerät kein Handmessgerät ist liegt keine Abhängig von Korrekturwerten o.ä. vor
                bIstEindeutigeSerienNummer = true;
            }

            return bIstEindeutigeSerienNummer;
        }


        /// <summary>
        /// Looks up a display name from the top four bits of the serial number, starting from the
        /// unknown-manufacturer resource. It returns false only when those bits are not a defined
        /// enum member; a defined member without its own case still returns true with the unknown
        /// name. Enum.IsDefined gets a UInt32 here, so the enum must have that underlying type or
        /// the call throws.
        /// </summary>
        public static Boolean Hersteller(UInt32 inui32SerienNummer, out String ostrHersteller)
        {
            Boolean bGefunden = false;
            ostrHersteller = Properties.Resources.HerstellerUnbekannt;

            UInt32 ui32HerstellerID = inui32SerienNummer & 0xF0000000;
            if (Enum.IsDefined(typeof(EASYBusSerienNummern.eHersteller), ui32HerstellerID))
            {
                EASYBusSerienNummern.eHersteller eInHerstellerID = (EASYBusSerienNummern.eHersteller)ui32HerstellerID;

                switch (eInHerstellerID)
                {
                    case EASYBusSerienNummern.eHersteller.EASYBus://Standardserie
                        {
                            bGefunden = true;
                            ostrHersteller = Properties.Resources.HerstellerDORTAREN;
                            break;
                        }
                    case EASYBusSerienNummern.eHersteller.OEMEASYBus://OEMProduktion
                    case EASYBusSerienNummern.eHersteller.OEMHandMessgeraet://OEM Handmessgeräte
                        {
                            bGefunden = true;
                            ostrHersteller = Properties.Resources.HerstellerOEM;
                            break;
                        }

                    #region RückwärtsKompatibilität
                    case EASYBusSerienNummern.eHersteller.ErweiterteID:
                        {
                            bGefunden = true;
                            ostrHersteller = Properties.Resources.HerstellerDORTAREN;
                            break;
                        }
                    case EASYBusSerienNummern.eHersteller.BELVIVAN_DORTAREN:
                        {
                            bGefunden = true;
                            ostrHersteller = Properties.Resources.HerstellerBELVIVAN;
                            break;
                        }
                    #endregion

                    #region Handmessgeräte
                    case EASYBusSerienNummern.eHersteller.DORTARENHandMessgeraete:
                    case EASYBusSerienNummern.eHersteller.DORTARENHandMessgeraeteOhneSchnittstelleMitPruefProtokoll:
                        {
                            bGefunden = true;
                            ostrHersteller = Properties.Resources.HerstellerDORTAREN;
                            break;
                        }
                    case EASYBusSerienNummern.eHersteller.SELRENOHandMessGeraete:
                        {
                            bGefunden = true;
                            ostrHersteller = Properties.Resources.HerstellerSelreno;
                            break;
                        }
                    case EASYBusSerienNummern.eHersteller.BelsaviaHandMessGeraete:
                    case EASYBusSerienNummern.eHersteller.Tormetor://Rückwärts-Kompatibel
                        {
                            bGefunden = true;
                            ostrHersteller = Properties.Resources.HerstellerKobold;
                            break;
                        }
                    #endregion
                    default:
                        {
                            bGefunden = true;
                            ostrHersteller = Properties.Resources.HerstellerUnbekannt;
                            break;
                        }
                }
            }

            return bGefunden;
        }


        #endregion


        /// <summary>
        /// Builds a 64-bit database key: the serial number in the low 32 bits, a two-bit kind in
        /// bits 32–33, the bus address in bits 40–47 for handhelds, and the COM port in bits 48–63
        /// for non-unique serials. Example: a serial S judged to be a unique handheld at address 5
        /// gives S | 0x0000050100000000; a non-unique handheld at address 5 on port 3 gives S |
        /// 0x0003050300000000.
        /// </summary>
        public static UInt64 PseudoEindeutigeDatenbankSerienNummerGenerieren(UInt32 inui32SerienNummer, Int16 ini16ComPortNummer, Byte inui8Adresse)
        {
            UInt64 ui64RueckgabeSerienNummer = 0;

            if (false != EASYBusHilfsFunktionen.IstEindeutigeSerienNummer(inui32SerienNummer))
            {
                if (false == IstEinHandmessgerät(inui32SerienNummer))
                {
                    ui64RueckgabeSerienNummer = 0;
                }
                else
                {
                    //Handmessgeräte beziehen die Adresse des Gerätes in die ID mit ein
                    ui64RueckgabeSerienNummer = 0x100000000;
                    ui64RueckgabeSerienNummer |= ((UInt64)inui8Adresse << 40);
                }
            }
            else
            {
                if (false == IstEinHandmessgerät(inui32SerienNummer))
                {
                    ui64RueckgabeSerienNummer = 0x200000000;
                }
                else
                {
                    ui64RueckgabeSerienNummer = 0x300000000;
                    ui64RueckgabeSerienNummer |= ((UInt64)inui8Adresse << 40);
                }

                // The port is widened from Int16 with sign extension, but shifting by 48 keeps
                // only its 16 bits, so port -1 fills bits 48–63 with ones.
                ui64RueckgabeSerienNummer |= ((UInt64)ini16ComPortNummer << 48);
            }
            ui64RueckgabeSerienNummer |= inui32SerienNummer;

            return ui64RueckgabeSerienNummer;
        }

        #endregion

        #endregion

        /// <summary>
        /// Extension on Int32 that turns a raw code into a command, returning NoAchnowlede for any
        /// value the enum does not define. Enum.IsDefined throws ArgumentException if the enum's
        /// underlying type is not Int32, and it matches only single defined values, so flag
        /// combinations map to NoAchnowlede.
        /// </summary>
        public static EASYBusBefehle.eEASYBusBefehl ToEASYBusBefehl(this Int32 ini32AufrufCode)
        {
            EASYBusBefehle.eEASYBusBefehl eBefehlsCode = EASYBusBefehle.eEASYBusBefehl.NoAchnowlede;
            if (Enum.IsDefined(eBefehlsCode.GetType(), ini32AufrufCode))
            {
                eBefehlsCode = (EASYBusBefehle.eEASYBusBefehl)ini32AufrufCode;
            }
            return eBefehlsCode;
        }

    }
}
