/*
 * Represents one EASYBus packet. The packet is either a request built here for sending, or a
 * master request or a slave or node answer assembled from received bytes. It decodes that payload
 * into a float value, an integer value and a command. Received bytes arrive whole through the
 * byte-array EASYBusDatenPaket overload or in pieces through BytesHinzufuegen. Both paths end in
 * AntwortErmitteln, which checks length and checksums per data length class and sender role, then
 * fills the shared value fields. Text, ToString and TextElement format those fields by command,
 * and LoggerDaten reads further logger values straight from the buffer.
 */
using System;
using ManagedEASYBus.EASYBusDLC;
using ManagedEASYBus.EASYBusBefehle;
using ManagedEASYBus.EASYBusFehlerMeldungen;
using ManagedEASYBus.EB3000.GeraetespezifischeFunktion;
using ManagedEASYBus.EASYBusKnotenBefehle;

namespace ManagedEASYBus
{
    /// <summary>
    /// EASY-B Datenpaket
    /// </summary>
    public class clEASYBusDatenPaket :IDisposable
    {
        #region private Feldvariable

        /// <summary>
        /// The constructor chooses StandardProtocol. AntwortErmitteln switches it to
        /// GALRERIOExtendedProtocol when a logger answer carries one of three fixed marker values.
        /// Nothing in this class switches it back, so a reused instance keeps the extended layout
        /// of six bytes per logger value, instead of three, for every later packet.
        /// </summary>
        private eProtocol privProtocolVersion;
        private Boolean privbEASYLog20kHatAufEB3000AnfrageGeantwortet;
        /// <summary>
        /// True once a decoded answer holds a value that Text can format. It is cleared at the
        /// start of BytesHinzufuegen and of AntwortErmitteln. The building overloads take it from
        /// the helper that creates the bytes.
        /// </summary>
        private Boolean privbTextVorhanden;
        /// <summary>
        /// Device-specific function decoded from an EB3000 node answer as 0xFF minus byte 6, or
        /// taken from the float argument of the node-command overload. It stays NichtZugewiesen
        /// until then. Text uses it to choose the LED, display-time or switch-output format for
        /// address 252.
        /// </summary>
        private eGeraetespezifischeFunktion privEB3000GeraetespezifischeFunktion;
        /// <summary>
        /// Channel number belonging to that function. In node answers it is taken from byte 7, or
        /// from byte 4 for the module-address functions. When a node request is built, it comes
        /// from the low 8 bits of the float argument.
        /// </summary>
        private Int16 privi16EB3000KanalNummer;
        /// <summary>
        /// Bus command of the packet. For node requests it holds 0xF00 OR the node command. When an
        /// EB3000 node answer is decoded, it is overwritten with the ordinary command whose Text
        /// format fits the decoded value, for example AnzeigeWertLesen or SuchFunktion.
        /// </summary>
        private eEASYBusBefehl privEASYBusBefehl;
        /// <summary>
        /// Node command, set from 0xFF minus byte 3 whenever that value is a defined node command.
        /// The EASYBusDatenPaket overloads reset it to 0 before each new packet, so an old node
        /// command cannot leak into ordinary traffic.
        /// </summary>
        private eEASYBusKnotenBefehl privEASYBusKnotenBefehl;
        public Double[] dblLoggerDaten;
        /// <summary>
        /// Number of valid bytes at the start of privEASYBusDatenBytes. The array can be longer
        /// than this, so AntwortErmitteln uses this count, not Length, to decide whether a message
        /// is complete.
        /// </summary>
        private Int16 privi16AnzahlDerVorhandenenDatenBytes;
        /// <summary>
        /// Bytes still expected before the message is complete. It is 3 before any check and
        /// expected minus present length when a message is too short. It is 0 when complete and
        /// 0xFF for an unknown data length. For LoggerDatenLesen it holds the announced logger
        /// payload, which BytesHinzufuegen counts down chunk by chunk.
        /// </summary>
        private UInt16 privui16FehlendeDatenBytes;
        /// <summary>
        /// Current capacity of the byte buffer. It starts at 12 and grows to exactly the needed
        /// count whenever appended bytes would not fit.
        /// </summary>
        private UInt16 privui16DatenByteSpeicherGroesse;
        /// <summary>
        /// Set by the request-building overloads from the command and the level converter. It stays
        /// 0 for packets built only from received bytes.
        /// </summary>
        private UInt16 priviu16MaximaleWarteZeitAufAntwortInMilliSekunden;
        /// <summary>
        /// Logger values decoded so far. BytesHinzufuegen allocates it with the announced count
        /// when the first value arrives and stores that value at index 0.
        /// </summary>
        private Double[] privdblLoggerDaten;
        /// <summary>
        /// Number of logger values announced in byte 4 of a LoggerDatenLesen answer, so 0 to 255.
        /// </summary>
        private UInt32 privui32AnzahlDerLoggerDaten;
        /// <summary>
        /// Logger values received so far. LoggerDaten only accepts indexes below this count, so a
        /// value must have arrived before it can be read.
        /// </summary>
        private UInt32 privui32EingeleseneLoggerDaten;
        /// <summary>
        /// Expected message length class. It comes from bits 1 and 2 of the control byte, from the
        /// chunk length in BytesHinzufuegen, or from the helper when a request is built. It selects
        /// the branch taken in AntwortErmitteln.
        /// </summary>
        private eEASYBusDLC privDatenlaenge;
        /// <summary>
        /// Bus address; on the wire, byte 0 holds 0xFF minus this value. The value 252 marks master
        /// and EB3000 node traffic and switches AntwortErmitteln and Text to their node branches.
        /// </summary>
        private Byte privbyAdresse;
        /// <summary>
        /// Node address, read from the upper four bits of the control byte in node traffic, so 0 to
        /// 15 when decoded.
        /// </summary>
        private Byte privbyKnotenAdresse;
        /// <summary>
        /// Its meaning depends on the command: measured value, OLE date, flag number, program
        /// number, sub-function byte, channel byte or logger time. AntwortErmitteln sets it and
        /// Text reads it.
        /// </summary>
        private Double privdblFloatWert;
        /// <summary>
        /// Multipurpose integer result whose meaning depends on the command. It can be a decimal
        /// point position for float values, serial number, unit or measuring type code, or flag
        /// state 0 or 1. It can also be a signed channel count, cycle seconds, logger state or a
        /// raw status word.
        /// </summary>
        private Int32 privi32IntegerWert;
        private Boolean privbPrioritaet;
        /// <summary>
        /// True when bit 0 of the control byte is clear, meaning the master sent the packet. False
        /// for slave or node answers.
        /// </summary>
        private Boolean privbMasterAnfrage;
        private eEASYBusFehlerMeldungen privFehlerCode;
        /// <summary>
        /// Raw message bytes. Byte 0 holds the inverted address, byte 1 the control byte and byte 2
        /// the header checksum. Then follow groups of three, whose third byte is checked against
        /// EASYBusHilfsFunktionen.CRC of 0xFF minus the first byte and the second byte.
        /// </summary>
        private Byte[] privEASYBusDatenBytes;

        #endregion // private Feldvariable

        #region public properties

        public eProtocol ProtocolVersion
        {
            get { return privProtocolVersion; }
            set { privProtocolVersion = value; }
        }

        public Boolean EASYLog20kHatAufEB3000AnfrageGeantwortet
        {
            get { return privbEASYLog20kHatAufEB3000AnfrageGeantwortet; }
            set { privbEASYLog20kHatAufEB3000AnfrageGeantwortet = value; }
        }

        #endregion

        #region members

        /// <summary>
        /// Methode, um die gerätespezifische EB3000 Funktion zu ermitteln
        /// </summary>
        /// <returns>
        /// gerätespezifische EB3000 Funktion
        /// </returns>
        public eGeraetespezifischeFunktion EB3000GeraetespezifischeFunktion()
        {
            return privEB3000GeraetespezifischeFunktion;
        }

        /// <summary>
        /// Methode um die gerätespezifische EB3000 Kanal Nummer
        /// </summary>
        /// <returns>
        /// gerätespezifische EB3000 Kanal Nummer
        /// </returns>
        public Int16 EB3000KanalNummer()
        {
            return privi16EB3000KanalNummer;
        }

        /// <summary>
        /// Methode, um zu ermitteln, ob es sich bei dem EASYBus Paket um ein Befehl, der vom Master versendet wird oder um eine Antwort eines Slaves handelt
        /// </summary>
        /// <returns>
        /// true - es handelt sich um eine Master Befehl der an einen Sensormodul versendet wurde
        /// false - es handelt sich um eine Antwort eines Slaves
        /// </returns>
        public Boolean MasterAnfrage()
        {
            // Returns the flag from the last decoding or from the overload below; it does not read
            // the control byte itself.
            return privbMasterAnfrage;
        }

        /// <summary>
        /// Überladene Methode, um zu ermitteln, ob es sich bei dem EASYBus Paket um ein Befehl, der vom Master versendet wurde oder um eine Antwort eines Slaves handelt
        /// </summary>
        /// <param name="inbMasterAnfrage">
        /// true == Paket vom Master an ein Sensormodul versendet
        /// false == Slave Antwort
        /// </param>
        /// <returns>
        /// true - bei dem EASY-B Datenpaket handelt es sich um einen Master Befehl
        /// false - bei dem EASY-B Datenpaket handelt es sich um einen Slave Befehl
        /// </returns>
        public Boolean MasterAnfrage(Boolean inbMasterAnfrage)
        {
            // Only acts when a byte buffer exists. Otherwise the argument is ignored and the
            // stored flag is returned unchanged.
            if (privEASYBusDatenBytes != null && 0 < privEASYBusDatenBytes.Length)
            {
                // Bit 0 of the control byte marks the direction: cleared for a master request, set
                // for a slave answer. Example: control byte 0x0D with true becomes 0x0C.
                if (inbMasterAnfrage) privEASYBusDatenBytes[1] &= 0xFE; else privEASYBusDatenBytes[1] |= 0x01;
                privbMasterAnfrage = inbMasterAnfrage;
                // The control byte changed, so the header checksum in byte 2 is recomputed from
                // the address (0xFF minus byte 0) and the new control byte. Without this, the
                // packet would fail the header check in the byte-array EASYBusDatenPaket overload.
                privEASYBusDatenBytes[2] = EASYBusHilfsFunktionen.CRC((byte)(0xFF - privEASYBusDatenBytes[0]), privEASYBusDatenBytes[1]);
            }
            return privbMasterAnfrage;
        }

        public Boolean KeinFehlerVorhanden
        {
            get
            {
                Boolean lokalReturn = false;
                // Only OK counts as no error. A packet still at NichtInitialisiert, or one holding
                // a negative acknowledgement, reports false.
                if (FehlerCode() == eEASYBusFehlerMeldungen.OK) lokalReturn = true;
                return lokalReturn;
            }
        }

        public UInt16 FehlendeDatenBytes()
        {
            // BytesHinzufuegen reads this after decoding to decide whether a logger transfer
            // continues beyond the first 12 bytes.
            return privui16FehlendeDatenBytes;
        }

        public eEASYBusBefehl EASYBusBefehl()
        {
            return privEASYBusBefehl;
        }

        public eEASYBusKnotenBefehl EASYBusKnotenBefehl()
        {
            return privEASYBusKnotenBefehl;
        }

        public void EASYBusBefehl(eEASYBusBefehl inEASYBusBefehl)
        {
            privEASYBusBefehl = inEASYBusBefehl;
        }

        public Byte[] DatenBytes()
        {
            // Returns the internal array itself, including unused capacity beyond the valid count.
            // Callers should read only AnzahlDerVorhandeneDatenBytes bytes, and any change they
            // make affects this packet. Returns null while no bytes are counted, for example after
            // Dispose.
            if (0 < privi16AnzahlDerVorhandenenDatenBytes && null != privEASYBusDatenBytes)
            {
                return privEASYBusDatenBytes;
            }
            return null;
        }

        public uint AnzahlDerVorhandeneDatenBytes()
        {
            // Count of valid bytes as an unsigned value; it comes from BytesHinzufuegen, the
            // byte-array overload or the building helper.
            return (uint)privi16AnzahlDerVorhandenenDatenBytes;
        }

        public UInt16 MaximaleWarteZeitAufAntwortInMilliSekunden(EASYBusPegelWandler.ePegelWandler inPegelWandler)
        {
            // Returns the value MaximaleAntwortZeitErmitteln produced when a request-building
            // overload last ran; 0 before that.
            UInt16 lokalReturn = priviu16MaximaleWarteZeitAufAntwortInMilliSekunden;
            return lokalReturn;
        }

        /// <summary>
        /// Methode, um ein Float Wert Dekodiert als EASYBus Float Format 16/45 zu ermitteln (siehe EASYBUS Handbuch Kapitel 3.2.2)
        /// </summary>
        /// <param name="inbyByte0">
        /// erstes EASYBus Datenbyte, das mit der Floatdekodierung gemessen werden soll
        /// (MSB)(Das Byte sieht wie folgt aus msb I dp3 dp2 dp1 dp0 v13 v12 v11)
        /// </param>
        /// <param name="inbyByte1">
        /// zweites EASYBus Datenbyte, das mit der Floatdekodierung gemessen werden soll
        /// (LSB) (Das Byte sieht wie folgt aus v23 v22 v21 v20 v19 -v18- v17 v16)
        /// </param>
        /// <param name="ini16Dezimalpunkt">
        /// Die position des Dezimalpunktes vor der Floatdekodierungwird übergeben -> wird benötigt, um den Header ins Protokoll zu schreiben
        /// </param>
        /// <returns>
        /// dekdierter Float Wert
        /// </returns>
        public double EB16_45_Decodieren(byte inbyByte0, byte inbyByte1, short ini16Dezimalpunkt)
        {
            // Joins the two bytes into one 16-bit number, first byte high: 0x00 and 0x64 give 100,
            // 0x40 and 0x00 give 16384.
            int lokalDezInt = (inbyByte0 << 8) + inbyByte1;
            // Adds the fixed offset 6000 before the range test. Since two bytes give 0 to 65535,
            // lokalVz lies between 6000 and 71535.
            int lokalVz = 6000 + lokalDezInt;
            double lokalDouble = lokalVz;

            // Scale for values outside ±19999, one decade smaller than the divisor of the middle
            // range. With ini16Dezimalpunkt 0, the power is 0.1 and the int cast gives 0, so the
            // double division yields infinity.
            int lokalInt = (int)Math.Pow(10, ini16Dezimalpunkt - 1);
            // Values beyond ±19999 are pulled back by 18000 and divided by the smaller scale.
            // Example: bytes 0x40, 0x00 with position 2 give 22384, then (22384 - 18000) / 10 =
            // 438.4.
            if (lokalVz < -19999)
            {
                lokalDouble = (lokalVz + 18000) / (double)lokalInt;
            }
            else if (lokalVz > 19999)
            {
                lokalDouble = (lokalVz - 18000) / (double)lokalInt;
            }
            else
            {
                // Inside ±19999 the value is divided by 10 raised to the decimal position.
                // Example: bytes 0x00, 0x64 with position 2 give 6100 / 100 = 61.0.
                lokalDouble = lokalVz / Math.Pow(10, ini16Dezimalpunkt);
            }
            return lokalDouble;
        }

