// Stand-in for Adobe InDesign's automation objects: the members InDesignFile calls, on one document
// whose story is the UTF-8 text file named by the environment variable INDESIGN_DOCUMENT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace InDesign
{
    [Guid("081242DD-9F9A-41DF-AE7D-A9491658D3C5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface Application
    {
        Document ActiveDocument { get; }

        object Open(object From, bool ShowingWindow = true);
    }

    [Guid("22CD03DD-A437-4340-9ADE-6ED2DCFC7EB9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface Document
    {
        string Name { get; }

        string FullName { get; }

        /// <summary>
        /// A VARIANT, as InDesign's selection is: the selected object at a 1-based position.
        /// </summary>
        dynamic Selection(int Index);

        void Undo();

        void Save(object To, bool Stationery, object VersionComments, bool ForceSave);
    }

    [Guid("62F63C8F-08D6-4ADB-9922-37244EED3870")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface Story
    {
        string Contents { get; }

        Words Words { get; }
    }

    [Guid("3372FC83-442E-45F4-A6A7-EB66B1B97945")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface Words
    {
        int Count { get; }

        /// <summary>
        /// Positions start at 1.
        /// </summary>
        Word this[int Index] { get; }
    }

    [Guid("29F2CCF9-1FCA-41EE-9726-768B41F4564C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface Word
    {
        string Contents { get; set; }

        /// <summary>
        /// 1-based position of the word's first character in its story.
        /// </summary>
        int Index { get; }

        void Select(idSelectionOptions ExistingSelection);
    }

    public enum idSelectionOptions
    {
        idReplaceWith
    }

    /// <summary>
    /// The running InDesign that Activator.CreateInstance connects to. Like the real one it is a single
    /// application, so the document it opened stays open, with its unsaved changes, for every connection.
    /// </summary>
    [ProgId("InDesign.Application")]
    public class ApplicationClass : Application
    {
        private static DocumentClass openDocument;

        public Document ActiveDocument
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("INDESIGN_DOCUMENT");
                if (string.IsNullOrEmpty(path))
                    throw new COMException("No documents are open.");
                if (openDocument == null || openDocument.FullName != Path.GetFullPath(path))
                    openDocument = new DocumentClass(Path.GetFullPath(path));
                return openDocument;
            }
        }

        /// <summary>
        /// Opens the file, which becomes the active document: the one INDESIGN_DOCUMENT names.
        /// </summary>
        public object Open(object From, bool ShowingWindow = true)
        {
            string path = Path.GetFullPath((string)From);
            if (openDocument == null || openDocument.FullName != path)
                openDocument = new DocumentClass(path);
            Environment.SetEnvironmentVariable("INDESIGN_DOCUMENT", path);
            return openDocument;
        }
    }

    public class DocumentClass : Document
    {
        private readonly StoryClass story;
        private readonly Stack<KeyValuePair<string, int>> undoStack = new Stack<KeyValuePair<string, int>>();

        /// <summary>
        /// 0-based offset of the insertion point in the story's text.
        /// </summary>
        internal int InsertionOffset;

        public DocumentClass(string fullName)
        {
            FullName = fullName;
            story = new StoryClass(this, File.ReadAllText(fullName));
        }

        public string Name { get { return Path.GetFileName(FullName); } }

        public string FullName { get; private set; }

        public dynamic Selection(int Index)
        {
            if (Index != 1)
                throw new COMException("Invalid value for parameter 'Index'.");
            return new InsertionPoint(InsertionOffset + 1, story);
        }

        /// <summary>
        /// Replaces the text from start, length characters long, keeping what was before for Undo.
        /// </summary>
        internal void Replace(int start, int length, string text)
        {
            undoStack.Push(new KeyValuePair<string, int>(story.Contents, InsertionOffset));
            story.Contents = story.Contents.Substring(0, start) + text + story.Contents.Substring(start + length);
            if (InsertionOffset >= start + length)
                InsertionOffset += text.Length - length;
        }

        public void Undo()
        {
            if (undoStack.Count == 0)
                return;
            KeyValuePair<string, int> before = undoStack.Pop();
            story.Contents = before.Key;
            InsertionOffset = before.Value;
        }

        /// <summary>
        /// Saves the document into its own file (the program passes no other place).
        /// </summary>
        public void Save(object To, bool Stationery, object VersionComments, bool ForceSave)
        {
            File.WriteAllText(FullName, story.Contents);
        }
    }

    /// <summary>
    /// What Selection(1) holds: the insertion point, at a 1-based Index of its story.
    /// </summary>
    public class InsertionPoint
    {
        public InsertionPoint(int index, Story parentStory)
        {
            Index = index;
            ParentStory = parentStory;
        }

        public int Index { get; private set; }

        public Story ParentStory { get; private set; }
    }

    public class StoryClass : Story
    {
        internal readonly DocumentClass Owner;

        public StoryClass(DocumentClass document, string contents)
        {
            Owner = document;
            Contents = contents;
        }

        public string Contents { get; internal set; }

        public Words Words { get { return new WordsClass(this); } }
    }

    /// <summary>
    /// The story's words as they are now: the runs of text between white space.
    /// </summary>
    public class WordsClass : Words
    {
        private readonly List<WordClass> words = new List<WordClass>();

        public WordsClass(StoryClass story)
        {
            foreach (Match match in Regex.Matches(story.Contents, @"\S+"))
                words.Add(new WordClass(story, match.Index, match.Value.Length));
        }

        public int Count { get { return words.Count; } }

        public Word this[int Index] { get { return words[Index - 1]; } }
    }

    public class WordClass : Word
    {
        private readonly StoryClass story;
        private readonly int start;
        private int length;

        public WordClass(StoryClass story, int start, int length)
        {
            this.story = story;
            this.start = start;
            this.length = length;
        }

        public string Contents
        {
            get { return story.Contents.Substring(start, length); }
            set
            {
                story.Owner.Replace(start, length, value);
                length = value.Length;
            }
        }

        public int Index { get { return start + 1; } }

        public void Select(idSelectionOptions ExistingSelection)
        {
            story.Owner.InsertionOffset = start;
        }
    }
}
