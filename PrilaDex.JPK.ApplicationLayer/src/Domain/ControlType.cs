using System.ComponentModel;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// Why a JPK file is sent. Saved by name in the settings and state files.
    /// The parts' other names: ControlTypeUndefined - 025 None; CyclicJpkTransmission - 025 IW;
    /// OnRequestJpkTransmission - 025 IK.
    /// </summary>
    public enum ControlType
    {
        ControlTypeUndefined = 0,
        [Description("Cykliczne przesyłanie dokumentów")]
        CyclicJpkTransmission = 1,
        [Description("Przesyłanie na żądanie w ramach kontroli")]
        OnRequestJpkTransmission = 2
    }
}
