/*
 * Builds a settings editor at run time by reflecting over Config's public properties. Each editor
 * control is paired with a read closure, which converts its contents back to the property's type,
 * and a write closure, which stores that value. BuildEditors runs once from the Config constructor
 * and fills _rows through AddRow, which also lays the rows out. Save reads every row, then writes
 * every row, then serialises the whole Config to indented JSON. The window position is kept in
 * Settings between openings.
 */
using EDJPLib;
using EliteDangerousJournalProcessor.JSON;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Dialog that edits every Config property in place, one labelled editor per property (one per
    /// action for KeyPresses), and saves the Config to ConfigFile, which FormEDJP reads back.
    /// </summary>
    public class FormConfig : Form
    {
        /// <summary>
        /// The file the configuration is saved to and read from.
        /// </summary>
        public static string ConfigFile => Path.Combine(Globals.DataLocation!, "config.json");

        /// <summary>
        /// The caller's object: the write closures set its properties, or change its dictionary
        /// entries, directly.
        /// </summary>
        private Config? _cfg;
        private Log? _log;
        /// <summary>
        /// One entry per editor, in display order. Read may throw on bad text, and Write is only
        /// ever given what Read returned for the same row.
        /// </summary>
        private readonly List<(string Name, Control Editor, Func<object?> Read, Action<object?> Write)> _rows = new();

        private System.ComponentModel.IContainer? components = null;
        private Panel pnlSettings;
        private Button btnSave;
        private Button btnCancel;
        private ToolTip ttHelp;

        public FormConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor sets _cfg and _log. BuildEditors reads current values from _cfg,
        /// so it must run after the assignment.
        /// </summary>
        public FormConfig(Config theConfig)
        {
            InitializeComponent();
            _cfg = theConfig;
            _log = new Log(Globals.LogLocation, "EDJP", "Config", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            BuildEditors();
        }

        private void FormConfig_Load(object sender, EventArgs e)
        {
            // A stored position of (0,0) counts as never saved. Holding Shift keeps the default
            // placement.
            if ((Settings.Default.FormConfigPosition.X != 0) || (Settings.Default.FormConfigPosition.Y != 0))
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormConfigPosition;
                }
            }
            Icon = Properties.Resources.edjp_icon_64a;
        }

        /// <summary>
        /// One row per public property of Config: a check box for bool (three-state for bool?), a
        /// list for enums, a key capture box per KeyPresses action, and a text box for the rest
        /// (empty text = null for nullable types, int[] as comma-separated numbers).
        /// </summary>
        private void BuildEditors()
        {
            foreach (PropertyInfo p in typeof(Config).GetProperties())
            {
                object? value = p.GetValue(_cfg);
                // For an int? property this gives int with nullable true; for string or int[],
                // type equals the property type and nullable stays false.
                Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                bool nullable = type != p.PropertyType;

                // Matched on the runtime value, not the declared type. Writing replaces the entry
                // in the same dictionary rather than setting the property, and each iteration's k
                // is captured separately by its closure.
                if (value is Dictionary<string, long> keys)
                {
                    foreach (string k in keys.Keys.ToList())
                    {
                        TextBox kbox = new TextBox { Tag = keys[k], Text = KeyText(keys[k]) };
                        kbox.KeyDown += KeyBox_KeyDown;
                        // The Tag carries the current code as a boxed long. KeyBox_KeyDown
                        // replaces it, and Read returns it without conversion.
                        AddRow(p.Name + "." + k, kbox, () => kbox.Tag, v => keys[k] = (long)v!);
                    }
                }
                else if (type == typeof(bool))
                {
                    // Indeterminate can only be reached when ThreeState is on, that is for bool?,
                    // and it reads back as null.
                    CheckBox check = new CheckBox { ThreeState = nullable, CheckState = value is null ? CheckState.Indeterminate : (bool)value ? CheckState.Checked : CheckState.Unchecked };
                    AddRow(p.Name, check, () => check.CheckState == CheckState.Indeterminate ? null : check.Checked, v => p.SetValue(_cfg, v));
                }
                else if (type.IsEnum)
                {
                    ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                    combo.Items.AddRange(Enum.GetValues(type).Cast<object>().ToArray());
                    // A null value leaves nothing selected, and Read then returns null.
                    combo.SelectedItem = value;
                    AddRow(p.Name, combo, () => combo.SelectedItem, v => p.SetValue(_cfg, v));
                }
                else if (type == typeof(int[]))
                {
                    TextBox abox = new TextBox { Text = value is null ? "" : string.Join(", ", (int[])value) };
                    // Example: "3, 5,8" reads back as [3, 5, 8] and blank text gives null. An
                    // empty or non-numeric item, as in "1,,2", makes int.Parse throw, and Save
                    // reports the error.
                    AddRow(p.Name, abox, () => abox.Text.Trim() == "" ? null : abox.Text.Split(',').Select(s => int.Parse(s.Trim())).ToArray(), v => p.SetValue(_cfg, v));
                }
                else
                {
                    // Covers strings, numbers and any other type with a TypeConverter, converting
                    // in both directions with the current culture. Empty text means null only for
                    // nullable value types; for a string it stays an empty string.
                    TypeConverter conv = TypeDescriptor.GetConverter(type);
                    TextBox tbox = new TextBox { Text = value is null ? "" : conv.ConvertToString(value) };
                    AddRow(p.Name, tbox, () => nullable && tbox.Text == "" ? null : conv.ConvertFromString(tbox.Text), v => p.SetValue(_cfg, v));
                }
            }

            // The placeholders ScreenshotNameFormat understands.
            ttHelp.SetToolTip(pnlSettings.Controls[nameof(Config.ScreenshotNameFormat)], ImageHelper.ExpandFilenameHelp());
        }

        private void AddRow(string theName, Control theEditor, Func<object?> theRead, Action<object?> theWrite)
        {
            // Rows are 27 pixels apart, starting at 8. The fourth row (Count 3) sits at y 89, with
            // its label at 92 so it lines up with the editor's text. The panel scrolls once the
            // rows pass its height.
            int y = 8 + _rows.Count * 27;
            pnlSettings.Controls.Add(new Label { Text = theName, Location = new System.Drawing.Point(8, y + 3), AutoSize = true });
            // The row name becomes the control's Name, which is how BuildEditors finds the
            // ScreenshotNameFormat box for its tooltip.
            theEditor.Name = theName;
            theEditor.Location = new System.Drawing.Point(290, y);
            theEditor.Width = 270;
            pnlSettings.Controls.Add(theEditor);
            _rows.Add((theName, theEditor, theRead, theWrite));
        }

        /// <summary>
        /// Takes the key pressed in a key box, with its modifiers, as the new key press: the
        /// virtual-key code in the low 32 bits, Shift 1, Ctrl 2 and Alt 4 above them.
        /// </summary>
        private void KeyBox_KeyDown(object? sender, KeyEventArgs e)
        {
            // Stops the pressed key from being typed into the box, which shows only the formatted
            // key name.
            e.SuppressKeyPress = true;
            // A modifier alone is not a key press yet.
            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu)
                return;
            // KeyCode carries no modifier flags. Example: Ctrl+Shift+F5 gives modifiers 1|2 = 3,
            // so 3 << 32 = 12884901888, and adding Keys.F5 (116) gives 12884902004.
            long code = ((long)((e.Shift ? 1 : 0) | (e.Control ? 2 : 0) | (e.Alt ? 4 : 0)) << 32) | (long)e.KeyCode;
            TextBox box = (TextBox)sender!;
            box.Tag = code;
            box.Text = KeyText(code);
        }

        private static string KeyText(long theCode)
        {
            // Undoes the packing done in KeyBox_KeyDown, always naming modifiers in the order
            // Ctrl, Shift, Alt, so 12884902004 shows as "Ctrl+Shift+F5".
            long mods = theCode >> 32;
            return ((mods & 2) != 0 ? "Ctrl+" : "") + ((mods & 1) != 0 ? "Shift+" : "") + ((mods & 4) != 0 ? "Alt+" : "") + (Keys)(int)(theCode & 0xFFFFFFFF);
        }

        /// <summary>
        /// Reads every editor first; only when all are valid is the Config changed (in place, so
        /// a first run carries on with the same object) and written to ConfigFile.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Held apart from the Config so that no property changes until every editor has
            // parsed.
            List<object?> values = new List<object?>();
            foreach (var row in _rows)
            {
                try
                {
                    values.Add(row.Read());
                }
                catch (Exception ex)
                {
                    // Converters can wrap the parse error, so the inner exception's message is
                    // shown when there is one. Focus moves to the offending editor and nothing is
                    // written.
                    MessageBox.Show(row.Name + ": " + (ex.InnerException ?? ex).Message, "Invalid value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    row.Editor.Focus();
                    return;
                }
            }
            // values lines up with _rows by index, because the first loop either adds exactly one
            // entry per row or returns.
            for (int i = 0; i < _rows.Count; i++)
                _rows[i].Write(values[i]);

            try
            {
                // Creates the data folder on the first save.
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile)!);
                File.WriteAllText(ConfigFile, JsonSerializer.Serialize(_cfg, new JsonSerializerOptions { WriteIndented = true }));
                _log!.WriteLog("Config saved to " + ConfigFile, LogLevel.Info);
            }
            catch (Exception ex)
            {
                // The Config already holds the new values at this point. The form stays open so
                // the user can retry or cancel.
                _log!.WriteLog("Error saving " + ConfigFile + ": " + ex.Message, LogLevel.Error);
                MessageBox.Show(ex.Message, "Cannot save config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether through Save, Cancel or the window's own close button.
            Settings.Default.FormConfigPosition = Location;
            Utils.SaveSettings(_log!);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel stretches with the window while the buttons stay at the bottom right. The
        /// tooltip stays up for 30 seconds so the long filename help can be read.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pnlSettings = new Panel();
            btnSave = new Button();
            btnCancel = new Button();
            ttHelp = new ToolTip(components);
            SuspendLayout();
            // 
            // pnlSettings
            // 
            pnlSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlSettings.AutoScroll = true;
            pnlSettings.Location = new System.Drawing.Point(0, 0);
            pnlSettings.Name = "pnlSettings";
            pnlSettings.Size = new System.Drawing.Size(594, 560);
            pnlSettings.TabIndex = 0;
            // 
            // btnSave
            // 
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSave.Location = new System.Drawing.Point(384, 568);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(96, 27);
            btnSave.TabIndex = 1;
            btnSave.Text = "Save";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(486, 568);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(96, 27);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // ttHelp
            // 
            ttHelp.AutoPopDelay = 30000;
            ttHelp.ShowAlways = true;
            // 
            // FormConfig
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(594, 605);
            Controls.Add(btnCancel);
            Controls.Add(btnSave);
            Controls.Add(pnlSettings);
            Name = "FormConfig";
            Text = "Configuration";
            FormClosing += FormConfig_FormClosing;
            Load += FormConfig_Load;
            ResumeLayout(false);
        }
    }
}
