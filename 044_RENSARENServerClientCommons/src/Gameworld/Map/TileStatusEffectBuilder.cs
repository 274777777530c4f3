/*
 * A fluent builder that composes a TileStatusEffectProperties flag set and wraps it in a
 * TileStatusEffect. It starts from None, and each setter sets or clears only its own bits, so a
 * later call overrides an earlier one on the same property. Build can be called more than once,
 * and each result reflects the flags at that moment.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class TileStatusEffectBuilder
    {
        private TileStatusEffectProperties mProperties;

        public TileStatusEffectBuilder()
        {
            mProperties = TileStatusEffectProperties.None;
        }

        public TileStatusEffectBuilder IsStopper(bool isStopper)
        {
            SetProperty(TileStatusEffectProperties.IsStopper, isStopper);
            return this;
        }

        public TileStatusEffectBuilder IsWalkable(bool isWalkable)
        {
            SetProperty(TileStatusEffectProperties.IsWalkable, isWalkable);
            return this;
        }

        public TileStatusEffectBuilder CoverType(CellCoverType coverType)
        {
            // Cover bits are kept exclusive. HalfCover sets its bit and clears FullCover, and
            // NoCover clears both.
            SetProperty(TileStatusEffectProperties.HalfCover, coverType == CellCoverType.HalfCover);
            SetProperty(TileStatusEffectProperties.FullCover, coverType == CellCoverType.FullCover);
            return this;
        }

        public TileStatusEffectBuilder RemovesTarget(bool removesTarget)
        {
            SetProperty(TileStatusEffectProperties.RemovesTarget, removesTarget);
            return this;
        }

        private void SetProperty(TileStatusEffectProperties propertyMask, bool value)
        {
            // Setting ORs the mask in and clearing ANDs with its complement, so bits outside the
            // mask are left as they were.
            if (value)
                mProperties |= propertyMask;
            else
                mProperties &= ~propertyMask;
        }

        public TileStatusEffect Build()
        {
            return new TileStatusEffect(mProperties);
        }

        public TileStatusEffectBuilder IsBeneficial(bool isPositive)
        {
            // The two flags are set as opposites, so true gives IsBeneficial only and false gives
            // IsDangerous only. Until this is called, both stay clear.
            SetProperty(TileStatusEffectProperties.IsBeneficial, isPositive);
            SetProperty(TileStatusEffectProperties.IsDangerous, !isPositive);
            return this;
        }
    }
}
