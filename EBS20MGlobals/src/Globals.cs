using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using static EBS20MGlobals.EASYBUSNavigationPanel;
using System.Reflection;
using XML_Helper;
using EASYBUSCommands;
using NeedfulThings;

using System.IO;

using EASYBUSFunctions;
using Conversions = EASYBUSFunctions.Conversions;
using Functions = EASYBUSFunctions.Functions;
using ErrorLogging;
using System.Net.Sockets;

namespace EBS20MGlobals
{
    public static class Globals
    {
        #region Class defines

        public enum Pages : short
        {
            None = -1,
            GrossAnzeige = 0,
            GraphAnzeige = 1,
            TabellenAnzeige = 2,
            TachometerAnzeige = 3,
        }

        #endregion

        #region Private member variables

        private static String priv_str_EBS20GUID = "{D07B2BEE-AF82-4A29-80EE-D47B2E9F26DB}";
        private static String priv_str_EBS60GUID = "{D07B2EEE-AF82-4A29-80EE-D47B2E9F26BD}";
        private static String priv_str_BUSS20MGUID = "{D07B3DEE-AF82-4A29-80EE-D47B2E9F26BD}";
        private static String priv_str_EvaluationGUID = "{D07B2BEE-FFFF-FFFF-FFFF-D47B2E9F26BD}";
      
        public static bool priv_b_EvalutaionCopy = true;

        #endregion

        #region Property

        public static bool EvaluationCopy
        {
            get
            {
                return priv_b_EvalutaionCopy;
            }
            set
            {
                if (priv_b_EvalutaionCopy != value)
                {
                    priv_b_EvalutaionCopy = value;
                }
            }
        }


        /// <summary>
        /// Property mit der man die GUID von EBS 20M/60M/Bus-S20+M/Evaluation holen kann.
        /// Die Auswahl entscheidet sich über den Programnamen.
        /// </summary>
        public static string GUID
        {
            get
            {
                if (Assembly.GetEntryAssembly().GetName().Name.Contains("EBS 20M"))
                {
                    return priv_str_EBS20GUID;
                }
                else if (Assembly.GetEntryAssembly().GetName().Name.Contains("EBS 60M"))
                {
                    return priv_str_EBS60GUID;
                }
                else if (Assembly.GetEntryAssembly().GetName().Name.Contains("BUS-S20M"))
                {
                    return priv_str_BUSS20MGUID;
                }
                else
                {
                    return priv_str_EvaluationGUID;
                }
            }
        }

        public static Int16 ModuleCount
        {
            get
            {

                Int16 i16_Modules = 0x05;

                if (Assembly.GetEntryAssembly().GetName().Name.Contains("EBS 20M")) i16_Modules = 0x14;
                else if (Assembly.GetEntryAssembly().GetName().Name.Contains("EBS 60M")) i16_Modules = 0x3C;
                else if (Assembly.GetEntryAssembly().GetName().Name.Contains("BUS-S20M")) i16_Modules = 0x14;



                return i16_Modules;
            }
        }


        /// <summary>
        /// Property gibt den aktuellemn Pfad zum Programm wieder.
        /// Falls der Pfad noch nicht existiert wird er angelegt.
        /// </summary>
        public static String ApplicationPath
        {
            get
            {
                String str_ApplicationPath = SystemInfo.DirectoryPath.LocalApplicationData + @"\" + GUID + @"\";

                //Test ob das Appdirectory auch vorhanden ist
                if (!(Directory.Exists(str_ApplicationPath)))
                {
                    try
                    {
                        Directory.CreateDirectory(str_ApplicationPath);
                    }
                    catch (Exception ex)
                    {
                        StackTrace stackTrace = new StackTrace(true);                      

                        //Fehler ins Eventlog schreiben
                        EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    }
                }

                return str_ApplicationPath;
            }
        }

        #endregion

        #region Method
        public static void RaiseEvent(EventHandler e, object o)
        {
            EventHandler eh = e;

            if (eh != null)
            {
                eh(o, null);
            }
        }


