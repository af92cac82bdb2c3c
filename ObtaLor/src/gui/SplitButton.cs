using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.quasato.gui
{
    /// <summary>
    /// Button with a drop-down arrow at its right edge. A click on the body raises Click; a click
    /// on the arrow opens SplitMenuStrip below the button.
    /// </summary>
    public class SplitButton : Button
    {
        private const int arrowWidth = 16;

        public ContextMenuStrip SplitMenuStrip { get; set; }

        protected override void OnClick(EventArgs e)
        {
            Point point = PointToClient(Cursor.Position);
            if (SplitMenuStrip != null && point.X >= Width - arrowWidth && ClientRectangle.Contains(point))
            {
                SplitMenuStrip.Show(this, new Point(0, Height));
            }
            else
            {
                base.OnClick(e);
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            int x = Width - arrowWidth / 2 - 4;
            int y = Height / 2 - 1;
            pevent.Graphics.DrawLine(SystemPens.ControlDark, Width - arrowWidth, 4, Width - arrowWidth, Height - 4);
            pevent.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.ControlDark,
                new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 3) });
        }
    }
}
