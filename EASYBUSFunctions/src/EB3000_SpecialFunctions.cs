/*
 * Sends virtual-channel and delete commands to an EB3000 module over EASYBUS, and reads the code
 * and language files that describe virtual channels. Each bus wrapper loads the shared static
 * Priority, Integer and Float fields, calls Functions.Transmit, and reads the reply back from
 * Integer. Float always carries a fixed base plus the channel or output number. Results are short
 * codes, negative meaning failure, and storing one into ErrorCode refreshes _ErrorMessages. The
 * file readers parse a code file and its sibling info files into VirtualChannel_Header and
 * VirtualChannel_Parameter objects, and extract the words to be programmed; a caller links the
 * readers to the bus wrappers, for example by sending each word from
 * VirtualChannelGetProgrammWords through VirtualChannel_ProgrammVirtualChannelNextWord.
 */
using System;
using EASYBUSCommands;
using System.IO;

namespace EASYBUSFunctions
{
    //Funktionen betreffend der Virtuellen Kanäle
    public static class EB3000_SpecialFunctions
    {
        #region PrivateVariables
        #region General
        //Allgemeine Erorrcodes
        public static string[] _ErrorMessages = new string[5];
        #endregion General

        #region VC_RelaseVirtualChannelFunctions
        //Alle privaten Variablen die die Funktion ReleaseVirtualChannelFunctions nutzt
        private static EB3000GerätespezifischeFunktionen AktuelleFunktion;
        /// <summary>
        /// Shared scratch values for every wrapper that does not declare its own locals. Transmit
        /// takes them by ref, so each wrapper reloads all three right before the call and reads
        /// Integer right after it. The array reader of channel parameters depends on Integer still
        /// holding the reply left by the single-parameter call it has just made.
        /// </summary>
        private static short Priority;
        private static int Integer;
        private static double Float;
        private static short i16_ErrorCode;
        #endregion VC_RelaseVirtualChannelFunctions
        #endregion PrivateVariables

        //Alle öffentlichen Eigenschaften, die das EASYBUS-System betreffen

        private static short ErrorCode
        {
            // Setting a negative value fills one message per slot of _ErrorMessages. The language
            // is cast from index times 0x1000, so indexes 0 to 4 pass 0x0000, 0x1000, 0x2000,
            // 0x3000 and 0x4000. A zero or positive value leaves the array untouched, so it keeps
            // the text of the last failure.
            set
            {
                //Zeige eine Fehlermeldung über eine Messagebox zur Fehlerinformation an
                //Die Messagebox zeigt alle wichtigen Informationen an, um die Fehlauswertung zu gewährleisten
                if (value < 0)
                {
                    //ErrorCode zu einem Fehlercode wandeln
                    for (UInt16 ui16_Index = 0; ui16_Index < _ErrorMessages.Length; ui16_Index++)
                    {
                        _ErrorMessages[ui16_Index] = EasyBusFehlerMeldungen.GetEasybusFehlermeldung(value,(Sprache)(ui16_Index * 0x1000)); 
                    }
                }
                // The code is stored whatever its sign, so the getter always returns the latest
                // Transmit result that a wrapper assigned here.
                i16_ErrorCode = value;
            }
            get
            {
                // Returns the code stored by the setter, which is why wrappers can write `return
                // ErrorCode;` right after assigning it.
                return i16_ErrorCode;
            }
        }
        //Löscht einen Ausgang des entsprechenden EASYBUS-Ausgangsmoduls
        //mit einem Ausgang wird der virtuelle Kanal sowie die Verbindungen zu den Ein- und Ausgängen gelöscht
        //In der Version 3.0 können virtuelle Kanäle nicht mehr gelöscht werden
        public static short DeleteOutput(Int16 param_i16_EB3000Address, Int16 param_i16_OutputNumber)
        {
            // These locals hide the static fields of the same names, so this method leaves the
            // shared state and ErrorCode untouched and does not refresh _ErrorMessages.
            short Error;
            // Float is the base plus the output number; output 2 gives 0x13002, which is 77826.
            short Priority = 0; int Integer = 0xFF; double Float = 0x13000 + param_i16_OutputNumber;
            // The raw Transmit result is returned unchanged, so any negative value reaches the
            // caller as the error.
            Error = Functions.Transmit(param_i16_EB3000Address, EBTransmitFunktion.Unknown, ref Priority, ref Float, ref Integer);
            //Rückgabewert der Eigenschaft ein Fehlercode
            return Error;
        }
        //Löscht einen Kanal des entsprechenden EASYBUS-Kanalmoduls
        //mit einem Kanal wird der virtuelle Kanal sowie die Verbindungen zu den Ein- und Ausgängen gelöscht
        //In der Version 3.0 können virtuelle Kanäle nicht mehr gelöscht werden
        public static short DeleteChannel(Int16 param_i16_EB3000Address, Int16 param_i16_ChannelNumber)
        {
            //Fehlercode für die Eigenschaft bereinigen
            short Error;
            //Prioritätskennzahl auf den Wert Schreiben setzen
            short Priority = 0;
            // These locals hide the shared fields as in DeleteOutput, so neither ErrorCode nor
            // _ErrorMessages changes here.
            int Integer = 0xFF;
            // Channel 3 gives 0x11003; only the base differs from DeleteOutput, while Priority and
            // Integer are loaded the same way.
            double Float = 0x11000 + param_i16_ChannelNumber;
            //Versende den EB_Transmit-Befehl    
            Error = Functions.Transmit(param_i16_EB3000Address, EBTransmitFunktion.Unknown, ref Priority, ref Float, ref Integer);
            //Rückgabewert der Eigenschaft ein Fehlercode
            return Error;
        }



        #region VirtualChannelFunctions
        #region InvalidFunctions

        //Privater Bereich welcher nicht für extern zugänglich gemacht wurde
        #region PrivateRegion

        //Private Prozedur, löst einen virtuellen Kanal
        private static short VirtualChannel_ReleaseDeketeVirtualChannel(Int16 param_i16_Address, Int16 param_i16_ChannelNumber)
        {
            //Setze AktuelleFunktion auf Deketevirtualchannel
            AktuelleFunktion = EB3000GerätespezifischeFunktionen.EB3000VirtuellerKanalLöschenFreigeben;
            // Unlike the delete methods above, this writes the shared fields, so a later wrapper
            // sees these values until it reloads them.
            Priority = 0;
            // Integer is set to 0x55AA, and the delete command that follows uses the same value;
            // Float is the base plus the channel number, so channel 1 gives 0x15601.
            Integer = 0x55AA;
            //Zusatzwort setzen (Beschreibung siehe Dokumentation)
            Float = 0x15600 + param_i16_ChannelNumber;
            //Programmieren
            ErrorCode = Functions.Transmit(param_i16_Address,EBTransmitFunktion.Unknown,ref Priority,ref Float,ref Integer);
            // Returns the stored code, which has also refreshed _ErrorMessages if it was negative.
            return ErrorCode;
        }

        #endregion PrivateRegion


        //Löscht einen virtuellen Kanal
        public static short VirtualChannel_DeleteVirtualChannel(Int16 param_i16_Address, Int16 param_i16_ChannelNumber)
        {
            //Setze AktuelleFunktion auf DeleteVirtualChannel
            AktuelleFunktion = EB3000GerätespezifischeFunktionen.EB3000VirtuellerKanalLöschen;
            //VirtualChannel Releasen
            VirtualChannel_ReleaseDeketeVirtualChannel(param_i16_Address,param_i16_ChannelNumber);
            // The release call's result is not checked. Its code is overwritten two lines below,
            // so only the outcome of the second Transmit reaches the caller.
            Priority = 0;
            //Entferneanweisung setzen
            Integer = 0x55AA;
            //Zusatzinformation setzen (siehe Dokumentation)
            Float = 0x15700 + param_i16_ChannelNumber;
            //Programmieren
            ErrorCode = Functions.Transmit(param_i16_Address,EBTransmitFunktion.Unknown,ref Priority,ref Float,ref Integer);
            // For channel 2 the two commands carry Float values 0x15602 and 0x15702, both with
            // Integer 0x55AA.
            return ErrorCode;
        }

        #endregion InvalidFunctions

