using System;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading;
using System.Diagnostics;


namespace SpeedUp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {

           private AnimatedImageControl animatedImageControl;
           funClass fClass = new funClass();
           scan scanRes = new scan();
           System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
           System.Windows.Forms.Timer _scanTimer = new System.Windows.Forms.Timer();

		public MainWindow()
		{
			this.InitializeComponent();
		}
		
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {                  
                // The cleanup controls stay hidden until a scan reports errors.
                btnCleanUp.Visibility = Visibility.Hidden;
                lblclnup.Visibility = Visibility.Hidden;         
        }

        public void showAnimation()
        {
            System.Windows.Media.Brush m_background = this.Background;
            if (m_grid.Background != Brushes.Transparent && m_grid.Background != null)
                m_background = m_grid.Background;
            // The chosen background must be a SolidColorBrush or null; any other brush type makes
            // this cast throw.
            SolidColorBrush brush = (SolidColorBrush)m_background;
            System.Drawing.Color m_color = System.Drawing.Color.White;
            if (brush != null)
                m_color = System.Drawing.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
            System.Drawing.Brush m_brush = new System.Drawing.SolidBrush(m_color);
            
            animatedImageControl = new AnimatedImageControl(this, SpeedUp.Properties.Resources.Loading, m_brush);
            
            m_grid.Children.Add(animatedImageControl);
            
            m_grid.HorizontalAlignment = HorizontalAlignment.Left;
            m_grid.VerticalAlignment = VerticalAlignment.Top;
            animatedImageControl.Margin = new Thickness(0, 0, 30, 30);
            // These sizes are set before the control loads, so the drawing rectangle built on
            // Loaded is 50x50, not the bitmap's own size.
            animatedImageControl.Height = 50;
            animatedImageControl.Width = 50;
            
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.MessageBox.Show("Note : the no of Errors may increase for heavy memory used Softwares.", "Jalnelin Technical Services", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
            try
            {
                // Companion processes are ended before closing. Failures such as denied access or
                // a process that has already exited are ignored.
                Process[] localByName = Process.GetProcessesByName("CommandPrompt");
                                                                              
                foreach (Process p in localByName)
                {
                    try { p.Kill(); } catch { }
                }
                
            }
            catch (Exception Ex) { }

            try
            {
                Process[] localByName = Process.GetProcessesByName("cleanmgr");

                foreach (Process p in localByName)
                {
                    try { p.Kill(); } catch { }
                }

            }
            catch (Exception Ex) { }


            this.Close();
        }
        // command

        public void cmdShow()
        {

            String fpath = "";
            // This is the system drive root, e.g. "C:\" when the system directory is
            // "C:\Windows\system32".
            String cPath = Path.GetPathRoot(System.Environment.SystemDirectory);
            String hmPath = cPath + "Program Files (x86)\\JalneLin Technical Services\\Help Mate\\";
            String hmFilePath = cPath + "Program Files\\JalneLin Technical Services\\Help Mate\\";
            try
            {

                // The "Program Files (x86)" copy is preferred. If neither copy exists, fpath stays
                // empty, and the start below fails and is skipped.
                if (System.IO.File.Exists(hmPath + "HelpMate.exe"))
                { fpath = hmPath; }
                else
                    if (System.IO.File.Exists(hmFilePath + "HelpMate.exe"))
                    { fpath = hmFilePath; }
            }
            catch
            { }
            
            try
            {
                System.Diagnostics.Process.Start(fpath + "\\Apps\\CommandPrompt.exe");
            }
            catch
            { }
            
           
        }
        // update progress bar
        public void updProgress()
        {
            
            
            // The bar rises by 1 every 500 ms, so with the default Maximum of 100 the cleanup
            // display takes about 50 s.
            _timer.Enabled = true;
            _timer.Interval = 500;           
            progressBar1.Value = 0;
            // Removing before adding keeps exactly one handler attached when this runs again;
            // otherwise each tick would add 2 or more to the bar.
            _timer.Tick -= new EventHandler(_timer_Tick);
            _timer.Tick += new EventHandler(_timer_Tick);

        }
        private void _timer_Tick(object sender, EventArgs e)
        {

            progressBar1.Value = progressBar1.Value + 1;
                       // Value starts at 0 and rises by exactly 1, so it always reaches Maximum
                       // exactly and this equality test is met.
                       if (progressBar1.Value == progressBar1.Maximum)
            {
                _timer.Stop();
                _timer.Enabled = false;
                lblMsg.Content = "PC CleanUp Completed";
                btnCleanUp.Visibility = Visibility.Hidden;
                lblclnup.Visibility = Visibility.Hidden;
                
                btnScan.Visibility = Visibility.Visible;
                btnScan.IsEnabled = true;
                
                lbltotalerr.Content = "0  Errors.";

            }

        }

        // scan code
        // update progress bar
        private void btnScan_Click(object sender, RoutedEventArgs e)
        {
            btnScan.IsEnabled = false;
            lblMsg.Content = "Please Wait ...";
            progressBar1.Value = 0;
            ScanProgress();  



        }
        public void ScanProgress()
        {           
            // At 200 ms per step and the default Maximum of 100, a scan shows about 20 s of
            // progress.
            _scanTimer.Enabled = true;
            _scanTimer.Interval =200;           
            // Removing before adding keeps exactly one handler attached across repeated scans.
            _scanTimer.Tick -= new EventHandler(_timerscan_Tick);
            _scanTimer.Tick += new EventHandler(_timerscan_Tick);

        }
        private void _timerscan_Tick(object sender, EventArgs e)
        {
            
            progressBar1.Value = progressBar1.Value + 1;

            if (progressBar1.Value == progressBar1.Maximum)
            {

                _scanTimer.Stop();
                _scanTimer.Enabled = false;
                // The error count is read only after the progress run finishes.
                int errc = scanRes.scanResult();
               
                lbltotalerr.Content = errc.ToString() + "  Errors.";
                
                if (errc > 0)
                {
                    btnCleanUp.Visibility = Visibility.Visible;
                    lblclnup.Visibility = Visibility.Visible;

                    btnScan.Visibility = Visibility.Hidden;
                    btnCleanUp.IsEnabled = true;
                }
                else
                {

                    btnCleanUp.Visibility = Visibility.Hidden;
                    lblclnup.Visibility = Visibility.Hidden;

                    btnScan.Visibility = Visibility.Visible;
                    btnScan.IsEnabled = true;
                   
                }
                // Resetting here lets the next scan or cleanup start from an empty bar.
                progressBar1.Value = 0;
            }

        }
              
          private void button1_Click(object sender, RoutedEventArgs e)
        {
           
            showAnimation();
            btnCleanUp.IsEnabled = false;          
            // With the grid background cleared, the colour picked further down comes from the
            // window background.
            m_grid.Background = null;
            updProgress();

            int ret = 0;
            lblMsg.Content = "Deleting Temporary Files";
            ret = fClass.deleteTemporaryFiles();
            // DoEvents after each pause handles queued messages, so the new status text and
            // pending timer ticks appear before the next step.
            Thread.Sleep(2500);
            System.Windows.Forms.Application.DoEvents();

            // Each step runs only if the step before returned 1; the browser step leaves ret
            // unchanged, so disk cleanup depends on the recycle bin result.
            if (ret == 1)
            {
                lblMsg.Content = "Disable Automatic Updates";
                ret = fClass.disableUpdates();
                Thread.Sleep(2000);
                System.Windows.Forms.Application.DoEvents();
            }

            if (ret == 1)
            {
                lblMsg.Content = "Empty Recycle Bin";
                ret = fClass.emptyRecyclebin();
                Thread.Sleep(2500);
                System.Windows.Forms.Application.DoEvents();
            }
            if (ret == 1)
            {
                lblMsg.Content = "Deleting Browser Cache Files";
                BrowserDelete.RunCleanup();
                Thread.Sleep(2000);
                System.Windows.Forms.Application.DoEvents();
            }
            if (ret == 1)
            {
                lblMsg.Content = "Performing Disk CleanUp";
                ret = fClass.diskCleanupUtill();
                Thread.Sleep(2000);
                System.Windows.Forms.Application.DoEvents();               
            }
            if (ret == 1)
            {
                lblMsg.Content = "Repairing Mater Boot Record";
                cmdShow();
                Thread.Sleep(6000);
                System.Windows.Forms.Application.DoEvents();
            }
            Uri uri = new Uri("/SpeedUp;component/Images/headerShow.jpg", UriKind.Relative);
            imgHeader.Source = new System.Windows.Media.Imaging.BitmapImage(uri);
               try
            {
                // The file goes in the Windows folder on the system drive, and any write failure
                // is ignored.
                String filename = Path.GetPathRoot(System.Environment.SystemDirectory) + "windows\\pccleanup.txt";
                 string text = scanRes.scanResult().ToString();
                 System.IO.StreamWriter myWriter = new System.IO.StreamWriter(filename);
                 myWriter.Write(text);
                 myWriter.Close();
            }
            catch
            {
                 
            }
            System.Windows.Media.Brush m_background = this.Background;
            if (m_grid.Background != Brushes.Transparent && m_grid.Background != null)
                m_background = m_grid.Background;

            System.Drawing.Color m_color = System.Drawing.Color.Transparent;
            SolidColorBrush brush = (SolidColorBrush)m_background;

            if (brush != null)
                m_color = System.Drawing.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);

            System.Drawing.Brush m_brush = new System.Drawing.SolidBrush(m_color);

            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(1, 1);
            
            AnimatedImageControl ctl1 = new AnimatedImageControl(this, bitmap, m_brush);
           
            m_grid.Children.Add(ctl1);          

        }              

