using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LensDriverController.Dto;
using LensDriverController.Forms;
using LensDriverController.Logic;
using LensDriverController.Settings;
using TalbeLor;
using Xunit;
using static LensDriverController.Logic.LensDriver;

namespace LensDriverController.Tests
{
    /// <summary>
    /// The main window linked to a stand-in device, as the program starts it
    /// </summary>
    public sealed class LinkedWindow : IDisposable
    {
        /// <summary>
        /// The device the form links to at start; its Name is written into the settings below as
        /// the hardware ID.
        /// </summary>
        internal readonly StandIn Device = new StandIn("Lens Driver Test");
        internal LensDriverForm Form;
        internal LensDriver Driver;

        public LinkedWindow()
        {
            Ui.Run(() =>
            {
                // Settings go back to their defaults first, so values stored by earlier runs do
                // not reach the form; the hardware ID is then pointed at this device's name.
                LensDriverSettings.Default.Reset();
                LensDriverSettings.Default.settingsUpgradeRequired = false;
                LensDriverSettings.Default.lensDriverHardwareID = Device.Name;
                Form = new LensDriverForm();
                Form.Show();
                Driver = LensDriver.getInstance(Device.Name);
                // Waits until the driver reports the link, so every test starts linked to this
                // device.
                Ui.PumpUntil(() => Driver.linkEstablished, "the link");
            });
        }

        public void Dispose()
        {
            // The form closes first, while the device still answers.
            Ui.Run(() => Form.Close());
            Device.Dispose();
        }
    }

    public class JobTests : IClassFixture<LinkedWindow>
    {
        private readonly LinkedWindow _window;
        private StandIn Device => _window.Device;
        private LensDriver Driver => _window.Driver;
        /// <summary>
        /// Read through the fixture each time, so the Form replaced in
        /// SessionComesBackAtTheNextLink is picked up by the tests after it.
        /// </summary>
        private LensDriverForm Form => _window.Form;

        public JobTests(LinkedWindow window)
        {
            _window = window;
        }

        private void SelectMode(string item)
        {
            // Setting SelectedIndex does not raise DropDownClosed, so the handler is called by
            // name; an item not in the list gives IndexOf -1, which clears the selection.
            ComboBox modes = Ui.Get<ComboBox>(Form, "modeSelectionComboBox");
            modes.SelectedIndex = modes.Items.IndexOf(item);
            Ui.Call(Form, "modeSelectionComboBox_DropDownClosed");
        }

        private void Validate(string field, string text)
        {
            // Runs the Validating handler directly, as leaving the field would; whether the
            // handler cancels is not looked at here.
            Ui.Get<VelrolioTextBox>(Form, field).Text = text;
            Ui.Call(Form, field + "_Validating", new CancelEventArgs());
        }

        /// <summary>
        /// Runs the body linked to another stand-in device, found by its name, then links back
        /// </summary>
        private void OnOtherDevice(string name, string options, Action<StandIn> body)
        {
            using (StandIn other = new StandIn(name, options))
            {
                try
                {
                    Driver.SetLensDriverDeviceManagerFriendlyName(other.Name);
                    // The hardware ID must be the new name as well, since linkEstablished alone
                    // could still be the old link's.
                    Ui.PumpUntil(() => Driver.linkEstablished && Driver.hardwareID == other.Name, "the link to " + other.Name);
                    body(other);
                }
                finally
                {
                    // Links back even when the body fails, so the tests after it still find the
                    // fixture's device.
                    Driver.SetLensDriverDeviceManagerFriendlyName(Device.Name);
                    Ui.PumpUntil(() => Driver.linkEstablished, "the link back");
                }
            }
        }

        [Fact]
        public void ConnectsAndShowsFirmwareAndTemperature() => Ui.Run(() =>
        {
            Ui.PumpUntil(() => Ui.Get<ToolStripStatusLabel>(Form, "statusLabel").Text.Contains("25.0"), "the temperature");
            Assert.Contains("1.0.0 (123456-01-B)", Ui.Get<ToolStripStatusLabel>(Form, "statusLabel").Text);
            Assert.True(Ui.Get<TabControl>(Form, "mainTabControl").Visible);
        });

