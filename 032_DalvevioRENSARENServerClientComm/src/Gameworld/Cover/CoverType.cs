/*
 * Describes a cover state: the cover object, a view direction and the allowed peeks. These default
 * to the shared no-cover instance, a zero vector and new peek data. Equality compares all three
 * parts through object.Equals, so it follows how those types define equality.
 */
using RENSAREN.Core.Compatibility.Math;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover
{
    public class CoverType : ICoverType, IEquatable<CoverType>
    {
        public CoverType()
        {
            Cover = Map.NoCover.Instance;
            ViewDirection = IntVector2D.Zero;
            AllowedPeeks = new PeekData();
        }

        public Map.ICover Cover { get; set; }

        public IntVector2D ViewDirection { get; set; }

        public PeekData AllowedPeeks { get; }

        public bool Equals(CoverType other)
        {
            return other != null && Equals(Cover, other.Cover)
                                 && Equals(ViewDirection, other.ViewDirection)
                                 && Equals(AllowedPeeks, other.AllowedPeeks);
        }

        public override string ToString()
        {
            // Lists the cover's type name, the direction and the peek data on separate lines
            // inside braces.
            return $"{nameof(CoverType)}\n{{\nCover: {Cover?.GetType().Name}\nViewDirection: {ViewDirection}\nPeekData: \n{AllowedPeeks}\n}}";
        }
    }
}
