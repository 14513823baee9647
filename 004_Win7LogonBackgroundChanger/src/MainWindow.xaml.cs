/*
 * Lets the user browse folders of images, preview one on a 3D plane and write it as the Windows 7
 * logon background. The constructor sets the LogonUI OEMBackground registry value, fills the
 * preview resources and loads the last or default folders. loadFolder fills the shared
 * ThumbnailCollection and restarts the static ImageLoader thread that decodes the thumbnails.
 * applyWallpaper either empties the background files to restore the default or runs ImagesCreation
 * on a BackgroundWorker. When writing fails, the window asks for rights and runs an elevated cmd
 * script, and that script's exit runs applyWallpaper again. One panel, pnl, is shared by the
 * message boxes, the wait screen and the options, and the isBusy flag blocks a second apply and
 * closing the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Windows.Interop;
using System.Threading;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Input;
using System.Reflection;


namespace Win7LogonBackgroundChanger
{
    /// <summary>
    /// Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set in the constructor, so other classes can reach the one window through this static
        /// field.
        /// </summary>
        public static MainWindow instance = null;
        /// <summary>
        /// Set true at the start of applyWallpaper. It is cleared on restore, on error, after a
        /// permission request and on final progress. While it is true, btnApply_Click does nothing
        /// and Window_Closing cancels.
        /// </summary>
        private bool isBusy = false;
        /// <summary>
        /// Becomes true only after the elevated cmd process has started. A later write failure then
        /// shows a plain error with the problem button, without asking again.
        /// </summary>
        private bool alreadyAskedPermission = false;
        /// <summary>
        /// Only completeTransition sets this true, and changeSelection resets it to false at its
        /// end, so the next changeSelection call runs completeTransition first.
        /// </summary>
        bool transitionComplete = false;
        public bool fullscreen = false;
        /// <summary>
        /// Set by lbThumbs_SelectionChanged when the item being left was an image. changeSelection
        /// then pauses the ellipse animation even if the new item is not an image.
        /// </summary>
        bool pauseEllipseAnim = false;
        /// <summary>
        /// Volume of the click sound. Each image selection plays at this value and then multiplies
        /// it by 0.9 while it is above 0.1: 0.8, 0.72, 0.648 and so on. After 20 selections it is
        /// about 0.097 and it stays there.
        /// </summary>
        double soundVolume = 0.8;
        /// <summary>
        /// Shared by every Thumbnail created in loadFolder.
        /// </summary>
        ImageLoader imgLoader;
        /// <summary>
        /// Action for the Yes button. Stored by the yes/no showMessage overload; btnMsgbox2_Click
        /// runs it once and clears it.
        /// </summary>
        noparam msgboxButtonYesCallback;
        

        delegate void noparam();
        /// <summary>
        /// Used in p_Exited to pass applyWallpaper to Dispatcher.Invoke.
        /// </summary>
        delegate void copyHandler();

        
        /// <summary>
        /// Order matters here: InitializeComponent must run before any named control or resource is
        /// touched. The registry check comes before folder loading, so its error message is shown
        /// before any folder error.
        /// </summary>
        public MainWindow()
        {
            instance = this;
            InitializeComponent();

            btnChooseFolder.Content = Util.getText("chooseFolder");
            btnApply.Content = Util.getText("apply");
            btnOptions.Content = Util.getText("options");

            Thumbnail.defaultWpText = Util.getText("defaultWallpaper");

            // test permissions
            try
            {
                // Opens HKLM LogonUI\Background with query and set rights. If OEMBackground is
                // anything but 1, or is missing, it is written as DWORD 1. Any failure, such as a
                // missing key, no write access or a value that is not an int, ends in the catch.
                RegistryKey regKey = Registry.LocalMachine;
                RegistryKey systembackup = regKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Authentication\\LogonUI\\Background", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue);

                int? i = (int?)systembackup.GetValue("OEMBackground");
                if (i != 1 || i == null)
                    systembackup.SetValue("OEMBackground", 1, RegistryValueKind.DWord);
            }
            catch (Exception)
            {
                showMessage("Sorry", Util.getText("windows7only"));
            }

            try
            {
                // on met la ressource son dans le temps
                ResourcesCreation.createSound();
                // Plays the sound once at almost zero volume right after it is created. Any
                // failure here is ignored, and the later plays in changeSelection are guarded the
                // same way.
                click_sound.Volume = 0.001;
                click_sound.Play();
            }
            catch(Exception)
            { }

            imgLoader = new ImageLoader();
            // Hands the static loader a reference to this window.
            ImageLoader.mainPage = this;



            btnApply.IsEnabled = true;
            
            try
            {

                // Both preview images start with the default background embedded in the assembly.
                // completeTransition later copies imgPreview2 into imgPreview.
                Image imgPreview = this.Resources["imgPreview"] as Image;
                Image imgPreview2 = this.Resources["imgPreview2"] as Image;

                BitmapImage bi;

                bi = new BitmapImage(new Uri("pack://application:,,,/Win7LogonBackgroundChanger;component/backgroundDefault.jpg"));
                imgPreview.Source = bi;
                imgPreview2.Source = bi;

                // create ImageBrush for user image
                String name = Environment.GetEnvironmentVariable("USERNAME");
                // Looks for a per-user bitmap at LocalAppData\temp\<USERNAME>.bmp. When it exists,
                // it becomes the source of the imgUser brush. The same name is then written into
                // the tbUserName and tbUserName2 text blocks inside the visual brushes of mat1 and
                // mat2. Any failure in this block leaves the defaults in place.
                String userFile = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\temp\\" + name + ".bmp";




                if (File.Exists(userFile))
                {

                    ImageBrush ib = this.Resources["imgUser"] as ImageBrush;

                    ib.ImageSource = new BitmapImage(new Uri(userFile));

                }

                // write user name

                (((((this.Resources["mat1"] as MaterialGroup).Children[0] as DiffuseMaterial).Brush as VisualBrush).Visual as Grid).FindName("tbUserName") as TextBlock).Text = name;
                (((((this.Resources["mat2"] as MaterialGroup).Children[0] as DiffuseMaterial).Brush as VisualBrush).Visual as Grid).FindName("tbUserName2") as TextBlock).Text = name;
            }
            catch(Exception)
            {

            }


            // load last selected folder
            try
            {

                string lastFolder = Win7LogonBackgroundChanger.Properties.Settings.Default.lastFolder;

                // An empty setting (after a reset) or a folder that no longer exists falls back to
                // the default Windows folders.
                if (lastFolder == "" || !Directory.Exists(lastFolder))
                    loadDefaultFolders();
                else
                    loadFolder(lastFolder);
            }
            catch(Exception)
            {

            }




            Storyboard sb = (Storyboard)myEllipse.Resources["ani"];
            // Started as controllable, so the later Pause and Resume calls on myEllipse take
            // effect.
            sb.Begin(myEllipse, true);


            
        }


        /// <summary>
        /// Loads the Globalization\MCT and web folders under the Windows directory, both
        /// recursively. If MCT exists, it is loaded first with clearing and web is then appended.
        /// If only web exists, web does the clearing. If neither exists, the list is left
        /// untouched.
        /// </summary>
        void loadDefaultFolders()
        {

            String defaultFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\..\\web\\";
            String additionalFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\..\\Globalization\\MCT\\";

            bool clearFolders = true;

            if (Directory.Exists(additionalFolder))
            {
                loadFolder(additionalFolder, clearFolders, true);
                clearFolders = false;
            }

            if (Directory.Exists(defaultFolder))
                loadFolder(defaultFolder, clearFolders, true);
        }


        /// <summary>
        /// Browsing mode: clears the list and shows only the top level of the folder, with entries
        /// for its subfolders.
        /// </summary>
        void loadFolder(String path)
        {
            loadFolder(path,true,false);
        }

        /// <summary>
        /// Fills the thumbnail list from path. When clear is true, every entry except the
        /// default-wallpaper entry is removed and a new loader thread is prepared. When recursive
        /// is true, images are taken from all subfolders and no folder entries are added.
        /// </summary>
        void loadFolder(String path, bool clear, bool recursive)
        {


            // Normalises paths such as System32\..\web\ so the later root test and Parent lookup
            // see a plain path.
            path = Path.GetFullPath(path);
            

            // Drops the selection before the items change.
            lbThumbs.SelectedIndex = -1;

            if (!recursive)
                fileName.Text = Util.getText("currentFolder") + " : " + path;
            else
                fileName.Text = "Logon Swapper";

            try
            {
                ObjectDataProvider odp = this.Resources["thumbnails"] as ObjectDataProvider;
                ThumbnailCollection thc = odp.Data as ThumbnailCollection;

                if (clear)
                {
                    // del thumbs files in collection
                    bool hasDefaultWallpaper = false;
                    // The i-- keeps the index on the item that moved down after RemoveAt. With
                    // [default, a, b]: i=0 keeps default, i=1 removes a and steps back, so b is
                    // checked next at index 1 and removed too.
                    for (int i = 0; i < thc.Count; i++)
                    {
                        if (!thc[i].IsDefaultWallpaper)
                            thc.RemoveAt(i--);
                        else
                            hasDefaultWallpaper = true;
                    }

                    // add default wallpaper on top
                    string pathToDefaultWallpaper = Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\oobe\\background.bmp";

                    // The default entry is added once and only when oobe\background.bmp exists; it
                    // shows that file, by which applyWallpaper knows the entry.
                    if (!hasDefaultWallpaper && File.Exists(pathToDefaultWallpaper))
                    {
                        // The default entry stays in the list across later clears.
                        Thumbnail defaultWallpaper = new Thumbnail(new Uri(pathToDefaultWallpaper), imgLoader);
                        defaultWallpaper.IsDefaultWallpaper = true;
                        thc.Add(defaultWallpaper);
                    }

                    /// reinit listener thread
                    if (ImageLoader.thread != null)
                        if ((ImageLoader.thread.ThreadState & System.Threading.ThreadState.Background) == System.Threading.ThreadState.Background)
                            ImageLoader.thread.Abort();

                    // Any background loader still running is aborted before the queue is cleared.
                    // A fresh ThreadControl and thread are then created, but the thread is started
                    // only after all thumbnails are added at the end of the try. A call without
                    // clear, like the second default folder, adds to the queue of the thread that
                    // is already running.
                    ImageLoader.clear();
                    ImageLoader.threadInfo = new ThreadControl();

                    ImageLoader.thread = new Thread(ImageLoader.run);
                    ImageLoader.thread.IsBackground = true;
                    ImageLoader.thread.Priority = ThreadPriority.Lowest;
                }

                // scan folders
                DirectoryInfo di = new DirectoryInfo(path);

                // No parent entry at a drive root. For C:\ the path equals GetPathRoot, so none is
                // added.
                if (!recursive && path != Path.GetPathRoot(path))
                {

                    string direct = di.Parent.FullName;
                    
                    // A folder entry has a null image Uri and carries its target in folderPath.
                    // lbThumbs_MouseDoubleClick opens it through loadFolder.
                    Thumbnail th = new Thumbnail(null, imgLoader);
                    th.Bmp = new BitmapImage(new Uri("pack://application:,,,/Win7LogonBackgroundChanger;component/folderup.png"));
                    th.folderPath = direct;
                    th.Text = Util.getText("parentFolder");
                    thc.Add(th);

                    
                }


                // Recursive loading searches every subfolder. Browsing switches to the top level
                // only, below.
                SearchOption searchOption = SearchOption.AllDirectories;

                if (!recursive)
                {
                    searchOption = SearchOption.TopDirectoryOnly;
                    DirectoryInfo[] folders = di.GetDirectories();
                    for (int i = 0; i < folders.Length; i++)
                    {
                        // ignore reparse point folder
                        if ((folders[i].Attributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint)
                            continue;


                        Thumbnail th = new Thumbnail(null, imgLoader);
                        th.Bmp = new BitmapImage(new Uri("pack://application:,,,/folder.png", UriKind.Absolute));
                        th.folderPath = Path.Combine(path,folders[i].Name);
                        th.Text = folders[i].Name;
                        thc.Add(th);
                    }
                }

                // Collects all four image extensions into one list so they can be sorted together.
                List<String> fileList = new List<string>(100);

                FileInfo[] list = null;

                list = di.GetFiles("*.jpg", searchOption);
                for (int i = 0; i < list.Length; i++)
                    fileList.Add(list[i].FullName);

                list = di.GetFiles("*.jpeg", searchOption);

                for (int i = 0; i < list.Length; i++)
                    fileList.Add(list[i].FullName);


                list = di.GetFiles("*.png", searchOption);

                for (int i = 0; i < list.Length; i++)
                    fileList.Add(list[i].FullName);


                list = di.GetFiles("*.bmp", searchOption);

                for (int i = 0; i < list.Length; i++)
                    fileList.Add(list[i].FullName);


                // Sorted by full path, so in recursive mode the files of each folder stay grouped.
                // They are added after any parent and subfolder entries.
                fileList.Sort();

                for (int i = 0; i < fileList.Count; i++)
                {
                    thc.Add(new Thumbnail(new Uri(fileList[i], UriKind.Absolute), imgLoader));
                }

                // launch listener
                if (clear)
                    ImageLoader.thread.Start();
            }
            catch (Exception ex)
            {

                // Thumbnails added before the failure stay in the list.
                showMessage(Util.getText("error"), "Error while loading path : " + path + "\r\n\r\nMessage : " + ex.Message, "");

            }


        }
        

        /// <summary>
        /// The folder is loaded before the choice is saved as lastFolder in the settings.
        /// </summary>
        private void btnChooseFolder_Click(object sender, RoutedEventArgs e)
        {

            System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();


            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                loadFolder(fd.SelectedPath);

                Win7LogonBackgroundChanger.Properties.Settings.Default.lastFolder = fd.SelectedPath;

                Win7LogonBackgroundChanger.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Receives progress from ImagesCreation on the UI thread. At 100 with no UserState, the
        /// panel is closed and the process exits. A non-null UserState, at any percentage, is taken
        /// as a write failure and leads to askForWritePermission. Other values only move the
        /// progress bar.
        /// </summary>
        void bgThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {


            if (e.ProgressPercentage == 100)
            {
                btnApply.IsEnabled = true;
                progressBar.Value = 0;
                if (e.UserState == null)
                {
                    closePanel();
                    System.Environment.Exit(0);
                }

                if (e.UserState == null)
                    isBusy = false;

            }
            else
            {
                progressBar.Value = e.ProgressPercentage;
            }


            if (e.UserState != null)
            {
                askForWritePermission();
            }



        }

        /// <summary>
        /// On the first failure, writes the enable script next to the executable and asks Yes/No,
        /// with launchEnableCmd as the Yes action. After rights were already requested once, shows
        /// the folder error with the problem button. Either way isBusy is cleared at the end.
        /// </summary>
        private void askForWritePermission()
        {
            // affiche a l'utilisateur qu'il doit être admin ou lance immédiatement le process d'installation
            if (alreadyAskedPermission)
            {
                showMessage(Util.getText("error"), "Unable to write to :\n" + System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\oobe\\info\\backgrounds\\\n", "writefolder");
            }
            else
            {

                string startPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

                try
                {
                    ResourcesCreation.createCmdFile();
                }
                catch (Exception ex)
                {
                    // A failure to write the script is reported only when no script is already
                    // present from an earlier run.
                    if (!File.Exists(startPath + "\\enable background change.cmd"))
                        System.Windows.MessageBox.Show(this, "Unable to create the temporary file \"enable background change.cmd\" needed by this program.\r\n" + ex.Message ,Util.getText("error"), MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }


                showMessage(Util.getText("information"), Util.getText("adminMessage"), launchEnableCmd);
                
            }

            isBusy = false;
        }

        void launchEnableCmd()
        {
            launchCmd(true);
        }

        /// <summary>
        /// Runs the enable or disable script through cmd /C with the runas verb, which asks for
        /// elevation, in a hidden window. Only the enable run is watched, so that its exit applies
        /// the wallpaper again. If the start throws, for example when the elevation prompt is
        /// declined, the user sees operationCanceled and the method returns false.
        /// </summary>
        bool launchCmd(bool enable)
        {

            string startPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "cmd.exe";


                if(enable)
                    p.StartInfo.Arguments = "/C \"" + startPath + "\\enable background change\"";
                else
                    p.StartInfo.Arguments = "/C \"" + startPath + "\\disable background change\"";

                p.StartInfo.Verb = "runas";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                if (enable)
                {
                    p.EnableRaisingEvents = true;
                    p.Exited += new EventHandler(p_Exited);
                }


                p.Start();
                // Set only after a successful start, so a cancelled prompt lets the next failure
                // ask again.
                alreadyAskedPermission = true;
            }
            catch (Exception)
            {
                showMessage(Util.getText("error"), Util.getText("operationCanceled"), "");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Exited is raised off the UI thread. Invoke runs applyWallpaper on the dispatcher with
        /// the item that is selected at that moment.
        /// </summary>
        void p_Exited(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(new copyHandler(applyWallpaper));
        }

        /// <summary>
        /// Empties backgroundWxH.jpg for each row of ImagesCreation.imgResolutions, then
        /// backgroundDefault.jpg. The first file that is missing or cannot be written throws, and
        /// the caller turns that into a permission request.
        /// </summary>
        void disableCustomBackground()
        {

            string pathToBackgrounds = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\oobe\\info\\backgrounds\\";

            for (int i = 0; i < ImagesCreation.imgResolutions.GetLength(0); i++)
            {
                int width = ImagesCreation.imgResolutions[i, 0];
                int height = ImagesCreation.imgResolutions[i, 1];

                truncateFile(pathToBackgrounds + "background" + width + "x" + height + ".jpg");
            }

            truncateFile(pathToBackgrounds + "backgroundDefault.jpg");

        }

        void truncateFile(string path)
        {
            // FileMode.Truncate cuts an existing file to zero bytes and throws if the file does
            // not exist.
            FileStream backfile = File.Open(path, FileMode.Truncate, FileAccess.ReadWrite);
            backfile.Close();
        }

        /// <summary>
        /// Chooses the action from the selected thumbnail. The system oobe\background.bmp means
        /// restoring the default by emptying the custom files. Any other image is generated into
        /// oobe\info\backgrounds on a worker, but only when that folder exists; otherwise rights
        /// are requested. Unexpected errors are shown and clear isBusy.
        /// </summary>
        private void applyWallpaper()
        {
            try
            {
                // Cleared again at every end of the apply.
                isBusy = true;

                String systemDir = Environment.GetFolderPath(System.Environment.SpecialFolder.System);
                DirectoryInfo dii = new DirectoryInfo(systemDir + "\\oobe\\info\\backgrounds\\");




                // The test is case-insensitive on the local path, so the default entry created in
                // loadFolder matches whatever the casing of the system folder.
                if (((Thumbnail)lbThumbs.SelectedItem).ThumbnailUri.LocalPath.ToLower() == (Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\oobe\\background.bmp").ToLower())
                {
                    try
                    {

                        disableCustomBackground();
                        showMessage(Util.getText("information"), Util.getText("defaultWpRestored"));

                        isBusy = false;
                    }
                    catch (Exception)
                    {
                        // Failing to empty the files is handled as missing rights, and isBusy is
                        // then cleared inside askForWritePermission.
                        askForWritePermission();
                    }

                }
                else
                {

                    if (dii.Exists)
                    {

                        // The wait panel stays up until bgThread_ProgressChanged reaches 100,
                        // which closes it and exits.
                        showWaitPanel();

                        // ImagesCreation gets the Uri as a string and does its work in run, which
                        // is called on the worker thread.
                        ImagesCreation imC = new ImagesCreation(((Thumbnail)lbThumbs.SelectedItem).ThumbnailUri.ToString());

                        BackgroundWorker bgThread = new BackgroundWorker();
                        bgThread.ProgressChanged += new ProgressChangedEventHandler(bgThread_ProgressChanged);
                        // Must be true before the worker runs, or ReportProgress from
                        // ImagesCreation would throw.
                        bgThread.WorkerReportsProgress = true;


                        bgThread.DoWork += new DoWorkEventHandler(imC.run);
                        bgThread.RunWorkerAsync();

                    }
                    else
                        askForWritePermission();
                }
            }
            catch (Exception ex)
            {
                showMessage(Util.getText("error"), ex.Message, "");

                isBusy = false;
            }

        }

        /// <summary>
        /// Puts the wait view into the shared panel and fills its texts before the panel slides in.
        /// </summary>
        void showWaitPanel()
        {
            Viewbox v  = pnl.Resources["pnlWait"] as Viewbox;
            vbPnl.Child = v;
            (v.FindName("txtPleaseWait") as TextBlock).Text = Util.getText("pleaseWait");
            (v.FindName("txtWaitMessage") as TextBlock).Text = Util.getText("waitMessage");

            openPanel();
        }


        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // The check on isBusy stops a second apply while the worker or the permission request
            // from the first is still in progress.
            lock (this)
            {
                if (!isBusy)
                    applyWallpaper();
            }
        }


        /// <summary>
        /// Opens a fixed web address in Internet Explorer. It is also called by
        /// DisplayUpdateNotification with null arguments.
        /// </summary>
        private void openBrowser(object sender, RoutedEventArgs e)
        {

            Process p = new Process();
            p.StartInfo.FileName = "iexplore.exe";

            p.StartInfo.Arguments = "http://www.logon-vendor.example";

            p.Start();
        }


        public Thumbnail getSelectedThumb()
        {
            return (lbThumbs.SelectedItem as Thumbnail);

        }

        /// <summary>
        /// Apply is enabled only for a loaded, error-free image. pauseEllipseAnim records whether
        /// the item being left was an image, and changeSelection reads it.
        /// </summary>
        private void lbThumbs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            Thumbnail t = lbThumbs.SelectedItem as Thumbnail;

            if (t != null)
            {
                if (t.error || t.isFolder || t.Bmp == null)
                    btnApply.IsEnabled = false;
                else
                    btnApply.IsEnabled = true;

            }

             if(e.RemovedItems.Count > 0 && (!(e.RemovedItems[0] as Thumbnail).isFolder && (e.RemovedItems[0] as Thumbnail).Bmp != null))
                 pauseEllipseAnim = true;
             else
                 pauseEllipseAnim = false;

            changeSelection();


        }

        public void changeSelection()
        {

            // Repeats the Apply test because changeSelection is also called from Window_Loaded and
            // is public.
            Thumbnail t = lbThumbs.SelectedItem as Thumbnail;

            if (t != null)
            {

                if (t.error || t.isFolder || t.Bmp == null)
                    btnApply.IsEnabled = false;
                else
                    btnApply.IsEnabled = true;
            }


            Storyboard sbEllipse = (Storyboard)myEllipse.Resources["ani"];

            
            Thumbnail th = lbThumbs.SelectedItem as Thumbnail;
            // The ellipse pauses while an image is shown or when leaving one. sb_Completed resumes
            // it.
            if ( pauseEllipseAnim || (th!=null && ( !th.isFolder && th.Bmp != null)) )
            {
                sbEllipse.Pause(myEllipse);

            }

            if (!transitionComplete)
                completeTransition();


            // set material to 3d plane

            
            Image imgPreview = this.Resources["imgPreview2"] as Image;

            // For an image, the name shows its folder, for example " (in C:\Pictures)" for
            // C:\Pictures\a.jpg. The default wallpaper gets no suffix. The bitmap goes to the back
            // preview and a click plays.
            if (th != null && (!th.isFolder && th.Bmp != null))
            {

                fileName.Text = th.Text + (th.IsDefaultWallpaper ? "" : " (in " + Path.GetDirectoryName(th.ThumbnailUri.OriginalString) + ")");
                imgPreview.Source = th.Bmp;
                btnApply.IsEnabled = true;

                try
                {
                    click_sound.Volume = soundVolume;
                    if (soundVolume > 0.1)
                        soundVolume *= 0.9;

                    // Rewinds so the click plays from the start on every selection.
                    click_sound.Position = new TimeSpan(0);
                    click_sound.Play();
                }
                catch (Exception)
                { }

            }
            else
            {
                if(th != null)
                {
                    // An item that is not a folder and has no bitmap is flagged with switchTo.
                    if(!th.isFolder)
                        th.switchTo = true;

                    fileName.Text = th.Text;
                }

                imgPreview.Source = null;
                // Clearing BackMaterial makes the next completeTransition set mat2 again and clear
                // the front Material.
                gm3d.BackMaterial = null;
            }

            // Lets the next selection call completeTransition before it starts sb again.
            transitionComplete = false;

            // Removing before adding keeps one handler attached across selections.
            sb.Completed -= new EventHandler(sb_Completed);
            sb.Completed += new EventHandler(sb_Completed);

            sb.Begin();
        }
      

        /// <summary>
        /// Ignores a Completed event while sb is still active; otherwise resumes the paused ellipse
        /// animation.
        /// </summary>
        void sb_Completed(object sender, EventArgs e)
        {

            if (sb.GetCurrentState() == ClockState.Active)
                return;

            Storyboard sbEllipse = (Storyboard)myEllipse.Resources["ani"];
            sbEllipse.Resume(myEllipse);
        }

        /// <summary>
        /// Keeps the two preview materials in order. The first call sets mat1 and then, since
        /// BackMaterial is also empty, moves to mat2 on the back and clears the front. Later calls
        /// change materials only after a non-image selection emptied BackMaterial. The front image
        /// always takes the image that was last in the back.
        /// </summary>
        void completeTransition()
        {
            transitionComplete = true;
            Image imgPreview = this.Resources["imgPreview"] as Image;
            Image imgPreview2 = this.Resources["imgPreview2"] as Image;

            if (gm3d.Material == null)
                gm3d.Material = this.Resources["mat1"] as Material;

            if (gm3d.BackMaterial == null)
            {
                gm3d.BackMaterial = this.Resources["mat2"] as Material;
                gm3d.Material = null;
            }

            imgPreview.Source = imgPreview2.Source;
            
        }

        /// <summary>
        /// Closing is refused while an apply is running, so its file writes are not cut off.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            if (isBusy)
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Fills the options panel texts, including the version as Major.Minor.Build. Remove rights
        /// is enabled only while Util.isBackgroundChangeEnabledForEveryone() is true.
        /// </summary>
        private void btnOptions_Click(object sender, RoutedEventArgs e)
        {

            StackPanel sp = pnl.Resources["pnlOptions"] as StackPanel;

            vbPnl.Child = sp;


            (sp.FindName("aboutTxt") as TextBlock).Text = Util.getText("about");
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            (sp.FindName("about2Txt") as TextBlock).Text = "Logon Swapper " + version.Major + "." + version.Minor + "." + version.Build;
            (sp.FindName("about3Txt") as TextBlock).Text = Util.getText("about2");
            (sp.FindName("optionsTxt") as TextBlock).Text = Util.getText("options");

            (sp.FindName("btnHelpReinit") as Button).Content = Util.getText("resetDefaultFolder");
            (sp.FindName("btnHelpReinit") as Button).IsEnabled = true;
            (sp.FindName("btnRemoveRights") as Button).Content = Util.getText("removeRights");
            (sp.FindName("btnRemoveRights") as Button).IsEnabled = Util.isBackgroundChangeEnabledForEveryone();

            (sp.FindName("txtShadow") as TextBlock).Text = Util.getText("shadowText");
            (sp.FindName("btnNoShadow") as Button).Content = Util.getText("noShadow");
            (sp.FindName("btnLightShadow") as Button).Content = Util.getText("lightShadow");
            (sp.FindName("btnDarkShadow") as Button).Content = Util.getText("darkShadow");


            // The button of the current shadow set is disabled to mark it. The light button is the
            // one marked for any value other than DARK or NONE.
            int i = Util.getButtonSet();
            String targetButton = "btnLightShadow";

            if (i == (int)ButtonSet.DARK)
                targetButton = "btnDarkShadow";
            else if (i == (int)ButtonSet.NONE)
                targetButton = "btnNoShadow";


            (sp.FindName(targetButton) as Button).IsEnabled = false;

            openPanel();

        }
        /// <summary>
        /// Pauses the ellipse, shows pnl and starts sbPnl. openPanel_Completed resumes the ellipse
        /// when that storyboard ends, and it is added as a handler again on each call.
        /// </summary>
        void openPanel()
        {
            Storyboard sbEllipse = (Storyboard)myEllipse.Resources["ani"];
            sbEllipse.Pause(myEllipse);

            pnl.Visibility = System.Windows.Visibility.Visible;

            (pnl.Resources["sbPnl"] as Storyboard).Completed += new EventHandler(openPanel_Completed);

            (pnl.Resources["sbPnl"] as Storyboard).Begin();

        }

        void openPanel_Completed(object sender, EventArgs e)
        {
            Storyboard sbEllipse = (Storyboard)myEllipse.Resources["ani"];
            sbEllipse.Resume(myEllipse);

        }

        /// <summary>
        /// Hides pnl only after the sbPnlOut storyboard has finished.
        /// </summary>
        void closePanel()
        {
            (pnl.Resources["sbPnlOut"] as Storyboard).Completed += new EventHandler(closePanel_Completed);
            (pnl.Resources["sbPnlOut"] as Storyboard).Begin();
        }

        void closePanel_Completed(object sender, EventArgs e)
        {
            pnl.Visibility = System.Windows.Visibility.Hidden;
        }

        private void ScrollViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            StackPanel st = (StackPanel)e.Source;
            // Turns the wheel into horizontal scrolling. Delta is an int, so 120/20 moves 6 units
            // left per notch up and -120 moves 6 right.
            st.ScrollOwner.ScrollToHorizontalOffset(st.ScrollOwner.HorizontalOffset - (e.Delta / 20));
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            closePanel();
        }


        /// <summary>
        /// Clears the saved folder so the next start also uses the defaults, reloads the default
        /// folders and disables the button until the options are reopened.
        /// </summary>
        private void btnReinit_Click(object sender, RoutedEventArgs e)
        {
            Win7LogonBackgroundChanger.Properties.Settings.Default.lastFolder = "";
            Win7LogonBackgroundChanger.Properties.Settings.Default.Save();
            loadDefaultFolders();
            (((pnl.Resources["pnlOptions"] as StackPanel).FindName("btnHelpReinit") as Button)).IsEnabled = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the preview and Apply state for no selection, then starts the update check on a
            // background thread so that closing is not held up.
            changeSelection();

            Thread updateThread = new Thread(Util.checkUpdate);
            updateThread.IsBackground = true;
            updateThread.Start();
        }


        void showMessage(String title, String txt)
        {
            // Information style: no icon and no problem button.
            showMessage(title, txt, (string)null);
        }


        /// <summary>
        /// Single OK button. Any non-null error, including the empty string that several callers
        /// pass, shows the error icon. Only "writefolder" also shows the problem button.
        /// </summary>
        void showMessage(String title, String txt, String error)
        {
            StackPanel sp = pnl.Resources["pnlMsgbox"] as StackPanel;

            vbPnl.Child = sp;

            (sp.FindName("msgboxTitle") as TextBlock).Text = title;
            (sp.FindName("msgboxTxt") as TextBlock).Text = txt;
            (sp.FindName("btnMsgbox1") as Button).Content = "OK";
            (sp.FindName("btnMsgbox1") as Button).Visibility = System.Windows.Visibility.Visible;
            (sp.FindName("btnMsgbox2") as Button).Visibility = System.Windows.Visibility.Hidden;


            if (error != null)
            {
                (sp.FindName("imgMsgBox") as System.Windows.Controls.Image).Source = new BitmapImage(new Uri("pack://application:,,,/Win7LogonBackgroundChanger;component/error.png"));
                (sp.FindName("imgMsgBox") as System.Windows.Controls.Image).Visibility = System.Windows.Visibility.Visible;

                if(error == "writefolder")
                    (sp.FindName("btnProblem") as Button).Visibility = System.Windows.Visibility.Visible;
                else
                    (sp.FindName("btnProblem") as Button).Visibility = System.Windows.Visibility.Hidden;

            }
            else
            {
                (sp.FindName("btnProblem") as Button).Visibility = System.Windows.Visibility.Hidden;
                (sp.FindName("imgMsgBox") as System.Windows.Controls.Image).Visibility = System.Windows.Visibility.Hidden;
            }

            openPanel();
        }

        /// <summary>
        /// Yes/No form with the elevation shield icon: btnMsgbox1 is No and btnMsgbox2 is Yes. The
        /// callback is kept for btnMsgbox2_Click.
        /// </summary>
        void showMessage(String title, String txt, noparam buttonYesCallback)
        {
            StackPanel sp = pnl.Resources["pnlMsgbox"] as StackPanel;

            vbPnl.Child = sp;

            (sp.FindName("msgboxTitle") as TextBlock).Text = title;
            (sp.FindName("msgboxTxt") as TextBlock).Text = txt;
            (sp.FindName("btnMsgbox1") as Button).Content = Util.getText("no");
            (sp.FindName("btnMsgbox2") as Button).Content = Util.getText("yes");
            (sp.FindName("btnMsgbox1") as Button).Visibility = System.Windows.Visibility.Visible;
            (sp.FindName("btnMsgbox2") as Button).Visibility = System.Windows.Visibility.Visible;
            (sp.FindName("btnProblem") as Button).Visibility = System.Windows.Visibility.Hidden;
            (sp.FindName("imgMsgBox") as System.Windows.Controls.Image).Source = new BitmapImage(new Uri("pack://application:,,,/Win7LogonBackgroundChanger;component/UAC_shield.ico"));
            (sp.FindName("imgMsgBox") as System.Windows.Controls.Image).Visibility = System.Windows.Visibility.Visible;


            openPanel();

            this.msgboxButtonYesCallback = buttonYesCallback;
        }

        

        /// <summary>
        /// Modal question. Yes opens the browser and closes the window. No closes it only when
        /// Util.appVersionStatus is "BLOCK".
        /// </summary>
        public void DisplayUpdateNotification()
        {
            if (MessageBox.Show(this,Util.getText("updateMessage"), Util.getText("updateAvailable"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                openBrowser(null, null);
                this.Close();
            }
            else
            {
                // if update is obligatory
                if (Util.appVersionStatus == "BLOCK")
                    this.Close();
            }
        }

        private void btnMsgbox2_Click(object sender, RoutedEventArgs e)
        {
            // The callback is cleared after it runs, so each Yes fires it once.
            msgboxButtonYesCallback();
            msgboxButtonYesCallback = null;
        }

        /// <summary>
        /// Maps the clicked button to a ButtonSet and saves it through Util.setButtonSet. If saving
        /// fails, the buttons keep showing the old choice. Otherwise all are enabled and the
        /// clicked one is disabled to mark it.
        /// </summary>
        private void btnShadow_Click(object sender, RoutedEventArgs e)
        {

            StackPanel sp = pnl.Resources["pnlOptions"] as StackPanel;

            Button btnNoShadow = sp.FindName("btnNoShadow") as Button;
            Button btnLightShadow = sp.FindName("btnLightShadow") as Button;
            Button btnDarkShadow = sp.FindName("btnDarkShadow") as Button;

            int button = 0;

            if (sender == btnLightShadow)
                button = (int)ButtonSet.LIGHT;
            else if(sender == btnDarkShadow)
                button = (int)ButtonSet.DARK;
            else
                button = (int)ButtonSet.NONE;

            if (!Util.setButtonSet(button))
                return;


            btnDarkShadow.IsEnabled = btnLightShadow.IsEnabled = btnNoShadow.IsEnabled = true;

            (sender as Button).IsEnabled = false;


        }

        /// <summary>
        /// Writes the disable script, or keeps one that is already there, runs it elevated, and
        /// confirms only when the launch succeeded. If the script is missing and cannot be written,
        /// the method stops before any launch.
        /// </summary>
        private void btnRemoveRights_Click(object sender, RoutedEventArgs e)
        {

            

            StackPanel sp = pnl.Resources["pnlOptions"] as StackPanel;

             Button btnRemoveRights = sp.FindName("btnRemoveRights") as Button;
             string startPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

             try
             {
                 ResourcesCreation.createCmdDisableFile();
             }
             catch (Exception ex)
             {
                 if (!File.Exists(startPath + "\\disable background change.cmd"))
                 {
                     System.Windows.MessageBox.Show(this, "Unable to create the temporary file \"disable background change.cmd\" needed by this program.\r\n" + ex.Message, Util.getText("error"), MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                     return;
                 }
             }



             if (launchCmd(false))
             {

                 showMessage(Util.getText("information"), Util.getText("disableChangeMessage"));
             }

             // Disabled after any launch attempt, even a cancelled one, until the options panel is
             // opened again.
             btnRemoveRights.IsEnabled = false;

        }

        /// <summary>
        /// Double-clicking a folder entry, including the parent entry, browses into it with the
        /// list cleared.
        /// </summary>
        private void lbThumbs_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Thumbnail t = lbThumbs.SelectedItem as Thumbnail;

            if (t != null && t.isFolder )
            {
                loadFolder(t.folderPath,true,false);
            }

        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public override void OnApplyTemplate()
        {

            // Hooks Interop.WindowProc into this window's message handling through its HwndSource.
            IntPtr handle = (new WindowInteropHelper(this)).Handle;
            HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(Interop.WindowProc));
            base.OnApplyTemplate();

        }

        private void btnRestoreDown_Click(object sender, RoutedEventArgs e)
        {
            fullscreen = false;
            this.WindowState = System.Windows.WindowState.Normal;
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            // Leaving a maximized window for the taskbar also turns off resizing, and that is not
            // undone here.
            if (this.WindowState == System.Windows.WindowState.Maximized)
                this.ResizeMode = System.Windows.ResizeMode.NoResize;
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// When maximized, the click toggles fullscreen; otherwise it turns it on.
        /// Interop.isMaximizing is set for the hooked window procedure. An already maximized window
        /// is first minimized, so that setting Maximized is a real state change.
        /// </summary>
        private void btnFullscreen_Click(object sender, RoutedEventArgs e)
        {
            if (this.WindowState == System.Windows.WindowState.Maximized)
                fullscreen = !fullscreen;
            else
                fullscreen = true;
            Interop.isMaximizing = true;

            if (this.WindowState == System.Windows.WindowState.Maximized)
                this.WindowState = System.Windows.WindowState.Minimized;

            this.WindowState = System.Windows.WindowState.Maximized;
        }

    }
}
