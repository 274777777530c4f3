/*
 * Logic element with a settable localization reference and a method to refresh its localization.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILocalizedLogicElement : ILogicElement, INameProvider, IValidProvider
  {
    void RefreshLocalization();
    string LocalizationReference { get; set; }
  }
}
