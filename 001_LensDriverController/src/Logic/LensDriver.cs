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

        private static LensDriver _instance;

        /// <summary>
        /// The one shared instance; the hardware ID names the device on its first call
        /// </summary>
        public static LensDriver getInstance(string hardwareID)
        {
            if (_instance == null) _instance = new LensDriver(hardwareID);
            return _instance;
        }

        public event LensDriverMessageEventHandler Message;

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
        public int upperPositionLimit = 1024;
        public int lowerPositionLimit;

        public int currentUpperSoftwareLimit;
        public int currentLowerSoftwareLimit;
        public int driftGain;
        public int SOD_fastGainAmplitude;
        public int SOD_slowGainAmplitude;
        public int SOD_fastGainTimeConstant;
        public int SOD_slowGainTimeConstant;

        public List<DataPoint> sensorControlCalibration = new List<DataPoint>();
        private bool _sensorControl;

        private SerialPort _port;
        private readonly CRC16IBM _crc = new CRC16IBM();
        private readonly Timer _timer = new Timer();
        private int _ticks;
        private const int TicksPerSecond = 10;

        private LensDriver(string mHardwareID)
        {
            hardwareID = mHardwareID;
            _timer.Interval = 1000 / TicksPerSecond;
            _timer.Tick += Poll;
            _timer.Start();
        }

        private void RaiseMessage(EventType eventType)
        {
            Message?.Invoke(this, new LensDriverMessageEventArgs(eventType));
        }
    }
}
