/*
 * A composite input control that puts an editable text box and a read-only unit label side by side
 * inside a user control. Its properties forward text, caret position, focus and font size to the
 * inner boxes. UpdateLayout recomputes positions and height from the control's width and the
 * measured label text, and runs on resize, on layout and from the setters that change the label or
 * font. Entering or leaving the inner text box swaps the colours of the whole control, and key
 * presses are re-raised on the user control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalbeLor
{
    public partial class VelrolioTextBox : UserControl
    {
        public VelrolioTextBox()
        {
     
            // InitializeComponent must run first because it creates both inner boxes; afterwards
            // the designer's DimGray background and placeholder text are replaced.
            InitializeComponent();  
            BackColor = Color.WhiteSmoke;
            textBox.Text = String.Empty;
        }


        public int SelectionStart
        {
            get { return textBox.SelectionStart; }
            set { textBox.SelectionStart = value; }
        }


        /// <summary>
        /// Focus lands on the inner text box, never on the user control itself, so focus is
        /// reported from the child.
        /// </summary>
        public override bool Focused
        {
            get { return textBox.Focused; }
        }

        public enum YesNoAnswer
        {
            Yes,
            No
        }

        /// <summary>
        /// The colour schemes the control can paint; WhiteSmoke with a DeepSkyBlue focus is the
        /// only one it has.
        /// </summary>
        public enum ColorScheme
        {
            WhiteSmokeDeepSkyBlue
        }

        [Category("Velrolio Properties")]
        [Browsable(true)]
        [Description("Colour scheme")]
        public ColorScheme ControlColorScheme { get; set; }


        /// <summary>
        /// Defaults to Yes, the first enum member, so the label is shown until ShowUnit is set.
        /// </summary>
        private YesNoAnswer _showLabel;
        [Category("Velrolio Properties")]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Description("Show label")]
        public YesNoAnswer ShowUnit
        {
            get { return _showLabel; }
            set
            {
                _showLabel = value;
                // With the label hidden, text is left-aligned; with the label shown, it is
                // right-aligned so the value sits beside the unit.
                if (_showLabel == YesNoAnswer.No)
                {
                    labelTextBox.Visible = false;
                    textBox.TextAlign = HorizontalAlignment.Left;
                }
                else  // yes
                {
                    labelTextBox.Visible = true;
                    textBox.TextAlign = HorizontalAlignment.Right;
                }
                UpdateLayout();
            }
        }



        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Velrolio Properties")]
        [Browsable(true)]
        [Description("Label text")]
        public string Unit
        {
            get
            {
                return labelTextBox.Text;
            }
            set
            {
                // The label's width follows its text, so every change needs a fresh layout.
                labelTextBox.Text = value;
                UpdateLayout();
                Invalidate();
            }
        }

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Velrolio Properties")]
        [Browsable(true)]
        [Description("Sets the text")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                textBox.Text = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Enter and Leave must set matching properties so that Leave restores exactly the
        /// unfocused WhiteSmoke/DimGray look.
        /// </summary>
        private void textBox_Enter(object sender, EventArgs e)
        {
            BackColor = Color.DeepSkyBlue;
            textBox.BackColor = Color.DeepSkyBlue;
            textBox.ForeColor = Color.White;
            labelTextBox.BackColor = Color.DeepSkyBlue;
            labelTextBox.ForeColor = Color.White;
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            BackColor = Color.WhiteSmoke;
            textBox.BackColor = Color.WhiteSmoke;
            textBox.ForeColor = Color.DimGray;
            labelTextBox.BackColor = Color.WhiteSmoke;
            labelTextBox.ForeColor = Color.DimGray;
        }

        [Description("Sets the font size")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Velrolio Properties")]
        [Browsable(true)]
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public float FontSize
        {
            get { return textBox.Font.Size ; }
            set
            {
                // Both boxes get the same size so their heights match; the new height changes the
                // control's height in UpdateLayout.
                textBox.Font = new Font("Microsoft Sans Serif", value, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                labelTextBox.Font = new Font("Microsoft Sans Serif", value, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                UpdateLayout();
            }
        }


        private void VelrolioTextBox_SizeChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The same event args are passed on, so a handler on this control that sets Handled
            // also suppresses the character in the inner box.
            OnKeyPress(e);
        }



        /// <summary>
        /// Example with the default width of 242 and a label measuring 30 pixels: the text box gets
        /// 242 - 30 - 16 - 5 = 191, the label goes to x = 191 + 8 + 5 = 204, and the height becomes
        /// the text box height plus 16.
        /// </summary>
        private void UpdateLayout()
        {
            int padding = 8;
            int spaceBetween = 5;
            if (_showLabel == YesNoAnswer.No)
            {
                textBox.Location = new Point(padding, padding);
                textBox.Width = Width - 2 * padding;
                Height = textBox.Height + 2 * padding;
            }
            else
            {
                // The label's own graphics and font are used so the width fits the rendered text;
                // the width is truncated to an integer.
                Graphics g = labelTextBox.CreateGraphics();
                int labelTextWidth = (int)g.MeasureString(labelTextBox.Text, labelTextBox.Font).Width;
                g.Dispose();
                labelTextBox.Width = labelTextWidth;
                textBox.Location = new Point(padding, padding);
                textBox.Width = Width - labelTextBox.Width - 2 * padding - spaceBetween;
                labelTextBox.Location = new Point(textBox.Width+padding+spaceBetween, padding);
                Height = textBox.Height + 2 * padding;
            }

        }


        private void VelrolioTextBox_Layout(object sender, LayoutEventArgs e)
        {
            UpdateLayout();
        }

    }
}
