
/*
 * Adapts a UILabel to the localization text interface, reading and writing the label's text
 * directly.
 */
namespace Dalvevio.Unity.LocalizationManagment
{
    public class UILabelLocalizationWrapper : INGUILocalizationWrapper
    {
        private readonly UILabel mLabel;

        public UILabelLocalizationWrapper(UILabel label)
        {
            mLabel = label;
        }

        public string Text
        {
            get
            {
                return mLabel.text;
            }
            set
            {
                mLabel.text = value;
                // Each write also flags the label as changed.
                mLabel.MarkAsChanged();
            }
        }
    }
}
