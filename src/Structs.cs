using System;

namespace Nikkud
{
    public enum FileType
    {
        None, Word, Text, RichText, InDesign
    }

    public enum FormState
    {
        Milla, Shoresh
    }

    /// <summary>
    /// StepOver lets the caller skip a token and continue reading, unlike EndOfFile, which ends the
    /// scan.
    /// </summary>
    public enum NextWordResult {
        WordFound,
        EndOfFile,
        StepOver
    }

    /// <summary>
    /// WordEndPos records where the word ends in the source text, so reading resumes there.
    /// </summary>
    public struct Golem {
        public string Word;
        public string UnProcessedWord;
        public int WordEndPos;
    } // ** Class Golem End **

    /// <summary>
    /// Pairs a character with the position it occupies in a word.
    /// </summary>
    public struct IntAndChar {
        public int Location;
        public char Character;
    }

    public struct OperatedSentence {
        public SentenceCut FirstWord, SecondWord;
    }

    /// <summary>
    /// CharsBeforeWord keeps what came before the word, so the text can be rebuilt around the
    /// processed word.
    /// </summary>
    public struct SentenceCut {
        public string Word, UnProcessedWord, CharsBeforeWord;
    }

    /// <summary>
    /// Capital and Pasuk are kept as strings rather than numbers.
    /// </summary>
    public struct MillaLocation {
        public string BookName, Capital, Pasuk;
    }

    /// <summary>
    /// LastUpdated defaults to DateTime.MinValue when a record is built without setting it.
    /// </summary>
    public struct WordsRecord {
        public int Id;
        public string Word, DottedWord;
        public DateTime LastUpdated;
    } // End Class Record

    /// <summary>
    /// All enum fields default to their first member, and the two strings default to null.
    /// </summary>
    public struct WordStruct {
        public string Word;
        public Gizra WordGizra;
        public Zeman WordZeman;
        public Binyan WordBinyan;
        public Guf WordGuf;
        public Sug WordSug;
        public string WordShoresh;
    }

    public struct TanachBook
    {
        public string Name;
        public int CapitalsNum;
    }
}
