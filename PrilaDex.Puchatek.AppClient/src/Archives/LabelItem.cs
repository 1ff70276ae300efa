/*
 * A tag label with its text and its creation date, which is kept as a raw string.
 */
namespace PrilaDex.Puchatek.AppClient.Archives
{
    public class LabelItem
    {
        public string CreationDate { get; set; }
        public string Text { get; set; }
    }
}
