/*
 * Declares, as COM interfaces, the part of the Excel object model the program calls. The
 * application exposes its Workbooks collection and Quit. The collection adds, opens, counts,
 * indexes and closes workbooks. A workbook can be closed and saved, and gives its Name and Sheets.
 * A worksheet gives its name, its Cells, a range by address and its UsedRange. Each interface
 * carries ComImport, a Guid and TypeIdentifier, so the runtime matches it by GUID with the same
 * interface declared in another assembly rather than treating it as a separate type. Every member
 * is called through the DispId on its accessor or method, so those numbers and the member shapes
 * must stay exactly as they are.
 */
namespace Microsoft.Office.Interop.Excel
{
  /// <summary>
  /// _Application names _Default as its default member, and its Workbooks getter hands back the
  /// collection marshalled as a COM interface pointer.
  /// </summary>
  [System.Runtime.InteropServices.ComImport]
  [System.Runtime.InteropServices.Guid("000208D5-0000-0000-C000-000000000046")]
  [System.Runtime.InteropServices.TypeIdentifier]
  [System.Reflection.DefaultMember("_Default")]
  public interface _Application
  {
    Microsoft.Office.Interop.Excel.Workbooks Workbooks
    {
      [System.Runtime.InteropServices.DispId(572)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }

    /// <summary>
    /// Quit asks the Excel application itself to end, so any work through Workbooks or _Workbook
    /// belongs before this call.
    /// </summary>
    [System.Runtime.InteropServices.DispId(302)]
    void Quit();
  }

  /// <summary>
  /// Workbooks derives from IEnumerable, so a foreach can walk the open workbooks as well as index
  /// them.
  /// </summary>
  [System.Runtime.InteropServices.ComImport]
  [System.Runtime.InteropServices.Guid("000208DB-0000-0000-C000-000000000046")]
  [System.Runtime.InteropServices.TypeIdentifier]
  public interface Workbooks : System.Collections.IEnumerable
  {
    /// <summary>
    /// LCIDConversion(1) makes the runtime pass the locale ID as the second unmanaged argument,
    /// after Template. Template is sent as a VARIANT and, being marked Optional, may be left out.
    /// </summary>
    [System.Runtime.InteropServices.DispId(181)]
    [System.Runtime.InteropServices.LCIDConversion(1)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    Microsoft.Office.Interop.Excel.Workbook Add([System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Template);

    /// <summary>
    /// Close on the collection declares no arguments, and LCIDConversion(0) makes the locale ID its
    /// only unmanaged argument.
    /// </summary>
    [System.Runtime.InteropServices.DispId(277)]
    [System.Runtime.InteropServices.LCIDConversion(0)]
    void Close();

    /// <summary>
    /// Count is the number of workbooks open in this application instance.
    /// </summary>
    int Count
    {
      [System.Runtime.InteropServices.DispId(118)]
      get;
    }

    /// <summary>
    /// IndexerName("_Default") together with DispId(0) binds this C# indexer to the collection's
    /// default member. Index goes over as a VARIANT, so Excel can take either a 1-based position or
    /// a workbook name.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("_Default")]
    Microsoft.Office.Interop.Excel.Workbook this[[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index]
    {
      [System.Runtime.InteropServices.DispId(0)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }

    /// <summary>
    /// Open sends Filename as a BSTR and the other fourteen arguments as optional VARIANTs.
    /// LCIDConversion(15) counts all fifteen parameters, so the locale ID is appended as the
    /// sixteenth unmanaged argument; dropping or adding a parameter without changing that index
    /// would misplace it.
    /// </summary>
    [System.Runtime.InteropServices.LCIDConversion(15)]
    [System.Runtime.InteropServices.DispId(1923)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    Microsoft.Office.Interop.Excel.Workbook Open(
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Filename,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object UpdateLinks,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ReadOnly,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Format,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Password,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object WriteResPassword,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object IgnoreReadOnlyRecommended,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Origin,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Delimiter,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Editable,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Notify,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Converter,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object AddToMru,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Local,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object CorruptLoad);
  }

  /// <summary>
  /// Declares the four workbook members used: Close, Save, Name and Sheets.
  /// </summary>
  [System.Runtime.InteropServices.ComImport]
  [System.Runtime.InteropServices.Guid("000208DA-0000-0000-C000-000000000046")]
  [System.Runtime.InteropServices.TypeIdentifier]
  public interface _Workbook
  {
    /// <summary>
    /// The three optional VARIANT arguments are followed by the locale ID, which LCIDConversion(3)
    /// places at index 3, right after RouteWorkbook.
    /// </summary>
    [System.Runtime.InteropServices.DispId(277)]
    [System.Runtime.InteropServices.LCIDConversion(3)]
    void Close(
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object SaveChanges,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Filename,
      [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object RouteWorkbook);

    /// <summary>
    /// Save writes the workbook back to its current file and takes only the locale ID, placed first
    /// by LCIDConversion(0).
    /// </summary>
    [System.Runtime.InteropServices.LCIDConversion(0)]
    [System.Runtime.InteropServices.DispId(283)]
    void Save();

    /// <summary>
    /// Name is the workbook's file name without its folder.
    /// </summary>
    string Name
    {
      [System.Runtime.InteropServices.DispId(110)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
    }

    Microsoft.Office.Interop.Excel.Sheets Sheets
    {
      [System.Runtime.InteropServices.DispId(485)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
  }

  [System.Runtime.InteropServices.ComImport]
  [System.Runtime.InteropServices.Guid("000208D8-0000-0000-C000-000000000046")]
  [System.Runtime.InteropServices.TypeIdentifier]
  public interface _Worksheet
  {
    /// <summary>
    /// Name has both a getter and a setter under the same DispId(110), so a worksheet can be
    /// renamed through this property. The string travels as a BSTR in each direction.
    /// </summary>
    string Name
    {
      [System.Runtime.InteropServices.DispId(110)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      get;
      [System.Runtime.InteropServices.DispId(110)]
      [param: System.Runtime.InteropServices.In]
      [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// Cells returns a Range covering every cell of the sheet.
    /// </summary>
    Microsoft.Office.Interop.Excel.Range Cells
    {
      [System.Runtime.InteropServices.DispId(238)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }

    /// <summary>
    /// IndexerName("Range") exposes Excel's Range property as a C# indexer taking one or two
    /// VARIANT corners. With Cell2 optional, sheet["A1"] or sheet["A1", "C3"] each yield a Range.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Range")]
    Microsoft.Office.Interop.Excel.Range this[[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Cell1, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Cell2]
    {
      [System.Runtime.InteropServices.DispId(197)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }

    /// <summary>
    /// UsedRange is the rectangle from the first to the last cell in use, so its size tells how far
    /// the sheet's data extends. The locale ID is its only unmanaged argument.
    /// </summary>
    Microsoft.Office.Interop.Excel.Range UsedRange
    {
      [System.Runtime.InteropServices.LCIDConversion(0)]
      [System.Runtime.InteropServices.DispId(412)]
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
  }
}
