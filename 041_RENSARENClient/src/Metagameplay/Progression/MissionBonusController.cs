/*
 * Exposes the mission bonus reward's point threshold and its soft currency reward, and claims that
 * reward through the communication adapter. A successful claim subtracts the threshold from the
 * account's mission bonus points. A failed or errored claim settles the returned promise with an
 * exception and leaves the points unchanged.
 */
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MissionBonusReward;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.Client.Metagameplay.Progression
{
	public class MissionBonusController : IMissionBonusController
	{
		private readonly IMissionBonusReward mMissionBonusReward;
		private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunication;
		private IAccountMetaDataController mAccountMetaDataController;

		public MissionBonusController(
			IMissionBonusReward missionBonusReward,
			IMetaGameplayCommunicationAdapter metaGameplayCommunication,
			IAccountMetaDataController accountMetaDataController
		)
		{
			mAccountMetaDataController = accountMetaDataController;
			mMissionBonusReward = missionBonusReward;
			mMetaGameplayCommunication = metaGameplayCommunication;
		}

		public int AmountOfPointsNeeded
		{
			get
			{
				return mMissionBonusReward.AmountOfPointsNeeded;
			}
		}

		public ISoftCurrencyReward SoftCurrencyReward
		{
			get { return mMissionBonusReward.SoftCurrencyReward; }
		}

		public IPromise<Nothing> ClaimMissionBonusReward()
		{
			// Settled from the adapter callbacks: with an exception when the claim reports
			// failure, with the adapter's error when the request fails, or with Nothing after the
			// points are updated.
			var promise = new Promise<Nothing>();

			mMetaGameplayCommunication.ClaimMissionBonusShellPackage().
				Then(p =>
				{
					if (!p.Value.Success)
					{
						promise.Set(new System.Exception("CouldNotClaimMissionBonusReward"));
					}
					else
					{
						// For example, 130 points with a threshold of 100 leaves 30; no lower
						// bound is applied to the result.
						int points = mAccountMetaDataController.MissionBonusPoints - mMissionBonusReward.AmountOfPointsNeeded;
						mAccountMetaDataController.SetMissionBonusPoints(points);
						promise.Set(new Nothing());
					}
				}).
				OnError(p =>
					{
							promise.Set(p.Error);
					});

			return promise;
		}
	}
}
