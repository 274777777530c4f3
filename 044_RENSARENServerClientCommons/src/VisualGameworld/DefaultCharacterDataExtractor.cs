/*
 * Turns every character agent template in the static data into a presentation record. Each record
 * combines gameplay values read from the template with display data looked up under the template's
 * id. ExtractCharacters maps the templates through Extract. Extract resolves the template's skills
 * with the injected skill extractor, then picks the default, super and ulti skills out of that
 * resolved list. Nothing is cached, so every enumeration builds the records again.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

#endregion

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    /// <summary>
    /// The presentation data extractor for characters.
    /// </summary>
    public class DefaultCharacterDataExtractor : ICharacterDataExtractor
    {
        #region Fields

        /// <summary>
        /// Source for both the character templates and the presentation, skin, thank-you and
        /// tutorial lookups.
        /// </summary>
        private readonly IStaticData mStaticData;
        /// <summary>
        /// Used only to resolve each template's skills; DataExtractors passes in its own skill
        /// extractor here.
        /// </summary>
        private readonly ISkillDataExtractor mSkillDataExtractor;

        #endregion

        #region Constructor

        public DefaultCharacterDataExtractor(IStaticData staticData, ISkillDataExtractor skillDataExtractor)
        {
            mStaticData = staticData;
            mSkillDataExtractor = skillDataExtractor;
        }

        #endregion

        #region ICharacterDataExtractor interface implementation

        /// <summary>
        /// Select is deferred, so each enumeration of the result runs Extract again for every
        /// template and yields new record objects.
        /// </summary>
        public IEnumerable<ICharacterData> ExtractCharacters()
        {
            return mStaticData.AgentData.CharacterAgentTemplates.Select(Extract);
        }

        #endregion

        /// <summary>
        /// Extracts the CharacterData from the agent template.
        /// </summary>
        /// <returns>The Extracted CharacterData.</returns>
        private ICharacterData Extract(ServerClientCommons.Interfaces.GameLogic.AgentTemplate agentTemplate)
        {
            // The presentation entry is keyed by the template id cast to int, so template and
            // presentation data must share the same id.
            var presentationData = mStaticData.PresentationData.Agents((int) agentTemplate.Id);

            // Skills are resolved once and reused below, both for Skills and for the three
            // special-skill lookups.
            var skills = agentTemplate.ResolveSkills(mSkillDataExtractor);

            // DefaultSkill, SuperSkill and UltiSkill are matched by id within the resolved skills,
            // and FirstOrDefault leaves them null when that id is not among them.
            // IsAvailableInTutorial is true only when the tutorial inventory items contain the
            // template id. ThankYouData, DefaultSkin and each entry of Skins are resolved through
            // further PresentationData lookups keyed by ids in the presentation entry, and ToArray
            // builds the skin array at once.
            return new CharacterData
                       {
                           Id = agentTemplate.Id,
                           InternalName = presentationData.InternalName,
                           DisplayName = presentationData.DisplayName,
                           IsAvailable = agentTemplate.IsAvailable,
                           Description = presentationData.Description,
                           LongDescription = presentationData.LongDescription,
                           Icon = presentationData.Icon,
                           IconViews = presentationData.IconViews,
                           Hitpoints = agentTemplate.GetHitpoints(),
                           MovementRange = agentTemplate.GetMovementRange(),
                           MaxAether = agentTemplate.GetMaxAether(),
                           InitialAether = agentTemplate.GetInitialAether(),
                           Skills = skills,
                           VisualizationData = presentationData.GetVisualizationData(),
                           Faction = presentationData.GetFactionData(),
                           Statement = presentationData.Statement,
                           Role = presentationData.Role,
                           RotationWelcomeTitle = presentationData.RotationWelcomeTitle,
                           RotationWelcomeDescription = presentationData.RotationWelcomeDescription,
                           RotationDismissalTitle = presentationData.RotationDismissalTitle,
                           RotationDismissalDescription = presentationData.RotationDismissalDescription,
                           RotationDismissalKickButtonText = presentationData.RotationDismissalKickButtonText,
                           ThankYouData = mStaticData.PresentationData.ThankYou(presentationData.ThankYouData),
                           DefaultSkill = skills.FirstOrDefault(s => s.Id == agentTemplate.DefaultSkill),
                           SuperSkill = skills.FirstOrDefault(s => s.Id == agentTemplate.SuperSkill),
                           UltiSkill = skills.FirstOrDefault(s => s.Id == agentTemplate.UltiSkill),
                           IsAvailableInTutorial = mStaticData.Globals.TutorialInventory.Items.ContainsAotCompatible(agentTemplate.Id),
                           ScoreIds = presentationData.ScoreIds,
                           DefaultSkin = mStaticData.PresentationData.Skins(presentationData.DefaultSkin),
                           RoleDescription = presentationData.RoleDescription,
                           HealthStrength = presentationData.HealthStrength,
                           DamageStrength = presentationData.DamageStrength,
                           MovementStrength = presentationData.MovementStrength,
                           Skins = presentationData.SkinIds.Select(mStaticData.PresentationData.Skins).ToArray(),
                           BackgroundTexture = presentationData.BackgroundTexture,
                           SkinLockText = presentationData.SkinLockText,
                           CardFrameTexture = presentationData.CardFrameTexture
                       };
        }
    }
}
