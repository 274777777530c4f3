/*
 * Builds a presentation record for every core agent template, much like character records but
 * without skills, movement range or rotation texts. Extract joins each template with the
 * presentation entry stored under its id. Results are produced lazily and rebuilt on each
 * enumeration.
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
    /// The presentation data extractor for cores.
    /// </summary>
    public class DefaultCoreDataExtractor : ICoreDataExtractor
    {
        #region Fields

        /// <summary>
        /// Source for the core templates and for the presentation, skin, thank-you and tutorial
        /// lookups.
        /// </summary>
        private readonly IStaticData mStaticData;

        #endregion

        #region Constructor

        public DefaultCoreDataExtractor(IStaticData staticData)
        {
            mStaticData = staticData;
        }

        #endregion

        #region ICoreDataExtractor interface implementation

        /// <summary>
        /// Gets a list of all Player Core cards.
        /// </summary>
        public IEnumerable<ICoreData> ExtractAllCores()
        {
            // Deferred through Select, so every enumeration calls Extract again and returns new
            // CoreData objects.
            return mStaticData.AgentData.CoreAgentTemplates.Select(Extract);
        }

        #endregion

        /// <summary>
        /// Gets a Core card.
        /// </summary>
        /// <param name="agentTemplate">The card to create the Core from.</param>
        private ICoreData Extract(ServerClientCommons.Interfaces.GameLogic.AgentTemplate agentTemplate)
        {
            // Looked up by the template id cast to int, the same keying the character extractor
            // uses.
            var presentationData = mStaticData.PresentationData.Agents((int) agentTemplate.Id);

            // InternalName, AICaptainName and AICaptainAvatar come from the template, not the
            // presentation entry, while DisplayName and the texts come from the presentation
            // entry. IsAvailableInTutorial is true only when the tutorial inventory contains this
            // template id. Skins maps every skin id through PresentationData.Skins and is built
            // immediately by ToArray.
            return new CoreData
                       {
                           Id = agentTemplate.Id,
                           DisplayName = presentationData.DisplayName,
                           InternalName = agentTemplate.InternalName,
                           AICaptainName = agentTemplate.AICaptainName,
                           AICaptainAvatar = agentTemplate.AICaptainAvatar,
                           IsAvailable = agentTemplate.IsAvailable,
                           Description = presentationData.Description,
                           Icon = presentationData.Icon,
                           IconViews = presentationData.IconViews,
                           Hitpoints = agentTemplate.GetHitpoints(),
                           MaxAether = agentTemplate.GetMaxAether(),
                           InitialAether = agentTemplate.GetInitialAether(),
                           VisualizationData = presentationData.GetVisualizationData(),
                           Faction = presentationData.GetFactionData(),
                           Statement = presentationData.Statement,
                           Role = presentationData.Role,
                           RoleDescription = presentationData.RoleDescription,
                           LongDescription = presentationData.LongDescription,
                           ThankYouData = mStaticData.PresentationData.ThankYou(presentationData.ThankYouData),
                           IsAvailableInTutorial = mStaticData.Globals.TutorialInventory.Items.ContainsAotCompatible(agentTemplate.Id),
                           DefaultSkin = mStaticData.PresentationData.Skins(presentationData.DefaultSkin),
                           HealthStrength = presentationData.HealthStrength,
                           Skins = presentationData.SkinIds.Select(mStaticData.PresentationData.Skins).ToArray(),
                           BackgroundTexture = presentationData.BackgroundTexture,
                           SkinLockText = presentationData.SkinLockText,
                           CardFrameTexture = presentationData.CardFrameTexture
                       };
        }
    }
}
