// Stand-in for the KMain control library (not available here): bordered text box.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KMain.KControls
{
    public class KEdit : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        private Point editTextLocation = new Point(3, 3);
        private bool settingText;

        public KEdit()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            textBox.BorderStyle = BorderStyle.None;
            textBox.TextChanged += TextBox_TextChanged;
            textBox.KeyPress += TextBox_KeyPress;
            Controls.Add(textBox);
            LayoutTextBox();
        }

        public string EditText
        {
            get { return textBox.Text; }
            set
            {
                settingText = true;
                textBox.Text = value;
                settingText = false;
            }
        }

        public Point EditTextLocation { get { return editTextLocation; } set { editTextLocation = value; LayoutTextBox(); } }
        public bool ControlEnable { get { return textBox.Enabled; } set { textBox.Enabled = value; } }
        public bool MarkOnEdit { get; set; }
        public int MaxLength { get { return textBox.MaxLength; } set { textBox.MaxLength = value; } }
        public bool MultiLine { get { return textBox.Multiline; } set { textBox.Multiline = value; LayoutTextBox(); } }
        public bool NumericOnly { get; set; }
        public string OldString { get; set; }
        public int SelectionStart { get { return textBox.SelectionStart; } set { textBox.SelectionStart = value; } }
        public HorizontalAlignment TextAligemet { get { return textBox.TextAlign; } set { textBox.TextAlign = value; } }
        public bool TextWasChanged { get; set; }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutTextBox();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
        }

        private void LayoutTextBox()
        {
            textBox.Location = editTextLocation;
            textBox.Width = Math.Max(1, Width - editTextLocation.X * 2);
            if (textBox.Multiline)
            {
                textBox.Height = Math.Max(1, Height - editTextLocation.Y * 2);
            }
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (!settingText)
            {
                TextWasChanged = true;
            }
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (NumericOnly && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }
}
