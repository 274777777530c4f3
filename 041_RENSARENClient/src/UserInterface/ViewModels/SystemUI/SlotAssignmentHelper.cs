/*
 * Holds, for each player, the list of slot indices assigned to them, and rebalances the lists so
 * that every player owns at least one slot. The list of players stays sorted by slot count, from
 * most to fewest. A rebalance moves one slot at a time from the player with the most slots to the
 * player with the fewest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class SlotAssignmentHelper {
        private readonly int mMemberCount;
        private readonly int mMercCount;
        private readonly List<Assignment> mAssignments = new List<Assignment>();

        /// <summary>
        /// assignments[i] is the player id owning slot i; a null array means there are no slots.
        /// </summary>
        public SlotAssignmentHelper(int[] playerIds, int[] assignments) {
            mMemberCount = playerIds.Length;
            mMercCount = assignments != null ? assignments.Length : 0;

            foreach (var playerId in playerIds) {
                mAssignments.Add(new Assignment(playerId));
            }

            for (int i = 0; i < mMercCount; i++) {
                int assignment = assignments[i];
                Get(assignment).Indices.Add(i);
            }

            Sort();
        }

        private Assignment Get(int playerId) {
            return mAssignments.Find(assignment => assignment.PlayerId == playerId);
        }

        /// <summary>
        /// Because the list is sorted in descending order, the last player has the fewest slots, so
        /// the state is valid once that player has at least one.
        /// </summary>
        public bool IsValid() {
            return mAssignments.Count == 0 || mAssignments.Last().Indices.Count != 0;
        }
        
        /// <summary>
        /// Runs at most one pass per player and skips fixedSlot. For example, players {7, 9} with
        /// slots {7, 7, 7} give 7 the indices [0, 1, 2]. One pass moves index 2 to player 9, so
        /// ToArray returns {7, 7, 9}. With fixedSlot 2, index 1 moves instead, giving {7, 9, 7}.
        /// </summary>
        public void ResetAssignment(int fixedSlot = -1) {
            for (int i = 0; i < mMemberCount; i++) {
                if (IsValid()) {
                    return;
                }

                var player1 = mAssignments.First();
                var player2 = mAssignments.Last();

                for (int j = player1.Indices.Count - 1; j >= 0; j--) {
                    int index = player1.Indices[j];
                    if (index == fixedSlot) {
                        continue;
                    }

                    player1.Indices.RemoveAt(j);
                    player2.Indices.Add(index);
                    // Keeps the receiving player's indices in descending order, so a later pass
                    // that takes from this player removes its lowest index first.
                    player2.Indices.Sort((a, b) => b - a);
                    break;
                }

                Sort();
            }
        }

        private void Sort() {
            mAssignments.Sort((a, b) => b.Indices.Count.CompareTo(a.Indices.Count));
        }

        /// <summary>
        /// Writes each player's id into the slots that player owns. A move only transfers an index
        /// between players, so every slot from 0 to mMercCount - 1 stays covered.
        /// </summary>
        public int[] ToArray() {
            var playerIds = new int[mMercCount];
            foreach (var assignment in mAssignments) {
                foreach (int index in assignment.Indices) {
                    playerIds[index] = assignment.PlayerId;
                }
            }

            return playerIds;
        }

        public override string ToString() {
            return string.Join(",", Array.ConvertAll(ToArray(), Convert.ToString));
        }

        private struct Assignment {
            public readonly int PlayerId;
            public readonly List<int> Indices;

            public Assignment(int playerId) {
                PlayerId = playerId;
                Indices = new List<int>();
            }
        }
    }
}
