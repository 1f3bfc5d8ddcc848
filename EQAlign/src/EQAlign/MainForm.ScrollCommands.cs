/*
 * Supplies a plain integer coordinate pair and one enum of scroll-related constants for the form,
 * mixing scroll-bar codes and window message numbers together.
 */
using System.Diagnostics.Contracts;
using System.Windows.Forms;

namespace EQAlign
{
    public partial class MainForm : Form
    {
        public class POINT
        {
            public int x, y;
            public POINT() { }
            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }
        public enum ScrollBarCommands
        {
            SB_VERT = 1,
            SB_THUMBPOSITION = 4,
            EM_SETSCROLLPOS = (0x400 + 222),
            WM_VSCROLL = 0x115,
        }
    }
}
