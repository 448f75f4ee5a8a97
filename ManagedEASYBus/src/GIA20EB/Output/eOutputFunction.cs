namespace ManagedEASYBus.GIA20EB.Output
{
    public enum eOutputFunction
    {
        NoOutputActive = 0, // kein Ausgang aktiv
        Controller2Point = 1, // 2-Punkt Regler
        Controller3Point = 2, // 3-Punkt Regler
        Controller2PointWithAlarmSignal = 3, // 2-Punkt Regler mit Alarmsignal
        AlarmSignalCommonForMinAndMax = 4, // Alarmsignal Sammelalarm Min/Max gemeinsam
        AlarmSignalSeperateForMinAndMax = 5 // Alarmsignal Sammelalarm Min/Max getrennt
    }
}
