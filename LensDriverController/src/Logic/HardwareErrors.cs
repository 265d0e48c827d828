using System;
using System.Collections.Generic;
using System.Linq;

namespace LensDriverController.Logic
{
    /// <summary>
    /// Hardware error flags of the lens driver, kept as the status word the device reports
    /// </summary>
    public class HardwareErrors
    {
        /// <summary>
        /// Error bits of the status word; an error reply carries the word's low byte
        /// </summary>
        [Flags]
        public enum ErrorDescriptor : uint
        {
            FocalLengthInversion = 0x01,
            LensCommunicationError = 0x02,
            NoOrFaultyEEPROM = 0x04,
        }

        private uint _status;

        public HardwareErrors(uint status)
        {
            _status = status;
        }

        /// <summary>
        /// Replaces the low byte of the status word with the error byte of an error reply
        /// </summary>
        public void SetErrorByte(byte errorByte)
        {
            _status = (_status & 0xFFFFFF00) | errorByte;
        }

        public void SetStatusInformation(uint status)
        {
            _status = status;
        }

        public bool GetErrorStatus(ErrorDescriptor errorDescriptor)
        {
            return (_status & (uint)errorDescriptor) != 0;
        }

        /// <summary>
        /// Names of the flagged errors, or "No errors"
        /// </summary>
        public string GetErrorString()
        {
            List<string> errors = Enum.GetValues(typeof(ErrorDescriptor)).Cast<ErrorDescriptor>().Where(GetErrorStatus).Select(e => e.ToString()).ToList();
            return errors.Count == 0 ? "No errors" : string.Join(", ", errors);
        }
    }
}
