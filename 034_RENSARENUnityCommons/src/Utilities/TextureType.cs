/*
 * Texture kinds as bit values: Diffuse is 1, Normal is 2, and Size is 16.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public enum TextureType
    {
        Size = 16,
        Diffuse = 1 << 0,
        Normal = 1 << 1
    }
}
