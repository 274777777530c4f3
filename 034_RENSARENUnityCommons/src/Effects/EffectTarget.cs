/*
 * Says whether an effect applies to the source or to the target.
 */
namespace RENSAREN.UnityCommons.Effects {
    public enum EffectTarget {
        Source,
        Target
    }
}
