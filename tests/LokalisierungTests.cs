/*
 * Checks the Lokalisierung tables that turn numeric or enum codes into texts and 16-pixel icons.
 * Setting L.Sprache switches the language the texts are read in, here German and then British
 * English, both for the tables and for the typed resource texts. The second test empties the
 * error-text lookup by changing its key prefix, and asks for icons of codes no table defines.
 */
using System.Globalization;
using System.Threading;
using Xunit;
using L = Lokalisierung.Lokalisierung;

public class LokalisierungTests
{
    [Fact]
    public void CodesGetTheirTextsAndIcons_GermanAndEnglish()
    {
        // Both thread cultures are saved here and restored in the finally, so the language switch
        // below leaves no trace for later tests on this thread.
        CultureInfo ui = Thread.CurrentThread.CurrentUICulture, fmt = Thread.CurrentThread.CurrentCulture;
        try
        {
            L.Sprache = CultureInfo.GetCultureInfo("de-DE");
            Assert.Equal("Temperatur", L.Messarten.GetString((long?)1));
            // Code 19 has no text of its own and comes back as the German word for unknown.
            Assert.Equal("Unbekannt", L.Messarten.GetString((long?)19));
            Assert.Equal("°C", L.Einheiten.GetString(L.Einheiten._enum.Celsius));
            Assert.Equal(16, L.Messarten.Icon(L.Messarten._enum.TaupunktTemperatur).Width);
            Assert.Equal(16, L.Einheiten.Icon(L.Einheiten._enum.Kelvin).Width);
            Assert.Equal("Übertragungsfehler: Sensormodul antwortet nicht", L.FehlerMeldungen.GetText(23L));
            Assert.Equal("Port nicht bereit", L.FehlerMeldungen.GetText(L.FehlerMeldungen._enum.PortNichtBereit));
            Assert.Equal("%rF", L.Einheiten.GetString((long?)10));
            Assert.Equal("Sensorfehler", L.SystemStatus.GetText(0x400L));

            L.Sprache = CultureInfo.GetCultureInfo("en-GB");
            Assert.Equal("Port not ready", L.FehlerMeldungen.GetText(L.FehlerMeldungen._enum.PortNichtBereit));
            // Code 9 has no entry of its own, so the generic EASYBus error text is expected.
            Assert.Equal("Unknown EASYBus error", L.FehlerMeldungen.GetText((L.FehlerMeldungen._enum)9));
            // the typed Properties.Resources texts read the thread's UI culture too (en-GB satellite)
            Assert.Equal("Temperature", L.Messarten.GetString((long?)1));
            Assert.Equal("%RH", L.Einheiten.GetString((long?)10));
            Assert.Equal("Transmission error: sensor module does not respond", L.FehlerMeldungen.GetText(23L));
            Assert.Equal("Sensor error", L.SystemStatus.GetText(0x400L));
        }
        finally { L.Sprache = ui; Thread.CurrentThread.CurrentCulture = fmt; }
    }

    [Fact]
    public void MissingTextsAndImagesFallBack()
    {
        // Prefix is shared static state, so its old value is put back in the finally even when the
        // assertion fails.
        string prefix = L.FehlerMeldungen.Prefix;
        try
        {
            // a key in no culture: the en-GB retry runs once and hands on null
            L.FehlerMeldungen.Prefix = "Fehlt_";
            Assert.Null(L.FehlerMeldungen.GetText(L.FehlerMeldungen._enum.PortNichtBereit));
        }
        finally { L.FehlerMeldungen.Prefix = prefix; }
        // an undefined code has no image of its own and no group: the question-mark image
        Assert.NotNull(L.Messarten.Icon((L.Messarten._enum)999));
        Assert.NotNull(L.Einheiten.Icon((L.Einheiten._enum)999));
    }
}