        [Fact]
        public void AnotherDeviceIsReachedByItsName() => Ui.Run(() => OnOtherDevice("Lens Driver Legacy", "--type A --version 1.8.1450.0 --lens AE000001", legacy =>
        {
            Assert.Equal("1.8.1450 (133899-00-A)", Driver.firmwareManager.GetFirmwareDescription());
            Assert.DoesNotContain("Position Controlled", Ui.Get<ComboBox>(Form, "modeSelectionComboBox").Items.Cast<string>());
            Assert.True(Ui.Get<VelrolioTextBox>(Form, "settingsDriftGainVelrolioTextBox").Enabled);
        }));

        [Fact]
        public void OptionsOkSavesTheSettings() => Ui.Run(() =>
        {
            LensDriverSettings settings = LensDriverSettings.Default;
            // Kept to be put back afterwards, as the other tests share these settings.
            double minTemperature = settings.minOperationTemperature, maxTemperature = settings.maxOperationTemperature;
            int maxFrequency = settings.maxFrequency;
            Options options = new Options();
            options.Show();
            foreach (string[] field in new[] { new[] { "hardwareIDTextBox", "Other Lens Driver" }, new[] { "minTemperatureTextBox", "5" }, new[] { "maxTemperatureTextBox", "55.5" }, new[] { "maxFrequencyTextBox", "123456" } })
                Ui.Get<TextBox>(options, field[0]).Text = field[1];
            Ui.Get<Button>(options, "okButton").PerformClick();
            options.Close();
            try
            {
                // Reload reads the stored settings back, so the asserts see what OK saved and not
                // what is held in memory.
                settings.Reload();
                Assert.Equal("Other Lens Driver", settings.lensDriverHardwareID);
                Assert.Equal(new[] { 5, 55.5 }, new[] { settings.minOperationTemperature, settings.maxOperationTemperature });
                Assert.Equal(123456, settings.maxFrequency);
            }
            finally
            {
                settings.lensDriverHardwareID = Device.Name;
                settings.minOperationTemperature = minTemperature;
                settings.maxOperationTemperature = maxTemperature;
                settings.maxFrequency = maxFrequency;
            }
        });

        [Fact]
        public void AnalogInputPanelShowsTheDeviceInput() => Ui.Run(() =>
        {
            Device.Analog = "321";
            Ui.Call(Form, "showAnalogInputToolStripMenuItem_Click");
            try
            {
                Assert.True(Ui.Get<Panel>(Form, "analogInputPanel").Visible);
                Ui.PumpUntil(() => Ui.Get<Label>(Form, "analogInputLabel").Text == "Analog Input: 321", "the analog input shown");
            }
            finally
            {
                // A second click hides the panel; the input goes back to 0 for the other tests.
                Ui.Call(Form, "showAnalogInputToolStripMenuItem_Click");
                Device.Analog = "0";
            }
            Assert.False(Ui.Get<Panel>(Form, "analogInputPanel").Visible);
        });

        [Fact]
        public void TemperatureLimitsBringTheFocalPowerLimits() => Ui.Run(() =>
        {
            Driver.lowerFocalPowerLimit = Driver.upperFocalPowerLimit = 0;
            int mark = Device.Mark();
            Driver.SendSetTemperatureLimitsCommand(20, 45);
            Device.Expect(mark, "PwTA 720 320 -> PTA 600 -400");
            Assert.Equal(-400, Driver.lowerFocalPowerLimit);
            Assert.Equal(600, Driver.upperFocalPowerLimit);
        });

        [Fact]
        public void ModeSelectionSetsTheModeAndShowsItsGroup() => Ui.Run(() =>
        {
            int mark = Device.Mark();
            SelectMode("Position Controlled");
            Device.Expect(mark, "MwHA -> MHA 1024 0");
            Assert.Equal(OperationModes.PositionControlled, Driver.operationMode);
            Assert.True(Ui.Get<GroupBox>(Form, "positionGroupBox").Visible);
            Assert.False(Ui.Get<GroupBox>(Form, "focalPowerGroupBox").Visible);
        });

