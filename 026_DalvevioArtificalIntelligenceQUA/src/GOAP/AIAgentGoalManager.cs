/*
 * Keeps an agent's goal list in line with the goal components on its context. GetGoals is the only
 * public path that changes the list: it rebuilds the list from the components, reuses existing
 * goal objects that have the same ID and priority, sorts the goals from highest to lowest
 * priority, then clears and refeeds each goal from the agent's current state. The ID lookups read
 * the list as it was last rebuilt and do not re-evaluate. Every addition passes through
 * GoalCanBeAdded, which rejects a second goal with the same priority.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
	using System.Collections.Generic;
	using System.Linq;
	using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
	using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Goals;
	using Dalvevio.Core.Compatibility.Functional;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
	using global::RENSAREN.Core.Compatibility.Logging;

	public class AIAgentGoalManager
	{
		private readonly IAIAgent mAIAgent;
		private readonly List<AIAgentGoal> mGoals = new List<AIAgentGoal>();

		public AIAgentGoalManager(IAIAgent aiAgent)
		{
			this.mAIAgent = aiAgent;
		}

		public bool HasGoalByID(int goalID)
		{
			return this.mGoals.Any(a => a.ID == goalID);
		}

		public AIAgentGoal GetGoalByID(int goalID)
		{
			return this.mGoals.FirstOrDefault(a => a.ID == goalID);
		}

		public List<AIAgentGoal> GetGoalsByID(int goalID)
		{
			return this.mGoals.Where(a => a.ID == goalID).ToList();
		}

		public List<AIAgentGoal> GetGoals()
		{
			this.ReEvaluateGoals();
			// Returns the internal list itself rather than a copy, so changes made by the caller
			// affect the manager.
			return this.mGoals;
		}

		private void AddGoal(AIAgentGoal aiAgentGoal)
		{
			if (!this.GoalCanBeAdded(aiAgentGoal)) {
				return;
			}
			this.mGoals.Add(aiAgentGoal);
		}

		private void RemoveGoal(AIAgentGoal aiAgentGoal)
		{
			this.mGoals.Remove(aiAgentGoal);
		}

		private void RemoveGoalsByID(int goalID)
		{
			this.mGoals.Where(a => a.ID == goalID).ToList()
				.Apply(a => this.mGoals.Remove(a));
		}

		private void RemoveGoalsByID(params int[] goalIDs)
		{
			List<int> goalIDList = goalIDs.ToList();
			this.mGoals.Where(a => goalIDList.Contains(a.ID)).ToList()
				.Apply(a => this.mGoals.Remove(a));
		}

		private bool GoalCanBeAdded(AIAgentGoal aiAgentGoal)
		{
			if (this.mGoals.Contains(aiAgentGoal)) {
				return false;
			}
			// An exact ID and priority match is rejected silently. A goal with the same ID but a
			// different priority only triggers a warning and can still be added if its priority is
			// free.
			if (this.mGoals.Any(a => a.ID == aiAgentGoal.ID && a.Priority == aiAgentGoal.Priority)) {
				return false;
			}
			if (this.mGoals.Any(a => a.ID == aiAgentGoal.ID)) {
				Logger.Debug.Warning($"{nameof(AIAgentGoalManager)}.{nameof(this.GoalCanBeAdded)}(): Goal with same ID already added! Trying to add Goal {GameLogicIDs.GetShortPropertyName(aiAgentGoal.ID)} with Priority {aiAgentGoal.Priority} to Agent {this.mAIAgent.Entity}. Is this on purpose?");
			}
			// Priorities must be unique. For example, with goal (ID 5, priority 10) present,
			// adding (ID 7, priority 10) is rejected, while (ID 5, priority 20) is only warned
			// about.
			if (this.mGoals.Any(a => a.Priority == aiAgentGoal.Priority)) {
				Logger.Debug.Warning($"{nameof(AIAgentGoalManager)}.{nameof(this.GoalCanBeAdded)}(): Goal with same Priority already added! Tried to add Goal {GameLogicIDs.GetShortPropertyName(aiAgentGoal.ID)} with Priority {aiAgentGoal.Priority} to Agent {this.mAIAgent.Entity}! Goal was not added and you're probably not properly cleaning up your commands. Imagine Morgan's disappointment.");
				return false;
			}
			return true;
		}

		private void ReEvaluateGoals()
		{
			this.LoadGoalsFromComponents();
			// Sorting ascending and then reversing gives highest priority first: priorities 3, 9,
			// 5 become 3, 5, 9 and then 9, 5, 3. Because priorities are unique, ties never reach
			// the unstable sort.
			this.mGoals.Sort(GoalSort);
			this.mGoals.Reverse();
			IAIAgentStateController stateController = this.mAIAgent.AIAgentStateController;
			foreach (AIAgentGoal aiAgentGoal in this.mGoals) {
				// Clearing before feeding makes each goal hold only values from the current agent
				// state.
				aiAgentGoal.ClearValues();
				aiAgentGoal.FeedFromAgentState(stateController.AIAgentState);
			}
		}

		private void LoadGoalsFromComponents()
		{
			// Takes a snapshot before clearing, so existing goal objects can be carried over
			// instead of recreated.
			AIAgentGoal[] oldGoalsToCarry = this.mGoals.ToArray();
			this.mGoals.Clear();
			foreach (AIAgentGoalComponent component in this.mAIAgent.AIAgentContext.AIAgentGoalComponents()) {
				foreach (var aiAgentGoal in component.Goals) {
					// Reuse requires both ID and priority to match; otherwise a new goal is
					// created. If components clash on a priority, whichever is added first keeps
					// it.
					AIAgentGoal preExistingGoal = oldGoalsToCarry.FirstOrDefault(a => a.ID == aiAgentGoal.GoalID && a.Priority == aiAgentGoal.Priority);
					if (preExistingGoal != null) {
						this.AddGoal(preExistingGoal);
						continue;
					}
					this.AddGoal(AIAgentGoals.GetGoal(aiAgentGoal.GoalID, aiAgentGoal.Priority, this.mAIAgent));
				}
			}
		}

		private int GoalSort(AIAgentGoal x, AIAgentGoal y)
		{
			// An ascending comparer by priority. ReEvaluateGoals reverses the result afterwards.
			if (x.Priority == y.Priority) {
				return 0;
			}
			if (x.Priority > y.Priority) {
				return 1;
			}
			return -1;
		}
	}
}
