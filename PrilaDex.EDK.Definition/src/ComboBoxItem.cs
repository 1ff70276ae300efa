namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Item in ComboBox
    /// </summary>
    /// <typeparam name="T">Type of the item</typeparam>
    public abstract class ComboBoxItem<T>
    {
        /// <summary>
        /// Description
        /// </summary>
        private string text;

        /// <summary>
        /// Value
        /// </summary>
        private T value;

        /// <summary>
        /// Description (in ComboBox)
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Value of the combo box
        /// </summary>
        public T Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Constructs ComboBox item
        /// </summary>
        /// <param name="text">Text for Display</param>
        /// <param name="value">Value for serialization</param>
        public ComboBoxItem(string text, T value)
        {
            this.text = text;
            this.value = value;
        }

        /// <summary>
        /// Constructs Item basing on text and default (null) value
        /// </summary>
        /// <param name="text"></param>
        public ComboBoxItem(string text) : this(text, default(T))
        { }

        /// <summary>
        /// Allows default non-parameterized constructor for XML serialization
        /// </summary>
        public ComboBoxItem() : this(null, default(T))
        { }
    }
}
