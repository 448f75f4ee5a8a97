using System.Runtime.InteropServices;               // Zugriff auf DLL
using System.Windows.Forms;                         // Zugriff auf Windows


namespace AnimationHelper
{
    /// <summary>
    /// Steuert Animationen für Fenster an.
    /// Diese Klasse benutzt DLL's des Betriebssystems.
    /// </summary>
    public class FensterAnimation
    {
        #region Alle AnimateWindow Konstanten aus "winuser.h" (C/C++ Header)

        /// <summary>
        /// Verdeckt Fenster
        /// </summary>
        private const int AW_HIDE = 0x00010000;

        /// <summary>
        /// Aktiviert Animation
        /// </summary>
        private const int AW_ACTIVATE = 0x00020000;

        /// <summary>
        /// Allg. Animation
        /// </summary>
        private const int AW_BLEND = 0x00080000;

        /// <summary>
        /// Animationseffekt: Fenster wird im Stile von Jalousie/Rolladen angezeigt/geschlossen.
        /// Zusätzlich muss das Flag AW_HOR_POSITIVE bzw. AW_HOR_NEGATIVE oder AW_VER_POSITIVE bzw AW_VER_NEGATIVE angegeben werden.
        /// </summary>
        private const int AW_CENTER = 0x00000010;

        /// <summary>
        /// Animationseffekt: Fenster "schwebt" über den Bildschirm.
        /// Zusätzlich muss das Flag AW_HOR_POSITIVE bzw. AW_HOR_NEGATIVE und/oder AW_VER_POSITIVE bzw AW_VER_NEGATIVE angegeben werden.
        /// </summary>
        private const int AW_SLIDE = 0x00040000;

        /// <summary>
        /// Animiert das Fenster von Links nach Rechts. Nur mit AW_SLIDE, AW_ROLL oder AW_CENTER benutzen
        /// </summary>
        private const int AW_HOR_POSITIVE = 0x00000001;

        /// <summary>
        /// Animiert das Fenster rückwärts von Rechts nach Links. Nur mit AW_SLIDE, AW_ROLL oder AW_CENTER benutzen
        /// </summary>
        private const int AW_HOR_NEGATIVE = 0x00000002;

        /// <summary>
        /// Animiert das Fenster von Oben nach Unten. Nur mit AW_SLIDE, AW_ROLL oder AW_CENTER benutzen
        /// </summary>
        private const int AW_VER_POSITIVE = 0x00000004;

        /// <summary>
        /// Animiert das Fenster rückwärts von Unten nach Oben. Nur mit AW_SLIDE, AW_ROLL oder AW_CENTER benutzen
        /// </summary>
        private const int AW_VER_NEGATIVE = 0x00000008;

        #endregion

        #region Alle Konstanten zusätzlich

        /// <summary>
        /// Sendet Neu-gezeichnet an Steuerelement
        /// </summary>
        private const int WM_PAINT = 0xF;

        #endregion

        #region DLL-Imports

        /// <summary>
        /// Dient zur Animierung von Fenstern
        /// </summary>
        /// <param name="hwand">
        /// <para>Handle des Steuerelements</para>
        /// <para>Kann per Handle-Wert von der Klasse "Control" bezogen werden</para>
        /// </param>
        /// <param name="dwTime">Zeit (in Millisekunden), wie lange das Fenster animiert wird</param>
        /// <param name="dwFlags">Flags, welche festlegen, wie das Fenster animiert wird.</param>
        /// <returns>Wert != 0 = Erfolg
        /// Wert == 0 = Probleme (GetLastError())</returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int AnimateWindow(
            System.IntPtr hwand,
            int dwTime,
            int dwFlags);

        #endregion

        #region Enums

        /// <summary>
        /// Definiert die Animationsart des Fensters
        /// </summary>
        public enum FensterAnimationsArt : int
        {
            Einblenden = 0,
            Ausblenden,
        }

        /// <summary>
        /// Definiert die Animationsrichtung des Fensters
        /// </summary>
        public enum FensterAnimationsRichtung : int
        {
            /// <summary>
            /// Nach Norden (Oben)
            /// </summary>
            N = 0,
            /// <summary>
            /// Nach Nordost
            /// </summary>
            NO,
            /// <summary>
            /// Nach Osten (Rechts)
            /// </summary>
            O,
            /// <summary>
            /// Nach Südost
            /// </summary>
            SO,
            /// <summary>
            /// Nach Süden (Unten)
            /// </summary>
            S,
            /// <summary>
            /// Nach Südwest
            /// </summary>
            SW,
            /// <summary>
            /// Nach Westen (Links)
            /// </summary>
            W,
            /// <summary>
            /// Nach Nordwest
            /// </summary>
            NW,
        }

