using System.Collections.Generic;

namespace Nikkud
{
    /// <summary>
    /// Undotted word first, then the dotted form, so all readings of one word sit together.
    /// </summary>
    public class NounComparer : IComparer<WordsRecord>
    {
        public int Compare(WordsRecord x, WordsRecord y)
        {
            int retval = x.Word.CompareTo(y.Word);
            if (retval == 0)
                retval = x.DottedWord.CompareTo(y.DottedWord);
            return retval;
        }
    }
}
