// Stand-in for Be.Windows.Forms.HexBox of the (modified) Be.Windows.Forms.HexBox library: a WinForms
// control (it sits in a WindowsFormsHost) with the members MainWindow and UI/csAdvancesetting use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Be.Windows.Forms
{
    /// <summary>
    /// Shows its ByteProvider's bytes in hex, 16 a row, each row headed by its address counted from
    /// LineInfoOffset. A click or the arrow keys put the caret on a digit; a hex digit typed
    /// overwrites it unless ReadOnly. KeyPress is raised before the digit is taken, as Control does.
    /// </summary>
    public class HexBox : Control
    {
        const int BytesPerLine = 16;
        // The address takes 8 characters and 2 spaces; each byte 2 digits and a space.
        const int FirstByteColumn = 10;

        IByteProvider _byteProvider;
        long _lineInfoOffset;
        long _position;
        bool _lowDigit;
        VScrollBar _scrollBar = new VScrollBar();

        public HexBox()
        {
            Font = new Font(FontFamily.GenericMonospace, 9f);
            BackColor = SystemColors.Window;
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            _scrollBar.Dock = DockStyle.Right;
            _scrollBar.ValueChanged += delegate { Invalidate(); };
            Controls.Add(_scrollBar);
        }

        public IByteProvider ByteProvider
        {
            get { return _byteProvider; }
            set
            {
                _byteProvider = value;
                _position = 0;
                _lowDigit = false;
                _scrollBar.Value = 0;
                UpdateScrollBar();
                Invalidate();
            }
        }

        public bool ReadOnly { get; set; }

        public long LineInfoOffset
        {
            get { return _lineInfoOffset; }
            set { _lineInfoOffset = value; Invalidate(); }
        }

        /// <summary>
        /// The caret byte's place in its row, counted from 1.
        /// </summary>
        public long CurrentPositionInLine
        {
            get { return _position % BytesPerLine + 1; }
        }

        Size CharSize
        {
            get { return TextRenderer.MeasureText("0", Font, Size.Empty, TextFormatFlags.NoPadding); }
        }

        int VisibleLines
        {
            get { return Math.Max(1, ClientSize.Height / CharSize.Height); }
        }

        void UpdateScrollBar()
        {
            long lines = _byteProvider == null ? 0 : (_byteProvider.Length + BytesPerLine - 1) / BytesPerLine;
            _scrollBar.LargeChange = VisibleLines;
            _scrollBar.Maximum = (int)Math.Max(0, lines - 1);
        }

        void MoveTo(long position, bool lowDigit)
        {
            if (_byteProvider == null || position < 0 || position >= _byteProvider.Length) return;
            _position = position;
            _lowDigit = lowDigit;
            long line = position / BytesPerLine;
            if (line < _scrollBar.Value) _scrollBar.Value = (int)line;
            else if (line >= _scrollBar.Value + VisibleLines) _scrollBar.Value = (int)(line - VisibleLines + 1);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_byteProvider == null) return;
            Size c = CharSize;
            for (int row = 0; row <= VisibleLines; row++)
            {
                long first = ((long)_scrollBar.Value + row) * BytesPerLine;
                if (first >= _byteProvider.Length) break;
                int y = row * c.Height;
                TextRenderer.DrawText(e.Graphics, (_lineInfoOffset + first).ToString("X8"), Font, new Point(0, y), Color.Gray, TextFormatFlags.NoPadding);
                for (long at = first; at < first + BytesPerLine && at < _byteProvider.Length; at++)
                {
                    int x = (FirstByteColumn + (int)(at - first) * 3) * c.Width;
                    if (at == _position) e.Graphics.FillRectangle(Brushes.LightSkyBlue, x + (_lowDigit ? c.Width : 0), y, c.Width, c.Height);
                    TextRenderer.DrawText(e.Graphics, _byteProvider.ReadByte(at).ToString("X2"), Font, new Point(x, y), ForeColor, TextFormatFlags.NoPadding);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBar();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            Size c = CharSize;
            int column = e.X / c.Width - FirstByteColumn;
            if (column < 0 || column >= BytesPerLine * 3 || column % 3 == 2) return;
            MoveTo(((long)_scrollBar.Value + e.Y / c.Height) * BytesPerLine + column / 3, column % 3 == 1);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int value = _scrollBar.Value - Math.Sign(e.Delta) * 3;
            _scrollBar.Value = Math.Max(0, Math.Min(value, Math.Max(0, _scrollBar.Maximum - _scrollBar.LargeChange + 1)));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Up || keyData == Keys.Down) return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Only the four arrow keys move the caret here; the library's HexBox also handles keys
            // such as Home, End, Page Up, Page Down, Delete and Backspace, and shift-selection,
            // none of which this stub does.
            if (e.KeyCode == Keys.Left) MoveTo(_position - 1, false);
            else if (e.KeyCode == Keys.Right) MoveTo(_position + 1, false);
            else if (e.KeyCode == Keys.Up) MoveTo(_position - BytesPerLine, _lowDigit);
            else if (e.KeyCode == Keys.Down) MoveTo(_position + BytesPerLine, _lowDigit);
        }

        /// <summary>
        /// The high digit is typed first; after the low one the caret moves to the next byte.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            int digit = "0123456789ABCDEF".IndexOf(char.ToUpperInvariant(e.KeyChar));
            // Typing only overwrites the digit under the caret; the library's HexBox can also
            // insert bytes when its insert mode is on and the provider supports insertion, which
            // this stub and its IByteProvider lack.
            if (e.Handled || ReadOnly || _byteProvider == null || digit < 0 || _position >= _byteProvider.Length) return;
            byte value = _byteProvider.ReadByte(_position);
            value = _lowDigit ? (byte)((value & 0xF0) | digit) : (byte)((digit << 4) | (value & 0x0F));
            _byteProvider.WriteByte(_position, value);
            e.Handled = true;
            if (!_lowDigit) MoveTo(_position, true);
            else if (_position + 1 < _byteProvider.Length) MoveTo(_position + 1, false);
            else Invalidate();
        }
    }
}
