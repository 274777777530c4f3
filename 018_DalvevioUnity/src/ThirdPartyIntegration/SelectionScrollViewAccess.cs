using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.ThirdPartyIntegration
{
    /// <summary>
    /// The scroll view access over the UI ScrollRect on the same object: its entries are the
    /// selectables on the children of its content.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class SelectionScrollViewAccess : MonoBehaviour, ISelectionScrollViewAccess
    {
        /// <summary>
        /// Links the entries top to bottom in their order under the content, so up and down step
        /// from one to the next, and shows the view from the top.
        /// </summary>
        public void Init()
        {
            var scrollRect = GetComponent<ScrollRect>();
            if (scrollRect.content == null)
            {
                return;
            }

            var entries = scrollRect.content.Cast<Transform>()
                .Select(child => child.GetComponent<Selectable>())
                .Where(entry => entry != null)
                .ToList();
            for (int i = 0; i < entries.Count; i++)
            {
                entries[i].navigation = new Navigation
                {
                    mode = Navigation.Mode.Explicit,
                    selectOnUp = i > 0 ? entries[i - 1] : null,
                    selectOnDown = i < entries.Count - 1 ? entries[i + 1] : null
                };
            }
            scrollRect.verticalNormalizedPosition = 1f;
        }
    }
}
