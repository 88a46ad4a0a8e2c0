/*
 * Exposes per-user application settings as typed properties over ApplicationSettingsBase, each
 * backed by the string-keyed indexer under its own property name. All access goes through one
 * shared Synchronized instance reached via Default. Each getter unboxes or casts the stored object
 * to the property type, and each setter stores the value back; nothing is written to disk until
 * Save is called on the instance. Defaults are given as text and converted to the property type
 * when no saved value exists.
 */
namespace IxlaZo.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once when the type initializes; Synchronized wraps it so that indexer access
        /// from several threads is serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// UserScoped means each user's value is kept apart and can be written at run time; the
        /// text default converts to FormWindowState.Normal.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState FormMainState {
            get {
                // The key string must stay equal to the property name, because the base class
                // finds the setting by that name; an unknown key makes the indexer throw
                // SettingsPropertyNotFoundException.
                return ((global::System.Windows.Forms.FormWindowState)(this["FormMainState"]));
            }
            set {
                // Assigning through the indexer raises the cancelable SettingChanging event before
                // the value is stored.
                this["FormMainState"] = value;
            }
        }
        
        /// <summary>
        /// The default text is parsed as a Point with X and Y both 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormMainLocation {
            get {
                // Point is a struct, so the getter hands out a copy; to move the stored location,
                // assign a whole new Point through the setter.
                return ((global::System.Drawing.Point)(this["FormMainLocation"]));
            }
            set {
                this["FormMainLocation"] = value;
            }
        }
        
        /// <summary>
        /// The parsed default is a Size with width and height both 0; as with the location, change
        /// it by assigning a new Size.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size FormMainSize {
            get {
                return ((global::System.Drawing.Size)(this["FormMainSize"]));
            }
            set {
                this["FormMainSize"] = value;
            }
        }
        
        /// <summary>
        /// The default text becomes the integer 100; the three pf widths share this default and the
        /// same int handling.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int pfWidthFunc {
            get {
                // The cast unboxes the stored object and throws InvalidCastException if it is not
                // a boxed int.
                return ((int)(this["pfWidthFunc"]));
            }
            set {
                this["pfWidthFunc"] = value;
            }
        }
        
        /// <summary>
        /// Same int pattern as pfWidthFunc, with default 100.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int pfWidthContents {
            get {
                return ((int)(this["pfWidthContents"]));
            }
            set {
                this["pfWidthContents"] = value;
            }
        }
        
        /// <summary>
        /// Same int pattern as pfWidthFunc, with default 100.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int pfWidthHowTo {
            get {
                return ((int)(this["pfWidthHowTo"]));
            }
            set {
                this["pfWidthHowTo"] = value;
            }
        }
        
        /// <summary>
        /// Default 100, like the pf widths; the three puc widths follow the same int pattern.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int pucWidthCh {
            get {
                return ((int)(this["pucWidthCh"]));
            }
            set {
                this["pucWidthCh"] = value;
            }
        }
        
        /// <summary>
        /// Same int handling as pucWidthCh, with default 100.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int pucWidthName {
            get {
                return ((int)(this["pucWidthName"]));
            }
            set {
                this["pucWidthName"] = value;
            }
        }
        
        /// <summary>
        /// Same int handling as pucWidthCh, with default 100.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int pucWidthUnit {
            get {
                return ((int)(this["pucWidthUnit"]));
            }
            set {
                this["pucWidthUnit"] = value;
            }
        }
        
        /// <summary>
        /// The default text gives 1; every sw setting below is a plain int whose default, 0 or 1,
        /// is given in its attribute.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int swPowerFreq {
            get {
                // Stored and returned as an int rather than an enum, so any integer value
                // round-trips unchanged.
                return ((int)(this["swPowerFreq"]));
            }
            set {
                this["swPowerFreq"] = value;
            }
        }
        
        /// <summary>
        /// Int setting with default 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int swComet {
            get {
                return ((int)(this["swComet"]));
            }
            set {
                this["swComet"] = value;
            }
        }
        
        /// <summary>
        /// Int setting with default 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int swFileType {
            get {
                return ((int)(this["swFileType"]));
            }
            set {
                this["swFileType"] = value;
            }
        }
        
        /// <summary>
        /// Together with swPowerFreq, one of only two sw settings that default to 1.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int swSimpleMeas {
            get {
                return ((int)(this["swSimpleMeas"]));
            }
            set {
                this["swSimpleMeas"] = value;
            }
        }
        
        /// <summary>
        /// Int setting with default 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int swDataMem {
            get {
                return ((int)(this["swDataMem"]));
            }
            set {
                this["swDataMem"] = value;
            }
        }
        
        /// <summary>
        /// Int setting with default 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int swMemCard {
            get {
                return ((int)(this["swMemCard"]));
            }
            set {
                this["swMemCard"] = value;
            }
        }
        
        /// <summary>
        /// Int setting with default 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int swMonitor {
            get {
                return ((int)(this["swMonitor"]));
            }
            set {
                this["swMonitor"] = value;
            }
        }
        
        /// <summary>
        /// Int setting with default 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int swPrinter {
            get {
                return ((int)(this["swPrinter"]));
            }
            set {
                this["swPrinter"] = value;
            }
        }
        
        /// <summary>
        /// The four dms widths share default 100 and the same int handling.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int dmsWidthChL {
            get {
                return ((int)(this["dmsWidthChL"]));
            }
            set {
                this["dmsWidthChL"] = value;
            }
        }
        
        /// <summary>
        /// Same as dmsWidthChL, with default 100.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int dmsWidthNameL {
            get {
                return ((int)(this["dmsWidthNameL"]));
            }
            set {
                this["dmsWidthNameL"] = value;
            }
        }
        
        /// <summary>
        /// Same as dmsWidthChL, with default 100.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int dmsWidthChR {
            get {
                return ((int)(this["dmsWidthChR"]));
            }
            set {
                this["dmsWidthChR"] = value;
            }
        }
        
        /// <summary>
        /// Same as dmsWidthChL, with default 100.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int dmsWidthNameR {
            get {
                return ((int)(this["dmsWidthNameR"]));
            }
            set {
                this["dmsWidthNameR"] = value;
            }
        }
        
        /// <summary>
        /// Unlike the dms widths above, this one defaults to 1.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int dmsMonitRange {
            get {
                return ((int)(this["dmsMonitRange"]));
            }
            set {
                this["dmsMonitRange"] = value;
            }
        }
        
        /// <summary>
        /// Int setting with default 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int alarmSound {
            get {
                return ((int)(this["alarmSound"]));
            }
            set {
                this["alarmSound"] = value;
            }
        }
        
        /// <summary>
        /// The only string-typed setting in the class.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string alarmWaveFile {
            get {
                // A string cast does not fail on null, so a null stored value comes back as null
                // rather than throwing.
                return ((string)(this["alarmWaveFile"]));
            }
            set {
                this["alarmWaveFile"] = value;
            }
        }
        
        /// <summary>
        /// The text default is resolved by name to the known color OrangeRed.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("OrangeRed")]
        public global::System.Drawing.Color alarmBackColor {
            get {
                // Color is a struct, so the getter returns a copy of the stored value.
                return ((global::System.Drawing.Color)(this["alarmBackColor"]));
            }
            set {
                this["alarmBackColor"] = value;
            }
        }
        
        /// <summary>
        /// Named-color default White, handled the same way as alarmBackColor.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color alarmForeColor {
            get {
                return ((global::System.Drawing.Color)(this["alarmForeColor"]));
            }
            set {
                this["alarmForeColor"] = value;
            }
        }
        
        /// <summary>
        /// The text True converts to the bool true; this setting and the next two default to true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool alarmColor {
            get {
                // Unboxes the stored object; a value that is not a boxed bool throws
                // InvalidCastException.
                return ((bool)(this["alarmColor"]));
            }
            set {
                this["alarmColor"] = value;
            }
        }
        
        /// <summary>
        /// Bool setting with default true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool autoMonitor {
            get {
                return ((bool)(this["autoMonitor"]));
            }
            set {
                this["autoMonitor"] = value;
            }
        }
        
        /// <summary>
        /// Bool setting with default true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool autoDispStep {
            get {
                return ((bool)(this["autoDispStep"]));
            }
            set {
                this["autoDispStep"] = value;
            }
        }

        /// <summary>
        /// This property has no default-value attribute, unlike every other property in the class.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Generic.List<int> listMonitorUniqueNum {
            get {
                // The cast does not copy: callers receive the same List<int> object the indexer
                // returns, so editing that list bypasses the setter and its SettingChanging event.
                return ((global::System.Collections.Generic.List<int>)(this["listMonitorUniqueNum"]));
            }
            set {
                // Assigning a list here goes through the indexer and raises SettingChanging,
                // unlike editing the returned list in place.
                this["listMonitorUniqueNum"] = value;
            }
        }

        /// <summary>
        /// Matches the SettingChanging handler signature, where e carries the setting name and new
        /// value and e.Cancel can reject the change; the body does nothing.
        /// </summary>
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        /// <summary>
        /// Matches the SettingsSaving signature, whose CancelEventArgs can stop a save; the body is
        /// empty.
        /// </summary>
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        /// <summary>
        /// Returns the single synchronized instance built by the static field, so every caller of
        /// Default shares the same values.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
