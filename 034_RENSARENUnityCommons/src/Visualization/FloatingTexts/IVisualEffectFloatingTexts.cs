/*
 * Shows the floating text effect described by the given VisualEffectFloatingText.
 */
namespace RENSAREN.UnityCommons.Visualization.FloatingTexts
{
    public interface IVisualEffectFloatingTexts
    {
        void ShowFloatingText(VisualEffectFloatingText floatingText);
    }
}
