/*
 * Drives a visible Word instance through Office interop so the rest of the program can read a
 * document's text from the cursor onward, move and select within it, write words in place of the
 * selection, and mark or duplicate selected text. Each instance starts its own Word application,
 * either opening an existing file or creating a document from text and saving it. Most members act
 * on the active window's selection, so what they do depends on where earlier calls left the
 * cursor. NextChars stores the range it read, and IsNextWordBold and NextWordFont index into that
 * range, so they are meaningful only after NextChars has read from the main pane.
 */
using System;
using Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Nikkud
{
    class WordFile
    {

        private ApplicationClass WordApp = null;
        private Document doc = null;
        /// <summary>
        /// Range last read by NextChars from the main pane; it stays null until such a read and is
        /// replaced on each one.
        /// </summary>
        private Range _currRange = null;
        private string mFullName;
        private string mName;
        /// <summary>
        /// StoryLength includes the paragraph mark that ends every story, so one is subtracted. A
        /// document holding "abc" has StoryLength 4, giving 3. The length is that of the story
        /// holding the active window's selection.
        /// </summary>
        private int mTextLength { get { return doc.ActiveWindow.Selection.StoryLength - 1; } }

        public int TextLength
        {
            get { return this.mTextLength; }
        }
        public int SelectionStart
        {
            get { return doc.ActiveWindow.Selection.Start; }
        }
        private int SelectionEnd
        {
            get { return doc.ActiveWindow.Selection.End; }
        }
        public string FullName
        {
            get { return mFullName; }
            private set { this.mFullName = value; }
        }
        public string Name
        {
            get { return mName; }
            private set { this.mName = value; }
        }

        /// <summary>
        /// The document's text, its paragraphs ending in '\n' as lines of a text box do.
        /// </summary>
        public string Text
        {
            get { return doc.Range(0, mTextLength).Text.Replace('\r', '\n'); }
        }

        public bool IsOnTop
        {
            get {return true; }
        }

        /// <summary>
        /// Opens the file at once; if Word cannot open it, the exception from Open reaches the
        /// caller.
        /// </summary>
        public WordFile(string FileName)
        {

            this.FullName = FileName;
            Open();
        }

        /// <summary>
        /// A new Word document holding the text, saved as the file.
        /// </summary>
        public WordFile(string FileName, string Text)
        {
            object missingVal = System.Reflection.Missing.Value;
            this.WordApp = new ApplicationClass();
            // Missing values for all four arguments add a blank document from the default
            // template.
            this.doc = this.WordApp.Documents.Add(ref missingVal, ref missingVal, ref missingVal, ref missingVal);
            this.WordApp.Visible = true;
            // Lines of the text end in '\n', paragraphs of Word in '\r'.
            this.doc.ActiveWindow.Selection.Text = Text.Replace('\n', '\r');
            SaveAs(FileName);
        }

        private void Open()
        {
            this.WordApp = new ApplicationClass();
            object filename = this.FullName;
            object missingVal = System.Reflection.Missing.Value;
            object readOnly = false;
            object isVisible = true;

            try
            {
                this.doc = this.WordApp.Documents.Open(ref filename, ref missingVal,
                    ref readOnly, ref missingVal, ref missingVal, ref missingVal,
                    ref missingVal, ref missingVal, ref missingVal, ref missingVal,
                    ref missingVal, ref isVisible, ref missingVal, ref missingVal,
                    ref missingVal, ref missingVal);

                // Maximizing first gives the usable screen size. The window is then restored at
                // that height, narrowed by 80 points and placed 80 points from the left edge,
                // leaving a strip of screen to its left.
                this.WordApp.Visible = true;
                this.WordApp.ActiveWindow.WindowState = WdWindowState.wdWindowStateMaximize;
                int w = WordApp.ActiveWindow.Width;
                int h = WordApp.ActiveWindow.Height;
                int l = WordApp.ActiveWindow.Left;
                WordApp.ActiveWindow.WindowState = WdWindowState.wdWindowStateNormal;
                WordApp.ActiveWindow.Width = w - 80;
                WordApp.ActiveWindow.Height = h;
                WordApp.ActiveWindow.Left = 80;
            }
            catch (Exception)
            {
                // The exception is rethrown after the window is closed, or after Word is quit when
                // the file did not open.
                object endSession = WdSaveOptions.wdDoNotSaveChanges;
                // A null doc means Documents.Open failed, so the whole Word instance is quit
                // without saving; otherwise only the document's window is closed, and only when it
                // is active.
                if (this.doc == null) ((_Application)this.WordApp).Quit(ref endSession, ref missingVal, ref missingVal);
                else if (this.doc.ActiveWindow.Active) Close();
                throw;
            }
        }

        void BringNikkudToFront(object sender, EventArgs e)
        {
        }

        public void Save()
        {
            // Saves under the document's current file name.
            doc.Save();
        }

        /// <summary>
        /// Saves the document as the file, which it is from then on.
        /// </summary>
        public void SaveAs(string FileName)
        {
            object filename = FileName;
            object missingVal = System.Reflection.Missing.Value;
            this.doc.SaveAs(ref filename, ref missingVal, ref missingVal, ref missingVal,
                ref missingVal, ref missingVal, ref missingVal, ref missingVal,
                ref missingVal, ref missingVal, ref missingVal, ref missingVal,
                ref missingVal, ref missingVal, ref missingVal, ref missingVal);
            this.FullName = FileName;
        }

        public void Close()
        {
            object Missing = System.Reflection.Missing.Value;
            object endSession = WdSaveOptions.wdDoNotSaveChanges;
            try
            {
                // When this is the only open document, Word is quit without saving; otherwise only
                // the active window is closed, also discarding changes. Any COMException is
                // ignored.
                if (this.WordApp.Documents.Count == 1)
                    ((_Application)this.doc.Application).Quit(ref endSession, ref Missing, ref Missing);
                else this.WordApp.ActiveWindow.Close(ref endSession, ref Missing);
            }
            catch (COMException) { }
        }

        /// <summary>
        /// Replaces the selected text with the given word, then collapses the selection to its end
        /// so that the next NextChars reads from just after the new word.
        /// </summary>
        public void DotCurrentWord(string pDottedWord)
        {            
            this.doc.ActiveWindow.Selection.Text = pDottedWord;
            doc.ActiveWindow.Selection.Start = doc.ActiveWindow.Selection.End;
            
        }

        public void Focus()
        {
            try
            {
                // Any COMException raised while focusing the window is ignored.
                doc.ActiveWindow.SetFocus();
            }
            catch (COMException) { }
        }

        public void DeselectAll()
        {
            // Collapses the selection to its start, leaving the cursor where the selection began.
            doc.ActiveWindow.Selection.End = doc.ActiveWindow.Selection.Start;
        }

        /// <summary>
        /// Highlights the selection in yellow and copies it, then moves past it, types "/" and
        /// pastes the copy, so "word" becomes "word/word" with the copy also highlighted. It then
        /// moves one word left, deletes the character before the cursor and moves two more words
        /// left; where these steps land depends on how Word splits the text into words.
        /// </summary>
        public void MultiplyWithHighlight()
        {

            object WdUnit = WdUnits.wdCharacter;
            object WdWordUnit = WdUnits.wdWord;

            object moveNum = 1;
            object moveToRetry = 2;
            object Missing = System.Reflection.Missing.Value;

            Highlight();
            doc.ActiveWindow.Selection.Copy();
            doc.ActiveWindow.Selection.MoveRight(ref WdUnit, ref moveNum, ref Missing);
            doc.ActiveWindow.Selection.TypeText("/");
           
            doc.ActiveWindow.Selection.PasteAndFormat(WdRecoveryType.wdFormatOriginalFormatting);
            doc.ActiveWindow.Selection.MoveLeft(ref WdWordUnit, ref moveNum, ref Missing);
                
            doc.ActiveWindow.Selection.TypeBackspace(); 

            doc.ActiveWindow.Selection.MoveLeft(ref WdWordUnit, ref moveToRetry, ref Missing);

        }

        public void Highlight()
        {
            this.doc.ActiveWindow.Selection.Range.HighlightColorIndex = WdColorIndex.wdYellow;
        }

        public char CharInPos(int pPos)
        {
           // Characters is 1-based, so the 0-based position pPos maps to index pPos+1.
           return this.doc.ActiveWindow.Document.Characters[pPos+1].Text[0];
        }

        public void Select(int pStart, int pEnd)
        {
            object showScroll = true;
            // SetRange takes character positions in the story; ScrollIntoView then makes the new
            // selection visible.
            doc.ActiveWindow.Selection.SetRange(pStart, pEnd);
            doc.ActiveWindow.ScrollIntoView(doc.ActiveWindow.Selection.Range, ref showScroll);
        }

        public void Cancel()
        {
            // Reverts a single undo step, such as the last replacement typed by DotCurrentWord.
            doc.Undo(1);
        }

        /// <summary>
        /// Joins the text of the selection's footnotes, each prefixed with "☺ " and ended by '\r',
        /// and treats SelectionStart as an offset into that string. It stops adding footnotes once
        /// the string reaches SelectionStart+pLength characters and shortens pLength if it never
        /// does. For example, with SelectionStart 5, pLength 10 and footnotes "ab" and "cdefgh",
        /// the string is "☺ ab\r☺ cdefgh\r", 14 characters, so pLength becomes 9 and "☺ cdefgh\r"
        /// is returned.
        /// </summary>
        private string NextCharsFootnote(int pLength)
        {
            String footnotes = string.Empty;
            foreach (Footnote fn in doc.ActiveWindow.Selection.Footnotes)
            {
                footnotes += "☺ " + fn.Range.Text + '\r';
                if (footnotes.Length - pLength >= this.SelectionStart) break;
            }
            if (footnotes.Length < this.SelectionStart + pLength)
                pLength = footnotes.Length - this.SelectionStart;
            return footnotes.Substring(this.SelectionStart, pLength);
        }

        internal string NextChars(int pLength)
        {
            String ans = null;
            int textLength = mTextLength;
            int start = this.doc.ActiveWindow.Selection.Start;
            // When the window is split and its second pane holds the active selection, the text
            // comes from NextCharsFootnote and _currRange is left unchanged.
            if (this.doc.ActiveWindow.Panes.Count > 1 && this.doc.ActiveWindow.Panes[2].Selection.Active)
            {
                ans = NextCharsFootnote(pLength);
            }
            else
            {
                if (textLength - start > pLength)
                {
                    int addition = pLength;
                    this._currRange = this.doc.ActiveWindow.Document.Range(start, start + addition);
                    // While Word returns no text for the range, it is widened by another pLength.
                    // With pLength 20 the ends tried are start+20, start+40 and so on.
                    while (_currRange.Text == null)
                    {
                        addition += pLength;
                        this._currRange = this.doc.ActiveWindow.Document.Range(start, start + addition);
                    }
                }
                else
                {
                    // Near the end of the story the range runs to the end of the text instead of
                    // start+pLength.
                    this._currRange = this.doc.ActiveWindow.Document.Range(start, textLength);
                }
                ans = this._currRange.Text;
                // The main-pane branch always returns a string, empty when Word gave no text.
                if (ans == null) ans = string.Empty;
            }

            return ans;
        }



        /// <summary>
        /// Wraps the selection in parentheses and appends a copy after it. With "abc" selected at
        /// 10–13, the count of selected characters is 3. Moving left collapses the cursor to 10,
        /// and "(" pushes the text to 11–14. Moving right 3 reaches 14, ") " ends at 16, and the
        /// paste fills 16–19, giving "(abc) abc". Select(16, 19) then selects the copy, which is
        /// pStart+colored+3 through pEnd+colored+3.
        /// </summary>
        internal void MultiplyWithParentheses()
        {
            object WdUnit = WdUnits.wdCharacter;
            //get number of characters to move...
            object moveNum = 1;
            int pStart = SelectionStart;
            int pEnd = SelectionEnd;
            int colored = pEnd - pStart;
            object times = colored;
            object Missing = System.Reflection.Missing.Value;
            //copy to clipboard
            doc.ActiveWindow.Selection.Copy();
            doc.ActiveWindow.Selection.MoveLeft(ref WdUnit, ref moveNum, ref Missing);
            doc.ActiveWindow.Selection.TypeText("(");
            // paste after the characters and then bind the words together 
            doc.ActiveWindow.Selection.MoveRight(ref WdUnit, ref times, ref Missing);
           
            doc.ActiveWindow.Selection.TypeText(") ");
            doc.ActiveWindow.Selection.PasteAndFormat(WdRecoveryType.wdFormatOriginalFormatting);

            Select(pStart + colored + 3, pEnd + colored + 3);
            
        }

        public bool IsTrackMode()
        {
             
            try
            {
                // Reads TrackRevisions from Word's active document, which may be another document
                // than this one; any failure reports false.
                return doc.Application.ActiveDocument.TrackRevisions;
            }
            catch
            {
                return false;
            }
        }

        internal void ColorSelectedWord()
        {
            // Lavender shading marks the selection. RemoveColor resets shading over a span to
            // automatic, so the span it gets should match the one that was marked.
            doc.ActiveWindow.Selection.Range.Shading.BackgroundPatternColor = WdColor.wdColorLavender;
        }

        internal void RemoveColor(int pStart,int pLength)
        {
            doc.ActiveWindow.Document.Range(pStart,pStart+pLength).Shading.BackgroundPatternColor= WdColor.wdColorAutomatic;
        }

        public bool IsNextWordBold(int pLengthBeforeWord)
        {
            // Takes the character pLengthBeforeWord places after the start of the range last read
            // by NextChars; Characters is 1-based, hence the +1. Word reports Bold as -1 only when
            // the whole character is bold, so 0 and the undefined value both give false.
            Range NextCharInCurrPos = _currRange.Characters[pLengthBeforeWord + 1];
            if (NextCharInCurrPos.Bold == -1)
                return true;
            else return false;
        }

        public string NextWordFont(int pLengthBeforeWord)
        {
            // The same character as IsNextWordBold uses; its font name is returned as Word reports
            // it.
            Range NextCharInCurrPos = _currRange.Characters[pLengthBeforeWord + 1];
            
            return NextCharInCurrPos.Font.Name;
        }

        public void MoveCursor(int CharsToMove)
        {
            object WdUnit = WdUnits.wdCharacter;

            object CharsToMoveNum = CharsToMove;
            object Missing = System.Reflection.Missing.Value;

            // Moves the cursor right by CharsToMove characters from the current selection.
            this.doc.ActiveWindow.Selection.MoveRight(ref WdUnit, ref CharsToMoveNum, ref Missing);
        }
    }
}
