using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TalbeLor;

namespace LensDriverController.Forms
{
    partial class LensDriverForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Designer

        // Menu and status line
        private MenuStrip menuStrip;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem showAnalogInputToolStripMenuItem;
        private ToolStripMenuItem sensorControlToolStripMenuItem;
        private ToolStripMenuItem sensorControlConfigurationToolStripMenuItem;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private Panel analogInputPanel;
        private Label analogInputLabel;
        private TabControl mainTabControl;
        private TabPage controlTabPage;
        private TabPage calibrationTabPage;

        // Control tab: the mode and one group per kind of mode
        private Label modeLabel;
        private ComboBox modeSelectionComboBox;
        private GroupBox focalPowerGroupBox;
        private VelrolioTextBox focalPowerVelrolioTextBox;
        private Button channelAFocalPowerDownButton;
        private Button channelAFocalPowerUpButton;
        private Button channelAZeroFocalPowerButton;
        private TrackBar channelAFocalPowerTrackBar;
        private GroupBox currentGroupBox;
        private VelrolioTextBox currentVelrolioTextBox;
        private Button channelACurrentDownButton;
        private Button channelACurrentUpButton;
        private Button channelAZerobutton;
        private TrackBar channelACurrentTrackBar;
        private GroupBox positionGroupBox;
        private TextBox desiredLensPositionTextBox;
        private Button desiredHallDownButton;
        private Button desiredHallUpButton;
        private Button desiredHallZerobutton;
        private TrackBar desiredLensPositionTrackBar;
        private Label actualPositionLabel;
        private GroupBox signalGroupBox;
        private Label frequencyLabel;
        private VelrolioTextBox frequencyVelrolioTextBox;
        private Button channelAFrequencyDownButton;
        private Button channelAFrequencyUpButton;
        private Button channelAFrequencyRMinimumButton;
        private TrackBar channelAFrequencyTrackBar;
        private Label lowerSignalLevelLabel;
        private VelrolioTextBox lowerSignalLevelVelrolioTextBox;
        private Button channelALowerSignalLevelDownButton;
        private Button channelALowerSignalLevelUpButton;
        private Button channelALowerSignalLevelZeroButton;
        private TrackBar channelALowerSignalLevelTrackBar;
        private Label upperSignalLevelLabel;
        private VelrolioTextBox upperSignalLevelVelrolioTextBox;
        private Button channelAUpperSignalLevelDownButton;
        private Button channelAUpperSignalLevelUpButton;
        private Button channelAUpperSignalLevelZeroButton;
        private TrackBar channelAUpperSignalLevelTrackBar;

