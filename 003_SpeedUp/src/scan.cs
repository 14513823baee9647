using System;
using System.IO;

namespace SpeedUp
{
    class scan
    {
        /// <summary>
        /// The number of junk files that Clean Up removes: the files in the temporary folder and in
        /// the browser cache.
        /// </summary>
        public int scanResult()
        {
            return countFiles(Path.GetTempPath()) + countFiles(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache));
        }

        // A folder that is missing or can't be read counts none.
        int countFiles(string folder)
        {
            int count = 0;
            try
            {
                count = Directory.GetFiles(folder).Length;
                foreach (string subFolder in Directory.GetDirectories(folder))
                    count += countFiles(subFolder);
            }
            catch { }
            return count;
        }
    }
}
