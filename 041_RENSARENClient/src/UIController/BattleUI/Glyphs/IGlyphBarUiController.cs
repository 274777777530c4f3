/*
 * Updates glyphs by action id, including their visibility and localization. SetVisibilityPredicate
 * registers a Func<bool> per action id, and Show toggles the whole bar.
 */
using System;

namespace RENSAREN.Client.UIController.BattleUI.Glyphs
{
	public interface IGlyphBarUiController
	{
		void UpdateGlyph(int actionId);
		void UpdateGlyphVisibility(int actionId);
		void UpdateGlyphLocalization(int gameActionId, string locaId);
		void SetVisibilityPredicate(int actionId, Func<bool> predicate);

		void Show(bool isVisible);
	}
}
