/*
 * Drives word-by-word pointing of Hebrew text held in the window's own rich text box, a Word
 * document or an InDesign story, all reached through FileAccess. NextWord finds the next word,
 * stores it and its neighbours in MillaSorter's static fields, and SearchOptions asks WordSearcher
 * for pointed options. Choose writes the selected option back, pushes an undo record onto mDone
 * and moves on. Skip passes the word, and Back pops the record and offers that word again.
 * StartDocument must follow every change of document, since it resets MillaSorter's previous word,
 * the undo stack and the options. Every menu item and button runs its command through Run, so an
 * exception becomes a message and the window goes on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Nikkud
{
    /// <summary>
    /// The main window: the text box, the word box and the options of the current word, with one
    /// control for each command of the program.
    /// </summary>
    public class Form1 : Form
    {
        #region Fields

        /// <summary>
        /// The most options the searcher is asked to return for one word.
        /// </summary>
        private const int MaxResults = 30;
        /// <summary>
        /// How many characters after the selection are read from a Word document to find the
        /// current word and the one after it. A geresh cut off at this limit is added back in
        /// NextWord.
        /// </summary>
        private const int NextCharsLength = 60;

        /// <summary>
        /// Stays null when the constructor cannot create WordSearcher.
        /// </summary>
        private WordSearcher mSearcher;
        private FileAccess mFile = new FileAccess();
        private PointerHandler mPointer = new PointerHandler();
        /// <summary>
        /// Options of the current word, or null when no word is current. SelectedOption reads Items
        /// at the list box's selected index, so the list that GetListForView shows is taken to be
        /// in the same order as Items.
        /// </summary>
        private WordsList mOptions;

        /// <summary>
        /// Where the current word starts and how long it is, in the text box or the Word document,
        /// and the word with the characters around it as the text holds it.
        /// </summary>
        private int mWordStart, mWordLength;
        /// <summary>
        /// Choose pastes the pointed option into this text so the characters around the word are
        /// kept. For InDesign it is replaced by the story's first word.
        /// </summary>
        private string mUnprocessedWord;

        /// <summary>
        /// Every word pointed so far: where it starts, the length of the pointed word and the text
        /// it replaced, so Back can undo it.
        /// </summary>
        private Stack<Tuple<int, int, string>> mDone = new Stack<Tuple<int, int, string>>();

        #endregion

        #region Constructors

        /// <summary>
        /// If WordSearcher fails, the error is shown and the window still opens, with mSearcher
        /// left null.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            Messager.UpdateApplicationName("Nikkud");
            try
            {
                mSearcher = new WordSearcher();
            }
            catch (Exception ex)
            {
                // Without the database the messages may not be loaded either.
                if (Messager.IsInitialized())
                    Messager.Show(1, ex.Message);
                else
                    Messager.ShowMessage(ex.Message);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs a command; an error it meets is shown to the user and the window goes on.
        /// </summary>
        private void Run(Action pCommand)
        {
            try
            {
                pCommand();
            }
            catch (Exception ex)
            {
                Messager.Show(11, ex.Message);
            }
        }

        /// <summary>
        /// Runs from the Shown event. On NotAccessed, a refusal or a failed install closes the
        /// window. DatePassed disables the commands, TempReadWrite only reports the days left, and
        /// any other level does nothing. An exception here also closes the window.
        /// </summary>
        private void CheckLicence()
        {
            try
            {
                switch (Install.CheckIsInstalled())
                {
                    case Install.PermissionLevel.NotAccessed:
                        if (Messager.Show(2) == DialogResult.Yes && new Install().InstallProgram())
                            Messager.Show(4, Install.DaysToTmpProgram().ToString());
                        else
                            Close();
                        break;
                    case Install.PermissionLevel.DatePassed:
                        Messager.Show(3);
                        EnableCommands(false);
                        break;
                    case Install.PermissionLevel.TempReadWrite:
                        Messager.Show(4, Install.DaysToTmpProgram().ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                Messager.Show(11, ex.Message);
                Close();
            }
        }

        /// <summary>
        /// With the trial over only Activate, and the word box to type the key in, stay enabled.
        /// </summary>
        private void EnableCommands(bool pEnable)
        {
            // Keeping licenceMenu itself enabled is what lets activateItem be reached while
            // everything else is off.
            foreach (ToolStripItem item in menu.Items)
                item.Enabled = pEnable || item == licenceMenu;
            foreach (ToolStripItem item in licenceMenu.DropDownItems)
                item.Enabled = pEnable || item == activateItem;
            // wordBox is not in this list, so it stays usable for typing the activation key.
            box.Enabled = sidePanel.Enabled = punctuationPanel.Enabled = teamimPanel.Enabled = pEnable;
        }

        /// <summary>
        /// Reads the key from wordBox. On failure, message 5 carries the encrypted computer name.
        /// </summary>
        private void Activate_Click()
        {
            // An empty key would only write a new trial date, so it is refused like a wrong one.
            if (wordBox.Text.Trim() != string.Empty && new Install(wordBox.Text.Trim()).InstallProgram())
            {
                Messager.Show(6);
                EnableCommands(true);
            }
            else
                Messager.Show(5, Install.GetEncriptedComputerName());
        }

        /// <summary>
        /// The untrimmed word box text is compared with the manager password. A match unlocks the
        /// two table items, which InitializeComponent starts disabled.
        /// </summary>
        private void Manager_Click()
        {
            if (wordBox.Text == Install.GetManagerPassword())
                mishkalimItem.Enabled = shorashimItem.Enabled = true;
            else
                Messager.Show(7);
        }

        /// <summary>
        /// A file or document opened, connected or started anew begins without earlier words.
        /// </summary>
        private void StartDocument()
        {
            Text = "Nikkud - " + mFile.Name;
            // Clears the previous-word context, so the first word of this document is not searched
            // as if it followed a word of the last one.
            MillaSorter.InitializePrevMilla();
            mDone.Clear();
            mOptions = null;
            optionsList.Items.Clear();
            // The Word menu works only on a Word document.
            wordMenu.Enabled = mFile.TypeOfFile == FileType.Word;
            if (mFile.TypeOfFile == FileType.Word && mFile.WDIsTrackMode())
                Messager.Show(13);
            else if (mFile.TypeOfFile == FileType.InDesign)
                mFile.InitCursorPosition();
        }

        private void NewFile_Click()
        {
            if (mFile.TypeOfFile == FileType.Word)
                mFile.WDCloseFile();
            mFile = new FileAccess();
            box.Clear();
            StartDocument();
        }

        private void OpenFile_Click()
        {
            if (mFile.TypeOfFile == FileType.Word)
                mFile.WDCloseFile();
            mFile.OpenFile(box, Encoding.UTF8);
            StartDocument();
        }

        private void SaveFile_Click()
        {
            if (mFile.TypeOfFile == FileType.None)
                Text = "Nikkud - " + mFile.SaveNewFile(box, Encoding.UTF8);
            else
                Text = "Nikkud - " + mFile.SaveFile(box, Encoding.UTF8);
        }

        /// <summary>
        /// Finds the next word from the current place, selects it and lists its options.
        /// </summary>
        private void NextWord()
        {
            // chars holds the text from the current place on. OperateSentence splits off its first
            // and second words.
            string chars;
            if (mFile.TypeOfFile == FileType.Word)
            {
                // In Word, the word search starts at the selection and reads NextCharsLength
                // characters.
                mWordStart = mFile.SelectionStart;
                chars = mFile.NextChars(NextCharsLength);
            }
            else if (mFile.TypeOfFile == FileType.InDesign)
            {
                // InDesign is read word by word, so offsets start at 0.
                mWordStart = 0;
                chars = mFile.IsLastWord() ? string.Empty : string.Join(" ", mFile.NextWords());
                // A word of the story with no letters in it (a dash) is passed over.
                if (chars != string.Empty && !Milla.IsMilla(mFile.NextWords()[0]))
                {
                    // Moves one word on and tries again. The recursion ends at a word with letters
                    // or when IsLastWord is true.
                    mFile.MoveCursor(1);
                    NextWord();
                    return;
                }
            }
            else
            {
                // From the start of the word the cursor stands in.
                mWordStart = box.SelectionStart;
                // Steps back while the characters at and before mWordStart both belong to a word.
                // For example, a cursor at index 3 of "שָׁלוֹם" moves back to 0. A cursor at the
                // very end of the text is not moved back.
                while (mWordStart > 0 && mWordStart < box.TextLength && Dot.IsPartOfMillaNew(box.Text[mWordStart]) && Dot.IsPartOfMillaNew(box.Text[mWordStart - 1]))
                    mWordStart--;
                chars = box.Text.Substring(mWordStart);
            }

            OperatedSentence sentence = Milla.OperateSentence(chars);
            // An empty first word means nothing is left to point, so the options are cleared.
            if (sentence.FirstWord.Word == string.Empty)
            {
                mOptions = null;
                optionsList.Items.Clear();
                Messager.Show(8);
                return;
            }
            // CharsBeforeWord holds the spaces and punctuation skipped, so adding its length moves
            // mWordStart onto the word's first character.
            mWordStart += sentence.FirstWord.CharsBeforeWord.Length;
            mWordLength = sentence.FirstWord.UnProcessedWord.Length;
            mUnprocessedWord = sentence.FirstWord.UnProcessedWord;
            if (mFile.TypeOfFile == FileType.Word)
            {
                // A geresh that NextChars cut off still belongs to the word.
                int after = mWordStart + mWordLength;
                // A geresh just past the read characters is added to the word, its unprocessed
                // form and its length, so the selection and the search both include it.
                if (!sentence.FirstWord.Word.EndsWith("'") && after < mFile.TextLength && mFile.WDCharInPosition(after) == '\'')
                {
                    sentence.FirstWord.Word += "'";
                    mUnprocessedWord += "'";
                    mWordLength++;
                }
                // The word is selected and colored. Choose and Skip remove the color again.
                mFile.SelectText(mWordStart, mWordStart + mWordLength);
                mFile.WDColorSelectedText();
                int before = sentence.FirstWord.CharsBeforeWord.Length;
                // The status bar shows whether the word is bold and the name of its font.
                statusLabel.Text = (mFile.WDIsNextWordBold(before) ? "Bold " : "") + mFile.WDNextWordFont(before);
            }
            else if (mFile.TypeOfFile == FileType.InDesign)
            {
                mUnprocessedWord = mFile.NextWords()[0];
                mFile.SelectText();
            }
            else
                box.Select(mWordStart, mWordLength);

            // PrevGolem must take the old Golem before Golem is overwritten. SearchOptions then
            // reads Golem, and the sorter uses NextMilla and the characters between.
            MillaSorter.PrevGolem = MillaSorter.Golem;
            MillaSorter.Golem = sentence.FirstWord.Word;
            MillaSorter.NextMilla = sentence.SecondWord.Word;
            MillaSorter.CharsBetweenCurrAndNextWords = sentence.SecondWord.CharsBeforeWord;
            SearchOptions();
        }

        private void SearchOptions()
        {
            string word = MillaSorter.Golem;
            // The database holds letters only: points and the marks between letters are left out.
            string letters = new string(word.Where(Dot.IsOt).ToArray());
            optionsList.Items.Clear();
            // The geresh flag, both check items and the previous chosen word all shape the search.
            mOptions = new WordsList(mSearcher.FindWordOptions(letters, word.EndsWith("'"), onePrefixItem.Checked, MaxResults, fullSpellingItem.Checked, MillaSorter.PrevMilla));
            ShowOptions(mOptions.GetListForView());
            if (mOptions.Items.Count == 0)
                Messager.Show(9, word);
        }

        private void ShowOptions(string[] pOptions)
        {
            // Keeps the selected position across a redraw, such as after a punctuation button. If
            // 4 was selected and the new list has 3 entries, entry 2 is selected. A selection of
            // -1 becomes 0, and an empty list selects nothing.
            int selected = Math.Max(optionsList.SelectedIndex, 0);
            optionsList.Items.Clear();
            optionsList.Items.AddRange(pOptions);
            if (pOptions.Length > 0)
                optionsList.SelectedIndex = Math.Min(selected, pOptions.Length - 1);
        }

        private Milla SelectedOption()
        {
            // Null when no word is current or no option is selected.
            if (mOptions == null || optionsList.SelectedIndex < 0)
                return null;
            return mOptions.Items[optionsList.SelectedIndex];
        }

        /// <summary>
        /// Writes the selected option over the current word and goes on to the next one.
        /// </summary>
        private void Choose()
        {
            Milla option = SelectedOption();
            if (option == null)
                return;
            // Adds any punctuation chosen with the buttons, then pastes the pointed word into the
            // text as it was held.
            string dotted = Milla.PasteDottedWordInUnprocessedWord(mOptions.GetWordWithSpecialChars(optionsList.SelectedIndex, MillaSorter.Golem), mUnprocessedWord);
            // Pushed before the text is written: the start, the length of the pointed text and the
            // text it replaces. Back needs all three.
            mDone.Push(Tuple.Create(mWordStart, dotted.Length, mUnprocessedWord));
            if (mFile.TypeOfFile == FileType.Word)
            {
                mFile.DotCurrentWord(dotted);
                // The color is removed over the pointed length, which can differ from mWordLength.
                mFile.WDRemoveColor(mWordStart, dotted.Length);
                if (mFile.WDIsOnTop())
                    mFile.Focus();
            }
            else if (mFile.TypeOfFile == FileType.InDesign)
            {
                mFile.DotCurrentWord(dotted);
                mFile.MoveCursor(1);
            }
            else
            {
                box.Select(mWordStart, mWordLength);
                box.SelectedText = dotted;
            }
            // Records the option's use date and makes it the previous word for the next search.
            // Back removes it again.
            mSearcher.UpdateLastDate(option);
            MillaSorter.AddPreviousMilla(option);
            NextWord();
        }

        private void Skip()
        {
            if (mFile.TypeOfFile == FileType.Word)
            {
                mFile.WDRemoveColor(mWordStart, mWordLength);
                mFile.WDDeselectAll();
                // Moves the Word cursor past the word. The undo stack and the previous word are
                // left unchanged.
                mFile.MoveCursor(mWordLength);
            }
            else if (mFile.TypeOfFile == FileType.InDesign)
                mFile.MoveCursor(1);
            else
                box.Select(box.SelectionStart + box.SelectionLength, 0);
            NextWord();
        }

        /// <summary>
        /// Undoes the last choice and offers that word again.
        /// </summary>
        private void Back()
        {
            // Nothing to undo.
            if (mDone.Count == 0)
                return;
            Tuple<int, int, string> done = mDone.Pop();
            if (mFile.TypeOfFile == FileType.Word)
            {
                // In Word, the current word's color is removed before the undo, then the cursor
                // goes to the start of the undone word.
                mFile.WDRemoveColor(mWordStart, mWordLength);
                mFile.Cancel();
                mFile.SelectText(done.Item1, done.Item1);
            }
            else if (mFile.TypeOfFile == FileType.InDesign)
            {
                // The undo puts the cursor back on that word, however many words were passed since.
                mFile.Cancel();
                mFile.InitCursorPosition();
            }
            else
            {
                // Example: start 10, pointed length 7, original "שלום": characters 10 to 16 become
                // those 4 letters, and the cursor goes to 10.
                box.Select(done.Item1, done.Item2);
                box.SelectedText = done.Item3;
                box.Select(done.Item1, 0);
            }
            MillaSorter.RemovePrevMilla();
            // The undone word is found again at the cursor and its options are listed.
            NextWord();
        }

        private void AddWord_Click()
        {
            // Index 0 of kindBox is a noun, which is stored with its unpointed letters as the key.
            string dotted = WithoutDageshKal(wordBox.Text.Trim());
            if (kindBox.SelectedIndex == 0)
                mSearcher.Save(new Noun(Dot.WithoutDots(dotted), dotted, DateTime.Now));
            else
            {
                // Each box's selected index is cast straight to its enum, so item order in each
                // box must follow that enum's values from zero.
                WordStruct verb = new WordStruct
                {
                    Word = dotted,
                    WordShoresh = rootBox.Text.Trim(),
                    WordGizra = (Gizra)gizraBox.SelectedIndex,
                    WordBinyan = (Binyan)binyanBox.SelectedIndex,
                    WordZeman = (Zeman)zemanBox.SelectedIndex,
                    WordGuf = (Guf)gufBox.SelectedIndex,
                    WordSug = Sug.Poal
                };
                string mishkal = ToMishkal(verb.Word, verb.WordShoresh);
                // A root letter missing from the verb stops the save, and nothing is written.
                if (mishkal == null)
                {
                    Messager.Show(17, new[] { verb.WordShoresh, verb.Word });
                    return;
                }
                mSearcher.SaveShoresh(verb.WordShoresh, verb.WordGizra);
                mSearcher.InsertMishkal(new MishkalRecord(mSearcher.GetNextMishkalId(), Dot.WithoutDots(mishkal), mishkal,
                    verb.WordZeman, verb.WordBinyan, verb.WordGuf, verb.WordGizra, Guf.None, DateTime.Now));
            }
            Messager.Show(16, dotted);
            // Searches again so a word just added shows among the current options.
            if (MillaSorter.Golem != null)
                SearchOptions();
        }

        /// <summary>
        /// The database keeps words and patterns without the dagesh kal of a first בגדכפת letter;
        /// the search adds it.
        /// </summary>
        private static string WithoutDageshKal(string pDotted)
        {
            int dagesh = pDotted.IndexOf('\u05BC');
            // The dagesh is removed only when the first letter is בגדכפת and every character
            // between that letter and the dagesh is a point. In "בְּ" it goes; in "בַקָּ" the ק
            // stands between, so that dagesh stays. A word with no dagesh is returned as it is.
            if (pDotted.Length > 0 && Dot.IsBegedKefet(pDotted[0]) && dagesh > 0 && pDotted.Take(dagesh).Skip(1).All(Dot.IsNikkud))
                return pDotted.Remove(dagesh, 1);
            return pDotted;
        }

        /// <summary>
        /// The verb with its root letters put back as ק ט ז ר, in order; a final letter stands for
        /// its regular form, and a shin or sin dot goes with its letter. Null when a root letter is
        /// missing from the verb.
        /// </summary>
        private static string ToMishkal(string pVerb, string pShoresh)
        {
            // Example: "כָּתַב" with root "כתב" puts A_ROOT at index 0, B_ROOT at the ת and C_ROOT
            // at the last ב. Each search starts after the previous match, so root order is kept
            // and a repeated root letter takes the next occurrence. Root letters beyond the fourth
            // are ignored.
            char[] places = { DBAccess.A_ROOT, DBAccess.B_ROOT, DBAccess.C_ROOT, DBAccess.D_ROOT };
            StringBuilder mishkal = new StringBuilder(pVerb);
            int from = 0;
            for (int r = 0; r < pShoresh.Length && r < places.Length; r++)
            {
                int i = from;
                while (i < mishkal.Length && (Dot.IsMansefachSofit(mishkal[i]) ? Dot.GetMansefachKefufa(mishkal[i]) : mishkal[i]) != pShoresh[r])
                    i++;
                if (i == mishkal.Length)
                    return null;
                mishkal[i] = places[r];
                // A shin or sin dot right after a replaced letter is removed, because the
                // placeholder stands for any letter.
                if (i + 1 < mishkal.Length && (mishkal[i + 1] == '\u05C1' || mishkal[i + 1] == '\u05C2'))
                    mishkal.Remove(i + 1, 1);
                from = i + 1;
            }
            return mishkal.ToString();
        }

        private void DeleteWord_Click()
        {
            Milla option = SelectedOption();
            // Deletion needs the user's yes, and the options are searched again afterwards.
            if (option != null && Messager.Show(10, option.Dotted) == DialogResult.Yes)
            {
                mSearcher.Delete(option);
                SearchOptions();
            }
        }

        private void Tanach_Click()
        {
            // The word box takes precedence, and the text box selection is used only when the word
            // box is empty.
            string words = wordBox.Text.Trim() != string.Empty ? wordBox.Text.Trim() : box.SelectedText.Trim();
            if (words == string.Empty)
                return;
            List<Pasuk> found = mSearcher.FindWordsInTanach(Milla.StringToList(words));
            tanachList.Items.Clear();
            foreach (Pasuk pasuk in found)
                tanachList.Items.Add(pasuk.Location.BookName + " " + pasuk.Location.Capital + ":" + pasuk.Location.Pasuk + " " +
                    string.Join(" ", pasuk.Words.Select(t => t.WithTeamim)));
            if (found.Count == 0)
                Messager.Show(15, words);
        }

        /// <summary>
        /// Puts the taam into the word at the cursor, or says why it may not stand there.
        /// </summary>
        private void Taam_Click(char pTaam)
        {
            string text = box.Text;
            // The word is bounded by whitespace on both sides of the cursor. Math.Min keeps the
            // start within the text.
            int start = Math.Min(box.SelectionStart, text.Length);
            while (start > 0 && !char.IsWhiteSpace(text[start - 1]))
                start--;
            int end = start;
            while (end < text.Length && !char.IsWhiteSpace(text[end]))
                end++;
            if (start == end)
                return;
            string word = text.Substring(start, end - start);
            // Whether the word's stress is milel decides both the check and where InsertTaam
            // places the mark.
            bool isMilel = Taam.IsMilel(word);
            ValidateResult result = Taam.IsValidTaam(pTaam, text, start, isMilel);
            if (!result.Valid)
                Messager.Show(12, new[] { result.ErrorText, string.Join(" ", result.RecommendedTeamim.Select(t => TaamName(t))) });
            else
            {
                box.Select(start, end - start);
                box.SelectedText = Taam.InsertTaam(word, pTaam, isMilel);
            }
        }

        private static IEnumerable<FieldInfo> Teamim()
        {
            // Every public const of Taam is taken as a taam. The buttons and TaamName unbox each
            // value as a char.
            return typeof(Taam).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral);
        }

        private static string TaamName(char pTaam)
        {
            // First throws when no const holds that character, and Run then shows the error.
            return Teamim().First(f => (char)f.GetRawConstantValue() == pTaam).Name;
        }

        private void TogglePointer()
        {
            pointerShowItem.Checked = !pointerShowItem.Checked;
            mPointer.ShowPointer(pointerShowItem.Checked);
            // Up and Down work only while the pointer is shown.
            pointerUpItem.Enabled = pointerDownItem.Enabled = pointerShowItem.Checked;
        }

        private void SetLanguage(Language pLanguage)
        {
            LanguageConverter.Lang = pLanguage;
            hebrewItem.Checked = pLanguage == Language.Hebrew;
            englishItem.Checked = pLanguage == Language.English;
        }

        /// <summary>
        /// Closes a Word document and saves the database. On failure, the close is cancelled.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (mFile.TypeOfFile == FileType.Word)
                    mFile.WDCloseFile();
                if (mSearcher != null)
                    mSearcher.SaveOnDisk(false);
            }
            catch (Exception ex)
            {
                // A save still running in the background, or one that failed: the window stays open
                // to try again.
                Messager.Show(11, ex.Message);
                e.Cancel = true;
            }
        }

        private void OptionsList_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter chooses, like a double click.
            if (e.KeyCode == Keys.Enter)
                Run(Choose);
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every menu command runs through Run. With no keys given, the item has no shortcut.
        /// </summary>
        private ToolStripMenuItem AddItem(ToolStripMenuItem pMenu, string pName, string pText, Action pCommand, Keys pKeys = Keys.None)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(pText);
            item.Name = pName;
            item.ShortcutKeys = pKeys;
            item.Click += (sender, e) => Run(pCommand);
            pMenu.DropDownItems.Add(item);
            return item;
        }

        /// <summary>
        /// DropDownList and a first item selected up front mean AddWord_Click always reads a listed
        /// index.
        /// </summary>
        private ComboBox AddCombo(string pName, IEnumerable<object> pItems)
        {
            ComboBox combo = new ComboBox();
            combo.Name = pName;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Width = 90;
            combo.Items.AddRange(pItems.ToArray());
            combo.SelectedIndex = 0;
            addPanel.Controls.Add(combo);
            return combo;
        }

        /// <summary>
        /// Builds the menus through AddItem. The two check items have empty commands, because
        /// SearchOptions reads their state. The table items and the Word menu start disabled. Each
        /// punctuation button asks mOptions to redraw the list with its sign. Each taam button
        /// keeps its character in Tag. CheckLicence runs from Shown, once the window is visible.
        /// </summary>
        private void InitializeComponent()
        {
            menu = new MenuStrip();
            status = new StatusStrip();
            box = new RichTextBox();
            wordBox = new TextBox();
            sidePanel = new Panel();
            addPanel = new FlowLayoutPanel();
            optionsList = new ListBox();
            tanachList = new ListBox();
            punctuationPanel = new FlowLayoutPanel();
            teamimPanel = new FlowLayoutPanel();
            rootBox = new TextBox();
            SuspendLayout();
            // 
            // menu
            // 
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("קובץ");
            AddItem(fileMenu, "newItem", "חדש", NewFile_Click);
            AddItem(fileMenu, "openItem", "פתח", OpenFile_Click, Keys.Control | Keys.O);
            AddItem(fileMenu, "saveItem", "שמור", SaveFile_Click, Keys.Control | Keys.S);
            AddItem(fileMenu, "saveAsItem", "שמור בשם", () => Text = "Nikkud - " + mFile.SaveNewFile(box, Encoding.UTF8));
            AddItem(fileMenu, "connectItem", "התחבר לאינדיזיין", () => { mFile.ConnectToIndesign(); StartDocument(); });
            AddItem(fileMenu, "saveDatabaseItem", "שמור את מסד הנתונים", () => mSearcher.SaveOnDisk(true));
            ToolStripMenuItem pointMenu = new ToolStripMenuItem("ניקוד");
            AddItem(pointMenu, "nextItem", "הבא", NextWord, Keys.F5);
            AddItem(pointMenu, "chooseItem", "בחר", Choose, Keys.F8);
            AddItem(pointMenu, "skipItem", "דלג", Skip, Keys.F6);
            AddItem(pointMenu, "backItem", "חזור", Back, Keys.F7);
            fullSpellingItem = AddItem(pointMenu, "fullSpellingItem", "כתיב מלא בלבד", () => { });
            fullSpellingItem.CheckOnClick = true;
            onePrefixItem = AddItem(pointMenu, "onePrefixItem", "סוג תחילית אחד בלבד", () => { });
            onePrefixItem.CheckOnClick = true;
            ToolStripMenuItem wordsMenu = new ToolStripMenuItem("מילים");
            AddItem(wordsMenu, "addItem", "הוסף מילה", AddWord_Click);
            AddItem(wordsMenu, "deleteItem", "מחק מילה", DeleteWord_Click);
            AddItem(wordsMenu, "propertiesItem", "מאפייני מילה", () => { if (SelectedOption() != null) new WordProperties(SelectedOption()).ShowDialog(); });
            AddItem(wordsMenu, "tanachItem", "חפש בתנ\"ך", Tanach_Click);
            mishkalimItem = AddItem(wordsMenu, "mishkalimItem", "טבלת משקלים", () => mSearcher.ShowMishkalimTable());
            shorashimItem = AddItem(wordsMenu, "shorashimItem", "טבלת שורשים", () => mSearcher.ShowShorashimTable());
            mishkalimItem.Enabled = shorashimItem.Enabled = false;
            wordMenu = new ToolStripMenuItem("וורד");
            AddItem(wordMenu, "highlightItem", "הכפל עם הדגשה", () => mFile.WDMultiplyWithHighlight());
            AddItem(wordMenu, "parenthesesItem", "הכפל ראשי תיבות בסוגריים", () => mFile.MultiplyInitialsWithParentheses());
            wordMenu.Enabled = false;
            ToolStripMenuItem pointerMenu = new ToolStripMenuItem("מצביע");
            pointerShowItem = AddItem(pointerMenu, "pointerShowItem", "הצג מצביע", TogglePointer);
            pointerUpItem = AddItem(pointerMenu, "pointerUpItem", "למעלה", () => mPointer.Up(), Keys.Control | Keys.Up);
            pointerDownItem = AddItem(pointerMenu, "pointerDownItem", "למטה", () => mPointer.Down(), Keys.Control | Keys.Down);
            AddItem(pointerMenu, "pointerOptionsItem", "אפשרויות", () => mPointer.ShowOptions());
            pointerUpItem.Enabled = pointerDownItem.Enabled = false;
            licenceMenu = new ToolStripMenuItem("רישיון");
            activateItem = AddItem(licenceMenu, "activateItem", "הפעל", Activate_Click);
            AddItem(licenceMenu, "managerItem", "מנהל", Manager_Click);
            ToolStripMenuItem languageMenu = new ToolStripMenuItem("שפה");
            hebrewItem = AddItem(languageMenu, "hebrewItem", "עברית", () => SetLanguage(Language.Hebrew));
            englishItem = AddItem(languageMenu, "englishItem", "English", () => SetLanguage(Language.English));
            hebrewItem.Checked = true;
            menu.Items.AddRange(new ToolStripItem[] { fileMenu, pointMenu, wordsMenu, wordMenu, pointerMenu, licenceMenu, languageMenu });
            menu.Name = "menu";
            // 
            // status
            // 
            statusLabel = new ToolStripStatusLabel();
            status.Items.Add(statusLabel);
            status.Name = "status";
            // 
            // box
            // 
            box.Dock = DockStyle.Fill;
            box.Font = new Font(Font.FontFamily, 16F);
            box.HideSelection = false;
            box.Name = "box";
            // 
            // wordBox
            // 
            wordBox.Dock = DockStyle.Top;
            wordBox.Font = new Font(Font.FontFamily, 14F);
            wordBox.Name = "wordBox";
            // 
            // addPanel
            // 
            addPanel.Dock = DockStyle.Top;
            addPanel.Height = 90;
            addPanel.Name = "addPanel";
            kindBox = AddCombo("kindBox", new object[] { "שם", "פועל" });
            rootBox.Name = "rootBox";
            rootBox.Width = 60;
            addPanel.Controls.Add(rootBox);
            gizraBox = AddCombo("gizraBox", Enum.GetValues(typeof(גזרה)).Cast<object>());
            binyanBox = AddCombo("binyanBox", Enum.GetValues(typeof(בנין)).Cast<object>());
            zemanBox = AddCombo("zemanBox", Enum.GetValues(typeof(זמן)).Cast<object>());
            gufBox = AddCombo("gufBox", Enum.GetValues(typeof(גוף)).Cast<object>());
            // 
            // optionsList
            // 
            optionsList.Dock = DockStyle.Fill;
            optionsList.Font = new Font(Font.FontFamily, 16F);
            optionsList.Name = "optionsList";
            optionsList.DoubleClick += (sender, e) => Run(Choose);
            optionsList.KeyDown += new KeyEventHandler(OptionsList_KeyDown);
            // 
            // tanachList
            // 
            tanachList.Dock = DockStyle.Bottom;
            tanachList.Font = new Font(Font.FontFamily, 12F);
            tanachList.Height = 120;
            tanachList.HorizontalScrollbar = true;
            tanachList.Name = "tanachList";
            // 
            // sidePanel
            // 
            sidePanel.Controls.Add(optionsList);
            sidePanel.Controls.Add(tanachList);
            sidePanel.Controls.Add(addPanel);
            sidePanel.Dock = DockStyle.Right;
            sidePanel.Name = "sidePanel";
            sidePanel.Width = 330;
            // 
            // punctuationPanel
            // 
            punctuationPanel.AutoSize = true;
            punctuationPanel.Dock = DockStyle.Bottom;
            punctuationPanel.Name = "punctuationPanel";
            foreach (string sign in new[] { ",", ".", ":", "?", "!", "-", "–", "\"", "\"2", "\"\"", "'", "'2" })
            {
                Button button = new Button();
                button.Name = "punctuation" + sign;
                button.Text = sign;
                button.Width = 36;
                button.Click += (sender, e) => Run(() => { if (mOptions != null) ShowOptions(mOptions.AddPunctuation(((Button)sender).Text)); });
                punctuationPanel.Controls.Add(button);
            }
            // 
            // teamimPanel
            // 
            teamimPanel.AutoSize = true;
            teamimPanel.Dock = DockStyle.Bottom;
            teamimPanel.Name = "teamimPanel";
            foreach (FieldInfo taam in Teamim())
            {
                Button button = new Button();
                button.AutoSize = true;
                button.Name = "taam" + taam.Name;
                button.Text = taam.Name;
                button.Tag = taam.GetRawConstantValue();
                button.Click += (sender, e) => Run(() => Taam_Click((char)((Button)sender).Tag));
                teamimPanel.Controls.Add(button);
            }
            // 
            // Form1
            // 
            ClientSize = new Size(1000, 680);
            Controls.Add(box);
            Controls.Add(sidePanel);
            Controls.Add(wordBox);
            Controls.Add(punctuationPanel);
            Controls.Add(teamimPanel);
            Controls.Add(status);
            Controls.Add(menu);
            MainMenuStrip = menu;
            Name = "Form1";
            RightToLeft = RightToLeft.Yes;
            Text = "Nikkud";
            FormClosing += new FormClosingEventHandler(Form1_FormClosing);
            Shown += (sender, e) => CheckLicence();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Fields

        private System.ComponentModel.IContainer components = null;
        private MenuStrip menu;
        private ToolStripMenuItem wordMenu;
        private ToolStripMenuItem licenceMenu;
        private ToolStripMenuItem activateItem;
        /// <summary>
        /// Read by SearchOptions to ask for full spelling only.
        /// </summary>
        private ToolStripMenuItem fullSpellingItem;
        private ToolStripMenuItem onePrefixItem;
        private ToolStripMenuItem mishkalimItem;
        private ToolStripMenuItem shorashimItem;
        private ToolStripMenuItem pointerShowItem;
        private ToolStripMenuItem pointerUpItem;
        private ToolStripMenuItem pointerDownItem;
        private ToolStripMenuItem hebrewItem;
        private ToolStripMenuItem englishItem;
        private StatusStrip status;
        private ToolStripStatusLabel statusLabel;
        /// <summary>
        /// Holds the text when no Word or InDesign document is connected.
        /// </summary>
        private RichTextBox box;
        /// <summary>
        /// Holds the activation key, the manager password, a word to add or words to find in the
        /// Tanach, depending on the command.
        /// </summary>
        private TextBox wordBox;
        private Panel sidePanel;
        private FlowLayoutPanel addPanel;
        private ComboBox kindBox;
        private TextBox rootBox;
        private ComboBox gizraBox;
        private ComboBox binyanBox;
        private ComboBox zemanBox;
        private ComboBox gufBox;
        private ListBox optionsList;
        private ListBox tanachList;
        private FlowLayoutPanel punctuationPanel;
        private FlowLayoutPanel teamimPanel;

        #endregion
    }
}
