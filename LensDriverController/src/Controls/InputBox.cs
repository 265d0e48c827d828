/*
 * Builds a fixed dialog with a prompt, a text field and OK and Cancel buttons. Clicking OK copies
 * the field into input before the dialog closes, so input stays null after Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LensDriverController.Controls
{
    /// <summary>
    /// A small dialog that asks for one line of text. After OK, input holds the text.
    /// </summary>
    public class InputBox : Form
    {
        /// <summary>
        /// The text entered, set when the dialog is closed with OK
        /// </summary>
        public string input;

        private Label promptLabel;
        private TextBox inputTextBox;
        private Button okButton;
        private Button cancelButton;

        /// <param name="hideInput">Shows the text as password characters</param>
        public InputBox(string prompt, string title, string defaultValue, bool hideInput)
        {
            // Must run first, because the controls set below are created here.
            InitializeComponent();

            Text = title;
            promptLabel.Text = prompt;
            inputTextBox.Text = defaultValue;
            inputTextBox.UseSystemPasswordChar = hideInput;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Pressing Enter also ends up here, since okButton is the AcceptButton.
            input = inputTextBox.Text;
        }

        #region Designer

        private void InitializeComponent()
        {
            this.promptLabel = new Label();
            this.inputTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.AutoSize = true;
            this.promptLabel.Location = new Point(12, 12);
            this.promptLabel.Name = "promptLabel";
            // 
            // inputTextBox
            // 
            this.inputTextBox.Location = new Point(12, 34);
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new Size(270, 20);
            // 
            // okButton: closes with OK after its Click has kept the text
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(126, 66);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 25);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(207, 66);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 25);
            this.cancelButton.Text = "Cancel";
            // 
            // InputBox
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(294, 103);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.inputTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
