/*
 * Holds the bindable path of the player's master image, which starts empty and changes only when a
 * remote lookup resolves. SetMasterImage asks the lookup utility to set an image by ID and
 * publishes the returned path. RefreshMasterImage first fetches the account identity, then looks
 * up that identity's image data. A failure at any step is logged and leaves the current path
 * unchanged.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay.MasterImage;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public class ClientMasterImageViewModel : IClientMasterImageViewModel
	{
		private readonly IMasterImageRemoteLookupUtility mMasterImageRemoteLookupUtility;
		private readonly IAccountSystemCommunication mAccountSystemCommunication;
		private readonly ObservableString mMasterImagePathObservableString;
		private readonly int mDefaultMasterImageId;

		public IObservableValue<string> MasterImagePath
		{
			get
			{
				return mMasterImagePathObservableString;
			}
		}

		public ClientMasterImageViewModel(IMasterImageRemoteLookupUtility masterImageRemoteLookupUtility, IAccountSystemCommunication accountSystemCommunication, long defaultMasterImageId)
		{
			// The default ID is stored as an int and widened back to long when
			// SetDefaultMasterImage passes it on.
			mDefaultMasterImageId = (int)defaultMasterImageId;
			mMasterImageRemoteLookupUtility = masterImageRemoteLookupUtility;
			mAccountSystemCommunication = accountSystemCommunication;
			mMasterImagePathObservableString = new ObservableString(string.Empty);
		}
		
		public void SetDefaultMasterImage()
		{
			SetMasterImage(mDefaultMasterImageId);
		}

		public void SetMasterImage(long imageId)
		{
			var masterImagePromise = mMasterImageRemoteLookupUtility.SetMasterImage(imageId);
			// The path is read from the promise itself once it resolves.
			masterImagePromise.Then(p => mMasterImagePathObservableString.Value = masterImagePromise.Value);
			masterImagePromise.OnError(e => Logger.Error(e.Error.Message));
		}

		public void RefreshMasterImage()
		{
			mAccountSystemCommunication.GetIdentity().Then(
				identity =>
				{
					mMasterImageRemoteLookupUtility.GetDataFor(identity.Value).Then(
						imageData =>
						{
							mMasterImagePathObservableString.Value = imageData.Value.MasterImage;
						}).OnError(e => 
							Logger.Error("Master Image could not be set. error message: {0}", e.Value));
				}).OnError(e => Logger.Error("Master Image could not be set. error message: {0}", e.Value));
		}
	}
}
