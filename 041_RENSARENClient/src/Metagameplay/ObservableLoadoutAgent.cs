using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.Metagameplay
{
    /// <summary>
    /// A character or ship in the loadout. The skin id is held as int for the bindings; readers
    /// cast it back to ulong.
    /// </summary>
    public class ObservableLoadoutAgent : IObservableLoadoutAgent
    {
        private readonly ObservableInt mSkinId;

        public ulong TemplateId { get; private set; }

        public IObservableVariable<int> SkinId
        {
            get { return mSkinId; }
        }

        public ObservableLoadoutAgent(ulong templateId, ulong skinId)
        {
            TemplateId = templateId;
            mSkinId = new ObservableInt((int)skinId);
        }
    }
}
