namespace Aloe
{
    /// <summary>
    /// The provider's options, kept as strings as the language direction reads them.
    /// </summary>
    public class ListTranslationOptions
    {
        /// <summary>
        /// The name of the translation memory on the service.
        /// </summary>
        public string ListFileName { get; set; }

        /// <summary>
        /// "True" asks the service for fuzzy matches as well.
        /// </summary>
        public string IncludeFuzzyMatch { get; set; }

        /// <summary>
        /// "True" asks the service for machine translation of new content.
        /// </summary>
        public string MTNewContent { get; set; }
    }
}
