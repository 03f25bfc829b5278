/*
 * Holds the plain data types the program passes around: small enums for file kind, form state and
 * word-scan outcome, value-type records for words, Tanach locations and noun tables, and
 * DatabaseStruct, which gathers every loaded list in one value. All of the records are structs, so
 * assigning one copies its fields; list fields in a copy still refer to the same lists.
 */
using System;
using System.Collections.Generic;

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

    public enum NextWordResult {
        WordFound,
        EndOfFile,
        StepOver
    }

    public struct Golem {
        public string Word;
        public string UnProcessedWord;
        public int WordEndPos;
    } // ** Class Golem End **

    public struct IntAndChar {
        public int Location;
        public char Character;
    }

    public struct OperatedSentence {
        public SentenceCut FirstWord, SecondWord;
    }

    public struct SentenceCut {
        public string Word, UnProcessedWord, CharsBeforeWord;
    }

    public struct MillaLocation {
        public string BookName, Capital, Pasuk;
    }

    /// <summary>
    /// Fields left unset keep their defaults: null strings, an Id of 0 and a LastUpdated of
    /// DateTime.MinValue.
    /// </summary>
    public struct WordsRecord {
        public int Id;
        public string Word, DottedWord;
        public DateTime LastUpdated;
    } // End Class Record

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

    public struct NounMishkalRecord
    {
        public int Id;
        public string NotDotted, Dotted;
        /// <summary>
        /// Hattaya is typed as Guf, so it takes its values from the same Guf enum as the Guf field.
        /// </summary>
        public Guf Guf, Hattaya;
        public Gizra Gizra;
        public int FatherId;
        public DateTime LastUpdated;
    }

    public struct NounMishkalShoreshRecord
    {
        public int MishkalId, ShoreshId;
        public DateTime LastUpdated;
    }

    public struct DetailNounRecord
    {
        public int Id;
        public string Dotted;
        public Guf Guf, Hattaya;
        public NounGizra Gizra;
        public int FamilyId;
        public DateTime LastUpdated;
    }

    public struct NormalNounRecord
    {
        public int Id;
        public string Dotted;
        public Guf Guf;
        public NounGizra Gizra;
        public bool Milel;
        public DateTime LastUpdated;
    }

    public struct MuqqafotRecord
    {
        public string First, Second, SecondNotDotted;
        public DateTime LastUpdated;
    }

    /// <summary>
    /// Everything ExcelFile.LoadDataBase reads from the workbook; ErrorMessage is null after a
    /// load that read every sheet.
    /// </summary>
    internal struct DatabaseStruct
    {
        public List<TanachMilla> Tanach;
        public List<int> PesukimIndexes, PesukimNumInCapitals;
        public List<TanachBook> BooksInTanach;
        public List<ShoreshRecord> AllShorashim;
        public List<MishkalRecord> AllMishkalim;
        /// <summary>
        /// A List&lt;T&gt; of structs hands back copies. To change a field of AllWords[i], read the
        /// element out, change it, and store it back.
        /// </summary>
        public List<WordsRecord> AllWords;
        public List<NounMishkalRecord> AllNounMishkalim;
        public List<NounMishkalShoreshRecord> AllNounMishkalShoresh;
        public List<DetailNounRecord> AllDetailNouns;
        public List<NormalNounRecord> AllNormalNouns;
        public List<MuqqafotRecord> AllMuqqafot;
        /// <summary>
        /// ErrorMessage is typed as Exception rather than as a string, so the caller gets the
        /// failure's type and stack and not only its text.
        /// </summary>
        public Exception ErrorMessage;
    }
}
