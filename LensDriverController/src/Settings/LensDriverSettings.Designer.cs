namespace LensDriverController.Settings {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class LensDriverSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static LensDriverSettings defaultInstance = ((LensDriverSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new LensDriverSettings())));
        
        public static LensDriverSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Undefined")]
        public string operationMode {
            get {
                return ((string)(this["operationMode"]));
            }
            set {
                this["operationMode"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int current {
            get {
                return ((int)(this["current"]));
            }
            set {
                this["current"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int frequency {
            get {
                return ((int)(this["frequency"]));
            }
            set {
                this["frequency"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int lowerCurrentSwing {
            get {
                return ((int)(this["lowerCurrentSwing"]));
            }
            set {
                this["lowerCurrentSwing"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int upperCurrentSwing {
            get {
                return ((int)(this["upperCurrentSwing"]));
            }
            set {
                this["upperCurrentSwing"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000000")]
        public int maxFrequency {
            get {
                return ((int)(this["maxFrequency"]));
            }
            set {
                this["maxFrequency"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Velrolio Lens Driver powered by atmel")]
        public string lensDriverHardwareID {
            get {
                return ((string)(this["lensDriverHardwareID"]));
            }
            set {
                this["lensDriverHardwareID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public double minOperationTemperature {
            get {
                return ((double)(this["minOperationTemperature"]));
            }
            set {
                this["minOperationTemperature"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("45")]
        public double maxOperationTemperature {
            get {
                return ((double)(this["maxOperationTemperature"]));
            }
            set {
                this["maxOperationTemperature"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string fastFocusInput {
            get {
                return ((string)(this["fastFocusInput"]));
            }
            set {
                this["fastFocusInput"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string fastFocusFocalPower {
            get {
                return ((string)(this["fastFocusFocalPower"]));
            }
            set {
                this["fastFocusFocalPower"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool sensorControl {
            get {
                return ((bool)(this["sensorControl"]));
            }
            set {
                this["sensorControl"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int focalPower {
            get {
                return ((int)(this["focalPower"]));
            }
            set {
                this["focalPower"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool settingsUpgradeRequired {
            get {
                return ((bool)(this["settingsUpgradeRequired"]));
            }
            set {
                this["settingsUpgradeRequired"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showStartupDriverWizard {
            get {
                return ((bool)(this["showStartupDriverWizard"]));
            }
            set {
                this["showStartupDriverWizard"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int defaultDriftGain {
            get {
                return ((int)(this["defaultDriftGain"]));
            }
            set {
                this["defaultDriftGain"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public string maxDriftGainLimit {
            get {
                return ((string)(this["maxDriftGainLimit"]));
            }
            set {
                this["maxDriftGainLimit"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string minDriftGainLimit {
            get {
                return ((string)(this["minDriftGainLimit"]));
            }
            set {
                this["minDriftGainLimit"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Generic.List<global::LensDriverController.Dto.DataPoint> focalPowerCalibrationList {
            get {
                return ((global::System.Collections.Generic.List<global::LensDriverController.Dto.DataPoint>)(this["focalPowerCalibrationList"]));
            }
            set {
                this["focalPowerCalibrationList"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Generic.List<global::LensDriverController.Dto.DataPoint> currentCalibrationList {
            get {
                return ((global::System.Collections.Generic.List<global::LensDriverController.Dto.DataPoint>)(this["currentCalibrationList"]));
            }
            set {
                this["currentCalibrationList"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int desiredPosition {
            get {
                return ((int)(this["desiredPosition"]));
            }
            set {
                this["desiredPosition"] = value;
            }
        }
    }
}
