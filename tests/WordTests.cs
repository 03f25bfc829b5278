/*
 * Tests the Word path of FileAccess with xUnit. Each test writes a small document with the Open
 * XML SDK, opens it in FileAccess backed by a WordFile, and drives word selection, pointing,
 * highlighting and parenthesis commands. It then saves and closes, and reads the package again
 * with the Open XML SDK to check paragraph text and run formatting. Two tests expect a
 * COMException: one when a file is not a document, one when a save fails. The file must be closed
 * with WDCloseFile before it is reread.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace Nikkud.Tests
{
    public class WordTests
    {
        /// <summary>
        /// A document of two paragraphs, "שלום עולם" (עולם bold in the font David) and "ספר טוב", with
        /// revisions tracked, opened into a FileAccess as OpenFile opens it.
        /// </summary>
        private static FileAccess OpenTry(string path)
        {
            // The using block disposes the package, so it is written and closed before WordFile
            // opens the same path.
            using (WordprocessingDocument doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = doc.AddMainDocumentPart();
                // Preserve keeps the trailing space in "שלום ", so the two words of the first
                // paragraph stay apart when Word loads them.
                main.Document = new W.Document(new W.Body(
                    new W.Paragraph(new W.Run(new W.Text("שלום ") { Space = SpaceProcessingModeValues.Preserve }),
                        new W.Run(new W.RunProperties(new W.RunFonts { Ascii = "David" }, new W.Bold()), new W.Text("עולם"))),
                    new W.Paragraph(new W.Run(new W.Text("ספר טוב")))));
                // TrackRevisions in the settings part is what WDIsTrackMode reports as true in the
                // first test.
                main.AddNewPart<DocumentSettingsPart>().Settings = new W.Settings(new W.TrackRevisions());
            }
            FileAccess file = new FileAccess();
            // MyWordFile is set by reflection; if the field is renamed, GetField returns null and
            // SetValue throws NullReferenceException.
            typeof(FileAccess).GetField("MyWordFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(file, new WordFile(path));
            file.TypeOfFile = FileType.Word;
            return file;
        }

        private static string[] Saved(string path)
        {
            // The package is opened read-only. InnerText joins the text of all runs in a
            // paragraph, so a word split into several runs still reads as one string.
            using (WordprocessingDocument doc = WordprocessingDocument.Open(path, false))
                return doc.MainDocumentPart.Document.Body.Elements<W.Paragraph>().Select(p => p.InnerText).ToArray();
        }

        /// <summary>
        /// Next as Form1 does it: the first word of the next characters is selected and coloured.
        /// </summary>
        private static SentenceCut Next(FileAccess file, out int start)
        {
            SentenceCut cut = Milla.GetFirstWord(file.NextChars(20));
            // start is an absolute position: the selection start plus the characters before the
            // word. With the selection at 0 and nothing before "שלום", the selection covers 0 to
            // 4.
            start = file.SelectionStart + cut.CharsBeforeWord.Length;
            file.SelectText(start, start + cut.UnProcessedWord.Length);
            file.WDColorSelectedText();
            return cut;
        }

        /// <summary>
        /// Selects the next word, replaces it with its pointed form, and removes the colour over
        /// the pointed length, which is longer than the bare word because the marks are characters
        /// too.
        /// </summary>
        private static void Point(FileAccess file, string dotted)
        {
            Next(file, out int start);
            file.DotCurrentWord(dotted);
            file.WDRemoveColor(start, dotted.Length);
        }

        [Fact]
        public void PointsWordsOfAWordDocument()
        {
            string path = Path.Combine(TestEnvironment.Start(), "try.docx");
            FileAccess file = OpenTry(path);
            Assert.True(file.WDIsTrackMode());
            Point(file, "שָׁלוֹם");

            // The second word is bold in David and ends at the paragraph mark. It is stepped over
            // without pointing: deselect, move past it, remove its colour.
            SentenceCut cut = Next(file, out int start);
            Assert.Equal("עולם", cut.UnProcessedWord);
            Assert.True(file.WDIsNextWordBold(cut.CharsBeforeWord.Length));
            Assert.Equal("David", file.WDNextWordFont(cut.CharsBeforeWord.Length));
            Assert.Equal('\r', file.WDCharInPosition(start + cut.UnProcessedWord.Length));
            file.WDDeselectAll();
            file.MoveCursor(cut.UnProcessedWord.Length);
            file.WDRemoveColor(start, cut.UnProcessedWord.Length);

            Point(file, "סֵפֶר");
            // The saved text holds only the later form, so Cancel drops the last pointing and the
            // next Point selects the same word again.
            file.Cancel();
            Point(file, "סִפֵּר");
            Point(file, "טוֹב");
            // After the last word the cursor stands at the end of the text.
            Assert.Equal(file.TextLength, file.SelectionStart);
            file.Focus();
            Assert.True(file.WDIsOnTop());
            file.SaveFile(null, null);
            file.WDCloseFile();

            Assert.Equal(new[] { "שָׁלוֹם עולם", "סִפֵּר טוֹב" }, Saved(path));
            using (WordprocessingDocument doc = WordprocessingDocument.Open(path, false))
                Assert.NotNull(doc.MainDocumentPart.Document.Body.Descendants<W.Run>().Single(r => r.InnerText == "עולם").RunProperties.Bold);
        }

        [Fact]
        public void HighlightAndParenthesesCommandsAreSaved()
        {
            string path = Path.Combine(TestEnvironment.Start(), "try.docx");
            FileAccess file = OpenTry(path);
            // second is 10, the 9 characters of the first paragraph plus '\r'. So second+4 to
            // second+7 is "טוב" and second to second+3 is "ספר".
            int second = "שלום עולם\r".Length;
            file.SelectText(second + 4, second + 7);
            // The later word is changed first. If "(ספר) " were inserted before it, the offsets of
            // "טוב" would shift.
            file.WDMultiplyWithHighlight();
            file.SelectText(second, second + 3);
            file.MultiplyInitialsWithParentheses();
            file.SaveFile(null, null);
            file.WDCloseFile();

            Assert.Equal("(ספר) ספר טוב/טוב", Saved(path)[1]);
            using (WordprocessingDocument doc = WordprocessingDocument.Open(path, false))
                Assert.Equal("טוב/טוב", string.Concat(doc.MainDocumentPart.Document.Body.Descendants<W.Run>()
                    .Where(r => r.RunProperties?.Highlight?.Val?.Value == W.HighlightColorValues.Yellow).Select(r => r.InnerText)));
        }

        [Fact]
        public void AFileThatIsNoDocumentFailsAsWordFails()
        {
            string path = Path.Combine(TestEnvironment.Start(), "text.docx");
            File.WriteAllText(path, "שלום");
            // Counting running Word instances before the failure lets the test check that none is
            // left behind.
            int running = Microsoft.Office.Interop.Word.ApplicationClass.Running.Count;
            Assert.Throws<COMException>(() => new WordFile(path));
            // The Word started for the file is quit again.
            Assert.Equal(running, Microsoft.Office.Interop.Word.ApplicationClass.Running.Count);
        }

        [Fact]
        public void ASaveThatFailsIsReported()
        {
            string path = Path.Combine(TestEnvironment.Start(), "try.docx");
            FileAccess file = OpenTry(path);
            Point(file, "שָׁלוֹם");
            // Another program holds the file open, so Word cannot write it.
            using (File.Open(path, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read))
                Assert.Throws<COMException>(() => file.SaveFile(null, null));
            file.WDCloseFile();
        }
    }
}
