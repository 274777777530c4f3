/*
 * Defines color codes as hex strings, either RRGGBBAA or RRGGBB, which ColorScheme copies into its
 * lookup table when it is constructed. Many entries alias an earlier one, so several roles share
 * one code.
 */
namespace RENSAREN.Client.UserInterface.Setup
{
  /// <summary>
  /// The fields are mutable, but ColorManager.Scheme copies them once, so edits made after it is
  /// built do not reach ColorManager.Get.
  /// </summary>
  public static class ColorPalette
  {
    public static string DefaultColor = "FFFFFFC0";
    public static string DefaultColorTransparent = "ffffff55";
    public static string HighlightColor = "FFFFFFE0";
    public static string DarkColor = "A3A3A3CD";
    public static string DisabledColor = "FFFFFF8F";
    public static string Red = "BF2929CD";
    public static string RedTransparent = "FF000055";
    public static string Green = "22BF1CCD";
    public static string DefaultGold = "BDBF29CD";
    public static string HighlightGold = "F0EE28CD";
    public static string WaterColor = "4A668FCD";
    /// <summary>
    /// Static initializers run top to bottom, so an alias copies its source string once, at type
    /// initialization. Changing the source later leaves the alias as it was, and an alias placed
    /// above its source would get null.
    /// </summary>
    public static string InstalledUpgrade = ColorPalette.DarkColor;
    public static string DurabilityNormal_Inventory = ColorPalette.DarkColor;
    public static string DurabilityNormal = ColorPalette.DefaultColor;
    public static string DurabilityBroken = ColorPalette.Red;
    public static string HealthColor = ColorPalette.Red;
    public static string RageColor = ColorPalette.DefaultGold;
    public static string HighlightRageColor = ColorPalette.HighlightGold;
    /// <summary>
    /// Six-digit codes carry no alpha; ColorUtility.TryParseHtmlString reads #RRGGBB as fully
    /// opaque.
    /// </summary>
    public static string DurabilityDamaged = "c47120";
    public static string Blue = "0000ffcd";
    public static string Magenta = "ff00ffcd";
    public static string OutlineDefault = "e1f2ea";
    public static string OutlineInteractiveObjectDefault = "8c8c8c";
    public static string Grey = "7e7e7e";
    /// <summary>
    /// Default skill buttons use the default and highlight codes, and hero skill buttons the gold
    /// ones; both inactive states share Red.
    /// </summary>
    public static string SkillButtonDefaultInactiveHighlight = ColorPalette.Red;
    public static string SkillButtonDefaultInactive = ColorPalette.Red;
    public static string SkillButtonDefaultSelected = ColorPalette.HighlightColor;
    public static string SkillButtonDefaultNormal = ColorPalette.DefaultColor;
    public static string SkillButtonHeroInactiveHighlight = ColorPalette.Red;
    public static string SkillButtonHeroInactive = ColorPalette.Red;
    public static string SkillButtonHeroSelected = ColorPalette.HighlightGold;
    public static string SkillButtonHeroNormal = ColorPalette.DefaultGold;
    public static string OutlineRun = "ACFCFFFF";
    public static string OutlineRunIcon = "ACFCFFCD";
    /// <summary>
    /// Neutral and alarmed markers alias base codes; the other markers have their own codes.
    /// </summary>
    public static string MarkerNeutral = ColorPalette.DefaultColor;
    public static string MarkerAlarmed = ColorPalette.Red;
    public static string MarkerSuspicious = "c1723dcd";
    public static string MarkerUnaware = "c1bc33cd";
    public static string MarkerMercs = "339ec1cd";
    public static string MarkerDead = "727272cd";
    /// <summary>
    /// Enemy panel background and foreground share one code per state: Red when costs failed,
    /// DefaultColor otherwise.
    /// </summary>
    public static string EnemyPanelBackgroundCostsFailed = ColorPalette.Red;
    public static string EnemyPanelBackgroundNormal = ColorPalette.DefaultColor;
    public static string EnemyPanelForegorundNormal = ColorPalette.DefaultColor;
    public static string EnemyPanelForegroundCostsFailed = ColorPalette.Red;
    /// <summary>
    /// Enemy, Ally and Neutral feed ColorScheme's detection-line keys.
    /// </summary>
    public static string Enemy = ColorPalette.Red;
    public static string Neutral = ColorPalette.OutlineDefault;
    public static string Ally = "339ec1";
    public static string SkillNoTargetsAvailable = ColorPalette.Red;
    public static string SkillDescription = ColorPalette.DefaultColor;
    public static string SkillTitle = ColorPalette.HighlightColor;
    public static string Afflictions = ColorPalette.Red;
    public static string Perks = ColorPalette.DefaultColor;
    public static string StatusEffects = ColorPalette.DefaultColor;
    public static string BattleObjectiveAlmostComplete = "FFC5A100";
    public static string EntityHighlight = "C8C88C";
    public static string Transparent = "FFFFFF00";
    /// <summary>
    /// Codes for the two multiplayer players and the world map nodes.
    /// </summary>
    public static string MultiplayerPlayer1 = "22BF1CBD";
    public static string MultiplayerPlayer2 = "3565F0BD";
    public static string WorldMapNodeBaseColor = "FFFFFFA0";
    public static string WorldMapNodeEnemyColor = "FF0000A0";
  }
}
