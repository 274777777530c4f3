/*
 * Stores AetherShellPackage entries in a private list. The identifiable-container base class reads
 * that list through Source, and the member map exposes it to serialization.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ShellPackageContainer : AContainerOfIdentifiables<AetherShellPackage>, IJsonSerializableObject
    {

        /// <summary>
        /// The field is readonly, so Source and the member map always refer to this one list.
        /// </summary>
        readonly IList<AetherShellPackage> mPackages =
            new List<AetherShellPackage>();
        protected override IEnumerable<AetherShellPackage> Source => mPackages;

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<ShellPackageContainer>(this)
                      .List("Packages", c => c.mPackages)
                      .Build();
        }

        /// <summary>
        /// Appends the package as given; duplicates and null are not filtered.
        /// </summary>
        public void Add(AetherShellPackage package)
        {
            mPackages.Add(package);
        }
    }
}