        /// <summary>
        /// Methode gibt den Key für die zu einer IDNumber und einem Kanal benötigten Images.
        /// Bei USB wird die Kanalnummer nur verwendet, wenn sie nicht -1 ist.
        /// Bei LAN wird nur nach Identnummer geprüft. Bei Bus und virtuellen Modulen wird "?" zurückgegeben.
        /// </summary>
        /// <param name="param_BusType"> 0x0000 : Bus Verbindung, 0x0100 : Virtuelles Modul, 0x1000 : USB Verbindung, 0x1001 : LAN Verbindung</param>
        /// <param name="param_i64_IDNummer"> ID des Moduls</param>
        /// <param name="param_i16_ChannelNumber"> Kanal des Moduls (nur bei USB Verbindungen von Bedeutung)</param>
        public static String GetImageKey(BusType param_BusType, Int64 param_i64_IDNummer, Int16 param_i16_ChannelNumber)
        {

            String str_KeyVonIntern        = "?";

            switch (param_BusType)
            {
                case BusType.EASYBus : //USB Verbindung

                    if (param_i16_ChannelNumber == -1)
                    {
                        str_KeyVonIntern = Conversions.GetImageKeyFromIDNumber((Int32)param_i64_IDNummer);
                    }
                    else
                    {
                        str_KeyVonIntern = Conversions.GetImageKeyFromIDNumber((Int32)param_i64_IDNummer, param_i16_ChannelNumber);
                    }
                    
                break;
                case BusType.GALRERIO : //LAN Verbindung
                str_KeyVonIntern = Conversions.GetImageKeyFromIDNumber((Int32) param_i64_IDNummer);
                break;

                case BusType.Modbus : //BUS Verbindung
                    str_KeyVonIntern = "?";
                break;
                case BusType.RF1: //ACHTUNG !!!!!!!!!: Virtuelles Modul
                    str_KeyVonIntern = "?";
                break;
            }

            return str_KeyVonIntern;
        }


        /// <summary>
        /// Methode gibt den Key (für die ImageList des Navigationspanels) zur ModuleTag zurück.
        /// </summary>
        /// <param name="param_ModuleTag"> ModuleTag für das Eingabefeld zur Auswahl des Moduls und seiner Details im Programm</param>
        public static String GetImageKey(cl_Tag param_ModuleTag)
        {

            String l_str_SentKey            = "?";
            
     
            switch (param_ModuleTag.ModuleProperties.BusType)
            {
                case BusType.Modbus: //BUS 
                    l_str_SentKey          = "?";
                break;
                case BusType.RF1: //ACHTUNG !!!!!!!!!: Virtuelles Modul

                    l_str_SentKey = Conversions.GetImageKeyFromUnitCode(param_ModuleTag.ModuleProperties.AnzeigeMessEinheit);

                    if (l_str_SentKey == "?")
                    {
                        l_str_SentKey = Conversions.GetImageKeyFromMeasuringKind(param_ModuleTag.ModuleProperties.AnzeigeMessArt);
                    }

                    if (l_str_SentKey == "?")
                    {
                        l_str_SentKey = Conversions.GetImageKeyFromIDNumber((Int32)param_ModuleTag.ModuleProperties.IDNumber);
                    }

                break;
                case BusType.EASYBus: //USB 
                case BusType.GALRERIO: //LAN

                    if (param_ModuleTag.ModuleProperties.ChannelNumber > 0)
                    {
                        l_str_SentKey = Conversions.GetImageKeyFromUnitCode(param_ModuleTag.ModuleProperties.AnzeigeMessEinheit);

                        if (l_str_SentKey == "?")
                        {
                            l_str_SentKey = Conversions.GetImageKeyFromMeasuringKind(param_ModuleTag.ModuleProperties.AnzeigeMessArt);
                        }

                        if (l_str_SentKey == "?")
                        {
                            l_str_SentKey = Conversions.GetImageKeyFromIDNumber((Int32)param_ModuleTag.ModuleProperties.IDNumber, param_ModuleTag.ModuleProperties.ChannelNumber);
                        }


                        if (l_str_SentKey == "?")
                        {
                            l_str_SentKey = Conversions.GetImageKeyFromIDNumber((Int32)param_ModuleTag.ModuleProperties.IDNumber);
                        }


                    }
                    else
                    {
                        l_str_SentKey = Conversions.GetImageKeyFromIDNumber((Int32)param_ModuleTag.ModuleProperties.IDNumber);

                        if (l_str_SentKey == "?")
                        {
                           l_str_SentKey =  Conversions.GetImageKeyFromUnitCode(param_ModuleTag.ModuleProperties.AnzeigeMessEinheit);
                        }

                        if (l_str_SentKey == "?")
                        {
                            l_str_SentKey =  Conversions.GetImageKeyFromMeasuringKind(param_ModuleTag.ModuleProperties.AnzeigeMessArt);
                        }
                       
                        
                    }

                    
                break;
            }


            return l_str_SentKey;
        }


