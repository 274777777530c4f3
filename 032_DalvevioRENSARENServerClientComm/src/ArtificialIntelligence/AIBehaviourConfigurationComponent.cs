/*
 * Holds the AI behaviour settings attached to an entity and copies them through Instantiate. The
 * copy carries the commander type string, the role list and the eight healing, bandaging and
 * enraging thresholds. SquadInfo and CommandLevel are left at their defaults on the new instance.
 * The attributes on each property decide which values reach FullSerializer output and savegames.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence
{
  public class AIBehaviourConfigurationComponent : IInstantiableComponent, IComponent
  {
    #region Parameters
    [IgnoreInSavegame]
    public List<string> AvailableRoles { get; set; } = new List<string>();
    #endregion


    /// <summary>
    /// Builds a new component from this one. AvailableRoles is rebuilt with
    /// ConvertAll(string.Copy), so the copy gets its own list and later adds or removes on either
    /// side don't affect the other. A null AvailableRoles makes ConvertAll throw here.
    /// </summary>
    public object Instantiate()
    {
      return new AIBehaviourConfigurationComponent
      {
        CommanderTypeString = CommanderTypeString,
        AvailableRoles = AvailableRoles.ConvertAll(string.Copy),
        HealingHealthThresholdRelative = HealingHealthThresholdRelative,
        HealingHealthThresholdAbsolute = HealingHealthThresholdAbsolute,
        HealingMininumCoverRequirement = HealingMininumCoverRequirement,
        BandagingHealthThresholdRelative = BandagingHealthThresholdRelative,
        BandagingHealthThresholdAbsolute = BandagingHealthThresholdAbsolute,
        BandagingMininumCoverRequirement = BandagingMininumCoverRequirement,
        EnragingHealthThresholdRelative = EnragingHealthThresholdRelative,
        EnragingHealthThresholdAbsolute = EnragingHealthThresholdAbsolute,
      };
    }

    /// <summary>
    /// Pairs an integer ID with an integer Priority. The public parameterless constructor lets it
    /// be built without arguments, for example by a serializer.
    /// </summary>
    public class PriorityGoalID
    {
      public int ID { get; set; }
      public int Priority { get; set; }

      [UsedImplicitly]
      public PriorityGoalID() { }
    }

    [IgnoreInSavegame]
    public string CommanderTypeString { get; set; }


    /// <summary>
    /// fsIgnore keeps this value out of FullSerializer output, while IncludeInSavegame still marks
    /// it for savegames.
    /// </summary>
    [fsIgnore]
    [IncludeInSavegame]
    public SquadSpawnInfo SquadInfo { get; set; }

    /// <summary>
    /// Excluded from both FullSerializer output and savegames, so it holds only what is assigned at
    /// runtime.
    /// </summary>
    [fsIgnore]
    [IgnoreInSavegame]
    public int CommandLevel { get; set; }

    #region Support

    [IgnoreInSavegame]
    public float HealingHealthThresholdRelative { get; set; }
    [IgnoreInSavegame]
    public float HealingHealthThresholdAbsolute { get; set; }
    [IgnoreInSavegame]
    public float HealingMininumCoverRequirement { get; set; }
    [IgnoreInSavegame]
    public float BandagingHealthThresholdRelative { get; set; }
    /// <summary>
    /// Starts at 1000, unlike the relative and cover values, which start at 0.
    /// </summary>
    [IgnoreInSavegame]
    public float BandagingHealthThresholdAbsolute { get; set; } = 1000;
    [IgnoreInSavegame]
    public float BandagingMininumCoverRequirement { get; set; }
    [IgnoreInSavegame]
    public float EnragingHealthThresholdRelative { get; set; }
    [IgnoreInSavegame]
    public float EnragingHealthThresholdAbsolute { get; set; } = 1000;

    #endregion
  }
}
