using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace LeafThrough
{
    public class FileOperation
    {
        //-----------------------------------------------------------------
        // Using SHFileOperation for Native Windows File Operations
        // When copying file or directory, or moving file or directory,
        // you can also get error messages and progress user interface.
        //-----------------------------------------------------------------
        private FileOperation.SHFILEOPSTRUCT sfos;

        [DllImport("Shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHFileOperation(ref FileOperation.SHFILEOPSTRUCT lpFileOp);

        public bool Copy(String from, String to)
        {
            sfos.wFunc = FOFunc.FO_COPY;
            sfos.pFrom = from + '\0';
            sfos.pTo = to + '\0';
            sfos.hwnd = Process.GetCurrentProcess().MainWindowHandle;
            return SHFileOperation(ref sfos) == 0 && !sfos.fAnyOperationsAborted;   // 失敗や取り消しは false
        }

        public bool Move(String from, String to)
        {
            sfos.wFunc = FOFunc.FO_MOVE;
            sfos.pFrom = from + '\0';
            sfos.pTo = to + '\0';
            sfos.hwnd = Process.GetCurrentProcess().MainWindowHandle;
            return SHFileOperation(ref sfos) == 0 && !sfos.fAnyOperationsAborted;   // 失敗や取り消しは false
        }

        public bool Delete(String from)
        {
            sfos.wFunc = FOFunc.FO_DELETE;
            sfos.pFrom = from + '\0';
            sfos.hwnd = Process.GetCurrentProcess().MainWindowHandle;
            return SHFileOperation(ref sfos) == 0 && !sfos.fAnyOperationsAborted;   // 失敗や取り消しは false
        }

        #region COM FILEOP
        // wFunc
        private enum FOFunc : uint
        {
            FO_UNDEFINED = 0x00000000,
            FO_MOVE = 0x00000001,
            FO_COPY = 0x00000002,
            FO_DELETE = 0x00000003
        }

        // fFlags
        [Flags]
        private enum FOFlags : ushort
        {
            FOF_MULTIDESTFILES = 0x0001,
            FOF_CONFIRMMOUSE = 0x0002,
            FOF_SILENT = 0x0004,  // don't create progress/report
            FOF_RENAMEONCOLLISION = 0x0008,
            FOF_NOCONFIRMATION = 0x0010,	// Don't prompt the user.
            FOF_WANTMAPPINGHANDLE = 0x0020,	// Fill in SHFILEOPSTRUCT.hNameMappings
            // Must be freed using SHFreeNameMappings
            FOF_ALLOWUNDO = 0x0040,
            FOF_FILESONLY = 0x0080,	// on *.*, do only files
            FOF_SIMPLEPROGRESS = 0x0100,	// means don't show names of files
            FOF_NOCONFIRMMKDIR = 0x0200,	// don't confirm making any needed dirs
            FOF_NOERRORUI = 0x0400,	// don't put up error UI
            FOF_NOCOPYSECURITYATTRIBS = 0x0800,	// dont copy NT file Security Attributes
            FOF_NORECURSION = 0x1000,       // don't recurse into directories.
            FOF_NO_CONNECTED_ELEMENTS = 0x2000,	// don't operate on connected elements.
            FOF_WANTNUKEWARNING = 0x4000,	// during delete operation, warn if nuking instead of recycling (partially overrides FOF_NOCONFIRMATION)
            FOF_NORECURSEREPARSE = 0x8000	// treat reparse points as objects, not containers
        }

        // SHFILEOPSTRUCT
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public FOFunc wFunc;
            [MarshalAs(UnmanagedType.LPWStr)]
            public String pFrom;
            [MarshalAs(UnmanagedType.LPWStr)]
            public String pTo;
            private FOFlags fFlags;
            public bool fAnyOperationsAborted;
            private IntPtr hNameMappings;
            [MarshalAs(UnmanagedType.LPWStr)]
            private String lpszProgressTitle;
        }
        #endregion
    }
}
