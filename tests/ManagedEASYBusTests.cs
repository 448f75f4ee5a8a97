using System.Globalization;
using Xunit;
using ManagedEASYBus;
using ManagedEASYBus.EASYBusBefehle;
using ManagedEASYBus.EASYBusDLC;
using ManagedEASYBus.EASYBusEinheiten;
using ManagedEASYBus.EASYBusFehlerMeldungen;
using ManagedEASYBus.EASYBusMessArten;
using ManagedEASYBus.EASYBusStatusFlags;
using Resources = ManagedEASYBus.Properties.Resources;
using FehlerTexte = ManagedEASYBus.EASYBusFehlerMeldungen.SprachAusgabe;
using StatusTexte = ManagedEASYBus.EASYBusStatusFlags.SprachAusgabe;
using EinheitenTexte = ManagedEASYBus.EASYBusEinheiten.SprachAusgabe;
using MessartTexte = ManagedEASYBus.EASYBusMessArten.SprachAusgabe;

public class ManagedEASYBusTests
{
    [Fact]
    public void SprachAusgabe_GibtFehlerStatusEinheitUndMessartInDerGewaehltenSprache()
    {
        try
        {
            // the language is chosen as UniversalDataBaseConnection does it, through Resources.Culture
            Resources.Culture = CultureInfo.GetCultureInfo("de-DE");
            Assert.Equal("Sensormodul antwortet nicht", FehlerTexte.Texte(-23L));
            Assert.Equal("Unbekannter Fehlercode", FehlerTexte.Texte(-99L));
            Assert.Equal("Batterie leer", FehlerTexte.Texte(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000012));
            Assert.Equal("Max-Alarm", StatusTexte.Texte(eStatusFlags.MaxAlarm));
            // a status with several flags names each of them
            Assert.Equal("Max-Alarm\r\nSensorfehler\r\n", StatusTexte.Texte(0x401L));
            Assert.Equal("% rF", EinheitenTexte.Texte(0x0AL));
            Assert.Equal("Temperatur", MessartTexte.Texte(1L));

            // English comes from the "en" satellite assembly
            Resources.Culture = CultureInfo.GetCultureInfo("en-US");
            Assert.Equal("Sensor module does not respond", FehlerTexte.Texte(-23L));
            Assert.Equal("Max alarm", StatusTexte.Texte(eStatusFlags.MaxAlarm));
            Assert.Equal("% RH", EinheitenTexte.Texte(0x0AL));
            Assert.Equal("°C", EinheitenTexte.Texte(eEASYBusEinheiten.Celsius));
            Assert.Equal("Temperature", MessartTexte.Texte(eEASYBusMessArten.Temperatur));
        }
        finally { Resources.Culture = null; }
    }

    [Fact]
    public void FloatDekodieren32_SchreibtDenWertAuchMitZweiNachkommastellen()
    {
        // exponent field 0x98 >> 3 = 19 gives decimal position 2; value bits 0x20004D2 - 0x2000000 = 1234
        EASYBusHilfsFunktionen.GALRERIOFloatDekodieren32(0x9A, 0x00, 0x04, 0xD2, out double wert, out short dp);
        Assert.Equal(12.34, wert, 6);
        Assert.Equal(2, dp);
        // exponent field 20 gives decimal position 3
        EASYBusHilfsFunktionen.GALRERIOFloatDekodieren32(0xA2, 0x00, 0x04, 0xD2, out wert, out dp);
        Assert.Equal(1.234, wert, 6);
        Assert.Equal(3, dp);
        // value bits at or above 133554432 carry an error code (here 12), which is handed on as it is
        Assert.Equal(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode,
            EASYBusHilfsFunktionen.GALRERIOFloatDekodieren32(0x8F, 0xF5, 0xE1, 0x0C, out wert, out dp));
        Assert.Equal(12, wert);
    }

    [Fact]
    public void ErweitertesFormat_GibtDenWertUnverändertZurück()
    {
        // 0.29 x 100 is 28.999… in binary, and a negative value has no unsigned form: both must come back as given
        foreach (double wert in new[] { 0.29, -12.5 })
        {
            byte[] telegramm = new byte[5];
            EASYBusHilfsFunktionen.FloatCodieren(ref telegramm, 0, wert, true, 2);
            Assert.Equal(eEASYBusFehlerMeldungen.OK, EASYBusHilfsFunktionen.FloatDecodieren(telegramm[0], telegramm[1], telegramm[3], telegramm[4], out double gelesen, out short dp));
            Assert.Equal(wert, gelesen, 6);
            Assert.Equal(2, dp);
        }
        // the 32-bit form of the same format takes values beyond 16 bits (1999999 with three decimals) and below zero
        foreach (double wert in new[] { 1999.999, -12.5 })
        {
            EASYBusHilfsFunktionen.GALRERIOWertFuerEasybusCodieren32(wert, 3, out byte b1, out byte b2, out byte b3, out byte b4);
            Assert.Equal(eEASYBusFehlerMeldungen.OK, EASYBusHilfsFunktionen.FloatDecodieren((byte)(0xFF - b1), b2, (byte)(0xFF - b3), b4, out double gelesen, out short dp));
            Assert.Equal(wert, gelesen, 6);
            Assert.Equal(3, dp);
        }
    }

    [Fact]
    public void MinUndMaxSpeicherSetzen_TragenImKopfDieLängeIhrerNeunBytesEin()
    {
        foreach (var befehl in new[] { eEASYBusBefehl.MinWertSpeicherSetzen, eEASYBusBefehl.MaxWertSpeicherSetzen })
        {
            byte[] telegramm = EASYBusHilfsFunktionen.EASYBusDatenBytesErmitteln(1, befehl, 12.5, 1, out short länge, out bool text);
            Assert.Equal(9, länge);
            Assert.Equal((byte)eEASYBusDLC.NeunByteNachricht << 1, telegramm[1] & 0x0F);
        }
    }

    [Fact]
    public void IntegerUndUhrzeitDecodieren_GebenDenWertDesTelegramms()
    {
        // a 6-byte reply with the integer 0x1234, and a 12-byte clock reply whose date lies in bytes 6, 7, 9 and 10
        byte[] antwort = { 0xFE, 0x3F, 0x01, 0xFF - 0x12, 0x34, 0 };
        antwort[5] = EASYBusHilfsFunktionen.CRC((byte)(0xFF - antwort[3]), antwort[4]);
        Assert.Equal(eEASYBusFehlerMeldungen.OK, EASYBusHilfsFunktionen.IntegerWertDecodieren(antwort, 6, out int ganzzahl));
        Assert.Equal(0x1234, ganzzahl);

        double datum = new System.DateTime(2024, 1, 2, 10, 0, 0).ToOADate();
        byte[] uhr = new byte[12];
        uhr[0] = 0xFE; uhr[1] = 0x3F; uhr[2] = 0x01; uhr[3] = 0xFF - 0x0F; uhr[4] = 0x02;
        Assert.Equal(eEASYBusFehlerMeldungen.OK, EASYBusHilfsFunktionen.OADateFloatCodieren(uhr, 6, datum));
        for (int i = 5; i < 12; i += 3)
            uhr[i] = EASYBusHilfsFunktionen.CRC((byte)(0xFF - uhr[i - 2]), uhr[i - 1]);
        Assert.Equal(eEASYBusFehlerMeldungen.OK, EASYBusHilfsFunktionen.OADateFloatDecodieren(uhr, 12, out double gelesen));
        Assert.Equal(datum, gelesen, 4);
    }
}
