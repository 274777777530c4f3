/*
 * Plain tutorial dialog data: icon, title and description strings plus a Close action.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.Common
{
	public interface ITutorialDialogViewModel
	{
		string Icon { get; }

		string Title { get; }

		string Description { get; }

		void Close();
	}
}
