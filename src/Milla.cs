/*
 * Holds one Milla's dotted and undotted text with the data used to rank candidates, plus the
 * static text helpers that cut sentences into words. CompareTo ranks two candidates through a
 * fixed cascade: Shiyuch, dagesh in the second character, agreement with PreviousMilla, the
 * letters in Tehiliyot, recency and nikkud, and finally Poal-only rules. Each stage runs only
 * while the earlier ones tied. GetFirstWord is the scanner that OperateSentence, StringToList and
 * PasteDottedWordInUnprocessedWord build on. Each of them advances by the lengths of
 * CharsBeforeWord and UnProcessedWord.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nikkud
{
    /// <summary>
    /// Derived classes supply Kind and Shichpul. CompareTo casts to Poal wherever Kind is Sug.Poal,
    /// so a subclass reporting that kind has to be a Poal.
    /// </summary>
    abstract class Milla : IComparable
    {
        #region Fields

        private string mDotted;
        private string mNotDotted;
        private string mOriginalDotted;
        private string mOriginalNotDotted;
        /// <summary>
        /// The length of Tehiliyot is the number of leading characters of Dotted that
        /// FindDottedTehiliyot copies. CompareTo also tests which letters it contains.
        /// </summary>
        private string mTehiliyot;
        /// <summary>
        /// Holds the result of FindDottedTehiliyot. The Dotted setter does not refresh it, so code
        /// that changes Dotted must recompute it, as AddDageshKal does.
        /// </summary>
        private string mDottedTehiliyot;
        /// <summary>
        /// CompareTo puts the later LastUpdated first. For a Poal pair this happens only after the
        /// nikkud rules.
        /// </summary>
        private DateTime mLastUpdated;
        /// <summary>
        /// CompareTo ranks this before anything else: Full, then RasheTevoth, then Bituy, then all
        /// other values, which tie among themselves.
        /// </summary>
        private שיוך mShiyuch;
        private bool mMayDelete;
        private bool mBgdKftWithoutDagesh;
        /// <summary>
        /// Known breaks ties in CompareTo in opposite directions. It wins when Tehiliyot contains
        /// 'ה', but loses when Tehiliyot contains 'כ', 'ל' or 'ב' and not 'ה'.
        /// </summary>
        private bool mKnown;
        private bool mAsking;

        /// <summary>
        /// CompareTo reads its Kind, Zeman, Guf and OriginalDotted for the agreement and 'ל' rules.
        /// Null switches those rules off.
        /// </summary>
        private Milla mPrevoiusMilla;

        #endregion

        #region Members

        public abstract Sug Kind { get; }

        public abstract Milla Shichpul();

        public string Dotted
        {
            get { return mDotted; }
            internal set { mDotted = value; }
        }
        public string NotDotted
        {
            get { return mNotDotted; }
            internal set { mNotDotted = value; }
        }
        public string OriginalDotted
        {
            get { return mOriginalDotted; }
            internal set { mOriginalDotted = value; }
        }
        public string OriginalNotDotted
        {
            get { return mOriginalNotDotted; }
            internal set { mOriginalNotDotted = value; }
        }
        public string Tehiliyot
        {
            get { return mTehiliyot; }
            internal set { mTehiliyot = value; }
        }
        internal string DottedTehiliyot
        {
            get { return mDottedTehiliyot; }
            set { mDottedTehiliyot = value; }
        }
        public DateTime LastUpdated
        {
            get { return mLastUpdated; }
            internal set { mLastUpdated = value; }
        }
        #region Shiyuch
        public שיוך Shiyuch
        {
            get { return mShiyuch; }
            internal set { mShiyuch = value; }
        }
        public bool MayDelete
        {
            get { return mMayDelete; }
            set { mMayDelete = value; }
        }
        /// <summary>
        /// Bgd Kft without dagess when found in the document.
        /// </summary>
        public bool BgdKftWithoutDagesh
        {
            get { return mBgdKftWithoutDagesh; }
            set { mBgdKftWithoutDagesh = value; }
        }
        public bool Known
        {
            get { return mKnown; }
            set { mKnown = value; }
        }
        public bool Asking
        {
            get { return mAsking; }
            set { mAsking = value; }
        }

        #endregion

        #region Previous Milla

        public Milla PreviousMilla
        {
            get { return mPrevoiusMilla; }
            set { mPrevoiusMilla = value; }
        }
        #endregion

        #endregion

        #region Constructors


        /// <summary>
        /// All fields start at their defaults (null strings, false, DateTime.MinValue). Dotted,
        /// Tehiliyot and DottedTehiliyot must therefore be set before CompareTo or
        /// FindDottedTehiliyot runs.
        /// </summary>
        protected Milla()
        {
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Inserts the dagesh point right after the first character, so Dotted must not be empty.
        /// For example, בַ becomes ב, dagesh, patah. DottedTehiliyot is rebuilt afterwards because
        /// it was cut from the old Dotted.
        /// </summary>
        internal void AddDageshKal()
        {
            Dotted = Dotted[0] + 'ּ'.ToString() + Dotted.Substring(1);

            DottedTehiliyot = FindDottedTehiliyot();
        }

        /// <summary>
        /// Walks Dotted once. For each of the Tehiliyot.Length positions it copies one character,
        /// then every following character that Dot.IsNikkud accepts. With Tehiliyot "ו" and Dotted
        /// "וְהַבַּיִת" the result is "וְ". An empty Tehiliyot gives "".
        /// </summary>
        internal string FindDottedTehiliyot()
        {
            string retVal = "";
            int i = 0;
            for (int letters = 0; letters < Tehiliyot.Length; letters++)
            {
                retVal += Dotted[i];
                i++;

                while (Dot.IsNikkud(Dotted[i]))
                {
                    retVal += Dotted[i];
                    i++;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns a negative value when this instance should come first, so an ascending sort puts
        /// the preferred candidate at the front. Every later stage is guarded by compare == 0, so
        /// the first stage that decides wins.
        /// </summary>
        public int CompareTo(object obj)
        {
            Milla other = (Milla)obj;

            int compare = 0;
            // Each pair of tests asks whether exactly one side has the value. So Full beats
            // everything, RasheTevoth beats all but Full, and Bituy beats the rest.
            if (Shiyuch == שיוך.Full && other.Shiyuch != שיוך.Full)
                compare = -1;
            else if (Shiyuch != שיוך.Full && other.Shiyuch == שיוך.Full)
                compare = 1;

            else if (Shiyuch == שיוך.RasheTevoth && other.Shiyuch != שיוך.RasheTevoth)
                compare = -1;
            else if (Shiyuch != שיוך.RasheTevoth && other.Shiyuch == שיוך.RasheTevoth)
                compare = 1;

            else if (Shiyuch == שיוך.Bituy && other.Shiyuch != שיוך.Bituy)
                compare = -1;
            else if (Shiyuch != שיוך.Bituy && other.Shiyuch == שיוך.Bituy)
                compare = 1;


            if (compare == 0)
            {
                // Dagesh stage, on Dotted[1]. When both sides start with a Beged Kefet letter or
                // follow "מַה", and neither ends in an apostrophe, the side with dagesh wins. When
                // not both qualify, the side with dagesh loses. For a one-letter string, or one
                // ending in an apostrophe, the bare form precedes the same form plus dagesh.
                if (Dotted.Length > 1 && other.Dotted.Length > 1)
                {
                    //אם שתיהן בגדכפת
                    bool bgdkft = (Dot.IsBegedKefet(Dotted[0]) || (PreviousMilla != null && PreviousMilla.OriginalDotted == "מַה")) &&
                       (Dot.IsBegedKefet(other.Dotted[0]) || (other.PreviousMilla != null && other.PreviousMilla.OriginalDotted == "מַה"));
                    if (bgdkft && Dotted.Last() != '\'' && other.Dotted.Last() != '\'')
                    {
                        if (Dotted[1] == 'ּ')
                        {
                            if (other.Dotted[1] != 'ּ')
                                compare = -1;
                        }
                        else if (other.Dotted[1] == 'ּ')
                            compare = 1;
                    }
                    //אם שתיהן לא בגדכפת, בודקים אם אחת מתחילה בו נקוד
                    else if (!bgdkft)
                    {
                        // With a leading "וּ", Dotted[1] is the point on that ו. The dagesh test
                        // below is therefore skipped if either side starts that way.
                        bool dotted = (Dotted.StartsWith("וּ") && Dotted.Length > 2 && Dot.IsOt(Dotted[2])) ||
                            (other.Dotted.StartsWith("וּ") && other.Dotted.Length > 2 && Dot.IsOt(other.Dotted[2]));

                        if (!dotted)
                        {                            
                            if (Dotted[1] == 'ּ')
                            {
                                if (other.Dotted[1] != 'ּ')
                                    compare = 1;
                            }
							else if(other.Dotted[1] == 'ּ')
								compare = -1;
                        }
                    }
                }
                else if ((Dotted.Length == 1 || Dotted.Last() == '\'') && other.Dotted == Dotted + 'ּ')
                    compare = -1;//אות אחת לפני אות אחת בגדכפת 
                else if ((other.Dotted.Length == 1 || other.Dotted.Last() == '\'') && Dotted == other.Dotted + 'ּ')
                   compare = 1;//אות אחת לפני אות אחת בגדכפת 
            }

            if (compare == 0)
            {

                // Agreement stage. It runs only when this side's Tehiliyot starts with "ו" and
                // PreviousMilla is set; other's Tehiliyot and PreviousMilla are not consulted. A
                // candidate of PreviousMilla's Kind wins only if that Kind is Sug.Poal and it
                // matches Zeman or Guf. Between two Poal candidates, a Zeman match outranks a Guf
                // match.
                if (PreviousMilla != null && Tehiliyot.StartsWith("ו"))
                {
                    if (Kind == PreviousMilla.Kind && other.Kind != PreviousMilla.Kind)
                    {
                        if (PreviousMilla.Kind == Sug.Poal)
                        {
                            if (((Poal)this).Zeman == ((Poal)PreviousMilla).Zeman ||
                                ((Poal)this).Guf == ((Poal)PreviousMilla).Guf)
                            {
                                compare = -1;
                            }
                        }
                    }
                    else if (Kind != PreviousMilla.Kind && other.Kind == PreviousMilla.Kind)
                    {
                        if (PreviousMilla.Kind == Sug.Poal)
                        {
                            if (((Poal)other).Zeman == ((Poal)PreviousMilla).Zeman ||
                                ((Poal)other).Guf == ((Poal)PreviousMilla).Guf)
                            {
                                compare = 1;
                            }
                        }
                    }
                    else if (PreviousMilla.Kind == Sug.Poal && Kind == Sug.Poal && other.Kind == Sug.Poal)
                    {
                        if (((Poal)this).Zeman == ((Poal)PreviousMilla).Zeman &&
                               ((Poal)other).Zeman != ((Poal)PreviousMilla).Zeman)
                            compare = -1;
                        else if (((Poal)this).Zeman != ((Poal)PreviousMilla).Zeman &&
                                  ((Poal)other).Zeman == ((Poal)PreviousMilla).Zeman)
                            compare = 1;
                        else if (((Poal)this).Guf == ((Poal)PreviousMilla).Guf &&
                                 ((Poal)other).Guf != ((Poal)PreviousMilla).Guf)
                            compare = -1;
                        else if (((Poal)this).Guf != ((Poal)PreviousMilla).Guf &&
                                 ((Poal)other).Guf == ((Poal)PreviousMilla).Guf)
                            compare = 1;
                    }
                }
            }
            if (compare == 0)
            {
                // Letter stage. The branches are exclusive and tried in order: 'מ' in either
                // Tehiliyot, then a 'ל' starting Dotted after a Poal PreviousMilla, then 'ל', then
                // 'כ'. In the Tesura.IsShem branches, the side it accepts wins.
                if (Tehiliyot.Contains('מ') || other.Tehiliyot.Contains('מ'))
                {
                    if (Tesura.IsShem(this) && !Tesura.IsShem(other))
                        compare = -1;
                    else if (Tesura.IsShem(other) && !Tesura.IsShem(this))
                        compare = 1;
                }
                #region ל and מַה
                else if (PreviousMilla != null && PreviousMilla.Kind == Sug.Poal && Dotted[0] == 'ל')
                {
                    // Zeman.ShemHapoal wins here. When only one side is a Poal, that side wins
                    // only if its Zeman is ShemHapoal; otherwise the pair stays tied.
                    if (Kind == Sug.Poal && other.Kind == Sug.Poal)
                    {
                        if (((Poal)this).Zeman == Zeman.ShemHapoal && ((Poal)other).Zeman != Zeman.ShemHapoal)
                            compare = -1;
                        else if (((Poal)other).Zeman == Zeman.ShemHapoal && ((Poal)this).Zeman != Zeman.ShemHapoal)
                            compare = 1;
                    }
                    else if (Kind == Sug.Poal)
                    {
                        if (((Poal)this).Zeman == Zeman.ShemHapoal)
                            compare = -1;
                    }
                    else if (other.Kind == Sug.Poal)
                    {
                        if (((Poal)other).Zeman == Zeman.ShemHapoal)
                            compare = 1;
                    }
                }
                else if (Tehiliyot.Contains('ל') || other.Tehiliyot.Contains('ל'))
                {
                    if (Tesura.IsShem(this) && !Tesura.IsShem(other))
                        compare = -1;
                    else if (Tesura.IsShem(other) && !Tesura.IsShem(this))
                        compare = 1;
                }
                else if (Tehiliyot.Contains('כ') || other.Tehiliyot.Contains('כ'))
                {
                    if (Tesura.IsShem(this) && !Tesura.IsShem(other))
                        compare = -1;
                    else if (Tesura.IsShem(other) && !Tesura.IsShem(this))
                        compare = 1;
                }
                #endregion
            }

            if (compare == 0)
            {
                // Arguments are swapped, so the later LastUpdated wins. For example, this updated
                // yesterday and other today gives 1. Poal pairs skip this and meet their recency
                // rule below, after the nikkud checks.
                if (Kind != Sug.Poal || other.Kind != Sug.Poal)
                    compare = other.LastUpdated.CompareTo(LastUpdated);
                if (compare == 0)
                {
                    #region נקוד
                    // Nikkud stage. Only this side's Tehiliyot chooses the rule, and the branches
                    // are tried in order, so a Tehiliyot holding 'ה' never reaches the 'כ'/'ל'/'ב'
                    // rule. The Beged Kefet test needs both DottedTehiliyot to have at least two
                    // characters.
                    if (Tehiliyot != "" && other.Tehiliyot != "")
                    {
                        if (Dot.IsBegedKefet(Tehiliyot[0]) && DottedTehiliyot[1] == 'ּ' && other.DottedTehiliyot[1] != 'ּ')
                            compare = -1;
                        else if (Dot.IsBegedKefet(Tehiliyot[0]) && DottedTehiliyot[1] != 'ּ' && other.DottedTehiliyot[1] == 'ּ')
                            compare = 1;
                        else if (Tehiliyot.Contains('ה'))
                        {
                            if (!Known && other.Known)
                                compare = 1;
                            else if (Known && !other.Known)
                                compare = -1;
                        }
                        else if (Tehiliyot.Contains('כ') || Tehiliyot.Contains('ל') || Tehiliyot.Contains('ב'))
                        {
                            if (!Known && other.Known)
                                compare = -1;
                            else if (Known && !other.Known)
                                compare = 1;
                            else if (!Known && !other.Known)
                            {
                                // Between two unknown candidates, the one whose DottedTehiliyot
                                // ends in qamats goes after the other. This reverses when this
                                // side's OriginalDotted is one of the listed words; other's
                                // OriginalDotted is never checked.
                                if (DottedTehiliyot.EndsWith('ָ'.ToString()) && !other.DottedTehiliyot.EndsWith('ָ'.ToString()))
                                {
                                    if (OriginalDotted != "זֶה" && OriginalDotted != "הֵן" && OriginalDotted != "הֶם" && OriginalDotted != "זֹאת" && OriginalDotted != "זוֹ")
                                        compare = 1;
                                    else
                                        compare = -1;
                                }
                                else if (!DottedTehiliyot.EndsWith('ָ'.ToString()) && other.DottedTehiliyot.EndsWith('ָ'.ToString()))
                                {
                                    if (OriginalDotted != "זֶה" && OriginalDotted != "הֵן" && OriginalDotted != "הֶם" && OriginalDotted != "זֹאת" && OriginalDotted != "זוֹ")
                                        compare = -1;
                                    else
                                        compare = 1;
                                }
                            }
                        }
                        else if (OriginalDotted == other.OriginalDotted)
                            switch (Tehiliyot[0])
                            {
                                case 'ה':
                                    if (!Known && other.Known)
                                        compare = 1;
                                    else if (Known && !other.Known)
                                        compare = -1;
                                    break;
                                // For the same OriginalDotted, a ו with shva sorts first, and "וַ"
                                // sorts before "וָ".
                                case 'ו':
                                    if ((DottedTehiliyot.StartsWith("וְ") && !other.DottedTehiliyot.StartsWith("וְ")) ||
                                       (DottedTehiliyot.StartsWith("וַ") && other.DottedTehiliyot.StartsWith("וָ"))) //אם הנוכחי מתחיל בו ושווא
                                        compare = -1;
                                    else if ((other.DottedTehiliyot.StartsWith("וְ") && !DottedTehiliyot.StartsWith("וְ")) ||
                                      (other.DottedTehiliyot.StartsWith("וַ") && DottedTehiliyot.StartsWith("וָ")))
                                        compare = 1;
                                    break;
                            }
                    }
                    #endregion
                    if (compare == 0)
                    {
                        if (Kind == Sug.Poal && other.Kind == Sug.Poal)
                        {
                            // Poal stage. Only this side's Shoresh is examined, and it needs at
                            // least two characters. If its second character is 'ו', or 'י' outside
                            // the listed roots, the side with a heavy Binyan (by
                            // Tesura.IsHeavyBinyan) wins.
                            if (((Poal)this).Shoresh[1] == 'ו' || (((Poal)this).Shoresh[1] == 'י' && ((Poal)this).Shoresh != "איב" &&
                                ((Poal)this).Shoresh != "הי" && ((Poal)this).Shoresh != "כו" && ((Poal)this).Shoresh != "טו"))
                            {
                                if (Tesura.IsHeavyBinyan(((Poal)this).Binyan) && !Tesura.IsHeavyBinyan(((Poal)other).Binyan))
                                    compare = -1;
                                else if (!Tesura.IsHeavyBinyan(((Poal)this).Binyan) && Tesura.IsHeavyBinyan(((Poal)other).Binyan))
                                    compare = 1;
                            }

                            if (compare == 0)
                            {
                                // Next come the newest LastUpdated, then the newest
                                // LastUpdatedSecond, then Binyan.Kal, then a non-heavy Binyan
                                // before a heavy one. This is the reverse of the heavy preference
                                // above.
                                if (((Poal)this).LastUpdated > ((Poal)other).LastUpdated)
                                    compare = -1;
                                else if (((Poal)this).LastUpdated < ((Poal)other).LastUpdated)
                                    compare = 1;
                                else if (((Poal)this).LastUpdatedSecond > ((Poal)other).LastUpdatedSecond)
                                    compare = -1;
                                else if (((Poal)this).LastUpdatedSecond < ((Poal)other).LastUpdatedSecond)
                                    compare = 1;
                                #region בניין
                                else if (((Poal)this).Binyan == Binyan.Kal && ((Poal)other).Binyan != Binyan.Kal)
                                    compare = -1;
                                else if (((Poal)this).Binyan != Binyan.Kal && ((Poal)other).Binyan == Binyan.Kal)
                                    compare = 1;
                                else if (!Tesura.IsHeavyBinyan(((Poal)this).Binyan) && Tesura.IsHeavyBinyan(((Poal)other).Binyan))
                                    compare = -1;
                                else if (Tesura.IsHeavyBinyan(((Poal)this).Binyan) && !Tesura.IsHeavyBinyan(((Poal)other).Binyan))
                                    compare = 1;
                                #endregion
                            }
                        }
                    }
                }
            }
            return compare;
        }

        /// <summary>
        /// CharsBeforeWord gets the leading run that Dot.IsPartOfMillaNew rejects. UnProcessedWord
        /// gets the run after it, where a quote, bracket or apostrophe is also taken if a letter
        /// follows. Word keeps only the letters, nikkud, those marks and U+05BD/U+05BF from
        /// UnProcessedWord. Null or empty input gives three empty strings.
        /// </summary>
        public static SentenceCut GetFirstWord(string pSentence)
        {
            #region Variables
            int charIndex = 0;
            // SentenceCut is filled field by field, so all three strings are set before the first
            // return.
            SentenceCut retVal;
            retVal.UnProcessedWord = string.Empty;
            retVal.Word = string.Empty;
            retVal.CharsBeforeWord = string.Empty;

            char currentChar;

            #endregion

            if (string.IsNullOrEmpty(pSentence)) return retVal;

            currentChar = pSentence[charIndex];
            if (pSentence == string.Empty) return retVal;


            // If no character qualifies, the whole sentence goes into CharsBeforeWord and Word
            // stays empty.
            while (!Dot.IsPartOfMillaNew(currentChar))
            {
                retVal.CharsBeforeWord += currentChar;
                charIndex++;
                if (pSentence.Length > charIndex)
                    currentChar = pSentence[charIndex];
                else
                    return retVal;
            }
            // A mark that Dot.IsPartOfMillaNew rejects stays in the word only when a letter
            // follows it. Such a mark after the last letter ends the word.
            while (Dot.IsPartOfMillaNew(currentChar) || (!Dot.IsPartOfMillaNew(currentChar) &&
                                   (currentChar == '"' || currentChar == '[' || currentChar == ']' || currentChar == '\'')
                                    && pSentence.Length > charIndex + 1 && Dot.IsOt(pSentence[charIndex + 1])))
            {
                retVal.UnProcessedWord += currentChar;
                if (Dot.IsOt(currentChar) || currentChar == '"' || Dot.IsNikkud(currentChar) ||
                    currentChar == '[' || currentChar == ']' || currentChar == '\'' ||
                    currentChar == '\u05BD' || currentChar == '\u05BF')
                    retVal.Word += currentChar;
                charIndex++;
                if (pSentence.Length > charIndex)
                    currentChar = pSentence[charIndex];
                else
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// charIndex tracks the absolute position, so the second cut starts where the first one's
        /// CharsBeforeWord and UnProcessedWord end. An apostrophe found right where a cut ended is
        /// appended to that cut's UnProcessedWord and Word.
        /// </summary>
        public static OperatedSentence OperateSentence(string pSentence)
        {
            int charIndex = 0;
            char currentChar;
            OperatedSentence retVal = new OperatedSentence();

            SentenceCut firstWord = GetFirstWord(pSentence);
            charIndex = firstWord.CharsBeforeWord.Length + firstWord.UnProcessedWord.Length;

            //gershayim char
            if (pSentence.Length > charIndex)
            {
                currentChar = pSentence[charIndex];
                if (currentChar == '\'')
                {
                    firstWord.UnProcessedWord += currentChar;
                    firstWord.Word += currentChar;
                    charIndex++;
                }
            }
            retVal.FirstWord = firstWord;

            if (pSentence.Length > charIndex)
            {
                SentenceCut word2 = GetFirstWord(pSentence.Substring(charIndex));
                charIndex += word2.CharsBeforeWord.Length + word2.UnProcessedWord.Length;

                if (pSentence.Length > charIndex)
                {
                    currentChar = pSentence[charIndex];
                    if (currentChar == '\'')
                    {
                        word2.UnProcessedWord += currentChar;
                        word2.Word += currentChar;
                    }
                }

                retVal.SecondWord = word2;
            }
            else
            {
                // With no text left, the second cut holds empty strings rather than nulls.
                retVal.SecondWord.UnProcessedWord = string.Empty;
                retVal.SecondWord.Word = string.Empty;
                retVal.SecondWord.CharsBeforeWord = string.Empty;
            }

            return retVal;
        }

        /// <summary>
        /// Prefixes every item with the separator, then drops the first one. For example, ["א","ב"]
        /// with ", " builds ", א, ב" and returns "א, ב".
        /// </summary>
        public static string ListToString(List<string> pList, string pSeperator)
        {
            string retVal = string.Empty;
            foreach (string s in pList)
                retVal += pSeperator + s;

            return retVal.Substring(pSeperator.Length);
        }

        /// <summary>
        /// Keeps each Word and drops the separators. Every pass consumes at least one character, so
        /// the loop ends. An empty pText gives one empty entry, and trailing non-word characters
        /// add a final empty entry.
        /// </summary>
        public static List<string> StringToList(string pText)
        {
            List<string> retVal = new List<string>();

            string curText = pText;

            SentenceCut wc = GetFirstWord(curText);
            retVal.Add(wc.Word);
            curText = curText.Substring(wc.UnProcessedWord.Length + wc.CharsBeforeWord.Length);
            while (curText.Length > 0)
            {
                wc = GetFirstWord(curText);
                retVal.Add(wc.Word);
                curText = curText.Substring(wc.UnProcessedWord.Length + wc.CharsBeforeWord.Length);
            }

            return retVal;
        }

        /// <summary>
        /// First tries IsShemShave. Failing that, it strips one shared leading character from both
        /// strings and retries, but only while Dot.IsMosheVechalev accepts that character and both
        /// strings are longer than one. For example, "ויהוה" against "וה" matches if
        /// Dot.IsMosheVechalev accepts 'ו'. An empty pKinuy gives false.
        /// </summary>
        public static bool IsShemHashem(string pShem, string pKinuy)
        {
            #region Checking
            if (pShem.Length == 0) return false;
            #endregion

            while (pKinuy.Length > 0)
            {
                //shemShave
                if (IsShemShave(pShem, pKinuy)) return true;
                if (pKinuy.Length == 1 || pShem.Length == 1) return false;
                if (!Dot.IsMosheVechalev(pKinuy[0]) || pShem[0] != pKinuy[0]) return false;
                pShem = pShem.Substring(1);
                pKinuy = pKinuy.Substring(1);
            }

            return false;
        }

        /// <summary>
        /// Exact matches only: "ה" or "ד" match any of the three listed forms, and "אלקים" matches
        /// "אלהים" or "יהוה".
        /// </summary>
        private static bool IsShemShave(string pShem, string pKinuy)
        {
            if (pKinuy == "ה" || pKinuy == "ד")
            {
                if (pShem == "יהוה" || pShem == "אדני" || pShem == "אלהים")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (pKinuy == "אלקים" && (pShem == "אלהים" || pShem == "יהוה"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// An empty string gives false.
        /// </summary>
        public static bool IsMilla(string pWord)
        {
            char currentChar;

            foreach (char c in pWord)
            {
                currentChar = c;
                if (Dot.IsOt(currentChar))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps what surrounds the word. If pUnprocessedWord is leading characters L, word W and
        /// trailing characters T, the result is L + pDottedWord + T. W cannot start inside L,
        /// because L holds only characters that Dot.IsPartOfMillaNew rejects.
        /// </summary>
        public static string PasteDottedWordInUnprocessedWord(string pDottedWord, string pUnprocessedWord)
        {
            SentenceCut sc = Milla.GetFirstWord(pUnprocessedWord);
            string retVal = pDottedWord;
            if (sc.UnProcessedWord != pUnprocessedWord)
            {
                int indBlanks = pUnprocessedWord.IndexOf(sc.UnProcessedWord);
                retVal = pUnprocessedWord.Substring(0, indBlanks) + retVal + pUnprocessedWord.Substring(indBlanks + sc.UnProcessedWord.Length);
            }
            return retVal;
        }

        /// <summary>
        /// Puts into the shown pointed word the marks " ' [ ] that stand between the letters of the
        /// unpointed word, in front of the same letter. Example: רַמְבַּם with רמב"ם gives רַמְבַּ"ם.
        /// </summary>
        public static string GetWordWithSpecialChars(string pShown, string pNotDotted)
        {
            string retVal = pShown;
            int letters = 0;
            for (int i = 0; i < pNotDotted.Length; i++)
            {
                // A mark counts only with a letter on each side. letters is then the number of
                // letters before it, so in רמב"ם it is 3, and the mark goes before the fourth
                // letter of pShown.
                if (Dot.IsOt(pNotDotted[i]))
                    letters++;
                else if ("\"'[]".Contains(pNotDotted[i]) && letters > 0 && pNotDotted.Skip(i + 1).Any(Dot.IsOt))
                {
                    // The shown word's letter number "letters" (from 0) is the one the mark stands before.
                    int index = -1;
                    for (int j = 0, count = -1; j < retVal.Length && index == -1; j++)
                        if (Dot.IsOt(retVal[j]) && ++count == letters)
                            index = j;
                    // If pShown has fewer letters, scanning stops and the marks placed so far are
                    // kept.
                    if (index == -1)
                        break;
                    // letters is at least 1, so index is at least 1. Skipping a mark that is
                    // already present means a second pass over the result adds nothing.
                    if (retVal[index - 1] != pNotDotted[i])
                        retVal = retVal.Insert(index, pNotDotted[i].ToString());
                }
            }
            return retVal;
        }

        #endregion

        #endregion
    }
}
