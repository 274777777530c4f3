/*
 * Holds the state of one session: its hash, the shared StaticContext, its timer and Heart, and
 * slots for platform purchase services.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Timers;
using Dalvevio.Core.Unity.Interfaces;

namespace Dalvevio.AccountSystem.Client
{
    [DataOnlyObject]
    internal sealed class SessionContext
    {
        public StaticContext Static { get; set; }
        /// <summary>
        /// Either a generated hash or the token passed to CreateFromToken.
        /// </summary>
        public Guid SessionHash { get; set; }
        public IAccountSystemSession Session { get; set; }
        /// <summary>
        /// AccountSystemSessionFactory leaves these store and service slots unset.
        /// </summary>
        public IInAppPurchaseService PurchaseService { get; set; }
        public IDalvevioSteamworks DalvevioSteamworks { get; set; }
        public IGoogleIAB GoogleIab { get; set; }
        public ITstoreClient TstoreClient { get; set; }
        public Apple.IStoreKitWrapper StoreKitWrapper { get; set; }
        public IHeart Heart { get; set; }
        public ISequentialTimer SequentialTimer { get; set; }
    }
}
