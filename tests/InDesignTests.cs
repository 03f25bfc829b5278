/*
 * Drives FileAccess through a story the way the window does: connect to the document named in
 * INDESIGN_DOCUMENT, read the word at the cursor, select it, replace it with its pointed form and
 * move on. Cancel takes back the last replacement and SaveFile writes the text back. The variable
 * is cleared in finally so that later tests find no document.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace Nikkud.Tests
{
    public class InDesignTests
    {
        [Fact]
        public void PointsWordsOfTheStoryTakesOneBackAndSaves()
        {
            string path = Path.Combine(TestEnvironment.Start(), "story.txt");
            new WordSearcher();
            // The story has three words on the first line and one on the second, which the test
            // never reaches.
            File.WriteAllText(path, "שלום עולם ומלואו\nסוף");
            Environment.SetEnvironmentVariable("INDESIGN_DOCUMENT", path);
            try
            {
                var file = new FileAccess();
                file.ConnectToIndesign();
                file.InitCursorPosition();
                string[] words = { "שלום", "עולם", "ומלואו" };
                string[] pointed = { "שָׁלוֹם", "עוֹלָם", "וּמְלֹאוֹ" };
                for (int i = 0; i < 3; i++)
                {
                    // NextWords()[0] is the word at the cursor, which must be selected before
                    // DotCurrentWord replaces it.
                    Assert.Equal(words[i], file.NextWords()[0]);
                    file.SelectText();
                    file.DotCurrentWord(pointed[i]);
                    // Moves the cursor one word on.
                    file.MoveCursor(1);
                }
                file.Cancel();
                // Cancel took back the third word, so the cursor is on it again and it is
                // unpointed.
                Assert.Equal("ומלואו", file.NextWords()[0]);
                // SaveFile returns the file's name, and the content checked next shows only the
                // first two words pointed.
                Assert.Equal("story.txt", file.SaveFile(null, Encoding.UTF8));
                Assert.Equal("שָׁלוֹם עוֹלָם ומלואו\nסוף", File.ReadAllText(path));
            }
            finally
            {
                Environment.SetEnvironmentVariable("INDESIGN_DOCUMENT", null);
            }
        }

        [Fact]
        public void ConnectingWithNoDocumentOpenSaysSo()
        {
            TestEnvironment.Start();
            new WordSearcher();
            Environment.SetEnvironmentVariable("INDESIGN_DOCUMENT", null);
            // With no document named, connecting throws a plain Exception carrying the message the
            // user sees.
            var error = Assert.Throws<Exception>(() => new FileAccess().ConnectToIndesign());
            Assert.Equal("אין באינדיזיין מסמך פתוח.", error.Message);
        }
    }
}
