/*
 * Turns a numeric EASYBus result code into a readable message text taken from the project's
 * resources. Callers can pass the raw code as a long, the typed eEASYBusFehlerMeldungen value, or
 * the typed value together with an extended floating-point error value. The long overload and the
 * single-argument overload only normalise their input and pass it on, so every path ends in the
 * two-argument method, whose switch picks one resource string. Only the RueckgabewertIstFehlercode
 * case reads the extended value, which it then decodes through eEASYBusFliessPunktFehlerMeldungen.
 * No state is kept between calls.
 */
namespace ManagedEASYBus.EASYBusFehlerMeldungen
{
    /// <summary>
    /// The class holds no fields. Each call's result depends only on its arguments and the resource
    /// strings it reads, so the order of calls never matters.
    /// </summary>
    public static class SprachAusgabe
    {
        // Eingabe aus der Erefugten DLL
        public static string Texte( long ini64EASYBusFehlerCode )
        {
            // lade den Fehlercode
            eEASYBusFehlerMeldungen eEASYBusFehlerCode = eEASYBusFehlerMeldungen.UnbekannterFehlerCode;
            // The long is narrowed to int before the check. In C#'s default unchecked context this
            // keeps only the low 32 bits, so the check runs on that narrowed value. If no enum
            // member carries that number, the code stays UnbekannterFehlerCode and the caller gets
            // the unknown-code text.
            if ( System.Enum.IsDefined( typeof( eEASYBusFehlerMeldungen ), (int)ini64EASYBusFehlerCode ) )
            {
                // The cast happens only after the check succeeds, so the value handed on is always
                // a named member of the enum.
                eEASYBusFehlerCode = (eEASYBusFehlerMeldungen)(int)ini64EASYBusFehlerCode;
            }

            // A plain long carries no extended value, so this goes through the single-argument
            // overload, which supplies -1 for it.
            return Texte( eEASYBusFehlerCode );
        }

        // Eingabe direkt aus der DLL
        public static string Texte( eEASYBusFehlerMeldungen inEASYBusFehlerMeldungen )
        {
            // -1 stands for no extended value. It is below the 1e+08 threshold tested in the
            // RueckgabewertIstFehlercode case, so that case returns its generic text instead of
            // decoding a floating-point error.
            return Texte( inEASYBusFehlerMeldungen, -1 );
        }

