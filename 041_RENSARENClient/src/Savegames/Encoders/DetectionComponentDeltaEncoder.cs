/*
 * Saves and restores a DetectionComponent's two lists of visibility changes by hand, and leaves
 * every other member to the DefaultComponentDeltaEncoder base. Diff turns each VisibilityData
 * entry of NearVisibilityChanges or FarVisibilityChanges into a saved object with five keys.
 * ApplyLoadedMember reads objects with the same keys back into new entries, and IsSupportedMember
 * declares both lists as handled members. The key strings used when saving, when loading and in
 * the supported-member checks must stay identical, or a save written by Diff cannot be read back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Math;
using Entity = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class DetectionComponentDeltaEncoder : DefaultComponentDeltaEncoder<DetectionComponent>
    {
        /// <summary>
        /// The template is not consulted for the two visibility lists: the whole list is written
        /// every time, so an empty list still produces an empty saved array rather than being
        /// skipped. Any other field name falls through to the base Diff.
        /// </summary>
        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities,
                                            DetectionComponent instance, DetectionComponent template,
                                            string fieldName, Type valueType, object instanceValue)
        {
            switch(fieldName)
            {
            case NEARRANGES:
            {
                SavedArray visibilityChanges = valueFactory.CreateArray();
                foreach(DetectionComponent.VisibilityData visibilityData in instance.NearVisibilityChanges)
                {
                    SavedObject visibility = valueFactory.CreateObject();
                    visibility.Store("Position", CreateSavedIntVector2D(valueFactory, visibilityData.Position));
                    // The entity goes through the generic CreateSavedValue with the declared type
                    // Entity, which matches the ResolveReference<Entity> call that reads it back
                    // in ApplyLoadedMember.
                    visibility.Store("Entity", CreateSavedValue(valueFactory, utilities, typeof(Entity), visibilityData.Entity));
                    visibility.Store("BecameNearVisible", valueFactory.CreateBool(visibilityData.BecameNearVisible));
                    visibility.Store("BecameFarVisible", valueFactory.CreateBool(visibilityData.BecameFarVisible));
                    visibility.Store("PerceptionUpdateIndex", valueFactory.CreateInt(visibilityData.PerceptionUpdateIndex));
                    visibilityChanges.Add(visibility);
                }
                return visibilityChanges;
            }

            // This branch matches the near branch except for the source list, so any change to the
            // entry layout has to be made in both branches and in both loading branches.
            case FARRANGES:
            {
                SavedArray visibilityChanges = valueFactory.CreateArray();
                foreach(DetectionComponent.VisibilityData visibilityData in instance.FarVisibilityChanges)
                {
                    SavedObject visibility = valueFactory.CreateObject();
                    visibility.Store("Position", CreateSavedIntVector2D(valueFactory, visibilityData.Position));
                    visibility.Store("Entity", CreateSavedValue(valueFactory, utilities, typeof(Entity), visibilityData.Entity));
                    visibility.Store("BecameNearVisible", valueFactory.CreateBool(visibilityData.BecameNearVisible));
                    visibility.Store("BecameFarVisible", valueFactory.CreateBool(visibilityData.BecameFarVisible));
                    visibility.Store("PerceptionUpdateIndex", valueFactory.CreateInt(visibilityData.PerceptionUpdateIndex));
                    visibilityChanges.Add(visibility);
                }
                return visibilityChanges;
            }

            }

            return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
        }

        /// <summary>
        /// Both visibility lists return true, so the base never applies them as well, and setValue
        /// is not used. Each loaded entry is appended to the list the instance already holds. A
        /// value that is not an array, or an entry that is not an object, throws LoadGameException
        /// through ToArray and ToObject.
        /// </summary>
        protected override bool ApplyLoadedMember(DetectionComponent instance, Action<object> setValue, Func<object> getValue,
                                                  string fieldName, Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            switch(fieldName)
            {
            case NEARRANGES:
            {
                LoadedArray visibilityChanges = loadedValue.ToArray();
                foreach(LoadedValue value in visibilityChanges)
                {
                    LoadedObject visibility = value.ToObject();
                    DetectionComponent.VisibilityData visibilityData = new DetectionComponent.VisibilityData();
                    IntVector2D position;
                    // GetObject throws LoadGameException if the Position key is missing or is not
                    // an object.
                    LoadIntVector2D(visibility.GetObject("Position"), out position);
                    visibilityData.Position = position;
                    // The entity is not returned directly: ResolveReference takes a callback that
                    // writes it into this entry's Entity field when invoked.
                    utilities.ResolveReference<Entity>(visibility.GetValue("Entity"), e => visibilityData.Entity = e);
                    visibility.GetValue("BecameNearVisible").TryCast(out visibilityData.BecameNearVisible);
                    visibility.GetValue("BecameFarVisible").TryCast(out visibilityData.BecameFarVisible);
                    // GetInt throws LoadGameException naming the field if PerceptionUpdateIndex is
                    // absent or is not an int.
                    visibilityData.PerceptionUpdateIndex = visibility.GetInt("PerceptionUpdateIndex");
                    instance.NearVisibilityChanges.Add(visibilityData);
                }
                return true;
            }

            case FARRANGES:
            {
                // Reads the same five keys as the near branch but appends to FarVisibilityChanges.
                LoadedArray visibilityChanges = loadedValue.ToArray();
                foreach(LoadedValue value in visibilityChanges)
                {
                    LoadedObject visibility = value.ToObject();
                    DetectionComponent.VisibilityData visibilityData = new DetectionComponent.VisibilityData();
                    IntVector2D position;
                    LoadIntVector2D(visibility.GetObject("Position"), out position);
                    visibilityData.Position = position;
                    utilities.ResolveReference<Entity>(visibility.GetValue("Entity"), e => visibilityData.Entity = e);
                    visibility.GetValue("BecameNearVisible").TryCast(out visibilityData.BecameNearVisible);
                    visibility.GetValue("BecameFarVisible").TryCast(out visibilityData.BecameFarVisible);
                    visibilityData.PerceptionUpdateIndex = visibility.GetInt("PerceptionUpdateIndex");
                    instance.FarVisibilityChanges.Add(visibilityData);
                }
                return true;
            }
            }

            return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
        }

        /// <summary>
        /// Each list member must be a List&lt;VisibilityData&gt;, and the members of VisibilityData
        /// it handles are named. The &amp; operator keeps the first failure, so a wrong list type
        /// is reported ahead of a member mismatch, and both checks still run because &amp; does not
        /// short-circuit.
        /// </summary>
        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            switch(memberInfo.Name)
            {
            case NEARRANGES:
                // These five names are the keys the Diff and ApplyLoadedMember branches write and
                // read, so keep them in step with those branches.
                return CheckMemberType(memberType, typeof(List<DetectionComponent.VisibilityData>))
                     & CheckHandledMembers(typeof(DetectionComponent.VisibilityData), "Position", "Entity", "BecameNearVisible", "BecameFarVisible", "PerceptionUpdateIndex");

            case FARRANGES:
                return CheckMemberType(memberType, typeof(List<DetectionComponent.VisibilityData>))
                     & CheckHandledMembers(typeof(DetectionComponent.VisibilityData), "Position", "Entity", "BecameNearVisible", "BecameFarVisible", "PerceptionUpdateIndex");
            }

            // Every member other than the two visibility lists is judged by the base encoder.
            return base.IsSupportedMember(templateStorage, memberInfo, memberType);
        }

        /// <summary>
        /// These are the member names that Diff and ApplyLoadedMember compare against fieldName and
        /// that IsSupportedMember compares against memberInfo.Name.
        /// </summary>
        private const string NEARRANGES = "NearVisibilityChanges";
        private const string FARRANGES  = "FarVisibilityChanges";
    }
}
