/*
 * Drives a running InDesign instance over COM to walk one story word by word and replace each
 * word's text. Open connects to the application, optionally opens a file, then finds the story
 * under the current selection and the first word after the cursor. That one-based word index is
 * the shared state: MoveCursor steps it, while NextWords, DotWord and SelectCurrentWord read it.
 */
using System;
using System.Linq;
using System.Reflection;


namespace Nikkud
{
    class InDesignFile
    {
        InDesign.Document doc;
        InDesign.Application app;
        InDesign.Story story;

        public int TextLength { get { return story.Contents.Length; } }
        /// <summary>
        /// Converts the selection's index to the zero-based offset that NextChars passes to
        /// Substring.
        /// </summary>
        public int SelectionStart { get { return doc.Selection(1).Index - 1; } }

        private int _selectedWordIndex = 1;

        public InDesignFile(string pFullName = null)
        {
            Open(pFullName);
        }

        public void Open(string pFullName = null)
        {
            // Initialize application.
            Type appType = Type.GetTypeFromProgID("InDesign.Application");
            try
            {
                app = (InDesign.Application)Activator.CreateInstance(appType);
            }
            catch (Exception ex)
            {
                // Only this COM failure gets its own message; any other creation error gets a
                // general one, and both keep the original as the inner exception.
                if (ex.Message.Contains("CO_E_SERVER_EXEC_FAILURE"))
                    throw new Exception("רב-נקד הופעל כמנהל ואינדיזיין לא, או ההפך. הפעל את שניהם באותה רמת הרשאה.", ex);
                else
                    throw new Exception("בעיה בהתקשרות ליישום אינדיזיין.", ex);
            }

            // A file picked to open is opened in InDesign, which makes it the active document.
            if (pFullName != null) app.Open(pFullName);

            // Initialize selected word index.
            InitializeSelectedWordIndex();
        }
        private void InitializeSelectedWordIndex()
        {
            // Initialize Document
            try
            {
                doc = app.ActiveDocument;
            }
            catch (Exception ex) { throw new Exception("אין באינדיזיין מסמך פתוח.", ex); }

            // Initialize Story.
            try
            {
                story = doc.Selection(1).ParentStory;
            }
            catch (Exception ex) { throw new Exception("לא נבחר טקסט/תיבת טקסט באינדיזיין.", ex); }

            var words = story.Words;
            // Example: a selection index of 11 gives cursor 10, so the first word whose Index
            // exceeds 10 is chosen; if no word does, the previous index is kept (1 at first).
            int cursor = doc.Selection(1).Index - 1;
            for (int i = 1; i <= words.Count; i++)
            {
                if (words[i].Index > cursor)
                {
                    _selectedWordIndex = i;
                    return;
                }
            }
        }

        internal void MoveCursor(int pCharsToMove)
        {
            // Only the sign matters: any positive count advances exactly one word, and zero leaves
            // the index unchanged.
            if (pCharsToMove > 0) _selectedWordIndex++;
            else if (pCharsToMove < 0) _selectedWordIndex--;
        }

        internal void DotWord(string pDottedWord)
        {
            story.Words[_selectedWordIndex].Contents = pDottedWord;
        }

        internal string NextChars(int pLength)
        {
          return story.Contents.Substring(SelectionStart, pLength);
        }

        internal string[] NextWords()
        {
            // At the last word the second entry is an empty string instead of a read past
            // Words.Count.
            if (_selectedWordIndex + 1 <= story.Words.Count)
                return new string[] { story.Words[_selectedWordIndex].Contents, story.Words[_selectedWordIndex + 1].Contents };
            else
                return new string[] { story.Words[_selectedWordIndex].Contents, string.Empty };
        }

        internal void Cancel()
        {
          doc.Undo();
        }

        internal void InitCursor()
        {
            InitializeSelectedWordIndex();
        }

        internal string GetFileName()
        {
          return doc.Name;
        }

        internal string GetFileFullName()
        {
          return doc.FullName;
        }

        internal void Save()
        {
          // Missing.Value leaves those optional COM parameters at their defaults.
          doc.Save(Missing.Value, false, Missing.Value, false);
        }

        internal bool IsLastWord()
        {
            // True only once the index has passed the end, e.g. 6 with 5 words, and not at the
            // last word itself.
            return story.Words.Count < _selectedWordIndex;
        }

      internal void SelectCurrentWord()
      {
        InDesign.Word word = (story.Words[_selectedWordIndex] as dynamic); // Only dynamic!!
        word.Select(InDesign.idSelectionOptions.idReplaceWith);
      }
  }
}
