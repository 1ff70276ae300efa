namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The gate a document is sent through. The number is saved in status files and settings, so
    /// it must not change: 0 = no gate recorded, 1 = the test gate.
    /// Names the parts use for the same gate:
    /// GateUndefined - 032 Unknown and MKP (a status file with no gate), 025 GateUndefined;
    /// GateTest - 016 Test, 032 TestGate, 025 GateTest;
    /// GateOfficialJpk - the Ministry of Finance's production gate: 016 MF, 032 RPT_Gateway,
    /// 025 GateOfficialJpk and Production.
    /// </summary>
    public enum GateType
    {
        GateUndefined = 0,
        GateTest = 1,
        GateOfficialJpk = 2
    }
}
