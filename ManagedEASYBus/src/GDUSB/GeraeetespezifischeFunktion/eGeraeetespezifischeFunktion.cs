/*
 * The F3G members lie between 0x5A and 0x6C and are not declared in numeric order; 0x64 comes
 * last. EBOFFSETSCHREIBEN stands apart at 0x100.
 */
namespace ManagedEASYBus.GDUSB.GeraeetespezifischeFunktion
{
    public enum eGeraeetespezifischeFunktion
    {

        F3GTIEFPASSFILTER = 0x5A,
        F3GAUSGABEZYKLUS = 0x65,
        F3GSTARTBEDINGUNG = 0x66,
        F3GSTOPPBEDINGUNG = 0x67,
        F3GTRIGGERSCHWELLE1 = 0x68,
        F3GTRIGGERSCHWELLE2 = 0x69,
        F3GTRIGGERSCHWELLE3 = 0x6A,
        F3GTRIGGERSCHWELLE4 = 0x6B,
        F3GTRIGGERSCHWELLE5 = 0x6C,
        F3GDATENAUSGABESTARTEN = 0x64,

        EBOFFSETSCHREIBEN = 0x100
	
    }
}
