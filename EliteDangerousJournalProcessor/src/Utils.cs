/*
 * Static helpers for rotating data files through .tmp and .old companions, saving application
 * settings, and packing two 64-bit values into a Guid. BackupAndCopy expects a finished .tmp file
 * and swaps it into place, keeping the previous non-empty file as .old. AttemptRestoreOld copies
 * that .old file back.
 */
using EDJPLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EliteDangerousJournalProcessor
{
    public static class Utils
    {

        public static void BackupAndCopy(string currentFile)
        {
            string tmpFile = TmpFilename(currentFile);
            string oldFile = OldFilename(currentFile);
            if (File.Exists(currentFile))
            {
                FileInfo fi = new FileInfo(currentFile);
                // An empty current file is not kept, so it is deleted instead of replacing the
                // previous .old file.
                if (fi.Length > 0)
                {
                    if (File.Exists(oldFile))
                    {
                        File.Delete(oldFile);
                    }
                    File.Move(currentFile, oldFile);
                }
                else
                {
                    // Ignore backup if file is empty
                    File.Delete(currentFile);
                }
            }
            // This throws if the .tmp file does not exist; by this point the current name is
            // always free.
            File.Move(tmpFile, currentFile);
        }

        public static void AttemptRestoreOld(string currentFile)
        {
            string oldFile = OldFilename(currentFile);
            if (File.Exists(oldFile))
            {
                if (File.Exists(currentFile))
                {
                    File.Delete(currentFile);
                }
                // Copy rather than move, so the .old file stays available for another restore.
                File.Copy(oldFile, currentFile);
            }
        }

        public static string TmpFilename(string filename) => filename + ".tmp";

        public static string OldFilename(string filename) => filename + ".old";

        public static void SaveSettings(Log _log)
        {
            try
            {
                // Failures are logged and not rethrown, so callers carry on with unsaved settings.
                Properties.Settings.Default.Save();
            }
            catch ( Exception e)
            {
                _log.WriteLog("Error saving settings: " + e.Message, LogLevel.Warning);
                _log.WriteLog(e.StackTrace ?? "", LogLevel.Debug);
            }
        }
        public static Guid cid(UInt64 high, UInt64 low)
        {
            // LowBytes start from idx 0,
            // High bytes start from idx 8
            byte[] output = new byte[16];
            // BitConverter uses the platform byte order, so the Guid's bytes follow it: low in
            // bytes 0-7, high in bytes 8-15.
            BitConverter.GetBytes(low).CopyTo(output, 0);
            BitConverter.GetBytes(high).CopyTo(output, 8);
            return new Guid(output);
        }
    }
}
