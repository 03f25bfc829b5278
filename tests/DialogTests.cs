/*
 * A modal dialog runs its own message loop and does not return until it closes, so each test
 * queues its user actions with WhenShown or EditTable before calling the method that shows the
 * dialog. The queued action runs from Application.Idle once that form is visible, and it ends by
 * pressing a button that closes the dialog and lets the test go on. The tests then check what the
 * dialog left behind: PointerHandler's colour and distance, the options WordSearcher now offers,
 * the links the table kept, and the text SaveOnDisk wrote.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Nikkud.Tests
{
    /// <summary>
    /// The reading pointer, its options dialog and the manager's tables, with the modal dialogs
    /// driven as a user would, from the Idle handler of their own message loop.
    /// </summary>
    public class DialogTests
    {
        // Runs pAct on the next T shown; a failing pAct closes the dialog so the test cannot hang.
        static void WhenShown<T>(Action<T> pAct) where T : Form
        {
            // Declared as null first so the lambda can refer to itself when it unhooks.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                // Idle can fire before the form exists or is shown, and returning then keeps the
                // handler hooked for the next idle.
                if (form == null || !form.Visible)
                    return;
                // Unhooked before the action runs, so the action runs once even if it opens
                // another form.
                Application.Idle -= idle;
                try { pAct(form); }
                catch { form.Close(); }
            };
            Application.Idle += idle;
        }

        static void EditTable<T>(Action<DataGridView> pEdit, string pButton) where T : Form
        {
            // The grid named dataGridView1 is edited first and then the named button is pressed,
            // so CancelBtn or SaveBtn decides whether the edits are kept.
            WhenShown<T>(f => { pEdit((DataGridView)f.Controls["dataGridView1"]); ((Button)f.Controls[pButton]).PerformClick(); });
        }

        static void SetOptions(string pDistance, Color pColor)
        {
            // The values are typed into the dialog's own controls, and button1 closes it.
            WhenShown<PointerPropsUi>(f =>
            {
                f.Controls["txtDistance"].Text = pDistance;
                f.Controls["btnColor"].BackColor = pColor;
                ((Button)f.Controls["button1"]).PerformClick();
            });
        }

        static string[] Options(WordSearcher pSearcher, string pWord)
        {
            // Only the pointed strings are kept, in the order the search returns them.
            return pSearcher.FindWordOptions(pWord, false, false, 50, false, null).Select(m => m.Dotted).ToArray();
        }

        [Fact]
        public void PointerShowsInItsColourAndMovesByItsDistance()
        {
            TestEnvironment.Start();
            PointerHandler handler = new PointerHandler();
            handler.ShowPointer(true);
            Pointer pointer = Application.OpenForms.OfType<Pointer>().Single();
            Assert.Equal(handler.PointerColor, pointer.BackColor);
            int top = pointer.Top;
            // Down moves the pointer PointerDistance pixels lower, and Up moves it back by the
            // same amount.
            handler.Down();
            Assert.Equal(top + handler.PointerDistance, pointer.Top);
            handler.Up();
            Assert.Equal(top, pointer.Top);
            handler.ShowPointer(false);
            // Hiding the pointer leaves no Pointer among the open forms.
            Assert.Empty(Application.OpenForms.OfType<Pointer>());
        }

        [Fact]
        public void OptionsChangeColourAndDistanceButNotToANonNumber()
        {
            TestEnvironment.Start();
            PointerHandler handler = new PointerHandler();
            // Queued before ShowOptions, which does not return until the dialog closes.
            SetOptions("25", Color.Blue);
            handler.ShowOptions();
            Assert.Equal(Color.Blue, handler.PointerColor);
            Assert.Equal(25, handler.PointerDistance);

            // abc is not a number, so the colour is taken but the distance stays at the 25 set
            // above.
            SetOptions("abc", Color.Green);
            handler.ShowOptions();
            Assert.Equal(Color.Green, handler.PointerColor);
            Assert.Equal(25, handler.PointerDistance);
        }

        [Fact]
        public void PatternEditedInTheTableIsSearchedAndSaved()
        {
            string folder = TestEnvironment.Start();
            WordSearcher searcher = new WordSearcher();
            // The edit changes the pattern קָטַז to קָטֵז, so the root למד read through it gives
            // לָמֵד.
            Action<DataGridView> edit = g => g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["DottedColumn"].Value == "קָטַז").Cells["DottedColumn"].Value = "קָטֵז";

            // A cancelled edit leaves the searcher's patterns as they were, so לָמֵד is not
            // offered.
            EditTable<MishkalimTable>(edit, "CancelBtn");
            searcher.ShowMishkalimTable();
            Assert.DoesNotContain("לָמֵד", Options(searcher, "למד"));

            EditTable<MishkalimTable>(edit, "SaveBtn");
            searcher.ShowMishkalimTable();
            Assert.Contains("לָמֵד", Options(searcher, "למד"));
            // Saving writes the edited pattern to the file in the test folder.
            searcher.SaveOnDisk(false);
            Assert.Contains("קָטֵז", File.ReadAllText(Path.Combine(folder, "NikkudDataBase.dgl")));
        }

        [Fact]
        public void RootAddedInTheTableIsSearchedAndSavedWithTheOthersBinyanim()
        {
            string folder = TestEnvironment.Start();
            WordSearcher searcher = new WordSearcher();
            // The new row gets the root letters and its gizra name, with the first cell left
            // empty.
            Action<DataGridView> add = g => g.Rows.Add(null, "זכר", "שלם");

            EditTable<ShorashimTable>(add, "CancelBtn");
            searcher.ShowShorashimTable();
            // A cancelled addition leaves the root unknown, so its Kal reading is not offered.
            Assert.DoesNotContain("זָכַר", Options(searcher, "זכר"));

            EditTable<ShorashimTable>(add, "SaveBtn");
            searcher.ShowShorashimTable();
            Assert.Contains("זָכַר", Options(searcher, "זכר"));
            searcher.SaveOnDisk(false);
            string file = File.ReadAllText(Path.Combine(folder, "NikkudDataBase.dgl"));
            Assert.Contains("זכר", file);
            // Finds the row of the existing root ספר after the Shorashim sheet's name, then cuts
            // the text at that row's end so the checked values come only from that row.
            string sefer = file.Substring(file.IndexOf(">ספר<", file.IndexOf("\"Shorashim\"")));
            sefer = sefer.Remove(sefer.IndexOf("</Row>"));
            Assert.Contains(">1<", sefer);
            Assert.Contains(">0,4<", sefer);
        }

        [Fact]
        public void LinkTableSavesTheRowsThatHaveBothPatternAndRoot()
        {
            TestEnvironment.Start();
            DatabaseStruct dat = new ExcelFile().LoadDataBase();
            // The table is built straight from the loaded lists, and its list of links is read
            // after it closes.
            var table = new DbForms.MishkalShoreshLinkTable(dat.AllShorashim, dat.AllNounMishkalim, dat.AllNounMishkalShoresh);
            EditTable<DbForms.MishkalShoreshLinkTable>(g =>
            {
                // One row gets a pattern, the first item of the Mishkal column, and the root
                // למד-3; the other row has a root but no pattern.
                g.Rows.Add(((DataGridViewComboBoxColumn)g.Columns["Mishkal"]).Items[0], "למד-3", null);
                g.Rows.Add(null, "כתב-5", null);
            }, "SaveShorashim");
            table.ShowDialog();
            // The row without a pattern is dropped, so the file's link 1-1 is followed only by
            // 1-3, the first pattern with root 3.
            Assert.Equal(new[] { "1-1", "1-3" }, table._allMishkalShoreshLinks.Select(l => l.MishkalId + "-" + l.ShoreshId));
        }
    }
}