        #region LectureFunctions

        //Lese die Funktion eines virtuellen Kanals
        public static short VirtualChannel_GetChannelFunction(Int16 param_i16_Address, Int16 param_i16_ChannelNumber, out Int16 out_i16_Function)
        {
            // The four single-value readers share one pattern: zero Priority and Integer, set
            // Float to a base plus the channel, transmit, then take the reply from Integer.
            Priority = 0;
            Integer = 0;
            // Channel 4 gives 0x5004. Because the channel is simply added, the base and the
            // channel must not overlap in their bits.
            Float = 0x5000 + param_i16_ChannelNumber;
            ErrorCode = Functions.Transmit(param_i16_Address, EBTransmitFunktion.Unknown, ref Priority, ref Float, ref Integer);
            // The cast to short keeps only the low 16 bits of the reply in Integer. The out value
            // is set even when the returned code is negative.
            out_i16_Function = (short)Integer;
            return ErrorCode;
        }

        //Lese die Gruppe eines virtuellen Kanals
        public static short VirtualChannel_GetChannelGroup(Int16 param_i16_Address, Int16 param_i16_ChannelNumber, out Int16 out_i16_Group)
        {
            // Same sequence as the function reader; only the base 0x5100 in Float differs.
            Priority = 0;
            Integer = 0;
            // Channel 2 yields 0x5102.
            Float = 0x5100 + param_i16_ChannelNumber;
            ErrorCode = Functions.Transmit(param_i16_Address, EBTransmitFunktion.Unknown, ref Priority, ref Float, ref Integer);
            out_i16_Group = (short)Integer;
            return ErrorCode;
        }

        //Lese die Version eines virtuellen Kanals
        public static short VirtualChannel_GetChannelVersion(Int16 param_i16_Address, Int16 param_i16_ChannelNumber, out Int16 out_i16_Version)
        {
            // Same sequence with base 0x5200; the reply is truncated to 16 bits as in the other
            // readers.
            Priority = 0;
            Integer = 0;
            Float = 0x5200 + param_i16_ChannelNumber;
            ErrorCode = Functions.Transmit(param_i16_Address, EBTransmitFunktion.Unknown, ref Priority, ref Float, ref Integer);
            out_i16_Version = (short)Integer;
            return ErrorCode;
        }



        //Lese das Encoding des virtuellen Kanalsm öffentliche Kennzahl der Funktion
        public static short VirtualChannel_GetChannelEncoding(Int16 param_i16_Address, Int16 param_i16_ChannelNumber, out Int16 out_i16_Encoding)
        {
            // Same sequence with base 0x5300; channel 1 gives 0x5301.
            Priority = 0;
            Integer = 0;
            Float = 0x5300 + param_i16_ChannelNumber;
            ErrorCode = Functions.Transmit(param_i16_Address, EBTransmitFunktion.Unknown, ref Priority, ref Float, ref Integer);
            out_i16_Encoding = (short)Integer;
            return ErrorCode;
        }

        //Lese einen einzelnen Parameter von einer bestimmten Position aus von einem virtuellen Kanal
        public static short VirtualChannel_GetChannelParameter(Int16 param_i16_Address, Int16 param_i16_ChannelNumber, ref Int16 ref_i16_Parameter)
        {
            //einstellen des Kanals
            if(param_i16_ChannelNumber == 1)
            {
                // The ref value goes in as a parameter index and comes out as the parameter's
                // value. For channel 1 the index is shifted by 0x40, so index 3 is sent as 0x43;
                // any other channel number sends the index unchanged.
                ref_i16_Parameter += (Int16)0x40;
            }
            // Only Integer and Priority are cleared here; Float is built from the possibly shifted
            // index, not from the channel number.
            Priority = 0;
            Integer = 0;
            //Lese Parameter der Übergebenen Zahl
            Float = 0x5400 + ref_i16_Parameter;
            // For channel 1 and index 3 this transmits Float 0x5443.
            ErrorCode = Functions.Transmit(param_i16_Address, EBTransmitFunktion.Unknown, ref Priority, ref Float, ref Integer);
            // The index in the ref variable is replaced by the reply, truncated to 16 bits,
            // whether or not Transmit succeeded.
            ref_i16_Parameter = (Int16)Integer;
            return ErrorCode;
        }

        //Lese alle Parameter eines virtuellen Kanals aus
        public static short VirtualChannel_GetChannelParameter(Int16 param_i16_Address, Int16 param_i16_ChannelNumber, out Int16[] out_i16_Parameter, out Int16 out_i16_ParameterCount)
        {
            // i ends as the number of parameters read, because it stops at the first failed or
            // negative reply, or at the array length.
            Int16 i = 0;
            // Allocates room for MaxParameterCount values, which is 8 as declared below; this is
            // the most this overload will return.
            Int16[] Parameter = new Int16[MaxParameterCount];
            //Alle durchgehen
            for (i = 0; i < Parameter.Length; i++)
            {
                // A fresh copy of the index is needed each time because the single-parameter call
                // overwrites it with the reply.
                Int16 i16_Buffer = i;
                //Fehlerfunktion setzen
                ErrorCode = VirtualChannel_GetChannelParameter(param_i16_Address, param_i16_ChannelNumber, ref i16_Buffer);
                // Reads the shared Integer left by the inner call. A negative parameter value
                // therefore ends the list just like a negative error code. Replies 5, 7 and then
                // -1 stop the loop with i at 2.
                if (ErrorCode >= 0 && (short)Integer >= 0)
                {
                    // i16_Buffer now holds the same 16-bit value as Integer, so either would give
                    // the stored value.
                    Parameter[i] = (short)i16_Buffer;
                }
                else
                {
                    //Ende der Werte
                    break;
                }
            }
            // An i of 0 means the first read already failed or returned a negative value.
            if (i != 0)
            {
                //Parameterinfo machen
                out_i16_Parameter = new Int16[i];
                // Copies only the i filled slots, so replies 5 and 7 give the array {5, 7} and a
                // count of 2.
                Array.Copy(Parameter, out_i16_Parameter, out_i16_Parameter.Length);
                //Parameterzahl setzen
                out_i16_ParameterCount = i;
            }
            else
            {
                // When nothing was read, callers get a null array and zero rather than an empty
                // array.
                out_i16_Parameter = null;
                out_i16_ParameterCount = 0;
            }
            // Returns the last stored code. After a stop on a negative value with a successful
            // transmit, this is non-negative even though the list ended early.
            return ErrorCode;
        }

        /// <summary>
        /// Funktion welche keine Auskunft über die Parameteranzahl gibt und handling einfacher macht
        /// </summary>
        /// <param name="param_i16_Address">Adresse des Boards</param>
        /// <param name="param_i16_ChannelNumber">Zu beschreibender Kanal</param>
        /// <param name="out_i16_Parameter">Parameter welche gelesen werden sollen</param>
        /// <returns>Fehlercode</returns>
        public static short VirtualChannel_GetChannelParameter(Int16 param_i16_Address, Int16 param_i16_ChannelNumber, out Int16[] out_i16_Parameter)
        {
            short i16_Buffer;
            // The count is discarded; callers can take it from the array length, or from a null
            // array when nothing was read.
            return VirtualChannel_GetChannelParameter(param_i16_Address, param_i16_ChannelNumber, out out_i16_Parameter, out i16_Buffer);
        }

        #endregion LectureFunctions

        #region SettingFunctions

        //Programmiert ein Wort vom virtuellen Kanal
        public static short VirtualChannel_ProgrammVirtualChannelNextWord(Int16 param_i16_Address, Int16 param_i16_ChannelNumber, Int16 param_i16_WordToProgramm)
        {
            // Programs one word: Integer carries the word itself and Float the base 0x15800 plus
            // the channel.
            Priority = 0;
            //Zu programmierendes Wort
            Integer = param_i16_WordToProgramm;
            // Channel 1 gives 0x15801; every word for the same channel is sent with the same
            // Float.
            Float = 0x15800 + param_i16_ChannelNumber;
            // ErrorCode is reset first, so this method returns 0 unless a real error is recorded
            // below; positive Transmit results also become 0.
            ErrorCode = 0;
            //Programmiere virtuellen Kanal an der Adresse
            short i16_Result = Functions.Transmit(param_i16_Address,EBTransmitFunktion.Unknown,ref Priority,ref Float,ref Integer);
            // A result of -44 is accepted like a success and not stored, so it neither fails the
            // call nor refreshes _ErrorMessages; any other negative result is stored and returned.
            if (i16_Result < 0 && i16_Result != -44)
            {
                ErrorCode = i16_Result;
            }
            return ErrorCode;
        }
        
