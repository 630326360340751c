/*
 * Declares user32 entry points for joining and leaving the clipboard viewer chain and for sending
 * window messages.
 */
using System;
using System.Runtime.InteropServices;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// SetClipboardViewer returns the next window in the chain, and ChangeClipboardChain needs that
    /// handle when the window is removed.
    /// </summary>
    public class User32
    {

        // https://msdn.microsoft.com/en-us/library/windows/desktop/ms649033%28v=vs.85%29.aspx?f=255&MSPPError=-2147217396
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetClipboardViewer(IntPtr hWnd);

        // https://msdn.microsoft.com/en-us/library/windows/desktop/ms649018%28v=vs.85%29.aspx?f=255&MSPPError=-2147217396
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

        // https://msdn.microsoft.com/en-us/library/windows/desktop/ms644950%28v=vs.85%29.aspx
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);


    }
}
