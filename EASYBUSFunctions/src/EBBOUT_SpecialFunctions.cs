using System;
using EASYBUSCommands;
using EASYBUSFunctions;

namespace EASYBUSFunctions
{
    public static class EBBOUT_SpecialFunctions
    {
        private static short Priority;
        private static Int32 Integer;
        private static double Float;
        private static short i16_ErrorCode = 0;     // Wert, welcher über Setter gespeichert wird (siehe weiter unten)

        public static string[] _ErrorMessages = new string[5];

        private static short ErrorCode	// Arbeitet mit dem Setter um das Array der Fehlermeldungen in verschiedenen Sprachen ausgeben zu können.
        {
            set
            {
                if (value < 0)
                {
                    for (UInt16 ui16_Sprache = 0; ui16_Sprache < _ErrorMessages.Length; ui16_Sprache++)
                    {
                        _ErrorMessages[ui16_Sprache] = EasyBusFehlerMeldungen.GetEasybusFehlermeldung(value, (Sprache)(ui16_Sprache * 0x1000));
                    }
                }
                i16_ErrorCode = value;
            }
            get
            {
                return i16_ErrorCode;
            }
        }

        /// <summary>
        /// Liest die Moduleinstellungen aus, die als Integer im Gerät gespeichert sind.
        /// </summary>
        /// <param name="out_i32_ModuleSettings">Die gelesenen Moduleinstellungen als Integer</param>
        /// <param name="param_Address">Hauptadresse des Moduls z.B.: X, MA bzw. XMA</param>
        /// <returns>Wenn alles geglückt ist, wird der Errorcode '0' retourniert</returns>
        public static short GetModuleSettings(out Int32 out_i32_ModuleSettings, Int16 param_Address)
        {
            Priority = 0;
            Integer = 0;
            Float = 0;

            ErrorCode = Functions.Transmit(
                            param_Address,
                            EASYBUSCommands.EBTransmitFunktion.LETZTEN_WERT_LESEN,
                            ref Priority, ref Float, ref Integer);

            out_i32_ModuleSettings = Integer;

            return ErrorCode;
        }

        /// <summary>
        /// Schreibt die Moduleinstellungen als Integer ins Gerät und liest sie anschließend wieder aus.
        /// </summary>
        /// <param name="ref_i32_ModuleSettings">Einzustellender Wert; enthält danach den aus dem Gerät gelesenen Wert</param>
        /// <param name="param_Address">Hauptadresse des Moduls z.B.: X, MA bzw. XMA</param>
        /// <returns>Wenn alles geglückt ist, wird der Errorcode '0' retourniert</returns>
        public static short SetModuleSettings(ref Int32 ref_i32_ModuleSettings, Int16 param_Address)
        {
            Priority = 0;
            Integer = ref_i32_ModuleSettings;
            Float = 256;

            ErrorCode = Functions.Transmit(
                            param_Address,
                            EASYBUSCommands.EBTransmitFunktion.Schreiben,
                            ref Priority, ref Float, ref Integer);

            if (ErrorCode < 0)
                return ErrorCode;

            return GetModuleSettings(out ref_i32_ModuleSettings, param_Address);
        }
    }
}
