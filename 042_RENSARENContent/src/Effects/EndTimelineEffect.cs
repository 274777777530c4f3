/*
 * Ends the whole owning timeline as soon as the effect executes.
 */
namespace RENSAREN.Content.Effects
{
    public class EndTimelineEffect : BaseEffect
    {
        protected override void EffectExecute()
        {
            OwningTimeline.Finished();
        }
    }
}