        /// <summary>
        /// Methode, um den jeweiligen Messwert aus dem Logger auszulesen
        /// </summary>
        /// <param name="ui32Index">
        /// (Index = 0 bsi privui32AnzahlDerLoggerDaten-1)
        /// Nummer des Strings, der abgerufen werden soll. In jedem String ist ein Messwert enthalten
        /// </param>
        /// <param name="outdblMessWert">
        /// Messwert
        /// </param>
        /// <param name="outi16DezimalPunktPosition">
        /// Dezimalpunktposition des Messwertes
        /// </param>
        /// <returns>
        /// Fehlermeldung, die beim Dekodieren von Messwert aufgetretten sind
        /// </returns>
        public eEASYBusFehlerMeldungen LoggerDaten(UInt32 ui32Index, out Double outdblMessWert, out Int16 outi16DezimalPunktPosition)
        {
            // This stays the result in three cases: the index is not below the number of logger
            // values received, the buffer is too short for the index, or ProtocolVersion is
            // neither handled layout. The out values are then 0.
            eEASYBusFehlerMeldungen lokalReturn = eEASYBusFehlerMeldungen.AnzahlDerZuLesendenDatenUeberschreitetMaximalenWert;
            outdblMessWert = 0.0;
            outi16DezimalPunktPosition = 0;

            // Testen ob der Index innerhalb des Empfangsbereichs lag
            if (AnzahlDerVorhandenenLoggerDaten() > ui32Index)
            {
                // In the standard layout each logger value takes three bytes starting at byte 9.
                // Example: index 2 uses bytes 15 and 16, with its checksum in byte 17.
                UInt32 lokalDataByteIndex = (UInt32)(9 + (3 * ui32Index));
                if (eProtocol.StandardProtocol == ProtocolVersion)
                {
                    // Checks that the checksum byte of this group, the highest byte the branch
                    // reads, lies inside the buffer before any access.
                    if (!DatenBytesVorhanden(9UL + (3UL * ui32Index) + 2UL))
                    {
                        return lokalReturn;
                    }
                    lokalDataByteIndex = (UInt32)(9 + (3 * ui32Index));
                    byte lokalCRC;
                    // Checksum over 0xFF minus the first byte and the second byte, compared with
                    // the third byte of the group. A mismatch gives CRCCodeFalsch and leaves the
                    // out values at 0.
                    lokalCRC = EASYBusHilfsFunktionen.CRC((byte)(0xFF - privEASYBusDatenBytes[lokalDataByteIndex]), privEASYBusDatenBytes[lokalDataByteIndex + 1]);
                    byte lokalByte = privEASYBusDatenBytes[lokalDataByteIndex + 2];
                    if (lokalCRC == lokalByte)
                    {
                        // Measured value and decimal point position come from the two-byte float
                        // decoding of the group, and its error code becomes the result.
                        lokalReturn = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[lokalDataByteIndex], privEASYBusDatenBytes[lokalDataByteIndex + 1], out outdblMessWert, out outi16DezimalPunktPosition);
                        Int16 lokalDezPunkt;
                        for (Int32 i = 9; i< 37 && i + 1 < privEASYBusDatenBytes.Length; i++)
                        {
                            lokalDezPunkt = 4;
                            this.EB16_45_Decodieren(privEASYBusDatenBytes[i], privEASYBusDatenBytes[i + 1], lokalDezPunkt);
                        }
                    }
                    else
                    {
                        lokalReturn = eEASYBusFehlerMeldungen.CRCCodeFalsch;
                    }
                }
                else if (eProtocol.GALRERIOExtendedProtocol == ProtocolVersion)
                {
                    // The extended layout uses six bytes per value. The highest byte read is the
                    // fifth of the group, at 9 + 6·index + 4, so that position is checked first.
                    if (!DatenBytesVorhanden(9UL + (6UL * ui32Index) + 4UL))
                    {
                        return lokalReturn;
                    }
                    Int16 lokalDezPunkt = 2;
                    UInt32 lokalZeiger = 14;
                    for (lokalZeiger = 14; lokalZeiger < 70 && lokalZeiger + 1 < privEASYBusDatenBytes.Length; lokalZeiger++)
                    {
                        this.EB16_45_Decodieren(privEASYBusDatenBytes[lokalZeiger], privEASYBusDatenBytes[lokalZeiger + 1], lokalDezPunkt);
                        this.EB16_45_Decodieren((byte)(0xFF - privEASYBusDatenBytes[lokalZeiger]), privEASYBusDatenBytes[lokalZeiger + 1], lokalDezPunkt);
                    }
                    byte msb_Index;
                    msb_Index = privEASYBusDatenBytes[lokalDataByteIndex];
                    byte lsb_Index;
                    lsb_Index = privEASYBusDatenBytes[lokalDataByteIndex + 1];
                    // Recomputes the group start for six-byte groups. Example: index 1 starts at
                    // byte 15, with its checksum in byte 17 and value bytes 15, 16, 18 and 19.
                    lokalDataByteIndex = (UInt32)(9 + (6 * ui32Index));
                    byte lokalCRC;
                    lokalCRC = EASYBusHilfsFunktionen.CRC((byte)(0xFF - privEASYBusDatenBytes[lokalDataByteIndex]), privEASYBusDatenBytes[lokalDataByteIndex + 1]);
                    byte lokalByte = privEASYBusDatenBytes[lokalDataByteIndex + 2];
                    if (lokalCRC == lokalByte)
                    {
                        // Four-byte float decoding from the first two bytes of each three-byte
                        // half of the group; its error code becomes the result.
                        lokalReturn = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[lokalDataByteIndex], privEASYBusDatenBytes[lokalDataByteIndex + 1], privEASYBusDatenBytes[lokalDataByteIndex + 3], privEASYBusDatenBytes[lokalDataByteIndex + 4], out outdblMessWert, out outi16DezimalPunktPosition);
                    }
                    else
                    {
                        lokalReturn = eEASYBusFehlerMeldungen.CRCCodeFalsch;
                    }
                }
            }

