/*
 * Accumulates a single SkillData from an activity's parts. The constructor copies the presentation
 * fields. Each With method then sets a few fields from one part and leaves the data unchanged when
 * passed null. Build hands back the accumulated object. Fields are overwritten, not merged, so
 * among repeated or conflicting calls the last one decides.
 */
using Dalvevio.GameLogic;
using RENSAREN.ServerClientCommons.GameLogic.Calculations;
using RENSAREN.ServerClientCommons.GameLogic.Conditions;    
using RENSAREN.ServerClientCommons.GameLogic.Costs;
using RENSAREN.ServerClientCommons.GameLogic.Effects;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

    namespace RENSAREN.ServerClientCommons.VisualGameworld
    {
        public class SkillDataBuilder
        {
            /// <summary>
            /// The single instance every With call mutates and Build returns; it is created once
            /// per builder.
            /// </summary>
            private readonly SkillData mSkillData;

            /// <summary>
            /// isAetherShell comes from the activity rather than from the presentation data. Every
            /// other initial field is read from presentationData, so a null presentationData throws
            /// NullReferenceException here.
            /// </summary>
            public SkillDataBuilder(ActivityPresentationData presentationData, bool isAetherShell)
            {
                // Only presentation values are set here; Damage, AttackRange, AetherCosts,
                // AttackPattern and the flags keep their SkillData defaults until a With method
                // sets them.
                mSkillData = new SkillData
                {
                    Id = presentationData.Id,
                    Name = presentationData.DisplayName,
                    Strength = presentationData.Strength,
                    Description = presentationData.ShortDescription,
                    ThankYouData = presentationData.ThankYouData,
                    Icon = presentationData.Icon,
                    IsAetherShell = isAetherShell,
                    UiAssistText = presentationData.UIAssistText,
                    Category = presentationData.Category,
                    BackgroundTexture = presentationData.BackgroundTexture,
                    HideIfNotOwned = presentationData.HideIfNotOwned,
                    CardFrameTexture = presentationData.CardFrameTexture
                };
            }

            /// <summary>
            /// Copies the effect's damage; a null effect leaves any earlier Damage as it was.
            /// </summary>
            public void WithTargetDamageEffect(TargetDamageEffect targetDamageEffect)
            {
                if (targetDamageEffect == null) return;
                mSkillData.Damage = targetDamageEffect.Damage;
            }

            /// <summary>
            /// Only the presence of an area effect matters; none of its values are read, and
            /// nothing in this builder sets IsAreaEffect back to false.
            /// </summary>
            public void WithAreaEffect(AreaEffect areaEffect)
            {
                if (areaEffect == null) return;
                mSkillData.IsAreaEffect = true;
            }

            /// <summary>
            /// Any teleport-to-tile effect marks the skill as targeting a tile; its values are not
            /// read.
            /// </summary>
            public void WithTeleportToTileEffect(TeleportToTileEffect teleportToTileEffect)
            {
                if (teleportToTileEffect == null) return;
                mSkillData.TargetsTile = true;
            }

            /// <summary>
            /// Writes the same AetherCosts field as WithSourceCoreAetherShellCosts, so if both are
            /// called the later value stays.
            /// </summary>
            public void WithSourceAetherCosts(SourceAetherCosts sourceAetherCosts)
            {
                if ( sourceAetherCosts == null ) return;
                mSkillData.AetherCosts = sourceAetherCosts.RequiredAether;
            }

            /// <summary>
            /// Takes AetherToConsume from the shell cost and overwrites any aether cost set before.
            /// </summary>
            public void WithSourceCoreAetherShellCosts(SourceCoreAetherShellCost sourceCoreAetherShellCost)
            {
                if ( sourceCoreAetherShellCost == null ) return;
                mSkillData.AetherCosts = sourceCoreAetherShellCost.AetherToConsume;
            }
            
            /// <summary>
            /// Melee patterns carry no range of their own: range is fixed at 1, with no line of
            /// sight and width 0.
            /// </summary>
            public void WithAttackPatternPreCalculation(MeleeAttackPatternPreCalculation attackPatternPreCalculation)
            {
                if (attackPatternPreCalculation == null) return;
                mSkillData.AttackRange = 1;
                mSkillData.AttackPattern = new AttackPatternData
                {
                    LineOfSightRequired = false,
                    Type = AttackPatternType.Melee,
                    Width = 0
                };
            }

            /// <summary>
            /// Range and the line-of-sight flag come from the precalculation; orthogonal patterns
            /// always get width 0.
            /// </summary>
            public void WithAttackPatternPreCalculation(OrthogonalAttackPatternPreCalculation attackPatternPreCalculation)
            {
                if (attackPatternPreCalculation == null) return;
                mSkillData.AttackRange = attackPatternPreCalculation.Range;
                mSkillData.AttackPattern = new AttackPatternData
                {
                    LineOfSightRequired = attackPatternPreCalculation.LineOfSightRequired,
                    Type = AttackPatternType.Orthogonal,
                    Width = 0
                };
            }

            /// <summary>
            /// Same mapping as the orthogonal overload, differing only in the Diamond pattern type.
            /// </summary>
            public void WithAttackPatternPreCalculation(DiamondAttackPatternPreCalculation attackPatternPreCalculation)
            {
                if (attackPatternPreCalculation == null) return;
                mSkillData.AttackRange = attackPatternPreCalculation.Range;
                mSkillData.AttackPattern = new AttackPatternData
                {
                    LineOfSightRequired = attackPatternPreCalculation.LineOfSightRequired,
                    Type = AttackPatternType.Diamond,
                    Width = 0
                };
            }

            /// <summary>
            /// The only pattern whose width is copied: for example, range 4 and width 1 give
            /// AttackRange 4 and Width 1.
            /// </summary>
            public void WithAttackPatternPreCalculation(LaneAttackPatternPreCalculation attackPatternPreCalculation)
            {
                if (attackPatternPreCalculation == null) return;
                mSkillData.AttackRange = attackPatternPreCalculation.Range;
                mSkillData.AttackPattern = new AttackPatternData
                {
                    LineOfSightRequired = attackPatternPreCalculation.LineOfSightRequired,
                    Type = AttackPatternType.Lane,
                    Width = attackPatternPreCalculation.Width
                };
            }

            /// <summary>
            /// Whole-arena patterns set no AttackRange, so that field keeps whatever an earlier
            /// call or the SkillData default left.
            /// </summary>
            public void WithAttackPatternPreCalculation(
                WholeArenaAttackPatternPreCalculation attackPatternPreCalculation)
            {
                if (attackPatternPreCalculation == null) return;
                mSkillData.AttackPattern = new AttackPatternData
                {
                    LineOfSightRequired = false,
                    Type = AttackPatternType.WholeArena,
                    Width = 0
                };
            }

            /// <summary>
            /// Like the whole-arena overload: only the pattern is set, and AttackRange is left as
            /// it was.
            /// </summary>
            public void WithAttackPatternPreCalculation(
                WholeMapAttackPatternPreCalculation attackPatternPreCalculation)
            {
                if (attackPatternPreCalculation == null) return;
                mSkillData.AttackPattern = new AttackPatternData
                {
                    LineOfSightRequired = false,
                    Type = AttackPatternType.WholeMap,
                    Width = 0
                };
            }

            /// <summary>
            /// Baseline pattern with no line of sight and width 0; AttackRange is untouched.
            /// </summary>
            public void WithAttackPatternPreCalculation(BaselineAttackPatternPreCalculation attackPatternPreCalculation)
            {
                if (attackPatternPreCalculation == null) return;
                mSkillData.AttackPattern = new AttackPatternData
                {
                    LineOfSightRequired = false,
                    Type = AttackPatternType.Baseline,
                    Width = 0
                };
            }

            /// <summary>
            /// Ship-tile pattern, likewise leaving AttackRange untouched.
            /// </summary>
            public void WithAttackPatternPreCalculation(ShipTileAttackPatternPreCalculation attackPatternPreCalculation)
            {
                if (attackPatternPreCalculation == null) return;
                mSkillData.AttackPattern = new AttackPatternData
                {
                    LineOfSightRequired = false,
                    Type = AttackPatternType.ShipTile,
                    Width = 0
                };
            }

            public void WithCriticalDamageFormula(CriticalDamageFormula criticalDamageFormula)
            {
                if (criticalDamageFormula == null) return;
               // An explicit int cast narrows the critical damage; a fractional value such as 1.75
               // loses its fraction and becomes 1.
               mSkillData.CriticalDamage = (int)criticalDamageFormula.CriticalDamage;
            }

            /// <summary>
            /// Returns the builder's own instance, not a copy, so With calls made after Build still
            /// change the object already returned.
            /// </summary>
            public SkillData Build()
            {
                return mSkillData;
            }
        }
    }
