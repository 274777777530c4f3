/*
 * Holds an immutable pair of display text and icon name, both set only by the constructor.
 */
namespace RENSAREN.Client.UserInterface.InfoHeaderPanel
{
    public struct FactContent
    {
        public readonly string Text;
        public readonly string Icon;

        public FactContent(string text, string icon)
        {
            Text = text;
            Icon = icon;
        }
    }
}
