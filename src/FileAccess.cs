/*
 * Keeps track of the one document being edited, which is a plain or rich text file shown in a
 * RichTextBox, a Word document held in a WordFile, or an InDesign document held in an
 * InDesignFile. OpenFile, SaveNewFile and ConnectToIndesign set TypeOfFile, Name and FullName
 * together, and create the matching WordFile or InDesignFile. Every other member reads TypeOfFile
 * to decide where a request goes: to the box for text files, or to the wrapped Word or InDesign
 * object. Text and rich text live in the caller's RichTextBox, while Word and InDesign content
 * stays in its own object, and Word opening clears the box.
 */
namespace Nikkud
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// ניהול קובץ הטקסט
    /// </summary>
    internal class FileAccess
    {
        /// <summary>
        /// סיומת טקסט
        /// </summary>
        private const string TxtEnd = ".txt";

        /// <summary>
        /// סיומת וורד 2003
        /// </summary>
        private const string Word3End = ".doc";

        /// <summary>
        /// סיומת וורד 2007
        /// </summary>
        private const string Word7End = ".docx";

        /// <summary>
        /// סיומת טקסט עשיר
        /// </summary>
        private const string RTFEnd = ".rtf";

        /// <summary>
        /// סיומת אינדיזיין
        /// </summary>
        private const string InDesignEnd = ".indd";

        /// <summary>
        /// Chooses the branch in almost every member below, and stays None from construction until
        /// a file is opened, created or connected.
        /// </summary>
        public FileType TypeOfFile;
        /// <summary>
        /// Set only when a Word file is opened or a Word save creates one. Members prefixed WD,
        /// Focus and MultiplyInitialsWithParentheses use it without checking TypeOfFile, so they
        /// need a Word document already set here.
        /// </summary>
        private WordFile MyWordFile;
        /// <summary>
        /// Set by OpenFile for an .indd file or by ConnectToIndesign. NextWords, IsLastWord, the
        /// parameterless SelectText and InitCursorPosition use it without checking the type.
        /// </summary>
        private InDesignFile MyInDesignFile;

        private OpenFileDialog Open { get; set; }

        private SaveFileDialog Save { get; set; }

        /// <summary>
        /// Gets the name of the current file
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the full path of the current file
        /// </summary>
        public string FullName { get; private set; }

        /// <summary>
        /// Gets the length of the text in the current file
        /// </summary>
        public int TextLength
        {
            // Any type other than Word, including Text, RichText and None, is answered from the
            // InDesign object, so this property needs a Word or InDesign document to be open.
            get
            {
                if (TypeOfFile == FileType.Word)
                    return MyWordFile.TextLength;
                else
                    return MyInDesignFile.TextLength;
            }
        }

        /// <summary>
        /// Gets a value indicating the cursor position in the current file
        /// </summary>
        public int SelectionStart
        {
            // Uses the same split as TextLength, so anything that is not Word is read from the
            // InDesign object.
            get
            {
                if (TypeOfFile == FileType.Word)
                    return MyWordFile.SelectionStart;
                else
                    return MyInDesignFile.SelectionStart;
            }
        }

        #region " Basic Functions "

        /// <summary>
        /// בנאי
        /// </summary>
        public FileAccess()
        {
            if (TypeOfFile == FileType.Word)
            {
                MyWordFile.Close();
            }

            // FilterIndex is 1-based, so 7 picks the seventh pair in the filter, the all-files
            // entry, and the dialog first lists every file.
            this.Open = new OpenFileDialog();
            this.Open.Filter = "קבצי טקסט עשיר (*.rtf)|*.rtf|קבצי טקסט (*.txt)|*.txt|קבצי וורד 2003 (*.doc)|*.doc|קבצי וורד (*.docx)|*.docx|קבצי אינדיזיין (*.indd)|*.indd|קבצי יונתן (*.givald)|*.givald|כל הקבצים|*.*";
            this.Open.FilterIndex = 7;
            this.TypeOfFile = FileType.None;
        }

        /// <summary>
        /// הצגת חלון פתיחת קובץ
        /// </summary>
        private DialogResult ShowDialog()
        {
            return this.Open.ShowDialog();
        }

        /// <summary>
        /// קבלת הטקסט שבקובץ
        /// </summary>
        /// <param name="FileEncoding">קידוד הקובץ</param>
        private string GetFileContent(Encoding FileEncoding)
        {
            // Reads the file last picked in the open dialog, not FullName, so it is only
            // meaningful inside OpenFile.
            return File.ReadAllText(this.Open.FileName, FileEncoding);
        }

        /// <summary>
        /// סגירת קובץ הכרטיסיה
        /// </summary>
        public void WDCloseFile()
        {
            // Closes the Word object without checking TypeOfFile, and leaves TypeOfFile, Name and
            // FullName unchanged.
            this.MyWordFile.Close();
        }

        /// <summary>
        /// פתיחת קובץ
        /// </summary>
        /// <param name="Rich"></param>
        public void OpenFile(RichTextBox Rich, Encoding FileEncoding)
        {
            // Shows the dialog again after each unsupported pick, and every supported extension
            // ends the loop with break. Cancel ends it with nothing changed, so the file that was
            // open stays current.
            for (DialogResult result = this.ShowDialog(); result == DialogResult.OK; result = this.Open.ShowDialog())
            {
                // The extension tests use case-sensitive EndsWith, so a name such as "A.TXT"
                // matches no branch and gets the error message.
                if (this.Open.FileName.EndsWith(TxtEnd))
                {
                    this.TypeOfFile = FileType.Text;
                    this.Name = this.Open.SafeFileName;
                    this.FullName = this.Open.FileName;
                    
                    // The caller's encoding decides how the bytes become text, and the whole file
                    // replaces the box contents.
                    Rich.Text = GetFileContent(FileEncoding);
                    break;
                }
                else if (this.Open.FileName.EndsWith(RTFEnd))
                {
                    this.TypeOfFile = FileType.RichText;
                    this.Name = this.Open.SafeFileName;
                    this.FullName = this.Open.FileName;
                    try
                    {
                        // LoadFile reads the file as RTF. If that throws, the catch reads the same
                        // file as plain text with the given encoding, so the box still shows its
                        // contents.
                        Rich.LoadFile(this.Open.FileName);
                    }
                    catch (Exception)
                    {
                        Rich.Text = GetFileContent(FileEncoding);
                    }

                    break;
                }
                else if (this.Open.FileName.EndsWith(Word7End) || this.Open.FileName.EndsWith(Word3End) || this.Open.FileName.EndsWith(".docm"))
                {
                    // The document stays in the WordFile, and the box is emptied because edits now
                    // go through Word, not through the box.
                    this.MyWordFile = new WordFile(this.Open.FileName);
                    Rich.Clear();
                    this.TypeOfFile = FileType.Word;
                    this.Name = this.Open.SafeFileName;
                    this.FullName = this.Open.FileName;
                    break;
                }
                else if (this.Open.FileName.EndsWith("indd"))
                {
                    this.MyInDesignFile = new InDesignFile(this.Open.FileName);
                    this.TypeOfFile = FileType.InDesign;
                    this.Name = this.Open.SafeFileName;
                    this.FullName = this.Open.FileName;
                    break;
                }
                else
                {
                    MessageBox.Show("קובץ זה אינו בעל סיומת rtf, txt, doc, docm, docx או indd", 
                                    "סוג קובץ שגוי", 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Hand, 
                                    MessageBoxDefaultButton.Button1, 
                                    MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                }
            }
        }

        /// <summary>
        /// שמירת קובץ
        /// </summary>
        /// <returns></returns>
        public string SaveFile(RichTextBox Rich, Encoding CurrentEncoding)
        {
            // The type picks the save method. With None, no branch runs and nothing is written,
            // but Name is still returned.
            if (this.TypeOfFile == FileType.Text)
            {
                // Writes the box text in the form's current encoding over the file at FullName.
                File.WriteAllText(this.FullName, Rich.Text, CurrentEncoding);
            }
            else if (this.TypeOfFile == FileType.RichText)
            {
                // The single-argument SaveFile writes the box contents in RTF format.
                Rich.SaveFile(this.FullName);
            }
            else if (this.TypeOfFile == FileType.Word)
            {
                this.MyWordFile.Save();
            }
            else if(this.TypeOfFile == FileType.InDesign)
            {
                this.MyInDesignFile.Save();
            }

            return this.Name;
        }

        /// <summary>
        /// שמירת קובץ חדש
        /// </summary>
        /// <returns></returns>
        internal string SaveNewFile(RichTextBox RichBox, Encoding FormEncoding)
        {
            // A new dialog is built on each call, so the previous choice of folder or name is not
            // kept in the Save property.
            this.Save = new SaveFileDialog();
            this.Save.Filter = "טקסט עשיר (*.rtf)|*.rtf|טקסט (*.txt)|*.txt|וורד (*.doc, *.docx) |*.doc*|הכל|*.*";

            DialogResult result = this.Save.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Name is the part after the last backslash, for example "C:\\a\\b.rtf" gives
                // "b.rtf".
                this.Name = this.Save.FileName.Substring(this.Save.FileName.LastIndexOf('\\') + 1);
                this.FullName = this.Save.InitialDirectory + this.Save.FileName;
                // If the chosen extension matches none of these branches, TypeOfFile keeps its old
                // value and the SaveFile call below acts on that type.
                if (this.Save.FileName.EndsWith(TxtEnd))
                {
                    // The open Word document's text is put in the box and the document closed
                    // before switching, since a text save writes the RichTextBox contents.
                    if (this.TypeOfFile == FileType.Word) { RichBox.Text = this.MyWordFile.Text; this.MyWordFile.Close(); }
                    this.TypeOfFile = FileType.Text;
                }
                else if (this.Save.FileName.EndsWith(RTFEnd))
                {
                    if (this.TypeOfFile == FileType.Word) { RichBox.Text = this.MyWordFile.Text; this.MyWordFile.Close(); }
                    this.TypeOfFile = FileType.RichText;
                }
                else if (this.Save.FileName.EndsWith(Word3End) || this.Save.FileName.EndsWith(Word7End))
                {
                    // The open Word document is saved as the new file. Other text goes from the box
                    // into a new Word document, where it lives from then on, as in an opened one.
                    if (this.TypeOfFile == FileType.Word) this.MyWordFile.SaveAs(this.FullName);
                    else
                    {
                        // The box is cleared after its text is copied into the new Word document,
                        // because from then on the text is read and saved through Word.
                        this.MyWordFile = new WordFile(this.FullName, RichBox.Text);
                        RichBox.Clear();
                    }
                    this.TypeOfFile = FileType.Word;
                }
                
                // Runs after TypeOfFile and FullName are updated, so the first write goes to the
                // new path in the new format. For Word it calls Save on the document that SaveAs
                // or the constructor just tied to that path.
                this.SaveFile(RichBox, FormEncoding);
            }

            // Returns the new Name after a save. On Cancel it returns the old Name unchanged.
            return this.Name;
        }
        #endregion

        #region " Word "

        /// <summary>
        /// קביעת נקוד למלה הנוכחית
        /// </summary>
        /// <param name="pDottedWord">מלה עם נקוד</param>
        public void DotCurrentWord(string pDottedWord)
        {
            // Text and rich text files have no current word to dot, so for those types the call
            // does nothing.
            if (this.TypeOfFile == FileType.Word)
                this.MyWordFile.DotCurrentWord(pDottedWord);
            else if (this.TypeOfFile == FileType.InDesign)
                this.MyInDesignFile.DotWord(pDottedWord);
        }

        /// <summary>
        /// בדיקה האם החלון של וורד הוא החלון העליון ב-DESKTOP
        /// </summary>
        /// <returns></returns>
        public bool WDIsOnTop()
        {
            // Reads the Word object without checking TypeOfFile, so a Word document must be open.
            return this.MyWordFile.IsOnTop;
        }

        /// <summary>
        /// ביטול טווח מסומן
        /// </summary>
        public void WDDeselectAll()
        {
            // Unlike the other WD members, this one checks the type first and does nothing when no
            // Word document is open.
            if (this.TypeOfFile == FileType.Word) this.MyWordFile.DeselectAll();
        }

        /// <summary>
        /// התמקדות על המסמך
        /// </summary>
        public void Focus()
        {
            // Needs an open Word document. No InDesign branch is offered here.
            this.MyWordFile.Focus();
        }

        /// <summary>
        /// סימון המלה בצהוב
        /// </summary>
        public void WDMultiplyWithHighlight()
        {
            this.MyWordFile.MultiplyWithHighlight();
        }

        /// <summary>
        /// מחזיר את תו במקום מסויים
        /// </summary>
        /// <param name="pPosition"></param>
        /// <returns></returns>
        public char WDCharInPosition(int pPosition)
        {
            // Reads through the Word object without checking TypeOfFile, and passes the position
            // on unchanged.
            return this.MyWordFile.CharInPos(pPosition);
        }

        /// <summary>
        /// סימון אזור בטחומים מסוימים
        /// </summary>
        /// <param name="pStart">התחלה</param>
        /// <param name="pEnd">סוף</param>
        public void SelectText(int pStart, int pEnd)
        {
            // Only Word documents are selected by range. For InDesign, the parameterless
            // SelectText selects the current word instead.
            if (this.TypeOfFile == FileType.Word)
                this.MyWordFile.Select(pStart, pEnd);
        }


        /// <summary>
        /// ביטול החלפה של מלה
        /// </summary>
        public void Cancel()
        {
            if (this.TypeOfFile == FileType.Word)
                this.MyWordFile.Cancel();
            else if (this.TypeOfFile == FileType.InDesign)
            {
                // After the InDesign cancel, the cursor is moved by -1 characters through
                // MoveCursor below, which again routes to the InDesign object.
                this.MyInDesignFile.Cancel();
                this.MoveCursor(-1);
            }
        }

        /// <summary>
        /// פונקציה אשר מעבירה את המסומן בחזרה לפני האותיות שהיו ממש לפניו
        /// </summary>
        /// <param name="pCharsToMove">מספר תווים להזיז</param>
        public void MoveCursor(int pCharsToMove)
        {
            // Does nothing for text, rich text or None.
            if (this.TypeOfFile == FileType.Word)
                this.MyWordFile.MoveCursor(pCharsToMove);
            else if (this.TypeOfFile == FileType.InDesign)
                this.MyInDesignFile.MoveCursor(pCharsToMove);
        }

        internal void ConnectToIndesign()
        {
            // Creates the InDesign object with no path and then takes Name and FullName from it.
            // The RichTextBox and any Word object are left as they are.
            this.MyInDesignFile = new InDesignFile();
            this.TypeOfFile = FileType.InDesign;
            this.Name = this.MyInDesignFile.GetFileName();
            this.FullName = this.MyInDesignFile.GetFileFullName();
        }

        #endregion

        #region " Indesign"

        internal string[] NextWords()
        {
            // Goes straight to the InDesign object with no type check, so a call after a Word or
            // text file is opened needs MyInDesignFile to be set.
            return this.MyInDesignFile.NextWords();
        }

        internal bool IsLastWord()
        {
            return this.MyInDesignFile.IsLastWord();
        }

        internal void SelectText()
        {
            this.MyInDesignFile.SelectCurrentWord();
        }

        /// <summary>
        /// Resets the InDesign cursor through the InDesign object. Like the other members of this
        /// region, it needs an InDesign document.
        /// </summary>
        internal void InitCursorPosition()
        {
            this.MyInDesignFile.InitCursor();
        }

        #endregion

        internal string NextChars(int pLength)
        {
            // Starts as empty, so text, rich text and None return an empty string instead of
            // throwing.
            string nextChars = string.Empty;
            if (this.TypeOfFile == FileType.Word)
                nextChars = this.MyWordFile.NextChars(pLength);
            else if(this.TypeOfFile == FileType.InDesign)
                nextChars = this.MyInDesignFile.NextChars(pLength);

            return nextChars;
        }

        internal void MultiplyInitialsWithParentheses()
        {
            // Unlike most members, it has no WD prefix, but it still needs an open Word document.
            this.MyWordFile.MultiplyWithParentheses();
        }

        internal bool WDIsTrackMode()
        {
            return this.MyWordFile.IsTrackMode();
        }

        internal void WDColorSelectedText()
        {
            this.MyWordFile.ColorSelectedWord();
        }

        /// <summary>
        /// Passes the start and length on to the Word object unchanged, with no check of
        /// TypeOfFile.
        /// </summary>
        internal void WDRemoveColor(int pStart, int pLength)
        {
            this.MyWordFile.RemoveColor(pStart, pLength);
        }

        /// <summary>
        /// The argument is how many characters come before the word. It goes straight to the Word
        /// object, so a Word document must be open.
        /// </summary>
        internal bool WDIsNextWordBold(int pLengthBeforeWord)
        {
            return this.MyWordFile.IsNextWordBold(pLengthBeforeWord);
        }

        /// <summary>
        /// Uses the same argument as WDIsNextWordBold and needs an open Word document in the same
        /// way.
        /// </summary>
        internal string WDNextWordFont(int pLengthBeforeWord)
        {
            return this.MyWordFile.NextWordFont(pLengthBeforeWord);
        }
    }
}
