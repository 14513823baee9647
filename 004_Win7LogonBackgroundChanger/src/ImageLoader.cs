/*
 * Loads bitmaps for registered thumbnails on a worker thread and sends UI work through the main
 * window's dispatcher. Thumbnails add themselves to a shared static list. run makes repeated
 * passes over that list until a pass loads nothing new, and it ends a pass early when the shared
 * stop flag is set. mainPage and threadInfo must be assigned before run starts.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Threading;

namespace Win7LogonBackgroundChanger
{
  public class ImageLoader
  {
    static List<Thumbnail> tList = new List<Thumbnail>();
    public static MainWindow mainPage;

    public void addThumbnail(Thumbnail t)
    {
      tList.Add(t);
    }

    public static Thread thread;

    public static ThreadControl threadInfo;

    public static void run()
    {
      ThreadControl ti = threadInfo;

      bool bChanges;
      do
      {
        bChanges = false;
        // Any thumbnail flagged switchTo is served first. ithumb moves to the last flagged index,
        // or to the flagged one that is currently selected, and the pass then continues after that
        // index.
        for (int ithumb = 0; ithumb < tList.Count; ithumb++)
        {
          if (ti.mustStop)
            break;
          int lookingForSwitchToThumb = 0;
          Thumbnail switchToThumb;
          for (; lookingForSwitchToThumb < tList.Count; lookingForSwitchToThumb++)
            if (tList[lookingForSwitchToThumb].switchTo)
            {
              switchToThumb = mainPage.Dispatcher.Invoke(new dlgNoParamRetThumbnail(mainPage.getSelectedThumb), null) as Thumbnail;
              ithumb = lookingForSwitchToThumb;
              if (switchToThumb == tList[lookingForSwitchToThumb])
                break;
            }
          Thumbnail t = tList[ithumb];
          if (t.Bmp == null && !t.error)
          {
            bool loaded = false;
            try
            {
              BitmapImage bmp = new BitmapImage();
              bmp.BeginInit();
              // Lists with more than 60 entries decode at 400 pixels tall and others at 600; for
              // example, 61 entries give 400 and 60 give 600.
              if (tList.Count > 60)
                bmp.DecodePixelHeight = 400;
              else
                bmp.DecodePixelHeight = 600;
              // OnLoad reads the whole file during EndInit. Freeze lets the UI thread use this
              // bitmap, which was built on the worker thread.
              bmp.CacheOption = BitmapCacheOption.OnLoad;
              bmp.UriSource = t.ThumbnailUri;
              bmp.EndInit();
              bmp.Freeze();
              t.Bmp = bmp;
              loaded = true;
            }
            catch (Exception)
            { }

            try
            {
              if (loaded)
              {
                if (t.isFolder)
                  t.NumRows = 1;
                else
                {
                  t.TextVisibility = Visibility.Hidden;
                  t.NumRows = 2;
                }
                // Clears the pending switch. If this thumbnail is still the selected one,
                // changeSelection runs on the UI thread.
                if (t.switchTo)
                {
                  t.switchTo = false;
                  switchToThumb = mainPage.Dispatcher.Invoke(new dlgNoParamRetThumbnail(mainPage.getSelectedThumb), null) as Thumbnail;
                  if (switchToThumb == t)
                  {
                    dlgNoParam changeDel = mainPage.changeSelection;
                    mainPage.Dispatcher.Invoke(changeDel, null);
                  }
                }
                bChanges = true;
              }
            }
            catch (Exception)
            {
              loaded = false;
            }
            if (loaded)
            {
              if (!t.IsDefaultWallpaper)
                t.OverlayDescriptionVisibility = Visibility.Visible;
            }
            else
            {
              // Marks failed loads so later passes skip them, which lets the do-while end.
              t.error = true;
              t.switchTo = false;
            }
          }
        }
      }
      while (bChanges);
    }

    public static void clear()
    {
      // Keeps only default-wallpaper entries. The i-- rechecks the same index after RemoveAt
      // shifts items down; for example, removing index 2 moves the old index 3 to 2.
      for (int i = 0; i < tList.Count; i++)
        if (!tList[i].IsDefaultWallpaper)
          tList.RemoveAt(i--);
    }
  }
}
