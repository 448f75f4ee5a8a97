/*
 * Models one RF1 module as a serial number, a base address and an array of channel objects, each
 * holding the measuring, display and alarm parameters read from the module configuration. The
 * translation layer creates a module with its serial number, sets BasisAdresse and KanalZahl, then
 * fills each slot through RF1_Modul_KanalInitialisieren; setting KanalZahl after that replaces the
 * array and drops the channels already filled. A channel keeps only the latest reading as a
 * percentage and derives its display value, alarm flags, range flags and priority from it on every
 * read. A channel's measurement-request event is forwarded by the module with the serial number
 * and base address added.
 */
using System;
using System.Threading;

namespace RF1Kommunikation
{
    /// <banner>
    /// Welvetor_RF1_Modul --Class--
    /// ****************************
    /// Ein RF1-Modul mit Seriennummer, Basisadresse und bis zu 9 Kanälen.
    /// </banner>
    /// <summary>
    /// Ein RF1-Modul mit Seriennummer, Basisadresse und bis zu 9 Kanälen.
    /// </summary>
    public class Welvetor_RF1_Modul
    {
        /// <summary>
        /// Channel slots indexed by channel number from 0; a slot stays null until
        /// RF1_Modul_KanalInitialisieren fills it, so Kanal can return null for an index that is in
        /// range.
        /// </summary>
        private RF1_Modul_Kanal[] priv_Kanäle;
        /// <summary>
        /// Serial number, fixed at construction; the translation layer matches it for lookups by
        /// serial and reports it in its found-module events.
        /// </summary>
        private int priv_i32_IDNummer;
        private short priv_i16_BasisAdresse;

        /// <summary>
        /// The base address stays 0 until the setter accepts a value from 1, 11 ... 91, and
        /// KanalZahl 0 allocates an empty array, so KanalZahl reads 0 rather than -1 right after
        /// construction.
        /// </summary>
        public Welvetor_RF1_Modul(int param_i32_IDNummer)
        {
            priv_i32_IDNummer = param_i32_IDNummer;
            priv_i16_BasisAdresse = 0;
            KanalZahl = 0;
        }

        /// <summary>
        /// Liefert den Kanal zur Kanalnummer oder null.
        /// </summary>
        public RF1_Modul_Kanal Kanal(short param_i16_KanalNummer)
        {
            // Only an upper bound is checked. The translation layer passes address minus base
            // address, e.g. address 23 on base 21 gives channel 2; with only two channels this
            // returns null and the request keeps its -23 result.
            if ((priv_Kanäle != null) &&
                (param_i16_KanalNummer < priv_Kanäle.Length))
            {
                return priv_Kanäle[param_i16_KanalNummer];
            }
            return null;
        }

        #region Properties
        public int IDNummer
        {
            get
            {
                return priv_i32_IDNummer;
            }
        }

        /// <summary>
        /// Basisadresse des Moduls: 1, 11, 21 ... 91.
        /// </summary>
        public short BasisAdresse
        {
            get
            {
                return priv_i16_BasisAdresse;
            }
            set
            {
                // Accepted values are 1, 11, 21 ... 91; anything else, e.g. 25 or 101, is ignored
                // without error and the old address stays. Negative values never pass, because the
                // C# remainder of a negative number is zero or negative. The translation layer
                // sets index * 10 + 1, so the tenth module gets 91 and an eleventh would get 101,
                // be rejected and keep 0.
                if ((value <= 91) && (value % 10 == 1))
                {
                    priv_i16_BasisAdresse = value;
                }
            }
        }

        /// <summary>
        /// Zahl der Kanäle, höchstens 9. Liefert -1, wenn keine Kanäle angelegt sind.
        /// </summary>
        public short KanalZahl
        {
            get
            {
                if (priv_Kanäle != null)
                {
                    return Convert.ToInt16(priv_Kanäle.Length);
                }
                return -1;
            }
            set
            {
                // Values above 9 are ignored and keep the existing array; an accepted value
                // allocates a fresh array of null slots, discarding any channels already
                // initialized.
                if (value <= 9)
                {
                    priv_Kanäle = new RF1_Modul_Kanal[value];
                }
            }
        }
        #endregion

