namespace Nikkud
{
    /// <summary>
    /// The language the program speaks to the user; Hebrew until the user switches.
    /// </summary>
    static class LanguageConverter
    {
        public static Language Lang { get; set; }
    }
}
