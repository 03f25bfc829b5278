using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Nikkud
{
    /// <summary>
    /// Hebrew letters, points and teamim, and the pointed prefixes ו ה ב כ ל מ ש in front of a
    /// pointed word. A dagesh that this class puts into a letter stands right after the letter, as
    /// Milla.AddDageshKal puts it.
    /// </summary>
    static class Dot
    {
        internal const char Sheva = '\u05B0', HatafSegol = '\u05B1', HatafPatah = '\u05B2', HatafQamats = '\u05B3', Hiriq = '\u05B4',
            Tsere = '\u05B5', Segol = '\u05B6', Patah = '\u05B7', Qamats = '\u05B8', Holam = '\u05B9', Qubbuts = '\u05BB',
            Dagesh = '\u05BC', ShinDot = '\u05C1', QamatsQatan = '\u05C7';

        public static bool IsOt(char pChar)
        {
            return pChar >= 'א' && pChar <= 'ת';
        }

        /// <summary>
        /// A vowel point, dagesh or shin/sin dot; not meteg, rafe or a taam.
        /// </summary>
        public static bool IsNikkud(char pChar)
        {
            return (pChar >= Sheva && pChar <= Dagesh) || pChar == ShinDot || pChar == '\u05C2' || pChar == QamatsQatan;
        }

        /// <summary>
        /// Any mark set on a letter: point, taam, meteg, rafe, upper or lower dot. Maqaf, paseq and
        /// sof pasuq are not marks.
        /// </summary>
        private static bool IsMark(char pChar)
        {
            return (pChar >= '\u0591' && pChar <= '\u05BD') || pChar == '\u05BF' || pChar == ShinDot || pChar == '\u05C2' ||
                pChar == '\u05C4' || pChar == '\u05C5' || pChar == QamatsQatan;
        }

        private static bool IsVowel(char pChar)
        {
            return (pChar >= Sheva && pChar <= Qubbuts) || pChar == QamatsQatan;
        }

        public static bool IsPartOfMillaNew(char pChar)
        {
            return IsOt(pChar) || IsMark(pChar);
        }

        public static bool IsBegedKefet(char pChar)
        {
            return "בגדכפתךף".Contains(pChar);
        }

        public static bool IsMosheVechalev(char pChar)
        {
            return "משהוכלב".Contains(pChar);
        }

        public static bool IsThroaty(char pChar)
        {
            return "אהחע".Contains(pChar);
        }

        public static bool IsAntiDagesh(char pChar)
        {
            return "אהחער".Contains(pChar);
        }

        public static bool IsMansefachSofit(char pChar)
        {
            return "ךםןףץ".Contains(pChar);
        }

        public static char GetMansefachKefufa(char pChar)
        {
            int index = "ךםןףץ".IndexOf(pChar);
            return index == -1 ? pChar : "כמנפצ"[index];
        }

        public static string WithoutDots(this string pWord)
        {
            return new string(pWord.Where(c => !IsMark(c)).ToArray());
        }

        /// <summary>
        /// pWord[i] is a full vowel: hiriq to qubbuts or qamats qatan, or the dagesh of a shuruk (a
        /// ו with no vowel of its own). Sheva and hataf are not.
        /// </summary>
        public static bool IsTenua(string pWord, int i)
        {
            if (i < 0 || i >= pWord.Length)
                return false;
            if ((pWord[i] >= Hiriq && pWord[i] <= Qubbuts) || pWord[i] == QamatsQatan)
                return true;
            if (pWord[i] != Dagesh || i == 0 || pWord[i - 1] != 'ו')
                return false;
            for (int j = i + 1; j < pWord.Length && IsMark(pWord[j]); j++)
                if (IsVowel(pWord[j]))
                    return false;
            return true;
        }

        /// <summary>
        /// The word ends in an open syllable: its last letter has a vowel (not a furtive patah or a
        /// mappiq), or it is a silent letter after a vowel: א or ה, י after hiriq, tsere or segol, ו
        /// after holam. Teamim and punctuation at the end do not count.
        /// </summary>
        public static bool EndsWithOpenHavara(this string pDotted)
        {
            int last = pDotted.Length - 1;
            while (last >= 0 && !IsOt(pDotted[last]))
                last--;
            if (last < 0)
                return false;
            string marks = Marks(pDotted, last);
            if (marks.Contains(Dagesh) && pDotted[last] == 'ה')
                return false;
            for (int i = last + 1; i <= last + marks.Length; i++)
                if (IsTenua(pDotted, i))
                    return !(marks.Contains(Patah) && (pDotted[last] == 'ח' || pDotted[last] == 'ע'));
            if (marks.Any(IsVowel) || !"אהוי".Contains(pDotted[last]))
                return false;
            int before = last - 1;
            while (before >= 0 && !IsOt(pDotted[before]))
                before--;
            for (int i = before + 1; before >= 0 && i < last; i++)
                if (IsTenua(pDotted, i))
                    return "אה".Contains(pDotted[last]) || (pDotted[last] == 'י' ? pDotted[i] >= Hiriq && pDotted[i] <= Segol : pDotted[i] == Holam);
            return false;
        }

        /// <summary>
        /// The index in pDotted of the letter that is pNotDotted[i], or -1 when pDotted has no such
        /// letter there.
        /// </summary>
        public static int IndexInDottedWord(string pNotDotted, string pDotted, int i)
        {
            if (i < 0 || i >= pNotDotted.Length || !IsOt(pNotDotted[i]))
                return -1;
            int letterNo = pNotDotted.Take(i).Count(IsOt);
            for (int j = 0; j < pDotted.Length; j++)
                if (IsOt(pDotted[j]) && letterNo-- == 0)
                    return pDotted[j] == pNotDotted[i] ? j : -1;
            return -1;
        }

        /// <summary>
        /// Writes into the pointed word the ו and י that the full spelling adds: qubbuts becomes וּ,
        /// holam וֹ, a hiriq keeps a י after it, and a doubled וו or יי gets its second letter.
        /// Example: "תִקְוָה" with "תקווה" gives "תִקְווָה".
        /// </summary>
        public static string TurnHaserToMale(this string pDotted, string pFullNotDotted)
        {
            StringBuilder male = new StringBuilder();
            string full = new string(pFullNotDotted.Where(IsOt).ToArray());
            int f = 0, lastLetter = -1;
            foreach (char c in pDotted)
            {
                if (IsOt(c))
                {
                    for (; f < full.Length && full[f] != c && (full[f] == 'ו' || full[f] == 'י'); f++)
                        AddMater(male, lastLetter, full[f]);
                    if (f < full.Length && full[f] == c)
                        f++;
                    lastLetter = male.Length;
                }
                male.Append(c);
            }
            for (; f < full.Length && (full[f] == 'ו' || full[f] == 'י'); f++)
                AddMater(male, lastLetter, full[f]);
            return male.ToString();
        }

        private static void AddMater(StringBuilder pMale, int pLastLetter, char pMater)
        {
            string lastMarks = pLastLetter == -1 ? "" : pMale.ToString(pLastLetter + 1, pMale.Length - pLastLetter - 1);
            if (pLastLetter != -1 && pMale[pLastLetter] == pMater)
                pMale.Insert(pLastLetter, pMater);
            else if (pMater == 'ו' && (lastMarks.Contains(Qubbuts) || lastMarks.Contains(Holam)))
            {
                char vowel = lastMarks.Contains(Qubbuts) ? Qubbuts : Holam;
                pMale.Remove(pLastLetter + 1 + lastMarks.IndexOf(vowel), 1);
                pMale.Append(pMater).Append(vowel == Qubbuts ? Dagesh : Holam);
            }
            else
                pMale.Append(pMater);
        }

        /// <summary>
        /// The pointed word with the pointed prefix in front, first the common reading. Known marks
        /// the definite forms (ה, and בַּ כַּ לַ). A ב or כ prefix comes without its dagesh kal, which
        /// the caller adds. pIsShurukMilel (a future verb) adds the vav-consecutive form, whose
        /// stress moves back (וַיִּפְקֹד, וָאֶפְקֹד); pIsShurukOrHolam (a noun form) adds the qamats
        /// vav before a one-syllable word (יוֹם וָיוֹם).
        /// </summary>
        public static List<MillaWithTehiliyot> FixWordWithMoshwVechalev(char pTehilit, string pDotted, bool pIsShurukMilel, bool pIsShurukOrHolam)
        {
            List<MillaWithTehiliyot> words = new List<MillaWithTehiliyot>();
            if (pDotted.Length == 0 || !IsOt(pDotted[0]))
            {
                words.Add(new MillaWithTehiliyot(pTehilit.ToString() + Sheva + pDotted, false));
                return words;
            }
            char first = pDotted[0];
            string marks = Marks(pDotted, 0);
            string rest = pDotted.Substring(1 + marks.Length);
            char vowel = marks.FirstOrDefault(IsVowel);
            bool hataf = vowel >= HatafSegol && vowel <= HatafQamats;
            char hatafVowel = vowel == HatafSegol ? Segol : vowel == HatafPatah ? Patah : Qamats;
            // אֱלֹהִים loses its hataf and the prefix takes tsere: לֵאלֹהִים.
            bool elohim = vowel == HatafSegol && pDotted.WithoutDots().StartsWith("אלה");
            string elohimWithoutHataf = Tsere + (first + marks.Replace(HatafSegol.ToString(), "") + rest);
            // After a vowel a begedkefet loses its dagesh kal; the article and its likes double the letter.
            string soft = first + (IsBegedKefet(first) ? marks.Replace(Dagesh.ToString(), "") : marks) + rest;
            string doubled = IsAntiDagesh(first) || marks.Contains(Dagesh) || (first == 'י' && vowel == Sheva) ? first + marks + rest : first.ToString() + Dagesh + marks + rest;
            string yodWithoutSheva = "י" + marks.Replace(Sheva.ToString(), "") + rest;
            char articleVowel = "אער".Contains(first) ? Qamats : first == 'ח' && (vowel == Qamats || vowel == HatafQamats) ? Segol : Patah;
            switch (pTehilit)
            {
                case 'ו':
                    if (elohim)
                        Add(words, "ו" + elohimWithoutHataf, false);
                    else if (hataf)
                        Add(words, "ו" + hatafVowel + pDotted, false);
                    else if (first == 'י' && vowel == Sheva)
                        Add(words, "ו" + Hiriq + yodWithoutSheva, false);
                    else if (vowel == Sheva || "בומפ".Contains(first))
                        Add(words, "ו" + Dagesh + soft, false);
                    else
                        Add(words, "ו" + Sheva + soft, false);
                    if (pIsShurukMilel)
                        Add(words, first == 'א' ? "ו" + Qamats + pDotted : "ו" + Patah + doubled, false);
                    if (pIsShurukOrHolam && vowel != Sheva && !hataf && Enumerable.Range(0, pDotted.Length).Count(i => IsTenua(pDotted, i)) == 1)
                        Add(words, "ו" + Qamats + soft, false);
                    break;
                case 'ה':
                    Add(words, "ה" + articleVowel + (articleVowel == Patah ? doubled : pDotted), true);
                    break;
                case 'ב':
                case 'כ':
                case 'ל':
                    if (elohim)
                        Add(words, pTehilit + elohimWithoutHataf, false);
                    else if (hataf)
                        Add(words, pTehilit.ToString() + hatafVowel + pDotted, false);
                    else if (first == 'י' && vowel == Sheva)
                        Add(words, pTehilit.ToString() + Hiriq + yodWithoutSheva, false);
                    else
                        Add(words, pTehilit.ToString() + (vowel == Sheva ? Hiriq : Sheva) + soft, false);
                    Add(words, pTehilit.ToString() + articleVowel + (articleVowel == Patah ? doubled : pDotted), true);
                    break;
                case 'מ':
                    if (IsAntiDagesh(first))
                        Add(words, "מ" + Tsere + pDotted, false);
                    else if (first == 'י' && vowel == Sheva)
                        Add(words, "מ" + Hiriq + yodWithoutSheva, false);
                    else
                        Add(words, "מ" + Hiriq + doubled, false);
                    break;
                case 'ש':
                    Add(words, "ש" + Segol + ShinDot + doubled, false);
                    break;
                default:
                    Add(words, pTehilit.ToString() + Sheva + pDotted, false);
                    break;
            }
            return words;
        }

        private static void Add(List<MillaWithTehiliyot> pWords, string pWord, bool pKnown)
        {
            if (!pWords.Any(w => w.Word == pWord))
                pWords.Add(new MillaWithTehiliyot(pWord, pKnown));
        }

        /// <summary>
        /// The marks that follow the letter at pIndex.
        /// </summary>
        private static string Marks(string pWord, int pIndex)
        {
            int end = pIndex + 1;
            while (end < pWord.Length && IsMark(pWord[end]))
                end++;
            return pWord.Substring(pIndex + 1, end - pIndex - 1);
        }

        /// <summary>
        /// The Hebrew numeral of pNumber: 1 is א, 15 is טו, 16 is טז, 0 is empty.
        /// </summary>
        public static string Gimatry(int pNumber)
        {
            string numeral = "";
            for (; pNumber >= 400; pNumber -= 400)
                numeral += "ת";
            if (pNumber >= 100)
                numeral += "קרש"[pNumber / 100 - 1];
            pNumber %= 100;
            if (pNumber == 15 || pNumber == 16)
                return numeral + "ט" + (pNumber == 15 ? "ו" : "ז");
            if (pNumber >= 10)
                numeral += "יכלמנסעפצ"[pNumber / 10 - 1];
            if (pNumber % 10 > 0)
                numeral += "אבגדהוזחט"[pNumber % 10 - 1];
            return numeral;
        }
    }
}
