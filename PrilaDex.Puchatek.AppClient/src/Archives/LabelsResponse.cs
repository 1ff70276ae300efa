/*
 * Holds an array of LabelItem entries under the Labels key.
 */
namespace PrilaDex.Puchatek.AppClient.Archives
{
    public class LabelsResponse
    {
        public LabelItem[] Labels { get; set; }
    }
}
