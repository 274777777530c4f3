/*
 * A contract that exposes a single parameterless Init operation.
 */
namespace Dalvevio.Unity.ThirdPartyIntegration
{
    public interface ISelectionScrollViewAccess
    {
        void Init();
    }
}
