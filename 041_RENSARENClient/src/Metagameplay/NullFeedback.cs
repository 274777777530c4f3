/*
 * Implements the metagameplay purchase-feedback interface with methods that accept each purchase
 * report and do nothing. It can be passed wherever a feedback sink is required but no reaction is
 * wanted.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Metagameplay
{
    internal class NullFeedback : IMetaGameplayFeedback
    {
        public void ShipBought(long itemId, long price, float discount, bool isSoftCurrency) {}
        public void CharacterBought(long itemId, long price, float discount, bool isSoftCurrency) {}
        public void ShellPackageBought(long itemId, long price, float discount, bool isSoftCurrency) {}
        public void MasterImageBought(long itemId, long price, float discount, bool isSoftCurrency) {}
        public void SkinBought(long itemId, long price, float discount, bool isSoftCurrency) {}
        /// <summary>
        /// Unlike the other methods, a daily quest slot refresh is reported only by slot number,
        /// with no item, price, discount or currency flag.
        /// </summary>
        public void DailyQuestSlotRefreshBought(int slot) {}
        public void ShellBought(long itemId, long price, float discount, bool isSoftCurrency) {}
    }
}