        //Entferne einen virtuellen Kanal
        public static short VirutalChannel_ReleaseVirtualChannelFunction(Int16 param_i16_Address, Int16 param_i16_ChannelNumber, Int16 param_i16_Encoding)
        {
            // Sends the encoding in Integer with Float set to 0x15900 plus the channel, so channel
            // 2 with encoding 7 sends Integer 7 and Float 0x15902.
            Priority = 0;
            Integer = param_i16_Encoding;
            Float = 0x15900 + param_i16_ChannelNumber;
            ErrorCode = Functions.Transmit(param_i16_Address, EBTransmitFunktion.Unknown, ref Priority, ref Float, ref Integer);
            // Returns the raw Transmit code through the ErrorCode property, so a negative code
            // also refreshes _ErrorMessages.
            return ErrorCode;
        }

        #endregion SettingFunctions

        #region VCFileHandling

        //Name des virtuellen Kanal in abhängigkeit der aktuellen Sprache erhallten
        public static short VirtualChannel_GetFileName(Int16 param_i16_ChannelNumber, Int16 param_i16_Function, out string out_str_FileName, string param_str_FilePath)
        {
            // Holds the search result so its negative code can be passed straight back to the
            // caller.
            Int16 Fehler = 0;
            // The out name is empty on every early error return.
            out_str_FileName = "";
            //"EB3000VC1_"
            string str_FileName = "EB3000VC";
            // Only channels 1 and 2 are accepted; they select the prefix EB3000VC1_ or EB3000VC2_.
            if (param_i16_ChannelNumber == 1)
            {
                str_FileName += "1_";
            }
            else if (param_i16_ChannelNumber == 2)
            {
                str_FileName += "2_";
            }
            else
            {
                // -508 is returned for any other channel number, before any files are read.
                return -508;
            }
            // Left-pads the decimal function number to four digits, so 42 becomes "0042" and 1234
            // stays "1234".
            string str_Function = param_i16_Function.ToString();
            while (str_Function.Length < 4)
            {
                str_Function = "0" + str_Function;
            }
            //Wenn Codedatei 0 dann es gibt keine Dateien
            if (str_Function == "0000")
            {
                // Function 0 means no file; the name returned is just "0000" with success, and no
                // directory is searched.
                out_str_FileName = str_Function;
                return 0; 
            }
            else
            {
                string[] str_FileNameExtension;
                //Alle Dateien durchsuchen
                Fehler = SearchVirtualChannelFileNames(out str_FileNameExtension, param_str_FilePath);
                // A missing folder or one without matching files gives -627 from the search,
                // passed back here.
                if (Fehler < 0)
                {
                    return Fehler;
                }
                // The search lists only entries taken from EB3000VC1_ files, even when channel 2
                // asked for the EB3000VC2_ prefix.
                for (Int16 i = 0; i < str_FileNameExtension.Length; i++)
                {
                    // The first entry containing the padded number wins, in the order
                    // Directory.GetFiles returned the files. The match is a substring test, not an
                    // equality test.
                    if (str_FileNameExtension[i].Contains(str_Function))
                    {
                        // The result is prefix plus entry, with no folder and no extension, for
                        // example "EB3000VC2_" plus the matching entry; callers add the folder and
                        // a language extension.
                        out_str_FileName = str_FileName + str_FileNameExtension[i];
                        return 0;
                    }
                }
                // -629 means the folder had matching files but none for this function number.
                return -629;
            }
        }

        //Suche nach den Namen der Virtuellen Kanäle im VirtualChannel Ordner, welche die EASYBUS Erweiterung genutzt haben
        public static short SearchVirtualChannelFileNames(out string[] out_str_FileName, string param_str_FilePath)
        {
            //Überprüfen das der Ordner existiert
            if (Directory.Exists(param_str_FilePath))
            {
                //Auslesen aller Dateien
                string[] str_FileNames = Directory.GetFiles(param_str_FilePath);
                // The result grows one slot per hit with Array.Resize, starting from an empty
                // array.
                string[] str_Return = new string[0];
                // The file names come from Directory.GetFiles, so each begins with the folder path
                // as it was passed in.
                for (Int16 i = 0; i < str_FileNames.Length; i++)
                {
                    //Dateien müssen die .cig erweiterung haben um Informationen zu beinhalten
                    if (str_FileNames[i].Contains(".cig") && str_FileNames[i].Contains("EB3000VC1_"))
                    {
                        // A name must contain both ".cig" and "EB3000VC1_", so only the German
                        // info files of the first prefix are listed.
                        Array.Resize(ref str_Return, str_Return.Length + 1);
                        // Removes every occurrence of ".cig", of the prefix and of the folder
                        // path. For the folder to vanish cleanly, the path must end with a
                        // separator, which the overload of GetFunctionDescription taking a channel
                        // also assumes when it joins path and name.
                        str_Return[str_Return.Length - 1] = str_FileNames[i].Replace(".cig", "").Replace("EB3000VC1_", "").Replace(param_str_FilePath, "");
                    }
                }
                //Wenn Dateien gefunden wurden diese zurückgeben, ansonsten Fehler wiedergeben
                if (str_Return.Length != 0)
                {
                    // Copies the hits into a new array of the same length.
                    out_str_FileName = new string[str_Return.Length];
                    Array.Copy(str_Return, out_str_FileName, str_Return.Length);
                }
                else
                {
                    // An existing folder without any hit gives the same -627 as a missing folder,
                    // so callers cannot tell the two apart.
                    out_str_FileName = null;
                    return -627;
                }
                return 0;
            }
            else
            {
                // The out array is null on both failure paths.
                out_str_FileName = null;
                return -627;
            }
        } 

        #endregion VCFileHandling

