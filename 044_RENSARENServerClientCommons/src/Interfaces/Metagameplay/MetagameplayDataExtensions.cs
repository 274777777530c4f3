using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// This static class contains the extension methods for all Metagameplay DTOs
    /// </summary>
    public static class MetagameplayDataExtensions
    {
        /// <summary>
        /// This method converts the normal seed package into an MetaGameplayData.SeedPackage instance that can be serialised by the MetagameplayService
        /// </summary>
        /// <param name="package">The seed package to convert</param>
        /// <returns>The converted seed package</returns>
        public static MetaGameplayData.SeedPackage ToSeedPackageDto(this SeedPackage package)
        {
            // Copies the four seeds field by field, so adding a seed to either type means editing
            // both converters. A null package throws NullReferenceException.
            return new MetaGameplayData.SeedPackage
            {
                Seed0 = package.Seed0,
                Seed1 = package.Seed1,
                Seed2 = package.Seed2,
                Seed3 = package.Seed3
            };
        }

        /// <summary>
        /// This method converts the MetaGameplayData.SeedPackage DTO into a normal seed package
        /// </summary>
        /// <param name="package">The MetaGameplayData.SeedPackage to convert</param>
        /// <returns>The converted seed package</returns>
        public static SeedPackage ToSeedPackage(this MetaGameplayData.SeedPackage package)
        {
            // Reverse of ToSeedPackageDto; both must copy the same fields, or a round trip loses
            // seed state.
            return new SeedPackage
            {
                Seed0 = package.Seed0,
                Seed1 = package.Seed1,
                Seed2 = package.Seed2,
                Seed3 = package.Seed3
            };
        }
    }
}
