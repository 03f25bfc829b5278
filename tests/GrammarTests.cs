/*
 * Checks the Hebrew grammar of the word search and of the teamim against expected pointed text.
 * Search results are joined with | in the order FindWordOptions returns them, so an assertion
 * fails on a wrong order as well as on a wrong or missing reading. The Taam tests call static
 * methods and need no database, while the others run Start for a fresh database and a cleared
 * previous word. WordsList is checked on what it adds around the chosen word: typed gershayim and
 * marks next to an en dash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;

namespace Nikkud.Tests
{
    /// <summary>
    /// The Hebrew grammar of the word search and the teamim, through the classes as the window
    /// joins them. Points are compared in canonical order, since a dagesh may stand before or after
    /// the vowel of its letter.
    /// </summary>
    public class GrammarTests
    {
        /// <summary>
        /// FormD decomposes each character and puts combining marks into canonical order, so both
        /// sides of every comparison pass through it.
        /// </summary>
        static string N(string pText)
        {
            return pText.Normalize(NormalizationForm.FormD);
        }

        /// <summary>
        /// The word as typed (a final ' is a geresh), after an optional previous word.
        /// </summary>
        static List<Milla> Options(WordSearcher pSearcher, string pTyped, bool pFullSpellingOnly)
        {
            // Only letters go to the search; the geresh is passed on as a flag, and
            // MillaSorter.PrevMilla supplies the previous word if one was set.
            string letters = new string(pTyped.Where(Dot.IsOt).ToArray());
            return pSearcher.FindWordOptions(letters, pTyped.EndsWith("'"), false, 30, pFullSpellingOnly, MillaSorter.PrevMilla);
        }

        /// <summary>
        /// Some rows change only the context: בבית gains a third reading, בַבַּיִת, after the
        /// previous word זה, and יי with full spelling only loses אֲדֹנָי.
        /// </summary>
        [Theory]
        [InlineData(null, "ובית", false, "וּבַיִת")]
        [InlineData(null, "וארץ", false, "וְאֶרֶץ")]
        [InlineData(null, "הבית", false, "הַבַּיִת")]
        [InlineData(null, "העיר", false, "הָעִיר")]
        [InlineData(null, "בבית", false, "בְּבַיִת|בַּבַּיִת")]
        [InlineData(null, "לאלהים", false, "לֵאלֹהִים|לָאֱלֹהִים")]
        [InlineData(null, "מבית", false, "מִבַּיִת")]
        [InlineData(null, "מעיר", false, "מֵעִיר")]
        [InlineData(null, "שמלך", false, "שֶׁמֶּלֶךְ")]
        [InlineData(null, "ופקד", false, "וּפִקֵּד|וּפָקַד")]
        [InlineData(null, "ויפקד", false, "וְיִפְקֹד|וַיִּפְקֹד")]
        [InlineData(null, "ויום", false, "וְיוֹם|וָיוֹם")]
        [InlineData(null, "ספר", false, "סַפָּר|סֵפֶר|סִפֵּר|סָפַר")]
        [InlineData(null, "יי", false, "יְיָ|אֲדֹנָי")]
        [InlineData(null, "יי", true, "יְיָ")]
        [InlineData(null, "תקווה", true, "תִּקְווָה")]
        [InlineData(null, "שות'", false, "שׁוּתָּף|שֶׁוָּתִיק")]
        [InlineData("זה", "בבית", false, "בְּבַיִת|בַּבַּיִת|בַבַּיִת")]
        public void FindWordOptionsPointsTheWordWithItsPrefixes(string pPrevious, string pTyped, bool pFullSpellingOnly, string pExpected)
        {
            TestEnvironment.Start();
            WordSearcher searcher = new WordSearcher();
            if (pPrevious != null)
                MillaSorter.AddPreviousMilla(Options(searcher, pPrevious, false)[0]);

            List<Milla> options = Options(searcher, pTyped, pFullSpellingOnly);

            Assert.Equal(N(pExpected), string.Join("|", options.Select(o => N(o.Dotted))));
        }

        /// <summary>
        /// A word saved in the database (its unpointed form may be shorter, as an abbreviation's) and
        /// found as the user types it.
        /// </summary>
        [Theory]
        [InlineData("ראיון", "רֵאָיוֹן", "ראייון", false)]
        [InlineData("רח", "רְחוֹב", "רח", true)]
        public void FindWordOptionsFindsASavedWordAsTyped(string pNotDotted, string pDotted, string pTyped, bool pFullSpellingOnly)
        {
            TestEnvironment.Start();
            WordSearcher searcher = new WordSearcher();
            searcher.Save(new Noun(pNotDotted, pDotted, DateTime.Now));

            // Assert.Single also fails if the saved word is offered twice, or together with
            // another reading. The full spelling ראייון finds ראיון, and the short form רח finds
            // רְחוֹב with full spelling only.
            Assert.Equal(N(pDotted), N(Assert.Single(Options(searcher, pTyped, pFullSpellingOnly)).Dotted));
        }

        [Theory]
        [InlineData("ברא אלהים", "בָּרָ֣א אֱלֹהִ֑ים")]
        [InlineData("בָּרָ֣א אֱלֹהִ֑ים", "בָּרָ֣א אֱלֹהִ֑ים")]
        [InlineData("ובראשית", "וּבְרֵאשִׁ֖ית")]
        public void TanachSearchFindsTheVerseAndReadsItsPlace(string pWords, string pExpected)
        {
            TestEnvironment.Start();

            // StringToList splits the words, so both plain and already pointed input find the same
            // verse, and a word with the prefix ו is found in the verse.
            Pasuk pasuk = Assert.Single(new WordSearcher().FindWordsInTanach(Milla.StringToList(pWords)));

            Assert.Equal(N(pExpected), N(string.Join(" ", pasuk.Words.Select(w => w.WithTeamim))));
            Assert.Equal("בראשית א:א", pasuk.Location.BookName + " " + pasuk.Location.Capital + ":" + pasuk.Location.Pasuk);
        }

        [Theory]
        [InlineData("מֶלֶךְ", true, "מֶ\u0591לֶךְ")]
        [InlineData("דָבָר", false, "דָבָ\u0591ר")]
        [InlineData("סָפַרְתִּי", false, "סָ\u05BDפַרְתִּ\u0591י")]
        [InlineData("דָבָרֶ", true, "דָבָ\u0591רֶ")]
        public void InsertTaamPutsTheTaamOnTheStressedSyllable(string pWord, bool pMilel, string pExpected)
        {
            // IsMilel says whether the stress falls on the syllable before the last.
            Assert.Equal(pMilel, Taam.IsMilel(pWord));
            // U+0591 is the etnahta and goes after the vowel of the stressed syllable: after the
            // first segol in מֶלֶךְ, which is milel, and after the second kamatz in דָבָר. In
            // סָפַרְתִּי a meteg (U+05BD) is also added on the first syllable.
            Assert.Equal(N(pExpected), N(Taam.InsertTaam(pWord, Taam.Etnahta, pMilel)));
        }

        [Fact]
        public void EtnahtaAfterPashtaIsRefused()
        {
            string text = "בָּרָא\u0599 אֱלֹהִים";

            // The first word carries a pashta (U+0599), and the position given falls inside the
            // second word.
            ValidateResult result = Taam.IsValidTaam(Taam.Etnahta, text, text.Length - 2, Taam.IsMilel("אֱלֹהִים"));

            Assert.False(result.Valid);
            // The refusal carries the text the user is shown.
            Assert.Equal("אתנחתא חייב להיות לאחר טיפחא או מונח בלבד.", result.ErrorText);
        }

        [Fact]
        public void YetivFitsAWordStressedOnItsFirstSyllableWithTheCursorOnAVowel()
        {
            // Position 1 is the segol after the first letter.
            Assert.True(Taam.IsValidTaam(Taam.Yetiv, "מֶלֶךְ", 1, Taam.IsMilel("מֶלֶךְ")).Valid);
        }

        [Fact]
        public void ChosenWordKeepsTheTypedGershayim()
        {
            TestEnvironment.Start();
            // The list holds the options for צהל, the word without its gershayim.
            WordsList list = new WordsList(Options(new WordSearcher(), "צהל", false));

            // The gershayim from the typed text goes into option 0 at the same place among the
            // letters.
            Assert.Equal(N("צַהַ\"ל"), N(list.GetWordWithSpecialChars(0, "צה\"ל")));
        }

        /// <summary>
        /// With the en dash on, a mark after the word goes before the dash, and comes off again.
        /// </summary>
        [Theory]
        [InlineData("–|\"2|'2", "בַּיִת' –")]
        [InlineData("–|'2|\"2", "בַּיִת\" –")]
        [InlineData("–|\"2|\"2", "בַּיִת –")]
        [InlineData("–|'2|'2", "בַּיִת –")]
        public void MarksAfterTheWordGoBeforeTheEnDash(string pSigns, string pExpected)
        {
            TestEnvironment.Start();
            WordsList list = new WordsList(Options(new WordSearcher(), "בית", false));
            // Marks are added in order after the dash: a second, different mark replaces the
            // first, and the same mark added twice comes off, so " then " leaves the bare word and
            // dash.
            foreach (string sign in pSigns.Split('|'))
                list.AddPunctuation(sign);

            Assert.Equal(N(pExpected), N(list.GetListForView()[0]));
        }
    }
}
