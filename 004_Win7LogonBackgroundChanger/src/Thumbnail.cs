/*
 * Represents one selectable image entry as a WPF dependency object whose bitmap and layout values
 * can be bound. Creating one registers it in the loader's shared list, and the loader later fills
 * Bmp, NumRows and the visibility properties from its worker thread. Those properties go through
 * Dispatcher.Invoke to the creating thread, so reads and writes from any thread run there. The
 * default-wallpaper entry shows the shared defaultWpText instead of its own name.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Controls;

namespace Win7LogonBackgroundChanger
{
  public class Thumbnail : DependencyObject
  {
    public static readonly DependencyProperty OverlayDescriptionVisibilityProperty =
      DependencyProperty.Register("OverlayDescriptionVisibility", typeof(Visibility), typeof(Thumbnail));
    bool isDefaultWallpaper = false;
    public static ListBox lb = null;
    public static string defaultWpText;
    public string folderPath;
    string text;
    public bool switchTo = false;
    public bool error = false;

    public static readonly DependencyProperty BmpProperty =
      DependencyProperty.Register("Bmp", typeof(BitmapImage), typeof(Thumbnail));

    public static readonly DependencyProperty TextVisibilityProperty =
      DependencyProperty.Register("TextVisibility", typeof(Visibility), typeof(Thumbnail));

    public static readonly DependencyProperty NumRowsProperty =
      DependencyProperty.Register("NumRows", typeof(int), typeof(Thumbnail));

    Uri thumbnailUri;

    /// <summary>
    /// Text is the URI's last segment; for example, a file URI ending in sunset.jpg gives
    /// "sunset.jpg".
    /// </summary>
    public Thumbnail(Uri uri, ImageLoader imgLoader)
    {
      thumbnailUri = uri;
      if (uri != null)
        Text = uri.Segments[uri.Segments.Length - 1];
      imgLoader.addThumbnail(this);
      // Invoke runs inline on the creating thread, so the overlay starts collapsed until a
      // successful load shows it for non-default entries.
      OverlayDescriptionVisibility = Visibility.Collapsed;
    }

    public bool IsDefaultWallpaper
    {
      get
      {
        return isDefaultWallpaper;
      }
      set
      {
        isDefaultWallpaper = value;
      }
    }

    /// <summary>
    /// Computed from IsDefaultWallpaper on each read. It is a plain property, so changing the flag
    /// raises no change notice here.
    /// </summary>
    public Visibility DescriptionVisibility
    {
      get
      {
        return IsDefaultWallpaper ? Visibility.Visible : Visibility.Collapsed;
      }
    }

    public Visibility OverlayDescriptionVisibility
    {
      get
      {
        return (Visibility)Dispatcher.Invoke(new dpGet(GetValue), OverlayDescriptionVisibilityProperty);
      }
      set
      {
        Dispatcher.Invoke(new dpSet(SetValue), OverlayDescriptionVisibilityProperty, value);
      }
    }

    /// <summary>
    /// Used by the loader: folder entries get one row after loading and image entries get two.
    /// </summary>
    public bool isFolder
    {
      get
      {
        return folderPath != null;
      }
    }

    public string Text
    {
      get
      {
        return isDefaultWallpaper ? defaultWpText : text;
      }
      set
      {
        text = value;
      }
    }

    public BitmapImage Bmp
    {
      get
      {
        return (BitmapImage)Dispatcher.Invoke(new dpGet(GetValue), BmpProperty);
      }
      set
      {
        Dispatcher.Invoke(new dpSet(SetValue), BmpProperty, value);
      }
    }

    public Visibility TextVisibility
    {
      get
      {
        return (Visibility)Dispatcher.Invoke(new dpGet(GetValue), TextVisibilityProperty);
      }
      set
      {
        Dispatcher.Invoke(new dpSet(SetValue), TextVisibilityProperty, value);
      }
    }

    public int NumRows
    {
      get
      {
        return (int)Dispatcher.Invoke(new dpGet(GetValue), NumRowsProperty);
      }
      set
      {
        Dispatcher.Invoke(new dpSet(SetValue), NumRowsProperty, value);
      }
    }

    public Uri ThumbnailUri
    {
      get
      {
        return thumbnailUri;
      }
      set
      {
        thumbnailUri = value;
      }
    }

    /// <summary>
    /// Delegate shapes that match GetValue and SetValue, so those methods can be passed to
    /// Dispatcher.Invoke.
    /// </summary>
    private delegate object dpGet(DependencyProperty d);

    private delegate void dpSet(DependencyProperty d, object o);
  }
}
