using System;

namespace SpeedUp
{
    class BrowserDelete
    {
        /// <summary>
        /// Deletes the files of the browser cache, skipping those in use.
        /// </summary>
        public static void RunCleanup()
        {
            try
            {
                funClass.deleteFiles(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), false);
            }
            catch { }
        }
    }
}
