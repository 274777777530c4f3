
/*
 * Integer constants for animator parameters, one static class per parameter. Each class restarts
 * at zero, so a number means something only alongside its class, and const values are copied into
 * the code that uses them.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters
{
    public static class AnimatorFallenStateIds
    {
        public const int Default = 0;
        public const int Explosion = 1;
        public const int LegShot = 2;
    }

    public static class AnimatorLimpIds
    {
        public const int NoLimp = 0;
        public const int Limp = 1;
    }

    public static class AnimatorRageStateIds
    {
        public const int Calm = 0;
        public const int Enraged = 1;
    }
    public static class AnimatorEquippedWeaponId
    {
        public const int UNARMED = 0;
        public const int RIFLE = 1;
        public const int PISTOL = 2;
        public const int SMG = 3;
        public const int MG = 4;
        public const int STAB = 5;
        public const int SLASH = 6;

    }
    public static class VisualStealthKillTypes
    {
        public const int Unarmed = 0;
        public const int Stabbed = 1;
    }

    /// <summary>
    /// Pistol is 0 and Rifle 1 here, whereas the weapon ids give RIFLE 1 and PISTOL 2, so one set
    /// cannot stand in for the other.
    /// </summary>
    public static class AnimatorReloadId
    {
        public const int Pistol = 0;
        public const int Rifle = 1;
    }


}
