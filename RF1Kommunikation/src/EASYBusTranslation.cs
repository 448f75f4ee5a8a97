using System;
using EASYBUSCommands;
using System.IO;
using System.Xml;
using NeedfulThings;

namespace RF1Kommunikation
{
    /// <banner>
    /// EASYBusTranslation --Class--
    /// ***************************
    /// BUSArt = Welvetor RF1 Module
    /// Dieses Programm interpretiert die AnfrageParameter im Namespace EASYBusCommand.
    /// Bis zu 9 Module sind pro COM-Port erlaubt.
    /// Die Anschlussnummer ist nicht auf eine bestimmte Zahl beschränkt, muss aber nach diesem Schema sein.
    /// Es sind unterschiedliche Anzahlen der Messstellenmodule pro COM-Port möglich.
    /// </banner>
    /// <summary>
    /// BUSArt = Welvetor RF1 Module
    /// Dieses Programm interpretiert die AnfrageParameter im Namespace EASYBusCommand.
    /// Bis zu 9 Module sind pro COM-Port erlaubt.
    /// Die Anschlussnummer ist nicht auf eine bestimmte Zahl beschränkt, muss aber nach diesem Schema sein.
    /// Es sind unterschiedliche Anzahlen der Messstellenmodule pro COM-Port möglich.
    /// </summary>
    public class EASYBusTranslation
    {
        private short priv_i16_VorhandeneModule;
        private Welvetor_RF1_Modul[] priv_RF1Module;
        private string priv_str_VerzeichnisPfadUndDateiName = SystemInfo.DirectoryPath.Personal + @"\RF1.XML";

        #region Properties
        /// <banner>
        /// VerzeichnisPfadUndDateiName --storageProperty--
        /// ************************************************
        /// Das Laden der Welvetor RF1 Moduleinstellungen.xml,
        /// welche den Pfad und den Dateinamen für die untere Verarbeitung enthält.
        /// </banner>
        /// <summary>
        /// Das Laden der Welvetor RF1 Moduleinstellungen.xml,
        /// welche den Pfad und den Dateinamen für die untere Verarbeitung enthält.
        /// </summary>
        public string VerzeichnisPfadUndDateiName
        {
            get
            {
                return priv_str_VerzeichnisPfadUndDateiName;
            }
            set
            {
                if (File.Exists(value))
                {
                    priv_str_VerzeichnisPfadUndDateiName = value;
                }
            }
        }

        #endregion
        #region Public Fields
        /// <summary>
        /// Der COMPort, vom welchem dieses Objekt die Quellen holt.
        /// </summary>
        public short ComPortNumber = -1;
        #endregion

        #region Private Methodes

        /// <banner>
        /// IstDieModulBasisAdresseVorhanden --methode--
        /// * * * * * * * * * * * * * * * * * * * * * * *
        /// TRUE wenn die Adresse gefunden wurde, sonst FALSE
        /// </banner>

