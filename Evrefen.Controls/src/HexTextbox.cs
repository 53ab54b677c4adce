using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Evrefen.Controls
{
    /// <summary>
    /// Editor for binary values: the bytes as hex pairs on the left (WidthHex pixels wide) and as
    /// text on the right, one byte per character. Editing the text updates the hex side; TextBinary
    /// reads or sets the bytes, TextHex the hex text, TextUniCode the text.
    /// </summary>
    [ToolboxItem(true)]
    [DefaultEvent("KeyDownUnicode")]
    public class HexTextbox : UserControl
    {
        private static readonly Encoding ByteEncoding = Encoding.GetEncoding(28591);
        private readonly TextBox _hex;
        private readonly Splitter _splitter;
        private readonly TextBox _unicode;
        private bool _updating;

        public event KeyEventHandler KeyDownUnicode;

        public HexTextbox()
        {
            _hex = new TextBox { Dock = DockStyle.Left, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Width = 150 };
            _splitter = new Splitter { Dock = DockStyle.Left, Width = 3 };
            _unicode = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
            _unicode.TextChanged += (s, e) => { if (!_updating) ShowHex(); };
            _unicode.KeyDown += (s, e) => KeyDownUnicode?.Invoke(this, e);
            Controls.Add(_unicode);
            Controls.Add(_splitter);
            Controls.Add(_hex);
        }

        public int WidthHex { get { return _hex.Width; } set { _hex.Width = value; } }

        public Font FontHex { get { return _hex.Font; } set { _hex.Font = value; } }
        public Font FontUnicode { get { return _unicode.Font; } set { _unicode.Font = value; } }
        public Color ForeColorHex { get { return _hex.ForeColor; } set { _hex.ForeColor = value; } }
        public Color ForeColorUnicode { get { return _unicode.ForeColor; } set { _unicode.ForeColor = value; } }
        public Color BackColorHex { get { return _hex.BackColor; } set { _hex.BackColor = value; } }
        public Color BackColorUnicode { get { return _unicode.BackColor; } set { _unicode.BackColor = value; } }
        public Color BackColorSplitter { get { return _splitter.BackColor; } set { _splitter.BackColor = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TextUniCode
        {
            get { return _unicode.Text; }
            set { _unicode.Text = value ?? string.Empty; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TextHex
        {
            get { return _hex.Text; }
            set
            {
                _hex.Text = value ?? string.Empty;
                byte[] bytes = ParseHex(_hex.Text);
                _updating = true;
                _unicode.Text = ByteEncoding.GetString(bytes);
                _updating = false;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public byte[] TextBinary
        {
            get { return ConvertString2ByteArray(_unicode.Text); }
            set
            {
                _updating = true;
                _unicode.Text = ByteEncoding.GetString(value ?? new byte[0]);
                _updating = false;
                ShowHex();
            }
        }

        /// <summary>
        /// The bytes of a text, one byte per character (characters above 255 become '?').
        /// </summary>
        public byte[] ConvertString2ByteArray(string text)
        {
            return ByteEncoding.GetBytes(text ?? string.Empty);
        }

        private void ShowHex()
        {
            byte[] bytes = ConvertString2ByteArray(_unicode.Text);
            var sb = new StringBuilder(bytes.Length * 3);
            for (int i = 0; i < bytes.Length; i++)
            {
                if (i > 0)
                    sb.Append(' ');
                sb.Append(bytes[i].ToString("X2", CultureInfo.InvariantCulture));
            }
            _hex.Text = sb.ToString();
        }

        private static byte[] ParseHex(string hex)
        {
            string[] parts = hex.Split(new[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            var bytes = new byte[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                byte.TryParse(parts[i], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]);
            return bytes;
        }
    }
}
