/*
 * PlatformSpecificDataminingMultiplexer fans each datamining event out to every back-end added
 * through Add. Callers can then report login and purchase events once, whatever number of
 * back-ends is configured. The multiplexer is itself a datamining back-end, so it can stand
 * wherever a single one is expected.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.DataMining;

namespace RENSAREN.Client.DataMining
{
    public class PlatformSpecificDataminingMultiplexer : IPlatformSpecificDataminingMultiplexer, IPlatformSpecificDatamining
    {
        private readonly List<IPlatformSpecificDatamining> mPlatformSpecificDataminings;

        public PlatformSpecificDataminingMultiplexer()
        {
            mPlatformSpecificDataminings = new List<IPlatformSpecificDatamining>();
        }

        /// <summary>
        /// Duplicates are not checked, so a back-end added twice receives each event twice.
        /// </summary>
        public void Add(IPlatformSpecificDatamining platformSpecificDatamining)
        {
            mPlatformSpecificDataminings.Add(platformSpecificDatamining);
        }

        public void UserLoggedIn(string userIdentifier)
        {
            // Each event is forwarded through Apply with its arguments unchanged, so conversions
            // such as the price scaling are left to each back-end.
            mPlatformSpecificDataminings.Apply(a => a.UserLoggedIn(userIdentifier));
        }

        public void PurchasedWithHardCurrency(string productId, int itemCount, int price)
        {
            mPlatformSpecificDataminings.Apply(a => a.PurchasedWithHardCurrency(productId, itemCount, price));
        }

        public void PurchaseHardCurrency(string productId, int itemCount, string currency, string price)
        {
            mPlatformSpecificDataminings.Apply(a => a.PurchaseHardCurrency(productId, itemCount, currency, price));
        }
    }
}
