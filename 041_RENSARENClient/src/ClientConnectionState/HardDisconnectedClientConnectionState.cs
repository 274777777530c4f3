/*
 * Final state after a permanent disconnect: entry picks a localized message, notifies the
 * dispatcher's observers and has the owner raise OnHardDisconnected. A reason containing "101", as
 * FirstConnectionClientConnectionState writes for a version mismatch, selects the old-client text;
 * every other reason, including the empty one from the reason-less constructor, selects the
 * connection-lost text. IsConnected is always false here.
 */
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Core.Compability.Timing;

namespace RENSAREN.Client.ClientConnectionState
{
	internal sealed class HardDisconnectedClientConnectionState : AClientConnectionState
	{
		private readonly IStateMachineInternals mStateOwner;
		private readonly string mDisconnectReason = string.Empty;

		public HardDisconnectedClientConnectionState([NotNull] IStateMachineInternals stateOwner, [NotNull] StateFactory stateFactory)
			: base(stateOwner, stateFactory)
		{
			mStateOwner = stateOwner;
		}

		public HardDisconnectedClientConnectionState([NotNull] IStateMachineInternals stateOwner, [NotNull] StateFactory stateFactory, string reason)
			: this(stateOwner, stateFactory)
		{
            mDisconnectReason = reason;
        }

		public override void OnStateEntered()
		{
            string text = (mDisconnectReason.Contains("101")) ? "OkDialogue_OldClient" : "OkDialogue_ConnectionLostMessage";
            string reason = LocalizationManager.Instance.TranslateText(text);
             StateOwner.Dispatcher.OnPermanentDisconnect(reason);
             mStateOwner.CallHardDisconnect();
        }
		
		public override bool IsConnected
		{
			get
			{
				return false;
			}
		}
	}
}