        /// <summary>
        /// Legt den Kanal mit seinen Mess-, Anzeige- und Alarmparametern an.
        /// </summary>
        public bool RF1_Modul_KanalInitialisieren(short param_i16_KanalNummer, double param_dbl_MessbereichMin, double param_dbl_MessbereichMax, short param_i16_MessbereichEinheit, short param_i16_MessbereichMessart, double param_dbl_AnzeigeMax, double param_dbl_AnzeigeMin, short param_i16_MnzeigeEinheit, short param_i16_AnzeigeMessart, double param_dbl_AlarmMin, double param_dbl_AlarmMax)
        {
            try
            {
                // The slot must exist in the array sized by KanalZahl, otherwise the result is
                // false; exceptions, such as from a negative channel number, are swallowed and
                // also give false. The display maximum comes before the display minimum here,
                // matching the channel constructor.
                if ((priv_Kanäle != null) &&
                    (priv_Kanäle.Length > param_i16_KanalNummer))
                {
                    priv_Kanäle[param_i16_KanalNummer] = new RF1_Modul_Kanal(param_i16_KanalNummer, param_dbl_MessbereichMin, param_dbl_MessbereichMax, param_i16_MessbereichEinheit, param_i16_MessbereichMessart, param_dbl_AnzeigeMax, param_dbl_AnzeigeMin, param_i16_MnzeigeEinheit, param_i16_AnzeigeMessart, param_dbl_AlarmMin, param_dbl_AlarmMax);
                    // The request from each channel is routed through this module's handler so
                    // subscribers receive module context. Initializing the same slot again creates
                    // and subscribes to a new channel object.
                    priv_Kanäle[param_i16_KanalNummer].evh_MesswertAnfordern += new EventHandler(Welvetor_RF1_Modul_evh_MesswertAnfordern);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Wird ausgelöst, wenn ein Kanal einen Messwert anfordert.
        /// </summary>
        public event EventHandler evh_MesswertAnfordern;

        /// <summary>
        /// Expects sender to be an object array with the channel number at index 0 and a value
        /// convertible to a date at index 1. It raises the module event with a new array of serial
        /// number, base address and channel number as sender and null as EventArgs, so subscribers
        /// must read the sender array.
        /// </summary>
        private void Welvetor_RF1_Modul_evh_MesswertAnfordern(object sender, EventArgs e)
        {
            object[] obj_arr_Parameter = sender as object[];
            short obj_i16_KanalNummer = Convert.ToInt16(obj_arr_Parameter[0]);
            Convert.ToDateTime(obj_arr_Parameter[1]).ToLocalTime();
            evh_MesswertAnfordern(new object[] { priv_i32_IDNummer, priv_i16_BasisAdresse, obj_i16_KanalNummer }, null);
        }

        /// <banner>
        /// RF1_Modul_Kanal --Class--
        /// *************************
        /// Ein Messkanal eines RF1-Moduls.
        /// </banner>
        /// <summary>
        /// Ein Messkanal eines RF1-Moduls.
        /// </summary>
        public class RF1_Modul_Kanal
        {
            private DateTime priv_dt_ZeitpunktDesMesswertes;
            private short priv_i16_MessgrössenNummer;
            private double priv_dbl_MessbereichMax;
            private double priv_dbl_MessbereichMin;
            private short priv_i16_MessbereichMessart;
            private short priv_i16_MessbereichEinheit;
            private double priv_dbl_AnzeigeMax;
            private double priv_dbl_AnzeigeMin;
            private short priv_i16_AnzeigeMessart;
            private short priv_i16_AnzeigeEinheit;
            private double priv_dbl_AlarmMax;
            private double priv_dbl_AlarmMin;
            private bool priv_b_WertWurdeEingelesen;
            /// <summary>
            /// Latest reading as a percentage; the display value, both alarm flags, both range
            /// flags and Priority are recomputed from it on every read.
            /// </summary>
            private double priv_dbl_MesswertInProzent;
            /// <summary>
            /// Starts at -23 until the first reading is written; the translation layer returns this
            /// code as its result for message, alarm-test and status requests.
            /// </summary>
            private short priv_i16_ErrorCode;

            public RF1_Modul_Kanal(short param_i16_KanalNummer, double param_dbl_MessbereichMin, double param_dbl_MessbereichMax, short param_i16_MessbereichEinheit, short param_i16_MessbereichMessart, double param_dbl_AnzeigeMax, double param_dbl_AnzeigeMin, short param_i16_MnzeigeEinheit, short param_i16_AnzeigeMessart, double param_dbl_AlarmMin, double param_dbl_AlarmMax)
            {
                priv_i16_MessgrössenNummer = param_i16_KanalNummer;
                priv_dbl_AlarmMax = param_dbl_AlarmMax;
                priv_dbl_AlarmMin = param_dbl_AlarmMin;
                priv_dbl_AnzeigeMax = param_dbl_AnzeigeMax;
                priv_dbl_AnzeigeMin = param_dbl_AnzeigeMin;
                priv_i16_AnzeigeEinheit = param_i16_MnzeigeEinheit;
                priv_i16_AnzeigeMessart = param_i16_AnzeigeMessart;
                priv_dbl_MessbereichMax = param_dbl_MessbereichMax;
                priv_dbl_MessbereichMin = param_dbl_MessbereichMin;
                priv_i16_MessbereichEinheit = param_i16_MessbereichEinheit;
                priv_i16_MessbereichMessart = param_i16_MessbereichMessart;
                priv_dbl_MesswertInProzent = 0;
                priv_i16_ErrorCode = -23;
            }

            #region Properties
            public DateTime ZeitpunktDesMesswertes
            {
                get
                {
                    return priv_dt_ZeitpunktDesMesswertes;
                }
            }

            public short MessgrössenNummer
            {
                get
                {
                    return priv_i16_MessgrössenNummer;
                }
            }

            public double MessbereichMax
            {
                get
                {
                    return priv_dbl_MessbereichMax;
                }
            }

            public double MessbereichMin
            {
                get
                {
                    return priv_dbl_MessbereichMin;
                }
            }

            public bool MessbereichUnterschritten
            {
                get
                {
                    // All range and alarm checks use the same derived value, AnzeigeMax * percent
                    // / 100 - AnzeigeMin, rounded to 2 places; here it is compared with the
                    // measuring range minimum. Example: AnzeigeMax 50, AnzeigeMin 10 and 40 % give
                    // 50 * 0.4 - 10 = 10.00, so with MessbereichMin 0 the flag is false.
                    return Math.Round(AnzeigeMax * (priv_dbl_MesswertInProzent / 100) - AnzeigeMin, 2) < priv_dbl_MessbereichMin;
                }
            }

            public bool MessbereichÜberschritten
            {
                get
                {
                    // Same derived value compared with MessbereichMax; with the numbers above, 100
                    // % gives 40.00.
                    return Math.Round(AnzeigeMax * (priv_dbl_MesswertInProzent / 100) - AnzeigeMin, 2) > priv_dbl_MessbereichMax;
                }
            }

            public short MessbereichMessart
            {
                get
                {
                    return priv_i16_MessbereichMessart;
                }
            }

            public short MessbereichEinheit
            {
                get
                {
                    return priv_i16_MessbereichEinheit;
                }
            }

            public double AnzeigeMax
            {
                get
                {
                    return priv_dbl_AnzeigeMax;
                }
            }

            public double AnzeigeMin
            {
                get
                {
                    return priv_dbl_AnzeigeMin;
                }
            }

            public short AnzeigeMessart
            {
                get
                {
                    return priv_i16_AnzeigeMessart;
                }
            }

            public short AnzeigeEinheit
            {
                get
                {
                    return priv_i16_AnzeigeEinheit;
                }
            }

            public double AlarmMax
            {
                get
                {
                    return priv_dbl_AlarmMax;
                }
            }

            public double AlarmMin
            {
                get
                {
                    return priv_dbl_AlarmMin;
                }
            }

            public bool MinAlarmUnterschritten
            {
                get
                {
                    // Compared with AlarmMin; the translation layer packs this and the other three
                    // flags into separate bits of its integer result for the alarm-test request.
                    return Math.Round(AnzeigeMax * (priv_dbl_MesswertInProzent / 100) - AnzeigeMin, 2) < priv_dbl_AlarmMin;
                }
            }

            public bool MaxAlarmÜberschritten
            {
                get
                {
                    return Math.Round(AnzeigeMax * (priv_dbl_MesswertInProzent / 100) - AnzeigeMin, 2) > priv_dbl_AlarmMax;
                }
            }

            /// <summary>
            /// Messwert in Prozent; außerhalb 0...100 wird der ErrorCode -36 gesetzt.
            /// </summary>
            public double MesswertInProzent
            {
                get
                {
                    return priv_dbl_MesswertInProzent;
                }
                set
                {
                    // The error code is reset before the range check, so a valid write clears both
                    // the initial -23 and an earlier -36. An out-of-range value is still stored,
                    // e.g. 120 stays as the reading with error -36, and all derived flags use it.
                    // The translation layer writes here under a lock on the channel.
                    priv_i16_ErrorCode = 0;
                    priv_dbl_MesswertInProzent = value;
                    priv_b_WertWurdeEingelesen = false;
                    if (value > 100)
                    {
                        priv_i16_ErrorCode = -36;
                        return;
                    }
                    if (value < 0)
                    {
                        priv_i16_ErrorCode = -36;
                    }
                }
            }

            public short ErrorCode
            {
                get
                {
                    return priv_i16_ErrorCode;
                }
                set
                {
                    priv_i16_ErrorCode = value;
                }
            }
            #endregion

            /// <summary>
            /// The owning module subscribes to this in RF1_Modul_KanalInitialisieren and forwards
            /// it with its own serial number and base address.
            /// </summary>
            public event EventHandler evh_MesswertAnfordern;

            /// <summary>
            /// Der angezeigte Messwert, auf 2 Nachkommastellen gerundet.
            /// </summary>
            public double AnzeigeWert
            {
                get
                {
                    // Reading also sets the error code to -36 when the stored percentage is
                    // outside 0 ... 100 and returns fixed numbers instead of the formula; the
                    // translation layer then replaces the value with 0 because the code is
                    // negative.
                    if (priv_dbl_MesswertInProzent < 0)
                    {
                        priv_i16_ErrorCode = -36;
                        return 16353;
                    }
                    if (priv_dbl_MesswertInProzent > 100)
                    {
                        priv_i16_ErrorCode = -36;
                        return 16352;
                    }
                    // Example: AnzeigeMax 100, AnzeigeMin 0 and 12.346 % give 12.346, rounded to
                    // 12.35.
                    return Math.Round(AnzeigeMax * (priv_dbl_MesswertInProzent / 100) - AnzeigeMin, 2);
                }
            }

            /// <summary>
            /// 1 wenn eine Alarmgrenze über- oder unterschritten ist, sonst 0.
            /// </summary>
            public short Priority
            {
                get
                {
                    // The translation layer copies this into its priority output only when its
                    // result code is not negative.
                    if (Math.Round(AnzeigeMax * (priv_dbl_MesswertInProzent / 100) - AnzeigeMin, 2) > priv_dbl_AlarmMax)
                    {
                        return 1;
                    }
                    if (Math.Round(AnzeigeMax * (priv_dbl_MesswertInProzent / 100) - AnzeigeMin, 2) < priv_dbl_AlarmMin)
                    {
                        return 1;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Eine Anfrage, deren Ergebniswerte erst gelesen werden, wenn sie nicht mehr auf das Ergebnis wartet.
            /// </summary>
            public class Anfrage
            {
                private short priv_i16_Priority;
                private short priv_i16_FehlerCode;
                private int priv_i32_IntegerValue;
                private double priv_dbl_FloatValue;
                private bool priv_b_WartetAufErgebnis;

                public short Priority
                {
                    get
                    {
                        // Each value getter busy-waits, yielding the time slice with Sleep(0),
                        // until WartetAufErgebnis is false; since the constructor sets it true, a
                        // reader blocks until another thread clears the flag.
                        while (priv_b_WartetAufErgebnis)
                        {
                            Thread.Sleep(0);
                        }
                        return priv_i16_Priority;
                    }
                }

                public short FehlerCode
                {
                    get
                    {
                        while (priv_b_WartetAufErgebnis)
                        {
                            Thread.Sleep(0);
                        }
                        return priv_i16_FehlerCode;
                    }
                }

                public int IntegerValue
                {
                    get
                    {
                        while (priv_b_WartetAufErgebnis)
                        {
                            Thread.Sleep(0);
                        }
                        return priv_i32_IntegerValue;
                    }
                }

                public double FloatValue
                {
                    get
                    {
                        while (priv_b_WartetAufErgebnis)
                        {
                            Thread.Sleep(0);
                        }
                        return priv_dbl_FloatValue;
                    }
                }

                public bool WartetAufErgebnis
                {
                    get
                    {
                        return priv_b_WartetAufErgebnis;
                    }
                    // Clearing this flag releases any getter waiting in its loop; setting it true
                    // again makes later reads wait.
                    set
                    {
                        priv_b_WartetAufErgebnis = value;
                    }
                }

                public Anfrage()
                {
                    // Starts in the waiting state with error code -23 and zero values, so a read
                    // before the flag is cleared blocks rather than returning these defaults.
                    priv_b_WartetAufErgebnis = true;
                    priv_i16_Priority = 0;
                    priv_i16_FehlerCode = -23;
                    priv_i32_IntegerValue = 0;
                    priv_dbl_FloatValue = 0;
                }
            }
        }
    }
}
