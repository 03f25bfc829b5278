using System.Drawing;
using System.Windows.Forms;

namespace Nikkud
{
    /// <summary>
    /// The reading pointer: a thin borderless bar across the screen that stays on top of other
    /// windows. PointerHandler colours it, moves it by Top and closes it.
    /// </summary>
    class Pointer : Form
    {
        public Pointer()
        {
            FormBorderStyle = FormBorderStyle.None;
            TopMost = true;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            Bounds = new Rectangle(screen.Left, screen.Top + screen.Height / 2, screen.Width, 3);
        }

        // The bar must not take the keyboard from the window being read.
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
    }
}
