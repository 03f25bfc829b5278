using System.Windows.Forms;
using System.ComponentModel;

namespace Nikkud
{
    partial class ShorashimTable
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
            this.IDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShoreshColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GizraColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.InvalidBinyansColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActiveBinyansColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.IDColumn,
            this.ShoreshColumn,
            this.GizraColumn,
            this.InvalidBinyansColumn,
            this.ActiveBinyansColumn,
            this.LastUpdatedColumn});
            this.dataGridView1.Location = new System.Drawing.Point(1, 2);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.RowTemplate.Height = 30;
            this.dataGridView1.Size = new System.Drawing.Size(661, 398);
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
            this.SaveBtn.Location = new System.Drawing.Point(576, 406);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(75, 23);
            this.SaveBtn.TabIndex = 1;
            this.SaveBtn.Text = " שמור וצא";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // IDColumn
            // 
            this.IDColumn.HeaderText = "מזהה";
            this.IDColumn.Name = "IDColumn";
            this.IDColumn.ReadOnly = true;
            this.IDColumn.Width = 50;
            // 
            // ShoreshColumn
            // 
            this.ShoreshColumn.HeaderText = "שורש";
            this.ShoreshColumn.Name = "ShoreshColumn";
            // 
            // GizraColumn
            // 
            this.GizraColumn.HeaderText = "גזרה";
            this.GizraColumn.Name = "GizraColumn";
            // 
            // InvalidBinyansColumn
            // 
            this.InvalidBinyansColumn.HeaderText = "בניינים פסולים";
            this.InvalidBinyansColumn.Name = "InvalidBinyansColumn";
            // 
            // ActiveBinyansColumn
            // 
            this.ActiveBinyansColumn.HeaderText = "בניינים פעילים";
            this.ActiveBinyansColumn.Name = "ActiveBinyansColumn";
            // 
            // LastUpdatedColumn
            // 
            this.LastUpdatedColumn.HeaderText = "נבחר לאחרונה";
            this.LastUpdatedColumn.Name = "LastUpdatedColumn";
            this.LastUpdatedColumn.ReadOnly = true;
            // 
            // ShorashimTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 434);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.SaveBtn);
            this.Controls.Add(this.dataGridView1);
            this.Name = "ShorashimTable";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "שורשים";
            this.Load += new System.EventHandler(this.ShorashimTable_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DataGridView dataGridView1;
        private Button CancelBtn;
        private Button SaveBtn;
        private DataGridViewTextBoxColumn IDColumn;
        private DataGridViewTextBoxColumn ShoreshColumn;
        private DataGridViewComboBoxColumn GizraColumn;
        private DataGridViewTextBoxColumn InvalidBinyansColumn;
        private DataGridViewTextBoxColumn ActiveBinyansColumn;
        private DataGridViewTextBoxColumn LastUpdatedColumn;
    }
}
