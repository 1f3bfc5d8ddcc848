// Working replacement of the CustomScrollBar control (not in the repo): a scroll bar with the
// colours of the skin; a click on the track moves a page, the thumb is dragged.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomScrollBar
{
    /// <summary>
    /// A scroll bar with only a track and a thumb, and a range that always starts at 0. No arrow
    /// buttons are painted, so ArrowColor, ArrowBorderColor and BackgroundColor are stored but
    /// never read. The CustomScrollBar control, by contrast, draws arrow buttons in those colours.
    /// </summary>
    public enum ScrollBarOrientation { Horizontal, Vertical }

    public class ScrollBarEx : Control
    {
        private int value, maximum = 100, largeChange = 10, smallChange = 1;
        private int dragOffset = -1;

        public event ScrollEventHandler Scroll;

        public ScrollBarEx()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            Orientation = ScrollBarOrientation.Vertical;
            ThumbColor = Color.Gray;
            TrackColor = Color.LightGray;
            BorderColor = BackgroundColor = Color.DarkGray;
            ArrowColor = ArrowBorderColor = Color.Black;
        }

        public ScrollBarOrientation Orientation { get; set; }
        public Color ThumbColor { get; set; }
        public Color TrackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color BackgroundColor { get; set; }
        public Color ArrowColor { get; set; }
        public Color ArrowBorderColor { get; set; }
        public int SmallChange { get { return smallChange; } set { smallChange = value; } }
        public int LargeChange { get { return largeChange; } set { largeChange = Math.Max(1, value); Invalidate(); } }
        public int Maximum { get { return maximum; } set { maximum = Math.Max(0, value); this.value = Math.Min(this.value, maximum); Invalidate(); } }

        public int Value
        {
            get { return value; }
            set { this.value = Math.Max(0, Math.Min(maximum, value)); Invalidate(); }
        }

        private bool Vertical { get { return Orientation == ScrollBarOrientation.Vertical; } }
        private int Length { get { return Vertical ? Height : Width; } }
        private int ThumbLength { get { return Math.Max(12, (int)(Length * (double)largeChange / (maximum + largeChange))); } }
        private int ThumbStart { get { return maximum == 0 ? 0 : (int)((Length - ThumbLength) * (double)value / maximum); } }

        private void Move(int newValue, ScrollEventType type)
        {
            int old = value;
            Value = newValue;
            if (Scroll != null) Scroll(this, new ScrollEventArgs(type, old, value, Vertical ? System.Windows.Forms.ScrollOrientation.VerticalScroll : System.Windows.Forms.ScrollOrientation.HorizontalScroll));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int at = Vertical ? e.Y : e.X;
            if (at < ThumbStart) Move(value - largeChange, ScrollEventType.LargeDecrement);
            else if (at > ThumbStart + ThumbLength) Move(value + largeChange, ScrollEventType.LargeIncrement);
            else dragOffset = at - ThumbStart;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragOffset < 0 || Length <= ThumbLength) return;
            int at = (Vertical ? e.Y : e.X) - dragOffset;
            Move((int)Math.Round(at * (double)maximum / (Length - ThumbLength)), ScrollEventType.ThumbTrack);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragOffset = -1;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Move(value - Math.Sign(e.Delta) * smallChange * 3, e.Delta > 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Brush track = new SolidBrush(TrackColor)) e.Graphics.FillRectangle(track, ClientRectangle);
            Rectangle thumb = Vertical ? new Rectangle(2, ThumbStart, Width - 4, ThumbLength) : new Rectangle(ThumbStart, 2, ThumbLength, Height - 4);
            using (Brush b = new SolidBrush(ThumbColor)) e.Graphics.FillRectangle(b, thumb);
            using (Pen p = new Pen(BorderColor)) e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
        }
    }
}
