/*
 * Readable and writable string name and value, passed to ISnippet.GetSnippet.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.Templates
{
  public interface IParameter
  {
    string Name { get; set; }
    string Value { get; set; }
  }
}
