using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Mission
{
    /// <summary>
    /// Puts a loadout together step by step: the core, the characters in the order they are added
    /// and the aether shell (master skill) ids, repeats kept. Build hands out the loadout built so
    /// far.
    /// </summary>
    public class LoadoutBuilder
    {
        private readonly Loadout mLoadout = new Loadout();

        /// <summary>
        /// A second call replaces the core set before.
        /// </summary>
        public LoadoutBuilder WithCore(ulong templateId, ulong skinId)
        {
            mLoadout.Core = new LoadoutAgent {TemplateId = templateId, SkinId = skinId};
            return this;
        }

        public LoadoutBuilder AddAgent(ulong templateId, ulong skinId)
        {
            mLoadout.Characters.Add(new LoadoutAgent {TemplateId = templateId, SkinId = skinId});
            return this;
        }

        public LoadoutBuilder AddMasterSkillId(ulong masterSkillId)
        {
            mLoadout.AetherShellIds.Add(masterSkillId);
            return this;
        }

        public Loadout Build()
        {
            return mLoadout;
        }
    }
}
