/*
 * Tests three client metagame controllers against interface fakes: a mission bonus claim that
 * waits on a server promise, a loadout editor that enforces ship, character and shell limits, and
 * an inventory that tracks unseen shells. The nested Fake<T> is a DispatchProxy that sends every
 * interface call to an answer table keyed by method name, logs that name, and otherwise returns a
 * default. Property reads and writes arrive under their accessor names, such as
 * get_MissionBonusPoints. Each test fills Answers before passing Fake.Object to the class under
 * test, then checks captured locals or Calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MissionBonusReward;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Xunit;

namespace RENSAREN.Tests
{
    public class ClientCommandsTests
    {
        /// <summary>
        /// Stands in for a large interface: answers the members a test names, records every call.
        /// </summary>
        public class Fake<T> : DispatchProxy where T : class
        {
            /// <summary>
            /// Keyed by the bare method name, so overloads share one entry. The function receives
            /// the call's argument array, and its result is returned as is, so it must be
            /// assignable to the member's return type.
            /// </summary>
            public readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();
            /// <summary>
            /// Every call is appended in order, answered or not, so a test can count calls to one
            /// member, as the achievement test does with IncrementAchievement.
            /// </summary>
            public readonly List<string> Calls = new List<string>();

            public static Fake<T> Create()
            {
                // DispatchProxy.Create builds a subclass of Fake<T> that also implements T and
                // returns it typed as T. Casting through object turns it back into the Fake so the
                // test can reach Answers and Calls.
                return (Fake<T>)(object)DispatchProxy.Create<T, Fake<T>>();
            }

            /// <summary>
            /// The same instance seen as T, to hand to the code under test.
            /// </summary>
            public T Object { get { return (T)(object)this; } }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                Calls.Add(method.Name);
                if (Answers.TryGetValue(method.Name, out var answer)) return answer(args);
                // Unanswered members return a default value for value types (0, false) and null
                // for reference types and void, so a fake with no answers stays inert instead of
                // throwing.
                return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }

        /// <summary>
        /// The rows trace 130 points against a 100-point reward. On success 130 − 100 leaves 30 and
        /// no error is raised. On failure the points stay at 130 and the claim's error handler
        /// receives an error.
        /// </summary>
        [Theory]
        [InlineData(true, 30)]
        [InlineData(false, 130)]
        public void MissionBonusClaimDeductsThePointsOnlyWhenTheServerAgrees(bool success, int pointsLeft)
        {
            var reward = Fake<IMissionBonusReward>.Create();
            reward.Answers["get_AmountOfPointsNeeded"] = a => 100;
            var reply = new Promise<ClaimMissionBonusRewardResponse>();
            var communication = Fake<IMetaGameplayCommunicationAdapter>.Create();
            communication.Answers["ClaimMissionBonusShellPackage"] = a => reply;
            int points = 130;
            var account = Fake<IAccountMetaDataController>.Create();
            account.Answers["get_MissionBonusPoints"] = a => points;
            // The setter writes into the local, so the asserts see what the controller stored.
            account.Answers["SetMissionBonusPoints"] = a => { points = (int)a[0]; return null; };

            var claim = new MissionBonusController(reward.Object, communication.Object, account.Object).ClaimMissionBonusReward();
            Exception error = null;
            claim.OnError(p => error = p.Error);
            // Nothing is deducted before the reply arrives, so the deduction waits for the server.
            Assert.Equal(130, points);
            // Settling the promise runs the controller's continuation within this call, which the
            // asserts right after depend on.
            reply.Set(new ClaimMissionBonusRewardResponse { Success = success });

            Assert.Equal(pointsLeft, points);
            Assert.Equal(success, error == null);
        }

        private static AgentPresentationData Agent(ulong id)
        {
            // Agent n has default skin n×10 and owns skins n×10 and n×10+1, so agent 3 owns 30 and
            // 31 but not 11.
            return new AgentPresentationData { Id = id, DefaultSkin = id * 10, SkinIds = new[] { id * 10, id * 10 + 1 } };
        }

        [Fact]
        public void LoadoutNeedsAShipAndThreeCharactersAndHoldsAtMostThreeShells()
        {
            var loadout = new Loadout { AetherShellIds = new List<ulong> { 7, 7 } };
            // Agents 1 to 9 are the owned pool. The stored loadout has no ship and no characters,
            // so it starts invalid.
            var controller = new ObservableLoadoutController(loadout, Enumerable.Range(1, 9).Select(i => Agent((ulong)i)));
            // The repeated shell of the stored loadout is dropped.
            Assert.Single(controller.Shells);
            Assert.False(controller.IsValid);

            controller.SetShip(9);
            controller.AddCharacter(1);
            controller.AddCharacter(2);
            Assert.False(controller.IsValid);
            // The third character, together with the ship, is what makes the loadout valid.
            controller.AddCharacter(3);
            Assert.True(controller.IsValid);
            controller.SetSkinForCharacter(3, 31);
            // Skin 11 belongs to agent 1, not agent 3, so it is refused.
            Assert.Throws<InvalidOperationException>(() => controller.SetSkinForCharacter(3, 11));

            controller.AddShell(8);
            controller.AddShell(6);
            // The stored shell 7 plus 8 and 6 make three, the limit, so a fourth throws.
            Assert.Throws<InvalidOperationException>(() => controller.AddShell(5));
            controller.RemoveShell(6);
            // Removing a shell that is not held throws ArgumentException, a different type from
            // the InvalidOperationException thrown at the limits.
            Assert.Throws<ArgumentException>(() => controller.RemoveShell(6));

            // The exposed loadout reflects every edit: ship 9 as core, characters in the order
            // they were added, skin 31 on the third, and shells 7 and 8.
            var exposed = controller.___TemporarilyExposedLoadout___;
            Assert.Equal(9UL, exposed.Core.TemplateId);
            Assert.Equal(new ulong[] { 1, 2, 3 }, exposed.Characters.Select(c => c.TemplateId));
            Assert.Equal(31UL, exposed.Characters[2].SkinId);
            Assert.Equal(new ulong[] { 7, 8 }, exposed.AetherShellIds);

            controller.AddCharacter(4);
            controller.AddCharacter(5);
            controller.AddCharacter(6);
            // With characters 1 to 6 present, a seventh goes over the limit.
            Assert.Throws<InvalidOperationException>(() => controller.AddCharacter(7));
            controller.RemoveCharacter(1);
            controller.RemoveCharacter(2);
            controller.RemoveCharacter(3);
            controller.RemoveCharacter(4);
            // Two characters remain, fewer than the three needed.
            Assert.False(controller.IsValid);
        }

        [Fact]
        public void InventoryMarksOnlyAFirstShellCopyAsUnseenAndReportsItsCurrentItems()
        {
            // The stored items hold item 1 and shell 50 twice, yet GetShell(50) below starts at
            // amount 1.
            var stored = new RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Inventory { Items = new List<ulong> { 1, 50, 50 } };
            var extractor = Fake<IUniqueItemMetadataExtractor>.Create();
            var controller = new ObservableInventoryController(stored, extractor.Object, new ulong[] { 50, 51 });
            IInventoryController inventory = controller;

            Assert.Equal(1, controller.GetShell(50).Amount.Value);
            controller.AddShell(51, "reward");
            controller.AddShell(51, "reward");
            controller.AddShell(50, "reward");
            // Shell 51 is added twice and shell 50 once, but only 51 is listed as unseen, and only
            // once.
            Assert.Equal(new ulong[] { 51 }, controller.UnseenChanges);
            Assert.Equal(2, controller.GetShell(51).Amount.Value);

            inventory.AddItem(2);
            controller.RemoveItem(1);
            // Shell additions do not appear in Items, while AddItem and RemoveItem do. The stored
            // object's list is unchanged, so edits go to the controller's own list.
            Assert.Equal(new ulong[] { 50, 50, 2 }, inventory.Inventory.Items);
            Assert.Equal(new ulong[] { 1, 50, 50 }, stored.Items);
        }
    }
}
