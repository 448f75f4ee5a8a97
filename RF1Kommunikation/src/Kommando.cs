namespace RF1Kommunikation
{
    /// <banner>
    /// Kommando --enum--
    /// *****************
    /// Alle nach RF1-Moduldokumentation möglichen Befehle werden hier aufgelistet.
    /// </banner>
    /// <summary>
    /// Alle nach RF1-Moduldokumentation möglichen Befehle werden hier aufgelistet.
    /// </summary>
    public enum Kommando
    {
        SensorFordertNeuenAccessPointAn = 0x04,
        SensorBestätigtNeuenAccessPoint = 0xF3,
        SensorMesswert = 0xFA,
        SensorDeltaWert = 0xF2,
        SensorBestätigtMessUndSchaltParameterSchreiben = 0xF9,
        SensorMessUndSchaltParameter = 0xF8,
        SensorInterruptAlarmOderDeltaÜberschreitung = 0x0A,
        SensorInterruptQuittierung = 0xF4,
        NeuenAccessPointZuWeisen = 0xC0,
        MesswertAnfordern = 0x05,
        DeltaWertAnfordern = 0x0D,
        MessUndSchaltParameterSchreiben = 0x06,
        MessUndSchaltParameterLesen = 0x07,
        InterruptZurücksetzen = 0x0B
    }
}