        public class AnimatedImageControl : UserControl
        {
            private System.Drawing.Image m_animatedImage;
            private System.Windows.Interop.HwndSource m_hwnd;
            private System.Drawing.Rectangle m_rectangle;
            private Point m_point;
            private System.Drawing.Brush m_brush;

            private delegate void OnFrameChangedDelegate();

            public AnimatedImageControl(System.Windows.Window p_window, System.Drawing.Bitmap p_bitmap, System.Drawing.Brush p_brush)
            {
                m_animatedImage = p_bitmap;
                m_hwnd = PresentationSource.FromVisual(p_window) as System.Windows.Interop.HwndSource;
                m_brush = p_brush;
                this.Width = p_bitmap.Width;
                this.Height = p_bitmap.Height;
                // The window must already be shown, because PointToScreen throws when no
                // presentation source is attached.
                m_point = p_window.PointToScreen(new Point(0, 0));
                System.Drawing.ImageAnimator.Animate(m_animatedImage, new EventHandler(OnFrameChanged));
                this.Loaded += new RoutedEventHandler(AnimatedImageControl_Loaded);
            }

            private void AnimatedImageControl_Loaded(object sender, RoutedEventArgs e)
            {
                // The rectangle is the control's offset from the window origin. For example, a
                // window at (100,200) and a control at (130,260) give a rectangle at (30,60). It
                // is computed only once.
                Point screenPoint = this.PointToScreen(new Point(0, 0));
                m_rectangle = new System.Drawing.Rectangle((int)(screenPoint.X - m_point.X), (int)(screenPoint.Y - m_point.Y), (int)this.Width, (int)this.Height);
            }

            private void OnFrameChangedTS()
            {
                this.InvalidateVisual();
            }

            private void OnFrameChanged(object o, EventArgs e)
            {
                // ImageAnimator raises frame changes off the UI thread, so the redraw is
                // marshalled to the dispatcher.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new OnFrameChangedDelegate(OnFrameChangedTS));
            }

            protected override void OnRender(DrawingContext p_drawingContext)
            {
                // This advances the image to its current frame before it is drawn.
                System.Drawing.ImageAnimator.UpdateFrames(m_animatedImage);
                // Drawing goes straight onto the window handle with GDI+, outside WPF's own
                // rendering.
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(m_hwnd.Handle);
                // The fill erases the previous frame, so transparent parts of the new frame do not
                // show old pixels.
                graphics.FillRectangle(m_brush, m_rectangle);
                graphics.DrawImage(m_animatedImage, m_rectangle);
                graphics.Dispose();
            }
        }
      
    }
    
  

}
