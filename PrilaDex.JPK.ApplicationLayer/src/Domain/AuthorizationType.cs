using System.ComponentModel;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// How a JPK file is authorised at the gateway. Saved by name in the settings and state files.
    /// The parts' other names for the same choice: AuthUndefined - 025 Unknown;
    /// AuthJpk - a qualified signature, 025 Certificate; AuthString - authorisation data (JPK_V7 of
    /// a natural person), 025 AuthorizationData; AuthProfile - the trusted profile (ePUAP), which
    /// signs the generated metadata, 025 Epuap, 013 sprawozdanie.
    /// </summary>
    public enum AuthorizationType
    {
        AuthUndefined = 0,
        [Description("Podpis kwalifikowany")]
        AuthJpk = 1,
        [Description("Dane autoryzujące")]
        AuthString = 2,
        [Description("Profil zaufany (ePUAP)")]
        AuthProfile = 3
    }
}
