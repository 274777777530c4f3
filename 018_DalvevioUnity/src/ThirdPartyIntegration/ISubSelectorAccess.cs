/*
 * A contract with an Init operation and an Exit operation that takes a UI Selectable.
 */
using UnityEngine.UI;

namespace Dalvevio.Unity.ThirdPartyIntegration {
    public interface ISubSelectorAccess
    {
        void Init();

        void Exit(Selectable selection);
    }
}
