/*
 * Turns numeric codes from the sensor bus into display texts and icons, and scales images. The
 * static Lokalisierung class holds one shared ResourceManager for the Texte resources, created on
 * the first key lookup or again whenever Sprache changes the calling thread's culture; its private
 * GetString retries missing or empty texts in en-GB. The nested Messarten, Einheiten,
 * FehlerMeldungen and SystemStatus classes each pair a code enum with a GetString or GetText that
 * checks the code with Enum.IsDefined before mapping it, and most of their fixed texts come from
 * the typed Properties.Resources class instead of the shared manager. Icon lookups open PNG files
 * embedded in this assembly and fall back to a placeholder or a question-mark image when a file is
 * absent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Lokalisierung
{
    /// <summary>
    /// Static holder for every lookup in the library; nothing here is instantiated. All mutable
    /// state is the one static manager field below plus the cultures of whichever thread is
    /// calling, so results can differ between threads that set different cultures.
    /// </summary>
    public static class Lokalisierung
    {
        /// <summary>
        /// Shared manager for the Texte resource set. It starts null, is built lazily by either
        /// GetString overload and is replaced whenever Sprache applies a different culture. It
        /// stores no culture of its own: the one-argument GetString reads the calling thread's
        /// CurrentUICulture on every call, so a single instance serves all threads.
        /// </summary>
        static ResourceManager Language;
        private static class Properties { internal class Resources : global::Lokalisierung.Properties.Resources { } } // inside this class the name Lokalisierung is the class, so Lokalisierung.Properties.Resources reaches the typed resources through here


        /// <summary>
        /// Der zu verwendende CultureInfo String
        /// </summary>
        public static System.Globalization.CultureInfo Sprache { 
            // Reports the UI culture of the calling thread only; another thread may report a
            // different value at the same moment, because .NET keeps cultures per thread.
            get { 
                return System.Threading.Thread.CurrentThread.CurrentUICulture; 
            }
            // Applies the new culture to both the UI culture, which drives resource lookup, and
            // the formatting culture, which drives number and date formatting, so texts and
            // formatted values agree on the calling thread. Other threads keep their current
            // cultures.
            set
            {
                // CultureInfo does not overload the != operator, so this compares references:
                // assigning the very same object again skips the whole block, while an equal
                // culture held in a different instance runs it again, with the same visible
                // result.
                if (System.Threading.Thread.CurrentThread.CurrentUICulture != value)
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = value;
                    System.Threading.Thread.CurrentThread.CurrentCulture = value;
                    // Rebuilding the manager after the switch drops any resource sets the old
                    // instance had cached; lookups then load the sets for the new culture on
                    // demand.
                    Language = new ResourceManager("Lokalisierung.Texte", typeof(Lokalisierung).Assembly);
                }
            }
        }

        /// <summary>
        /// Looks up a text by key in the calling thread's UI culture. ResourceManager already walks
        /// from the specific culture to its neutral parent and then to the default resources; only
        /// when that walk still yields null, meaning the key is absent, or an empty string does
        /// this method retry explicitly in en-GB. Example: a key whose de-DE entry is blank returns
        /// the en-GB entry instead.
        /// </summary>
        private static string GetString(string in_str_Text)
        {
            // Lazy creation lets lookups work even if Sprache was never assigned. The base name
            // must match the embedded Texte resources; if no resource set can be found at all,
            // GetString throws MissingManifestResourceException rather than returning null.
            if (Language == null)
            {
                Language = new ResourceManager("Lokalisierung.Texte", typeof(Lokalisierung).Assembly);
            }
            // Without a culture argument the manager uses the thread's CurrentUICulture at this
            // moment, which is what Sprache sets.
            string erg = Language.GetString(in_str_Text);
            // Empty strings are treated like missing ones, so a translation left blank in a
            // satellite resource never reaches the user interface.
            if (erg == null || erg == "")
            { 
                // Hands over to the culture-specific overload with en-GB; if en-GB also lacks the
                // key, that overload returns null or empty and this method passes it on unchanged.
                erg = GetString(in_str_Text,CultureInfo.GetCultureInfo("en-GB"));
            }
            return erg; 
        }

        /// <summary>
        /// Looks a key up in an explicit culture and falls back to en-GB once. The recursion ends
        /// after at most one extra call, because the nested call passes en-GB and its own guard
        /// then fails. Example: fr-FR with no entry calls itself with en-GB, which returns whatever
        /// en-GB holds.
        /// </summary>
        private static string GetString(string in_str_Text,CultureInfo in_Culture)
        {
            // Same lazy creation as in the one-argument overload; either overload may be the first
            // to run.
            if (Language == null)
            {
                Language = new ResourceManager("Lokalisierung.Texte", typeof(Lokalisierung).Assembly);
            }
            // The culture is passed explicitly, so the thread's UI culture plays no part in this
            // lookup.
            string erg = Language.GetString(in_str_Text,in_Culture);
            // CultureInfo.Equals compares cultures by name, not by reference, so any en-GB
            // instance stops the recursion, not just the cached one returned by GetCultureInfo.
            if ((erg == null || erg == "") && !CultureInfo.GetCultureInfo("en-GB").Equals(in_Culture))
            {
                erg = GetString(in_str_Text,CultureInfo.GetCultureInfo("en-GB"));
            }
            // Returns null or an empty string when neither culture has a value; a missing key
            // never raises an exception here, so callers must be ready for null.
            return erg;
        }

        /// <summary>
        /// Returns the Texte entry for key Name through the same culture and en-GB fallback chain
        /// that FehlerMeldungen.GetText(enum) uses.
        /// </summary>
        public static string Test()
        {
            return GetString("Name"); 
        }

        /// <summary>
        /// Returns a new bitmap that fits inside SkalierteGrösse while keeping the source's aspect
        /// ratio. Both axis factors are computed and the smaller one is applied to both sides, so
        /// one side matches the target and the other is no larger than allowed. Example: a 200 x
        /// 100 source into 50 x 50 gives factors 0.25 and 0.5; 0.25 wins and the result is 50 x 25.
        /// The source is neither changed nor disposed; the caller owns both images afterwards.
        /// </summary>
        public static Image BildSkalieren(Image in_BildZumSkalieren, Size SkalierteGrösse)
        {
            int QuellBreite = in_BildZumSkalieren.Width;
            int QuellHöhe = in_BildZumSkalieren.Height;
            float Faktor = 0f;
            // The float casts avoid integer division; with int arithmetic 50 / 200 would yield 0
            // and every reduced image would collapse to nothing.
            float FaktorBreite = (float)SkalierteGrösse.Width / (float)QuellBreite;
            float FaktorHöhe = (float)SkalierteGrösse.Height / (float)QuellHöhe;

            // When both factors are equal either branch gives the same number, so ties need no
            // special handling.
            if (FaktorHöhe < FaktorBreite)
            {
                Faktor = FaktorHöhe;
            }
            else
            {
                Faktor = FaktorBreite;
            }

            // The int casts truncate toward zero, so 199.9 becomes 199. A factor small enough to
            // turn a side into 0, for example a 1000 x 10 source fitted into 50 x 50 giving 50 x
            // 0, makes the Bitmap constructor throw ArgumentException.
            int ZielBreite = (int)(QuellBreite * Faktor);
            int ZielHöhe = (int)(QuellHöhe * Faktor);

            // The two-argument Bitmap constructor creates a 32-bit ARGB image that starts fully
            // transparent, so transparent areas of the source stay transparent in the result.
            Bitmap SkaliertesBild = new Bitmap(ZielBreite, ZielHöhe);
            // The Graphics object draws into the bitmap and is disposed before returning, which
            // releases its device context; the bitmap itself stays alive for the caller.
            using (Graphics Grafik = Graphics.FromImage(SkaliertesBild))
            {
                // High-quality bicubic filtering gives the smoothest result for strong reductions
                // at the cost of speed; every call pays that cost, as nothing is cached.
                Grafik.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // Draws into the full target rectangle from the origin; because both sides share
                // one factor, the image is not stretched.
                Grafik.DrawImage(in_BildZumSkalieren, 0, 0, ZielBreite, ZielHöhe);
            }
            return SkaliertesBild;
        }

        public static class Images
        {
            /// <summary>
            /// This getter has no LEER substitute: if Unsichtbar.png is not embedded the stream
            /// stays null and Image.FromStream throws to the caller.
            /// </summary>
            public static Image Nichts
            {
                get 
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Unsichtbar.png");

                    // The stream is not disposed. GDI+ may read image data from it later, and
                    // Image.FromStream requires the stream to stay open for as long as the image
                    // is in use, so the stream lives as long as the returned Image.
                    return Image.FromStream(_imageStream);
                }
            }
            /// <summary>
            /// Returns the user icon, or the LEER image when Benutzer.png is not embedded; each
            /// call decodes the file again.
            /// </summary>
            public static Image Benutzer
            {
                get 
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Benutzer.png");

                    // GetManifestResourceStream returns null, not an exception, for an unknown
                    // name; that null is the signal for the substitute below.
                    if (_imageStream == null)
                    {
                        // Every fallback in this class relies on LEER.png being embedded; if it
                        // were absent the stream would stay null and Image.FromStream would throw
                        // to the caller.
                        _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                    }

                    return Image.FromStream(_imageStream);
                }
            }
            /// <summary>
            /// Reads the same file as Meldung.BenutzerGesperrt; both open their own stream, so each
            /// call yields a separate copy of the locked-user image.
            /// </summary>
            public static Image BenutzerGesperrt
            {
                get 
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.BenutzerGesperrt.png");

                    if (_imageStream == null)
                    {
                        _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                    }

                    return Image.FromStream(_imageStream);
                }
            }
            /// <summary>
            /// Computer icon with the usual LEER fallback; a new Image is decoded on every read, so
            /// binding this property in a loop creates many objects.
            /// </summary>
            public static Image Computer
            {
                get 
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Computer.png");

                    if (_imageStream == null)
                    {
                        _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                    }

                    return Image.FromStream(_imageStream);
                }
            }
            /// <summary>
            /// Plus sign for general buttons; the TreeView variants below read separate files, so
            /// the two pairs can differ in size and style without affecting each other.
            /// </summary>
            public static Image PlusModern
            {
                get
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.PlusZeichen.png");

                    if (_imageStream == null)
                    {
                        _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                    }

                    return Image.FromStream(_imageStream);
                }
            }
            /// <summary>
            /// Counterpart of PlusModern, read from MinusZeichen.png with the same LEER fallback.
            /// </summary>
            public static Image MinusModern
            {
                get
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.MinusZeichen.png");

                    if (_imageStream == null)
                    {
                        _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                    }

                    return Image.FromStream(_imageStream);
                }
            }
            /// <summary>
            /// Expand glyph for tree nodes. The file name contains ü, and the lookup compares names
            /// character for character, so the embedded name must keep that umlaut for the file to
            /// be found.
            /// </summary>
            public static Image PlusFürTreeView
            {
                get
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.PlusZeichenFürTreeView.png");

                    if (_imageStream == null)
                    {
                        _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                    }

                    return Image.FromStream(_imageStream);
                }
            }
            /// <summary>
            /// Collapse glyph matching PlusFürTreeView; a missing file yields LEER, so a tree would
            /// then show blank expanders rather than fail.
            /// </summary>
            public static Image MinusFürTreeView
            {
                get
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.MinusZeichenFürTreeView.png");

                    if (_imageStream == null)
                    {
                        _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                    }

                    return Image.FromStream(_imageStream);
                }
            }
            /// <summary>
            /// The lookup is case-sensitive and uses netLog.png with a lowercase n; an embedded
            /// NetLog.png would not be found and LEER would be returned.
            /// </summary>
            public static Image netLog
            {
                get
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.netLog.png");

                    if (_imageStream == null)
                    {
                        _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                    }

                    return Image.FromStream(_imageStream);
                }
            }
            /// <summary>
            /// Same pattern as netLog, reading netIllustrator.png with lowercase n and falling back
            /// to LEER.
            /// </summary>
            public static Image netIllustrator
            {
                get
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.netIllustrator.png");

                    if (_imageStream == null)
                    {
                        _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                    }

                    return Image.FromStream(_imageStream);
                }
            }

            /// <summary>
            /// Picks an icon from a serial number by keeping only bits 20 to 27 and matching the
            /// result against fixed lists. Example: serial 0x12345678 masked with 0x0FF00000 gives
            /// 0x02300000, which hits the KlimaModul case. Values in no list get the Normsingal
            /// image, and any failure while loading inside the try yields the question-mark image.
            /// </summary>
            public static Image IconVonModulTyp(decimal in_dec_SerienNummer)
            {
                // The decimal is cast to long first, which drops any fraction and throws
                // OverflowException for values outside the long range; this cast sits before the
                // try, so such an exception reaches the caller.
                long ModulTyp = (long)in_dec_SerienNummer & 0x0FF00000L;
                Assembly _assembly = Assembly.GetExecutingAssembly();
                // Loads the question-mark image as a starting value; this load is outside the try,
                // and it is disposed before the branch taken below assigns a new image over it.
                Image _ImageToReturn = Image.FromStream(_assembly.GetManifestResourceStream("Lokalisierung.Fragezeichen.png"));

                try
                {
                    _ImageToReturn.Dispose();
                    // Case labels are written with seven hex digits but compare against the full
                    // masked value, so 0x0200000L equals 0x00200000. Every listed label has zeros
                    // outside bits 20 to 27, which it must, since the mask clears all other bits
                    // before the comparison.
                    switch (ModulTyp)
                    {
                        // Four masked values, zero among them, share the temperature icon; a
                        // serial with all masked bits clear therefore shows as temperature.
                        case 0x0000000L:
                        case 0x0200000L:
                        case 0x1200000L:
                        case 0x7700000L:
                            _ImageToReturn = Image.FromStream(_assembly.GetManifestResourceStream("Lokalisierung.Temperatur.png"));
                            break;
                        // Four masked values share the relative-humidity icon; membership is by
                        // explicit list, not by numeric range, so 0x2400000 does not belong here.
                        case 0x2000000L:
                        case 0x2100000L:
                        case 0x2200000L:
                        case 0x3000000L:
                            _ImageToReturn = Image.FromStream(_assembly.GetManifestResourceStream("Lokalisierung.RelativeLuftfeuchteInProzent.png"));
                            break;
                        // Two values far apart share the combined humidity-temperature icon, again
                        // chosen by list rather than by range.
                        case 0x2500000L:
                        case 0x5200000L:
                            _ImageToReturn = Image.FromStream(_assembly.GetManifestResourceStream("Lokalisierung.FeuchteTemperaturModul.png"));
                            break;
                        case 0x2300000L:
                            // Only the single masked value 0x2300000 maps to the climate-module
                            // icon.
                            _ImageToReturn = Image.FromStream(_assembly.GetManifestResourceStream("Lokalisierung.KlimaModul.png"));
                            break;
                        case 0x3700000L:
                        case 0x3800000L:
                            // The masked values 0x3700000 and 0x3800000 share the PPM icon.
                            _ImageToReturn = Image.FromStream(_assembly.GetManifestResourceStream("Lokalisierung.PPM.png"));
                            break;
                        default:
                            // Every other masked value falls here and loads the resource named
                            // Normsingal.png.
                            _ImageToReturn = Image.FromStream(_assembly.GetManifestResourceStream("Lokalisierung.Normsingal.png"));
                            break;
                    }
                }
                catch
                {
                    // Any exception from the loads in the try, such as a null stream for a name
                    // that is not embedded, ends here with a fresh question-mark image.
                    _ImageToReturn = Image.FromStream(_assembly.GetManifestResourceStream("Lokalisierung.Fragezeichen.png"));
                }

                // Returns a new image on every normal exit; the caller owns it and should dispose
                // it.
                return _ImageToReturn;
                
            }

            /// <summary>
            /// Holds icons for module kinds; only the switching-module icon is defined in this
            /// group.
            /// </summary>
            public static class Module
            {
                /// <summary>
                /// Switching-module icon, with LEER substituted when Schaltmodul.png is not
                /// embedded.
                /// </summary>
                public static Image Schaltmodul
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Schaltmodul.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }

            }
            /// <summary>
            /// Icons that label descriptive items such as plug-ins, connections and interfaces;
            /// each follows the open, check for null, fall back to LEER pattern.
            /// </summary>
            public static class Beschreibung
            {
                /// <summary>
                /// Plug-in icon from PlugIn.png, or LEER when that file is absent.
                /// </summary>
                public static Image PlugIn
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.PlugIn.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }
                /// <summary>
                /// Connection icon from Verbindung.png, or LEER when that file is absent.
                /// </summary>
                public static Image Verbindung
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Verbindung.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }
                /// <summary>
                /// The embedded name includes the hyphen in USB-Schnittstelle.png, so the lookup
                /// string must match it character for character or LEER is returned.
                /// </summary>
                public static Image Schnittstelle
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.USB-Schnittstelle.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }
                /// <summary>
                /// Always returns the LEER image; the only file opened is the fallback file used
                /// everywhere else in this class.
                /// </summary>
                public static Image Fehler
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");

                        return Image.FromStream(_imageStream);
                    }
                }
            }
            /// <summary>
            /// Icons for controls: starting and cancelling the module search, with zoom, chart and
            /// recording actions grouped in nested classes.
            /// </summary>
            public static class Bedienung
            {
                /// <summary>
                /// Start-search icon from ModuleSuchen.png, or LEER when that file is absent.
                /// </summary>
                public static Image ModulSucheStarten
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.ModuleSuchen.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }
                /// <summary>
                /// Both the first attempt and the fallback open LEER.png, so this getter returns
                /// the empty image in every case.
                /// </summary>
                public static Image ModulSucheAbbrechen
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }
                /// <summary>
                /// Zoom-related icons; all five share the magnifier theme and the LEER fallback.
                /// </summary>
                public static class Zoom
                {
                    /// <summary>
                    /// Plain magnifier icon from Lupe.png.
                    /// </summary>
                    public static Image Lupe
                    {
                        get
                        {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Lupe.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }
                    /// <summary>
                    /// The + in Lupe+.png is taken literally by GetManifestResourceStream, so the
                    /// embedded name must contain it exactly.
                    /// </summary>
                    public static Image LupeVergrössern
                    {
                        get
                        {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Lupe+.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }
                    /// <summary>
                    /// Zoom-out icon; the minus sign in Lupe-.png is part of the name and must
                    /// match the embedded file.
                    /// </summary>
                    public static Image LupeVerkleinern
                    {
                        get
                        {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Lupe-.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }
                    /// <summary>
                    /// Fit-range magnifier icon from LupeBereich.png.
                    /// </summary>
                    public static Image LupeBereichAnpassen
                    {
                        get
                        {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LupeBereich.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }
                    /// <summary>
                    /// One-to-one zoom icon from Lupe1Zu1.png.
                    /// </summary>
                    public static Image Lupe1Zu1
                    {
                        get
                        {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Lupe1Zu1.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }

                }
                /// <summary>
                /// Chart-related icons for report, legend, measuring points and curve selection.
                /// </summary>
                public static class Diagramm
                {
                    /// <summary>
                    /// Report icon from Bericht.png with LEER fallback.
                    /// </summary>
                    public static Image Bericht
                    {
                        get
                        {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Bericht.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }
                    /// <summary>
                    /// Legend icon from Legende.png with LEER fallback.
                    /// </summary>
                    public static Image Legende
                    {
                        get {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Legende.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }
                    /// <summary>
                    /// Measuring-point icon from MessPunkte.png with LEER fallback.
                    /// </summary>
                    public static Image MessPunkte
                    {
                        get
                        {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.MessPunkte.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }

                    /// <summary>
                    /// Curve-selection icon from KurvenAuswahl.png with LEER fallback.
                    /// </summary>
                    public static Image KurvenAuswahl
                    {
                        get
                        {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.KurvenAuswahl.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }
                }
                /// <summary>
                /// Recording controls; the class name is used as spelled by callers.
                /// </summary>
                public static class Aufzeichung
                {
                    /// <summary>
                    /// Reads Aufzeichnen.png, the same file as Meldung.AufzeichnungLäuft, so the
                    /// start button and the running-recording status show the same picture.
                    /// </summary>
                    public static Image Starten
                    {
                        get
                        {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Aufzeichnen.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }
                    /// <summary>
                    /// Stop icon from Stopp.png with LEER fallback.
                    /// </summary>
                    public static Image Stoppen
                    {
                        get
                        {
                            Assembly _assembly = Assembly.GetExecutingAssembly();
                            Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Stopp.png");

                            if (_imageStream == null)
                            {
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                            }

                            return Image.FromStream(_imageStream);
                        }
                    }
                }
            }
            /// <summary>
            /// Status and message icons; four of them come from Windows system icons instead of
            /// embedded files.
            /// </summary>
            public static class Meldung
            {
                /// <summary>
                /// Reads OK.png, the same file as the OK getter below, so a selected recording and
                /// a plain OK look alike.
                /// </summary>
                public static Image AufzeichnungGewählt
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.OK.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }
                /// <summary>
                /// Running-recording status icon; same file as Aufzeichung.Starten.
                /// </summary>
                public static Image AufzeichnungLäuft
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Aufzeichnen.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }
                /// <summary>
                /// OK icon from OK.png with LEER fallback.
                /// </summary>
                public static Image OK
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.OK.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }
                /// <summary>
                /// Converts the system exclamation icon into a bitmap and makes it transparent by
                /// colour.
                /// </summary>
                public static Image Warnung
                {
                    get
                    {
                        // SystemIcons hands out a shared icon; ToBitmap makes a new bitmap that
                        // the caller owns, so changing it does not touch the system icon.
                        Bitmap EinBild = SystemIcons.Exclamation.ToBitmap();
                        // MakeTransparent clears every pixel whose colour equals pixel (1, 1), so
                        // if that colour also appears inside the symbol, those pixels become
                        // transparent too.
                        EinBild.MakeTransparent(EinBild.GetPixel(1, 1));
                        return EinBild;
                    }
                }
                public static Image Fehler
                {
                    get
                    {
                        // SystemIcons.Warning and SystemIcons.Exclamation are the same Windows
                        // icon, so Fehler and Warnung return identical pictures.
                        Bitmap EinBild = SystemIcons.Warning.ToBitmap();
                        EinBild.MakeTransparent(EinBild.GetPixel(1, 1));
                        return EinBild;
                    }
                }
                public static Image Kritisch
                {
                    get
                    {
                        // Same conversion as Warnung, starting from the system error icon.
                        Bitmap EinBild = SystemIcons.Error.ToBitmap();
                        EinBild.MakeTransparent(EinBild.GetPixel(1, 1));
                        return EinBild;
                    }
                }
                public static Image Verboten
                {
                    get
                    {
                        // SystemIcons.Hand and SystemIcons.Error are the same Windows icon, so
                        // Verboten and Kritisch return identical pictures.
                        Bitmap EinBild = SystemIcons.Hand.ToBitmap();
                        EinBild.MakeTransparent(EinBild.GetPixel(1, 1));
                        return EinBild;
                    }
                }
                /// <summary>
                /// Settings icon from Einstellungen.png with LEER fallback.
                /// </summary>
                public static Image EinstellungenVornehmen
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Einstellungen.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }
                /// <summary>
                /// Same file as Images.BenutzerGesperrt, grouped here for message displays.
                /// </summary>
                public static Image BenutzerGesperrt
                {
                    get
                    {
                        Assembly _assembly = Assembly.GetExecutingAssembly();
                        Stream _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.BenutzerGesperrt.png");

                        if (_imageStream == null)
                        {
                            _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.LEER.png");
                        }

                        return Image.FromStream(_imageStream);
                    }
                }
            }

        }
         
        /// <summary>
        /// Maps measurement-kind codes to display names and icons. GetString has an enum overload
        /// and a nullable long overload that validates and forwards to it; one property per member
        /// returns the text directly, and the code enum sits at the end.
        /// </summary>
        public static class Messarten
        {
            

            /// <summary>
            /// Looks for an icon in two stages: first a file named after the kind, then a shared
            /// icon chosen by group, else the question-mark image. Any exception, including a null
            /// stream from a missing group file, makes the method return null.
            /// </summary>
            public static Image Icon(Lokalisierung.Messarten._enum in_Messart)
            {
                // Undefined values, such as a raw cast of 999, are replaced by Unbekannt for the
                // switch below, which then takes the default branch.
                Lokalisierung.Messarten._enum MessArt = Lokalisierung.Messarten._enum.Unbekannt;
                if (Enum.IsDefined(typeof(Lokalisierung.Messarten._enum), in_Messart))
                { 
                    MessArt = in_Messart;
                }

                try
                {
                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    // The first lookup uses the raw argument, not the normalized value: a defined
                    // member gives its name, while an undefined value's ToString gives digits,
                    // e.g. Lokalisierung.999.png. A file embedded under that exact name wins over
                    // the grouped icons.
                    Stream _imageStream = _assembly.GetManifestResourceStream(string.Format("Lokalisierung.{0}.png", in_Messart.ToString()));

                    // Only when no file named after the kind exists does the grouped mapping
                    // decide; embedding an Enthalpie.png would override the humidity icon for
                    // Enthalpie alone.
                    if (_imageStream == null)
                    {

                        // Kinds without a case here, such as pHWert, Frequenz or Zähler, get the
                        // question-mark image unless a file with their own name exists.
                        switch (MessArt)
                        {
                            case Lokalisierung.Messarten._enum.Temperatur:
                            case Lokalisierung.Messarten._enum.DifferenzTemperatur:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Temperatur.png");
                                break;
                            // Derived humidity values such as enthalpy, dew point and wet-bulb
                            // temperature share the relative-humidity icon.
                            case Lokalisierung.Messarten._enum.RelativeLuftfeuchtigkeit:
                            case Lokalisierung.Messarten._enum.FeuchteGehaltDerLuft:
                            case Lokalisierung.Messarten._enum.Enthalpie:
                            case Lokalisierung.Messarten._enum.TaupunktTemperatur:
                            case Lokalisierung.Messarten._enum.TaupunktAbstand:
                            case Lokalisierung.Messarten._enum.FeuchtkugelTemperatur:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.RelativeLuftfeuchteInProzent.png");
                                break;
                            case Lokalisierung.Messarten._enum.MaterialFeuchte:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.MaterialFeuchte.png");
                                break;
                            // Absolute humidity and water content share one icon, distinct from
                            // material moisture above.
                            case Lokalisierung.Messarten._enum.AbsoluteFeuchte:
                            case Lokalisierung.Messarten._enum.Wassergehalt:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.AbsoluteFeuchte.png");
                                break;

                            case Lokalisierung.Messarten._enum.Abstand:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Abstand.png");
                                break;
                            // Height and fill level share the fill-level icon, while Abstand has
                            // its own above.
                            case Lokalisierung.Messarten._enum.Höhe:
                            case Lokalisierung.Messarten._enum.Füllstand:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Füllstand.png");
                                break;

                            case Lokalisierung.Messarten._enum.Zeit:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Zeit.png");
                                break;
                            // Current and voltage share the standard-signal icon from
                            // Normsignal.png.
                            case Lokalisierung.Messarten._enum.Strom:
                            case Lokalisierung.Messarten._enum.Spannung:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Normsignal.png");
                                break;
                            // All eleven pressure variants, including minimum, maximum, difference
                            // and mean values, share Druck.png.
                            case Lokalisierung.Messarten._enum.AbsolutDruck:
                            case Lokalisierung.Messarten._enum.RelativDruck:
                            case Lokalisierung.Messarten._enum.MinimalDruckAbsolut:
                            case Lokalisierung.Messarten._enum.MaximalDruckAbsolut:
                            case Lokalisierung.Messarten._enum.MinimalDruckRelativ:
                            case Lokalisierung.Messarten._enum.MaximalDruckRelativ:
                            case Lokalisierung.Messarten._enum.DifferenzDruck:
                            case Lokalisierung.Messarten._enum.MinamalDruckDifferenz:
                            case Lokalisierung.Messarten._enum.MaximalDruckDifferenz:
                            case Lokalisierung.Messarten._enum.MittelwertDruckAbsolut:
                            case Lokalisierung.Messarten._enum.MittelwertDruckRelativ:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Druck.png");
                                break;
                            // Rotation speed and flow share the resource named Drezahl.png.
                            case Lokalisierung.Messarten._enum.Drehzahl:
                            case Lokalisierung.Messarten._enum.Strömung:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Drezahl.png");
                                break;
                            case Lokalisierung.Messarten._enum.Geschwindigkeit:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Geschwindigkeit.png");
                                break;
                            case Lokalisierung.Messarten._enum.Windrichtung:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Windrichtung.png");
                                break;
                            default:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Fragezeichen.png");
                                break;

                        }


                    }



                    // A null stream at this point, from a group file that is not embedded, makes
                    // Image.FromStream throw; the empty catch below turns that into a null result.
                    return Image.FromStream(_imageStream);

                }
                catch { }

                // Callers must handle null: it is returned whenever any lookup or decode fails,
                // and no exception ever leaves this method.
                return null; 

            }

            /// <summary>
            /// Returns the display name of a measurement kind from the typed Properties.Resources
            /// class, which has no en-GB retry of its own. Undefined values skip the switch and
            /// keep the Unbekannt text. Example: Messarten._enum.Zeit returns the Messart_Zeit
            /// entry, while (Messarten._enum)5 returns the Unbekannt text.
            /// </summary>
            public static string GetString(Lokalisierung.Messarten._enum in_enum)
            {
                string erg = Lokalisierung.Properties.Resources.Messart_Unbekannt ;

                // IsDefined accepts the enum value directly; a raw cast such as (_enum)5 fails
                // here because no member has value 5.
                if (Enum.IsDefined(typeof(Lokalisierung.Messarten._enum), in_enum))
                {
                    // Each case pairs member X with resource Messart_X; a new member needs both a
                    // case and a resource entry, otherwise it shows as Unbekannt.
                    switch (in_enum)
                    {
                        case Lokalisierung.Messarten._enum.Unbekannt                         :
                            erg = Lokalisierung.Properties.Resources.Messart_Unbekannt  ;
                            break;
                        case Lokalisierung.Messarten._enum.Temperatur                        :
                            erg = Lokalisierung.Properties.Resources.Messart_Temperatur ;
                            break;
                        case Lokalisierung.Messarten._enum.DifferenzTemperatur               :
                            erg = Lokalisierung.Properties.Resources.Messart_DifferenzTemperatur ;
                            break;
                        case Lokalisierung.Messarten._enum.RelativeLuftfeuchtigkeit          :
                            erg = Lokalisierung.Properties.Resources.Messart_RelativeLuftfeuchtigkeit ;
                            break;
                        case Lokalisierung.Messarten._enum.FeuchteGehaltDerLuft              :
                            erg = Lokalisierung.Properties.Resources.Messart_FeuchteGehaltDerLuft ;
                            break;
                        case Lokalisierung.Messarten._enum.Enthalpie                         :
                            erg = Lokalisierung.Properties.Resources.Messart_Enthalpie ;
                            break;
                        case Lokalisierung.Messarten._enum.TaupunktTemperatur                :
                            erg = Lokalisierung.Properties.Resources.Messart_TaupunktTemperatur ;
                            break;
                        case Lokalisierung.Messarten._enum.TaupunktAbstand                   :
                            erg = Lokalisierung.Properties.Resources.Messart_TaupunktAbstand ;
                            break;
                        case Lokalisierung.Messarten._enum.FeuchtkugelTemperatur             :
                            erg = Lokalisierung.Properties.Resources.Messart_FeuchtkugelTemperatur ;
                            break;
                        case Lokalisierung.Messarten._enum.MaterialFeuchte                   :
                            erg = Lokalisierung.Properties.Resources.Messart_MaterialFeuchte ;
                            break;
                        case Lokalisierung.Messarten._enum.AbsoluteFeuchte                   :
                            erg = Lokalisierung.Properties.Resources.Messart_AbsoluteFeuchte ;
                            break;
                        case Lokalisierung.Messarten._enum.Wassergehalt                      :
                            erg = Lokalisierung.Properties.Resources.Messart_Wassergehalt ;
                            break;
                        case Lokalisierung.Messarten._enum.AbsolutDruck                      :
                            erg = Lokalisierung.Properties.Resources.Messart_AbsolutDruck ;
                            break;
                        case Lokalisierung.Messarten._enum.RelativDruck                      :
                            erg = Lokalisierung.Properties.Resources.Messart_RelativDruck ;
                            break;
                        case Lokalisierung.Messarten._enum.MinimalDruckAbsolut               :
                            erg = Lokalisierung.Properties.Resources.Messart_MinimalDruckAbsolut ;
                            break;
                        case Lokalisierung.Messarten._enum.MaximalDruckAbsolut               :
                            erg = Lokalisierung.Properties.Resources.Messart_MaximalDruckAbsolut ;
                            break;
                        case Lokalisierung.Messarten._enum.MinimalDruckRelativ               :
                            erg = Lokalisierung.Properties.Resources.Messart_MinimalDruckRelativ ;
                            break;
                        case Lokalisierung.Messarten._enum.MaximalDruckRelativ                :
                            erg = Lokalisierung.Properties.Resources.Messart_MaximalDruckRelativ ;
                            break;
                        case Lokalisierung.Messarten._enum.DifferenzDruck                    :
                            erg = Lokalisierung.Properties.Resources.Messart_DifferenzDruck ;
                            break;
                        case Lokalisierung.Messarten._enum.MinamalDruckDifferenz             :
                            erg = Lokalisierung.Properties.Resources.Messart_MinamalDruckDifferenz ;
                            break;
                        case Lokalisierung.Messarten._enum.MaximalDruckDifferenz             :
                            erg = Lokalisierung.Properties.Resources.Messart_MaximalDruckDifferenz ;
                            break;
                        case Lokalisierung.Messarten._enum.FlüssigkeitsLeitfähigkeit         :
                            erg = Lokalisierung.Properties.Resources.Messart_FlüssigkeitsLeitfähigkeit ;
                            break;
                        case Lokalisierung.Messarten._enum.FlüssigkeitsWiderstand            :
                            erg = Lokalisierung.Properties.Resources.Messart_FlüssigkeitsWiderstand ;
                            break;
                        case Lokalisierung.Messarten._enum.Salinität                         :
                            erg = Lokalisierung.Properties.Resources.Messart_Salinität ;
                            break;
                        case Lokalisierung.Messarten._enum.FiltratTrockenRückstand           :
                            erg = Lokalisierung.Properties.Resources.Messart_FiltratTrockenRückstand ;
                            break;
                        case Lokalisierung.Messarten._enum.FlüssigkeitsLeitwert              :
                            erg = Lokalisierung.Properties.Resources.Messart_FlüssigkeitsLeitwert ;
                            break;
                        case Lokalisierung.Messarten._enum.SpezifischerFlüssigkeitsWiderstand:
                            erg = Lokalisierung.Properties.Resources.Messart_SpezifischerFlüssigkeitsWiderstand ;
                            break;
                        case Lokalisierung.Messarten._enum.pHWert                            :
                            erg = Lokalisierung.Properties.Resources.Messart_pHWert ;
                            break;
                        case Lokalisierung.Messarten._enum.RedoxPotential                    :
                            erg = Lokalisierung.Properties.Resources.Messart_RedoxPotential ;
                            break;
                        case Lokalisierung.Messarten._enum.RedoxPotentialWasserstoffelektrode:
                            erg = Lokalisierung.Properties.Resources.Messart_RedoxPotentialWasserstoffelektrode ;
                            break;
                        case Lokalisierung.Messarten._enum.rHWert                            :
                            erg = Lokalisierung.Properties.Resources.Messart_rHWert ;
                            break;
                        case Lokalisierung.Messarten._enum.SauerstoffPartialdruckGelöst      :
                            erg = Lokalisierung.Properties.Resources.Messart_SauerstoffPartialdruckGelöst ;
                            break;
                        case Lokalisierung.Messarten._enum.SauerstoffKonzentrationGelöst     :
                            erg = Lokalisierung.Properties.Resources.Messart_SauerstoffKonzentrationGelöst ;
                            break;
                        case Lokalisierung.Messarten._enum.SauerstoffSättigungGelöst         :
                            erg = Lokalisierung.Properties.Resources.Messart_SauerstoffSättigungGelöst ;
                            break;
                        case Lokalisierung.Messarten._enum.SauerstoffPartialdruckGasförmig   :
                            erg = Lokalisierung.Properties.Resources.Messart_SauerstoffPartialdruckGasförmig ;
                            break;
                        case Lokalisierung.Messarten._enum.SauerstoffKonzentrationGasförmig  :
                            erg = Lokalisierung.Properties.Resources.Messart_SauerstoffKonzentrationGasförmig ;
                            break;
                        case Lokalisierung.Messarten._enum.COKonzentrationGasförmig          :
                            erg = Lokalisierung.Properties.Resources.Messart_COKonzentrationGasförmig ;
                            break;
                        case Lokalisierung.Messarten._enum.CO2KonzentrationGasförmig         :
                            erg = Lokalisierung.Properties.Resources.Messart_CO2KonzentrationGasförmig ;
                            break;
                        case Lokalisierung.Messarten._enum.Abstand                          :
                            erg = Lokalisierung.Properties.Resources.Messart_Abstand;
                            break;
                        case Lokalisierung.Messarten._enum.Höhe                             :
                            erg = Lokalisierung.Properties.Resources.Messart_Höhe;
                            break;
                        case Lokalisierung.Messarten._enum.Füllstand                        :
                            erg = Lokalisierung.Properties.Resources.Messart_Füllstand;
                            break;
                        case Lokalisierung.Messarten._enum.Frequenz                         :
                            erg = Lokalisierung.Properties.Resources.Messart_Frequenz;
                            break;
                        case Lokalisierung.Messarten._enum.Drehzahl                         :
                            erg = Lokalisierung.Properties.Resources.Messart_Drehzahl;
                            break;
                        case Lokalisierung.Messarten._enum.Zähler                           :
                            erg = Lokalisierung.Properties.Resources.Messart_Zähler;
                            break;
                        case Lokalisierung.Messarten._enum.Impulse                          :
                            erg = Lokalisierung.Properties.Resources.Messart_Impulse;
                            break;
                        case Lokalisierung.Messarten._enum.MittelwertDruckAbsolut           :
                            erg = Lokalisierung.Properties.Resources.Messart_MittelwertDruckAbsolut;
                            break;
                        case Lokalisierung.Messarten._enum.MittelwertDruckRelativ           :
                            erg = Lokalisierung.Properties.Resources.Messart_MittelwertDruckRelativ;
                            break;
                        case Lokalisierung.Messarten._enum.Geschwindigkeit                  :
                            erg = Lokalisierung.Properties.Resources.Messart_Geschwindigkeit;
                            break;
                        case Lokalisierung.Messarten._enum.Strömung                         :
                            erg = Lokalisierung.Properties.Resources.Messart_Strömung;
                            break;
                        case Lokalisierung.Messarten._enum.Strom                            :
                            erg = Lokalisierung.Properties.Resources.Messart_Strom;
                            break;
                        case Lokalisierung.Messarten._enum.Spannung                         :
                            erg = Lokalisierung.Properties.Resources.Messart_Spannung;
                            break;
                        case Lokalisierung.Messarten._enum.Widerstand                       :
                            erg = Lokalisierung.Properties.Resources.Messart_Widerstand;
                            break;
                        case Lokalisierung.Messarten._enum.Leitwert                         :
                            erg = Lokalisierung.Properties.Resources.Messart_Leitwert;
                            break;
                        case Lokalisierung.Messarten._enum.Leitfähigkeit                    :
                            erg = Lokalisierung.Properties.Resources.Messart_Leitfähigkeit;
                            break;
                        case Lokalisierung.Messarten._enum.Windrichtung                     :
                            erg = Lokalisierung.Properties.Resources.Messart_Windrichtung;
                            break;
                        case Lokalisierung.Messarten._enum.Kohlenoxyhämoglobin              :
                            erg = Lokalisierung.Properties.Resources.Messart_Kohlenoxyhämoglobin;
                            break;
                        case Lokalisierung.Messarten._enum.SchnittstellenBetrieb            :
                            erg = Lokalisierung.Properties.Resources.Messart_SchnittstellenBetrieb;
                            break;
                        case Lokalisierung.Messarten._enum.Zeit                             :
                            erg = Lokalisierung.Properties.Resources.Messart_Zeit;
                            break;
                        // Every member of the enum shown has a case, so this branch is reached
                        // only if a member is added without one.
                        default:
                             erg = Lokalisierung.Properties.Resources.Messart_Unbekannt ;
                            break;
                    }
                }

                // Never null as long as the resource entries exist; the starting value guarantees
                // a text even for undefined codes.
                return erg;  
            }

            /// <summary>
            /// Entry point for codes held as a nullable long. Null or an undefined number gives the
            /// Unbekannt text; a defined number is cast and handed to the enum overload. Example:
            /// 20 returns the AbsolutDruck text, while 19 returns Unbekannt because no member has
            /// that value.
            /// </summary>
            public static string GetString(Nullable<long> in_i64_MessartenCode)
            {
                string erg = Lokalisierung.Properties.Resources.Messart_Unbekannt;
                // HasValue is checked first, so only a real long is boxed; IsDefined accepts it
                // because long is the enum's underlying type, whereas a boxed int would make
                // IsDefined throw ArgumentException.
                if (in_i64_MessartenCode.HasValue && Enum.IsDefined(typeof(Lokalisierung.Messarten._enum), in_i64_MessartenCode))
                {
                    return GetString((Messarten._enum)in_i64_MessartenCode.Value);
                }


                return erg;
            }
            /// <summary>
            /// Direct accessors, one per member; they skip validation and the Unbekannt default and
            /// read the same Properties.Resources entries that the switch in GetString uses.
            /// </summary>
            public static string Unbekannt                         { get { return Lokalisierung.Properties.Resources.Messart_Unbekannt  ;} }
            public static string Temperatur                        { get { return Lokalisierung.Properties.Resources.Messart_Temperatur ; } }
            public static string DifferenzTemperatur               { get { return Lokalisierung.Properties.Resources.Messart_DifferenzTemperatur ; } }
            public static string RelativeLuftfeuchtigkeit          { get { return Lokalisierung.Properties.Resources.Messart_RelativeLuftfeuchtigkeit ; } }
            public static string FeuchteGehaltDerLuft              { get { return Lokalisierung.Properties.Resources.Messart_FeuchteGehaltDerLuft ; } }
            public static string Enthalpie                         { get { return Lokalisierung.Properties.Resources.Messart_Enthalpie ; } }
            public static string TaupunktTemperatur                { get { return Lokalisierung.Properties.Resources.Messart_TaupunktTemperatur ; } }
            public static string TaupunktAbstand                   { get { return Lokalisierung.Properties.Resources.Messart_TaupunktAbstand ; } }
            public static string FeuchtkugelTemperatur             { get { return Lokalisierung.Properties.Resources.Messart_FeuchtkugelTemperatur ; } }
            public static string MaterialFeuchte                   { get { return Lokalisierung.Properties.Resources.Messart_MaterialFeuchte ; } }
            public static string AbsoluteFeuchte                   { get { return Lokalisierung.Properties.Resources.Messart_AbsoluteFeuchte ; } }
            public static string Wassergehalt                      { get { return Lokalisierung.Properties.Resources.Messart_Wassergehalt ; } }
            public static string AbsolutDruck                      { get { return Lokalisierung.Properties.Resources.Messart_AbsolutDruck ; } }
            public static string RelativDruck                      { get { return Lokalisierung.Properties.Resources.Messart_RelativDruck ; } }
            public static string MinimalDruckAbsolut               { get { return Lokalisierung.Properties.Resources.Messart_MinimalDruckAbsolut ; } }
            public static string MaximalDruckAbsolut               { get { return Lokalisierung.Properties.Resources.Messart_MaximalDruckAbsolut ; } }
            public static string MinimalDruckRelativ               { get { return Lokalisierung.Properties.Resources.Messart_MinimalDruckRelativ ; } }
            public static string MaximalDruckRelativ               { get { return Lokalisierung.Properties.Resources.Messart_MaximalDruckRelativ ; } }
            public static string DifferenzDruck                    { get { return Lokalisierung.Properties.Resources.Messart_DifferenzDruck ; } }
            public static string MinamalDruckDifferenz             { get { return Lokalisierung.Properties.Resources.Messart_MinamalDruckDifferenz ; } }
            public static string MaximalDruckDifferenz             { get { return Lokalisierung.Properties.Resources.Messart_MaximalDruckDifferenz ; } }
            public static string FlüssigkeitsLeitfähigkeit         { get { return Lokalisierung.Properties.Resources.Messart_FlüssigkeitsLeitfähigkeit ; } }
            public static string FlüssigkeitsWiderstand            { get { return Lokalisierung.Properties.Resources.Messart_FlüssigkeitsWiderstand ; } }
            public static string Salinität                         { get { return Lokalisierung.Properties.Resources.Messart_Salinität ; } }
            public static string FiltratTrockenRückstand           { get { return Lokalisierung.Properties.Resources.Messart_FiltratTrockenRückstand ; } }
            public static string FlüssigkeitsLeitwert              { get { return Lokalisierung.Properties.Resources.Messart_FlüssigkeitsLeitwert ; } }
            public static string SpezifischerFlüssigkeitsWiderstand { get { return Lokalisierung.Properties.Resources.Messart_SpezifischerFlüssigkeitsWiderstand ; } }
            public static string pHWert                            { get { return Lokalisierung.Properties.Resources.Messart_pHWert ; } }
            public static string RedoxPotential                    { get { return Lokalisierung.Properties.Resources.Messart_RedoxPotential ; } }
            public static string RedoxPotentialWasserstoffelektrode { get { return Lokalisierung.Properties.Resources.Messart_RedoxPotentialWasserstoffelektrode ; } }
            public static string rHWert                            { get { return Lokalisierung.Properties.Resources.Messart_rHWert ; } }
            public static string SauerstoffPartialdruckGelöst      { get { return Lokalisierung.Properties.Resources.Messart_SauerstoffPartialdruckGelöst ; } }
            public static string SauerstoffKonzentrationGelöst     { get { return Lokalisierung.Properties.Resources.Messart_SauerstoffKonzentrationGelöst ; } }
            public static string SauerstoffSättigungGelöst         { get { return Lokalisierung.Properties.Resources.Messart_SauerstoffSättigungGelöst ; } }
            public static string SauerstoffPartialdruckGasförmig   { get { return Lokalisierung.Properties.Resources.Messart_SauerstoffPartialdruckGasförmig ; } }
            public static string SauerstoffKonzentrationGasförmig  { get { return Lokalisierung.Properties.Resources.Messart_SauerstoffKonzentrationGasförmig ; } }
            public static string COKonzentrationGasförmig          { get { return Lokalisierung.Properties.Resources.Messart_COKonzentrationGasförmig ; } }
            public static string CO2KonzentrationGasförmig         { get { return Lokalisierung.Properties.Resources.Messart_CO2KonzentrationGasförmig ; } }
            public static string Abstand                           { get { return Lokalisierung.Properties.Resources.Messart_Abstand ; } }
            public static string Höhe                              { get { return Lokalisierung.Properties.Resources.Messart_Höhe ; } }
            public static string Füllstand                         { get { return Lokalisierung.Properties.Resources.Messart_Füllstand ; } }
            public static string Frequenz                          { get { return Lokalisierung.Properties.Resources.Messart_Frequenz ; } }
            public static string Drehzahl                          { get { return Lokalisierung.Properties.Resources.Messart_Drehzahl ; } }
            public static string Zähler                            { get { return Lokalisierung.Properties.Resources.Messart_Zähler ; } }
            public static string Impulse                           { get { return Lokalisierung.Properties.Resources.Messart_Impulse; } }
            public static string MittelwertDruckAbsolut            { get { return Lokalisierung.Properties.Resources.Messart_MittelwertDruckAbsolut ; } }
            public static string MittelwertDruckRelativ            { get { return Lokalisierung.Properties.Resources.Messart_MittelwertDruckRelativ ; } }
            public static string Geschwindigkeit                   { get { return Lokalisierung.Properties.Resources.Messart_Geschwindigkeit ; } }
            public static string Strömung                          { get { return Lokalisierung.Properties.Resources.Messart_Strömung ; } }
            public static string Strom                             { get { return Lokalisierung.Properties.Resources.Messart_Strom ; } }
            public static string Spannung                          { get { return Lokalisierung.Properties.Resources.Messart_Spannung ; } }
            public static string Widerstand                        { get { return Lokalisierung.Properties.Resources.Messart_Widerstand ; } }
            public static string Leitwert                          { get { return Lokalisierung.Properties.Resources.Messart_Leitwert ; } }
            public static string Leitfähigkeit                     { get { return Lokalisierung.Properties.Resources.Messart_Leitfähigkeit ; } }
            public static string Windrichtung                      { get { return Lokalisierung.Properties.Resources.Messart_Windrichtung ; } }
            public static string Kohlenoxyhämoglobin               { get { return Lokalisierung.Properties.Resources.Messart_Kohlenoxyhämoglobin ; } }
            public static string SchnittstellenBetrieb             { get { return Lokalisierung.Properties.Resources.Messart_SchnittstellenBetrieb ; } }
            public static string Zeit                              { get { return Lokalisierung.Properties.Resources.Messart_Zeit ; } }

            /// <summary>
            /// Measurement-kind codes stored as long. The values are sparse and grouped roughly by
            /// tens, so only listed numbers are valid, and every lookup above checks IsDefined
            /// before use. Changing a value changes which stored code maps to which text and icon.
            /// </summary>
            public enum _enum : long
            {
                /// <summary>
                /// Unbekannte Einheit wird i.d.R. durch andere Einheiten dargestellt.
                /// </summary>
                Unbekannt = 0,
                /// <summary>
                /// 001 - Kelvin, o.a.
                /// </summary>
                Temperatur = 1,
                /// <summary>
                /// 002 - Kelvin, °C, °F, o.a.
                /// </summary>
                DifferenzTemperatur = 2,
                /// <summary>
                /// 10 - %, o.a.
                /// </summary>
                RelativeLuftfeuchtigkeit = 10,
                /// <summary>
                ///  11 - %, o.a.
                /// </summary>
                FeuchteGehaltDerLuft = 11,
                /// <summary>
                /// 12 - kW/kg, o.a.
                /// </summary>
                Enthalpie = 12,
                /// <summary>
                /// 13 - Kelvin, °C, °F, o.a.
                /// </summary>
                TaupunktTemperatur = 13,
                /// <summary>
                /// 14 - Meter, o.a.
                /// </summary>
                TaupunktAbstand = 14,
                /// <summary>
                ///15 - Kelvin, °C, °F, o.a.
                /// </summary>
                FeuchtkugelTemperatur = 15,
                /// <summary>
                /// 16 -  %, o.a.
                /// </summary>
                MaterialFeuchte = 16,
                /// <summary>
                ///  17 - g/m³, mg/l, g/kg, o.a.
                /// </summary>
                AbsoluteFeuchte = 17,
                /// <summary>
                ///  18 - mg/kg, mg/l, g/m³, g/kg, o.a.
                /// </summary>
                Wassergehalt = 18,
                /// <summary>
                ///  20 - Bar, mBar, Pa, kPa, PSI, atm, o.a.
                /// </summary>
                AbsolutDruck = 20,
                /// <summary>
                ///  21 - Bar, mBar, Pa, kPa, PSI, atm, o.a.
                /// </summary>
                RelativDruck = 21,
                /// <summary>
                /// 22 - Bar, mBar, Pa, kPa, PSI, atm, o.a.
                /// </summary>
                MinimalDruckAbsolut = 22,
                /// <summary>
                /// 23 - Bar, mBar, Pa, kPa, PSI, atm, o.a.
                /// </summary>
                MaximalDruckAbsolut = 23,
                /// <summary>
                /// 24 - Bar, mBar, Pa, kPa, PSI, atm, o.a.
                /// </summary>
                MinimalDruckRelativ = 24,
                /// <summary>
                /// 25 - Bar, mBar, Pa, kPa, PSI, atm, o.a.
                /// </summary>
                MaximalDruckRelativ = 25,
                /// <summary>
                /// 26 - Bar, mBar, Pa, kPa, PSI, atm, o.a.
                /// </summary>
                DifferenzDruck = 26,
                /// <summary>
                ///  27 - Bar, mBar, Pa, kPa, PSI, atm, o.a.
                /// </summary>
                MinamalDruckDifferenz = 27,
                /// <summary>
                ///  28 - Bar, mBar, Pa, kPa, PSI, atm, o.a.
                /// </summary>
                MaximalDruckDifferenz = 28,
                /// <summary>
                ///  30 - mS/m, µS/m , S/cm, uS/cm, o.a.
                /// </summary>
                FlüssigkeitsLeitfähigkeit = 30,
                /// <summary>
                ///  31 - Ohm*cm, o.a.
                /// </summary>
                FlüssigkeitsWiderstand = 31,
                /// <summary>
                ///  32 - % ,mg/l o.a.
                /// </summary>
                Salinität = 32,
                /// <summary>
                ///  33 - mg/l o.a.
                /// </summary>
                FiltratTrockenRückstand = 33,
                /// <summary>
                ///  34 - mS/m, µS/m , S/cm, uS/cm, o.a.
                /// </summary>
                FlüssigkeitsLeitwert = 34,
                /// <summary>
                ///  35 - S/nn, o.a.
                /// </summary>
                SpezifischerFlüssigkeitsWiderstand = 35,
                /// <summary>
                ///  40 - pH, o.a.
                /// </summary>
                pHWert = 40,
                /// <summary>
                ///  41 - mV, o.a.
                /// </summary>
                RedoxPotential = 41,
                /// <summary>
                ///  42 - mV, o.a.
                /// </summary>
                RedoxPotentialWasserstoffelektrode = 42,
                /// <summary>
                ///  43 - mV, o.a.
                /// </summary>
                rHWert = 43,
                /// <summary>
                /// 50 - % ,mbar, Pa, hPa, kPa, PSI, atm, o.a.
                /// </summary>
                SauerstoffPartialdruckGelöst = 50,
                /// <summary>
                ///  51 - % ,mg/l, mg/kg, µg/l, %ppm, o.a.
                /// </summary>
                SauerstoffKonzentrationGelöst = 51,
                /// <summary>
                ///  52 - % ,mbar, Pa, hPa, kPa, PSI, atm, o.a.
                /// </summary>
                SauerstoffSättigungGelöst = 52,
                /// <summary>
                ///  53 - % ,mbar, Pa, hPa, kPa, PSI, atm, o.a.
                /// </summary>
                SauerstoffPartialdruckGasförmig = 53,
                /// <summary>
                ///  54 - % ,mg/l, mg/kg, µg/l, %ppm, o.a.
                /// </summary>
                SauerstoffKonzentrationGasförmig = 54,
                /// <summary>
                ///  60 - % ,mbar, Pa, hPa, kPa, PSI, atm, o.a.
                /// </summary>
                COKonzentrationGasförmig = 60,
                /// <summary>
                ///  61 - % ,mbar, Pa, hPa, kPa, PSI, atm, o.a.
                /// </summary>
                CO2KonzentrationGasförmig = 61,
                /// <summary>
                /// 070 - Meter, mm, o.a.
                /// </summary>
                Abstand = 70,
                /// <summary>
                /// 071 - Meter, mm, o.a.
                /// </summary>
                Höhe = 71,
                /// <summary>
                /// 072 - Meter, mm, o.a.
                /// </summary>
                Füllstand = 72,
                /// <summary>
                ///  100 - Hz, o.a.
                /// </summary>
                Frequenz = 100,
                /// <summary>
                /// 101 - T/min, o.a.
                /// </summary>
                Drehzahl = 101,
                /// <summary>
                /// 102 - Impulse, o.a.
                /// </summary>
                Zähler = 102,
                /// <summary>
                ///  103 - Impulse, o.a.
                /// </summary>
                Impulse = 103,
                /// <summary>
                ///  110 - ,mbar, Pa, hPa, kPa, PSI, atm, o.a.
                /// </summary>
                MittelwertDruckAbsolut = 110,
                /// <summary>
                ///  111 - ,mbar, Pa, hPa, kPa, PSI, atm, o.a.
                /// </summary>
                MittelwertDruckRelativ = 111,
                /// <summary>
                ///  120 -  m/s,  km/h, o.a.
                /// </summary>
                Geschwindigkeit = 120,
                /// <summary>
                ///  140 - m³/s, m³/min, m³/h, l/s, l/min, l/h, o.a.
                /// </summary>
                Strömung = 140,
                /// <summary>
                ///  160 - A, mA,uA, o.a.
                /// </summary>
                Strom = 160,
                /// <summary>
                ///  180 - V, mV, uV, o.a.
                /// </summary>
                Spannung = 180,
                /// <summary>
                ///  200 - W, oder o.a.
                /// </summary>
                Widerstand = 200,
                /// <summary>
                ///  220 - mS, o.a.
                /// </summary>
                Leitwert = 220,
                /// <summary>
                /// 221 -  mS/cm, o.a.
                /// </summary>
                Leitfähigkeit = 221,
                /// <summary>
                ///  223 - ° , o.a.
                /// </summary>
                Windrichtung = 223,
                /// <summary>
                ///  225 - % , o.a.
                /// </summary>
                Kohlenoxyhämoglobin = 225,
                /// <summary>
                ///  239 - Schnittstelle Fremdmodul (DCD-Interface-Monitor), o.a.
                /// </summary>
                SchnittstellenBetrieb = 239,
                /// <summary>
                ///  1000 - Sekunde, o.a.
                /// </summary>
                Zeit = 1000,



            }

        }
        
        /// <summary>
        /// Same pattern as Messarten for unit codes: validated GetString overloads, an Icon lookup,
        /// one text property per unit and the code enum at the end.
        /// </summary>
        public static class Einheiten
        {
            /// <summary>
            /// Undefined values skip the switch and keep the Einheit_Unbekannt text; defined values
            /// are mapped one to one to their resource entry.
            /// </summary>
            public static string GetString(Lokalisierung.Einheiten._enum  in_enum)
            {
                string erg = Lokalisierung.Properties.Resources.Einheit_Unbekannt;
                if (Enum.IsDefined(typeof(Lokalisierung.Einheiten._enum), in_enum))
                {
                    // Each member X maps to resource Einheit_X; adding a unit needs a member, a
                    // case here and a resource entry.
                    switch (in_enum)
                    {
                        case Lokalisierung.Einheiten._enum.Unbekannt:
                            erg = Lokalisierung.Properties.Resources.Einheit_Unbekannt;
                            break;
                        case Lokalisierung.Einheiten._enum.Celsius:
                            erg = Lokalisierung.Properties.Resources.Einheit_Celsius;
                            break;
                        case Lokalisierung.Einheiten._enum.Fahrenheit:
                            erg = Lokalisierung.Properties.Resources.Einheit_Fahrenheit;
                            break;
                        case Lokalisierung.Einheiten._enum.Kelvin:
                            erg = Lokalisierung.Properties.Resources.Einheit_Kelvin;
                            break;
                        case Lokalisierung.Einheiten._enum.RelativeLuftfeuchtigkeitInProzent:
                            erg = Lokalisierung.Properties.Resources.Einheit_RelativeLuftfeuchtigkeitInProzent;
                            break;
                        // inHG0 and inHG60 are two distinct codes, 18 and 19, each with its own
                        // text.
                        case Lokalisierung.Einheiten._enum.inHG0:
                            erg = Lokalisierung.Properties.Resources.Einheit_inHG0;
                            break;
                        case Lokalisierung.Einheiten._enum.inHG60:
                            erg = Lokalisierung.Properties.Resources.Einheit_inHG60;
                            break;
                        case Lokalisierung.Einheiten._enum.Bar:
                            erg = Lokalisierung.Properties.Resources.Einheit_Bar;
                            break;
                        case Lokalisierung.Einheiten._enum.mbar:
                            erg = Lokalisierung.Properties.Resources.Einheit_mbar;
                            break;
                        case Lokalisierung.Einheiten._enum.Pascal:
                            erg = Lokalisierung.Properties.Resources.Einheit_Pascal;
                            break;
                        case Lokalisierung.Einheiten._enum.HektoPascal:
                            erg = Lokalisierung.Properties.Resources.Einheit_HektoPascal;
                            break;
                        case Lokalisierung.Einheiten._enum.KiloPascal:
                            erg = Lokalisierung.Properties.Resources.Einheit_KiloPascal;
                            break;
                        case Lokalisierung.Einheiten._enum.MegaPascal:
                            erg = Lokalisierung.Properties.Resources.Einheit_MegaPascal;
                            break;
                        case Lokalisierung.Einheiten._enum.kg_pro_cm2:
                            erg = Lokalisierung.Properties.Resources.Einheit_kg_pro_cm2;
                            break;
                        case Lokalisierung.Einheiten._enum.mmHg:
                            erg = Lokalisierung.Properties.Resources.Einheit_mmHg;
                            break;
                        case Lokalisierung.Einheiten._enum.PSI:
                            erg = Lokalisierung.Properties.Resources.Einheit_PSI;
                            break;
                        case Lokalisierung.Einheiten._enum.mmH2O:
                            erg = Lokalisierung.Properties.Resources.Einheit_mmH2O;
                            break;
                        case Lokalisierung.Einheiten._enum.SiemensProCentimeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_SiemensProCentimeter;
                            break;
                        case Lokalisierung.Einheiten._enum.MilliSiemensProCentimeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_MilliSiemensProCentimeter;
                            break;
                        case Lokalisierung.Einheiten._enum.MicroSiemensProCentimeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_MicroSiemensProCentimeter;
                            break;
                        case Lokalisierung.Einheiten._enum.pH:
                            erg = Lokalisierung.Properties.Resources.Einheit_pH;
                            break;
                        case Lokalisierung.Einheiten._enum.rH:
                            erg = Lokalisierung.Properties.Resources.Einheit_rH;
                            break;
                        case Lokalisierung.Einheiten._enum.SauersteoffMilligramProLiter:
                            erg = Lokalisierung.Properties.Resources.Einheit_SauersteoffMilligramProLiter;
                            break;
                        case Lokalisierung.Einheiten._enum.SausertoffSättigungInProzent:
                            erg = Lokalisierung.Properties.Resources.Einheit_SausertoffSättigungInProzent;
                            break;
                        case Lokalisierung.Einheiten._enum.SausertoffProzent:
                            erg = Lokalisierung.Properties.Resources.Einheit_SausertoffProzent;
                            break;
                        case Lokalisierung.Einheiten._enum.UmdrehungenProMinute:
                            erg = Lokalisierung.Properties.Resources.Einheit_UmdrehungenProMinute;
                            break;
                        case Lokalisierung.Einheiten._enum.Hertz:
                            erg = Lokalisierung.Properties.Resources.Einheit_Hertz;
                            break;
                        case Lokalisierung.Einheiten._enum.Impulse:
                            erg = Lokalisierung.Properties.Resources.Einheit_Impulse;
                            break;
                        case Lokalisierung.Einheiten._enum.MeterProSekunde:
                            erg = Lokalisierung.Properties.Resources.Einheit_MeterProSekunde;
                            break;
                        case Lokalisierung.Einheiten._enum.KilometerProStunde:
                            erg = Lokalisierung.Properties.Resources.Einheit_KilometerProStunde;
                            break;
                        case Lokalisierung.Einheiten._enum.MilliMeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_MilliMeter;
                            break;
                        case Lokalisierung.Einheiten._enum.Meter:
                            erg = Lokalisierung.Properties.Resources.Einheit_Meter;
                            break;
                        case Lokalisierung.Einheiten._enum.Inch:
                            erg = Lokalisierung.Properties.Resources.Einheit_Inch;
                            break;
                        case Lokalisierung.Einheiten._enum.Fuss:
                            erg = Lokalisierung.Properties.Resources.Einheit_Fuss;
                            break;
                        case Lokalisierung.Einheiten._enum.CentiMeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_CentiMeter;
                            break;
                        case Lokalisierung.Einheiten._enum.KiloMeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_KiloMeter;
                            break;
                        case Lokalisierung.Einheiten._enum.LiterProSekunde:
                            erg = Lokalisierung.Properties.Resources.Einheit_LiterProSekunde;
                            break;
                        case Lokalisierung.Einheiten._enum.LiterProStunde:
                            erg = Lokalisierung.Properties.Resources.Einheit_LiterProStunde;
                            break;
                        case Lokalisierung.Einheiten._enum.LiterProMinute:
                            erg = Lokalisierung.Properties.Resources.Einheit_LiterProMinute;
                            break;
                        case Lokalisierung.Einheiten._enum.KubikMeterProSekunde:
                            erg = Lokalisierung.Properties.Resources.Einheit_KubikMeterProSekunde;
                            break;
                        case Lokalisierung.Einheiten._enum.KubikMeterProMinute:
                            erg = Lokalisierung.Properties.Resources.Einheit_KubikMeterProMinute;
                            break;
                        case Lokalisierung.Einheiten._enum.KubikMeterProStunde:
                            erg = Lokalisierung.Properties.Resources.Einheit_KubikMeterProStunde;
                            break;
                        case Lokalisierung.Einheiten._enum.Gramm:
                            erg = Lokalisierung.Properties.Resources.Einheit_Gramm;
                            break;
                        case Lokalisierung.Einheiten._enum.KiloGramm:
                            erg = Lokalisierung.Properties.Resources.Einheit_KiloGramm;
                            break;
                        case Lokalisierung.Einheiten._enum.Newton:
                            erg = Lokalisierung.Properties.Resources.Einheit_Newton;
                            break;
                        case Lokalisierung.Einheiten._enum.NewtonMeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_NewtonMeter;
                            break;
                        case Lokalisierung.Einheiten._enum.Tonne:
                            erg = Lokalisierung.Properties.Resources.Einheit_Tonne;
                            break;
                        case Lokalisierung.Einheiten._enum.Ampere:
                            erg = Lokalisierung.Properties.Resources.Einheit_Ampere;
                            break;
                        case Lokalisierung.Einheiten._enum.MilliAmpere:
                            erg = Lokalisierung.Properties.Resources.Einheit_MilliAmpere;
                            break;
                        case Lokalisierung.Einheiten._enum.MicroAmpere:
                            erg = Lokalisierung.Properties.Resources.Einheit_MicroAmpere;
                            break;
                        case Lokalisierung.Einheiten._enum.Volt:
                            erg = Lokalisierung.Properties.Resources.Einheit_Volt;
                            break;
                        case Lokalisierung.Einheiten._enum.MilliVolt:
                            erg = Lokalisierung.Properties.Resources.Einheit_MilliVolt;
                            break;
                        case Lokalisierung.Einheiten._enum.MicroVolt:
                            erg = Lokalisierung.Properties.Resources.Einheit_MicroVolt;
                            break;
                        case Lokalisierung.Einheiten._enum.Watt:
                            erg = Lokalisierung.Properties.Resources.Einheit_Watt;
                            break;
                        case Lokalisierung.Einheiten._enum.KiloWatt:
                            erg = Lokalisierung.Properties.Resources.Einheit_KiloWatt;
                            break;
                        case Lokalisierung.Einheiten._enum.WattStunden:
                            erg = Lokalisierung.Properties.Resources.Einheit_WattStunden;
                            break;
                        case Lokalisierung.Einheiten._enum.KiloWattStunden:
                            erg = Lokalisierung.Properties.Resources.Einheit_KiloWattStunden;
                            break;
                        case Lokalisierung.Einheiten._enum.WattStundenProQuadratmeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_WattStundenProQuadratmeter;
                            break;
                        case Lokalisierung.Einheiten._enum.MilliOhm:
                            erg = Lokalisierung.Properties.Resources.Einheit_MilliOhm;
                            break;
                        case Lokalisierung.Einheiten._enum.Ohm:
                            erg = Lokalisierung.Properties.Resources.Einheit_Ohm;
                            break;
                        case Lokalisierung.Einheiten._enum.KiloOhm:
                            erg = Lokalisierung.Properties.Resources.Einheit_KiloOhm;
                            break;
                        case Lokalisierung.Einheiten._enum.MegaOhm:
                            erg = Lokalisierung.Properties.Resources.Einheit_MegaOhm;
                            break;
                        case Lokalisierung.Einheiten._enum.KiloOhmCentiMeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_KiloOhmCentiMeter;
                            break;
                        case Lokalisierung.Einheiten._enum.MegaOhmCentiMeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_MegaOhmCentiMeter;
                            break;
                        case Lokalisierung.Einheiten._enum.Prozent:
                             erg = Lokalisierung.Properties.Resources.Einheit_Prozent;
                             break;
                        case Lokalisierung.Einheiten._enum.Grad:
                             erg = Lokalisierung.Properties.Resources.Einheit_Grad;
                             break;
                        case Lokalisierung.Einheiten._enum.PartsPerMillion:
                            erg = Lokalisierung.Properties.Resources.Einheit_PartsPerMillion;
                            break;
                        case Lokalisierung.Einheiten._enum.PartsPerBillion:
                            erg = Lokalisierung.Properties.Resources.Einheit_PartsPerBillion;
                            break;
                        case Lokalisierung.Einheiten._enum.GrammProKiloGramm:
                            erg = Lokalisierung.Properties.Resources.Einheit_GrammProKiloGramm;
                            break;
                        case Lokalisierung.Einheiten._enum.GrammProKubikmeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_GrammProKubikmeter;
                            break;
                        case Lokalisierung.Einheiten._enum.MilliGrammProKubikmeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_MilliGrammProKubikmeter;
                            break;
                        case Lokalisierung.Einheiten._enum.MicroGrammProKubikmeter:
                            erg = Lokalisierung.Properties.Resources.Einheit_MicroGrammProKubikmeter;
                            break;
                        case Lokalisierung.Einheiten._enum.KiloJouleProKiloGramm:
                            erg = Lokalisierung.Properties.Resources.Einheit_KiloJouleProKiloGramm;
                            break;
                        case Lokalisierung.Einheiten._enum.KiloKalorieProKiloGramm:
                            erg = Lokalisierung.Properties.Resources.Einheit_KiloKalorieProKiloGramm;
                            break;
                        case Lokalisierung.Einheiten._enum.MilliGrammProLiter:
                            erg = Lokalisierung.Properties.Resources.Einheit_MilliGrammProLiter;
                            break;
                        case Lokalisierung.Einheiten._enum.GrammProLiter:
                            erg = Lokalisierung.Properties.Resources.Einheit_GrammProLiter;
                            break;
                        case Lokalisierung.Einheiten._enum.dB:
                            erg = Lokalisierung.Properties.Resources.Einheit_dB;
                            break;
                        case Lokalisierung.Einheiten._enum.dBm:
                            erg = Lokalisierung.Properties.Resources.Einheit_dBm;
                            break;
                        case Lokalisierung.Einheiten._enum.dBA:
                            erg =  Lokalisierung.Properties.Resources.Einheit_dBA ;
                            break;
                        case Lokalisierung.Einheiten._enum.MicroSekunde:
                            erg =  Lokalisierung.Properties.Resources.Einheit_MicroSekunde ;
                            break;
                        case Lokalisierung.Einheiten._enum.MilliSekunde:
                            erg =  Lokalisierung.Properties.Resources.Einheit_MilliSekunde ;
                            break;
                        case Lokalisierung.Einheiten._enum.Sekunde:
                            erg =  Lokalisierung.Properties.Resources.Einheit_Sekunde ;
                            break;
                        case Lokalisierung.Einheiten._enum.Minute:
                            erg =  Lokalisierung.Properties.Resources.Einheit_Minute ;
                            break;
                        case Lokalisierung.Einheiten._enum.Stunde:
                            erg =  Lokalisierung.Properties.Resources.Einheit_Stunde ;
                            break;
                        case Lokalisierung.Einheiten._enum.Tag:
                            erg =  Lokalisierung.Properties.Resources.Einheit_Tag ;
                            break;
                        case Lokalisierung.Einheiten._enum.Monat:
                            erg =  Lokalisierung.Properties.Resources.Einheit_Monat ;
                            break;
                        case Lokalisierung.Einheiten._enum.Jahr:
                            erg =  Lokalisierung.Properties.Resources.Einheit_Jahr ;
                            break;
                        // Reached only for a defined member without a case; every member of the
                        // enum shown has one.
                        default:
                            erg = Lokalisierung.Properties.Resources.Einheit_Unbekannt ;
                            break;
                    }
                }

                return erg;
            }
            /// <summary>
            /// Example: 202 yields the Sekunde text, 208 yields the Unbekannt text because no
            /// member has that value, and null yields the Unbekannt text without any lookup.
            /// </summary>
            public static string GetString(Nullable<long> in_i64_EinheitenCode)
            {
                string erg = Lokalisierung.Properties.Resources.Einheit_Unbekannt;
                // The long matches the enum's underlying type, so IsDefined accepts the boxed
                // value without throwing.
                if (in_i64_EinheitenCode.HasValue && Enum.IsDefined(typeof(Lokalisierung.Einheiten._enum), in_i64_EinheitenCode))
                {
                    return GetString((Einheiten._enum) in_i64_EinheitenCode.Value); 
                }


                return erg;
            }

            /// <summary>
            /// Direct accessors for the first three units and the unknown text; the remaining units
            /// follow after Icon, all reading the resource without validation.
            /// </summary>
            public static string Unbekannt { get { return Lokalisierung.Properties.Resources.Einheit_Unbekannt; } }
            public static string Kelvin { get { return Lokalisierung.Properties.Resources.Einheit_Kelvin; } }
            public static string Celsius { get { return Lokalisierung.Properties.Resources.Einheit_Celsius; } }
            public static string Fahrenheit { get { return Lokalisierung.Properties.Resources.Einheit_Fahrenheit; } }

            /// <summary>
            /// Same two-stage lookup as Messarten.Icon: a file named after the unit first, then a
            /// group icon chosen by the normalized unit, else the question-mark image. Any failure
            /// returns null instead of throwing.
            /// </summary>
            public static Image Icon( Lokalisierung.Einheiten._enum in_Einheit)
            {
                try
                {
                    // Normalization happens inside the try here; neither IsDefined nor the
                    // assignment can throw, so the outcome matches Messarten.Icon.
                    Lokalisierung.Einheiten._enum _Einheit = Lokalisierung.Einheiten._enum.Unbekannt;
                    if (Enum.IsDefined(typeof(Lokalisierung.Einheiten._enum), in_Einheit))
                    {
                        _Einheit = in_Einheit;
                    }

                    Assembly _assembly = Assembly.GetExecutingAssembly();
                    // As in Messarten.Icon, the raw argument names the first file, so an undefined
                    // value such as 999 looks for Lokalisierung.999.png.
                    Stream _imageStream = _assembly.GetManifestResourceStream(string.Format("Lokalisierung.{0}.png", in_Einheit.ToString()));

                    if (_imageStream == null)
                    {

                        // Units without a case, such as Pascal, MegaPascal, Hertz or the mass
                        // units, fall to the question-mark image unless a file with their own name
                        // exists.
                        switch (_Einheit)
                        {
                            case Lokalisierung.Einheiten._enum.Celsius:
                            case Lokalisierung.Einheiten._enum.Fahrenheit:
                            case Lokalisierung.Einheiten._enum.Kelvin:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Temperatur.png");
                                break;
                            // All six length units share the distance icon, whatever their scale.
                            case Lokalisierung.Einheiten._enum.Fuss:
                            case Lokalisierung.Einheiten._enum.Inch:
                            case Lokalisierung.Einheiten._enum.CentiMeter:
                            case Lokalisierung.Einheiten._enum.Meter:
                            case Lokalisierung.Einheiten._enum.MilliMeter:
                            case Lokalisierung.Einheiten._enum.KiloMeter:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Abstand.png");
                                break;
                            case Lokalisierung.Einheiten._enum.RelativeLuftfeuchtigkeitInProzent:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.RelativeLuftfeuchteInProzent.png");
                                break;
                            case Lokalisierung.Einheiten._enum.dB:
                            case Lokalisierung.Einheiten._enum.dBA:
                            case Lokalisierung.Einheiten._enum.dBm:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Lautstärke.png");
                                break;
                            // The pressure icon also covers the mg/m³, µg/m³ and mg/l
                            // concentration units; grouping is by explicit list, not by physical
                            // quantity.
                            case Lokalisierung.Einheiten._enum.inHG0:
                            case Lokalisierung.Einheiten._enum.inHG60:
                            case Lokalisierung.Einheiten._enum.Bar:
                            case Lokalisierung.Einheiten._enum.mbar:
                            case Lokalisierung.Einheiten._enum.HektoPascal:
                            case Lokalisierung.Einheiten._enum.KiloPascal:
                            case Lokalisierung.Einheiten._enum.mmHg:
                            case Lokalisierung.Einheiten._enum.PSI:
                            case Lokalisierung.Einheiten._enum.mmH2O:
                            case Lokalisierung.Einheiten._enum.MilliGrammProKubikmeter:
                            case Lokalisierung.Einheiten._enum.MicroGrammProKubikmeter:
                            case Lokalisierung.Einheiten._enum.MilliGrammProLiter:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Druck.png"); 
                                break;
                            // Power units share the light-bulb icon, while energy units below use
                            // a separate file.
                            case Lokalisierung.Einheiten._enum.Watt:
                            case Lokalisierung.Einheiten._enum.KiloWatt:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Glühbirne.png");
                            break;
                            case Lokalisierung.Einheiten._enum.WattStunden:
                            case Lokalisierung.Einheiten._enum.KiloWattStunden:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Leistung.png");
                                break;
                            // Rotation speed and litre-per-time flows share Drehzahl.png; the
                            // cubic-metre flow units are not listed and get the question mark.
                            case Lokalisierung.Einheiten._enum.UmdrehungenProMinute:
                            case Lokalisierung.Einheiten._enum.LiterProSekunde:
                            case Lokalisierung.Einheiten._enum.LiterProStunde:
                            case Lokalisierung.Einheiten._enum.LiterProMinute:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Drehzahl.png");
                                break;
                            case Lokalisierung.Einheiten._enum.Ampere:
                            case Lokalisierung.Einheiten._enum.MilliAmpere:
                            case Lokalisierung.Einheiten._enum.MicroAmpere:
                            case Lokalisierung.Einheiten._enum.Volt:
                            case Lokalisierung.Einheiten._enum.MilliVolt:
                            case Lokalisierung.Einheiten._enum.MicroVolt:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Normsignal.png");
                                break;
                            case Lokalisierung.Einheiten._enum.MeterProSekunde:
                            case Lokalisierung.Einheiten._enum.KilometerProStunde:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Geschwindigkeit.png");
                                break;
                            // Second through year share the clock icon; MicroSekunde and
                            // MilliSekunde are not listed and get the question mark.
                            case Lokalisierung.Einheiten._enum.Sekunde:
                            case Lokalisierung.Einheiten._enum.Minute:
                            case Lokalisierung.Einheiten._enum.Stunde:
                            case Lokalisierung.Einheiten._enum.Tag:
                            case Lokalisierung.Einheiten._enum.Monat:
                            case Lokalisierung.Einheiten._enum.Jahr:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Zeit.png");
                                break;
                            default:
                                _imageStream = _assembly.GetManifestResourceStream("Lokalisierung.Fragezeichen.png");
                                break;

                        }


                    }
                    // A null stream from a group file that is not embedded throws here and is
                    // absorbed by the empty catch.
                    return Image.FromStream(_imageStream);

                }
                catch { 
                }

                // Null is the only failure signal; callers that draw the icon must check for it.
                return null; 
            }

            /// <summary>
            /// The remaining unit texts, one per member; like the earlier ones they bypass code
            /// validation.
            /// </summary>
            public static string RelativeLuftfeuchtigkeitInProzent { get { return Lokalisierung.Properties.Resources.Einheit_RelativeLuftfeuchtigkeitInProzent; } }
            public static string inHG0 { get { return Lokalisierung.Properties.Resources.Einheit_inHG0; } }
            public static string inHG60 { get { return Lokalisierung.Properties.Resources.Einheit_inHG60; } }
            public static string Bar { get { return Lokalisierung.Properties.Resources.Einheit_Bar; } }
            public static string mbar { get { return Lokalisierung.Properties.Resources.Einheit_mbar; } }
            public static string Pascal { get { return Lokalisierung.Properties.Resources.Einheit_Pascal; } }
            public static string HektoPascal { get { return Lokalisierung.Properties.Resources.Einheit_HektoPascal; } }
            public static string KiloPascal { get { return Lokalisierung.Properties.Resources.Einheit_KiloPascal; } }
            public static string kg_pro_cm2 { get { return Lokalisierung.Properties.Resources.Einheit_kg_pro_cm2; } }
            public static string mmHg { get { return Lokalisierung.Properties.Resources.Einheit_mmHg; } }
            public static string PSI { get { return Lokalisierung.Properties.Resources.Einheit_PSI; } }
            public static string mmH2O { get { return Lokalisierung.Properties.Resources.Einheit_mmH2O; } }
            public static string SiemensProCentimeter { get { return Lokalisierung.Properties.Resources.Einheit_SiemensProCentimeter; } }
            public static string MilliSiemensProCentimeter { get { return Lokalisierung.Properties.Resources.Einheit_MilliSiemensProCentimeter; } }
            public static string MicroSiemensProCentimeter { get { return Lokalisierung.Properties.Resources.Einheit_MicroSiemensProCentimeter; } }
            public static string pH { get { return Lokalisierung.Properties.Resources.Einheit_pH; } }
            public static string rH { get { return Lokalisierung.Properties.Resources.Einheit_rH; } }
            public static string SauersteoffMilligramProLiter { get { return Lokalisierung.Properties.Resources.Einheit_SauersteoffMilligramProLiter; } }
            public static string SausertoffSättigungInProzent { get { return Lokalisierung.Properties.Resources.Einheit_SausertoffSättigungInProzent; } }
            public static string SausertoffProzent { get { return Lokalisierung.Properties.Resources.Einheit_SausertoffProzent; } }
            public static string UmdrehungenProMinute { get { return Lokalisierung.Properties.Resources.Einheit_UmdrehungenProMinute; } }
            public static string Hertz { get { return Lokalisierung.Properties.Resources.Einheit_Hertz; } }
            public static string Impulse { get { return Lokalisierung.Properties.Resources.Einheit_Impulse; } }
            public static string MeterProSekunde { get { return Lokalisierung.Properties.Resources.Einheit_MeterProSekunde; } }
            public static string KilometerProStunde { get { return Lokalisierung.Properties.Resources.Einheit_KilometerProStunde; } }
            public static string MilliMeter { get { return Lokalisierung.Properties.Resources.Einheit_MilliMeter; } }
            public static string Meter { get { return Lokalisierung.Properties.Resources.Einheit_Meter; } }
            public static string Inch { get { return Lokalisierung.Properties.Resources.Einheit_Inch; } }
            public static string Fuss { get { return Lokalisierung.Properties.Resources.Einheit_Fuss; } }
            public static string CentiMeter { get { return Lokalisierung.Properties.Resources.Einheit_CentiMeter; } }
            public static string KiloMeter { get { return Lokalisierung.Properties.Resources.Einheit_KiloMeter; } }
            public static string LiterProSekunde { get { return Lokalisierung.Properties.Resources.Einheit_LiterProSekunde; } }
            public static string LiterProStunde { get { return Lokalisierung.Properties.Resources.Einheit_LiterProStunde; } }
            public static string LiterProMinute { get { return Lokalisierung.Properties.Resources.Einheit_LiterProMinute; } }
            public static string KubikMeterProSekunde { get { return Lokalisierung.Properties.Resources.Einheit_KubikMeterProSekunde; } }
            public static string KubikMeterProMinute { get { return Lokalisierung.Properties.Resources.Einheit_KubikMeterProMinute; } }
            public static string KubikMeterProStunde { get { return Lokalisierung.Properties.Resources.Einheit_KubikMeterProStunde; } }
            public static string Gramm { get { return Lokalisierung.Properties.Resources.Einheit_Gramm; } }
            public static string KiloGramm { get { return Lokalisierung.Properties.Resources.Einheit_KiloGramm; } }
            public static string Newton { get { return Lokalisierung.Properties.Resources.Einheit_Newton; } }
            public static string NewtonMeter { get { return Lokalisierung.Properties.Resources.Einheit_NewtonMeter; } }
            public static string Tonne { get { return Lokalisierung.Properties.Resources.Einheit_Tonne; } }
            public static string Ampere { get { return Lokalisierung.Properties.Resources.Einheit_Ampere; } }
            public static string MilliAmpere { get { return Lokalisierung.Properties.Resources.Einheit_MilliAmpere; } }
            public static string MicroAmpere { get { return Lokalisierung.Properties.Resources.Einheit_MicroAmpere; } }
            public static string Volt { get { return Lokalisierung.Properties.Resources.Einheit_Volt; } }
            public static string MilliVolt { get { return Lokalisierung.Properties.Resources.Einheit_MilliVolt; } }
            public static string MicroVolt { get { return Lokalisierung.Properties.Resources.Einheit_MicroVolt; } }
            public static string Watt { get { return Lokalisierung.Properties.Resources.Einheit_Watt; } }
            public static string KiloWatt { get { return Lokalisierung.Properties.Resources.Einheit_KiloWatt; } }
            public static string WattStunden { get { return Lokalisierung.Properties.Resources.Einheit_WattStunden; } }
            public static string KiloWattStunden { get { return Lokalisierung.Properties.Resources.Einheit_KiloWattStunden; } }
            public static string WattStundenProQuadratmeter { get { return Lokalisierung.Properties.Resources.Einheit_WattStundenProQuadratmeter; } }
            public static string MilliOhm { get { return Lokalisierung.Properties.Resources.Einheit_MilliOhm; } }
            public static string Ohm { get { return Lokalisierung.Properties.Resources.Einheit_Ohm; } }
            public static string KiloOhm { get { return Lokalisierung.Properties.Resources.Einheit_KiloOhm; } }
            public static string MegaOhm { get { return Lokalisierung.Properties.Resources.Einheit_MegaOhm; } }
            public static string KiloOhmCentiMeter { get { return Lokalisierung.Properties.Resources.Einheit_KiloOhmCentiMeter; } }
            public static string MegaOhmCentiMeter { get { return Lokalisierung.Properties.Resources.Einheit_MegaOhmCentiMeter; } }
            public static string Prozent { get { return Lokalisierung.Properties.Resources.Einheit_Prozent; } }
            public static string Grad { get { return Lokalisierung.Properties.Resources.Einheit_Grad; } }
            public static string PartsPerMillion { get { return Lokalisierung.Properties.Resources.Einheit_PartsPerMillion; } }
            public static string PartsPerBillion { get { return Lokalisierung.Properties.Resources.Einheit_PartsPerBillion; } }
            public static string GrammProKiloGramm { get { return Lokalisierung.Properties.Resources.Einheit_GrammProKiloGramm; } }
            public static string GrammProKubikmeter { get { return Lokalisierung.Properties.Resources.Einheit_GrammProKubikmeter; } }
            public static string MilliGrammProKubikmeter { get { return Lokalisierung.Properties.Resources.Einheit_MilliGrammProKubikmeter; } }
            public static string MicroGrammProKubikmeter { get { return Lokalisierung.Properties.Resources.Einheit_MicroGrammProKubikmeter; } }
            public static string KiloJouleProKiloGramm { get { return Lokalisierung.Properties.Resources.Einheit_KiloJouleProKiloGramm; } }
            public static string KiloKalorieProKiloGramm { get { return Lokalisierung.Properties.Resources.Einheit_KiloKalorieProKiloGramm; } }
            public static string MilliGrammProLiter { get { return Lokalisierung.Properties.Resources.Einheit_MilliGrammProLiter; } }
            public static string GrammProLiter { get { return Lokalisierung.Properties.Resources.Einheit_GrammProLiter; } }
            public static string dB { get { return Lokalisierung.Properties.Resources.Einheit_dB; } }
            public static string dBm { get { return Lokalisierung.Properties.Resources.Einheit_dBm; } }
            public static string dBA { get { return Lokalisierung.Properties.Resources.Einheit_dBA; } }
            public static string MicroSekunde { get { return Lokalisierung.Properties.Resources.Einheit_MicroSekunde; } }
            public static string MilliSekunde { get { return Lokalisierung.Properties.Resources.Einheit_MilliSekunde; } }
            public static string Sekunde { get { return Lokalisierung.Properties.Resources.Einheit_Sekunde; } }
            public static string Minute { get { return Lokalisierung.Properties.Resources.Einheit_Minute; } }
            public static string Stunde { get { return Lokalisierung.Properties.Resources.Einheit_Stunde; } }
            public static string Tag { get { return Lokalisierung.Properties.Resources.Einheit_Tag; } }
            public static string Monat { get { return Lokalisierung.Properties.Resources.Einheit_Monat; } }
            public static string Jahr { get { return Lokalisierung.Properties.Resources.Einheit_Jahr; } }


            /// <summary>
            /// Codeliste der Messeinheiten siehe Handbuch AnthosView
            /// </summary>
            public enum _enum : long
            {
            /// <summary>
            /// Unbekannte Einheit wird i.d.R. durch Einheit 001 = °C dargestellt.
            /// </summary>
            Unbekannt = 0,
            /// <summary>
            /// 001 - °C - Messung in Celsius
            /// </summary>
            Celsius = 1,
            /// <summary>
            /// 002 - °F - Messung in Grad Fahrenheit
            /// </summary>
            Fahrenheit = 2,
            /// <summary>
            /// 003 - K - Messung in Kelvin
            /// </summary>
            Kelvin = 3,
            /// <summary>
            /// 010 - % - Wert in 0 bis 100 Prozent, darstellbar mit 0 bis 2 Dezimalstellen (Erst I2C-Temperatur-Luftfeuchte-Module)
            /// </summary>
            RelativeLuftfeuchtigkeitInProzent = 10,
            /// <summary>
            /// 018 - inHg 0°C
            /// </summary>
            inHG0 = 18,
            /// <summary>
            /// 019 - inHg 60°F
            /// </summary>
            inHG60 = 19,
            /// <summary>
            /// 020 - bar - Messung in bar
            /// </summary>
            Bar = 20,
            /// <summary>
            /// 021 - mbar - Messung in mbar
            /// </summary>
            mbar = 21,
            /// <summary>
            /// 022 - Pa - Messung in Pascal
            /// </summary>
            Pascal = 22,
            /// <summary>
            /// 023 - hPa - Messung in HektoPascal
            /// </summary>
            HektoPascal = 23,
            /// <summary>
            /// 024 - kPa - Messung in KiloPascal
            /// </summary>
            KiloPascal = 24,
            /// <summary>
            /// 025 - MPa - Messung in MegaPascal
            /// </summary>
            MegaPascal = 25,
            /// <summary>
            /// 026 - kg/cm² - Messung in Kilogramm pro Quadratzentimeter
            /// </summary>
            kg_pro_cm2 = 26,
            /// <summary>
            /// 027 - Torr (mmHg) - Messung in Millimeter Quecksilbersäule
            /// </summary>
            mmHg = 27,
            /// <summary>
            /// 028 -   psi (lb/sqin) Messung in Pounds per Square Inch
            /// </summary>
            PSI =28,
            /// <summary>
            /// 029 - mmH20 - Messung in Millimeter Wassersäule
            /// </summary>
            mmH2O = 29,
            /// <summary>
            /// 030 - S/cm - Messung in Siemens pro Zentimeter (Ohm^-1cm^-1)
            /// </summary>
            SiemensProCentimeter  =30 ,
            /// <summary>
            /// 031 - mS/cm - Messung in Millisiemens pro Zentimeter
            /// </summary>
            MilliSiemensProCentimeter  =31 ,
            /// <summary>
            /// 032 - uS/cm - Messung in Mikrosiemens pro Zentimeter
            /// </summary>
            MicroSiemensProCentimeter =32,
            /// <summary>
            /// 040 - pH - Messung in pH-Wert
            /// </summary>
            pH =40 ,
        
            /// <summary>
            /// Code 42 for rH has no code comment, unlike its neighbours; only listed values such
            /// as this one pass the IsDefined checks in GetString and Icon.
            /// </summary>
            rH =42,
        /// <summary>
        /// 045 - mg/l   - Messung in Milligramm pro Liter
        /// </summary>
            SauersteoffMilligramProLiter =45,
            /// <summary>
            /// 046 - % - Messung in Prozent der maximalen Sauerstoff-Sättigung
            /// </summary>
            SausertoffSättigungInProzent =46,
            /// <summary>
            /// 047 - %  Messung in Prozent
            /// </summary>
            SausertoffProzent =47,
            /// <summary>
            /// 50 - rpm Umdrehungen pro Minute
            /// </summary>
            UmdrehungenProMinute = 50,
            /// <summary>
            /// 053 - Hz - Messung in Hertz (Erkennungsfrequenz liegt bei           1.6 Hz)
            /// </summary>
            Hertz = 53,
            /// <summary>
            /// 055 - Imp - Messung in Impulsen
            /// </summary>
            Impulse = 55,
            /// <summary>
            /// 060 - m/s - Messung in Meter pro Sekunde
            /// </summary>
            MeterProSekunde = 60,
            /// <summary>
            /// 061 -   km/h - Messung in Kilometer pro Stunde
            /// </summary>
            KilometerProStunde = 61,
            /// <summary>
            /// 070 - mm - Messung in Millimeter
            /// </summary>
            MilliMeter = 70,
            /// <summary>
            /// 071 - m - Messung in Meter
            /// </summary>
            Meter = 71,
            /// <summary>
            /// 72 - inch - Messung in Zoll
            /// </summary>
            Inch = 72,
            /// <summary>
            /// 73 - ft - Messung in Feet / Fuß
            /// </summary>
            Fuss = 73,
            /// <summary>
            /// 074 - cm - Messung in Zentimeter
            /// </summary>
            CentiMeter = 74,
            /// <summary>
            /// 075 - km - Messung in Kilometer
            /// </summary>
            KiloMeter = 75,



            /// <summary>
            /// 079 - l/s - Messung in Liter pro Sekunde
            /// </summary>
            LiterProSekunde = 79,
            /// <summary>
            /// 080 - l/h - Messung in Liter pro Stunde
            /// </summary>
            LiterProStunde = 80,
            /// <summary>
            /// 081 - l/min - Messung in Liter pro Minute
            /// </summary>
            LiterProMinute = 81,
             /// <summary>
             /// 082 -  m³/s - Messung in qm pro Sekunde
             /// </summary>
            KubikMeterProSekunde = 82,
            /// <summary>
            /// 083 -  m³/min - Messung in qm pro Minute
            /// </summary>
            KubikMeterProMinute = 83,
             /// <summary>
             /// 084 - m³/h - Messung in qm pro Stunde
             /// </summary>
            KubikMeterProStunde = 84,




            /// <summary>
            /// 090 - g - Messung in Gramm
            /// </summary>
            Gramm = 90,
            /// <summary>
            /// 091 -  kg - Messung in Kilogramm
            /// </summary>
            KiloGramm = 91,
            /// <summary>
            /// 092 -  N - Messung in Newton
            /// </summary>
            Newton = 92,
            /// <summary>
            /// 093 -  Nm - Messung in Newtonmeter
            /// </summary>
            NewtonMeter = 93,
            /// <summary>
            /// 094 - t - Messung in Tonnen
            /// </summary>
            Tonne = 94,
            /// <summary>
            /// 100 -  A - Messung in Ampere
            /// </summary>
            Ampere = 100,
            /// <summary>
            /// 101 -  mA - Messung in Millampere
            /// </summary>
            MilliAmpere = 101,
            /// <summary>
            /// 102 -  µA - Messung in Mikroampere
            /// </summary>
            MicroAmpere = 102,
            /// <summary>
            /// 105 -   V- Messung in Volt
            /// </summary>
            Volt = 105,
            /// <summary>
            /// 106 -  mV- Messung in Millivolt
            /// </summary>
            MilliVolt = 106,
            /// <summary>
            /// 107 -   µV- Messung in Mikrovolt
            /// </summary>
            MicroVolt = 107,
            /// <summary>
            /// 111 -  W- Messung in Watt
            /// </summary>
            Watt = 111,
            /// <summary>
            /// 112 -   kW - Messung in Kilowatt
            /// </summary>
            KiloWatt = 112,
            /// <summary>
            /// 115 -   Wh - Messung in Wattstunden
            /// </summary>
            WattStunden = 115,
            /// <summary>
            /// 116 - kWh - Messung in Kilowattstunden    
            /// </summary>
            KiloWattStunden = 116,
            /// <summary>
            /// 119 - Wh/qm - Messung in Wattstunden/qm
            /// </summary>
            WattStundenProQuadratmeter = 119,
            /// <summary>
            /// 120 - Messung in Milliohm
            /// </summary>
            MilliOhm = 120,
            /// <summary>
            /// 121 - Messung in Ohm
            /// </summary>
            Ohm = 121,
            /// <summary>
            /// 122 - Messung in kOhm
            /// </summary>
            KiloOhm = 122,
            /// <summary>
            /// 123 - Messung in MOhm
            /// </summary>
            MegaOhm = 123,
            /// <summary>
            /// 124 - Messung in kOhm*cm
            /// </summary>
            KiloOhmCentiMeter = 124,
             /// <summary>
            /// 125 - Messung in MOhm*cm
             /// </summary>
            MegaOhmCentiMeter= 125,
            /// <summary>
            /// 150 % - Messung in % 
            /// </summary>
            Prozent = 150,
            /// <summary>
            /// 151 ° - Messung in ° Grad
            /// </summary>
            Grad = 151,



            /// <summary>
            /// 152 - PPM - Messung in PPM (parts per million) 
            /// </summary>
            PartsPerMillion = 152,
            /// <summary>
            /// 153 - PPB  Messung in PPB (parts per billion)
            /// </summary>
            PartsPerBillion = 153,
            /// <summary>
            /// 160 - g/kg  Messung in Gramm pro Kilogramm 
            /// </summary>
            GrammProKiloGramm = 160,
             /// <summary>
            /// 161  g/qm Messung in Gramm pro Kubikmeter
             /// </summary>
            GrammProKubikmeter = 161,
            /// <summary>
            /// 162 mg/qm - Messung in Milligramm pro Kubikmeter 
            /// </summary>
            MilliGrammProKubikmeter = 162,
            /// <summary>
            /// 163 µg/qm
            /// </summary>
            MicroGrammProKubikmeter = 163,





            /// <summary>
            /// 170 - kJ/kg - Messung in KiloJoule pro Kilogramm
            /// </summary>
            KiloJouleProKiloGramm = 170,
            /// <summary>
            /// 171 - kcal/kg Messung in Kilokalorie pro Kilogramm
            /// </summary>
            KiloKalorieProKiloGramm = 171,
            /// <summary>
            /// 172  - mg/l - Messung in Milligramm pro Liter
            /// </summary>
            MilliGrammProLiter = 172,
            /// <summary>
            /// 173  - g/l - Messung in Gramm pro Liter
            /// </summary>
            GrammProLiter = 173,
            /// <summary>
            /// 175 dB - Messung in dB
            /// </summary>
            dB = 175,
            /// <summary>
            /// 176 dBm - Messung in dBm
            /// </summary>
            dBm = 176,
             /// <summary>
            /// 177 dBA - Messung in dBA
             /// </summary>
            dBA = 177,



        /// <summary>
        /// 200 - µs
        /// </summary>
        MicroSekunde = 200,
        /// <summary>
        /// 201 - ms
        /// </summary>
        MilliSekunde = 201,
         /// <summary>
        /// 202 - s
         /// </summary>
        Sekunde = 202,
        /// <summary>
        /// 203 - m
        /// </summary>
        Minute = 203,
        /// <summary>
        /// 204 - h
        /// </summary>
        Stunde = 204,
        /// <summary>
        /// 205 - d
        /// </summary>
        Tag = 205,
        /// <summary>
        /// 206 - M
        /// </summary>
        Monat = 206,
        /// <summary>
        /// 207 - Y
        /// </summary>
        Jahr = 207,







        
       
        }
            
            

        }
        
        /// <summary>
        /// Translates bus and logger result codes into messages. The two GetText overloads take
        /// different routes: the Int64 overload switches to typed Properties.Resources entries,
        /// while the enum overload builds a key from Prefix and the member name and uses
        /// Lokalisierung.GetString with its en-GB retry. GetEnum converts raw codes with its own
        /// default.
        /// </summary>
        public static class FehlerMeldungen
        {
            /// <summary>
            /// Public and writable: the enum overload of GetText reads it on every call, so
            /// changing it redirects all of that overload's lookups to other keys. Keys look like
            /// FehlerMeldungen_PortNichtBereit.
            /// </summary>
            public static string Prefix = "FehlerMeldungen_";



            /// <summary>
            /// Undefined codes keep the unknown-code text. Defined codes without a case here,
            /// namely 61 to 64 for the thread-storage, handle and access-denied members, also pass
            /// through the default branch and keep that text.
            /// </summary>
            public static string GetText(Int64 _i64_FehlerCode)
            {
                // Holds the validated code for the switch; it is not read anywhere else.
                _enum enuFehlerCode = _enum.UnbekAnnterEASYBusFehlercode;
                String erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UnbekAnnterEASYBusFehlercode;
                // The parameter is already Int64, matching the enum's underlying type, so
                // IsDefined accepts it directly.
                if (Enum.IsDefined(typeof(_enum), _i64_FehlerCode))
                {
                    enuFehlerCode = (_enum)_i64_FehlerCode;
                    switch (enuFehlerCode)
                    {
                        case _enum.UnbekAnnterEASYBusFehlercode                                                 : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UnbekAnnterEASYBusFehlercode                                                 ;  break;
                        // Code 0 returns the FehlerMeldungen_OK entry, while the OK property below
                        // reads the Labels_OK entry.
                        case _enum.OK                                                                           : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_OK                                                                           ;  break;
                        case _enum.UngueltigeOderNichtUnterstuetztePortnummer                                   : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UngueltigeOderNichtUnterstuetztePortnummer                                   ;  break;
                        case _enum.PortBereitsGeoeffnet                                                         : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_PortBereitsGeoeffnet                                                         ;  break;
                        case _enum.PortNichtBereit                                                              : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_PortNichtBereit                                                              ;  break;
                        case _enum.KannKeineWarteschlAngenEinrichten                                            : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_KAnnKeineWarteschlAngenEinrichten                                            ;  break;
                        case _enum.FehlerInStAndardparametern                                                   : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_FehlerInStAndardparametern                                                   ;  break;
                        case _enum.PegelwAndlerWirdNichtUnterstuetztOderIstUngueltig                            : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_PegelwAndlerWirdNichtUnterstuetztOderIstUngueltig                            ;  break;
                        case _enum.HardwarePortNichtVorhAnden                                                   : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_HardwarePortNichtVorhAnden                                                   ;  break;
                        case _enum.UngueltigeBytegroesse                                                        : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UngueltigeBytegroesse                                                        ;  break;
                        case _enum.NichtUnterstuetzteBaudrate                                                   : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_NichtUnterstuetzteBaudrate                                                   ;  break;
                        case _enum.BreakZustandDetektiert                                                       : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_BreakZustandDetektiert                                                       ;  break;
                        case _enum.FrameFehlerDetektiert                                                        : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_FrameFehlerDetektiert                                                        ;  break;
                        case _enum.ZeichenPufferUeberlaufAufgetreten                                            : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_ZeichenPufferUeberlaufAufgetreten                                            ;  break;
                        case _enum.EingangsPufferUeberlaufAufgetreten                                           : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_EingangsPufferUeberlaufAufgetreten                                           ;  break;
                        case _enum.ParityFehlerDetektiert                                                       : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_ParityFehlerDetektiert                                                       ;  break;
                        case _enum.KonnteDCBNichtBilden                                                         : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_KonnteDCBNichtBilden                                                         ;  break;
                        case _enum.KonnteSchnittstelleNichtInitialisieren                                       : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_KonnteSchnittstelleNichtInitialisieren                                       ;  break;
                        case _enum.KonnteNachrichtNichtSenden                                                   : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_KonnteNachrichtNichtSenden                                                   ;  break;
                        case _enum.UebertragungsfehlerSensormodulAntwortetNicht                                 : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerSensormodulAntwortetNicht                                 ;  break;
                        case _enum.UebertragungsfehlerFalscheNachrichtenlaenge                                  : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerFalscheNachrichtenlaenge                                  ;  break;
                        case _enum.UebertragungsfehlerCRCFalsch                                                 : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerCRCFalsch                                                 ;  break;
                        case _enum.UebertragungsfehlerRueckgeleseneAdresseFalsch                                : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerRueckgeleseneAdresseFalsch                                ;  break;
                        case _enum.KonntePortNichtSchliessen                                                    : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_KonntePortNichtSchliessen                                                    ;  break;
                        case _enum.Testcode                                                                     : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_Testcode                                                                     ;  break;
                        case _enum.EchodatenNichtIdentisch                                                      : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_EchodatenNichtIdentisch                                                      ;  break;
                        case _enum.UebergebenerCodeUngueltig                                                    : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebergebenerCodeUngueltig                                                    ;  break;
                        case _enum.UebertragungsfehlerDezimalpunktinformationUngueltig                          : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerDezimalpunktinformationUngueltig                          ;  break;
                        case _enum.UebertragungsfehlerFFeldNichtKorrekt                                         : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerFFeldNichtKorrekt                                         ;  break;
                        case _enum.WertAusserhalbDesGueltigenBereichs                                           : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_WertAusserhalbDesGueltigenBereichs                                           ;  break;
                        case _enum.KeineEchodatenEmpfangen                                                      : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_KeineEchodatenEmpfangen                                                      ;  break;
                        case _enum.EchodatenUnvollstaendig                                                      : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_EchodatenUnvollstaendig                                                      ;  break;
                        case _enum.RueckgabewertIstFehlercode                                                   : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_RueckgabewertIstFehlercode                                                   ;  break;
                        case _enum.KonnteNachrichtNichtSendenCTSTimeout                                         : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_KonnteNachrichtNichtSendenCTSTimeout                                         ;  break;
                        case _enum.NegativeQuittungVomSensormodul                                               : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_NegativeQuittungVomSensormodul                                               ;  break;
                        case _enum.UebertragungsfehlerKontrollcodeF2NichtKorrekt                                : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerKontrollcodeF2NichtKorrekt                                ;  break;
                        case _enum.UebertragungsfehlerNachrichtenlaengenBitsNichtKorrekt                        : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerNachrichtenlaengenBitsNichtKorrekt                        ;  break;
                        case _enum.EmpfangeneDatenImGesperrtenWertebereich                                      : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_EmpfangeneDatenImGesperrtenWertebereich                                      ;  break;
                        case _enum.UebertragungsfehlerCRCCodeBeiEchodatenFalsch                                 : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerCRCCodeBeiEchodatenFalsch                                 ;  break;
                        case _enum.KonnteNachrichtNichtSendenCTSWechselt                                        : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_KonnteNachrichtNichtSendenCTSWechselt                                        ;  break;
                        case _enum.UebertragungsfehlerGesendeterUngleichEmpfangenerWertCRCOK                    : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerGesendeterUngleichEmpfangenerWertCRCOK                    ;  break;
                        case _enum.MehrAls240SensormoduleVorhAnden                                              : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_MehrAls240SensormoduleVorhAnden                                              ;  break;
                        case _enum.AnzahlDerZuLesendenDatenUeberschreitetMaximalenWert                          : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_AnzahlDerZuLesendenDatenUeberschreitetMaximalenWert                          ;  break;
                        case _enum.SysteminitialisierungFehlerhaft                                              : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_SysteminitialisierungFehlerhaft                                              ;  break;
                        // The negative codes -48 and -47 are ordinary members and are matched like
                        // any other value.
                        case _enum.UnerwarteteAntwort                                                           : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_UnerwarteteAntwort                                                           ;  break;
                        case _enum.MehrAls20SensormoduleAnEinemEB3000Gefunden                                   : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_MehrAls20SensormoduleAnEinemEB3000Gefunden                                   ;  break;
                        case _enum.ModemAntwortetNicht                                                          : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_ModemAntwortetNicht                                                          ;  break;
                        case _enum.ModemAntwortFehlerhaft                                                       : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_ModemAntwortFehlerhaft                                                       ;  break;
                        case _enum.EsKonnteKeineVerbindungAufgebautWerden                                       : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_EsKonnteKeineVerbindungAufgebautWerden                                       ;  break;
                        case _enum.EsKonnteKeineVerbindungAufgebautWerdenTimeoutBeimWaehlversuch                : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_EsKonnteKeineVerbindungAufgebautWerdenTimeoutBeimWaehlversuch                ;  break;
                        case _enum.ZustandDerModemVerbindungKannNichtFestgestelltWerden                         : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_ZustandDerModemVerbindungKannNichtFestgestelltWerden                         ;  break;
                        case _enum.FehlerBeimEmpfangDerPasswortAnforderung                                      : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_FehlerBeimEmpfangDerPasswortAnforderung                                      ;  break;
                        case _enum.PasswortEingeben                                                             : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_PasswortEingeben                                                             ;  break;
                        case _enum.ModemFehlerBeiPassworteingabe                                                : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_ModemFehlerBeiPassworteingabe                                                ;  break;
                        case _enum.PassworteingabeWarFalsch                                                     : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_PassworteingabeWarFalsch                                                     ;  break;
                        case _enum.ProblemBeiVerbindungsaufbauMitMODEM                                          : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_ProblemBeiVerbindungsaufbauMitMODEM                                          ;  break;
                        case _enum.AntwortKannNichtDekodiertWerden                                              : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_AntwortKannNichtDekodiertWerden                                              ;  break;
                        case _enum.EBW240BreakOderUeberlastDetektiert                                           : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_EBW240BreakOderUeberlastDetektiert                                           ;  break;
                        case _enum.PegelwandlerUeberlastDetektiert                                              : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_PegelwandlerUeberlastDetektiert                                              ;  break;
                        case _enum.DatenAufzeichnungGestartet                                                   : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_DatenAufzeichnungGestartet                                                   ;  break;
                        case _enum.DatenAufzeichnungGestoppt                                                    : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_DatenAufzeichnungGestoppt                                                    ;  break;
                        case _enum.ProgrammGestartet                                                            : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_ProgrammGestartet                                                            ;  break;
                        case _enum.ProgrammBeendet                                                              : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_ProgrammBeendet                                                              ;  break;
                        case _enum.KeineDatenVorhanden                                                          : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_KeineDatenVorhanden                                                             ;  break;
                        case _enum.DatenNochNichtEingelesen                                                     : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_DatenNochNichtEingelesen                                                     ;  break;
                        case _enum.ZykluszeitWurdeNichtEingehalten                                              : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_ZykluszeitWurdeNichtEingehalten                                              ;  break;
                        // Codes from 100000000 upward are matched by exact value only;
                        // combinations of them are not split apart here.
                        case _enum.MessbereichÜberschritten                                                     : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_MessbereichÜberschritten                                                     ;  break;
                        case _enum.MessbereichUnterschritten                                                    : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_MessbereichUnterschritten                                                    ;  break;
                        case _enum.BerechnungNichtMöglich                                                       : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_BerechnungNichtMöglich                                                       ;  break;
                        case _enum.Systemfehler                                                                 : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_Systemfehler                                                                 ;  break;
                        case _enum.BatterieLeer                                                                 : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_BatterieLeer                                                                 ;  break;
                        case _enum.KeinSensor                                                                   : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_KeinSensor                                                                   ;  break;
                        case _enum.AufzeichnungsfehlerEEPROMFehler                                              : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_AufzeichnungsfehlerEEPROMFehler                                              ;  break;
                        case _enum.EEPROMChecksummeFalsch                                                       : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_EEPROMChecksummeFalsch                                                       ;  break;
                        case _enum.AufzeichnungsfehlerFehler6Systemneustart                                     : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_AufzeichnungsfehlerFehler6Systemneustart                                     ;  break;
                        case _enum.AufzeichnungsfehlerDatenzeiger                                               : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_AufzeichnungsfehlerDatenzeiger                                               ;  break;
                        case _enum.AufzeichnungsfehlerMarkierungDatenUngültig                                   : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_AufzeichnungsfehlerMarkierungDatenUngültig                                   ;  break;
                        case _enum.DatenUngültig                                                                : erg = Lokalisierung.Properties.Resources.FehlerMeldungen_DatenUngültig                                                                ;  break;
                        // Leaves the unknown-code text in place for defined members that have no
                        // case.
                        default:
                            break;
                    }

                }

                return erg; 
            }

            /// <summary>
            /// Builds the key from the member name, e.g. PortNichtBereit gives
            /// FehlerMeldungen_PortNichtBereit, and looks it up with the en-GB retry. Renaming an
            /// enum member therefore changes its key, while the Int64 overload, which names typed
            /// properties explicitly, is unaffected. The result can be null if the key exists in no
            /// culture.
            /// </summary>
            public static string GetText(FehlerMeldungen._enum FehlerCode)
            {
                if (Enum.IsDefined(typeof(_enum), FehlerCode))
                {
                    return Lokalisierung.GetString(Prefix + FehlerCode.ToString());
                }
                // Also taken for a raw cast such as (_enum)9, which is not a member, so it uses
                // the unknown-code key.
                return Lokalisierung.GetString(Prefix + _enum.UnbekAnnterEASYBusFehlercode.ToString());
            }

            /// <summary>
            /// Converts a raw code to the enum, returning DatenNochNichtEingelesen (2001) for any
            /// undefined value, e.g. 9 or 3000, rather than the unknown-code member.
            /// </summary>
            public static FehlerMeldungen._enum GetEnum(Int64 _i64_FehlerCode)
            {
                if (Enum.IsDefined(typeof(_enum), _i64_FehlerCode))
                {
                    return (_enum)_i64_FehlerCode;

                }
                return _enum.DatenNochNichtEingelesen;
            }


            /// <summary>
            /// Direct text accessors; they skip validation and read Properties.Resources entries
            /// named after the members.
            /// </summary>
            public static string UnbekAnnterEASYBusFehlercode { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UnbekAnnterEASYBusFehlercode; } }
            /// <summary>
            /// Reads the Labels_OK entry, the same resource SystemStatus.GetText returns for status
            /// 0.
            /// </summary>
            public static string OK { get { return Lokalisierung.Properties.Resources.Labels_OK; } }
            public static string UngueltigeOderNichtUnterstuetztePortnummer { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UngueltigeOderNichtUnterstuetztePortnummer; } }
            public static string PortBereitsGeoeffnet { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_PortBereitsGeoeffnet; } }
            public static string PortNichtBereit { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_PortNichtBereit; } }
            public static string KannKeineWarteschlAngenEinrichten { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_KAnnKeineWarteschlAngenEinrichten; } }
            public static string FehlerInStAndardparametern { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_FehlerInStAndardparametern; } }
            public static string PegelwAndlerWirdNichtUnterstuetztOderIstUngueltig { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_PegelwAndlerWirdNichtUnterstuetztOderIstUngueltig; } }
            public static string HardwarePortNichtVorhAnden { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_HardwarePortNichtVorhAnden; } }
            public static string UngueltigeBytegroesse { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UngueltigeBytegroesse; } }
            public static string NichtUnterstuetzteBaudrate { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_NichtUnterstuetzteBaudrate; } }
            public static string BreakZustandDetektiert { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_BreakZustandDetektiert; } }
            public static string FrameFehlerDetektiert { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_FrameFehlerDetektiert; } }
            public static string ZeichenPufferUeberlaufAufgetreten { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_ZeichenPufferUeberlaufAufgetreten; } }
            public static string EingangsPufferUeberlaufAufgetreten { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_EingangsPufferUeberlaufAufgetreten; } }
            public static string ParityFehlerDetektiert { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_ParityFehlerDetektiert; } }
            public static string KonnteDCBNichtBilden { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_KonnteDCBNichtBilden; } }
            public static string KonnteSchnittstelleNichtInitialisieren { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_KonnteSchnittstelleNichtInitialisieren; } }
            public static string KonnteNachrichtNichtSenden { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_KonnteNachrichtNichtSenden; } }
            public static string UebertragungsfehlerSensormodulAntwortetNicht { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerSensormodulAntwortetNicht; } }
            public static string UebertragungsfehlerFalscheNachrichtenlaenge { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerFalscheNachrichtenlaenge; } }
            public static string UebertragungsfehlerCRCFalsch { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerCRCFalsch; } }
            public static string UebertragungsfehlerRueckgeleseneAdresseFalsch { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerRueckgeleseneAdresseFalsch; } }
            public static string KonntePortNichtSchliessen { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_KonntePortNichtSchliessen; } }
            public static string Testcode { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_Testcode; } }
            public static string EchodatenNichtIdentisch { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_EchodatenNichtIdentisch; } }
            public static string UebergebenerCodeUngueltig { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebergebenerCodeUngueltig; } }
            public static string UebertragungsfehlerDezimalpunktinformationUngueltig { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerDezimalpunktinformationUngueltig; } }
            public static string UebertragungsfehlerFFeldNichtKorrekt { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerFFeldNichtKorrekt; } }
            public static string WertAusserhalbDesGueltigenBereichs { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_WertAusserhalbDesGueltigenBereichs; } }
            public static string KeineEchodatenEmpfangen { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_KeineEchodatenEmpfangen; } }
            public static string EchodatenUnvollstaendig { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_EchodatenUnvollstaendig; } }
            public static string RueckgabewertIstFehlercode { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_RueckgabewertIstFehlercode; } }
            public static string KonnteNachrichtNichtSendenCTSTimeout { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_KonnteNachrichtNichtSendenCTSTimeout; } }
            public static string NegativeQuittungVomSensormodul { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_NegativeQuittungVomSensormodul; } }
            public static string UebertragungsfehlerKontrollcodeF2NichtKorrekt { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerKontrollcodeF2NichtKorrekt; } }
            public static string UebertragungsfehlerNachrichtenlaengenBitsNichtKorrekt { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerNachrichtenlaengenBitsNichtKorrekt; } }
            public static string EmpfangeneDatenImGesperrtenWertebereich { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_EmpfangeneDatenImGesperrtenWertebereich; } }
            public static string UebertragungsfehlerCRCCodeBeiEchodatenFalsch { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerCRCCodeBeiEchodatenFalsch; } }
            public static string KonnteNachrichtNichtSendenCTSWechselt { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_KonnteNachrichtNichtSendenCTSWechselt; } }
            public static string UebertragungsfehlerGesendeterUngleichEmpfangenerWertCRCOK { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UebertragungsfehlerGesendeterUngleichEmpfangenerWertCRCOK; } }
            public static string MehrAls240SensormoduleVorhAnden { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_MehrAls240SensormoduleVorhAnden; } }
            public static string AnzahlDerZuLesendenDatenUeberschreitetMaximalenWert { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_AnzahlDerZuLesendenDatenUeberschreitetMaximalenWert; } }
            public static string SysteminitialisierungFehlerhaft { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_SysteminitialisierungFehlerhaft; } }
            public static string UnerwarteteAntwort { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_UnerwarteteAntwort; } }
            public static string MehrAls20SensormoduleAnEinemEB3000Gefunden { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_MehrAls20SensormoduleAnEinemEB3000Gefunden; } }
            public static string ModemAntwortetNicht { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_ModemAntwortetNicht; } }
            public static string ModemAntwortFehlerhaft { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_ModemAntwortFehlerhaft; } }
            public static string EsKonnteKeineVerbindungAufgebautWerden { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_EsKonnteKeineVerbindungAufgebautWerden; } }
            public static string EsKonnteKeineVerbindungAufgebautWerdenTimeoutBeimWaehlversuch { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_EsKonnteKeineVerbindungAufgebautWerdenTimeoutBeimWaehlversuch; } }
            public static string ZustandDerModemVerbindungKannNichtFestgestelltWerden { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_ZustandDerModemVerbindungKannNichtFestgestelltWerden; } }
            public static string FehlerBeimEmpfangDerPasswortAnforderung { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_FehlerBeimEmpfangDerPasswortAnforderung; } }
            public static string PasswortEingeben { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_PasswortEingeben; } }
            public static string ModemFehlerBeiPassworteingabe { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_ModemFehlerBeiPassworteingabe; } }
            public static string PassworteingabeWarFalsch { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_PassworteingabeWarFalsch; } }
            public static string ProblemBeiVerbindungsaufbauMitMODEM { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_ProblemBeiVerbindungsaufbauMitMODEM; } }
            public static string AntwortKannNichtDekodiertWerden { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_AntwortKannNichtDekodiertWerden; } }

            /// <summary>
            /// Reads the Labels_ZugriffVerweigert entry; code 64 has no case in GetText(Int64),
            /// which returns the unknown-code text for it.
            /// </summary>
            public static string ZugriffAufSchnittstelleVerweigert { get { return Lokalisierung.Properties.Resources.Labels_ZugriffVerweigert; } }
            public static string EBW240BreakOderUeberlastDetektiert { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_EBW240BreakOderUeberlastDetektiert; } }
            public static string PegelwandlerUeberlastDetektiert { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_PegelwandlerUeberlastDetektiert; } }
            public static string DatenAufzeichnungGestartet { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_DatenAufzeichnungGestartet; } }
            public static string DatenAufzeichnungGestoppt { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_DatenAufzeichnungGestoppt; } }
            public static string ProgrammGestartet { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_ProgrammGestartet; } }
            public static string ProgrammBeendet { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_ProgrammBeendet; } }
            public static string KeineDatenVorhanden { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_KeineDatenVorhanden; } }
            public static string DatenNochNichtEingelesen { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_DatenNochNichtEingelesen; } }
            public static string ZykluszeitWurdeNichtEingehalten { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_ZykluszeitWurdeNichtEingehalten; } }
            public static string MessbereichÜberschritten { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_MessbereichÜberschritten; } }
            public static string MessbereichUnterschritten { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_MessbereichUnterschritten; } }
            public static string BerechnungNichtMöglich { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_BerechnungNichtMöglich; } }
            public static string Systemfehler { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_Systemfehler; } }
            public static string BatterieLeer { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_BatterieLeer; } }
            public static string KeinSensor { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_KeinSensor; } }
            public static string AufzeichnungsfehlerEEPROMFehler { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_AufzeichnungsfehlerEEPROMFehler; } }
            public static string EEPROMChecksummeFalsch { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_EEPROMChecksummeFalsch; } }
            public static string AufzeichnungsfehlerFehler6Systemneustart { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_AufzeichnungsfehlerFehler6Systemneustart; } }
            public static string AufzeichnungsfehlerDatenzeiger { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_AufzeichnungsfehlerDatenzeiger; } }
            public static string AufzeichnungsfehlerMarkierungDatenUngültig { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_AufzeichnungsfehlerMarkierungDatenUngültig; } }
            public static string DatenUngültig { get { return Lokalisierung.Properties.Resources.FehlerMeldungen_DatenUngültig; } }

            /// <summary>
            /// Result codes as Int64. Values are not sorted (59 follows 51, and -48 and -47 sit
            /// among the positives) and include negatives, status events from 1000 and device codes
            /// from 100000000. Each value should stay unique: members sharing a value would make
            /// ToString, and with it the key built by GetText(enum), ambiguous.
            /// </summary>
            public enum _enum : Int64
            {
                /// <summary>
                /// Unbekannter EASYBus-Fehler.
                /// </summary>
                UnbekAnnterEASYBusFehlercode = -1,
                /// <summary>
                /// OK.
                /// </summary>
                OK = 0,
                /// <summary>
                /// Ungültige oder nicht unterstützte Portnummer.
                /// </summary>
                UngueltigeOderNichtUnterstuetztePortnummer = 1,
                /// <summary>
                /// Port bereits geöffnet.
                /// </summary>
                PortBereitsGeoeffnet = 2,
                /// <summary>
                /// Port nicht bereit.
                /// </summary>
                PortNichtBereit = 3,
                /// <summary>
                /// Kann keine Warteschlangen einrichten.
                /// </summary>
                KannKeineWarteschlAngenEinrichten = 4,
                /// <summary>
                /// Fehler in Standardparametern.
                /// </summary>
                FehlerInStAndardparametern = 5,
                /// <summary>
                /// Pegelwandler wird nicht unterstützt oder ist ungültig.
                /// </summary>
                PegelwAndlerWirdNichtUnterstuetztOderIstUngueltig = 6,
                /// <summary>
                /// Hardware Port nicht vorhanden.
                /// </summary>
                HardwarePortNichtVorhAnden = 10,
                /// <summary>
                /// Ungültige Bytegröße.
                /// </summary>
                UngueltigeBytegroesse = 11,
                /// <summary>
                /// Nicht unterstützte Baudrate.
                /// </summary>
                NichtUnterstuetzteBaudrate = 12,
                /// <summary>
                /// Break-Zustand detektiert.
                /// </summary>
                BreakZustandDetektiert = 13,
                /// <summary>
                /// Frame-Fehler detektiert.
                /// </summary>
                FrameFehlerDetektiert = 14,
                /// <summary>
                /// Zeichen-Puffer-Überlauf aufgetreten.
                /// </summary>
                ZeichenPufferUeberlaufAufgetreten = 15,
                /// <summary>
                /// Eingangs-Puffer-Überlauf aufgetreten.
                /// </summary>
                EingangsPufferUeberlaufAufgetreten = 16,
                /// <summary>
                /// Parity-Error detektiert.
                /// </summary>
                ParityFehlerDetektiert = 17,
                /// <summary>
                /// Konnte DCB nicht bilden.
                /// </summary>
                KonnteDCBNichtBilden = 20,
                /// <summary>
                /// Konnte Schnittstelle nicht initialisieren.
                /// </summary>
                KonnteSchnittstelleNichtInitialisieren = 21,
                /// <summary>
                /// Konnte Nachricht nicht senden.
                /// </summary>
                KonnteNachrichtNichtSenden = 22,
                /// <summary>
                /// Übertragungsfehler: Sensormodul antwortet nicht.
                /// </summary>
                UebertragungsfehlerSensormodulAntwortetNicht = 23,
                /// <summary>
                /// Übertragungsfehler: Falsche Nachrichtenlänge.
                /// </summary>
                UebertragungsfehlerFalscheNachrichtenlaenge = 24,
                /// <summary>
                /// Übertragungsfehler: CRC falsch.
                /// </summary>
                UebertragungsfehlerCRCFalsch = 25,
                /// <summary>
                /// Übertragungsfehler: Rückgelesene Adresse falsch.
                /// </summary>
                UebertragungsfehlerRueckgeleseneAdresseFalsch = 26,
                /// <summary>
                /// Konnte Port nicht schließen.
                /// </summary>
                KonntePortNichtSchliessen = 27,
                /// <summary>
                /// Testcode.
                /// </summary>
                Testcode = 28,
                /// <summary>
                /// Echodaten nicht identisch.
                /// </summary>
                EchodatenNichtIdentisch = 29,
                /// <summary>
                /// Übergebener Code ungültig.
                /// </summary>
                UebergebenerCodeUngueltig = 30,
                /// <summary>
                /// Übertragungsfehler: Dezimalpunktinformation ungültig.
                /// </summary>
                UebertragungsfehlerDezimalpunktinformationUngueltig = 31,
                /// <summary>
                /// Übertragungsfehler: F-Feld nicht korrekt.
                /// </summary>
                UebertragungsfehlerFFeldNichtKorrekt = 32,
                /// <summary>
                /// Wert außerhalb des gültigen Bereichs.
                /// </summary>
                WertAusserhalbDesGueltigenBereichs = 33,
                /// <summary>
                /// Keine Echodaten empfangen.
                /// </summary>
                KeineEchodatenEmpfangen = 34,
                /// <summary>
                /// Echodaten unvollständig.
                /// </summary>
                EchodatenUnvollstaendig = 35,
                /// <summary>
                /// Rückgabewert ist Fehlercode.
                /// </summary>
                RueckgabewertIstFehlercode = 36,
                /// <summary>
                /// Konnte Nachricht nicht senden. CTS time-out.
                /// </summary>
                KonnteNachrichtNichtSendenCTSTimeout = 37,
                /// <summary>
                /// Negative Quittung vom Sensormodul.
                /// </summary>
                NegativeQuittungVomSensormodul = 38,
                /// <summary>
                /// Übertragungsfehler: Kontrollcode F2 nicht korrekt.
                /// </summary>
                UebertragungsfehlerKontrollcodeF2NichtKorrekt = 39,
                /// <summary>
                /// Übertragungsfehler: Nachrichtenlängen-Bits nicht korrekt.
                /// </summary>
                UebertragungsfehlerNachrichtenlaengenBitsNichtKorrekt = 40,
                /// <summary>
                /// Empfangene Daten im gesperrten Wertebereich.
                /// </summary>
                EmpfangeneDatenImGesperrtenWertebereich = 41,
                /// <summary>
                /// Übertragungsfehler: CRC-Code bei Echodaten falsch.
                /// </summary>
                UebertragungsfehlerCRCCodeBeiEchodatenFalsch = 42,
                /// <summary>
                /// Konnte Nachricht nicht senden: CTS wechselt nicht.
                /// </summary>
                KonnteNachrichtNichtSendenCTSWechselt = 43,
                /// <summary>
                /// Übertragungsfehler: Gesendeter ungleich empfangener Wert und CRC-OK.
                /// </summary>
                UebertragungsfehlerGesendeterUngleichEmpfangenerWertCRCOK = 44,
                /// <summary>
                /// Mehr als 240 Sensormodule vorhanden.
                /// </summary>
                MehrAls240SensormoduleVorhAnden = 45,
                /// <summary>
                /// Anzahl der zu lesenden Daten überschreitet maximalen Wert.
                /// </summary>
                AnzahlDerZuLesendenDatenUeberschreitetMaximalenWert = 46,
                /// <summary>
                /// Systeminitialisierung fehlerhaft.
                /// </summary>
                SysteminitialisierungFehlerhaft = 47,
                /// <summary>
                /// Unerwartete Antwort.
                /// </summary>
                UnerwarteteAntwort = -48,
                /// <summary>
                /// Mehr als 20 Sensormodule an einem EB3000 gefunden.
                /// </summary>
                MehrAls20SensormoduleAnEinemEB3000Gefunden = -47,
                /// <summary>
                /// Modem antwortet nicht.
                /// </summary>
                ModemAntwortetNicht = 50,
                /// <summary>
                /// Modem-Antwort fehlerhaft.
                /// </summary>
                ModemAntwortFehlerhaft = 51,
                /// <summary>
                /// Problem beim Verbindungsaufbau mit dem MODEM.
                /// </summary>
                ProblemBeiVerbindungsaufbauMitMODEM = 59,
                /// <summary>
                /// Es konnte keine Verbindung aufgebaut werden.
                /// </summary>
                EsKonnteKeineVerbindungAufgebautWerden = 52,
                /// <summary>
                /// Es konnte keine Verbindung aufgebaut werden: Timeout beim Wählversuch.
                /// </summary>
                EsKonnteKeineVerbindungAufgebautWerdenTimeoutBeimWaehlversuch = 53,
                /// <summary>
                /// Zustand der MODEM-Verbindung kann nicht festgestellt werden.
                /// </summary>
                ZustandDerModemVerbindungKannNichtFestgestelltWerden = 54,
                /// <summary>
                /// Fehler beim Empfang der Passwortanforderung.
                /// </summary>
                FehlerBeimEmpfangDerPasswortAnforderung = 55,
                /// <summary>
                /// Passwort eingeben !!!
                /// </summary>
                PasswortEingeben = 56,
                /// <summary>
                /// Modem-Fehler bei Passworteingabe.
                /// </summary>
                ModemFehlerBeiPassworteingabe = 57,
                /// <summary>
                /// Passworteingabe war falsch.
                /// </summary>
                PassworteingabeWarFalsch = 58,
                /// <summary>
                /// Antwort kann nicht decodiert werden.
                /// </summary>
                AntwortKannNichtDekodiertWerden = 60,
                /// <summary>
                /// Lokaler Thread-Speicherindex ungültig.
                /// </summary>
                LokalerThreadSpeicherIndexUngültig = 61,
                /// <summary>
                /// Lokaler Thread-Speicher fehlerhaft.
                /// </summary>
                LokalerThreadSpeicherFehlerhaft = 62,
                /// <summary>
                /// Ungültiges Handle.
                /// </summary>
                UngültigesHandle = 63,
                /// <summary>
                /// Zugriff auf Schnittstelle verweigert.
                /// </summary>
                ZugriffAufSchnittstelleVerweigert = 64,
                /// <summary>
                /// EBW240 Break oder Überlast detektiert.
                /// </summary>
                EBW240BreakOderUeberlastDetektiert = 70,
                /// <summary>
                /// Pegelwandler-Überlastanzeige detektiert.
                /// </summary>
                PegelwandlerUeberlastDetektiert = 71,
                /// <summary>
                /// Datenaufzeichnung gestartet.
                /// </summary>
                DatenAufzeichnungGestartet = 1000,
                /// <summary>
                /// Datenaufzeichnung gestoppt.
                /// </summary>
                DatenAufzeichnungGestoppt = 1001,
                /// <summary>
                /// Programm gestartet.
                /// </summary>
                ProgrammGestartet = 1100,
                /// <summary>
                /// Programm beendet.
                /// </summary>
                ProgrammBeendet = 1101,
                /// <summary>
                /// Keine Daten vorhanden.
                /// </summary>
                KeineDatenVorhanden = 2000,
                /// <summary>
                /// Daten noch nicht eingelesen.
                /// </summary>
                DatenNochNichtEingelesen = 2001,
                /// <summary>
                /// Zykluszeit wurde nicht eingehalten.
                /// </summary>
                ZykluszeitWurdeNichtEingehalten = 2002,
                /// <summary>
                /// Messbereich überschritten.
                /// </summary>
                MessbereichÜberschritten = 100000000,
                /// <summary>
                /// Messbereich unterschritten.
                /// </summary>
                MessbereichUnterschritten = 100000001,
                /// <summary>
                /// Berechnung nicht möglich.
                /// </summary>
                BerechnungNichtMöglich = 100000010,
                /// <summary>
                /// Systemfehler.
                /// </summary>
                Systemfehler = 100000011,
                /// <summary>
                /// Batterie leer.
                /// </summary>
                BatterieLeer = 100000012,
                /// <summary>
                /// Kein Sensor.
                /// </summary>
                KeinSensor = 100000013,
                /// <summary>
                /// Aufzeichnungsfehler: EEPROM-Fehler.
                /// </summary>
                AufzeichnungsfehlerEEPROMFehler = 100000014,
                /// <summary>
                /// EEPROM-Checksumme falsch.
                /// </summary>
                EEPROMChecksummeFalsch = 100000015,
                /// <summary>
                /// Aufzeichnungsfehler: Fehler 6 Systemneustart.
                /// </summary>
                AufzeichnungsfehlerFehler6Systemneustart = 100000016,
                /// <summary>
                /// Aufzeichnungsfehler: Datenzeiger ungültig.
                /// </summary>
                AufzeichnungsfehlerDatenzeiger = 100000017,
                /// <summary>
                /// Aufzeichnungsfehler: Markierung Daten ungültig.
                /// </summary>
                AufzeichnungsfehlerMarkierungDatenUngültig = 100000018,
                /// <summary>
                /// Daten ungültig.
                /// </summary>
                DatenUngültig = 100000019
            }
        }

        /// <summary>
        /// Decodes a status word in which each bit stands for one condition and joins the texts of
        /// all set bits into one line.
        /// </summary>
        public static class SystemStatus
        {
            /// <summary>
            /// Text key prefix for status entries; the typed StatusTexte_ resources read below
            /// carry the same prefix in their names.
            /// </summary>
            public static string Prefix = "StatusTexte_";
            /// <summary>
            /// Holds member names, not translated texts, in the same order as the checks in
            /// GetText, MinAlarm before MaxAlarm. It is public and filled once when the class is
            /// first used.
            /// </summary>
            public static string[] priv_str_Arr = new string[] { _enum.MinAlarm.ToString()
                                        ,_enum.MaxAlarm.ToString()
                                        ,_enum.DarstellbarerBereichUeberschritten.ToString()
                                        ,_enum.DarstellbarerBereichUnterschritten.ToString()
                                        ,_enum.MessbereichUeberschritten.ToString()
                                        ,_enum.MessbereichUnterschritten.ToString()
                                        ,_enum.Sensorfehler.ToString()
                                        ,_enum.Systemfehler.ToString()
                                        ,_enum.BerechnungNichtMöglich.ToString()
                                        ,_enum.LowBat.ToString()
            };

            

            /// <summary>
            /// Builds one line from all set flags, separated by " | ". Example: 0x0103 sets
            /// MaxAlarm, MinAlarm and MessbereichUeberschritten and returns their texts in check
            /// order, MinAlarm first. Zero returns the OK label, and a word with only unknown bits
            /// returns an empty string.
            /// </summary>
            public static string GetText(Int64 in_i64_StatusCode)
            {
                // Zero means no bit is set, so the OK label is returned instead of an empty
                // string.
                if (in_i64_StatusCode == 0)
                {
                    return Lokalisierung.Properties.Resources.Labels_OK; 
                }
                else
                {
                    String erg = "";
                    // Each test ANDs one flag; > 0 holds whenever that bit is set, because each
                    // flag is one positive bit, even for a negative input such as -1, which sets
                    // all ten texts.
                    if ((in_i64_StatusCode & (Int64)Lokalisierung.SystemStatus._enum.MinAlarm) > 0)
                    {
                        // Every text is preceded by " | ", so the result starts with one surplus
                        // separator that is removed at the end.
                        erg = erg + " | " + Lokalisierung.Properties.Resources.StatusTexte_MinAlarm; 
                    }
                    if ((in_i64_StatusCode & (Int64)Lokalisierung.SystemStatus._enum.MaxAlarm)> 0)
                    {
                        erg = erg + " | " + Lokalisierung.Properties.Resources.StatusTexte_MaxAlarm; 
                    }
                    if ((in_i64_StatusCode & (Int64)Lokalisierung.SystemStatus._enum.DarstellbarerBereichUeberschritten) > 0)
                    {
                        erg = erg + " | " + Lokalisierung.Properties.Resources.StatusTexte_DarstellbarerBereichUeberschritten; 
                    }
                    if ((in_i64_StatusCode & (Int64)Lokalisierung.SystemStatus._enum.DarstellbarerBereichUnterschritten) > 0)
                    {
                        erg = erg + " | " + Lokalisierung.Properties.Resources.StatusTexte_DarstellbarerBereichUnterschritten; 
                    }
                    if ((in_i64_StatusCode & (Int64)Lokalisierung.SystemStatus._enum.MessbereichUeberschritten) > 0)
                    {
                        erg = erg + " | " + Lokalisierung.Properties.Resources.StatusTexte_MessbereichUeberschritten; 
                    }
                    if ((in_i64_StatusCode & (Int64)Lokalisierung.SystemStatus._enum.MessbereichUnterschritten) > 0)
                    {
                        erg = erg + " | " + Lokalisierung.Properties.Resources.StatusTexte_MessbereichUnterschritten; 
                    }
                    if ((in_i64_StatusCode & (Int64)Lokalisierung.SystemStatus._enum.Sensorfehler )> 0)
                    {
                        erg = erg + " | " + Lokalisierung.Properties.Resources.StatusTexte_Sensorfehler; 
                    }
                    if ((in_i64_StatusCode & (Int64)Lokalisierung.SystemStatus._enum.Systemfehler )> 0)
                    {
                        erg = erg + " | " + Lokalisierung.Properties.Resources.StatusTexte_Systemfehler; 
                    }
                    if ((in_i64_StatusCode & (Int64)Lokalisierung.SystemStatus._enum.BerechnungNichtMöglich )> 0)
                    {
                        erg = erg + " | " + Lokalisierung.Properties.Resources.StatusTexte_BerechnungNichtMöglich; 
                    }
                    // 0x8000 is the highest bit tested; bits above it are ignored.
                    if ((in_i64_StatusCode & (Int64)Lokalisierung.SystemStatus._enum.LowBat )> 0)
                    {
                        erg = erg + " | " + Lokalisierung.Properties.Resources.StatusTexte_LowBat; 
                    }


                    // Removes the leading " | ", which is exactly three characters. If only bits
                    // outside the ten flags are set, e.g. 0x10, nothing was appended and the empty
                    // string skips this step.
                    if (erg.Length >= 3)
                    {
                        return erg.Remove(0, 3);
                    }

                    // Empty only when the input had none of the ten flags set.
                    return erg;
                                                              
                }


            }
            /// <summary>
            /// Direct text accessors for each flag, reading the same StatusTexte_ entries that
            /// GetText joins.
            /// </summary>
            public static string MinAlarm { get { return Lokalisierung.Properties.Resources.StatusTexte_MinAlarm; } }
            public static string MaxAlarm { get { return Lokalisierung.Properties.Resources.StatusTexte_MaxAlarm; } }
            public static string DarstellbarerBereichUeberschritten { get { return Lokalisierung.Properties.Resources.StatusTexte_DarstellbarerBereichUeberschritten; } }
            public static string DarstellbarerBereichUnterschritten { get { return Lokalisierung.Properties.Resources.StatusTexte_DarstellbarerBereichUnterschritten; } }
            public static string MessbereichUeberschritten { get { return Lokalisierung.Properties.Resources.StatusTexte_MessbereichUeberschritten; } }
            public static string MessbereichUnterschritten { get { return Lokalisierung.Properties.Resources.StatusTexte_MessbereichUnterschritten; } }
            public static string Sensorfehler { get { return Lokalisierung.Properties.Resources.StatusTexte_Sensorfehler; } }
            public static string Systemfehler { get { return Lokalisierung.Properties.Resources.StatusTexte_Systemfehler; } }
            public static string BerechnungNichtMöglich { get { return Lokalisierung.Properties.Resources.StatusTexte_BerechnungNichtMöglich; } }
            public static string LowBat { get { return Lokalisierung.Properties.Resources.StatusTexte_LowBat; } }
            /// <summary>
            /// Flag values as Int32 bits; the gaps (0x10 to 0x80, 0x800 and 0x4000) have no text
            /// and are ignored by GetText. The enum has no Flags attribute, so ToString of a
            /// combined value gives digits rather than member names.
            /// </summary>
            public enum _enum : Int32
            {
                /// <summary>
                /// Hi-Alarm-Schwelle überschritten.
                /// </summary>
                MaxAlarm = 0x01,
                /// <summary>
                /// Lo-Alarm-Schwelle unterschritten.
                /// </summary>
                MinAlarm = 0x02,
                /// <summary>
                /// Darstellbarer Bereich überschritten.
                /// </summary>
                DarstellbarerBereichUeberschritten = 0x04,
                /// <summary>
                /// Darstellbarer Bereich unterschritten.
                /// </summary>
                DarstellbarerBereichUnterschritten = 0x08,
                /// <summary>
                /// Messbereich überschritten.
                /// </summary>
                MessbereichUeberschritten = 0x100,
                /// <summary>
                /// Messbereich unterschritten.
                /// </summary>
                MessbereichUnterschritten = 0x200,
                /// <summary>
                /// Sensorfehler.
                /// </summary>
                Sensorfehler = 0x400,
                /// <summary>
                /// Systemfehler.
                /// </summary>
                Systemfehler = 0x1000,
                /// <summary>
                /// Berechnung nicht möglich.
                /// </summary>
                BerechnungNichtMöglich = 0x2000,
                /// <summary>
                /// LOW-Battery.
                /// </summary>
                LowBat = 0x8000
            }
        }

        
    }
}
