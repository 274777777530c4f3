/*
 * Keeps the currently selected UI element inside a scroll view's visible area. Each frame it sums
 * the absolute anchored y offsets from the selected element up to the ScrollRect content, ignoring
 * selections outside that content. It scrolls only when the selection has changed since the last
 * adjustment. If the element lies past the bottom of the viewport, the content is moved so the
 * element sits near the bottom edge; if it lies above the top, the content is moved to the
 * element's own offset.
 */
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.Debugging.Tabs
{
    public class ScrollRectPosition : MonoBehaviour
    {
        private RectTransform scrollRectTransform;
        private RectTransform contentPanel;
        private RectTransform selectedRectTransform;
        private GameObject lastSelected;

        void Start()
        {
            // Requires a RectTransform and a ScrollRect on the same GameObject; the ScrollRect's
            // content is the panel that gets moved.
            scrollRectTransform = GetComponent<RectTransform>();
            contentPanel = GetComponent<ScrollRect>().content;                
        }
        // Update is called once per frame
        private void Update()
        {
            var selected = UnityEventSystem.Instance.CurrentSelectedUIElement;

            if (selected == null)
            {
                return;
            }
            var currentObject = selected.transform.parent;

            selectedRectTransform = selected.GetComponent<RectTransform>();
            var distanceToTop = Mathf.Abs(selectedRectTransform.anchoredPosition.y);
            // Offsets are treated as downward distances, so each level adds its absolute y value.
            while (currentObject != null && currentObject != contentPanel.transform)
            {
                var parentRectTransform = currentObject.GetComponent<RectTransform>();
                if(parentRectTransform != null)
                    distanceToTop += Mathf.Abs(parentRectTransform.anchoredPosition.y);
                currentObject = currentObject.parent;
            }

            // The loop ended without reaching the content, so the selection is outside this scroll
            // view and lastSelected is left as it was.
            if (currentObject != contentPanel.transform)
                return;

            // lastSelected changes only after a selection inside the content is handled, so a
            // selection that stays the same leaves manual scrolling alone.
            if (selected == lastSelected)
                return;
            var yPosition = distanceToTop;
            var selectionStart = contentPanel.anchoredPosition.y;
            // Example: with viewport height 300 and content y 100, the visible range is 100 to
            // 400.
            var selectionEnd = contentPanel.anchoredPosition.y + scrollRectTransform.rect.height;
            if (yPosition > selectionEnd)
            {
                // An element at distance 450 exceeds 400, so the content y becomes 450 - 300 =
                // 150, plus 20 for a 40-high element, giving 170.
                var newYPosition = yPosition - scrollRectTransform.rect.height;
                contentPanel.anchoredPosition = new Vector2(contentPanel.anchoredPosition.x, newYPosition + selectedRectTransform.rect.height / 2);
            }
            else if (yPosition < selectionStart )
            {
                // Scrolls to the absolute value of the element's own anchored offset plus half its
                // height.
                contentPanel.anchoredPosition = new Vector2(contentPanel.anchoredPosition.x, Mathf.Abs(selectedRectTransform.anchoredPosition.y + selectedRectTransform.rect.height/2));
            }
            lastSelected = selected;
        }
    }
}
