/*
 * Loads the device name, the two operating temperatures and the maximum frequency from the shared
 * settings into text boxes. On OK it parses the three numbers and, only if all of them parse,
 * writes all four values back, saves the settings and closes with an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static LensDriverController.Settings.LensDriverSettings;

namespace LensDriverController.Forms
{
    /// <summary>
    /// Edits the device name and the operating limits in settings. OK saves them, Cancel leaves
    /// them as they were.
    /// </summary>
    public class Options : Form
    {
        public Options()
        {
            InitializeComponent();

            hardwareIDTextBox.Text = Default.lensDriverHardwareID;
            minTemperatureTextBox.Text = Default.minOperationTemperature.ToString();
            maxTemperatureTextBox.Text = Default.maxOperationTemperature.ToString();
            maxFrequencyTextBox.Text = Default.maxFrequency.ToString();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            double minTemperature, maxTemperature;
            int maxFrequency;
            // Parsing stops at the first value that fails and nothing is written, so the settings
            // are never partly updated. The device name is not checked, and an empty name is
            // stored as it is.
            if (!double.TryParse(minTemperatureTextBox.Text, out minTemperature) ||
                !double.TryParse(maxTemperatureTextBox.Text, out maxTemperature) ||
                !int.TryParse(maxFrequencyTextBox.Text, out maxFrequency))
            {
                // The dialog stays open for a correction
                MessageBox.Show("Please enter valid value.");
                return;
            }

            Default.lensDriverHardwareID = hardwareIDTextBox.Text;
            Default.minOperationTemperature = minTemperature;
            Default.maxOperationTemperature = maxTemperature;
            Default.maxFrequency = maxFrequency;
            Default.Save();

            // Setting DialogResult closes a modal dialog, so the caller sees OK only after the
            // save has run.
            DialogResult = DialogResult.OK;
        }

        #region Designer

        private TextBox hardwareIDTextBox;
        private TextBox minTemperatureTextBox;
        private TextBox maxTemperatureTextBox;
        private TextBox maxFrequencyTextBox;
        private Button okButton;
        private Button cancelButton;

        private void InitializeComponent()
        {
            this.hardwareIDTextBox = new TextBox();
            this.minTemperatureTextBox = new TextBox();
            this.maxTemperatureTextBox = new TextBox();
            this.maxFrequencyTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // One row per setting: its label and its text box
            // 
            string[] labels = { "Device name:", "Min. operation temperature [°C]:", "Max. operation temperature [°C]:", "Max. frequency [mHz]:" };
            TextBox[] textBoxes = { this.hardwareIDTextBox, this.minTemperatureTextBox, this.maxTemperatureTextBox, this.maxFrequencyTextBox };
            string[] names = { "hardwareIDTextBox", "minTemperatureTextBox", "maxTemperatureTextBox", "maxFrequencyTextBox" };
            for (int i = 0; i < textBoxes.Length; i++)
            {
                this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 15 + 30 * i), Text = labels[i] });
                textBoxes[i].Location = new Point(190, 12 + 30 * i);
                textBoxes[i].Name = names[i];
                textBoxes[i].Size = new Size(230, 20);
                this.Controls.Add(textBoxes[i]);
            }
            // 
            // okButton: saves if every value parses; no DialogResult of its own, so a refused
            // value keeps the dialog open
            // 
            this.okButton.Location = new Point(264, 136);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 25);
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(345, 136);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 25);
            this.cancelButton.Text = "Cancel";
            // 
            // Options
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(432, 173);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
