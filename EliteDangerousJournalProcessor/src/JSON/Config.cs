/*
 * Holds the application settings that System.Text.Json writes to and reads from JSON. The
 * parameterless constructor always runs _setDefaults, so a loaded file overrides only the
 * properties it contains and every other property keeps its default. Properties without a
 * JsonPropertyName attribute are written under their C# names. The static GetDefaultKey supplies
 * the default for each named key binding, both while the defaults are built and for any name that
 * is absent from KeyPresses.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Serialization;

namespace EliteDangerousJournalProcessor.JSON
{
    /// <summary>
    /// Stored in Config.FormatDateTime, which defaults to UTC. System.Text.Json writes enums as
    /// numbers by default, so reordering these members would change what saved files mean.
    /// </summary>
    public enum FmtDateTime
    {
        UTC,
        Game,
        Local
    }

    public class Config
    {
            /// <summary>
            /// Backing field for Version; the setter stores the value unchanged.
            /// </summary>
            private string _version;

        //
        // PUBLIC PROPERTIES serialised to JSON
        //

            [JsonPropertyName("JournalPath")]
            public string JournalPath
            {
                get; set;
            }

            [JsonPropertyName("ScreenshotPath")]
            public string ScreenshotPath
            { 
                get; set;
            }

            /// <summary>
            /// Defaults to the same folder as ScreenshotPath. _setDefaults copies the string once,
            /// so later changes to one path do not affect the other.
            /// </summary>
            [JsonPropertyName("ScreenshotOutputPath")]
            public string ScreenshotOutputPath
            {
                get; set;
            }

            [JsonPropertyName("ScreenshotScanDelay")]
            public int ScreenshotScanDelay 
            {
                get; set;
            }

            [JsonPropertyName("CheckNewVersion")]
            public bool CheckNewVersion 
            {  
                get; set; 
            }

            /// <summary>
            /// _setDefaults fills this with the running program's assembly version. Loading a file
            /// that contains the property replaces it with the stored string.
            /// </summary>
            [JsonPropertyName("Version")]
            public string Version
            {
                get => _version;

                set 
                {
                    _version = value;
                } 
            }

            [JsonPropertyName("OverlayFont")]
            public string OverlayFont 
            { 
                get; set;
            }

            [JsonPropertyName("OverlayFontSize")]
            public float OverlayFontSize
            {
                get; set;
            }

            /// <summary>
            /// Three integers, defaulting to 255, 111, 0. A saved array replaces the default array
            /// as a whole.
            /// </summary>
            [JsonPropertyName("OverlayFontColour")]
            public int[] OverlayFontColour
            {
                get; set;
            }

            [JsonPropertyName("DisplayMonitor")]
            public int? DisplayMonitor
            {
                get; set;
            }

            /// <summary>
            /// Maps binding names to key values. A KeyPresses object in a loaded file replaces the
            /// default dictionary entirely, so names missing from that file are missing after
            /// loading, and GetDefaultKey can supply their defaults.
            /// </summary>
            [JsonPropertyName("KeyPresses")]
            public Dictionary<string, long> KeyPresses
            {
                get; set;
            }

            public bool UseMessageOverlay { get; set; }

            public bool UseFSSOverlay { get; set; }

            public int FSSOverlayAlpha {  get; set; }

            public bool PurgeMessageQueueOnNewMessage { get; set; }

            public int MessageTTL {  get; set; }

            public bool DisableDPIScalingBoxelExplorer { get; set; }

            public bool DisableDPIScalingELWList { get; set; }

            public int TerraformablePercentageWW { get; set; }

            public int TerraformablePercentageHMC { get; set; }

            public int TerraformablePercentageOther { get; set; }

            /// <summary>
            /// Null by default. As a nullable char it is held in JSON as null or as a one-character
            /// string.
            /// </summary>
            public char? DecimalSeparatorOverride { get; set; }

            public bool CheckSelectedSystemInEDSM { get; set; }

            public bool CheckSelectedSystemInEDSMAdvanced { get; set; }

            public bool MoveConvertRenameScreenshot { get; set; }

            public bool MoveConvertRenameScreenshotOld { get; set; }

            public bool EnhancedImageKeepOverlay { get; set; }

            public string EnhancedImageFontFamily { get; set; }

            public bool RestoreWindowPosition { get; set; }

            public bool UpdateClipboardWhenEnteringGalMap { get; set; }

            public bool UseInternalClipboard { get; set; }

            /// <summary>
            /// The popup indents default to null. They have no WhenWritingNull attribute, so they
            /// are still written out as null.
            /// </summary>
            [JsonPropertyName("IndentLeftPopup")]
            public int? IndentLeftPopup
            {
                get; set;
            }

            [JsonPropertyName("IndentRightPopup")]
            public int? IndentRightPopup
            {
                get; set;
            }

            public bool AutoStartOnRun {  get; set; }

            public string ScreenshotNameFormat { get; set; }

            public bool AcceptLicense { get; set; }

            public FmtDateTime FormatDateTime { get; set; }

            public bool WriteExplorationDataValue { get; set; }

            public bool DefaultBoxelIgnoreVisited { get; set; }

            public bool DefaultBoxelIgnoreEDSM { get; set; }

            public bool DefaultBoxelSkipComplete { get; set; }

            public bool DefaultBoxelSendVoxStellar { get; set; }

            public bool AutoToggleEnhancedOff { get; set; }

            /// <summary>
            /// Properties marked WhenWritingNull are left out of the saved JSON while they are
            /// null. _setDefaults sets none of these five, so they stay null and unwritten unless a
            /// loaded file or a caller sets them.
            /// </summary>
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public int? DPIMode { get; set; }

            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public bool? VoxStellarDebug { get; set; }

            /// <summary>
            /// _setDefaults sets this to null, but with no WhenWritingNull attribute it is written
            /// out as null.
            /// </summary>
            public int? OverlayFPS { get; set; }

            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public bool? OverlayVSync { get; set; }

            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public bool? OverlayFPSMeasure { get; set; }

            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public bool? Temperature6DP { get; set; }

            public bool AlwaysShowOverlay { get; set; }

        //
        // CONSTRUCTOR
        //

            public Config() 
            { 
                // System.Text.Json calls this constructor before it applies a file's values, which
                // is what lets defaults survive for omitted properties.
                _setDefaults();
            }

            /// <summary>
            /// Assigns every default in one place. A new binding name has to be added both to the
            /// KeyPresses list below and to GetDefaultKey's switch, or it gets the fallback value.
            /// </summary>
            private void _setDefaults()
            {
                string TempPath;

                // ExpandEnvironmentVariables replaces %USERPROFILE% with the user's profile
                // folder; an undefined variable is left in the text as written.
                TempPath = @"%USERPROFILE%\Saved Games\Frontier Developments\Elite Dangerous";
                JournalPath = Environment.ExpandEnvironmentVariables(TempPath);

                TempPath = @"%USERPROFILE%\Pictures\Frontier Developments\Elite Dangerous";
                ScreenshotPath = Environment.ExpandEnvironmentVariables(TempPath);

                ScreenshotOutputPath = ScreenshotPath;
                ScreenshotScanDelay = 300;
                CheckNewVersion = true;
                Version = EDJPVersion();

                OverlayFont = "Eurostile";
                OverlayFontSize = 22.0F;
                // A new array per instance, so instances never share one colour array.
                OverlayFontColour = new int[] { 255, 111, 0 };

                UseMessageOverlay = true;
                UseFSSOverlay = true;
                FSSOverlayAlpha = 50;
                PurgeMessageQueueOnNewMessage = true;
                MessageTTL = 5000;

                CheckSelectedSystemInEDSM = true;
                CheckSelectedSystemInEDSMAdvanced = true;

                DisableDPIScalingBoxelExplorer = false;
                DisableDPIScalingELWList = false;

                TerraformablePercentageWW = 100;
                TerraformablePercentageHMC = 100;
                TerraformablePercentageOther = 100;

                DecimalSeparatorOverride = null;

                OverlayFPS = null;

                IndentLeftPopup = null;
                IndentRightPopup = null;

                AcceptLicense = false;

                MoveConvertRenameScreenshot = false;
                MoveConvertRenameScreenshotOld = false;

                EnhancedImageKeepOverlay = false;
                EnhancedImageFontFamily = "Calibri";

                RestoreWindowPosition = true;

                UpdateClipboardWhenEnteringGalMap = false;
                UseInternalClipboard = false;
                AutoStartOnRun = false;

                ScreenshotNameFormat = "";

                FormatDateTime = FmtDateTime.UTC;

                WriteExplorationDataValue = false;

                DefaultBoxelIgnoreVisited = true;
                DefaultBoxelIgnoreEDSM = false;
                DefaultBoxelSkipComplete = false;
                DefaultBoxelSendVoxStellar = false;

                AutoToggleEnhancedOff = true;

                AlwaysShowOverlay = false;

                // A new dictionary per instance. Add throws on a repeated name, so each binding
                // name may appear only once below.
                KeyPresses = new Dictionary<string, long>();
                KeyPresses.Add("SystemIncrement", GetDefaultKey("SystemIncrement"));
                KeyPresses.Add("SystemDecrement", GetDefaultKey("SystemDecrement"));
                KeyPresses.Add("CycleDisplay", GetDefaultKey("CycleDisplay"));
                KeyPresses.Add("EnhanceNextImage", GetDefaultKey("EnhanceNextImage"));
                KeyPresses.Add("InternalPaste", GetDefaultKey("InternalPaste"));
                KeyPresses.Add("SystemCopy", GetDefaultKey("SystemCopy"));
                KeyPresses.Add("SystemClipboardCopy", GetDefaultKey("SystemClipboardCopy"));
                KeyPresses.Add("SystemClipboardDecrement", GetDefaultKey("SystemClipboardDecrement"));
                KeyPresses.Add("SystemClipboardIncrement", GetDefaultKey("SystemClipboardIncrement"));
                KeyPresses.Add("IncrementBoxel", GetDefaultKey("IncrementBoxel"));

            }

            /// <summary>
            /// Reads the version of the process's entry assembly, not of the assembly that declares
            /// Config. Version.ToString gives every component, for example 1.2.3.0.
            /// </summary>
            public string EDJPVersion()
            {
                return Assembly.GetEntryAssembly().GetName().Version.ToString();
            }

            /// <summary>
            /// Returns the built-in default for a binding name by exact, case-sensitive match. A
            /// name that is not listed, such as "systemincrement" in lower case, matches no case
            /// and returns the initial value.
            /// </summary>
            public static long GetDefaultKey(string theKey)
            {
                // Fallback for unrecognised names; each case below overwrites it.
                long lfDefaultKey = 30064771153;
                switch (theKey)
                {
                    case "SystemIncrement":
                        lfDefaultKey = 8589934813;
                        break;
                    case "SystemDecrement":
                        lfDefaultKey = 8589934811;
                        break;
                    case "CycleDisplay":
                        lfDefaultKey = 12884902075;
                        break;
                    case "EnhanceNextImage":
                        lfDefaultKey = 8589934814;
                        break;
                    case "InternalPaste":
                        lfDefaultKey = 8589934663;
                        break;
                    case "SystemCopy":
                        lfDefaultKey = 8589934671;
                        break;
                    case "SystemClipboardCopy":
                        lfDefaultKey = 12884901967;
                        break;
                    case "SystemClipboardDecrement":
                        lfDefaultKey = 12884902107;
                        break;
                    case "SystemClipboardIncrement":
                        lfDefaultKey = 12884902109;
                        break;
                    case "IncrementBoxel":
                        lfDefaultKey = 8589934668;
                        break;
                }

                return lfDefaultKey;
            }

    }
}
