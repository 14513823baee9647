/*
 * Observable list of Thumbnail entries that raises change notifications for bound views.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace Win7LogonBackgroundChanger
{
  public class ThumbnailCollection : ObservableCollection<Thumbnail>
  {
    public ThumbnailCollection()
    {
    }

  }
}
