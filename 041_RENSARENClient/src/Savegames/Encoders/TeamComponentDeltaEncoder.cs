/*
 * Saves a TeamComponent as only the integer ID of its team. On load, it rebinds the component to
 * the team with that ID during deferred resolution. The team is looked up through the
 * TeamInfoComponent on entity 0 of the entity system, and the entity is then added to that team's
 * membership. IsSupportedMember accepts only the Team member typed as Team.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using System;
using System.Reflection;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class TeamComponentDeltaEncoder : AComponentDeltaEncoder<TeamComponent>
    {
        private const string TEAMID_FIELD = "Id";

        public override SavedObject Save(Entity entity, ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, TeamComponent instance, TeamComponent template)
        {
            SavedObject result = valueFactory.CreateObject();
            // Team must be set when saving, because reading ID from a null Team throws
            // NullReferenceException.
            result.Store(TEAMID_FIELD, valueFactory.CreateInt(instance.Team.ID));
            return result;

        }

        public override void Load(MetaSystemsContext metaSystemsContext, Entity entity, ISavegameLoadUtilities utilities, TeamComponent instance, LoadedObject loadedObject)
        {
            int loadedTeamId;
            if (!loadedObject.TryGet(TEAMID_FIELD, out loadedTeamId))
            {
                throw new LoadGameException($"{nameof(TeamComponentDeltaEncoder)}.{nameof(Load)}: Missing field '{nameof(TEAMID_FIELD)}'");
            }

            // The lookup is deferred, so it runs against the load context available at resolution
            // time rather than while this component is read.
            utilities.ResolveLater(u =>
            {
              // This assumes the entity at index 0 carries the TeamInfoComponent, whose indexer
              // maps the saved team id to a team.
              TeamInfoComponent teamInfoHolder = u.CurrentLoadGameContext.MetaSystemsContext.EntitySystem[0].GetComponent<TeamInfoComponent>();
              // UpdateTeam must come first, because the following Add goes through instance.Team,
              // which is the team just assigned.
              instance.UpdateTeam(teamInfoHolder[loadedTeamId]);
              //Do internal registration to team.
              instance.Team.Add(entity);
            });
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            // There is no base fallback, so every member other than Team is reported unsupported.
            if (CheckAllowedMembers<TeamComponent>(memberInfo, new AllowedMember(nameof(TeamComponent.Team), typeof(Team))))
            {
                return DeltaEncoderSupportedMemberResult.Success;
            }
            return CreateNotSupportedMemberResult(memberInfo, memberType);
        }
    }
}
