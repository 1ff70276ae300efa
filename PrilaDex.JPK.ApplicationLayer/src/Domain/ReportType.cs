using System.ComponentModel;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The JPK report kinds that the parameters dialog offers. JPK_V7D is the quarterly JPK_V7
    /// (system code JPK_V7K; 025 also named it JPK_V7K). The export switch's older names: VAT7 -
    /// JPK_MAG (per inventory), ZO - JPK_KR_PD (account and bank account), EwP/ErP - FAS/FAZ
    /// (date type), VAT7JpkV7M/VAT7JpkV7K - JPK_V7M/JPK_V7D, VAT7WS/VAT7K/FA/Deklaracja - the
    /// plain kinds JPK_VAT, JPK_ST, JPK_NST and FASRA.
    /// </summary>
    public enum ReportType
    {
        None = 0,
        [Description("JPK_VAT")]
        JPK_VAT,
        [Description("JPK_V7M")]
        JPK_V7M,
        [Description("JPK_V7K")]
        JPK_V7D,
        [Description("JPK_ST")]
        JPK_ST,
        [Description("JPK_NST")]
        JPK_NST,
        [Description("JPK_FA - sprzedaż")]
        FAS,
        [Description("JPK_FA - zakup")]
        FAZ,
        [Description("JPK_FA_RR")]
        FASRA,
        [Description("JPK_MAG")]
        JPK_MAG,
        [Description("JPK_KR_PD")]
        JPK_KR_PD
    }
}
