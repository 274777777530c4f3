/*
 * Formats trace messages as indented bullet lines, and gives the visualization and static data
 * types AppendTo methods that write a heading and then their fields one level deeper. Every line
 * goes through AppendInfoLine, so indentation and the "- name: value" shape stay the same
 * everywhere. Nested data is written by calling its own AppendTo with the level raised by one. The
 * list helpers join a sequence into a single comma-separated line.
 */
using System.Text;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using System.Linq;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing {
  public static class EventTracingExtensions {
    /// <summary>
    /// Writes two spaces per indent level, then "- " and the field name, then ": " and the value
    /// only when the value is not null, then a newline. Level 2 with "Width" and 3 gives "    -
    /// Width: 3". A null value gives a heading-only line, and a level of zero or less gives no
    /// indentation because the loop does not run.
    /// </summary>
    public static void AppendInfoLine(this StringBuilder stringBuilder, int indentLevel, string fieldName, object value = null) {
      for (var i = 0; i < indentLevel; i++)
        stringBuilder.Append("  ");

      stringBuilder.AppendFormat("- {0}",fieldName);
      if (value != null)
        stringBuilder.AppendFormat(": {0}",value);

      stringBuilder.AppendLine();
    }

    /// <summary>
    /// Writes the heading at the given level and the four action counters one level below it.
    /// </summary>
    public static void AppendTo(this ActionScope actionScope, StringBuilder stringBuilder, int indentationLevel) {
      stringBuilder.AppendInfoLine(indentationLevel, "Action scope");
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Remaining standard actions", actionScope.RemainingStandardActions);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Remaining movement actions", actionScope.RemainingMovementActions);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Movement range", actionScope.MovementRange);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Effective movement actions", actionScope.EffectiveMovementActions);
    }

    /// <summary>
    /// Only the skill id is written under the heading.
    /// </summary>
    public static void AppendTo(this RuntimeSkillData skillData, StringBuilder stringBuilder, int indentationLevel) {
      stringBuilder.AppendInfoLine(indentationLevel,"Activity presentation data");
      stringBuilder.AppendInfoLine(indentationLevel + 1,"ID", skillData.Id);
    }

    public static void AppendTo(this ICoreData coreData, StringBuilder stringBuilder, int indentationLevel) {
      stringBuilder.AppendInfoLine(indentationLevel, "Core data");
      stringBuilder.AppendInfoLine(indentationLevel + 1, "ID", coreData.Id);
      stringBuilder.AppendInfoLine(indentationLevel + 1, "InternalName", coreData.InternalName);
      stringBuilder.AppendInfoLine(indentationLevel + 1, "Description", coreData.Description);
      stringBuilder.AppendInfoLine(indentationLevel + 1, "Icon", coreData.Icon);
      stringBuilder.AppendInfoLine(indentationLevel + 1, "Hitpoints", coreData.Hitpoints);
      stringBuilder.AppendInfoLine(indentationLevel + 1, "Max Aether", coreData.MaxAether);
      stringBuilder.AppendInfoLine(indentationLevel + 1, "Initial Aether", coreData.InitialAether);
    }

    /// <summary>
    /// The visualization data and each skill start their own headings at level + 1, so their fields
    /// land at level + 2.
    /// </summary>
    public static void AppendTo(this ICharacterData characterData, StringBuilder stringBuilder, int indentationlevel) {
      stringBuilder.AppendInfoLine(indentationlevel, "Character data");
      stringBuilder.AppendInfoLine(indentationlevel + 1, "Id", characterData.Id);
      stringBuilder.AppendInfoLine(indentationlevel + 1, "Name", characterData.DisplayName);
      stringBuilder.AppendInfoLine(indentationlevel + 1, "Description", characterData.Description);
      stringBuilder.AppendInfoLine(indentationlevel + 1, "Icon", characterData.Icon);
      stringBuilder.AppendInfoLine(indentationlevel + 1, "Hitpoints", characterData.Hitpoints);
      stringBuilder.AppendInfoLine(indentationlevel + 1, "Movement Range", characterData.MovementRange);
      stringBuilder.AppendInfoLine(indentationlevel + 1, "Max Aether", characterData.MaxAether);
      stringBuilder.AppendInfoLine(indentationlevel + 1, "Initial Aether", characterData.InitialAether);

      // The nested blocks are written after the scalar fields: visualization data first, then the
      // skills in their enumeration order.
      characterData.VisualizationData.AppendTo(stringBuilder, indentationlevel + 1);
      foreach (var skill in characterData.Skills)
        skill.AppendTo(stringBuilder,indentationlevel+1);
    }

    public static void AppendTo(this IVisualizationData visualizationData, StringBuilder stringBuilder, int indentationLevel) {
      stringBuilder.AppendInfoLine(indentationLevel,"Visualization data");
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Movement Speed", visualizationData.MovementSpeed);
      stringBuilder.AppendInfoLine(indentationLevel + 1, "Visual Activity", visualizationData.VisualActivity);
    }

    public static void AppendTo(this ISkillData skillData, StringBuilder stringBuilder, int indentationLevel) {
      stringBuilder.AppendInfoLine(indentationLevel,"Skill data");
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Name", skillData.Name);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Description", skillData.Description);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Icon", skillData.Icon);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Attack range", skillData.AttackRange);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Damage", skillData.Damage);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Critical damage", skillData.CriticalDamage);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"AetherCosts", skillData.AetherCosts);
      // The attack pattern follows the other skill fields, with its heading at level + 1 and its
      // type, line-of-sight flag and width at level + 2.
      skillData.AttackPattern.AppendTo(stringBuilder,indentationLevel + 1);
    }

    public static void AppendTo(this IAttackPatternData attackPatternData, StringBuilder stringBuilder, int indentationLevel) {
      stringBuilder.AppendInfoLine(indentationLevel,"Attack Pattern Data");
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Type", attackPatternData.Type);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Line of Sight Required", attackPatternData.LineOfSightRequired);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Width", attackPatternData.Width);
    }

    /// <summary>
    /// Writes the id, description, internal name and movement speed under the heading, and then an
    /// "EquippedWeapons" line that has no value.
    /// </summary>
    public static void AppendTo(this AgentPresentationData agentPresentationData, StringBuilder stringBuilder, int indentationLevel) {
      stringBuilder.AppendInfoLine(indentationLevel,"Agent presentation data");
      stringBuilder.AppendInfoLine(indentationLevel + 1,"ID", agentPresentationData.Id);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"Description", agentPresentationData.Description);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"InternalName", agentPresentationData.InternalName);
      stringBuilder.AppendInfoLine(indentationLevel + 1,"MovementSpeed", agentPresentationData.MovementSpeed);
      stringBuilder.AppendInfoLine(indentationLevel + 1, "EquippedWeapons");
    }

    /// <summary>
    /// Each element is converted with ToString and the results are joined with ", ", so [1, 2, 3]
    /// at level 1 under "Ids" gives "  - Ids: 1, 2, 3". An empty sequence joins to a non-null empty
    /// string, so the line is still written with nothing after the colon.
    /// </summary>
    public static void AppendList<T>(this StringBuilder stringBuilder, int indentationLevel, string fieldName, IEnumerable<T> enumerable) {
      var strings = enumerable.Select(e => e.ToString()).ToArray();
      stringBuilder.AppendInfoLine(indentationLevel, fieldName, string.Join(", ",strings));
    }

    public static void AppendListIfNotEmpty<T>(this StringBuilder stringBuilder, int indentationLevel, string fieldName,
                                                  IEnumerable<T> enumerable) {
      // The sequence is materialised once, so the emptiness check and the later join both read the
      // same items and the source is enumerated only once here.
      var items = enumerable.ToList();
      // An empty sequence writes nothing at all, not even the field name.
      if (!items.Any())
        return;

      stringBuilder.AppendList(indentationLevel,fieldName,items);
    }
  }
}
