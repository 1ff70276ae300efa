namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// What the current operation does with a file authorised through the trusted profile: send
    /// it, or generate the metadata that the user signs first.
    /// </summary>
    public enum JpkEpuapAction
    {
        Send = 0,
        MetadataGeneration = 1
    }
}
