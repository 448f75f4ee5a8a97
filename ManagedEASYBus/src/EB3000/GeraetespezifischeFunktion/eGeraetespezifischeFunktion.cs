/*
 * Numbers eGeraetespezifischeFunktion members from -1 (NichtZugewiesen) up to 0x10000
 * (OffsetSchreiben), with decimal and hex literals mixed.
 */
namespace ManagedEASYBus.EB3000.GeraetespezifischeFunktion
{
    public enum eGeraetespezifischeFunktion
    {
        NichtZugewiesen = -1,
        AnzeigeWertVonKanal = 0,
        ModulAdresseVonKanal = 0x10,
        EinheitenLEDsVonKanal = 0x11,
        AnzeigeDauerVonKanal = 0x12,
        TimeoutVonKanal = 0x13,
        /// <summary>
        /// Decimal 20 is 0x14 and StatusVonKanal's 24 is 0x18. Both sit inside the hex run 0x10 to
        /// 0x19.
        /// </summary>
        HilfsAnzeigeVonKanal = 20,
        SerienNummerVonKanal = 0x17,
        StatusVonKanal = 24,
        SerienNummerLowVonKanal = 0x19,
        SerienNummerHighVonKanal = 0x20,
        ModulAdresseVonRepeaterKanal = 0x24,
        KanalNummerVonSchaltAusgang = 0x30,
        /// <summary>
        /// The VirtuellerKanal members run without gaps from 0x50 to 0x59.
        /// </summary>
        VirtuellerKanalKennungLesen = 0x50,
        VirtuellerKanalGruppeLesen = 0x51,
        VirtuellerKanalVersionLesen = 0x52,
        VirtuellerKanalCodierungLesen = 0x53,
        VirtuellerKanalParameterLesen = 0x54,
        VirtuellerKanalZulaessigeCodierungLesen = 0x55,
        VirtuellerKanalLoeschenFreigeben = 0x56,
        VirtuellerKanalLoeschen = 0x57,
        VirtuellerKanalWordProgrammieren = 0x58,
        VirtuellerKanalFreigabeProgrammieren = 0x59,
        /// <summary>
        /// 240 is 0xF0, directly before FehlerZahlLesen at 0xF1.
        /// </summary>
        FehlerWertLesen = 240,
        FehlerZahlLesen = 0xF1,
        /// <summary>
        /// 0x10000 is 65536, the only value here that does not fit in 16 bits.
        /// </summary>
        OffsetSchreiben = 0x10000
    }
}
