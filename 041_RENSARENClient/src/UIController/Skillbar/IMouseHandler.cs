/*
 * Pointer callbacks for hover start, click and hover end.
 */
namespace RENSAREN.Client.UIController.Skillbar
{
	public interface IMouseHandler
	{
		void OnMouseOver();
		void OnClick();
		void OnMouseOut();
	}
}