        #region VCValidation
        //Überprüft ob eine Datei welche als Potentieller virtueller Kanal genutzt wird auch wirklich ein virtueller Kanal ist.
        public static Boolean IsVirtualChannelFileValid(string param_str_Filename, out VirtualChannel_Header out_vch_Header)
        {
            // The header is allocated before any check, so callers get a default object even when
            // false is returned.
            out_vch_Header = new VirtualChannel_Header();

            //Datei tatsächlich vorhanden?
            if (File.Exists(param_str_Filename))
            {
                //Datei öffnen
                StreamReader str_Reader = new StreamReader(File.OpenRead(param_str_Filename));
                //Verarbeitung
                if (str_Reader != null)
                {
                    //Wichtig: Datei muss mit @E002 oder @F002 beginnen ansonsten ist es kein virtueller Kanal
                    string str_Buffer = str_Reader.ReadLine();
                    // The first line must be exactly "@E002" or "@F002"; any other first line
                    // closes the reader and returns false.
                    if (str_Buffer == "@E002" || str_Buffer == "@F002")
                    {
                        //Parameter klasse neuinitialisieren
                        VirtualChannel_Parameter[] vcp_Parameter = new VirtualChannel_Parameter[0];
                        //Adresse wo der VC im Flash beginnt
                        out_vch_Header.FlashStartAddress = Convert.ToUInt16(str_Buffer.Replace("@", ""), 16);
                        //Kopfzeile in den String einlesen
                        str_Buffer = str_Reader.ReadLine();
                        //Folgezeile einlesen
                        string str_Buffer2 = str_Reader.ReadLine();
                        //Leerzeichen Rausfilten
                        str_Buffer = str_Buffer.Replace(" ", "");
                        // The header line and the following line are read before parsing, and
                        // spaces are removed so the words sit at fixed four-character steps.
                        str_Buffer2 = str_Buffer2.Replace(" ", "");
                        // Counts the four-character words of the header line; positions 0 to 5 are
                        // fields, and position 6 ends the header scan.
                        Int16 i16_WordPosition = 0;
                        //weiter einlesen bis StringLength = 0 -> keine Zeichen mehr enthalten
                        while (str_Buffer != "")
                        {
                            //Die oberen vier Ziffern entnehmen
                            string str_WordTmp2 = str_Buffer.Remove(4);
                            //Diese ins Word Formatieren
                            string str_Word = str_WordTmp2.Remove(2);
                            // Each word is written low byte first: "3412" splits into "34" and
                            // "12", and the two halves are swapped to read 0x1234.
                            string str_WordTmp1 = str_WordTmp2.Remove(0, 2);
                            bool bol_End = false;
                            // Malformed hex makes Convert throw out of this method instead of
                            // returning false. The loop also ends early if the header line runs
                            // out of characters.
                            switch (i16_WordPosition)
                            {
                                //Erstes Word Checksumme
                                case 0:
                                    // Position 0 is the checksum.
                                    out_vch_Header.CheckSum = Convert.ToUInt16(str_WordTmp1 + str_Word, 16);
                                    break;
                                //Letztes wort Code-ENd
                                case 1:
                                    // The first line "@E002" gave a start address of 0xE002. A
                                    // code end of 0xE102 then gives a size of 0x100, and an end
                                    // below the start wraps around in the ushort cast.
                                    out_vch_Header.CodeEnd = Convert.ToUInt16(str_WordTmp1 + str_Word, 16);
                                    // CodeSize depends on FlashStartAddress, which was already set
                                    // from the first line.
                                    out_vch_Header.CodeSize = (ushort)(out_vch_Header.CodeEnd - out_vch_Header.FlashStartAddress);
                                    break;
                                //Function
                                case 2:
                                    out_vch_Header.Function = Convert.ToUInt16(str_WordTmp1 + str_Word, 16);
                                    break;
                                //Version
                                case 3:
                                    out_vch_Header.Version = Convert.ToUInt16(str_WordTmp1 + str_Word, 16);
                                    break;
                                //Obere Word-Hälfte: Gruppe ; Untere Word-Hälfte Encoding
                                case 4:
                                    // Position 4 packs two values: the first hex pair becomes
                                    // Group and the second becomes Encoding, without swapping.
                                    out_vch_Header.Group = Convert.ToUInt16(str_Word, 16);
                                    out_vch_Header.Encoding = Convert.ToUInt16(str_WordTmp1, 16);
                                    break;
                                //Untere Word-Hälfte: Parameteranzahl ; obere Wort-Hälfte: Kanalzahl
                                case 5:
                                    // Position 5 packs Channel in the first pair and
                                    // ParameterCount in the second, so "0103" gives channel 1 and
                                    // three parameters.
                                    out_vch_Header.Channel = Convert.ToUInt16(str_Word, 16);
                                    out_vch_Header.ParameterCount = Convert.ToUInt16(str_WordTmp1, 16);
                                    // Replaces the eight preset slots from the constructor with
                                    // exactly ParameterCount empty slots, which the parameter loop
                                    // below fills.
                                    out_vch_Header.vcp_Parameter = new VirtualChannel_Parameter[out_vch_Header.ParameterCount];
                                    break;
                                // Position 6 ends the scan before the buffer is shortened, so its
                                // four characters stay in the buffer and become the first
                                // parameter type codes.
                                default:
                                    //Checksummendurchlauf zu ende -> entpacken
                                    bol_End = true;
                                    break;
                            }

                            // The switch's break only leaves the switch, so this flag is what ends
                            // the while loop.
                            if (bol_End)
                            {
                                break;
                            }
                            //Um ein Wort verkürzen
                            str_Buffer = str_Buffer.Remove(0, 4);
                            // Moves to the next header field after dropping the word just decoded.
                            i16_WordPosition += 1;
                        }
                        //Puffer2 in den Buffer einlesen um Datei auszuwerten
                        str_Buffer += str_Buffer2;
                        //Parameter auslesen
                        for (Int16 i = 0; i < out_vch_Header.ParameterCount; i++)
                        {
                            //Funktionswort einlesen
                            string str_FunctionWord = str_Buffer.Remove(2);
                            //Objekt vorbereiten
                            out_vch_Header.vcp_Parameter[i] = new VirtualChannel_Parameter();
                            //Parameter converten und Objekt in die Klasse einlesen
                            out_vch_Header.vcp_Parameter[i].Type = (VirtualChannel_ParameterTypes)Convert.ToUInt16(str_FunctionWord, 16);
                            //Um ein Funktionswort verkürzen
                            str_Buffer = str_Buffer.Remove(0, 2);

                            //Funktionsinformationen einlesen
                            if (File.Exists(param_str_Filename.Replace(".csc", ".cie")))
                            {
                                // Each language file is checked per parameter in the order .cie,
                                // .cig, .cif, .cic, .cis. A name without ".csc" is left unchanged
                                // by Replace, so the code file itself would be probed.
                                string str_ParameterDescription;
                                // The parameter index i selects the comma-separated entry from the
                                // @ParameterName line.
                                Int16 i16_Errorcode = GetParameterDescription(param_str_Filename.Replace(".csc", ".cie"), out str_ParameterDescription, i);
                                if (i16_Errorcode >= 0)
                                {
                                    string str_Description;
                                    string str_FunctionName;
                                    i16_Errorcode = GetFunctionName(param_str_Filename.Replace(".csc", ".cie"), out str_FunctionName);
                                    out_vch_Header.FunctionName.SetDescription(str_FunctionName, Sprache.English);

                                    i16_Errorcode = GetFunctionDescription(param_str_Filename.Replace(".csc", ".cie"), out str_Description);
                                    out_vch_Header.SetChannelDescription(str_Description, Sprache.English);

                                    out_vch_Header.vcp_Parameter[i].SetDescription(str_ParameterDescription, Sprache.English);
                                }
                            }
                            // The German file follows the same steps as the English one; only the
                            // order in which the name and the description are fetched differs.
                            if (File.Exists(param_str_Filename.Replace(".csc", ".cig")))
                            {
                                string str_ParameterDescription;
                                Int16 i16_Errorcode = GetParameterDescription(param_str_Filename.Replace(".csc", ".cig"), out str_ParameterDescription, i);
                                if (i16_Errorcode >= 0)
                                {
                                    string str_Description;
                                    string str_FunctionName; 
                                    //Beschreibung einlesen
                                    GetFunctionDescription(param_str_Filename.Replace(".csc", ".cig"), out str_Description);
                                    out_vch_Header.SetChannelDescription(str_Description, Sprache.German);
                                    //Einlesen des Funktionsnamen
                                    GetFunctionName(param_str_Filename.Replace(".csc", ".cig"), out str_FunctionName);
                                    out_vch_Header.FunctionName.SetDescription(str_FunctionName, Sprache.German);

                                    out_vch_Header.vcp_Parameter[i].SetDescription(str_ParameterDescription, Sprache.German);
                                }
                            }
                            if (File.Exists(param_str_Filename.Replace(".csc", ".cif")))
                            {
                                string str_ParameterDescription;
                                Int16 i16_Errorcode = GetParameterDescription(param_str_Filename.Replace(".csc", ".cif"), out str_ParameterDescription, i);
                                if (i16_Errorcode >= 0)
                                {
                                    string str_Description;
                                    string str_FunctionName; 
                                    i16_Errorcode = GetFunctionDescription(param_str_Filename.Replace(".csc", ".cif"), out str_Description);
                                    out_vch_Header.SetChannelDescription(str_Description, Sprache.French);
                                    
                                    i16_Errorcode = GetFunctionName(param_str_Filename.Replace(".csc", ".cif"), out str_FunctionName);
                                    out_vch_Header.FunctionName.SetDescription(str_FunctionName, Sprache.French);

                                    out_vch_Header.vcp_Parameter[i].SetDescription(str_ParameterDescription, Sprache.French);
                                }
                            }
                            if (File.Exists(param_str_Filename.Replace(".csc", ".cic")))
                            {
                                string str_ParameterDescription;
                                Int16 i16_Errorcode = GetParameterDescription(param_str_Filename.Replace(".csc", ".cic"), out str_ParameterDescription, i);
                                if (i16_Errorcode >= 0)
                                {
                                    string str_Description;
                                    string str_FunctionName;

                                    i16_Errorcode = GetFunctionDescription(param_str_Filename.Replace(".csc", ".cic"), out str_Description);
                                    out_vch_Header.SetChannelDescription(str_Description, Sprache.Czech);

                                    i16_Errorcode = GetFunctionName(param_str_Filename.Replace(".csc", ".cic"), out str_FunctionName);
                                    out_vch_Header.FunctionName.SetDescription(str_FunctionName, Sprache.Czech);
                                    out_vch_Header.vcp_Parameter[i].SetDescription(str_ParameterDescription, Sprache.Czech);
                                }
                            }
                            if (File.Exists(param_str_Filename.Replace(".csc", ".cis")))
                            {
                                string str_ParameterDescription;
                                Int16 i16_Errorcode = GetParameterDescription(param_str_Filename.Replace(".csc", ".cis"), out str_ParameterDescription, i);
                                if (i16_Errorcode >= 0)
                                {
                                    string str_Description;
                                    string str_FunctionName; 
                                    i16_Errorcode = GetFunctionDescription(param_str_Filename.Replace(".csc", ".cis"), out str_Description);
                                    out_vch_Header.SetChannelDescription(str_Description, Sprache.Spanish);

                                    i16_Errorcode = GetFunctionName(param_str_Filename.Replace(".csc", ".cis"), out str_FunctionName);
                                    out_vch_Header.FunctionName.SetDescription(str_FunctionName, Sprache.Spanish);
                                    out_vch_Header.vcp_Parameter[i].SetDescription(str_ParameterDescription, Sprache.Spanish);
                                }
                            }

                        }
                        //Funktionsname und Beschreibung unabhängig von den Parametern einlesen
                        Sprache[] ecs_Languages = { Sprache.English, Sprache.German, Sprache.French, Sprache.Czech, Sprache.Spanish };
                        foreach (Sprache ecs_Language in ecs_Languages)
                        {
                            // This second pass sets the name and description for all five
                            // languages even when ParameterCount is 0, and it overwrites what the
                            // parameter loop set with the same text.
                            string str_InfoFile = param_str_Filename.Replace(".csc", GetVirtualChannelFileExtensionFromLanguageInformation(ecs_Language));
                            string str_Text;
                            // Only successful reads are stored, so languages without a file keep
                            // the empty strings from the constructor.
                            if (GetFunctionName(str_InfoFile, out str_Text) >= 0)
                            {
                                out_vch_Header.FunctionName.SetDescription(str_Text, ecs_Language);
                            }
                            if (GetFunctionDescription(str_InfoFile, out str_Text) >= 0)
                            {
                                out_vch_Header.SetChannelDescription(str_Text, ecs_Language);
                            }
                        }
                        // The reader is closed before returning true; the header now holds every
                        // parsed field and description.
                        str_Reader.Close();
                        return true;
                    }
                    str_Reader.Close();
                }
            }
            // Reached when the file does not exist or its first line is not one of the two
            // accepted markers.
            return false;
        }
        //Lese Informationen aus der Datei mit der Endung .cif, welche den Funktionsinhalt beschreibt aus (die gewünschte Funktion wird übergeben)
        public static Int16 GetParameterDescription(string param_str_FileNameAndPath, out string out_str_ParameterDescription, Int16 param_i16_ParameterCount)
        {
            // Stays null on every failure path.
            out_str_ParameterDescription = null;
            //Datei existiert        
            if (File.Exists(param_str_FileNameAndPath))
            {
                //Datei lesen
                StreamReader str_Reader = new StreamReader(File.OpenRead(param_str_FileNameAndPath));
                if (str_Reader != null)
                {
                    //Datei bis zum Anfang des Beschreibung @Beschreibung auslesen
                    string str_File = str_Reader.ReadLine();
                    //Datei nach Signalwort absuchen
                    while (str_File != "@ParameterName")
                    {
                        // ReadLine returns null at end of file, so a file without the
                        // "@ParameterName" line gives -630.
                        if (str_File == null)
                        {
                            str_Reader.Close();
                            return -630;
                        }
                        str_File = str_Reader.ReadLine();
                    }
                    //nächste zeile einlesen
                    str_File = str_Reader.ReadLine();
                    // Only the line after the marker is needed, so the reader is closed before
                    // splitting.
                    str_Reader.Close();
                    //8 Parameter sind verfügbar
                    string[] Parameter = new string[8];
                    // Counts the entries taken from the line; each comma ends one entry, and the
                    // text after the last comma is the final entry.
                    Int16 i16_CommaCount = 0;
                    //auslesen
                    while (str_File != "")
                    {
                        //es gibt noch Kommas
                        if (str_File.Contains(","))
                        {
                            //an der Kommaposition kommt die Textbeschreibung zu ende
                            string str_Message = str_File.Remove(str_File.IndexOf(","));
                            //Ergebnis in Parameter einlesen
                            Parameter[i16_CommaCount] = str_Message;
                            //Kommaschalter um eins erhöhen
                            i16_CommaCount++;
                            //Datei verkürzen bis zum Komma
                            str_File = str_File.Remove(0, str_File.IndexOf(",") + 1);
                        }
                        else
                        {
                            //nichts mehr an Word enthalten, String ist zu ende -> den letzten String in die Message übergeben
                            Parameter[i16_CommaCount] = str_File;
                            //Komma schalter um 1 erhöhen
                            i16_CommaCount++;
                            //String auf 0 setzen => Ende
                            str_File = "";
                        }
                    } 
                    //Überprüfe, ob der gewünschte Parameter auch wirklich zur Verfügung steht
                    if(param_i16_ParameterCount >= 0 && param_i16_ParameterCount < Parameter.Length)
                    {
                        //Gewünschten Parameter in die Ausgabe Variable legen
                        out_str_ParameterDescription = Parameter[param_i16_ParameterCount];
                        // "Input,Offset,Gain" fills slots 0 to 2, so index 1 returns "Offset" with
                        // 0, while index 5 returns null, also with 0.
                        return 0;
                    }
                    else
                    {
                        // -628 is returned for an index below 0 or above 7, whatever the line
                        // contains.
                        return -628;
                    }
                }
            }
            else
            {
                //Datei existiert nicht
                return -629;
            }
            // Reached only if the reader is null.
            return -627;
        }
        //Lese Informationen aus der Datei mit der Endung .cif, welche den Funktionsinhalt beschreibt aus (die gewünschte Funktion wird übergeben)
        public static Int16 GetFunctionDescription(string param_str_FileNameAndPath, out string out_str_FunctionDescription)
        {
            // Stays null on every failure path.
            out_str_FunctionDescription = null;
            //Datei existiert        
            if (File.Exists(param_str_FileNameAndPath))
            {
                //Datei lesen
                StreamReader str_Reader = new StreamReader(File.OpenRead(param_str_FileNameAndPath));
                if (str_Reader != null)
                {
                    //Datei bis zum Anfang des Beschreibung @Beschreibung auslesen
                    string str_File = str_Reader.ReadLine();
                    //Datei nach Signalwort absuchen
                    while (str_File != "@Beschreibung")
                    {
                        // The end-of-stream test comes before the next read, so a missing
                        // "@Beschreibung" line leaves the loop at end of file instead of looping
                        // forever.
                        if (str_Reader.EndOfStream)
                        {
                            break;
                        }
                        str_File = str_Reader.ReadLine();
                    }
                    //nächste Zeile Einlesen -> Beschreibung
                    if (!str_Reader.EndOfStream)
                    {
                        // The description is exactly the one line after the marker.
                        out_str_FunctionDescription = str_Reader.ReadLine();
                        str_Reader.Close();
                        return 0;
                    }
                    else
                    {
                        str_Reader.Close();
                        // -630 covers both a missing marker and a marker on the last line with
                        // nothing after it.
                        return -630;
                    }
                }
            }
            else
            {
                //Datei existiert nicht
                return -629;
            }
            return -627;
        }

