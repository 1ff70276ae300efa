/*
 * Lists how amounts are presented: in zloty, in thousands (tagged WTys), or unknown.
 */
namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public enum AmountPresentationStatus
    {
        [JPKAmount(Description = "W Zlotych", NameTag = "")]
        ZL = 0,
        [JPKAmount(Description = "W Tysiacach", NameTag = "WTys")]
        TYS = 1,
        UNKNOWN = 2
    }
}