        /// <summary>
        /// TRUE wenn die Adresse gefunden wurde, sonst FALSE
        /// </summary>
        private bool IstDieModulBasisAdresseVorhanden(short param_i16_ModulBasisAdresse)
        {
            if ((this.priv_i16_VorhandeneModule > 0) &&
                (this.priv_RF1Module != null))
            {
                foreach (var ind_obj_RF1_Modul in this.priv_RF1Module)
                {
                    if (ind_obj_RF1_Modul.BasisAdresse == param_i16_ModulBasisAdresse)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <banner>
        /// IstDieIDNummerVorhanden --methode--
        /// * * * * * * * * * * * * * * * * * * *
        /// TRUE wenn die ID gefunden wurde, sonst FALSE
        /// </banner>

        /// <summary>
        /// TRUE wenn die ID gefunden wurde, sonst FALSE
        /// </summary>
        private bool IstDieIDNummerVorhanden(int param_i32_IDNummer)
        {
            if ((this.priv_i16_VorhandeneModule > 0) &&
                (this.priv_RF1Module != null))
            {
                foreach (var ind_obj_RF1_Modul in this.priv_RF1Module)
                {
                    if (ind_obj_RF1_Modul.IDNummer == param_i32_IDNummer)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <banner>
        /// ZugehörigenKanalSuchen --methode--
        /// ***********************************
        /// Kanal zum suchen und zurückgeben.
        /// Der Kanal wird ohne weitere Prüfungen des Kanalmaximums zurückgegeben.
        /// </banner>

        /// <summary>
        /// Kanal zum suchen und zurückgeben.
        /// Der Kanal wird ohne weitere Prüfungen des Kanalmaximums zurückgegeben.
        /// </summary>
        private Welvetor_RF1_Modul.RF1_Modul_Kanal ZugehörigenKanalSuchen(short param_i16_Adresse)
        {
            if ((this.priv_i16_VorhandeneModule > 0) &&
                (this.priv_RF1Module != null))
            {
                short obj_i16_ModulBasisAdresse = Convert.ToInt16(((param_i16_Adresse / 10) * 10) + 1);
                short obj_i16_KanalNummer = Convert.ToInt16((param_i16_Adresse - obj_i16_ModulBasisAdresse));

                foreach (var ind_obj_RF1_Modul in this.priv_RF1Module)
                {
                    if (ind_obj_RF1_Modul.BasisAdresse == obj_i16_ModulBasisAdresse)
                    {
                        return ind_obj_RF1_Modul.Kanal(obj_i16_KanalNummer);
                    }
                }
            }
            return null;
        }


        /// <banner>
        /// ZugehörigesModulSuchenUndZurückgeben --methode--
        /// *************************************************
        /// Fount a module to a spacific serial-number and passing the module.
        /// </banner>

        /// <summary>
        /// Fount a module to a spacific serial-number and passing the module.
        /// </summary>
        private Welvetor_RF1_Modul ZugehörigesModulSuchen(int param_i32_IDNummer)
        {
            if ((this.priv_i16_VorhandeneModule > 0) &&
                (this.priv_RF1Module != null))
            {
                foreach (var ind_obj_RF1_Modul in this.priv_RF1Module)
                {
                    if (ind_obj_RF1_Modul.IDNummer == param_i32_IDNummer)
                    {
                        return ind_obj_RF1_Modul;
                    }
                }
            }
            return null;
        }

        /// <banner>
        /// ZugehörigesModulSuchen --methode--
        /// ***********************************
        /// Fount a module to a spacific adress and passing the module.
        /// </banner>

        /// <summary>
        /// Fount a module to a spacific adress and passing the module.
        /// </summary>
        private Welvetor_RF1_Modul ZugehörigesModulSuchen(short param_i16_Adresse)
        {
            if ((this.priv_i16_VorhandeneModule > 0) &&
                (this.priv_RF1Module != null))
            {
                short obj_i16_ModulBasisAdresse = Convert.ToInt16(((param_i16_Adresse / 10) * 10) + 1);

                foreach (var ind_obj_RF1_Modul in this.priv_RF1Module)
                {
                    if (ind_obj_RF1_Modul.BasisAdresse == obj_i16_ModulBasisAdresse)
                    {
                        return ind_obj_RF1_Modul;
                    }
                }
            }
            return null;
        }
        #endregion


        #region Public Methodes


        /// <banner>
        /// AdresseAusIDNummerUndKanalBerechnen --methode--
        /// ************************************************
        /// Devicenumber und Kanal ausrechnen, feritg.
        /// gibt -1 bei Fehlern zurück.
        /// </banner>

        /// <summary>
        /// Devicenumber und Kanal ausrechnen, feritg.
        /// gibt -1 bei Fehlern zurück.
        /// </summary>
        public short AdresseAusIDNummerUndKanalBerechnen(uint param_ui32_SerienNummer, ushort param_ui16_MessKanal)
        {
            short obj_i16_Adresse = -1;
            try
            {
                obj_i16_Adresse = Convert.ToInt16(this.ZugehörigesModulSuchen(Convert.ToInt32(param_ui32_SerienNummer)).BasisAdresse + param_ui16_MessKanal);
            }
            catch (Exception)
            {
            }
            return obj_i16_Adresse;
        }


        /// <summary>
        /// FRAGE CYCLIC: Liefert die Seriennummer jedes angeschlossenen Moduls aus der Liste.
        /// </summary>
        public int EBReadID(short param_i16_ModulNummer)
        {
            if ((this.priv_i16_VorhandeneModule > 0) &&
                (this.priv_RF1Module != null) &&
                (param_i16_ModulNummer < this.priv_i16_VorhandeneModule))
            {
                return this.priv_RF1Module[param_i16_ModulNummer].IDNummer;
            }
            return -47;
        }


        /// <banner>
        /// Die meisten Methoden benötigen vorher einen Aufruf auf EBSysinit. Hier wird die Modulkonfiguration geladen.
        /// Mit der Methode EBTransmit erfolgt der Datenaustausch mit den Peripheriemodulen.
        /// </banner>
        /// <summary>
        /// Ruft EBSysinit auf: das Konfigurations-.xml wird eingelesen und interpretiert.
        /// </summary>
        public short EBSearchAdresses(short param_i16_Suchadressen)
        {
            return this.EBSysinit(param_i16_Suchadressen);
        }

        /// <summary>
        /// Wenn während der Adressensuche ein Modul gefunden wurde, dann wird diese
        /// Event ausgelöst. Um die automatische Suche nutzen zu können, muss hier etwas angemeldet werden.
        /// </summary>
        public event EventHandler evh_FoundModule;


        /// <banner>
        /// EBSysinit --methode--
        /// **********************
        /// SYSINIT
        /// Liest die Moduldaten ein. 
        /// Baut mit ein, dass es bis zu 9 Module mit einer vorher bekannten Zahl pro COM Port gibt. 
        /// Hier eine sehr mögliche Fehlerstelle: die ID Nummer stimmt nicht mehr.
        /// </banner>

        /// <summary>
        /// SYSINIT
        /// Liest die Moduldaten ein. 
        /// Baut mit ein, dass es bis zu 9 Module mit einer vorher bekannten Zahl pro COM Port gibt. 
        /// Hier eine sehr mögliche Fehlerstelle: die ID Nummer stimmt nicht mehr.
        /// </summary>
        public short EBSysinit(short param_i16_Suchadressen)
        {
            if (File.Exists(this.priv_str_VerzeichnisPfadUndDateiName))
            {
                this.priv_i16_VorhandeneModule = 0;

                #region 1. Imports und Konvertierung
                // Array auf nichts setzen
                this.priv_RF1Module = new Welvetor_RF1_Modul[this.priv_i16_VorhandeneModule];

                // Errorcode zurücksetzen
                short error_Code = 0;
                try
                {
                    // Readersettings
                    XmlReaderSettings mySettings = new XmlReaderSettings();
                    // Ignores all blank spaces
                    mySettings.IgnoreWhitespace = true;
                    // Auto Validation of XML-File
                    mySettings.ValidationType = ValidationType.Auto;
                    // Reader mit Filepath und Settings öffnen
                    XmlReader myReader = XmlReader.Create(this.priv_str_VerzeichnisPfadUndDateiName, mySettings);
                    // Suche nach erstem Tag
                    myReader.ReadToFollowing("WELVETOR_RF1_MODULE");
                    // Bei jedem Fehler wird der Reader geschlossen -> Finally-Block
                    try
                    {
                        // Lese ersten Tag
                        if (myReader.Read())
                        {
                            // wenn Attribute vorhanden
                            if (myReader.HasAttributes)
                            {
                                // für jeden RF1-Modul-Tag
                                while (myReader.IsStartElement("RF1_MODUL"))
                                {
                                    // Lese Seriennummer
                                    string readMode = myReader.GetAttribute("SerienNummer");
                                    // Lese Kanalzahl
                                    string readNrMeasurePoints = myReader.GetAttribute("Kanahlzahl");

                                    // Array vergrössern
                                    Array.Resize<Welvetor_RF1_Modul>(ref this.priv_RF1Module, this.priv_i16_VorhandeneModule + 1);

                                    this.priv_RF1Module[this.priv_i16_VorhandeneModule] = new Welvetor_RF1_Modul(Convert.ToInt32(readMode));
                                    this.priv_RF1Module[this.priv_i16_VorhandeneModule].BasisAdresse = Convert.ToInt16((this.priv_i16_VorhandeneModule * 10) + 1);
                                    this.priv_RF1Module[this.priv_i16_VorhandeneModule].KanalZahl = Convert.ToInt16(readNrMeasurePoints);

                                    Int16 int_Kanal_Nummer = 0;

                                    // RF1-Modul-Tag überspringen
                                    myReader.ReadStartElement("RF1_MODUL");
                                    // hole die einzelnen Kanäle........
                                    while (myReader.IsStartElement("KANAL"))
                                    {
                                        if (myReader.HasAttributes)
                                        {
                                            // Kanal-Tag überspringen                                        
                                            if (myReader.IsStartElement("KANAL"))
                                            {
                                                // Lese Parameternummer
                                                Int32 read_Parameter = Convert.ToInt16(myReader.GetAttribute("Nummer"));

                                                // hole Angaben zu MEASURE
                                                myReader.ReadStartElement("KANAL");

                                                if (myReader.HasAttributes)
                                                {
                                                    if (myReader.IsStartElement("MEASURE"))
                                                    {
                                                        // Lese MessMinMesswert
                                                        Double read_MeasureMin = Convert.ToDouble(myReader.GetAttribute("Min"));
                                                        // Lese MessMaxMesswert
                                                        Double read_MeasureMax = Convert.ToDouble(myReader.GetAttribute("Max"));
                                                        // Lese MessbereichszugehörigeEinheit
                                                        Int16 read_MeasureUnit = Convert.ToInt16(myReader.GetAttribute("Einheit"));
                                                        // Lese MessbereichzugehörigesMessart
                                                        Int16 read_MeasureMode = Convert.ToInt16(myReader.GetAttribute("Messart"));

                                                        // MEASURE-Tag überspringen
                                                        myReader.ReadStartElement("MEASURE");

                                                        myReader.ReadEndElement();

                                                        // hole Angaben zu DISPLAY
                                                        if (myReader.IsStartElement("DISPLAY"))
                                                        {
                                                            // Lese DisplayMinMesswert
                                                            Double read_DisplayMin = Convert.ToDouble(myReader.GetAttribute("Min"));
                                                            // Lese DisplayMaxMesswert
                                                            Double read_DisplayMax = Convert.ToDouble(myReader.GetAttribute("Max"));
                                                            // Lese DisplayzugehörigeEinheit
                                                            Int16 read_DisplayUnit = Convert.ToInt16(myReader.GetAttribute("Einheit")); ;
                                                            // Lese DisplayzugehörigesMessart
                                                            Int16 read_DisplayMode = Convert.ToInt16(myReader.GetAttribute("Messart"));

                                                            // DISPLAY-Tag überspringen
                                                            myReader.ReadStartElement("DISPLAY");

                                                            myReader.ReadEndElement();

                                                            // hole Angaben zu ALARM
                                                            if (myReader.IsStartElement("ALARM"))
                                                            {
                                                                // Lese AlarmMin
                                                                Double read_AlarmMin = Convert.ToDouble(myReader.GetAttribute("Min"));
                                                                // Lese AlarmMax
                                                                Double read_AlarmMax = Convert.ToDouble(myReader.GetAttribute("Max"));

                                                                // ALARM-Tag überspringen
                                                                myReader.ReadStartElement("ALARM");

                                                                myReader.ReadEndElement();

                                                                #region 2. Initialisierung

                                                                // Parameter für diesen Kanal im letzten installierten RF1-Modul übergeben
                                                                this.priv_RF1Module[this.priv_i16_VorhandeneModule].RF1_Modul_KanalInitialisieren(
                                                                    int_Kanal_Nummer,
                                                                    read_MeasureMin,
                                                                    read_MeasureMax,
                                                                    read_MeasureUnit,
                                                                    read_MeasureMode,
                                                                    read_DisplayMax,
                                                                    read_DisplayMin,
                                                                    read_DisplayUnit,
                                                                    read_DisplayMode,
                                                                    read_AlarmMin,
                                                                    read_AlarmMax);

                                                                // diesen gerade für den Kanal compilierten Modul hier verwenden:
                                                                Welvetor_RF1_Modul INT_RF1_MODUL = this.priv_RF1Module[this.priv_i16_VorhandeneModule];

                                                                if (this.evh_FoundModule != null)
                                                                {
                                                                    // entweder die Zahl der Kanäle für den ersten Kanal des Moduls
                                                                    // oder -1* die Zahl der Kanäle für alle weiteren Kanäle
                                                                    Welvetor_RF1_Modul.RF1_Modul_Kanal Current_Channel = INT_RF1_MODUL.Kanal(int_Kanal_Nummer);

                                                                    
                                                                    if (int_Kanal_Nummer == 0)
                                                                    {
                                                                        // die Zahl der Kanäle des ersten gibt auch wirklich die Zahl der Kanäle an dieser Stelle zurück...
                                                                        this.evh_FoundModule(
                                                                            new object[]
                                                                            {
                                                                                this.ComPortNumber,    // 0. ListItem: COM-Number.
                                                                                (INT_RF1_MODUL.BasisAdresse + int_Kanal_Nummer),    // 1. ListItem: Device-ID.
                                                                                INT_RF1_MODUL.IDNummer,    // 2. ListItem: Serial-Number.
                                                                                "Welvetor RF1",    // 3. ListItem: Modell Name.
                                                                                INT_RF1_MODUL.KanalZahl,    // 4. ListItem: Zahl der Kanäle.
                                                                                false,    // 5. ListItem
                                                                                Current_Channel.AnzeigeEinheit,    // 6. ListItem: Einheit des Eingabebereiches.
                                                                                Current_Channel.AnzeigeMessart,    // 7. ListItem: Messart des Eingabebereiches.
                                                                                2,    // 8. ListItem: Zahl der nachkommastellen welche angezeigt werden soll.
                                                                                Current_Channel.AlarmMax,    // 9. ListItem: oberer Alarm welcher nicht überschritten werden soll.
                                                                                Current_Channel.AlarmMin,    // 10. ListItem: unterer Alarm welcher nicht unterschritten werden soll.
                                                                                0,    // 11. ListItem
                                                                                0,    // 12. ListItem
                                                                                0    // 13. ListItem
                                                                            },
                                                                            null);
                                                                    }
                                                                    else
                                                                    {
                                                                        // alle weiteren geben -1 * die Zahl der Kanäle zurück
                                                                        this.evh_FoundModule(
        new object[]
                {
                    this.ComPortNumber,    // 0. ListItem: COM-Number.
                    (INT_RF1_MODUL.BasisAdresse + int_Kanal_Nummer),    // 1. ListItem: Device-ID.
                    INT_RF1_MODUL.IDNummer,    // 2. ListItem: Serial-Number.
                    "Welvetor RF1",    // 3. ListItem: Modell Name.
                    (-1 * (INT_RF1_MODUL.KanalZahl)),    // 4. ListItem: Zahl der Kanäle.
                    false,    // 5. ListItem
                    Current_Channel.AnzeigeEinheit,    // 6. ListItem: Einheit des Eingabebereiches.
                    Current_Channel.AnzeigeMessart,    // 7. ListItem: Messart des Eingabebereiches.
                    2,    // 8. ListItem: Zahl der nachkommastellen welche angezeigt werden soll.
                    Current_Channel.AlarmMax,    // 9. ListItem: oberer Alarm welcher nicht überschritten werden soll.
                    Current_Channel.AlarmMin,    // 10. ListItem: unterer Alarm welcher nicht unterschritten werden soll.
                    0,    // 11. ListItem
                    0,    // 12. ListItem
                    0    // 13. ListItem
        },
        null);


                                                                    }

                                                                }

                                                                int_Kanal_Nummer++;

                                                                #endregion

                                                            } // ENDE ALARM
                                                        } // ENDE DISPLAY
                                                    } // ENDE MEASURE
                                                    // KANAL-End-Tag überspringen
                                                    myReader.ReadEndElement();
                                                } // IF MEASURE ATTRIBUTES
                                            } // ENDE KANAL
                                        } // IF ATTRIBUTES KANAL
                                        else
                                        {
                                            // Kanal-Tag ohne Attribute überspringen
                                            myReader.Skip();
                                        }
                                    } // KANÄLE WHILE "ENDE RF1_MODUL"
                                    // nächstes Modul suchen..
                                    this.priv_i16_VorhandeneModule++;
                                    // RF1_MODUL-End-Tag überspringen
                                    myReader.ReadEndElement();
                                } // WHILE EACH MODULE
                            } // IF ATTRIBUTES ROOT
                        } // IF READ
                    }
                    catch (Exception)
                    {
                        error_Code = -47; // XML File Corrupt
                    }
                    finally
                    {
                        // Reader beenden
                        myReader.Close();
                    }
                }
                catch (Exception)
                {
                    error_Code = -47; // XML File Corrupt
                }
                #endregion
                if (error_Code < 0)
                {
                    return error_Code;
                }

                return this.priv_i16_VorhandeneModule;
            }
            return -47; // XML File Corrupt
        }


        /// <param name="ref_i16_Priority">0 = kein Alarm, 1 = Alarmgrenze über- oder unterschritten</param>
        public short EBTransmit(short param_i16_Address, EBTransmitFunktion param_TransmitCode, ref short ref_i16_Priority, ref double ref_dbl_Float, ref Int32 ref_i32_Integer)
        {
            // ReadyError Code
            short rdy_error_Code = -23; // (Cannot Attempt)
            // Priority auf 0
            ref_i16_Priority = 0;

            if ((this.priv_i16_VorhandeneModule > 0) &&
                (this.priv_RF1Module != null))
            {
                // definiert das basemodule in jedem Fall
                // Modul auf []
                short obj_i16_ModulBasisAdresse = Convert.ToInt16(((param_i16_Address / 10) * 10) + 1);
                // Kanal von 1 (0) bis endlos
                short obj_i16_KanalNummer = Convert.ToInt16((param_i16_Address - obj_i16_ModulBasisAdresse));

                // Ausnahme
                if (param_i16_Address == 0)
                {
                    obj_i16_ModulBasisAdresse = 0;
                    obj_i16_KanalNummer = 0;
                }

                if (param_TransmitCode != EASYBUSCommands.EBTransmitFunktion.TRANSMIT_FIRSTADDRESS)
                {
                    if (this.IstDieModulBasisAdresseVorhanden(obj_i16_ModulBasisAdresse))
                    {
                        Welvetor_RF1_Modul.RF1_Modul_Kanal Current_Channel = this.ZugehörigenKanalSuchen(param_i16_Address);

                        if (Current_Channel != null)
                        {
                            switch (param_TransmitCode)
                            {
                                // Fragt Alarmwerte an
                                case EBTransmitFunktion.TRANSMIT_GET_ALARM_TEST://3:
                                    // System Clear
                                    ref_dbl_Float = 0;
                                    ref_i32_Integer = 0;
                                    if (Current_Channel.MaxAlarmÜberschritten)
                                    {
                                        ref_i32_Integer |= 1 << Convert.ToInt32(SystemZustand.MaxAlarm);
                                    }
                                    if (Current_Channel.MinAlarmUnterschritten)
                                    {
                                        ref_i32_Integer |= 1 << Convert.ToInt32(SystemZustand.MinAlarm);
                                    }
                                    if (Current_Channel.MessbereichÜberschritten)
                                    {
                                        ref_i32_Integer |= 1 << Convert.ToInt32(SystemZustand.MessbereichÜberschritten);
                                    }
                                    if (Current_Channel.MessbereichUnterschritten)
                                    {
                                        ref_i32_Integer |= 1 << Convert.ToInt32(SystemZustand.MessbereichUnterschritten);
                                    }
                                    rdy_error_Code = Current_Channel.ErrorCode;
                                    break;
                                // Kommunikationsstatus
                                case EBTransmitFunktion.TRANSMIT_NOBLOCKERRORCOUNT://204:
                                    // System Clear
                                    ref_dbl_Float = 0;
                                    ref_i32_Integer = 2; // nicht <0 ist es immer
                                    rdy_error_Code = Current_Channel.ErrorCode;
                                                                        
                                    break;
                                // Messwert anfordern
                                case EBTransmitFunktion.TRANSMIT_GET_MESSAGE://0:
                                    lock (Current_Channel)
                                    {
                                        ref_dbl_Float = Current_Channel.AnzeigeWert;
                                        ref_i32_Integer = 2;
                                        rdy_error_Code = Current_Channel.ErrorCode;
                                        if (Current_Channel.ErrorCode < 0)//anything wrong, return nothing
                                        {
                                            ref_dbl_Float = 0;
                                            ref_i32_Integer = 0;
                                        }
                                    }
                                    break;
                                case EBTransmitFunktion.TRANSMIT_CHANGE_SENSOR://1:
                                    lock (Current_Channel)
                                    {
                                        // ans entsprechendem Modul
                                        Current_Channel.MesswertInProzent = ref_dbl_Float;

                                        rdy_error_Code = Current_Channel.ErrorCode;
                                    }
                                    break;
                                // Liefert die Kanalzahl (erster Kanal) bzw. -Kanalnummer (weitere Kanäle)
                                case EBTransmitFunktion.TRANSMIT_SEARCHED_CODE://208:
                                    // nur wenn es das Modul gibt
                                    var INT_PEG01B_MODUL = this.ZugehörigesModulSuchen(param_i16_Address);
                                    if (INT_PEG01B_MODUL != null)
                                    {
                                        // die Zahlen im Modul NUR in den Kanalrangen -1 ... -9
                                        obj_i16_KanalNummer = Convert.ToInt16(INT_PEG01B_MODUL.BasisAdresse - param_i16_Address);
                                        // 0 = erster Kanal des Moduls
                                        if (obj_i16_KanalNummer == 0)
                                        {
                                            obj_i16_KanalNummer = INT_PEG01B_MODUL.KanalZahl;

                                        }
                                        ref_dbl_Float = 0;
                                        ref_i32_Integer = obj_i16_KanalNummer;
                                        rdy_error_Code = 0;
                                    }
                                    break;
                                // Liefert die Seriennummer des Moduls zur Adresse.
                                case EBTransmitFunktion.TRANSMIT_CH_ADDRO://12:
                                    var MSTLVL_MODUL = this.ZugehörigesModulSuchen(param_i16_Address);
                                    if (MSTLVL_MODUL != null)
                                    {
                                        ref_dbl_Float = 0;
                                        ref_i32_Integer = MSTLVL_MODUL.IDNummer;
                                        rdy_error_Code = 0;
                                    }
                                    break;
                                // Messbereichsparameter
                                case EBTransmitFunktion.TRANSMIT_ALARM_LOW://22:
                                    ref_dbl_Float = Current_Channel.AlarmMin;
                                    ref_i32_Integer = 0;
                                    rdy_error_Code = 0;
                                    break;
                                case EBTransmitFunktion.TRANSMIT_ALARM_HIGH://23:
                                    ref_dbl_Float = Current_Channel.AlarmMax;
                                    ref_i32_Integer = 0;
                                    rdy_error_Code = 0;
                                    break;
                                case EBTransmitFunktion.TRANSMIT_DISPLAY_LOW://200:
                                    ref_dbl_Float = Current_Channel.AnzeigeMin;
                                    ref_i32_Integer = 0;
                                    rdy_error_Code = 0;
                                    break;
                                case EBTransmitFunktion.TRANSMIT_DISPLAY_HIGH://201:
                                    ref_dbl_Float = Current_Channel.AnzeigeMax;
                                    ref_i32_Integer = 0;
                                    rdy_error_Code = 0;
                                    break;
                                case EBTransmitFunktion.TRANSMIT_DISPLAY_EH://202:
                                    ref_dbl_Float = 0;
                                    ref_i32_Integer = Current_Channel.AnzeigeEinheit;
                                    rdy_error_Code = 0;
                                    break;
                                case EBTransmitFunktion.TRANSMIT_DISPLAY_MODE://199:
                                    ref_dbl_Float = 0;
                                    ref_i32_Integer = Current_Channel.AnzeigeMessart;
                                    rdy_error_Code = 0;
                                    break;
                                case EBTransmitFunktion.TRANSMIT_MODE://178:
                                    ref_dbl_Float = 0;
                                    ref_i32_Integer = Current_Channel.MessbereichEinheit;
                                    rdy_error_Code = 0;
                                    break;
                                case EBTransmitFunktion.TRANSMIT_UNIT://180:
                                    ref_dbl_Float = 0;
                                    ref_i32_Integer = Current_Channel.MessbereichMessart;
                                    rdy_error_Code = 0;
                                    break;
                                default:
                                    rdy_error_Code = -38; // TRANS_ERROR_UNKNOWN_CODE
                                    break;
                            }
                            if (rdy_error_Code >= 0)
                            {
                                // Priority setzen
                                ref_i16_Priority = Current_Channel.Priority;
                            }
                        }
                        // else Code ist schon -23
                    }
                    else
                    {
                        // Sensor antwortet nicht
                        rdy_error_Code = -23;
                    }
                }
                else if (param_TransmitCode == EASYBUSCommands.EBTransmitFunktion.TRANSMIT_FIRSTADDRESS)//14:
                {
                    if (this.IstDieIDNummerVorhanden(ref_i32_Integer))
                    {
                        Welvetor_RF1_Modul INT_RF1_MODUL = this.ZugehörigesModulSuchen(ref_i32_Integer);

                        if (INT_RF1_MODUL != null)
                        {
                            ref_i32_Integer = INT_RF1_MODUL.BasisAdresse;
                            rdy_error_Code = 0;
                        }
                    }
                    else
                    {
                        rdy_error_Code = -23;
                    }
                }
            }
            return rdy_error_Code;
        }
        #endregion
    }
}
