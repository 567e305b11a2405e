/*
 * Declares Win32 imports for memory status, key state, the foreground window and its title,
 * network drive mapping, and window style and scroll calls. It wraps a few of them: a check for a
 * window's horizontal scroll bar, a relative horizontal scroll of a tree view, and a shell
 * display-name lookup through the API class.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LeafThrough
{
    /// <summary>
    /// Windows API (kernel32, user32, mpr)
    /// </summary>
    public class Win32
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct MEMORYSTATUS
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public uint dwTotalPhys;
            public uint dwAvailPhys;
            public uint dwTotalPageFile;
            public uint dwAvailPageFile;
            public uint dwTotalVirtual;
            public uint dwAvailVirtual;
        }

        [DllImport("kernel32.dll")]
        public unsafe static extern int GlobalMemoryStatus(MEMORYSTATUS* Buffer);

        [DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(int vKey);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        public static extern int WNetGetConnection(string lpLocalName, StringBuilder lpRemoteName, ref int lpnLength);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int GetScrollPos(IntPtr hWnd, int nBar);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        private const int GWL_STYLE = -16;
        private const int WS_HSCROLL = 0x00100000;
        private const int SB_HORZ = 0;
        private const int SB_THUMBPOSITION = 4;
        private const int WM_HSCROLL = 0x0114;

        /// <summary>
        /// 水平スクロールバーが表示されているか
        /// </summary>
        public static bool IsShowHScrollBar(IntPtr hWnd)
        {
            // The window's style bits are read through GWL_STYLE, and the WS_HSCROLL bit is
            // tested.
            return (GetWindowLong(hWnd, GWL_STYLE) & WS_HSCROLL) != 0;
        }

        /// <summary>
        /// ツリービューを水平に dx ピクセルスクロールする
        /// </summary>
        public static void SetTreeViewHScroll(IntPtr hWnd, int dx)
        {
            // The new position is the current one plus dx, clamped at 0. For example, at 30 with
            // dx −50 the result is 0.
            int pos = GetScrollPos(hWnd, SB_HORZ) + dx;
            if (pos < 0)
            {
                pos = 0;
            }
            // With SB_THUMBPOSITION, WM_HSCROLL carries the target position in the high word of
            // wParam, so position 120 is sent as (120 << 16) | 4.
            SendMessage(hWnd, WM_HSCROLL, (IntPtr)((pos << 16) | SB_THUMBPOSITION), IntPtr.Zero);
        }

        /// <summary>
        /// ドライブなどのシェル上の表示名を取得する
        /// </summary>
        public static string GetDisplayName(string path)
        {
            API.SHFILEINFO shfi;
            // SHGFI_DISPLAYNAME asks the shell to fill szDisplayName with the name it shows for
            // the path, such as a drive's label instead of its root path.
            API.SHGetFileInfo(path, 0, out shfi, Marshal.SizeOf(typeof(API.SHFILEINFO)), API.ShellFileInfoFlags.SHGFI_DISPLAYNAME);
            return shfi.szDisplayName;
        }
    }
}
