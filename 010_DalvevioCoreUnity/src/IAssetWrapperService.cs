/*
 * Declares turning a raw asset and its name into type T.
 */
namespace Dalvevio.Core.Unity
{
    public interface IAssetWrapperService
    {
        T Wrap<T>(object asset, string assetName);
    }
}
