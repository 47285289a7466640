/*
 * Shows the shell's browse dialog rooted at a special folder and reports the display name of the
 * chosen item. ShowDialog resolves StartLocation to a root item list. It passes that root, a name
 * buffer and the flag bits kept in publicOptions to SHBrowseForFolder. Its finally block then
 * frees the item lists, the allocator and the buffer on every exit path.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Wizard.UI.Custom
{
    /// <summary>
    /// The shell's folder (or computer) browse dialog through Win32API.Shell32.SHBrowseForFolder.
    /// SetOptionField switches single BffStyles flags; StartLocation is the special folder the
    /// tree starts at.
    /// </summary>
    public class FolderBrowser
    {
        /// <summary>
        /// Special folders (CSIDL values) for SHGetSpecialFolderLocation.
        /// </summary>
        public enum FolderID
        {
            NetworkNeighborhood = 0x0012,
        }

        private const int MAX_PATH = 260;

        private int publicOptions = (int)Win32API.Shell32.BffStyles.RestrictToFilesystem | (int)Win32API.Shell32.BffStyles.RestrictToDomain;

        public FolderID StartLocation { get; set; }

        /// <summary>The display name of the chosen item, e.g. the computer name.</summary>
        public string DisplayPath { get; private set; }

        /// <summary>
        /// Sets or clears all bits of flag in publicOptions and leaves the rest; e.g. options
        /// 0b0101 with flag 0b0001 and false gives 0b0100.
        /// </summary>
        public void SetOptionField(int flag, bool value)
        {
            if (value)
            {
                publicOptions |= flag;
            }
            else
            {
                publicOptions &= ~flag;
            }
        }

        public DialogResult ShowDialog()
        {
            Win32API.IMalloc malloc = null;
            IntPtr pidlRoot = IntPtr.Zero;
            IntPtr pidlRet = IntPtr.Zero;
            IntPtr buffer = IntPtr.Zero;
            DialogResult result = DialogResult.Cancel;

            try
            {
                Win32API.Shell32.SHGetMalloc(out malloc);
                Win32API.Shell32.SHGetSpecialFolderLocation(Win32API.GetActiveWindow(), (int)StartLocation, out pidlRoot);
                // With no root item the dialog is not shown and Cancel is returned; finally still
                // releases the allocator.
                if (pidlRoot == IntPtr.Zero)
                {
                    return result;
                }

                // AllocHGlobal takes bytes, so the 260-character buffer is 260 times the system
                // character size, e.g. 520 bytes with two-byte characters.
                buffer = Marshal.AllocHGlobal(MAX_PATH * Marshal.SystemDefaultCharSize);

                Win32API.Shell32.BROWSEINFO bi = new Win32API.Shell32.BROWSEINFO();
                bi.hwndOwner = Win32API.GetActiveWindow();
                bi.pidlRoot = pidlRoot;
                bi.pszDisplayName = buffer;
                bi.ulFlags = publicOptions;
                bi.lpfn = null;
                bi.lParam = IntPtr.Zero;
                bi.iImage = 0;

                pidlRet = Win32API.Shell32.SHBrowseForFolder(ref bi);
                // A non-zero item means the user chose something; DisplayPath is set only then, so
                // after Cancel it keeps any earlier value.
                if (pidlRet != IntPtr.Zero)
                {
                    DisplayPath = Marshal.PtrToStringAuto(buffer);
                    result = DialogResult.OK;
                }
            }
            finally
            {
                if (malloc != null)
                {
                    if (pidlRoot != IntPtr.Zero)
                    {
                        // Item lists from the shell are freed with the shell allocator obtained
                        // above, not with Marshal.
                        malloc.Free(pidlRoot);
                    }
                    if (pidlRet != IntPtr.Zero)
                    {
                        malloc.Free(pidlRet);
                    }
                    Marshal.ReleaseComObject(malloc);
                }
                if (buffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }
            return result;
        }
    }
}