        [Fact]
        public void FocalPowerReachesTheDevice() => Ui.Run(() =>
        {
            SelectMode("Focal Power");
            int mark = Device.Mark();
            // In the expected commands 1.5 goes out as 300, one up step adds 2, and the zero
            // button sends -400, which the field shows as -2.00.
            Ui.Get<VelrolioTextBox>(Form, "focalPowerVelrolioTextBox").Text = "1.5";
            Ui.Call(Form, "focalPowerVelrolioTextBox_KeyPress", new KeyPressEventArgs('\r'));
            Device.Expect(mark, "PwDA 300");
            Ui.Call(Form, "channelAFocalPowerUpButton_Click");
            Device.Expect(mark, "PwDA 302");
            Ui.Call(Form, "channelAZeroFocalPowerButton_Click");
            Device.Expect(mark, "PwDA -400");
            Assert.Equal("-2.00", Ui.Get<VelrolioTextBox>(Form, "focalPowerVelrolioTextBox").Text);
        });

        [Fact]
        public void CurrentIsHeldToTheSoftwareLimitsButZero() => Ui.Run(() =>
        {
            SelectMode("Current");
            // With limits of 2000 and 100, 3000 is cut to 2000 and 50 is raised to 100, while 0
            // goes out as 0 although it lies below the lower limit.
            Driver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetUpperSoftwareLimit, 2000);
            Driver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetLowerSoftwareLimit, 100);
            try
            {
                int mark = Device.Mark();
                Form.setCurrent(3000);
                Device.Expect(mark, "Aw 2000");
                Form.setCurrent(50);
                Device.Expect(mark, "Aw 100");
                Form.setCurrent(0);
                Device.Expect(mark, "Aw 0");
            }
            finally
            {
                Driver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetUpperSoftwareLimit, 4000);
                Driver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetLowerSoftwareLimit, -4000);
            }
        });

        [Fact]
        public void DesiredPositionMovesTheLens() => Ui.Run(() =>
        {
            SelectMode("Position Controlled");
            int mark = Device.Mark();
            Form.SetDesiredHall(300);
            Device.Expect(mark, "PwHA 300");
            Ui.PumpUntil(() => Driver.actualPosition == 300, "the lens at 300");
            Assert.Equal("Actual position: 300", Ui.Get<Label>(Form, "actualPositionLabel").Text);
        });

        [Fact]
        public void FrequencyIsHeldToItsRange() => Ui.Run(() =>
        {
            SelectMode("Sinusoidal");
            int mark = Device.Mark();
            // The minimum button sends 250, and 5000000 is cut to 1000000.
            Ui.Call(Form, "channelAFrequencyRMinimumButton_Click");
            Device.Expect(mark, "PwFA 250");
            Form.setFrequency(5000000);
            Device.Expect(mark, "PwFA 1000000");
        });

        [Fact]
        public void SwingLevelsStayOrdered() => Ui.Run(() =>
        {
            SelectMode("Rectangular");
            // With the upper swing at 500, a lower swing of 800 is written as it is and the upper
            // swing is then raised to 800, in that order, so upper is not left below lower.
            Form.setUpperCurrentSwing(500);
            int mark = Device.Mark();
            Form.setLowerCurrentSwing(800);
            Device.Expect(mark, "PwLA 800");
            Device.Expect(mark, "PwUA 800");
            Assert.Equal(800, Driver.upperCurrentSwing);
        });

        [Fact]
        public void SoftwareLimitsAndMaxCurrentAreWrittenAndReadBack() => Ui.Run(() =>
        {
            int mark = Device.Mark();
            // Max current is 20000 here; with it a field value of 100 goes out as 2047, and 2047
            // is what shows as 99.98 once the refused -250 is replaced.
            Driver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetMaxOutputCurrent, 20000);
            Device.Expect(mark, "CwMA 20000");
            Validate("settingsUpperSoftwareLimitVelrolioTextBox", "100");
            Device.Expect(mark, "CwUA 2047");
            // An upper limit below the lower one is refused and the field shows the limit again
            Validate("settingsUpperSoftwareLimitVelrolioTextBox", "-250");
            Assert.Equal("99.98", Ui.Get<VelrolioTextBox>(Form, "settingsUpperSoftwareLimitVelrolioTextBox").Text);

            Driver.firmwareManager.FirmwareMaxCurrent = 25000;
            Driver.currentUpperSoftwareLimit = 0;
            Driver.SendCalibrationCommand(FirmwareManager.CommandTypes.GetMaxOutputCurrent, 0);
            Driver.SendCalibrationCommand(FirmwareManager.CommandTypes.GetUpperSoftwareLimit, 0);
            Assert.Equal(20000, Driver.firmwareManager.FirmwareMaxCurrent);
            Assert.Equal(2047, Driver.currentUpperSoftwareLimit);

            Driver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetMaxOutputCurrent, 25000);
            Driver.SendCalibrationCommand(FirmwareManager.CommandTypes.SetUpperSoftwareLimit, 4000);
        });

        [Fact]
        public void DriftGainIsWrittenAndReset() => Ui.Run(() => OnOtherDevice("Lens Driver Drift", "--type A --version 1.9.1674.0 --lens AE000002", drift =>
        {
            int mark = drift.Mark();
            Validate("settingsDriftGainVelrolioTextBox", "1.5");
            drift.Expect(mark, "Ow 150 -> Ow 150");
            drift.Expect(mark, "Or -> Or 150");
            Ui.Call(Form, "resetDriftGainButton_Click");
            drift.Expect(mark, "Ow 100");
            Assert.Equal(100, Driver.driftGain);
        }));

        [Fact]
        public void SecondOrderParametersAreWrittenOneAtATime() => Ui.Run(() =>
        {
            Driver.SendSetSecondOrderDriftVariables(50, 25, 10, 100);
            int mark = Device.Mark();
            Validate("settingsSlowGainTimeConstantVelrolioTextBox", "1.2");
            Device.Expect(mark, "OwD 50 25 10 60 -> OD 50 25 10 60");
            Assert.Equal(60, Driver.SOD_slowGainTimeConstant);
        });

        [Fact]
        public void ReadAllCalibrationShowsTheDeviceValues() => Ui.Run(() =>
        {
            Driver.SendSetSecondOrderDriftVariables(40, 30, 20, 10);
            Driver.SOD_fastGainAmplitude = Driver.currentLowerSoftwareLimit = 0;
            Ui.Call(Form, "DEBUG_buttonReadAllCalibration_Click");
            Assert.Equal(40, Driver.SOD_fastGainAmplitude);
            Assert.Equal(-4000, Driver.currentLowerSoftwareLimit);
            Assert.Equal("0.80", Ui.Get<VelrolioTextBox>(Form, "settingsFastGainAmplitudeVelrolioTextBox").Text);
        });

        [Fact]
        public void SensorControlMapsTheAnalogInputThroughTheTable() => Ui.Run(() =>
        {
            SelectMode("Focal Power");
            // A two-point table, analog 0 to 0 and analog 1000 to 2. Analog 500 lies halfway,
            // gives 1 and is sent as 200. Analog 3000 lies past the last point and gives 400, the
            // value at 1000, instead of following the line further.
            LensDriverSettings.Default.focalPowerCalibrationList = new List<DataPoint> { new DataPoint { analogInput = 0, dataValue = 0 }, new DataPoint { analogInput = 1000, dataValue = 2 } };
            Device.Analog = "500";
            Ui.Call(Form, "sensorControlToolStripMenuItem_Click");
            try
            {
                Assert.True(Driver.GetSensorControlStatus());
                int mark = Device.Mark();
                Device.Expect(mark, "PwDA 200");
                Device.Analog = "3000";
                Device.Expect(mark, "PwDA 400");
            }
            finally
            {
                // The menu item toggles, so a second click turns sensor control off.
                Ui.Call(Form, "sensorControlToolStripMenuItem_Click");
                Device.Analog = "0";
            }
            Assert.False(Driver.GetSensorControlStatus());
        });

        [Fact]
        public void ConfigurationDialogSavesTheTableSorted() => Ui.Run(() =>
        {
            SelectMode("Current");
            SensorControlConfigurationForm dialog = new SensorControlConfigurationForm();
            dialog.Show();
            DataGridView table = Ui.Get<DataGridView>(dialog, "sensorControlDataGridView");
            table.Rows.Clear();
            // Besides the duplicate 10, one row has no number ("x"); the saved table leaves it out
            // and is sorted to 10, 20, 30 with 1, 2, 3.
            foreach (string[] row in new[] { new[] { "30", "3" }, new[] { "10", "1" }, new[] { "x", "" }, new[] { "20", "2" }, new[] { "10", "9" } })
            {
                Ui.Get<Button>(dialog, "addRowButton").PerformClick();
                table.Rows[table.Rows.Count - 1].SetValues(row);
            }
            // A duplicate analog input is refused and the table stays unsaved
            Assert.Equal(1, Ui.Dismiss(() => Ui.Get<Button>(dialog, "saveButton").PerformClick()));
            Assert.True(Ui.Get<bool>(dialog, "tableUpdated"));
            // Clearing the second 10 row lets the save go through.
            table.Rows[4].SetValues("", "");
            Ui.Get<Button>(dialog, "saveButton").PerformClick();
            // An edited cell is asked about on closing; not saving it keeps the stored table
            table.Rows[0].Cells[1].Value = "4";
            Assert.Equal(1, Ui.Dismiss(dialog.Close));

            // The stored list and the driver's sensor control table both hold the sorted rows.
            Assert.Equal(new[] { 10.0, 20.0, 30.0 }, LensDriverSettings.Default.currentCalibrationList.Select(p => p.analogInput));
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, Driver.sensorControlCalibration.Select(p => p.dataValue));
        });

        [Fact]
        public void ConfigurationDialogDeletesJustTheSelectedRow() => Ui.Run(() =>
        {
            SelectMode("Current");
            LensDriverSettings.Default.currentCalibrationList = new[] { 10, 20, 30 }.Select(analog => new DataPoint { analogInput = analog, dataValue = 1 }).ToList();
            SensorControlConfigurationForm dialog = new SensorControlConfigurationForm();
            dialog.Show();
            DataGridView table = Ui.Get<DataGridView>(dialog, "sensorControlDataGridView");
            table.ClearSelection();
            // Only the middle row is selected, so the delete leaves 10 and 30, shown with two
            // decimals.
            table.Rows[1].Selected = true;
            Ui.Get<Button>(dialog, "deleteRowButton").PerformClick();
            Assert.Equal(new[] { "10.00", "30.00" }, table.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value));
            Ui.Get<Button>(dialog, "saveButton").PerformClick();
            dialog.Close();
        });

        [Fact]
        public void SessionComesBackAtTheNextLink() => Ui.Run(() =>
        {
            SelectMode("Current");
            Form.setCurrent(1234);
            Form.Close();
            // The fixture's Form is replaced, so the tests after this one work on the new window.
            _window.Form = new LensDriverForm();
            Form.Show();
            OnOtherDevice("Lens Driver Restart", "", restarted =>
            {
                // Mark 0 checks the new device's log from its start, where the mode and then the
                // current of the closed session must appear.
                restarted.Expect(0, "MwDA");
                restarted.Expect(0, "Aw 1234");
                Assert.Equal(OperationModes.Current, Driver.operationMode);
            });
        });

        [Fact]
        public void LinkDropsWhenTheDeviceStopsAnswering() => Ui.Run(() =>
        {
            // Declared outside the body so that, after linking back, the test can check the
            // dropped link closed the dialog.
            SensorControlConfigurationForm dialog = null;
            OnOtherDevice("Lens Driver Drop", "", drop =>
            {
                dialog = new SensorControlConfigurationForm();
                dialog.Show();
                drop.Dispose();
                Ui.PumpUntil(() => !Driver.linkEstablished, "the link to drop");
                Assert.False(Ui.Get<TabControl>(Form, "mainTabControl").Visible);
            });
            Assert.True(dialog.IsDisposed);
        });
    }
}
