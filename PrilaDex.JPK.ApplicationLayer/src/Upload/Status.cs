namespace PrilaDex.JPK.ApplicationLayer.Upload
{
    /// <summary>
    /// The gate's answer about a sent file: its code (300 the upload not finished, 301-399 being
    /// processed, 200 processed with the receipt, 4xx refused), the description and details of the
    /// code, and the receipt (UPO, XML naming the file's reference number) once processed.
    /// </summary>
    public class Status
    {
        public string Code { get; set; }

        public string Description { get; set; }

        public string Details { get; set; }

        public string Upo { get; set; }
    }
}
