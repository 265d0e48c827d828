/*
 * Checks, through xUnit facts, the rules a FirmwareManager applies to its active type, version and
 * lens identification. These cover which firmware counts as supported in strict and compatibility
 * mode, and which commands, features and operation modes it allows. They also cover how values are
 * encoded and decoded, how FirmwareVersion compares and sorts, the CRC-16 check value, how replies
 * map to CommandTypes and how HardwareErrors reads its status. Each fact builds its own managers,
 * so no state passes between facts. Within a fact, the order of calls matters: compatibility mode,
 * value availability and status information are set before the checks that read them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LensDriverController.Dto;
using LensDriverController.Logic;
using Xunit;
using static LensDriverController.Logic.FirmwareManager;
using static LensDriverController.Logic.LensDriver;

namespace LensDriverController.Tests
{
    /// <summary>
    /// The rules the jobs rest on: firmware checks, conversions, versions, checksum, reply
    /// identification and hardware errors
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// Sets only type, version and lens identification; every other property keeps what the
        /// FirmwareManager constructor gives it, which the part number fact relies on.
        /// </summary>
        private static FirmwareManager Firmware(FirmwareTypeDescriptors type, FirmwareVersion version, string lens)
        {
            return new FirmwareManager { ActiveFirmwareTypeDescriptor = type, ActiveFirmwareVersion = version, ActiveLensIdentification = lens };
        }

        [Fact]
        public void StrictModeNeedsMajorAndMinorOfADefinitionAndCompatibilityModeTakesTheNearestOlder()
        {
            FirmwareManager exact = Firmware(FirmwareTypeDescriptors.B, new FirmwareVersion(1, 0, 7, 3), "AF");
            Assert.True(exact.IsFirmawareVersionAndTypeSupported());

            FirmwareManager newer = Firmware(FirmwareTypeDescriptors.B, new FirmwareVersion(1, 2, 0, 0), "AF");
            Assert.False(newer.IsFirmawareVersionAndTypeSupported());
            Assert.False(newer.IsCommandSupported(CommandTypes.GetStatus));
            // Switching compatibility mode on changes the answers of the same manager, so the
            // strict asserts above must run before this call.
            newer.SetCompatibilityMode(true);
            Assert.True(newer.IsFirmawareVersionAndTypeSupported());
            Assert.True(newer.IsOperationModeSupportedByFirmware(OperationModes.PositionControlled));

            FirmwareManager older = Firmware(FirmwareTypeDescriptors.B, new FirmwareVersion(0, 9, 0, 0), "AF");
            older.SetCompatibilityMode(true);
            Assert.False(older.IsFirmawareVersionAndTypeSupported());
        }

        /// <summary>
        /// A 1.3 with build 99 and revision 1 is flagged, B 1.3 is not, and A 1.8 is not, so the
        /// type as well as the version decides.
        /// </summary>
        [Fact]
        public void UnsupportedFirmwareMatchesTypeMajorAndMinorOnly()
        {
            Assert.True(Firmware(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 3, 99, 1), "").IsFirmwareUnsupported());
            Assert.False(Firmware(FirmwareTypeDescriptors.B, new FirmwareVersion(1, 3, 0, 0), "").IsFirmwareUnsupported());
            Assert.False(Firmware(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 8, 1334, 0), "AE").IsFirmwareUnsupported());
        }

        [Fact]
        public void LensAndHardwareErrorsLimitFeaturesAndModes()
        {
            FirmwareManager firmware = Firmware(FirmwareTypeDescriptors.B, new FirmwareVersion(1, 0, 0, 0), "AF");
            Assert.True(firmware.IsLensTypeCompatible());
            Assert.True(firmware.IsFeatureSupported(Features.DoubleExponentialCompensation));
            Assert.False(firmware.IsFeatureSupported(Features.LegacyDriftCompensation));

            // Position control also needs the position to be reported as available
            Assert.False(firmware.IsOperationModeSupportedByFirmwareAndLens(OperationModes.PositionControlled));
            // Marking the position value available is what turns the refused position control mode
            // into a supported one for this manager.
            firmware.SetLensValueAvailableState(LensValues.Position, true);
            Assert.True(firmware.IsOperationModeSupportedByFirmwareAndLens(OperationModes.PositionControlled));

            // With the FocalLengthInversion bit in the status, focal power mode and double
            // exponential compensation are refused, while current and position control still pass.
            firmware.SetStatusInformation((uint)HardwareErrors.ErrorDescriptor.FocalLengthInversion);
            Assert.False(firmware.IsOperationModeSupportedByFirmwareAndLens(OperationModes.FocalPower));
            Assert.False(firmware.IsFeatureSupported(Features.DoubleExponentialCompensation));
            Assert.True(firmware.IsOperationModeSupportedByFirmwareAndLens(OperationModes.Current));
            Assert.True(firmware.IsOperationModeSupportedByFirmwareAndLens(OperationModes.PositionControlled));

            // Lens AN fails the lens type check, so the feature is refused, yet focal power mode
            // is still allowed for it.
            FirmwareManager otherLens = Firmware(FirmwareTypeDescriptors.B, new FirmwareVersion(1, 0, 0, 0), "AN");
            Assert.False(otherLens.IsLensTypeCompatible());
            Assert.False(otherLens.IsFeatureSupported(Features.DoubleExponentialCompensation));
            Assert.True(otherLens.IsOperationModeSupportedByFirmwareAndLens(OperationModes.FocalPower));

            // F 1.9 does not list triangular mode, F 1.0 does
            Assert.False(Firmware(FirmwareTypeDescriptors.F, new FirmwareVersion(1, 9, 0, 0), "AN").IsOperationModeSupportedByFirmware(OperationModes.Triangular));
            Assert.True(Firmware(FirmwareTypeDescriptors.F, new FirmwareVersion(1, 0, 0, 0), "AN").IsOperationModeSupportedByFirmware(OperationModes.Triangular));
        }

        [Fact]
        public void CommandSupportFollowsTheDefinitionOfTheActiveBuild()
        {
            // Builds 1334 and 1450 of A 1.8 differ: the older lacks the drift gain command and the
            // legacy drift feature, and the newer has both, so support goes down to the build.
            FirmwareManager legacy = Firmware(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 8, 1334, 0), "AE");
            Assert.False(legacy.IsCommandSupported(CommandTypes.GetFirmwareType));
            Assert.False(legacy.IsCommandSupported(CommandTypes.GetDriftGain));
            Assert.True(legacy.IsCommandSupported(CommandTypes.GetTemperatureLegacyA));

            FirmwareManager driftGain = Firmware(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 8, 1450, 0), "AE");
            Assert.True(driftGain.IsCommandSupported(CommandTypes.GetDriftGain));
            Assert.True(driftGain.IsFeatureSupported(Features.LegacyDriftCompensation));

            // A manager with no active firmware set refuses even the version query.
            Assert.False(new FirmwareManager().IsCommandSupported(CommandTypes.GetFirmwareVersion));
        }

        [Fact]
        public void UpgradeIsSuggestedOnlyWhenANewerDefinitionOfTheTypeExists()
        {
            // A 1.8.1334 is offered an upgrade, while A 1.9.1674, B 1.0 and X 1.0 are not.
            Assert.True(Firmware(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 8, 1334, 0), "AE").SuggestFirmwareUpgrade());
            Assert.False(Firmware(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 9, 1674, 0), "AE").SuggestFirmwareUpgrade());
            Assert.False(Firmware(FirmwareTypeDescriptors.B, new FirmwareVersion(1, 0, 0, 0), "AF").SuggestFirmwareUpgrade());
            Assert.False(Firmware(FirmwareTypeDescriptors.X, new FirmwareVersion(1, 0, 0, 0), "").SuggestFirmwareUpgrade());
        }

        [Fact]
        public void DescriptionShowsThePartNumberReadOrTheLegacyOne()
        {
            // SetDefaultFirmwareConfiguration supplies the part number and branch, so the
            // description carries them though the fact never sets them.
            FirmwareManager legacy = Firmware(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 8, 1450, 0), "");
            legacy.SetDefaultFirmwareConfiguration();
            Assert.Equal("1.8.1450 (133899-00-A)", legacy.GetFirmwareDescription());

            FirmwareManager current = Firmware(FirmwareTypeDescriptors.B, new FirmwareVersion(1, 0, 2, 0), "AF");
            current.ActiveFirmwarePartNumber = 140001;
            current.ActiveFirmwareBranch = "03";
            // The description is major.minor.build, then part number, branch and type letter, with
            // the revision left out; a fresh manager yields part 0, an empty branch and type X.
            Assert.Equal("1.0.2 (140001-03-B)", current.GetFirmwareDescription());
            Assert.Equal("0.0.0 (0--X)", new FirmwareManager().GetFirmwareDescription());
        }

        [Fact]
        public void ConversionsHoldTheirRangesAndSigns()
        {
            FirmwareManager firmware = new FirmwareManager { FirmwareMaxCurrent = 25000 };
            Assert.Equal(250.0, firmware.DecodeCurrent(5000), 6);
            Assert.Equal(-250.0, firmware.DecodeCurrent(-5000), 6);
            // Encoding is not the plain inverse of decoding: 5000 decodes to 250.0, yet 125.0
            // encodes to 2047, and -300.0 encodes to -4095.
            Assert.Equal(2047, firmware.EncodeCurrent(125.0));
            Assert.Equal(-4095, firmware.EncodeCurrent(-300.0));

            // -1.0 encodes to 0x1FF0, yet 0xFF0 is what decodes to -1.0, so the two directions
            // differ in raw form for that value; 25.5 does round-trip.
            Assert.Equal(0x1FF0, firmware.EncodeTemperature(-1.0));
            Assert.Equal(-1.0, firmware.DecodeTemperature(0xFF0), 6);
            Assert.Equal(-128.0, firmware.DecodeTemperature(0x800), 6);
            Assert.Equal(25.5, firmware.DecodeTemperature(firmware.EncodeTemperature(25.5)), 6);

            // A frequency of 0 still encodes to 1, an SOD scaling of 0.03 also gives 1, and a
            // drift gain of 0.567 gives 56, not 57.
            Assert.Equal(1, firmware.EncodeFrequency(0));
            Assert.Equal(500, firmware.EncodeFrequency(0.5));
            Assert.Equal(1, firmware.EncodeSODScaling(0.03));
            Assert.Equal(56, firmware.EncodeDriftGain(0.567));

            // Diopter coding depends on the active type: under A, raw 1000 means 0.0, and under B
            // the same raw value means 5.0.
            firmware.ActiveFirmwareTypeDescriptor = FirmwareTypeDescriptors.A;
            Assert.Equal(1000, firmware.EncodeDiopters(0.0));
            Assert.Equal(0.0, firmware.DecodeDiopters(1000), 6);
            firmware.ActiveFirmwareTypeDescriptor = FirmwareTypeDescriptors.B;
            Assert.Equal(5.0, firmware.DecodeDiopters(1000), 6);
            Assert.Equal(-399, firmware.EncodeDiopters(-1.999));
        }

        [Fact]
        public void VersionComparisonsHonourTheIgnoreFlags()
        {
            FirmwareVersion version = new FirmwareVersion(1, 8, 1450, 2);
            // Against 1.8.1334.0, the versions are equal once build and revision are both ignored,
            // but ignoring only the build still compares revisions 2 and 0.
            Assert.True(version.IsEqual(new FirmwareVersion(1, 8, 1334, 0), ignoreBuild: true, ignoreRevision: true));
            Assert.False(version.IsEqual(new FirmwareVersion(1, 8, 1450, 0), ignoreBuild: true));
            Assert.False(version.IsEqual(new FirmwareVersion(1, 9, 1450, 2), true, true));

            // With both parts ignored, 1.8.1450.2 is not newer than 1.8.1334.9; with only the
            // build ignored, revision 2 beats 1.
            Assert.False(version.IsNewer(new FirmwareVersion(1, 8, 1334, 9), ignoreBuild: true, ignoreRevision: true));
            Assert.True(version.IsNewer(new FirmwareVersion(1, 8, 1450, 1), ignoreBuild: true));
            // The second positional flag ignores the revision, so false, true finds the versions
            // equal; with no flags, revision 2 makes this version newer.
            Assert.True(version.IsOlderOrEqual(new FirmwareVersion(1, 8, 1450, 0), false, true));
            Assert.False(version.IsOlderOrEqual(new FirmwareVersion(1, 8, 1450, 0)));
            Assert.True(version.IsNewerOrEqual(1, 8, 1450, 2));
            // Comparing with a null version gives false instead of throwing.
            Assert.False(version.IsOlder((FirmwareVersion)null));

            List<FirmwareVersion> sorted = new List<FirmwareVersion> { new FirmwareVersion(1, 9), version, new FirmwareVersion(1, 8, 1450, 0) };
            sorted.Sort();
            Assert.Equal(new[] { "1.8.1450.0", "1.8.1450.2", "1.9.0.0" }, sorted.Select(v => v.GetFullString()));
        }

        [Fact]
        public void Crc16IbmMatchesItsCheckValue()
        {
            CRC16IBM crc = new CRC16IBM();
            // 0xBB3D is the CRC-16 check value for the ASCII digits 1 to 9; the byte form puts the
            // low byte first, and empty input gives 0.
            Assert.Equal(0xBB3D, crc.ComputeChecksum(Encoding.ASCII.GetBytes("123456789")));
            Assert.Equal(new byte[] { 0x3D, 0xBB }, crc.ComputeChecksumBytes(Encoding.ASCII.GetBytes("123456789")));
            Assert.Equal(0, crc.ComputeChecksum(new byte[0]));
        }

        [Fact]
        public void ReplyIdentificationTakesTheFirstDeclaredMatch()
        {
            // Turns a text reply into the byte list FindCommandType takes; Assert.Same then checks
            // that the shared CommandTypes instance comes back, not an equal copy.
            CommandTypes Find(string reply) => CommandTypes.FindCommandType(Encoding.ASCII.GetBytes(reply).ToList());

            Assert.Same(CommandTypes.Handshake, Find("Ready\r\n"));
            Assert.Same(CommandTypes.SetTemperatureLimits, Find("PTA\x01\x02"));
            // Bytes after the identifier do not block a match, as the values trailing PTA and TA
            // show.
            Assert.Same(CommandTypes.GetTemperatureLegacyA, Find("TA\x01\x90\x00"));
            // Entries without a reply identifier match nothing: replies declared after them are
            // found, short buffers are not
            Assert.Same(CommandTypes.GetSecondOrderDriftParameters, Find("OD\x01\x02\x03\x04"));
            // E followed by one byte is found as the error reply, while GH matches no entry and
            // gives null.
            Assert.Same(CommandTypes.ErrorCommand, Find("E\x02"));
            Assert.Null(Find("GH"));
        }

        [Fact]
        public void HardwareErrorsFollowTheStatusWordAndTheErrorByte()
        {
            // The extra 0x0100 bit is not named in the error string, which lists only
            // LensCommunicationError.
            HardwareErrors errors = new HardwareErrors(0x0100 | (uint)HardwareErrors.ErrorDescriptor.LensCommunicationError);
            Assert.True(errors.GetErrorStatus(HardwareErrors.ErrorDescriptor.LensCommunicationError));
            Assert.Equal("LensCommunicationError", errors.GetErrorString());

            // SetErrorByte replaces the earlier error instead of adding to it, and the string
            // joins names with a comma and a space.
            errors.SetErrorByte((byte)(HardwareErrors.ErrorDescriptor.FocalLengthInversion | HardwareErrors.ErrorDescriptor.NoOrFaultyEEPROM));
            Assert.False(errors.GetErrorStatus(HardwareErrors.ErrorDescriptor.LensCommunicationError));
            Assert.Equal("FocalLengthInversion, NoOrFaultyEEPROM", errors.GetErrorString());

            // A zero status clears every flag, and the string then reads No errors.
            errors.SetStatusInformation(0);
            Assert.Equal("No errors", errors.GetErrorString());
        }
    }
}
