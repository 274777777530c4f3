/*
 * Writes and reads a BreadCrumbComponent as a whole object rather than member by member, storing
 * its BreadCrumbs list as an array. Each crumb in the array carries a graph node id string,
 * references to an Entity and a Target entity, and a float timestamp. Save builds that array and
 * stores it under "BreadCrumbs" in the object created for the component. Load walks the same
 * array, fails with LoadGameException on any missing or wrongly typed part, and appends the
 * rebuilt crumbs to the component's list. IsSupportedMember accepts only the BreadCrumbs property
 * together with the four crumb fields.
 */
using System.Reflection;

using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;

using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace RENSAREN.Client.Savegames.Encoders
{
    /// <summary>
    /// Implements save/load/ismember methods to encode breadcrumb component
    /// </summary>
    public class BreadCrumbComponentDeltaEncoder : AComponentDeltaEncoder<BreadCrumbComponent>
    {
        /// <summary>
        /// These keys for the four crumb fields are also passed to CheckHandledMembers as
        /// BreadCrumb member names, so each must match the member it stands for.
        /// </summary>
        private const string ENTITY_FIELD = "Entity";
        private const string TARGET_FIELD = "Target";
        private const string GRAPHNODEID_FIELD = "GraphNodeID";

        /// <summary>
        /// Serves both as the array key in the saved object and as the property name looked up in
        /// IsSupportedMember.
        /// </summary>
        private const string BREADCRUMBS_FIELD = "BreadCrumbs";
        private const string TIMESTAMP_FIELD = "TimeStamp";

        public override SavedObject Save(Entity entity, ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, BreadCrumbComponent instance, BreadCrumbComponent template)
        {
            var savedObject = valueFactory.CreateObject<BreadCrumbComponent>(instance);
            
            var jsonCrumbs = valueFactory.CreateArray();
            
            foreach (var breadCrumb in instance.BreadCrumbs)
            {
                var savedBreadCrumb = valueFactory.CreateObject();

                savedBreadCrumb.Store(GRAPHNODEID_FIELD, valueFactory.CreateString(breadCrumb.GraphNodeID));
                // Both entities are stored as references made by CreateReference, not as copies of
                // their data.
                savedBreadCrumb.Store(ENTITY_FIELD, valueFactory.CreateReference<Entity>(breadCrumb.Entity));
                savedBreadCrumb.Store(TARGET_FIELD, valueFactory.CreateReference<Entity>(breadCrumb.Target));
                savedBreadCrumb.Store(TIMESTAMP_FIELD, valueFactory.CreateFloat(breadCrumb.TimeStamp));

                jsonCrumbs.Add(savedBreadCrumb);
            }

            // The template is not consulted; the full list is written on every save.
            savedObject.Store(BREADCRUMBS_FIELD, jsonCrumbs);

            return savedObject;
        }

        public override void Load(MetaSystemsContext metaSystemsContext, Entity entity1, ISavegameLoadUtilities utilities, BreadCrumbComponent instance, LoadedObject loadedObject)
        {
            LoadedArray loadedArray;
            // A save without the BreadCrumbs key cannot be read, so the load stops with
            // LoadGameException instead of leaving the list unchanged.
            if (!loadedObject.TryGet(BREADCRUMBS_FIELD, out loadedArray))
            {
                throw new LoadGameException(string.Format("{0}.{1}: couldn't find '{2}' property", nameof(BreadCrumbComponentDeltaEncoder), "Load", BREADCRUMBS_FIELD));
            }

            foreach (var loadedCrumb in loadedArray)
            {
                LoadedObject jsonCrumb;

                // Every element must be an object; a single non-object element aborts the whole
                // load.
                if (!loadedCrumb.TryCast(out jsonCrumb))
                {
                    throw new LoadGameException(string.Format("{0}.{1}: Can't cast member of '{2}' fields", nameof(BreadCrumbComponentDeltaEncoder), "Load", BREADCRUMBS_FIELD));
                }

                string gId;
                if (!jsonCrumb.TryGet(GRAPHNODEID_FIELD, out gId))
                {
                    throw new LoadGameException(string.Format("{0}.{1}: Can't retrieve '{2}'", nameof(BreadCrumbComponentDeltaEncoder), "Load", GRAPHNODEID_FIELD));
                }

                LoadedValue refEntity;
                if (!jsonCrumb.TryGet(ENTITY_FIELD, out refEntity))
                {
                    throw new LoadGameException(string.Format("{0}.{1}: Can't retrieve '{2}'", nameof(BreadCrumbComponentDeltaEncoder), "Load", ENTITY_FIELD));
                }

                LoadedValue refTarget;
                if (!jsonCrumb.TryGet(TARGET_FIELD, out refTarget))
                {
                    throw new LoadGameException(string.Format("{0}.{1}: Can't retrieve '{2}'", nameof(BreadCrumbComponentDeltaEncoder), "Load", TARGET_FIELD));
                }

                float timestamp;
                if (!jsonCrumb.TryGet(TIMESTAMP_FIELD, out timestamp))
                {
                    throw new LoadGameException(string.Format("{0}.{1}: Can't retrieve '{2}'", nameof(BreadCrumbComponentDeltaEncoder), "Load", TIMESTAMP_FIELD));
                }

                var breadCrumb = new BreadCrumbComponent.BreadCrumb
                {
                    GraphNodeID = gId,
                    TimeStamp = timestamp
                };

                // The crumb is added with only GraphNodeID and TimeStamp set; Entity and Target
                // are assigned inside the callbacks passed to ResolveReference, not directly here.
                instance.BreadCrumbs.Add(breadCrumb);

                utilities.ResolveReference<Entity>(refEntity, (entity) =>
                {
                    breadCrumb.Entity = entity;
                });

                utilities.ResolveReference<Entity>(refTarget, (entity) =>
                {
                    breadCrumb.Target = entity;
                });
            }
            
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, System.Type memberType)
        {
            // Only the public BreadCrumbs property matches; any other member of the component is
            // reported as unsupported, as Save and Load handle nothing else.
            if (IsSameMemberInfo(memberInfo, typeof(BreadCrumbComponent).GetProperty(BREADCRUMBS_FIELD)))
            {
                return CheckHandledMembers(typeof(BreadCrumbComponent.BreadCrumb), ENTITY_FIELD, GRAPHNODEID_FIELD, TARGET_FIELD, TIMESTAMP_FIELD);
            }

            return CreateNotSupportedMemberResult(memberInfo, memberType);
        }
    }
}
