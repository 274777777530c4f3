/*
 * Saves and restores a team info component as complete state, not as a field-by-field delta. Save
 * writes a list of team ids plus one relationship entry for every ordered pair of teams. Load
 * rebuilds the teams first and then reapplies each relationship. Any missing or malformed entry
 * during loading throws a LoadGameException that names the method and the field. IsSupportedMember
 * reports only the component's team list and relationship dictionary as supported.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class TeamInfoComponentDeltaEncoder : AComponentDeltaEncoder<TeamInfoComponent>
    {
        /// <summary>
        /// Keys inside the saved object; Save and Load must use the same strings, or earlier
        /// savegames can no longer be loaded.
        /// </summary>
        private const string TEAMS_FIELD = "Teams";
        private const string TEAMID_FIELD = "Id";
        private const string RELATIONSHIPS_FIELD = "Relationships";
        private const string TEAMA_FIELD = "A";
        private const string TEAMB_FIELD = "B";
        private const string RELATIONSHIP_FIELD = "Relationship";

        public override SavedObject Save(Entity entity, ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, TeamInfoComponent instance, TeamInfoComponent template)
        {
            var relationShips = valueFactory.CreateArray();
            // Loops over all ordered pairs, including each team with itself. With 3 teams this
            // stores 9 entries, each holding both ids and the relationship's InternalName.
            foreach (var teamA in instance)
            {
                foreach (var teamB in instance)
                {
                    var relationShip = instance.GetRelationship(teamA.ID, teamB.ID);

                    var savedObject = valueFactory.CreateObject();
                    savedObject.Store(TEAMA_FIELD, valueFactory.CreateInt(teamA.ID));
                    savedObject.Store(TEAMB_FIELD, valueFactory.CreateInt(teamB.ID));
                    savedObject.Store(RELATIONSHIP_FIELD, valueFactory.CreateString(relationShip.InternalName));
                    relationShips.Add(savedObject);
                }
            }

            // Teams are saved by id alone; no other team data goes into the savegame.
            var teams = valueFactory.CreateArray();
            foreach (var team in instance)
            {
                var savedObject = valueFactory.CreateObject();
                savedObject.Store(TEAMID_FIELD, valueFactory.CreateInt(team.ID));
                teams.Add(savedObject);
            }

            // The root object holds the two arrays under the Relationships and Teams keys.
            var savedRoot = valueFactory.CreateObject();
            savedRoot.Store(RELATIONSHIPS_FIELD, relationShips);
            savedRoot.Store(TEAMS_FIELD, teams);
            return savedRoot;
        }

        public override void Load(MetaSystemsContext metaSystemsContext, Entity entity, ISavegameLoadUtilities utilities, TeamInfoComponent instance, LoadedObject loadedObject)
        {
            // Teams are rebuilt first, so relationships are applied to a component that already
            // holds the saved teams.
            LoadTeams(instance, loadedObject);
            LoadRelationships(instance, loadedObject);
        }

        private void LoadTeams(TeamInfoComponent instance, LoadedObject loadedObject)
        {
            LoadedArray teamsLoaded;
            if (!loadedObject.TryGet(TEAMS_FIELD, out teamsLoaded))
                throw new LoadGameException(string.Format("{0}.{1}: '{2}' is missing", "TeamInfoComponentDeltaEncoder", "LoadTeams", TEAMS_FIELD));

            foreach (var teamValue in teamsLoaded)
            {
                LoadedObject team;
                if (!teamValue.TryCast(out team))
                    throw new LoadGameException(string.Format("{0}.{1}: entry in '{2} is not an object!", "TeamInfoComponentDeltaEncoder", "LoadTeams", TEAMS_FIELD));

                int teamId;
                if(!team.TryGet(TEAMID_FIELD, out teamId))
                    throw new LoadGameException(string.Format("{0}.{1}: '{2}' is missing", "TeamInfoComponentDeltaEncoder", "LoadTeams", TEAMID_FIELD));

                // Each team is rebuilt from its id through TeamBuilder and appended to the
                // component, in save order.
                var newTeam = new TeamBuilder().SetTeamId(teamId).Build();
                instance.Add(newTeam);
            }
        }
        
        private void LoadRelationships(TeamInfoComponent instance, LoadedObject loadedObject)
        {
            LoadedArray relationships;
            if( !loadedObject.TryGet(RELATIONSHIPS_FIELD, out relationships))
                throw new LoadGameException(string.Format("{0}.{1}: {2} is missing!", "TeamInfoComponentDeltaEncoder", "LoadRelationships", RELATIONSHIPS_FIELD));

            foreach (var entry in relationships)
            {
                LoadedObject relationship;
                if (!entry.TryCast(out relationship))
                    throw new LoadGameException(string.Format("{0}.{1}: {2} entry is not an {3}!", "TeamInfoComponentDeltaEncoder", "LoadRelationships", RELATIONSHIPS_FIELD, "LoadedObject"));
                
                int teamA;
                if(!relationship.TryGet(TEAMA_FIELD, out teamA))
                    throw new LoadGameException(string.Format("{0}.{1}: {2} is missing!", "TeamInfoComponentDeltaEncoder", "LoadRelationships", TEAMA_FIELD));

                int teamB;
                if (!relationship.TryGet(TEAMB_FIELD, out teamB))
                    throw new LoadGameException(string.Format("{0}.{1}: {2} is missing!", "TeamInfoComponentDeltaEncoder", "LoadRelationships", TEAMB_FIELD));

                string relationshipInternalName;
                if(!relationship.TryGet(RELATIONSHIP_FIELD, out relationshipInternalName))
                    throw new LoadGameException(string.Format("{0}.{1}: {2} is missing!", "TeamInfoComponentDeltaEncoder", "LoadRelationships", RELATIONSHIP_FIELD));

                // Relationships are stored by InternalName and mapped back by searching
                // Relationship.All; a name with no match aborts loading.
                var typedRelationship = Relationship.All.FirstOrDefault(r => r.InternalName == relationshipInternalName);
                if(typedRelationship == null)
                    throw new LoadGameException(string.Format("{0}.{1}: relationship '{2}' unkown!", "TeamInfoComponentDeltaEncoder", "LoadRelationships", relationshipInternalName));

                // Entries are applied one by one in saved order, so a later entry for the same A/B
                // pair replaces an earlier one.
                instance.SetRelationship(teamA, teamB, typedRelationship);
            }
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, System.Type memberType)
        {
            // A member must match both the private field name and its exact type; any other member
            // is reported as unsupported.
            if (CheckAllowedMembers<TeamInfoComponent>(memberInfo,
                new AllowedMember(
                    name: "mFriendFoeRelations",
                    type: typeof(Dictionary<int, Dictionary<int, Relationship>>)),
                new AllowedMember(
                    name: "mTeams",
                    type:typeof(List<Team>))))
            {
                return DeltaEncoderSupportedMemberResult.Success;
            }
            return CreateNotSupportedMemberResult(memberInfo, memberType);
        }
    }
}
