/*
 * Converts up to five 64-bit numbers into names: on Convert each input box's text is parsed,
 * wrapped in ID64 and passed to SectorName.GetSystemName, and the result is shown in its paired
 * read-only box. Load builds that pairing and the SectorName, so Convert relies on Load having
 * run. Window position is restored on load unless Shift is held, and saved on close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using EDJPLib;

namespace EliteDangerousJournalProcessor
{
    public partial class FormID64Convert : Form
    {
        /// <summary>
        /// Maps each input box to the read-only box that shows its result.
        /// </summary>
        private Dictionary<TextBox,TextBox>  lookup;
        private SectorName sectorname;
        private Log _log;

        public FormID64Convert()
        {
            InitializeComponent();
        }

        private void FormID64Convert_Load(object sender, EventArgs e)
        {
            _log = new Log(Globals.LogLocation, "EDJP","ID64Convertor" ,Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);

            // A stored position of (0,0) counts as never saved, so default placement is kept.
            if (Settings.Default.FormID64ConvertPosition.X != 0 || Settings.Default.FormID64ConvertPosition.Y != 0)
            {
                if (!KeyPressHandler.ShiftPressed)
                    Location = Settings.Default.FormID64ConvertPosition;
            }

            Icon = Properties.Resources.edjp_icon_64a;

            lookup = new Dictionary<TextBox, TextBox>();

            lookup.Add(txtID64_1, txtPGName_1);
            lookup.Add(txtID64_2, txtPGName_2);
            lookup.Add(txtID64_3, txtPGName_3);
            lookup.Add(txtID64_4, txtPGName_4);
            lookup.Add(txtID64_5, txtPGName_5);

            sectorname = new SectorName();


        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            foreach(TextBox t in lookup.Keys)
            {
                // Empty, negative, non-numeric or over-ulong.MaxValue text clears the paired
                // output instead of throwing.
                if (t.Text == "" || ulong.TryParse(t.Text,out _) == false)
                {
                    lookup[t].Text = "";
                }
                else
                {
                    var ID64 = new ID64(ulong.Parse(t.Text));
                    lookup[t].Text = sectorname.GetSystemName(ID64);
                }
            }
        }

        private void FormID64Convert_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.FormID64ConvertPosition = Location;
            Utils.SaveSettings(_log);
        }
    }
}
