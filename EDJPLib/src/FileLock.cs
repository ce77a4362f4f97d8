/*
 * Guards a file across processes by holding a sibling ".lck" file open with no sharing. The
 * constructor retries the open every 50 ms until it succeeds or the allowed seconds run out, and
 * reports the result through HasLock. CloseLock releases the lock. Initialise must be called with
 * a Log first, because the failure paths write through that static logger.
 */
namespace EDJPLib
{
    public class FileLock
    {
        private const int msdelay = 50;
        private FileStream lockfs = null;
        private static Log logger { get; set; }
        public static void Initialise(Log theLogger)
        {
            logger = theLogger;
        }

        public bool HasLock { get; set; }

        public FileLock(string _filename, int numsecstowait)
        {
            HasLock = false;
            bool keepgoing = true;
            int curmstime = 0;
            // Example: 2 seconds allows 40 failed attempts, 50 ms apart, before giving up.
            int maxmstime = numsecstowait * 1000;

            string lockfilename = _filename + ".lck";
            while (keepgoing)
            {
                try
                {
                    lockfs = System.IO.File.Open(lockfilename, FileMode.OpenOrCreate, FileAccess.Read, FileShare.None);
                    keepgoing = false;
                    HasLock = true;
                }
                catch (IOException ioex)
                {
                    curmstime += msdelay;
                    if (curmstime >= maxmstime)
                    {
                        keepgoing = false;
                        logger.WriteLog("Failed to aquire lock, aborting [" + lockfilename + "] " + ioex.Message, LogLevel.Message);
                    }
                    else
                        logger.WriteLog("Failed to aquire lock, retrying [" + lockfilename + "] " + ioex.Message, LogLevel.Message);

                    if (keepgoing)
                        Thread.Sleep(msdelay);
                }
                catch (Exception ex)
                {
                    keepgoing = false;
                    logger.WriteException("Failed to get lock ", ex);
                }
            }
        }

        public void CloseLock()
        {
            try
            {
                if (lockfs != null)
                {
                    lockfs.Dispose();
                    // Clearing the field makes later CloseLock calls do nothing.
                    lockfs = null;
                }
            }
            catch (Exception ex)
            {
                logger.WriteException("Failed to clear lock ", ex);
            }
        }
    }
}
