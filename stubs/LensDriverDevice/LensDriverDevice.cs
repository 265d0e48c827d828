/*
 * A background thread copies stdin in chunks into a blocking queue, and the main loop appends them
 * to one byte buffer and lets Parse take frames off its front until it must wait for more bytes.
 * Parse hands each frame whose checksum checks to Answer. Answer decodes the big-endian arguments,
 * updates the static fields that hold the device state and builds the reply through Send, which
 * encodes, pads, checksums and writes it, then logs the exchange. The firmware manager is set from
 * the options before the loop starts, so command support is decided for that type and version.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

using LensDriverController.Dto;
using LensDriverController.Logic;
using static LensDriverController.Logic.FirmwareManager;

namespace LensDriverDevice
{
    /// <summary>
    /// Stands in for the lens driver hardware: reads command frames on
    /// stdin, answers on stdout, logs each command and its reply as one line on stderr. It keeps
    /// every value it is sent and answers reads from that state.
    /// Options: --type B --version 1.0.0.0 --lens AF000001 --status 0 --analog FILE
    /// </summary>
    static class Program
    {
        static readonly CRC16IBM crc = new CRC16IBM();
        static readonly FirmwareManager firmware = new FirmwareManager();
        static Stream output;

        static string lensSerial = "AF000001", driverSerial = "LD000001", analogFile;
        static uint status;
        static byte branch = 1;
        static uint partNumber = 123456;

        static short current, focalPower, desiredPosition, actualPosition, upperSwing = 1000, lowerSwing = -1000;
        static int frequency = 1000;
        static short maxCurrent = 25000, upperSoftwareLimit = 4000, lowerSoftwareLimit = -4000, driftGain = 100;
        static byte[] secondOrder = { 50, 25, 10, 100 };
        static short upperFocalPower = 600, lowerFocalPower = -400, upperPosition = 1024, lowerPosition = 0;
        static short maxTemperature, minTemperature;
        static double temperature = 25.0;
        static string mode = "";

        static int Main(string[] args)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            string type = "B", version = "1.0.0.0";
            for (int i = 0; i < args.Length; i += 2)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (value == null ? "" : args[i])
                {
                    case "--type": type = value; break;
                    case "--version": version = value; break;
                    case "--lens": lensSerial = value; break;
                    case "--status": status = Convert.ToUInt32(value, value.StartsWith("0x") ? 16 : 10); break;
                    case "--analog": analogFile = value; break;
                    default:
                        Console.Error.WriteLine("usage: LensDriverDevice.exe [--type B] [--version 1.0.0.0] [--lens AF000001] [--status 0] [--analog FILE]");
                        return 2;
                }
            }

            // The firmware as the host sees it, so IsCommandSupported answers as it does there
            firmware.ActiveFirmwareTypeDescriptor = (FirmwareTypeDescriptors)Enum.Parse(typeof(FirmwareTypeDescriptors), type);
            int[] v = version.Split('.').Select(int.Parse).Concat(new int[4]).ToArray();
            firmware.ActiveFirmwareVersion = new FirmwareVersion(v[0], v[1], v[2], v[3]);
            firmware.ActiveLensIdentification = lensSerial.Length >= 2 ? lensSerial.Substring(0, 2) : "";
            if (!firmware.IsFirmawareVersionAndTypeSupported()) firmware.SetCompatibilityMode(true);
            // Type A carries focal power with an offset of 5 dioptres
            if (firmware.ActiveFirmwareTypeDescriptor == FirmwareTypeDescriptors.A) { upperFocalPower += 1000; lowerFocalPower += 1000; }

            Stream input = Console.OpenStandardInput();
            output = Console.OpenStandardOutput();
            BlockingCollection<byte[]> chunks = new BlockingCollection<byte[]>();
            new Thread(() =>
            {
                byte[] chunk = new byte[4096];
                for (int n; (n = input.Read(chunk, 0, chunk.Length)) > 0;) chunks.Add(chunk.Take(n).ToArray());
                chunks.CompleteAdding();
            }) { IsBackground = true }.Start();

            List<byte> buffer = new List<byte>();
            while (!chunks.IsCompleted)
            {
                // A partial frame that gets no more bytes for 200 ms is dropped
                if (chunks.TryTake(out byte[] chunk, buffer.Count == 0 ? -1 : 200)) buffer.AddRange(chunk);
                else if (buffer.Count > 0) Reject(buffer, buffer.Count, null);
                while (buffer.Count > 0 && Parse(buffer)) { }
            }
            return 0;
        }

        static int ArgumentLength(string id)
        {
            switch (id)
            {
                case "Aw": case "PwDA": case "PwHA": case "PwUA": case "PwLA": case "CwMA": case "CwUA": case "CwLA": case "Ow": return 2;
                case "PwFA": case "PwTA": case "OwD": return 4;
                default: return 0;
            }
        }

        /// <summary>
        /// Takes one frame off the front of the buffer if it can: the command whose identifier
        /// starts the buffer and whose checksum checks. False while the buffer may still become a
        /// frame. Bytes that start no command, or a complete frame whose checksum fails, are dropped.
        /// </summary>
        static bool Parse(List<byte> buffer)
        {
            string text = new string(buffer.Select(b => (char)b).ToArray());
            bool waiting = false;
            CommandTypes failed = null;
            int failedLength = 0;
            foreach (CommandTypes command in CommandTypes.CommandTypeList.Where(c => c.SendCommandIdentifier != ""))
            {
                string id = command.SendCommandIdentifier;
                int checksum = command == CommandTypes.Handshake ? 0 : 2;
                int length = id.Length + ArgumentLength(id) + checksum;
                if (!Starts(text, id)) waiting |= Starts(id, text);
                else if (text.Length < length) waiting = true;
                else
                {
                    byte[] frame = buffer.Take(length).ToArray();
                    if (checksum == 0 || crc.ComputeChecksumBytes(frame.Take(length - 2).ToArray()).SequenceEqual(frame.Skip(length - 2)))
                    {
                        buffer.RemoveRange(0, length);
                        Answer(command, frame.Skip(id.Length).Take(ArgumentLength(id)).ToArray());
                        return true;
                    }
                    if (failed == null || length < failedLength) { failed = command; failedLength = length; }
                }
            }
            if (waiting) return false;

            if (failed == null)
            {
                // Garbage: drop up to where a command could start
                failedLength = 1;
                while (failedLength < text.Length && !CommandTypes.CommandTypeList.Any(c => c.SendCommandIdentifier != "" &&
                       (Starts(c.SendCommandIdentifier, text.Substring(failedLength)) || Starts(text.Substring(failedLength), c.SendCommandIdentifier))))
                    failedLength++;
            }
            Reject(buffer, failedLength, failed);
            return true;
        }

        /// <summary>
        /// Drops a frame that does not check; it gets an E reply unless it was a command without reply
        /// </summary>
        static void Reject(List<byte> buffer, int count, CommandTypes command)
        {
            string request = "bad frame " + BitConverter.ToString(buffer.Take(count).ToArray());
            buffer.RemoveRange(0, count);
            Send(request, command != null && command.ResponseLength == 0 ? command : CommandTypes.ErrorCommand, "E", (byte)status);
        }

        static void Answer(CommandTypes command, byte[] a)
        {
            string id = command.SendCommandIdentifier;
            int[] v = a.Length == 2 ? new[] { I16(a, 0) }
                    : id == "PwFA" ? new[] { I16(a, 0) << 16 | (ushort)I16(a, 2) }
                    : id == "PwTA" ? new[] { I16(a, 0), I16(a, 2) }
                    : a.Select(b => (int)b).ToArray();
            string request = string.Join(" ", new[] { id }.Concat(v.Select(x => x.ToString())));

            if (firmware.IsFirmawareVersionAndTypeSupported() && !firmware.IsCommandSupported(command))
            {
                Send(request, command.ResponseLength == 0 ? command : CommandTypes.ErrorCommand, "E", (byte)status);
                return;
            }

            FirmwareVersion version = firmware.ActiveFirmwareVersion;
            switch (id)
            {
                case "Start": Send(request, command, "Ready"); break;
                case "Vd": Send(request, command, "V", (byte)version.major, (byte)version.minor, (short)version.build, (short)version.revision); break;
                case "H": Send(request, command, "H", firmware.ActiveFirmwareTypeDescriptor.ToString()); break;
                case "F": Send(request, command, "F", branch); break;
                case "J": Send(request, command, "J", partNumber); break;
                case "X": Send(request, command, "X", lensSerial); break;
                case "IRxxxxxxxx": Send(request, command, "IR", driverSerial); break;
                case "TA": case "BA": case "TCA": case "TDA": Send(request, command, id, temperature); break;
                case "GHA":
                    // The lens moves towards the desired position, at most 100 steps a read
                    actualPosition += (short)Math.Max(-100, Math.Min(100, desiredPosition - actualPosition));
                    Send(request, command, "GHA", actualPosition);
                    break;
                case "GAA": Send(request, command, "GAA", Analog()); break;
                case "MwAA": case "MwDA": case "MwQA": case "MwSA": case "MwTA":
                    mode = id;
                    Send(request, command, "M" + id.Substring(2));
                    break;
                case "MwCA": mode = id; Send(request, command, "MCA", upperFocalPower, lowerFocalPower); break;
                case "MwHA": mode = id; Send(request, command, "MHA", upperPosition, lowerPosition); break;
                case "PwTA":
                    maxTemperature = (short)v[0];
                    minTemperature = (short)v[1];
                    Send(request, command, "PTA", upperFocalPower, lowerFocalPower);
                    break;
                case "Aw": current = (short)v[0]; Send(request, command); break;
                case "Ar": Send(request, command, "A", current); break;
                case "PwDA": focalPower = (short)v[0]; Send(request, command); break;
                case "PrDA": Send(request, command, "PD", focalPower); break;
                case "PwHA": desiredPosition = (short)v[0]; Send(request, command); break;
                case "PrHA": Send(request, command, "PH", desiredPosition); break;
                case "PwUA": upperSwing = (short)v[0]; Send(request, command); break;
                case "PrUA": Send(request, command, "PUA", upperSwing); break;
                case "PwLA": lowerSwing = (short)v[0]; Send(request, command); break;
                case "PrLA": Send(request, command, "PLA", lowerSwing); break;
                case "PwFA": frequency = v[0]; Send(request, command); break;
                case "PrFA": Send(request, command, "PFA", frequency); break;
                case "CwMA": maxCurrent = (short)v[0]; Send(request, command); break;
                case "CrMA": Send(request, command, "CMA", maxCurrent); break;
                case "CwUA": upperSoftwareLimit = (short)v[0]; Send(request, command); break;
                case "CrUA": Send(request, command, "CUA", upperSoftwareLimit); break;
                case "CwLA": lowerSoftwareLimit = (short)v[0]; Send(request, command); break;
                case "CrLA": Send(request, command, "CLA", lowerSoftwareLimit); break;
                case "Ow": driftGain = (short)v[0]; Send(request, command, "Ow", driftGain); break;
                case "Or": Send(request, command, "Or", driftGain); break;
                case "OwD": secondOrder = a; Send(request, command, "OD", secondOrder); break;
                case "OrD0000": Send(request, command, "OD", secondOrder); break;
                case "Sr": Send(request, command, "S", (int)status); break;
                // Commands the host does not use (EEPROM, reset, demo): their identifier, zero filled
                default: Send(request, command, command.ResponseCommandIdentifier); break;
            }
        }

        /// <summary>
        /// Sends the reply of a command: the fields (string: ASCII, byte: 1 byte, short: 2, uint: 3, int: 4,
        /// double: a temperature in 2 bytes, byte[]: as is) zero filled to the command's response
        /// length, the checksum and CR LF. A reply as long as its text plus CR LF goes without
        /// checksum (Ready); a command without response gets none.
        /// </summary>
        static void Send(string request, CommandTypes command, params object[] fields)
        {
            string reply = fields.Length > 0 ? "(refused, no reply)" : "(no reply)";
            if (command.ResponseLength > 0)
            {
                List<byte> bytes = new List<byte>();
                foreach (object field in fields)
                {
                    if (field is string s) bytes.AddRange(Encoding.ASCII.GetBytes(s));
                    else if (field is byte b) bytes.Add(b);
                    else if (field is short h) bytes.AddRange(new[] { (byte)(h >> 8), (byte)h });
                    else if (field is uint u) bytes.AddRange(new[] { (byte)(u >> 16), (byte)(u >> 8), (byte)u });
                    else if (field is int i) bytes.AddRange(new[] { (byte)(i >> 24), (byte)(i >> 16), (byte)(i >> 8), (byte)i });
                    else if (field is double t) bytes.AddRange(new[] { (byte)(firmware.EncodeTemperature(t) >> 8 & 0x0F), (byte)firmware.EncodeTemperature(t) });
                    else bytes.AddRange((byte[])field);
                }
                bool plain = bytes.Count + 2 == command.ResponseLength;
                if (!plain)
                {
                    bytes = bytes.Concat(new byte[command.ResponseLength]).Take(command.ResponseLength - 4).ToList();
                    bytes.AddRange(crc.ComputeChecksumBytes(bytes.ToArray()));
                }
                bytes.AddRange(new byte[] { 13, 10 });
                output.Write(bytes.ToArray(), 0, bytes.Count);
                output.Flush();
                reply = string.Join(" ", fields.Select(f => f is double t ? t.ToString("0.0") : f is byte[] a ? string.Join(" ", a) : f.ToString()));
            }
            Console.Error.WriteLine(request + " -> " + reply);
            Console.Error.Flush();
        }

        static bool Starts(string text, string prefix)
        {
            return text.StartsWith(prefix, StringComparison.Ordinal);
        }

        static int I16(byte[] a, int index)
        {
            return (short)(a[index] << 8 | a[index + 1]);
        }

        /// <summary>
        /// The analog input: the number in the analog file, 0 if there is none
        /// </summary>
        static short Analog()
        {
            int value = 0;
            try { int.TryParse(File.ReadAllText(analogFile).Trim(), out value); } catch (Exception) { }
            return (short)value;
        }
    }
}
