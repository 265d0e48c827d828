/*
 * Lets the user edit the table that maps analog input to a value for the lens driver's sensor
 * control, keeping one stored list per operation mode: focal power or current. The form listens to
 * the driver's Message event and shows the live analog input and the live focal power or current.
 * On a mode change it offers to save pending edits, then switches to the other list. A dirty flag
 * decides whether closing or switching asks to save; grid row and cell events set it, and loading
 * or a successful save clears it. saveTable parses the grid into a list sorted by analog input,
 * stores it in the settings list for the current mode and sends it to the driver.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LensDriverController.Dto;
using LensDriverController.Logic;
using TalbeLor;
using static LensDriverController.Logic.LensDriver;
using static LensDriverController.Settings.LensDriverSettings;

namespace LensDriverController.Forms
{
    public class SensorControlConfigurationForm : Form
    {
        /// <summary>
        /// The handler attached in the constructor is detached in FormClosing, so the driver's
        /// event no longer reaches this form after it closes.
        /// </summary>
        private LensDriver _lensDriver = LensDriver.getInstance(Default.lensDriverHardwareID);
        /// <summary>
        /// Names the settings list that the grid currently edits. saveTable writes to that list,
        /// and the mode-change handler compares this value with the driver's mode. If the driver is
        /// in neither mode, this keeps the enum's default value.
        /// </summary>
        private LensDriver.OperationModes calibrationListType;
        /// <summary>
        /// Dirty flag for the grid. checkTableSaved asks to save only while this is true.
        /// </summary>
        private bool tableUpdated = false;

        public SensorControlConfigurationForm()
        {
            _lensDriver.Message += new LensDriverMessageEventHandler(LensDriverMessage);  // Hook handler to lensDriver message events
            
            InitializeComponent();
            // Must run before loadTable: it sends the stored list for the current mode to the
            // driver, and loadTable then reads the driver's table.
            updateOperatingMode();
            loadTable();
        }

        // updates the GUI the respective calibration list and unit of the focal power or current operating mode
        private void updateOperatingMode()
        {
            if(_lensDriver.operationMode == LensDriver.OperationModes.FocalPower)
            {
                calibrationListType = OperationModes.FocalPower;
                valueColumn.HeaderText = "Focal Power";
                valueLabel.Text = "Focal Power: ";
                valueVelrolioTextBox.Unit = "dpt";
                // The text is formatted with two decimals because Record Entry copies it into the
                // grid and saveTable must be able to parse it back with double.Parse.
                valueVelrolioTextBox.Text = _lensDriver.firmwareManager.DecodeDiopters(_lensDriver.focalPower).ToString("0.00");
                _lensDriver.UpdateSensorControlConfiguration(Default.focalPowerCalibrationList);
                noteLabel.Visible = false;
            } else if (_lensDriver.operationMode == LensDriver.OperationModes.Current)
            {
                calibrationListType = OperationModes.Current;
                valueColumn.HeaderText = "Current";
                valueLabel.Text = "Current: ";
                valueVelrolioTextBox.Unit = "mA";
                valueVelrolioTextBox.Text = _lensDriver.firmwareManager.DecodeCurrent(_lensDriver.current).ToString("0.00");
                _lensDriver.UpdateSensorControlConfiguration(Default.currentCalibrationList);
                // The note pointing to Focal Power mode is shown only in Current mode.
                noteLabel.Visible = true;
            }
        }

        #region Lens driver message handling

        // Handles message from lens driver
        private void LensDriverMessage(object o, LensDriverMessageEventArgs e)
        {
            if (e.MessageType == EventType.Initialization)
            {
                // Close raises FormClosing, so the user may still be asked to save, and the
                // handler is detached there.
                if (!_lensDriver.linkEstablished)
                {
                    Close();
                }
            } else if (e.MessageType == EventType.Analog)
            {
                AnalogInputVelrolioTextBox.Text = _lensDriver.analog.ToString("0.00");
            } else if (e.MessageType == EventType.FocalPowerUpdate && _lensDriver.operationMode == LensDriver.OperationModes.FocalPower)
            {
                valueVelrolioTextBox.Text = _lensDriver.firmwareManager.DecodeDiopters(_lensDriver.focalPower).ToString("0.00");
            } else if (e.MessageType == EventType.CurrentUpdate && _lensDriver.operationMode == LensDriver.OperationModes.Current)
            {
                valueVelrolioTextBox.Text = _lensDriver.firmwareManager.DecodeCurrent(_lensDriver.current).ToString("0.00");
            } else if (e.MessageType == EventType.OperationModeUpdate && calibrationListType != _lensDriver.operationMode)
            {
                if (_lensDriver.operationMode == LensDriver.OperationModes.FocalPower) _lensDriver.UpdateSensorControlConfiguration(Default.focalPowerCalibrationList);
                else if (_lensDriver.operationMode == LensDriver.OperationModes.Current) _lensDriver.UpdateSensorControlConfiguration(Default.currentCalibrationList);
                // The order matters. checkTableSaved runs while calibrationListType still names
                // the old mode, so a Yes saves the grid into the old mode's list.
                // updateOperatingMode then retargets the grid and sends the new mode's list, and
                // loadTable refills the grid from the driver.
                checkTableSaved();
                updateOperatingMode();
                loadTable();
            }
        }
        #endregion Lens driver message handling

        // Saves sensor control table and updates lens driver
        private void saveTable()
        {
            List<DataPoint> sensorControlTable = new List<DataPoint>();

            double analog = 0;
            double data = 0;

            int rowCount = sensorControlDataGridView.Rows.Count;
            int count = 0;
            bool saveSuccess = true;

            // read from data grid view row by row
            for (int i = 0; (i < rowCount) && (saveSuccess); i++)
            {
                try // Read in analog input and data value from row if valid
                {
                    // EditedFormattedValue includes text from a cell still being edited, so that
                    // edit counts before it is committed. Empty or non-numeric cells make Parse
                    // throw. A non-string value makes the cast throw. Either way the row is
                    // skipped.
                    analog = double.Parse((string)sensorControlDataGridView.Rows[i].Cells[0].EditedFormattedValue);
                    data = double.Parse((string)sensorControlDataGridView.Rows[i].Cells[1].EditedFormattedValue);
                    // count only grows for rows that parse. Each of those rows is added once, so
                    // before the add the list holds count - 1 entries.
                    count += 1;
                } catch
                {
                    continue;     // skip row if unable to parse analog and data value
                }

                // Append to calibration table keeping the configuration sorted by ascending analog input
                if (sensorControlTable.Any())   // if the calibration list is not empty
                {
                    // With count - 1 entries, count - 2 is the last index, which holds the largest
                    // analog input so far. Example: rows 1, 3, 2. The list becomes [1], then [1,
                    // 3]. For 2, which is not greater than 3, the scan reaches j = 1 and inserts,
                    // giving [1, 2, 3].
                    if(analog > sensorControlTable[count - 2].analogInput)
                    {
                        sensorControlTable.Add(new DataPoint { analogInput = analog, dataValue = data });
                    } else
                    {
                        // Because the list is sorted, the scan stops at the first entry not below
                        // analog. An equal entry is a duplicate; a larger one is where the new
                        // point is inserted.
                        for (int j = 0; j < sensorControlTable.Count; j++)
                        {
                            if (analog == sensorControlTable[j].analogInput)
                            {
                                MessageBox.Show("Error: duplicate analog input found");
                                saveSuccess = false;
                                break;
                            }
                            if (analog < sensorControlTable[j].analogInput)
                            {
                                sensorControlTable.Insert(j, new DataPoint { analogInput = analog, dataValue = data });
                                break;
                            }
                        }
                    }
                } else
                {
                    sensorControlTable.Add(new DataPoint { analogInput = analog, dataValue = data });
                }
            }
            
            // update files and lens driver 
            if(saveSuccess)
            {
                if (calibrationListType == LensDriver.OperationModes.FocalPower) Default.focalPowerCalibrationList = sensorControlTable;
                else if (calibrationListType == LensDriver.OperationModes.Current) Default.currentCalibrationList = sensorControlTable;
                // An empty grid saves and sends an empty list.
                _lensDriver.UpdateSensorControlConfiguration(sensorControlTable);
            }

            // A failed save stored nothing, so the table stays unsaved
            tableUpdated = !saveSuccess;
        }

        // Loads current lens driver sensor control configuration into GUI
        private void loadTable()
        {
            // The Rows.Add calls below raise RowsAdded, which sets tableUpdated. That is why the
            // flag is reset at the end.
            sensorControlDataGridView.Rows.Clear();
            List<DataPoint> currentTable = _lensDriver.sensorControlCalibration;

            // A null table leaves the grid empty.
            if (currentTable != null)
            {
                for (int i = 0, n = currentTable.Count; i < n; i++)
                {
                    sensorControlDataGridView.Rows.Add(new Object[] { currentTable[i].analogInput.ToString("0.00"), currentTable[i].dataValue.ToString("0.00") });
                }
            }

            tableUpdated = false;
        }

        // Checks to see if the sensor control table has been saved.  If not the user is asked of they would like to save the curent table
        private void checkTableSaved()
        {
            if (tableUpdated)
            {
                DialogResult result = MessageBox.Show("Would you like to save changes to the sensor control configuration table?", "Sensor Control Configuration", MessageBoxButtons.YesNo);
                // On No, the grid keeps its edits until loadTable refills it or the form closes.
                if (result == DialogResult.Yes) saveTable();
            }
        }

        #region GUI Events

        // Saves current table
        private void saveButton_Click(object sender, EventArgs e)
        {
            saveTable();
        }

        // Close form
        private void quitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        // Adds a row with the current analog input and data value to the table
        private void recordEntryButton_Click(object sender, EventArgs e)
        {
            // Copies the displayed texts as they are. They use the same two-decimal format that
            // saveTable parses.
            sensorControlDataGridView.Rows.Add(new object[] { AnalogInputVelrolioTextBox.Text, valueVelrolioTextBox.Text });
        }

        // adds an empty row to the sensor control table
        private void addRowButton_Click(object sender, EventArgs e)
        {
            // Empty cells are skipped by saveTable until the user fills them in.
            sensorControlDataGridView.Rows.Add(new object[] { "" , "" });
        }

        // delete selected row(s) from sensor control table
        private void deleteRowButton_Click(object sender, EventArgs e)
        {
            
            // Each row once, found through the row itself: under Mono the cells of a removed row
            // keep their old index, which by then names another row
            foreach (DataGridViewRow row in sensorControlDataGridView.SelectedCells.Cast<DataGridViewCell>().Select(cell => cell.OwningRow).Distinct().ToList())
            {
                sensorControlDataGridView.Rows.Remove(row);
            }
        }

        // ask user if they would like to save table if there have been changes made
        private void SensorControlConfigurationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            checkTableSaved();
            // A new delegate for the same target and method removes the one added in the
            // constructor.
            _lensDriver.Message -= new LensDriverMessageEventHandler(LensDriverMessage);     // un-hook message handling
        }

        private void sensorControlDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Adding or removing rows marks the table as changed, as does editing a cell
            tableUpdated = true;
        }

        /// <summary>
        /// DataGridView raises this event when an edit is committed, not on each keystroke.
        /// </summary>
        private void sensorControlDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            tableUpdated = true;
        }

        private void sensorControlDataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            tableUpdated = true;
        }

        #endregion GUI Events

        #region Designer

        private IContainer components = null;

        private VelrolioTextBox valueVelrolioTextBox;
        private VelrolioTextBox AnalogInputVelrolioTextBox;
        private Label analogInputLabel;
        private Label valueLabel;
        private Button quitButton;
        private Button saveButton;
        private DataGridView sensorControlDataGridView;
        private Button recordEntryButton;
        private Button addRowButton;
        private Button deleteRowButton;
        private DataGridViewTextBoxColumn analogInputColumn;
        private DataGridViewTextBoxColumn valueColumn;
        private TableLayoutPanel tableLayoutPanel1;
        private Label noteLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has AllowUserToAddRows off, so rows come only from loadTable and the Add Row
        /// and Record Entry buttons. Its RowsAdded, RowsRemoved and CellValueChanged events are
        /// wired here to the dirty flag. The live value boxes are disabled, so they only display
        /// values. The value column's header is retitled by updateOperatingMode.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            this.valueVelrolioTextBox = new VelrolioTextBox();
            this.AnalogInputVelrolioTextBox = new VelrolioTextBox();
            this.analogInputLabel = new Label();
            this.valueLabel = new Label();
            this.quitButton = new Button();
            this.saveButton = new Button();
            this.sensorControlDataGridView = new DataGridView();
            this.analogInputColumn = new DataGridViewTextBoxColumn();
            this.valueColumn = new DataGridViewTextBoxColumn();
            this.recordEntryButton = new Button();
            this.addRowButton = new Button();
            this.deleteRowButton = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.noteLabel = new Label();
            ((ISupportInitialize)(this.sensorControlDataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // valueVelrolioTextBox
            // 
            this.valueVelrolioTextBox.ControlColorScheme = default(VelrolioTextBox.ColorScheme);
            this.valueVelrolioTextBox.Enabled = false;
            this.valueVelrolioTextBox.FontSize = 10F;
            this.valueVelrolioTextBox.Location = new Point(98, 42);
            this.valueVelrolioTextBox.Name = "valueVelrolioTextBox";
            this.valueVelrolioTextBox.SelectionStart = 0;
            this.valueVelrolioTextBox.ShowUnit = default(VelrolioTextBox.YesNoAnswer);
            this.valueVelrolioTextBox.Size = new Size(91, 32);
            this.valueVelrolioTextBox.TabIndex = 0;
            this.valueVelrolioTextBox.Unit = "";
            // 
            // AnalogInputVelrolioTextBox
            // 
            this.AnalogInputVelrolioTextBox.ControlColorScheme = default(VelrolioTextBox.ColorScheme);
            this.AnalogInputVelrolioTextBox.Enabled = false;
            this.AnalogInputVelrolioTextBox.FontSize = 10F;
            this.AnalogInputVelrolioTextBox.Location = new Point(98, 3);
            this.AnalogInputVelrolioTextBox.Name = "AnalogInputVelrolioTextBox";
            this.AnalogInputVelrolioTextBox.SelectionStart = 0;
            this.AnalogInputVelrolioTextBox.ShowUnit = default(VelrolioTextBox.YesNoAnswer);
            this.AnalogInputVelrolioTextBox.Size = new Size(91, 32);
            this.AnalogInputVelrolioTextBox.TabIndex = 0;
            this.AnalogInputVelrolioTextBox.Unit = "";
            // 
            // analogInputLabel
            // 
            this.analogInputLabel.Anchor = AnchorStyles.Left;
            this.analogInputLabel.AutoSize = true;
            this.analogInputLabel.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.analogInputLabel.Location = new Point(3, 11);
            this.analogInputLabel.Name = "analogInputLabel";
            this.analogInputLabel.Size = new Size(85, 16);
            this.analogInputLabel.TabIndex = 1;
            this.analogInputLabel.Text = "Analog Input:";
            // 
            // valueLabel
            // 
            this.valueLabel.Anchor = AnchorStyles.Left;
            this.valueLabel.AutoSize = true;
            this.valueLabel.Font = new Font("Microsoft Sans Serif", 9.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valueLabel.Location = new Point(3, 51);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new Size(46, 16);
            this.valueLabel.TabIndex = 1;
            this.valueLabel.Text = "Value:";
            // 
            // quitButton
            // 
            this.quitButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.quitButton.BackColor = Color.DeepSkyBlue;
            this.quitButton.Cursor = Cursors.Default;
            this.quitButton.DialogResult = DialogResult.Cancel;
            this.quitButton.FlatAppearance.BorderSize = 0;
            this.quitButton.FlatStyle = FlatStyle.Flat;
            this.quitButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.quitButton.ForeColor = Color.White;
            this.quitButton.Location = new Point(310, 392);
            this.quitButton.Name = "quitButton";
            this.quitButton.Size = new Size(113, 28);
            this.quitButton.TabIndex = 9;
            this.quitButton.Text = "Quit";
            this.quitButton.UseVisualStyleBackColor = false;
            this.quitButton.Click += new EventHandler(this.quitButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.saveButton.BackColor = Color.DeepSkyBlue;
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatStyle = FlatStyle.Flat;
            this.saveButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.saveButton.ForeColor = Color.White;
            this.saveButton.Location = new Point(310, 358);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(113, 28);
            this.saveButton.TabIndex = 8;
            this.saveButton.Text = "Save Table";
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // sensorControlDataGridView
            // 
            this.sensorControlDataGridView.AllowUserToAddRows = false;
            this.sensorControlDataGridView.AllowUserToOrderColumns = true;
            this.sensorControlDataGridView.BackgroundColor = SystemColors.ButtonHighlight;
            this.sensorControlDataGridView.BorderStyle = BorderStyle.None;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyle.BackColor = Color.WhiteSmoke;
            columnHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeaderStyle.ForeColor = Color.Black;
            columnHeaderStyle.SelectionBackColor = Color.DeepSkyBlue;
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.sensorControlDataGridView.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.sensorControlDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sensorControlDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.analogInputColumn,
            this.valueColumn});
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = Color.DeepSkyBlue;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.sensorControlDataGridView.DefaultCellStyle = defaultCellStyle;
            this.sensorControlDataGridView.EnableHeadersVisualStyles = false;
            this.sensorControlDataGridView.Location = new Point(17, 97);
            this.sensorControlDataGridView.Name = "sensorControlDataGridView";
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = Color.WhiteSmoke;
            rowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeaderStyle.ForeColor = Color.Black;
            rowHeaderStyle.SelectionBackColor = Color.DeepSkyBlue;
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.sensorControlDataGridView.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.sensorControlDataGridView.Size = new Size(287, 289);
            this.sensorControlDataGridView.TabIndex = 10;
            this.sensorControlDataGridView.RowsAdded += new DataGridViewRowsAddedEventHandler(this.sensorControlDataGridView_RowsAdded);
            this.sensorControlDataGridView.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.sensorControlDataGridView_RowsRemoved);
            this.sensorControlDataGridView.CellValueChanged += new DataGridViewCellEventHandler(this.sensorControlDataGridView_CellValueChanged);
            // 
            // analogInputColumn
            // 
            this.analogInputColumn.HeaderText = "Analog Input";
            this.analogInputColumn.Name = "analogInputColumn";
            this.analogInputColumn.Width = 120;
            // 
            // valueColumn
            // 
            this.valueColumn.HeaderText = "Value";
            this.valueColumn.Name = "valueColumn";
            this.valueColumn.Width = 120;
            // 
            // recordEntryButton
            // 
            this.recordEntryButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.recordEntryButton.BackColor = Color.DeepSkyBlue;
            this.recordEntryButton.FlatAppearance.BorderSize = 0;
            this.recordEntryButton.FlatStyle = FlatStyle.Flat;
            this.recordEntryButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.recordEntryButton.ForeColor = Color.White;
            this.recordEntryButton.Location = new Point(310, 97);
            this.recordEntryButton.Name = "recordEntryButton";
            this.recordEntryButton.Size = new Size(113, 28);
            this.recordEntryButton.TabIndex = 11;
            this.recordEntryButton.Text = "Record Entry";
            this.recordEntryButton.UseVisualStyleBackColor = false;
            this.recordEntryButton.Click += new EventHandler(this.recordEntryButton_Click);
            // 
            // addRowButton
            // 
            this.addRowButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.addRowButton.BackColor = Color.DeepSkyBlue;
            this.addRowButton.FlatAppearance.BorderSize = 0;
            this.addRowButton.FlatStyle = FlatStyle.Flat;
            this.addRowButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.addRowButton.ForeColor = Color.White;
            this.addRowButton.Location = new Point(310, 131);
            this.addRowButton.Name = "addRowButton";
            this.addRowButton.Size = new Size(113, 28);
            this.addRowButton.TabIndex = 12;
            this.addRowButton.Text = "Add Row";
            this.addRowButton.UseVisualStyleBackColor = false;
            this.addRowButton.Click += new EventHandler(this.addRowButton_Click);
            // 
            // deleteRowButton
            // 
            this.deleteRowButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.deleteRowButton.BackColor = Color.DeepSkyBlue;
            this.deleteRowButton.FlatAppearance.BorderSize = 0;
            this.deleteRowButton.FlatStyle = FlatStyle.Flat;
            this.deleteRowButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.deleteRowButton.ForeColor = Color.White;
            this.deleteRowButton.Location = new Point(310, 165);
            this.deleteRowButton.Name = "deleteRowButton";
            this.deleteRowButton.Size = new Size(113, 28);
            this.deleteRowButton.TabIndex = 13;
            this.deleteRowButton.Text = "Delete Row";
            this.deleteRowButton.UseVisualStyleBackColor = false;
            this.deleteRowButton.Click += new EventHandler(this.deleteRowButton_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 48.83721F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 51.16279F));
            this.tableLayoutPanel1.Controls.Add(this.AnalogInputVelrolioTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.valueVelrolioTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.valueLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.analogInputLabel, 0, 0);
            this.tableLayoutPanel1.Location = new Point(17, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(195, 79);
            this.tableLayoutPanel1.TabIndex = 14;
            // 
            // noteLabel
            // 
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new Point(12, 400);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new Size(288, 26);
            this.noteLabel.TabIndex = 15;
            this.noteLabel.Text = "Sensor control can also be configured in Focal Power mode\r\n\r\n";
            // 
            // SensorControlConfigurationForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(435, 434);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.deleteRowButton);
            this.Controls.Add(this.addRowButton);
            this.Controls.Add(this.recordEntryButton);
            this.Controls.Add(this.quitButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.sensorControlDataGridView);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SensorControlConfigurationForm";
            this.ShowIcon = false;
            this.Text = "Sensor Control Configuration";
            this.FormClosing += new FormClosingEventHandler(this.SensorControlConfigurationForm_FormClosing);
            ((ISupportInitialize)(this.sensorControlDataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer

    }
}
