namespace PrilaDex.JPK.ApplicationLayer.Upload
{
    /// <summary>
    /// How an operation of SendManager ended.
    /// </summary>
    public enum SendStatus
    {
        Complete,
        Cancel,
        Error
    }
}