        /// <summary>
        /// Takes a zero-based channel: 0 is turned into channel 1 and 1 into channel 2 before the
        /// file name is built.
        /// </summary>
        public static Int16 GetFunctionDescription(Int16 param_i16_ChannelNumber, Int16 param_i16_VirtualChannelFunction, Sprache param_ecs_Language, out string out_str_FunctionDescription, string param_str_FilePath)
        {
            out_str_FunctionDescription = "";
            string str_FileName;
            //Dateiname rekonstruieren
            short Error = VirtualChannel_GetFileName((Int16)(param_i16_ChannelNumber + 1), param_i16_VirtualChannelFunction, out str_FileName, param_str_FilePath);
            // Any failure from the name lookup, such as -508, -627 or -629, is replaced by -68.
            if(Error >= 0)
            {
                string str_Extension;
                // Same language-to-extension mapping as
                // GetVirtualChannelFileExtensionFromLanguageInformation; any language not listed
                // falls back to ".cie".
                switch (param_ecs_Language)
                {
                    case Sprache.German:
                        //Dateieindung des gewünschten Speicherortes
                        str_Extension = ".cig";
                        break;
                    case Sprache.French:
                        //Dateieindung des gewünschten Speicherortes
                        str_Extension = ".cif";
                        break;
                    case Sprache.Spanish:
                        //Dateieindung des gewünschten Speicherortes
                        str_Extension = ".cis";
                        break;
                    case Sprache.Czech:
                        //Dateieindung des gewünschten Speicherortes
                        str_Extension = ".cic";
                        break;
                    default:
                        //Dateieindung des gewünschten Speicherortes
                        str_Extension = ".cie";
                        break;
                }
                // The folder must end with a separator, since it is joined to the name directly.
                // For function 0 the name is "0000", so a file such as "0000.cig" in the folder is
                // read.
                return GetFunctionDescription(param_str_FilePath + str_FileName + str_Extension, out out_str_FunctionDescription);
            }
            else
            {
                // -68 hides the specific lookup error from the caller.
                return -68;
            }
        }
        //Lese Informationen aus der Datei mit der Endung .cif, welche den Funktionsinhalt beschreibt aus (die gewünschte Funktion wird übergeben)
        public static Int16 GetFunctionName(string param_str_FileNameAndPath, out string out_str_FunctionName)
        {
            // Stays null on every failure path.
            out_str_FunctionName = null;
            //Datei existiert        
            if (File.Exists(param_str_FileNameAndPath))
            {
                //Datei lesen
                StreamReader str_Reader = new StreamReader(File.OpenRead(param_str_FileNameAndPath));
                if (str_Reader != null)
                {
                    //Datei bis zum Anfang des Beschreibung @Beschreibung auslesen
                    string str_File = str_Reader.ReadLine(); 
                    //Datei nach Signalwort absuchen
                    while (str_File != "@Name")
                    {
                        // Stops at end of file when "@Name" is missing, which leads to -630 below.
                        if (str_Reader.EndOfStream)
                        {
                            break;
                        }
                        str_File = str_Reader.ReadLine();
                    }
                    //nächste zeile einlesen
                    if (!str_Reader.EndOfStream)
                    {
                        // The function name is the single line after "@Name".
                        out_str_FunctionName = str_Reader.ReadLine();
                        str_Reader.Close();
                        return 0;
                    }
                    else
                    {
                        str_Reader.Close();
                        return -630;
                    }
                }
            }
            else
            {
                //Datei existiert nicht
                return -629;
            }
            return -627;
        }

