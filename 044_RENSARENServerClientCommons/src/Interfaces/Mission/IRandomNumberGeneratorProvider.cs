using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;

namespace RENSAREN.ServerClientCommons.Interfaces.Mission
{
    /// <summary>
    /// Provides the ability to make an IRandomNumberGenerator with configurable arguments
    /// </summary>
    public interface IRandomNumberGeneratorProvider
    {
        /// <summary>
        /// Gets a configured random number generator
        /// </summary>
        /// <returns></returns>
        IRandomNumberGenerator GetRandomNumberGenerator();
    }
}
