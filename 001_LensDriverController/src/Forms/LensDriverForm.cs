using System;
using System.ComponentModel;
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
        #region Form Actions

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Options options = new Options();
            options.ShowDialog();

            // The temperature limits and the device friendly name are sent after the dialog
            // closes, whatever result the dialog returned. Settings are then reloaded.
            _lensDriver.SendSetTemperatureLimitsCommand(LensDriverSettings.Default.minOperationTemperature, LensDriverSettings.Default.maxOperationTemperature);
            _lensDriver.SetLensDriverDeviceManagerFriendlyName(LensDriverSettings.Default.lensDriverHardwareID);

            LoadSettings();
        }

        private void showAnalogInputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu check mark and the panel visibility are flipped together, so they stay in
            // step.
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

        private void settingsMaxCurrentVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            // When the tab control is hidden, the handler returns before asking for a password and
            // sends nothing.
            if (!mainTabControl.Visible) return;

            // The password prompt gates every change to the maximum current. If the dialog is
            // cancelled or the password does not match, UpdateGUI(false) puts the previous value
            // back and nothing is sent.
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

            double result_;
            if (double.TryParse(settingsMaxCurrentVelrolioTextBox.Text, out result_))
            {
                // The input is clamped to 0..655 and then sent in hundredths, so 1.5 is sent as
                // 150.
                if (result_ < 0) result_ = 0;
                if (result_ > 655) result_ = 655;

                _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetMaxOutputCurrent, (short)(result_ * 100));
                // The upper and lower software limits are requested again right after the maximum
                // is set, so the limit fields show the values the device now holds.
                _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.GetUpperSoftwareLimit,0);
                _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.GetLowerSoftwareLimit,0);
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        private void settingsLowerSoftwareLimitVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsLowerSoftwareLimitVelrolioTextBox.Text, out result_))
            {
                // The new lower limit may equal the upper limit but not exceed it. Both sides are
                // compared in decoded units. For example, with an upper limit that decodes to 250,
                // entering 260 reverts the field and sends nothing.
                if (result_ > _lensDriver.firmwareManager.DecodeCurrent(_lensDriver.currentUpperSoftwareLimit)) // the software limit values are clipped and compared with the current-decoded-device-associated values
                    UpdateGUI(false); // return to previous value
                
                else // send to device
                {
                    _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetLowerSoftwareLimit, (short)_lensDriver.firmwareManager.EncodeCurrent(result_));
                    // The temperature limits from settings are sent again after each accepted
                    // software-limit change.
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
                // The new upper limit may equal the lower limit but not go below it. A value below
                // it only reverts the field.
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
                // The clamp bounds are stored as strings. Double.Parse throws a FormatException if
                // a stored bound is not a number.
                if (result_ > Double.Parse(LensDriverSettings.Default.maxDriftGainLimit))
                    result_ = Double.Parse(LensDriverSettings.Default.maxDriftGainLimit);
                else if (result_ < Double.Parse(LensDriverSettings.Default.minDriftGainLimit))
                    result_ = Double.Parse(LensDriverSettings.Default.minDriftGainLimit);

                _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetDriftGain, _lensDriver.firmwareManager.EncodeDriftGain(result_));
                // The Get command follows the Set command so the value the device accepted is read
                // back.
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
            // A reset sends the default drift gain from settings and then reads it back, the same
            // way as a typed value.
            _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetDriftGain, _lensDriver.firmwareManager.EncodeDriftGain(LensDriverSettings.Default.defaultDriftGain));
            _lensDriver.SendCalibrationCommand(FirmwareManager.CommandTypes.GetDriftGain, _lensDriver.firmwareManager.EncodeDriftGain(LensDriverSettings.Default.defaultDriftGain));
        }

        #endregion

        #region Operation Modes

        private void modeSelectionComboBox_DropDownClosed(object sender, EventArgs e)
        {
            if (modeSelectionComboBox.SelectedIndex >= 0)
            {
                // The session is saved before the mode changes, while the old mode's values are
                // still current.
                SaveSession();
                // Spaces are removed from the item text before parsing, so "Focal Power" parses as
                // FocalPower. Every item must match an enum member, or Enum.Parse throws an
                // ArgumentException.
                _operationMode = (LensDriver.OperationModes)Enum.Parse(typeof(LensDriver.OperationModes), modeSelectionComboBox.SelectedItem.ToString().Replace(" ", ""));
                _lensDriver.SendSetOperationModeCommand(_operationMode, false, true); 
            }
        }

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

            // The status is read back rather than copied from sensorControl, so the field holds
            // what the driver reports.
            _sensorControl = _lensDriver.GetSensorControlStatus();
            if (setStateVariable) _sensorControlState = _sensorControl;
        }

        private void focalPowerVelrolioTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                double result = 0;
                if (double.TryParse(focalPowerVelrolioTextBox.Text, out result))
                {
                    setFocalPower(_lensDriver.firmwareManager.DecodeDiopters(result));
                }
                else
                {
                    // When the text does not parse, the slider value is sent again, which also
                    // brings the field back in line with it.
                    setFocalPower(channelAFocalPowerTrackBar.Value);
                }
            }
        }

        public void setFocalPower(int focalPower, bool setStateVariable = true)
        {
            _focalPower = focalPower;
            if (setStateVariable) _focalPowerState = _focalPower;

            // The cast to short keeps only the low 16 bits of focalPower.
            _lensDriver.SendSetFocalPowerCommand((short)_focalPower, true);
        }

        // Slider scroll events
        private void channelAFocalPowerTrackBar_Scroll(object sender, EventArgs e)
        {
            setFocalPower(channelAFocalPowerTrackBar.Value);
        }

        private void channelAFocalPowerDownButton_Click(object sender, EventArgs e)
        {
            // Only Shift held alone counts. Shift+Ctrl gives the small step. Shift gives a step of
            // 20, and a plain click gives 2.
            if (Control.ModifierKeys == Keys.Shift)
            {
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
                // The order matters: switch to current mode, set the current to zero, switch back
                // to focal power, and then read the focal power again.
                _lensDriver.SendSetOperationModeCommand(LensDriver.OperationModes.Current, false, false);

                _lensDriver.SendSetCurrentCommand(0, false, false);

                _lensDriver.SendSetOperationModeCommand(LensDriver.OperationModes.FocalPower, false, false);
                _lensDriver.SendGetFocalPowerCommand(); // In case of second-order, retrieve updated value after setting mode to focalpower (in second-order mode, it changes anyways)
            }
            else
            {
                // A plain click sets the lower focal power limit, not zero.
                setFocalPower(_lensDriver.lowerFocalPowerLimit);
            }
        }

        public void setCurrent(int current, bool setStateVariable = true)
        {
            // Zero is exempt from clamping, so it always reaches the device. Any other value is
            // pulled into the software limits. For example, with a lower limit of 50, a request of
            // 0 sends 0, and a request of 10 sends 50.
            if (current > _lensDriver.currentUpperSoftwareLimit && current != 0) current = _lensDriver.currentUpperSoftwareLimit; else if (current < _lensDriver.currentLowerSoftwareLimit && current != 0) current = _lensDriver.currentLowerSoftwareLimit;

            _current = current;
            if (setStateVariable) _currentState = _current;

            // The value stored and sent is the clamped one, so the next up or down step starts
            // from the clamped value.
            _lensDriver.SendSetCurrentCommand((short)current, true, true);
        }

        private void currentVelrolioTextBox_Leave(object sender, EventArgs e)
        {
            // Leaving the box sends the slider value, so text typed without pressing Enter is not
            // sent.
            setCurrent(channelACurrentTrackBar.Value);
        }

        private void currentVelrolioTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                double result = 0;
                int result2 = 0;
                if (double.TryParse(currentVelrolioTextBox.Text, out result))
                {
                    // The text is entered in display units and encoded to device units before
                    // clamping.
                    result2 = (_lensDriver.firmwareManager.EncodeCurrent(result));
                    setCurrent(result2); //clipping done here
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
                // Shift gives a step of 10 device units, and a plain click gives 1.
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
            setCurrent(0);
        }

        private void channelACurrentTrackBar_Scroll(object sender, EventArgs e)
        {
            setCurrent(channelACurrentTrackBar.Value);
        }

        public void SetDesiredHall(int desiredLensPosition, bool setStateVariable = true, bool useGlobalLimits = false)
        {
            if (!useGlobalLimits)
            {
            // Without global limits, the device position limits apply, and 0 is always let
            // through. With global limits, the value is held to 0..1024.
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
            // Leaving the box shows the driver's desired position again and drops any text that
            // was not sent.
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
                    // Typed positions use the global 0..1024 range. The cast to int truncates
                    // toward zero, so 12.9 becomes 12.
                    SetDesiredHall((int)result, true, true);
                }
                else
                {
                    // The buttons and slider use the device position limits, not the global range.
                    SetDesiredHall(desiredLensPositionTrackBar.Value);
                }
            }
        }

        private void desiredHallDownButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Shift)
            {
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
            // The frequency is held to 250.._maxFrequency. The upper bound is tested first, so it
            // wins if _maxFrequency is below 250.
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
                    // The typed value is encoded before setFrequency clamps it.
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
                // Shift gives a step of 1000, and a plain click gives 10.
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
            // The lower clamp in setFrequency raises 100 to 250 before it is sent.
            setFrequency(100);
        }

        private void channelAFrequencyTrackBar_Scroll(object sender, EventArgs e)
        {
            setFrequency(channelAFrequencyTrackBar.Value);
        }

        public void setLowerCurrentSwing(int current, bool setStateVariable = true)
        {
            // This uses the same clamp as setCurrent, so zero bypasses the software limits.
            if (current > _lensDriver.currentUpperSoftwareLimit && current != 0) current = _lensDriver.currentUpperSoftwareLimit; else if (current < _lensDriver.currentLowerSoftwareLimit && current != 0) current = _lensDriver.currentLowerSoftwareLimit;

            _lowerSignalLevel = current;
            if (setStateVariable) _lowerSignalLevelState = _lowerSignalLevel;

            _lensDriver.SendSetSignalCurrentCommand((short)current, LensDriver.LimitType.Lower, true);

            // Lower limit must always be smaller or equal upper limit!
            if (current > _upperSignalLevel)
            {
                // The default setStateVariable is true here, so the upper state variable is
                // updated even when the caller passed false.
                setUpperCurrentSwing(current);
            }
        }

        private void lowerSignalLevelVelrolioTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                e.Handled = true;

                double result = 0;
                int result2 = 0;
                if (double.TryParse(lowerSignalLevelVelrolioTextBox.Text, out result))
                {
                    result2 = (_lensDriver.firmwareManager.EncodeCurrent(result));
                    // The clamp is applied in setLowerCurrentSwing after encoding.
                    setLowerCurrentSwing(result2); // Clipping done here    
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
            setLowerCurrentSwing(0);
        }

        private void channelALowerSignalLeveltrackBar_Scroll(object sender, EventArgs e)
        {
            setLowerCurrentSwing(channelALowerSignalLevelTrackBar.Value);
        }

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
                int result2 = 0;
                if (double.TryParse(upperSignalLevelVelrolioTextBox.Text, out result))
                {
                    result2 = (_lensDriver.firmwareManager.EncodeCurrent(result));
                    // The clamp and the ordering against the lower level are both applied in
                    // setUpperCurrentSwing.
                    setUpperCurrentSwing(result2);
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
            // Upper is zeroed first, which already pulls lower down to zero. The second call sends
            // zero for lower once more.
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
            // This reads back every calibration group.
            _lensDriver.ReadAllCalibration(LensDriver.CalibrationType.All);
        }

        #endregion

        #region Second Order Drift Compensation

        private void settingsFastGainAmplitudeVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsFastGainAmplitudeVelrolioTextBox.Text, out result_))
            {
                // Each drift field sends all four values. The three it does not edit are taken
                // from the driver's current values, so one field changes per send. No range clamp
                // is applied here.
                _lensDriver.SendSetSecondOrderDriftVariables(_lensDriver.firmwareManager.EncodeSODScaling(result_), _lensDriver.SOD_slowGainAmplitude, _lensDriver.SOD_fastGainTimeConstant, _lensDriver.SOD_slowGainTimeConstant);
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                // A value that does not parse shows a message and restores every field from the
                // current state.
                UpdateGUI(false);
            }
        }

        private void settingsSlowGainAmplitudeVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsSlowGainAmplitudeVelrolioTextBox.Text, out result_))
            {
                // Only the slow amplitude is replaced. The other three values come from the
                // driver's current values.
                _lensDriver.SendSetSecondOrderDriftVariables(_lensDriver.SOD_fastGainAmplitude, _lensDriver.firmwareManager.EncodeSODScaling(result_), _lensDriver.SOD_fastGainTimeConstant, _lensDriver.SOD_slowGainTimeConstant);
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        private void settingsFastGainTimeConstantVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsFastGainTimeConstantVelrolioTextBox.Text, out result_))
            {
                // Only the fast time constant is replaced. All four values go through
                // EncodeSODScaling.
                _lensDriver.SendSetSecondOrderDriftVariables(_lensDriver.SOD_fastGainAmplitude, _lensDriver.SOD_slowGainAmplitude, _lensDriver.firmwareManager.EncodeSODScaling(result_), _lensDriver.SOD_slowGainTimeConstant);
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        private void settingsSlowGainTimeConstantVelrolioTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result_;
            if (double.TryParse(settingsSlowGainTimeConstantVelrolioTextBox.Text, out result_))
            {
                // Only the slow time constant is replaced. The other three values are sent as the
                // driver currently holds them.
                _lensDriver.SendSetSecondOrderDriftVariables(_lensDriver.SOD_fastGainAmplitude, _lensDriver.SOD_slowGainAmplitude, _lensDriver.SOD_fastGainTimeConstant, _lensDriver.firmwareManager.EncodeSODScaling(result_));
            }
            else
            {
                MessageBox.Show("Please enter valid value.");
                UpdateGUI(false);
            }
        }

        #endregion

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
