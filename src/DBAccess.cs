/*
 * Keeps the program's data in memory: word records with their dotted forms, shoresh records,
 * mishkal patterns, and the Tanach word list with its verse, chapter and book tables. All of it
 * comes from ExcelFile.LoadDataBase in the constructor and is written back through
 * ExcelFile.SaveOnDisk. Lookups are binary searches over lists held in a fixed order: words by
 * undotted then dotted text, shoresh records by text then gizra, and mishkal patterns by undotted
 * length. FindMishkalim fits a word to each pattern of its length, takes the letters standing in
 * the placeholder slots, looks that shoresh up and builds Poal results from the pair. Save,
 * Delete, UpdateDate and InsertMishkal insert where those orders are kept, so later searches stay
 * correct, while static helpers build file paths, write and parse Hebrew-calendar date text, and
 * work out a PermissionLevel from a key file and an install date.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Excel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Globalization;

namespace Nikkud
{
    class DBAccess
    {
        /// <summary>
        /// The level CheckIsInstalled works out; that method returns NotAccessed, DatePassed,
        /// TempReadWrite or ReadWrite.
        /// </summary>
        public enum PermissionLevel
        {
            NotAccessed,
            DatePassed,
            TmpRead,
            TempReadWrite,
            Read,
            ReadWrite
        }

        /// <summary>
        /// Placeholder letters in mishkal patterns. SetMishkalWithShoresh puts the first, second,
        /// third and fourth shoresh letters where A_ROOT, B_ROOT, C_ROOT and D_ROOT stand, and
        /// IsShoreshChar tests a pattern character against these four.
        /// </summary>
        public const char A_ROOT = 'ק';
        public const char B_ROOT = 'ט';
        public const char C_ROOT = 'ז';
        public const char D_ROOT = 'ר';

        #region variables
        /// <summary>
        /// Kept in NounComparer order (undotted text, then dotted) by Save. FindSynonyms,
        /// SortedFindWordForInitials and IsExist binary-search it and depend on that order.
        /// </summary>
        private List<WordsRecord> mAllWords;
        /// <summary>
        /// Ordered by shoresh text, then gizra, as Save(string, Gizra) inserts; FindShoresh
        /// binary-searches it.
        /// </summary>
        private List<ShoreshRecord> mAllShorashim;
        /// <summary>
        /// Ordered by undotted pattern length, as InsertMishkal inserts; GetMishkalimByLength
        /// depends on that order.
        /// </summary>
        private List<MishkalRecord> mAllMishkalim;
        // Not searched here: kept only to be written back on save.
        private List<NounMishkalRecord> mAllNounMishkalim;
        private List<NounMishkalShoreshRecord> mAllNounMishkalShoresh;
        private List<DetailNounRecord> mAllDetailNouns;
        private List<NormalNounRecord> mAllNormalNouns;
        private List<MuqqafotRecord> mAllMuqqafot;
        private DateTime mLastUpdated = new DateTime();
        /// <summary>
        /// Command text queued by the Delete methods. Delete(string, string) also looks here to
        /// drop a pending command for the same word instead of adding another.
        /// </summary>
        private List<string> ToDoCommands = new List<string>();
        private bool _isSaveRunning = false;

        #endregion


        #region tanach
        /// <summary>
        /// Every Tanach word in text order. A word's index in this list is what GetMillaLocation
        /// turns into book, chapter and verse.
        /// </summary>
        private List<TanachMilla> _tanach;
        public List<TanachMilla> Tanach
        {
            get { return _tanach; }
        }

        /// <summary>
        /// As LoadDataBaseExcel fills them, PesukimIndexes holds the Tanach index of the first word
        /// of each verse, PesukimNumInCapitals the verse count of each chapter in order, and
        /// BooksInTanach each book's name with its chapter count. GetMillaLocation walks the three
        /// in turn.
        /// </summary>
        private List<int> PesukimIndexes;
        private List<int> PesukimNumInCapitals;
        private List<TanachBook> BooksInTanach;
        #endregion



        /// <summary>
        /// Loads every sheet through ExcelFile; a load error is thrown with its own message.
        /// </summary>
        public DBAccess()
        {
            // The same worker serves every SaveOnDisk(true) call. SaveOnDisk checks its IsBusy
            // flag to refuse a second save while one is running.
            bg = new BackgroundWorker();
            bg.DoWork += bg_DoWork;
            // The asynchronous save is reported when it has ended, with its error if it failed.
            bg.RunWorkerCompleted += (sender, e) => { if (e.Error != null) Messager.Show(11, e.Error.Message); else Messager.Show(14); };

            DatabaseStruct dat = new ExcelFile().LoadDataBase();
            if (dat.ErrorMessage != null)
                throw dat.ErrorMessage;

            // The lists are taken as given, with no sorting here, so the binary searches rely on
            // them arriving in search order.
            _tanach = dat.Tanach;
            PesukimIndexes = dat.PesukimIndexes;
            PesukimNumInCapitals = dat.PesukimNumInCapitals;
            BooksInTanach = dat.BooksInTanach;
            mAllShorashim = dat.AllShorashim;
            mAllMishkalim = dat.AllMishkalim;
            mAllWords = dat.AllWords;
            mAllNounMishkalim = dat.AllNounMishkalim;
            mAllNounMishkalShoresh = dat.AllNounMishkalShoresh;
            mAllDetailNouns = dat.AllDetailNouns;
            mAllNormalNouns = dat.AllNormalNouns;
            mAllMuqqafot = dat.AllMuqqafot;
        }
        /// <summary>
        /// The file is looked for in the process's current working directory, so the path depends
        /// on where the program was started from.
        /// </summary>
        static string GetExcelFileName()
        {
            string path = Directory.GetCurrentDirectory();
            
            return path + @"\NikkudDataBase.dgl";
        }


        /// <summary>
        /// Writes the Shorashim, Mishkalim and Words sheets of the workbook in place through Excel
        /// interop. Each sheet gets one row per record in a single bulk range assignment and is
        /// saved right after it is written. Sheets with other names are left as they are.
        /// </summary>
        private void SaveOnDiskExcel()
        {
            object begining = System.Reflection.Missing.Value;


            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
            // The workbook is opened with its password as the fifth argument of Workbooks.Open;
            // the other optional arguments are left missing.
            Microsoft.Office.Interop.Excel.Workbook MyWorkbook = excelApp.Workbooks.Open(GetExcelFileName(), Type.Missing, Type.Missing, Type.Missing, "<db-password>", System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            try
            {
                foreach (Microsoft.Office.Interop.Excel._Worksheet WrkSheet in MyWorkbook.Sheets)
                {
                    switch (WrkSheet.Name)
                    {
                        case "Shorashim":
                            // Row i of the array lands on sheet row i+1, since Excel numbers cells
                            // from 1. The column order must match what LoadDataBaseExcel reads:
                            // ID, shoresh text, gizra, Sug, date.
                            object[,] values = new object[mAllShorashim.Count, 5];
                            for (int i = 0; i < mAllShorashim.Count; i++)
                            {
                                values[i, 0] = mAllShorashim[i].ID;
                                values[i, 1] = mAllShorashim[i].Shoresh;
                                values[i, 2] = mAllShorashim[i].gizra;
                                values[i, 3] = mAllShorashim[i].Sug;
                                // GetNowDate formats the record's own LastUpdated, not the current
                                // time, as comma-separated Hebrew-calendar text that SetDate
                                // parses back.
                                values[i, 4] = GetNowDate(mAllShorashim[i].LastUpdated);
                            }

                            // The used range is deleted before writing, so rows removed in memory
                            // do not remain on the sheet. An empty list leaves the sheet empty
                            // (Cells[0, n] would be outside the sheet).
                            WrkSheet.UsedRange.Delete(System.Reflection.Missing.Value);
                            if (mAllShorashim.Count == 0) { MyWorkbook.Save(); break; }

                            Range start = WrkSheet.Cells[1, 1];
                            // The target range is sized to the list exactly: Count rows by the
                            // column count.
                            Range end = WrkSheet.Cells[mAllShorashim.Count, 5];
                            Range range = WrkSheet[start, end];
                            range.Value = values;
                            MyWorkbook.Save();
                            // Each range object is released explicitly, because COM references
                            // left to the garbage collector can keep the Excel process alive after
                            // Quit.
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(range);
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(end);
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(start);
                            break;
                        case "Mishkalim":
                            // Nine columns in the order LoadDataBaseExcel reads them: Id,
                            // undotted, dotted, Zeman, Binyan, Guf, Gizra, Mussa, date.
                            object[,] dataM = new object[mAllMishkalim.Count, 9];
                            for (int i = 0; i < mAllMishkalim.Count; i++)
                            {
                                dataM[i, 0] = mAllMishkalim[i].Id;
                                dataM[i, 1] = mAllMishkalim[i].NotDotted;
                                dataM[i, 2] = mAllMishkalim[i].Dotted;
                                dataM[i, 3] = mAllMishkalim[i].Zeman;
                                dataM[i, 4] = mAllMishkalim[i].Binyan;
                                dataM[i, 5] = mAllMishkalim[i].Guf;
                                dataM[i, 6] = mAllMishkalim[i].Gizra;
                                dataM[i, 7] = mAllMishkalim[i].Mussa;
                                dataM[i, 8] = GetNowDate(mAllMishkalim[i].LastUpdated);
                            }

                            WrkSheet.UsedRange.Delete(System.Reflection.Missing.Value);
                            if (mAllMishkalim.Count == 0) { MyWorkbook.Save(); break; }

                            start = WrkSheet.Cells[1, 1];
                            end = WrkSheet.Cells[mAllMishkalim.Count, 9];
                            range = WrkSheet[start, end];
                            range.Value = dataM;
                            MyWorkbook.Save();

                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(range);
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(start);
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(end);
                            break;

                        case "Words":
                            // Four columns: Id, undotted word, dotted word, date.
                            object[,] dataW = new object[mAllWords.Count, 4];
                            for (int i = 0; i < mAllWords.Count; i++)
                            {
                                dataW[i, 0] = mAllWords[i].Id;
                                dataW[i, 1] = mAllWords[i].Word;
                                dataW[i, 2] = mAllWords[i].DottedWord;
                                dataW[i, 3] = GetNowDate(mAllWords[i].LastUpdated);
                            }

                            WrkSheet.UsedRange.Delete(System.Reflection.Missing.Value);
                            if (mAllWords.Count == 0) { MyWorkbook.Save(); break; }

                            start = WrkSheet.Cells[1, 1];
                            end = WrkSheet.Cells[mAllWords.Count, 4];
                            range = WrkSheet[start, end];
                            range.Value = dataW;
                            MyWorkbook.Save();

                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(range);
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(start);
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(end);
                            break;

                        default:
                            break;
                    }


                    // Every sheet is released here, whether it was written or not.
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(WrkSheet);


                }


                Workbooks wbs = excelApp.Workbooks;
                // The data workbook is released before its reference is given to the added one.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(MyWorkbook);
                MyWorkbook = wbs.Add(1);
                MyWorkbook.Close(true, begining, begining);
                excelApp.Quit();
                // Quit, GC.Collect and the final releases together drop the runtime's hold on the
                // Excel objects so the process can exit.
                GC.Collect();
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(MyWorkbook);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(wbs);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(excelApp);
            }
            catch (Exception e1)
            {
                Workbooks wbs = excelApp.Workbooks;
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(MyWorkbook);
                MyWorkbook = wbs.Add(1);
                MyWorkbook.Close(true, begining, begining);
                excelApp.Quit();
                GC.Collect();
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(MyWorkbook);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(wbs);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(excelApp);
                // Excel is closed; the error goes on to the caller, as a load error does.
                throw;
            }
        }


        /// <summary>
        /// Runs bg_DoWork for asynchronous saves; the constructor attaches the completion message
        /// to it.
        /// </summary>
        BackgroundWorker bg;

        /// <summary>
        /// Reads every sheet in one pass and fills a list chosen by sheet name: Tanach words with
        /// verse starts, chapter verse counts, books, Shorashim, Mishkalim and Words. Sheets with
        /// other names are skipped. Each record list is sorted with its comparer as soon as it is
        /// read, which the binary searches need.
        /// </summary>
        private void LoadDataBaseExcel()
        {
            bg = new BackgroundWorker();
            bg.DoWork += bg_DoWork;

 

            object begining = System.Reflection.Missing.Value;
            var excelApp = new Microsoft.Office.Interop.Excel.Application();
            Microsoft.Office.Interop.Excel.Workbook MyWorkbook = excelApp.Workbooks.Open(GetExcelFileName(), Type.Missing, Type.Missing, Type.Missing, "<db-password>", System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

            
            try
            {
                foreach (Microsoft.Office.Interop.Excel._Worksheet WrkSheet in MyWorkbook.Sheets)
                {
                    Microsoft.Office.Interop.Excel.Range ussedRange = WrkSheet.UsedRange;
                    int countRows = ussedRange.Rows.Count;
                    // Value2 of the used range is a two-dimensional array numbered from 1 in both
                    // dimensions. Rows therefore run from 1 to countRows, and GetValue(i, 1) is
                    // the first column.
                    Array valuesArray = (System.Array)ussedRange.Cells.Value2;
                    switch (WrkSheet.Name)
                    {
                        case "Tanach":
                            List<TanachMilla> T = new List<TanachMilla>();
                            PesukimIndexes = new List<int>();
                            // Verse 0 starts at word 0. Each word ending in either colon character
                            // then appends T.Count, the index the next word will get, so words a,
                            // b:, c give the list 0, 2.
                            PesukimIndexes.Add(0);
                            // foreach walks the cell array row by row, so with several columns the
                            // words are taken left to right within each row.
                            foreach (object value in valuesArray)
                            {
                                TanachMilla tm = new TanachMilla(value.ToString());
                                T.Add(tm);
                                if (tm.WithTeamim.EndsWith(":") || tm.WithTeamim.EndsWith("׃"))
                                    PesukimIndexes.Add(T.Count);
                            }
                            _tanach = T;
                            break;
                        case "TanachCapitals":
                            PesukimNumInCapitals = new List<int>();
                            foreach (object PasukInCapitalsNum in valuesArray)
                            {
                                // Each cell is one chapter's verse count, in text order.
                                PesukimNumInCapitals.Add(Convert.ToInt32(PasukInCapitalsNum));
                            }
                            break;

                        case "TanachSefarim":
                            BooksInTanach = new List<TanachBook>();

                            // Each row holds a book name in column 1 and its chapter count in
                            // column 2.
                            for (int i = 1; i <= countRows; i++)
                            {
                                TanachBook Book;
                                Book.Name = valuesArray.GetValue(i, 1).ToString();
                                Book.CapitalsNum = Convert.ToInt32(valuesArray.GetValue(i, 2));
                                BooksInTanach.Add(Book);
                            }
                            break;

                        case "Shorashim":

                            // A sheet cell that is empty makes ToString or Convert fail. The catch
                            // below then closes Excel and throws the error on.
                            mAllShorashim = new List<ShoreshRecord>();
                            for (int i = 1; i <= countRows; i++)
                            {

                                ShoreshRecord Shoresh = new ShoreshRecord();
                                // Columns 1 to 5 are ID, shoresh text, gizra number, Sug and date
                                // text. These indexes must stay in step with what SaveOnDiskExcel
                                // writes.
                                Shoresh.ID = Convert.ToInt32(valuesArray.GetValue(i, 1));
                                Shoresh.Shoresh= valuesArray.GetValue(i, 2).ToString();
                                Shoresh.gizra = (Gizra)Convert.ToInt32(valuesArray.GetValue(i, 3));
                                Shoresh.Sug = Convert.ToInt32(valuesArray.GetValue(i, 4));

                                Shoresh.LastUpdated = SetDate(valuesArray.GetValue(i, 5).ToString());
                                mAllShorashim.Add(Shoresh);
                            }
                            ShoreshComparer CompShorashim = new ShoreshComparer();
                            mAllShorashim.Sort(CompShorashim);
                            break;
                        case "Mishkalim":
                            // The columns follow the order SaveOnDiskExcel writes. Numbers are
                            // cast straight to the enums, and C# casts do not check them, so a
                            // number with no named member still loads.
                            mAllMishkalim = new List<MishkalRecord>();
                            for (int i = 1; i <= countRows; i++)
                            {
                                int pId = Convert.ToInt32(valuesArray.GetValue(i, 1));
                                string pNotDotted = valuesArray.GetValue(i, 2).ToString();
                                string pDotted = valuesArray.GetValue(i, 3).ToString();
                                Zeman pZeman = (Zeman)Convert.ToInt32(valuesArray.GetValue(i, 4));
                                Binyan pBinyan = (Binyan)Convert.ToInt32(valuesArray.GetValue(i, 5));
                                Guf pGuf = (Guf)Convert.ToInt32(valuesArray.GetValue(i, 6));
                                Gizra pGizra = (Gizra)Convert.ToInt32(valuesArray.GetValue(i, 7));
                                Guf pMussa = (Guf)Convert.ToInt32(valuesArray.GetValue(i, 8));
                                DateTime pLastUpdated = SetDate(valuesArray.GetValue(i, 9).ToString());

                                MishkalRecord mishkalRecord = new MishkalRecord(pId, pNotDotted, pDotted, pZeman, pBinyan, pGuf, pGizra, pMussa, pLastUpdated);
                                mAllMishkalim.Add(mishkalRecord);
                            }
                            MishkalComparer CompMishkalim = new MishkalComparer();
                            mAllMishkalim.Sort(CompMishkalim);
                            break;
                        case "Words":
                            // Rows hold Id, undotted word, dotted word and date. Sorting with
                            // NounComparer afterwards puts them in the order the word searches
                            // need.
                            mAllWords = new List<WordsRecord>();
                            for (int i = 1; i <= countRows; i++)
                            {
                                WordsRecord R;
                                R.Id = Convert.ToInt32(valuesArray.GetValue(i, 1));
                                R.Word = valuesArray.GetValue(i, 2).ToString();
                                R.DottedWord = valuesArray.GetValue(i, 3).ToString();
                                R.LastUpdated = SetDate(valuesArray.GetValue(i, 4).ToString());
                                mAllWords.Add(R);
                            }
                            NounComparer CompNouns = new NounComparer();
                            mAllWords.Sort(CompNouns);
                            break;

                        default:
                            break;
                    }
                    // The range and sheet are released on each pass so no COM reference outlives
                    // the loop.
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(ussedRange);
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(WrkSheet);

                }
                // A throwaway workbook is added and closed before Quit; the data workbook is
                // released before its reference is given to it.
                Workbooks wbs = excelApp.Workbooks;
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(MyWorkbook);
                MyWorkbook = wbs.Add(1);
                MyWorkbook.Close(false, begining, begining);
                excelApp.Quit();
                GC.Collect();
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(MyWorkbook);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(wbs);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(excelApp);
            }
            catch (Exception e)
            {
                // On failure the data workbook is closed without saving, and all workbooks are
                // closed before Quit.
                MyWorkbook.Close(false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                excelApp.Workbooks.Close();
                excelApp.Quit();

                System.Runtime.InteropServices.Marshal.ReleaseComObject(MyWorkbook);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
                // The error goes on to the caller, so no list is left unset unnoticed.
                throw;
            }
        }

        /// <summary>
        /// Shows the table as a modal dialog over the current list. A non-null AllMishkalim
        /// afterwards replaces the list and is re-sorted with MishkalComparer; a null result keeps
        /// the old list.
        /// </summary>
        public void ShowMishkalimTable()
        {
            List<MishkalRecord> newMish;

            MishkalimTable T = new MishkalimTable(mAllMishkalim);
            T.ShowDialog();
            newMish = T.AllMishkalim;

            if (newMish != null)
            {
                mAllMishkalim = newMish;
                MishkalComparer Comp = new MishkalComparer();
                mAllMishkalim.Sort(Comp);
            }
        }

        /// <summary>
        /// Same as ShowMishkalimTable for shoresh records; ShoreshComparer restores the order
        /// FindShoresh needs.
        /// </summary>
        internal void ShowShorashimTable()
        {
            List<ShoreshRecord> newSho;

            ShorashimTable T = new ShorashimTable(mAllShorashim);
            T.ShowDialog();
            newSho = T.AllShorashim;

            if (newSho != null)
            {
                mAllShorashim = newSho;
                ShoreshComparer Comp = new ShoreshComparer();
                mAllShorashim.Sort(Comp);
            }
        }



        /// <summary>
        /// Only sets mLastUpdated, to two hours before now. Both UpdateDate overloads call it after
        /// each change.
        /// </summary>
        public void ChangeDateFile()
        {
            mLastUpdated = System.DateTime.Now.AddHours(-2);
        }


        /// <summary>
        /// Builds an ACE OLE DB connection string for the same file GetExcelFileName names, with
        /// its database password and exclusive share mode.
        /// </summary>
        public static string GetAccessDbPath()
        {
            string connString;


            connString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" +
            GetDBFilePath() + ";Jet OLEDB:Database Password=<db-password>;Mode=Share Exclusive";


            return connString;
        }




        /// <summary>
        /// Returns the same path as GetExcelFileName, made public.
        /// </summary>
        public static string GetDBFilePath()
        {
            return GetExcelFileName();
        }


        private static string GetFolder()
        {
            string sFilePath = @"C:/Program Files/Nikkud/Folder";
            return sFilePath;
        }


        /// <summary>
        /// Reads text from a fixed file under the Windows system folder, parses it as a double and
        /// truncates it to long. A missing or unreadable file throws to the caller. Callers pass
        /// the result to LongToDate.
        /// </summary>
        public static long GetInstallDate()
        {

            string sFilePath = @"C:/Windows/System32/nhfl.hfl";

            try
            {
                return (long)Convert.ToDouble(System.IO.File.ReadAllText(sFilePath));
            }
            catch (Exception e)
            {
                throw;
            }
        }


        private static string GetPasswordFile()
        {

            string sFilePath = "C:/Program Files/Nikkud/Properties/Prop1.txt";
            return sFilePath;
        }
        /// <summary>
        /// Counts the days left of a 30-day period starting at the install date. TimeSpan.Days
        /// truncates toward zero, so 29.6 days left gives 29, and a period already over gives zero
        /// or a negative number.
        /// </summary>
        public static int DaysToTmpProgram()
        {
            long lDate = GetInstallDate();
            return (LongToDate(lDate).AddDays(30) - System.DateTime.Now).Days;
        }


        /// <summary>
        /// Returns NotAccessed when the database file is missing. Otherwise it returns ReadWrite
        /// when the key file holds the code derived from this machine's name, else DatePassed once
        /// 30 days from the install date are over, and TempReadWrite before that. On the path
        /// without the key, GetInstallDate errors reach the caller.
        /// </summary>
        internal static PermissionLevel CheckIsInstalled()
        {
            string file = GetDBFilePath();

            string sText = System.Environment.MachineName;
            string sF = GetPasswordFile();
            PermissionLevel permision = PermissionLevel.NotAccessed;

            if (File.Exists(file))
            {

                string sCompEx = "";
                // Each character of the machine name adds the decimal text of its UTF-16 code plus
                // 148, minus three times its position. The pieces are joined with no separator.
                for (int i = 0; i < sText.Length; i++)
                    sCompEx += ((Convert.ToInt32(sText[i]) + 148) - i * 3).ToString();

                // The joined digits lose their first two and last three characters. Fewer than
                // five digits in all makes Substring throw ArgumentOutOfRangeException.
                sCompEx = sCompEx.Substring(2, sCompEx.Length - 5);

                // The file text must match exactly, with no trimming, so a trailing line break in
                // the file fails the check.
                if (System.IO.File.Exists(sF) && System.IO.File.ReadAllText(sF) == sCompEx)
                {
                    permision = PermissionLevel.ReadWrite;
                }
                else
                {
                    long lDate = GetInstallDate();

                    // The period ends 30 days after the packed install date, once LongToDate has
                    // converted it.
                    if (LongToDate(lDate).AddDays(30) < System.DateTime.Now)
                        permision = PermissionLevel.DatePassed;

                    else
                    {
                        permision = PermissionLevel.TempReadWrite;
                    }
                }
            }
            return permision;
        }

        private static string GetNowDate()
        {
            return GetNowDate(System.DateTime.Now);
        }

        /// <summary>
        /// Writes six comma-separated numbers with no padding: Hebrew-calendar year, month and day,
        /// then the hour, minute and second of the clock time. Milliseconds are dropped.
        /// HebrewCalendar numbers months 1 to 12, or 1 to 13 in a leap year, so the month is not a
        /// Gregorian month.
        /// </summary>
        public static string GetNowDate(DateTime Date)
        {
            HebrewCalendar Heb = new HebrewCalendar();
            string sYear = Heb.GetYear(Date).ToString();
            string sMonth = Heb.GetMonth(Date).ToString();
            string sDay = Heb.GetDayOfMonth(Date).ToString();
            string D = sYear + ',' + sMonth + ',' + sDay + ',' + Date.Hour + ',' + Date.Minute + ',' + Date.Second;
            return D;
        }

        /// <summary>
        /// Packs the same six fields into one number: the year times 10^10, then two decimal digits
        /// each for month, day, hour, minute and second. Month 5 adds 500000000 and minute 30 adds
        /// 3000. The long cast before each multiplication keeps int overflow out.
        /// </summary>
        private static long DateToLong(DateTime פ_תאריך)
        {
            DateTime פ_תאריך1 = פ_תאריך;

            HebrewCalendar Heb = new HebrewCalendar();
            int יש1 = Heb.GetYear(פ_תאריך1);
            int יד1 = Heb.GetMonth(פ_תאריך1);
            int ים1 = Heb.GetDayOfMonth(פ_תאריך1);
            long D =
                ((long)יש1
                * 10000000000) +
                ((long)יד1
                * 100000000) +
                ((long)ים1
                * 1000000) +
                ((long)פ_תאריך1.Hour
                * 10000) +
                ((long)פ_תאריך1.Minute
                * 100) +
                ((long)פ_תאריך1.Second);
            return D;
        }


        /// <summary>
        /// Undoes DateToLong by taking two digits at a time from the low end. The first two taken
        /// are the second, then the minute, hour, day and month, and what remains is the year. They
        /// reach ToDateTime in year-to-second order. An out-of-range field, such as month 14, makes
        /// ToDateTime throw.
        /// </summary>
        private static DateTime LongToDate(long pDate)
        {
            DateTime פ_תאריך;
            long sDate = pDate;

            int שניות = (int)(pDate % 100);
            sDate /= 100;
            int שנים = (int)(sDate % 100);
            sDate /= 100;
            int חדשים = (int)(sDate % 100);
            sDate /= 100;
            int ימים = (int)(sDate % 100);
            sDate /= 100;
            int דקות = (int)(sDate % 100);
            sDate /= 100;
            int יש = (int)(sDate);
            פ_תאריך = new HebrewCalendar().ToDateTime(יש, דקות, ימים, חדשים, שנים, שניות, 0);
            return פ_תאריך;
        }


        /// <summary>
        /// Parses the text GetNowDate writes. Digits are read up to each of the first five commas,
        /// and the rest up to the end is the second; the six numbers are then converted through
        /// HebrewCalendar.
        /// </summary>
        public static DateTime SetDate(string Date)
        {
            HebrewCalendar Heb = new HebrewCalendar();
            string sYear = "";
            string sMonth = "";
            string sDay = "";
            string sHour = "";
            string sMinute = "";
            string sSecond = "";
            int i = 0;
            // Text with fewer than five commas runs off its end here and throws
            // IndexOutOfRangeException.
            while (Date[i] != ',' && i < Date.Length)
            {
                sYear += Date[i];
                i++;
            }
            i++;
            while (Date[i] != ',' && i < Date.Length)
            {
                sMonth += Date[i];
                i++;
            }
            i++;
            while (Date[i] != ',' && i < Date.Length)
            {
                sDay += Date[i];
                i++;
            }
            i++;
            while (Date[i] != ',' && i < Date.Length)
            {
                sHour += Date[i];
                i++;
            }
            i++;
            while (Date[i] != ',' && i < Date.Length)
            {
                sMinute += Date[i];
                i++;
            }
            i++;
            while (Date.Length != i && i < Date.Length)
            {
                sSecond += Date[i];
                i++;
            }
            // Convert.ToInt32 throws FormatException on an empty field, such as two commas in a
            // row.
            return Heb.ToDateTime(
                Convert.ToInt32(sYear),
                Convert.ToInt32(sMonth),
                Convert.ToInt32(sDay),
                Convert.ToInt32(sHour),
                Convert.ToInt32(sMinute),
                Convert.ToInt32(sSecond), 0);
        }

        /// <summary>
        /// Refreshes LastUpdated on the first record matching both the undotted and the dotted
        /// text. With no match, the pair is added through Save. ChangeDateFile runs either way.
        /// </summary>
        public void UpdateDate(string pWord, string pWordDotted)
        {
            bool found = false;
            int i = 0;
            if (mAllWords.Count > 0)
            {
                while (mAllWords.Count > i)
                {
                    if (mAllWords[i].Word == pWord && mAllWords[i].DottedWord == pWordDotted)
                    {
                        found = true;
                        // WordsRecord is a value type, so a new value with the same Id is built
                        // and written back to the list slot. Assigning a field through
                        // mAllWords[i] would not compile.
                        WordsRecord R;
                        R.Id = mAllWords[i].Id;
                        R.DottedWord = pWordDotted;
                        R.Word = pWord;
                        R.LastUpdated = System.DateTime.Now;
                        mAllWords[i] = R;
                        break;
                    }
                    i++;
                }
            }
            if (!found)
            {
                Save(pWord, pWordDotted);
            }
            ChangeDateFile();
        }

        /// <summary>
        /// Works like the word overload for shoresh records matched on text and gizra. ID and both
        /// binyan lists are kept, LastUpdated is set to now and Sug becomes 1.
        /// </summary>
        public void UpdateDate(string pShoresh, Gizra pGizra)
        {
            bool found = false;
            int i = 0;
            if (mAllShorashim.Count > 0)
            {
                while (mAllShorashim.Count > i)
                {
                    if (mAllShorashim[i].Shoresh == pShoresh && mAllShorashim[i].gizra == pGizra)
                    {
                        found = true;
                        ShoreshRecord Shoresh = new ShoreshRecord();
                        Shoresh.ID = mAllShorashim[i].ID;
                        Shoresh.Shoresh = pShoresh;
                        Shoresh.gizra = pGizra;
                        Shoresh.LastUpdated = System.DateTime.Now;
                        Shoresh.Sug = 1;
                        Shoresh.InvalidBinyans = mAllShorashim[i].InvalidBinyans;
                        Shoresh.ActiveBinyans = mAllShorashim[i].ActiveBinyans;
                        mAllShorashim[i] = Shoresh;
                        break;
                    }
                    i++;
                }
            }
            if (!found)
            {
                Save(pShoresh, pGizra);
            }

            ChangeDateFile();
        }

        /// <summary>
        /// Sets the date on the record with that Id. For an unknown Id, Find returns null and the
        /// next line throws NullReferenceException. Unlike UpdateDate, this method does not call
        /// ChangeDateFile.
        /// </summary>
        public void UpdateMishkalDate(int pId)
        {
            MishkalRecord Mishkal = mAllMishkalim.Find(t => t.Id == pId);
            Mishkal.LastUpdated = System.DateTime.Now;
        }

        /// <summary>
        /// Removes the first record with this undotted and dotted pair and queues a delete command
        /// for it. An empty list returns without error; a non-empty list without the pair throws.
        /// </summary>
        public void Delete(string pWord, string pWordDotted)
        {
            int i = 0;
            bool found = false;

            if (mAllWords.Count > 0)
            {
                while (mAllWords.Count > i)
                {
                    if (mAllWords[i].Word == pWord && mAllWords[i].DottedWord == pWordDotted)
                    {
                        // Single quotes are doubled so the words sit inside SQL string literals.
                        // The same condition text is used to spot a pending command.
                        string sCommandLike = "Not_Dotted = '" + pWord.Replace("'", "''") + "' and dotted = '" + pWordDotted.Replace("'", "''") + "'";

                        bool flagDoSql = true;


                        mAllWords.RemoveAt(i);

                        // A pending command containing this condition is dropped, and the new
                        // delete is still queued. A pending command holding the pair as quoted
                        // values is dropped and flagDoSql is cleared, so nothing is queued. Only
                        // the first such command is removed.
                        for (int j = 0; j < ToDoCommands.Count; j++)//if already not needed to add
                        {
                            if (ToDoCommands[j].Contains(sCommandLike))
                            {
                                ToDoCommands.RemoveAt(j);
                                break;
                            }
                            else if (ToDoCommands[j].Contains("'" + pWord + "','" + pWordDotted.Replace("'", "''") + "'"))
                            {
                                ToDoCommands.RemoveAt(j);
                                flagDoSql = false;
                                break;
                            }
                        }

                        if (flagDoSql)
                        {
                            ToDoCommands.Add("delete from Words where " + sCommandLike);
                        }

                        found = true;
                        break;
                    }
                    i++;
                }
                if (!found)
                {
                    //error message
                    throw new Exception("המילה לא נמצאה במאגר");
                }
            }
        }

        /// <summary>
        /// Removes only the first record with this text, whatever its gizra, and queues a delete by
        /// text alone. An empty list returns without error; a non-empty list without the text
        /// throws.
        /// </summary>
        public void Delete(string pShoresh)
        {
            int i = 0;
            bool found = false;

            if (mAllShorashim.Count > 0)
            {
                while (mAllShorashim.Count > i)
                {
                    if (mAllShorashim[i].Shoresh == pShoresh)
                    {

                        mAllShorashim.RemoveAt(i);
                        ToDoCommands.Add("delete from Shorashim where shoresh = '" + pShoresh.Replace("'", "''") + "'");

                        found = true;
                        break;
                    }
                    i++;
                }
                if (!found)
                {
                    //error message
                    throw new Exception("המילה לא נמצאה במאגר");
                }
            }
        }


        /// <summary>
        /// Adds the pair as a new record with the next free Id when IsExist does not find it;
        /// otherwise only its date is refreshed through UpdateDate.
        /// </summary>
        public void Save(string pWord, string pWordDotted)
        {
            WordsRecord R;

            if (!IsExist(pWord, pWordDotted))
            {
                R.Id = GetNextNounId();
                R.Word = pWord;
                R.DottedWord = pWordDotted;
                
                R.LastUpdated = System.DateTime.Now;

                bool inserted = false;
                // The new word goes before the first entry that sorts after it, which keeps the
                // order of NounComparer (undotted, then dotted) that the binary searches need.
                for (int i=0; i < mAllWords.Count; i++)
                {
                    if(mAllWords[i].Word.CompareTo(pWord)>0 || (mAllWords[i].Word == pWord && mAllWords[i].DottedWord.CompareTo(pWordDotted) > 0))
                    {
                        mAllWords.Insert(i, R);
                        inserted = true;
                        break;
                    }
                }
                // Reached when no entry sorts after the word: the word goes last, or into an empty
                // list.
                if (!inserted)
                    mAllWords.Add(R);
            }
            else
            {
                UpdateDate(pWord, pWordDotted);
            }
        }

        /// <summary>
        /// Looks the shoresh up with FindShoresh, which for a Shalem request also accepts a
        /// three-letter text under any gizra. A new record gets the next ID and is inserted before
        /// the first entry that sorts after it by text, then gizra. Sug and the binyan lists are
        /// left at their defaults.
        /// </summary>
        public void Save(string pShoresh, Gizra pGizra)
        {
            ShoreshRecord Shoresh = FindShoresh(pShoresh, pGizra);
            if (Shoresh == null)
            {
                Shoresh = new ShoreshRecord();
                Shoresh.ID = GetNextShoreshId();
                Shoresh.Shoresh = pShoresh;
                Shoresh.gizra = pGizra;
                Shoresh.LastUpdated = System.DateTime.Now;
                bool inserted = false;
                for (int i = 0; i < mAllShorashim.Count; i++)
                {
                    if (mAllShorashim[i].Shoresh.CompareTo(pShoresh) > 0 || (mAllShorashim[i].Shoresh == pShoresh && mAllShorashim[i].gizra.CompareTo(pGizra) > 0))
                    {
                        mAllShorashim.Insert(i, Shoresh);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                    mAllShorashim.Add(Shoresh);
            }
            else
            {
                // The root found may be stored under another gizra (a Shalem request accepts it),
                // so its own gizra is refreshed.
                UpdateDate(Shoresh.Shoresh, Shoresh.gizra);
            }

        }


        /// <summary>
        /// Refuses a pattern equal to an existing one in undotted text, dotted text, gizra and
        /// zeman; binyan and guf are not compared. The pattern is then inserted after every pattern
        /// of the same or shorter undotted length: for lengths 3, 3, 4, 5, a new length-4 pattern
        /// goes to index 3, before the 5.
        /// </summary>
        public void InsertMishkal(MishkalRecord pNewMishkal)
        {
            if (mAllMishkalim.FirstOrDefault(Mish => Mish.NotDotted == pNewMishkal.NotDotted &&
                Mish.Dotted == pNewMishkal.Dotted &&
                Mish.Gizra == pNewMishkal.Gizra &&
                Mish.Zeman == pNewMishkal.Zeman) != null)
            {
                throw new Exception("ערך כפול");
            }

            int i = 0;
            while (i < mAllMishkalim.Count)
            {
                if (mAllMishkalim[i].NotDotted.Length.CompareTo(pNewMishkal.NotDotted.Length) > 0)
                {
                    mAllMishkalim.Insert(i, pNewMishkal); break;
                }
                i++;
            }
            // After an Insert the count has grown past i, so this adds only when the loop ran off
            // the end, including on an empty list.
            if (i == mAllMishkalim.Count)
                mAllMishkalim.Add(pNewMishkal);
        }






        /// <summary>
        /// Writes the word, shoresh and mishkal lists through SaveOnDiskFile. In both modes it
        /// throws while a background save is still running.
        /// </summary>
        public void SaveOnDisk(bool pAsync)
        {

            if (!bg.IsBusy)
            {
                // pAsync runs the save on the BackgroundWorker thread on copies of the lists taken
                // here, while the lists can still be edited on the caller's thread.
                if (pAsync)
                    bg.RunWorkerAsync(new DatabaseStruct { AllWords = mAllWords.ToList(), AllShorashim = mAllShorashim.ToList(), AllMishkalim = mAllMishkalim.ToList() });
                else
                    SaveOnDiskFile(mAllWords, mAllShorashim, mAllMishkalim);
            }
            else
                throw new Exception("היישום באמצע שמירת הנתונים. נא לחכות מספר שניות.");

        }
        /// <summary>
        /// Attaches to an Excel instance that is already running, closes its first workbook without
        /// saving, and quits it. GetActiveObject throws when no Excel instance is registered.
        /// Errors while closing the workbook, such as none being open, are swallowed.
        /// </summary>
        private void KillExcelProcess()
        {
            object begining = System.Reflection.Missing.Value;

            var excelApp = (Microsoft.Office.Interop.Excel.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Excel.Application");

            try
            {
                Microsoft.Office.Interop.Excel.Workbook MyWorkbook = excelApp.Workbooks[1];
                MyWorkbook.Close(false, begining, begining);
            }
            catch (Exception e)
            {
                ///ignored value is missing
            }
            excelApp.Quit();
            GC.Collect();
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(excelApp);
        }
        /// <summary>
        /// Runs on the worker thread with the list copies made by SaveOnDisk. An exception here
        /// reaches RunWorkerCompleted as e.Error, where the constructor's handler shows it.
        /// </summary>
        void bg_DoWork(object sender, DoWorkEventArgs e)
        {
            DatabaseStruct lists = (DatabaseStruct)e.Argument;
            SaveOnDiskFile(lists.AllWords, lists.AllShorashim, lists.AllMishkalim);
        }

        // The other lists are only read after the load, so the worker may write them as they are.
        private void SaveOnDiskFile(List<WordsRecord> pAllWords, List<ShoreshRecord> pAllShorashim, List<MishkalRecord> pAllMishkalim)
        {
            new ExcelFile().SaveOnDisk(pAllWords, pAllShorashim, pAllMishkalim, mAllNounMishkalim, mAllNounMishkalShoresh,
                mAllDetailNouns, mAllNormalNouns, mAllMuqqafot);
        }


        /// <summary>
        /// Binary search of mAllShorashim by shoresh text; once the text matches, the gizra
        /// decides. Returns null when no record fits.
        /// </summary>
        public ShoreshRecord FindShoresh(string pShoresh, Gizra pGizra)
        {
            ShoreshRecord Shoresh=null;

            int start, middle, end;
            bool found = false;
            int compare;
            end = mAllShorashim.Count;
            start = 0;

            // The window is start (included) to end (excluded); it ends empty when the root is
            // not there.
            while (!found && start < end)
            {
                middle = (start + end) / 2;

                compare = mAllShorashim[middle].Shoresh.CompareTo(pShoresh);
                if (compare > 0)
                    end = middle;
                else if (compare < 0)
                    start = middle + 1;
                else
                {
                    compare = mAllShorashim[middle].gizra.CompareTo(pGizra);

                    // For a Shalem request, any gizra is accepted when the text has three letters.
                    // The record returned is then the one the search landed on, not necessarily
                    // the Shalem one.
                    if (compare == 0 || (pGizra == Gizra.Shalem && mAllShorashim[middle].Shoresh.Length == 3))
                    {
                        found = true;

                        Shoresh = mAllShorashim[middle];
                        break;
                    }

                    //search for shoresh until to start of different Shorashim
                    for (int i = middle; i < mAllShorashim.Count && mAllShorashim[i].Shoresh == pShoresh; i++)
                    {
                        compare = mAllShorashim[i].gizra.CompareTo(pGizra);
                        if (compare == 0)
                        {
                            found = true;
                            Shoresh = mAllShorashim[i];
                            break;
                        }
                    }

                    //search for shoresh until to end of different Shorashim
                    for (int i = middle; i >= 0 && mAllShorashim[i].Shoresh == pShoresh; i--)
                    {
                        compare = mAllShorashim[i].gizra.CompareTo(pGizra);
                        if (compare == 0)
                        {
                            found = true;
                            Shoresh = mAllShorashim[i];
                            break;
                        }
                    }
                    // The search ends after scanning this one run of equal texts in both
                    // directions. When no record in it has the gizra, null is returned.
                    break;
                }


            }
            return Shoresh;
        }

        /// <summary>
        /// The caller asks for the Kisur form when the search text is no longer than the stored
        /// word.
        /// </summary>
        private Noun BuildNoun(string pNotDotted, string pDotted, DateTime pLastUpdated, bool pIsKisur)
        {
            if (pIsKisur)
                return new Noun(pNotDotted, pDotted, pLastUpdated, שיוך.Kisur);
            else
                return new Noun(pNotDotted, pDotted, pLastUpdated);
        }
        /// <summary>
        /// Finds stored words that begin with pWord by a binary search on that prefix, then walks
        /// both ways from the hit while neighbours share the prefix, up to pMaxResults. Each result
        /// carries pWord as its undotted text together with the stored dotted form. The first hit
        /// is added even when pMaxResults is zero.
        /// </summary>
        public List<Milla> SortedFindWordForInitials(string pWord, int pMaxResults)
        {
            List<Milla> founds = new List<Milla>();
            int start, middle, end;
            bool found = false;
            int compare;
            end = mAllWords.Count;
            start = 0;

            int findLen = 100;

            bool pIsKisur = false;

            while (!found && start < end)
            {
                middle = (start + end) / 2;

                // When pWord fits inside the middle word, only its first pWord.Length letters are
                // compared, so every word with pWord as a prefix compares equal. A shorter stored
                // word is compared whole and never equals pWord.
                if (pWord.Length <= mAllWords[middle].Word.Length)
                {//if index in list is longer then pWord
                    findLen = Math.Min(mAllWords[middle].Word.Length, pWord.Length);
                    compare = mAllWords[middle].Word.Substring(0, findLen).CompareTo(pWord.Substring(0, findLen));
                }
                else
                {
                    compare = mAllWords[middle].Word.CompareTo(pWord);
                }

                if (compare > 0)//if item l+is alphabetical later
                    end = middle;
                else if (compare < 0)//if item l+is alphabetical earlyer
                    start = middle + 1;
                else
                {
                    found = true;

                    pIsKisur = pWord.Length <= mAllWords[middle].Word.Length;

                    Noun noun = BuildNoun(pWord, mAllWords[middle].DottedWord, mAllWords[middle].LastUpdated, pIsKisur);

                    founds.Add(noun);
                    // Neighbours are checked on the same findLen prefix, which after a hit equals
                    // pWord.Length. A shorter neighbour or a different prefix ends the walk in
                    // that direction.
                    pMaxResults--;
                    //look for other results
                    for (int i = middle + 1; i < mAllWords.Count && (mAllWords[i].Word.Length >= findLen) && mAllWords[i].Word.Substring(0, findLen).CompareTo(pWord.Substring(0, findLen)) == 0 && pMaxResults > 0; i++)//FIND BY INITIAL
                    {
                        pIsKisur = pWord.Length <= mAllWords[i].Word.Length;
                        noun = BuildNoun(pWord, mAllWords[i].DottedWord, mAllWords[i].LastUpdated, pIsKisur);
                        founds.Add(noun);
                        pMaxResults--;
                    }
                    for (int i = middle - 1; i >= 0 && (mAllWords[i].Word.Length >= findLen) && mAllWords[i].Word.Substring(0, findLen).CompareTo(pWord.Substring(0, findLen)) == 0 && pMaxResults > 0; i--)//FIND BY INITIAL
                    {
                        pIsKisur = pWord.Length <= mAllWords[i].Word.Length;
                        noun = BuildNoun(pWord, mAllWords[i].DottedWord, mAllWords[i].LastUpdated, pIsKisur);
                        founds.Add(noun);
                        pMaxResults--;
                    }
                }
            }
            return founds;
        }

        /// <summary>
        /// With pTakeFullWords, a one-letter word first gets its exact matches, then prefix matches
        /// are appended; otherwise only exact matches are taken. FindMishkalim results are added
        /// only if fewer than pMaximumRows were found, and they are not limited by the rows that
        /// remain.
        /// </summary>
        public List<Milla> מצא_מילים(string Word, bool pTakeFullWords, int pMaximumRows)
        {
            List<Milla> found = new List<Milla>();

            if (pTakeFullWords)
            {
                if (Word.Length == 1)
                    found = FindSynonyms(Word, pMaximumRows);

                found.AddRange(SortedFindWordForInitials(Word, pMaximumRows));
            }
            else
                found.AddRange(FindSynonyms(Word, pMaximumRows));

            pMaximumRows -= found.Count;

            if (pMaximumRows > 0)
                found.AddRange(FindMishkalim(Word));

            return found;
        }

        /// <summary>
        /// Binary search for the undotted word, then a walk down and up from the hit collects each
        /// dotted form stored under it, stopping at pMaximumRows. The first hit is added even with
        /// a limit of zero.
        /// </summary>
        public List<Milla> FindSynonyms(string Word, int pMaximumRows)
        {
            List<Milla> synonyms = new List<Milla>();
            int start, middle, end;
            bool found = false;
            int compare = 0;
            end = mAllWords.Count;
            start = 0;

            //find first or last practicly
            while (!found && start < end)
            {
                middle = (start + end) / 2;

                compare = mAllWords[middle].Word.CompareTo(Word);
                if (compare > 0)
                    end = middle;
                else if (compare < 0)
                    start = middle + 1;
                else
                {
                    found = true;
                    synonyms.Add(new Noun(Word, mAllWords[middle].DottedWord, mAllWords[middle].LastUpdated));

                    pMaximumRows--;

                    //search down for synonyms
                    int i = middle + 1;
                    for (; i < mAllWords.Count && mAllWords[i].Word == Word && pMaximumRows > 0; i++)
                    {
                        synonyms.Add(new Noun(Word, mAllWords[i].DottedWord, mAllWords[i].LastUpdated));
                        pMaximumRows--;
                    }

                    //search up for synonyms
                    i = middle - 1;
                    for (; i >= 0 && mAllWords[i].Word == Word && pMaximumRows > 0; i--)
                    {
                        synonyms.Add(new Noun(Word, mAllWords[i].DottedWord, mAllWords[i].LastUpdated));
                        pMaximumRows--;
                    }

                }
            }
            return synonyms;
        }


        /// <summary>
        /// Returns the patterns whose undotted text has pNum letters, found by a binary search on
        /// length and a walk both ways. Results come in the order middle, following entries, then
        /// preceding ones. No match, or an empty list, gives an empty result.
        /// </summary>
        private List<MishkalRecord> GetMishkalimByLength(int pNum)
        {
            List<MishkalRecord> lMishkalim = new List<MishkalRecord>();
            int start, middle, end;
            bool found = false;
            // Both bounds are included here. This relies on mAllMishkalim being sorted by
            // undotted length.
            start = 0;
            end = mAllMishkalim.Count - 1;
            while (!found && start <= end)
            {

                middle = (start + end) / 2;

                int compare = mAllMishkalim[middle].NotDotted.Length.CompareTo(pNum);
                if (compare > 0)
                    end = middle - 1;
                else if (compare < 0)
                    start = middle + 1;
                else
                {
                    found = true;
                    lMishkalim.Add(mAllMishkalim[middle]);

                    //search up for matching length
                    int i = middle + 1;
                    for (; i < mAllMishkalim.Count && mAllMishkalim[i].NotDotted.Length == pNum; i++)
                        lMishkalim.Add(mAllMishkalim[i]);

                    //search down for matching length
                    i = middle - 1;
                    for (; i >= 0 && mAllMishkalim[i].NotDotted.Length == pNum; i--)
                        lMishkalim.Add(mAllMishkalim[i]);
                }
            }
            return lMishkalim;
        }

        /// <summary>
        /// Matches pWord against each pattern of the same length: fixed letters must be equal, and
        /// placeholder positions give the shoresh letters. The shoresh is adjusted for the
        /// pattern's gizra, looked up with FindShoresh and, if found and fitting, turned into a
        /// Poal by buildMishkal. Any exception while handling a pattern is replaced by one naming
        /// that pattern's Id.
        /// </summary>
        public List<Milla> FindMishkalim(string pWord)
        {
            List<Milla> tmpFound = new List<Milla>();
            ShoreshRecord Shoresh = new ShoreshRecord();
            string notDottedDotMishkal;
            string dottedDotMishkal;
            string sWordInFrnt;
            bool isFit, IsChatufMatah;
            int counter;
            char cAtTav, cAtRoot;

            // Only patterns of the word's own length are tried, so the fit loop compares the two
            // position by position.
            List<MishkalRecord> lMishkalim = GetMishkalimByLength(pWord.Length);

            for (int i = 0; i < lMishkalim.Count; i++)
            {
                MishkalRecord DMishkal = lMishkalim[i];

                try
                {
                    notDottedDotMishkal = DMishkal.NotDotted;
                    dottedDotMishkal = DMishkal.Dotted;
                    sWordInFrnt = "";
                    cAtRoot = '\0';
                    isFit = true;
                    IsChatufMatah = false;


                    //for hitpael with SikulIssurim
                    if (DMishkal.Binyan == Binyan.Hitpael && DMishkal.NotDotted.Contains('ת'))
                    {
                        // cAtTav is the word's letter under the pattern's ת, searched from index 1
                        // so a ת in first place is skipped. cAtRoot is the word's letter under the
                        // first placeholder ק.
                        cAtTav = pWord[DMishkal.NotDotted.IndexOf('ת', 1)];
                        cAtRoot = pWord[DMishkal.NotDotted.IndexOf('ק')];

                        // Example: pattern התקטז and word השתמר give cAtTav ש and cAtRoot ת, the
                        // first pair listed, so the pattern is rewritten below.
                        if ((cAtTav == 'ש' && cAtRoot == 'ת') ||
                            (cAtTav == 'ס' && cAtRoot == 'ת') ||
                            (cAtTav == 'ז' && cAtRoot == 'ד') ||
                            (cAtTav == 'צ' && cAtRoot == 'ט'))
                        {
                            IsChatufMatah = true;

                            // With ת second, the pattern becomes its first letter, the placeholder
                            // ק, the word's letter at the old ק position, then the rest from index
                            // 3. So התקטז becomes הקתטז, which fits השתמר with shoresh שמר. The
                            // dotted pattern keeps its first two characters, adds ק with sheva and
                            // the moved letter, then continues from index 5.
                            if (DMishkal.NotDotted[1] == 'ת')
                            {
                                notDottedDotMishkal = DMishkal.NotDotted[0] + ('ק').ToString() + pWord[(DMishkal.NotDotted.IndexOf('ק'))] + DMishkal.NotDotted.Substring(3);
                                dottedDotMishkal = DMishkal.Dotted.Substring(0, 2) + ('ק').ToString() + 'ְ' + pWord[(DMishkal.NotDotted.IndexOf('ק'))] + DMishkal.Dotted.Substring(5);
                            }
                            else if (DMishkal.NotDotted[2] == 'ת')
                            {
                                // With ת third, the same is done one letter later: the undotted
                                // rest starts at index 4 and the dotted rest at index 7.
                                notDottedDotMishkal = DMishkal.NotDotted.Substring(0, 2) + ('ק').ToString() + pWord[(DMishkal.NotDotted.IndexOf('ק'))] + DMishkal.NotDotted.Substring(4);
                                dottedDotMishkal = DMishkal.Dotted.Substring(0, 4) + ('ק').ToString() + 'ְ' + pWord[(DMishkal.NotDotted.IndexOf('ק'))] + DMishkal.Dotted.Substring(7);
                            }
                        }
                    }

                    //if pNotDotten can be eqwal to pWord
                    for (counter = 0; counter < pWord.Length; counter++)
                    {
                        // A position fails when the pattern letter differs from the word's, is not
                        // a placeholder, and is not the letter moved in by the rewrite. The moved
                        // letter is allowed only away from both ends of the word.
                        if (counter >= DMishkal.NotDotted.Length ||
                            (notDottedDotMishkal[counter] != pWord[counter]
                            && !IsShoreshChar(notDottedDotMishkal[counter])
                            && !(DMishkal.Binyan == Binyan.Hitpael && IsChatufMatah && notDottedDotMishkal[counter] == pWord[(DMishkal.NotDotted.IndexOf('ק'))] && counter != 0 && counter != pWord.Length - 1)))
                        {
                            isFit = false;
                            break;
                        }


                        // Placeholder positions give the shoresh letters in order, except where
                        // the moved letter is ט and this is the ט placeholder's first position.
                        // For הצטדק the pattern becomes הקטטז; the ט at index 2 is skipped and צדק
                        // is collected.
                        if (IsShoreshChar(notDottedDotMishkal[counter]) && !(cAtRoot == 'ט' && counter == notDottedDotMishkal.IndexOf('ט')))
                            sWordInFrnt += pWord[counter];
                    }

                    if (isFit)
                    {
                        // When Dot.IsMansefachSofit holds for the last collected letter,
                        // string.Replace swaps every occurrence of that letter in the text for
                        // Dot.GetMansefachKefufa of it, not only the last one.
                        if (Dot.IsMansefachSofit(sWordInFrnt.Last()))
                            sWordInFrnt = sWordInFrnt.Replace(sWordInFrnt.Last(), Dot.GetMansefachKefufa(sWordInFrnt.Last()));

                        // The collected letters are adjusted for the pattern's gizra: נ in front
                        // for Hafan and HafanNala, י in front for Hafis, Nafi and NafiNala. For
                        // Naa, a two-letter result doubles its second letter, so סב becomes סבב.
                        if (DMishkal.Gizra != Gizra.Shalem)//fix gizra word
                        {
                            if (DMishkal.Gizra == Gizra.Hafan || DMishkal.Gizra == Gizra.HafanNala)
                                sWordInFrnt = "נ" + sWordInFrnt;
                            else if (DMishkal.Gizra == Gizra.Hafis)
                                sWordInFrnt = "י" + sWordInFrnt;
                            else if (DMishkal.Gizra == Gizra.Naa && sWordInFrnt.Length == 2)
                                sWordInFrnt += sWordInFrnt[1];
                            else if (DMishkal.Gizra == Gizra.Nafi || DMishkal.Gizra == Gizra.NafiNala)
                                sWordInFrnt = "י" + sWordInFrnt;
                        }


                        // The lookup uses the pattern's gizra, and IsShoreshFitToMishkal can still
                        // reject the pair.
                        Shoresh = FindShoresh(sWordInFrnt, DMishkal.Gizra);
                        if (Shoresh != null && IsShoreshFitToMishkal(Shoresh, DMishkal))
                        {
                            tmpFound.Add(buildMishkal(Shoresh, DMishkal, notDottedDotMishkal, dottedDotMishkal));
                        }

                        // For a Nau pattern in a binyan that Tesura.IsHeavyBinyan accepts, a
                        // three-letter result whose last two letters are equal is also tried as
                        // its first two letters. This can add a second Poal for the same pattern.
                        if (DMishkal.Gizra == Gizra.Nau && //if shoresh is nun vau nun and mishkal that not shoel have hatama
                            Tesura.IsHeavyBinyan(DMishkal.Binyan) &&
                            sWordInFrnt.Length == 3 &&
                            sWordInFrnt[1] == sWordInFrnt[2]
                            )
                        {
                            Shoresh = FindShoresh(sWordInFrnt.Substring(0, 2), DMishkal.Gizra);
                            if (Shoresh != null && IsShoreshFitToMishkal(Shoresh, DMishkal))
                            {
                                tmpFound.Add(buildMishkal(Shoresh, DMishkal, notDottedDotMishkal, dottedDotMishkal));
                            }
                        }



                        // A text containing ש is also looked up with every ש replaced by '^', so
                        // records stored with '^' are found too. This lookup does not call
                        // IsShoreshFitToMishkal.
                        if (sWordInFrnt.Contains('ש'))
                        {
                            Shoresh = FindShoresh(sWordInFrnt.Replace('ש', '^'), DMishkal.Gizra);
                            if (Shoresh != null)
                            {
                                tmpFound.Add(buildMishkal(Shoresh, DMishkal, notDottedDotMishkal, dottedDotMishkal));
                            }
                        }
                    }
                }
                catch
                {
                    throw new Exception("משקל " + DMishkal.Id + " לא מוגדר נכון.");
                }
            }

            return tmpFound;
        }

        /// <summary>
        /// Rejects a shoresh starting with י for a Shalem pattern in Hifil or Hufal, except the
        /// text ישר; every other pair fits.
        /// </summary>
        private bool IsShoreshFitToMishkal(ShoreshRecord pShoresh, MishkalRecord pMishkal)
        {
            if ((pShoresh.Shoresh[0] == 'י') && pMishkal.Gizra == Gizra.Shalem && (pMishkal.Binyan == Binyan.Hifil || pMishkal.Binyan == Binyan.Hufal) && pShoresh.Shoresh != "ישר")
                return false;
            return true;
        }

        private static string GetTanachFileName()
        {
            return "Tanach.txt";
        }

        /// <summary>
        /// Builds a word list from Tanach.txt in the working directory, split on spaces, tabs and
        /// line breaks. A token holding a maqaf is split into the part up to and including its last
        /// maqaf and the part after it. A token starting with a maqaf gives no first part, and one
        /// ending with a maqaf gives no second part. A lone paseq token is appended to the word
        /// before it.
        /// </summary>
        private static List<TanachMilla> GetTanachOld()
        {
            string ess = System.IO.File.ReadAllText(GetTanachFileName());
            string[] s = ess.Split(new char[] { ' ', '\n', '\t', '\r' });
            List<TanachMilla> tanach = new List<TanachMilla>();
            for (int i = 0; i < s.Length; i++)
            {
                if (Milla.IsMilla(s[i]))
                {
                    if (s[i].Contains('־'))
                    {
                        int Index = s[i].IndexOf('־');
                        if (Index != 0)
                            tanach.Add(new TanachMilla(s[i].Substring(0, s[i].LastIndexOf('־') + 1)));
                        if (Index != (s[i].Length - 1))
                            tanach.Add(new TanachMilla(s[i].Substring(s[i].LastIndexOf('־') + 1)));
                    }
                    else
                        tanach.Add(new TanachMilla(s[i]));
                }
                else if (s[i] == "|" || s[i] == "׀")
                {
                    TanachMilla Last = tanach.Last();
                    tanach.RemoveAt(tanach.Count - 1);

                    tanach.Add(new TanachMilla(Last.WithTeamim + s[i]));
                }
            }

            return tanach;
        }



        /// <summary>
        /// Finds each place where the search words appear as consecutive Tanach words, compared
        /// without dots. The first word may also match after dropping a leading letter for which
        /// Dot.IsMosheVechalev holds, and Dot.FixWordWithMoshwVechalev then puts that letter back
        /// on the Tanach form. Each hit becomes a Pasuk with the location of its first word. The
        /// caller's list loses its dots in place, and an empty list throws at pWords[0].
        /// </summary>
        public List<Pasuk> FindWordsInTanach(List<string> pWords)
        {
            List<Pasuk> foundPasuk = new List<Pasuk>();
            Pasuk TPasuk = new Pasuk();
            TPasuk.Words = new List<TanachMilla>();
            bool matched = false;

            for (int i = 0; i < pWords.Count; i++)
                pWords[i] = Dot.WithoutDots(pWords[i]);

            for (int i = 0; i < Tanach.Count; i++)
            {
                if (Tanach[i].IsFitToWord(pWords[0]) || (Dot.IsMosheVechalev(pWords[0][0]) &&
                   Tanach[i].IsFitToWord(pWords[0].Substring(1))))
                {
                    matched = true;

                    // When Milla.IsShemHashem holds, the search word itself is stored in place of
                    // the Tanach form.
                    if(Milla.IsShemHashem(Tanach[i].NotDotted,pWords[0]))
                        TPasuk.Words.Add(new TanachMilla(pWords[0]));
                    else if(Tanach[i].NotDotted==pWords[0].Substring(1))
                    {
                        string sMilla = Dot.FixWordWithMoshwVechalev(pWords[0][0], Tanach[i].WithTeamim, false, false)[0].Word;
                        TanachMilla TanMilla = new TanachMilla(sMilla);

                        TPasuk.Words.Add(TanMilla);
                    }
                    else
                        TPasuk.Words.Add(Tanach[i]);

                    // Later search words must match consecutive verse words. Running past the end
                    // of the text ends the match as not found.
                    for (int j = 1; j < pWords.Count; j++)
                    {
                        if (Tanach.Count > i + j && Tanach[i + j].IsFitToWord(pWords[j]))
                        {
                            if (Milla.IsShemHashem(Tanach[i+j].NotDotted,pWords[j]))
                                TPasuk.Words.Add(new TanachMilla(pWords[j]));
                            else
                                TPasuk.Words.Add(Tanach[i + j]);
                        }
                        else
                        {
                            matched = false;
                            break;
                        }
                    }

                    if (matched)
                    {
                        TPasuk.Location = GetMillaLocation(i);
                        foundPasuk.Add(TPasuk);
                    }
                    // A fresh Pasuk for each candidate, so a failed partial match leaves nothing
                    // behind in the next one.
                    TPasuk = new Pasuk();
                }
            }

            return foundPasuk;
        }

        /// <summary>
        /// Turns a word index into book, chapter and verse. First it finds the verse number in the
        /// whole text, then subtracts chapter verse counts until the verse falls inside one
        /// chapter, then does the same with book chapter counts. With PesukimIndexes 0, 5, 9 and
        /// word index 7, the verse is 1. With chapters of 31 and 25 verses, verse 40 becomes
        /// chapter 1, verse 9, shown as chapter 2, verse 10.
        /// </summary>
        private MillaLocation GetMillaLocation(int pMillaIndex)
        {
            int pasukInBook1 = 0;
            // If no entry is above or equal to the index, pasukInBook1 stays 0.
            for (int i = 0; i < PesukimIndexes.Count; i++)
            {
                if (PesukimIndexes[i] > pMillaIndex)
                {
                    pasukInBook1 = i - 1;
                    break;
                }
                if (PesukimIndexes[i] == pMillaIndex)
                {
                    pasukInBook1 = i;
                    break;
                }
            }


            int capital = 0;
            for (int i = 0; i < PesukimNumInCapitals.Count; i++)
            {
                if (pasukInBook1 < PesukimNumInCapitals[i])
                {
                    capital = i;
                    break;
                }
                pasukInBook1 -= PesukimNumInCapitals[i];
            }

            string sbook = string.Empty;
            for (int i = 0; i < BooksInTanach.Count; i++)
            {
                if (capital < BooksInTanach[i].CapitalsNum)
                {
                    sbook = BooksInTanach[i].Name;
                    break;
                }
                capital -= BooksInTanach[i].CapitalsNum;
            }



            MillaLocation pLocatin;
            pLocatin.BookName = sbook;
            // Chapter and verse are zero-based here and are numbered from one in Hebrew numerals.
            pLocatin.Capital = Dot.Gimatry(capital + 1);
            pLocatin.Pasuk = Dot.Gimatry(pasukInBook1 + 1);

            return pLocatin;
        }

        /// <summary>
        /// Binary search for the exact undotted and dotted pair in NounComparer order. The bounds
        /// move to middle, not past it, so the loop ends with false once the window holds under two
        /// entries and the middle does not match. For three entries with a missing pair that sorts
        /// last, index 1 is checked, then index 2 twice, and the window 2 to 3 returns false.
        /// </summary>
        private bool IsExist(string pWord, string pWordDotted)
        {
            int start, middle = 0, end;
            bool found = false;
            end = mAllWords.Count;
            start = 0;

            // An empty list holds no pair.
            while (!found && start < end)
            {
                middle = (start + end) / 2;
                int compare = mAllWords[middle].Word.CompareTo(pWord);
                if (compare != 0)
                {
                    if (end - start < 2)
                        return false;
                    if (compare > 0)
                        end = middle;
                    else if (compare < 0)
                        start = middle;
                }
                else
                {
                    compare = mAllWords[middle].DottedWord.CompareTo(pWordDotted);
                    if (compare != 0)
                    {
                        if (end - start < 2)
                            return false;
                        if (compare > 0)
                            end = middle;
                        else if (compare < 0)
                            start = middle;
                    }
                    else
                    {
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }



        /// <summary>
        /// True only for the four placeholder letters. In a pattern these letters always mark
        /// shoresh positions and never stand as fixed letters.
        /// </summary>
        public static bool IsShoreshChar(char pChar)
        {
            return (A_ROOT == pChar || B_ROOT == pChar || C_ROOT == pChar || D_ROOT == pChar);
        }


        /// <summary>
        /// The next Id is the highest in use plus one, or 1 for an empty list, so ids 3, 7, 5 give
        /// 8. Removing the record with the highest Id lets that Id be handed out again. The same
        /// rule serves the shoresh and word methods below.
        /// </summary>
        public int GetNextMishkalId()
        {
            int iMax = 0;
            foreach (MishkalRecord m in mAllMishkalim)
            {
                if (m.Id > iMax)
                    iMax = m.Id;
            }
            return ++iMax;
        }
        public int GetNextShoreshId()
        {
            int iMax = 0;
            foreach (ShoreshRecord m in mAllShorashim)
            {
                if (m.ID > iMax)
                    iMax = m.ID;
            }
            return ++iMax;
        }
        public int GetNextNounId()
        {
            int iMax = 0;
            foreach (WordsRecord m in mAllWords)
            {
                if (m.Id > iMax)
                    iMax = m.Id;
            }
            return ++iMax;
        }

        /// <summary>
        /// Puts the shoresh letters into both the undotted and the dotted pattern. Returns a Poal
        /// with the shoresh's gizra and the pattern's Id, zeman, binyan, guf and mussa. Of the two
        /// dates, the earlier is passed first and the later second.
        /// </summary>
        private Poal buildMishkal(ShoreshRecord pShoresh, MishkalRecord pMishkal, string pNotDotted, string pDotted)
        {
            string pNotDottedS, pDottedS;
            Gizra pGizra;
            DateTime LastUpdated, LastUpdated1;

            // For Hitpael with a shoresh starting with צ, SetMishkalWithShoresh puts the ט
            // placeholder back as a plain ט: pattern הקטטז with צדק gives הצטדק instead of הצדדק.
            bool pIfHitpael = pMishkal.Binyan == Binyan.Hitpael && pShoresh.Shoresh[0] == 'צ';
            pNotDottedS = SetMishkalWithShoresh(pNotDotted, pShoresh.Shoresh, pIfHitpael);
            pDottedS = SetMishkalWithShoresh(pDotted, pShoresh.Shoresh, pIfHitpael);

            pGizra = pShoresh.gizra;

            if (pShoresh.LastUpdated < pMishkal.LastUpdated)
            {
                LastUpdated = pShoresh.LastUpdated;
                LastUpdated1 = pMishkal.LastUpdated;
            }
            else
            {
                LastUpdated = pMishkal.LastUpdated;
                LastUpdated1 = pShoresh.LastUpdated;
            }

            return new Poal(pGizra, pShoresh.Shoresh,
                pMishkal.Id,
            pNotDottedS,
            pDottedS,
            pMishkal.Zeman,
            pMishkal.Binyan,
            pMishkal.Guf,
            pMishkal.Mussa,
            LastUpdated, LastUpdated1);
        }

        /// <summary>
        /// Substitutes in two passes: placeholders become 'a' to 'd', then those become the shoresh
        /// letters. This keeps a shoresh letter that equals a later placeholder from being replaced
        /// again. Pattern קטז with shoresh טקר gives טקר here, where direct replacing would give
        /// קקר. Placeholders beyond the shoresh length are left as they are, so ר stays a letter
        /// for a three-letter shoresh.
        /// </summary>
        private string SetMishkalWithShoresh(string pMishkal, string pShoresh, bool SadikSikkulIssurim)
        {

            string sMilla = pMishkal.Replace(A_ROOT, 'a');
            if (pShoresh.Length >= 2)
            {

                sMilla = sMilla.Replace(B_ROOT, 'b');

                if (pShoresh.Length >= 3)
                {

                    sMilla = sMilla.Replace(C_ROOT, 'c');

                    if (pShoresh.Length == 4)
                    {
                        sMilla = sMilla.Replace(D_ROOT, 'd');
                    }
                }
            }

            sMilla = sMilla.Replace('a', pShoresh[0]);

            if (pShoresh.Length >= 2)
            {
                sMilla = sMilla.Replace('b', pShoresh[1]);

                if (pShoresh.Length >= 3)
                {
                    sMilla = sMilla.Replace('c', pShoresh[2]);

                    if (pShoresh.Length == 4)
                    {
                        sMilla = sMilla.Replace('d', pShoresh[3]);
                    }
                }
            }
            // The restored ט goes at the pattern's first ט position, taken from pMishkal before
            // substitution.
            if (SadikSikkulIssurim)
            {
                int index = pMishkal.IndexOf(B_ROOT);
                sMilla = sMilla.Substring(0, index) + B_ROOT + sMilla.Substring(index + 1);
            }
            return sMilla;
        }

        /// <summary>
        /// Fits pWordToCheck to the undotted pattern rewritten as in FindMishkalim when ת is
        /// second: first letter, placeholder ק, the word's letter at the old ק position, then the
        /// rest from index 3. Returns whether every position fits, with the letters under
        /// placeholders in pShoresh. As in FindMishkalim, index 2 is skipped when the moved letter
        /// is ט.
        /// </summary>
        private bool FindMishkalWithSikulIssurim(string pNotDotted, string pDotted, string pWordToCheck, out string pShoresh)
        {
            pShoresh = "";
            char c_root = pWordToCheck[(pNotDotted.IndexOf('ק'))];
            string notDottedDotMishkalSikl = pDotted.Substring(0, 2) + ('ק').ToString() + 'ְ' + c_root + pDotted.Substring(5);
            string ifHitpaeldottedMishkal = pNotDotted[0] + ('ק').ToString() + c_root + pNotDotted.Substring(3);

            char ifHitpaelTav = pWordToCheck[pNotDotted.IndexOf('ת', 1)];



            bool ok = true;

            for (int counter = 0; counter < pWordToCheck.Length; counter++)
            {
                if (counter >= pNotDotted.Length ||
                    (ifHitpaeldottedMishkal[counter] != pWordToCheck[counter]
                    && !IsShoreshChar(ifHitpaeldottedMishkal[counter])
                    && !(ifHitpaeldottedMishkal[counter] == c_root && counter != 0 && counter != pWordToCheck.Length - 1)))
                {
                    ok = false;
                    break;
                }

                if (IsShoreshChar(ifHitpaeldottedMishkal[counter]) && !(c_root == 'ט' && counter == 2))
                    pShoresh += pWordToCheck[counter];
            }

            return ok;
        }

        /// <summary>
        /// Returns the live list typed as object. Changes made through it reach this object's data
        /// without re-sorting.
        /// </summary>
        internal object GetAllMishkalim()
        {
            return mAllMishkalim;
        }
    }
}
