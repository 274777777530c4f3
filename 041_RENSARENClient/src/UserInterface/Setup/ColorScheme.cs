/*
 * Maps color keys to hex codes from ColorPalette. Each public string field holds a key equal to
 * its own name, and callers pass the field, for example ColorManager.Scheme.SkillButtonHeroNormal,
 * so each key is spelled in one place. The constructor fills a dictionary from those fields,
 * copying the palette's current codes, and GetHexStringWithId looks a key up. Only keys passed to
 * Add resolve; any other string yields null.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.Setup
{
  /// <summary>
  /// ColorManager holds one shared instance; creating another would copy the palette as it stands
  /// at that moment.
  /// </summary>
  public class ColorScheme
  {
    /// <summary>
    /// Field initializers run in declaration order before the constructor body, so every key, and
    /// mColors, is ready before the first Add.
    /// </summary>
    public string DefaultColor = "DefaultColor";
    public string HighlightColor = "HighlightColor";
    public string DarkColor = "DarkColor";
    public string DisabledColor = "DisabledColor";
    public string Transparent = "Transparent";
    /// <summary>
    /// HealthColor and RageColor reach Red and DefaultGold through palette aliases.
    /// </summary>
    public string HealthColor = "HealthColor";
    public string RageColor = "RageColor";
    public string HighlightRageColor = "HighlightRageColor";
    public string WaterColor = "WaterColor";
    /// <summary>
    /// Buffed stats and bonus text both resolve to Green, malus text to Red, and ItemInfoRageText
    /// to the rage code.
    /// </summary>
    public string ItemInfoBuffedStat = "ItemInfoBuffedStat";
    public string ItemInfoBonusText = "ItemInfoBonusText";
    public string ItemInfoMalusText = "ItemInfoMalusText";
    public string ItemInfoUpgradeIconInstalled = "ItemInfoUpgradeIconInstalled";
    /// <summary>
    /// Broken is Red, Damaged is a six-digit code with no alpha, and Ok uses DefaultColor, or
    /// DarkColor for the inventory variant.
    /// </summary>
    public string ItemInfoDurabilityBroken = "ItemInfoDurabilityBroken";
    public string ItemInfoDurabilityDamaged = "ItemInfoDurabilityDamaged";
    public string ItemInfoDurabilityOk = "ItemInfoDurabilityOk";
    public string ItemInfoDurabilityOk_Inventory = "ItemInfoDurabilityOk_Inventory";
    /// <summary>
    /// CTH bonus and malus use the same Green and Red as the item info bonus and malus text.
    /// </summary>
    public string CTHBonus = "CTHBonus";
    public string CTHMalus = "CTHMalus";
    public string PathNormal = "PathNormal";
    public string PathThreat = "PathThreat";
    /// <summary>
    /// MovementOutlineRage resolves through SkillButtonHeroNormal, so it matches the hero skill
    /// button's normal code.
    /// </summary>
    public string MovementOutlineNormal = "MovementOutlineNormal";
    public string MovementOutlineRage = "MovementOutlineRage";
    public string MovementOutlineRun = "MovementOutlineRun";
    public string MovementOutlineRunIcon = "MovementOutlineRunIcon";
    /// <summary>
    /// OutlineAlly and OutlineInteractiveObjectSelect both map to the OutlineDefault code;
    /// OutlineEnemy maps to Red.
    /// </summary>
    public string OutlineAlly = "OutlineAlly";
    public string OutlineEnemy = "OutlineEnemy";
    public string OutlineDefault = "OutlineDefault";
    public string OutlineInteractiveObjectDefault = "OutlineInteractiveObjectDefault";
    public string OutlineInteractiveObjectSelect = "OutlineInteractiveObjectSelect";
    /// <summary>
    /// Action points: available uses DefaultColor, required uses Red, and gone uses Grey.
    /// </summary>
    public string ActionPointAvailable = "ActionPointAvailable";
    public string ActionPointRequired = "ActionPointRequired";
    public string ActionPointGone = "ActionPointGone";
    /// <summary>
    /// World map entities: enemy is Red, active is Blue, friend is Green, and interactive object is
    /// Magenta.
    /// </summary>
    public string WorldMapEnemyEntity = "WorldMapEnemyEntity";
    public string WorldMapActiveEntity = "WorldMapActiveEntity";
    public string WorldMapFriendEntity = "WorldMapFriendEntity";
    public string WorldMapInteractiveObject = "WorldMapInteractiveObject";
    /// <summary>
    /// Read by ColorManagerExtensions.GetSkillButtonColor, which picks the Hero keys for hero
    /// skills and the Default keys for every other skill type.
    /// </summary>
    public string SkillButtonDefaultInactiveHighlight = "SkillButtonDefaultInactiveHighlight";
    public string SkillButtonDefaultInactive = "SkillButtonDefaultInactive";
    public string SkillButtonDefaultSelected = "SkillButtonDefaultSelected";
    public string SkillButtonDefaultNormal = "SkillButtonDefaultNormal";
    public string SkillButtonHeroInactiveHighlight = "SkillButtonHeroInactiveHighlight";
    public string SkillButtonHeroInactive = "SkillButtonHeroInactive";
    public string SkillButtonHeroSelected = "SkillButtonHeroSelected";
    public string SkillButtonHeroNormal = "SkillButtonHeroNormal";
    /// <summary>
    /// Marker keys copy the palette entries of the same name.
    /// </summary>
    public string MarkerNeutral = "MarkerNeutral";
    public string MarkerAlarmed = "MarkerAlarmed";
    public string MarkerSuspicious = "MarkerSuspicious";
    public string MarkerUnaware = "MarkerUnaware";
    public string MarkerMercs = "MarkerMercs";
    public string MarkerDead = "MarkerDead";
    /// <summary>
    /// Detection lines use the palette's Enemy, Ally and Neutral codes; Ally is a six-digit code.
    /// </summary>
    public string DetectionLineEnemy = "DetectionLineEnemy";
    public string DetectionLineAlly = "DetectionLineAlly";
    public string DetectionLineNeutral = "DetectionLineNeutral";
    /// <summary>
    /// Background and foreground are separate keys, though each state maps both to the same palette
    /// code.
    /// </summary>
    public string EnemyPanelBackgroundCostsFailed = "EnemyPanelBackgroundCostsFailed";
    public string EnemyPanelBackgroundNormal = "EnemyPanelBackgroundNormal";
    public string EnemyPanelForegorundNormal = "EnemyPanelForegorundNormal";
    public string EnemyPanelForegroundCostsFailed = "EnemyPanelForegroundCostsFailed";
    /// <summary>
    /// SkillNotExecutable has no palette entry of its own and maps straight to Red.
    /// </summary>
    public string SkillNoTargetsAvailable = "SkillNoTargetsAvailable";
    public string SkillNotExecutable = "SkillNotExecutable";
    public string SkillDescription = "SkillDescription";
    public string SkillTitle = "SkillTitle";
    /// <summary>
    /// Afflictions use Red; perks and status effects use DefaultColor.
    /// </summary>
    public string Afflictions = "Afflictions";
    public string Perks = "Perks";
    public string StatusEffects = "StatusEffects";
    /// <summary>
    /// Declared here but added next to the other item info keys; insertion order does not affect
    /// lookup.
    /// </summary>
    public string ItemInfoRageText = "ItemInfoRageText";
    /// <summary>
    /// Default uses DefaultColor, almost-completed its own code, failed Red, completed Green, and
    /// the background the palette's Transparent code.
    /// </summary>
    public string BattleObjectiveDefault = "BattleObjectiveDefault";
    public string BattleObjectiveAlmostCompleted = "BattleObjectiveAlmostCompleted";
    public string BattleObjectiveFailed = "BattleObjectiveFailed";
    public string BattleObjectiveCompleted = "BattleObjectiveCompleted";
    public string BattleObjectiveBackground = "BattleObjectiveBackground";
    /// <summary>
    /// These two keys carry the palette's WorldMapNodeBaseColor and WorldMapNodeEnemyColor codes.
    /// </summary>
    public string WorldMapNodeBase = "WorldMapNodeBase";
    public string WorldMapNodeEnemy = "WorldMapNodeEnemy";
    /// <summary>
    /// Maps each key string to its hex code. It is written only by the constructor and read by
    /// AllKeys and GetHexStringWithId.
    /// </summary>
    private readonly Dictionary<string, string> mColors = new Dictionary<string, string>();
    /// <summary>
    /// EntityHighlightColor maps to the palette's EntityHighlight code.
    /// </summary>
    public string EntityHighlightColor = "EntityHighlightColor";
    public string MultiplayerPlayer1 = "MultiplayerPlayer1";
    public string MultiplayerPlayer2 = "MultiplayerPlayer2";
    public string WorldMapNodeBaseColor = "WorldMapNodeBaseColor";
    public string WorldMapNodeEnemyColor = "WorldMapNodeEnemyColor";
    /// <summary>
    /// A live view of the dictionary keys, so only keys added in the constructor appear; Dictionary
    /// enumeration order is not guaranteed.
    /// </summary>
    public IEnumerable<string> AllKeys => this.mColors.Keys;

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so each added field must hold a distinct string.
    /// For the shared ColorManager.Scheme, that exception would surface as a
    /// TypeInitializationException on ColorManager.
    /// </summary>
    public ColorScheme()
    {
      // Values are copied now; later changes to ColorPalette fields do not reach this instance.
      this.mColors.Add(this.DefaultColor, ColorPalette.DefaultColor);
      this.mColors.Add(this.HighlightColor, ColorPalette.HighlightColor);
      this.mColors.Add(this.DarkColor, ColorPalette.DarkColor);
      this.mColors.Add(this.DisabledColor, ColorPalette.DisabledColor);
      this.mColors.Add(this.HealthColor, ColorPalette.HealthColor);
      this.mColors.Add(this.RageColor, ColorPalette.RageColor);
      this.mColors.Add(this.HighlightRageColor, ColorPalette.HighlightRageColor);
      this.mColors.Add(this.WaterColor, ColorPalette.WaterColor);
      // ColorPalette.Green backs five keys in this constructor, so editing it before construction
      // recolors all of them.
      this.mColors.Add(this.ItemInfoBuffedStat, ColorPalette.Green);
      this.mColors.Add(this.ItemInfoBonusText, ColorPalette.Green);
      this.mColors.Add(this.ItemInfoMalusText, ColorPalette.Red);
      this.mColors.Add(this.ItemInfoRageText, ColorPalette.RageColor);
      this.mColors.Add(this.ItemInfoUpgradeIconInstalled, ColorPalette.InstalledUpgrade);
      this.mColors.Add(this.ItemInfoDurabilityBroken, ColorPalette.DurabilityBroken);
      this.mColors.Add(this.ItemInfoDurabilityDamaged, ColorPalette.DurabilityDamaged);
      this.mColors.Add(this.ItemInfoDurabilityOk, ColorPalette.DurabilityNormal);
      this.mColors.Add(this.ItemInfoDurabilityOk_Inventory, ColorPalette.DurabilityNormal_Inventory);
      this.mColors.Add(this.CTHBonus, ColorPalette.Green);
      this.mColors.Add(this.CTHMalus, ColorPalette.Red);
      this.mColors.Add(this.PathNormal, ColorPalette.DefaultColor);
      this.mColors.Add(this.PathThreat, ColorPalette.Red);
      this.mColors.Add(this.MovementOutlineNormal, ColorPalette.DefaultColor);
      this.mColors.Add(this.MovementOutlineRage, ColorPalette.SkillButtonHeroNormal);
      this.mColors.Add(this.MovementOutlineRun, ColorPalette.OutlineRun);
      this.mColors.Add(this.MovementOutlineRunIcon, ColorPalette.OutlineRunIcon);
      this.mColors.Add(this.OutlineEnemy, ColorPalette.Red);
      this.mColors.Add(this.OutlineAlly, ColorPalette.OutlineDefault);
      this.mColors.Add(this.OutlineDefault, ColorPalette.OutlineDefault);
      this.mColors.Add(this.OutlineInteractiveObjectDefault, ColorPalette.OutlineInteractiveObjectDefault);
      this.mColors.Add(this.OutlineInteractiveObjectSelect, ColorPalette.OutlineDefault);
      this.mColors.Add(this.WorldMapEnemyEntity, ColorPalette.Red);
      this.mColors.Add(this.WorldMapActiveEntity, ColorPalette.Blue);
      this.mColors.Add(this.WorldMapFriendEntity, ColorPalette.Green);
      this.mColors.Add(this.WorldMapInteractiveObject, ColorPalette.Magenta);
      this.mColors.Add(this.WorldMapNodeBase, ColorPalette.WorldMapNodeBaseColor);
      this.mColors.Add(this.WorldMapNodeEnemy, ColorPalette.WorldMapNodeEnemyColor);
      this.mColors.Add(this.ActionPointAvailable, ColorPalette.DefaultColor);
      this.mColors.Add(this.ActionPointRequired, ColorPalette.Red);
      this.mColors.Add(this.ActionPointGone, ColorPalette.Grey);
      this.mColors.Add(this.SkillButtonDefaultInactiveHighlight, ColorPalette.SkillButtonDefaultInactiveHighlight);
      this.mColors.Add(this.SkillButtonDefaultInactive, ColorPalette.SkillButtonDefaultInactive);
      this.mColors.Add(this.SkillButtonDefaultSelected, ColorPalette.SkillButtonDefaultSelected);
      this.mColors.Add(this.SkillButtonDefaultNormal, ColorPalette.SkillButtonDefaultNormal);
      this.mColors.Add(this.SkillButtonHeroInactiveHighlight, ColorPalette.SkillButtonHeroInactiveHighlight);
      this.mColors.Add(this.SkillButtonHeroInactive, ColorPalette.SkillButtonHeroInactive);
      this.mColors.Add(this.SkillButtonHeroSelected, ColorPalette.SkillButtonHeroSelected);
      this.mColors.Add(this.SkillButtonHeroNormal, ColorPalette.SkillButtonHeroNormal);
      this.mColors.Add(this.MarkerAlarmed, ColorPalette.MarkerAlarmed);
      this.mColors.Add(this.MarkerSuspicious, ColorPalette.MarkerSuspicious);
      this.mColors.Add(this.MarkerUnaware, ColorPalette.MarkerUnaware);
      this.mColors.Add(this.MarkerNeutral, ColorPalette.MarkerNeutral);
      this.mColors.Add(this.MarkerMercs, ColorPalette.MarkerMercs);
      this.mColors.Add(this.MarkerDead, ColorPalette.MarkerDead);
      this.mColors.Add(this.DetectionLineEnemy, ColorPalette.Enemy);
      this.mColors.Add(this.DetectionLineAlly, ColorPalette.Ally);
      this.mColors.Add(this.DetectionLineNeutral, ColorPalette.Neutral);
      this.mColors.Add(this.EnemyPanelBackgroundCostsFailed, ColorPalette.EnemyPanelBackgroundCostsFailed);
      this.mColors.Add(this.EnemyPanelBackgroundNormal, ColorPalette.EnemyPanelBackgroundNormal);
      this.mColors.Add(this.EnemyPanelForegorundNormal, ColorPalette.EnemyPanelForegorundNormal);
      this.mColors.Add(this.EnemyPanelForegroundCostsFailed, ColorPalette.EnemyPanelForegroundCostsFailed);
      this.mColors.Add(this.SkillNoTargetsAvailable, ColorPalette.SkillNoTargetsAvailable);
      this.mColors.Add(this.SkillNotExecutable, ColorPalette.Red);
      this.mColors.Add(this.SkillDescription, ColorPalette.SkillDescription);
      this.mColors.Add(this.SkillTitle, ColorPalette.SkillTitle);
      this.mColors.Add(this.Afflictions, ColorPalette.Afflictions);
      this.mColors.Add(this.Perks, ColorPalette.Perks);
      this.mColors.Add(this.StatusEffects, ColorPalette.StatusEffects);
      this.mColors.Add(this.BattleObjectiveBackground, ColorPalette.Transparent);
      this.mColors.Add(this.BattleObjectiveDefault, ColorPalette.DefaultColor);
      this.mColors.Add(this.BattleObjectiveAlmostCompleted, ColorPalette.BattleObjectiveAlmostComplete);
      this.mColors.Add(this.BattleObjectiveCompleted, ColorPalette.Green);
      this.mColors.Add(this.BattleObjectiveFailed, ColorPalette.Red);
      this.mColors.Add(this.MultiplayerPlayer1, ColorPalette.MultiplayerPlayer1);
      this.mColors.Add(this.MultiplayerPlayer2, ColorPalette.MultiplayerPlayer2);
      this.mColors.Add(this.EntityHighlightColor, ColorPalette.EntityHighlight);
      // Transparent and BattleObjectiveBackground both map to the palette's Transparent code.
      this.mColors.Add(this.Transparent, ColorPalette.Transparent);
    }

    /// <summary>
    /// Returns the stored code, or null for an unknown key, because TryGetValue overwrites the
    /// start value with null on a miss. A null id throws ArgumentNullException.
    /// </summary>
    public string GetHexStringWithId(string id)
    {
      string hex = "";
      // Keys compare ordinally and case-sensitively, so a lookup must match the key string
      // exactly.
      this.mColors.TryGetValue(id, out hex);
      return hex;
    }
  }
}
