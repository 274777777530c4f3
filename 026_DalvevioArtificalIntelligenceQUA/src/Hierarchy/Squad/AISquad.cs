/*
 * Keeps the member list of one squad of AI agents, picks its leader and runs its current squad
 * command. The command is mirrored into a runtime data component. When the team already has a
 * commander, the constructor rebuilds the command from that data through InitializeCommand.
 * Otherwise the squad stays on the null command until InitializeCommand is called. AddAgent and
 * RemoveAgent update membership, each agent's squad info and the leader, then tell the command.
 * SetCommand cleans up the old command before preparing the new one, and Update passes each round
 * on to the command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad.Commands;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad
{
	public class AISquad : IEnumerable<IAIAgent>
	{
		private readonly List<IAIAgent> mAIAgents;
		private readonly AISquadRuntimeDataComponent mRuntimeData;
		private readonly SquadSpawnInfo mSquadSpawnInfo;
		private IAISquadCommand mCurrentCommand;
		/// <summary>
		/// Makes InitializeCommand run its restore logic at most once, even if it is called both
		/// from the constructor and later.
		/// </summary>
		private bool mCommandInitialized;
		public string SquadID { get; }

		public List<Tag> Tags { get; }

		public bool IsDefault { get; }

		public IAIAgent SquadLeader { get; private set; }

		public IAISquadCommand CurrentCommand
		{
			get
			{
				return mCurrentCommand;
			}
			private set
			{
				mCurrentCommand = value;
				// Every assignment through this setter writes the new command's runtime data into
				// the component, so the stored state follows the live command.
				mRuntimeData.CurrentCommand = CurrentCommand.GetRuntimeData();
			}
		}

		public IAITeam AITeam { get; }

		public List<IntVector2D> SquadMemberPositions
		{
			get
			{
				return mAIAgents.Select(a => a.Entity.GetAgentGridPosition()).ToList();
			}
		}

		public IntVector2D CenterOfGravity
		{
			get
			{
				return SquadMemberPositions.CenterOfGravity().RoundToIntVector2D();
			}
		}

		public AISquad(
		SquadSpawnInfo squadSpawnInfo,
		IAITeam aiTeam,
		AISquadRuntimeDataComponent runtimeData,
		bool isDefault = false)
		{
			mSquadSpawnInfo = squadSpawnInfo;
			AITeam = aiTeam;
			mRuntimeData = runtimeData;
			IsDefault = isDefault;
			SquadID = squadSpawnInfo.SquadID;
			// Tags are parsed into Tag objects for use at runtime, while the component keeps the
			// raw strings.
			Tags = squadSpawnInfo.SquadTagStrings.Select(SquadTags.GetTagFromString).ToList();
			mRuntimeData.Tags = squadSpawnInfo.SquadTagStrings.ToList();
			mAIAgents = new List<IAIAgent>();
			// Assigns the field rather than the property so the component's stored command is not
			// overwritten before InitializeCommand reads it.
			mCurrentCommand = NullAISquadCommand.Instance;
			if (aiTeam.AITeamCommander != null)
			{
				InitializeCommand();
			}
		}

		public void InitializeCommand()
		{
			if (mCommandInitialized)
			{
				return;
			}
			mCommandInitialized = true;

			// A missing stored command becomes the null command through the property, which also
			// writes the null command's data back into the component.
			if (mRuntimeData.CurrentCommand == null)
			{
				CurrentCommand = NullAISquadCommand.Instance;
				return;
			}

			// Each known runtime data type is mapped to its command. The area of interest is
			// resolved from the stored id through the team commander, and SetCommand runs Cleanup
			// on the current command and Prepare on the new one.
			if (mRuntimeData.CurrentCommand is DefendAISquadCommandRuntimeData)
			{
				var defendRuntimeData = ((DefendAISquadCommandRuntimeData)mRuntimeData.CurrentCommand);
				var areaOfInterest = AITeam.AITeamCommander.GetAreaOfInterest(defendRuntimeData.AreaOfInterest);
				SetCommand(new AISquadCommand_Defend(areaOfInterest, defendRuntimeData.GuardPointTag));
				return;

			}

			if (mRuntimeData.CurrentCommand is GuardAISquadCommandRuntimeData)
			{
				var guardRuntimeData = ((GuardAISquadCommandRuntimeData)mRuntimeData.CurrentCommand);
				var areaOfInterest = AITeam.AITeamCommander.GetAreaOfInterest(guardRuntimeData.AreaOfInterest);
				SetCommand(new AISquadCommand_Guard(areaOfInterest, guardRuntimeData.GuardPointTag, 1f));
				return;

			}

			if (mRuntimeData.CurrentCommand is AttackAISquadCommandRuntimeData)
			{
				var attackRuntimeData = ((AttackAISquadCommandRuntimeData)mRuntimeData.CurrentCommand);
				var areaOfInterest = AITeam.AITeamCommander.GetAreaOfInterest(attackRuntimeData.AreaOfInterest);
				SetCommand(new AISquadCommand_Attack(areaOfInterest, attackRuntimeData.FlankerRatio));
				return;

			}

			// The generic runtime data stores the command's class name, as written by
			// CreateRuntimeData from GetType().Name, so the command is picked by that string.
			if (mRuntimeData.CurrentCommand is AnAISquadCommandRuntimeData)
			{
				var anAISquadCommandRuntimeData = ((AnAISquadCommandRuntimeData)mRuntimeData.CurrentCommand);
				var areaOfInterest = AITeam.AITeamCommander.GetAreaOfInterest(anAISquadCommandRuntimeData.AreaOfInterest);
				switch (anAISquadCommandRuntimeData.CommandType)
				{
					case "DEV_AttackAISquadCommand":
						SetCommand(new DEV_AttackAISquadCommand(areaOfInterest));
						return;
					case "DEV_DefendAISquadCommand":
						SetCommand(new DEV_DefendAISquadCommand(areaOfInterest));
						return;
					case "NullAISquadCommand":
						SetCommand(NullAISquadCommand.Instance);
						return;
					// An unrecognised name is logged and the null command is set directly, without
					// the Cleanup and Prepare that SetCommand would run.
					default:
						Logger.Default.Error(string.Format("{0}.{1}(): Unkown command type {2}",
							nameof(AISquad),
							nameof(AISquad),
							anAISquadCommandRuntimeData.CommandType));
						CurrentCommand = NullAISquadCommand.Instance;
						return;
				}
			}

			// This line is reached only when the stored data matches none of the types above.
			Logger.Default.Error(string.Format("{0}.{1}(): Unkown datatype for CurrentCommand: {2}",
				nameof(AISquad),
				nameof(AISquad),
				mRuntimeData.CurrentCommand.GetType().Name));
			CurrentCommand = NullAISquadCommand.Instance;
		}

		public IEnumerator<IAIAgent> GetEnumerator()
		{
			return mAIAgents.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public int GetFightingAgents()
		{
			// Returns the number of members whose entity is not pacified.
			return this.Count(a => !a.Entity.IsAgentPacified());
		}

		/// <summary>
		/// An agent that is already a member is neither added nor announced to the command again,
		/// but the leader is still recomputed on every call.
		/// </summary>
		public void AddAgent(IAIAgent aiAgent)
		{
			var added = !mAIAgents.Contains(aiAgent);
			if (added)
			{
				mAIAgents.Add(aiAgent);
				aiAgent.SetAISquad(this);
				aiAgent.AIAgentContext.AIBehaviourConfigurationComponent.SquadInfo = mSquadSpawnInfo;
			}

			if (mAIAgents.Count > 0)
			{
				AssignBestSquadleader();
			}

			if (added && CurrentCommand != null)
			{
				CurrentCommand.AgentAdded(aiAgent);
			}
		}

		public void RemoveAgent(IAIAgent aiAgent)
		{
			var removed = mAIAgents.Remove(aiAgent);
			if (removed)
			{
				aiAgent.AIAgentContext.AIBehaviourConfigurationComponent.SquadInfo = null;
			}
			// The leader is recomputed only when the removed agent was the leader. If the squad is
			// now empty, SquadLeader becomes null.
			if (SquadLeader != null && SquadLeader == aiAgent)
			{
				AssignBestSquadleader();
			}

			if (removed && CurrentCommand != null)
			{
				CurrentCommand.AgentRemoved(aiAgent);
			}
		}

		public void SetCommand(IAISquadCommand squadCommand)
		{
			if (squadCommand == null)
			{
				Logger.Debug.Warning("AISquad.SetCommand(): new SquadCommand was null. Defaulting to NullCommand.");
				squadCommand = NullAISquadCommand.Instance;
			}

			// A command equal to the current one is ignored, so Cleanup and Prepare do not run
			// twice on the same command.
			if (squadCommand.Equals(CurrentCommand))
			{
				return;
			}

			// Order matters here: the old command cleans up first, then the setter stores the new
			// runtime data, then the new command prepares with the current members.
			CurrentCommand.Cleanup(this);
			CurrentCommand = squadCommand;
			CurrentCommand.Prepare(this);
		}

		public void Update(int currentRound)
		{
			if (CurrentCommand != null)
			{
				CurrentCommand.Update(this);
			}
		}

		public override string ToString()
		{
			return string.Format("AISquad[{0}]@{1} With {2} Members", SquadID, CurrentCommand, mAIAgents.Count);
		}

		/// <summary>
		/// Members are ranked Buffer 1, Basic 2 and any other role 3. OrderBy is stable, so among
		/// equal ranks the earliest-added member wins. For example, [Basic A, other B, Buffer C]
		/// gives C, and [other B, Basic A] gives A.
		/// </summary>
		private void AssignBestSquadleader()
		{
			SquadLeader = mAIAgents
				.OrderBy(a => a.CurrentRole.Equals(AIAgentRoles.Buffer) ? 1 : a.CurrentRole.Equals(AIAgentRoles.Basic) ? 2 : 3)
				.FirstOrDefault();
		}
	}
}
