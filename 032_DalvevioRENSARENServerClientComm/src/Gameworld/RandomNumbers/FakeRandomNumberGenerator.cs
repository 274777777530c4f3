/*
 * An IRandomNumberGenerator whose results are set in advance. Numbers come from Result, weighted
 * picks use SelectedWeightedItemIndex, and plain picks always take the first candidate. Shuffling
 * leaves the order unchanged, and seeds and checksum are always zero. Seed updates are recorded in
 * UpdatedSeeds, and calls to CreateSeedPackage are counted, so both can be inspected afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers
{
    public class FakeRandomNumberGenerator : IRandomNumberGenerator
    {
        public double Result { get; set; }
        public int SelectedWeightedItemIndex { get; set; }
        public int SeedPackageCreated { get; private set; }

        public readonly IList<SeedPackage> UpdatedSeeds = new List<SeedPackage>();

        public FakeRandomNumberGenerator()
        {
        }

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
            // The cast truncates toward zero, so a Result of 3.7 gives 3.
            return (uint) Result;
        }

        public void UpdateSeeds(SeedPackage seedPackage)
        {
            UpdatedSeeds.Add(seedPackage);
        }


        public SeedPackage CreateSeedPackage()
        {
            // Each call adds one to the counter and returns an all-zero seed package.
            SeedPackageCreated++;
            return new SeedPackage(0, 0, 0, 0);
        }

        public SeedPackage CurrentSeeds
        {
            get { return new SeedPackage(0, 0, 0, 0); }
        }

        public T SelectRandomItem<T>(List<T> candidates)
        {
            // First throws InvalidOperationException when the list is empty.
            return candidates.First();
        }

        public T SelectRandomItemFromWeightedList<T>(List<IWeightedItem<T>> candidates)
        {
            // An index outside the list throws ArgumentOutOfRangeException, so
            // SelectedWeightedItemIndex must fit the candidates passed in.
            return candidates[SelectedWeightedItemIndex].Item;
        }

        public T SelectRandomItem<T>(T[] candidates)
        {
            return candidates.First();
        }

        public List<T> CreateRandomizedList<T>(List<T> original)
        {
            // Returns a new list with the same items in the same order.
            return original.ToList();
        }

        /// <summary>
        /// Leaves the list exactly as it was.
        /// </summary>
        public void RandomizeList<T>(List<T> original)
        {
        }

        public uint GetCheckSum()
        {
            return 0;
        }
    }
}
