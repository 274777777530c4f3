/*
 * A predictable IRandomNumberGenerator for tests. Every numeric draw returns the configurable
 * Result, and selection returns the first candidate. Seed updates are recorded in UpdatedSeeds,
 * and SeedPackageCreated counts calls to CreateSeedPackage.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;

namespace RENSAREN.ServerClientCommons.Gameworld.RandomNumbers
{
    public class FakeRandomNumberGenerator : IRandomNumberGenerator
    {
        public double Result { get; set; }
        public readonly IList<SeedPackage> UpdatedSeeds = new List<SeedPackage>();

        public FakeRandomNumberGenerator(double result)
        {
            Result = result;
        }

        public double GetRandomDouble()
        {
            return Result;
        }

        public uint GetRandomUnsignedInt()
        {
            // The cast truncates, so a Result of 0.7 yields 0 here and in GetRandomInt.
            return (uint) Result;
        }

        public void UpdateSeed(SeedPackage seedPackage)
        {
            UpdatedSeeds.Add(seedPackage);
        }

        public SeedPackage CreateSeedPackage()
        {
            // Only the number of calls is observable; the returned package is always the same.
            SeedPackageCreated++;
            return new SeedPackage(0, 0, 0, 0);
        }

        public T SelectRandomItem<T>(List<T> candidates) where T : class
        {
            // An empty list makes First throw InvalidOperationException. Weights are ignored in
            // the overload below.
            return candidates.First();
        }

        public T SelectRandomItem<T>(List<WeightedItem<T>> candidates)
        {
            return candidates.First().Item;
        }

        public int GetRandomInt(int range)
        {
            // The range argument is ignored.
            return (int) GetRandomUnsignedInt();
        }

        public int SeedPackageCreated { get; set; }
    }
}
