using System;

namespace ValnoLor.Client
{
    /// <summary>
    /// What FlashWindow.Flash flashes (the FLASHW_* values of user32).
    /// </summary>
    [Flags]
    public enum FlashWindowFlags : uint
    {
        ALL = 3,
        TIMERNOFG = 12
    }
}
