/*
 * A flags enum whose members reuse the TextureType bit values, so Diffuse is 1 and Normal is 2.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    [Flags]
    public enum BlendType
    {
        Diffuse = TextureType.Diffuse,
        Normal = TextureType.Normal,
    }
}
