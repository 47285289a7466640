/*
 * Declares Win32 and COM entry points for the UI: window handling and messages from user32,
 * console attach and control events from kernel32, and folder browsing from shell32 with the
 * shell's IMalloc allocator. SHBrowseForFolder returns a PIDL, which SHGetPathFromIDList turns
 * into a path and which is then released through the IMalloc that SHGetMalloc returns.
 */
using System;
using System.Runtime.InteropServices;

namespace Wizard.UI.Custom
{
    public class Win32API
    {
        /// <summary>
        /// LVM_FIRST (0x1000) plus 31, which is 0x101F. Sent to a list view with SendMessage, it
        /// returns the handle of the list view's header control.
        /// </summary>
        public const int LVM_GETHEADER = 0x1000 + 31;
        /// <summary>
        /// GetActiveWindow (user32)
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();
        /// <summary>
        /// SendMessage (user32)
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        /// <summary>
        /// GetClientRect (user32)
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetClientRect(IntPtr hWnd, out RECT32 lpRect);
        /// <summary>
        /// SetForegroundWindow (user32)
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// ShowWindowAsync (user32)
        /// </summary>
        [DllImportAttribute("user32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, Int32 nCmdShow);
        /// <summary>
        /// IsIconic (user32)
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool IsIconic(IntPtr hWnd);
        /// <summary>
        /// Getwindowthreadprocessid (user32)
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, ref uint procId);
        /// <summary>
        /// EnumWindows (user32)
        /// </summary>
        [DllImport("user32.dll")]
        public static extern Int32 EnumWindows(EnumerateWindowsCallback lpEnumFunc, int lParam);
        /// <summary>
        /// SetLastError lets callers read the failure code with Marshal.GetLastWin32Error after a
        /// false return. A process group id of 0 sends the event to every process that shares the
        /// calling console.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GenerateConsoleCtrlEvent(XConsoleEvent sigevent, int dwProcessGroupId);
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeConsole();
        /// <summary>
        /// A process can be attached to only one console at a time, so FreeConsole is needed before
        /// attaching to another process's console.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool AttachConsole(int dwProcessId);
        /// <summary>
        /// Fills the array with process ids and returns the total count; a count larger than the
        /// array length means the array was too small.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int GetConsoleProcessList([In, Out]Int32[] lpdwProcessList, int dwProcessCount);

        /// <summary>
        /// EnumWindows calls this once for each top-level window; returning nonzero continues the
        /// enumeration and returning zero stops it.
        /// </summary>
        public delegate int EnumerateWindowsCallback(IntPtr hWnd, int lParam);
        
        /// <summary>
        /// Field order matches the Win32 RECT. From GetClientRect, left and top are 0, so right and
        /// bottom give the client width and height.
        /// </summary>
        public struct RECT32
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// The implicit values run 0, 1 and 2, then 5 and 6, matching the console control event
        /// codes.
        /// </summary>
        public enum XConsoleEvent
        {
            CTRL_C,
            CTRL_BREAK,
            CTRL_CLOSE,
            CTRL_LOGOFF = 5,
            CTRL_SHUTDOWN
        }

        /// <summary>
        /// SHBrowseForFolder (shell32)
        /// </summary>
        public class Shell32
        {
            /// <summary>
            /// SHGetMalloc (shell32)
            /// </summary>
            [DllImportAttribute("Shell32.DLL")]
            public static extern int SHGetMalloc(out IMalloc ppMalloc);
            /// <summary>
            /// SHGetSpecialFolderLocation (shell32)
            /// </summary>
            [DllImport("Shell32.DLL")]
            public static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl);
            /// <summary>
            /// SHGetPathFromIDList (shell32)
            /// </summary>
            [DllImport("Shell32.DLL")]
            public static extern int SHGetPathFromIDList(IntPtr pidl, System.Text.StringBuilder Path);
            /// <summary>
            /// SHBrowseForFolder (shell32)
            /// </summary>
            [DllImport("Shell32.DLL", CharSet = CharSet.Auto)]
            public static extern IntPtr SHBrowseForFolder(ref BROWSEINFO bi);

            public delegate int BFFCALLBACK(IntPtr hwnd, uint uMsg, IntPtr lParam, IntPtr lpData);
            /// <summary>
            /// Pack = 8 and the field order must match the native BROWSEINFO. pszDisplayName must
            /// point to a buffer of at least MAX_PATH (260) characters.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 8)]
            public struct BROWSEINFO
            {
                public IntPtr hwndOwner;
                public IntPtr pidlRoot;
                public IntPtr pszDisplayName;
                [MarshalAs(UnmanagedType.LPTStr)]
                public string lpszTitle;
                public int ulFlags;
                [MarshalAs(UnmanagedType.FunctionPtr)]
                public BFFCALLBACK lpfn;
                public IntPtr lParam;
                public int iImage;
            }

            /// <summary>
            /// The values match the shell's BIF_ flags; combine them with | and cast the result to
            /// int for ulFlags.
            /// </summary>
            [Flags]
            public enum BffStyles
            {
                RestrictToFilesystem = 0x0001,
                RestrictToDomain = 0x0002,
                RestrictToSubfolders = 0x0008,
                ShowTextBox = 0x0010,
                ValidateSelection = 0x0020,
                NewDialogStyle = 0x0040,
                BrowseForComputer = 0x1000,
                BrowseForPrinter = 0x2000,
                BrowseForEverything = 0x4000,
            }
        }

        /// <summary>
        /// IMalloc
        /// </summary>
        [ComImport]
        [Guid("00000002-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IMalloc
        {
            /// <summary>
            /// COM calls go by vtable slot, so the methods must stay in the declared order.
            /// PreserveSig hands back the raw results instead of turning HRESULTs into exceptions.
            /// </summary>
            [PreserveSig]
            IntPtr Alloc([In] int cb);
            [PreserveSig]
            IntPtr Realloc([In] IntPtr pv, [In] int cb);
            [PreserveSig]
            void Free([In] IntPtr pv);
            [PreserveSig]
            int GetSize([In] IntPtr pv);
            [PreserveSig]
            int DidAlloc(IntPtr pv);
            [PreserveSig]
            void HeapMinimize();
        }
    }
}