        //Lese Informationen aus der Datei mit der Endung .cif, welche den Funktionsinhalt beschreibt aus (die gewünschte Funktion wird übergeben)
        public static Int16 GetParameterDescriptions(string param_str_FileNameAndPath, out string[] out_str_ParameterDescription, out string out_str_FunctionDescription)
        {
            // Both outputs stay null on every failure path.
            out_str_ParameterDescription = null;
            out_str_FunctionDescription = null;
            //Datei existiert        
            if (File.Exists(param_str_FileNameAndPath))
            {
                //Datei lesen
                StreamReader str_Reader = new StreamReader(File.OpenRead(param_str_FileNameAndPath));
                if (str_Reader != null)
                {
                    //Datei bis zum Anfang des Beschreibung @Beschreibung auslesen
                    string str_File = str_Reader.ReadLine();
                    //Datei nach Signalwort absuchen
                    while (str_File != "@Beschreibung")
                    {
                        if (str_Reader.EndOfStream)
                        {
                            break;
                        }
                        str_File = str_Reader.ReadLine();
                    }
                    //nächste Zeile Einlesen -> Beschreibung
                    if (!str_Reader.EndOfStream)
                    {
                        // "@Beschreibung" must come before "@ParameterName", since the search for
                        // the parameter line starts after the description line.
                        out_str_FunctionDescription = str_Reader.ReadLine();
                        //Bis zur Parameterbeschreibung auslesen
                        str_File = str_Reader.ReadLine();
                        // Reaching end of file before "@ParameterName" gives -630; the description
                        // already read is left in its out value.
                        while (str_File != "@ParameterName")
                        {
                            if (str_File == null)
                            {
                                str_Reader.Close();
                                return -630;
                            }
                            str_File = str_Reader.ReadLine();
                        }
                        //nächste zeile einlesen
                        str_File = str_Reader.ReadLine();
                        //8 Parameter sind verfügbar
                        string[] str_Parameter = new string[8];
                        Int16 i16_CommaCount = 0;
                        //auslesen
                        while (str_File != "")
                        {
                            //es gibt noch Kommas
                            if (str_File.Contains(","))
                            {
                                //an der Kommaposition kommt die Textbeschreibung zu ende
                                string str_Message = str_File.Remove(str_File.IndexOf(","));
                                //Ergebnis in Parameter einlesen
                                str_Parameter[i16_CommaCount] = str_Message;
                                //Kommaschalter um eins erhöhen
                                i16_CommaCount++;
                                //Datei verkürzen bis zum Komma
                                str_File = str_File.Remove(0, str_File.IndexOf(",") + 1);
                            }
                            else
                            {
                                //nichts mehr an Word enthalten, String ist zu ende -> den letzten String in die Message übergeben
                                str_Parameter[i16_CommaCount] = str_File;
                                //Komma schalter um 1 erhöhen
                                i16_CommaCount++;
                                //String auf 0 setzen => Ende
                                str_File = "";
                            }
                        } 
                        // Unlike GetParameterDescription, the result holds only the entries found,
                        // so "A,B" returns {"A", "B"}.
                        out_str_ParameterDescription = new string[i16_CommaCount];
                        Array.Copy(str_Parameter, out_str_ParameterDescription, i16_CommaCount);
                        str_Reader.Close();
                        return 0;
                    }
                    str_Reader.Close();
                    return -630;
                }
            }
            else
            {
                //Datei existiert nicht
                return -629;
            }
            return -627;
        }

