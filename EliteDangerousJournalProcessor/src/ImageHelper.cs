/*
 * Renames, converts and annotates journal screenshots found in an input folder. RenameAndMove
 * re-encodes a screenshot as a PNG under a name from GetOutputFilename, then deletes the source.
 * EnhancedImage draws a text panel of time, body description and scan data on a transparent
 * canvas, can save that canvas alone as an overlay, then scales it onto the source screenshot and
 * saves the result as a separate PNG. Output names come either from body or system plus timestamp,
 * or from ExpandFilename's %-tokens filled with commander, ship and sector state held by Core.
 * EnhancedImage reads the source from the input folder, so it has to run before RenameAndMove
 * deletes that file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using EDJPLib;

namespace EliteDangerousJournalProcessor
{
    public class ImageHelper
    {
        //
        // The physical size of the standard EDJP enhanced screenshot is 3840 x 2160
        //
        private const int ImageWidth = 3840;
        /// <summary>
        /// With ImageWidth, sets the nominal overlay canvas. The drawing canvas in EnhancedImage is
        /// this size times the scaling factor, and a saved overlay is drawn back down to exactly
        /// this size.
        /// </summary>
        private const int ImageHeight = 2160;
        /// <summary>
        /// Width of the left text panel in unscaled pixels. The date's right edge and the
        /// description wrap width are both measured from it, e.g. at factor 1.0 the date ends at x
        /// = 1280.
        /// </summary>
        private const int EnhancedX = 1280;
        private const int EnhancedY = 2160;
        /// <summary>
        /// Margin in unscaled pixels, multiplied by the scaling factor before use, so 128 becomes
        /// 192 at a factor of 1.5.
        /// </summary>
        private const int ConstEnhancedBorder = 128;
        /// <summary>
        /// Offset in pixels, added to both x and y, for the black copy drawn under each white
        /// string.
        /// </summary>
        private const int ShadowSize = 2;

        /// <summary>
        /// Index values passed to GetDeviceCaps: VERTRES gives the logical vertical resolution and
        /// DESKTOPVERTRES the physical one. getScalingFactor divides the second by the first.
        /// </summary>
        public enum DeviceCap : int
        {
            VERTRES = 10,
            DESKTOPVERTRES = 117
        }

        // Lookup descriptions for planet types
        public static Dictionary<string, string> BodyDescription = new Dictionary<string, string>()
        {
// Planets
            {"Water world", "Terrestrial water world with an active water-based chemistry and carbon-water-based life."},
            {"Icy Body", "Ice world composed mainly of water ice. Worlds like this will not have had much heating in the past, forming in the cooler regions of a star system and have retained many volatiles as solids in their crust."},
            {"Rocky body" , "Rocky world with little or no surface metal content. Worlds like this have lost most of their volatiles due to past heating, and any metallic content will form a small central core."},
            {"Rocky ice body" , "Typically formed in the cooler regions of a star system these worlds have a small metal core and thick rocky mantle with a crust of very deep ice. Geological activity is common in these worlds because of the large quantities of volatiles in the crust, often creating a thin, sometimes seasonal atmosphere."},
            {"High metal content body" , "High metal content world with a metallic core. Worlds like this can have metallic ores near the surface in places, especially around areas of past volcanism."},
            {"Metal rich body" , "Metal-rich worlds like this have a large metallic core, with plentiful metallic ores even at the surface. In places, especially around areas of past or current volcanism or liquid erosion, some higher metals can be found in their elemental form too. Mining is therefore very efficient, so these worlds are highly valued."},
            {"Ammonia world" , "Terrestrial ammonia world with an active ammonia-based chemistry and carbon-ammonia based life."},
            {"Earthlike body" , "Outdoor world with a human-breathable atmosphere and indigenous life. The atmosphere is far from chemical equilibrium as a result."},
            {"Sudarsky class I gas giant" , "Class I or Jovian gas giants have primarily hydrogen and helium atmospheres. Colouration comes from clouds in the upper atmosphere of ammonia, water vapour, hydrogen sulphide, phosphine and sulphur. The temperature at the top of their upper cloud layers is typically less than 150 K."},
            {"Sudarsky class II gas giant" , "Class II gas giants have primarily hydrogen and helium atmospheres. Water vapour in the upper cloud layers gives them a much higher albedo. Their surface temperature is typically up to or around 250 K."},
            {"Sudarsky class III gas giant" , "Class III gas giants have primarily hydrogen and helium atmospheres without distinctive cloud layers. Their surface temperature typically ranges between 350 K and 800 K. They are primarily blue in colour because of optical scattering in the atmosphere - with the chance of wispy cloud layers from sulphides and chlorides."},
            {"Sudarsky class IV gas giant" , "Class IV gas giants have primarily hydrogen and helium atmospheres with carbon monoxide and upper clouds of alkali metals above lower cloud layers of silicates and iron compounds, hence he brighter colours. The temperature of their upper cloud layers is typically above 900 K."},
            {"Sudarsky class V gas giant" , "Class V gas giants have primarily hydrogen and helium atmospheres, with thick clouds of silicates and iron compounds, even metallic iron.They are the hottest type of gas giants with temperatures at their upper cloud decks above 1400 K, and much hotter in the lower layers, often emitting a dull glow from the internal heat within."},
            {"Helium rich gas giant" , "Helium-rich gas giants have a greatly inflated percentage of helium compared to the hydrogen in their atmosphere. Much of their hydrogen has been lost over time because they have insufficient mass to hold on to it. It may also be because temperatures in their past were much higher, driving off the hydrogen at a greater rate."},
            {"Helium gas giant" , "Helium gas giants have primarily a helium atmosphere. They have lost most or all of their hydrogen because they have insufficient mass to hold on to it over time. It may also be because temperatures in their past were much higher, driving off the hydrogen at a greater rate."},
            {"Gas giant with water based life" , "Gas giant with water-based life. This is primarily a hydrogen and helium based atmospheric gas giant, but not far below the surface exists life based in the water-cloud layer just below the atmospheric surface. The chemistry of this gaseous region is far from equilibrium, with a surprising excess of oxygen and many carbon-based compounds giving it some vivid colours. As with many such gaseous living systems, it is underpinned by vast quantities of free-floating radioplankton - tiny carbon-based algae, each retaining small quantity of liquid water, extracting their energy from the intense radiation flux."},
            {"Gas giant with ammonia based life" , "Gas giant with ammonia-based life. This is primarily a hydrogen and helium-based atmospheric gas giant, but a little below the surface cloud layers,life exists based in the ammonia-cloud layer. The chemistry of this gaseous region is far from equilibrium, with a surprising excess of oxygen and many carbon-based compounds giving it some vivid colours. As with many such gaseous living systems, it is underpinned by vast quantities of free-floating radioplankton - tiny carbon-based algae, each retaining small quantity of liquid ammonia, extracting their energy from the intense radiation flux."},
            {"Water giant" , "Water giant. Worlds like this have a large atmosphere made mainly of water vapour. It most likely formed when a large icy body warmed up enough to evaporate a large amount of its surface ice, this would in turn trigger a runaway greenhouse effect leading to a very thick atmosphere made of the evaporated ices."}
        };

        /// <summary>
        /// GDI device-capability query, used only by getScalingFactor on the desktop device
        /// context.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// Only the leaf file name of a journal screenshot path is combined with this folder to
        /// find the source image.
        /// </summary>
        private string inputFolder;
        /// <summary>
        /// Root for every output. When a filename format is set, names built from it may add
        /// subfolders beneath it.
        /// </summary>
        private string outputFolder;
        /// <summary>
        /// Null or whitespace selects the default body-and-timestamp name; any other value is
        /// expanded through ExpandFilename.
        /// </summary>
        private string filenameFormat;
        /// <summary>
        /// Supplies SeenLast (commander, ship and last star system id) and SectorName. It is read
        /// only on the filename-format path.
        /// </summary>
        private Core core;
        private Log _log;
        /// <summary>
        /// Index 0 is the 60pt header font, 1 the bold 42pt object name, 2 the 28pt data rows and 3
        /// the 24pt description. EnhancedImage indexes these positions directly and builds
        /// lineHeight in the same order, so the order must not change.
        /// </summary>
        private List<Font> fonts;
        /// <summary>
        /// Chooses the time basis for the date tokens in ExpandFilename: local time, game years, or
        /// the timestamp unchanged.
        /// </summary>
        private JSON.FmtDateTime fmtDateTime;

        /// <summary>
        /// Leaves every field null, so instance methods that touch the folders, fonts or log fail.
        /// The static ExpandFilename, ExpandFilenameHelp and BodyDescription work without any
        /// instance.
        /// </summary>
        public ImageHelper()
        {
        }

        public ImageHelper(Core theCore, string theInputFolder, string theOutputFolder, string fontFamily, string theFilenameFormat, JSON.FmtDateTime theFmtDateTime)
        {
            core = theCore;
            inputFolder = theInputFolder;
            outputFolder = theOutputFolder;
            filenameFormat = theFilenameFormat;
            _log = new Log(Globals.LogLocation, "EDJP", "ImageHelper", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);

            // All four fonts share one family and differ only in size and style; the list order
            // defines the font indices used by EnhancedImage.
            fonts = new List<Font>();
            fonts.Add(new Font(fontFamily, 60));
            fonts.Add(new Font(fontFamily, 42, FontStyle.Bold));
            fonts.Add(new Font(fontFamily, 28));
            fonts.Add(new Font(fontFamily, 24));

            fmtDateTime = theFmtDateTime;
        }

        /// <summary>
        /// Plain name with no _Enhanced or _Overlay tag, used by RenameAndMove.
        /// </summary>
        private string GetOutputFilename(EDJPLib.JSON.JournalScreenshot screenshot)
        {
            return GetOutputFilename(screenshot, false, false);
        }

        /// <summary>
        /// Returns a full .png path under outputFolder that does not yet exist. Example with no
        /// format: Body "Sol 3", timestamp 2 Mar 2024 14:05:09 and isEnhanced gives
        /// "Sol_3_020324_140509_Enhanced.png". Because it only checks for existing files, two calls
        /// made before anything is saved return the same path.
        /// </summary>
        private string GetOutputFilename(EDJPLib.JSON.JournalScreenshot screenshot, bool isEnhanced, bool isOverlay)
        {
            String filenamePart;
            String outputFilename;

            // Default output file name is from the body or system, plus timestamp
            String objectPart = screenshot.Body != null ? screenshot.Body : screenshot.System;
            // Runs of spaces or tabs collapse to one underscore before the strip below, so word
            // breaks survive as separators, e.g. "Col 285  Sector" becomes "Col_285_Sector".
            objectPart = Regex.Replace(objectPart, @"[ \t]+", "_", RegexOptions.Compiled);            
            // Drops every character that is not a letter, digit, underscore or hyphen, so "HIP
            // 1234 (A)" ends as "HIP_1234_A".
            objectPart = Regex.Replace(objectPart, @"[^a-zA-Z0-9_\-]+", "", RegexOptions.Compiled);
            // Uses TimeStamp as stored. Unlike the format path, the default name ignores
            // fmtDateTime.
            objectPart = objectPart + "_" + screenshot.TimeStamp.ToString("ddMMyy_HHmmss");

            // Without a filename format, use the default name; otherwise build it from the filenameFormat
            if (string.IsNullOrEmpty(filenameFormat) || filenameFormat.Trim() == "")
            {
                filenamePart = objectPart;
                // If both flags are set, _Enhanced wins over _Overlay.
                filenamePart += isEnhanced ? "_Enhanced" : isOverlay ? "_Overlay" : "";
                outputFilename = System.IO.Path.Combine(outputFolder, filenamePart + ".png");
            }
            else
            {
                // The sector is taken from the id of the last star system seen by Core, not from
                // the screenshot's own system. It is computed even when the format has no %q or %Q
                // token.
                ID64 id64 = new ID64(core.SeenLast.StarSystemID64);
                var sn = core.SectorName;

                String sectorName = sn.FormatSectorName(sn.GetSectorName(id64.Sector));
                // Backslashes in the format act as folder separators. They become the platform
                // separator so Path.Combine yields nested folders, e.g. "%c\%s" places the file in
                // a commander folder with a system-named file.
                filenamePart = ExpandFilename(filenameFormat, screenshot, core.SeenLast.CommanderName, sectorName, core.SeenLast.ShipType, core.SeenLast.ShipName, core.SeenLast.ShipID, fmtDateTime).Replace('\\', System.IO.Path.DirectorySeparatorChar);
                filenamePart += isEnhanced ? "_Enhanced" : isOverlay ? "_Overlay" : "";
                outputFilename = System.IO.Path.Combine(outputFolder, filenamePart + ".png");

                // The format may name folders that do not exist yet, so the parent directory is
                // created before any file is saved into it.
                String outputDir = System.IO.Path.GetDirectoryName(outputFilename);
                if (!System.IO.Directory.Exists(outputDir))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(outputDir);
                        _log.WriteLog("[ImageHelper] Created directory \"" + outputDir + "\"", LogLevel.Info);
                    }
                    catch (Exception e)
                    {
                        _log.WriteLog("[ImageHelper] failed to create directory \"" + outputDir + "\": " + e.Message, LogLevel.Info);
                        // If the folder cannot be created, the directory parts are dropped and
                        // only the last segment is used, so the file lands directly in
                        // outputFolder.
                        filenamePart = System.IO.Path.GetFileName(filenamePart);
                        outputFilename = System.IO.Path.Combine(outputFolder, filenamePart + ".png");
                    }
                }
            }

            // This only works if outputFilename has a ".png" at the end
            int suffix = 1;
            // Collision loop: "_1", "_2" and so on are appended to filenamePart, which already
            // carries any _Enhanced or _Overlay tag. For example "X_Enhanced.png" existing gives
            // "X_Enhanced_1.png", then "X_Enhanced_2.png".
            while (System.IO.File.Exists(outputFilename))
            {
                outputFilename = System.IO.Path.Combine(outputFolder, filenamePart + $"_{suffix}.png");
                suffix++;
            }

            return outputFilename;
        }

        /// <summary>
        /// Tab-separated token table with CRLF line ends, meant for display. It is written by hand,
        /// so it must be kept in step with the replacements in ExpandFilename.
        /// </summary>
        public static string ExpandFilenameHelp()
        {
            String response = "";
            response = response + "%s" + "\t" + "System name" + "\r\n";
            response = response + "%S" + "\t" + "System name (capitalized)" + "\r\n";
            response = response + "%b" + "\t" + "Body name (or system if body unavailable)" + "\r\n";
            response = response + "%B" + "\t" + "Body name (capitalized)" + "\r\n";
            response = response + "%c" + "\t" + "Commander name" + "\r\n";
            response = response + "%C" + "\t" + "Commander name (capitalized)" + "\r\n";
            response = response + "%z" + "\t" + "Ship Type" + "\r\n";
            response = response + "%Z" + "\t" + "Ship Type (capitalized)" + "\r\n";
            response = response + "%w" + "\t" + "Ship Name" + "\r\n";
            response = response + "%W" + "\t" + "Ship Name (capitalized)" + "\r\n";
            response = response + "%v" + "\t" + "Ship ID" + "\r\n";
            response = response + "%q" + "\t" + "Sector name" + "\r\n";
            response = response + "%Q" + "\t" + "Sector name (capitalized)" + "\r\n";
            response = response + "%e" + "\t" + "Heading (if available)" + "\r\n";
            response = response + "%f" + "\t" + "Latitude (if available)" + "\r\n";
            response = response + "%g" + "\t" + "Longitude (if available)" + "\r\n";
            response = response + "%D" + "\t" + "Three letter abbreviation of weekday (Mon -> Sun)" + "\r\n";
            response = response + "%d" + "\t" + "2-digit day of month (01-31)" + "\r\n";
            response = response + "%M" + "\t" + "Three letter abbreviation of month (Jan -> Dec)" + "\r\n";
            response = response + "%m" + "\t" + "2-digit month of year (01-12)" + "\r\n";
            response = response + "%Y" + "\t" + "4-digit year (e.g. 2024)" + "\r\n";
            response = response + "%y" + "\t" + "2-digit year (e.g. 24)" + "\r\n";
            response = response + "%h" + "\t" + "2-digit hour in 12-hour format (01-12)" + "\r\n";
            response = response + "%H" + "\t" + "2-digit hour in 24-hour format (00-23)" + "\r\n";
            response = response + "%k" + "\t" + "2-digit minute (00-59)" + "\r\n";
            response = response + "%t" + "\t" + "2-digit seconds (00-59)" + "\r\n";
            response = response + "%r" + "\t" + "Resolution (e.g. 1920x1080)" + "\r\n";
            response = response + "%R" + "\t" + "Add 'HR_' if screenshot is HighRes" + "\r\n";
            return response;
        }

        /// <summary>
        /// Expands %-tokens through a fixed sequence of plain string replacements, then filters the
        /// result to safe path characters. Upper- and lower-case tokens are distinct strings, so
        /// replacing one does not consume the other. A substituted value that itself contains a
        /// later token such as "%d" would be expanded by that later step.
        /// </summary>
        public static string ExpandFilename(string theFilenameFormat, EDJPLib.JSON.JournalScreenshot screenshot, string theCommanderName, string theSectorName, string theShipType, string theShipName, string theShipID, JSON.FmtDateTime theFmtDateTime)
        {
            // Trims both ends and turns tabs into single spaces. The next two lines remove spaces
            // next to backslashes, so "%c \ %s" becomes "%c\%s" and no folder name starts or ends
            // with a space.
            theFilenameFormat = Regex.Replace(theFilenameFormat.TrimStart().TrimEnd(), @"[\t]+", " ", RegexOptions.Compiled);
            theFilenameFormat = Regex.Replace(theFilenameFormat, @"[ ]+\\", "\\", RegexOptions.Compiled);
            theFilenameFormat = Regex.Replace(theFilenameFormat, @"\\[ ]+", "\\", RegexOptions.Compiled);

            String pathOut = theFilenameFormat;
            pathOut = pathOut.Replace("%s", screenshot.System);
            pathOut = pathOut.Replace("%S", screenshot.System.ToUpper());
            pathOut = pathOut.Replace("%b", screenshot.Body != null ? screenshot.Body : screenshot.System);
            pathOut = pathOut.Replace("%B", screenshot.Body != null ? screenshot.Body.ToUpper() : screenshot.System.ToUpper());
            pathOut = pathOut.Replace("%c", theCommanderName);
            pathOut = pathOut.Replace("%C", theCommanderName.ToUpper());
            pathOut = pathOut.Replace("%z", theShipType);
            pathOut = pathOut.Replace("%Z", theShipType.ToUpper());
            pathOut = pathOut.Replace("%w", theShipName);
            pathOut = pathOut.Replace("%W", theShipName.ToUpper());
            pathOut = pathOut.Replace("%v", theShipID);
            pathOut = pathOut.Replace("%q", theSectorName);
            pathOut = pathOut.Replace("%Q", theSectorName.ToUpper());
            // These use the nullable value's ToString in the current culture, and absent values
            // become empty. The final filter removes characters such as a decimal comma, so
            // "-12,5" would end as "-125".
            pathOut = pathOut.Replace("%f", screenshot.Latitude.HasValue ? screenshot.Latitude.ToString() : "");
            pathOut = pathOut.Replace("%g", screenshot.Longitude.HasValue ? screenshot.Longitude.ToString() : "");
            pathOut = pathOut.Replace("%e", screenshot.Heading.HasValue ? screenshot.Heading.ToString() : "");

            // Local converts with ToLocalTime, Game adds 1286 years (a 2024 timestamp prints as
            // 3310), and any other setting leaves the timestamp as is.
            DateTime ts = screenshot.TimeStamp;
            if (theFmtDateTime == JSON.FmtDateTime.Local)
            {
                ts = ts.ToLocalTime();
            }
            else if (theFmtDateTime == JSON.FmtDateTime.Game)
            {
                ts = ts.AddYears(1286);
            }
            // ddd and MMM produce culture-specific abbreviations, such as "Mon" and "Mar" under an
            // English culture.
            pathOut = pathOut.Replace("%D", ts.ToString("ddd"));
            pathOut = pathOut.Replace("%d", ts.ToString("dd"));
            pathOut = pathOut.Replace("%M", ts.ToString("MMM"));
            pathOut = pathOut.Replace("%m", ts.ToString("MM"));
            pathOut = pathOut.Replace("%Y", ts.ToString("yyyy"));
            pathOut = pathOut.Replace("%y", ts.ToString("yy"));

            // 12-hour clock with no AM/PM token, so 14:05 yields "02", the same as 02:05.
            pathOut = pathOut.Replace("%h", ts.ToString("hh"));
            pathOut = pathOut.Replace("%H", ts.ToString("HH"));
            // Minutes use %k and seconds %t, because %m is already taken by the month.
            pathOut = pathOut.Replace("%k", ts.ToString("mm"));
            pathOut = pathOut.Replace("%t", ts.ToString("ss"));

            // Taken from the screenshot's recorded Width and Height, e.g. "1920x1080".
            pathOut = pathOut.Replace("%r", $"{screenshot.Width}x{screenshot.Height}");
            // Yields "HR_" only when the journal Filename contains "\HighResScreenShot_20" with a
            // backslash before it; otherwise it yields nothing.
            pathOut = pathOut.Replace("%R", (!String.IsNullOrEmpty(screenshot.Filename) && screenshot.Filename.Contains(@"\HighResScreenShot_20")) ? @"HR_" : "");

            // Keeps letters, digits, dot, underscore, backslash, space and hyphen and deletes
            // everything else, so "Sol: A*" becomes "Sol A".
            pathOut = Regex.Replace(pathOut, @"[^a-zA-Z0-9._\\ -]+", "", RegexOptions.Compiled);

            // If filtering leaves nothing, a fixed base name is used; GetOutputFilename still adds
            // its tag and any collision suffix.
            if (String.IsNullOrEmpty(pathOut))
            {
                pathOut = "Screenshot";
            }

            return pathOut;
        }

        /// <summary>
        /// Returns only the file name of the new PNG, or "" when the source is missing or any step
        /// throws. The delete runs only after the save succeeded. If the save throws, the source
        /// stays in place. If the delete throws, the PNG exists but "" is still returned.
        /// </summary>
        public string RenameAndMove(EDJPLib.JSON.JournalScreenshot screenshot)
        {
            String outputFilename = "";

            // The source file may still be locked, hence the try/catch
            try
            {
                // Backslashes in the journal path become the platform separator, so GetFileName
                // can isolate the leaf name on any OS before it is joined to inputFolder.
                String inputFilename = System.IO.Path.Combine(inputFolder, System.IO.Path.GetFileName(screenshot.Filename.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
                _log.WriteLog("Input file " + inputFilename, LogLevel.Debug);

                if (System.IO.File.Exists(inputFilename))
                {
                    // Get the new filename, based on filenameFormat
                    String finalFilename = GetOutputFilename(screenshot);

                    // Copy image to a new file with the correct format and new filename
                    // GDI+ keeps the source file locked while a Bitmap built from it is alive, so
                    // it is disposed before the delete below. The image is always re-encoded as
                    // PNG, whatever its source format.
                    using (Bitmap mapIn = new Bitmap(inputFilename))
                    {
                        mapIn.Save(finalFilename, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    
                    _log.WriteLog("Image saved to [" + finalFilename + "]", LogLevel.Debug);

                    // Delete the source file as we don't need it anymore
                    System.IO.File.Delete(inputFilename);
                    _log.WriteLog("Source image deleted [" + inputFilename + "]", LogLevel.Debug);

                    outputFilename = System.IO.Path.GetFileName(finalFilename);
                }
                else
                {
                    _log.WriteLog("Input file doesn't exist, skipping [" + inputFilename + "]", LogLevel.Debug);
                }
            }
            catch (Exception ex)
            {
                _log.WriteLog("An error occurred: " + ex.Message, LogLevel.Error);
            }

            return outputFilename;
        }

        /// <summary>
        /// Ratio of physical to logical vertical resolution of the desktop device context (FromHwnd
        /// with a zero handle), e.g. 2160 / 1440 = 1.5. The HDC is released before the Graphics
        /// object is disposed at the end of the using scope.
        /// </summary>
        private float getScalingFactor()
        {
            using var screen = Graphics.FromHwnd(IntPtr.Zero);
            var hdc = screen.GetHdc();
            int LogicalScreenHeight = GetDeviceCaps(hdc, (int)DeviceCap.VERTRES);
            int PhysicalScreenHeight = GetDeviceCaps(hdc, (int)DeviceCap.DESKTOPVERTRES);
            screen.ReleaseHdc(hdc);
            return (float)PhysicalScreenHeight / (float)LogicalScreenHeight;
        }

        // This is the home of the enhanced screenshot generation
        // The overlay is drawn as an image of its own, then scaled on top of the screenshot
        public String EnhancedImage(SystemController theSys, EDJPLib.JSON.JournalScreenshot theScreenshot, String theCmdr, bool saveOverlay)
        {
            // Returns the file name of the saved enhanced PNG, or "" if the source screenshot is
            // missing or drawing onto it fails.
            float scalingFactor = getScalingFactor();
            String response = "";

            // Fixed nominal-size canvas. It is used only to shrink a scaled overlay back to
            // 3840x2160 before the overlay is saved.
            Bitmap blank = new Bitmap(ImageWidth, ImageHeight);
            Graphics blankG = Graphics.FromImage(blank);
            blankG.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            blankG.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            blankG.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // The factor used for all layout is the canvas DPI over 96, replacing the value from
            // getScalingFactor. For example, 144 DPI gives 1.5, a 192px border and a 5760x3240
            // drawing canvas.
            scalingFactor = blankG.DpiX / 96;
            int edjpBorderWidth = (int)(ConstEnhancedBorder * scalingFactor);

            // A new 32-bit ARGB bitmap starts fully transparent, so only the drawn text and
            // divider cover the screenshot later.
            Bitmap enhanced = new Bitmap((int)(ImageWidth * scalingFactor), (int)(ImageHeight * scalingFactor));
            Graphics g = Graphics.FromImage(enhanced);
            g.FillRectangle(Brushes.Transparent, 0, 0, ImageWidth, ImageHeight);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            // One row advance per font, in font-index order, measured as the height of "A".
            List<float> lineHeight = new List<float>();
            using Pen whitePen = new Pen(Brushes.White, 4);

            foreach (Font f in fonts)
            {
                lineHeight.Add(g.MeasureString("A", f).Height * 1f);
            }

            // The wider header word sets the block width, and offset centres "UNIVERSAL" above it.
            // Widths of 600 and 420 give an offset of 90.
            float edjpWidth = g.MeasureString("CARTOGRAPHICS", fonts[0]).Width;
            float offset = (edjpWidth - g.MeasureString("UNIVERSAL", fonts[0]).Width) / 2;

            // Header
            WriteStringShadow("UNIVERSAL", g, fonts[0], edjpBorderWidth + offset, edjpBorderWidth);
            // The second header line sits one font-0 line below the first.
            WriteStringShadow("CARTOGRAPHICS", g, fonts[0], edjpBorderWidth, edjpBorderWidth + (lineHeight[0] * 1f));

            // Timestamp
            string timeFormattedString = theScreenshot.TimeStamp.ToString("HH:mm:ss");
            string dateFormattedString = theScreenshot.TimeStamp.AddYears(1286).ToString("dd-MMM-yyyy");
            float dateWidth = g.MeasureString(dateFormattedString, fonts[0]).Width;
            // Right-aligns the date so it ends at the panel edge: 1280 × 1.0 − 500 (date width) =
            // 780.
            float rightOffset = ((1 * EnhancedX) * scalingFactor) - dateWidth;
            // Centres the time above the date using their width difference.
            offset = (dateWidth - g.MeasureString(timeFormattedString, fonts[0]).Width) / 2;
            WriteStringShadow(timeFormattedString, g, fonts[0], rightOffset + offset, edjpBorderWidth);
            WriteStringShadow(dateFormattedString, g, fonts[0], rightOffset, edjpBorderWidth + (lineHeight[0] * 1f));

            // Divider
            float centreY = ((edjpBorderWidth + edjpWidth) + rightOffset) / 2f;
            g.DrawLine(whitePen, (int)centreY, edjpBorderWidth, (int)centreY, (int)(edjpBorderWidth + (lineHeight[0] * 2f)));

            // Content
            centreY = centreY - (64 * scalingFactor);

            // Object name(system)
            var objectName = (theScreenshot.Body != null ? theScreenshot.Body : theScreenshot.System != null ? theScreenshot.System : "");
            // Content starts one empty header line below the two-line header.
            var height = (lineHeight[0] * 3f) + edjpBorderWidth;
            WriteStringShadow(objectName, g, fonts[1], edjpBorderWidth, height);
            height += lineHeight[1];

            // Removes the system name from the body to form the key for theSys.Planets, e.g. "Sol
            // 3" in system "Sol" becomes "3". Without a Body, "UNKNOWN" is looked up, and if no
            // key matches only the header and object name are drawn.
            string bodyName = (theScreenshot.Body != null ? theScreenshot.Body : "UNKNOWN").Replace(theSys.System.SystemName, "").TrimStart();

            if (theSys.Planets.ContainsKey(bodyName))
            {
                EDJPLib.JSON.JournalScanPlanet planet = theSys.Planets[bodyName];

                if (BodyDescription.ContainsKey(planet.PlanetClass))
                {
                    // Wrap width is the panel width minus one border, in scaled pixels.
                    int maxWidth = (int)(EnhancedX * scalingFactor - edjpBorderWidth);
                    string line = "";

                    // Iterate with spaces to get the string to fit in the max width for this enhanced set.
                    foreach (string word in new List<string>(BodyDescription[planet.PlanetClass].Split(' ')))
                    {
                        var temp = g.MeasureString(line + " " + word, fonts[3]).Width;
                        if (temp < maxWidth)
                        {
                            line += (line == "" ? "" : " ") + word;
                        }
                        else
                        {
                            WriteStringShadow(line, g, fonts[3], edjpBorderWidth, height);
                            height += lineHeight[3];
                            line = word;
                        }
                    }

                    // Draws the last partial line, which the loop never reaches.
                    WriteStringShadow(line, g, fonts[3], edjpBorderWidth, height);
                    height += lineHeight[3];
                }

                // Blank spacer line of description height, added whether or not a description was
                // drawn.
                height += lineHeight[3];

                WriteStringShadow("COMMANDER:", g, fonts[2], edjpBorderWidth, height);
                WriteStringShadow(theCmdr.ToUpper(), g, fonts[2], centreY, height);
                height += lineHeight[2];

                WriteStringShadow("EARTH MASSES:", g, fonts[2], edjpBorderWidth, height);

                // printTemp takes MassEM's type and is reused for every later numeric row, so each
                // value assigned to it must convert to that type.
                var printTemp = planet.MassEM;

                WriteStringShadow(printTemp.ToString("N4"), g, fonts[2], centreY, height);
                height += lineHeight[2];

                WriteStringShadow("RADIUS:", g, fonts[2], edjpBorderWidth, height);

                // Radius is divided by 1000 and labelled KM; N0 adds grouping, so 6371000 prints
                // as "6,371 KM".
                printTemp = planet.Radius / 1000;

                WriteStringShadow(printTemp.ToString("N0") + " KM", g, fonts[2], centreY, height);
                height += lineHeight[2];

                WriteStringShadow("GRAVITY:", g, fonts[2], edjpBorderWidth, height);

                printTemp = planet.EarthGravity();

                WriteStringShadow(printTemp.ToString("N2") + " G", g, fonts[2], centreY, height);
                height += lineHeight[2];

                WriteStringShadow("SURFACE TEMP:", g, fonts[2], edjpBorderWidth, height);

                // Flooring first makes 287.9 print as "287 K"; N0 alone would round it to 288.
                printTemp = Math.Floor(planet.SurfaceTemperature);

                WriteStringShadow(printTemp.ToString("N0") + " K", g, fonts[2], centreY, height);
                height += lineHeight[2];

                // Strips the strength words and the trailing " volcanism", so "minor silicate
                // vapour geysers volcanism" shows as "SILICATE VAPOUR GEYSERS". An empty result
                // shows "NO VOLCANISM".
                var volcanism = planet.Volcanism.Replace("minor ", "").Replace("major ", "").Replace(" volcanism", "").ToUpper();
                WriteStringShadow("VOLCANISM:", g, fonts[2], edjpBorderWidth, height);
                WriteStringShadow(volcanism == "" ? "NO VOLCANISM" : volcanism, g, fonts[2], centreY, height);
                height += lineHeight[2];

                // With a non-empty AtmosphereType, pressure, a spaced atmosphere name and
                // Composition rows are drawn; otherwise the else branch draws
                // AtmosphereComposition rows.
                if (planet.AtmosphereType != null && planet.AtmosphereType != string.Empty)
                {
                    WriteStringShadow("SURFACE PRESSURE:", g, fonts[2], edjpBorderWidth, height);

                    printTemp = planet.PressureAsAtmospheres();

                    WriteStringShadow(printTemp.ToString("N4") + " ATMOSPHERES", g, fonts[2], centreY, height);
                    height += lineHeight[2];

                    var atmosphereType =
                        planet.AtmosphereType == string.Empty ? "" : planet.AtmosphereType;

                    // Janky space insertion
                    var tempString = new System.Text.StringBuilder();
                    // Puts a space before every capital letter except the first, then joins "
                    // Rich" with a hyphen. "CarbonDioxideRich" becomes "Carbon Dioxide Rich", then
                    // "CARBON DIOXIDE-RICH".
                    foreach (var c in atmosphereType)
                    {
                        if (char.IsUpper(c) && tempString.Length > 0)
                            tempString.Append(' ');

                        tempString.Append(c);
                    }

                    atmosphereType = tempString.ToString()
                        .Replace(" Rich", "-Rich");
                    atmosphereType = atmosphereType.Trim().ToUpper();
                    // Maps special names: "EarthLike" spaced to "EARTH LIKE" is replaced by a
                    // life-suitability phrase, and "NONE" or empty shows "NO ATMOSPHERE".
                    atmosphereType = atmosphereType == "" ? "NO ATMOSPHERE" :
                        atmosphereType == "EARTH LIKE" ? "SUITABLE FOR WATER-BASED LIFE" :
                        atmosphereType == "NONE" ? "NO ATMOSPHERE" :
                        atmosphereType;

                    WriteStringShadow("ATMOSPHERE:", g, fonts[2], edjpBorderWidth, height);
                    WriteStringShadow(atmosphereType, g, fonts[2], centreY, height);
                    height += lineHeight[2];

                    // Rows are sorted by descending fraction, and zero entries are skipped.
                    // Fractions are multiplied by 100, so 0.7 prints "70.00% ICE". The label
                    // appears only once, beside the first value row.
                    if (planet.Composition.Count() > 0)
                    {
                        WriteStringShadow("COMPOSITION:", g, fonts[2], edjpBorderWidth, height);

                        foreach (var component in planet.Composition.OrderByDescending(key => key.Value))
                        {
                            if (component.Value > 0)
                            {
                                printTemp = component.Value * 100;
                                WriteStringShadow(printTemp.ToString("N2") + "% " + component.Key.ToUpper(), g, fonts[2],
                                    centreY, height);
                                height += lineHeight[2];
                            }
                        }
                    }
                }
                else
                {
                    // Without an atmosphere type, the ATMOSPHERE label and rows come from
                    // AtmosphereComposition when it has entries; nothing is drawn when it is
                    // empty.
                    if (planet.AtmosphereComposition.Count > 0)
                    {
                        WriteStringShadow("ATMOSPHERE:", g, fonts[2], edjpBorderWidth, height);

                        // Percent is printed as is, without the ×100 applied to Composition above.
                        foreach (var component in planet.AtmosphereComposition.OrderByDescending(key => key.Percent))
                        {
                            if (component.Percent > 0)
                            {
                                printTemp = component.Percent;
                                WriteStringShadow(printTemp.ToString("N2") + "% " + component.Name.ToUpper(), g,
                                    fonts[2], centreY, height);
                                height += lineHeight[2];
                            }
                        }
                    }
                }

                WriteStringShadow("ORBITAL PERIOD:", g, fonts[2], edjpBorderWidth, height);

                // Seconds to days, so 86400 prints "1.0 D". Rotation below uses the same
                // conversion.
                printTemp = planet.OrbitalPeriod / 60 / 60 / 24;

                WriteStringShadow(printTemp.ToString("N1") + " D", g, fonts[2], centreY, height);
                height += lineHeight[2];

                WriteStringShadow("ORBITAL ECCENTRICITY:", g, fonts[2], edjpBorderWidth, height);

                printTemp = planet.Eccentricity;

                WriteStringShadow(printTemp.ToString("N4"), g, fonts[2], centreY, height);
                height += lineHeight[2];

                WriteStringShadow("ROTATIONAL PERIOD:", g, fonts[2], edjpBorderWidth, height);

                printTemp = planet.RotationPeriod / 60 / 60 / 24;
                
                WriteStringShadow(printTemp.ToString("N1") + " D", g, fonts[2], centreY, height);
                height += lineHeight[2];

                // Coordinates need both latitude and longitude; they go on two rows under one
                // label. Heading is drawn only inside this block.
                if (theScreenshot.Latitude != null && theScreenshot.Longitude != null)
                {
                    WriteStringShadow("COORDINATES:", g, fonts[2], edjpBorderWidth, height);

                    printTemp = (double)theScreenshot.Latitude;
                    
                    WriteStringShadow(printTemp.ToString("N5"), g, fonts[2], centreY, height);
                    height += lineHeight[2];

                    printTemp = (double)theScreenshot.Longitude;

                    WriteStringShadow(printTemp.ToString("N5"), g, fonts[2], centreY, height);
                    height += lineHeight[2];

                    if (theScreenshot.Heading != null)
                    {
                        WriteStringShadow("HEADING:", g, fonts[2], edjpBorderWidth, height);

                        // The heading is converted to int before printing with a degree sign.
                        int printTemp2 = (int)theScreenshot.Heading;

                        WriteStringShadow(printTemp2.ToString("") + "°", g, fonts[2], centreY, height);
                        height += lineHeight[2];
                    }
                }
            }

            // Flush prior to adding screenshot
            g.Flush();

            // Save overlay image if required
            if (saveOverlay)
            {
                // The overlay gets an _Overlay name. When the factor is not 1 it is redrawn onto
                // the nominal-size blank canvas, so the saved overlay is always 3840x2160.
                String overlayFilename = GetOutputFilename(theScreenshot, false, true);
                if (scalingFactor != 1)
                {
                    blankG.DrawImage(enhanced, new Rectangle(0, 0, ImageWidth, ImageHeight));
                    blank.Save(overlayFilename, System.Drawing.Imaging.ImageFormat.Png);
                }
                else
                {
                    enhanced.Save(overlayFilename, System.Drawing.Imaging.ImageFormat.Png);
                }
            }

            // Final work
            String screenshotFilename = System.IO.Path.Combine(inputFolder, System.IO.Path.GetFileName(theScreenshot.Filename.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
            _log.WriteLog("Input file for enhanced " + screenshotFilename, LogLevel.Debug);
            try
            {
                if (System.IO.File.Exists(screenshotFilename))
                {
                    // Tagged _Enhanced, so it never collides with the plain renamed copy.
                    String outputFileName = GetOutputFilename(theScreenshot, true, false);
                    _log.WriteLog("Output file for enhanced " + outputFileName, LogLevel.Debug);

                    using Bitmap screenshot = new Bitmap(screenshotFilename);
                    using Graphics screenshotG = Graphics.FromImage(screenshot);

                    screenshotG.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    screenshotG.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    screenshotG.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                    // Fits the overlay to the screenshot's height and scales its width by the same
                    // ratio, e.g. 1080 / 2160 = 0.5 draws a 3840-wide overlay 1920 wide.
                    // Transparent areas leave the screenshot visible, and anything beyond the
                    // screenshot's width is clipped.
                    double scaleby = (double)screenshot.Height / (double)enhanced.Height;
                    screenshotG.DrawImage(enhanced, 0, 0, (int)(enhanced.Width * scaleby), screenshot.Height);
                    // Saved to a new file; the source stays locked by its Bitmap until the using
                    // scope ends at method exit.
                    screenshot.Save(outputFileName, System.Drawing.Imaging.ImageFormat.Png);

                    response = System.IO.Path.GetFileName(outputFileName);
                }
            }
            catch (Exception ex)
            {
                _log.WriteLog("Error: " + ex.Message, LogLevel.Error);
            }

            // Errors while disposing are ignored
            try
            {
                // These four objects are not in using statements, so they are released here
                // whether or not drawing the screenshot succeeded.
                g.Dispose();
                enhanced.Dispose();
                blankG.Dispose();
                blank.Dispose();
            }
            catch
            {
            }

            return response;
        }

        // Draws the string with a black shadow so it stays readable on bright backgrounds, especially over stars.
        private void WriteStringShadow(String theString, Graphics g, Font f, float x, float y)
        {
            // The black copy is drawn first, offset down and right, and the white text over it. In
            // the reverse order the shadow would cover the text.
            g.DrawString(theString, f, Brushes.Black, x + ShadowSize, y + ShadowSize);
            g.DrawString(theString, f, Brushes.White, x, y);
        }

        private List<String> SplitString(string theString, Font f, int width)
        {
            List<String> response = new List<String>();

            string[] tokens = theString.Split(' ');
            String currentString = tokens[0];
            for (int i = 1; i < tokens.Length; i++)
            {
            }

            return response;
        }
    }
}
