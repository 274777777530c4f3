/*
 * Converts the shared-logic SeedPackage to the APlay library's SeedPackage and back by copying the
 * four seed fields.
 */
using RENSAREN.Client.Interfaces.APlayLibraries;

namespace RENSAREN.Client.Interfaces.APlayExtensions
{
    public static class ClientSeedPackageExtensions
    {
        public static SeedPackage ToAPlay(this RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication.SeedPackage seedPackage)
        {
            return new SeedPackage(seedPackage.Seed0, seedPackage.Seed1, seedPackage.Seed2, seedPackage.Seed3);
        }
        
        /// <summary>
        /// Both methods pass Seed0 through Seed3 by position, so the two constructors' parameter
        /// orders must stay matched.
        /// </summary>
        public static RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication.SeedPackage ToClientLogic(this SeedPackage seedPackage)
        {
            return new RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication.SeedPackage(seedPackage.Seed0, seedPackage.Seed1, seedPackage.Seed2, seedPackage.Seed3);
        }
    }
}