        /// <summary>
        /// Definiert die Animationseffekte des Fensters
        /// </summary>
        public enum FensterAnimatsionsEffekt : int
        {
            /// <summary>
            /// Fenster wird weich ein-/ausgeblendet.
            /// </summary>
            Dimmen = 0,
            /// <summary>
            /// Animationseffekt: Fenster wird im Stile von Jalousie/Rolladen angezeigt/geschlossen.
            /// Zusätzlich muss ein weiteres Enum von FensterAnimationsRichtung gewählt werden, wie das Fenster animiert wird.
            /// </summary>
            ZurSeiteRollen,
            /// <summary>
            /// Animationseffekt: Fenster wird im Stile von Jalousie/Rolladen angezeigt/geschlossen.
            /// Zusätzlich muss ein weiteres Enum von FensterAnimationsRichtung gewählt werden, wie das Fenster animiert wird.
            /// </summary>
            ZurMitteRollen,
            /// <summary>
            /// Animationseffekt: Fenster "schwebt" über den Bildschirm.
            /// Zusätzlich muss ein weiteres Enum von FensterAnimationsRichtung gewählt werden, wie das Fenster animiert wird.
            /// </summary>
            Schieben,
        }
        #endregion

        /// <summary>
        /// Animiert das Fenster
        /// </summary>
        /// <param name="param_Control">Liefert über die Eigenschaft "Handle" der Klasse "Control" dessen Handle-Wert. 
        /// So wird das Fenster, in dem sich das Steuerelement befindet, animiert.</param>
        /// <param name="param_AnimationsArt">Gibt die Animationsart (Einblenden, Ausblenden, ...) an.</param>
        /// <param name="param_AnimationsEffekt">Gibt den Animationseffekt (Dimmen, Schieben, ...) an.</param>
        /// <param name="param_AnimationsRichtung">Gibt an, wo die Animation stattfinden soll (Norden, links, rechts unten, ...).</param>
        /// <param name="param_i32_ZeitDauer">Gibt an, wie lange die Animation andauern soll (in ms).</param>
        /// <returns>false, wenn das Fenster nicht animiert wurde (Grund: Marshal.GetLastWin32Error())</returns>
        public static bool Animiere(
            Control param_Control,
            FensterAnimationsArt param_AnimationsArt,
            FensterAnimatsionsEffekt param_AnimationsEffekt,
            FensterAnimationsRichtung param_AnimationsRichtung,
            int param_i32_ZeitDauer)
        {
            // Anzeigefenster und Animationsrichtung definieren
            int i32_Animationseinstellungen = 0;
            switch (param_AnimationsArt)
            {
                case FensterAnimationsArt.Einblenden:
                    i32_Animationseinstellungen += AW_ACTIVATE;
                    break;
                case FensterAnimationsArt.Ausblenden:
                default:
                    i32_Animationseinstellungen += AW_HIDE;
                    break;
            }

            switch (param_AnimationsEffekt)
            {
                case FensterAnimatsionsEffekt.Schieben:
                    i32_Animationseinstellungen += AW_SLIDE;
                    break;
                case FensterAnimatsionsEffekt.ZurMitteRollen:
                    i32_Animationseinstellungen += AW_CENTER;
                    break;
                case FensterAnimatsionsEffekt.ZurSeiteRollen:
                    i32_Animationseinstellungen += 0;
                    break;
                case FensterAnimatsionsEffekt.Dimmen:
                default:
                    i32_Animationseinstellungen += AW_BLEND;
                    break;
            }

            switch (param_AnimationsRichtung)
            {
                case FensterAnimationsRichtung.N:
                    i32_Animationseinstellungen += AW_VER_NEGATIVE;
                    break;
                case FensterAnimationsRichtung.NO:
                    i32_Animationseinstellungen += AW_VER_NEGATIVE;
                    i32_Animationseinstellungen += AW_HOR_POSITIVE;
                    break;
                case FensterAnimationsRichtung.NW:
                    i32_Animationseinstellungen += AW_VER_NEGATIVE;
                    i32_Animationseinstellungen += AW_HOR_NEGATIVE;
                    break;
                case FensterAnimationsRichtung.O:
                    i32_Animationseinstellungen += AW_HOR_POSITIVE;
                    break;
                case FensterAnimationsRichtung.S:
                    i32_Animationseinstellungen += AW_VER_POSITIVE;
                    break;
                case FensterAnimationsRichtung.SO:
                    i32_Animationseinstellungen += AW_VER_POSITIVE;
                    i32_Animationseinstellungen += AW_HOR_POSITIVE;
                    break;
                case FensterAnimationsRichtung.SW:
                    i32_Animationseinstellungen += AW_VER_POSITIVE;
                    i32_Animationseinstellungen += AW_HOR_NEGATIVE;
                    break;
                case FensterAnimationsRichtung.W:
                default:
                    i32_Animationseinstellungen += AW_HOR_NEGATIVE;
                    break;
            }

            // Animation starten
            int i32_Ergebnis = AnimateWindow(
                param_Control.Handle,
                param_i32_ZeitDauer,
                i32_Animationseinstellungen);

            return i32_Ergebnis != 0;
        }
    }
}
