/*
 * Answers the IGlobalData properties from one composite, which the constructor gives and which is
 * never replaced. Each property is a single typed lookup with no logic of its own. Adding a global
 * therefore means adding a property whose type argument matches the component stored in the
 * composite.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Testing;
using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

namespace RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    /// <summary>
    /// The global gameplay data of the "globals" composite. As in StaticMetaGameplayData, each
    /// property reads its single component on every access; collections are looked up by their
    /// exact collection type (the triggers as an array, the inventories as a dictionary).
    /// </summary>
    public class StaticGlobalData : IGlobalData
    {
        /// <summary>
        /// The only field, and readonly, so an instance always reads the composite it was built
        /// with.
        /// </summary>
        private readonly IComposite mComposite;

        public StaticGlobalData(IComposite composite)
        {
            mComposite = composite;
        }

        public EnyActivityContainer Activities
        {
            get { return mComposite.SingleComponent<EnyActivityContainer>(); }
        }

        public TileEffectContainer TileEffects
        {
            get { return mComposite.SingleComponent<TileEffectContainer>(); }
        }

        public DefaultLoadout DefaultLoadout
        {
            get { return mComposite.SingleComponent<DefaultLoadout>(); }
        }

        /// <summary>
        /// Still reads its own DefaultInventory component, separate from the DefaultInventories
        /// dictionary. The Obsolete attribute makes every caller get a compiler warning.
        /// </summary>
        [System.Obsolete("This has been replaced by the collection 'DefaultInventories'")]
        public DefaultInventory DefaultInventory
        {
            get { return mComposite.SingleComponent<DefaultInventory>(); }
        }

        public IDictionary<RENSAREN.ServerClientCommons.Metagameplay.PaymentModel, DefaultInventory> DefaultInventories
        {
            // Keyed by payment model. The type asked for is the concrete Dictionary, while the
            // property exposes it as IDictionary.
            get { return mComposite.SingleComponent<Dictionary<RENSAREN.ServerClientCommons.Metagameplay.PaymentModel, DefaultInventory>>(); }
        }

        public TestingData TestingData
        {
            get { return mComposite.SingleComponent<TestingData>(); }
        }

        public StaticAccountData AccountData
        {
            get { return mComposite.SingleComponent<StaticAccountData>(); }
        }

        public ChatData ChatData
        {
            get { return mComposite.SingleComponent<ChatData>(); }
        }

        public ScriptedMissionData ScriptedMissionData
        {
            get { return mComposite.SingleComponent<ScriptedMissionData>(); }
        }

        public IDynamicWindowDataCollection DynamicWindowDataCollection
        {
            // Here and for TutorialInventory, the type argument is the interface itself rather
            // than a concrete class.
            get { return mComposite.SingleComponent<IDynamicWindowDataCollection>(); }
        }

        public IEnumerable<TutorialTrigger> TutorialTriggers
        {
            // Requested as an array but handed out as IEnumerable, so callers get only
            // enumeration.
            get { return mComposite.SingleComponent<TutorialTrigger[]>(); }
        }

        public ITutorialInventory TutorialInventory
        {
            get { return mComposite.SingleComponent<ITutorialInventory>(); }
        }

        public SteamAppIdData SteamAppIdData
        {
            get { return mComposite.SingleComponent<SteamAppIdData>(); }
        }

        public LoginReminderNotificationDataContainer LoginReminderNotificationData
        {
            get { return mComposite.SingleComponent<LoginReminderNotificationDataContainer>(); }
        }

        /// <summary>
        /// Mission data comes from this globals composite as well, read the same way on every
        /// access.
        /// </summary>
        public StaticMissionData MissionData
        {
            get { return mComposite.SingleComponent<StaticMissionData>(); }
        }
    }
}