        //Lese die zu programmierenden Programmworte aus der codedatei
        public static Int16 VirtualChannelGetProgrammWords(out UInt16[] out_ui16_ProgrammWords, string param_str_PathAndFilename)
        {
            // Stays null unless the file ends with the "q" line.
            out_ui16_ProgrammWords = null;
            //Datei suche
            if (File.Exists(param_str_PathAndFilename))
            {
                //Datei öffnen
                StreamReader str_Reader = new StreamReader(File.OpenRead(param_str_PathAndFilename));
                if (str_Reader != null)
                {
                    //Programmwörter
                    UInt16[] ui16_ProgrammWord = new UInt16[4096];
                    //Wörter durchlaufen
                    Int16 i16_WordCount = 0;
                    //Erste Zeile einlesen
                    string str_Buffer = str_Reader.ReadLine();
                    //Codedate überprüfen => bestätigen das die Datei vom Easybus generiert worden ist
                    if (str_Buffer == "@E002" || str_Buffer == "@F002") 
                    {
                        //Nächste Zeile einlesen
                        str_Buffer = str_Reader.ReadLine();
                        // Reading stops at end of file, at an empty line or at "q"; only "q"
                        // counts as success below.
                        while (str_Buffer != null && str_Buffer != "" && str_Buffer != "q")
                        {
                            //Leerzeichen aus Buffer entfernen
                            str_Buffer = str_Buffer.Replace(" ", "");
                            //in Dateien mit mehreren Wörtern -> Jedes Wort wird ausgewertet bis der String Length = 0 erreicht wird
                            while (str_Buffer.Length >= 4)
                            {
                                string str_Hint;
                                //obere Zahlenhälfte entnehmen
                                try
                                {
                                    // With the loop condition requiring four or more characters,
                                    // Remove(4) keeps exactly one word.
                                    str_Hint = str_Buffer.Remove(4);
                                }
                                catch
                                {
                                    str_Hint = str_Buffer;
                                }
                                //Word entnehmen
                                string str_Word = str_Hint.Remove(2);
                                //Zusatz
                                str_Hint = str_Hint.Remove(0, 2);
                                // Words are stored low byte first, so "0A1B" becomes 0x1B0A. A
                                // line "0A 1B 2C 3D" gives 0x1B0A and 0x3D2C; leftover characters
                                // shorter than a word are dropped.
                                ui16_ProgrammWord[i16_WordCount] = Convert.ToUInt16(str_Hint + str_Word, 16);
                                //Buffer um vier kürzen
                                str_Buffer = str_Buffer.Remove(0, 4);
                                // The buffer holds 4096 words, and every word on every line up to
                                // "q" counts toward that limit.
                                i16_WordCount++;
                            }
                            //bis zum Dateiende
                            str_Buffer = str_Reader.ReadLine();
                        }
                        str_Reader.Close();
                        //Beendigungzeichen ist erreicht
                        if (str_Buffer == "q")
                        {
                            // The first line, the start marker, is not included among the returned
                            // words.
                            out_ui16_ProgrammWords = new UInt16[i16_WordCount];
                            Array.Copy(ui16_ProgrammWord, out_ui16_ProgrammWords, i16_WordCount);
                            return 0;
                        }
                        //kein Beendigungswort
                        else
                        {
                            // -626 is returned when an empty line or the end of file came before
                            // "q", and the words read so far are discarded.
                            return -626;
                        }
                    }
                    //falsche Datei
                    else
                    {
                        str_Reader.Close();
                        // A first line other than the two accepted markers gives -630, as in the
                        // header check.
                        return -630;
                    }
                }
                else
                {
                    str_Reader.Close();
                    //Datei existiert nicht
                    return -629;
                }
            }
            else
            {
                //Datei existiert nicht
                return -629;
            }
        }


        #endregion VCValidation

        #region Functions

        //Gibt die Dateiendung in abhängigkeit der Sprache wieder
        public static string GetVirtualChannelFileExtensionFromLanguageInformation(Sprache param_ecs_Language)
        {
            // English is the default, so any language not matched below yields ".cie".
            string str_Extension = "";
            switch (param_ecs_Language)
            {
                case Sprache.German:
                    //Dateieindung des gewünschten Speicherortes
                    str_Extension = ".cig";
                    break;
                case Sprache.French:
                    //Dateieindung des gewünschten Speicherortes
                    str_Extension = ".cif";
                    break;
                case Sprache.Spanish:
                    //Dateieindung des gewünschten Speicherortes
                    str_Extension = ".cis";
                    break;
                case Sprache.Czech:
                    //Dateieindung des gewünschten Speicherortes
                    str_Extension = ".cic";
                    break;
                default:
                    //Dateieindung des gewünschten Speicherortes
                    str_Extension = ".cie";
                    break;
            }
            return str_Extension;
        }

        #endregion Functions
        #endregion VirtualChannelFunctions

        #region private class
        /// <summary>
        /// The upper limit used by the array reader of channel parameters and by the header
        /// constructor when it presets parameter slots.
        /// </summary>
        private static Int16 MaxParameterCount = 8;

        /// <summary>
        /// Type codes read from two hex characters each in the code file; a code outside 0 to 3 is
        /// still cast and then falls into the default branches of the switches below.
        /// </summary>
        public enum VirtualChannel_ParameterTypes : short
        {
            Type_Unknown = 0x0,
            Type_Channel = 0x1,
            Type_Integer = 0x2,
            Type_Float = 0x3
        }

        //Informationen über alle virtuellen Kanal dateien
        public class VirtualChannel_Header
        {
            /// <summary>
            /// The numeric fields are filled by IsVirtualChannelFileValid from the first line and
            /// the header line of a code file.
            /// </summary>
            public UInt16 FlashStartAddress = 0;
            public UInt16 CheckSum = 0;
            public UInt16 CodeEnd = 0;
            /// <summary>
            /// CodeSize is derived as CodeEnd minus FlashStartAddress and is never read from the
            /// file.
            /// </summary>
            public UInt16 CodeSize = 0;
            public UInt16 Function = 0;
            public UInt16 Version = 0;
            public UInt16 Group = 0;
            public UInt16 Encoding = 0;
            public UInt16 Channel = 0;
            /// <summary>
            /// ParameterCount also fixes the length of vcp_Parameter once a file is parsed.
            /// </summary>
            public UInt16 ParameterCount = 0;
            /// <summary>
            /// Holds eight empty slots after construction; parsing a file replaces it with an array
            /// of exactly ParameterCount entries.
            /// </summary>
            public VirtualChannel_Parameter[] vcp_Parameter;
            /// <summary>
            /// Only its language descriptions are used, to hold the function name per language.
            /// </summary>
            public VirtualChannel_Parameter FunctionName;
            /// <summary>
            /// Per-language text of the channel function, reached through the two methods below.
            /// </summary>
            private VirtualChannel_Parameter.cl_Description cfd_ChannelFunctionDescription = new VirtualChannel_Parameter.cl_Description();

            public VirtualChannel_Header() 
            {
                FlashStartAddress = 0;
                CheckSum = 0;
                CodeEnd = 0;
                CodeSize = 0;
                Function = 0;
                Version = 0;
                Group = 0;
                Encoding = 0;
                Channel = 0;
                ParameterCount = 0;
                // Created here so SetDescription on FunctionName does not fail on a null object.
                FunctionName = new VirtualChannel_Parameter(); 
                // Presets MaxParameterCount slots, each with an Unknown type and empty
                // descriptions.
                vcp_Parameter = new VirtualChannel_Parameter[MaxParameterCount];
                for (short i16_Loop = 0; i16_Loop < vcp_Parameter.Length; i16_Loop++)
                {
                    vcp_Parameter[i16_Loop] = new VirtualChannel_Parameter();
                }
                cfd_ChannelFunctionDescription = new VirtualChannel_Parameter.cl_Description();
            }

            /// <summary>
            /// Same mapping as cl_Description.GetDescription; any language other than the four
            /// listed returns English.
            /// </summary>
            public string GetChannelDescription(Sprache param_ecs_Language)
            {
                //Beschreibung in Abhängigkeit der Sprache herausgeben
                string str_Description = "";
                switch (param_ecs_Language)
                {
                    case Sprache.German:
                        str_Description = this.cfd_ChannelFunctionDescription.German;
                        break;
                    case Sprache.French:
                        str_Description = this.cfd_ChannelFunctionDescription.French;
                        break;
                    case Sprache.Spanish:
                        str_Description = this.cfd_ChannelFunctionDescription.Spain;
                        break;
                    case Sprache.Czech:
                        str_Description = this.cfd_ChannelFunctionDescription.Czech;
                        break;
                    default:
                        str_Description = this.cfd_ChannelFunctionDescription.English;
                        break;
                }
                return str_Description;
            }

            /// <summary>
            /// Any language not listed is stored as English, so it overwrites the English text.
            /// </summary>
            public void SetChannelDescription(string param_str_Description, Sprache param_ecs_Language)
            {
                switch (param_ecs_Language)
                {
                    case Sprache.German:
                        this.cfd_ChannelFunctionDescription.German = param_str_Description;
                        break;
                    case Sprache.French:
                        this.cfd_ChannelFunctionDescription.French = param_str_Description;
                        break;
                    case Sprache.Spanish:
                        this.cfd_ChannelFunctionDescription.Spain = param_str_Description;
                        break;
                    case Sprache.Czech:
                        this.cfd_ChannelFunctionDescription.Czech = param_str_Description;
                        break;
                    default:
                        this.cfd_ChannelFunctionDescription.English = param_str_Description;
                        break;
                }
            }
        }

