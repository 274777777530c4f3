/*
 * Profile identified by a readable and writable name.
 */
namespace Dalvevio.Unity.Interfaces.Profiles
{
  public interface IProfile
  {
    string ProfileName { get; set; }
  }
}
