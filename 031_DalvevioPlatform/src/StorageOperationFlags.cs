/*
 * Bit flags that can be combined for one storage call; for example, Json | DisableCorruptMsg is 6.
 */
using System;

namespace Dalvevio.Platform
{
    [Flags]
    public enum StorageOperationFlags : short
    {
        None             = 0,
        UseSystemDialog = 1 << 0,
        Json = 1 << 1,
        DisableCorruptMsg = 1 << 2
    }
}
