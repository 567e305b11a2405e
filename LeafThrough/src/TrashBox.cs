/*
 * Sends a file or folder to the Windows Recycle Bin by filling an SHFILEOPSTRUCT and passing it to
 * the shell's SHFileOperation.
 */
using System;
using System.Runtime.InteropServices;

namespace LeafThrough
{
    /// <summary>
    /// ごみ箱
    /// </summary>
    public class TrashBox
    {
        private const uint FO_DELETE = 0x0003;
        private const ushort FOF_SILENT = 0x0004;
        private const ushort FOF_NOCONFIRMATION = 0x0010;
        private const ushort FOF_ALLOWUNDO = 0x0040;
        private const ushort FOF_NOERRORUI = 0x0400;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public uint wFunc;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pFrom;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pTo;
            public ushort fFlags;
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszProgressTitle;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

        /// <summary>
        /// ファイルまたはフォルダをごみ箱へ移動する (元に戻せる削除)
        /// </summary>
        /// <param name="path">対象のパス</param>
        public static void Move(string path)
        {
            SHFILEOPSTRUCT sfos = new SHFILEOPSTRUCT();
            sfos.wFunc = FO_DELETE;
            // SHFileOperation reads pFrom as a list of paths ended by a double null, so this '\0'
            // and the terminator added by marshalling together close a one-item list.
            sfos.pFrom = path + '\0';
            // ALLOWUNDO makes the delete go to the Recycle Bin instead of removing the item for
            // good. The other flags suppress the confirmation, progress and error dialogs, so the
            // call shows nothing to the user.
            sfos.fFlags = FOF_ALLOWUNDO | FOF_NOCONFIRMATION | FOF_SILENT | FOF_NOERRORUI;
            SHFileOperation(ref sfos);
        }
    }
}
