/*
 * A control drawn as a red border with four white grips that sorts mouse input into five groups of
 * events: the whole frame and each corner. A press picks the part with HitTest and keeps it in
 * pressedPart until release, so the moves and the release go to the same part even when the
 * pointer leaves that grip. Moves with no button held go to the part under the pointer. The
 * coordinates passed to listeners are relative to the part: the grip's top-left corner, or the
 * inside edge of the border for the whole frame.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyomeiNatsuin
{
    /** <summary>
     * 切り取り範囲を示す選択枠。
     * <br />枠線と四隅のつまみだけを描き、内側は親（画像）が透けて見える。
     * <br />つまみを押すとその隅のイベントを、それ以外を押すと枠全体（Rect）のイベントを発生させ、
     * <br />ボタンを離すまでの移動と離したときも同じ部分のイベントにする。
     * </summary>
     */
    public class SizableRectangle : Control
    {
        /** <summary>
         * 枠線の幅。
         * </summary>
         */
        private const int BORDER_WIDTH = 4;

        /** <summary>
         * つまみの一辺。
         * </summary>
         */
        private const int GRIP_SIZE = 8;

        /** <summary>
         * 枠の部分。
         * </summary>
         */
        private enum Part { None, Rect, TopLeft, TopRight, BottomLeft, BottomRight }

        /** <summary>
         * ボタンが押されている部分。
         * </summary>
         */
        private Part pressedPart = Part.None;

        public event MouseEventHandler RectMouseDown;
        public event MouseEventHandler RectMouseMove;
        public event MouseEventHandler RectMouseUp;
        public event MouseEventHandler TopLeftMouseDown;
        public event MouseEventHandler TopLeftMouseMove;
        public event MouseEventHandler TopLeftMouseUp;
        public event MouseEventHandler TopRightMouseDown;
        public event MouseEventHandler TopRightMouseMove;
        public event MouseEventHandler TopRightMouseUp;
        public event MouseEventHandler BottomLeftMouseDown;
        public event MouseEventHandler BottomLeftMouseMove;
        public event MouseEventHandler BottomLeftMouseUp;
        public event MouseEventHandler BottomRightMouseDown;
        public event MouseEventHandler BottomRightMouseMove;
        public event MouseEventHandler BottomRightMouseUp;

        /** <summary>
         * コンストラクタ。透明な背景色を使えるようにする。
         * </summary>
         */
        public SizableRectangle()
        {
            // UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint, ResizeRedraw
            // repaints on each size change so the grips follow the corners, and Selectable lets
            // the control take focus.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable, true);
        }

        /** <summary>
         * 枠線と四隅のつまみを描く。
         * </summary>
         */
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(Color.Red, BORDER_WIDTH))
            {
                // Inset keeps the whole 4-pixel line inside the control's bounds, so drawing at
                // the full Width and Height is not clipped.
                pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                e.Graphics.DrawRectangle(pen, 0, 0, Width, Height);
            }
            foreach (Point grip in GripLocations())
            {
                e.Graphics.FillRectangle(Brushes.White, grip.X, grip.Y, GRIP_SIZE, GRIP_SIZE);
                // The outline is one pixel smaller because DrawRectangle covers width plus one
                // pixels, so it lines up with the 8×8 fill.
                e.Graphics.DrawRectangle(Pens.Black, grip.X, grip.Y, GRIP_SIZE - 1, GRIP_SIZE - 1);
            }
        }

        /** <summary>
         * つまみの左上の位置（左上、右上、左下、右下の順）。
         * </summary>
         */
        private Point[] GripLocations()
        {
            // The order matters: HitTest maps index i to Part.TopLeft + i, and ToPartArgs indexes
            // back with part - Part.TopLeft. For a 58×58 frame the grips start at (0,0), (50,0),
            // (0,50) and (50,50).
            return new Point[]
            {
                new Point(0, 0),
                new Point(Width - GRIP_SIZE, 0),
                new Point(0, Height - GRIP_SIZE),
                new Point(Width - GRIP_SIZE, Height - GRIP_SIZE),
            };
        }

        /** <summary>
         * 指定位置にある部分を返す。
         * </summary>
         */
        private Part HitTest(Point location)
        {
            Point[] grips = GripLocations();
            for (int i = 0; i < grips.Length; i++)
            {
                // Grips are tested in array order, so where they overlap on a very small frame the
                // earlier corner wins.
                if (new Rectangle(grips[i], new Size(GRIP_SIZE, GRIP_SIZE)).Contains(location))
                {
                    return Part.TopLeft + i;
                }
            }
            // Every other point, the see-through inside included, counts as the whole frame, so
            // this never returns None.
            return Part.Rect;
        }

        /** <summary>
         * 部分の原点（つまみの左上、枠全体は内側の端）を基準にした座標のイベント引数を作る。
         * </summary>
         */
        private MouseEventArgs ToPartArgs(Part part, MouseEventArgs e)
        {
            // For a frame press at (20,20) listeners get (16,16); for a press at (57,57) on the
            // bottom-right grip of a 58×58 frame they get (7,7).
            Point origin = part == Part.Rect
                ? new Point(BORDER_WIDTH, BORDER_WIDTH)
                : GripLocations()[part - Part.TopLeft];
            return new MouseEventArgs(e.Button, e.Clicks, e.X - origin.X, e.Y - origin.Y, e.Delta);
        }

        /** <summary>
         * 部分と種類（0:Down、1:Move、2:Up）に合うイベントを発生させる。
         * </summary>
         */
        private void RaisePartEvent(Part part, int kind, MouseEventArgs e)
        {
            // Rows follow the enum order after None and columns follow kind, so Rect is row 0.
            // Callers never pass None, because HitTest never returns it. The table is built on
            // each call, so it holds whatever handlers are subscribed at that moment.
            MouseEventHandler[][] handlers =
            {
                new[] { RectMouseDown, RectMouseMove, RectMouseUp },
                new[] { TopLeftMouseDown, TopLeftMouseMove, TopLeftMouseUp },
                new[] { TopRightMouseDown, TopRightMouseMove, TopRightMouseUp },
                new[] { BottomLeftMouseDown, BottomLeftMouseMove, BottomLeftMouseUp },
                new[] { BottomRightMouseDown, BottomRightMouseMove, BottomRightMouseUp },
            };
            MouseEventHandler handler = handlers[part - Part.Rect][kind];
            if (handler != null)
            {
                // Button, Clicks and Delta are passed on unchanged; only X and Y are moved to the
                // part's origin.
                handler(this, ToPartArgs(part, e));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            pressedPart = HitTest(e.Location);
            RaisePartEvent(pressedPart, 0, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // With no press held, the part is chosen freshly from the pointer position.
            RaisePartEvent(pressedPart != Part.None ? pressedPart : HitTest(e.Location), 1, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Part part = pressedPart != Part.None ? pressedPart : HitTest(e.Location);
            // Cleared before the event is raised, so later moves without a press are hit-tested
            // again.
            pressedPart = Part.None;
            RaisePartEvent(part, 2, e);
        }
    }
}
