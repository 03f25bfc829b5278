// Stand-in for Microsoft Excel's automation objects: the Excel declarations that
// src/Microsoft/Office/Interop/Excel/MsExcelWords.cs lacks, and managed classes behind them that
// read and write a workbook file in Excel's "XML Spreadsheet 2003" format. `new Application()`
// builds ApplicationClass (CoClass), which installs the COM stand-in (stubs/ComStandIn.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [CoClass(typeof(ApplicationClass))]
    public interface Application : _Application
    {
    }

    [ComImport]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    public interface Workbook : _Workbook
    {
    }

    /// <summary>
    /// The worksheets of a workbook, in their order in the file.
    /// </summary>
    [ComImport]
    [Guid("000208D7-0000-0000-C000-000000000046")]
    public interface Sheets : IEnumerable
    {
    }

    /// <summary>
    /// A rectangle of cells. Rows counts rows, Count counts what the range holds (cells, or rows
    /// for Rows); [row, column] is one cell counted from the range's top left corner, 1-based.
    /// </summary>
    [ComImport]
    [Guid("00020846-0000-0000-C000-000000000046")]
    public interface Range
    {
        Range Rows { get; }

        int Count { get; }

        Range Cells { get; }

        Range this[object RowIndex, object ColumnIndex] { get; }

        /// <summary>
        /// One cell gives its value, several a 1-based object[rows, columns]: numbers as double,
        /// text as string, bool, empty cells null.
        /// </summary>
        object Value2 { get; }

        /// <summary>
        /// An array (of any lower bounds) fills the range from its top left cell.
        /// </summary>
        object Value { set; }

        void Delete([Optional] object Shift);
    }

    class ApplicationClass : Application
    {
        readonly WorkbooksClass _workbooks;

        public ApplicationClass()
        {
            Nikkud.ComStandIn.Install();
            _workbooks = new WorkbooksClass();
        }

        public Workbooks Workbooks
        {
            get { return _workbooks; }
        }

        /// <summary>
        /// Closes every workbook without saving.
        /// </summary>
        public void Quit()
        {
            _workbooks.Close();
        }

        /// <summary>
        /// Excel's own error for a bad argument or a file it cannot open.
        /// </summary>
        internal static COMException Error(string pMessage)
        {
            return new COMException(pMessage, unchecked((int)0x800A03EC));
        }
    }

    class WorkbooksClass : Workbooks
    {
        readonly List<WorkbookClass> _open = new List<WorkbookClass>();
        int _blankCount;

        /// <summary>
        /// A blank workbook of one empty sheet, not tied to any file.
        /// </summary>
        public Workbook Add(object Template)
        {
            var workbook = new WorkbookClass(this, null, "Book" + (++_blankCount), null);
            workbook.AddSheet(new WorksheetClass("Sheet1", null));
            _open.Add(workbook);
            return workbook;
        }

        public void Close()
        {
            _open.Clear();
        }

        internal void Remove(WorkbookClass pWorkbook)
        {
            _open.Remove(pWorkbook);
        }

        public int Count
        {
            get { return _open.Count; }
        }

        public Workbook this[object Index]
        {
            get
            {
                int position = Convert.ToInt32(Index);
                if (position < 1 || position > _open.Count)
                    throw new COMException("Invalid index.", unchecked((int)0x8002000B));
                return _open[position - 1];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _open.GetEnumerator();
        }

        /// <summary>
        /// Reads the file; the password and the other options are not used.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            if (!File.Exists(Filename))
                throw ApplicationClass.Error("'" + Filename + "' could not be found. Check the spelling of the file name, and verify that the file location is correct.");

            XDocument document;
            try
            {
                using (var stream = File.OpenRead(Filename))
                    document = XDocument.Load(stream, LoadOptions.PreserveWhitespace);
            }
            catch (XmlException ex)
            {
                throw ApplicationClass.Error("Excel cannot open the file '" + Path.GetFileName(Filename) + "' because the file format or file extension is not valid. " + ex.Message);
            }

            var workbook = new WorkbookClass(this, Filename, Path.GetFileName(Filename), document);
            foreach (XElement sheet in document.Root.Elements(WorkbookClass.Ss + "Worksheet"))
                workbook.AddSheet(new WorksheetClass((string)sheet.Attribute(WorkbookClass.Ss + "Name"), sheet));
            _open.Add(workbook);
            return workbook;
        }
    }

    class WorkbookClass : Workbook
    {
        internal static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        readonly WorkbooksClass _owner;
        readonly string _path;
        readonly string _name;
        readonly XDocument _document;
        readonly SheetsClass _sheets = new SheetsClass();

        public WorkbookClass(WorkbooksClass pOwner, string pPath, string pName, XDocument pDocument)
        {
            _owner = pOwner;
            _path = pPath;
            _name = pName;
            _document = pDocument;
        }

        internal void AddSheet(WorksheetClass pSheet)
        {
            _sheets.List.Add(pSheet);
        }

        public Sheets Sheets
        {
            get { return _sheets; }
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// SaveChanges true saves a workbook read from a file before closing it; false or
        /// missing closes it as it is on disk.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges && _path != null)
                Save();
            _owner.Remove(this);
        }

        /// <summary>
        /// Writes every sheet's cells back into its Worksheet element (a new Table) and the whole
        /// document over the file.
        /// </summary>
        public void Save()
        {
            foreach (WorksheetClass sheet in _sheets.List)
                sheet.WriteTo(_document.Root);

            // With the default namespace declared last the writer names the elements without the
            // ss: prefix, as Excel writes them.
            XAttribute defaultNamespace = _document.Root.Attribute("xmlns");
            if (defaultNamespace != null)
            {
                defaultNamespace.Remove();
                _document.Root.Add(defaultNamespace);
            }
            using (XmlWriter writer = XmlWriter.Create(File.Create(_path), new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = true }))
                _document.Save(writer);
        }
    }

    class SheetsClass : Sheets
    {
        internal readonly List<WorksheetClass> List = new List<WorksheetClass>();

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    class WorksheetClass : _Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;

        XElement _element;

        /// <summary>
        /// Cells that hold a value, by row and then by column (both 1-based).
        /// </summary>
        internal readonly SortedDictionary<int, SortedDictionary<int, object>> Rows = new SortedDictionary<int, SortedDictionary<int, object>>();

        public WorksheetClass(string pName, XElement pElement)
        {
            Name = pName;
            _element = pElement;
            XElement table = pElement == null ? null : pElement.Element(WorkbookClass.Ss + "Table");
            if (table == null)
                return;

            // A Row or Cell without ss:Index follows the one before it.
            int row = 0;
            foreach (XElement rowElement in table.Elements(WorkbookClass.Ss + "Row"))
            {
                row = IndexOf(rowElement, row + 1);
                int column = 0;
                foreach (XElement cell in rowElement.Elements(WorkbookClass.Ss + "Cell"))
                {
                    column = IndexOf(cell, column + 1);
                    XElement data = cell.Element(WorkbookClass.Ss + "Data");
                    if (data != null)
                        SetCell(row, column, ReadData(data));
                }
            }
        }

        static int IndexOf(XElement pElement, int pNext)
        {
            XAttribute index = pElement.Attribute(WorkbookClass.Ss + "Index");
            return index == null ? pNext : int.Parse(index.Value, CultureInfo.InvariantCulture);
        }

        static object ReadData(XElement pData)
        {
            switch ((string)pData.Attribute(WorkbookClass.Ss + "Type"))
            {
                case "Number":
                    return double.Parse(pData.Value, CultureInfo.InvariantCulture);
                case "Boolean":
                    return pData.Value.Trim() == "1";
                default:
                    return pData.Value;
            }
        }

        /// <summary>
        /// Stores a value as Excel keeps it: numbers (and enums) as double, an empty text or null
        /// as an empty cell.
        /// </summary>
        internal void SetCell(int pRow, int pColumn, object pValue)
        {
            if (pValue is string && (string)pValue == "")
                pValue = null;
            else if (pValue != null && !(pValue is string) && !(pValue is bool))
                pValue = Convert.ToDouble(pValue, CultureInfo.InvariantCulture);

            SortedDictionary<int, object> cells;
            if (pValue == null)
            {
                if (Rows.TryGetValue(pRow, out cells) && cells.Remove(pColumn) && cells.Count == 0)
                    Rows.Remove(pRow);
                return;
            }
            if (!Rows.TryGetValue(pRow, out cells))
                Rows[pRow] = cells = new SortedDictionary<int, object>();
            cells[pColumn] = pValue;
        }

        internal object GetCell(int pRow, int pColumn)
        {
            SortedDictionary<int, object> cells;
            object value;
            if (Rows.TryGetValue(pRow, out cells) && cells.TryGetValue(pColumn, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Puts the cells into the sheet's element as a new Table, one Row a line (ss:Index where a
        /// row or cell is skipped), keeping the rest of the element.
        /// </summary>
        internal void WriteTo(XElement pWorkbook)
        {
            if (_element == null)
            {
                _element = new XElement(WorkbookClass.Ss + "Worksheet");
                pWorkbook.Add(_element);
            }
            _element.SetAttributeValue(WorkbookClass.Ss + "Name", Name);

            var table = new XElement(WorkbookClass.Ss + "Table");
            int lastRow = 0;
            foreach (KeyValuePair<int, SortedDictionary<int, object>> row in Rows)
            {
                var rowElement = new XElement(WorkbookClass.Ss + "Row");
                if (row.Key != lastRow + 1)
                    rowElement.SetAttributeValue(WorkbookClass.Ss + "Index", row.Key);
                int lastColumn = 0;
                foreach (KeyValuePair<int, object> cell in row.Value)
                {
                    var cellElement = new XElement(WorkbookClass.Ss + "Cell");
                    if (cell.Key != lastColumn + 1)
                        cellElement.SetAttributeValue(WorkbookClass.Ss + "Index", cell.Key);
                    string type, text;
                    if (cell.Value is bool)
                    {
                        type = "Boolean";
                        text = (bool)cell.Value ? "1" : "0";
                    }
                    else if (cell.Value is double)
                    {
                        type = "Number";
                        text = ((double)cell.Value).ToString("R", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        type = "String";
                        text = (string)cell.Value;
                    }
                    cellElement.Add(new XElement(WorkbookClass.Ss + "Data", new XAttribute(WorkbookClass.Ss + "Type", type), text));
                    rowElement.Add(cellElement);
                    lastColumn = cell.Key;
                }
                table.Add(new XText("\n   "), rowElement);
                lastRow = row.Key;
            }
            table.Add(new XText("\n  "));

            XElement oldTable = _element.Element(WorkbookClass.Ss + "Table");
            if (oldTable != null)
                oldTable.ReplaceWith(table);
            else
                _element.AddFirst(table);
        }

        public string Name { get; set; }

        public Range Cells
        {
            get { return new RangeClass(this, 1, 1, MaxRows, MaxColumns, false); }
        }

        /// <summary>
        /// The rectangle from one corner range to the other (Cell2 missing: Cell1 alone).
        /// </summary>
        public Range this[object Cell1, object Cell2]
        {
            get
            {
                var first = Cell1 as RangeClass;
                var second = Cell2 as RangeClass ?? first;
                if (first == null)
                    throw ApplicationClass.Error("Exception from HRESULT: 0x800A03EC");
                return new RangeClass(this, Math.Min(first.Top, second.Top), Math.Min(first.Left, second.Left),
                    Math.Max(first.Bottom, second.Bottom), Math.Max(first.Right, second.Right), false);
            }
        }

        /// <summary>
        /// From A1 to the last row and the last column that hold a value; A1 alone when the sheet
        /// is empty.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int lastRow = Rows.Count == 0 ? 1 : Rows.Keys.Last();
                int lastColumn = Rows.Count == 0 ? 1 : Rows.Values.Max(cells => cells.Keys.Last());
                return new RangeClass(this, 1, 1, lastRow, lastColumn, false);
            }
        }
    }

    class RangeClass : Range
    {
        readonly WorksheetClass _sheet;
        readonly bool _countsRows;
        internal readonly int Top, Left, Bottom, Right;

        public RangeClass(WorksheetClass pSheet, int pTop, int pLeft, int pBottom, int pRight, bool pCountsRows)
        {
            _sheet = pSheet;
            Top = pTop;
            Left = pLeft;
            Bottom = pBottom;
            Right = pRight;
            _countsRows = pCountsRows;
        }

        public Range Rows
        {
            get { return new RangeClass(_sheet, Top, Left, Bottom, Right, true); }
        }

        public int Count
        {
            get { return _countsRows ? Bottom - Top + 1 : (Bottom - Top + 1) * (Right - Left + 1); }
        }

        public Range Cells
        {
            get { return new RangeClass(_sheet, Top, Left, Bottom, Right, false); }
        }

        public Range this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = Top + Convert.ToInt32(RowIndex) - 1;
                int column = Left + Convert.ToInt32(ColumnIndex) - 1;
                if (row < 1 || row > WorksheetClass.MaxRows || column < 1 || column > WorksheetClass.MaxColumns)
                    throw ApplicationClass.Error("Exception from HRESULT: 0x800A03EC");
                return new RangeClass(_sheet, row, column, row, column, false);
            }
        }

        public object Value2
        {
            get
            {
                if (Top == Bottom && Left == Right)
                    return _sheet.GetCell(Top, Left);

                Array values = Array.CreateInstance(typeof(object), new[] { Bottom - Top + 1, Right - Left + 1 }, new[] { 1, 1 });
                for (int row = Top; row <= Bottom; row++)
                    for (int column = Left; column <= Right; column++)
                        values.SetValue(_sheet.GetCell(row, column), row - Top + 1, column - Left + 1);
                return values;
            }
        }

        public object Value
        {
            set
            {
                var values = (Array)value;
                int firstRow = values.GetLowerBound(0), firstColumn = values.GetLowerBound(1);
                for (int row = 0; row <= Bottom - Top && row < values.GetLength(0); row++)
                    for (int column = 0; column <= Right - Left && column < values.GetLength(1); column++)
                        _sheet.SetCell(Top + row, Left + column, values.GetValue(firstRow + row, firstColumn + column));
            }
        }

        /// <summary>
        /// Empties the cells of the range.
        /// </summary>
        public void Delete(object Shift)
        {
            foreach (int row in _sheet.Rows.Keys.Where(r => r >= Top && r <= Bottom).ToList())
                foreach (int column in _sheet.Rows[row].Keys.Where(c => c >= Left && c <= Right).ToList())
                    _sheet.SetCell(row, column, null);
        }
    }
}
