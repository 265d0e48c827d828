/*
 * Keeps a static table of the text commands exchanged with a lens driver and, per instance, a
 * catalog of firmware definitions listing the commands, operation modes, features and lens
 * identifiers each firmware type and version accepts. Callers store the active firmware type,
 * version, lens identification and hardware error state, then ask whether a command, mode or
 * feature may be used. Most of these questions run through GetBestSuitedFirmwareDefinition, which
 * filters the catalog, sorts it by version and takes the newest candidate. Compatibility mode
 * decides whether that candidate must match the active version. Helpers convert raw register
 * integers to physical values and back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using LensDriverController.Dto;

using static LensDriverController.Logic.LensDriver;


namespace LensDriverController.Logic
{
    /// <summary>
    /// Each instance builds its own catalog in the constructor, while the CommandTypes table is
    /// static and shared by every instance and every definition.
    /// </summary>
    public class FirmwareManager
    {
        /// <summary>
        /// Definition of a Command
        /// </summary>
        public sealed class CommandTypes
        {
            /// <summary>
            /// List of all available commands
            /// </summary>
            public static readonly List<CommandTypes> CommandTypeList = new List<CommandTypes>();

            /// <summary>
            /// CommandTypeList must stay declared above every entry: static initializers run in
            /// textual order and each private constructor call appends itself to that list, so the
            /// list has to exist first. The list order is also the order in which FindCommandType
            /// tries entries.
            /// </summary>
            public static readonly CommandTypes Handshake = new CommandTypes("Handshake", "Start", 7, "Ready");

            public static readonly CommandTypes GetLensSerialNumber = new CommandTypes("Get Lens Serial Number", "X", 13, "X");
            /// <summary>
            /// Only the two-character response identifier is compared against a reply, so the
            /// longer send string plays no part in recognizing the answer.
            /// </summary>
            public static readonly CommandTypes GetDriverSerialNumber = new CommandTypes("Get Driver Serial Number", "IRxxxxxxxx", 14, "IR");

            /// <summary>
            /// A one-character response identifier such as this claims every reply beginning with
            /// that character, unless an entry declared earlier already matched it.
            /// </summary>
            public static readonly CommandTypes GetFirmwareVersion = new CommandTypes("Get Driver Version", "Vd", 11, "V");
            public static readonly CommandTypes GetFirmwareType = new CommandTypes("Get Firmware Type", "H", 6, "H");
            public static readonly CommandTypes GetFirmwareBranch = new CommandTypes("Get Firmware Branch", "F", 6, "F");
            public static readonly CommandTypes GetFirmwarePartNumber = new CommandTypes("Get Firmware Part Number", "J", 8, "J");

            /// <summary>
            /// The two A 1.8 definitions drop GetTemperatureA and GetTemperatureB. A 1.9 and both F
            /// definitions drop these two legacy entries instead. IsCommandSupported therefore
            /// tells a caller which temperature query the active firmware accepts.
            /// </summary>
            public static readonly CommandTypes GetTemperatureLegacyA = new CommandTypes("Get Temperature", "TA", 9, "TA");
            public static readonly CommandTypes GetTemperatureLegacyB = new CommandTypes("Get Temperature 2", "BA", 9, "BA");
            public static readonly CommandTypes GetActualPosition = new CommandTypes("Get Actual Position", "GHA", 9, "GHA");
            public static readonly CommandTypes GetAnalogInput = new CommandTypes("Get Analog Input", "GAA", 9, "GAA");

            /// <summary>
            /// Mode setters send a string with a w after the M, but the reply is matched without
            /// it. For example, sending MwAA is answered by a reply beginning MAA, which
            /// FindCommandType maps back to SetAnalogMode.
            /// </summary>
            public static readonly CommandTypes SetAnalogMode = new CommandTypes("Set Analog Mode", "MwAA", 7, "MAA");
            public static readonly CommandTypes SetCurrentMode = new CommandTypes("Set Current Mode", "MwDA", 7, "MDA");
            public static readonly CommandTypes SetFocalPowerMode = new CommandTypes("Set Focal Power Controlled Mode", "MwCA", 12, "MCA");
            public static readonly CommandTypes SetRectangularMode = new CommandTypes("Set Rectangluar Signal Mode", "MwQA", 7, "MQA");
            public static readonly CommandTypes SetSinusoidalMode = new CommandTypes("Set Sinusoidal Signal Mode", "MwSA", 7, "MSA");
            public static readonly CommandTypes SetTriangularMode = new CommandTypes("Set Triangular Signal Mode", "MwTA", 7, "MTA");
            public static readonly CommandTypes SetPositionControlledMode = new CommandTypes("Set Position Controlled Mode", "MwHA", 11, "MHA");

            public static readonly CommandTypes SetTemperatureLimits = new CommandTypes("Set Temperature Limits", "PwTA", 11, "PT");

            /// <summary>
            /// Entries with an empty response identifier, like this one, are skipped by
            /// FindCommandType. A reply to them can never be classified through this table.
            /// </summary>
            public static readonly CommandTypes SetCurrent = new CommandTypes("Set Current", "Aw", 0, "");
            /// <summary>
            /// GetCurrent is the only entry whose identifier starts with A, so any reply beginning
            /// with A resolves to it.
            /// </summary>
            public static readonly CommandTypes GetCurrent = new CommandTypes("Get Current", "Ar", 7, "A");

            public static readonly CommandTypes SetDesiredPosition = new CommandTypes("Set Desired Position", "PwHA", 0, "");

            public static readonly CommandTypes SetFocalPower = new CommandTypes("Set Focal Power", "PwDA", 0, "");

            public static readonly CommandTypes SetUpperCurrentSwingLimit = new CommandTypes("Set Upper Current Swing Limit", "PwUA", 0, "");
            public static readonly CommandTypes SetLowerCurrentSwingLimit = new CommandTypes("Set Lower Current Swing Limit", "PwLA", 0, "");

            public static readonly CommandTypes SetFrequency = new CommandTypes("Set Frequency", "PwFA", 0, "");
            public static readonly CommandTypes GetFrequency = new CommandTypes("Get Frequency", "PrFA", 11, "PFA");

            /// <summary>
            /// Read commands use r where write commands use w. The reply drops that letter and
            /// sometimes the trailing A too, so PrDA is matched by a reply starting with PD.
            /// </summary>
            public static readonly CommandTypes GetFocalPower = new CommandTypes("Get Focal Power", "PrDA", 8, "PD");
            public static readonly CommandTypes GetDesiredPosition = new CommandTypes("Get Desired Position", "PrHA", 8, "PH");

            public static readonly CommandTypes GetUpperCurrentSwingLimit = new CommandTypes("Get Upper Current Swing Limit", "PrUA", 9, "PUA");
            public static readonly CommandTypes GetLowerCurrentSwingLimit = new CommandTypes("Get Lower Current Swing Limit", "PrLA", 9, "PLA");

            public static readonly CommandTypes SetMaxOutputCurrent = new CommandTypes("Set Maximum Output Current", "CwMA", 0, "");
            public static readonly CommandTypes SetUpperSoftwareLimit = new CommandTypes("Set Upper Software Limit", "CwUA", 0, "");
            public static readonly CommandTypes SetLowerSoftwareLimit = new CommandTypes("Set Lower Software Limit", "CwLA", 0, "");

            public static readonly CommandTypes GetMaxOutputCurrent = new CommandTypes("Get Maximum Output Current", "CrMA", 9, "CMA");
            public static readonly CommandTypes GetUpperSoftwareLimit = new CommandTypes("Get Upper Software Limit", "CrUA", 9, "CUA");
            public static readonly CommandTypes GetLowerSoftwareLimit = new CommandTypes("Get Lower Software Limit", "CrLA", 9, "CLA");

            /// <summary>
            /// These two have a nonzero ResponseLength but an empty response identifier, so
            /// FindCommandType never returns them.
            /// </summary>
            public static readonly CommandTypes EEPROMWrite = new CommandTypes("Write To EEPROM", "Z", 4, "");
            public static readonly CommandTypes EEPROMRead = new CommandTypes("Read EEPROM", "D", 259, "");

            public static readonly CommandTypes Reset = new CommandTypes("Reset Into Boot Mode", "RESET", 0, "");

            public static readonly CommandTypes NoDemo = new CommandTypes("Set Demo Mode", "NODEMO", 8, "yessir");

            /// <summary>
            /// The drift gain pair has distinct reply identifiers, Ow and Or, so a reply tells
            /// which of the two was answered.
            /// </summary>
            public static readonly CommandTypes SetDriftGain = new CommandTypes("Set Drift Gain", "Ow", 11, "Ow");
            public static readonly CommandTypes GetDriftGain = new CommandTypes("Get Drift Gain", "Or", 8, "Or");

            /// <summary>
            /// This entry has no send string and exists so a reply beginning with E can be
            /// classified. No definition removes it, so it stays in every definition's
            /// SupportedCommandTypes.
            /// </summary>
            public static readonly CommandTypes ErrorCommand = new CommandTypes("Command Error Message", "", 6, "E");

            /// <summary>
            /// Both second order entries share the reply identifier OD. Because the first declared
            /// match wins, a reply starting with OD is always reported as
            /// GetSecondOrderDriftParameters, even when it answers the set command.
            /// </summary>
            public static readonly CommandTypes GetSecondOrderDriftParameters = new CommandTypes("Get Second Order Drift Parameters", "OrD0000", 10, "OD");
            public static readonly CommandTypes SetSecondOrderDriftParameters = new CommandTypes("Set Second Order Drift Parameters", "OwD", 10, "OD");

            public static readonly CommandTypes GetStatus = new CommandTypes("Get Status Information", "Sr", 9, "S");
            public static readonly CommandTypes GetTemperatureA = new CommandTypes("Get Temperature", "TCA", 9, "TCA");
            public static readonly CommandTypes GetTemperatureB = new CommandTypes("Get Temperature", "TDA", 9, "TDA");

            /// <summary>
            /// Creates a new Command definition instance
            /// </summary>
            /// <param name="commandDescription">Human readable Command description</param>
            /// <param name="sendCommandIdentifier">Command as string which needs to be sent to the device</param>
            /// <param name="responseLength">Expected length of the response</param>
            /// <param name="responseCommandIdentifier">Expected response</param>
            private CommandTypes(string commandDescription, string sendCommandIdentifier, int responseLength, string responseCommandIdentifier)
            {
                //Allocate Parameters
                this.SendCommandIdentifier = sendCommandIdentifier;
                // The constructor is private, so the static fields are the only instances.
                // CommandTypes does not override Equals, so the Contains and Remove calls in the
                // definitions compare these instances by reference.
                this.CommandDescription = commandDescription;
                this.ResponseLength = responseLength;
                this.ResponseCommandIdentifier = responseCommandIdentifier;

                //Add to list
                CommandTypes.CommandTypeList.Add(this);
            }

            /// <summary>
            /// Human readable Command description
            /// </summary>
            public string CommandDescription { get; private set; }

            /// <summary>
            /// Command as string which needs to be sent to the device
            /// </summary>
            public string SendCommandIdentifier { get; private set; }

            /// <summary>
            /// Expected length of the response
            /// </summary>
            public int ResponseLength { get; private set; }

            /// <summary>
            /// Expected response
            /// </summary>
            public string ResponseCommandIdentifier { get; private set; }

            /// <summary>
            /// Decodes the raw reply bytes as text and returns the first table entry whose
            /// non-empty response identifier is a prefix of that text. It returns null when no
            /// entry matches, for example when the buffer is empty or holds only part of an
            /// identifier.
            /// </summary>
            public static CommandTypes FindCommandType(List<byte> receivedBytes)
            {
                // Only the no-match case is caught; any other exception reaches the caller.
                try
                {
                    // Bytes outside the ASCII range decode to '?', which no response identifier
                    // contains, so such a byte at the start prevents a match.
                    String stringBuffer = System.Text.Encoding.ASCII.GetString(receivedBytes.ToArray());

                    // Entries are tested in declaration order, and the first one whose response
                    // identifier matches the start of the buffer wins, so where a new entry is
                    // placed matters. Entries with an empty response identifier are skipped: they would match any
                    // buffer. Math.Min keeps Substring from throwing when the buffer is shorter
                    // than the identifier; a truncated buffer then simply fails to match. First
                    // throws InvalidOperationException when nothing matches, and that case is
                    // turned into a null result.
                    return CommandTypes.CommandTypeList.Where(c => c.ResponseCommandIdentifier != "" && c.ResponseCommandIdentifier == stringBuffer.Substring(0, Math.Min(stringBuffer.Length, c.ResponseCommandIdentifier.Length))).First();
                }
                catch (InvalidOperationException)
                {
                    return null;
                }

            }
        }

        /// <summary>
        /// Definition of a firmware type (examples are available in the list below)
        /// </summary>
        public class FirmwareDefinition : IComparable
        {
            /// <summary>
            /// Definition of a firmware type (examples are available in the list below)
            /// </summary>
            /// <param name="mTypeDescriptor">Firmware type</param>
            /// <param name="mFirmwareVersion">Firmware version</param>
            /// <param name="mCompatibleLensIdentifiers">List of compatible lens identifiers (as string)</param>
            /// <param name="mSupportedOperationModes">List of compatible operation modes</param>
            public FirmwareDefinition(FirmwareManager.FirmwareTypeDescriptors mTypeDescriptor, FirmwareVersion mFirmwareVersion,
                                      List<string> mCompatibleLensIdentifiers = null, List<OperationModes> mSupportedOperationModes = null)
            {
                //Allocate Parameters
                TypeDescriptor = mTypeDescriptor;
                FirmwareVersion = mFirmwareVersion;

                // Tags start empty on every definition. In the catalog only the two A 1.8
                // definitions get legacyVersionInformation, and GetFirmwareDescription checks for
                // that tag.
                FirmwareTags = new List<FirmwareTags>();

                //do we need lists?
                if (mCompatibleLensIdentifiers == null) mCompatibleLensIdentifiers = new List<string>();
                if (mSupportedOperationModes == null) mSupportedOperationModes = new List<OperationModes>();
                // These properties are still null in a new instance, so both always start as new
                // empty lists. Commands and features arrive only through AddCommandType and
                // AddFeature.
                if (SupportedCommandTypes == null) SupportedCommandTypes = new List<FirmwareManager.CommandTypes>();
                if (SupportedFeatures == null) SupportedFeatures = new List<Features>();

                //Allocate lists
                CompatibleLensIdentifiers = mCompatibleLensIdentifiers;
                // The caller's lists are stored by reference, so later changes made through the
                // passed lists also appear in this definition.
                SupportedOperationModes = mSupportedOperationModes;

            }

            /// <summary>
            /// Add a lens identifier to the compatibility list
            /// </summary>
            /// <param name="identifier">Lens identifier to be added to the list</param>
            public void AddCompatibleLensIdentifier(string identifier)
            {
                // Duplicates are not checked. A repeated identifier is stored twice, and
                // RemoveCompatibleLensIdentifier then removes only its first copy.
                CompatibleLensIdentifiers.Add(identifier);
            }

            /// <summary>
            /// Remove a lens identifier to the compatibility list
            /// </summary>
            /// <param name="identifier">Lens identifier to be removed from the list</param>
            public void RemoveCompatibleLensIdentifier(string identifier)
            {
                // An identifier that is not in the list is ignored and no error is raised.
                this.CompatibleLensIdentifiers.Remove(identifier);
            }

            /// <summary>
            /// Add a supported operation mode to the compatibility list
            /// </summary>
            /// <param name="operationMode">Operation mode to be added</param>
            public void AddOperationMode(OperationModes operationMode)
            {
                SupportedOperationModes.Add(operationMode);
            }

            /// <summary>
            /// Add supported operation modes to the compatibility list
            /// </summary>
            /// <param name="operationModeList">List of operation modes to be added</param>
            public void AddOperationMode(List<OperationModes> operationModeList)
            {
                // Modes already present are added again, so the list can hold duplicates.
                SupportedOperationModes.AddRange(operationModeList);
            }

            /// <summary>
            /// Remove an operation mode mode from the compatibility list
            /// </summary>
            /// <param name="operationMode">Operation mode to be removed</param>
            public void RemoveOperationMode(OperationModes operationMode)
            {
                // Removes only the first occurrence; an absent mode is ignored.
                SupportedOperationModes.Remove(operationMode);
            }

            /// <summary>
            /// Add a supported features to the compatibility list
            /// </summary>
            /// <param name="features">Features to be added</param>
            public void AddFeature(List<Features> features)
            {
                // An empty list adds nothing, which leaves the definition with no features.
                SupportedFeatures.AddRange(features);
            }

            /// <summary>
            /// Add a supported command type to the compatibility list
            /// </summary>
            /// <param name="commandType">Command type to be added</param>
            public void AddCommandType(CommandTypes commandType)
            {
                SupportedCommandTypes.Add(commandType);
            }

            /// <summary>
            /// Add supported command types to the compatibility list
            /// </summary>
            /// <param name="commandTypeList">List of command types to be added</param>
            public void AddCommandType(List<CommandTypes> commandTypeList)
            {
                // AddRange copies the entries present at call time. Later removals from this
                // definition never touch the static CommandTypeList or other definitions.
                SupportedCommandTypes.AddRange(commandTypeList);
            }

            /// <summary>
            /// Remove a command type from the compatibility list
            /// </summary>
            /// <param name="commandType">Command type to be removed</param>
            public void RemoveCommandType(CommandTypes commandType)
            {
                // Matches by reference and removes the first occurrence; a command that is not
                // present is ignored.
                SupportedCommandTypes.Remove(commandType);
            }

            /// <summary>
            /// Firmware type (examples:A,B,C,...)
            /// </summary>
            public FirmwareManager.FirmwareTypeDescriptors TypeDescriptor { get; private set; }

            /// <summary>
            /// List of supported operation modes
            /// </summary>
            public List<OperationModes> SupportedOperationModes { get; private set; }

            /// <summary>
            /// List of supported features
            /// </summary>
            public List<Features> SupportedFeatures { get; private set; }

            /// <summary>
            /// List fo supported command types
            /// </summary>
            public List<CommandTypes> SupportedCommandTypes { get; private set; }

            /// <summary>
            /// List of compatible lens identifiers
            /// </summary>
            public List<string> CompatibleLensIdentifiers { get; private set; }

            /// <summary>
            /// Firmware version
            /// </summary>
            public FirmwareVersion FirmwareVersion { get; private set; }

            public bool IsLegacyFirmware { get; private set; }

            public List<FirmwareTags> FirmwareTags { get; set; }

            /// <summary>
            /// Orders definitions by FirmwareVersion alone and ignores the type descriptor.
            /// List.Sort in GetBestSuitedFirmwareDefinition therefore puts the oldest version first
            /// and the newest last.
            /// </summary>
            public int CompareTo(object obj)
            {
                // A null argument sorts before any definition, following the usual IComparable
                // convention.
                if (obj == null) return 1;

                // Comparing against any other kind of object throws ArgumentException rather than
                // returning an ordering.
                FirmwareDefinition otherDefinition = obj as FirmwareDefinition;
                if (otherDefinition != null)
                    return this.FirmwareVersion.CompareTo(otherDefinition.FirmwareVersion);
                else
                    throw new ArgumentException("Object is not a Firmware Version");
            }
        }

        /// <summary>
        /// These backing fields are plain and unvalidated. Whatever a caller stores is exactly what
        /// the compatibility queries and conversions below compare against.
        /// </summary>
        FirmwareTypeDescriptors _activeFirmwareTypeDescriptor;
        public FirmwareManager.FirmwareTypeDescriptors ActiveFirmwareTypeDescriptor
        {
            get { return _activeFirmwareTypeDescriptor; }
            set { _activeFirmwareTypeDescriptor = value; }
        }

        FirmwareVersion _activeFirmwareVersion;
        public FirmwareVersion ActiveFirmwareVersion
        {
            get { return _activeFirmwareVersion; }
            set { _activeFirmwareVersion = value; }
        }

        string _activeLensIdentification;
        public string ActiveLensIdentification
        {
            get { return _activeLensIdentification; }
            set { _activeLensIdentification = value; }
        }

        /// <summary>
        /// FirmwareMaxCurrent is never set inside this class and starts at 0. DecodeCurrent returns
        /// 0 until a caller sets it, and EncodeCurrent divides by it, so it must be set before
        /// encoding currents.
        /// </summary>
        int _firmwareMaxCurrent;
        public int FirmwareMaxCurrent
        {
            get { return _firmwareMaxCurrent; }
            set { _firmwareMaxCurrent = value; }
        }

        string _firmwareBranch;
        public string ActiveFirmwareBranch
        {
            get { return _firmwareBranch; }
            set { _firmwareBranch = value; }
        }

        /// <summary>
        /// The part number and branch start as 0 and null until SetDefaultFirmwareConfiguration or
        /// a caller fills them. GetFirmwareDescription prints them for non-legacy firmware.
        /// </summary>
        int _firmwarePartNumber;
        public int ActiveFirmwarePartNumber
        {
            get { return _firmwarePartNumber; }
            set { _firmwarePartNumber = value; }
        }

        /// <summary>
        /// compatiblityMode false: strict firmware version, same firmware type
        /// compatiblityMode true: downward compatible firmware version, same firmware type
        /// </summary>
        private bool _compatiblityMode = false;

        /// <summary>
        /// Firmware identification bits
        /// </summary>
        public enum FirmwareTypeDescriptors
        {
            /// <summary>
            /// X is the starting type of a new manager and no catalog definition uses it. Until a
            /// real type is stored, every definition lookup returns null and every support query
            /// answers false.
            /// </summary>
            X = 0,
            A = 65,
            B = 66,
            C = 67,
            D = 68,
            E = 69,
            F = 70
        }

        /// <summary>
        /// Each member needs a matching LensValueState entry, created in the constructor, because
        /// the availability lookups use First() and throw when no entry exists.
        /// </summary>
        public enum LensValues
        {
            Position = 0,
            Temperature = 1,
            TemperatureB = 2,
        }

        /// <summary>
        /// A mutable pair: SetLensValueAvailableState flips Available in place on the single entry
        /// for each value.
        /// </summary>
        public class LensValueState
        {
            public LensValues LensValue { get; set; }
            public bool Available { get; set; }

            public LensValueState(LensValues mLensValue, bool mAvailable)
            {
                LensValue = mLensValue;
                Available = mAvailable;
            }
        }

        /// <summary>
        /// Current hardware errors
        /// </summary>
        private HardwareErrors _hardwareErrors = new HardwareErrors(0);

        /// <summary>
        /// Holds exactly one entry per LensValues member, all starting unavailable.
        /// PositionControlled mode stays refused until Position is marked available.
        /// </summary>
        private List<LensValueState> _lensValueStates = new List<LensValueState>();

        /// <summary>
        /// List of the compatible firmware types
        /// </summary>
        private List<FirmwareDefinition> _compatibleFirmwareTypes = new List<FirmwareDefinition>();

        /// <summary>
        /// Definitions listed here are consulted only by IsFirmwareUnsupported, which ignores their
        /// lens identifiers. They play no part in best-definition lookups.
        /// </summary>
        private List<FirmwareDefinition> _unsupportedFirmwareTypes = new List<FirmwareDefinition>();

        /// <summary>
        /// Create a new firmware manager instance
        /// </summary>
        public FirmwareManager()
        {
            //Set default values

            this.ActiveFirmwareTypeDescriptor = FirmwareTypeDescriptors.X;
            this.ActiveFirmwareVersion = new FirmwareVersion(0, 0, 0, 0);
            this.ActiveLensIdentification = String.Empty;

            // Adding a new LensValues member requires a new entry here, or the availability
            // methods throw for that member.
            _lensValueStates.Add(new LensValueState(LensValues.Position, false));
            _lensValueStates.Add(new LensValueState(LensValues.Temperature, false));
            _lensValueStates.Add(new LensValueState(LensValues.TemperatureB, false));

            // ########################################################################### //
            //                 Definition of unsupported firmware types                    //
            // ########################################################################### //
            this._unsupportedFirmwareTypes.Add(new FirmwareDefinition(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 3, 0, 0), new List<string>() { "" }));

            // ########################################################################### //
            //             List of all supported firmware types as of 2013-08-29           //
            // ########################################################################### //

            //A
            FirmwareDefinition A1_8_1334 = new FirmwareDefinition(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 8, 1334, 0), new List<string>() { "AE" });
            A1_8_1334.AddOperationMode(new List<OperationModes>() { OperationModes.Analog, OperationModes.Current, OperationModes.Rectangular, OperationModes.Sinusoidal, OperationModes.Triangular, OperationModes.FocalPower });
            // Each definition starts with every command in the table and then removes the ones its
            // firmware lacks. A command added to CommandTypes later is therefore supported by
            // every definition unless it is removed here.
            A1_8_1334.AddCommandType(CommandTypes.CommandTypeList);
            A1_8_1334.RemoveCommandType(CommandTypes.GetDesiredPosition);
            A1_8_1334.RemoveCommandType(CommandTypes.GetActualPosition);
            A1_8_1334.RemoveCommandType(CommandTypes.SetDesiredPosition);
            A1_8_1334.RemoveCommandType(CommandTypes.GetFirmwareType);
            A1_8_1334.RemoveCommandType(CommandTypes.GetFirmwarePartNumber);
            A1_8_1334.RemoveCommandType(CommandTypes.GetFirmwareBranch);
            A1_8_1334.RemoveCommandType(CommandTypes.GetStatus);
            A1_8_1334.RemoveCommandType(CommandTypes.GetTemperatureA);
            A1_8_1334.RemoveCommandType(CommandTypes.GetTemperatureB);
            A1_8_1334.RemoveCommandType(CommandTypes.SetDriftGain);
            A1_8_1334.RemoveCommandType(CommandTypes.GetDriftGain);
            A1_8_1334.RemoveCommandType(CommandTypes.SetSecondOrderDriftParameters);
            A1_8_1334.RemoveCommandType(CommandTypes.GetSecondOrderDriftParameters);
            A1_8_1334.FirmwareTags.Add(FirmwareTags.legacyVersionInformation);
            // Insertion order in the catalog does not matter, because
            // GetBestSuitedFirmwareDefinition sorts the candidates by version before picking one.
            this._compatibleFirmwareTypes.Add(A1_8_1334);

            // This definition shares major and minor version 1.8 with the previous one and differs
            // in the third number. It adds LegacyDriftCompensation and keeps the drift gain
            // commands, and when both pass the filter the sort makes this newer one the pick.
            FirmwareDefinition A1_8_1450 = new FirmwareDefinition(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 8, 1450, 0), new List<string>() { "AE" });
            A1_8_1450.AddOperationMode(new List<OperationModes>() { OperationModes.Analog, OperationModes.Current, OperationModes.Rectangular, OperationModes.Sinusoidal, OperationModes.Triangular, OperationModes.FocalPower });
            A1_8_1450.AddFeature(new List<Features>() { Features.LegacyDriftCompensation });
            A1_8_1450.AddCommandType(CommandTypes.CommandTypeList);
            A1_8_1450.RemoveCommandType(CommandTypes.GetDesiredPosition);
            A1_8_1450.RemoveCommandType(CommandTypes.GetActualPosition);
            A1_8_1450.RemoveCommandType(CommandTypes.SetDesiredPosition);
            A1_8_1450.RemoveCommandType(CommandTypes.GetFirmwareType);
            A1_8_1450.RemoveCommandType(CommandTypes.GetFirmwarePartNumber);
            A1_8_1450.RemoveCommandType(CommandTypes.GetFirmwareBranch);
            A1_8_1450.RemoveCommandType(CommandTypes.GetStatus);
            A1_8_1450.RemoveCommandType(CommandTypes.GetTemperatureA);
            A1_8_1450.RemoveCommandType(CommandTypes.GetTemperatureB);
            A1_8_1450.RemoveCommandType(CommandTypes.SetSecondOrderDriftParameters);
            A1_8_1450.RemoveCommandType(CommandTypes.GetSecondOrderDriftParameters);
            A1_8_1450.FirmwareTags.Add(FirmwareTags.legacyVersionInformation);
            this._compatibleFirmwareTypes.Add(A1_8_1450);

            // Unlike the 1.8 definitions, A 1.9 keeps the type, part number, branch, status and
            // GetTemperatureA queries and drops the legacy temperature pair. It carries no legacy
            // tag, so its description shows the stored part number, branch and type.
            FirmwareDefinition A1_9_1674 = new FirmwareDefinition(FirmwareTypeDescriptors.A, new FirmwareVersion(1, 9, 1674, 0), new List<string>() { "AE" });
            A1_9_1674.AddOperationMode(new List<OperationModes>() { OperationModes.Analog, OperationModes.Current, OperationModes.Rectangular, OperationModes.Sinusoidal, OperationModes.Triangular, OperationModes.FocalPower });
            A1_9_1674.AddFeature(new List<Features>() { Features.LegacyDriftCompensation });
            A1_9_1674.AddCommandType(CommandTypes.CommandTypeList);
            A1_9_1674.RemoveCommandType(CommandTypes.GetDesiredPosition);
            A1_9_1674.RemoveCommandType(CommandTypes.GetActualPosition);
            A1_9_1674.RemoveCommandType(CommandTypes.SetDesiredPosition);
            A1_9_1674.RemoveCommandType(CommandTypes.GetTemperatureB);
            A1_9_1674.RemoveCommandType(CommandTypes.GetTemperatureLegacyA);
            A1_9_1674.RemoveCommandType(CommandTypes.GetTemperatureLegacyB);
            A1_9_1674.RemoveCommandType(CommandTypes.SetSecondOrderDriftParameters);
            A1_9_1674.RemoveCommandType(CommandTypes.GetSecondOrderDriftParameters);
            this._compatibleFirmwareTypes.Add(A1_9_1674);

            //B
            FirmwareDefinition B1_0_0 = new FirmwareDefinition(FirmwareTypeDescriptors.B, new FirmwareVersion(1, 0, 0, 0), new List<string>() { "AF" });
            // B is the only type offering DoubleExponentialCompensation, and it keeps the full
            // command table together with PositionControlled mode.
            B1_0_0.AddOperationMode(new List<OperationModes>() { OperationModes.Analog, OperationModes.Current, OperationModes.Rectangular, OperationModes.Sinusoidal, OperationModes.Triangular, OperationModes.FocalPower, OperationModes.PositionControlled });
            B1_0_0.AddFeature(new List<Features>() { Features.DoubleExponentialCompensation });
            B1_0_0.AddCommandType(CommandTypes.CommandTypeList);
            this._compatibleFirmwareTypes.Add(B1_0_0);

            //C
            FirmwareDefinition C1_0_0 = new FirmwareDefinition(FirmwareTypeDescriptors.C, new FirmwareVersion(1, 0, 0, 0), new List<string>() { "AN" });
            // The C, D and E definitions differ only in type descriptor. Each accepts lens AN,
            // keeps every command, offers PositionControlled mode and lists no features.
            C1_0_0.AddOperationMode(new List<OperationModes>() { OperationModes.Analog, OperationModes.Current, OperationModes.Rectangular, OperationModes.Sinusoidal, OperationModes.Triangular, OperationModes.FocalPower, OperationModes.PositionControlled });
            C1_0_0.AddCommandType(CommandTypes.CommandTypeList);
            this._compatibleFirmwareTypes.Add(C1_0_0);

            //D
            FirmwareDefinition D1_0_0 = new FirmwareDefinition(FirmwareTypeDescriptors.D, new FirmwareVersion(1, 0, 0, 0), new List<string>() { "AN" });
            D1_0_0.AddOperationMode(new List<OperationModes>() { OperationModes.Analog, OperationModes.Current, OperationModes.Rectangular, OperationModes.Sinusoidal, OperationModes.Triangular, OperationModes.FocalPower, OperationModes.PositionControlled });
            D1_0_0.AddCommandType(CommandTypes.CommandTypeList);
            this._compatibleFirmwareTypes.Add(D1_0_0);

            //E
            FirmwareDefinition E1_0_0 = new FirmwareDefinition(FirmwareTypeDescriptors.E, new FirmwareVersion(1, 0, 0, 0), new List<string>() { "AN" });
            E1_0_0.AddOperationMode(new List<OperationModes>() { OperationModes.Analog, OperationModes.Current, OperationModes.Rectangular, OperationModes.Sinusoidal, OperationModes.Triangular, OperationModes.FocalPower, OperationModes.PositionControlled });
            E1_0_0.AddCommandType(CommandTypes.CommandTypeList);
            this._compatibleFirmwareTypes.Add(E1_0_0);

            //F
            FirmwareDefinition F1_0_0_AN = new FirmwareDefinition(FirmwareTypeDescriptors.F, new FirmwareVersion(1, 0, 0, 0), new List<string>() { "AN" });
            // F drops PositionControlled mode together with the position and drift gain commands,
            // even though its lens identifier matches the C, D and E definitions.
            F1_0_0_AN.AddOperationMode(new List<OperationModes>() { OperationModes.Analog, OperationModes.Current, OperationModes.Rectangular, OperationModes.Sinusoidal, OperationModes.Triangular, OperationModes.FocalPower });
            F1_0_0_AN.AddCommandType(CommandTypes.CommandTypeList);
            F1_0_0_AN.RemoveCommandType(CommandTypes.GetDesiredPosition);
            F1_0_0_AN.RemoveCommandType(CommandTypes.GetActualPosition);
            F1_0_0_AN.RemoveCommandType(CommandTypes.SetDesiredPosition);
            F1_0_0_AN.RemoveCommandType(CommandTypes.GetDriftGain);
            F1_0_0_AN.RemoveCommandType(CommandTypes.SetDriftGain);
            F1_0_0_AN.RemoveCommandType(CommandTypes.GetTemperatureB);
            F1_0_0_AN.RemoveCommandType(CommandTypes.GetTemperatureLegacyA);
            F1_0_0_AN.RemoveCommandType(CommandTypes.GetTemperatureLegacyB);
            // This call adds nothing. Both F definitions have no features, so IsFeatureSupported
            // returns false for every feature on F firmware.
            F1_0_0_AN.AddFeature(new List<Features>() {}); 
            this._compatibleFirmwareTypes.Add(F1_0_0_AN);

            // This is the only definition accepting more than one lens identifier, so one F 1.9
            // firmware is lens-compatible with AN, AE and AQ.
            FirmwareDefinition F1_9_0_AN_AE_AQ = new FirmwareDefinition(FirmwareTypeDescriptors.F, new FirmwareVersion(1, 9, 0, 0), new List<string>() { "AN", "AE", "AQ" });
            // Compared with F 1.0, this list leaves out Triangular mode.
            F1_9_0_AN_AE_AQ.AddOperationMode(new List<OperationModes>() { OperationModes.Analog, OperationModes.Current, OperationModes.Rectangular, OperationModes.Sinusoidal, OperationModes.FocalPower });
            F1_9_0_AN_AE_AQ.AddCommandType(CommandTypes.CommandTypeList);
            F1_9_0_AN_AE_AQ.RemoveCommandType(CommandTypes.GetDesiredPosition);
            F1_9_0_AN_AE_AQ.RemoveCommandType(CommandTypes.GetActualPosition);
            F1_9_0_AN_AE_AQ.RemoveCommandType(CommandTypes.SetDesiredPosition);
            F1_9_0_AN_AE_AQ.RemoveCommandType(CommandTypes.GetDriftGain);
            F1_9_0_AN_AE_AQ.RemoveCommandType(CommandTypes.SetDriftGain);
            F1_9_0_AN_AE_AQ.RemoveCommandType(CommandTypes.GetTemperatureB);
            F1_9_0_AN_AE_AQ.RemoveCommandType(CommandTypes.GetTemperatureLegacyA);
            F1_9_0_AN_AE_AQ.RemoveCommandType(CommandTypes.GetTemperatureLegacyB);
            F1_9_0_AN_AE_AQ.AddFeature(new List<Features>() { });           
            this._compatibleFirmwareTypes.Add(F1_9_0_AN_AE_AQ);

            // ########################################################################### //
            //                             End of list                                     //
            // ########################################################################### //

        }

        /// <summary>
        /// Parse the firmware type given from the device
        /// </summary>
        /// <param name="firmwareTypeByte">Firmware type as byte</param>
        /// <returns>Corresponding Firmware Type</returns>
        public FirmwareTypeDescriptors ParseFirmwareType(byte firmwareTypeByte)
        {
            FirmwareTypeDescriptors firmwareType;

            try
            {
                // The cast keeps the byte's numeric value whether or not a member has it. A value
                // naming no member matches no catalog definition, so later lookups return null.
                firmwareType = (FirmwareTypeDescriptors)firmwareTypeByte;
            }
            catch (Exception)
            {
                return FirmwareManager.FirmwareTypeDescriptors.X;
            }

            return firmwareType;
        }

        /// <summary>
        /// Get the firmware description (mostly for displaying the firmware type and version
        /// </summary>
        /// <returns>String which describes firmware version</returns>
        public string GetFirmwareDescription()
        {
            // GetBestSuitedFirmwareDefinition can return null: a firmware without a matching
            // definition is described by what was read from it.
            if (GetBestSuitedFirmwareDefinition(false)?.FirmwareTags.Contains(FirmwareManager.FirmwareTags.legacyVersionInformation) == true)
            {
                // Firmware tagged as legacy is described with a fixed suffix instead of the stored
                // part number, branch and type. The lookup runs without the lens check and obeys
                // the current compatibility mode.
                return this.ActiveFirmwareVersion.GetPartialString() + " (133899-00-A)";
            }
            else
            {
                // The enum prints by member name and a null branch prints as nothing. With part
                // number 1234, branch 01 and type C, for example, the suffix reads (1234-01-C).
                return this.ActiveFirmwareVersion.GetPartialString() + " (" + this.ActiveFirmwarePartNumber + "-" + this.ActiveFirmwareBranch + "-" + this.ActiveFirmwareTypeDescriptor + ")";
            }
        }

        /// <summary>
        /// Enable compatibility mode
        /// </summary>
        /// <param name="compatibilityMode">True = Lrger firmware upgrade versions are accepted, False = Only the exact firmware versions are accepted</param>
        public void SetCompatibilityMode(bool compatibilityMode)
        {
            // Nothing is cached, so the new mode takes effect on the next query that looks up a
            // definition.
            _compatiblityMode = compatibilityMode;
        }

        public bool IsFirmwareUnsupported()
        {
            // Matches on type and on version while ignoring build and revision. It ignores lens
            // identification and compatibility mode, so it answers the same in either mode.
            return this._unsupportedFirmwareTypes.Where
                                (
                                         iterator => iterator.TypeDescriptor == this.ActiveFirmwareTypeDescriptor &&
                                         iterator.FirmwareVersion.IsEqual(this.ActiveFirmwareVersion, ignoreBuild: true, ignoreRevision: true)
                                ).Any();
        }
        /// <summary>
        /// Check if the firmware version fits a firmware type
        /// </summary>
        /// <returns>True = firmware is supported, False = Firmwareversion was not in the compatibility list</returns>
        public bool IsFirmawareVersionAndTypeSupported()
        {
            // Uses the lookup without the lens check, so a firmware can count as supported even
            // when the attached lens identifier is not accepted.
            FirmwareDefinition firmwareType = GetBestSuitedFirmwareDefinition();

            return (firmwareType == null ? false : true);
        }

        public void SetDefaultFirmwareConfiguration()
        {
            // The firmware version is left untouched. After this call, lookups for type A and lens
            // AE depend only on whatever ActiveFirmwareVersion already holds.
            this.ActiveFirmwarePartNumber = 133899;
            this.ActiveFirmwareBranch = "00";
            this.ActiveFirmwareTypeDescriptor = FirmwareTypeDescriptors.A;
            this.ActiveLensIdentification = "AE";
        }

        public void SetEmptyLensIdentification()
        {
            this.ActiveLensIdentification = string.Empty;
        }

        public bool IsCommandSupported(CommandTypes command)
        {
            // Unlike the mode and feature queries, this checks neither the lens nor the IsNewer
            // guard; it depends only on the chosen definition's command list.
            FirmwareDefinition firmwareType = GetBestSuitedFirmwareDefinition();

            if (firmwareType == null) return false;

            return firmwareType.SupportedCommandTypes.Contains(command);
        }

        public void SetErrorByte(byte errorByte)
        {
            // These two calls are the only writers of _hardwareErrors, whose flags the lens checks
            // for modes and features read.
            _hardwareErrors.SetErrorByte(errorByte);
        }

        public void SetStatusInformation(uint status)
        {
            _hardwareErrors.SetStatusInformation(status);
        }

        public void SetLensValueAvailableState(LensValues lensValue, bool available)
        {
            // First() throws InvalidOperationException for a value without an entry; the
            // constructor creates one entry for each current member.
            _lensValueStates.Where(iterator => iterator.LensValue == lensValue).First().Available = available;
        }

        public bool IsValueAvailable(LensValues lensValue)
        {
            return _lensValueStates.Where(iterator => iterator.LensValue == lensValue).First().Available;
        }

        public bool IsLensTypeCompatible()
        {

            // Lens compatibility means some definition matches type, version and the exact lens
            // identifier string under the current compatibility mode.
            FirmwareDefinition firmwareType = GetBestSuitedFirmwareDefinition(true);

            if (firmwareType == null)
            {
                //Abort if lens and firmware are not corresponding                    
                return false;
            }

            return true;
        }

        public bool IsOperationModeSupportedByFirmware(OperationModes operationMode)
        {
            FirmwareDefinition firmwareType = GetBestSuitedFirmwareDefinition();

            if (firmwareType == null) return false;

            // A second version check through IsNewer, with different flags than the filter's
            // IsOlderOrEqual, refuses the mode if the picked definition is newer than the active
            // firmware.
            if (firmwareType.FirmwareVersion.IsNewer(this.ActiveFirmwareVersion, false, false))
            {
                return false;
            }

            return firmwareType.SupportedOperationModes.Contains(operationMode);
        }

        public bool IsOperationModeSupportedByFirmwareAndLens(OperationModes operationMode)
        {
            FirmwareDefinition firmwareType = GetBestSuitedFirmwareDefinition();

            if (firmwareType == null) return false;

            if (firmwareType.FirmwareVersion.IsNewer(this.ActiveFirmwareVersion, false, false))
            {
                return false;
            }

            // The mode must also pass the lens-side check, which reads hardware error flags and
            // value availability.
            return firmwareType.SupportedOperationModes.Contains(operationMode) && this.IsOperationModeSupportedByLens(operationMode);
        }

        /// <summary>
        /// Modes other than FocalPower and PositionControlled have no lens-side condition and
        /// always pass here.
        /// </summary>
        private bool IsOperationModeSupportedByLens(OperationModes operationMode)
        {
            bool compatible = true;

            switch (operationMode)
            {
                case OperationModes.FocalPower:
                    // FocalPower is refused when any of the three listed error flags is set.
                    compatible = !_hardwareErrors.GetErrorStatus(HardwareErrors.ErrorDescriptor.FocalLengthInversion) &&
                               !_hardwareErrors.GetErrorStatus(HardwareErrors.ErrorDescriptor.LensCommunicationError) &&
                               !_hardwareErrors.GetErrorStatus(HardwareErrors.ErrorDescriptor.NoOrFaultyEEPROM);
                    break;

                case OperationModes.PositionControlled:
                    // PositionControlled needs a working lens link and the Position value marked
                    // available, and Position starts out unavailable.
                    compatible = !_hardwareErrors.GetErrorStatus(HardwareErrors.ErrorDescriptor.LensCommunicationError) && this.IsValueAvailable(LensValues.Position);
                    break;

            }

            return compatible;
        }

        public bool IsFeatureSupported(Features feature)
        {
            // Unlike the mode queries, features use the lens-checked lookup, so a mismatched lens
            // identifier alone makes every feature unsupported.
            FirmwareDefinition firmwareType = GetBestSuitedFirmwareDefinition(true);

            if (firmwareType == null) return false;

            if (firmwareType.FirmwareVersion.IsNewer(this.ActiveFirmwareVersion, false, false))
            {
                return false;
            }

            return firmwareType.SupportedFeatures.Contains(feature) && this.IsFeatureSupportedByLens(feature);
        }

        private bool IsFeatureSupportedByLens(Features feature)
        {
            bool compatible = true;

            // Both listed features need the same three error flags to be clear. Any other feature
            // passes here and is gated only by the definition's SupportedFeatures.
            switch (feature)
            {
                case Features.LegacyDriftCompensation:
                    compatible = !_hardwareErrors.GetErrorStatus(HardwareErrors.ErrorDescriptor.FocalLengthInversion) &&
                                 !_hardwareErrors.GetErrorStatus(HardwareErrors.ErrorDescriptor.LensCommunicationError) &&
                                 !_hardwareErrors.GetErrorStatus(HardwareErrors.ErrorDescriptor.NoOrFaultyEEPROM);
                    break;

                case Features.DoubleExponentialCompensation:
                    compatible = !_hardwareErrors.GetErrorStatus(HardwareErrors.ErrorDescriptor.FocalLengthInversion) &&
                                 !_hardwareErrors.GetErrorStatus(HardwareErrors.ErrorDescriptor.LensCommunicationError) &&
                                 !_hardwareErrors.GetErrorStatus(HardwareErrors.ErrorDescriptor.NoOrFaultyEEPROM);
                    break;

            }

            return compatible;
        }

        public bool GetErrorStatus(HardwareErrors.ErrorDescriptor errorStatus)
        {
            return _hardwareErrors.GetErrorStatus(errorStatus);
        }

        public string GetHardwareErrorString()
        {
            return _hardwareErrors.GetErrorString();
        }

        /// <summary>
        /// Get the most suitable firmware type depending on the given firmware version. -> Downward compatible
        /// </summary>
        /// <param name="checkLensType">Specify if the lens should be checked for compatibility as well</param>
        /// <returns>FirmwareDefinition instance</returns>
        private FirmwareDefinition GetBestSuitedFirmwareDefinition(bool checkLensType = false)
        {
            // This initial empty list is always replaced by one of the two branches below.
            List<FirmwareDefinition> mDownwardCompatibleFirmwareTypes = new List<FirmwareDefinition>();

            if (checkLensType) //check firmware, firmware type, and lens identification
            {
                // Lens matching is an exact, case-sensitive string comparison against the
                // definition's identifier list.
                mDownwardCompatibleFirmwareTypes = this._compatibleFirmwareTypes.Where
                    (   iterator => iterator.TypeDescriptor == this.ActiveFirmwareTypeDescriptor &&
                        iterator.CompatibleLensIdentifiers.Contains(this.ActiveLensIdentification) &&
                        iterator.FirmwareVersion.IsOlderOrEqual(this.ActiveFirmwareVersion, false, true)
                    ).ToList();
            }
            else if (!checkLensType) //check only firmware and firmware type
            {
                // This branch runs whenever checkLensType is false and ignores lens identifiers
                // entirely.
                mDownwardCompatibleFirmwareTypes = this._compatibleFirmwareTypes.Where
                    (
                        iterator => iterator.TypeDescriptor == this.ActiveFirmwareTypeDescriptor &&
                        iterator.FirmwareVersion.IsOlderOrEqual(this.ActiveFirmwareVersion, false, true)
                    ).ToList();
            }

            // Sort orders by CompareTo, from oldest version to newest. If two definitions of one
            // type ever share a version, List.Sort does not guarantee which of them ends up last.
            mDownwardCompatibleFirmwareTypes.Sort();

            // With no candidate, the result is null, and every caller treats null as not
            // supported.
            if (mDownwardCompatibleFirmwareTypes.Count == 0) return null;

            // The last element after sorting is the newest candidate version.
            FirmwareDefinition bestSuitedFirmwareType = mDownwardCompatibleFirmwareTypes.ElementAt(mDownwardCompatibleFirmwareTypes.Count - 1);

            if (!_compatiblityMode)
            {
                // Strict mode keeps the candidate only if it equals the active version when build
                // and revision are ignored. If the filter keeps F 1.0 and F 1.9 for an active F
                // 2.0, strict mode returns null while compatibility mode returns the F 1.9
                // definition.
                bool versionEquals = this.ActiveFirmwareVersion.IsEqual(bestSuitedFirmwareType.FirmwareVersion, ignoreBuild: true, ignoreRevision: true);

                if (!versionEquals)
                {
                    bestSuitedFirmwareType = null;
                }
            }

            return bestSuitedFirmwareType;
        }

        /// <summary>
        /// Check if for the active firmware type an upgrade to another firmware version is possible
        /// </summary>
        /// <returns>True = Upgrade is possible, False = no upgrade available</returns>
        public bool SuggestFirmwareUpgrade()
        {
            // Needs a matching definition first, so firmware with no match never gets an upgrade
            // suggestion. The lens identification is not considered.
            FirmwareDefinition bestSuitedFirmwareType = this.GetBestSuitedFirmwareDefinition();

            if (bestSuitedFirmwareType != null)
            {
                // Looks for any same-type definition newer than the picked one. A picked F 1.0
                // finds F 1.9 and returns true, while a picked A 1.9.1674 finds nothing newer and
                // returns false.
                List<FirmwareDefinition> newerFirmwareVersions = this._compatibleFirmwareTypes.Where(iterator => iterator.FirmwareVersion.IsNewer(bestSuitedFirmwareType.FirmwareVersion, false, false) &&
                                                iterator.TypeDescriptor == this.ActiveFirmwareTypeDescriptor).ToList();

                if (newerFirmwareVersions.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else return false;

        }

        public double DecodeSODScaling(int encodedScalingFactor)
        {
            // Each raw step is worth 0.02, so a raw value of 50 decodes to 1.0.
            return encodedScalingFactor * 0.02;
        }

        public int EncodeSODScaling(double scalingFactor)
        {
            // The division is truncated toward zero. Encoding 0.05 gives 2.5, stored as 2, which
            // decodes back to 0.04.
            return (int)(scalingFactor / 0.02);
        }

        public double DecodeCurrent(int current)
        {
            // The raw value is clamped to ±4095 before scaling, so out-of-range readings saturate
            // instead of growing.
            if (current > 4095)
                current = 4095;
            if (current < -4095)
                current = -4095;

            // Full scale 4095 maps to FirmwareMaxCurrent / 100. With FirmwareMaxCurrent 30000, a
            // raw value of 4095 gives 300.0 and a raw value of 2048 gives about 150.04.
            return (current / 4095.0) * FirmwareMaxCurrent / 100.0;
        }

        public int EncodeCurrent(double current)
        {
            // This is the inverse of DecodeCurrent, truncated. With FirmwareMaxCurrent 30000, a
            // current of 150 gives 409500 × 150 / 30000 = 2047.5, stored as 2047.
            int analogCurrent = (int)((409500.0 * current) / FirmwareMaxCurrent);

            // Clamping happens after scaling, so any current above full scale encodes as ±4095.
            if (analogCurrent > 4095)
                analogCurrent = 4095;
            if (analogCurrent < -4095)
                analogCurrent = -4095;

            return analogCurrent;
        }

        public Int16 EncodeTemperature(double temperature)
        {
            // The value is scaled to sixteenths and masked to the low 13 bits; 25.5 becomes 408.
            // Keep the input non-negative, because converting a negative double to uint in an
            // unchecked context has no specified result.
            return (Int16)((uint)(temperature * 16) & (0x1FFF));
        }

        public double DecodeTemperature(int temperature)
        {
            // The low 12 bits are sign-extended and divided by 16, so 0x190 decodes to 25.0 and
            // 0xFF0 decodes to -1.0.
            return (this.SignExtension(temperature) * (1.0 / 16.0));
        }

        private int SignExtension(int input)
        {
            // Keeps only the low 12 bits of the raw value; higher bits of the input are discarded.
            int mask = 0xFFF & input;

            int signMask = 0x800;

            // Bit 11 is the sign bit of the 12-bit field. When it is set, every bit above bit 11
            // is filled with ones, so 0xFF0 becomes -16.
            if ((signMask & input) > 0)
            {
                mask = (mask | unchecked((int)0xFFFFF000));
            }
            return mask;
        }

        public double DecodeDriftGain(double driftGain)
        {
            // The raw gain is in hundredths, so 150 decodes to 1.5.
            return driftGain / 100.0;
        }

        public Int16 EncodeDriftGain(double driftGain)
        {
            // The value is truncated to hundredths, so 1.234 becomes 123. Inputs must stay within
            // about ±327.67 to fit an Int16.
            return (Int16)(driftGain * 100.0);
        }

        public int EncodeFrequency(double frequency)
        {
            int frequencyAsBinary = 0;

            // The frequency is stored in thousandths and truncated, so 12.3456 becomes 12345.
            frequencyAsBinary = (int)(frequency * 1000.0);

            // Zero, negative values and anything below 0.001 are raised to 1, the smallest
            // encodable frequency of 0.001.
            if (frequencyAsBinary <= 0) frequencyAsBinary = 1;

            if (frequencyAsBinary > int.MaxValue) frequencyAsBinary = int.MaxValue;

            return frequencyAsBinary;
        }

        public double DecodeFrequency(int frequencyAsBinary)
        {
            // A raw value of 12345 decodes to 12.345.
            return frequencyAsBinary / 1000.0;
        }

        public double DecodeDiopters(int diopters)
        {
            // Type A values carry an offset of -5 after dividing by 200, so a raw 1000 means 0 on
            // type A and 5 on every other type. The active type must therefore be stored before
            // any conversion.
            if (this.ActiveFirmwareTypeDescriptor == FirmwareTypeDescriptors.A)
                return (diopters / 200.0) - 5;
            else
                return (diopters / 200.0);
        }

        public int EncodeDiopters(double diopters)
        {
            // This is the inverse of DecodeDiopters, truncated. A value of 2.5 encodes to 1500 on
            // type A and to 500 on other types.
            if (this.ActiveFirmwareTypeDescriptor == FirmwareTypeDescriptors.A)
                return (int)((diopters + 5) * 200.0);
            else
                return (int)(diopters * 200.0);
        }
        /// <summary>
        /// legacyVersionInformation is the only tag. It is attached to the A 1.8 definitions and
        /// read by GetFirmwareDescription.
        /// </summary>
        public enum FirmwareTags
        {
            legacyVersionInformation,
        }
    }
}
