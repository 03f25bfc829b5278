using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Nikkud
{
    public partial class ShorashimTable : Form
    {
        /// <summary>
        /// The result that DBAccess reads after the dialog closes. Save replaces it with the grid
        /// rows, and Cancel sets it to null.
        /// </summary>
        public List<ShoreshRecord> AllShorashim;

        public ShorashimTable(List<ShoreshRecord> pShorashim)
        {
            InitializeComponent();
            AllShorashim = pShorashim;
        }

        private void ShorashimTable_Load(object sender, EventArgs e)
        {
            GizraColumn.Items.AddRange(Enum.GetNames(typeof(גזרה)));

            // The binyanim lists are shown as the file keeps them, e.g. "1,4".
            DateFormatter df = new DateFormatter();
            foreach (ShoreshRecord s in AllShorashim)
                dataGridView1.Rows.Add(s.ID, s.Shoresh, ((גזרה)s.gizra).ToString(), Tesura.BinyanimToNumbers(s.InvalidBinyans),
                    Tesura.BinyanimToNumbers(s.ActiveBinyans.Select(x => x.Binyan).ToList()), df.GetNowDate(s.LastUpdated));
        }

        /// <summary>
        /// Builds a new list from every committed row. A row the user added has no id or date yet:
        /// it takes the next free id and the current time, and an empty gizra is Shalem. The
        /// active binyanim keep their order in the cell as their grade, as the file load does.
        /// </summary>
        private void SaveBtn_Click(object sender, EventArgs e)
        {
            List<ShoreshRecord> list = new List<ShoreshRecord>();
            DateFormatter df = new DateFormatter();
            int nextId = AllShorashim.Select(t => t.ID).DefaultIfEmpty().Max() + 1;

            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                if (!r.IsNewRow)
                {
                    ShoreshRecord s = new ShoreshRecord();
                    s.ID = r.Cells["IDColumn"].Value == null ? nextId++ : Convert.ToInt32(r.Cells["IDColumn"].Value);
                    s.Shoresh = Convert.ToString(r.Cells["ShoreshColumn"].Value);
                    object gizra = r.Cells["GizraColumn"].Value;
                    s.gizra = gizra == null ? Gizra.Shalem : (Gizra)Convert.ToInt32(Enum.Parse(typeof(גזרה), gizra.ToString()));
                    s.InvalidBinyans = Tesura.NumbersToBinyanim(r.Cells["InvalidBinyansColumn"].Value);
                    List<Binyan> active = Tesura.NumbersToBinyanim(r.Cells["ActiveBinyansColumn"].Value);
                    for (int j = 0; j < active.Count; j++)
                        s.ActiveBinyans.Add(new ActiveBinyanOfShoresh(active[j], j));
                    string date = Convert.ToString(r.Cells["LastUpdatedColumn"].Value);
                    s.LastUpdated = date == "" ? DateTime.Now : df.SetDate(date);
                    list.Add(s);
                }
            }
            AllShorashim = list;
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Null tells the caller that nothing was saved.
            AllShorashim = null;
            Close();
        }
    }
}
