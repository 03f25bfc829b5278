/*
 * Places Hebrew accent marks into pointed words and checks a chosen mark against the mark found in
 * the preceding word. IsMilel judges from the vowel points whether stress falls on the
 * second-to-last vowel. InsertTaam uses that flag to remove the word's existing marks and place
 * the requested one relative to the last or second-to-last vowel. It then always passes the word
 * through InsertMeteg, which adds meteg marks further back. IsValidTaam finds the preceding mark
 * with TaamInPreviousWord and returns a ValidateResult holding a validity flag, error text and a
 * list of related marks. Classification of letters and points is delegated to Dot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nikkud
{
    /// <summary>
    /// Every member is static and works on plain strings, so the class keeps no state between
    /// calls.
    /// </summary>
    internal class Taam
    {
        public const char Pashta = '֙';
        public const char Mahpach = '֤';
        public const char Kadma = '֨';
        public const char Munah = '֣';
        public const char Qaton = '֔';
        public const char Gadol = '֕';
        public const char Mercha = '֥';
        public const char Tippecha = '֖';
        public const char Etnahta = '֑';
        public const char Pazer = '֡';
        public const char TelishaQetanna = '֩';
        public const char TelishaGedola = '֠';
        public const char Azla = '֜';
        /// <summary>
        /// This mark is the ASCII vertical bar rather than a Hebrew point, and InsertTaam keeps a
        /// word's other marks when this one is chosen.
        /// </summary>
        public const char Pasek = '|';
        public const char Reveeee = '֗';
        public const char Darga = '֧';
        public const char Tevir = '֛';
        public const char Yetiv = '֚';
        public const char Zarqa = '֘';
        public const char Segol = '֒';
        public const char SofPasuk = 'ֽ';
        public const char Gershayim = '֞';
        public const char Meteg = 'ֽ';

        /// <summary>
        /// Returns true when stress is judged to fall on the second-to-last vowel. It works from a
        /// cleaned copy of the word and the last two vowel points, found by scanning from the end.
        /// </summary>
        public static bool IsMilel(string pWord)
        {
            // raw drops U+05C2, the shin dot, a sheva that is the word's final character,
            // punctuation, and any dagesh not preceded by vav. A dagesh sitting on vav is
            // therefore kept.
            string raw = "";
            for (int p = 0; p < pWord.Length; p++)
            {
                if (pWord[p] != '\u05C2' && pWord[p] != Dot.ShinDot && (pWord[p] != Dot.Sheva || p != pWord.Length - 1) && (pWord[p] != Dot.Dagesh || pWord[p - 1] == 'ו') && !char.IsPunctuation(pWord[p]))
                    raw += pWord[p].ToString();
            }
            // Words with fewer than five characters left after cleaning are always treated as
            // final-stress.
            if (raw.Length < 5)
                return false;
            // 'X' is a sentinel for "no point found yet"; the outer loop stops as soon as both
            // lastVowel and the point before it (vowel) have been found.
            char lastVowel = 'X';
            char vowel = 'X';
            int vowelLocation = 0;
            int lastVowelLocation = 0;
            for (int i = raw.Length - 1; i >= 0; i--)
            {
                if (Dot.IsNikkud(raw[i]))
                {
                    lastVowel = raw[i];
                    lastVowelLocation = i;

                    for (int j = i - 1; j >= 0; j--)
                    {
                        if (Dot.IsNikkud(raw[j]))
                        {
                            vowel = raw[j];
                            vowelLocation = j;
                            break;
                        }
                    }
                    if (vowel != 'X')
                    { break; }
                }
                if (vowel != 'X') { break; }
            }
            // With fewer than two points, or a sheva as the earlier of the two, the word counts as
            // final-stress.
            if (vowel == 'X') { return false; }
            if (vowel == Dot.Sheva) { return false; }
            // Each test below is one pattern that makes the word penultimate-stressed; they are
            // checked in order and the first match returns true. Several read the letter just
            // before or after lastVowelLocation in raw.
            if (lastVowel == Dot.Patah && vowel == Dot.Patah && Dot.IsThroaty(raw[lastVowelLocation - 1])) { return true; }
            if (raw.Last() == Dot.Patah && Dot.IsThroaty(raw[raw.Length - 2])) { return true; }
            if ((vowel == Dot.Segol || vowel == Dot.Holam || vowel == Dot.Tsere) && lastVowel == Dot.Patah && Dot.IsThroaty(raw[lastVowelLocation + 1]) && !Dot.IsThroaty(raw[lastVowelLocation - 1])) { return true; }
            // The length guard lets a segol that is the last character of raw pass this test
            // without indexing past the end.
            if ((vowel == Dot.Segol || vowel == Dot.Holam || vowel == Dot.Tsere) && lastVowel == Dot.Segol && (raw.Length <= lastVowelLocation + 1 || !"החע".Contains(raw[lastVowelLocation + 1])) && !Dot.IsThroaty(raw[lastVowelLocation - 1])) { return true; }
            if (vowel == Dot.Qamats && lastVowel == Dot.Segol && (raw.Length <= lastVowelLocation + 1 || !Dot.IsThroaty(raw[lastVowelLocation + 1])) && !Dot.IsThroaty(raw[lastVowelLocation - 1])) { return true; }
            if (vowel == Dot.Holam && raw.EndsWith("וּ")) { return true; }
            if ((vowel == Dot.Patah || vowel == Dot.Qamats) && lastVowel == Dot.Hiriq && raw[lastVowelLocation - 1] == 'י') { return true; }
            if (vowel == Dot.Segol && raw.EndsWith("ִי")) { return true; }
            if (raw.EndsWith('ֵ'.ToString() + "הוּ")) { return true; }
            // This test reads the original pWord, not raw, because raw has already lost the dagesh
            // in the nun that these suffixes contain.
            if (pWord.EndsWith('ֶ'.ToString() + "נּוּ") || pWord.EndsWith('ֶ'.ToString() + "נָּה")) { return true; }
            return false;
        }

        /// <summary>
        /// Keeps only characters that Dot classifies as points or letters, plus U+05BE; every other
        /// character, including accent marks, is removed.
        /// </summary>
        private static string DeleteTeamim(string pWord)
        {
            string result = string.Empty;
            foreach (char c in pWord)
            {
                if (Dot.IsNikkud(c) || Dot.IsOt(c) || c == '\u05BE')
                    result += c.ToString();
            }
            return result;
        }

        /// <summary>
        /// For any mark other than the bar, the word's existing marks are removed first, so at most
        /// one chosen mark remains. For the bar, the other marks stay and only a trailing bar is
        /// dropped, so repeating the call does not double it.
        /// </summary>
        public static string InsertTaam(string pWord, char pTaam, bool pIsMilel)
        {
            if (pTaam != '|')
                pWord = DeleteTeamim(pWord);
            else
            {
                if (pWord.EndsWith('|'.ToString()))
                {
                    pWord = pWord.Remove(pWord.Length - 1);
                }
            }

            // These marks are appended after the word's last character. With penultimate stress, a
            // second copy is placed after the second vowel counted from the end, except Pashta,
            // which puts Kadma there instead. For example, a penultimate-stressed word given
            // Pashta ends up with Kadma on its stressed vowel and Pashta at the end.
            if (pTaam == Pashta || pTaam == TelishaQetanna || pTaam == Zarqa || pTaam == Segol || pTaam == '|')
            {
                pWord = pWord + pTaam.ToString();
                if (pIsMilel)
                {
                    int count = 0;
                    for (int i = pWord.Length - 1; i >= 0; i--)
                    {
                        if (Dot.IsTenua(pWord, i))
                        {
                            count++;

                            if (count == 2)
                            {
                                if (pTaam != Pashta)
                                {
                                    pWord = pWord.Insert(i + 1, pTaam.ToString());
                                }
                                else
                                {
                                    pWord = pWord.Insert(i + 1, Kadma.ToString());
                                }
                                break;
                            }
                        }
                    }
                }
            }
            else if (pTaam == Mahpach || pTaam == Kadma || pTaam == Munah || pTaam == Qaton || pTaam == Gadol || pTaam == Mercha ||
                pTaam == Darga || pTaam == Tevir || pTaam == Pazer || pTaam == Reveeee || pTaam == Etnahta || pTaam == Tippecha ||
                pTaam == Azla || pTaam == Gershayim || pTaam == SofPasuk)
            {
                // SofPasuk also appends a trailing character before the vowel count below. The
                // mark therefore still lands on the last vowel and never after that character.
                if (pTaam == SofPasuk)
                {

                    pWord = pWord + "׃";
                }
                // count is the number of vowels to pass, counting back from the end: 1 for final
                // stress, 2 for penultimate.
                int count = 1;
                if (pIsMilel)
                    count = 2;

                for (int i = pWord.Length - 1; i >= 0; i--)
                {
                    // A dagesh or holam on vav counts as a vowel, and the mark is inserted before
                    // the vav itself. For a word ending in vav with dagesh and final stress, the
                    // mark goes just before that vav.
                    if ((pWord[i] == Dot.Dagesh || pWord[i] == Dot.Holam) && pWord[i - 1] == 'ו')
                    {
                        count--;
                        if (count == 0)
                        {
                            pWord = pWord.Insert(i - 1, pTaam.ToString());
                            break;
                        }
                    }
                    else if (Dot.IsTenua(pWord, i))
                    {
                        count--;
                        if (count == 0)
                        {
                            // Inserting at i + 1 puts the mark directly after the vowel point it
                            // belongs to.
                            pWord = pWord.Insert(i + 1, pTaam.ToString());
                            break;
                        }
                    }
                }
            }
            else if (pTaam == TelishaGedola || pTaam == Yetiv)
            {
                // TelishaGedola and Yetiv are inserted just before the second letter, so they
                // follow the first letter and its points.
                int count = 0;
                for (int i = 0; i < pWord.Length; i++)
                {
                    if (Dot.IsOt(pWord[i]))
                    {
                        count++;

                        if (count == 2)
                        {
                            pWord = pWord.Insert(i, pTaam.ToString());
                            break;
                        }
                    }
                }
            }


            // Every branch, including a mark that matches none of the lists (which was only
            // stripped), ends with meteg placement.
            pWord = InsertMeteg(pWord, pIsMilel);

            return pWord;
        }
 

        /// <summary>
        /// Adds meteg marks before the first accent mark in the word. It counts vowels backward
        /// from that mark and places a meteg on the second vowel found. After each placement count
        /// is reset to 2, so metegs repeat on every second vowel further back.
        /// </summary>
        private static string InsertMeteg(string pWord, bool pIsMilel)
        {
            // If the word has no mark, taamIndex stays 0 and the placement loop below never runs.
            int taamIndex = 0;
            bool containsSegol = false;
            for (int i = 0; i < pWord.Length; i++)
            {
                if (IsTaam(pWord[i]))
                {
                    taamIndex = i;
                    // These four marks can sit at the word's end. With final stress, the first
                    // mark found is that trailing one, so one extra vowel is counted to skip the
                    // stressed syllable. With Pashta and penultimate stress, the first mark found
                    // is the inserted Kadma, which is not in this list.
                    if (pWord[i] == Zarqa || pWord[i] == Segol || pWord[i] == TelishaQetanna || pWord[i] == Pashta)
                        containsSegol = true; 
                    break;
                }
            }
            int count = 2;
            if (containsSegol && !pIsMilel)
                count++;


            // Starting two characters before the mark skips the point the mark was placed after.
            // The loop stops before index 0.
            for (int i = taamIndex - 2; i > 0; i--)
            {
                if (Dot.IsTenua(pWord, i))
                {
                    count--;

                    if (count == 0)
                    {
                        // dontInsert skips a vowel followed two characters later by a dagesh, or
                        // in some cases by U+05BE. It also skips the short vowels patah, qubbuts,
                        // hiriq and segol when a sheva follows, whether directly or after a shin
                        // and its dot.
                        bool dontInsert = pWord[i + 2] == Dot.Dagesh || (i < pWord.Length - 2 && pWord[i + 2] == '\u05BE' && pWord.Substring(i, 2) != "ִי" && pWord.Substring(i, 2) != "וֹ" && pWord.Substring(i, 2) != "וּ" && pWord[i + 1] != 'א' && pWord[i + 1] != 'ה') || ((pWord[i + 2] == Dot.Sheva || (pWord[i + 1] == 'ש' && pWord[i + 3] == Dot.Sheva))
                            && (pWord[i] == Dot.Patah || pWord[i] == Dot.Qubbuts || pWord[i] == Dot.Hiriq || pWord[i] == Dot.Segol));


                        if (!dontInsert && (i != 1 || pWord[i] != Dot.Dagesh))
                        {
                            // As in InsertTaam, a dagesh or holam on vav puts the meteg before the
                            // vav.
                            if ((pWord[i] == Dot.Dagesh || pWord[i] == Dot.Holam) && pWord[i - 1] == 'ו')
                                pWord = pWord.Insert(i - 1, Meteg.ToString());
                            else
                                pWord = pWord.Insert(i + 1, Meteg.ToString());
                            count = 2;
                        }
                        else
                            count = 1;
                    }
                }
                else if (pWord[i] == Dot.Sheva || pWord[i] == Dot.HatafSegol || pWord[i] == Dot.HatafPatah || pWord[i] == Dot.HatafQamats)
                {
                    // A sheva or hataf also sets count to 1, so the next vowel further back
                    // receives the meteg.
                    count = 1;
                }
            }
            return pWord;
        }

      
        /// <summary>
        /// Membership test against a fixed string of mark characters, which includes the bar.
        /// </summary>
        public static bool IsTaam(char pChar)
        {
            return (Mahpach.ToString() + "֣֥֧֛֑֖֨֔֕֡֗֜֞֙֩֘֒|ֽ֚֠").Contains(pChar);
        }

        /// <summary>
        /// Starts from a valid result with an empty list, then each case may mark the choice
        /// invalid and fill RecommendedTeamim. In error branches the list names marks to choose
        /// instead; elsewhere it lists related marks. A mark with no case stays valid with an empty
        /// list, unless the checks after the switch reject it.
        /// </summary>
        internal static ValidateResult IsValidTaam(char pTaam, string pText, int pCursorLocation, bool pIsMilel)
        {
            ValidateResult result = new ValidateResult();
            result.Valid = true;
            result.RecommendedTeamim = new List<char>();
            // foundTaam is computed once; the later calls to TaamInPreviousWord use the same
            // arguments and return the same character.
            char foundTaam = TaamInPreviousWord(pText, pCursorLocation);
            switch (pTaam)
            {
                case Gershayim:
                    // Gershayim is rejected whenever the word is penultimate-stressed, and Azla is
                    // then suggested in its place.
                    if (pIsMilel)
                    {
                        result.Valid = false;
                        result.ErrorText = "גרשיים חייב להיות במילה שהיא מלרע. בחר באזלא (גרש).";
                        result.RecommendedTeamim.Add(Azla);
                    }
                    else
                    {
                        result.RecommendedTeamim.Add(Munah);
                        result.RecommendedTeamim.Add(Reveeee);
                        result.RecommendedTeamim.Add(Darga);
                        result.RecommendedTeamim.Add(Mercha);
                        result.RecommendedTeamim.Add(Mahpach);
                    }
                    break;
                case Azla:
                    // Azla is accepted only on a penultimate-stressed word, or when the preceding
                    // word's mark is Kadma.
                    if (!pIsMilel && TaamInPreviousWord(pText, pCursorLocation) != Kadma)
                    {
                        result.Valid = false;
                        result.ErrorText = "אזלא (גרש) חייב להיות במילה שהיא מלעיל או שיש לפניה קדמא. בחר בגרשיים.";
                        result.RecommendedTeamim.Add(Gershayim);
                    }
                    else
                    {
                        result.RecommendedTeamim.Add(Munah);
                        result.RecommendedTeamim.Add(Reveeee);
                        result.RecommendedTeamim.Add(Darga);
                        result.RecommendedTeamim.Add(Mercha);
                        result.RecommendedTeamim.Add(Mahpach);
                    }
                    break;
                case Yetiv:
                    // Yetiv requires IsTaamInFirstIsur to hold and is refused after Munah or
                    // Kadma. That refusal leaves the list empty.
                    if (!IsTaamInFirstIsur(pText, pCursorLocation, pIsMilel))
                    {
                        result.Valid = false;
                        result.ErrorText = "יתיב חייב להיות במילה שההטעמה היא בעיצור הראשון שבה. בחר בפשטא.";
                        result.RecommendedTeamim.Add(Pashta);
                    }
                    else if (TaamInPreviousWord(pText, pCursorLocation) == Munah || TaamInPreviousWord(pText, pCursorLocation) == Kadma)
                    {
                        result.Valid = false;
                        result.ErrorText = "לא ניתן לבחור יתיב לאחר טעם זה.";

                    }
                    else
                        result.RecommendedTeamim.Add(Munah);
                    break;
                case Reveeee:
                    result.RecommendedTeamim.Add(Tevir);
                    result.RecommendedTeamim.Add(Munah);
                    result.RecommendedTeamim.Add(Mahpach);
                    result.RecommendedTeamim.Add(Zarqa);
                    result.RecommendedTeamim.Add(Pashta);
                    result.RecommendedTeamim.Add(Pazer);
                    result.RecommendedTeamim.Add(Mercha);
                    break;
                case Kadma:
                    result.RecommendedTeamim.Add(Munah);
                    result.RecommendedTeamim.Add(Mahpach);
                    result.RecommendedTeamim.Add(Mercha);
                    result.RecommendedTeamim.Add(Azla);
                    result.RecommendedTeamim.Add(Darga);
                    result.RecommendedTeamim.Add(Kadma); 
                    break;
                case Darga:
                    result.RecommendedTeamim.Add(Tevir);
                    result.RecommendedTeamim.Add(Munah);
                    break;
                case Etnahta:
                    // Etnahta is valid only when the preceding word carries Munah or Tippecha.
                    if (foundTaam != Munah && foundTaam != Tippecha)
                    {
                        result.Valid = false;
                        result.ErrorText = "אתנחתא חייב להיות לאחר טיפחא או מונח בלבד.";
                    }
                    break;
                case Tippecha:
                    if (TaamInPreviousWord(pText, pCursorLocation) == Munah || TaamInPreviousWord(pText, pCursorLocation) == Kadma)
                    {
                        result.Valid = false;
                        result.ErrorText = "לא ניתן לבחור טפחא לאחר טעם זה.";
                    }
                    else
                    {
                        result.RecommendedTeamim.Add(Munah);
                        result.RecommendedTeamim.Add(Etnahta);
                        result.RecommendedTeamim.Add(Mercha);
                        result.RecommendedTeamim.Add(SofPasuk);
                    }
                    break;
                case Munah:
                    result.RecommendedTeamim.Add(Munah);
                    result.RecommendedTeamim.Add(Qaton);
                    result.RecommendedTeamim.Add(Etnahta);
                    result.RecommendedTeamim.Add(Pazer);
                    result.RecommendedTeamim.Add(TelishaQetanna);
                    result.RecommendedTeamim.Add(TelishaGedola);
                    result.RecommendedTeamim.Add(Azla);
                    result.RecommendedTeamim.Add(Pasek);
                    result.RecommendedTeamim.Add(Reveeee);
                    result.RecommendedTeamim.Add(Darga);
                    result.RecommendedTeamim.Add(Zarqa);
                    result.RecommendedTeamim.Add(Segol);
                    result.RecommendedTeamim.Add(Gershayim);
                    break;
                case Pashta:
                    // After Munah, the rejection still lists marks to use; after Kadma the list
                    // stays empty.
                    if (foundTaam == Munah || foundTaam == Kadma)
                    {
                        result.Valid = false;
                        result.ErrorText = "לא ניתן לבחור פשטא לאחר טעם זה.";
                        if (foundTaam == Munah)
                        {
                            result.RecommendedTeamim.Add(Munah);
                            result.RecommendedTeamim.Add(Etnahta);
                            result.RecommendedTeamim.Add(Pazer);
                            result.RecommendedTeamim.Add(TelishaQetanna);
                            result.RecommendedTeamim.Add(TelishaGedola);
                            result.RecommendedTeamim.Add(Azla);
                            result.RecommendedTeamim.Add(Pasek);
                            result.RecommendedTeamim.Add(Reveeee);
                            result.RecommendedTeamim.Add(Darga);
                            result.RecommendedTeamim.Add(Zarqa);
                            result.RecommendedTeamim.Add(Segol);
                            result.RecommendedTeamim.Add(Gershayim);
                        }
                    }
                    else
                    {
                        result.RecommendedTeamim.Add(Munah);
                        result.RecommendedTeamim.Add(Qaton);
                    }
                    break;
                case SofPasuk:
                    // The check after the switch repeats this test, so SofPasuk after another mark
                    // ends with the same message either way.
                    if (foundTaam != Tippecha && foundTaam != Mercha)
                    {
                        result.Valid = false;
                        result.ErrorText = "סוף פסוק יכול להיות רק לאחר מרכא או טיפחא.";
                    }
                    break;
                case Mercha:
                    result.RecommendedTeamim.Add(Tippecha);
                    result.RecommendedTeamim.Add(Tevir);
                    result.RecommendedTeamim.Add(SofPasuk);
                    result.RecommendedTeamim.Add(Pashta);
                    result.RecommendedTeamim.Add(Zarqa);
                    break;
                case Tevir:
                    result.RecommendedTeamim.Add(Mercha);
                    result.RecommendedTeamim.Add(Tippecha);
                    break;
                case Zarqa:
                    result.RecommendedTeamim.Add(Munah);
                    result.RecommendedTeamim.Add(Segol);
                    break;
                case Qaton:
                    result.RecommendedTeamim.Add(Mercha);
                    result.RecommendedTeamim.Add(Tippecha);
                    result.RecommendedTeamim.Add(Tevir);
                    result.RecommendedTeamim.Add(Darga);
                    result.RecommendedTeamim.Add(Mahpach);
                    result.RecommendedTeamim.Add(Pashta);
                    result.RecommendedTeamim.Add(Munah);
                    result.RecommendedTeamim.Add(Gadol);
                    break;
                case Gadol:
                    result.RecommendedTeamim.Add(Mercha);
                    result.RecommendedTeamim.Add(Tippecha);
                    result.RecommendedTeamim.Add(Tevir);
                    result.RecommendedTeamim.Add(Darga);
                    result.RecommendedTeamim.Add(Mahpach);
                    result.RecommendedTeamim.Add(Pashta);
                    result.RecommendedTeamim.Add(Munah);
                    result.RecommendedTeamim.Add(Gadol);
                    break;
                case Mahpach:
                    result.RecommendedTeamim.Add(Pashta);
                    break;
                case Pazer:
                    result.RecommendedTeamim.Add(Munah);
                    result.RecommendedTeamim.Add(TelishaGedola);
                    result.RecommendedTeamim.Add(TelishaQetanna);
                    break;
                case TelishaQetanna:
                    result.RecommendedTeamim.Add(Kadma);
                    break;
            }

            // These checks run after the switch and override its outcome. Any listed mark
            // following Kadma becomes invalid and its error text is replaced, while the switch's
            // recommendations stay. Because of the else, SofPasuk after Kadma gets the Kadma
            // message.
            if (TaamInPreviousWord(pText, pCursorLocation) == Kadma && (pTaam == Qaton || pTaam == Etnahta ||
                pTaam == Pazer || pTaam == TelishaQetanna || pTaam == TelishaGedola || pTaam == Tevir || pTaam == Gadol || pTaam == SofPasuk || pTaam == Reveeee || pTaam == Zarqa ||
                pTaam == Segol || pTaam == Gershayim))
            {
                result.Valid = false;
                result.ErrorText = "לא ניתן לבחור בטעם זה לאחר קדמא.";
            }
            else if (pTaam == SofPasuk && TaamInPreviousWord(pText, pCursorLocation) != Tippecha && TaamInPreviousWord(pText, pCursorLocation) != Mercha)
            {
                result.Valid = false;
                result.ErrorText = "סוף פסוק יכול להיות רק לאחר מרכא או טיפחא.";
            }
            return result;
        }

        /// <summary>
        /// Walks back from pIndex to the nearest space or newline, then keeps walking back to the
        /// first mark character. If the walk reaches index 0, it returns whatever character is
        /// there, which need not be a mark. A space at pIndex ends the first walk at once.
        /// </summary>
        private static char TaamInPreviousWord(string pText, int pIndex)
        {
            int count = pIndex;

            while (count > 0 && pText[count] != ' ' && pText[count] != '\n')
                count--;
            while (count > 0 && !IsTaam(pText[count]))
                count--;

            return pText[count];
        }

        /// <summary>
        /// Rebuilds the word around the cursor by extending forward and backward until a space or
        /// newline. It then counts the vowels in that word.
        /// </summary>
        private static bool IsTaamInFirstIsur(string pText, int pCursorLocation, bool pIsMilel)
        {
            string currWord = string.Empty;
            for (int i = pCursorLocation; i < pText.Length && pText[i] != ' ' && pText[i] != '\n'; i++)
                currWord += pText[i].ToString();

            for (int i = pCursorLocation - 1; i >= 0 && pText[i] != ' ' && pText[i] != '\n'; i--)
                currWord = pText[i].ToString() + currWord;

            int count = 0;
            for (int i = 0; i < currWord.Length; i++)
            {
                if (Dot.IsTenua(currWord, i))
                    count++;
            }
            // More than two vowels, or exactly two with final stress, means the stress is not on
            // the first letter. Example: a one-vowel word with no sheva or hataf before that vowel
            // returns true.
            if (count > 2)
                return false;
            else if (count == 2 && !pIsMilel)
                return false;
            else
            {
                for (int i = 0; i < currWord.Length; i++)
                {
                    if (Dot.IsTenua(currWord, i))
                        break;

                    // A sheva or hataf before the first full vowel means the first letter has no
                    // full vowel, so the result is false.
                    if (currWord[i] == Dot.Sheva || currWord[i] == Dot.HatafSegol || currWord[i] == Dot.HatafPatah || currWord[i] == Dot.HatafQamats)
                        return false;
                }
            }
            return true;
        }
    }
}
