/*
 * Gives each eGeraetespezifischeFunktion member a value from 0x00 to 0x18 in ascending order. 0x0c
 * is the only value in that range with no member.
 */
namespace ManagedEASYBus.GIA20EB.GeraetespezifischeFunktion
{
    public enum eGeraetespezifischeFunktion
    {
        MessArt = 0x00,
        EingangsSignal = 0x01,
        AnzeigeEinheit = 0x02,
        MessBereichUnten = 0x03,
        MessBereichOben = 0x04,
        AnzeigeBereichDezimalPunktPosition = 0x05,
        AnzeigeBereichUnten = 0x06,
        AnzeigeBereichOben = 0x07,
        Limit = 0x08,
        FilterOderEdge = 0x09,
        Vorteiler = 0x0a,
        AusgangsFunktion = 0x0b,
        OffsetKorrektur = 0x0d,
        SteigungsKorrektur = 0x0e,
        /// <summary>
        /// The Kanal1 members take 0x0f to 0x13 and the Kanal2 members take 0x14 to 0x18, five
        /// each. Each Kanal2 value is the matching Kanal1 value plus 5, for example 0x0f + 5 =
        /// 0x14.
        /// </summary>
        Kanal1EinSchaltPunkt = 0x0f,
        Kanal1AusSchaltPunkt = 0x10,
        Kanal1Verzoegerung = 0x11,
        Kanal1Modus = 0x12,
        Kanal1VorzugsLage = 0x13,
        Kanal2EinSchaltPunktOderAlarmGrenzeMax = 0x14,
        Kanal2AusSchaltPunktOderAlarmGrenzeMin = 0x15,
        Kanal2VerzoegerungOderAlarmVerzoegerung = 0x16,
        Kanal2Modus = 0x17,
        Kanal2VorzugsLage = 0x18
    }
}
