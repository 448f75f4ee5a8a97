namespace ManagedEASYBus.GIA20EB.Input.InputSignal
{
    public enum eInputSignal
    {
        Voltage = 0, // Spannung
        Current = 1, // Strom
        Resistor = 2, // Widerstand
        Thermocouple = 3, // Thermoelement
        Frequency = 4, // Frequenz
        RPM = 5, // Drehzahl
        UpwardCounter = 6, // Aufwärtszähler
        DownwardCounter = 7, // Abwärtszähler
        Interface = 8 // Schnittstelle
    }
}
