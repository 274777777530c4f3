/*
 * Exposes a shell category's name and color to the UI by reading both from the wrapped category on
 * each access.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public class ShellCategoryContentViewModel : IShellCategoryContentViewModel
	{
		private readonly IAetherShellCategory mCategory;

		public ShellCategoryContentViewModel(IAetherShellCategory category)
		{
			mCategory = category;
		}

		public string Name
		{
			get { return mCategory.Name; }
		}

		public Color Color
		{
			get { return mCategory.Color; }
		}
	}
}