        // Calibration tab
        private Label maxCurrentLabel;
        private VelrolioTextBox settingsMaxCurrentVelrolioTextBox;
        private Label lowerSoftwareLimitLabel;
        private VelrolioTextBox settingsLowerSoftwareLimitVelrolioTextBox;
        private Label upperSoftwareLimitLabel;
        private VelrolioTextBox settingsUpperSoftwareLimitVelrolioTextBox;
        private Label driftGainLabel;
        private VelrolioTextBox settingsDriftGainVelrolioTextBox;
        private Button resetDriftGainButton;
        private Label fastGainAmplitudeLabel;
        private VelrolioTextBox settingsFastGainAmplitudeVelrolioTextBox;
        private Label slowGainAmplitudeLabel;
        private VelrolioTextBox settingsSlowGainAmplitudeVelrolioTextBox;
        private Label fastGainTimeConstantLabel;
        private VelrolioTextBox settingsFastGainTimeConstantVelrolioTextBox;
        private Label slowGainTimeConstantLabel;
        private VelrolioTextBox settingsSlowGainTimeConstantVelrolioTextBox;
        private Button DEBUG_buttonReadAllCalibration;

        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.settingsToolStripMenuItem = new ToolStripMenuItem();
            this.optionsToolStripMenuItem = new ToolStripMenuItem();
            this.showAnalogInputToolStripMenuItem = new ToolStripMenuItem();
            this.sensorControlToolStripMenuItem = new ToolStripMenuItem();
            this.sensorControlConfigurationToolStripMenuItem = new ToolStripMenuItem();
            this.statusStrip = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.analogInputPanel = new Panel();
            this.analogInputLabel = new Label();
            this.mainTabControl = new TabControl();
            this.controlTabPage = new TabPage();
            this.calibrationTabPage = new TabPage();
            this.modeLabel = new Label();
            this.modeSelectionComboBox = new ComboBox();
            this.focalPowerGroupBox = new GroupBox();
            this.focalPowerVelrolioTextBox = new VelrolioTextBox();
            this.channelAFocalPowerDownButton = new Button();
            this.channelAFocalPowerUpButton = new Button();
            this.channelAZeroFocalPowerButton = new Button();
            this.channelAFocalPowerTrackBar = new TrackBar();
            this.currentGroupBox = new GroupBox();
            this.currentVelrolioTextBox = new VelrolioTextBox();
            this.channelACurrentDownButton = new Button();
            this.channelACurrentUpButton = new Button();
            this.channelAZerobutton = new Button();
            this.channelACurrentTrackBar = new TrackBar();
            this.positionGroupBox = new GroupBox();
            this.desiredLensPositionTextBox = new TextBox();
            this.desiredHallDownButton = new Button();
            this.desiredHallUpButton = new Button();
            this.desiredHallZerobutton = new Button();
            this.desiredLensPositionTrackBar = new TrackBar();
            this.actualPositionLabel = new Label();
            this.signalGroupBox = new GroupBox();
            this.frequencyLabel = new Label();
            this.frequencyVelrolioTextBox = new VelrolioTextBox();
            this.channelAFrequencyDownButton = new Button();
            this.channelAFrequencyUpButton = new Button();
            this.channelAFrequencyRMinimumButton = new Button();
            this.channelAFrequencyTrackBar = new TrackBar();
            this.lowerSignalLevelLabel = new Label();
            this.lowerSignalLevelVelrolioTextBox = new VelrolioTextBox();
            this.channelALowerSignalLevelDownButton = new Button();
            this.channelALowerSignalLevelUpButton = new Button();
            this.channelALowerSignalLevelZeroButton = new Button();
            this.channelALowerSignalLevelTrackBar = new TrackBar();
            this.upperSignalLevelLabel = new Label();
            this.upperSignalLevelVelrolioTextBox = new VelrolioTextBox();
            this.channelAUpperSignalLevelDownButton = new Button();
            this.channelAUpperSignalLevelUpButton = new Button();
            this.channelAUpperSignalLevelZeroButton = new Button();
            this.channelAUpperSignalLevelTrackBar = new TrackBar();
            this.maxCurrentLabel = new Label();
            this.settingsMaxCurrentVelrolioTextBox = new VelrolioTextBox();
            this.lowerSoftwareLimitLabel = new Label();
            this.settingsLowerSoftwareLimitVelrolioTextBox = new VelrolioTextBox();
            this.upperSoftwareLimitLabel = new Label();
            this.settingsUpperSoftwareLimitVelrolioTextBox = new VelrolioTextBox();
            this.driftGainLabel = new Label();
            this.settingsDriftGainVelrolioTextBox = new VelrolioTextBox();
            this.resetDriftGainButton = new Button();
            this.fastGainAmplitudeLabel = new Label();
            this.settingsFastGainAmplitudeVelrolioTextBox = new VelrolioTextBox();
            this.slowGainAmplitudeLabel = new Label();
            this.settingsSlowGainAmplitudeVelrolioTextBox = new VelrolioTextBox();
            this.fastGainTimeConstantLabel = new Label();
            this.settingsFastGainTimeConstantVelrolioTextBox = new VelrolioTextBox();
            this.slowGainTimeConstantLabel = new Label();
            this.settingsSlowGainTimeConstantVelrolioTextBox = new VelrolioTextBox();
            this.DEBUG_buttonReadAllCalibration = new Button();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.Add(this.settingsToolStripMenuItem);
            this.menuStrip.Name = "menuStrip";
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.showAnalogInputToolStripMenuItem,
            new ToolStripSeparator(),
            this.sensorControlToolStripMenuItem,
            this.sensorControlConfigurationToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "Settings";
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "Options...";
            this.optionsToolStripMenuItem.Click += new EventHandler(this.optionsToolStripMenuItem_Click);
            this.showAnalogInputToolStripMenuItem.Name = "showAnalogInputToolStripMenuItem";
            this.showAnalogInputToolStripMenuItem.Text = "Show Analog Input";
            this.showAnalogInputToolStripMenuItem.Click += new EventHandler(this.showAnalogInputToolStripMenuItem_Click);
            // The check mark is set from the driver's sensor control status, not by the click.
            this.sensorControlToolStripMenuItem.Name = "sensorControlToolStripMenuItem";
            this.sensorControlToolStripMenuItem.Text = "Sensor Control";
            this.sensorControlToolStripMenuItem.Click += new EventHandler(this.sensorControlToolStripMenuItem_Click);
            this.sensorControlConfigurationToolStripMenuItem.Name = "sensorControlConfigurationToolStripMenuItem";
            this.sensorControlConfigurationToolStripMenuItem.Text = "Sensor Control Configuration...";
            this.sensorControlConfigurationToolStripMenuItem.Click += new EventHandler(this.sensorControlConfigurationToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.Add(this.statusLabel);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.SizingGrip = false;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Spring = true;
            this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // analogInputPanel
            // 
            this.analogInputPanel.Controls.Add(this.analogInputLabel);
            this.analogInputPanel.Dock = DockStyle.Bottom;
            this.analogInputPanel.Name = "analogInputPanel";
            this.analogInputPanel.Size = new Size(600, 28);
            this.analogInputPanel.Visible = false;
            this.analogInputLabel.AutoSize = true;
            this.analogInputLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.analogInputLabel.Location = new Point(12, 6);
            this.analogInputLabel.Name = "analogInputLabel";
            this.analogInputLabel.Text = "Analog Input: -";
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.controlTabPage);
            this.mainTabControl.Controls.Add(this.calibrationTabPage);
            this.mainTabControl.Dock = DockStyle.Fill;
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.Visible = false;
            // 
            // controlTabPage
            // 
            this.controlTabPage.Controls.Add(this.modeLabel);
            this.controlTabPage.Controls.Add(this.modeSelectionComboBox);
            this.controlTabPage.Controls.Add(this.focalPowerGroupBox);
            this.controlTabPage.Controls.Add(this.currentGroupBox);
            this.controlTabPage.Controls.Add(this.positionGroupBox);
            this.controlTabPage.Controls.Add(this.signalGroupBox);
            this.controlTabPage.Name = "controlTabPage";
            this.controlTabPage.Text = "Control";
            this.controlTabPage.UseVisualStyleBackColor = true;
            this.modeLabel.AutoSize = true;
            this.modeLabel.Location = new Point(12, 16);
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.Text = "Mode:";
            this.modeSelectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.modeSelectionComboBox.Location = new Point(70, 12);
            this.modeSelectionComboBox.Name = "modeSelectionComboBox";
            this.modeSelectionComboBox.Size = new Size(180, 21);
            this.modeSelectionComboBox.DropDownClosed += new EventHandler(this.modeSelectionComboBox_DropDownClosed);
            // 
            // focalPowerGroupBox: one row of field, buttons and slider
            // 
            this.focalPowerGroupBox.Controls.Add(this.focalPowerVelrolioTextBox);
            this.focalPowerGroupBox.Controls.Add(this.channelAFocalPowerDownButton);
            this.focalPowerGroupBox.Controls.Add(this.channelAFocalPowerUpButton);
            this.focalPowerGroupBox.Controls.Add(this.channelAZeroFocalPowerButton);
            this.focalPowerGroupBox.Controls.Add(this.channelAFocalPowerTrackBar);
            this.focalPowerGroupBox.Location = new Point(12, 48);
            this.focalPowerGroupBox.Name = "focalPowerGroupBox";
            this.focalPowerGroupBox.Size = new Size(570, 75);
            this.focalPowerGroupBox.Text = "Focal Power";
            this.focalPowerGroupBox.Visible = false;
            this.focalPowerVelrolioTextBox.Location = new Point(10, 24);
            this.focalPowerVelrolioTextBox.Name = "focalPowerVelrolioTextBox";
            this.focalPowerVelrolioTextBox.Size = new Size(150, 32);
            this.focalPowerVelrolioTextBox.Unit = "dpt";
            this.focalPowerVelrolioTextBox.KeyPress += new KeyPressEventHandler(this.focalPowerVelrolioTextBox_KeyPress);
            this.channelAFocalPowerDownButton.Location = new Point(170, 26);
            this.channelAFocalPowerDownButton.Name = "channelAFocalPowerDownButton";
            this.channelAFocalPowerDownButton.Text = "-";
            this.channelAFocalPowerDownButton.Click += new EventHandler(this.channelAFocalPowerDownButton_Click);
            this.channelAFocalPowerUpButton.Location = new Point(206, 26);
            this.channelAFocalPowerUpButton.Name = "channelAFocalPowerUpButton";
            this.channelAFocalPowerUpButton.Text = "+";
            this.channelAFocalPowerUpButton.Click += new EventHandler(this.channelAFocalPowerUpButton_Click);
            this.channelAZeroFocalPowerButton.Location = new Point(242, 26);
            this.channelAZeroFocalPowerButton.Name = "channelAZeroFocalPowerButton";
            this.channelAZeroFocalPowerButton.Text = "0";
            this.channelAZeroFocalPowerButton.Click += new EventHandler(this.channelAZeroFocalPowerButton_Click);
            this.channelAFocalPowerTrackBar.Location = new Point(285, 24);
            this.channelAFocalPowerTrackBar.Name = "channelAFocalPowerTrackBar";
            this.channelAFocalPowerTrackBar.Size = new Size(275, 45);
            this.channelAFocalPowerTrackBar.Scroll += new EventHandler(this.channelAFocalPowerTrackBar_Scroll);
            // 
            // currentGroupBox
            // 
            this.currentGroupBox.Controls.Add(this.currentVelrolioTextBox);
            this.currentGroupBox.Controls.Add(this.channelACurrentDownButton);
            this.currentGroupBox.Controls.Add(this.channelACurrentUpButton);
            this.currentGroupBox.Controls.Add(this.channelAZerobutton);
            this.currentGroupBox.Controls.Add(this.channelACurrentTrackBar);
            this.currentGroupBox.Location = new Point(12, 48);
            this.currentGroupBox.Name = "currentGroupBox";
            this.currentGroupBox.Size = new Size(570, 75);
            this.currentGroupBox.Text = "Current";
            this.currentGroupBox.Visible = false;
            this.currentVelrolioTextBox.Location = new Point(10, 24);
            this.currentVelrolioTextBox.Name = "currentVelrolioTextBox";
            this.currentVelrolioTextBox.Size = new Size(150, 32);
            this.currentVelrolioTextBox.Unit = "mA";
            this.currentVelrolioTextBox.KeyPress += new KeyPressEventHandler(this.currentVelrolioTextBox_KeyPress);
            this.currentVelrolioTextBox.Leave += new EventHandler(this.currentVelrolioTextBox_Leave);
            this.channelACurrentDownButton.Location = new Point(170, 26);
            this.channelACurrentDownButton.Name = "channelACurrentDownButton";
            this.channelACurrentDownButton.Text = "-";
            this.channelACurrentDownButton.Click += new EventHandler(this.channelACurrentDownButton_Click);
            this.channelACurrentUpButton.Location = new Point(206, 26);
            this.channelACurrentUpButton.Name = "channelACurrentUpButton";
            this.channelACurrentUpButton.Text = "+";
            this.channelACurrentUpButton.Click += new EventHandler(this.channelACurrentUpButton_Click);
            this.channelAZerobutton.Location = new Point(242, 26);
            this.channelAZerobutton.Name = "channelAZerobutton";
            this.channelAZerobutton.Text = "0";
            this.channelAZerobutton.Click += new EventHandler(this.channelAZerobutton_Click);
            this.channelACurrentTrackBar.Location = new Point(285, 24);
            this.channelACurrentTrackBar.Name = "channelACurrentTrackBar";
            this.channelACurrentTrackBar.Size = new Size(275, 45);
            this.channelACurrentTrackBar.Scroll += new EventHandler(this.channelACurrentTrackBar_Scroll);
            // 
            // positionGroupBox: the desired position row and the actual position
            // 
            this.positionGroupBox.Controls.Add(this.desiredLensPositionTextBox);
            this.positionGroupBox.Controls.Add(this.desiredHallDownButton);
            this.positionGroupBox.Controls.Add(this.desiredHallUpButton);
            this.positionGroupBox.Controls.Add(this.desiredHallZerobutton);
            this.positionGroupBox.Controls.Add(this.desiredLensPositionTrackBar);
            this.positionGroupBox.Controls.Add(this.actualPositionLabel);
            this.positionGroupBox.Location = new Point(12, 48);
            this.positionGroupBox.Name = "positionGroupBox";
            this.positionGroupBox.Size = new Size(570, 100);
            this.positionGroupBox.Text = "Desired Position";
            this.positionGroupBox.Visible = false;
            this.desiredLensPositionTextBox.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.desiredLensPositionTextBox.Location = new Point(10, 28);
            this.desiredLensPositionTextBox.Name = "desiredLensPositionTextBox";
            this.desiredLensPositionTextBox.Size = new Size(150, 23);
            this.desiredLensPositionTextBox.KeyPress += new KeyPressEventHandler(this.desiredHallTextBox_KeyPress);
            this.desiredLensPositionTextBox.Leave += new EventHandler(this.desiredHallTextBox_Leave);
            this.desiredHallDownButton.Location = new Point(170, 26);
            this.desiredHallDownButton.Name = "desiredHallDownButton";
            this.desiredHallDownButton.Text = "-";
            this.desiredHallDownButton.Click += new EventHandler(this.desiredHallDownButton_Click);
            this.desiredHallUpButton.Location = new Point(206, 26);
            this.desiredHallUpButton.Name = "desiredHallUpButton";
            this.desiredHallUpButton.Text = "+";
            this.desiredHallUpButton.Click += new EventHandler(this.desiredHallUpButton_Click);
            this.desiredHallZerobutton.Location = new Point(242, 26);
            this.desiredHallZerobutton.Name = "desiredHallZerobutton";
            this.desiredHallZerobutton.Text = "0";
            this.desiredHallZerobutton.Click += new EventHandler(this.desiredHallZerobutton_Click);
            this.desiredLensPositionTrackBar.Location = new Point(285, 24);
            this.desiredLensPositionTrackBar.Name = "desiredLensPositionTrackBar";
            this.desiredLensPositionTrackBar.Size = new Size(275, 45);
            this.desiredLensPositionTrackBar.Scroll += new EventHandler(this.desiredHallTrackBar_Scroll);
            this.actualPositionLabel.AutoSize = true;
            this.actualPositionLabel.Location = new Point(10, 70);
            this.actualPositionLabel.Name = "actualPositionLabel";
            this.actualPositionLabel.Text = "Actual position:";
            // 
            // signalGroupBox: frequency and the two signal levels, one row each
            // 
            this.signalGroupBox.Controls.Add(this.frequencyLabel);
            this.signalGroupBox.Controls.Add(this.frequencyVelrolioTextBox);
            this.signalGroupBox.Controls.Add(this.channelAFrequencyDownButton);
            this.signalGroupBox.Controls.Add(this.channelAFrequencyUpButton);
            this.signalGroupBox.Controls.Add(this.channelAFrequencyRMinimumButton);
            this.signalGroupBox.Controls.Add(this.channelAFrequencyTrackBar);
            this.signalGroupBox.Controls.Add(this.lowerSignalLevelLabel);
            this.signalGroupBox.Controls.Add(this.lowerSignalLevelVelrolioTextBox);
            this.signalGroupBox.Controls.Add(this.channelALowerSignalLevelDownButton);
            this.signalGroupBox.Controls.Add(this.channelALowerSignalLevelUpButton);
            this.signalGroupBox.Controls.Add(this.channelALowerSignalLevelZeroButton);
            this.signalGroupBox.Controls.Add(this.channelALowerSignalLevelTrackBar);
            this.signalGroupBox.Controls.Add(this.upperSignalLevelLabel);
            this.signalGroupBox.Controls.Add(this.upperSignalLevelVelrolioTextBox);
            this.signalGroupBox.Controls.Add(this.channelAUpperSignalLevelDownButton);
            this.signalGroupBox.Controls.Add(this.channelAUpperSignalLevelUpButton);
            this.signalGroupBox.Controls.Add(this.channelAUpperSignalLevelZeroButton);
            this.signalGroupBox.Controls.Add(this.channelAUpperSignalLevelTrackBar);
            this.signalGroupBox.Location = new Point(12, 48);
            this.signalGroupBox.Name = "signalGroupBox";
            this.signalGroupBox.Size = new Size(570, 170);
            this.signalGroupBox.Text = "Signal";
            this.signalGroupBox.Visible = false;
            this.frequencyLabel.AutoSize = true;
            this.frequencyLabel.Location = new Point(10, 33);
            this.frequencyLabel.Name = "frequencyLabel";
            this.frequencyLabel.Text = "Frequency:";
            this.frequencyVelrolioTextBox.Location = new Point(110, 24);
            this.frequencyVelrolioTextBox.Name = "frequencyVelrolioTextBox";
            this.frequencyVelrolioTextBox.Size = new Size(120, 32);
            this.frequencyVelrolioTextBox.Unit = "Hz";
            this.frequencyVelrolioTextBox.KeyPress += new KeyPressEventHandler(this.frequencyVelrolioTextBox_KeyPress);
            this.channelAFrequencyDownButton.Location = new Point(240, 26);
            this.channelAFrequencyDownButton.Name = "channelAFrequencyDownButton";
            this.channelAFrequencyDownButton.Text = "-";
            this.channelAFrequencyDownButton.Click += new EventHandler(this.channelAFrequencyDownButton_Click);
            this.channelAFrequencyUpButton.Location = new Point(276, 26);
            this.channelAFrequencyUpButton.Name = "channelAFrequencyUpButton";
            this.channelAFrequencyUpButton.Text = "+";
            this.channelAFrequencyUpButton.Click += new EventHandler(this.channelAFrequencyUpButton_Click);
            this.channelAFrequencyRMinimumButton.Location = new Point(312, 26);
            this.channelAFrequencyRMinimumButton.Name = "channelAFrequencyRMinimumButton";
            this.channelAFrequencyRMinimumButton.Text = "Min";
            this.channelAFrequencyRMinimumButton.Click += new EventHandler(this.channelAFrequencyRMinimumButton_Click);
            this.channelAFrequencyTrackBar.Location = new Point(355, 24);
            this.channelAFrequencyTrackBar.Name = "channelAFrequencyTrackBar";
            this.channelAFrequencyTrackBar.Size = new Size(205, 45);
            this.channelAFrequencyTrackBar.Scroll += new EventHandler(this.channelAFrequencyTrackBar_Scroll);
            this.lowerSignalLevelLabel.AutoSize = true;
            this.lowerSignalLevelLabel.Location = new Point(10, 79);
            this.lowerSignalLevelLabel.Name = "lowerSignalLevelLabel";
            this.lowerSignalLevelLabel.Text = "Lower level:";
            this.lowerSignalLevelVelrolioTextBox.Location = new Point(110, 70);
            this.lowerSignalLevelVelrolioTextBox.Name = "lowerSignalLevelVelrolioTextBox";
            this.lowerSignalLevelVelrolioTextBox.Size = new Size(120, 32);
            this.lowerSignalLevelVelrolioTextBox.Unit = "mA";
            this.lowerSignalLevelVelrolioTextBox.KeyPress += new KeyPressEventHandler(this.lowerSignalLevelVelrolioTextBox_KeyPress);
            this.channelALowerSignalLevelDownButton.Location = new Point(240, 72);
            this.channelALowerSignalLevelDownButton.Name = "channelALowerSignalLevelDownButton";
            this.channelALowerSignalLevelDownButton.Text = "-";
            this.channelALowerSignalLevelDownButton.Click += new EventHandler(this.channelALowerSignalLevelDownButton_Click);
            this.channelALowerSignalLevelUpButton.Location = new Point(276, 72);
            this.channelALowerSignalLevelUpButton.Name = "channelALowerSignalLevelUpButton";
            this.channelALowerSignalLevelUpButton.Text = "+";
            this.channelALowerSignalLevelUpButton.Click += new EventHandler(this.channelALowerSignalLevelUpButton_Click);
            this.channelALowerSignalLevelZeroButton.Location = new Point(312, 72);
            this.channelALowerSignalLevelZeroButton.Name = "channelALowerSignalLevelZeroButton";
            this.channelALowerSignalLevelZeroButton.Text = "0";
            this.channelALowerSignalLevelZeroButton.Click += new EventHandler(this.channelALowerSignalLevelZeroButton_Click);
            this.channelALowerSignalLevelTrackBar.Location = new Point(355, 70);
            this.channelALowerSignalLevelTrackBar.Name = "channelALowerSignalLevelTrackBar";
            this.channelALowerSignalLevelTrackBar.Size = new Size(205, 45);
            this.channelALowerSignalLevelTrackBar.Scroll += new EventHandler(this.channelALowerSignalLeveltrackBar_Scroll);
            this.upperSignalLevelLabel.AutoSize = true;
            this.upperSignalLevelLabel.Location = new Point(10, 125);
            this.upperSignalLevelLabel.Name = "upperSignalLevelLabel";
            this.upperSignalLevelLabel.Text = "Upper level:";
            this.upperSignalLevelVelrolioTextBox.Location = new Point(110, 116);
            this.upperSignalLevelVelrolioTextBox.Name = "upperSignalLevelVelrolioTextBox";
            this.upperSignalLevelVelrolioTextBox.Size = new Size(120, 32);
            this.upperSignalLevelVelrolioTextBox.Unit = "mA";
            this.upperSignalLevelVelrolioTextBox.KeyPress += new KeyPressEventHandler(this.upperSignalLevelVelrolioTextBox_KeyPress);
            this.channelAUpperSignalLevelDownButton.Location = new Point(240, 118);
            this.channelAUpperSignalLevelDownButton.Name = "channelAUpperSignalLevelDownButton";
            this.channelAUpperSignalLevelDownButton.Text = "-";
            this.channelAUpperSignalLevelDownButton.Click += new EventHandler(this.channelAUpperSignalLevelDownButton_Click);
            this.channelAUpperSignalLevelUpButton.Location = new Point(276, 118);
            this.channelAUpperSignalLevelUpButton.Name = "channelAUpperSignalLevelUpButton";
            this.channelAUpperSignalLevelUpButton.Text = "+";
            this.channelAUpperSignalLevelUpButton.Click += new EventHandler(this.channelAUppeSignalLevelUpButton_Click);
            this.channelAUpperSignalLevelZeroButton.Location = new Point(312, 118);
            this.channelAUpperSignalLevelZeroButton.Name = "channelAUpperSignalLevelZeroButton";
            this.channelAUpperSignalLevelZeroButton.Text = "0";
            this.channelAUpperSignalLevelZeroButton.Click += new EventHandler(this.channelAUpperSignalLevelZeroButton_Click);
            this.channelAUpperSignalLevelTrackBar.Location = new Point(355, 116);
            this.channelAUpperSignalLevelTrackBar.Name = "channelAUpperSignalLevelTrackBar";
            this.channelAUpperSignalLevelTrackBar.Size = new Size(205, 45);
            this.channelAUpperSignalLevelTrackBar.Scroll += new EventHandler(this.channelAUpperSignalLevelTrackBar_Scroll);
            // 
            // calibrationTabPage: calibration on the left, second-order drift compensation on the right
            // 
            // The order added is the tab order. The maximum current field comes last: leaving it asks
            // for the password, so it is not where the focus lands first.
            this.calibrationTabPage.Controls.Add(this.DEBUG_buttonReadAllCalibration);
            this.calibrationTabPage.Controls.Add(this.lowerSoftwareLimitLabel);
            this.calibrationTabPage.Controls.Add(this.settingsLowerSoftwareLimitVelrolioTextBox);
            this.calibrationTabPage.Controls.Add(this.upperSoftwareLimitLabel);
            this.calibrationTabPage.Controls.Add(this.settingsUpperSoftwareLimitVelrolioTextBox);
            this.calibrationTabPage.Controls.Add(this.driftGainLabel);
            this.calibrationTabPage.Controls.Add(this.settingsDriftGainVelrolioTextBox);
            this.calibrationTabPage.Controls.Add(this.resetDriftGainButton);
            this.calibrationTabPage.Controls.Add(this.fastGainAmplitudeLabel);
            this.calibrationTabPage.Controls.Add(this.settingsFastGainAmplitudeVelrolioTextBox);
            this.calibrationTabPage.Controls.Add(this.slowGainAmplitudeLabel);
            this.calibrationTabPage.Controls.Add(this.settingsSlowGainAmplitudeVelrolioTextBox);
            this.calibrationTabPage.Controls.Add(this.fastGainTimeConstantLabel);
            this.calibrationTabPage.Controls.Add(this.settingsFastGainTimeConstantVelrolioTextBox);
            this.calibrationTabPage.Controls.Add(this.slowGainTimeConstantLabel);
            this.calibrationTabPage.Controls.Add(this.settingsSlowGainTimeConstantVelrolioTextBox);
            this.calibrationTabPage.Controls.Add(this.maxCurrentLabel);
            this.calibrationTabPage.Controls.Add(this.settingsMaxCurrentVelrolioTextBox);
            this.calibrationTabPage.Name = "calibrationTabPage";
            this.calibrationTabPage.Text = "Calibration";
            this.calibrationTabPage.UseVisualStyleBackColor = true;
            this.maxCurrentLabel.AutoSize = true;
            this.maxCurrentLabel.Location = new Point(12, 21);
            this.maxCurrentLabel.Name = "maxCurrentLabel";
            this.maxCurrentLabel.Text = "Max output current:";
            this.settingsMaxCurrentVelrolioTextBox.Location = new Point(140, 12);
            this.settingsMaxCurrentVelrolioTextBox.Name = "settingsMaxCurrentVelrolioTextBox";
            this.settingsMaxCurrentVelrolioTextBox.Size = new Size(110, 32);
            this.settingsMaxCurrentVelrolioTextBox.Unit = "mA";
            this.settingsMaxCurrentVelrolioTextBox.Validating += new CancelEventHandler(this.settingsMaxCurrentVelrolioTextBox_Validating);
            this.lowerSoftwareLimitLabel.AutoSize = true;
            this.lowerSoftwareLimitLabel.Location = new Point(12, 61);
            this.lowerSoftwareLimitLabel.Name = "lowerSoftwareLimitLabel";
            this.lowerSoftwareLimitLabel.Text = "Lower software limit:";
            this.settingsLowerSoftwareLimitVelrolioTextBox.Location = new Point(140, 52);
            this.settingsLowerSoftwareLimitVelrolioTextBox.Name = "settingsLowerSoftwareLimitVelrolioTextBox";
            this.settingsLowerSoftwareLimitVelrolioTextBox.Size = new Size(110, 32);
            this.settingsLowerSoftwareLimitVelrolioTextBox.Unit = "mA";
            this.settingsLowerSoftwareLimitVelrolioTextBox.Validating += new CancelEventHandler(this.settingsLowerSoftwareLimitVelrolioTextBox_Validating);
            this.upperSoftwareLimitLabel.AutoSize = true;
            this.upperSoftwareLimitLabel.Location = new Point(12, 101);
            this.upperSoftwareLimitLabel.Name = "upperSoftwareLimitLabel";
            this.upperSoftwareLimitLabel.Text = "Upper software limit:";
            this.settingsUpperSoftwareLimitVelrolioTextBox.Location = new Point(140, 92);
            this.settingsUpperSoftwareLimitVelrolioTextBox.Name = "settingsUpperSoftwareLimitVelrolioTextBox";
            this.settingsUpperSoftwareLimitVelrolioTextBox.Size = new Size(110, 32);
            this.settingsUpperSoftwareLimitVelrolioTextBox.Unit = "mA";
            this.settingsUpperSoftwareLimitVelrolioTextBox.Validating += new CancelEventHandler(this.settingsUpperSoftwareLimitVelrolioTextBox_Validating);
            this.driftGainLabel.AutoSize = true;
            this.driftGainLabel.Location = new Point(12, 141);
            this.driftGainLabel.Name = "driftGainLabel";
            this.driftGainLabel.Text = "Drift gain:";
            this.settingsDriftGainVelrolioTextBox.Location = new Point(140, 132);
            this.settingsDriftGainVelrolioTextBox.Name = "settingsDriftGainVelrolioTextBox";
            this.settingsDriftGainVelrolioTextBox.ShowUnit = VelrolioTextBox.YesNoAnswer.No;
            this.settingsDriftGainVelrolioTextBox.Size = new Size(110, 32);
            this.settingsDriftGainVelrolioTextBox.Unit = "";
            this.settingsDriftGainVelrolioTextBox.Validating += new CancelEventHandler(this.settingsDriftGainVelrolioTextBox_Validating);
            this.resetDriftGainButton.Location = new Point(140, 170);
            this.resetDriftGainButton.Name = "resetDriftGainButton";
            this.resetDriftGainButton.Size = new Size(110, 28);
            this.resetDriftGainButton.Text = "Reset Drift Gain";
            this.resetDriftGainButton.Click += new EventHandler(this.resetDriftGainButton_Click);
            this.fastGainAmplitudeLabel.AutoSize = true;
            this.fastGainAmplitudeLabel.Location = new Point(300, 21);
            this.fastGainAmplitudeLabel.Name = "fastGainAmplitudeLabel";
            this.fastGainAmplitudeLabel.Text = "Fast gain amplitude:";
            this.settingsFastGainAmplitudeVelrolioTextBox.Location = new Point(440, 12);
            this.settingsFastGainAmplitudeVelrolioTextBox.Name = "settingsFastGainAmplitudeVelrolioTextBox";
            this.settingsFastGainAmplitudeVelrolioTextBox.ShowUnit = VelrolioTextBox.YesNoAnswer.No;
            this.settingsFastGainAmplitudeVelrolioTextBox.Size = new Size(110, 32);
            this.settingsFastGainAmplitudeVelrolioTextBox.Unit = "";
            this.settingsFastGainAmplitudeVelrolioTextBox.Validating += new CancelEventHandler(this.settingsFastGainAmplitudeVelrolioTextBox_Validating);
            this.slowGainAmplitudeLabel.AutoSize = true;
            this.slowGainAmplitudeLabel.Location = new Point(300, 61);
            this.slowGainAmplitudeLabel.Name = "slowGainAmplitudeLabel";
            this.slowGainAmplitudeLabel.Text = "Slow gain amplitude:";
            this.settingsSlowGainAmplitudeVelrolioTextBox.Location = new Point(440, 52);
            this.settingsSlowGainAmplitudeVelrolioTextBox.Name = "settingsSlowGainAmplitudeVelrolioTextBox";
            this.settingsSlowGainAmplitudeVelrolioTextBox.ShowUnit = VelrolioTextBox.YesNoAnswer.No;
            this.settingsSlowGainAmplitudeVelrolioTextBox.Size = new Size(110, 32);
            this.settingsSlowGainAmplitudeVelrolioTextBox.Unit = "";
            this.settingsSlowGainAmplitudeVelrolioTextBox.Validating += new CancelEventHandler(this.settingsSlowGainAmplitudeVelrolioTextBox_Validating);
            this.fastGainTimeConstantLabel.AutoSize = true;
            this.fastGainTimeConstantLabel.Location = new Point(300, 101);
            this.fastGainTimeConstantLabel.Name = "fastGainTimeConstantLabel";
            this.fastGainTimeConstantLabel.Text = "Fast time constant:";
            this.settingsFastGainTimeConstantVelrolioTextBox.Location = new Point(440, 92);
            this.settingsFastGainTimeConstantVelrolioTextBox.Name = "settingsFastGainTimeConstantVelrolioTextBox";
            this.settingsFastGainTimeConstantVelrolioTextBox.ShowUnit = VelrolioTextBox.YesNoAnswer.No;
            this.settingsFastGainTimeConstantVelrolioTextBox.Size = new Size(110, 32);
            this.settingsFastGainTimeConstantVelrolioTextBox.Unit = "";
            this.settingsFastGainTimeConstantVelrolioTextBox.Validating += new CancelEventHandler(this.settingsFastGainTimeConstantVelrolioTextBox_Validating);
            this.slowGainTimeConstantLabel.AutoSize = true;
            this.slowGainTimeConstantLabel.Location = new Point(300, 141);
            this.slowGainTimeConstantLabel.Name = "slowGainTimeConstantLabel";
            this.slowGainTimeConstantLabel.Text = "Slow time constant:";
            this.settingsSlowGainTimeConstantVelrolioTextBox.Location = new Point(440, 132);
            this.settingsSlowGainTimeConstantVelrolioTextBox.Name = "settingsSlowGainTimeConstantVelrolioTextBox";
            this.settingsSlowGainTimeConstantVelrolioTextBox.ShowUnit = VelrolioTextBox.YesNoAnswer.No;
            this.settingsSlowGainTimeConstantVelrolioTextBox.Size = new Size(110, 32);
            this.settingsSlowGainTimeConstantVelrolioTextBox.Unit = "";
            this.settingsSlowGainTimeConstantVelrolioTextBox.Validating += new CancelEventHandler(this.settingsSlowGainTimeConstantVelrolioTextBox_Validating);
            this.DEBUG_buttonReadAllCalibration.Location = new Point(12, 222);
            this.DEBUG_buttonReadAllCalibration.Name = "DEBUG_buttonReadAllCalibration";
            this.DEBUG_buttonReadAllCalibration.Size = new Size(160, 28);
            this.DEBUG_buttonReadAllCalibration.Text = "Read All Calibration";
            this.DEBUG_buttonReadAllCalibration.Click += new EventHandler(this.DEBUG_buttonReadAllCalibration_Click);
            // 
            // Shared looks: the flat DeepSkyBlue buttons of SensorControlConfigurationForm, small
            // step buttons, and sliders without ticks (a frequency range has a million steps)
            // 
            Button[] stepButtons = new Button[] {
                this.channelAFocalPowerDownButton, this.channelAFocalPowerUpButton, this.channelAZeroFocalPowerButton,
                this.channelACurrentDownButton, this.channelACurrentUpButton, this.channelAZerobutton,
                this.desiredHallDownButton, this.desiredHallUpButton, this.desiredHallZerobutton,
                this.channelAFrequencyDownButton, this.channelAFrequencyUpButton, this.channelAFrequencyRMinimumButton,
                this.channelALowerSignalLevelDownButton, this.channelALowerSignalLevelUpButton, this.channelALowerSignalLevelZeroButton,
                this.channelAUpperSignalLevelDownButton, this.channelAUpperSignalLevelUpButton, this.channelAUpperSignalLevelZeroButton };
            foreach (Button button in stepButtons) button.Size = new Size(32, 28);
            foreach (Button button in stepButtons.Concat(new Button[] { this.resetDriftGainButton, this.DEBUG_buttonReadAllCalibration }))
            {
                button.BackColor = Color.DeepSkyBlue;
                button.FlatAppearance.BorderSize = 0;
                button.FlatStyle = FlatStyle.Flat;
                button.ForeColor = Color.White;
                button.UseVisualStyleBackColor = false;
            }
            foreach (TrackBar trackBar in new TrackBar[] {
                this.channelAFocalPowerTrackBar, this.channelACurrentTrackBar, this.desiredLensPositionTrackBar,
                this.channelAFrequencyTrackBar, this.channelALowerSignalLevelTrackBar, this.channelAUpperSignalLevelTrackBar })
            {
                trackBar.TickStyle = TickStyle.None;
            }
            // 
            // LensDriverForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(600, 370);
            // Docking goes from the last added: menu on top, status line and analog input at the
            // bottom, the tabs in what is left.
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.analogInputPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "LensDriverForm";
            this.Text = "Lens Driver Controller";
            this.FormClosing += new FormClosingEventHandler(this.LensDriverForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
