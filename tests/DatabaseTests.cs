/*
 * Checks the word database as WordSearcher, DBAccess and ExcelFile see it, each test starting from
 * a fresh copy of the shipped NikkudDataBase.dgl that TestEnvironment.Start places in a new
 * working folder. Most tests change something in memory, write it with SaveOnDisk, then build a
 * new DBAccess or ExcelFile so the assertions read what reached the file. The rest check that load
 * and save errors reach the caller, that entries at both ends of each sorted list are found, that
 * repeated saves add nothing, and that an asynchronous save writes the state from the moment it
 * was asked for. Start must run before any database object is built, because the constructors read
 * the file from the current folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace Nikkud.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void LoadsEverySheetAndFindsWordsAndVerses()
        {
            TestEnvironment.Start();
            var searcher = new WordSearcher();

            // Words (two readings), Shorashim and Mishkalim (the Piel form) give the options.
            var options = searcher.FindWordOptions("ספר", false, false, 20, false, null).Select(m => m.Dotted).ToList();
            Assert.Contains("סֵפֶר", options);
            Assert.Contains("סַפָּר", options);
            Assert.Contains("סִפֵּר", options);

            // Tanach, TanachCapitals and TanachSefarim give the place, counted from one.
            Pasuk first = searcher.FindWordsInTanach(new List<string> { "בראשית" }).Single();
            // The location parts are strings in Hebrew numerals, so the first verse of the first
            // chapter reads א and א.
            Assert.Equal(new[] { "בראשית", "א", "א" }, new[] { first.Location.BookName, first.Location.Capital, first.Location.Pasuk });
            // Only one verse holds both words together, and it is the third of its chapter.
            Assert.Equal("ג", searcher.FindWordsInTanach(new List<string> { "יהי", "אור" }).Single().Location.Pasuk);
        }

        [Fact]
        public void SavedChangesAreLoadedBack()
        {
            TestEnvironment.Start();
            var searcher = new WordSearcher();
            // The noun is new to the file, so after the reload FindSynonyms must return exactly
            // this one reading.
            searcher.Save(new Noun("ספרן", "סַפְרָן", DateTime.Now));
            searcher.UpdateLastDate(searcher.FindWordOptions("ספר", false, false, 20, false, null).First(m => m.Dotted == "סִפֵּר"));
            // Passing false waits for the write to finish, so the file is complete before it is
            // read again below.
            searcher.SaveOnDisk(false);

            // A new DBAccess reads the file again, so these assertions see only what SaveOnDisk
            // wrote, not the searcher's memory.
            var db = new DBAccess();
            Assert.Equal("סַפְרָן", db.FindSynonyms("ספרן", 5).Single().Dotted);
            // Choosing a verb refreshes its root's date and keeps the root's binyanim.
            ShoreshRecord root = db.FindShoresh("ספר", Gizra.Shalem);
            Assert.Equal("Nifal", string.Join(",", root.InvalidBinyans));
            Assert.Equal("Kal,Piel", string.Join(",", root.ActiveBinyans.Select(b => b.Binyan)));
            // The sheets DBAccess does not search are written back as they were read.
            Assert.Contains("מְלָכִים", File.ReadAllText("NikkudDataBase.dgl"));
        }

        [Fact]
        public void AnEmptyListIsSavedAndLoadedBack()
        {
            TestEnvironment.Start();
            var file = new ExcelFile();
            DatabaseStruct dat = file.LoadDataBase();
            dat.AllMuqqafot.Clear();
            // Every list goes back to the file, since SaveOnDisk writes the whole database from
            // the lists it is given.
            file.SaveOnDisk(dat.AllWords, dat.AllShorashim, dat.AllMishkalim, dat.AllNounMishkalim, dat.AllNounMishkalShoresh,
                dat.AllDetailNouns, dat.AllNormalNouns, dat.AllMuqqafot);

            dat = file.LoadDataBase();
            // LoadDataBase reports problems through ErrorMessage, so null here means the empty
            // sheet was read back without complaint.
            Assert.Null(dat.ErrorMessage);
            Assert.Empty(dat.AllMuqqafot);
        }

        [Fact]
        public void ALoadErrorReachesTheCaller()
        {
            TestEnvironment.Start();
            // With the file gone, the WordSearcher constructor must throw a COMException whose
            // message names the missing file.
            File.Delete("NikkudDataBase.dgl");
            var error = Assert.Throws<COMException>(() => new WordSearcher());
            Assert.Contains("NikkudDataBase.dgl", error.Message);
        }

        [Fact]
        public void ASaveErrorReachesTheCaller()
        {
            TestEnvironment.Start();
            // The searcher is built before the file is held open, because its constructor has to
            // read the file.
            var searcher = new WordSearcher();
            // Another program holds the file open for reading, so it cannot be written.
            using (File.OpenRead("NikkudDataBase.dgl"))
                Assert.ThrowsAny<Exception>(() => searcher.SaveOnDisk(false));
        }

        [Fact]
        public void FirstAndLastEntriesOfEachSortedListAreFound()
        {
            TestEnvironment.Start();
            var db = new DBAccess();
            // א is the first letter of the Hebrew alphabet and ת the last, so these words sort
            // before and after every stored entry and land at index 0 and at the end of each
            // sorted list.
            foreach (string word in new[] { "אאא", "תתת" })
            {
                // The unpointed and pointed forms are the same string, which is enough to place a
                // word in the sorted lists.
                db.Save(word, word);
                db.Save(word, Gizra.Shalem);
                Assert.Single(db.FindSynonyms(word, 5));
                Assert.Single(db.SortedFindWordForInitials(word, 5));
                Assert.Equal(word, db.FindShoresh(word, Gizra.Shalem).Shoresh);
            }

            // Patterns shorter and longer than those of the file.
            db.InsertMishkal(new MishkalRecord(db.GetNextMishkalId(), "קט", "קַט", Zeman.Avar, Binyan.Kal, Guf.Nistar, Gizra.Shalem, Guf.None, DateTime.Now));
            db.InsertMishkal(new MishkalRecord(db.GetNextMishkalId(), "קטזתיה", "קְטַזְתִּיהָ", Zeman.Avar, Binyan.Kal, Guf.Medabber, Gizra.Shalem, Guf.Nisteret, DateTime.Now));
            db.Save("גז", Gizra.Shalem);
            // The root's letters replace ק and ט in the two-letter pattern: ג for ק and ז for ט
            // turns קַט into גַז.
            Assert.Equal("גַז", db.FindMishkalim("גז").Single().Dotted);
            // כתבתיה matches the six-letter pattern with כ for ק, ת for ט and ב for ז, which gives
            // כְתַבְתִּיהָ.
            Assert.Equal("כְתַבְתִּיהָ", db.FindMishkalim("כתבתיה").Single().Dotted);
        }

        [Fact]
        public void SavingAStoredWordOrRootAgainAddsNoSecondEntry()
        {
            TestEnvironment.Start();
            var db = new DBAccess();
            // A reading that sorts before the file's readings of the word.
            db.Save("ספר", "סְפָר");
            db.Save("ספר", "סְפָר");
            // The file holds two readings of ספר, and the new one is added once, so the count is 2
            // + 1 = 3; the second Save adds nothing.
            Assert.Equal(3, db.FindSynonyms("ספר", 10).Count);
            // A Shalem request takes the root stored under another gizra.
            db.Save("ישב", Gizra.Hafis);
            db.Save("ישב", Gizra.Shalem);
            // The Shalem save finds the root already stored under Hafis and keeps that entry, so
            // no second root is added.
            Assert.Equal(Gizra.Hafis, db.FindShoresh("ישב", Gizra.Shalem).gizra);
        }

        [Fact]
        public void AnAsynchronousSaveWritesTheWordsAsTheyWereWhenItWasAsked()
        {
            TestEnvironment.Start();
            var db = new DBAccess();
            // The end of the save is held, as by a window that is still busy, so it shows no message.
            var context = new HeldContext();
            SynchronizationContext.SetSynchronizationContext(context);
            db.SaveOnDisk(true);
            // This word is added after the save was asked for, so it must not appear in the file.
            db.Save("ספרן", "סַפְרָן");
            // Waits up to 500 × 10 ms, five seconds, for the save to post its end.
            for (int i = 0; i < 500 && !context.Ended; i++)
                Thread.Sleep(10);
            // The context is cleared so that later tests on this thread do not post to it.
            SynchronizationContext.SetSynchronizationContext(null);
            // A new DBAccess reads the file that the save wrote.
            Assert.Empty(new DBAccess().FindSynonyms("ספרן", 5));
        }

        /// <summary>
        /// Post only sets Ended and drops the callback and its state.
        /// </summary>
        class HeldContext : SynchronizationContext
        {
            /// <summary>
            /// Volatile, because Post may run on the save's thread while the test thread polls the
            /// flag.
            /// </summary>
            public volatile bool Ended;
            public override void Post(SendOrPostCallback d, object state) { Ended = true; }
        }
    }
}
