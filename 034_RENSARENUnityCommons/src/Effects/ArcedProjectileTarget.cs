/*
 * Internal choice of whether an arced projectile aims at a target position or at a body anchor.
 */
namespace RENSAREN.UnityCommons.Effects {
    internal enum ArcedProjectileTarget {
        TargetPosition,
        AnchorBody
    }
}
