using Dalvevio.Unity.Audio;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Mission.State
{
    /// <summary>
    /// Turns the events of the battle state messaging system into reactions of the crowd: the
    /// audience starts with the match, cheers or winces at what happens to the champions and cores,
    /// and goes quiet after the debriefing. One interpreter is made per match and replaces the one
    /// of the previous match on the messaging system.
    /// </summary>
    public class BattleStateInterpreter
    {
        /// <summary>
        /// How much a defeated champion raises the crowd's excitement.
        /// </summary>
        private const float DEFEAT_EXCITEMENT = 0.2f;

        private static BattleStateInterpreter sCurrent;

        public class MatchHasStartedEvent
        {
        }

        public class MatchIsOverEvent
        {
            public MatchIsOverEvent(bool isWon, MatchOutcomeType outcome)
            {
                IsWon = isWon;
                Outcome = outcome;
            }

            public bool IsWon { get; private set; }
            public MatchOutcomeType Outcome { get; private set; }
        }

        public class TutorialStartedEvent
        {
            public TutorialStartedEvent(float baseExcitementLevel)
            {
                BaseExcitementLevel = baseExcitementLevel;
            }

            public float BaseExcitementLevel { get; private set; }
        }

        /// <summary>
        /// A champion's health dropped to zero; IsOwn tells whether it belonged to this client's
        /// player.
        /// </summary>
        public class ChampionDefeatedEvent
        {
            public ChampionDefeatedEvent(bool isOwn)
            {
                IsOwn = isOwn;
            }

            public bool IsOwn { get; private set; }
        }

        /// <summary>
        /// A core lost health; IsOwn tells whether it is this client's core.
        /// </summary>
        public class CoreHitEvent
        {
            public CoreHitEvent(bool isOwn)
            {
                IsOwn = isOwn;
            }

            public bool IsOwn { get; private set; }
        }

        public BattleStateInterpreter()
        {
            if (sCurrent != null)
                sCurrent.Unregister();
            sCurrent = this;

            var messaging = BattleStateEventMessagingSystem.Instance;
            messaging.Register<MatchHasStartedEvent>(OnMatchHasStarted);
            messaging.Register<TutorialStartedEvent>(OnTutorialStarted);
            messaging.Register<ChampionDefeatedEvent>(OnChampionDefeated);
            messaging.Register<CoreHitEvent>(OnCoreHit);
            messaging.Register<MatchIsOverEvent>(OnMatchIsOver);
            messaging.Register<DebriefingIsOverEvent>(OnDebriefingIsOver);
        }

        private void OnMatchHasStarted(MatchHasStartedEvent message)
        {
            AudienceFactory.Instance.Start();
        }

        private void OnTutorialStarted(TutorialStartedEvent message)
        {
            // The tutorial's base level is a floor: the crowd never calms down below it.
            AudienceFactory.Instance.MinExcitementLevel = message.BaseExcitementLevel;
        }

        private void OnChampionDefeated(ChampionDefeatedEvent message)
        {
            var audience = AudienceFactory.Instance;
            audience.React(message.IsOwn);
            audience.Excitementlevel += DEFEAT_EXCITEMENT;
        }

        private void OnCoreHit(CoreHitEvent message)
        {
            AudienceFactory.Instance.React(message.IsOwn);
        }

        private void OnMatchIsOver(MatchIsOverEvent message)
        {
            // The crowd sides with this client's player and keeps reacting until the debriefing
            // is over.
            if (message.IsWon)
                AudienceFactory.Instance.EndlessCheer();
            else
                AudienceFactory.Instance.EndlessMixedReaction();
        }

        private void OnDebriefingIsOver(DebriefingIsOverEvent message)
        {
            AudienceFactory.Instance.Silence();
        }

        private void Unregister()
        {
            var messaging = BattleStateEventMessagingSystem.Instance;
            messaging.Unregister<MatchHasStartedEvent>(OnMatchHasStarted);
            messaging.Unregister<TutorialStartedEvent>(OnTutorialStarted);
            messaging.Unregister<ChampionDefeatedEvent>(OnChampionDefeated);
            messaging.Unregister<CoreHitEvent>(OnCoreHit);
            messaging.Unregister<MatchIsOverEvent>(OnMatchIsOver);
            messaging.Unregister<DebriefingIsOverEvent>(OnDebriefingIsOver);
        }
    }
}
