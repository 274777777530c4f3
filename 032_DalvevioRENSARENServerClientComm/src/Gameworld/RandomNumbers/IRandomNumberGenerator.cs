/*
 * Seeded random source. Its seeds can be read as CurrentSeeds, produced with CreateSeedPackage and
 * applied with UpdateSeeds, and GetCheckSum returns a uint checksum. It draws doubles and unsigned
 * ints. It picks one item from a list or an array, or picks by weight from IWeightedItem entries.
 * It shuffles either into a returned list or, for the void RandomizeList, within the given list.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers
{
    public interface IRandomNumberGenerator
    {
        SeedPackage CurrentSeeds { get; }

        double GetRandomDouble();

        uint GetRandomUnsignedInt();

        void UpdateSeeds(Communication.SeedPackage seedPackage);

        Communication.SeedPackage CreateSeedPackage();

        T SelectRandomItem<T>(List<T> candidates);

        T SelectRandomItemFromWeightedList<T>(List<IWeightedItem<T>> candidates);

        T SelectRandomItem<T>(T[] candidates);

        List<T> CreateRandomizedList<T>(List<T> original);

        void RandomizeList<T>(List<T> original);

        uint GetCheckSum();
    }
}
