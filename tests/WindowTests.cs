/*
 * Exercises Form1 through its own menu items, buttons and boxes, in a fresh folder with a shown
 * window for each test. A WinForms Timer ticks on the UI thread every 20 ms and answers every
 * modal form that a command opens, because that form runs its own message loop until it is
 * answered. A form type with a private msgbox_text field counts as a message box: its text is
 * recorded in mShown and answered with mAnswer. Any other modal form is recorded by its type name
 * and handled by mDialog. Click finds a menu item by name and presses it, then Pump lets the timer
 * and the window's events run, so the assertions that follow see the results. Open and SaveAs
 * reach FileAccess's file dialogs through reflection and press the dialog's own button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Nikkud.Tests
{
    /// <summary>
    /// The commands of the main window, done through its own menu items, buttons and boxes.
    /// </summary>
    public class WindowTests : IDisposable
    {
        private readonly Form1 mForm;
        /// <summary>
        /// Holds, in order, each message box's text or each other modal form's type name; tests
        /// read its last entries.
        /// </summary>
        private readonly List<string> mShown = new List<string>();
        /// <summary>
        /// Add returns false for a form already seen, so each modal form is answered once even if
        /// it stays open over several ticks.
        /// </summary>
        private readonly HashSet<Form> mAnswered = new HashSet<Form>();
        private readonly Timer mTimer = new Timer();
        /// <summary>
        /// Yes by default, so the trial question at each start is accepted.
        /// </summary>
        private DialogResult mAnswer = DialogResult.Yes;
        /// <summary>
        /// OK by default; Open and SaveAs swap it for one command and then put it back.
        /// </summary>
        private Action<Form> mDialog = form => form.DialogResult = DialogResult.OK;

        public WindowTests()
        {
            TestEnvironment.Start();
            // Plays the user at every modal box a command opens: answers it and keeps its text.
            mTimer.Interval = 20;
            mTimer.Tick += (sender, e) =>
            {
                // The forms are listed first, because an answer may close a form while OpenForms
                // is being walked.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && mAnswered.Add(f)).ToList())
                {
                    // The private field is looked up on the form's own type, and its presence
                    // separates message boxes from other dialogs.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    mShown.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
                    if (text != null)
                        form.DialogResult = mAnswer;
                    else
                        mDialog(form);
                }
            };
            // Started before Form1 is built, because starting the window already shows the trial
            // message that StartShowsTheTrialDaysLeft expects.
            mTimer.Start();
            mForm = new Form1();
            mForm.Show();
            // Lets the window finish showing and the timer answer whatever the start opened.
            Pump();
        }

        public void Dispose()
        {
            // A test may have closed the window already, as the database test does to make it
            // save.
            if (!mForm.IsDisposed)
                mForm.Close();
            mTimer.Dispose();
        }

        private static void Pump()
        {
            // Twenty rounds of 5 ms, about 100 ms, are enough for several 20 ms ticks between the
            // handled messages.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        private T Find<T>(string pName) where T : Control
        {
            // Searches all nested controls; Single throws if the name is missing or used twice.
            return (T)mForm.Controls.Find(pName, true).Single();
        }

        private void Click(string pItem)
        {
            // Looks one level down, in each top menu's drop-down items.
            mForm.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>())
                .Single(i => i.Name == pItem).PerformClick();
            Pump();
        }

        private ToolStripItem Item(string pItem)
        {
            return mForm.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Name == pItem);
        }

        private string[] Options()
        {
            // The options list holds plain strings, normalised here for comparison.
            return Find<ListBox>("optionsList").Items.Cast<string>().Select(N).ToArray();
        }

        /// <summary>
        /// Pointed text in one canonical order of its marks, as the program may put a dagesh
        /// before or after a vowel.
        /// </summary>
        private static string N(string pText)
        {
            return pText.Normalize(System.Text.NormalizationForm.FormD);
        }

        /// <summary>
        /// Opens the file through the window's Open command, as the user picks it in the dialog.
        /// </summary>
        private void Open(string pPath)
        {
            // The window's private FileAccess holds the dialog, and the name is set on it before
            // the command shows it.
            FileAccess file = (FileAccess)typeof(Form1).GetField("mFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mForm);
            OpenFileDialog dialog = (OpenFileDialog)typeof(FileAccess).GetProperty("Open", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(file);
            dialog.FileName = Path.GetFullPath(pPath);
            // The dialog's own Open button, as the user presses it.
            mDialog = form => ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
            Click("openItem");
            // Put back so later modal forms are only closed with OK.
            mDialog = form => form.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Saves through the window's Save as command, under the name the user types in the dialog.
        /// </summary>
        private void SaveAs(string pPath)
        {
            FileAccess file = (FileAccess)typeof(Form1).GetField("mFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mForm);
            mDialog = form =>
            {
                // The dialog is fetched inside the lambda, while it is already shown.
                FileDialog dialog = (FileDialog)typeof(FileAccess).GetProperty("Save", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(file);
                // The name typed in the dialog's own box, then its Save button pressed.
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = Path.GetFullPath(pPath);
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
            };
            Click("saveAsItem");
            mDialog = form => form.DialogResult = DialogResult.OK;
        }

        private static string[] Paragraphs(string pPath)
        {
            // The document is opened read-only, giving one normalised string per body paragraph.
            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(pPath, false))
                return doc.MainDocumentPart.Document.Body.Elements<DocumentFormat.OpenXml.Wordprocessing.Paragraph>().Select(p => N(p.InnerText)).ToArray();
        }

        [Fact]
        public void StartShowsTheTrialDaysLeft()
        {
            // Right after the install in Start, the only message shown reports six days left.
            Assert.Equal(new[] { "נותרו 6 ימים לתקופת הניסיון." }, mShown);
        }

        [Fact]
        public void ALoadErrorIsShownWithItsText()
        {
            File.Delete("NikkudDataBase.dgl");
            // The window is disposed without being shown; its constructor alone loads the database
            // and shows the error.
            new Form1().Dispose();
            Assert.StartsWith("שגיאה בטעינת מסד הנתונים:\n", mShown.Last());
            Assert.Contains("NikkudDataBase.dgl", mShown.Last());
        }

        [Fact]
        public void NewUserIsAskedForTheTrialAndLeavesWithout()
        {
            // Without the licence file, starting asks whether to begin a trial.
            File.Delete("C:/Windows/System32/nhfl.hfl");
            mAnswer = DialogResult.No;
            Form1 refused = new Form1();
            refused.Show();
            Pump();
            // Answering No closes the window and writes no licence file.
            Assert.True(refused.IsDisposed);
            Assert.False(File.Exists("C:/Windows/System32/nhfl.hfl"));
            mAnswer = DialogResult.Yes;
            // Answering Yes begins a trial with six days left.
            Form1 accepted = new Form1();
            accepted.Show();
            Pump();
            Assert.Equal("נותרו 6 ימים לתקופת הניסיון.", mShown.Last());
            accepted.Close();
        }

        [Fact]
        public void AfterTheTrialOnlyActivateWorksAndAWrongKeyIsRefused()
        {
            // A trial that began eight days ago, written as Install writes its date.
            DateTime began = DateTime.Now.AddDays(-8);
            System.Globalization.HebrewCalendar calendar = new System.Globalization.HebrewCalendar();
            // The date is written in the Hebrew calendar as one number whose digits read year, two
            // of month, two of day, then hours, minutes and seconds, the way Install writes it.
            // Eight days back is past the trial.
            File.WriteAllText("C:/Windows/System32/nhfl.hfl", (calendar.GetYear(began) * 10000000000L + calendar.GetMonth(began) * 100000000L +
                calendar.GetDayOfMonth(began) * 1000000L + began.Hour * 10000 + began.Minute * 100 + began.Second).ToString());
            Form1 expired = new Form1();
            expired.Show();
            Pump();
            Assert.Equal("תקופת הניסיון הסתיימה. יש להפעיל את התוכנה בעזרת מפתח.", mShown.Last());
            ToolStripItem[] items = expired.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).ToArray();
            // Only items whose parent menu is also enabled count, and only activateItem is usable.
            Assert.Equal(new[] { "activateItem" }, items.Where(i => i.Enabled && i.OwnerItem.Enabled).Select(i => i.Name));
            ((TextBox)expired.Controls.Find("wordBox", true).Single()).Text = "12345";
            items.Single(i => i.Name == "activateItem").PerformClick();
            // The refusal shows the computer's encrypted name.
            Assert.Contains(Install.GetEncriptedComputerName(), mShown.Last());
            // The menu holding nextItem stays disabled after the refused key.
            Assert.False(items.Single(i => i.Name == "nextItem").OwnerItem.Enabled);
            expired.Close();
        }

        [Fact]
        public void TheManagerPasswordEnablesTheTables()
        {
            // The password is read from wordBox; a wrong one leaves the tables disabled.
            Find<TextBox>("wordBox").Text = "wrong";
            Click("managerItem");
            Assert.Equal("סיסמת המנהל שגויה.", mShown.Last());
            Assert.False(Item("mishkalimItem").Enabled);
            Find<TextBox>("wordBox").Text = Install.GetManagerPassword();
            Click("managerItem");
            // The right password enables both tables.
            Assert.True(Item("mishkalimItem").Enabled && Item("shorashimItem").Enabled);
        }

        [Fact]
        public void PointsTheTextWordByWordAndSavesIt()
        {
            File.WriteAllText("text.txt", "ובית הספר, פקד");
            // Opening shows the file name in the window's title.
            Open("text.txt");
            Assert.Equal("Nikkud - text.txt", mForm.Text);
            // From the middle of a word its whole is pointed.
            Find<RichTextBox>("box").Select(2, 0);
            Click("nextItem");
            Assert.Equal(N("וּבַיִת"), Options()[0]);
            // Writes the first option and moves to הספר, whose options include הַסֵּפֶר.
            Click("chooseItem");
            Assert.Contains(N("הַסֵּפֶר"), Options());
            // Skip leaves הספר as it is and moves to פקד.
            Click("skipItem");
            Assert.Equal(new[] { N("פִּקֵּד"), N("פָּקַד") }, Options());
            Find<ListBox>("optionsList").SelectedIndex = 1;
            // Choosing the last word writes פָּקַד and shows the end-of-text message.
            Click("chooseItem");
            Assert.Equal("הגעת לסוף הטקסט.", mShown.Last());
            Assert.Equal(N("וּבַיִת הספר, פָּקַד"), N(Find<RichTextBox>("box").Text));
            // Back takes away the last choice, so פקד is unpointed again and its options are
            // offered once more.
            Click("backItem");
            Assert.Equal(N("וּבַיִת הספר, פקד"), N(Find<RichTextBox>("box").Text));
            // The reading chosen last comes first now.
            Assert.Equal(new[] { N("פָּקַד"), N("פִּקֵּד") }, Options());
            Click("chooseItem");
            // The file is written in place under its own name.
            Click("saveItem");
            Assert.Equal(N("וּבַיִת הספר, פָּקַד"), N(File.ReadAllText("text.txt")));
        }

        [Fact]
        public void SavesUnderANewNameAsWordAndBackAsText()
        {
            File.WriteAllText("text.txt", "ובית הספר\nפקד");
            Open("text.txt");
            // Each line of the text becomes its own Word paragraph.
            SaveAs("text.docx");
            Assert.Equal(new[] { N("ובית הספר"), N("פקד") }, Paragraphs("text.docx"));
            Click("nextItem");
            Click("chooseItem");
            SaveAs("other.docx");
            // The pointed word goes only to the new document; text.docx keeps its old content.
            Assert.Equal(new[] { N("וּבַיִת הספר"), N("פקד") }, Paragraphs("other.docx"));
            Assert.Equal(new[] { N("ובית הספר"), N("פקד") }, Paragraphs("text.docx"));
            SaveAs("other.txt");
            // Saving as text joins the paragraphs with a newline again.
            Assert.Equal(N("וּבַיִת הספר\nפקד"), N(File.ReadAllText("other.txt")));
        }

        [Fact]
        public void PunctuationAndPropertiesOfTheOptions()
        {
            File.WriteAllText("text.txt", "בית");
            Open("text.txt");
            Click("nextItem");
            ((Button)mForm.Controls.Find("punctuation,", true).Single()).PerformClick();
            Assert.Equal(new[] { N("בַּיִת,") }, Options());
            Click("propertiesItem");
            // The properties command opens a WordProperties form, which the timer records by its
            // type name and closes with OK.
            Assert.Equal("WordProperties", mShown.Last());
            Click("chooseItem");
            // The chosen word is written with its punctuation.
            Assert.Equal(N("בַּיִת,"), N(Find<RichTextBox>("box").Text));
        }

        [Fact]
        public void AddsAndDeletesWordsAndVerbPatterns()
        {
            File.WriteAllText("text.txt", "שלחן פקדת");
            Open("text.txt");
            Click("nextItem");
            // A word with no options is reported, and the cursor stays on it.
            Assert.Equal("לא נמצאו אפשרויות למילה שלחן.", mShown.Last());
            Find<TextBox>("wordBox").Text = "שֻׁלְחָן";
            // The pointed text in wordBox is stored as a new word and offered at once.
            Click("addItem");
            Assert.Equal(new[] { N("שֻׁלְחָן") }, Options());
            Click("deleteItem");
            // The deletion asks first and is answered Yes; a further message follows, so the
            // question is second from last.
            Assert.Equal("למחוק את שֻׁלְחָן ממאגר המילים?", mShown[mShown.Count - 2]);
            Assert.Empty(Options());
            // A verb: its pattern is the word with the root letters put back as ק ט ז.
            Click("skipItem");
            Find<TextBox>("wordBox").Text = "לָמַדְתָּ";
            // Kind 1 together with a root and a guf stores a verb pattern instead of a word.
            Find<ComboBox>("kindBox").SelectedIndex = 1;
            Find<TextBox>("rootBox").Text = "למד";
            Find<ComboBox>("gufBox").SelectedIndex = (int)Guf.Nocheah;
            Click("addItem");
            // לָמַדְתָּ with ל, מ, ד replaced by ק, ט, ז gives the pattern קָטַזְתָּ, and פקד read
            // through that pattern gives פָּקַדְתָּ for the word פקדת.
            Assert.Contains(N("פָּקַדְתָּ"), Options());
            Click("addItem");
            // Adding the same pattern again is refused with a duplicate-entry message.
            Assert.Equal("ערך כפול", mShown.Last());
        }

        [Fact]
        public void FindsWordsInTheTanach()
        {
            Find<TextBox>("wordBox").Text = "ברא אלהים";
            Click("tanachItem");
            // Each result reads book, chapter:verse, then the verse words with their teamim.
            Assert.Equal(new[] { "בראשית א:א בָּרָ֣א אֱלֹהִ֑ים" }, Find<ListBox>("tanachList").Items.Cast<string>());
        }

        [Fact]
        public void TeamimFollowTheirRules()
        {
            RichTextBox box = Find<RichTextBox>("box");
            box.Text = "בָּרָ֣א אֱלֹהִים";
            // The cursor is in the second word; the first already carries a munah.
            box.Select(box.Text.Length - 2, 0);
            ((Button)mForm.Controls.Find("taamPashta", true).Single()).PerformClick();
            // The refusal lists the teamim allowed after it.
            Assert.Equal("לא ניתן לבחור פשטא לאחר טעם זה.\nטעמים מומלצים: Munah Etnahta Pazer TelishaQetanna TelishaGedola Azla Pasek Reveeee Darga Zarqa Segol Gershayim", mShown.Last());
            ((Button)mForm.Controls.Find("taamEtnahta", true).Single()).PerformClick();
            // Etnahta is accepted and put on the stressed syllable as InsertTaam puts it.
            Assert.Equal("בָּרָ֣א " + Taam.InsertTaam("אֱלֹהִים", Taam.Etnahta, false), box.Text);
            Assert.Contains(Taam.Etnahta, box.Text);
        }

        [Fact]
        public void SavesTheDatabaseOnCommandAndOnClosing()
        {
            Find<TextBox>("wordBox").Text = "שֻׁלְחָן";
            Click("addItem");
            // A save that fails is shown with its error, and not as saved.
            File.Move("NikkudDataBase.dgl", "kept.dgl");
            Click("saveDatabaseItem");
            for (int i = 0; i < 100 && !mShown.Last().Contains("NikkudDataBase.dgl"); i++)
                Pump();
            Assert.Contains("NikkudDataBase.dgl", mShown.Last());
            Assert.DoesNotContain("מסד הנתונים נשמר.", mShown);
            File.Move("kept.dgl", "NikkudDataBase.dgl");
            // The save runs again with the file back in place, and waits for the saved message.
            Click("saveDatabaseItem");
            for (int i = 0; i < 100 && mShown.Last() != "מסד הנתונים נשמר."; i++)
                Pump();
            Assert.Equal("מסד הנתונים נשמר.", mShown.Last());
            Assert.Contains("שֻׁלְחָן", File.ReadAllText("NikkudDataBase.dgl"));
            Find<TextBox>("wordBox").Text = "עִפָּרוֹן";
            Click("addItem");
            // Closing saves too; the file is read right after Close and already holds the new
            // word.
            mForm.Close();
            Assert.Contains("עִפָּרוֹן", File.ReadAllText("NikkudDataBase.dgl"));
        }

        [Fact]
        public void PointsAnInDesignStoryAndTakesAWordBack()
        {
            File.WriteAllText("story.txt", "הבית והעיר — פקד");
            Environment.SetEnvironmentVariable("INDESIGN_DOCUMENT", Path.GetFullPath("story.txt"));
            try
            {
                // Connecting reads the story named in INDESIGN_DOCUMENT.
                Click("connectItem");
                Click("nextItem");
                Click("chooseItem");
                // The first two words are pointed, and the dash is passed over, so the options are
                // now those of פקד.
                Click("chooseItem");
                Assert.Equal(new[] { N("פִּקֵּד"), N("פָּקַד") }, Options());
                // Back returns to the second word, still offering its reading.
                Click("backItem");
                Assert.Equal(new[] { N("וְהָעִיר") }, Options());
                Click("chooseItem");
                Click("chooseItem");
                // The last two chooses point the second word again and take פקד's first reading,
                // and the save writes the story.
                Click("saveItem");
                Assert.Equal(N("הַבַּיִת וְהָעִיר — פִּקֵּד"), N(File.ReadAllText("story.txt")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("INDESIGN_DOCUMENT", null);
            }
        }

        [Fact]
        public void PointsTheInDesignDocumentPickedInTheOpenDialog()
        {
            File.WriteAllText("connected.txt", "פקד");
            File.WriteAllText("story.indd", "הבית");
            Environment.SetEnvironmentVariable("INDESIGN_DOCUMENT", Path.GetFullPath("connected.txt"));
            try
            {
                // A document picked with the Open command is pointed and saved in place of the one
                // named in INDESIGN_DOCUMENT.
                Open("story.indd");
                Click("nextItem");
                Click("chooseItem");
                Click("saveItem");
                Assert.Equal(N("הַבַּיִת"), N(File.ReadAllText("story.indd")));
                // The connected document stays as it was.
                Assert.Equal("פקד", File.ReadAllText("connected.txt"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("INDESIGN_DOCUMENT", null);
            }
        }

        [Fact]
        public void SpeaksEnglishAndGoesOnWithoutInDesign()
        {
            Click("englishItem");
            // With no document named, connecting reports so with the message this test expects.
            Click("connectItem");
            Assert.Equal("אין באינדיזיין מסמך פתוח.", mShown.Last());
            Click("nextItem");
            // The window goes on with its empty text, and the end-of-text message comes in
            // English.
            Assert.Equal("You have reached the end of the text.", mShown.Last());
        }
    }
}
