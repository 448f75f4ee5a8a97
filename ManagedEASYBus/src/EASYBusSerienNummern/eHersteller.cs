/*
 * eHersteller is based on uint so that values such as 0x90000000, which is above int.MaxValue,
 * fit. Each member sets only the top four bits, from 0x0 to 0xE.
 */
namespace ManagedEASYBus.EASYBusSerienNummern
{
    public enum eHersteller : uint
    {
        EASYBus = 0x00000000,
        BELVIVAN_DORTAREN = 0x10000000u,
        ErweiterteID = 0x20000000,
	   DORTARENHandMessgeraete = 0x30000000,
	   SELRENOHandMessGeraete = 0x40000000,
	   Tormetor = 0x50000000,
	   BelsaviaHandMessGeraete = 0x60000000,
	   OEMEASYBus = 0x70000000,
	   OEMHandMessgeraet = 0x90000000,
	   DiverseGeraete = 0xa0000000,
	   DORTARENHandMessgeraeteOhneSchnittstelleMitPruefProtokoll = 0xe0000000
    }
}
