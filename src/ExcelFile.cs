/*
 * Saves the program's word, root and pattern tables into an existing Excel workbook and loads them
 * back, driving Excel through COM interop. SaveOnDisk walks the workbook's sheets and, by sheet
 * name, turns the matching list into a 2-D object array that replaces the sheet's contents in one
 * write. LoadDataBase walks the same sheets and rebuilds records into a DatabaseStruct; it also
 * reads the Tanach text, book list and messages, which SaveOnDisk leaves untouched. The column
 * order of each sheet is shared by both methods, so a change on one side must be mirrored on the
 * other. Before loading, IsDatabaseOpen and KillExcelProcess close the file in any Excel instance
 * already running, and COM objects are released explicitly so the Excel process can exit.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;



namespace Nikkud
{
    class ExcelFile
    {
        /// <summary>
        /// The path is built from the process's current working directory, not the executable's
        /// folder, so it changes if the working directory does; for example, a working directory D
        /// gives D\NikkudDataBase.dgl.
        /// </summary>
        public static string GetFileName()
        {
            return Directory.GetCurrentDirectory() + "\\" + GetShortFileName();
        }

        /// <summary>
        /// Also used by IsDatabaseOpen and KillExcelProcess to recognise the workbook by its Name,
        /// so the path and that check always agree.
        /// </summary>
        static string GetShortFileName()
        {
            return "NikkudDataBase.dgl";
        }


        /// <summary>
        /// Each list is written only to the sheet whose name matches its case below; a list with no
        /// matching sheet in the workbook is not written at all. Any failure shuts Excel down and
        /// is rethrown to the caller.
        /// </summary>
        public void SaveOnDisk(List<WordsRecord> pAllWords, List<ShoreshRecord> pAllShorashim, List<MishkalRecord> pAllMishkalim,
          List<NounMishkalRecord> pAllNounMishkals, List<NounMishkalShoreshRecord> pAllNounMishkalShoresh, List<DetailNounRecord> pAllDetailNouns,
          List<NormalNounRecord> pAllNormalNouns, List<MuqqafotRecord> pAllMuqqafots)
        {
            var fileName = GetFileName();
            var dateFormatter = new DateFormatter();
            object misValue = System.Reflection.Missing.Value;
            // A new Excel instance is started for every save and is quit at the end of both the
            // success path and the failure path.
            Application excel = new Application();
            Workbook newWorkbook = null;


            try
            {
                // Open needs the file to exist already: sheets are never created here, only
                // refilled, so the workbook must already contain a sheet for every table to be
                // saved.
                newWorkbook = excel.Workbooks.Open(fileName, misValue, misValue, misValue, "WORKBOOK_PASSWORD", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                object[,] arr = null;


                // Sheets are matched by exact, case-sensitive name. Sheets with no case here, such
                // as the Tanach and Messages sheets that LoadDataBase reads, fall to the default
                // case and are left as they are.
                foreach (_Worksheet sheet in newWorkbook.Sheets)
                {
                    switch (sheet.Name)
                    {
                        case "Shorashim":
                            // Rows map to array row i and columns 0..5 here; they come back in
                            // LoadDataBase as GetValue(i+1, 1..6), so column k of this array is
                            // column k+1 there.
                            arr = new object[pAllShorashim.Count, 6];
                            for (int i = 0; i < pAllShorashim.Count; i++)
                            {
                                // Binyan lists are stored as whatever single value
                                // BinyanimToNumbers returns, and the loader turns that cell back
                                // with NumbersToBinyanim; only the Binyan of each active entry is
                                // kept, not its position.
                                var invalidBinyans = Tesura.BinyanimToNumbers(pAllShorashim[i].InvalidBinyans);
                                var activeBinyans = Tesura.BinyanimToNumbers(pAllShorashim[i].ActiveBinyans.Select(x => x.Binyan).ToList());

                                arr[i, 0] = pAllShorashim[i].ID;
                                arr[i, 1] = pAllShorashim[i].Shoresh;
                                // Enums are stored as their integer values and cast back on load,
                                // so renumbering Gizra, Zeman, Binyan, Guf or NounGizra would
                                // change the meaning of data already on disk.
                                arr[i, 2] = (int)pAllShorashim[i].gizra;
                                arr[i, 3] = invalidBinyans;
                                // Dates in most sheets go through GetNowDate here and come back
                                // through SetDate on the cell's text; the NounMishkalShoresh and
                                // Muqqafot sheets use the DateToLong/LongToDate pair instead.
                                arr[i, 4] = dateFormatter.GetNowDate(pAllShorashim[i].LastUpdated);
                                arr[i, 5] = activeBinyans;
                            }

                            break;
                        case "Mishkalim":
                            arr = new object[pAllMishkalim.Count, 9];
                            for (int i = 0; i < pAllMishkalim.Count; i++)
                            {
                                arr[i, 0] = pAllMishkalim[i].Id;
                                arr[i, 1] = pAllMishkalim[i].NotDotted;
                                arr[i, 2] = pAllMishkalim[i].Dotted;
                                arr[i, 3] = (int)pAllMishkalim[i].Zeman;
                                arr[i, 4] = (int)pAllMishkalim[i].Binyan;
                                arr[i, 5] = (int)pAllMishkalim[i].Guf;
                                arr[i, 6] = (int)pAllMishkalim[i].Gizra;
                                arr[i, 7] = (int)pAllMishkalim[i].Mussa;
                                arr[i, 8] = dateFormatter.GetNowDate(pAllMishkalim[i].LastUpdated);
                            }
                            break;
                        case "Words":
                            arr = new object[pAllWords.Count, 4];
                            for (int i = 0; i < pAllWords.Count; i++)
                            {
                                arr[i, 0] = pAllWords[i].Id;
                                arr[i, 1] = pAllWords[i].Word;
                                arr[i, 2] = pAllWords[i].DottedWord;
                                arr[i, 3] = dateFormatter.GetNowDate(pAllWords[i].LastUpdated);
                            }
                            break;
                        case "NounMishkals":
                            // FatherId is stored as a plain number in column 7 of the sheet; no
                            // check here ties it to an existing Id.
                            arr = new object[pAllNounMishkals.Count, 8];
                            for (int i = 0; i < pAllNounMishkals.Count; i++)
                            {
                                arr[i, 0] = pAllNounMishkals[i].Id;
                                arr[i, 1] = pAllNounMishkals[i].NotDotted;
                                arr[i, 2] = pAllNounMishkals[i].Dotted;
                                arr[i, 3] = (int)pAllNounMishkals[i].Guf;
                                arr[i, 4] = (int)pAllNounMishkals[i].Hattaya;
                                arr[i, 5] = (int)pAllNounMishkals[i].Gizra;
                                arr[i, 6] = pAllNounMishkals[i].FatherId;
                                arr[i, 7] = dateFormatter.GetNowDate(pAllNounMishkals[i].LastUpdated);
                            }
                            break;
                        case "NounMishkalShoresh":
                            // This sheet has no id column of its own: each row pairs a pattern id
                            // with a root id plus a numeric timestamp.
                            arr = new object[pAllNounMishkalShoresh.Count, 3];
                            for (int i = 0; i < pAllNounMishkalShoresh.Count; i++)
                            {
                                arr[i, 0] = pAllNounMishkalShoresh[i].MishkalId;
                                arr[i, 1] = pAllNounMishkalShoresh[i].ShoreshId;
                                // Stored as a long rather than through GetNowDate; the loader
                                // first tries to parse this column as a long and falls back if it
                                // cannot.
                                arr[i, 2] = dateFormatter.DateToLong(pAllNounMishkalShoresh[i].LastUpdated);
                            }
                            break;

                        case "DetailNouns":
                            // FamilyId is written as-is, and Gizra is written as an integer that
                            // the loader reads back as NounGizra.
                            arr = new object[pAllDetailNouns.Count, 7];
                            for (int i = 0; i < pAllDetailNouns.Count; i++)
                            {
                                arr[i, 0] = pAllDetailNouns[i].Id;
                                arr[i, 1] = pAllDetailNouns[i].Dotted;
                                arr[i, 2] = (int)pAllDetailNouns[i].Guf;
                                arr[i, 3] = (int)pAllDetailNouns[i].Hattaya;
                                arr[i, 4] = (int)pAllDetailNouns[i].Gizra;
                                arr[i, 5] = pAllDetailNouns[i].FamilyId;
                                arr[i, 6] = dateFormatter.GetNowDate(pAllDetailNouns[i].LastUpdated);
                            }
                            break;

                        case "NormalNouns":
                            arr = new object[pAllNormalNouns.Count, 6];
                            for (int i = 0; i < pAllNormalNouns.Count; i++)
                            {
                                arr[i, 0] = pAllNormalNouns[i].Id;
                                arr[i, 1] = pAllNormalNouns[i].Dotted;
                                arr[i, 2] = (int)pAllNormalNouns[i].Guf;
                                arr[i, 3] = (int)pAllNormalNouns[i].Gizra;
                                // Milel is a bool; Excel keeps it as a boolean cell and the loader
                                // reads it with Convert.ToBoolean.
                                arr[i, 4] = pAllNormalNouns[i].Milel;
                                arr[i, 5] = dateFormatter.GetNowDate(pAllNormalNouns[i].LastUpdated);
                            }
                            break;

                        case "Muqqafot":
                            // Muqqafot rows carry no id; the first three columns are strings and
                            // the fourth is the numeric timestamp.
                            arr = new object[pAllMuqqafots.Count, 4];
                            for (int i = 0; i < pAllMuqqafots.Count; i++)
                            {
                                arr[i, 0] = pAllMuqqafots[i].First;
                                arr[i, 1] = pAllMuqqafots[i].Second;
                                arr[i, 2] = pAllMuqqafots[i].SecondNotDotted;
                                arr[i, 3] = dateFormatter.DateToLong(pAllMuqqafots[i].LastUpdated);
                            }
                            break;

                        // arr must be reset here because it lives outside the loop; otherwise a
                        // sheet without a case would be overwritten with the previous sheet's
                        // data.
                        default:
                            arr = null;
                            break;
                    }

                    if (arr != null)
                    {
                        // The old contents are deleted before writing, so a table that has shrunk
                        // leaves no stale rows behind. An empty list leaves the sheet empty
                        // (Cells[0, n] would be invalid), and the loader reads it as no rows.
                        sheet.UsedRange.Delete();
                    }

                    if (arr != null && arr.GetLength(0) > 0)
                    {
                        var startCell = sheet.Cells[1, 1];
                        // The target range spans A1 to the cell at (rows, columns); for example,
                        // three Words give A1:D3.
                        var endCell = sheet.Cells[arr.GetLength(0), arr.GetLength(1)];
                        Microsoft.Office.Interop.Excel.Range writeRange = sheet[startCell, endCell];
                        // Assigning the whole 2-D array to Value writes every cell in one COM call
                        // instead of one call per cell.
                        writeRange.Value = arr;
                        Marshal.FinalReleaseComObject(writeRange);
                        Marshal.FinalReleaseComObject(startCell);
                        Marshal.FinalReleaseComObject(endCell);
                    }

                    // Releasing each sheet's wrapper as the loop goes drops the reference the
                    // process holds on it, which would otherwise keep Excel alive after Quit.
                    Marshal.FinalReleaseComObject(sheet);
                }

                // Saves to the same file that was opened, with the new contents of every matched
                // sheet.
                newWorkbook.Save();
                Workbooks workbooks = excel.Workbooks;
                // A new workbook is added and then closed; from here newWorkbook refers to that
                // new workbook, which is what the release after the try block acts on.
                newWorkbook = workbooks.Add(1);
                newWorkbook.Close(true, misValue, misValue);
                excel.Quit();
                GC.Collect();
                Marshal.FinalReleaseComObject(workbooks);

            }
            catch (Exception)
            {
                // The failure path runs the same shutdown as the success path, releases the
                // application as well, and then rethrows.
                Workbooks workbooks = excel.Workbooks;
                newWorkbook = workbooks.Add(1);
                newWorkbook.Close(true, misValue, misValue);
                excel.Quit();
                GC.Collect();
                Marshal.FinalReleaseComObject(workbooks);
                Marshal.FinalReleaseComObject(newWorkbook);
                Marshal.FinalReleaseComObject(excel);
                // The file was not saved: the caller is told, as a load error is.
                throw;
            }

            Marshal.FinalReleaseComObject(newWorkbook);
            Marshal.FinalReleaseComObject(excel);
        }

        /// <summary>
        /// Failures inside the main body are caught and handed back in ErrorMessage rather than
        /// thrown, so callers must check it. Tables read before the failing sheet stay filled in
        /// the returned value.
        /// </summary>
        public DatabaseStruct LoadDataBase()
        {
            object misValue = System.Reflection.Missing.Value;
            Application excel;
            Workbook workbook = null;
            DatabaseStruct dat = new DatabaseStruct();

            // This instance is separate from any Excel the user already has open; that one is
            // found and handled through IsDatabaseOpen.
            excel = new Application();

            try
            {

                // Opening the file while a running Excel instance already has it as its first
                // workbook would conflict, so it is closed there first.
                bool isOpen = IsDatabaseOpen();
                if (isOpen)
                    KillExcelProcess();

                var dateFormatter = new DateFormatter();
                // Same file and open arguments as SaveOnDisk; a missing file makes Open throw, and
                // the error lands in ErrorMessage.
                workbook = excel.Workbooks.Open(GetFileName(), misValue, misValue, misValue, "WORKBOOK_PASSWORD", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);


                foreach (_Worksheet sheet in workbook.Sheets)
                {
                    Microsoft.Office.Interop.Excel.Range usedRange = sheet.UsedRange;
                    // Rows count from the first used row, which is row 1 for sheets written by
                    // SaveOnDisk; any row in the used range, including a header, would be read as
                    // data.
                    int rows = usedRange.Rows.Count;

                    // Value2 of a multi-cell range comes back as a 1-based object[rows, cols],
                    // which is why every loop below runs i from 1 to rows and reads columns 1..n.
                    // A sheet whose used range is a single cell returns a scalar instead, and this
                    // cast then throws into the outer catch. An empty sheet (an empty list saved)
                    // gives null: no rows.
                    Array myvalues = (System.Array)usedRange.Cells.Value2;
                    if (myvalues == null)
                    {
                        // An empty 0×0 array makes the foreach loops run zero times and gives
                        // GetLength(1) = 0, so every case below sees an empty table.
                        myvalues = new object[0, 0];
                        rows = 0;
                    }

                    switch (sheet.Name)
                    {
                        case "Tanach":
                            dat.Tanach = new List<TanachMilla>();
                            dat.PesukimIndexes = new List<int> { 0 };
                            // foreach on a 2-D array visits cells row by row, left to right, so
                            // the words come in reading order across all columns; a blank cell
                            // inside the used range gives null, and ToString then throws.
                            foreach (var obj in myvalues)
                            {
                                var milla = new TanachMilla(obj.ToString());
                                dat.Tanach.Add(milla);

                                // PesukimIndexes starts at 0 and, after each word ending a verse,
                                // records the count so far, which is the index of the next verse's
                                // first word. Example: words A, B:, C, D: give [0, 2, 4].
                                if (milla.WithTeamim.EndsWith(":") || milla.WithTeamim.EndsWith("׃"))
                                    dat.PesukimIndexes.Add(dat.Tanach.Count);
                            }
                            break;

                        case "TanachCapitals":
                            dat.PesukimNumInCapitals = new List<int>();
                            // All cells are flattened in row order; Convert.ToInt32 turns a blank
                            // cell into 0 and rounds the double values Excel returns.
                            foreach (var obj in myvalues)
                                dat.PesukimNumInCapitals.Add(Convert.ToInt32(obj));
                            break;

                        case "TanachSefarim":
                            dat.BooksInTanach = new List<TanachBook>();
                            // Column 1 holds the book name and column 2 its chapter count.
                            for (int i = 1; i <= rows; i++)
                            {
                                TanachBook tan;
                                tan.Name = myvalues.GetValue(i, 1).ToString();
                                tan.CapitalsNum = Convert.ToInt32(myvalues.GetValue(i, 2));
                                dat.BooksInTanach.Add(tan);
                            }

                            break;
                        case "Shorashim":
                            dat.AllShorashim = new List<ShoreshRecord>();

                            // The column count of the used range decides whether the sixth column
                            // exists at all.
                            int columnsNum = myvalues.GetLength(1);

                            for (int i = 1; i <= rows; i++)
                            {
                                ShoreshRecord shoresh = new ShoreshRecord();
                                shoresh.ID = Convert.ToInt32(myvalues.GetValue(i, 1));
                                shoresh.Shoresh = myvalues.GetValue(i, 2).ToString();
                                shoresh.gizra = (Gizra)Convert.ToInt32(myvalues.GetValue(i, 3));
                                shoresh.InvalidBinyans = Tesura.NumbersToBinyanim(myvalues.GetValue(i, 4));
                                shoresh.LastUpdated = dateFormatter.SetDate(myvalues.GetValue(i, 5).ToString());
                                shoresh.ActiveBinyans = new List<ActiveBinyanOfShoresh>();

                                // A sheet with only five columns still loads, with an empty
                                // ActiveBinyans list.
                                if (columnsNum > 5)
                                {
                                    var activeBinyans = Tesura.NumbersToBinyanim(myvalues.GetValue(i, 6));
                                    // Each binyan is paired with its position j in the decoded
                                    // list, so the order in the cell is kept.
                                    for (int j = 0; j < activeBinyans.Count; j++)
                                        shoresh.ActiveBinyans.Add(new ActiveBinyanOfShoresh(activeBinyans[j], j));
                                }

                                dat.AllShorashim.Add(shoresh);
                            }

                            // Roots, patterns and words are sorted after loading; the other tables
                            // keep the order of their sheet rows.
                            ShoreshComparer sc = new ShoreshComparer();
                            dat.AllShorashim.Sort(sc);
                            break;

                        case "Mishkalim":
                            dat.AllMishkalim = new List<MishkalRecord>();

                            for (int i = 1; i <= rows; i++)
                            {
                                int id = Convert.ToInt32(myvalues.GetValue(i, 1));
                                string nonDotted = myvalues.GetValue(i, 2).ToString();
                                string dotted = myvalues.GetValue(i, 3).ToString();
                                // Pattern columns 4 to 8 are enum integers in the same order
                                // SaveOnDisk wrote them; column 8, the Mussa, is read as a Guf.
                                Zeman zeman = (Zeman)Convert.ToInt32((myvalues.GetValue(i, 4)));
                                Binyan binyan = (Binyan)Convert.ToInt32((myvalues.GetValue(i, 5)));
                                Guf guf = (Guf)Convert.ToInt32((myvalues.GetValue(i, 6)));
                                Gizra gizra = (Gizra)Convert.ToInt32((myvalues.GetValue(i, 7)));
                                Guf mussa = (Guf)Convert.ToInt32((myvalues.GetValue(i, 8)));
                                DateTime dateTime = dateFormatter.SetDate(myvalues.GetValue(i, 9).ToString());
                                var mishkal = new MishkalRecord(id, nonDotted, dotted, zeman, binyan, guf, gizra, mussa, dateTime);
                                dat.AllMishkalim.Add(mishkal);
                            }

                            MishkalComparer mcc = new MishkalComparer();
                            dat.AllMishkalim.Sort(mcc);
                            break;

                        case "Words":
                            dat.AllWords = new List<WordsRecord>();

                            for (int i = 1; i <= rows; i++)
                            {
                                WordsRecord wr;
                                wr.Id = Convert.ToInt32(myvalues.GetValue(i, 1));
                                wr.Word = myvalues.GetValue(i, 2).ToString();
                                wr.DottedWord = myvalues.GetValue(i, 3).ToString();
                                wr.LastUpdated = dateFormatter.SetDate(myvalues.GetValue(i, 4).ToString());
                                dat.AllWords.Add(wr);
                            }

                            NounComparer ncc = new NounComparer();
                            dat.AllWords.Sort(ncc);
                            break;
                        case "NounMishkals":
                            dat.AllNounMishkalim = new List<NounMishkalRecord>();

                            for (int i = 1; i <= rows; i++)
                            {
                                NounMishkalRecord nmr;
                                nmr.Id = Convert.ToInt32(myvalues.GetValue(i, 1));
                                nmr.NotDotted = myvalues.GetValue(i, 2).ToString();
                                nmr.Dotted = myvalues.GetValue(i, 3).ToString();
                                nmr.Guf = (Guf)Convert.ToInt32(myvalues.GetValue(i, 4));
                                // Hattaya is read as a Guf, matching the integer SaveOnDisk writes
                                // from it.
                                nmr.Hattaya = (Guf)Convert.ToInt32(myvalues.GetValue(i, 5));
                                nmr.Gizra = (Gizra)Convert.ToInt32(myvalues.GetValue(i, 6));
                                nmr.FatherId = Convert.ToInt32(myvalues.GetValue(i, 7));
                                nmr.LastUpdated = dateFormatter.SetDate(myvalues.GetValue(i, 8).ToString());
                                dat.AllNounMishkalim.Add(nmr);
                            }

                            break;
                        case "NounMishkalShoresh":
                            dat.AllNounMishkalShoresh = new List<NounMishkalShoreshRecord>();

                            // The first pass expects column 3 to hold a number that parses as a
                            // long. If any row fails, the rows the first pass already added are
                            // dropped, and the second pass reads every row with DateTime.MinValue.
                            try
                            {
                                for (int i = 1; i <= rows; i++)
                                {
                                    NounMishkalShoreshRecord nmsr;
                                    nmsr.MishkalId = Convert.ToInt32(myvalues.GetValue(i, 1));
                                    nmsr.ShoreshId = Convert.ToInt32(myvalues.GetValue(i, 2));
                                    nmsr.LastUpdated = dateFormatter.LongToDate(Convert.ToInt64(myvalues.GetValue(i, 3).ToString()));
                                    dat.AllNounMishkalShoresh.Add(nmsr);
                                }
                            }
                            catch
                            {
                                dat.AllNounMishkalShoresh.Clear();
                                for (int i = 1; i <= rows; i++)
                                {
                                    NounMishkalShoreshRecord nmsr;
                                    nmsr.MishkalId = Convert.ToInt32(myvalues.GetValue(i, 1));
                                    nmsr.ShoreshId = Convert.ToInt32(myvalues.GetValue(i, 2));
                                    nmsr.LastUpdated = DateTime.MinValue;
                                    dat.AllNounMishkalShoresh.Add(nmsr);
                                }
                            }

                            break;
                        case "DetailNouns":
                            dat.AllDetailNouns = new List<DetailNounRecord>();

                            for (int i = 1; i <= rows; i++)
                            {
                                DetailNounRecord dnr;
                                dnr.Id = Convert.ToInt32(myvalues.GetValue(i, 1));
                                dnr.Dotted = myvalues.GetValue(i, 2).ToString();
                                dnr.Guf = (Guf)Convert.ToInt32(myvalues.GetValue(i, 3));
                                dnr.Hattaya = (Guf)Convert.ToInt32(myvalues.GetValue(i, 4));
                                // DetailNouns and NormalNouns read their Gizra column as
                                // NounGizra, unlike the verb tables, which use Gizra.
                                dnr.Gizra = (NounGizra)Convert.ToInt32(myvalues.GetValue(i, 5));
                                dnr.FamilyId = Convert.ToInt32(myvalues.GetValue(i, 6));
                                dnr.LastUpdated = dateFormatter.SetDate(myvalues.GetValue(i, 7).ToString());
                                dat.AllDetailNouns.Add(dnr);
                            }

                            break;
                        case "NormalNouns":
                            dat.AllNormalNouns = new List<NormalNounRecord>();

                            for (int i = 1; i <= rows; i++)
                            {
                                NormalNounRecord nnr;
                                nnr.Id = Convert.ToInt32(myvalues.GetValue(i, 1));
                                nnr.Dotted = myvalues.GetValue(i, 2).ToString();
                                nnr.Guf = (Guf)Convert.ToInt32(myvalues.GetValue(i, 3));
                                nnr.Gizra = (NounGizra)Convert.ToInt32(myvalues.GetValue(i, 4));
                                // A cell Convert.ToBoolean cannot turn into a bool throws and ends
                                // the whole load through the outer catch.
                                nnr.Milel = Convert.ToBoolean(myvalues.GetValue(i, 5));
                                nnr.LastUpdated = dateFormatter.SetDate(myvalues.GetValue(i, 6).ToString());
                                dat.AllNormalNouns.Add(nnr);
                            }

                            break;
                        case "Messages":
                            {
                                // Message rows are not stored in dat; each row is passed to
                                // Messager.Add as it is read.
                                for (int i = 1; i <= rows; i++)
                                {
                                    int index = Convert.ToInt32(myvalues.GetValue(i, 1));
                                    String teamime = myvalues.GetValue(i, 2).ToString();
                                    String nikkud = myvalues.GetValue(i, 3).ToString();
                                    String message = "";
                                    String font = "";

                                    // Columns 4 and 5 are optional together: when column 4 is
                                    // blank, message and font stay empty strings and column 5 is
                                    // not read.
                                    if (myvalues.GetValue(i, 4) != null)
                                    {
                                        message = myvalues.GetValue(i, 4).ToString();
                                        font = myvalues.GetValue(i, 5).ToString();
                                    }
                                    // Convert.ToInt32 turns a blank cell into 0, so missing values
                                    // in columns 6 and 7 are passed on as 0.
                                    int addPeilim = Convert.ToInt32(myvalues.GetValue(i, 6));
                                    int addNewPeilim = Convert.ToInt32(myvalues.GetValue(i, 7));

                                    Messager.Add(index, teamime, nikkud, message, font, addPeilim, addNewPeilim);
                                }
                                break;
                            }
                        case "Muqqafot":
                            dat.AllMuqqafot = new List<MuqqafotRecord>();

                            for (int i = 1; i <= rows; i++)
                            {
                                MuqqafotRecord mqr;
                                mqr.First = myvalues.GetValue(i, 1).ToString();
                                mqr.Second = myvalues.GetValue(i, 2).ToString();
                                mqr.SecondNotDotted = myvalues.GetValue(i, 3).ToString();
                                // Unlike NounMishkalShoresh, this sheet has no fallback: a
                                // timestamp that cannot convert to a long ends the whole load.
                                mqr.LastUpdated = dateFormatter.LongToDate(Convert.ToInt64(myvalues.GetValue(i, 4)));
                                dat.AllMuqqafot.Add(mqr);
                            }

                            break;
                        default:
                            break;
                    }

                    // Releasing the used range and the sheet on every pass keeps the process from
                    // holding COM references that would stop Excel from exiting.
                    Marshal.FinalReleaseComObject(usedRange);
                    Marshal.FinalReleaseComObject(sheet);

                }

                // The same add-then-close shutdown as in SaveOnDisk, except that nothing is saved,
                // because the close passes false.
                Workbooks workbooks = excel.Workbooks;
                workbook = workbooks.Add(1);
                workbook.Close(false, misValue, misValue);
                excel.Quit();
                GC.Collect();
                Marshal.FinalReleaseComObject(workbook);
                Marshal.FinalReleaseComObject(workbooks);
                Marshal.FinalReleaseComObject(excel);
                // Null here is how callers tell a full load from a failed one.
                dat.ErrorMessage = null;
            }
            catch (Exception ex)
            {
                // Only the database workbook is closed if it had been opened; then any remaining
                // workbooks are closed and this Excel instance quits.
                if (workbook != null)
                {
                    workbook.Close(false, Type.Missing, Type.Missing);
                    Marshal.ReleaseComObject(workbook);
                }

                excel.Workbooks.Close();
                excel.Quit();
                Marshal.ReleaseComObject(excel);
                // The exception is kept as-is for the caller instead of being rethrown.
                dat.ErrorMessage = ex;
            }
            return dat;
        }

        /// <summary>
        /// True only when a running Excel's first workbook has the database's short name; workbooks
        /// in other positions are not checked.
        /// </summary>
        private bool IsDatabaseOpen()
        {
            Application excel;
            try
            {
                excel = (Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Excel.Application");
            }
            catch (Exception)
            {
                // No Excel is running, so nothing holds the file.
                return false;
            }

            // The match is on Name alone, so any open file with this name in first position
            // counts.
            if (excel.Workbooks.Count > 0 && excel.Workbooks[1].Name == GetShortFileName())
                return true;

            return false;
        }


        /// <summary>
        /// Closes the database workbook in an Excel instance that is already running, or, if that
        /// instance has no workbooks, quits it and each further instance found. Errors inside are
        /// swallowed.
        /// </summary>
        public void KillExcelProcess()
        {
            object misValue = System.Reflection.Missing.Value;
            // Placed outside the try block, so this throws to the caller when no Excel is running;
            // LoadDataBase calls it only after IsDatabaseOpen has found one.
            Application excel = (Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Excel.Application");
            try
            {
                // With workbooks open, only the first is looked at, and it is closed without
                // saving only when its name matches.
                if (excel.Workbooks.Count > 0)
                {
                    Workbook workbook = excel.Workbooks[1];

                    if (workbook.Name == GetShortFileName())
                    {
                        workbook.Close(false, misValue, misValue);
                        Marshal.FinalReleaseComObject(workbook);
                    }

                }
                else
                {
                    // Quits and releases instances one by one; GetActiveObject throws once none
                    // are left, which ends the loop through the empty catch.
                    while (excel != null)
                    {
                        excel.Quit();
                        GC.Collect();
                        Marshal.FinalReleaseComObject(excel);
                        excel = (Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Excel.Application");
                    }
                }
            }
            catch (Exception)
            {

            }
            // An instance that still holds other workbooks stays open.
            if (excel.Workbooks.Count == 0)
                excel.Quit();
            GC.Collect();
            Marshal.FinalReleaseComObject(excel);
        }
    }
}
