using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Nikkud
{
    public partial class MishkalimTable : Form
    {
        /// <summary>
        /// The result that DBAccess reads after the dialog closes. Save replaces it with the grid
        /// rows, and Cancel sets it to null.
        /// </summary>
        public List<MishkalRecord> AllMishkalim;

        public MishkalimTable(List<MishkalRecord> pMishkalim)
        {
            InitializeComponent();
            AllMishkalim = pMishkalim;
        }

        private void MishkalimTable_Load(object sender, EventArgs e)
        {
            // The combo columns show the Hebrew names, whose enums are ordered as the program's.
            ZemanColumn.Items.AddRange(Enum.GetNames(typeof(זמן)));
            BinyanColumn.Items.AddRange(Enum.GetNames(typeof(בנין)));
            GufColumn.Items.AddRange(Enum.GetNames(typeof(גוף)));
            GizraColumn.Items.AddRange(Enum.GetNames(typeof(גזרה)));
            MussaColumn.Items.AddRange(Enum.GetNames(typeof(גוף)));

            DateFormatter df = new DateFormatter();
            foreach (MishkalRecord m in AllMishkalim)
                dataGridView1.Rows.Add(m.Id, m.NotDotted, m.Dotted, ((זמן)m.Zeman).ToString(), ((בנין)m.Binyan).ToString(),
                    ((גוף)m.Guf).ToString(), ((גזרה)m.Gizra).ToString(), ((גוף)m.Mussa).ToString(), df.GetNowDate(m.LastUpdated));
        }

        /// <summary>
        /// Builds a new list from every committed row. A row the user added has no id or date yet:
        /// it takes the next free id and the current time, and an empty combo its first name.
        /// </summary>
        private void SaveBtn_Click(object sender, EventArgs e)
        {
            List<MishkalRecord> list = new List<MishkalRecord>();
            DateFormatter df = new DateFormatter();
            int nextId = AllMishkalim.Select(t => t.Id).DefaultIfEmpty().Max() + 1;

            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                if (!r.IsNewRow)
                {
                    string date = Convert.ToString(r.Cells["LastUpdatedColumn"].Value);
                    list.Add(new MishkalRecord(r.Cells["IdColumn"].Value == null ? nextId++ : Convert.ToInt32(r.Cells["IdColumn"].Value),
                        Convert.ToString(r.Cells["NotDottedColumn"].Value), Convert.ToString(r.Cells["DottedColumn"].Value),
                        (Zeman)EnumCell(r, "ZemanColumn", typeof(זמן)), (Binyan)EnumCell(r, "BinyanColumn", typeof(בנין)),
                        (Guf)EnumCell(r, "GufColumn", typeof(גוף)), (Gizra)EnumCell(r, "GizraColumn", typeof(גזרה)),
                        (Guf)EnumCell(r, "MussaColumn", typeof(גוף)), date == "" ? DateTime.Now : df.SetDate(date)));
                }
            }
            AllMishkalim = list;
        }

        private static int EnumCell(DataGridViewRow pRow, string pColumn, Type pHebrewEnum)
        {
            object value = pRow.Cells[pColumn].Value;
            return value == null ? 0 : Convert.ToInt32(Enum.Parse(pHebrewEnum, value.ToString()));
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Null tells the caller that nothing was saved.
            AllMishkalim = null;
            Close();
        }
    }
}