        /// <summary>
        /// One parameter of a virtual channel, holding its type, a value converted according to
        /// that type, and a description per language.
        /// </summary>
        public class VirtualChannel_Parameter
        {
            private VirtualChannel_ParameterTypes vcpt_Type;
            private object o_Value;

            public VirtualChannel_Parameter() 
            {
                // A fresh parameter holds a plain object. Read as a Channel, it fails to convert
                // and reports 1.
                this.o_Value = new object();
                this.vcpt_Type = VirtualChannel_ParameterTypes.Type_Unknown;
                pcld_Description = new cl_Description();
            }
            
            public VirtualChannel_ParameterTypes Type
            {
                get
                {
                    return this.vcpt_Type;
                }
                set
                {
                    // The value written first is immediately replaced; the setter's result is just
                    // the given value.
                    this.vcpt_Type = VirtualChannel_ParameterTypes.Type_Unknown;
                    this.vcpt_Type = value;
                }
            }
            /// <summary>
            /// The Type should be set before the Value, since both the getter and the setter branch
            /// on the current type.
            /// </summary>
            public object Value
            {
                get
                {
                    object out_Value;
                    // A null value reads as 0 for every type except Channel.
                    if (this.o_Value != null)
                    {
                        out_Value = this.o_Value;
                    }
                    else
                    {
                        out_Value = 0;
                    }
                    switch (this.vcpt_Type)
                    {
                            //Channel wird als 1 anfangend gespeichert und gezeichnet (GetWordValues zieht 1 ab)
                        case VirtualChannel_ParameterTypes.Type_Channel:
                            // Converts the stored object, not out_Value, so a null channel reads
                            // as 0, which Convert.ToUInt16 returns for null.
                            try
                            {
                                out_Value = Convert.ToUInt16(this.o_Value);
                            }
                            catch
                            {
                                // Any value that cannot be converted, such as the plain object
                                // from the constructor, reads as channel 1.
                                out_Value = 1;
                            }
                            break;
                    }
                    return out_Value;
                }
                set
                {
                    // Branches on the type already set.
                    switch (this.vcpt_Type)
                    {
                            //Channel:Bereichsgrenzen 1-20!
                        case VirtualChannel_ParameterTypes.Type_Channel:
                            try
                            {
                                UInt16 ui16_Channel = Convert.ToUInt16(value);
                                // Channels are clamped to 1 to 20: 25 is stored as 20 and 0 as 1.
                                // A value that fails to convert leaves the old value in place.
                                if (ui16_Channel > 20)
                                {
                                    this.o_Value = 20;
                                    ui16_Channel = 20;
                                }
                                else if (ui16_Channel < 1)
                                {
                                    this.o_Value = 1;
                                    ui16_Channel = 1;
                                }
                                else
                                {
                                    this.o_Value = ui16_Channel;
                                }
                            }
                            catch { }
                            break;
                        case VirtualChannel_ParameterTypes.Type_Float:
                            try
                            {
                                // The first two array entries are passed as the two halves, in
                                // index order.
                                UInt16[] buffer = (ushort[])value;
                                float flt_Buffer;
                                Conversions.ConvertIntsToFloat(buffer[0], buffer[1], out flt_Buffer);
                                this.o_Value = flt_Buffer;
                            }
                            catch { try { this.o_Value = (float)Convert.ToDouble(value); }catch{ } }
                            break;
                        // Integer and Unknown values are stored as given, without any range check
                        // or conversion.
                        case VirtualChannel_ParameterTypes.Type_Integer:
                            this.o_Value = value;
                            break;
                        case VirtualChannel_ParameterTypes.Type_Unknown:
                        default:
                            this.o_Value = value;
                            break;
                    }
                }
            }

            //Beschreibung welche mehrsprachig ist
            public class cl_Description
            {
                /// <summary>
                /// Each language defaults to an empty string, so an unset language reads as ""
                /// rather than null.
                /// </summary>
                public string German;
                public string English;
                public string French;
                public string Czech;
                public string Spain;
                
                public cl_Description()
                {
                    German = "";
                    English = "";
                    French = "";
                    Czech = "";
                    Spain = "";
                }
                
                /// <summary>
                /// German, French, Spanish and Czech each have their own field; every other
                /// language returns English.
                /// </summary>
                public string GetDescription(Sprache param_ecs_Language)
                {
                    string out_Description = "";
                    switch (param_ecs_Language)
                    {
                        case Sprache.German:
                            out_Description = this.German;
                            break;
                        case Sprache.French:
                            out_Description = this.French;
                            break;
                        case Sprache.Spanish:
                            out_Description = this.Spain;
                            break;
                        case Sprache.Czech:
                            out_Description = this.Czech;
                            break;
                        default:
                            out_Description = this.English;
                            break;
                    }
                    return out_Description;
                }

                /// <summary>
                /// A language not listed writes into English, replacing the English text.
                /// </summary>
                public void SetDescription(string param_str_Description, Sprache param_ecs_Language)
                {
                    switch (param_ecs_Language)
                    {
                        case Sprache.German:
                            this.German = param_str_Description;
                            break;
                        case Sprache.French:
                            this.French = param_str_Description;
                            break;
                        case Sprache.Spanish:
                            this.Spain = param_str_Description;
                            break;
                        case Sprache.Czech:
                            this.Czech = param_str_Description;
                            break;
                        default:
                            this.English = param_str_Description;
                            break;
                    }
                }
            }

            /// <summary>
            /// Per-parameter descriptions, created in the constructor so the two methods below can
            /// use it at once.
            /// </summary>
            private cl_Description pcld_Description;
            /// <summary>
            /// Delegates to cl_Description, so the same fallback to English applies.
            /// </summary>
            public string GetDescription(Sprache param_ecs_Language)
            {
                return this.pcld_Description.GetDescription(param_ecs_Language);
            }
            public void SetDescription(string param_str_Description, Sprache param_ecs_Language)
            {
                this.pcld_Description.SetDescription(param_str_Description, param_ecs_Language);
            }

            //Konvertiert die Object Value Nachricht in einen Wert, welcher sich gut programmieren lässt
            public short GetWordValues(out UInt16[] out_WordValues)
            {
                // The return value is a type code, not a word count: 1 for Channel, 2 for Integer,
                // 3 for Float and 0 otherwise, the same numbers as the enum values.
                Int16 i16_ParameterCount = 0;
                out_WordValues = null;
                // A null value returns 0 with a null array, whatever the type.
                if (o_Value != null)
                {
                    switch(this.vcpt_Type)
                    {
                        // The stored channel starts at 1 and the programmed word at 0, so channel
                        // 5 gives the word 4; the clamp in the setter keeps this between 0 and 19.
                        case VirtualChannel_ParameterTypes.Type_Channel:
                            out_WordValues = new UInt16[1];
                            out_WordValues[0] = (UInt16)(Convert.ToUInt16(o_Value) - 1);
                            i16_ParameterCount = 1;
                            break;
                        // The stored object must be a boxed float, which is what the Float setter
                        // stores, or the cast below fails.
                        case VirtualChannel_ParameterTypes.Type_Float:
                            out_WordValues = new UInt16[2];
                            UInt16 ui16_Part0;
                            UInt16 ui16_Part1;
                            // Conversions.ConvertFloatToInts splits the float into two words,
                            // returned in the order of its out parameters.
                            Conversions.ConvertFloatToInts(out ui16_Part0, out ui16_Part1, (float)this.o_Value);
                            out_WordValues[0] = ui16_Part0;
                            out_WordValues[1] = ui16_Part1;
                            // Returns 3 even though two words were produced.
                            i16_ParameterCount = 3;
                            break;
                        case VirtualChannel_ParameterTypes.Type_Integer:
                            out_WordValues = new UInt16[1];
                            out_WordValues[0] = Convert.ToUInt16(o_Value);
                            // A single word; Convert.ToUInt16 throws on values outside 0 to 65535.
                            i16_ParameterCount = 2;
                            break;
                        // Unknown types, including codes outside the enum, give 0 and a null
                        // array.
                        default:
                        case VirtualChannel_ParameterTypes.Type_Unknown:
                            i16_ParameterCount = 0;
                            break;
                    }
                }
                return i16_ParameterCount;
            }
        }
        #endregion private class
    }
}
