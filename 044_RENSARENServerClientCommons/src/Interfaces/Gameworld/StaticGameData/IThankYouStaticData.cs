using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData
{
    /// <summary>
    /// Provides thank you static data
    /// </summary>
    public interface IThankYouStaticData
    {
        /// <summary>
        /// Gets a single <see cref="ThankYouPresentationData"/> with given id
        /// </summary>
        ThankYouPresentationData ThankYou(ulong thankYouId);
    }
}
