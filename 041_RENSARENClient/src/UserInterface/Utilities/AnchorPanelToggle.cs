/*
 * Switches a UI element between two anchors. It starts on the default anchor, and each Toggle call
 * moves it to the other one.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;


namespace RENSAREN.Client.UserInterface.Utilities
{
	public class AnchorPanelToggle
	{
		readonly IAnchorWrapper mDefaultAnchor;
		readonly IAnchorWrapper mAlternateAnchor;
		readonly IUserInterfaceBase mElement;

		/// <summary>
		/// False means the default anchor is active. It starts false, which matches the attach done
		/// in the constructor.
		/// </summary>
		bool mUseAlternative;


		public AnchorPanelToggle(IUserInterfaceBase element, IAnchorWrapper defaultAnchor, IAnchorWrapper alternateAnchor)
		{
			mElement = element;
			mDefaultAnchor = defaultAnchor;
			mAlternateAnchor = alternateAnchor;

			mElement.AttachToAnchor(mDefaultAnchor);
		}


		public void Toggle()
		{
			mUseAlternative = !mUseAlternative;
			mElement.AttachToAnchor(mUseAlternative ? mAlternateAnchor : mDefaultAnchor);
		}
	}
}
