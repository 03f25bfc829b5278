/*
 * Builds a noun form by placing a root's letters into a pattern and then adjusting its vowel
 * points. The main constructor fills both forms through Tesura.SetMishkalWithShoresh and derives
 * LastUpdated as a weighted mean of the timestamps. It then runs DesignWord once on the dotted
 * form. The copy constructor and Shichpul reuse the same records with new text but do not run
 * DesignWord. DesignWord rewrites points around throaty letters, shevas and dagesh marks, with
 * some checks tied to particular roots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Nikkud
{
    internal class ShemSurani : Milla
    {
        private NounMishkalRecord _mishkal;
        private ShoreshRecord _shoresh;
        /// <summary>
        /// DateTime.MinValue means there is no link timestamp, which changes the weighting in the
        /// main constructor.
        /// </summary>
        private DateTime _kesherMishkalShoreshLastUpdated;

        public Guf Guf { get { return _mishkal.Guf; } }
        public string Shoresh { get { return _shoresh.Shoresh; } }
        public Gizra Gizra { get { return _mishkal.Gizra; } }
        public NounGizra NounGizra { get; private set; }
        public Guf Mussa { get { return _mishkal.Hattaya; } }
        public override Sug Kind { get { return Sug.Shem; } }
        public int MishkalId { get { return _mishkal.Id; } }
        public Gizra ShoreshGizra { get { return _shoresh.gizra; } }

        public ShemSurani(ShemSurani pShem, string pNotDotted, string pDotted, bool pYedia, bool pTmiha)
        {
            _mishkal = pShem._mishkal;
            _shoresh = pShem._shoresh;
            _kesherMishkalShoreshLastUpdated = pShem._kesherMishkalShoreshLastUpdated;
            OriginalNotDotted = pShem.OriginalNotDotted;
            OriginalDotted = pShem.OriginalDotted;
            NotDotted = pNotDotted;
            Dotted = pDotted;
            LastUpdated = pShem.LastUpdated;
            Known = pYedia;
            Asking = pTmiha;
            // pNotDotted must be at least as long as the original form, or Substring throws; its
            // leading extra part becomes Tehiliyot. Example: an original of length 3 and a
            // pNotDotted of length 5 give its first 2 characters.
            Tehiliyot = NotDotted.Substring(0, NotDotted.Length - OriginalNotDotted.Length);
            DottedTehiliyot = FindDottedTehiliyot();
        }

        public ShemSurani(NounMishkalRecord pMishkal, ShoreshRecord pShoresh, DateTime pMishkalShoreshLastUpdated)
        {
            _mishkal = pMishkal;
            _shoresh = pShoresh;
            _kesherMishkalShoreshLastUpdated = pMishkalShoreshLastUpdated;
            OriginalNotDotted = Tesura.SetMishkalWithShoresh(_mishkal.NotDotted, pShoresh.Shoresh, false);
            OriginalDotted = Tesura.SetMishkalWithShoresh(_mishkal.Dotted, pShoresh.Shoresh, false);
            NotDotted = OriginalNotDotted;
            Dotted = OriginalDotted;
            // With no link timestamp, the pattern counts twice and the root once; otherwise the
            // link counts four parts in six. Example: pattern 300 and root 600 ticks give (600 +
            // 600) / 3 = 400.
            if (_kesherMishkalShoreshLastUpdated == DateTime.MinValue)
                LastUpdated = new DateTime(((_mishkal.LastUpdated.Ticks * 2) + _shoresh.LastUpdated.Ticks) / 3);
            else
                LastUpdated = new DateTime((_mishkal.LastUpdated.Ticks + _shoresh.LastUpdated.Ticks + (_kesherMishkalShoreshLastUpdated.Ticks * 4)) / 6);
            // Set before DesignWord, so the Tehiliyot.Length check in its root exception is always
            // true here.
            Tehiliyot = "";
            DesignWord();
        }

        public override Milla Shichpul()
        {
            // The copy keeps the current text and dotting; DesignWord does not run again.
            var result = new ShemSurani(this, NotDotted, Dotted, Known, Asking);
            return result;
        }

        private void DesignWord()
        {
            string word = Dotted;
            char charToInsert;
            bool wordHasShin = false;
            // A last letter that Dot.IsMansefach accepts is swapped for Dot.GetMansefachSofit's
            // form before any points are examined.
            if (Dot.IsMansefach(word.Last()))
                word = word.Substring(0, word.Length - 1) + Dot.GetMansefachSofit(word.Last());

            // Walks right to left and stops before index 0, so word[index - 1] always exists. Each
            // edit either replaces one character or adds or removes characters after index, so
            // index stays valid as the string changes.
            for (int index = word.Length - 1; index > 0; index--) // get here only words with more than one char
            {
                if (Dot.IsNikkud(word[index]))
                {
                    var addSheva = false;
                    // Needs a dagesh (1468) two places on, after a letter Dot.IsAntiDagesh
                    // accepts, and that dagesh must not be the last character; it is dropped and
                    // addSheva opens the next check.
                    if (word.Length > (index + 2) && Dot.IsAntiDagesh(word[index + 1]) && word[index + 2] == 1468 && (word.Length != index + 3))
                    {
                        word = word.Remove(index + 2, 1); // remove the dagesh
                        addSheva = true;
                    }
                    // במילות פועל כמו בדק, בחן, ענה
                    // יעשה את המשחק, יהדק את הברקוד, יחמץ את החיץ, יעטר את העיר, יענה את השאלה
                    if (addSheva && ((word[index] == 1460 && new[] { 'א', 'ר' }.Contains(word[index + 1])) || (word[index] == 1467 && new[] { 'א', 'ה', 'ע', 'ר' }.Contains(word[index + 1])) || (word[index] == 1463 && new[] { 'א', 'ר' }.Contains(word[index + 1])) || (word[index] == 1463 && word[index + 1] == 1506 && word.Length > index + 2 && word[index + 2] == 1464 && Dot.NumOfHavarot(word.Substring(index + 1)) >= 1) || (word[index] == 1463 && new[] { 'ה', 'ח' }.Contains(word[index + 1]) && word.Length > (index + 2) && word[index + 2] == 1464)))
                    {
                        // The outer condition admits only hiriq, patah or point 1467, so one
                        // branch below always sets the character.
                        charToInsert = '\0';
                        if (word[index] == 1460) // hiriq
                            charToInsert = 'ֵ';
                        else if (word[index] == 1463) // patah
                            if (new[] { 'א', 'ר' }.Contains(word[index + 1]))
                                charToInsert = 'ָ';
                            else if (new[] { 'ה', 'ע' }.Contains(word[index + 1]) && Dot.NumOfHavarot(word.Substring(index + 1)) == 1)
                                charToInsert = 'ָ';
                            else
                                charToInsert = 'ֶ';
                        else if (word[index] == 1467)
                            charToInsert = 'ֹ';
                        word = word.Substring(0, index) + charToInsert + word.Substring(index + 1);
                    }
                    // Applies to point 1456 under a throaty letter that has hiriq or point 1467
                    // two places back; for roots "הי" and "חי" it applies only when Dotted starts
                    // with the root's first letter.
                    if (word[index] == 1456 && Dot.IsThroaty(word[index - 1]) && index > 2 && (word[index - 2] == 1460 || word[index - 2] == 1467) && ((Shoresh != "הי") && (Shoresh != "חי") || Dotted[0] == Shoresh[0] && Tehiliyot.Length == 0)) // the last part is for "Hiru" - a special has'ara that shouldn't be applied 
                    {
                        // ויחבר את המערכת 
                        if (word[index - 2] == 1467)
                            charToInsert = 'ָ';
                        else
                            if (word[index - 1] == 'ע' && (Gizra == Gizra.Nala && (word.Length <= index + 2 || word[index + 2] != 1456) || word.Last() == 'א'))
                            {
                                charToInsert = 'ַ';
                            }
                            else if (word[index - 1] == 'א')
                            {
                                charToInsert = 'ַ';
                            }
                            else if (word[index - 1] == 1506 || new[] { 'ח', 'ה' }.Contains(word[index - 1]) && !word.EndsWith("ֶה"))
                            {
                                charToInsert = 'ַ';
                            } // Pe'ul veha'ul
                            else
                                charToInsert = 'ֶ';
                        word = word.Substring(0, index - 2) + charToInsert + word.Substring(index - 1);
                    }
                    // Changes hiriq or point 1467 under a throaty letter when the next letter is
                    // not yod and point 1456 follows it; root "ענ" is excluded when a yod comes
                    // after that.
                    if ((word[index] == 1460 || word[index] == 1467) && Dot.IsThroaty(word[index - 1]) && word[index + 1] != 'י' && (word.Length > index + 2) && (word[index + 2] == 1456) && !(word.Length > index + 3 && word[index + 3] == 'י' && Shoresh == "ענ"))
                    {
                        if (word[index] == 1460)
                            charToInsert = 'ֶ';
                        else
                            charToInsert = 'ָ';
                        word = word.Substring(0, index) + charToInsert + word.Substring(index + 1);
                    }
                    if (word[index] == 1456 && Dot.IsThroaty(word[index - 1]))
                    {
                        // The listed roots take the change even before a letter Dot.IsBegedKefet
                        // accepts; a het with another 1456 two places on is left alone.
                        if ((!(Dot.IsShevaNah(word, index)) || !Dot.IsBegedKefet(word[index + 1]) || (Shoresh == "עבר") || (Shoresh == "אכל") || (Shoresh == "אפ") || (Shoresh == "אבד") || (Shoresh == "אפל") || (Shoresh == "עבד") || (Shoresh == "אבק") || (Shoresh == "אהב")) && (word[index - 1] != 1495 || word.Length <= index + 2 || word[index + 2] != 1456))
                        {
                            // A second 1456 two places on gets a full patah; otherwise the hataf
                            // form is used.
                            if (index < word.Length - 2 && word[index + 2] == 1456)
                                charToInsert = 'ַ';
                            else
                                charToInsert = 'ֲ';
                            word = word.Substring(0, index) + charToInsert + word.Substring(index + 1);
                            // A hiriq two places back becomes a patah as well.
                            if (index > 2 && word[index - 2] == 1460)
                            {
                                word = word.Substring(0, index - 2) + "ַ" + word.Substring(index - 1);
                            }
                        }
                    }
                    // Adds a dagesh to a letter Dot.IsBegedKefet accepts when it follows a sheva
                    // nah and has none. The exception is the fourth character from the end when
                    // Mussa is Nochehim or Nochehot.
                    if (Dot.IsShevaNah(word, index) && index < word.Length - 2 && (Dot.IsBegedKefet(word[index + 1])) && (word[index + 2] != 1468) && (index != word.Length - 4 || Mussa != Guf.Nochehim && Mussa != Guf.Nochehot))
                    {
                        word = word.Substring(0, index + 2) + "ּ" + word.Substring(index + 2); // add quscha
                    }
                }
            }
            // Reworks the ending when the second-to-last point is 1462, with a throaty letter
            // before it or ח, ה or ע last, and the word is longer than four characters; a final ה
            // counts only for roots ending in ה.
            if (word[word.Length - 2] == 1462 && (Dot.IsThroaty(word[word.Length - 3]) || new[] { 'ה', 'ח', 'ע' }.Contains(word.Last())) && word.Length > 4 && (word[word.Length - 4] == 1462 || word[word.Length - 4] == 1464 || word[word.Length - 4] == 1465 || word[word.Length - 4] == 1461) && (word.Last() != 'ה' || Shoresh.Last() == 'ה'))
            {
                if ((word[word.Length - 4] == 1462 || word[word.Length - 4] == 1462) && (Dot.IsThroaty(word[word.Length - 3])))
                    word = word.Substring(0, word.Length - 4) + "ַ" + word[word.Length - 3] + "ַ" + word.Last();
                else
                    word = word.Substring(0, word.Length - 2) + "ַ" + word.Last();
            }
            // Every ש gains a dot, and '^' in the pattern stands for ש with the other dot.
            word = word.Replace("ש", "שׁ");
            word = word.Replace("^", "שׂ");
            // {special case for "yaneh"}
            if (Shoresh.Last() == 'ה' && Dotted.Last() == 'ה' && Gizra != Gizra.Nala)
            {
                wordHasShin = true;
            }
            // {here we call a function that puts a patah/qamatz or a patah/hataf patah under the two last letters - if the last letter is a "het" or "eyin"
            if (new[] { 'ח', 'ע' }.Contains(word.Last()) || wordHasShin)
            {
                if (word[word.Length - 2] == 1461 || word[word.Length - 2] == 1468 || word[word.Length - 2] == 1465 || word[word.Length - 2] == 1467 || word[word.Length - 2] == 1460 || word.Substring(word.Length - 3, 2) == "ִי" || word[word.Length - 2] == 'י' && word[word.Length - 3] == 1461)
                    word += "ַ";
            }
            else if (word.Last() == 'א' && word[word.Length - 2] == 1463)
            {
                charToInsert = 'ָ';
                word = word.Substring(0, word.Length - 2) + charToInsert + word.Last();
            }
            else if (word.Last() == 'ך')
                word = word + "ְ";
            // The dagesh goes before a final patah, so a patah appended above ends up after it.
            if (wordHasShin)
            {
                if (word.Last() != 1463)
                    word += "ּ";
                else
                    word = word.Remove(word.Length - 1) + "ַּ";
            }
            // {set the new milla}
            if (word != Dotted)
            {
                Dotted = word;
            }
        }
    }
}
