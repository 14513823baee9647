/*
 * Constrains how the WPF main window maximises. WindowProc acts as a window message hook: it notes
 * a maximise command and answers the system's size query. For that query, WmGetMinMaxInfo reads
 * the MINMAXINFO the system passed and looks up the monitor nearest the window. It limits the
 * maximised size to that monitor's work area, or to the whole monitor when
 * MainWindow.instance.fullscreen is set, then writes the structure back. The static isMaximizing
 * flag links the two messages: the command sets it, and the next size query strips the window
 * frame and clears it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Win7LogonBackgroundChanger
{
    public struct MONITORINFO
    {
        public int Size;
        public RectStruct Monitor;
        public RectStruct WorkArea;
        public uint Flags;

        public void init()
        {
            // GetMonitorInfo reads the structure size from this field, so init must run before
            // each call.
            Size = 40;
        }
    }

    class Interop
    {
        public static bool isMaximizing = false;

        [DllImport("user32.dll")]
        public static extern IntPtr MonitorFromWindow(IntPtr hwnd, int dwFlags);

        [DllImport("user32.dll")]
        public static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        public static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x0112:
                    // Only flags the maximise; the frame is removed later, when the size query
                    // arrives. The low four bits are the system's own, so they are masked off.
                    if (((int)wParam & 0xFFF0) == 0xF030) { isMaximizing = true; }
                    break;
                case 0x0024:
                    WmGetMinMaxInfo(hwnd, lParam);
                    // Marks the message as dealt with, so the edited structure stands as the
                    // reply.
                    handled = true;
                    break;
            }
            return IntPtr.Zero;
        }

        private static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));
            IntPtr currentScreen = Interop.MonitorFromWindow(hwnd, 2); //The monitor that is most closely related to the window
            if (currentScreen != IntPtr.Zero)
            {
                MONITORINFO monitorInfo = new MONITORINFO();
                monitorInfo.init();
                GetMonitorInfo(currentScreen, ref monitorInfo);
                RectStruct screenSize = monitorInfo.WorkArea;
                RectStruct monitorSize = monitorInfo.Monitor;
                // Offsets are relative to the monitor's corner. A 40-pixel taskbar on the left
                // gives a work area Left of 40 against a monitor Left of 0, so X is 40.
                mmi.ptMaxPosition.X = Math.Abs(screenSize.Left - monitorSize.Left);
                mmi.ptMaxPosition.Y = Math.Abs(screenSize.Top - monitorSize.Top);
                if (!MainWindow.instance.fullscreen)
                {
                    mmi.ptMaxTrackSize.X = Math.Abs(screenSize.Right - screenSize.Left);
                    mmi.ptMaxTrackSize.Y = Math.Abs(screenSize.Bottom - screenSize.Top);
                }
                else
                {
                    mmi.ptMaxTrackSize.X = Math.Abs(monitorSize.Right - monitorSize.Left);
                    mmi.ptMaxTrackSize.Y = Math.Abs(monitorSize.Bottom - monitorSize.Top);
                }
                if (isMaximizing)
                {
                    MainWindow.instance.WindowStyle = WindowStyle.None;
                    MainWindow.instance.ResizeMode = ResizeMode.NoResize;
                    // Cleared here so that later size queries, such as those during an ordinary
                    // resize, leave the frame alone.
                    isMaximizing = false;
                }
            }
            Marshal.StructureToPtr(mmi, lParam, true);
        }
    }
}
