using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers
{
    /// <summary>
    /// This interface defines the random number generator for the gameworld that can be used in all compoents that have access to it. 
    /// All billions of boolean descisions in the game that are not completely surpressed by known diminishing number need to be deterministically generated using only numbers received from this interface.
    /// Before using the provided service, be aware of the synchronization problem if the controlled number of random numbers is not consumed on each client by non deterministically influences from this components predecessors.
    /// </summary>
    public interface IRandomNumberGenerator
    {
        /// <summary>
        /// This method returns a random number from the range [0,1[.
        /// </summary>
        /// <returns>a double value in the formal described range. The next number in the game is given out</returns>
        double GetRandomDouble();

        /// <summary>
        /// This method returns a random number from the range [0,4294967295].
        /// </summary>
        /// <returns>an unsigned int value in the formal described range. The next number in the game is given</returns>
        uint GetRandomUnsignedInt();

        /// <summary>
        /// This methods allows the injection of new seeds and indicies derived from server seed data to the next client.
        /// The client will then no longer depend on it's internally generated seed data but will continue with the server provided seed and offset by indeces to the end of the sequence of this number.
        /// </summary>
        /// <param name="seedPackage">Seed package to distribute</param>
        void UpdateSeed(SeedPackage seedPackage);

        /// <summary>
        /// List the next few hundred known numbers from the random number plug including the seed to synchronize this and the next user.
        /// </summary>
        /// <returns>seed package containing a few hundred random numbers, their seed and offset in that sequence from the plug.</returns>
        SeedPackage CreateSeedPackage();

        /// <summary>
        /// Selects the next random item from candidates. The probability for each item to be selected will be 1/<see cref="candidates"/>.Count .
        /// If two equal <see cref="candidates"/> and all numbers from 0 to Int32.MaxValue-3 are given the items will each be returned half of the time.
        /// </summary>
        /// <typeparam name="T">Any type that has an equality member function as its used for drawing comparisions.</typeparam>
        /// <param name="candidates">The items to randomly select from.</param>
        /// <returns>The next item randomly selected from <see cref="candidates"/>.</returns>
        T SelectRandomItem<T>(List<T> candidates) where T : class;

        /// <summary>
        /// Selects the next random item from candidates. The probability for each item to be selected will be depend on the ProbablilityWeight in the respective <see cref="WeightedItem{T}"/>.
        /// </summary>
        /// <typeparam name="T">Any type</typeparam>
        /// <param name="candidates">The items to randomly select from.</param>
        /// <returns>The next item randomly selected from <see cref="candidates"/>.</returns>
        T SelectRandomItem<T>(List<WeightedItem<T>> candidates);

        /// <summary>
        /// This method returns a random number from the range [0,range[.
        /// </summary>
        /// <returns>an int value in the formal described range. The next number in the game is given out</returns>
        int GetRandomInt(int range);
    }
}
