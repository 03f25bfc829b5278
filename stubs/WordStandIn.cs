// Stand-in for Microsoft Word's automation objects: the members WordFile calls, on one document read
// from a .docx (DocumentFormat.OpenXml) as one story of its paragraphs joined by '\r', written back
// into the same file by Save.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public enum WdWindowState { wdWindowStateNormal = 0, wdWindowStateMaximize = 1 }

    public enum WdSaveOptions { wdDoNotSaveChanges = 0 }

    public enum WdUnits { wdCharacter = 1, wdWord = 2 }

    public enum WdRecoveryType { wdFormatOriginalFormatting = 16 }

    public enum WdColorIndex { wdYellow = 7 }

    /// <summary>
    /// Colours as Word gives them: 0xBBGGRR.
    /// </summary>
    public enum WdColor { wdColorAutomatic = -16777216, wdColorLavender = 16751052 }

    public interface _Application
    {
        Document ActiveDocument { get; }

        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class ApplicationClass : _Application
    {
        /// <summary>
        /// The Word applications started and not yet quit, as Word's processes.
        /// </summary>
        internal static readonly List<ApplicationClass> Running = new List<ApplicationClass>();

        /// <summary>
        /// The open documents; the last one is the active one.
        /// </summary>
        internal readonly List<DocumentClass> OpenDocuments = new List<DocumentClass>();

        public ApplicationClass()
        {
            Documents = new Documents(this);
            Running.Add(this);
        }

        public Documents Documents { get; }

        public bool Visible { get; set; }

        public Document ActiveDocument
        {
            get
            {
                if (OpenDocuments.Count == 0) throw new COMException("This command is not available because no document is open.");
                return OpenDocuments[OpenDocuments.Count - 1];
            }
        }

        public Window ActiveWindow
        {
            get { return ActiveDocument.ActiveWindow; }
        }

        /// <summary>
        /// Closes every document without saving (WordFile always passes wdDoNotSaveChanges).
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            OpenDocuments.Clear();
            Running.Remove(this);
        }
    }

    public class Documents
    {
        private readonly ApplicationClass application;

        internal Documents(ApplicationClass application)
        {
            this.application = application;
        }

        public int Count
        {
            get { return application.OpenDocuments.Count; }
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            DocumentClass document = new DocumentClass(application, (string)FileName);
            application.OpenDocuments.Add(document);
            return document;
        }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            DocumentClass document = new DocumentClass(application);
            application.OpenDocuments.Add(document);
            return document;
        }
    }

    public interface Document
    {
        Window ActiveWindow { get; }

        _Application Application { get; }

        Characters Characters { get; }

        bool TrackRevisions { get; }

        Range Range(int Start, int End);

        void Save();

        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks);

        bool Undo(object Times);
    }

    /// <summary>
    /// One character of the story: its run's formatting as the file has it, and the highlight and
    /// shading given here (null: as the file has them).
    /// </summary>
    internal class Letter
    {
        public char Value;
        public W.RunProperties Properties;
        public WdColorIndex? Highlight;
        public WdColor? Shading;

        public bool Bold
        {
            get { return Properties?.Bold != null && (Properties.Bold.Val == null || Properties.Bold.Val.Value); }
        }

        public Letter With(char value)
        {
            Letter letter = (Letter)MemberwiseClone();
            letter.Value = value;
            return letter;
        }
    }

    public class DocumentClass : Document
    {
        /// <summary>
        /// The story; its last letter is the final paragraph mark.
        /// </summary>
        internal readonly List<Letter> Letters = new List<Letter>();
        internal readonly ApplicationClass Owner;
        internal readonly string DefaultFont = "Times New Roman";
        private string path;
        private readonly Stack<(int Start, List<Letter> Removed, int Inserted)> edits = new Stack<(int, List<Letter>, int)>();

        /// <summary>
        /// A new blank document, open in no application.
        /// </summary>
        public DocumentClass()
        {
            ActiveWindow = new Window(this);
            Letters.Add(new Letter { Value = '\r' });
        }

        /// <summary>
        /// A new blank document of the application, in no file until it is saved as one.
        /// </summary>
        internal DocumentClass(ApplicationClass owner) : this()
        {
            Owner = owner;
        }

        internal DocumentClass(ApplicationClass owner, string path)
        {
            ActiveWindow = new Window(this);
            Owner = owner;
            this.path = path;
            try
            {
                using (WordprocessingDocument file = WordprocessingDocument.Open(path, false))
                {
                    MainDocumentPart main = file.MainDocumentPart;
                    DefaultFont = main.StyleDefinitionsPart?.Styles?.DocDefaults?.RunPropertiesDefault?.RunPropertiesBaseStyle?.RunFonts?.Ascii?.Value ?? DefaultFont;
                    W.TrackRevisions track = main.DocumentSettingsPart?.Settings?.GetFirstChild<W.TrackRevisions>();
                    TrackRevisions = track != null && (track.Val == null || track.Val.Value);
                    foreach (W.Paragraph paragraph in main.Document.Body.Descendants<W.Paragraph>())
                    {
                        foreach (W.Run run in TextRuns(paragraph))
                        {
                            W.RunProperties properties = (W.RunProperties)run.RunProperties?.CloneNode(true);
                            foreach (DocumentFormat.OpenXml.OpenXmlElement child in run.ChildElements)
                            {
                                string text = child is W.Text ? child.InnerText : child is W.TabChar ? "\t" : child is W.Break ? "\v" : "";
                                foreach (char c in text) Letters.Add(new Letter { Value = c, Properties = properties });
                            }
                        }
                        Letters.Add(new Letter { Value = '\r' });
                    }
                }
            }
            catch (Exception e)
            {
                throw new COMException("Word experienced an error trying to open the file. " + e.Message, e);
            }
        }

        public Window ActiveWindow { get; }

        public _Application Application
        {
            get { return Owner; }
        }

        public Characters Characters
        {
            get { return new Characters(this, 0, Letters.Count); }
        }

        public bool TrackRevisions { get; }

        public Range Range(int Start, int End)
        {
            return new Range(this, Start, End);
        }

        /// <summary>
        /// The runs that hold text, tabs or breaks: Save writes these anew.
        /// </summary>
        private static IEnumerable<W.Run> TextRuns(W.Paragraph paragraph)
        {
            return paragraph.Descendants<W.Run>().Where(run => run.ChildElements.Any(c => c is W.Text || c is W.TabChar || c is W.Break));
        }

        /// <summary>
        /// Writes each paragraph of the story over the text runs of the file's paragraph at the same
        /// place, one run for each stretch of letters with the same formatting.
        /// </summary>
        public void Save()
        {
            try
            {
                using (WordprocessingDocument file = WordprocessingDocument.Open(path, true))
                {
                    List<W.Paragraph> paragraphs = file.MainDocumentPart.Document.Body.Descendants<W.Paragraph>().ToList();
                    int count = 0;
                    for (int first = 0; first < Letters.Count; count++)
                    {
                        int end = Letters.FindIndex(first, letter => letter.Value == '\r');
                        if (count == paragraphs.Count) paragraphs.Add(paragraphs[count - 1].InsertAfterSelf(new W.Paragraph()));
                        W.Paragraph paragraph = paragraphs[count];
                        foreach (W.Run run in TextRuns(paragraph).ToList()) run.Remove();
                        for (int from = first, to; from < end; from = to)
                        {
                            for (to = from; to < end && SameFormat(Letters[to], Letters[from]); to++) ;
                            paragraph.Append(NewRun(Letters.GetRange(from, to - from)));
                        }
                        first = end + 1;
                    }
                    foreach (W.Paragraph left in paragraphs.Skip(count)) left.Remove();
                    file.MainDocumentPart.Document.Save();
                }
            }
            catch (Exception e)
            {
                throw new COMException("Word cannot save the document. " + e.Message, e);
            }
        }

        /// <summary>
        /// Makes the document the file: its own file copied there (a blank one for a new document),
        /// then written over as Save writes.
        /// </summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            string to = System.IO.Path.GetFullPath((string)FileName);
            try
            {
                if (path == null)
                    using (WordprocessingDocument file = WordprocessingDocument.Create(to, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                        file.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph()));
                else if (System.IO.Path.GetFullPath(path) != to)
                    System.IO.File.Copy(path, to, true);
            }
            catch (Exception e)
            {
                throw new COMException("Word cannot save the document. " + e.Message, e);
            }
            path = to;
            Save();
        }

        private static bool SameFormat(Letter a, Letter b)
        {
            return a.Properties == b.Properties && a.Highlight == b.Highlight && a.Shading == b.Shading;
        }

        private static W.Run NewRun(List<Letter> letters)
        {
            Letter format = letters[0];
            W.RunProperties properties = (W.RunProperties)format.Properties?.CloneNode(true) ?? new W.RunProperties();
            if (format.Highlight != null)
                properties.Highlight = new W.Highlight { Val = (W.HighlightColorValues)Enum.Parse(typeof(W.HighlightColorValues), format.Highlight.Value.ToString().Substring(2), true) };
            if (format.Shading == WdColor.wdColorAutomatic)
                properties.Shading = null;
            else if (format.Shading != null)
            {
                int bgr = (int)format.Shading.Value;
                string fill = (bgr & 0xFF).ToString("X2") + (bgr >> 8 & 0xFF).ToString("X2") + (bgr >> 16 & 0xFF).ToString("X2");
                properties.Shading = new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = fill };
            }
            W.Run run = new W.Run();
            if (properties.HasChildren) run.Append(properties);
            foreach (Letter letter in letters)
            {
                if (letter.Value == '\t') run.Append(new W.TabChar());
                else if (letter.Value == '\v') run.Append(new W.Break());
                else if (run.LastChild is W.Text text) text.Text += letter.Value;
                else run.Append(new W.Text(letter.Value.ToString()) { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve });
            }
            return run;
        }

        /// <summary>
        /// Puts the inserted letters in place of those from start to end (the final paragraph mark
        /// stays) and keeps the change for Undo.
        /// </summary>
        internal void Replace(int start, int end, List<Letter> inserted)
        {
            end = Math.Min(end, Letters.Count - 1);
            if (end == start && inserted.Count == 0) return;
            edits.Push((start, Letters.GetRange(start, end - start), inserted.Count));
            Letters.RemoveRange(start, end - start);
            Letters.InsertRange(start, inserted);
        }

        /// <summary>
        /// Takes back the last Times changes of the text; the text they replaced is selected.
        /// </summary>
        public bool Undo(object Times)
        {
            if (edits.Count == 0) return false;
            for (int times = (int)Times; times > 0 && edits.Count > 0; times--)
            {
                var edit = edits.Pop();
                Letters.RemoveRange(edit.Start, edit.Inserted);
                Letters.InsertRange(edit.Start, edit.Removed);
                ActiveWindow.Selection.SetRange(edit.Start, edit.Start + edit.Removed.Count);
            }
            return true;
        }
    }

    public class Range
    {
        internal readonly DocumentClass Document;
        private readonly int start;
        private readonly int end;

        internal Range(DocumentClass document, int start, int end)
        {
            Document = document;
            this.start = Math.Max(0, Math.Min(start, document.Letters.Count));
            this.end = Math.Max(this.start, Math.Min(end, document.Letters.Count));
        }

        private IEnumerable<Letter> Letters
        {
            get { return Document.Letters.Skip(start).Take(end - start); }
        }

        public string Text
        {
            get { return new string(Letters.Select(letter => letter.Value).ToArray()); }
        }

        public Characters Characters
        {
            get { return new Characters(Document, start, end); }
        }

        /// <summary>
        /// -1 (True) when every character is bold, 0 when none is, wdUndefined (9999999) when mixed.
        /// </summary>
        public int Bold
        {
            get
            {
                bool[] bold = Letters.Select(letter => letter.Bold).Distinct().ToArray();
                return bold.Length > 1 ? 9999999 : bold.Length == 1 && bold[0] ? -1 : 0;
            }
        }

        public Font Font
        {
            get { return new Font(Letters.Select(letter => letter.Properties?.RunFonts?.Ascii?.Value ?? Document.DefaultFont)); }
        }

        public WdColorIndex HighlightColorIndex
        {
            set { foreach (Letter letter in Letters) letter.Highlight = value; }
        }

        public Shading Shading
        {
            get { return new Shading(Letters); }
        }
    }

    public class Font
    {
        private readonly string[] names;

        internal Font(IEnumerable<string> names)
        {
            this.names = names.Distinct().ToArray();
        }

        /// <summary>
        /// Empty when the characters have different fonts, as Word answers.
        /// </summary>
        public string Name
        {
            get { return names.Length == 1 ? names[0] : string.Empty; }
        }
    }

    public class Shading
    {
        private readonly IEnumerable<Letter> letters;

        internal Shading(IEnumerable<Letter> letters)
        {
            this.letters = letters;
        }

        public WdColor BackgroundPatternColor
        {
            set { foreach (Letter letter in letters) letter.Shading = value; }
        }
    }

    public class Characters
    {
        private readonly DocumentClass document;
        private readonly int start;
        private readonly int end;

        internal Characters(DocumentClass document, int start, int end)
        {
            this.document = document;
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// Positions start at 1.
        /// </summary>
        public Range this[int Index]
        {
            get
            {
                if (Index < 1 || start + Index > end) throw new COMException("The requested member of the collection does not exist.");
                return new Range(document, start + Index - 1, start + Index);
            }
        }
    }

    public class Selection
    {
        /// <summary>
        /// Word's clipboard is one for all documents.
        /// </summary>
        private static List<Letter> clipboard = new List<Letter>();
        private readonly Window window;
        private readonly DocumentClass document;
        private int start;
        private int end;

        internal Selection(Window window, DocumentClass document)
        {
            this.window = window;
            this.document = document;
        }

        /// <summary>
        /// The insertion point stays before the final paragraph mark.
        /// </summary>
        private int Clamp(int position)
        {
            return Math.Max(0, Math.Min(position, document.Letters.Count - 1));
        }

        public int Start
        {
            get { return start; }
            set { start = Clamp(value); end = Math.Max(start, end); }
        }

        public int End
        {
            get { return end; }
            set { end = Clamp(value); start = Math.Min(start, end); }
        }

        public int StoryLength
        {
            get { return document.Letters.Count; }
        }

        public bool Active
        {
            get { return window.Active; }
        }

        public Range Range
        {
            get { return new Range(document, start, end); }
        }

        /// <summary>
        /// The stand-in reads no footnotes, so no selection holds any.
        /// </summary>
        public Footnotes Footnotes
        {
            get { return new Footnotes(); }
        }

        /// <summary>
        /// Set, the text takes the place of the selection, keeps the formatting of its first
        /// character (of the one before, when nothing is selected) and is selected.
        /// </summary>
        public string Text
        {
            get { return Range.Text; }
            set
            {
                Letter format = document.Letters[start < end || start == 0 ? start : start - 1];
                document.Replace(start, end, value.Select(c => format.With(c)).ToList());
                end = Clamp(start + value.Length);
            }
        }

        public void SetRange(int Start, int End)
        {
            start = Clamp(Start);
            end = Math.Max(start, Clamp(End));
        }

        public void TypeText(string Text)
        {
            this.Text = Text;
            start = end;
        }

        public void TypeBackspace()
        {
            if (start == end && start > 0) start--;
            document.Replace(start, end, new List<Letter>());
            end = start;
        }

        public void Copy()
        {
            clipboard = document.Letters.GetRange(start, end - start).Select(letter => letter.With(letter.Value)).ToList();
        }

        /// <summary>
        /// The copied characters keep their own formatting. As Word's smart cut and paste does,
        /// pasted text that begins a word is kept apart by a space from a character before it.
        /// </summary>
        public void PasteAndFormat(WdRecoveryType Type)
        {
            List<Letter> pasted = clipboard.Select(letter => letter.With(letter.Value)).ToList();
            if (start > 0 && pasted.Count > 0 && IsWordCharacter(pasted[0].Value) && !char.IsWhiteSpace(document.Letters[start - 1].Value))
                pasted.Insert(0, document.Letters[start - 1].With(' '));
            document.Replace(start, end, pasted);
            start = end = Clamp(start + pasted.Count);
        }

        public int MoveRight(ref object Unit, ref object Count, ref object Extend)
        {
            return Move((WdUnits)Unit, (int)Count);
        }

        public int MoveLeft(ref object Unit, ref object Count, ref object Extend)
        {
            return Move((WdUnits)Unit, -(int)Count);
        }

        /// <summary>
        /// Moves the insertion point by count units (to the left when negative). A selection first
        /// collapses to its end on that side, which counts as one unit; returns the units moved.
        /// </summary>
        private int Move(WdUnits unit, int count)
        {
            int step = Math.Sign(count), moved = 0;
            if (start < end && step != 0)
            {
                start = end = step > 0 ? end : start;
                moved++;
            }
            for (; moved < Math.Abs(count); moved++)
            {
                int position = Clamp(unit == WdUnits.wdWord ? WordEdge(start, step) : start + step);
                if (position == start) break;
                start = end = position;
            }
            return moved;
        }

        /// <summary>
        /// The start of the next word (step 1) or of this or the previous one (step -1). A word is a
        /// run of letters, digits and points, or one other character, with the spaces after it.
        /// </summary>
        private int WordEdge(int position, int step)
        {
            List<Letter> letters = document.Letters;
            if (step > 0)
            {
                if (position >= letters.Count - 1) return position;
                if (!IsWordCharacter(letters[position].Value)) position++;
                else while (IsWordCharacter(letters[position].Value)) position++;
                while (letters[position].Value == ' ') position++;
            }
            else
            {
                while (position > 0 && letters[position - 1].Value == ' ') position--;
                if (position > 0 && !IsWordCharacter(letters[position - 1].Value)) position--;
                else while (position > 0 && IsWordCharacter(letters[position - 1].Value)) position--;
            }
            return position;
        }

        private static bool IsWordCharacter(char c)
        {
            return char.IsLetterOrDigit(c) || CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark;
        }
    }

    public class Footnotes : IEnumerable
    {
        public IEnumerator GetEnumerator()
        {
            return Enumerable.Empty<Footnote>().GetEnumerator();
        }
    }

    public class Footnote
    {
        public Range Range { get; }
    }

    /// <summary>
    /// The document's only window, with one pane. Sizes are in points, as Word gives them.
    /// </summary>
    public class Window
    {
        private readonly DocumentClass document;
        private readonly System.Drawing.Rectangle screen;
        private int width;
        private int height;
        private int left;

        internal Window(DocumentClass document)
        {
            this.document = document;
            Selection = new Selection(this, document);
            Panes = new Panes(this);
            System.Drawing.Rectangle area = Screen.PrimaryScreen.WorkingArea;
            screen = new System.Drawing.Rectangle(area.Left * 3 / 4, area.Top * 3 / 4, area.Width * 3 / 4, area.Height * 3 / 4);
            width = screen.Width;
            height = screen.Height;
            left = screen.Left;
        }

        public Document Document
        {
            get { return document; }
        }

        public Selection Selection { get; }

        public Panes Panes { get; }

        public WdWindowState WindowState { get; set; }

        public int Width
        {
            get { return WindowState == WdWindowState.wdWindowStateMaximize ? screen.Width : width; }
            set { width = value; }
        }

        public int Height
        {
            get { return WindowState == WdWindowState.wdWindowStateMaximize ? screen.Height : height; }
            set { height = value; }
        }

        public int Left
        {
            get { return WindowState == WdWindowState.wdWindowStateMaximize ? screen.Left : left; }
            set { left = value; }
        }

        /// <summary>
        /// The window of its application's active document.
        /// </summary>
        public bool Active
        {
            get { return document.Owner != null && document.Owner.OpenDocuments.LastOrDefault() == document; }
        }

        /// <summary>
        /// Makes the document the active one of its application.
        /// </summary>
        public void SetFocus()
        {
            if (document.Owner == null) return;
            document.Owner.OpenDocuments.Remove(document);
            document.Owner.OpenDocuments.Add(document);
        }

        /// <summary>
        /// The stand-in shows no window, so nothing scrolls; a range of another document is refused
        /// as Word refuses it.
        /// </summary>
        public void ScrollIntoView(object Obj, ref object Start)
        {
            if (!(Obj is Range range) || range.Document != document) throw new COMException("Type mismatch.");
        }

        /// <summary>
        /// Closes the document without saving (WordFile always passes wdDoNotSaveChanges).
        /// </summary>
        public void Close(ref object SaveChanges, ref object RouteDocument)
        {
            document.Owner?.OpenDocuments.Remove(document);
        }
    }

    public class Panes
    {
        private readonly Window window;

        internal Panes(Window window)
        {
            this.window = window;
        }

        public int Count
        {
            get { return 1; }
        }

        /// <summary>
        /// Positions start at 1.
        /// </summary>
        public Pane this[int Index]
        {
            get
            {
                if (Index != 1) throw new COMException("The requested member of the collection does not exist.");
                return new Pane(window);
            }
        }
    }

    public class Pane
    {
        private readonly Window window;

        internal Pane(Window window)
        {
            this.window = window;
        }

        public Selection Selection
        {
            get { return window.Selection; }
        }
    }
}
