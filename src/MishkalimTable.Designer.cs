using System.Windows.Forms;
using System.ComponentModel;

namespace Nikkud
{
    partial class MishkalimTable
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.SaveBtn = new System.Windows.Forms.Button();
            this.IdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NotDottedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DottedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ZemanColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.BinyanColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GufColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GizraColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.MussaColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.LastUpdatedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IdColumn,
            this.NotDottedColumn,
            this.DottedColumn,
            this.ZemanColumn,
            this.BinyanColumn,
            this.GufColumn,
            this.GizraColumn,
            this.MussaColumn,
            this.LastUpdatedColumn});
            this.dataGridView1.Location = new System.Drawing.Point(1, 2);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.RowTemplate.Height = 30;
            this.dataGridView1.Size = new System.Drawing.Size(861, 398);
            this.dataGridView1.TabIndex = 0;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(12, 406);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "בטל";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // SaveBtn
            // 
            this.SaveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SaveBtn.Location = new System.Drawing.Point(776, 406);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(75, 23);
            this.SaveBtn.TabIndex = 1;
            this.SaveBtn.Text = " שמור וצא";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // IdColumn
            // 
            this.IdColumn.HeaderText = "מזהה";
            this.IdColumn.Name = "IdColumn";
            this.IdColumn.ReadOnly = true;
            this.IdColumn.Width = 50;
            // 
            // NotDottedColumn
            // 
            this.NotDottedColumn.HeaderText = "לא מנוקד";
            this.NotDottedColumn.Name = "NotDottedColumn";
            // 
            // DottedColumn
            // 
            this.DottedColumn.HeaderText = "מנוקד";
            this.DottedColumn.Name = "DottedColumn";
            // 
            // ZemanColumn
            // 
            this.ZemanColumn.HeaderText = "זמן";
            this.ZemanColumn.Name = "ZemanColumn";
            this.ZemanColumn.Width = 80;
            // 
            // BinyanColumn
            // 
            this.BinyanColumn.HeaderText = "בניין";
            this.BinyanColumn.Name = "BinyanColumn";
            this.BinyanColumn.Width = 80;
            // 
            // GufColumn
            // 
            this.GufColumn.HeaderText = "גוף";
            this.GufColumn.Name = "GufColumn";
            this.GufColumn.Width = 80;
            // 
            // GizraColumn
            // 
            this.GizraColumn.HeaderText = "גזרה";
            this.GizraColumn.Name = "GizraColumn";
            this.GizraColumn.Width = 80;
            // 
            // MussaColumn
            // 
            this.MussaColumn.HeaderText = "גוף מושא";
            this.MussaColumn.Name = "MussaColumn";
            this.MussaColumn.Width = 80;
            // 
            // LastUpdatedColumn
            // 
            this.LastUpdatedColumn.HeaderText = "נבחר לאחרונה";
            this.LastUpdatedColumn.Name = "LastUpdatedColumn";
            this.LastUpdatedColumn.ReadOnly = true;
            // 
            // MishkalimTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(863, 434);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.SaveBtn);
            this.Controls.Add(this.dataGridView1);
            this.Name = "MishkalimTable";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "משקלים";
            this.Load += new System.EventHandler(this.MishkalimTable_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DataGridView dataGridView1;
        private Button CancelBtn;
        private Button SaveBtn;
        private DataGridViewTextBoxColumn IdColumn;
        private DataGridViewTextBoxColumn NotDottedColumn;
        private DataGridViewTextBoxColumn DottedColumn;
        private DataGridViewComboBoxColumn ZemanColumn;
        private DataGridViewComboBoxColumn BinyanColumn;
        private DataGridViewComboBoxColumn GufColumn;
        private DataGridViewComboBoxColumn GizraColumn;
        private DataGridViewComboBoxColumn MussaColumn;
        private DataGridViewTextBoxColumn LastUpdatedColumn;
    }
}
