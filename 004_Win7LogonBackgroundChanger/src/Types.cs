using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System;
using System.Security.Principal;
using System.Runtime.Serialization.Formatters;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Media.Effects;

namespace Win7LogonBackgroundChanger
{
  /// <summary>
  /// Mirrors the Win32 POINT layout; keep the field order and sizes.
  /// </summary>
  public struct POINT
  {
    public System.Int32 X;
    public System.Int32 Y;
  }

  /// <summary>
  /// Mirrors Win32 MINMAXINFO: five POINTs in this exact order.
  /// </summary>
  public struct MINMAXINFO
  {
    public POINT ptReserved;
    public POINT ptMaxSize;
    public POINT ptMaxPosition;
    public POINT ptMinTrackSize;
    public POINT ptMaxTrackSize;
  }

  /// <summary>
  /// Mirrors Win32 RECT; the fields must stay in this order.
  /// </summary>
  public struct RectStruct
  {
    public int Left;        // x position of upper-left corner
    public int Top;         // y position of upper-left corner
    public int Right;       // x position of lower-right corner
    public int Bottom;      // y position of lower-right corner
  }

  /// <summary>
  /// Delegate types for Dispatcher.Invoke calls made from the loader thread.
  /// </summary>
  public delegate void dlgNoParam();
  public delegate Thumbnail dlgNoParamRetThumbnail();

}
