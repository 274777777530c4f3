/*
 * Builds UI widgets as GameObjects and holds the Atlas and Font those widgets draw with. Each
 * Create method takes the parent GameObject to build under and returns the new widget's
 * GameObject. String sprite arguments are sprite names, not sprite objects.
 */
using Dalvevio.Unity.Interfaces.Wrapper;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.Factories
{
    public interface IWidgetFactory
    {
        IAtlasWrapper Atlas { get; set; }

        IFontWrapper Font { get; set; }

        GameObject CreateLabel(GameObject parent, string text);

        GameObject CreateSimpleTexture(GameObject parent);

        /// <summary>
        /// Size is a Vector3 here, unlike the Vector2 sizes used by the connector interfaces.
        /// </summary>
        GameObject CreateButton(GameObject parent, string text, string backgroundSprite, Vector3 size);

        GameObject CreateImageButton(GameObject parent, string backgroundSprite, string normalSprite, Vector3 size);

        GameObject CreateCheckbox(GameObject parent, string text, string backgroundSprite, string checkmarkSprite, Vector3 size);

        GameObject CreateScrollbar(GameObject parent, string backgroundSprite, string foregroundSprite, bool isVertical, bool draggable);

        GameObject CreateSlider(GameObject parent, string backgroundSprite, string foregroundSprite, string thumbSprite);

        /// <summary>
        /// The plain, sliced, tiled and filled sprite methods share the same parameters and differ
        /// only in sprite kind.
        /// </summary>
        GameObject CreateSprite(GameObject parent, string usedSprite);

        GameObject CreateSlicedSprite(GameObject parent, string usedSprite);

        GameObject CreateTiledSprite(GameObject parent, string usedSprite);

        GameObject CreateFilledSprite(GameObject parent, string usedSprite);

        GameObject CreateInput(GameObject parent, string backgroundSprite);

        /// <summary>
        /// The pop-up list and pop-up menu take the same three sprite names: background, foreground
        /// and highlight.
        /// </summary>
        GameObject CreatePopupList(GameObject parent, string backgroundSprite, string foregroundSprite, string highlightSprite);

        GameObject CreatePopupMenu(GameObject parent, string backgroundSprite, string foregroundSprite, string highlightSprite);

        GameObject CreateProgressBar(GameObject parent, string backgroundSprite, string foregroundSprite);

        GameObject CreatePanel(GameObject parent);

        /// <summary>
        /// CreateRootUI is the only method that takes no parent.
        /// </summary>
        GameObject CreateRootUI();

        GameObject CreateRadioButton(GameObject parent, string text, string backgroundSprite, string checkmarkSprite);

        GameObject CreateTable(GameObject parent);

        GameObject CreateGrid(GameObject parent);
    }
}
