/*
 * Shows a dialog grid for editing links between noun mishkalim and shorashim, one row per link
 * with a mishkal, a shoresh and a last-updated value. On load, ProcessGridLists fills the two
 * combo columns with display strings that carry each record's Id, and FillGridWithArray turns the
 * existing links into rows in that same text form. Saving parses the Ids back out of the cell text
 * into a new list in the public _allMishkalShoreshLinks, and Cancel sets that field to null. All
 * three methods must agree on the "Dotted-Id(Gizra)" and "Shoresh-ID" formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Nikkud.DbForms
{
    public partial class MishkalShoreshLinkTable : Form
    {
        private List<ShoreshRecord> _allShorashim;
        private List<NounMishkalRecord> _allNounMishkalim;
        /// <summary>
        /// Holds the input links until SaveShorashim_Click assigns a new list or CancelBtn_Click
        /// sets it to null.
        /// </summary>
        public List<NounMishkalShoreshRecord> _allMishkalShoreshLinks;
        
        /// <summary>
        /// The casts throw InvalidCastException for any other list type, and the lists are kept by
        /// reference, not copied.
        /// </summary>
        public MishkalShoreshLinkTable(object pSharashim, object pMishkalim, object pLinks)
        {
            InitializeComponent();
            _allShorashim = (List<ShoreshRecord>)pSharashim;
            _allNounMishkalim = (List<NounMishkalRecord>)pMishkalim;
            _allMishkalShoreshLinks = (List<NounMishkalShoreshRecord>)pLinks;            
        }

        /// <summary>
        /// Builds a new list from every committed row that has both a mishkal and a shoresh. This
        /// replaces the existing links rather than merging with them.
        /// </summary>
        private void SaveShorashim_Click(object sender, EventArgs e)
        {
           //שומר את השינויים
           List<NounMishkalShoreshRecord> list = new List<NounMishkalShoreshRecord>();
           DateFormatter df = new DateFormatter();

           //הוספת הנתונים המופיעים בטבלה                    

           foreach (DataGridViewRow r in dataGridView1.Rows)
           {
               // IsNewRow skips the grid's empty entry row, and rows missing either combo value
               // are dropped rather than saved half-filled.
               if (!r.IsNewRow && r.Cells[0].Value != null && r.Cells[1].Value != null)
               {
                   NounMishkalShoreshRecord v;
                   v = new NounMishkalShoreshRecord();

                   //פירוק מזהה המשקל                    
                   string mishkal = r.Cells[0].Value.ToString();
                   // Takes the text between the first '-' and the first '(': for "X-12(Y)",
                   // IndexOf('-') is 1 and IndexOf('(') is 4, so Substring(2, 2) gives "12".
                   mishkal = mishkal.Substring(mishkal.IndexOf('-')+1, mishkal.IndexOf('(')-mishkal.IndexOf('-')-1);

                   //פירוק מזהה השורש
                   string shoresh = r.Cells[1].Value.ToString();
                   // Everything after the first '-' is the Id, so "abc-7" gives "7".
                   shoresh = shoresh.Substring(shoresh.IndexOf('-')+1);

                   v.MishkalId = Convert.ToInt32(mishkal);
                   v.ShoreshId = Convert.ToInt32(shoresh);
                   // Rows the user added have no LastUpdated value, and Convert.ToInt64(null)
                   // gives 0, which is what LongToDate then receives.
                   v.LastUpdated = df.LongToDate(Convert.ToInt64(r.Cells[2].Value));              
                   
                   list.Add(v);
               }
           }
           // A new list is assigned, so the list object passed to the constructor is not modified.
           _allMishkalShoreshLinks = list;                      
        }

        /// <summary>
        /// The combo items are filled before any rows are added so that loaded cell values can
        /// match an item.
        /// </summary>
        private void MishkalShoreshLinkTable_Load(object sender, EventArgs e)
        {
            ProcessGridLists();
            FillGridWithArray();
        }

        /// <summary>
        /// The sort builds a new list ordered by Dotted, leaving the caller's list in its own
        /// order. Only mishkalim with FatherId 0 get a combo item, but FillGridWithArray searches
        /// the whole list, so a link to any other mishkal gets a row whose text matches no item.
        /// </summary>
        private void ProcessGridLists()
        {
            try
            {
                //מיון לפי סדר ABC הרשימה            
                _allNounMishkalim = (from t in _allNounMishkalim orderby t.Dotted select t).ToList<NounMishkalRecord>();
                foreach (NounMishkalRecord mr in _allNounMishkalim)
                    if (mr.FatherId == 0)
                        //הוספת המשקל רק לאם
                        (dataGridView1.Columns["Mishkal"] as DataGridViewComboBoxColumn).Items.Add(mr.Dotted + "-" + mr.Id +
                            "(" + (גזרה)mr.Gizra + ")");

                foreach (ShoreshRecord shr in _allShorashim)
                    (dataGridView1.Columns["Shoresh"] as DataGridViewComboBoxColumn).Items.Add(shr.Shoresh + "-" + shr.ID);
            }
            catch (Exception ex)
            {
                // An exception here stops the filling part way, leaving the combo lists partly
                // built, and loading still goes on to FillGridWithArray.
                MessageBox.Show(ex.Message);
            }                      
        }

        /// <summary>
        /// For each link, looks up the mishkal and shoresh by Id, builds the same display strings
        /// as the combo items and adds a row unless the same Mishkal and Shoresh text is already
        /// shown. If Find returns null, the member access that follows throws, and the empty catch
        /// skips only that link.
        /// </summary>
        private void FillGridWithArray()
        {
            DateFormatter df = new DateFormatter();
            for (int j = 0; j < _allMishkalShoreshLinks.Count; j++)
            {
                try
                {
                    NounMishkalRecord mr = _allNounMishkalim.Find(t => t.Id == _allMishkalShoreshLinks[j].MishkalId);
                    if(mr.Dotted != null)
                    {
                        string shor = _allShorashim.Find(t => t.ID == _allMishkalShoreshLinks[j].ShoreshId).Shoresh;
                        if (shor != null)
                        {
                            string mishkal = mr.Dotted + "-" + _allMishkalShoreshLinks[j].MishkalId + "(" + (גזרה)mr.Gizra + ")";
                            shor += "-" + _allMishkalShoreshLinks[j].ShoreshId;
                            bool res = false;
                            foreach (DataGridViewRow r in dataGridView1.Rows)
                            {
                                if (r.Cells["Mishkal"].Value != null && r.Cells["Mishkal"].Value.ToString() == mishkal &&
                                    r.Cells["Shoresh"].Value.ToString() == shor)
                                {
                                    res = true;
                                    break;
                                }
                            }

                            if (!res)
                            {
                                // The date is stored in the cell as a long from DateToLong, and
                                // SaveShorashim_Click turns it back with LongToDate.
                                dataGridView1.Rows.Add(new object[] { mishkal, shor, 
                                    df.DateToLong(_allMishkalShoreshLinks[j].LastUpdated) });
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    //מדלג על ההחמצה של אינדקס שלא נמצא!
                }
            }
        }

        /// <summary>
        /// The button's DialogResult is Cancel, and the null left in the public field is the cancel
        /// result.
        /// </summary>
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            _allMishkalShoreshLinks = null;
            Close();
        }

        /// <summary>
        /// Handling DataError, even with an empty body, stops the grid from showing its default
        /// error dialog for values it cannot display, such as text that is not among a combo
        /// column's items.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }
    }
}