            return lokalReturn;
        }

        public UInt32 AnzahlDerLoggerDaten()
        {
            // Announced total from byte 4 of the logger answer, unlike
            // AnzahlDerVorhandenenLoggerDaten, which counts values already received.
            return privui32AnzahlDerLoggerDaten;
        }

        private Boolean DatenBytesVorhanden(UInt64 inui64Index)
        {
            // True when the index lies inside the buffer; false for a null buffer. It compares
            // with the array length, not with the count of valid bytes.
            return privEASYBusDatenBytes != null && inui64Index < (UInt64)privEASYBusDatenBytes.Length;
        }

        public UInt32 AnzahlDerVorhandenenLoggerDaten()
        {
            return this.privui32EingeleseneLoggerDaten;
        }

        public eEASYBusDLC DatenLaenge()
        {
            return privDatenlaenge;
        }

        public void DatenLaenge(eEASYBusDLC inDatenLaenge)
        {
            // Sets the class directly. BytesHinzufuegen keeps this class when it appends to an
            // existing buffer.
            privDatenlaenge = inDatenLaenge;
        }
        
        public string Text()
        {
            // Formats the decoded value by command, using the value fields AntwortErmitteln
            // filled. When an error is recorded, it returns the translated error text instead.
            String lokalText = "";
            // test, ob ein CRCCode beim Empfang falsch war
            if (FehlerCode() == eEASYBusFehlerMeldungen.OK
                || eEASYBusFehlerMeldungen.GesendeterWertUngleichEmpfangenerWertCRCIstOK == FehlerCode()
                || eEASYBusBefehl.KanalZahlLesen == privEASYBusBefehl
                )
            {
                // Text is formatted for OK packets, for
                // GesendeterWertUngleichEmpfangenerWertCRCIstOK, and for every KanalZahlLesen
                // packet, which shows a channel count even after an error. lokalBefehl is a local
                // copy, so the node mapping below leaves the stored command untouched.
                eEASYBusBefehl lokalBefehl = privEASYBusBefehl;
                // Applies to node traffic (address 252) whose stored command is not a defined bus
                // command, such as 0xF00 OR a node command. The node command is mapped to the
                // matching bus command so the formatting below applies unchanged.
                if (252 == privbyAdresse && false == Enum.IsDefined(privEASYBusBefehl.GetType(), privEASYBusBefehl))
                {
                    switch (privEASYBusKnotenBefehl)
                    {
                        // Bezeichner89 has no mapping. Such packets keep their undefined command
                        // and reach the empty default text.
                        case eEASYBusKnotenBefehl.Bezeichner89Lesen:
                        case eEASYBusKnotenBefehl.Bezeichner89Setzen:
                            break;
                        case eEASYBusKnotenBefehl.SerienNummerLesen:
                            lokalBefehl = eEASYBusBefehl.SerienNummerLesen;
                            break;
                        case eEASYBusKnotenBefehl.Bezeichner01Lesen:
                            lokalBefehl = eEASYBusBefehl.Bezeichner01Lesen;
                            break;
                        case eEASYBusKnotenBefehl.Bezeichner01Setzen:
                            lokalBefehl = eEASYBusBefehl.Bezeichner01Setzen;
                            break;
                        case eEASYBusKnotenBefehl.Bezeichner23Lesen:
                            lokalBefehl = eEASYBusBefehl.Bezeichner23Lesen;
                            break;
                        case eEASYBusKnotenBefehl.Bezeichner23Setzen:
                            lokalBefehl = eEASYBusBefehl.Bezeichner23Setzen;
                            break;
                        case eEASYBusKnotenBefehl.Bezeichner45Lesen:
                            lokalBefehl = eEASYBusBefehl.Bezeichner45Lesen;
                            break;
                        case eEASYBusKnotenBefehl.Bezeichner45Setzen:
                            lokalBefehl = eEASYBusBefehl.Bezeichner45Setzen;
                            break;
                        case eEASYBusKnotenBefehl.Bezeichner67Lesen:
                            lokalBefehl = eEASYBusBefehl.Bezeichner67Lesen;
                            break;
                        case eEASYBusKnotenBefehl.Bezeichner67Setzen:
                            lokalBefehl = eEASYBusBefehl.Bezeichner67Setzen;
                            break;
                        case eEASYBusKnotenBefehl.BezeichnerABLesen:
                            lokalBefehl = eEASYBusBefehl.BezeichnerABLesen;
                            break;
                        case eEASYBusKnotenBefehl.BezeichnerABSetzen:
                            lokalBefehl = eEASYBusBefehl.BezeichnerABSetzen;
                            break;
                        case eEASYBusKnotenBefehl.BezeichnerCDLesen:
                            lokalBefehl = eEASYBusBefehl.BezeichnerCDLesen;
                            break;
                        case eEASYBusKnotenBefehl.BezeichnerCDSetzen:
                            lokalBefehl = eEASYBusBefehl.BezeichnerCDSetzen;
                            break;
                        case eEASYBusKnotenBefehl.BezeichnerEFLesen:
                            lokalBefehl = eEASYBusBefehl.BezeichnerEFLesen;
                            break;
                        case eEASYBusKnotenBefehl.BezeichnerEFSetzen:
                            lokalBefehl = eEASYBusBefehl.BezeichnerEFSetzen;
                            break;
                    }
                }

                switch (lokalBefehl)
                {
                    // Float Wert + Header
                    case eEASYBusBefehl.AnzeigeWertLesen:
                    case eEASYBusBefehl.MinWertSpeicherLesen:
                    case eEASYBusBefehl.MaxWertSpeicherLesen:
                    case eEASYBusBefehl.MinWertSpeicherSetzen:
                    case eEASYBusBefehl.MaxWertSpeicherSetzen:
                    case eEASYBusBefehl.MessBereichMinLesen:
                    case eEASYBusBefehl.MessBereichMaxLesen:
                    case eEASYBusBefehl.AnzeigeBereichMinSetzen:
                    case eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                    case eEASYBusBefehl.AnzeigeBereichMinLesen:
                    case eEASYBusBefehl.AnzeigeBereichMaxLesen:
                    case eEASYBusBefehl.AlarmGrenzeMinLesen:
                    case eEASYBusBefehl.AlarmGrenzeMaxLesen:
                    case eEASYBusBefehl.AlarmGrenzeMinSetzen:
                    case eEASYBusBefehl.AlarmGrenzeMaxSetzen:
                    case eEASYBusBefehl.SteigungsKorrekturLesen:
                    case eEASYBusBefehl.SteigungsKorrekturSetzen:
                    case eEASYBusBefehl.OffsetKorrekturLesen:
                    case eEASYBusBefehl.OffsetKorrekturSetzen:
                        // Float value plus its decimal point position, which AntwortErmitteln
                        // stores in the integer value.
                        lokalText = EASYBusHilfsFunktionen.FloatAlsTextGenerieren(privdblFloatWert, privi32IntegerWert);
                        break;
                    // DateTime Wert
                    case eEASYBusBefehl.LoggerStartStoppZeitLesen:
                    case eEASYBusBefehl.LoggerStartStoppZeitSetzen:
                    case eEASYBusBefehl.EchtZeitUhrLesen:
                    case eEASYBusBefehl.EchtZeitUhrSetzen:
                    case eEASYBusBefehl.ZeitpunktDerLetzenZeitKorrekturLesen:
                        // The float value holds an OLE Automation date decoded by
                        // OADateFloatDecodieren.
                        lokalText = EASYBusHilfsFunktionen.OADateAlsTextGenerieren(privdblFloatWert);
                        break;
                    // Seriennummer Wert + Header
                    case eEASYBusBefehl.SerienNummerLesen:
                    case eEASYBusBefehl.AdresseZuweisen:
                    case eEASYBusBefehl.SuchFunktion:
                        // A serial number of 0 means nothing was decoded and is shown as an
                        // unexpected answer.
                        if (0 != privi32IntegerWert)
                        {
                            String lokalStr = ManagedEASYBus.EASYBusSerienNummern.clEASYBusSerienNummern.SerienNummerAlsString((UInt32)privi32IntegerWert);
                            switch (lokalBefehl)
                            {
                                case eEASYBusBefehl.SerienNummerLesen:
                                    lokalText = String.Format("{0}", lokalStr);
                                    break;
                                case eEASYBusBefehl.AdresseZuweisen:
                                    // AdresseZuweisen shows "serial := address" and SuchFunktion
                                    // shows "serial <-> address", with the address of this packet.
                                    lokalText = String.Format("{0} := {1}", lokalStr, privbyAdresse);
                                    break;
                                case eEASYBusBefehl.SuchFunktion:
                                    lokalText = String.Format("{0} <-> {1}", lokalStr, privbyAdresse);
                                    break;
                            }
                        }
                        else
                        {
                            lokalText = EASYBusFehlerMeldungen.SprachAusgabe.Texte(eEASYBusFehlerMeldungen.UnerwarteteAntwort);
                        }
                        break;

                    // Bezeichner
                    case eEASYBusBefehl.Bezeichner01Lesen:
                    case eEASYBusBefehl.Bezeichner23Lesen:
                    case eEASYBusBefehl.Bezeichner45Lesen:
                    case eEASYBusBefehl.Bezeichner67Lesen:
                    case eEASYBusBefehl.Bezeichner89Lesen:
                    case eEASYBusBefehl.BezeichnerABLesen:
                    case eEASYBusBefehl.BezeichnerCDLesen:
                    case eEASYBusBefehl.BezeichnerEFLesen:
                        // Two identifier characters per command: byte 7 first, then 0xFF minus
                        // byte 6, which undoes the inversion of the first group byte.
                        lokalText = String.Format("{0}{1}",
                            Convert.ToChar(privEASYBusDatenBytes[7]).ToString(),
                            Convert.ToChar(0xFF - privEASYBusDatenBytes[6]));
                        // Zero characters pad short identifiers and are dropped, so an identifier
                        // with one real character yields a one-character string.
                        lokalText = lokalText.Replace("\0", "");
                        break;
                    case eEASYBusBefehl.Bezeichner01Setzen:
                    case eEASYBusBefehl.Bezeichner23Setzen:
                    case eEASYBusBefehl.Bezeichner45Setzen:
                    case eEASYBusBefehl.Bezeichner67Setzen:
                    case eEASYBusBefehl.Bezeichner89Setzen:
                    case eEASYBusBefehl.BezeichnerABSetzen:
                    case eEASYBusBefehl.BezeichnerCDSetzen:
                    case eEASYBusBefehl.BezeichnerEFSetzen:
                        // Ordinary modules carry the characters in bytes 6 and 7. Master node
                        // packets carry them three bytes later, in bytes 9 and 10.
                        if (252 != privbyAdresse)
                        {
                            lokalText = String.Format("{0}{1}",
                                Convert.ToChar(privEASYBusDatenBytes[7]).ToString(),
                                Convert.ToChar(0xFF - privEASYBusDatenBytes[6]));
                        }
                        else // Master EB3000 Funktion
                        {
                            lokalText = String.Format("{0}{1}",
                                Convert.ToChar(privEASYBusDatenBytes[10]).ToString(),
                                Convert.ToChar(0xFF - privEASYBusDatenBytes[9]));
                        }
                        lokalText = lokalText.Replace("\0", "");
                        break;

                    // Konfigurationsflags
                    case eEASYBusBefehl.KonfigurationsFlagLesen:
                    case eEASYBusBefehl.KonfigurationsFlagSetzen:
                        // The float value holds the flag number, the lower 15 bits of the answer
                        // word, and the integer holds the state 0 or 1. An unknown flag number
                        // shows "?".
                        if (true == System.Enum.IsDefined(typeof(EASYBusKonfigurationsFlags.eKonfigurationsFlags), (Int32)privdblFloatWert))
                        {
                            EASYBusKonfigurationsFlags.eKonfigurationsFlags lokalFlag = (EASYBusKonfigurationsFlags.eKonfigurationsFlags)(Int32)privdblFloatWert;
                            lokalText = String.Format("{0}: {1}",
                                EASYBusKonfigurationsFlags.SprachAusgabe.Texte(lokalFlag),
                                privi32IntegerWert);
                        }
                        else
                        {
                            lokalText = "?";
                        }
                        break;

                    // Sonderbehandlung
                    case eEASYBusBefehl.ProgrammKennungLesen:
                        // The integer value is looked up in eProgrammKennungen. A known value
                        // shows its name and number, any other value shows "Unknown Type" with the
                        // number.
                        if (true == System.Enum.IsDefined(typeof(ProgrammKennungen.eProgrammKennungen), (UInt32)(privi32IntegerWert)))
                        {
                            ProgrammKennungen.eProgrammKennungen lokalType = (ProgrammKennungen.eProgrammKennungen)(UInt32)(privi32IntegerWert);
                            lokalText = String.Format(
                                    "{0} ({1})",
                                    lokalType,
                                    privi32IntegerWert);
                        }
                        else
                        {
                            lokalText = String.Format(
                                "Unknown Type:{0}",
                                privi32IntegerWert);
                        }
                        // Appends the float value as a version and inserts a dot before its last
                        // character. A version of 12 becomes " V:1.2", and a one-digit version
                        // such as 5 gives " V:.5".
                        lokalText += String.Format(" V:{0}", (Int32)(privdblFloatWert));
                        lokalText = lokalText.Insert(lokalText.Length - 1, ".");
                        break;

                    // Integermengen
                    case eEASYBusBefehl.MessBereichEinheitLesen:
                    case eEASYBusBefehl.AnzeigeEinheitSetzen:
                    case eEASYBusBefehl.AnzeigeEinheitLesen:
                        // An unknown unit code falls back to Unbekannt instead of failing; the
                        // measuring type below uses the same fallback.
                        EASYBusEinheiten.eEASYBusEinheiten lokalEinheit = EASYBusEinheiten.eEASYBusEinheiten.Unbekannt;
                        if (true == System.Enum.IsDefined(typeof(EASYBusEinheiten.eEASYBusEinheiten), (Int32)privi32IntegerWert))
                        {
                            lokalEinheit = (EASYBusEinheiten.eEASYBusEinheiten)privi32IntegerWert;
                        }
                        lokalText = EASYBusEinheiten.SprachAusgabe.Texte(lokalEinheit);
                        break;
                    case eEASYBusBefehl.MessBereichMessartLesen:
                    case eEASYBusBefehl.AnzeigeMessArtSetzen:
                    case eEASYBusBefehl.AnzeigeMessArtLesen:
                        EASYBusMessArten.eEASYBusMessArten lokalArt = EASYBusMessArten.eEASYBusMessArten.Unbekannt;
                        if (true == System.Enum.IsDefined(typeof(EASYBusMessArten.eEASYBusMessArten), (Int32)privi32IntegerWert))
                        {
                            lokalArt = (EASYBusMessArten.eEASYBusMessArten)privi32IntegerWert;
                        }
                        lokalText = EASYBusMessArten.SprachAusgabe.Texte(lokalArt);
                        break;

                    // PowerDownDelay aus der Software 
                    case eEASYBusBefehl.AbschaltVerzoegerungLesen:
                        // Integer value followed by the minute unit text; read and set answers
                        // share this format.
                        lokalText = String.Format("{0}: {1}",
                            privi32IntegerWert,
                            EASYBusEinheiten.SprachAusgabe.Texte(EASYBusEinheiten.eEASYBusEinheiten.Minute)
                            );
                        break;
                    case eEASYBusBefehl.AbschaltVerzoegerungSetzen:
                        lokalText = String.Format("{0}: {1}",
                            privi32IntegerWert,
                            EASYBusEinheiten.SprachAusgabe.Texte(EASYBusEinheiten.eEASYBusEinheiten.Minute)
                            );
                        break;
                    case eEASYBusBefehl.LoggerAufzeichnungStarten:
                        LoggerZustand.eLoggerZustand lokalAktuellerZustand;
                        // The logger state (upper 3 bits of the answer word) is in the integer
                        // value and the time (lower 13 bits) in the float value. The output is the
                        // state text, then the time resource text, the float value and the minute
                        // text in brackets.
                        if (true == Enum.IsDefined(typeof(LoggerZustand.eLoggerZustand), privi32IntegerWert))
                        {
                            lokalAktuellerZustand = (LoggerZustand.eLoggerZustand)privi32IntegerWert;
                            lokalText = LoggerZustand.SprachAusgabe.Texte(lokalAktuellerZustand);
                            lokalText += String.Format(" ({2}: {0} [{1}])",
                                            privdblFloatWert,
                                            EASYBusEinheiten.SprachAusgabe.Texte(EASYBusEinheiten.eEASYBusEinheiten.Minute),
                                            Properties.Resources.Zeit
                                            );
                        }
                        else
                        {
                            lokalText = EASYBusFehlerMeldungen.SprachAusgabe.Texte(EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.UnerwarteteAntwort);
                        }
                        break;

                    // Integer + Header (EB3000 spezifische Sache)
                    case eEASYBusBefehl.GeraeteSpezifischeFunktion:
                        // EB3000 node functions are formatted only for address 252; for any other
                        // address the text stays empty.
                        if (252 == privbyAdresse)
                        {
                            lokalText = "";
                            switch (privEB3000GeraetespezifischeFunktion)
                            {
                                // Each of the lower four bits of the integer value reports one
                                // unit LED, using the An and Aus resource texts.
                                case eGeraetespezifischeFunktion.EinheitenLEDsVonKanal:
                                    {
                                        // 0 ° C 
                                        if (0b00000001 == (privi32IntegerWert & 0b00000001))
                                        {
                                            lokalText = String.Format("\"{0}\":{1}", Properties.Resources.Celsius, Properties.Resources.An);
                                        }
                                        else
                                        {
                                            lokalText = String.Format("\"{0}\":{1}", Properties.Resources.Celsius, Properties.Resources.Aus);
                                        }
                                        // rF% 
                                        if (0b00000010 == (privi32IntegerWert & 0b00000010))
                                        {
                                            // Each later bit is placed in front of the text built
                                            // so far, so the result reads LED 4, LED 3, humidity,
                                            // Celsius. Example: 0b0101 gives "4" off, "3" on,
                                            // humidity off, Celsius on.
                                            lokalText = String.Format("\"{0}\":{1} - {2}", Properties.Resources.RelativeLuftfeuchtigkeitInProzent, Properties.Resources.An, lokalText);
                                        }
                                        else
                                        {
                                            lokalText = String.Format("\"{0}\":{1} - {2}", Properties.Resources.RelativeLuftfeuchtigkeitInProzent, Properties.Resources.Aus, lokalText);
                                        }
                                        // 3 
                                        if (0b00000100 == (privi32IntegerWert & 0b00000100))
                                        {
                                            lokalText = String.Format("\"3\":{0} - {1}", Properties.Resources.An, lokalText);
                                        }
                                        else
                                        {
                                            lokalText = String.Format("\"3\":{0} - {1}", Properties.Resources.Aus, lokalText);
                                        }
                                        // 4 
                                        if (0b00001000 == (privi32IntegerWert & 0b00001000))
                                        {
                                            lokalText = String.Format("\"4\":{0} - {1}", Properties.Resources.An, lokalText);
                                        }
                                        else
                                        {
                                            lokalText = String.Format("\"4\":{0} - {1}", Properties.Resources.Aus, lokalText);
                                        }
                                    }
                                    break;
                                case eGeraetespezifischeFunktion.AnzeigeDauerVonKanal:
                                    {
                                        Double lokalDouble = 0.0;
                                        Int16 liTestDecPointPos = 0;
                                        // Decodes bytes 9 and 10 again into a local value. A value
                                        // of 0 shows the off text; any other value is shown with
                                        // an "s" suffix.
                                        EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out lokalDouble, out liTestDecPointPos);
                                        if (0.0 == lokalDouble)
                                        {
                                            lokalText = String.Format("{0}", Properties.Resources.Aus);
                                        }
                                        else
                                        {
                                            lokalText = String.Format("{0} s",
                                                EASYBusHilfsFunktionen.FloatAlsTextGenerieren(lokalDouble, liTestDecPointPos));
                                        }
                                    }
                                    break;
                                case eGeraetespezifischeFunktion.KanalNummerVonSchaltAusgang:
                                    {
                                        // Output number from byte 7 and the channel from bytes 9
                                        // and 10, shown as "output->channel".
                                        byte lokalSchaltAusgang = privEASYBusDatenBytes[7];
                                        UInt16 lokalSchaltMarke = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                        lokalText = string.Format("{0}->{1}", lokalSchaltAusgang, lokalSchaltMarke);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    case eEASYBusBefehl.SystemStatusLesen:
                        // System status answers produce no text.
                        break;

                    // Kanalzahl, negative Werte erhöhen die Anzahl
                    case eEASYBusBefehl.KanalZahlLesen:
                        // Starts at 1, so a failed query still shows one channel.
                        Int32 lokalKanalZahl = 1;
                        if (eEASYBusFehlerMeldungen.OK == this.FehlerCode())
                        {
                            lokalKanalZahl = this.IntegerWert();
                        }
                        if (lokalKanalZahl >= 0)
                        {
                            lokalKanalZahl = 1;
                        }
                        else
                        {
                            // A negative signed count adds channels: -3 gives 1 + 3 = 4. Zero or
                            // any positive value gives 1.
                            lokalKanalZahl = 1 + -1 * lokalKanalZahl;
                        }
                        lokalText = lokalKanalZahl.ToString();
                        break;

                    // Zeit Sonderbehandlung
                    case eEASYBusBefehl.LoggerZyklusLesen:
                    case eEASYBusBefehl.LoggerZyklusSetzen:
                        if (eEASYBusFehlerMeldungen.OK == this.FehlerCode())
                        {
                            // The integer value is seconds. The hh:mm:ss format drops whole days,
                            // so 3725 s shows 01:02:05 and 90000 s shows 01:00:00. After an error,
                            // nothing is shown.
                            TimeSpan lokalTS = new TimeSpan(0, 0, privi32IntegerWert);

                            lokalText = String.Format("{0}: {1:hh\\:mm\\:ss}\r\n{2} [{3}]",
                                Properties.Resources.ZyklusZeit,
                                lokalTS,
                                privi32IntegerWert,
                                Properties.Resources.Sekunde
                                );
                        }
                        break;
                    default:
                        // Commands without a format give an empty string, never null.
                        lokalText = "";
                        break;
                }
            }
            else
            {
                // Error text built from the error code together with the float value.
                lokalText = EASYBusFehlerMeldungen.SprachAusgabe.Texte(FehlerCode(), FloatWert());
            }
            return lokalText;
        }

        #region ToString

        public override string ToString()
        {
            // String conversions, such as list displays, show the decoded text.
            return Text();
        }

        public string TextElement
        {
            // Property form of Text for data binding.
            get { return Text(); }
        }

        #endregion // ToString

        #endregion

        #region needs


        public Byte Adresse()
        {
            return privbyAdresse;
        }

        public void Adresse(Byte ini8Adresse)
        {
            privbyAdresse = ini8Adresse;
        }

        public Byte KnotenAdresse()
        {
            return privbyKnotenAdresse;
        }

        public void KnotenAdresse(Byte ini8KnotenAdresse)
        {
            privbyKnotenAdresse = ini8KnotenAdresse;
        }

        public Double FloatWert()
        {
            return privdblFloatWert;
        }

        public void FloatWert(Double indblFloatWert)
        {
            privdblFloatWert = indblFloatWert;
        }

        public Int32 IntegerWert()
        {
            return privi32IntegerWert;
        }

        public void IntegerWert(Int32 ini32IntegerWert)
        {
            privi32IntegerWert = ini32IntegerWert;
        }

        public Boolean Prioritaet()
        {
            return privbPrioritaet;
        }

        public void Prioritaet(Boolean inbPrioritaet)
        {
            privbPrioritaet = inbPrioritaet;
        }

        public eEASYBusFehlerMeldungen Fehler
        {
            get { return privFehlerCode; }
        }


        public eEASYBusFehlerMeldungen FehlerCode()
        {
            return privFehlerCode;
        }

        public void FehlerCode(eEASYBusFehlerMeldungen inEASYBusFehlerMeldungen)
        {
            privFehlerCode = inEASYBusFehlerMeldungen;
        }

        public void KanalHatNichtGeantwortet()
        {
            // Only the error code changes; values from an earlier decoding stay in place.
            privFehlerCode = eEASYBusFehlerMeldungen.SensormodulAntwortetNicht;
        }

        public void FehlerAufgetreten()
        {
            // Clears priority and both values but leaves the error code, which callers set
            // separately.
            privbPrioritaet = false;
            privdblFloatWert = 0.0;
            privi32IntegerWert = 0;
            return;
        }

        public Boolean TextVorhanden() { return privbTextVorhanden; }

        public void AntwortErmitteln()
        {
            // Decodes the buffered bytes into the value fields. It branches first on the address
            // (252 node traffic or any other), then on master request versus answer, then on data
            // length. It needs a non-null buffer holding at least the control byte. Each length
            // branch compares the present count with 3, 6, 9 or at least 12 bytes. When the
            // message is short, it returns early with FalscheNachrichtenLaenge and the missing
            // count, so it can run again after more bytes are appended.
            privbTextVorhanden = false;
            // Starting value until a length branch sets the real count.
            privui16FehlendeDatenBytes = 3;
            privi32IntegerWert = 0;
            privdblFloatWert = 0.0;
            privbMasterAnfrage = false;
            // Bit 0 of the control byte clear means a master request, the same rule the byte-array
            // overload and MasterAnfrage(bool) use.
            if (0 == (privEASYBusDatenBytes[1] & 0x01)) privbMasterAnfrage = true;

            // Gerätekommunikation 0..251 (EASYBus.com.pdf)
            if (Adresse() != 252)
            {
                // wenn kein MasterBefehl verwendet wurde
                if (!privbMasterAnfrage)
                {
                    // Answers from any address other than 252.
                    switch (this.privDatenlaenge)
                    {
                        case eEASYBusDLC.DreiByteNachricht:
                            // A three-byte message must be exactly three bytes long. With 2 bytes
                            // present, 1 is reported missing and decoding stops here.
                            if (privi16AnzahlDerVorhandenenDatenBytes != 3)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(3 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            // A three-byte answer carries no value. Only the negative
                            // acknowledgement is a known answer; every other command is marked
                            // invalid.
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.NoAchnowlede:
                                    privFehlerCode = eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul;
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            privui16FehlendeDatenBytes = 0;
                            break;

                        case eEASYBusDLC.SechsByteNachricht:
                            if (6 != privi16AnzahlDerVorhandenenDatenBytes)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(6 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            byte lobyCheckSumFirst;
                            byte lobyCheckSumData;
                            // The payload group is bytes 3 to 5: byte 5 must equal the checksum
                            // over 0xFF minus byte 3 and byte 4. A mismatch ends the branch with
                            // CRCCodeFalsch and no values.
                            lobyCheckSumFirst = privEASYBusDatenBytes[5];
                            lobyCheckSumData = EASYBusHilfsFunktionen.CRC((byte)(0xFF - privEASYBusDatenBytes[3]), privEASYBusDatenBytes[4]);
                            if (lobyCheckSumFirst != lobyCheckSumData)
                            {
                                privFehlerCode = eEASYBusFehlerMeldungen.CRCCodeFalsch;
                                break;
                            }
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.AnzeigeWertLesen:
                                case eEASYBusBefehl.AnzeigeWertSetzen:
                                case eEASYBusBefehl.MinWertSpeicherLesen:
                                case eEASYBusBefehl.MaxWertSpeicherLesen:
                                case eEASYBusBefehl.MinWertSpeicherSetzen:
                                case eEASYBusBefehl.MaxWertSpeicherSetzen:
                                    Int16 lokalDezimalPunktPos;
                                    // Two-byte float in bytes 3 and 4. The decimal point position
                                    // goes into the integer value, where Text expects it.
                                    privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[3], privEASYBusDatenBytes[4], out privdblFloatWert, out lokalDezimalPunktPos);
                                    privi32IntegerWert = lokalDezimalPunktPos;
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.SystemStatusLesen:
                                    // The status word of bytes 3 and 4 becomes the integer value
                                    // without setting TextVorhanden.
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[3], privEASYBusDatenBytes[4]);
                                    break;
                                case eEASYBusBefehl.LoggerAnzahlDerFilesLesen:
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[3], privEASYBusDatenBytes[4]);
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }

                            break;

                        case eEASYBusDLC.NeunByteNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes != 9)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(9 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            byte lobyCheckSumFirstFirst;
                            byte lobyCheckSum;
                            // Both payload groups are checked: bytes 3 to 5 here and bytes 6 to 8
                            // below. Either mismatch stops decoding with CRCCodeFalsch.
                            lobyCheckSumFirstFirst = privEASYBusDatenBytes[5];
                            lobyCheckSum = EASYBusHilfsFunktionen.CRC((byte)(0xFF - privEASYBusDatenBytes[3]), privEASYBusDatenBytes[4]);
                            if (lobyCheckSumFirstFirst != lobyCheckSum)
                            {
                                privFehlerCode = eEASYBusFehlerMeldungen.CRCCodeFalsch;
                                break;
                            }

                            lobyCheckSumFirstFirst = privEASYBusDatenBytes[8];
                            lobyCheckSum = EASYBusHilfsFunktionen.CRC((byte)(0xFF - privEASYBusDatenBytes[6]), privEASYBusDatenBytes[7]);
                            if (lobyCheckSumFirstFirst != lobyCheckSum)
                            {
                                privFehlerCode = eEASYBusFehlerMeldungen.CRCCodeFalsch;
                                break;
                            }

                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.AnzeigeWertLesen:
                                case eEASYBusBefehl.AnzeigeWertSetzen:
                                case eEASYBusBefehl.MinWertSpeicherLesen:
                                case eEASYBusBefehl.MaxWertSpeicherLesen:
                                    Int16 loi16DezimalPunktPos;
                                    // Four-byte float spread over both groups, bytes 3, 4, 6 and
                                    // 7.
                                    privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[3], privEASYBusDatenBytes[4], privEASYBusDatenBytes[6], privEASYBusDatenBytes[7], out privdblFloatWert, out loi16DezimalPunktPos);
                                    privi32IntegerWert = loi16DezimalPunktPos;
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.SerienNummerLesen:
                                case eEASYBusBefehl.AdresseZuweisen:
                                case eEASYBusBefehl.SuchFunktion:
                                    // Serial number from two words: bytes 3 and 4 give the low
                                    // word and bytes 6 and 7 the high word, joined by
                                    // Int32Decodieren.
                                    UInt16 liSerienNummerLSB = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[3], privEASYBusDatenBytes[4]);
                                    UInt16 liSerienNummerMSB = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privi32IntegerWert = EASYBusHilfsFunktionen.Int32Decodieren(liSerienNummerLSB, liSerienNummerMSB);
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.AlarmGrenzeMinLesen:
                                case eEASYBusBefehl.AlarmGrenzeMaxLesen:
                                case eEASYBusBefehl.AlarmVerzoegerungLesen:
                                case eEASYBusBefehl.AlarmFunktionLesen:
                                case eEASYBusBefehl.AlarmGrenzeMinSetzen:
                                case eEASYBusBefehl.AlarmGrenzeMaxSetzen:
                                case eEASYBusBefehl.AlarmVerzoegerungSetzen:
                                case eEASYBusBefehl.AlarmFunktionSetzen:
                                case eEASYBusBefehl.MinWertSpeicherSetzen:
                                case eEASYBusBefehl.MaxWertSpeicherSetzen:
                                case eEASYBusBefehl.MessBereichMinLesen:
                                case eEASYBusBefehl.MessBereichMaxLesen:
                                case eEASYBusBefehl.AnzeigeBereichMinSetzen:
                                case eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                                case eEASYBusBefehl.AnzeigeBereichMinLesen:
                                case eEASYBusBefehl.AnzeigeBereichMaxLesen:
                                case eEASYBusBefehl.SteigungsKorrekturLesen:
                                case eEASYBusBefehl.SteigungsKorrekturSetzen:
                                case eEASYBusBefehl.OffsetKorrekturLesen:
                                case eEASYBusBefehl.OffsetKorrekturSetzen:
                                    // Byte 4 acts as a format selector. A value of 0 means a
                                    // two-byte float in bytes 6 and 7; any other value is rejected
                                    // as an invalid code.
                                    if (0 == privEASYBusDatenBytes[4])
                                    {
                                        Int16 loi16KurzDezimalPunktPos;
                                        privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7], out privdblFloatWert, out loi16KurzDezimalPunktPos);
                                        privi32IntegerWert = loi16KurzDezimalPunktPos;
                                        privbTextVorhanden = true;
                                    }
                                    else
                                    {
                                        privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    }
                                    break;
                                case eEASYBusBefehl.Bezeichner01Lesen:
                                case eEASYBusBefehl.Bezeichner23Lesen:
                                case eEASYBusBefehl.Bezeichner45Lesen:
                                case eEASYBusBefehl.Bezeichner67Lesen:
                                case eEASYBusBefehl.Bezeichner89Lesen:
                                case eEASYBusBefehl.BezeichnerABLesen:
                                case eEASYBusBefehl.BezeichnerCDLesen:
                                case eEASYBusBefehl.BezeichnerEFLesen:
                                case eEASYBusBefehl.Bezeichner01Setzen:
                                case eEASYBusBefehl.Bezeichner23Setzen:
                                case eEASYBusBefehl.Bezeichner45Setzen:
                                case eEASYBusBefehl.Bezeichner67Setzen:
                                case eEASYBusBefehl.Bezeichner89Setzen:
                                case eEASYBusBefehl.BezeichnerABSetzen:
                                case eEASYBusBefehl.BezeichnerCDSetzen:
                                case eEASYBusBefehl.BezeichnerEFSetzen:
                                case eEASYBusBefehl.MessBereichEinheitLesen:
                                case eEASYBusBefehl.MessBereichMessartLesen:
                                case eEASYBusBefehl.AnzeigeMessArtSetzen:
                                case eEASYBusBefehl.AnzeigeEinheitSetzen:
                                case eEASYBusBefehl.AnzeigeMessArtLesen:
                                case eEASYBusBefehl.AnzeigeEinheitLesen:
                                    // Identifier, unit and measuring type answers keep the raw
                                    // word of bytes 6 and 7 in the integer value for Text to
                                    // format.
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.ProgrammKennungLesen:
                                    // Shift binds before OR, so the word has 0xFF minus byte 6 in
                                    // the low byte and byte 7 in the high byte. The low byte goes
                                    // to the integer value and the high byte to the float value.
                                    // Example: byte 6 0xF3 and byte 7 0x05 give integer 12 and
                                    // float 5.
                                    privi32IntegerWert = (int)((0xFF - privEASYBusDatenBytes[6]) | privEASYBusDatenBytes[7] << 8);
                                    Int16 liProgType = (Int16)((privi32IntegerWert & 0xFF00) >> 8);
                                    Int16 liProgVersion = (Int16)(privi32IntegerWert & 0xFF);
                                    privi32IntegerWert = liProgVersion;
                                    privdblFloatWert = liProgType;
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.LoggerZyklusLesen:
                                case eEASYBusBefehl.LoggerZyklusSetzen:
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungLesen:
                                case eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungSetzen:
                                case eEASYBusBefehl.AltitudeLesen:
                                case eEASYBusBefehl.AltitudeSetzen:
                                case eEASYBusBefehl.LoggerZustandLesen:
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    // Text has no case for these commands, so TextVorhanden stays
                                    // false even though the word is decoded.
                                    privbTextVorhanden = false;
                                    break;
                                // Zustand in den oberen 3 Bits, Zeit in den unteren 13 Bits
                                case eEASYBusBefehl.LoggerAufzeichnungStarten:
                                    // The upper 3 bits are the state and the lower 13 bits the
                                    // time. Example: word 0x4064 gives state 2 and time 100.
                                    UInt16 liLoggerZustand = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privi32IntegerWert = liLoggerZustand >> 13;
                                    privdblFloatWert = 0x1FFF & liLoggerZustand;
                                    break;

                                case eEASYBusBefehl.GeraeteSpezifischeFunktion:
                                    // Byte 4 carries the sub-function number and is kept in the
                                    // float value. The word of bytes 6 and 7 becomes the integer
                                    // value.
                                    privdblFloatWert = privEASYBusDatenBytes[4];
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    break;

                                case eEASYBusBefehl.LoggerFileZeigerSetzen:
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    break;

                                case eEASYBusBefehl.AnzahlDerLoggerDatenLesen:
                                case eEASYBusBefehl.LoggerLeseZeigerSetzen:
                                case eEASYBusBefehl.LoggerAnzahlDerFilesLesen:
                                    // Only selector 0 (a 16-bit word) is decoded. With any other
                                    // byte 4 the integer value stays 0 and the error code is left
                                    // as it was.
                                    if (0 == privEASYBusDatenBytes[4])
                                    {
                                        privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    }
                              
                                    break;
                                case eEASYBusBefehl.KonfigurationsFlagSetzen:
                                case eEASYBusBefehl.KonfigurationsFlagLesen:
                                    privbTextVorhanden = true;
                                    // Bit 15 of the word is the flag state and the lower 15 bits
                                    // are the flag number. Example: 0x8005 gives flag 5 in the
                                    // float value and state 1 in the integer value.
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privdblFloatWert = (privi32IntegerWert & 0x7FFF);
                                    if (0x8000 == (privi32IntegerWert & 0x8000))
                                        privi32IntegerWert = 1; else privi32IntegerWert = 0;
                                    break;

                                case eEASYBusBefehl.KanalZahlLesen:
                                    // Byte 7 is read as a signed byte, so 0xFD becomes -3, which
                                    // Text turns into 4 channels. The float value keeps 0xFF minus
                                    // byte 6.
                                    privdblFloatWert = 0xFF - privEASYBusDatenBytes[6];
                                    privi32IntegerWert = (sbyte)privEASYBusDatenBytes[7];
                                    break;

                                case eEASYBusBefehl.InterneFunktion:
                                    privdblFloatWert = privEASYBusDatenBytes[4];
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    break;

                                case eEASYBusBefehl.MessBereichDezimalPunktLesen:
                                case eEASYBusBefehl.AnzeigeDezimalPunktPositionSetzen:
                                case eEASYBusBefehl.AnzeigeDezimalPunktPositionLesen:
                                    privdblFloatWert = privEASYBusDatenBytes[4];
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            break;

                        // für dem Aufzeichnen von immens großen Referenzdateien
                        case eEASYBusDLC.VariableNachricht:
                            // Variable messages need at least 12 bytes. Longer logger payloads are
                            // announced through the missing count set below.
                            if (privi16AnzahlDerVorhandenenDatenBytes < 12)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(12 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.AlarmGrenzeMinLesen:
                                case eEASYBusBefehl.AlarmGrenzeMaxLesen:
                                case eEASYBusBefehl.AlarmGrenzeMinSetzen:
                                case eEASYBusBefehl.AlarmGrenzeMaxSetzen:
                                case eEASYBusBefehl.MessBereichMinLesen:
                                case eEASYBusBefehl.MessBereichMaxLesen:
                                case eEASYBusBefehl.AnzeigeBereichMinSetzen:
                                case eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                                case eEASYBusBefehl.AnzeigeBereichMinLesen:
                                case eEASYBusBefehl.AnzeigeBereichMaxLesen:
                                case eEASYBusBefehl.SteigungsKorrekturLesen:
                                case eEASYBusBefehl.SteigungsKorrekturSetzen:
                                case eEASYBusBefehl.OffsetKorrekturLesen:
                                case eEASYBusBefehl.OffsetKorrekturSetzen:
                                    // Here a byte 4 of 1 selects the four-byte float in bytes 6,
                                    // 7, 9 and 10; other selectors are rejected as an invalid
                                    // code.
                                    if (1 == privEASYBusDatenBytes[4])
                                    {
                                        Int16 loi16DezimalPunktPos;
                                        privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7], privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out privdblFloatWert, out loi16DezimalPunktPos);
                                        privi32IntegerWert = loi16DezimalPunktPos;
                                        privbTextVorhanden = true;
                                    }
                                    else
                                    {
                                        privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    }
                                    break;
                                case eEASYBusBefehl.LoggerStartStoppZeitLesen:
                                case eEASYBusBefehl.LoggerStartStoppZeitSetzen:
                                case eEASYBusBefehl.EchtZeitUhrLesen:
                                case eEASYBusBefehl.EchtZeitUhrSetzen:
                                case eEASYBusBefehl.ZeitpunktDerLetzenZeitKorrekturLesen:
                                    // Four bytes (6, 7, 9, 10) are decoded into an OLE date stored
                                    // in the float value, which Text shows as a date.
                                    EASYBusHilfsFunktionen.OADateFloatDecodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7], privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out privdblFloatWert);
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.AnzahlDerLoggerDatenLesen:
                                case eEASYBusBefehl.LoggerLeseZeigerSetzen:
                                    if (0 == privEASYBusDatenBytes[4])
                                    {
                                        privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    }
                                    // Byte 4 chooses the width. A value of 0 gives a 16-bit count
                                    // from bytes 6 and 7. A value of 1 gives a 32-bit count with
                                    // the low word in bytes 6 and 7 and the high word in bytes 9
                                    // and 10. Any other value leaves 0.
                                    if (1 == privEASYBusDatenBytes[4])
                                    {
                                        UInt16 liWertLSB = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                        UInt16 liWertMSB = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                        privi32IntegerWert = EASYBusHilfsFunktionen.Int32Decodieren(liWertLSB, liWertMSB);
                                    }
                                    break;
                                case eEASYBusBefehl.LoggerDatenLesen:
                                    // Starts a new logger transfer. The counter of received values
                                    // goes back to 0, and byte 4 gives the number of values
                                    // announced, 0 to 255.
                                    privui32EingeleseneLoggerDaten = 0;
                                    Int16 liNumOfLogData = (byte)(privEASYBusDatenBytes[4]);
                                    privui32AnzahlDerLoggerDaten = (UInt32)(privEASYBusDatenBytes[4]);
                                    UInt16 liWert = EASYBusHilfsFunktionen.UInt16Decodieren((byte)(0xFF - privEASYBusDatenBytes[6]), privEASYBusDatenBytes[7]);

                                    UInt16 liTestWoher = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                    // One of three fixed values in the word of bytes 9 and 10
                                    // switches the instance to the extended six-byte layout. The
                                    // switch happens before the missing count is computed, so that
                                    // count already uses the new group size.
                                    if ((UInt16)(16998) == liTestWoher
                                        || (UInt16)(16999) == liTestWoher
                                        || liTestWoher == (UInt16)(16383)
                                        )
                                    {
                                        this.ProtocolVersion = eProtocol.GALRERIOExtendedProtocol;
                                    }

                                    if (eProtocol.StandardProtocol == ProtocolVersion)
                                    {
                                        // The first value already sits in the 12 bytes, so only
                                        // count minus one values remain. Example: 10 values need
                                        // 27 more bytes in the standard layout and 54 in the
                                        // extended one. A count of 0 gives -3, which the UInt16
                                        // cast turns into 65533.
                                        privui16FehlendeDatenBytes = (UInt16)(3 * (liNumOfLogData - 1)); // Die erste Log-Daten Messwert trifft schon ein mit 12 Datenbyte 
                                    }
                                    else if (eProtocol.GALRERIOExtendedProtocol == this.ProtocolVersion)
                                    {
                                        privui16FehlendeDatenBytes = (UInt16)(6 * (liNumOfLogData - 1)); // Die erste Log-Daten Messwert trifft schon ein mit 12 Datenbyte 
                                    }
                                    break;
                                case eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungLesen:
                                case eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungSetzen:
                                case eEASYBusBefehl.AltitudeLesen:
                                case eEASYBusBefehl.AltitudeSetzen:
                                case eEASYBusBefehl.AbschaltVerzoegerungLesen:
                                case eEASYBusBefehl.AbschaltVerzoegerungSetzen:
                                case eEASYBusBefehl.LoggerZyklusLesen:
                                case eEASYBusBefehl.LoggerZyklusSetzen:
                                case eEASYBusBefehl.LoggerAufzeichnungStarten:
                                case eEASYBusBefehl.LoggerZustandLesen:
                                // These commands have no variable-length form here and share the
                                // invalid-code result of the default.
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            break;
                        case eEASYBusDLC.UngueltigeNachrichtenLaenge:
                        default:
                            // An unknown data length reports 0xFF bytes missing together with a
                            // length error.
                            privui16FehlendeDatenBytes = 0xFF;
                            privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                            break;
                    }
                }
                // Befehle die der Master sendet
                else
                {
                    // Requests from the master to an ordinary module; here the payload holds the
                    // values being sent, not an answer.
                    switch (this.privDatenlaenge)
                    {
                        case eEASYBusDLC.DreiByteNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes != 3)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(3 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.NoAchnowlede:
                                    privFehlerCode = eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul;
                                    break;
                                // Plain read requests without payload are accepted as OK; any
                                // other three-byte request is invalid.
                                case eEASYBusBefehl.AnzeigeWertLesen:
                                case eEASYBusBefehl.SystemStatusLesen:
                                case eEASYBusBefehl.MinWertSpeicherLesen:
                                case eEASYBusBefehl.MaxWertSpeicherLesen:
                                case eEASYBusBefehl.SerienNummerLesen:
                                    privFehlerCode = eEASYBusFehlerMeldungen.OK;
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            privui16FehlendeDatenBytes = 0;
                            break;
                        case eEASYBusDLC.SechsByteNachricht:
                            if (6 != privi16AnzahlDerVorhandenenDatenBytes)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(6 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            byte lobyCheckSumFirst;
                            byte lobyCheckSumData;
                            lobyCheckSumFirst = privEASYBusDatenBytes[5];
                            lobyCheckSumData = EASYBusHilfsFunktionen.CRC((byte)(0xFF - privEASYBusDatenBytes[3]), privEASYBusDatenBytes[4]);
                            if (lobyCheckSumFirst != lobyCheckSumData)
                            {
                                privFehlerCode = eEASYBusFehlerMeldungen.CRCCodeFalsch;
                                break;
                            }
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.AnzeigeWertSetzen:
                                case eEASYBusBefehl.MinWertSpeicherSetzen:
                                case eEASYBusBefehl.MaxWertSpeicherSetzen:
                                case eEASYBusBefehl.AlarmGrenzeMinLesen:
                                case eEASYBusBefehl.AlarmGrenzeMaxLesen:
                                case eEASYBusBefehl.AlarmGrenzeMinSetzen:
                                case eEASYBusBefehl.AlarmGrenzeMaxSetzen:
                                case eEASYBusBefehl.MessBereichMinLesen:
                                case eEASYBusBefehl.MessBereichMaxLesen:
                                case eEASYBusBefehl.AnzeigeBereichMinSetzen:
                                case eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                                case eEASYBusBefehl.AnzeigeBereichMinLesen:
                                case eEASYBusBefehl.AnzeigeBereichMaxLesen:
                                case eEASYBusBefehl.SteigungsKorrekturLesen:
                                case eEASYBusBefehl.SteigungsKorrekturSetzen:
                                case eEASYBusBefehl.OffsetKorrekturLesen:
                                case eEASYBusBefehl.OffsetKorrekturSetzen:
                                    Int16 loiDezimalPunkt;
                                    // A set or limit request carries its float in bytes 3 and 4,
                                    // with the decimal point position kept in the integer value.
                                    privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[3], privEASYBusDatenBytes[4], out privdblFloatWert, out loiDezimalPunkt);
                                    privi32IntegerWert = loiDezimalPunkt;
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.SystemStatusLesen:
                                case eEASYBusBefehl.LoggerAnzahlDerFilesLesen:
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[3], privEASYBusDatenBytes[4]);
                                    break;
                                case eEASYBusBefehl.Bezeichner01Lesen:
                                case eEASYBusBefehl.Bezeichner23Lesen:
                                case eEASYBusBefehl.Bezeichner45Lesen:
                                case eEASYBusBefehl.Bezeichner67Lesen:
                                case eEASYBusBefehl.Bezeichner89Lesen:
                                case eEASYBusBefehl.BezeichnerABLesen:
                                case eEASYBusBefehl.BezeichnerCDLesen:
                                case eEASYBusBefehl.BezeichnerEFLesen:
                                case eEASYBusBefehl.MessBereichEinheitLesen:
                                case eEASYBusBefehl.MessBereichMessartLesen:
                                case eEASYBusBefehl.AnzeigeMessArtLesen:
                                case eEASYBusBefehl.AnzeigeEinheitLesen:
                                case eEASYBusBefehl.KanalZahlLesen:
                                case eEASYBusBefehl.SensorModulZuruecksetzen:
                                case eEASYBusBefehl.ProgrammKennungLesen:
                                    // Requests whose payload carries no value clear both values
                                    // and count as OK.
                                    privi32IntegerWert = 0;
                                    privdblFloatWert = 0.0;
                                    privFehlerCode = eEASYBusFehlerMeldungen.OK;
                                    privbTextVorhanden = false;
                                    break;
                                case eEASYBusBefehl.InterneFunktion:
                                case eEASYBusBefehl.GeraeteSpezifischeFunktion:
                                    // Byte 4 holds the sub-function number, kept in the float
                                    // value.
                                    privdblFloatWert = privEASYBusDatenBytes[4];
                                    privi32IntegerWert = 0;
                                    privFehlerCode = eEASYBusFehlerMeldungen.OK;
                                    privbTextVorhanden = false;
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            break;
                        case eEASYBusDLC.NeunByteNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes != 9)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(9 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            byte lobyCheckSumFirstFirst;
                            byte lobyCheckSum;
                            lobyCheckSumFirstFirst = privEASYBusDatenBytes[5];
                            lobyCheckSum = EASYBusHilfsFunktionen.CRC((byte)(0xFF - privEASYBusDatenBytes[3]), privEASYBusDatenBytes[4]);
                            if (lobyCheckSumFirstFirst != lobyCheckSum)
                            {
                                privFehlerCode = eEASYBusFehlerMeldungen.CRCCodeFalsch;
                                break;
                            }
                            lobyCheckSumFirstFirst = privEASYBusDatenBytes[8];
                            lobyCheckSum = EASYBusHilfsFunktionen.CRC((byte)(0xFF - privEASYBusDatenBytes[6]), privEASYBusDatenBytes[7]);
                            if (lobyCheckSumFirstFirst != lobyCheckSum)
                            {
                                privFehlerCode = eEASYBusFehlerMeldungen.CRCCodeFalsch;
                                break;
                            }
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.SerienNummerLesen:
                                case eEASYBusBefehl.AdresseZuweisen:
                                case eEASYBusBefehl.SuchFunktion:
                                    UInt16 liSerienNummerLSB = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[3], privEASYBusDatenBytes[4]);
                                    UInt16 liSerienNummerMSB = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privi32IntegerWert = EASYBusHilfsFunktionen.Int32Decodieren(liSerienNummerLSB, liSerienNummerMSB);
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.KonfigurationsFlagLesen:
                                case eEASYBusBefehl.KonfigurationsFlagSetzen:
                                    privbTextVorhanden = true;
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privdblFloatWert = (privi32IntegerWert & 0x7FFF);
                                    if (0x8000 == (privi32IntegerWert & 0x8000))
                                        privi32IntegerWert = 1; else privi32IntegerWert = 0;
                                    break;
                                case eEASYBusBefehl.AlarmGrenzeMinSetzen:
                                case eEASYBusBefehl.AlarmGrenzeMaxSetzen:
                                case eEASYBusBefehl.AnzeigeBereichMinSetzen:
                                case eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                                case eEASYBusBefehl.SteigungsKorrekturLesen:
                                case eEASYBusBefehl.SteigungsKorrekturSetzen:
                                case eEASYBusBefehl.OffsetKorrekturSetzen:
                                    // Short-format set requests: byte 4 must be 0, and the
                                    // two-byte float sits in bytes 6 and 7.
                                    if (0 == privEASYBusDatenBytes[4])
                                    {
                                        Int16 loiKurzDezimalPunkt;
                                        privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7], out privdblFloatWert, out loiKurzDezimalPunkt);
                                        privi32IntegerWert = loiKurzDezimalPunkt;
                                        privbTextVorhanden = true;
                                    }
                                    else
                                    {
                                        privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    }
                                    break;
                                case eEASYBusBefehl.MinWertSpeicherSetzen:
                                case eEASYBusBefehl.MaxWertSpeicherSetzen:
                                    Int16 loiDezimalPunkt;
                                    privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7], out privdblFloatWert, out loiDezimalPunkt);
                                    privi32IntegerWert = loiDezimalPunkt;
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.Bezeichner01Setzen:
                                case eEASYBusBefehl.Bezeichner23Setzen:
                                case eEASYBusBefehl.Bezeichner45Setzen:
                                case eEASYBusBefehl.Bezeichner67Setzen:
                                case eEASYBusBefehl.Bezeichner89Setzen:
                                case eEASYBusBefehl.BezeichnerABSetzen:
                                case eEASYBusBefehl.BezeichnerCDSetzen:
                                case eEASYBusBefehl.BezeichnerEFSetzen:
                                case eEASYBusBefehl.AnzeigeMessArtSetzen:
                                case eEASYBusBefehl.AnzeigeEinheitSetzen:
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.KanalZahlLesen:
                                    // Same signed channel count decoding as in the answer branch.
                                    privdblFloatWert = 0xFF - privEASYBusDatenBytes[6];
                                    privi32IntegerWert = (sbyte)privEASYBusDatenBytes[7];
                                    break;
                                case eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungLesen:
                                case eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungSetzen:
                                case eEASYBusBefehl.AltitudeLesen:
                                case eEASYBusBefehl.AltitudeSetzen:
                                case eEASYBusBefehl.LoggerZyklusLesen:
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privbTextVorhanden = false;
                                    break;
                                case eEASYBusBefehl.AnzahlDerLoggerDatenLesen:
                                case eEASYBusBefehl.LoggerLeseZeigerSetzen:
                                case eEASYBusBefehl.LoggerAnzahlDerFilesLesen:
                                    if (0 == privEASYBusDatenBytes[4])
                                    {
                                        privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    }
                                    break;
                                case eEASYBusBefehl.LoggerFileZeigerSetzen:
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    break;
                                case eEASYBusBefehl.GeraeteSpezifischeFunktion:
                                case eEASYBusBefehl.InterneFunktion:
                                    privdblFloatWert = privEASYBusDatenBytes[4];
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            break;

                        // für dem Aufzeichnen von immens großen Referenzdateien
                        case eEASYBusDLC.VariableNachricht:
                            // Variable master requests use the same selectors as the answers. No
                            // marker test switches the protocol here, so the missing count uses
                            // whatever layout is already set.
                            if (privi16AnzahlDerVorhandenenDatenBytes < 12)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(12 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.AlarmGrenzeMinLesen:
                                case eEASYBusBefehl.AlarmGrenzeMaxLesen:
                                case eEASYBusBefehl.AlarmGrenzeMinSetzen:
                                case eEASYBusBefehl.AlarmGrenzeMaxSetzen:
                                case eEASYBusBefehl.MessBereichMinLesen:
                                case eEASYBusBefehl.MessBereichMaxLesen:
                                case eEASYBusBefehl.AnzeigeBereichMinSetzen:
                                case eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                                case eEASYBusBefehl.AnzeigeBereichMinLesen:
                                case eEASYBusBefehl.AnzeigeBereichMaxLesen:
                                case eEASYBusBefehl.SteigungsKorrekturLesen:
                                case eEASYBusBefehl.SteigungsKorrekturSetzen:
                                case eEASYBusBefehl.OffsetKorrekturLesen:
                                case eEASYBusBefehl.OffsetKorrekturSetzen:
                                    if (1 == privEASYBusDatenBytes[4])
                                    {
                                        Int16 loiDezimalPunkt;
                                        privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7], privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out privdblFloatWert, out loiDezimalPunkt);
                                        privi32IntegerWert = loiDezimalPunkt;
                                        privbTextVorhanden = true;
                                    }
                                    else 
                                    { 
                                        privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig; 
                                    }
                                    break;
                                case eEASYBusBefehl.LoggerStartStoppZeitLesen:
                                case eEASYBusBefehl.LoggerStartStoppZeitSetzen:
                                case eEASYBusBefehl.EchtZeitUhrLesen:
                                case eEASYBusBefehl.EchtZeitUhrSetzen:
                                case eEASYBusBefehl.ZeitpunktDerLetzenZeitKorrekturLesen:
                                    EASYBusHilfsFunktionen.OADateFloatDecodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7], privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out privdblFloatWert);
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusBefehl.AnzahlDerLoggerDatenLesen:
                                case eEASYBusBefehl.LoggerLeseZeigerSetzen:
                                    if (0 == privEASYBusDatenBytes[4])
                                    {
                                        privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    }
                                    if (1 == privEASYBusDatenBytes[4])
                                    {
                                        UInt16 liWertLSB = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                        UInt16 liWertMSB = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                        privi32IntegerWert = EASYBusHilfsFunktionen.Int32Decodieren(liWertLSB, liWertMSB);
                                    }
                                    break;
                                case eEASYBusBefehl.LoggerDatenLesen:
                                    privui32EingeleseneLoggerDaten = 0;
                                    Int16 liNumOfLogData = (byte)(privEASYBusDatenBytes[4]);
                                    privui32AnzahlDerLoggerDaten = (UInt16)(privEASYBusDatenBytes[4]);
                                    UInt16 liWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);

                                    if (eProtocol.StandardProtocol == ProtocolVersion)
                                    {
                                        privui16FehlendeDatenBytes = (UInt16)(3 * (liNumOfLogData - 1)); // Die erste Log-Daten Messwert trifft schon ein mit 12 Datenbyte 
                                    }
                                    else if (eProtocol.GALRERIOExtendedProtocol == ProtocolVersion)
                                    {
                                        privui16FehlendeDatenBytes = (UInt16)(6 * (liNumOfLogData - 1)); // Die erste Log-Daten Messwert trifft schon ein mit 12 Datenbyte 
                                    }

                                    break;
                                case eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungLesen:
                                case eEASYBusBefehl.KorrekturFaktorFuerOberflaechenMessungSetzen:
                                case eEASYBusBefehl.AltitudeLesen:
                                case eEASYBusBefehl.AltitudeSetzen:
                                case eEASYBusBefehl.AbschaltVerzoegerungLesen:
                                case eEASYBusBefehl.AbschaltVerzoegerungSetzen:
                                case eEASYBusBefehl.LoggerZyklusLesen:
                                case eEASYBusBefehl.LoggerZyklusSetzen:
                                case eEASYBusBefehl.LoggerAufzeichnungStarten:
                                case eEASYBusBefehl.LoggerZustandLesen:
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            break;
                        case eEASYBusDLC.UngueltigeNachrichtenLaenge:
                        default:
                            privui16FehlendeDatenBytes = 0xFF;
                            privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                            break;
                    }
                }
            }
            // Master Gerätekommunikation 252 (EASYBus.com.pdf)
            else
            {
                // In node traffic the upper four bits of the control byte carry the node address.
                // Example: control byte 0x3D gives node 3.
                privbyKnotenAdresse = (byte)(privEASYBusDatenBytes[1] >> 4);

                // Antworten der Knoten
                if (!privbMasterAnfrage)
                {
                    // Answers from EB3000 nodes. Every length case ends the method, so nothing
                    // runs after this switch.
                    switch (privDatenlaenge)
                    {
                        case eEASYBusDLC.DreiByteNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes != 3)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(3 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.NoAchnowlede:
                                    privFehlerCode = eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul;
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            privui16FehlendeDatenBytes = 0;
                            return;
                        case eEASYBusDLC.SechsByteNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes < 6)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(6 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            // A six-byte node answer carries no decoded value. Only a reset answer
                            // clears the values; other answers keep what was there, and the error
                            // code stays as the caller set it.
                            if (eEASYBusKnotenBefehl.KnotenZurueckSetzen == privEASYBusKnotenBefehl)
                            {
                                privi32IntegerWert = 0;
                                privdblFloatWert = 0.0;
                            }
                            return;
                        case eEASYBusDLC.NeunByteNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes < 9)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(9 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            switch (privEASYBusKnotenBefehl)
                            {
                                case eEASYBusKnotenBefehl.Bezeichner01Lesen:
                                case eEASYBusKnotenBefehl.Bezeichner23Lesen:
                                case eEASYBusKnotenBefehl.Bezeichner45Lesen:
                                case eEASYBusKnotenBefehl.Bezeichner67Lesen:
                                case eEASYBusKnotenBefehl.Bezeichner89Lesen:
                                case eEASYBusKnotenBefehl.BezeichnerABLesen:
                                case eEASYBusKnotenBefehl.BezeichnerCDLesen:
                                case eEASYBusKnotenBefehl.BezeichnerEFLesen:
                                case eEASYBusKnotenBefehl.Bezeichner01Setzen:
                                case eEASYBusKnotenBefehl.Bezeichner23Setzen:
                                case eEASYBusKnotenBefehl.Bezeichner45Setzen:
                                case eEASYBusKnotenBefehl.Bezeichner67Setzen:
                                case eEASYBusKnotenBefehl.Bezeichner89Setzen:
                                case eEASYBusKnotenBefehl.BezeichnerABSetzen:
                                case eEASYBusKnotenBefehl.BezeichnerCDSetzen:
                                case eEASYBusKnotenBefehl.BezeichnerEFSetzen:
                                    // The identifier word of bytes 6 and 7 goes into the integer
                                    // value and the float value is cleared.
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privdblFloatWert = 0.0;
                                    privbTextVorhanden = true;
                                    break;
                                case eEASYBusKnotenBefehl.RepeaterFunktionLesen:
                                case eEASYBusKnotenBefehl.RepeaterFunktionSetzen:
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privdblFloatWert = 0.0;
                                    break;
                                case eEASYBusKnotenBefehl.KonfigurationsFlagLesen:
                                case eEASYBusKnotenBefehl.KonfiguraitonsFlagSetzen:
                                    privbTextVorhanden = true;
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privdblFloatWert = (privi32IntegerWert & 0x7FFF);
                                    if (0x8000 == (privi32IntegerWert & 0x8000))
                                        privi32IntegerWert = 1;
                                    else privi32IntegerWert = 0;
                                    break;
                            }
                            return;
                        case eEASYBusDLC.VariableNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes < 12)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(12 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            // Node commands answered in 12 bytes. Any command not listed below
                            // throws an exception.
                            switch (privEASYBusKnotenBefehl)
                            {
                                case eEASYBusKnotenBefehl.SerienNummerLesen:
                                case eEASYBusKnotenBefehl.NeueSubAdresseZuweisen:
                                case eEASYBusKnotenBefehl.SuchFunktion:
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    // Here bytes 6 and 7 form the high word and bytes 9 and 10 the
                                    // low word. Example: words 0x0012 and 0x3456 give 0x00123456.
                                    privi32IntegerWert = (int)(privi32IntegerWert << 16);
                                    privi32IntegerWert |= EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                    // Address and node address are read again from bytes 0 and 1
                                    // of this answer.
                                    privbyAdresse = (byte)(0xFF - privEASYBusDatenBytes[0]);
                                    privbyKnotenAdresse = (byte)(privEASYBusDatenBytes[1] >> 4);
                                    privbTextVorhanden = true;
                                    return;
                                case eEASYBusKnotenBefehl.GeraeteSpezifischeKnotenFunktion:
                                    // The function number is 0xFF minus byte 6. An undefined
                                    // number throws below instead of returning.
                                    if (Enum.IsDefined(typeof(eGeraetespezifischeFunktion), 0xFF - privEASYBusDatenBytes[6]))
                                    {
                                        privEB3000GeraetespezifischeFunktion = (eGeraetespezifischeFunktion)(0xFF - privEASYBusDatenBytes[6]);
                                        switch (privEB3000GeraetespezifischeFunktion)
                                        {
                                            case eGeraetespezifischeFunktion.AnzeigeWertVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                Int16 liKnotenDecPointPos = 0;
                                                privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out privdblFloatWert, out liKnotenDecPointPos);
                                                privi32IntegerWert = liKnotenDecPointPos;
                                                // The command is rewritten to AnzeigeWertLesen so
                                                // Text formats the value like a normal display
                                                // value. Byte 7 names the channel, and bytes 9 and
                                                // 10 hold the float.
                                                privEASYBusBefehl = eEASYBusBefehl.AnzeigeWertLesen;
                                                break;
                                            case eGeraetespezifischeFunktion.ModulAdresseVonKanal:
                                            case eGeraetespezifischeFunktion.ModulAdresseVonRepeaterKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                // The module address only counts when byte 9 is
                                                // 0xFF. Otherwise the method returns and leaves the
                                                // earlier values in place.
                                                if (0xFF != privEASYBusDatenBytes[9]) return;
                                                // The address field now holds the module address
                                                // instead of 252. Text therefore formats the packet
                                                // through its SuchFunktion case, with the integer
                                                // value equal to that address. An address of 0 shows
                                                // the unexpected-answer text.
                                                privbyAdresse = privEASYBusDatenBytes[10];
                                                privEASYBusBefehl = eEASYBusBefehl.SuchFunktion;
                                                privi32IntegerWert = privbyAdresse;
                                                break;
                                            case eGeraetespezifischeFunktion.StatusVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                privEASYBusBefehl = eEASYBusBefehl.SystemStatusLesen;
                                                privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                                break;
                                            case eGeraetespezifischeFunktion.SerienNummerLowVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                privEASYBusBefehl = eEASYBusBefehl.SerienNummerLesen;
                                                privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                                break;
                                            case eGeraetespezifischeFunktion.SerienNummerHighVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                privEASYBusBefehl = eEASYBusBefehl.SerienNummerLesen;
                                                privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                                // The high half of the serial number is shifted into
                                                // the upper 16 bits. The SerienNummerLowVonKanal
                                                // case keeps the low half in the lower 16 bits.
                                                privi32IntegerWert = (int)(privi32IntegerWert << 16);
                                                break;
                                            case eGeraetespezifischeFunktion.AnzeigeDauerVonKanal:
                                            case eGeraetespezifischeFunktion.TimeoutVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                liKnotenDecPointPos = 0;
                                                privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out privdblFloatWert, out liKnotenDecPointPos);
                                                privEASYBusBefehl = eEASYBusBefehl.GeraeteSpezifischeFunktion;
                                                privi32IntegerWert = liKnotenDecPointPos;
                                                break;
                                            case eGeraetespezifischeFunktion.EinheitenLEDsVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                                privEASYBusBefehl = eEASYBusBefehl.GeraeteSpezifischeFunktion;
                                                privbTextVorhanden = true;
                                                break;
                                            case eGeraetespezifischeFunktion.HilfsAnzeigeVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                                privEASYBusBefehl = eEASYBusBefehl.Bezeichner01Lesen;
                                                privbTextVorhanden = true;
                                                break;
                                            case eGeraetespezifischeFunktion.KanalNummerVonSchaltAusgang:
                                                privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                                privbTextVorhanden = true;
                                                break;
                                            default:
                                                break;
                                        }
                                        return;
                                    }
                                    // An undefined function number throws a plain Exception, which
                                    // callers of AntwortErmitteln, and so of BytesHinzufuegen and
                                    // EASYBusDatenPaket, must be ready to catch.
                                    throw new Exception("Empgangene Gerätespezifische EB3000 Funktion unbekannt");
                                default:
                                    // Any other node command in a 12-byte node answer also throws.
                                    throw new Exception("Empgangene EASYBus Master Funktion unbekannt");
                            }
                        default:
                            // Other data lengths return without touching the error code.
                            return;
                    }
                }
                else
                {
                    // Ermittelt den EASYBus Befehl aus dem Antwortbyte
                    int liBefehlsNr; 

                    // 0x0F00
                    liBefehlsNr = 0xF << 8;
                    
                    // 0x0F00 + Antwort Kanal
                    liBefehlsNr += (0xFF - privEASYBusDatenBytes[3]);
                    // The command number is 0x0F00 plus 0xFF minus byte 3, the same scheme the
                    // node overload uses to build 0xF00 OR node command. Example: byte 3 0x7F
                    // gives 0xF80.
                    if (true == Enum.IsDefined(typeof(eEASYBusBefehl), liBefehlsNr))
                    {
                        privEASYBusBefehl = (eEASYBusBefehl)(liBefehlsNr);
                    }
                    else
                    {
                        // If that is not a defined command, the number becomes (0xFF minus byte 3,
                        // minus 0x70) shifted up 8 bits. Example: 0x80 - 0x70 = 0x10 gives 0x1000.
                        // If neither is defined, the stored command stays unchanged.
                        liBefehlsNr = (0xFF - privEASYBusDatenBytes[3]) - 0x70;
                        liBefehlsNr = liBefehlsNr << 8;
                        if (true == Enum.IsDefined(typeof(eEASYBusBefehl), liBefehlsNr))
                        {
                            privEASYBusBefehl = (eEASYBusBefehl)(liBefehlsNr);
                        }
                    }
                    switch (privDatenlaenge)
                    {
                        case eEASYBusDLC.DreiByteNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes != 3)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(3 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.NoAchnowlede:
                                    privFehlerCode = eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul;
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            privui16FehlendeDatenBytes = 0;
                            break;
                        case eEASYBusDLC.SechsByteNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes != 6)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(6 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.NoAchnowlede:
                                    privFehlerCode = eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul;
                                    break;
                                case eEASYBusBefehl.SerienNummerLesen:
                                case eEASYBusBefehl.Bezeichner01Lesen:
                                case eEASYBusBefehl.Bezeichner23Lesen:
                                case eEASYBusBefehl.Bezeichner45Lesen:
                                case eEASYBusBefehl.Bezeichner67Lesen:
                                case eEASYBusBefehl.Bezeichner89Lesen:
                                case eEASYBusBefehl.BezeichnerABLesen:
                                case eEASYBusBefehl.BezeichnerCDLesen:
                                case eEASYBusBefehl.BezeichnerEFLesen:
                                case eEASYBusBefehl.SensorModulZuruecksetzen:
                                    privi32IntegerWert = 0;
                                    privdblFloatWert = 0.0;
                                    privFehlerCode = eEASYBusFehlerMeldungen.OK;
                                    break;
                                // Marks the packet as a node function. For a display-value request
                                // it decodes channel and value like the node answers; other
                                // functions keep only the function number.
                                case eEASYBusBefehl.GeraeteSpezifischeFunktion:
                                    privEASYBusKnotenBefehl = eEASYBusKnotenBefehl.GeraeteSpezifischeKnotenFunktion;
                                    if (Enum.IsDefined(typeof(eGeraetespezifischeFunktion), 0xFF - privEASYBusDatenBytes[6]))
                                    {
                                        privEB3000GeraetespezifischeFunktion = (eGeraetespezifischeFunktion)(0xFF - privEASYBusDatenBytes[6]);
                                        if (eGeraetespezifischeFunktion.AnzeigeWertVonKanal == privEB3000GeraetespezifischeFunktion)
                                        {
                                            this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                            Int16 liSechsDecPointPos = 0;
                                            privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out privdblFloatWert, out liSechsDecPointPos);
                                            privi32IntegerWert = liSechsDecPointPos;
                                            privEASYBusBefehl = eEASYBusBefehl.AnzeigeWertLesen;
                                        }
                                    }
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            privui16FehlendeDatenBytes = 0;
                            break;
                        case eEASYBusDLC.NeunByteNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes < 9)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(9 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.KonfigurationsFlagLesen:
                                case eEASYBusBefehl.KonfigurationsFlagSetzen:
                                    privbTextVorhanden = true;
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privdblFloatWert = (privi32IntegerWert & 0x7FFF);
                                    if (0x8000 == (privi32IntegerWert & 0x8000))
                                        privi32IntegerWert = 1; 
                                    else privi32IntegerWert = 0;
                                    break;
                                case eEASYBusBefehl.GeraeteSpezifischeFunktion:
                                    Int32 liEB3000KnotenBefehlsNr;
                                    liEB3000KnotenBefehlsNr = 0xFF - privEASYBusDatenBytes[6];
                                    // A byte that is a defined node command ends decoding with no
                                    // further values. This check comes before the function lookup,
                                    // so a number defined in both enums counts as a node command.
                                    if (Enum.IsDefined(typeof(EASYBusKnotenBefehle.eEASYBusKnotenBefehl), liEB3000KnotenBefehlsNr))
                                    {
                                        // Knotenbefehl, keine weitere Auswertung
                                        return;
                                    }
                                    else if (Enum.IsDefined(typeof(eGeraetespezifischeFunktion), liEB3000KnotenBefehlsNr))
                                    {
                                        privi32IntegerWert = 0;
                                        privdblFloatWert = 0.0;
                                        privEB3000GeraetespezifischeFunktion = (eGeraetespezifischeFunktion)(liEB3000KnotenBefehlsNr);
                                        switch (privEB3000GeraetespezifischeFunktion)
                                        {
                                            case eGeraetespezifischeFunktion.AnzeigeWertVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                privEASYBusBefehl = eEASYBusBefehl.AnzeigeWertLesen;
                                                break;
                                            case eGeraetespezifischeFunktion.ModulAdresseVonKanal:
                                            case eGeraetespezifischeFunktion.ModulAdresseVonRepeaterKanal:
                                                // In master requests the module-address functions
                                                // take the channel from byte 4. They require 0xFF in
                                                // byte 6 before reading the address from byte 7.
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[4]);
                                                if (0xFF != privEASYBusDatenBytes[6]) return;
                                                privbyAdresse = privEASYBusDatenBytes[7];
                                                privEASYBusBefehl = eEASYBusBefehl.SuchFunktion;
                                                break;
                                            case eGeraetespezifischeFunktion.StatusVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                privEASYBusBefehl = eEASYBusBefehl.SystemStatusLesen;
                                                break;
                                            case eGeraetespezifischeFunktion.SerienNummerLowVonKanal:
                                            case eGeraetespezifischeFunktion.SerienNummerHighVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                privEASYBusBefehl = eEASYBusBefehl.SerienNummerLesen;
                                                break;
                                            case eGeraetespezifischeFunktion.AnzeigeDauerVonKanal:
                                            case eGeraetespezifischeFunktion.TimeoutVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                break;
                                            case eGeraetespezifischeFunktion.EinheitenLEDsVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                privbTextVorhanden = true;
                                                break;
                                            case eGeraetespezifischeFunktion.HilfsAnzeigeVonKanal:
                                                this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                                privEASYBusBefehl = eEASYBusBefehl.Bezeichner01Lesen;
                                                privbTextVorhanden = true;
                                                break;
                                            case eGeraetespezifischeFunktion.KanalNummerVonSchaltAusgang:
                                                privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                                privbTextVorhanden = true;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            break;
                        // für dem Aufzeichnen von immens großen Referenzdateien
                        case eEASYBusDLC.VariableNachricht:
                            if (privi16AnzahlDerVorhandenenDatenBytes < 12)
                            {
                                privui16FehlendeDatenBytes = (UInt16)(12 - privi16AnzahlDerVorhandenenDatenBytes);
                                privFehlerCode = eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge;
                                return;
                            }
                            privui16FehlendeDatenBytes = 0;
                            switch (privEASYBusBefehl)
                            {
                                case eEASYBusBefehl.GeraeteSpezifischeFunktion:
                                    privEASYBusKnotenBefehl = eEASYBusKnotenBefehl.GeraeteSpezifischeKnotenFunktion;
                                    Int32 liFunktionsNr = 0xFF - privEASYBusDatenBytes[6];
                                    // An undefined function number returns quietly here, unlike
                                    // the node-answer branch, which throws.
                                    if (!Enum.IsDefined(typeof(eGeraetespezifischeFunktion), liFunktionsNr)) return;
                                    privEB3000GeraetespezifischeFunktion = (eGeraetespezifischeFunktion)(liFunktionsNr);
                                    switch (privEB3000GeraetespezifischeFunktion)
                                    {
                                        case eGeraetespezifischeFunktion.AnzeigeWertVonKanal:
                                            this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                            Int16 liDecPointPos = 0;
                                            privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out privdblFloatWert, out liDecPointPos);
                                            privi32IntegerWert = liDecPointPos;
                                            privEASYBusBefehl = eEASYBusBefehl.AnzeigeWertLesen;
                                            break;
                                        case eGeraetespezifischeFunktion.ModulAdresseVonKanal:
                                        case eGeraetespezifischeFunktion.ModulAdresseVonRepeaterKanal:
                                            this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[4]);
                                            if (0xFF != privEASYBusDatenBytes[6]) return;
                                            privbyAdresse = privEASYBusDatenBytes[7];
                                            privEASYBusBefehl = eEASYBusBefehl.SuchFunktion;
                                            privi32IntegerWert = privbyAdresse;
                                            break;
                                        case eGeraetespezifischeFunktion.StatusVonKanal:
                                            this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                            privEASYBusBefehl = eEASYBusBefehl.SystemStatusLesen;
                                            privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                            break;
                                        case eGeraetespezifischeFunktion.SerienNummerLowVonKanal:
                                            this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                            privEASYBusBefehl = eEASYBusBefehl.SerienNummerLesen;
                                            privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                            break;
                                        case eGeraetespezifischeFunktion.SerienNummerHighVonKanal:
                                            this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                            privEASYBusBefehl = eEASYBusBefehl.SerienNummerLesen;
                                            privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                            privi32IntegerWert = (int)(privi32IntegerWert << 16);
                                            break;
                                        case eGeraetespezifischeFunktion.AnzeigeDauerVonKanal:
                                        case eGeraetespezifischeFunktion.TimeoutVonKanal:
                                            this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);

                                            liDecPointPos = 0;
                                            privFehlerCode = EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out privdblFloatWert, out liDecPointPos);
                                            privEASYBusBefehl = eEASYBusBefehl.GeraeteSpezifischeFunktion;
                                            privi32IntegerWert = liDecPointPos;
                                            break;
                                        case eGeraetespezifischeFunktion.EinheitenLEDsVonKanal:
                                            this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                            privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                            privEASYBusBefehl = eEASYBusBefehl.GeraeteSpezifischeFunktion;
                                            privbTextVorhanden = true;
                                            break;
                                        case eGeraetespezifischeFunktion.HilfsAnzeigeVonKanal:
                                            this.privi16EB3000KanalNummer = (byte)(privEASYBusDatenBytes[7]);
                                            privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                            privEASYBusBefehl = eEASYBusBefehl.Bezeichner01Lesen;
                                            privbTextVorhanden = true;
                                            break;
                                        case eGeraetespezifischeFunktion.KanalNummerVonSchaltAusgang:
                                            privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                            privbTextVorhanden = true;
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                case eEASYBusBefehl.SerienNummerLesen:
                                case eEASYBusBefehl.AdresseZuweisen:
                                case eEASYBusBefehl.SuchFunktion:
                                    // Same word order as the node answer: the high word comes from
                                    // bytes 6 and 7 and the low word from bytes 9 and 10.
                                    privi32IntegerWert = EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[6], privEASYBusDatenBytes[7]);
                                    privi32IntegerWert = (int)(privi32IntegerWert << 16);
                                    privi32IntegerWert |= EASYBusHilfsFunktionen.UInt16Decodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10]);
                                    privbyAdresse = (byte)(0xFF - privEASYBusDatenBytes[0]);
                                    privbyKnotenAdresse = (byte)(privEASYBusDatenBytes[1] >> 4);
                                    privbTextVorhanden = true;
                                    break;
                                default:
                                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Appends from the start of the given array.
        /// </summary>
        public void BytesHinzufuegen(Byte[] inByteArray, SByte ini8DatenLaenge)
        {
            BytesHinzufuegen(inByteArray, 0, ini8DatenLaenge);
        }

        /// <summary>
        /// Appends a received chunk to the buffer and decodes again, so a message can arrive over
        /// several reads. With no buffer yet, the chunk starts a new message, and its length sets
        /// the data length class and its byte 0 the address. With an existing buffer, the class set
        /// earlier is kept. Beyond byte 12 of a LoggerDatenLesen answer, further chunks are only
        /// stored and counted.
        /// </summary>
        public void BytesHinzufuegen(Byte[] inByteArray, UInt32 ui32Position, SByte ini8DatenLaenge)
        {
            privbTextVorhanden = false;
            if (inByteArray != null)
            {
                // False when this call creates the buffer; only then are the data length class and
                // address taken from this chunk.
                Boolean lobOwnDataLength = true;
                if (privEASYBusDatenBytes == null)
                {
                    lobOwnDataLength = false;
                    privEASYBusDatenBytes = new Byte[12];
                    privui16DatenByteSpeicherGroesse = 12;
                    privi16AnzahlDerVorhandenenDatenBytes = 0;
                }

                // Testet, ob die Anzahl der neuen Datenbytes in das jetztige Array passt
                if ((privi16AnzahlDerVorhandenenDatenBytes + ini8DatenLaenge) > privui16DatenByteSpeicherGroesse)
                {
                    // Grows to exactly the needed size. Example: 12 bytes present plus 3 new gives
                    // 15.
                    privui16DatenByteSpeicherGroesse = (ushort)(privi16AnzahlDerVorhandenenDatenBytes + ini8DatenLaenge);
                    Array.Resize<Byte>(ref privEASYBusDatenBytes, privui16DatenByteSpeicherGroesse);
                }

                // Kopiert die neuen Daten an die Position der im information privi16AnzahlDerVorhandenenDatenBytes angegeben ist
                Array.Copy(inByteArray, ui32Position, privEASYBusDatenBytes, privi16AnzahlDerVorhandenenDatenBytes, ini8DatenLaenge);

                // Erhöht den Zeiger auf das nächste unbenutzte Datenbyte um die Anzhal der neu hinzugefügten Bytes
                privi16AnzahlDerVorhandenenDatenBytes += ini8DatenLaenge;
                
                // Bei der LoggerDatenLesen Funktion werden weitere Werte nach dem 12. Byte nur gezählt
                if (eEASYBusBefehl.LoggerDatenLesen == privEASYBusBefehl
                    && privi16AnzahlDerVorhandenenDatenBytes > 12)
                {
                    // Each call beyond byte 12 counts one logger value, whatever the chunk length,
                    // and lowers the missing count by that length. The bytes stay in the buffer
                    // for LoggerDaten to decode.
                    privui32EingeleseneLoggerDaten++;
                    privui16FehlendeDatenBytes = (UInt16)(privui16FehlendeDatenBytes - ini8DatenLaenge);
                    return;
                }

                // Ermitteln des EASYBus Befehls aus den empfangenen Bytes
                privEASYBusBefehl = EASYBusHilfsFunktionen.EASYBusBefehlErmitteln(privEASYBusDatenBytes, (SByte)(privi16AnzahlDerVorhandenenDatenBytes));

                // EB3000 Knotenbefehl
                if (true == Enum.IsDefined(typeof(EASYBusKnotenBefehle.eEASYBusKnotenBefehl), 0xFF - privEASYBusDatenBytes[3] & 0xFF))
                {
                    // Minus binds before AND, so 0xFF - byte3 & 0xFF means (0xFF - byte3) & 0xFF,
                    // always 0 to 255.
                    privEASYBusKnotenBefehl = (EASYBusKnotenBefehle.eEASYBusKnotenBefehl)(0xFF - privEASYBusDatenBytes[3] & 0xFF);
                }

                // Chunk lengths 3, 6 and 9 map to their classes, 12 or more to the variable class,
                // and anything else to UngueltigeNachrichtenLaenge.
                if (!lobOwnDataLength)
                {
                    switch (ini8DatenLaenge)
                    {
                        case 3:
                            privDatenlaenge = eEASYBusDLC.DreiByteNachricht;
                            break;
                        case 6:
                            privDatenlaenge = eEASYBusDLC.SechsByteNachricht;
                            break;
                        case 9:
                            privDatenlaenge = eEASYBusDLC.NeunByteNachricht;
                            break;
                        default:
                            if (12 <= ini8DatenLaenge)
                            {
                                privDatenlaenge = eEASYBusDLC.VariableNachricht;
                            }
                            else
                            {
                                privDatenlaenge = eEASYBusDLC.UngueltigeNachrichtenLaenge;
                            }
                            break;
                    }
                    // The address byte is stored inverted: byte 0 of 0x03 gives address 252.
                    privbyAdresse = (byte)(0xFF - privEASYBusDatenBytes[0]);
                }
                // Reset to OK before decoding so an error from an earlier chunk does not remain.
                // AntwortErmitteln then replaces it wherever it finds a problem.
                privFehlerCode = eEASYBusFehlerMeldungen.OK;
                // Testen ob die gesamte Nachricht empfangen wurde.
                AntwortErmitteln();

                // Runs once the first 12 bytes of a logger answer are decoded and more values are
                // still announced. It prepares the value array and stores the first value.
                if (eEASYBusBefehl.LoggerDatenLesen == privEASYBusBefehl
                     && privui16FehlendeDatenBytes > 0
                     && (privi16AnzahlDerVorhandenenDatenBytes + FehlendeDatenBytes()) > 12)
                {
                    // Capacity becomes the present count plus this chunk's length, 12 + 12 = 24
                    // for a first 12-byte chunk, before later chunks are appended.
                    privui16DatenByteSpeicherGroesse = (ushort)(privi16AnzahlDerVorhandenenDatenBytes + ini8DatenLaenge);
                    Array.Resize<Byte>(ref privEASYBusDatenBytes, privui16DatenByteSpeicherGroesse);
                    Double lodblTemperature = 0.0;
                    Int16 loi16Dez = 0;
                    if (eProtocol.StandardProtocol == ProtocolVersion)
                    {
                        // Standard layout: the first value sits in bytes 9 and 10, the same place
                        // LoggerDaten reads for index 0.
                        EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], out lodblTemperature, out loi16Dez);
                    }
                    else if (eProtocol.GALRERIOExtendedProtocol == ProtocolVersion)
                    {
                        // Extended layout: the first value sits in bytes 9, 10, 12 and 13,
                        // matching LoggerDaten index 0 in six-byte groups.
                        EASYBusHilfsFunktionen.FloatDecodieren(privEASYBusDatenBytes[9], privEASYBusDatenBytes[10], privEASYBusDatenBytes[12], privEASYBusDatenBytes[13], out lodblTemperature, out loi16Dez);
                    }

                    this.privdblFloatWert = lodblTemperature;
                    this.privui32EingeleseneLoggerDaten = 0;
                    // The array is allocated with the announced count. The first value goes to
                    // index 0 and the counter becomes 1, so LoggerDaten accepts index 0 from now
                    // on.
                    this.privdblLoggerDaten = new double[this.privui32AnzahlDerLoggerDaten];
                    if (this.privui32EingeleseneLoggerDaten < this.privdblLoggerDaten.Length)
                    {
                        this.privdblLoggerDaten[this.privui32EingeleseneLoggerDaten] = lodblTemperature;
                    }
                    this.privui32EingeleseneLoggerDaten++;
                }
            }
            else
            {
                // A null chunk only sets an error; buffer and counts stay unchanged.
                privFehlerCode = eEASYBusFehlerMeldungen.UngueltigeBytegroesse;
            }
        }

        /// <summary>
        /// Dekodiert ein an den D-Sub Kontakten angelegtes EASYBus Paket (Master <-> Slave) an Pin 3 
        /// </summary>
        /// <param name="inEASYBusNachicht">
        /// EASYBus Bytes
        /// </param>
        /// <param name="ini8DatenLaenge">
        /// Anzhal der EASYBus Bytes
        /// </param>
        public void EASYBusDatenPaket(Byte[] inEASYBusNachicht, SByte ini8DatenLaenge)
        {
            // Per-packet fields are reset first so values from an earlier message on a reused
            // instance do not survive.
            privbMasterAnfrage = false;
            privi32IntegerWert = 0; privdblFloatWert = 0.0;
            privbyKnotenAdresse = 0;
            privEASYBusKnotenBefehl = (EASYBusKnotenBefehle.eEASYBusKnotenBefehl)0;
            privEB3000GeraetespezifischeFunktion = eGeraetespezifischeFunktion.NichtZugewiesen;
            privi16EB3000KanalNummer = 0;
            privui16DatenByteSpeicherGroesse = 0;
            privbTextVorhanden = false;

            // With fewer than 3 bytes, the packet keeps this reference to the caller's array and
            // stays at NichtInitialisiert without decoding.
            privEASYBusDatenBytes = inEASYBusNachicht;
            privFehlerCode = eEASYBusFehlerMeldungen.NichtInitialisiert;
            if (3 <= ini8DatenLaenge)
            {
                privui16DatenByteSpeicherGroesse = 12;
                if (privEASYBusDatenBytes != null)
                {
                    // For a non-null input a fresh 12-byte buffer is created, so the packet owns
                    // its bytes and later appends leave the caller's array alone.
                    privEASYBusDatenBytes = new byte[12];
                }
                else
                {
                    Array.Resize<Byte>(ref privEASYBusDatenBytes, privui16DatenByteSpeicherGroesse);
                }

                // Copies ini8DatenLaenge bytes into the buffer and counts them as present.
                Array.Copy(inEASYBusNachicht, privEASYBusDatenBytes, ini8DatenLaenge);
                privi16AnzahlDerVorhandenenDatenBytes = ini8DatenLaenge;



                // The address is stored inverted in byte 0, so it is recovered as 0xFF minus that
                // byte.
                privbyAdresse = (byte)(0xFF - privEASYBusDatenBytes[0]);
                byte byControl = privEASYBusDatenBytes[1];
                byte byChechSum = privEASYBusDatenBytes[2];
                // Header check: byte 2 must equal the CRC of address and control byte. A mismatch
                // returns with CRCCodeFalsch before priority, direction or data length are set.
                byte liTest = EASYBusHilfsFunktionen.CRC(privbyAdresse, byControl);
                if (byChechSum != liTest)
                {
                    privFehlerCode = eEASYBusFehlerMeldungen.CRCCodeFalsch;
                    return;
                }
                // Bit 3 of the control byte is the priority flag.
                privbPrioritaet = (0x08 == (byControl & 0x08) ? true : false);
                privbMasterAnfrage = (0 == (byControl & 0x01) ? true : false);
                // Bits 1 and 2 give the data length class. Example: control byte 0x0D has priority
                // set and bit 0 set (an answer), and (0x0D >> 1) & 3 = 2.
                eEASYBusDLC lenDLC = (eEASYBusDLC)((byte)((byControl >> 1) & 0x03));
                privDatenlaenge = lenDLC;

                // A negative acknowledgement is recorded as such. AntwortErmitteln runs afterwards
                // either way and overwrites the code where length or checksums fail.
                privEASYBusBefehl = EASYBusHilfsFunktionen.EASYBusBefehlErmitteln(inEASYBusNachicht, ini8DatenLaenge);
                switch (privEASYBusBefehl)
                {
                    case eEASYBusBefehl.NoAchnowlede:
                        privFehlerCode = eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul;
                        break;
                    default:
                        if (ini8DatenLaenge <= 0)
                        {
                            privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                        }
                        else
                        {
                            privFehlerCode = eEASYBusFehlerMeldungen.OK;
                        }
                        break;
                }
                // Decodes the payload; this may throw for unknown EB3000 node functions in 12-byte
                // node answers.
                AntwortErmitteln();
            }
        }

        /// <summary>
        /// Methode, um zu einem massiven Datenpaket, welches im laufe einiger Schleifendurchlaufe immer wieder beschrieben wird, allgemeingültige master/master-Anfragen senden zu können
        /// </summary>
        /// <param name="inbyAdresse"></param>
        /// <param name="inEASYBusBefehl"></param>
        /// <param name="inPegelWandler"></param>
        public void EASYBusDatenPaket(Byte inbyAdresse, eEASYBusBefehl inEASYBusBefehl, EASYBusPegelWandler.ePegelWandler inPegelWandler)
        {
            // Builds a request without payload values. It resets the node fields, takes the data
            // length class and maximum wait from the helper, and lets the helper create the bytes,
            // their count and the text flag.
            eEASYBusBefehl lokalEASYBusBefehl = inEASYBusBefehl;

            // Initialisiert die Werte
            privbMasterAnfrage = false;
            privi32IntegerWert = 0; privdblFloatWert = 0.0;
            privbyKnotenAdresse = 0;
            privEASYBusKnotenBefehl = (EASYBusKnotenBefehle.eEASYBusKnotenBefehl)0;
            privEB3000GeraetespezifischeFunktion = eGeraetespezifischeFunktion.NichtZugewiesen;
            privi16EB3000KanalNummer = 0;

            privEASYBusBefehl = inEASYBusBefehl;
            privFehlerCode = eEASYBusFehlerMeldungen.NichtInitialisiert;
            // The data length class expected for this command, which AntwortErmitteln later uses
            // as the branch selector.
            privDatenlaenge = EASYBusHilfsFunktionen.DatenLaengeErmitteln(inEASYBusBefehl);
            priviu16MaximaleWarteZeitAufAntwortInMilliSekunden = EASYBusHilfsFunktionen.MaximaleAntwortZeitErmitteln(inEASYBusBefehl, inPegelWandler);
            privbyAdresse = inbyAdresse;
            privi16AnzahlDerVorhandenenDatenBytes = 0;

            // Ermittel Anzhal Bytes, die an den D-Sub Kontakten beschrieben werden
            // Erstellt ein Byte Array - wird in member privEASYBusDatenBytes gespeichert
            privEASYBusDatenBytes = EASYBusHilfsFunktionen.EASYBusDatenBytesErmitteln(inbyAdresse, lokalEASYBusBefehl, out privi16AnzahlDerVorhandenenDatenBytes, out privbTextVorhanden);

            // A command other than NAK for which the helper produced no bytes is rejected as an
            // invalid code. A NAK packet is marked as a negative acknowledgement.
            if (eEASYBusBefehl.NoAchnowlede != inEASYBusBefehl)
            {
                if (0 >= privi16AnzahlDerVorhandenenDatenBytes)
                {
                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                    return;
                }
                privFehlerCode = eEASYBusFehlerMeldungen.OK;
            }
            else
            {
                privFehlerCode = eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul;
            }
            return;
        }

        /// <summary>
        /// Builds a request carrying a float and an integer value. The values are stored first
        /// because the helper receives them through FloatWert and IntegerWert.
        /// </summary>
        public void EASYBusDatenPaket(Byte inbyAdresse, eEASYBusBefehl inEASYBusBefehl, double indblFloatWert, Int32 ini32IntegerWert, EASYBusPegelWandler.ePegelWandler inPegelWandler)
        {
            // Initialisiert die Werte
            privbMasterAnfrage = false;
            privbyKnotenAdresse = 0;
            privEASYBusKnotenBefehl = (EASYBusKnotenBefehle.eEASYBusKnotenBefehl)0;
            privEB3000GeraetespezifischeFunktion = eGeraetespezifischeFunktion.NichtZugewiesen;
            privi16EB3000KanalNummer = 0;

            privEASYBusBefehl = inEASYBusBefehl;
            FloatWert(indblFloatWert);
            IntegerWert(ini32IntegerWert);
            privFehlerCode = eEASYBusFehlerMeldungen.NichtInitialisiert;
            privDatenlaenge = EASYBusHilfsFunktionen.DatenLaengeErmitteln(inEASYBusBefehl);
            priviu16MaximaleWarteZeitAufAntwortInMilliSekunden = EASYBusHilfsFunktionen.MaximaleAntwortZeitErmitteln(inEASYBusBefehl, inPegelWandler);
            privbyAdresse = inbyAdresse;
            privi16AnzahlDerVorhandenenDatenBytes = 0;
            privEASYBusDatenBytes = EASYBusHilfsFunktionen.EASYBusDatenBytesErmitteln(inbyAdresse, inEASYBusBefehl, FloatWert(), IntegerWert(), out privi16AnzahlDerVorhandenenDatenBytes, out privbTextVorhanden);
            // The data length class is corrected from the number of bytes actually produced: 6, 9,
            // 3 or at least 12. Any other count keeps the class the helper gave.
            if (6 == AnzahlDerVorhandeneDatenBytes())
            {
                privDatenlaenge = eEASYBusDLC.SechsByteNachricht;
            }
            else if (9 == this.AnzahlDerVorhandeneDatenBytes())
            {
                privDatenlaenge = eEASYBusDLC.NeunByteNachricht;
            }
            else if (3 == AnzahlDerVorhandeneDatenBytes())
            {
                privDatenlaenge = eEASYBusDLC.DreiByteNachricht;
            }
            else if (12 <= AnzahlDerVorhandeneDatenBytes())
            {
                privDatenlaenge = eEASYBusDLC.VariableNachricht;
            }
            if (eEASYBusBefehl.NoAchnowlede != inEASYBusBefehl)
            {
                if (0 >= privi16AnzahlDerVorhandenenDatenBytes)
                {
                    privFehlerCode = eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig;
                    return;
                }
                privFehlerCode = eEASYBusFehlerMeldungen.OK;
            }
            else
            {
                privFehlerCode = eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul;
            }
            return;
        }

        /// <summary>
        /// Same as the overload above, but the extended data format flag is passed to the helper.
        /// Here every command except NAK ends as OK, and the data length class stays as the helper
        /// gave it.
        /// </summary>
        public void EASYBusDatenPaket(Byte inbyAdresse, eEASYBusBefehl inEASYBusBefehl, Double indblFloatWert, Boolean inbErweitertesDatenFormat, Int32 ini32IntegerWert, EASYBusPegelWandler.ePegelWandler inPegelWandler)
        {
            // Initialisiert die Werte
            privbMasterAnfrage = false;
            privbyKnotenAdresse = 0;
            privEASYBusKnotenBefehl = (EASYBusKnotenBefehle.eEASYBusKnotenBefehl)0;
            privEB3000GeraetespezifischeFunktion = eGeraetespezifischeFunktion.NichtZugewiesen;
            privi16EB3000KanalNummer = 0;

            privEASYBusBefehl = inEASYBusBefehl;
            FloatWert(indblFloatWert);
            IntegerWert(ini32IntegerWert);
            privFehlerCode = eEASYBusFehlerMeldungen.NichtInitialisiert;
            privDatenlaenge = EASYBusHilfsFunktionen.DatenLaengeErmitteln(inEASYBusBefehl);
            priviu16MaximaleWarteZeitAufAntwortInMilliSekunden =EASYBusHilfsFunktionen.MaximaleAntwortZeitErmitteln(inEASYBusBefehl, inPegelWandler);
            privbyAdresse = inbyAdresse;
            privi16AnzahlDerVorhandenenDatenBytes = 0;
            privEASYBusDatenBytes = EASYBusHilfsFunktionen.EASYBusDatenBytesErmitteln(privbyAdresse, privEASYBusBefehl, FloatWert(), inbErweitertesDatenFormat, IntegerWert(), out privi16AnzahlDerVorhandenenDatenBytes, out privbTextVorhanden);

            if (eEASYBusBefehl.NoAchnowlede != inEASYBusBefehl)
            {
                privFehlerCode = eEASYBusFehlerMeldungen.OK;
            }
            else
            {
                privFehlerCode = eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul;
            }
            return;
        }

        /// <summary>
        ///  Überladung - Instanz jedoch an EB3000 Sensormodul adressiert
        /// </summary>
        /// <param name="inbyKnotenAdresse"></param>
        /// <param name="inEASYBusKnotenBefehl"></param>
        /// <param name="indblFloatWert"></param>
        /// <param name="ini32IntegerWert"></param>
        /// <param name="inPegelWandler"></param>
        public void EASYBusDatenPaket(Byte inbyKnotenAdresse, EASYBusKnotenBefehle.eEASYBusKnotenBefehl inEASYBusKnotenBefehl, Double indblFloatWert, Int32 ini32IntegerWert, EASYBusPegelWandler.ePegelWandler inPegelWandler)
        {
            // Initialisiert die Werte
            privbMasterAnfrage = false;
            // Builds a request to an EB3000 node through the master address.
            privEASYBusKnotenBefehl = inEASYBusKnotenBefehl;
            privEB3000GeraetespezifischeFunktion = eGeraetespezifischeFunktion.NichtZugewiesen;
            privi16EB3000KanalNummer = 0;

            // Ermittelt die Laufkanalnummer bzw. die Funktionsnummer
            if (EASYBusKnotenBefehle.eEASYBusKnotenBefehl.GeraeteSpezifischeKnotenFunktion == privEASYBusKnotenBefehl)
            {
                int iFunktionsNr;
                // For device-specific node functions, the float argument packs function number and
                // channel. Example: 515 (0x203) gives function 2 and channel 3, provided 2 is a
                // defined function.
                iFunktionsNr = (Int32)(indblFloatWert) >> 8;
                if (Enum.IsDefined(typeof(eGeraetespezifischeFunktion), iFunktionsNr))
                {
                    privEB3000GeraetespezifischeFunktion = (eGeraetespezifischeFunktion)(iFunktionsNr);
                    privi16EB3000KanalNummer = (Int16)((Int32)(indblFloatWert) & 0xFF);
                }
            }

            // Encodes the node command in the bus command as 0xF00 OR the node command, the number
            // AntwortErmitteln recovers from byte 3.
            privEASYBusBefehl = (eEASYBusBefehl)(0xF00 | (Int32)(inEASYBusKnotenBefehl));
            FloatWert(indblFloatWert);
            IntegerWert(ini32IntegerWert);
            privFehlerCode = eEASYBusFehlerMeldungen.NichtInitialisiert;
            privDatenlaenge = EASYBusHilfsFunktionen.DatenLaengeErmitteln(inEASYBusKnotenBefehl);
            priviu16MaximaleWarteZeitAufAntwortInMilliSekunden = EASYBusHilfsFunktionen.MaximaleAntwortZeitErmitteln(inEASYBusKnotenBefehl, inPegelWandler);
            privbyAdresse = 252; // Master Adresse
            privbyKnotenAdresse = inbyKnotenAdresse;
            privi16AnzahlDerVorhandenenDatenBytes = 0;
            // The helper builds the bytes from node address, node command and both values; the
            // stored address 252 is not passed to it.
            privEASYBusDatenBytes = EASYBusHilfsFunktionen.EASYBusDatenBytesErmitteln(privbyKnotenAdresse, privEASYBusKnotenBefehl, FloatWert(), IntegerWert(), out privi16AnzahlDerVorhandenenDatenBytes);

            // Ends as OK whatever count the helper produced.
            privFehlerCode = eEASYBusFehlerMeldungen.OK;
            return;
        }

        /// <summary>
        /// Konstruktor initialisiert ersten mal nach dem starten des Anwendung die EASYBus Datenbyte Klasse
        /// </summary>
        public clEASYBusDatenPaket()
        {
            // Starts with no valid data length class, the NichtInitialisiert error code and the
            // standard logger layout. The byte buffer stays null until bytes are given.
            privDatenlaenge = eEASYBusDLC.UngueltigeNachrichtenLaenge;
            privbEASYLog20kHatAufEB3000AnfrageGeantwortet = false;
            privbMasterAnfrage = false;
            privi32IntegerWert = 0; privdblFloatWert = 0.0;
            privbyKnotenAdresse = 0;
            privEASYBusKnotenBefehl = (EASYBusKnotenBefehle.eEASYBusKnotenBefehl)0;
            privi16AnzahlDerVorhandenenDatenBytes = 0;
            privEB3000GeraetespezifischeFunktion = eGeraetespezifischeFunktion.NichtZugewiesen;
            privi16EB3000KanalNummer = 0;
            privFehlerCode = eEASYBusFehlerMeldungen.NichtInitialisiert;
            // Only this constructor and the property setter choose the protocol before
            // AntwortErmitteln may switch it.
            privProtocolVersion = eProtocol.StandardProtocol;
        }
        #endregion

        #region Dispose

        public bool IsDisposing
        {
            get { return privbDisposing; }
        }

        public bool IsDisposed
        {
            get { return privbDisposed; }
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose method for C# 
        /// </summary>
        public void Dispose()
        {

            // Runs the cleanup, then tells the garbage collector not to run the finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        #endregion

        /// <summary>
        /// Disposes all used sources        
        /// </summary>
        /// <param name="inbDisposing"></param>
        protected virtual void Dispose(bool inbDisposing)
        {
            // Clears counts and drops the arrays, so DatenBytes returns null afterwards. Any
            // exception raised inside is swallowed.
            try
            {
                // Set Disposing flag to true
                privbDisposing = true;
                // Logger counters and the missing count go back to 0 and the length class to
                // invalid, so a disposed packet reports no pending data.
                privbTextVorhanden = false;
                privui32AnzahlDerLoggerDaten = 0;
                privui32EingeleseneLoggerDaten = 0;
                privui16FehlendeDatenBytes = 0;
                privDatenlaenge = EASYBusDLC.eEASYBusDLC.UngueltigeNachrichtenLaenge;
                privi16AnzahlDerVorhandenenDatenBytes = 0;
                // clean large arrys
                if (dblLoggerDaten != null) { dblLoggerDaten = null; }
                if (privdblLoggerDaten != null) { privdblLoggerDaten = null; }
                // Dropping the buffer means AntwortErmitteln and the Text identifier cases must
                // not run on this packet after disposal.
                if (privEASYBusDatenBytes != null) { privEASYBusDatenBytes = null; }
                // Set Disposed flag to true
                privbDisposed = true;

                if (inbDisposing)
                {
                    GC.SuppressFinalize(this);
                }
            }
            catch { }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~clEASYBusDatenPaket()
        {
            // Do not change this code! Put clean-up code in Dispose(bool inDisposing)
            Dispose(true);
        }

        /// <summary>
        /// Dispose flag
        /// </summary>
        private Boolean privbDisposed;

        /// <summary>
        /// Dispose flag
        /// </summary>
        private Boolean privbDisposing;
        #endregion
    }
}
