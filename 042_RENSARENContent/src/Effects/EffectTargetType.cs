/*
 * Three places an effect can target; Source is the zero default.
 */
namespace RENSAREN.Content.Effects
{
    public enum EffectTargetType
    {
        Source,
        Target,
        SourceCore,
    }
}
