/*
 * Shared tag instances for every agent action the AI names in code. Each field is built from a
 * string equal to its own field name. Matching is done by name rather than by reference, so new
 * AgentActionTag("reload") equals Reload. The fields are readonly, but Name has a public setter,
 * so assigning Name on one of these instances changes it for every holder.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence
{
  public static class AgentActionTags {
    #region Tag definitions
    /// <summary>
    /// Equality compares whole strings, so renaming any string here changes which tags match it,
    /// even if the field name stays the same.
    /// </summary>
    public static readonly AgentActionTag DummyAction = new AgentActionTag("DummyAction");

    public static readonly AgentActionTag Despawn = new AgentActionTag("Despawn");

    /// <summary>
    /// Keep this string exactly as spelled, because any tag built elsewhere from the same text must
    /// match it.
    /// </summary>
    public static readonly AgentActionTag BoredomeReduction = new AgentActionTag("BoredomeReduction");

    public static readonly AgentActionTag Look = new AgentActionTag("Look");

    /// <summary>
    /// AlarmOwnTeam and AlarmAuthorities differ only by name; any difference in behaviour comes
    /// from the code that matches on them.
    /// </summary>
    public static readonly AgentActionTag AlarmOwnTeam = new AgentActionTag("AlarmOwnTeam");
    public static readonly AgentActionTag AlarmAuthorities = new AgentActionTag("AlarmAuthorities");

    /// <summary>
    /// The Movement_ prefix is part of the name, so a tag named "Walking" would not match.
    /// </summary>
    public static readonly AgentActionTag Movement_Walking = new AgentActionTag("Movement_Walking");
    public static readonly AgentActionTag Movement_Sprinting = new AgentActionTag("Movement_Sprinting");

    public static readonly AgentActionTag Crawl = new AgentActionTag("Crawl");

    /// <summary>
    /// Shoot, Overwatch, Burst and the weapon handling tags below are separate names. Nothing here
    /// links one to another.
    /// </summary>
    public static readonly AgentActionTag Shoot = new AgentActionTag("Shoot");
    public static readonly AgentActionTag Overwatch = new AgentActionTag("Overwatch");

    public static readonly AgentActionTag Disarm = new AgentActionTag("Disarm");

    public static readonly AgentActionTag Melee = new AgentActionTag("Melee");

    public static readonly AgentActionTag ClearPointOfInterest = new AgentActionTag("ClearPointOfInterest");

    public static readonly AgentActionTag ClearLastKnownPosition = new AgentActionTag("ClearLastKnownPosition");
    public static readonly AgentActionTag ClearLastSuspiciousPosition = new AgentActionTag("ClearLastSuspiciousPosition");

    public static readonly AgentActionTag Burst = new AgentActionTag("Burst");
    public static readonly AgentActionTag Reload = new AgentActionTag("Reload");
    public static readonly AgentActionTag Unjam = new AgentActionTag("Unjam");
    public static readonly AgentActionTag UnequipWeapon = new AgentActionTag("UnequipWeapon");
    public static readonly AgentActionTag EquipWeapon = new AgentActionTag("EquipWeapon");

    /// <summary>
    /// The patrol and guard point activities are matched separately by their full names.
    /// </summary>
    public static readonly AgentActionTag ExecutePatrolPointActivity = new AgentActionTag("ExecutePatrolPointActivity");
    public static readonly AgentActionTag ExecuteGuardPointActivity = new AgentActionTag("ExecuteGuardPointActivity");

    /// <summary>
    /// DynamicStance sits beside the two fixed stances as a third, distinct name.
    /// </summary>
    public static readonly AgentActionTag StanceProne = new AgentActionTag("StanceProne");
    public static readonly AgentActionTag StanceCombat = new AgentActionTag("StanceCombat");
    public static readonly AgentActionTag DynamicStance = new AgentActionTag("DynamicStance");

    /// <summary>
    /// The two calm-down tags and the pacified recovery tag each match only their own state name.
    /// </summary>
    public static readonly AgentActionTag CalmDownFromSuspicious = new AgentActionTag("CalmDownFromSuspicious");
    public static readonly AgentActionTag CalmDownFromAlarmed = new AgentActionTag("CalmDownFromAlarmed");
    public static readonly AgentActionTag RecoverFromPacified = new AgentActionTag("RecoverFromPacified");

    public static readonly AgentActionTag BuffAllies = new AgentActionTag("BuffAllies");

    public static readonly AgentActionTag CallReinforcements = new AgentActionTag("CallReinforcements");

    public static readonly AgentActionTag Adrenaline = new AgentActionTag("Adrenaline");
    public static readonly AgentActionTag Bandage = new AgentActionTag("Bandage");
    public static readonly AgentActionTag BlissInjection = new AgentActionTag("BlissInjection");

    /// <summary>
    /// Each grenade type is its own tag, so matching one throw never matches another.
    /// </summary>
    public static readonly AgentActionTag ThrowFragGrenade = new AgentActionTag("ThrowFragGrenade");
    public static readonly AgentActionTag ThrowSmokeGrenade = new AgentActionTag("ThrowSmokeGrenade");
    public static readonly AgentActionTag ThrowGaseGrenade = new AgentActionTag("ThrowGaseGrenade");
    public static readonly AgentActionTag ThrowIED = new AgentActionTag("ThrowIED");
    
    /// <summary>
    /// Comparison is on the whole string with no prefix matching, so EndTurn equals neither
    /// EndTurnActive nor EndTurnPassive.
    /// </summary>
    public static readonly AgentActionTag EndTurn = new AgentActionTag("EndTurn");
    public static readonly AgentActionTag EndTurnActive = new AgentActionTag("EndTurnActive");
    public static readonly AgentActionTag EndTurnPassive = new AgentActionTag("EndTurnPassive");
    #endregion
  }
}
