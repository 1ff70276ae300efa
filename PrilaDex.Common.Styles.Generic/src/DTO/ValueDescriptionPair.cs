/*
 * Holds a value together with the text to display for it.
 */
namespace PrilaDex.Common.Styles.Generic.DTO
{
    public class ValueDescriptionPair
    {
        public object Value { set; get; }
        public string Description { set; get; }

    }
}
