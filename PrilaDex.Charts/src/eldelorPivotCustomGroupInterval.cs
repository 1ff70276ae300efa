/*
 * Two named values: None as 0 and IntegerValues as 1.
 */
namespace PrilaDex.Charts
{
    public enum eldelorPivotCustomGroupInterval
    {
        None = 0,
        IntegerValues = 1
    }
}
