/*
 * Defines texture kinds and a flags enum of blend types.
 */
using System;

namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public enum TextureType
    {
        Diffuse = 1 << 0,
        Normal = 1 << 1,
        Size = 1 << 4,
    }

    /// <summary>
    /// Only BlendType carries Flags, so Diffuse | Normal there is 1 | 2 = 3.
    /// </summary>
    [Flags]
    public enum BlendType : int
    {
        Diffuse = 1 << 0,
        Normal = 1 << 1,
    }
}
