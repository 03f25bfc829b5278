/*
 * Shows a coloured Pointer form and moves it up or down by a set step, with PointerPropsUi as the
 * dialog that edits the step and the colour. ShowPointer(true) must run before Down, Up or
 * ShowPointer(false), since those use the form it creates. After ShowOptions returns OK, a new
 * colour reaches only a Pointer created later, while a new distance applies from the next Down or
 * Up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nikkud
{
    class PointerHandler
    {
        private Color _pointerColor = Color.Red;
        /// <summary>
        /// Step in pixels; Down adds it to Top, so a positive step moves the pointer down the
        /// screen.
        /// </summary>
        private int _pointerDistance = 10;
        private Pointer _pointer;

        public Color PointerColor { get { return _pointerColor; } }
        public int PointerDistance { get { return _pointerDistance; } }

        internal void Down()
        {
            _pointer.Top = _pointer.Top + _pointerDistance;
        }

        internal void Up()
        {
            _pointer.Top = _pointer.Top - _pointerDistance;
        }

        internal void ShowPointer(bool pShow)
        {
            if (pShow)
            {
                // Each call with true makes a new form and replaces the stored reference.
                _pointer = new Pointer();
                _pointer.BackColor = _pointerColor;
                _pointer.Show();
            }
            else
            {
                // Throws if no pointer is shown, since _pointer is then null.
                _pointer.Close();
                _pointer = null;
            }
        }

        internal void ShowOptions()
        {
            PointerPropsUi options = new PointerPropsUi(_pointerDistance, _pointerColor);
            DialogResult result = options.ShowDialog();
            // Cancelling or closing the dialog keeps the old values.
            if (result == DialogResult.OK)
            {
                _pointerColor = options.PointerColor;
                _pointerDistance = options.PointerDistance;
            }
            options.Dispose();
        }
    }

    /// <summary>
    /// Hebrew and right-to-left by default; the constructor switches the texts and layout to
    /// English when LanguageConverter.Lang is English.
    /// </summary>
    public class PointerPropsUi : Form
    {
        public Color PointerColor
        {
            get { return btnColor.BackColor; }
        }
        public int PointerDistance
        {
            // The text is parsed on every read. Empty or non-numeric text keeps the distance the
            // dialog was opened with.
            get { int distance; return int.TryParse(txtDistance.Text, out distance) ? distance : _distance; }
        }
        private int _distance;
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private TextBox txtDistance;
        private ColorDialog colorDialog1;
        private Button btnColor;
        private Button button1;

        public PointerPropsUi(int pDistance, Color pColor)
        {
            InitializeComponent();
            _distance = pDistance;
            // The button's back colour is the stored choice that PointerColor returns, and the
            // colour dialog starts from the same value.
            btnColor.BackColor = pColor;
            colorDialog1.Color = pColor;
            txtDistance.Text = pDistance.ToString();
            if (LanguageConverter.Lang == Language.English)
            {
                this.RightToLeft = System.Windows.Forms.RightToLeft.No;
                label2.Left = 28;
                this.Text = "Pointer options";
                button1.Text = "OK";
                label1.Text = "Distance:";
                label2.Text = "Color:";
            }
        }

        /// <summary>
        /// Picks the pointer colour. button1 only closes the dialog with OK.
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            // Only OK changes the button colour, and with it PointerColor.
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                btnColor.BackColor = colorDialog1.Color;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the constructor overwrites the default text and red colour set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointerPropsUi));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDistance = new System.Windows.Forms.TextBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.btnColor = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "רווח בין שורות";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(85, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "צבע";
            // 
            // txtDistance
            // 
            this.txtDistance.Location = new System.Drawing.Point(128, 16);
            this.txtDistance.Name = "txtDistance";
            this.txtDistance.Size = new System.Drawing.Size(100, 26);
            this.txtDistance.TabIndex = 2;
            this.txtDistance.Text = "10";
            // 
            // btnColor
            // 
            this.btnColor.BackColor = System.Drawing.Color.Red;
            this.btnColor.Location = new System.Drawing.Point(128, 51);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(78, 27);
            this.btnColor.TabIndex = 3;
            this.btnColor.UseVisualStyleBackColor = false;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(163, 97);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 36);
            this.button1.TabIndex = 4;
            this.button1.Text = "אישור";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // PointerPropsUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 145);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.txtDistance);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PointerPropsUi";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.ShowInTaskbar = false;
            this.Text = "אפשרויות מצביע";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
