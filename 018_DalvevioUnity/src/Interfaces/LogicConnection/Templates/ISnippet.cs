/*
 * Named code text; GetSnippet takes any number of IParameter values and returns a string.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.Templates
{
  public interface ISnippet
  {
    string Name { get; set; }
    string Code { get; set; }
    string GetSnippet(params IParameter[] paramList);
  }
}
