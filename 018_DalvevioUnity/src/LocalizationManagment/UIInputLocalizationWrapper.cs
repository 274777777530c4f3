
/*
 * Adapts a UIInput to the localization text interface, so reading or writing Text goes straight to
 * the input's value.
 */
namespace Dalvevio.Unity.LocalizationManagment
{
    public class UIInputLocalizationWrapper : INGUILocalizationWrapper
    {
        private readonly UIInput mInput;

        public UIInputLocalizationWrapper(UIInput input)
        {
            mInput = input;
        }

        public string Text
        {
            get
            {
                return mInput.value;
            }
            set
            {
                mInput.value = value;
            }
        }
    }
}
