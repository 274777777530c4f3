/*
 * Contract for a string Id that callers can both read and replace.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions
{
  public interface IStringIdentifiable
  {
    string Id { get; set; }
  }
}
