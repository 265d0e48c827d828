/*
 * Keeps one connection to a lens driver on a serial port and mirrors the device's state in public
 * fields. A WinForms timer ticks ten times a second. While there is no link it tries to connect
 * once a second; otherwise it reads the analog input every tick, the actual position in
 * position-controlled mode, and temperature and status once a second. Connect finds the port, does
 * the handshake, and reads the firmware identity, serial numbers, available values and calibration
 * before raising Initialization. Every exchange goes through Request, which frames the command
 * with a checksum and checks the reply's checksum. The public commands go through Send, which
 * drops the link on port errors so the timer reconnects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using LensDriverController.Dto;
using static LensDriverController.Logic.FirmwareManager;

namespace LensDriverController.Logic
{
    /// <summary>
    /// The lens driver on its virtual serial port: one shared instance that connects, polls and
    /// sends the commands of the forms, and reports each change with a message on the UI thread.
    /// </summary>
    public class LensDriver
    {
        public enum OperationModes
        {
            Undefined,
            Analog,
            Current,
            FocalPower,
            Rectangular,
            Sinusoidal,
            Triangular,
            PositionControlled
        }

        public enum Features
        {
            LegacyDriftCompensation,
            DoubleExponentialCompensation
        }

        public enum LimitType
        {
            Upper,
            Lower
        }

        public enum CalibrationType
        {
            All
        }

        /// <summary>
        /// Tells listeners which group of fields changed. Initialization is raised both after a
        /// successful connect and on disconnect, so listeners must check linkEstablished.
        /// </summary>
        public enum EventType
        {
            Initialization,
            Analog,
            FocalPowerUpdate,
            CurrentUpdate,
            OperationModeUpdate,
            PositionUpdate,
            FrequencyUpdate,
            SignalLevelUpdate,
            CalibrationUpdate,
            TemperatureUpdate,
            SensorControlUpdate
        }

        /// <summary>
        /// Created lazily by getInstance without locking; the polling timer runs on the UI thread.
        /// </summary>
        private static LensDriver _instance;

        /// <summary>
        /// The one shared instance; the hardware ID names the device on its first call
        /// </summary>
        public static LensDriver getInstance(string hardwareID)
        {
            // Later calls ignore their hardwareID; a new name has to go through
            // SetLensDriverDeviceManagerFriendlyName.
            if (_instance == null) _instance = new LensDriver(hardwareID);
            return _instance;
        }

        /// <summary>
        /// Raised synchronously on the calling thread; polling raises it from the timer tick on the
        /// UI thread.
        /// </summary>
        public event LensDriverMessageEventHandler Message;

        /// <summary>
        /// Replaced with a fresh instance on each Connect, so firmware data from an earlier device
        /// does not carry over.
        /// </summary>
        public FirmwareManager firmwareManager = new FirmwareManager();
        public bool linkEstablished;
        public string hardwareID;
        public string lensSerialNumber = string.Empty;
        public string driverSerialNumber = string.Empty;

        public OperationModes operationMode = OperationModes.Undefined;
        public int focalPower;
        public int current;
        public int desiredPosition;
        public int actualPosition;
        public int frequency;
        public int lowerCurrentSwing;
        public int upperCurrentSwing;
        public double analog;
        public double temperature;

        public int upperFocalPowerLimit;
        public int lowerFocalPowerLimit;
        /// <summary>
        /// Starts at 1024, the top of the whole position range, with the lower limit at 0. Both are
        /// replaced by the limits in a PositionControlled mode reply.
        /// </summary>
        public int upperPositionLimit = 1024;
        public int lowerPositionLimit;

        public int currentUpperSoftwareLimit;
        public int currentLowerSoftwareLimit;
        public int driftGain;
        public int SOD_fastGainAmplitude;
        public int SOD_slowGainAmplitude;
        public int SOD_fastGainTimeConstant;
        public int SOD_slowGainTimeConstant;

        /// <summary>
        /// ApplySensorControl takes the first point whose analogInput is at least the reading, so
        /// the points must be in ascending analogInput order.
        /// </summary>
        public List<DataPoint> sensorControlCalibration = new List<DataPoint>();
        private bool _sensorControl;

        private SerialPort _port;
        private readonly CRC16IBM _crc = new CRC16IBM();
        /// <summary>
        /// A WinForms timer, whose Tick runs on the UI thread, so polling never overlaps with calls
        /// from the forms and port exchanges stay in order.
        /// </summary>
        private readonly Timer _timer = new Timer();
        /// <summary>
        /// Counts ticks since start; taken modulo TicksPerSecond, it picks the jobs that run once a
        /// second.
        /// </summary>
        private int _ticks;
        private const int TicksPerSecond = 10;

        private LensDriver(string mHardwareID)
        {
            hardwareID = mHardwareID;
            // 100 ms interval. The timer starts here, so the first connection attempt comes on
            // tick 1, since 1 % 10 == 1.
            _timer.Interval = 1000 / TicksPerSecond;
            _timer.Tick += Poll;
            _timer.Start();
        }

        private void RaiseMessage(EventType eventType)
        {
            Message?.Invoke(this, new LensDriverMessageEventArgs(eventType));
        }

        #region Connection

        /// <summary>
        /// Uses another device name; connects again if the name changed or no link is up
        /// </summary>
        public void SetLensDriverDeviceManagerFriendlyName(string name)
        {
            // Same name with a live link: nothing to do. Same name without a link still connects,
            // at once rather than at the next once-a-second tick.
            if (name == hardwareID && linkEstablished) return;
            hardwareID = name;
            if (linkEstablished) Disconnect();
            Connect();
        }

        /// <summary>
        /// The port whose device shows the hardware ID: a COM port found through WMI on Windows,
        /// else an entry of /dev/serial/by-id (spaces written as underscores). Null if none.
        /// </summary>
        private string FindPortName()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_PnPEntity"))
                {
                    foreach (ManagementObject device in searcher.Get())
                    {
                        string name = device["Name"] as string;
                        // Serial ports show up in PnP names ending in "(COMn)". A name ending in
                        // "(COM5)" gives COM5, provided it also contains the hardware ID.
                        Match port = name == null ? Match.Empty : Regex.Match(name, @"\((COM\d+)\)$");
                        if (port.Success && name.Contains(hardwareID)) return port.Groups[1].Value;
                    }
                }
                return null;
            }

            const string byId = "/dev/serial/by-id";
            if (!Directory.Exists(byId)) return null;
            // The first matching file wins, and its full path is used as the port name. For
            // example, the ID "Lens Driver" matches a file name that contains "Lens_Driver".
            return Directory.GetFiles(byId).FirstOrDefault(f => Path.GetFileName(f).Contains(hardwareID.Replace(' ', '_')));
        }

        private void Connect()
        {
            try
            {
                string portName = FindPortName();
                if (portName == null) return;

                // 115200 baud, 8N1. With 500 ms timeouts a silent device throws TimeoutException
                // instead of blocking the UI thread.
                _port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
                _port.ReadTimeout = 500;
                _port.WriteTimeout = 500;
                _port.Open();
                // Stale bytes would shift every later reply, because replies are read by fixed
                // length.
                _port.DiscardInBuffer();

                firmwareManager = new FirmwareManager();
                // The handshake is written as plain text with no checksum. Its reply must be
                // exactly "Ready\r\n", read as the handshake's response length.
                _port.Write(CommandTypes.Handshake.SendCommandIdentifier);
                if (Encoding.ASCII.GetString(Read(CommandTypes.Handshake.ResponseLength)) != "Ready\r\n") throw new IOException("No handshake");

                byte[] reply = Request(CommandTypes.GetFirmwareVersion);
                // Version reply: bytes 1 and 2 are single bytes, then two big-endian 16-bit fields
                // start at bytes 3 and 5.
                firmwareManager.ActiveFirmwareVersion = new FirmwareVersion(reply[1], reply[2], ReadInt16(reply, 3), ReadInt16(reply, 5));

                reply = Request(CommandTypes.GetFirmwareType);
                // Request returns null for an error reply.
                if (reply == null)
                {
                    // Old firmware has no type command
                    firmwareManager.SetDefaultFirmwareConfiguration();
                }
                else
                {
                    firmwareManager.ActiveFirmwareTypeDescriptor = firmwareManager.ParseFirmwareType(reply[1]);
                    // The branch is formatted with two digits, so byte 3 gives "03". An error
                    // reply here gives null, the index throws, and the catch turns that into no
                    // link.
                    firmwareManager.ActiveFirmwareBranch = Request(CommandTypes.GetFirmwareBranch)[1].ToString("00");
                    reply = Request(CommandTypes.GetFirmwarePartNumber);
                    // A 24-bit big-endian part number: bytes 0x01, 0x02, 0x03 give 0x010203 =
                    // 66051.
                    firmwareManager.ActiveFirmwarePartNumber = (reply[1] << 16) | (reply[2] << 8) | reply[3];
                }

                reply = Request(CommandTypes.GetLensSerialNumber);
                // Eight ASCII characters after the one identifier byte; the driver serial number
                // below starts one byte later.
                lensSerialNumber = reply == null ? string.Empty : Encoding.ASCII.GetString(reply, 1, 8);
                // The lens identification is the first two characters only when both are letters,
                // so "AB123456" gives "AB". A leading digit or an empty serial clears it.
                if (lensSerialNumber.Length >= 2 && char.IsLetter(lensSerialNumber[0]) && char.IsLetter(lensSerialNumber[1]))
                    firmwareManager.ActiveLensIdentification = lensSerialNumber.Substring(0, 2);
                else
                    firmwareManager.SetEmptyLensIdentification();

                reply = Request(CommandTypes.GetDriverSerialNumber);
                driverSerialNumber = reply == null ? string.Empty : Encoding.ASCII.GetString(reply, 2, 8);

                // Firmware marked unsupported fails at once; otherwise compatibility mode is tried
                // once before giving up. Both throws land in the catch and close the port.
                if (firmwareManager.IsFirmwareUnsupported()) throw new NotSupportedException();
                if (!firmwareManager.IsFirmawareVersionAndTypeSupported()) firmwareManager.SetCompatibilityMode(true);
                if (!firmwareManager.IsFirmawareVersionAndTypeSupported()) throw new NotSupportedException();

                // The mode is unknown until a form sets it, so polling reads no position and
                // sensor control stays off until it is enabled again.
                operationMode = OperationModes.Undefined;
                _sensorControl = false;
                // Set before the reads below because SendCalibrationCommand and Send do nothing
                // without a link; a failure in them clears it again.
                linkEstablished = true;
                if (firmwareManager.IsCommandSupported(CommandTypes.GetStatus)) ReadStatus();
                foreach (var value in new[] { new { Value = LensValues.Position, Command = CommandTypes.GetActualPosition },
                                              new { Value = LensValues.Temperature, Command = CommandTypes.GetTemperatureA },
                                              new { Value = LensValues.TemperatureB, Command = CommandTypes.GetTemperatureB } })
                {
                    // A value counts as available only if its command is supported and its first
                    // request gets no error reply. ReadTemperature and Poll check these flags
                    // later.
                    firmwareManager.SetLensValueAvailableState(value.Value, firmwareManager.IsCommandSupported(value.Command) && Request(value.Command) != null);
                }

                ReadTemperature();
                // Sent as the forms send, so a failure here drops the link
                ReadAllCalibration(CalibrationType.All);
                // Send has already called Disconnect, which raised Initialization for the lost
                // link, so no second message is sent.
                if (!linkEstablished) return;
            }
            catch (Exception)
            {
                // No device, no answer, a refused read or firmware that is not supported: no link
                ClosePort();
                return;
            }
            // Initialization with linkEstablished true tells the forms that the fields are filled.
            RaiseMessage(EventType.Initialization);
        }

        private void ClosePort()
        {
            // Disposing closes the port, so a later Connect can open the same port name.
            if (_port != null) _port.Dispose();
            _port = null;
            linkEstablished = false;
        }

        /// <summary>
        /// Drops the link after a timeout or an I/O error; the timer connects again
        /// </summary>
        private void Disconnect()
        {
            ClosePort();
            RaiseMessage(EventType.Initialization);
        }

        private void Poll(object sender, EventArgs e)
        {
            _ticks++;
            if (!linkEstablished)
            {
                // Connection attempts come at ticks 1, 11, 21 and so on, once a second, and each
                // attempt can block for up to the read timeouts.
                if (_ticks % TicksPerSecond == 1) Connect();
                return;
            }

            try
            {
                byte[] reply = Request(CommandTypes.GetAnalogInput);
                if (reply != null)
                {
                    // Read as unsigned 16-bit at byte 3, so 0xFFFF gives 65535, not -1.
                    analog = ReadUInt16(reply, 3);
                    RaiseMessage(EventType.Analog);
                    // Sensor control follows every analog reading, ten times a second.
                    if (_sensorControl) ApplySensorControl();
                }

                if (operationMode == OperationModes.PositionControlled && firmwareManager.IsValueAvailable(LensValues.Position))
                {
                    reply = Request(CommandTypes.GetActualPosition);
                    if (reply != null) actualPosition = ReadInt16(reply, 3);
                    // Raised even after an error reply, in which case actualPosition keeps its old
                    // value.
                    RaiseMessage(EventType.PositionUpdate);
                }

                // Ticks 10, 20 and so on: temperature and status once a second, after the per-tick
                // reads.
                if (_ticks % TicksPerSecond == 0)
                {
                    ReadTemperature();
                    if (firmwareManager.IsCommandSupported(CommandTypes.GetStatus)) ReadStatus();
                }
            }
            catch (Exception ex) when (ex is IOException || ex is TimeoutException || ex is InvalidOperationException)
            {
                // Only port failures drop the link; the timer tries again at the next tick where
                // _ticks % 10 == 1.
                Disconnect();
            }
        }

        private void ReadTemperature()
        {
            byte[] reply = null;
            // Uses the newer command if the value was found available at connect, else the legacy
            // command if the firmware has it. With neither, or with an error reply, the
            // temperature stays unchanged.
            if (firmwareManager.IsValueAvailable(LensValues.Temperature))
                reply = Request(CommandTypes.GetTemperatureA);
            else if (firmwareManager.IsCommandSupported(CommandTypes.GetTemperatureLegacyA))
                reply = Request(CommandTypes.GetTemperatureLegacyA);
            if (reply == null) return;

            // TA's value follows its two identifier letters, TCA's its three
            temperature = firmwareManager.DecodeTemperature(ReadInt16(reply, reply[1] == 'A' ? 2 : 3));
            RaiseMessage(EventType.TemperatureUpdate);
        }

        private void ReadStatus()
        {
            byte[] reply = Request(CommandTypes.GetStatus);
            // Four bytes, big-endian, form the 32-bit status word, so 00 00 01 05 gives 0x105.
            if (reply != null) firmwareManager.SetStatusInformation((uint)((reply[1] << 24) | (reply[2] << 16) | (reply[3] << 8) | reply[4]));
        }

        #endregion

        #region Wire protocol

        /// <summary>
        /// Sends a command with its big-endian arguments and its checksum, and reads its reply:
        /// the reply's bytes, or null when the device answers with an error
        /// </summary>
        private byte[] Request(CommandTypes command, params byte[] arguments)
        {
            // Throws rather than returning null, so null keeps meaning an error reply or a command
            // without a reply.
            if (_port == null) throw new InvalidOperationException("No link");

            // The frame is the ASCII identifier, then the arguments, then the checksum bytes of
            // everything before them.
            List<byte> frame = Encoding.ASCII.GetBytes(command.SendCommandIdentifier).Concat(arguments).ToList();
            frame.AddRange(_crc.ComputeChecksumBytes(frame.ToArray()));
            _port.Write(frame.ToArray(), 0, frame.Count);
            // Commands without a reply return here, so null from them does not mean an error.
            if (command.ResponseLength == 0) return null;

            // An 'E' first byte marks an error reply, whose length differs from the command's, so
            // the rest is read by the error length.
            byte[] first = Read(1);
            bool error = first[0] == 'E';
            byte[] reply = first.Concat(Read((error ? CommandTypes.ErrorCommand.ResponseLength : command.ResponseLength) - 1)).ToArray();

            // The checksum covers everything but the last four bytes and is compared with the next
            // two; the final two bytes are not checked. For example, a 9-byte reply gives 5 data
            // bytes, checked against bytes 5 and 6.
            byte[] data = reply.Take(reply.Length - 4).ToArray();
            // The IOException is turned into a disconnect by Send and by Poll.
            if (!_crc.ComputeChecksumBytes(data).SequenceEqual(reply.Skip(data.Length).Take(2))) throw new IOException("Checksum error");
            if (!error) return reply;

            // Byte 1 of the error reply goes into the firmware manager's error state before null
            // is returned.
            firmwareManager.SetErrorByte(reply[1]);
            return null;
        }

        private byte[] Read(int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                // SerialPort.Read returns what has arrived, which can be fewer bytes than asked,
                // so the loop keeps reading. A device that stays silent throws TimeoutException
                // after 500 ms.
                int received = _port.Read(buffer, read, count - read);
                // Nothing to read while the line is ready: the device has gone
                if (received == 0) throw new IOException("Line closed");
                read += received;
            }
            return buffer;
        }

        private static byte[] Int16Bytes(int value)
        {
            // Big-endian, and only the low 16 bits are kept, so 300 gives 0x01, 0x2C.
            return new[] { (byte)(value >> 8), (byte)value };
        }

        private static short ReadInt16(byte[] reply, int index)
        {
            // Signed: 0xFF 0xFE gives -2.
            return (short)((reply[index] << 8) | reply[index + 1]);
        }

        private static ushort ReadUInt16(byte[] reply, int index)
        {
            // Reinterprets the signed read, so 0xFF 0xFE gives 65534.
            return (ushort)ReadInt16(reply, index);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Sets the operation mode. Sensor control stays on only when keepSensorControl is set and
        /// the new mode is focal power or current. With update, the mode and the limits its reply
        /// carries are kept and OperationModeUpdate is raised.
        /// </summary>
        public void SendSetOperationModeCommand(OperationModes mode, bool keepSensorControl, bool update)
        {
            // The message for turning sensor control off is raised only when update is set.
            if (_sensorControl && (!keepSensorControl || (mode != OperationModes.FocalPower && mode != OperationModes.Current))) DisableSensorControl(update);

            CommandTypes command;
            switch (mode)
            {
                case OperationModes.Analog: command = CommandTypes.SetAnalogMode; break;
                case OperationModes.Current: command = CommandTypes.SetCurrentMode; break;
                case OperationModes.FocalPower: command = CommandTypes.SetFocalPowerMode; break;
                case OperationModes.Rectangular: command = CommandTypes.SetRectangularMode; break;
                case OperationModes.Sinusoidal: command = CommandTypes.SetSinusoidalMode; break;
                case OperationModes.Triangular: command = CommandTypes.SetTriangularMode; break;
                case OperationModes.PositionControlled: command = CommandTypes.SetPositionControlledMode; break;
                // Undefined sends nothing and changes nothing.
                default: return;
            }

            byte[] reply = Send(command);
            // An error reply, a lost link or update set to false leaves the stored mode as it was.
            if (!update || reply == null) return;

            operationMode = mode;
            if (mode == OperationModes.FocalPower)
            {
                // The limits in a mode reply are signed 16-bit values: upper at bytes 3-4, lower
                // at bytes 5-6.
                upperFocalPowerLimit = ReadInt16(reply, 3);
                lowerFocalPowerLimit = ReadInt16(reply, 5);
            }
            else if (mode == OperationModes.PositionControlled)
            {
                upperPositionLimit = ReadInt16(reply, 3);
                lowerPositionLimit = ReadInt16(reply, 5);
            }
            RaiseMessage(EventType.OperationModeUpdate);
        }

        /// <summary>
        /// Sends the temperature range the lens works in; the reply carries the focal power limits
        /// </summary>
        public void SendSetTemperatureLimitsCommand(double minTemperature, double maxTemperature)
        {
            // Maximum first, then minimum; each is a 16-bit encoded temperature, four argument
            // bytes in all.
            byte[] reply = Send(CommandTypes.SetTemperatureLimits, Int16Bytes(firmwareManager.EncodeTemperature(maxTemperature)).Concat(Int16Bytes(firmwareManager.EncodeTemperature(minTemperature))).ToArray());
            if (reply == null) return;

            upperFocalPowerLimit = ReadInt16(reply, 3);
            lowerFocalPowerLimit = ReadInt16(reply, 5);
            RaiseMessage(EventType.FocalPowerUpdate);
        }

        public void SendSetFocalPowerCommand(short focalPowerValue, bool update)
        {
            // The value is stored and announced whatever Send returned, since this command's reply
            // is not checked.
            Send(CommandTypes.SetFocalPower, Int16Bytes(focalPowerValue));
            if (!update) return;
            focalPower = focalPowerValue;
            RaiseMessage(EventType.FocalPowerUpdate);
        }

        public void SendGetFocalPowerCommand()
        {
            byte[] reply = Send(CommandTypes.GetFocalPower);
            if (reply == null) return;
            // The value sits at byte 2, one byte earlier than the limits in a mode reply.
            focalPower = ReadInt16(reply, 2);
            RaiseMessage(EventType.FocalPowerUpdate);
        }

        /// <summary>
        /// Sets the current; update keeps the value, sendMessage raises CurrentUpdate
        /// </summary>
        public void SendSetCurrentCommand(short currentValue, bool update, bool sendMessage)
        {
            Send(CommandTypes.SetCurrent, Int16Bytes(currentValue));
            if (update) current = currentValue;
            if (sendMessage) RaiseMessage(EventType.CurrentUpdate);
        }

        /// <summary>
        /// Sets the desired lens position; useGlobalLimits tells that the caller held it to the
        /// whole 0..1024 range rather than to the lens's position limits
        /// </summary>
        public void SendSetDesiredLensPositionCommand(short position, bool update, bool useGlobalLimits)
        {
            Send(CommandTypes.SetDesiredPosition, Int16Bytes(position));
            if (!update) return;
            desiredPosition = position;
            RaiseMessage(EventType.PositionUpdate);
        }

        public void SendSetFrequencyCommand(int frequencyValue, bool update)
        {
            // 32 bits sent as two 16-bit halves, high half first, so 70000 (0x11170) sends 00 01
            // 11 70.
            Send(CommandTypes.SetFrequency, Int16Bytes(frequencyValue >> 16).Concat(Int16Bytes(frequencyValue)).ToArray());
            if (!update) return;
            frequency = frequencyValue;
            RaiseMessage(EventType.FrequencyUpdate);
        }

        public void SendSetSignalCurrentCommand(short signalCurrent, LimitType limitType, bool update)
        {
            Send(limitType == LimitType.Upper ? CommandTypes.SetUpperCurrentSwingLimit : CommandTypes.SetLowerCurrentSwingLimit, Int16Bytes(signalCurrent));
            if (!update) return;
            if (limitType == LimitType.Upper) upperCurrentSwing = signalCurrent; else lowerCurrentSwing = signalCurrent;
            RaiseMessage(EventType.SignalLevelUpdate);
        }

        /// <summary>
        /// Writes or reads one calibration value: the maximum output current, a software limit or
        /// the drift gain. A write carries the value, a read does not; either keeps the value.
        /// </summary>
        public void SendCalibrationCommand(CommandTypes command, short value)
        {
            if (!linkEstablished) return;
            // Write commands are those whose identifier starts with "Cw", plus SetDriftGain; all
            // others are sent without arguments.
            bool write = command.SendCommandIdentifier.StartsWith("Cw") || command == CommandTypes.SetDriftGain;
            byte[] reply = write ? Send(command, Int16Bytes(value)) : Send(command);
            // An error reply or a lost link stops here; a command without a reply keeps the value
            // that was sent.
            if (reply == null && command.ResponseLength > 0) return;

            // Drift gain replies carry the value at byte 2, the others at byte 3. For example, a
            // GetUpperSoftwareLimit reply with 0x01 0x90 at bytes 3-4 stores 400. Any command not
            // matched below is stored as the drift gain.
            short kept = reply == null ? value : ReadInt16(reply, command == CommandTypes.SetDriftGain || command == CommandTypes.GetDriftGain ? 2 : 3);
            if (command == CommandTypes.SetMaxOutputCurrent || command == CommandTypes.GetMaxOutputCurrent) firmwareManager.FirmwareMaxCurrent = (ushort)kept;
            else if (command == CommandTypes.SetUpperSoftwareLimit || command == CommandTypes.GetUpperSoftwareLimit) currentUpperSoftwareLimit = kept;
            else if (command == CommandTypes.SetLowerSoftwareLimit || command == CommandTypes.GetLowerSoftwareLimit) currentLowerSoftwareLimit = kept;
            else driftGain = kept;
            RaiseMessage(EventType.CalibrationUpdate);
        }

        /// <summary>
        /// Reads back the calibration: maximum output current, software limits, and the drift
        /// gain or the second-order parameters where the firmware has them
        /// </summary>
        public void ReadAllCalibration(CalibrationType calibrationType)
        {
            // Reads ignore the 0. Once a failure drops the link, the remaining reads send nothing,
            // because Send returns null without a link; Connect checks linkEstablished afterwards.
            SendCalibrationCommand(CommandTypes.GetMaxOutputCurrent, 0);
            SendCalibrationCommand(CommandTypes.GetUpperSoftwareLimit, 0);
            SendCalibrationCommand(CommandTypes.GetLowerSoftwareLimit, 0);
            if (firmwareManager.IsFeatureSupported(Features.LegacyDriftCompensation)) SendCalibrationCommand(CommandTypes.GetDriftGain, 0);
            // Bytes 2-5 of the reply hold the four parameters, one byte each.
            if (firmwareManager.IsFeatureSupported(Features.DoubleExponentialCompensation)) KeepSecondOrderDriftVariables(Send(CommandTypes.GetSecondOrderDriftParameters));
        }

        public void SendSetSecondOrderDriftVariables(int fastGainAmplitude, int slowGainAmplitude, int fastGainTimeConstant, int slowGainTimeConstant)
        {
            // Each parameter is cut to one byte, so 300 sends 44 (300 - 256).
            KeepSecondOrderDriftVariables(Send(CommandTypes.SetSecondOrderDriftParameters, (byte)fastGainAmplitude, (byte)slowGainAmplitude, (byte)fastGainTimeConstant, (byte)slowGainTimeConstant));
        }

        private void KeepSecondOrderDriftVariables(byte[] reply)
        {
            if (reply == null) return;
            SOD_fastGainAmplitude = reply[2];
            SOD_slowGainAmplitude = reply[3];
            SOD_fastGainTimeConstant = reply[4];
            SOD_slowGainTimeConstant = reply[5];
            RaiseMessage(EventType.CalibrationUpdate);
        }

        /// <summary>
        /// Request for the forms: a command while no link is up, or one that fails, sends nothing
        /// and drops the link
        /// </summary>
        private byte[] Send(CommandTypes command, params byte[] arguments)
        {
            // Without a link it returns null at once, the same as for an error reply, so callers
            // cannot tell the two apart.
            if (!linkEstablished) return null;
            try
            {
                return Request(command, arguments);
            }
            catch (Exception e) when (e is IOException || e is TimeoutException || e is InvalidOperationException)
            {
                // Disconnect raises Initialization, so the forms see the link drop.
                Disconnect();
                return null;
            }
        }

        #endregion

        #region Sensor control

        public void UpdateSensorControlConfiguration(List<DataPoint> calibration)
        {
            // The list itself is stored, not a copy. If sensor control is already on, the new
            // table is used from the next analog reading.
            sensorControlCalibration = calibration;
        }

        /// <summary>
        /// Turns sensor control on, only in focal power or current mode with a calibration table
        /// </summary>
        public void EnableSensorControl()
        {
            // Turned off again if the mode does not fit or the table is empty. The message is
            // raised either way, so forms read GetSensorControlStatus to learn the outcome.
            _sensorControl = (operationMode == OperationModes.FocalPower || operationMode == OperationModes.Current) &&
                             sensorControlCalibration != null && sensorControlCalibration.Count > 0;
            RaiseMessage(EventType.SensorControlUpdate);
        }

        public void DisableSensorControl(bool sendMessage)
        {
            _sensorControl = false;
            if (sendMessage) RaiseMessage(EventType.SensorControlUpdate);
        }

        public bool GetSensorControlStatus()
        {
            return _sensorControl;
        }

        /// <summary>
        /// Maps the analog input through the table, linear between neighbouring points and held
        /// at the end points, and sends the result as focal power (dpt) or current (mA)
        /// </summary>
        private void ApplySensorControl()
        {
            List<DataPoint> table = sensorControlCalibration;
            if (table == null || table.Count == 0) return;

            double value;
            // Index of the first point at or above the reading: 0 means at or below the first
            // point, -1 means above the last.
            int upper = table.FindIndex(p => p.analogInput >= analog);
            if (upper == 0) value = table[0].dataValue;
            else if (upper < 0) value = table[table.Count - 1].dataValue;
            else
            {
                DataPoint low = table[upper - 1], high = table[upper];
                // For example, points (100, 2.0) and (200, 4.0) with analog 150 give 2.0 + 50 *
                // 2.0 / 100 = 3.0.
                value = low.dataValue + (analog - low.analogInput) * (high.dataValue - low.dataValue) / (high.analogInput - low.analogInput);
            }

            // Encoded by the firmware manager and cast to 16 bits. Both sends store the value and
            // raise their message.
            if (operationMode == OperationModes.FocalPower) SendSetFocalPowerCommand((short)firmwareManager.EncodeDiopters(value), true);
            else if (operationMode == OperationModes.Current) SendSetCurrentCommand((short)firmwareManager.EncodeCurrent(value), true, true);
        }

        #endregion
    }
}