        /// <summary>
        /// Methode bildet für ein Modul (mit seinem Tastatur/Display/Grenzw/--Einstellungen) den zugehörigen Hashcode.
        /// Diesen HashCode kann man für einen späteren identifikation des Moduls verwenden
        /// </summary>
        /// <param name="param_i64_ModuleIDNumber"> IDNummer des Moduls nach DIN45661 und IEC 61987</param>
        /// <param name="param_i16_Address"> Add des Moduls (ggf. 0 wenn keine)</param>
        /// <param name="param_i16_ComPort"> Index des Comports(ggf. 0 wenn keine)</param>
        /// <param name="param_i16_DisplayKindOfMeasureIndex"> Index der Messart aus der Einstellung im Modul</param>
        /// <param name="param_i16_EinheitIndex"> Index der Einheit aus der Einstellung im Modul</param>
        public static String GetModuleHashCode(Int64 param_i64_ModuleIDNumber, Int16 param_i16_Address, Int16 param_i16_ComPort, Int16 param_i16_DisplayKindOfMeasureIndex, Int16 param_i16_EinheitIndex)
        {
            // M01:
            String str_IDSubZone = Conversions.GetIDNumberAsString((Int32)param_i64_ModuleIDNumber) + param_i16_DisplayKindOfMeasureIndex.ToString() + param_i16_EinheitIndex.ToString();
            String str_Messart = Functions.GetMeasurmentString(param_i16_DisplayKindOfMeasureIndex, Sprache.German);
            String str_Einheit = Functions.GetUnitString(param_i16_EinheitIndex, Sprache.German);

            str_IDSubZone = Security.CalculateMD5Sum(str_IDSubZone);

            // M02:
            str_Messart = str_Messart + str_IDSubZone + param_i16_Address.ToString();
            str_Messart = Security.CalculateMD5Sum(str_Messart);

            // M03:
            str_Einheit = param_i16_ComPort.ToString() + str_Messart + str_Einheit;
            str_Einheit = Security.CalculateMD5Sum(str_Einheit);

            return str_Einheit;
        }

        public static String GetRecordHashCode(Int64 param_i64_ModulIndexInDatabase, Int64 param_i64_AufzeichnungsIndexInDatabase, DateTime param_dt_StartZeit, String param_str_ModuleIdentification, Int16 param_i16_DecimalPointPosition, Double param_dbl_MaxAlarm, Double param_dbl_MinAlarm, Int16 param_i16_Verzögerung, String param_str_SensorListHashCode)
        {
            return Security.CalculateMD5Sum(Security.CalculateMD5Sum(Security.CalculateMD5Sum(Security.CalculateMD5Sum(param_i64_AufzeichnungsIndexInDatabase.ToString() + param_i64_ModulIndexInDatabase.ToString() + param_dt_StartZeit.ToLongTimeString()) + param_str_ModuleIdentification + param_i16_DecimalPointPosition + param_dbl_MinAlarm) + param_dbl_MaxAlarm + param_i16_Verzögerung + param_dt_StartZeit.ToLongDateString()) + param_str_SensorListHashCode);
        }

        
        #region Statische Methoden

        /// <summary>
        /// Methode versucht das benötigte Verzeichnis für das Programm anzulegen.
        /// </summary>
        public static Boolean CreateApplicationDirectory()
        {
            try
            {
                String str_ApplicationPath = SystemInfo.DirectoryPath.LocalApplicationData + @"\" + GUID + @"\";

                if (!(Directory.Exists(str_ApplicationPath)))
                {
                    Directory.CreateDirectory(str_ApplicationPath);
                    
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch(Exception ex)
            {
                StackTrace stackTrace = new StackTrace(true);                      

                //Fehler ins Eventlog schreiben
                EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
            }

            return false;
        }

        #endregion

        #endregion
    }
}
