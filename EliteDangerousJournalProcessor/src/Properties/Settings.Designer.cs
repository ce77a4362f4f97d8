namespace EliteDangerousJournalProcessor.Properties {
    
    /// <summary>
    ///   The program's user settings (window positions and sizes, the window-reset counter), kept
    ///   per user by the settings provider and written by Utils.SaveSettings. A value of "0, 0" or
    ///   "0" is read as never saved.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point BoxelExplorerPosition {
            get {
                return ((global::System.Drawing.Point)(this["BoxelExplorerPosition"]));
            }
            set {
                this["BoxelExplorerPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormBoxelSurveyPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormBoxelSurveyPosition"]));
            }
            set {
                this["FormBoxelSurveyPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormBulkLookupPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormBulkLookupPosition"]));
            }
            set {
                this["FormBulkLookupPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormEDJPPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormEDJPPosition"]));
            }
            set {
                this["FormEDJPPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormELWListPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormELWListPosition"]));
            }
            set {
                this["FormELWListPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormELWRarityPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormELWRarityPosition"]));
            }
            set {
                this["FormELWRarityPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormFindGECPOIPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormFindGECPOIPosition"]));
            }
            set {
                this["FormFindGECPOIPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormFollowRoutePosition {
            get {
                return ((global::System.Drawing.Point)(this["FormFollowRoutePosition"]));
            }
            set {
                this["FormFollowRoutePosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormGECResultsPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormGECResultsPosition"]));
            }
            set {
                this["FormGECResultsPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormID64ConvertPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormID64ConvertPosition"]));
            }
            set {
                this["FormID64ConvertPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormMakeMap {
            get {
                return ((global::System.Drawing.Point)(this["FormMakeMap"]));
            }
            set {
                this["FormMakeMap"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormMakeRoutePosition {
            get {
                return ((global::System.Drawing.Point)(this["FormMakeRoutePosition"]));
            }
            set {
                this["FormMakeRoutePosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormNearestCarriers {
            get {
                return ((global::System.Drawing.Point)(this["FormNearestCarriers"]));
            }
            set {
                this["FormNearestCarriers"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormNeutronRoutePosition {
            get {
                return ((global::System.Drawing.Point)(this["FormNeutronRoutePosition"]));
            }
            set {
                this["FormNeutronRoutePosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormOptimizeRoutePosition {
            get {
                return ((global::System.Drawing.Point)(this["FormOptimizeRoutePosition"]));
            }
            set {
                this["FormOptimizeRoutePosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormReferencePosition {
            get {
                return ((global::System.Drawing.Point)(this["FormReferencePosition"]));
            }
            set {
                this["FormReferencePosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormShowMap {
            get {
                return ((global::System.Drawing.Point)(this["FormShowMap"]));
            }
            set {
                this["FormShowMap"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormConfigPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormConfigPosition"]));
            }
            set {
                this["FormConfigPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormSysClipboardPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormSysClipboardPosition"]));
            }
            set {
                this["FormSysClipboardPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormDistanceComparePosition {
            get {
                return ((global::System.Drawing.Point)(this["FormDistanceComparePosition"]));
            }
            set {
                this["FormDistanceComparePosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormCoordBoxelPosition {
            get {
                return ((global::System.Drawing.Point)(this["FormCoordBoxelPosition"]));
            }
            set {
                this["FormCoordBoxelPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FormVSCToRoutePosition {
            get {
                return ((global::System.Drawing.Point)(this["FormVSCToRoutePosition"]));
            }
            set {
                this["FormVSCToRoutePosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size FormShowMapSize {
            get {
                return ((global::System.Drawing.Size)(this["FormShowMapSize"]));
            }
            set {
                this["FormShowMapSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LocationResetCount {
            get {
                return ((int)(this["LocationResetCount"]));
            }
            set {
                this["LocationResetCount"] = value;
            }
        }
    }
}