        // Eingabe direkt aus der DLL
        public static string Texte( eEASYBusFehlerMeldungen inEASYBusFehlerMeldungen, double indblErweiterteFehlerMeldung )
        {
            // This is a start value only. Every case, default included, assigns a resource string,
            // so an empty result reaches the caller only if the chosen resource entry is itself
            // empty.
            string strRückgabe = string.Empty;

            // Each case assigns one text and breaks, and no case falls through. Any value without
            // its own case ends in default, including an int cast into the enum that matches no
            // member.
            switch ( inEASYBusFehlerMeldungen )
            {
                // ============    alle hier aufgeführten fehler sind aus der enum EASYBusFehlerMeldungen
                case eEASYBusFehlerMeldungen.OK:
                    // The texts come from the generated Properties.Resources class. The language
                    // of the returned text therefore follows the culture that class uses for its
                    // resource lookup, not anything in this method.
                    strRückgabe = Properties.Resources.OK;
                    break;
                case eEASYBusFehlerMeldungen.UngueltigeOderNichtUnterstuetztePortnummer:
                    strRückgabe = Properties.Resources.UngueltigeOderNichtUnterstuetztePortnummer;
                    break;
                case eEASYBusFehlerMeldungen.PortBereitsGeoeffnet:
                    strRückgabe = Properties.Resources.PortBereitsGeoeffnet;
                    break;
                case eEASYBusFehlerMeldungen.PortNichtBereit:
                    strRückgabe = Properties.Resources.PortNichtBereit;
                    break;
                case eEASYBusFehlerMeldungen.KannKeineWarteSchlangenEinrichten:
                    strRückgabe = Properties.Resources.KannKeineWarteSchlangenEinrichten;
                    break;
                case eEASYBusFehlerMeldungen.FehlerInStandardParametern:
                    strRückgabe = Properties.Resources.FehlerInStandardParametern;
                    break;
                case eEASYBusFehlerMeldungen.PegelwandlerWirdNichtUnterstuetztOderIstUngueltig:
                    strRückgabe = Properties.Resources.PegelwandlerWirdNichtUnterstuetztOderIstUngueltig;
                    break;
                case eEASYBusFehlerMeldungen.HardwareNichtVorhanden:
                    strRückgabe = Properties.Resources.HardwareNichtVorhanden;
                    break;
                case eEASYBusFehlerMeldungen.UngueltigeBytegroesse:
                    strRückgabe = Properties.Resources.UngueltigeBytegroesse;
                    break;
                case eEASYBusFehlerMeldungen.NichtUnterstuetzteBaudrate:
                    strRückgabe = Properties.Resources.NichtUnterstuetzteBaudrate;
                    break;
                case eEASYBusFehlerMeldungen.BreakZustandDetektiert:
                    strRückgabe = Properties.Resources.BreakZustandDetektiert;
                    break;
                case eEASYBusFehlerMeldungen.FrameFehlerDetektiert:
                    strRückgabe = Properties.Resources.FrameFehlerDetektiert;
                    break;
                case eEASYBusFehlerMeldungen.ZeichenPufferUeberlaufAufgetreten:
                    strRückgabe = Properties.Resources.ZeichenPufferUeberlaufAufgetreten;
                    break;
                case eEASYBusFehlerMeldungen.EingangsPufferUeberlaufAufgetreten:
                    strRückgabe = Properties.Resources.EingangsPufferUeberlaufAufgetreten;
                    break;
                case eEASYBusFehlerMeldungen.ParityFehlerDetektiert:
                    strRückgabe = Properties.Resources.ParityFehlerDetektiert;
                    break;
                case eEASYBusFehlerMeldungen.KonnteDCBNichtBilden:
                    strRückgabe = Properties.Resources.KonnteDCBNichtBilden;
                    break;
                case eEASYBusFehlerMeldungen.KonnteSchnittstelleNichtInitialisieren:
                    strRückgabe = Properties.Resources.KonnteSchnittstelleNichtInitialisieren;
                    break;
                case eEASYBusFehlerMeldungen.KonnteNachrichtNichtSenden:
                    strRückgabe = Properties.Resources.KonnteNachrichtNichtSenden;
                    break;
                case eEASYBusFehlerMeldungen.SensormodulAntwortetNicht:
                    strRückgabe = Properties.Resources.SensormodulAntwortetNicht;
                    break;
                case eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge:
                    strRückgabe = Properties.Resources.FalscheNachrichtenLaenge;
                    break;
                case eEASYBusFehlerMeldungen.CRCCodeFalsch:
                    strRückgabe = Properties.Resources.CRCCodeFalsch;
                    break;
                case eEASYBusFehlerMeldungen.RueckgeleseneAdresseFalsch:
                    strRückgabe = Properties.Resources.RueckgeleseneAdresseFalsch;
                    break;
                case eEASYBusFehlerMeldungen.KonntePortNichtSchliessen:
                    strRückgabe = Properties.Resources.KonntePortNichtSchliessen;
                    break;
                case eEASYBusFehlerMeldungen.Testcode:
                    strRückgabe = Properties.Resources.Testcode;
                    break;
                case eEASYBusFehlerMeldungen.EchodatenNichtIdentisch:
                    strRückgabe = Properties.Resources.EchodatenNichtIdentisch;
                    break;
                case eEASYBusFehlerMeldungen.UebergebenerCodeUngueltig:
                    strRückgabe = Properties.Resources.UebergebenerCodeUngueltig;
                    break;
                case eEASYBusFehlerMeldungen.UebertragungsfehlerDezimalpunktInformationUngueltig:
                    strRückgabe = Properties.Resources.UebertragungsfehlerDezimalpunktInformationUngueltig;
                    break;
                case eEASYBusFehlerMeldungen.UebertragungsfehlerFFeldNichtKorrekt:
                    strRückgabe = Properties.Resources.UebertragungsfehlerFFeldNichtKorrekt;
                    break;
                case eEASYBusFehlerMeldungen.WertAusserhalbDesGueltigenBereichs:
                    strRückgabe = Properties.Resources.WertAusserhalbDesGueltigenBereichs;
                    break;
                case eEASYBusFehlerMeldungen.KeineEchodatenEmpfangen:
                    strRückgabe = Properties.Resources.KeineEchodatenEmpfangen;
                    break;
                case eEASYBusFehlerMeldungen.EchodatenUnvollstaendig:
                    strRückgabe = Properties.Resources.EchodatenUnvollstaendig;
                    break;
                case eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode:
                    // The generic text is set first, so it stays the answer when the extended
                    // value is below the threshold. It also stays when the value is NaN, because
                    // any comparison with NaN is false.
                    strRückgabe = Properties.Resources.RueckgabewertIstFehlercode;

                    // Only extended values of 1e+08 or more are treated as an encoded
                    // floating-point error. Smaller values, such as the -1 from the
                    // single-argument overload, are taken to carry none.
                    if ( 1e+08 <= indblErweiterteFehlerMeldung )
                    {
                        // The double becomes an int by dropping its fraction, so 100000000.7
                        // becomes 100000000, and that number is matched against the members of
                        // eEASYBusFliessPunktFehlerMeldungen. For doubles beyond the int range, C#
                        // leaves the result of this unchecked conversion unspecified.
                        switch ( (eEASYBusFliessPunktFehlerMeldungen)( (int)indblErweiterteFehlerMeldung ) )
                        {
                            // These nested cases use the same resource entries as the second group
                            // of the outer switch. A floating-point error therefore reads the same
                            // whether it arrives here or as its own outer code.
                            case eEASYBusFliessPunktFehlerMeldungen.MessBereichÜberschritten:
                                strRückgabe = Properties.Resources.MessBereichUeberschritten;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.MessBereichUnterschritten:
                                strRückgabe = Properties.Resources.MessBereichUnterschritten;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.BerechnungNichtMöglich:
                                strRückgabe = Properties.Resources.BerechnungNichtMoeglich;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.SystemFehler:
                                strRückgabe = Properties.Resources.SystemFehler;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.BatterieLeer:
                                strRückgabe = Properties.Resources.BatterieLeer;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.KeinSensor:
                                strRückgabe = Properties.Resources.KeinSensor;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.AufzeichnungsFehlerEEPROMFehler:
                                strRückgabe = Properties.Resources.AufzeichungsFehlerEEPROMFehler;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.AufzeichnungsFehlerEEPROMCheckSummeFalsch:
                                strRückgabe = Properties.Resources.AufzeichungsFehlerEEPROMCheckSummeFalsch;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.AufzeichnungsFehlerSystemNeustart:
                                strRückgabe = Properties.Resources.AufzeichungsFehlerSystemNeustart;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.AufzeichnungsFehlerDatenZeiger:
                                strRückgabe = Properties.Resources.AufzeichungsFehlerDatenZeiger;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.AufzeichnungsFehlerMarkierungDatenUngültig:
                                strRückgabe = Properties.Resources.AufzeichungsFehlerMarkierungDatenUngueltig;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.KeineDatenVorhanden:
                                strRückgabe = Properties.Resources.KeineDatenVorhanden;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.DatenUngültig:
                                strRückgabe = Properties.Resources.DatenUngueltig;
                                break;
                            // The recording end and start cases reuse the AufzeichnungBeendet and
                            // AufzeichnungGestartet texts, which the outer cases
                            // DatenAufzeichnungGestoppt and DatenAufzeichnungGestartet also
                            // return.
                            case eEASYBusFliessPunktFehlerMeldungen.DatenAufzeichnungBeendet:
                                strRückgabe = Properties.Resources.AufzeichnungBeendet;
                                break;
                            case eEASYBusFliessPunktFehlerMeldungen.DatenAufzeichnungGestartet:
                                strRückgabe = Properties.Resources.AufzeichnungGestartet;
                                break;
                            // An extended value at or above the threshold that matches no member
                            // gets the unknown-code text. This replaces the generic text set
                            // before the check.
                            default:
                                strRückgabe = Properties.Resources.UnbekannterFehlerCode;
                                break;
                        }
                    }

                    // This ends the RueckgabewertIstFehlercode case once either the generic text
                    // or a decoded text has been chosen. The breaks inside the nested switch leave
                    // only the inner switch.
                    break;
                case eEASYBusFehlerMeldungen.KonnteNachrichtNichtSendenCTSTimeout:
                    strRückgabe = Properties.Resources.KonnteNachrichtNichtSendenCTSTimeout;
                    break;
                case eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul:
                    strRückgabe = Properties.Resources.NegativeQuittungVomSensormodul;
                    break;
                case eEASYBusFehlerMeldungen.KontrollCodeF2NichtKorrekt:
                    strRückgabe = Properties.Resources.KontrollCodeF2NichtKorrekt;
                    break;
                case eEASYBusFehlerMeldungen.NachrichtenlaengenBitsNichtKorrekt:
                    strRückgabe = Properties.Resources.NachrichtenlaengenBitsNichtKorrekt;
                    break;
                case eEASYBusFehlerMeldungen.EmpfangeneDatenImGesperrtenWertebereich:
                    strRückgabe = Properties.Resources.EmpfangeneDatenImGesperrtenWertebereich;
                    break;
                case eEASYBusFehlerMeldungen.UebertragungsfehlerCRCCodeBeiEchodatenFalsch:
                    strRückgabe = Properties.Resources.UebertragungsfehlerCRCCodeBeiEchodatenFalsch;
                    break;
                case eEASYBusFehlerMeldungen.KonnteNachrichtNichtSendenCTSWechselt:
                    strRückgabe = Properties.Resources.KonnteNachrichtNichtSendenCTSWechselt;
                    break;
                case eEASYBusFehlerMeldungen.GesendeterWertUngleichEmpfangenerWertCRCIstOK:
                    strRückgabe = Properties.Resources.GesendeterWertUngleichEmpfangenerWertCRCIstOK;
                    break;
                case eEASYBusFehlerMeldungen.MehrAls240SensorModuleVorhanden:
                    strRückgabe = Properties.Resources.MehrAls240SensorModuleVorhanden;
                    break;
                case eEASYBusFehlerMeldungen.AnzahlDerZuLesendenDatenUeberschreitetMaximalenWert:
                    strRückgabe = Properties.Resources.AnzahlDerZuLesendenDatenUeberschreitetMaximalenWert;
                    break;
                case eEASYBusFehlerMeldungen.SystemInitialisierungFehlerhaft:
                    strRückgabe = Properties.Resources.SystemInitialisierungFehlerhaft;
                    break;
                case eEASYBusFehlerMeldungen.UnerwarteteAntwort:
                    strRückgabe = Properties.Resources.UnerwarteteAntwort;
                    break;
                case eEASYBusFehlerMeldungen.ModemAntwortetnicht:
                    strRückgabe = Properties.Resources.ModemAntwortetnicht;
                    break;
                case eEASYBusFehlerMeldungen.ModemAntwortFehlerhaft:
                    strRückgabe = Properties.Resources.ModemAntwortFehlerhaft;
                    break;
                case eEASYBusFehlerMeldungen.EsKonnteKeineVerbindungAufgebautWerden:
                    strRückgabe = Properties.Resources.EsKonnteKeineVerbindungAufgebautWerden;
                    break;
                case eEASYBusFehlerMeldungen.EsKonnteKeineVerbindungAufgebautWerdenTimeoutBeimWaehlversuch:
                    strRückgabe = Properties.Resources.EsKonnteKeineVerbindungAufgebautWerdenTimeoutBeimWaehlversuch;
                    break;
                case eEASYBusFehlerMeldungen.ZustandDerModemVerbindungKannNichtFestgestelltWerden:
                    strRückgabe = Properties.Resources.ZustandDerModemVerbindungKannNichtFestgestelltWerden;
                    break;
                case eEASYBusFehlerMeldungen.FehlerBeimEmpfangDerPasswortanforderung:
                    strRückgabe = Properties.Resources.FehlerBeimEmpfangDerPasswortanforderung;
                    break;
                case eEASYBusFehlerMeldungen.PasswortEingeben:
                    strRückgabe = Properties.Resources.PasswortEingeben;
                    break;
                case eEASYBusFehlerMeldungen.ModemFehlerBeiPasswortEingabe:
                    strRückgabe = Properties.Resources.ModemFehlerBeiPasswortEingabe;
                    break;
                case eEASYBusFehlerMeldungen.PasswortEingabeWarFalsch:
                    strRückgabe = Properties.Resources.PasswortEingabeWarFalsch;
                    break;
                case eEASYBusFehlerMeldungen.ProblemBeimVerbindungsaufbauMitDemModem:
                    strRückgabe = Properties.Resources.ProblemBeimVerbindungsaufbauMitDemModem;
                    break;
                case eEASYBusFehlerMeldungen.AntwortKannNichtDekodiertWerden:
                    strRückgabe = Properties.Resources.AntwortKannNichtDekodiertWerden;
                    break;
                case eEASYBusFehlerMeldungen.DLLInitialisierungsFehlerUngueltigerZugriffAufSpeicherstelle:
                    strRückgabe = Properties.Resources.DLLInitialisierungsFehlerUngueltigerZugriffAufSpeicherstelle;
                    break;
                case eEASYBusFehlerMeldungen.EBW240BreakOderUeberlastDetektiert:
                    strRückgabe = Properties.Resources.EBW240BreakOderUeberlastDetektiert;
                    break;
                case eEASYBusFehlerMeldungen.PegelwandlerUeberlastDetektiert:
                    strRückgabe = Properties.Resources.PegelwandlerUeberlastDetektiert;
                    break;
                case eEASYBusFehlerMeldungen.NichtInitialisiert:
                    strRückgabe = Properties.Resources.NichtInitialisiert;
                    break;
                case eEASYBusFehlerMeldungen.FehlerMeldungOhneText:
                    strRückgabe = Properties.Resources.FehlerMeldungOhneText;
                    break;
                // This is an explicit case for the value the long overload substitutes for
                // undefined numbers, and it returns the same text as default.
                case eEASYBusFehlerMeldungen.UnbekannterFehlerCode:
                    strRückgabe = Properties.Resources.UnbekannterFehlerCode;
                    break;
                case eEASYBusFehlerMeldungen.DatenAufzeichnungGestartet:
                    strRückgabe = Properties.Resources.AufzeichnungGestartet;
                    break;
                // DatenAufzeichnungGestoppt and ProgrammBeendet both return AufzeichnungBeendet,
                // so the text alone does not tell these two codes apart.
                case eEASYBusFehlerMeldungen.DatenAufzeichnungGestoppt:
                    strRückgabe = Properties.Resources.AufzeichnungBeendet;
                    break;
                case eEASYBusFehlerMeldungen.ProgrammBeendet:
                    strRückgabe = Properties.Resources.AufzeichnungBeendet;
                    break;
                case eEASYBusFehlerMeldungen.ProgrammGestartet:
                    strRückgabe = Properties.Resources.AufzeichungsFehlerSystemNeustart;
                    break;

                // ============    alle hier aufgeführten fehler entsprechen der enum eEASYBusFliessPunktFehlerMeldungen
                case eEASYBusFehlerMeldungen.MessbereichÜberschritten:
                    // The outer enum has its own members for the floating-point errors, so such
                    // codes can be passed directly without the RueckgabewertIstFehlercode wrapper.
                    // Resource keys use ASCII spellings and do not match the enum names letter for
                    // letter, for example MessbereichÜberschritten maps to
                    // MessBereichUeberschritten. When adding a case, look the key up in the
                    // resources rather than copying the member name.
                    strRückgabe = Properties.Resources.MessBereichUeberschritten;
                    break;
                case eEASYBusFehlerMeldungen.MessbereichUnterschritten:
                    strRückgabe = Properties.Resources.MessBereichUnterschritten;
                    break;
                case eEASYBusFehlerMeldungen.BerechnungNichtMöglich:
                    strRückgabe = Properties.Resources.BerechnungNichtMoeglich;
                    break;
                case eEASYBusFehlerMeldungen.SystemFehler:
                    strRückgabe = Properties.Resources.SystemFehler;
                    break;
                case eEASYBusFehlerMeldungen.BatterieLeer:
                    strRückgabe = Properties.Resources.BatterieLeer;
                    break;
                case eEASYBusFehlerMeldungen.KeinSensor:
                    strRückgabe = Properties.Resources.KeinSensor;
                    break;
                case eEASYBusFehlerMeldungen.AufzeichnungsFehlerEEPROMFehler:
                    strRückgabe = Properties.Resources.AufzeichungsFehlerEEPROMFehler;
                    break;
                case eEASYBusFehlerMeldungen.AufzeichnungsFehlerEEPROMChecksummeFalsch:
                    strRückgabe = Properties.Resources.AufzeichungsFehlerEEPROMCheckSummeFalsch;
                    break;
                case eEASYBusFehlerMeldungen.AufzeichnungsFehlerFehler6SystemNeustart:
                    strRückgabe = Properties.Resources.AufzeichungsFehlerSystemNeustart;
                    break;
                case eEASYBusFehlerMeldungen.AufzeichnungsFehlerDatenzeiger:
                    strRückgabe = Properties.Resources.AufzeichungsFehlerDatenZeiger;
                    break;
                case eEASYBusFehlerMeldungen.AufzeichnungsFehlerMarkierungDatenUngültig:
                    strRückgabe = Properties.Resources.AufzeichungsFehlerMarkierungDatenUngueltig;
                    break;
                case eEASYBusFehlerMeldungen.KeineDatenVorhanden:
                    strRückgabe = Properties.Resources.KeineDatenVorhanden;
                    break;
                case eEASYBusFehlerMeldungen.DatenUngültig:
                    strRückgabe = Properties.Resources.DatenUngueltig;
                    break;
                case eEASYBusFehlerMeldungen.ZykluszeitWurdeNichtEingehalten:
                    // ZykluszeitWurdeNichtEingehalten has no counterpart in the nested switch. It
                    // can only arrive as an outer code, and it uses the ZyklusZeitUeberschritten
                    // text.
                    strRückgabe = Properties.Resources.ZyklusZeitUeberschritten;
                    break;

                default:
                    // This catches every value without a case. One example is an int cast into the
                    // enum that names no member, passed to either typed overload directly, since
                    // those overloads skip the IsDefined check of the long overload.
                    strRückgabe = Properties.Resources.UnbekannterFehlerCode;
                    break;
            }

            // The returned string is the resource text itself, with no code number or extended
            // value appended. Callers that need the number for logging or further handling must
            // keep it separately.
            return strRückgabe;
        }
    }
}
