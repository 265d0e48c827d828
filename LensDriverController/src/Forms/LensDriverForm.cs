/*
 * Drives a lens driver device from a Windows Forms window. Text boxes, sliders and step buttons
 * call the set... methods, which clamp a value, store it in a working field and its session twin,
 * and send it through the shared LensDriver. The driver answers with message events.
 * LensDriverMessage passes them to UpdateGUI, UpdateValues and UpdateStatus, which redraw from the
 * driver's own values rather than from the form's fields. Session values are read from settings
 * once in the constructor, saved on closing and before each mode change, and sent again by
 * RestoreSession each time a link comes up. Calibration fields on the settings tab are sent from
 * their Validating handlers as focus leaves them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using uEye.Defines;
using uEye.Types;
using System.Management;

using System.Runtime.InteropServices;

using LensDriverController.Logic;
using LensDriverController.Properties;
using LensDriverController.Settings;
using LensDriverController.Controls;

namespace LensDriverController.Forms
{
    public partial class LensDriverForm : Form
    {
        #region Fields

        /// <summary>
        /// The single driver instance, obtained in the constructor after LoadSettings. Every
        /// command goes through it, and every field and slider is drawn from its values.
        /// </summary>
        private LensDriver _lensDriver;

        /// <summary>
        /// Password that unlocks the maximum output current field
        /// </summary>
        private const string _password = "expert";

        // Each value has a working field, the value last sent, and a ...State twin, the value of
        // the session: SaveSession stores the twins and each link-up sends them again.
        private LensDriver.OperationModes _operationMode;
        private int _focalPower, _focalPowerState;
        private int _current, _currentState;
        private int _desiredPosition, _desiredPositionState;
        private int _frequency, _frequencyState;
        private int _lowerSignalLevel, _lowerSignalLevelState;
        private int _upperSignalLevel, _upperSignalLevelState;
        /// <summary>
        /// Upper frequency bound from settings, in the same units as the frequency slider.
        /// setFrequency clamps to it and UpdateValues uses it as the slider's maximum. It is read
        /// again on each LoadSettings call, so a change made in Options takes effect at once.
        /// </summary>
        private int _maxFrequency;
        /// <summary>
        /// _sensorControl holds the status the driver reports after each request, not the status
        /// that was asked for.
        /// </summary>
        private bool _sensorControl, _sensorControlState;

        #endregion

        #region Constructor

        public LensDriverForm()
        {
            // The designer controls are created first, because UpdateGUI below writes to them.
            InitializeComponent();
            // LoadSettings runs while _lensDriver is still null, and that null is how it knows to
            // read the session from settings. Calling it after getInstance would make it skip the
            // session.
            LoadSettings();

            // The instance is obtained only once. Options later passes the hardware ID from
            // settings to this same instance instead of getting a new one.
            _lensDriver = LensDriver.getInstance(LensDriverSettings.Default.lensDriverHardwareID);
            _lensDriver.Message += new LensDriverMessageEventHandler(LensDriverMessage);  // Hook handler to lensDriver message events
            // The driver is shared and outlives the form, so the handler goes with the form.
            Disposed += (o, e) => _lensDriver.Message -= new LensDriverMessageEventHandler(LensDriverMessage);

            // No link is up yet: this shows the status line and hides the tabs until one is.
            UpdateGUI(true);
        }

        private void LensDriverForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the session twins are stored. A working value that was set with
            // setStateVariable false, or copied from the driver under sensor control, is not
            // saved.
            SaveSession();
        }

        /// <summary>
        /// Mono validates every control before it closes a form, disabled and hidden ones too:
        /// each calibration field would be sent again and the password asked for. The fields are
        /// validated as the focus leaves them; closing validates none.
        /// </summary>
        public override bool ValidateChildren()
        {
            // Returning true lets the form close without running any Validating handler.
            return true;
        }

        #endregion

        #region Form Actions

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked. The temperature limits and hardware ID below are
            // sent from settings whichever way the dialog closes.
            Options options = new Options();
            options.ShowDialog();
            options.Dispose();

            // Sent after the dialog is disposed, so the device gets the temperature limits as they
            // are now stored in settings.
            _lensDriver.SendSetTemperatureLimitsCommand(LensDriverSettings.Default.minOperationTemperature, LensDriverSettings.Default.maxOperationTemperature);
            _lensDriver.SetLensDriverDeviceManagerFriendlyName(LensDriverSettings.Default.lensDriverHardwareID);

            // The driver is already set at this point, so LoadSettings only refreshes
            // _maxFrequency and redraws. The session is not reloaded.
            LoadSettings();
        }

        private void showAnalogInputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu check and the panel's visibility are flipped together, so the check stays
            // in step with what is shown.
            if (showAnalogInputToolStripMenuItem.Checked)
            {
                showAnalogInputToolStripMenuItem.Checked = false;
                analogInputPanel.Visible = false;
            }
            else
            {
                showAnalogInputToolStripMenuItem.Checked = true;
                analogInputPanel.Visible = true;
            }
        }

        /// <summary>
        /// Runs as focus leaves the field. e.Cancel is never set in any of these Validating
        /// handlers, so focus always moves on, whether the value was accepted or refused.
        /// </summary>
        private void settingsMaxCurrentVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            // While the tabs are hidden, which is while no link is up, there is no password prompt
            // and nothing is checked or sent.
            if (!mainTabControl.Visible) return;

            // A wrong password or a cancelled dialog ends the handler after UpdateGUI(false) has
            // written the device's maximum current back into the field, so nothing is sent.
            InputBox passwordInput = new InputBox("Please enter password:", "Enable Expert Mode", _password, true);
            DialogResult result = passwordInput.ShowDialog();
            if (result == DialogResult.OK)
            {
                if (passwordInput.input != _password)
                {
                    UpdateGUI(false);
                    return;
                }
            }
            else
            {
                UpdateGUI(false);
                return;
            }

            // The typed value is in the unit shown in the field. It is clamped to 0..655 and sent
            // in hundredths: 2.5 becomes 250. Both software limits are then read back from the
            // device.
            double result_;
            if (double.TryParse(settingsMaxCurrentVelrolioTextBox.Text, out result_))
            {
                if (result_ < 0) result_ = 0;
                if (result_ > 655) result_ = 655;

                _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetMaxOutputCurrent, (short)(result_ * 100));
                _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.GetUpperSoftwareLimit,0);
                _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.GetLowerSoftwareLimit,0);
            }
            else
            {
                // Unparsable text is reported, and then UpdateGUI(false) replaces it with the
                // device's value.
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        private void settingsLowerSoftwareLimitVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsLowerSoftwareLimitVelrolioTextBox.Text, out result_))
            {
                // The typed lower limit is compared, in display units, with the decoded upper
                // limit. A value above it is refused and the field restored. A value equal to it
                // passes.
                if (result_ > _lensDriver.firmwareManager.DecodeCurrent(_lensDriver.currentUpperSoftwareLimit)) // the software limit values are clipped and compared with the current-decoded-device-associated values
                    UpdateGUI(false); // return to previous value
                
                else // send to device
                {
                    // An accepted limit is encoded and sent. The temperature limits from settings
                    // are then sent again, as they are after Options.
                    _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetLowerSoftwareLimit, (short)_lensDriver.firmwareManager.EncodeCurrent(result_));
                    _lensDriver.SendSetTemperatureLimitsCommand(LensDriverSettings.Default.minOperationTemperature, LensDriverSettings.Default.maxOperationTemperature);
                }
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        private void settingsUpperSoftwareLimitVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsUpperSoftwareLimitVelrolioTextBox.Text, out result_))
            {
                // Mirror of the lower-limit check. A typed upper limit below the decoded lower
                // limit is refused and the field restored, while an equal value passes.
                if (result_ < _lensDriver.firmwareManager.DecodeCurrent(_lensDriver.currentLowerSoftwareLimit)) // the software limit values are clipped and compared with the current-decoded-device-associated values
                    UpdateGUI(false); // return to previous value

                else // send to device
                {
                    _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetUpperSoftwareLimit, (short)_lensDriver.firmwareManager.EncodeCurrent(result_));
                    _lensDriver.SendSetTemperatureLimitsCommand(LensDriverSettings.Default.minOperationTemperature, LensDriverSettings.Default.maxOperationTemperature);
                }
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        private void settingsDriftGainVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsDriftGainVelrolioTextBox.Text, out result_))
            {
                // A gain out of range is clamped, not refused. The bounds are settings strings
                // parsed on every call, so each must parse as a double or Double.Parse throws.
                // With bounds of 0 and 2, a typed 3.5 is sent as 2.
                if (result_ > Double.Parse(LensDriverSettings.Default.maxDriftGainLimit))
                    result_ = Double.Parse(LensDriverSettings.Default.maxDriftGainLimit);
                else if (result_ < Double.Parse(LensDriverSettings.Default.minDriftGainLimit))
                    result_ = Double.Parse(LensDriverSettings.Default.minDriftGainLimit);

                // Each change is followed by a drift gain read command, so the field can show the
                // gain the driver holds afterwards.
                _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetDriftGain, _lensDriver.firmwareManager.EncodeDriftGain(result_));
                _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.GetDriftGain,_lensDriver.firmwareManager.EncodeDriftGain(result_));
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        private void resetDriftGainButton_Click(object sender, EventArgs e)
        {
            // Sends the default drift gain from settings without clamping, then issues the same
            // read command as the Validating handler.
            _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetDriftGain, _lensDriver.firmwareManager.EncodeDriftGain(LensDriverSettings.Default.defaultDriftGain));
            _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.GetDriftGain, _lensDriver.firmwareManager.EncodeDriftGain(LensDriverSettings.Default.defaultDriftGain));
        }

        #endregion

        #region Operation Modes

        private void modeSelectionComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the list is empty or nothing was picked, and closing the
            // drop-down then does nothing.
            if (modeSelectionComboBox.SelectedIndex >= 0)
            {
                // The session is saved before _operationMode changes, so the name of the mode
                // being left is stored together with its twins.
                SaveSession();
                // The spaces that ModeText added are removed to get the enum name back: "Position
                // Controlled" parses as PositionControlled.
                _operationMode = (LensDriver.OperationModes)Enum.Parse(typeof(LensDriver.OperationModes), modeSelectionComboBox.SelectedItem.ToString().Replace(" ", ""));
                // Which group shows follows the driver's mode, redrawn by UpdateGUI(true) on its
                // OperationModeUpdate message, not _operationMode.
                _lensDriver.SendSetOperationModeCommand(_operationMode, false, true); 
            }
        }

        /// <summary>
        /// Asks the driver to turn sensor control on or off, then keeps the status the driver
        /// reports. With setStateVariable set, that status also becomes the session value that
        /// SaveSession stores and RestoreSession sends again.
        /// </summary>
        private void SetSensorControlChannelA(bool sensorControl, bool setStateVariable)
        {
            if (sensorControl)
            {
                _lensDriver.EnableSensorControl();
            }

            else
            {
                _lensDriver.DisableSensorControl(true);
            }

            // Read back, because a request to turn it on does not guarantee it is on.
            _sensorControl = _lensDriver.GetSensorControlStatus();
            if (setStateVariable) _sensorControlState = _sensorControl;
        }

        private void focalPowerVelrolioTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Return sends the value, and every other key types normally. Marking the key
            // handled keeps the text box from taking the Return character.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                double result = 0;
                // Typed diopters are encoded for the device. Unparsable text sends the slider's
                // current value instead.
                if (double.TryParse(focalPowerVelrolioTextBox.Text, out result))
                {
                    setFocalPower(_lensDriver.firmwareManager.EncodeDiopters(result));
                }
                else
                {
                    setFocalPower(channelAFocalPowerTrackBar.Value);
                }
            }
        }

        /// <summary>
        /// Stores the encoded focal power and sends it. This method does no clamping, so steps from
        /// the buttons can go past the slider's range. Every caller shown keeps the default
        /// setStateVariable, so the twin always follows.
        /// </summary>
        public void setFocalPower(int focalPower, bool setStateVariable = true)
        {
            _focalPower = focalPower;
            if (setStateVariable) _focalPowerState = _focalPower;

            _lensDriver.SendSetFocalPowerCommand((short)_focalPower, true);
        }

        // Slider scroll events
        private void channelAFocalPowerTrackBar_Scroll(object sender, EventArgs e)
        {
            setFocalPower(channelAFocalPowerTrackBar.Value);
        }

        private void channelAFocalPowerDownButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                // Steps are in encoded units and start from _focalPower: 20 with Shift, 2 without.
                // ModifierKeys must equal Shift exactly, so Shift+Ctrl counts as a plain click.
                setFocalPower(_focalPower - 20);
            }
            else
            {
                setFocalPower(_focalPower - 2);
            }
        }

        private void channelAFocalPowerUpButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                setFocalPower(_focalPower + 20);
            }
            else
            {
                setFocalPower(_focalPower + 2);
            }
        }

        private void channelAZeroFocalPowerButton_Click(object sender, EventArgs e)
        {
            // Shift+Click switches feedback mode to current control and sets it to zero -> allows to make zero current reading!
            if (Control.ModifierKeys == Keys.Shift)
            {
                // The three mode and current commands are sent without updates, and _focalPower
                // and its twin are left as they were. The final get asks the driver for the focal
                // power it now has.
                _lensDriver.SendSetOperationModeCommand(LensDriver.OperationModes.Current, false, false);

                _lensDriver.SendSetCurrentCommand(0, false, false);

                _lensDriver.SendSetOperationModeCommand(LensDriver.OperationModes.FocalPower, false, false);
                _lensDriver.SendGetFocalPowerCommand(); // In case of second-order, retrieve updated value after setting mode to focalpower (in second-order mode, it changes anyways)
            }
            else
            {
                // Without Shift the button sends the driver's lower focal power limit, not an
                // encoded zero.
                setFocalPower(_lensDriver.lowerFocalPowerLimit);
            }
        }

        /// <summary>
        /// Clamps to the software current limits, except that exactly 0 always goes through. With
        /// limits of -200..200, 350 becomes 200, -500 becomes -200, and 0 stays 0 even if the
        /// limits excluded it. The value is then stored and sent.
        /// </summary>
        public void setCurrent(int current, bool setStateVariable = true)
        {
            if (current > _lensDriver.currentUpperSoftwareLimit && current != 0) current = _lensDriver.currentUpperSoftwareLimit; else if (current < _lensDriver.currentLowerSoftwareLimit && current != 0) current = _lensDriver.currentLowerSoftwareLimit;

            _current = current;
            if (setStateVariable) _currentState = _current;

            _lensDriver.SendSetCurrentCommand((short)current, true, true);
        }

        private void currentVelrolioTextBox_Leave(object sender, EventArgs e)
        {
            // Leaving the box sends the slider's value, not the typed text. Only Return sends what
            // was typed, so text that was not confirmed is dropped.
            setCurrent(channelACurrentTrackBar.Value);
        }

        private void currentVelrolioTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                double result = 0;
                if (double.TryParse(currentVelrolioTextBox.Text, out result))
                {
                    setCurrent(_lensDriver.firmwareManager.EncodeCurrent(result)); //clipping done here
                }
                else
                {
                    setCurrent(channelACurrentTrackBar.Value);

                }
            }
        }

        private void channelACurrentDownButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                // Shift steps by 10 encoded units and a plain click by 1. Each result goes through
                // setCurrent's clamp, so repeated clicks stop at a limit.
                setCurrent(_current - 10);
            }
            else
            {
                setCurrent(_current - 1);
            }
        }

        private void channelACurrentUpButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                setCurrent(_current + 10);
            }
            else
            {
                setCurrent(_current + 1);
            }
        }

        private void channelAZerobutton_Click(object sender, EventArgs e)
        {
            // 0 is exempt from the clamp, so this sends zero current whatever the software limits
            // are.
            setCurrent(0);
        }

        private void channelACurrentTrackBar_Scroll(object sender, EventArgs e)
        {
            setCurrent(channelACurrentTrackBar.Value);
        }

        /// <summary>
        /// Applies one of two clamps. By default it uses the driver's position limits and, as in
        /// setCurrent, lets exactly 0 through. With useGlobalLimits it uses 0..1024, where 0 is
        /// simply the floor, so a typed 1500 becomes 1024. The flag is also passed on to the
        /// driver.
        /// </summary>
        public void SetDesiredHall(int desiredLensPosition, bool setStateVariable = true, bool useGlobalLimits = false)
        {
            if (!useGlobalLimits)
            {
            if (desiredLensPosition > _lensDriver.upperPositionLimit && desiredLensPosition != 0) desiredLensPosition = _lensDriver.upperPositionLimit; else if (desiredLensPosition < _lensDriver.lowerPositionLimit && desiredLensPosition != 0) desiredLensPosition = _lensDriver.lowerPositionLimit;
            }
            else
            {
                if (desiredLensPosition > 1024) desiredLensPosition = 1024; else if (desiredLensPosition < 0) desiredLensPosition = 0;
            }

            _desiredPosition = desiredLensPosition;
            if (setStateVariable) _desiredPositionState = _desiredPosition;
            
            _lensDriver.SendSetDesiredLensPositionCommand((short)desiredLensPosition, true, useGlobalLimits);
        }

        private void desiredHallTextBox_Leave(object sender, EventArgs e)
        {
            // Leaving only rewrites the box with the driver's desired position. Nothing is sent,
            // so text not confirmed with Return is discarded.
            desiredLensPositionTextBox.Text = _lensDriver.desiredPosition.ToString();
        }

        private void desiredHallTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                double result = 0;
                if (double.TryParse(desiredLensPositionTextBox.Text, out result))
                {
                    // Typed positions use the global 0..1024 range and are truncated by the int
                    // cast, so 512.9 sends 512. Unparsable text sends the slider's value again,
                    // within the position limits.
                    SetDesiredHall((int)result, true, true);
                }
                else
                {
                    SetDesiredHall(desiredLensPositionTrackBar.Value);
                }
            }
        }

        private void desiredHallDownButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                // Steps are 10 with Shift and 1 without, counted from _desiredPosition and clamped
                // to the position limits. A step that lands exactly on 0 is not clamped.
                SetDesiredHall(_desiredPosition - 10);
            }
            else
            {
                SetDesiredHall(_desiredPosition - 1);
            }
        }

        private void desiredHallUpButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                SetDesiredHall(_desiredPosition + 10);
            }
            else
            {
                SetDesiredHall(_desiredPosition + 1);
            }
        }

        private void desiredHallZerobutton_Click(object sender, EventArgs e)
        {
            SetDesiredHall(0); // no need to use global limits here in this #debug use
        }

        private void desiredHallTrackBar_Scroll(object sender, EventArgs e)
        {
            SetDesiredHall(desiredLensPositionTrackBar.Value); // no need to use global limits here in this #debug use
        }

        public void setFrequency(int frequency, bool setStateVariable = true)
        {
            // Clamps to 250.._maxFrequency, the same range the frequency slider uses. Unlike the
            // current setters there is no exception for 0, so 0 becomes 250.
            if (frequency > _maxFrequency) frequency = _maxFrequency; else if (frequency < 250) frequency = 250;

            _frequency = frequency;
            if (setStateVariable) _frequencyState = _frequency;

            _lensDriver.SendSetFrequencyCommand(frequency, true);
        }

        private void frequencyVelrolioTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                double result = 0;
                if (double.TryParse(frequencyVelrolioTextBox.Text, out result))
                {
                    // EncodeFrequency converts the typed value into the units that setFrequency
                    // clamps.
                    setFrequency(_lensDriver.firmwareManager.EncodeFrequency(result)); // clipping done here
                }
                else
                {
                    setFrequency(channelAFrequencyTrackBar.Value);
                }
            }
        }

        private void channelAFrequencyUpButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                // Steps of 1000 with Shift and 10 without, clamped by setFrequency.
                setFrequency(_frequency + 1000);
            }
            else
            {
                setFrequency(_frequency + 10);
            }
        }

        private void channelAFrequencyDownButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                setFrequency(_frequency - 1000);
            }
            else
            {
                setFrequency(_frequency - 10);
            }
        }

        private void channelAFrequencyRMinimumButton_Click(object sender, EventArgs e)
        {
            // 100 is below the 250 floor in setFrequency, so this button sends 250.
            setFrequency(100);
        }

        private void channelAFrequencyTrackBar_Scroll(object sender, EventArgs e)
        {
            setFrequency(channelAFrequencyTrackBar.Value);
        }

        /// <summary>
        /// Uses the same clamp as setCurrent, with 0 exempt. After sending, a lower level above the
        /// upper one pulls the upper level up to it through setUpperCurrentSwing, which also
        /// updates the upper twin. The recursion stops there because the two levels are then equal.
        /// For example, with the upper level at 100, setting the lower level to 150 makes both 150.
        /// </summary>
        public void setLowerCurrentSwing(int current, bool setStateVariable = true)
        {
            if (current > _lensDriver.currentUpperSoftwareLimit && current != 0) current = _lensDriver.currentUpperSoftwareLimit; else if (current < _lensDriver.currentLowerSoftwareLimit && current != 0) current = _lensDriver.currentLowerSoftwareLimit;

            _lowerSignalLevel = current;
            if (setStateVariable) _lowerSignalLevelState = _lowerSignalLevel;

            _lensDriver.SendSetSignalCurrentCommand((short)current, LensDriver.LimitType.Lower, true);

            // Lower limit must always be smaller or equal upper limit!
            if (current > _upperSignalLevel)
            {
                setUpperCurrentSwing(current);
            }
        }

        private void lowerSignalLevelVelrolioTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                double result = 0;
                if (double.TryParse(lowerSignalLevelVelrolioTextBox.Text, out result))
                {
                    setLowerCurrentSwing(_lensDriver.firmwareManager.EncodeCurrent(result)); // Clipping done here    
                }
                else
                {
                    setLowerCurrentSwing(channelALowerSignalLevelTrackBar.Value);
                }
            }
        }

        private void channelALowerSignalLevelDownButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                // Steps of 10 with Shift and 1 without, from the last lower level, through the
                // clamp and the ordering check.
                setLowerCurrentSwing(_lowerSignalLevel - 10);
            }
            else
            {
                setLowerCurrentSwing(_lowerSignalLevel - 1);
            }
        }

        private void channelALowerSignalLevelUpButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                setLowerCurrentSwing(_lowerSignalLevel + 10);
            }
            else
            {
                setLowerCurrentSwing(_lowerSignalLevel + 1);
            }
        }

        private void channelALowerSignalLevelZeroButton_Click(object sender, EventArgs e)
        {
            // 0 bypasses the clamp. If the upper level is negative, it is then pulled up to 0 as
            // well.
            setLowerCurrentSwing(0);
        }

        private void channelALowerSignalLeveltrackBar_Scroll(object sender, EventArgs e)
        {
            setLowerCurrentSwing(channelALowerSignalLevelTrackBar.Value);
        }

        /// <summary>
        /// Mirror of setLowerCurrentSwing. An upper level below the lower one pulls the lower level
        /// down to it. For example, with the lower level at 80, setting the upper level to 50 makes
        /// both 50.
        /// </summary>
        public void setUpperCurrentSwing(int current, bool setStateVariable = true)
        {
            if (current > _lensDriver.currentUpperSoftwareLimit && current != 0) current = _lensDriver.currentUpperSoftwareLimit; else if (current < _lensDriver.currentLowerSoftwareLimit && current != 0) current = _lensDriver.currentLowerSoftwareLimit;

            _upperSignalLevel = current;
            if (setStateVariable) _upperSignalLevelState = _upperSignalLevel;

            _lensDriver.SendSetSignalCurrentCommand((short)current, LensDriver.LimitType.Upper, true);

            // Upper limit must always be bigger or equal lower limit!
            if (current < _lowerSignalLevel)
            {
                setLowerCurrentSwing(current);
            }
        }

        private void upperSignalLevelVelrolioTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                double result = 0;
                if (double.TryParse(upperSignalLevelVelrolioTextBox.Text, out result))
                {
                    setUpperCurrentSwing(_lensDriver.firmwareManager.EncodeCurrent(result));
                }
                else
                {
                    setUpperCurrentSwing(channelAUpperSignalLevelTrackBar.Value);
                }
            }
        }

        private void channelAUpperSignalLevelDownButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                // Steps of 10 with Shift and 1 without, from the last upper level.
                setUpperCurrentSwing(_upperSignalLevel - 10);
            }
            else
            {
                setUpperCurrentSwing(_upperSignalLevel - 1);
            }
        }

        private void channelAUppeSignalLevelUpButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
                setUpperCurrentSwing(_upperSignalLevel + 10);
            }
            else
            {
                setUpperCurrentSwing(_upperSignalLevel + 1);
            }
        }

        private void channelAUpperSignalLevelZeroButton_Click(object sender, EventArgs e)
        {
            // Setting the upper level to 0 already pulls a positive lower level down to 0. The
            // second call covers a negative lower level, which would otherwise stay below zero.
            setUpperCurrentSwing(0);
            setLowerCurrentSwing(0);
        }

        private void channelAUpperSignalLevelTrackBar_Scroll(object sender, EventArgs e)
        {
            setUpperCurrentSwing(channelAUpperSignalLevelTrackBar.Value);
        }

        #endregion

        #region Debugging

        private void DEBUG_buttonReadAllCalibration_Click(object sender, EventArgs e)
        {
            _lensDriver.ReadAllCalibration(LensDriver.CalibrationType.All);
        }

        #endregion

        #region Second Order Drift Compensation

        /// <summary>
        /// Each of the four second-order handlers encodes only its own field and sends the other
        /// three as the driver holds them, so all four always go out together. No range check is
        /// made here.
        /// </summary>
        private void settingsFastGainAmplitudeVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsFastGainAmplitudeVelrolioTextBox.Text, out result_))
            {
                _lensDriver.SendSetSecondOrderDriftVariables(_lensDriver.firmwareManager.EncodeSODScaling(result_), _lensDriver.SOD_slowGainAmplitude, _lensDriver.SOD_fastGainTimeConstant, _lensDriver.SOD_slowGainTimeConstant);
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        /// <summary>
        /// Same pattern: only the slow gain amplitude comes from the field.
        /// </summary>
        private void settingsSlowGainAmplitudeVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsSlowGainAmplitudeVelrolioTextBox.Text, out result_))
            {
                _lensDriver.SendSetSecondOrderDriftVariables(_lensDriver.SOD_fastGainAmplitude, _lensDriver.firmwareManager.EncodeSODScaling(result_), _lensDriver.SOD_fastGainTimeConstant, _lensDriver.SOD_slowGainTimeConstant);
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        /// <summary>
        /// Same pattern: only the fast gain time constant comes from the field.
        /// </summary>
        private void settingsFastGainTimeConstantVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsFastGainTimeConstantVelrolioTextBox.Text, out result_))
            {
                _lensDriver.SendSetSecondOrderDriftVariables(_lensDriver.SOD_fastGainAmplitude, _lensDriver.SOD_slowGainAmplitude, _lensDriver.firmwareManager.EncodeSODScaling(result_), _lensDriver.SOD_slowGainTimeConstant);
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        /// <summary>
        /// Same pattern: only the slow gain time constant comes from the field.
        /// </summary>
        private void settingsSlowGainTimeConstantVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsSlowGainTimeConstantVelrolioTextBox.Text, out result_))
            {
                _lensDriver.SendSetSecondOrderDriftVariables(_lensDriver.SOD_fastGainAmplitude, _lensDriver.SOD_slowGainAmplitude, _lensDriver.SOD_fastGainTimeConstant, _lensDriver.firmwareManager.EncodeSODScaling(result_));
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        #endregion

        #region Lens driver message handling

        // Handles message from lens driver; the driver raises them on the UI thread
        private void LensDriverMessage(object o, LensDriverMessageEventArgs e)
        {
            // Link and mode changes rebuild the layout with UpdateGUI(true). Temperature touches
            // only the status line, and value events touch only the value fields. Sensor control
            // changes and every other event get a full redraw without a rebuild.
            switch (e.MessageType)
            {
                case LensDriver.EventType.Initialization:
                    // The link came up or dropped: the tabs show or hide, and a new link gets the
                    // session back.
                    UpdateGUI(true);
                    // RestoreSession runs after the rebuild, so the mode list and groups already
                    // match the new link's firmware when the session values are sent.
                    if (_lensDriver.linkEstablished) RestoreSession();
                    break;

                case LensDriver.EventType.Analog:
                    // The label is written even while the analog panel is hidden, so it is current
                    // as soon as the panel is shown.
                    analogInputLabel.Text = "Analog Input: " + _lensDriver.analog;
                    break;

                case LensDriver.EventType.TemperatureUpdate:
                    UpdateStatus();
                    break;

                case LensDriver.EventType.OperationModeUpdate:
                    UpdateGUI(true);
                    break;

                case LensDriver.EventType.PositionUpdate:
                    // In position mode the driver raises this on every poll of the actual position.
                    // While the desired position box has the focus it is rewritten only when the
                    // desired position changed, so what is being typed there stays.
                    if (desiredLensPositionTextBox.Focused && desiredLensPositionTrackBar.Value == ClampTo(desiredLensPositionTrackBar, _lensDriver.desiredPosition))
                        actualPositionLabel.Text = "Actual position: " + _lensDriver.actualPosition;
                    else
                        UpdateValues();
                    break;

                case LensDriver.EventType.FocalPowerUpdate:
                case LensDriver.EventType.CurrentUpdate:
                case LensDriver.EventType.FrequencyUpdate:
                case LensDriver.EventType.SignalLevelUpdate:
                    // Sensor control sends a value on every analog reading: the steps of the
                    // buttons go on from the value it set. Only the value fields are rewritten, so
                    // typing on the calibration tab is not undone meanwhile. (A mode switch sent
                    // without update, as the shift+click zero sequence does, ends sensor control
                    // without a message of its own: the check follows here.)
                    _sensorControl = _lensDriver.GetSensorControlStatus();
                    sensorControlToolStripMenuItem.Checked = _sensorControl;
                    if (_sensorControl)
                    {
                        // The twins are not touched, so SaveSession keeps the last values the user
                        // set, not the sensor-driven ones. Frequency and signal levels are not
                        // copied back from the driver.
                        _focalPower = _lensDriver.focalPower;
                        _current = _lensDriver.current;
                    }
                    UpdateValues();
                    break;

                case LensDriver.EventType.SensorControlUpdate:
                    // The driver also turns sensor control off by itself when the mode changes
                    _sensorControl = _lensDriver.GetSensorControlStatus();
                    // The full redraw also updates the sensor control menu check from the new
                    // status.
                    UpdateGUI(false);
                    break;

                default:
                    UpdateGUI(false);
                    break;
            }
        }

        /// <summary>
        /// Sends the session again after a link-up: the temperature limits, the mode if the
        /// firmware and lens offer it, the mode's value and sensor control
        /// </summary>
        private void RestoreSession()
        {
            // The temperature limits go out first, before the mode and its value.
            _lensDriver.SendSetTemperatureLimitsCommand(LensDriverSettings.Default.minOperationTemperature, LensDriverSettings.Default.maxOperationTemperature);

            // If the saved mode is Undefined, as it is when the setting was unreadable, or is not
            // offered by this firmware and lens, the device's mode is left alone and no values are
            // sent. Sensor control below is still restored.
            if (_operationMode != LensDriver.OperationModes.Undefined && _lensDriver.firmwareManager.IsOperationModeSupportedByFirmwareAndLens(_operationMode))
            {
                _lensDriver.SendSetOperationModeCommand(_operationMode, false, true);

                switch (_operationMode)
                {
                    case LensDriver.OperationModes.FocalPower:
                        // The setters keep the default setStateVariable, so each writes its twin
                        // back with the same value and the session is unchanged by being restored.
                        setFocalPower(_focalPowerState);
                        break;
                    case LensDriver.OperationModes.Current:
                        setCurrent(_currentState);
                        break;
                    case LensDriver.OperationModes.PositionControlled:
                        SetDesiredHall(_desiredPositionState);
                        break;
                    case LensDriver.OperationModes.Rectangular:
                    case LensDriver.OperationModes.Sinusoidal:
                    case LensDriver.OperationModes.Triangular:
                        // Both levels are taken first: each setter may move the other level and
                        // its state to keep lower <= upper.
                        int lowerSignalLevel = _lowerSignalLevelState, upperSignalLevel = _upperSignalLevelState;
                        // Order matters. Take a saved lower level of 150 and upper level of 100.
                        // Setting the lower level to 150 first pulls the upper level and its twin
                        // up to 150. Setting the upper level to 100 then pulls the lower level
                        // down, and both end at 100.
                        setFrequency(_frequencyState);
                        setLowerCurrentSwing(lowerSignalLevel);
                        setUpperCurrentSwing(upperSignalLevel);
                        break;
                }
            }

            // The table is chosen by the driver's operation mode, so it is loaded after the mode
            // was sent above and before sensor control is requested.
            LoadSensorControlTable();
            SetSensorControlChannelA(_sensorControlState, true);
        }

        #endregion

        #region GUI update

        /// <summary>
        /// Shows the driver's state. false rewrites the status line, every field and slider and
        /// the sensor control check; true first rebuilds what depends on the firmware and the
        /// mode: the mode list, the group shown, the calibration fields enabled, the menu items.
        /// </summary>
        private void UpdateGUI(bool rebuild)
        {
            bool linked = _lensDriver.linkEstablished;
            FirmwareManager firmware = _lensDriver.firmwareManager;

            if (rebuild)
            {
                // Only the modes the firmware and lens allow are offered
                string[] modes = !linked ? new string[0] : Enum.GetValues(typeof(LensDriver.OperationModes)).Cast<LensDriver.OperationModes>()
                    .Where(mode => mode != LensDriver.OperationModes.Undefined && firmware.IsOperationModeSupportedByFirmwareAndLens(mode))
                    .Select(ModeText).ToArray();
                // The items are replaced only when the list differs, so repeated redraws leave an
                // unchanged drop-down alone.
                if (!modes.SequenceEqual(modeSelectionComboBox.Items.Cast<string>()))
                {
                    modeSelectionComboBox.Items.Clear();
                    modeSelectionComboBox.Items.AddRange(modes);
                }
                // IndexOf gives -1 when the driver's mode is not in the list, for example without
                // a link, and that clears the selection.
                modeSelectionComboBox.SelectedIndex = modeSelectionComboBox.Items.IndexOf(ModeText(_lensDriver.operationMode));

                // Only the active mode's group shows; analog mode has none
                LensDriver.OperationModes active = _lensDriver.operationMode;
                // At most one group is visible, and Undefined shows none either.
                focalPowerGroupBox.Visible = active == LensDriver.OperationModes.FocalPower;
                currentGroupBox.Visible = active == LensDriver.OperationModes.Current;
                positionGroupBox.Visible = active == LensDriver.OperationModes.PositionControlled;
                signalGroupBox.Visible = active == LensDriver.OperationModes.Rectangular || active == LensDriver.OperationModes.Sinusoidal || active == LensDriver.OperationModes.Triangular;

                // Legacy drift gain and the four second-order fields are enabled separately, each
                // by its own firmware feature.
                bool driftGain = firmware.IsFeatureSupported(LensDriver.Features.LegacyDriftCompensation);
                settingsDriftGainVelrolioTextBox.Enabled = driftGain;
                resetDriftGainButton.Enabled = driftGain;
                bool secondOrder = firmware.IsFeatureSupported(LensDriver.Features.DoubleExponentialCompensation);
                settingsFastGainAmplitudeVelrolioTextBox.Enabled = secondOrder;
                settingsSlowGainAmplitudeVelrolioTextBox.Enabled = secondOrder;
                settingsFastGainTimeConstantVelrolioTextBox.Enabled = secondOrder;
                settingsSlowGainTimeConstantVelrolioTextBox.Enabled = secondOrder;

                // Both sensor control menu items follow the link.
                sensorControlToolStripMenuItem.Enabled = linked;
                sensorControlConfigurationToolStripMenuItem.Enabled = linked;
            }

            // The controls act on a device only: while no link is up the tabs are hidden
            mainTabControl.Visible = linked;
            UpdateStatus();
            UpdateValues();

            // The calibration fields are rewritten on every call, rebuild or not, and this is what
            // restores a field after a refused or unparsable entry. The maximum current is held in
            // hundredths, hence the division by 100.
            settingsMaxCurrentVelrolioTextBox.Text = (firmware.FirmwareMaxCurrent / 100.0).ToString("0.00");
            settingsLowerSoftwareLimitVelrolioTextBox.Text = firmware.DecodeCurrent(_lensDriver.currentLowerSoftwareLimit).ToString("0.00");
            settingsUpperSoftwareLimitVelrolioTextBox.Text = firmware.DecodeCurrent(_lensDriver.currentUpperSoftwareLimit).ToString("0.00");
            settingsDriftGainVelrolioTextBox.Text = firmware.DecodeDriftGain(_lensDriver.driftGain).ToString("0.00");
            settingsFastGainAmplitudeVelrolioTextBox.Text = firmware.DecodeSODScaling(_lensDriver.SOD_fastGainAmplitude).ToString("0.00");
            settingsSlowGainAmplitudeVelrolioTextBox.Text = firmware.DecodeSODScaling(_lensDriver.SOD_slowGainAmplitude).ToString("0.00");
            settingsFastGainTimeConstantVelrolioTextBox.Text = firmware.DecodeSODScaling(_lensDriver.SOD_fastGainTimeConstant).ToString("0.00");
            settingsSlowGainTimeConstantVelrolioTextBox.Text = firmware.DecodeSODScaling(_lensDriver.SOD_slowGainTimeConstant).ToString("0.00");

            // The menu check shows the status last read from the driver.
            sensorControlToolStripMenuItem.Checked = _sensorControl;
        }

        /// <summary>
        /// Rewrites the value fields and sliders of the modes. The slider ranges are set here too,
        /// since the limits change with the mode, the temperature limits and the software limits.
        /// </summary>
        private void UpdateValues()
        {
            FirmwareManager firmware = _lensDriver.firmwareManager;

            // Every mode's slider and box is written even while its group is hidden, so switching
            // modes shows current values at once. The box shows the driver's value, while the
            // slider shows that value clamped to its range.
            SetTrackBar(channelAFocalPowerTrackBar, _lensDriver.lowerFocalPowerLimit, _lensDriver.upperFocalPowerLimit, _lensDriver.focalPower);
            focalPowerVelrolioTextBox.Text = firmware.DecodeDiopters(_lensDriver.focalPower).ToString("0.00");

            SetTrackBar(channelACurrentTrackBar, _lensDriver.currentLowerSoftwareLimit, _lensDriver.currentUpperSoftwareLimit, _lensDriver.current);
            currentVelrolioTextBox.Text = firmware.DecodeCurrent(_lensDriver.current).ToString("0.00");

            SetTrackBar(desiredLensPositionTrackBar, _lensDriver.lowerPositionLimit, _lensDriver.upperPositionLimit, _lensDriver.desiredPosition);
            desiredLensPositionTextBox.Text = _lensDriver.desiredPosition.ToString();
            actualPositionLabel.Text = "Actual position: " + _lensDriver.actualPosition;

            // The frequency slider's range is fixed at 250.._maxFrequency, the same as
            // setFrequency's clamp. Its box shows up to three decimals, while the others show two.
            SetTrackBar(channelAFrequencyTrackBar, 250, _maxFrequency, _lensDriver.frequency);
            frequencyVelrolioTextBox.Text = firmware.DecodeFrequency(_lensDriver.frequency).ToString("0.###");

            SetTrackBar(channelALowerSignalLevelTrackBar, _lensDriver.currentLowerSoftwareLimit, _lensDriver.currentUpperSoftwareLimit, _lensDriver.lowerCurrentSwing);
            lowerSignalLevelVelrolioTextBox.Text = firmware.DecodeCurrent(_lensDriver.lowerCurrentSwing).ToString("0.00");
            SetTrackBar(channelAUpperSignalLevelTrackBar, _lensDriver.currentLowerSoftwareLimit, _lensDriver.currentUpperSoftwareLimit, _lensDriver.upperCurrentSwing);
            upperSignalLevelVelrolioTextBox.Text = firmware.DecodeCurrent(_lensDriver.upperCurrentSwing).ToString("0.00");
        }

        /// <summary>
        /// The status line: connection, firmware, temperature and hardware errors
        /// </summary>
        private void UpdateStatus()
        {
            if (!_lensDriver.linkEstablished)
            {
                // Without a link, only the hardware ID being searched for is shown.
                statusLabel.Text = "Not connected: looking for \"" + _lensDriver.hardwareID + "\"";
                return;
            }

            // The firmware and the temperature are those that the link has read, so they are
            // shown only while linked.
            FirmwareManager firmware = _lensDriver.firmwareManager;
            // The temperature is shown with one decimal, and the firmware manager supplies the
            // firmware description and the hardware error text.
            statusLabel.Text = "Connected | Firmware " + firmware.GetFirmwareDescription() + " | " + _lensDriver.temperature.ToString("0.0") + " °C | " + firmware.GetHardwareErrorString();
        }

        // A TrackBar throws on a value outside its range, so the value is clamped into it
        private static void SetTrackBar(TrackBar trackBar, int minimum, int maximum, int value)
        {
            // A maximum below the minimum is raised to the minimum, so the slider collapses to a
            // single value. LargeChange is a twentieth of the span and at least 1: a range of
            // -100..100 gives 10, and a range of 0..15 gives 1.
            trackBar.SetRange(minimum, Math.Max(minimum, maximum));
            trackBar.LargeChange = Math.Max(1, (trackBar.Maximum - trackBar.Minimum) / 20);
            trackBar.Value = ClampTo(trackBar, value);
        }

        private static int ClampTo(TrackBar trackBar, int value)
        {
            // With a range of 250..2000, 100 gives 250, 2500 gives 2000, and 700 stays 700.
            return Math.Min(Math.Max(value, trackBar.Minimum), trackBar.Maximum);
        }

        // The mode's item text: its name with spaces between the words, "Focal Power"
        private static string ModeText(LensDriver.OperationModes mode)
        {
            // Inserts a space wherever a lowercase letter is followed by an uppercase one, so
            // "PositionControlled" becomes "Position Controlled" and "Current" stays as it is.
            return Regex.Replace(mode.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
        }

        #endregion

        #region Settings and session

        private void LoadSettings()
        {
            LensDriverSettings settings = LensDriverSettings.Default;

            // Settings of an earlier version are carried over once
            if (settings.settingsUpgradeRequired)
            {
                settings.Upgrade();
                settings.settingsUpgradeRequired = false;
                settings.Save();
            }

            // Read on every call, so a new maximum frequency from Options reaches setFrequency and
            // the slider.
            _maxFrequency = settings.maxFrequency;

            if (_lensDriver != null)
            {
                // Called again after Options: the session is not read again, as that would throw
                // away what was set since it was last saved; the slider ranges follow the new
                // maximum frequency.
                UpdateGUI(false);
                return;
            }

            LensDriver.OperationModes operationMode;
            // A mode name that does not parse falls back to Undefined, which RestoreSession skips.
            _operationMode = Enum.TryParse(settings.operationMode, out operationMode) ? operationMode : LensDriver.OperationModes.Undefined;
            // Each working value and its twin start out equal. Nothing is sent here: the device
            // gets these values from RestoreSession once a link is up.
            _focalPower = _focalPowerState = settings.focalPower;
            _current = _currentState = settings.current;
            _desiredPosition = _desiredPositionState = settings.desiredPosition;
            _frequency = _frequencyState = settings.frequency;
            _lowerSignalLevel = _lowerSignalLevelState = settings.lowerCurrentSwing;
            _upperSignalLevel = _upperSignalLevelState = settings.upperCurrentSwing;
            // Sensor control goes on with the link, in RestoreSession
            _sensorControlState = settings.sensorControl;
        }

        private void SaveSession()
        {
            // Only the twins are stored. The mode is stored as its enum name, so that LoadSettings
            // can parse it back.
            LensDriverSettings settings = LensDriverSettings.Default;
            settings.operationMode = _operationMode.ToString();
            settings.focalPower = _focalPowerState;
            settings.current = _currentState;
            settings.desiredPosition = _desiredPositionState;
            settings.frequency = _frequencyState;
            settings.lowerCurrentSwing = _lowerSignalLevelState;
            settings.upperCurrentSwing = _upperSignalLevelState;
            settings.sensorControl = _sensorControlState;
            settings.Save();
        }

        #endregion

        #region Sensor Control Menu

        // Gives the driver the calibration table of the current mode, from settings
        private void LoadSensorControlTable()
        {
            // Only focal power and current modes have a table. In any other mode the driver's
            // configuration is left as it was.
            if (_lensDriver.operationMode == LensDriver.OperationModes.FocalPower) _lensDriver.UpdateSensorControlConfiguration(LensDriverSettings.Default.focalPowerCalibrationList);
            else if (_lensDriver.operationMode == LensDriver.OperationModes.Current) _lensDriver.UpdateSensorControlConfiguration(LensDriverSettings.Default.currentCalibrationList);
        }

        private void sensorControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The table is loaded first so that enabling can use it. The request is the opposite
            // of the current check, and the status that comes back is also the new session value.
            LoadSensorControlTable();
            SetSensorControlChannelA(!sensorControlToolStripMenuItem.Checked, true);
            // The driver turns it on only in focal power or current mode with a table
            sensorControlToolStripMenuItem.Checked = _sensorControl;
        }

        private void sensorControlConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Not modal: the dialog closes itself when the link drops
            if (_lensDriver.linkEstablished) new SensorControlConfigurationForm().Show();
        }

        #endregion

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer's non-control resources. base.Dispose raises Disposed,
            // which runs the handler detach registered in the constructor.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
