/*
 * Manages profiles: add by name, and switch to or save into a profile given as an object or by
 * name. Profiles can also be removed, all of them listed, and the active one read. CleanUpProfiles
 * takes a list of profile names.
 */
using System.Collections.Generic;

namespace Dalvevio.Unity.Interfaces.Profiles
{
  public interface IProfileComponent
  {
    void AddProfile(string profile);

    void SwitchToProfile(IProfile profile);
    void SwitchToProfile(string profile);

    void SaveToProfile(IProfile profile);
    void SaveToProfile(string profile);

    void RemoveProfile(IProfile profile);

    IEnumerable<IProfile> Profiles { get; }
    IProfile ActiveProfile { get; }

    void CleanUpProfiles(List<string> profiles);
  }
}
