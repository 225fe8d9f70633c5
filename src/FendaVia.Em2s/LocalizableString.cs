namespace FendaVia.Em2s
{
    /// <summary>
    /// Represents a text that can be shown to the user.
    /// </summary>
    public sealed class LocalizableString
    {
        private readonly string value;

        private LocalizableString(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Creates a localizable string from a fixed text.
        /// </summary>
        public static LocalizableString FromString(string value)
        {
            return new LocalizableString(value);
        }

        /// <summary>
        /// Returns the text.
        /// </summary>
        public override string ToString()
        {
            return value ?? string.Empty;
        }
    }
}
