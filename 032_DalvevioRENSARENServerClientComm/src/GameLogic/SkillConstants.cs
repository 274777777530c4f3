/*
 * Tuning numbers for skills, grouped by bark chances, action and rage costs, default priorities,
 * noise radii, ranges and durability values. Most are const, so their values are compiled into
 * every caller and a change needs callers rebuilt. The non-const static fields in BarkChances can
 * be reassigned at runtime and are read fresh on each use. No code here reads these values.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
  public static class SkillConstants
  {
    /// <summary>
    /// Chances on one shared scale, with Always set to 100.
    /// </summary>
    public static class BarkChances
    {
      public const int Attack = 50;
      public const int GetAttacked = 50;
      public const int Kill = 30;
      public const int Always = 100;

      /// <summary>
      /// From here down the fields are mutable statics rather than const, so runtime assignment
      /// affects every later reader.
      /// </summary>
      public static int Miss = 25;
      public static int ReactToLocalNoise = 100;
      public static int EnemySpotsMerc = 30;

      public static int DeathCry = 100;
      public static int RunIntoOverwatch = 50;
      public static int UseItem = 70;
      public static int BeingHit = 50;
      public static int GoingIntoOverwatch = 30;
      public static int LowOnAmmo = 30;
      public static int WeaponJammed = 50;
    }

    public static class Costs
    {
      /// <summary>
      /// The AI rally bonus (7) is higher than the player rally bonus (4), while the cost (4) is
      /// the same for both.
      /// </summary>
      public const int AP_COST_RALLY = 4;
      public const int AP_BONUS_RALLY_AI = 7;
      public const int AP_BONUS_RALLY = 4;

      public const int RP_TO_CHARGE_RATIO = 3;

      /// <summary>
      /// A cost of 0 makes the action free in action points, not forbidden.
      /// </summary>
      public const int AP_UNLOAD_AMMO = 0;
      public const int AP_PLACE_OBJECT = 0;
      public const int AP_USE_MEDICAL_ITEM = 4;
      public const int AP_CONSUME = 0;
      public const int AP_THROW = 4;
      public const int AP_THROW_ARMED = 4;
      public const int AP_DISTRACT = 1;
      public const int AP_LOOT = 0;
      public const int AP_TRADE = 0;
      public const int AP_TALK = 0;
      public const int AP_PICKUP = 0;
      public const int AP_SCARE_OFF = 0;
      public const int AP_BODY_PICKUP = 0;
      public const int AP_BODY_DROP = 4;
      public const int AP_MELEE = 4;
      /// <summary>
      /// Costs 9, compared with 4 for a single melee.
      /// </summary>
      public const int AP_TRIPLE_MELEE = 9;
      public const int AP_DISARM = 4;
      public const int AP_DOOR_KICK = 4;
      public const int AP_DOOR_OPEN = 1;
      public const int AP_DOOR_LOCKPICK = 4;
      public const int AP_DOOR_CUTFENCE = 4;
      public const int AP_OBJECT_EXAMINE = 0;
      public const int AP_DETONATE_IED = 1;
      public const int AP_INTERACT = 1;

      public const int RAGE_COST_STEALTH_MOVE = 1;
      public const int RAGE_COST_CHIFLOW = 1;
      public const int AP_BONUS_CHIFLOW = 6;

      public const int RAGE_COST_DEFAULT = 1;
      public const int RAGE_COST_INTIMIDATE = 1;
      public const int RAGE_BONUS_INTIMIDATE = 3;
      public const int RAGE_COST_LEADERSHIP = 1;

      public const int RAGE_COST_TRICKSHOT = 1;
      public const int RAGE_COST_PRECISIONSHOT = 1;
      public const int RAGE_COST_TAUNT = 1;
      public const int RAGE_COST_FIRSTAID = 1;
      public const int RAGE_COST_SPURT = 1;
      public const int RAGE_COST_SUPPRESS = 1;
    }

    public static class DefaultPriority
    {
      /// <summary>
      /// Several priorities tie, for example TRIPLE_MELEE and PUNCH at 998, and META, MISC and
      /// REBELL skills at 0. Order between tied entries is left to the code that sorts them.
      /// </summary>
      public const int TRIPLE_MELEE = 998;
      public const int PUNCH = 998;
      public const int WEAPON_SHOOT = 50;
      public const int MELEE_WITH_WEAPON = 49;
      public const int WEAPON_BURST = 48;
      public const int THROW_KNIFE = 47;
      public const int WEAPON_FULLAUTO = 46;
      public const int WEAPON_ATTACHMENTS = 46;
      public const int DEFAULT_MELEE = 40;
      public const int DISARM = 39;
      public const int REMOTELOOT = 28;
      public const int TALK_TO = 27;
      public const int EXAMINE = 27;
      public const int LOCKPICK = 26;
      public const int SCARE_OFF = 25;
      public const int CUT_FENCE = 24;
      public const int DETONATE = 23;
      public const int LOOT = 22;
      public const int KICK_DOOR = 21;
      public const int OPEN_DOOR = 20;
      public const int INTERACT = 20;
      public const int STANCE_CHANGE = 15;
      public const int CONSUMABLE = 8;
      public const int BODY_PICKUP = 4;
      public const int WEAPON_FUMBLE = 3;
      public const int DEV_SKILL = 1;
      public const int META_SKILL = 0;
      public const int MISC_SKILL = 0;
      public const int REBELL_SKILL = 0;
    }

    public static class NoiseRadius
    {
      public const int KICK_IN_DOOR = 5;
      public const int MELEE_FIGHT = 5;
      public const int SHOUT = 5;
      public const int DEATHCRY = 5;
      /// <summary>
      /// A radius of 0, compared with 5 for an unmuffled death cry.
      /// </summary>
      public const int DEATHCRY_MUFFLED = 0;
      public const int MALE_FOOTSTEPS = 3;
      public const int FEMALE_FOOTSTEPS = 3;
      public const int HEAVY_FOOTSTEPS = 3;
      public const int JUMP_DOWN = 5;
      public const int DISTRACTION = 8;
      public const int TAUNT = 12;
      public const int LEADERSHIP = 12;
      public const int INTIMIDATE = 12;
    }

    public static class Ranges
    {
      /// <summary>
      /// The range and angle are plain integers with no unit stated here.
      /// </summary>
      public const int SPURT_RANGE = 20;
      public const int SPURT_ANGLE = 45;
    }

    public static class Durability
    {
      public const float MAINTAIN_WEAPONS_REPAIR_VALUE = 1f;
      public const float MAINTAIN_ARMOR_REPAIR_VALUE = 1f;
      /// <summary>
      /// Float durability values, kept apart from the integer constants above.
      /// </summary>
      public const float UNJAM_DURABILITY_GAIN = 0.4f;
      public const float VICKI_WEAPONS_MAINTENANCE = 0.5f;
      public const float VICKI_ARMOR_MAINTENANCE = 0.5f;
    }
  }
}
