using System;
using System.Runtime.InteropServices;

namespace ValnoLor.Client
{
    /// <summary>
    /// Flashes a window's caption and taskbar button through user32. Where there is no user32
    /// (Mono on Linux) nothing flashes.
    /// </summary>
    public static class FlashWindow
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public FlashWindowFlags dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        [DllImport("user32.dll")]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        public static void Flash(FlashWindowFlags flags, IntPtr handle)
        {
            var info = new FLASHWINFO { hwnd = handle, dwFlags = flags, uCount = uint.MaxValue };
            info.cbSize = (uint)Marshal.SizeOf(info);
            try
            {
                FlashWindowEx(ref info);
            }
            catch (TypeLoadException)
            {
            }
        }
    }
}
