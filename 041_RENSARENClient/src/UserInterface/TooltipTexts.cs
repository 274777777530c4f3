/*
 * String keys for tooltip texts, each of the form ToolTipTexts.Name.
 */
namespace RENSAREN.Client.UserInterface
{
	public static class TooltipTexts
	{
		/// <summary>
		/// These are const fields, so their values are copied into each assembly that uses them at
		/// compile time; changing a value means recompiling those assemblies.
		/// </summary>
		public const string NO_AMMO_TOOLTIP = "ToolTipTexts.NoAmmo";
		public const string CHANCE_TO_HIT_TOOLTIP = "ToolTipTexts.ChanceToHit";
		public const string ATTACK_TOOLTIP = "ToolTipTexts.Attack";
		public const string INTERACTION_TOOLTIP = "ToolTipTexts.Interaction";
		public const string ATTACK_NOT_POSSIBLE_TOOLTIP = "ToolTipTexts.AttackNotPossible";
		public const string CLICK_NOT_POSSIBLE_TOOLTIP = "ToolTipTexts.ClickNotPossible";
		public const string WALK_HERE_TOOLTIP = "ToolTipTexts.WalkHere";
		public const string SPRINT_HERE_TOOLTIP = "ToolTipTexts.SprintHere";
		public const string INVALID_MOVE_TOOLTIP = "ToolTipTexts.InvalidMove";
		public const string RELOAD_REQUIRED_TOOLTIP = "ToolTipTexts.ReloadRequired";
		public const string NOT_IN_LOS_TOOLTIP = "ToolTipTexts.NotInLOS";
		public const string NOT_IN_RANGE_TOOLTIP = "ToolTipTexts.NotInRange";
		/// <summary>
		/// The last two constant names lack the _TOOLTIP suffix of the others, but their values
		/// keep the same ToolTipTexts prefix.
		/// </summary>
		public const string SKILL_NOT_AVAILABLE = "ToolTipTexts.SkillNotAvailable";
		public const string CHARACTER_HAS_SKILL_NOT_AVAILABLE = "ToolTipTexts.CharacterHasSkillNotAvailable";
	}
}
