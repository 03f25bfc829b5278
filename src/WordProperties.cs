/*
 * Shows read-only details of one Milla in a borderless right-to-left form. The constructor casts
 * its argument to Milla and displays the result of Shichpul. For Sug.Poal it fills the Poal labels
 * at full width; otherwise it shrinks the form to the shared labels. The back button, or Escape
 * through CancelButton, closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nikkud
{
    public class WordProperties : Form
    {
        #region Fields

        private Milla mWord;

        #endregion

        #region Members

        #region Constructors

        /// <summary>
        /// Values are appended to the label captions that InitializeComponent sets, so
        /// InitializeComponent must run first.
        /// </summary>
        public WordProperties(object pWord)
        {
            InitializeComponent();
            mWord = ((Milla)pWord).Shichpul();
            if (mWord.Kind == Sug.Poal)
            {
                txtSug.Text += "פועל";
                var poal = (Poal)mWord;
                txtShoresh.Text += poal.Shoresh.Replace('^'.ToString(), "ש" + 'ׂ');

                // For ShemHapoal and ShemPeula the Guf label is hidden and Zeman moves up into its
                // slot.
                if (poal.Zeman != Zeman.ShemHapoal && poal.Zeman != Zeman.ShemPeula)
                    txtGuf.Text += (גוף)poal.Guf;
                else
                {
                    txtGuf.Visible = false;
                    txtZeman.Top = txtGuf.Top;
                }
                txtBinyan.Text += (בנין) poal.Binyan;
                txtZeman.Text += (זמן) poal.Zeman;
                Width = 480;
            }
            else
            {
                txtSug.Text += "שם";
                // At 340 wide, the Poal column placed at x 351 falls outside the form.
                Width = 340;
            }

            txtDotted.Text += mWord.Dotted;
            txtDottedOriginal.Text += mWord.OriginalDotted;
            txtLastUpdated.Text += mWord.LastUpdated.ToString();
        }

        #endregion

        #region Methods

        private void Backbtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Backbtn = new System.Windows.Forms.Button();
            txtSug = new System.Windows.Forms.Label();
            txtDotted = new System.Windows.Forms.Label();
            txtDottedOriginal = new System.Windows.Forms.Label();
            txtLastUpdated = new System.Windows.Forms.Label();
            txtShoresh = new System.Windows.Forms.Label();
            txtBinyan = new System.Windows.Forms.Label();
            txtGuf = new System.Windows.Forms.Label();
            txtZeman = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // Backbtn
            // 
            Backbtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Backbtn.DialogResult = DialogResult.Cancel;
            Backbtn.Location = new System.Drawing.Point(393, 122);
            Backbtn.Name = "Backbtn";
            Backbtn.Size = new System.Drawing.Size(75, 23);
            Backbtn.TabIndex = 0;
            Backbtn.Text = "חזור";
            Backbtn.UseVisualStyleBackColor = true;
            Backbtn.Click += new System.EventHandler(this.Backbtn_Click);
            // 
            // txtSug
            // 
            txtSug.AutoSize = true;
            txtSug.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 177);
            txtSug.Location = new System.Drawing.Point(12, 35);
            txtSug.Name = "txtSug";
            txtSug.Size = new System.Drawing.Size(34, 18);
            txtSug.TabIndex = 1;
            txtSug.Text = "סוג: ";
            // 
            // txtDotted
            // 
            txtDotted.AutoSize = true;
            txtDotted.Font = new System.Drawing.Font("Arial", 12.75F, FontStyle.Bold, GraphicsUnit.Point, 177);
            txtDotted.Location = new System.Drawing.Point(12, 9);
            txtDotted.Name = "txtDotted";
            txtDotted.Size = new System.Drawing.Size(0, 19);
            txtDotted.TabIndex = 3;
            // 
            // txtDottedOriginal
            // 
            txtDottedOriginal.AutoSize = true;
            txtDottedOriginal.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 177);
            txtDottedOriginal.Location = new System.Drawing.Point(12, 63);
            txtDottedOriginal.Name = "txtDottedOriginal";
            txtDottedOriginal.Size = new System.Drawing.Size(105, 18);
            txtDottedOriginal.TabIndex = 5;
            txtDottedOriginal.Text = "מנוקדת במקור: ";
            // 
            // txtLastUpdated
            // 
            txtLastUpdated.AutoSize = true;
            txtLastUpdated.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 177);
            txtLastUpdated.Location = new System.Drawing.Point(12, 91);
            txtLastUpdated.Name = "txtLastUpdated";
            txtLastUpdated.Size = new System.Drawing.Size(135, 18);
            txtLastUpdated.TabIndex = 6;
            txtLastUpdated.Text = "תאריך בחירה אחרון: ";
            // 
            // txtShoresh
            // 
            txtShoresh.AutoSize = true;
            txtShoresh.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 177);
            txtShoresh.Location = new System.Drawing.Point(351, 7);
            txtShoresh.Name = "txtShoresh";
            txtShoresh.Size = new System.Drawing.Size(49, 18);
            txtShoresh.TabIndex = 7;
            txtShoresh.Text = "שורש: ";
            // 
            // txtBinyan
            // 
            txtBinyan.AutoSize = true;
            txtBinyan.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 177);
            txtBinyan.Location = new System.Drawing.Point(351, 63);
            txtBinyan.Name = "txtBinyan";
            txtBinyan.Size = new System.Drawing.Size(40, 18);
            txtBinyan.TabIndex = 8;
            txtBinyan.Text = "בניין: ";
            // 
            // txtGuf
            // 
            txtGuf.AutoSize = true;
            txtGuf.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 177);
            txtGuf.Location = new System.Drawing.Point(351, 35);
            txtGuf.Name = "txtGuf";
            txtGuf.Size = new System.Drawing.Size(34, 18);
            txtGuf.TabIndex = 9;
            txtGuf.Text = "גוף: ";
            // 
            // txtZeman
            // 
            txtZeman.AutoSize = true;
            txtZeman.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 177);
            txtZeman.Location = new System.Drawing.Point(351, 91);
            txtZeman.Name = "txtZeman";
            txtZeman.Size = new System.Drawing.Size(35, 18);
            txtZeman.TabIndex = 10;
            txtZeman.Text = "זמן: ";
            // 
            // WordProperties
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Highlight;
            CancelButton = Backbtn;
            ClientSize = new System.Drawing.Size(480, 157);
            Controls.Add(txtZeman);
            Controls.Add(txtGuf);
            Controls.Add(txtBinyan);
            Controls.Add(txtShoresh);
            Controls.Add(txtLastUpdated);
            Controls.Add(txtDottedOriginal);
            Controls.Add(txtDotted);
            Controls.Add(txtSug);
            Controls.Add(Backbtn);
            FormBorderStyle = FormBorderStyle.None;
            Name = "WordProperties";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "פרטי מלה";
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        #region Fields

        private System.ComponentModel.IContainer components = null;
        private Button Backbtn;
        private Label txtSug;
        private Label txtDotted;
        private Label txtDottedOriginal;
        private Label txtLastUpdated;
        private Label txtShoresh;
        private Label txtBinyan;
        private Label txtGuf;
        private Label txtZeman;

        #endregion
    }
}
