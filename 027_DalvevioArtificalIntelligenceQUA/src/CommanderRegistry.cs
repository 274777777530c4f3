/*
 * Registers, for each AI team commander type, a factory that builds that commander from an
 * AITeamCommanderCreationContext, so AITeamCommanderResolver can later create it by type. A
 * commander of these types can be built from the registry only after Initialize has made its
 * Register call. Every factory passes the context's Team, GameworldInstance and
 * RandomNumberGenerator to the constructor; five also pass CommanderAgent, and three add a fixed
 * 0.5f argument.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	/// <summary>
	/// Holds no state of its own; every registration is stored by AITeamCommanderResolver.
	/// </summary>
	public static class CommanderRegistry
	{
		[global::Dalvevio.Core.Compatibility.Annotations.ReSharper.UsedImplicitly]
		public static void Initialize()
		{
			// The generic argument names the commander type the factory is registered for, and the
			// lambda runs with the context supplied at creation time; AIBattleNullCommander, like
			// most entries, ignores CommanderAgent.
			AITeamCommanderResolver.Register<AIBattleNullCommander>((AITeamCommanderCreationContext context) =>
			{
				return new AIBattleNullCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			// Each Register call adds one factory, and no factory here refers to another, so the
			// order of these calls sets up no dependency between entries.
			AITeamCommanderResolver.Register<MoveToAoITestCommander>((AITeamCommanderCreationContext context) =>
			{
				return new MoveToAoITestCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<PatrolTestAICommander>((AITeamCommanderCreationContext context) =>
			{
				// PatrolTestAICommander is the first entry that needs the commanding agent, so its
				// constructor takes CommanderAgent ahead of the team.
				return new PatrolTestAICommander(context.CommanderAgent, context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<TotalTestCommander>((AITeamCommanderCreationContext context) =>
			{
				return new TotalTestCommander(context.CommanderAgent, context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<AttackControlTestCommander>((AITeamCommanderCreationContext context) =>
			{
				return new AttackControlTestCommander(context.CommanderAgent, context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});

			// CompoundCommander derives from AnAgentAITeamCommander and its constructor takes the
			// agent first, so it too receives CommanderAgent from the context.
			AITeamCommanderResolver.Register<CompoundCommander>((AITeamCommanderCreationContext context) =>
			{
				return new CompoundCommander(context.CommanderAgent, context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<DefendMoveToAoITestCommander>((AITeamCommanderCreationContext context) =>
			{
				return new DefendMoveToAoITestCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<MixedMoveToAoITestCommander>((AITeamCommanderCreationContext context) =>
			{
				return new MixedMoveToAoITestCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<CivilianNullCommander>((AITeamCommanderCreationContext context) =>
			{
				return new CivilianNullCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<MilitaryNullCommander>((AITeamCommanderCreationContext context) =>
			{
				return new MilitaryNullCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<DefensiveAITeamCommander>((AITeamCommanderCreationContext context) =>
			{
				// DefensiveAITeamCommander is the last of the five factories that pass
				// CommanderAgent; every registration after it builds from team, gameworld and
				// random generator alone.
				return new DefensiveAITeamCommander(context.CommanderAgent, context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});

			// NullCommander_TheBridge and FidelCommander, like the level commanders below, need
			// only team, gameworld and random generator.
			AITeamCommanderResolver.Register<NullCommander_TheBridge>((AITeamCommanderCreationContext context) =>
			{
				return new NullCommander_TheBridge(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			
			AITeamCommanderResolver.Register<FidelCommander>((AITeamCommanderCreationContext context) =>
			{
				return new FidelCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			
			AITeamCommanderResolver.Register<BaseCommander>((AITeamCommanderCreationContext context) =>
			{
				// BaseCommander takes a fourth constant argument, fixed here at 0.5f for every
				// instance this factory creates, so changing it affects every BaseCommander built
				// through this registration.
				return new BaseCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator, 0.5f);
			});
			AITeamCommanderResolver.Register<GuardBaseCommander>((AITeamCommanderCreationContext context) =>
			{
				return new GuardBaseCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<BlackMercBaseCommander>((AITeamCommanderCreationContext context) =>
			{
				return new BlackMercBaseCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<ConvoyBaseCommander>((AITeamCommanderCreationContext context) =>
			{
				return new ConvoyBaseCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
				
			AITeamCommanderResolver.Register<PhaseOneCommander>((AITeamCommanderCreationContext context) =>
			{
				return new PhaseOneCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<RadioTowerCommander>((AITeamCommanderCreationContext context) =>
			{
				return new RadioTowerCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<BridgeCommander>((AITeamCommanderCreationContext context) =>
			{
				return new BridgeCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<ReservoirCommander>((AITeamCommanderCreationContext context) =>
			{
				return new ReservoirCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<PrisonCommander>((AITeamCommanderCreationContext context) =>
			{
				return new PrisonCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			AITeamCommanderResolver.Register<RebelHideoutAttackCommander>((AITeamCommanderCreationContext context) =>
			{
				// RebelHideoutAttackCommander gets the same fixed 0.5f fourth argument as
				// BaseCommander.
				return new RebelHideoutAttackCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator, 0.5f);
			});
			AITeamCommanderResolver.Register<BlissCollectionCommander>((AITeamCommanderCreationContext context) =>
			{
				return new BlissCollectionCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
				
			// BlackMercBase_Commander is a different type from BlackMercBaseCommander above, so
			// each is registered under its own type argument and builds its own class.
			AITeamCommanderResolver.Register<BlackMercBase_Commander>((AITeamCommanderCreationContext context) =>
			{
				return new BlackMercBase_Commander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
				
			AITeamCommanderResolver.Register<HarborCommander>((AITeamCommanderCreationContext context) =>
			{
				return new HarborCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
				
			AITeamCommanderResolver.Register<HarborBlackMercCommander>((AITeamCommanderCreationContext context) =>
			{
				return new HarborBlackMercCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
				
			AITeamCommanderResolver.Register<ResearchLabCommander>((AITeamCommanderCreationContext context) =>
			{
				return new ResearchLabCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
				
			AITeamCommanderResolver.Register<BlissedVillageCommander>((AITeamCommanderCreationContext context) =>
			{
				return new BlissedVillageCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
				
			AITeamCommanderResolver.Register<BlissedVillageZombieCommander>((AITeamCommanderCreationContext context) =>
			{
				return new BlissedVillageZombieCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			
			AITeamCommanderResolver.Register<BlissedVillageCivillianCommander>((AITeamCommanderCreationContext context) =>
			{
				// BlissedVillageCivillianCommander is the third factory with a fixed 0.5f fourth
				// argument.
				return new BlissedVillageCivillianCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator, 0.5f);
			});
			
			AITeamCommanderResolver.Register<CastleGateCommander>((AITeamCommanderCreationContext context) =>
			{
				return new CastleGateCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
			
			// Last registration; another commander type is added by one more Register call built
			// the same way, passing the context fields its constructor needs.
			AITeamCommanderResolver.Register<CastleIndoorCommander>((AITeamCommanderCreationContext context) =>
			{
				return new CastleIndoorCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator);
			});
		}
	}
}
