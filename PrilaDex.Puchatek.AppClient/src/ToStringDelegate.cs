namespace PrilaDex.Puchatek.AppClient
{
    /// <summary>
    /// Conversion method used for getting string representation of the <see cref="DocumentMetadata"/> object.
    /// </summary>
    /// <param name="metadata">Document metadata</param>
    /// <returns>String representation of <see cref="DocumentMetadata"/> object</returns>
    public delegate string ToStringDelegate(DocumentMetadata metadata);
}
