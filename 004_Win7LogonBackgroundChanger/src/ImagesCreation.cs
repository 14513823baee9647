using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Win7LogonBackgroundChanger
{
    /// <summary>
    /// Writes a picture as the Windows 7 logon backgrounds: one background{W}x{H}.jpg for each
    /// size that Windows looks for, and backgroundDefault.jpg for the others.
    /// </summary>
    class ImagesCreation
    {
        // Rows of width and height.
        public static int[,] imgResolutions = { { 768, 1280 }, { 900, 1440 }, { 960, 1280 }, { 1024, 1280 }, { 1280, 1024 }, { 1024, 768 },
                                                { 1280, 960 }, { 1600, 1200 }, { 1440, 900 }, { 1920, 1200 }, { 1280, 768 }, { 1360, 768 } };

        public static string backgroundsFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\oobe\\info\\backgrounds\\";

        // Windows 7 ignores a background of 256 KB or more.
        const int maxFileSize = 256 * 1024;

        string picturePath;

        public ImagesCreation(string pictureUri)
        {
            picturePath = new Uri(pictureUri).LocalPath;
        }

        /// <summary>
        /// DoWork of the apply. Ends with progress 100: with no user state when every file was
        /// written, with the exception as user state when one was not.
        /// </summary>
        public void run(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            int count = imgResolutions.GetLength(0);
            try
            {
                using (Bitmap picture = new Bitmap(picturePath))
                {
                    for (int i = 0; i < count; i++)
                    {
                        worker.ReportProgress(i * 100 / (count + 1));
                        int width = imgResolutions[i, 0];
                        int height = imgResolutions[i, 1];
                        saveBackground(picture, width, height, "background" + width + "x" + height + ".jpg");
                    }

                    worker.ReportProgress(count * 100 / (count + 1));
                    // At the largest size of the list; Windows stretches it to the screen.
                    saveBackground(picture, 1920, 1200, "backgroundDefault.jpg");
                }
            }
            catch (Exception ex)
            {
                worker.ReportProgress(100, ex);
                return;
            }
            worker.ReportProgress(100);
        }

        /// <summary>
        /// Scales the picture to fill the size, cropping the overflow evenly on both sides, and
        /// saves it as a JPEG of the highest quality that stays under maxFileSize.
        /// </summary>
        void saveBackground(Bitmap picture, int width, int height, string fileName)
        {
            using (Bitmap background = new Bitmap(width, height))
            using (MemoryStream jpeg = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(background))
                {
                    float scale = Math.Max((float)width / picture.Width, (float)height / picture.Height);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(picture, (width - picture.Width * scale) / 2, (height - picture.Height * scale) / 2, picture.Width * scale, picture.Height * scale);
                }

                ImageCodecInfo encoder = Array.Find(ImageCodecInfo.GetImageEncoders(), codec => codec.FormatID == ImageFormat.Jpeg.Guid);
                for (long quality = 90; quality > 0; quality -= 10)
                {
                    jpeg.SetLength(0);
                    EncoderParameters parameters = new EncoderParameters(1);
                    parameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                    background.Save(jpeg, encoder, parameters);
                    if (jpeg.Length < maxFileSize)
                        break;
                }
                File.WriteAllBytes(backgroundsFolder + fileName, jpeg.ToArray());
            }
        }
    }
}
