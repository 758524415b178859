/*
 * Wraps Win32 calls from user32, gdi32, shell32 and the HTML Help control for a Windows Forms
 * program: removing the last system-menu item of a form, reading screen DPI, and opening a help
 * file or a URL. Window, menu and device-context handles are passed as 32-bit ints. Each helper
 * method runs its imports in a fixed order and gets its handles first, such as menu handle, then
 * item count, removal and redraw.
 */
namespace Torvaza.TorvazaWindowsApplication
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Runtime.Versioning;
    using System.Resources;

    using System.Security.Cryptography;
    public class TorvazaApplicationAPI
    {
        /// <summary>
        /// GetDeviceCaps indices for pixels per logical inch, horizontally and vertically.
        /// </summary>
        public const int LOGPIXELSX = 0x58;
        public const int LOGPIXELSY = 90;
        /// <summary>
        /// MF_BYPOSITION makes RemoveMenu treat nPosition as a zero-based index rather than a
        /// command ID.
        /// </summary>
        public const int MF_BYPOSITION = 0x400;
        public const int MF_DISABLED = 2;

        [DllImport("USER32", EntryPoint = "ClipCursor", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ClipCursor([MarshalAs(UnmanagedType.Struct)] ref object lpRect);

        /// <summary>
        /// Removes the last item of the form's system menu by position, then redraws the frame so
        /// the change shows.
        /// </summary>
        public static void DisableX(System.Windows.Forms.Form Frm)
        {
            IntPtr hWnd = Frm.Handle;
            // A bRevert of 0 returns the window's own modifiable copy of the system menu.
            int hMenu = GetSystemMenu(hWnd.ToInt32(), 0);
            int MenuItemCount = GetMenuItemCount(hMenu);
            // The index is count minus one, so with seven items the item at index 6 is removed.
            RemoveMenu(hMenu, MenuItemCount - 1, MF_BYPOSITION | MF_DISABLED);
            hWnd = Frm.Handle;
            DrawMenuBar(hWnd.ToInt32());
        }

        [DllImport("USER32", EntryPoint = "DrawMenuBar", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int DrawMenuBar(int hWnd);

        /// <summary>
        /// Results come back through the ref parameters; GetDC(0) gives the whole-screen device
        /// context.
        /// </summary>
        public static void GetDisplayDpi(ref int DpiX, ref int DpiY)
        {
            int hDC = GetDC(0);
            DpiX = GetDeviceCaps(hDC, LOGPIXELSX);
            DpiY = GetDeviceCaps(hDC, LOGPIXELSY);
            // The screen DC from GetDC is released here so it is not held after the two queries.
            ReleaseDC(0, hDC);
        }

        [DllImport("User32.dll", EntryPoint = "GetDC")]
        public static extern int GetDC(int hWnd);

        [DllImport("GDI32.dll", EntryPoint = "GetDeviceCaps")]
        public static extern int GetDeviceCaps(int hdc, int nIndex);

        [DllImport("USER32", EntryPoint = "GetMenuItemCount", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int GetMenuItemCount(int hMenu);

        [DllImport("USER32", EntryPoint = "GetSystemMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int GetSystemMenu(int hWnd, int bRevert);

        [DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int HtmlHelpA(int hwndCaller, string pszFile, int uCommand, int dwData);
        public static void OpenCHM(Control con, string chmHelp)
        {
            // Command 0 with data 0 asks HTML Help to display the file's default topic, owned by
            // the control's window.
            HtmlHelpA(con.Handle.ToInt32(), chmHelp, 0, 0);
        }

        public static void OpenURL(System.Windows.Forms.Control con, string url)
        {

            // Passes the URL as the file to open, no parameters or directory, and show command 0.
            ShellExecute(con.Handle.ToInt32(), "寮_", url, null, null, 0);
        }

        [DllImport("USER32", EntryPoint = "RemoveMenu", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int RemoveMenu(int hMenu, int nPosition, int wFlags);

        [DllImport("User32.dll", EntryPoint = "ReleaseDC")]
        public static extern int ReleaseDC(int hWnd, int hDC);
        [DllImport("shell32.dll", EntryPoint = "ShellExecuteA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ShellExecute(int hWnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

        [DllImport("USER32", EntryPoint = "SetWindowPos", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int SetWindowPos(int hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);
    }
}
