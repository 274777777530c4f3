/*
 * Extends the default delta encoding of a tile visibility component with custom handling for its
 * Modifications list. Saving writes each modification as an object holding its relative position,
 * height and add flag. Loading rebuilds the list from those objects. Once all properties are
 * loaded, each modification is replayed onto the component as a visibility tile. Every other field
 * goes through the default encoder.
 */
using System.Collections.Generic;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class TileVisibilityComponentDeltaEncoder : DefaultComponentDeltaEncoder<TileVisibilityComponent>
    {
        /// <summary>
        /// These names are also checked in IsSupportedMember, so they must match the field names on
        /// the component and on Modification.
        /// </summary>
        private const string MODIFICATIONS_NAME = "Modifications";
        private const string RELATIVE_POSITION_NAME = "RelativePosition";
        private const string HEIGHT_NAME = "Height";
        private const string DID_ADD_TILE_NAME = "DidAddTile";

        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, TileVisibilityComponent instance, TileVisibilityComponent template, string fieldName, System.Type valueType, object instanceValue)
        {
            // The whole list is written rather than a difference from the template; two
            // modifications produce an array of two objects.
            if (fieldName == MODIFICATIONS_NAME)
            {
                var modArray = valueFactory.CreateArray();
                foreach (var modification in instance.Modifications)
                {
                    var modificationObject = valueFactory.CreateObject();
                    modificationObject.Store(RELATIVE_POSITION_NAME, CreateSavedIntVector2D(valueFactory, modification.RelativePosition));
                    modificationObject.Store(HEIGHT_NAME, valueFactory.CreateFloat(modification.Height));
                    modificationObject.Store(DID_ADD_TILE_NAME, valueFactory.CreateBool(modification.DidAddTile));
                    modArray.Add(modificationObject);
                }
                return modArray;
            }
            // Every other field keeps the base class's diff against the template.
            return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
        }

        protected override bool ApplyLoadedMember(TileVisibilityComponent instance, System.Action<object> setValue, System.Func<object> getValue, string fieldName, System.Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            if (fieldName == MODIFICATIONS_NAME)
            {
                LoadedArray array;
                // A Modifications value that is not an array is rejected before the existing list
                // is touched.
                if (!loadedValue.TryCast(out array))
                {
                    return false;
                }
                // Clearing first makes the loaded list replace the instance's entries instead of
                // being appended to them.
                instance.Modifications.Clear();
                foreach (var child in array)
                {
                    LoadedObject modificationObject;
                    if (!child.TryCast(out modificationObject))
                    {
                        // Returning false here stops the loop; modifications already added before
                        // the malformed child stay in the list.
                        return false;
                    }
                    LoadedObject positionObject;
                    if (!modificationObject.TryGet(RELATIVE_POSITION_NAME, out positionObject))
                    {
                        return false;
                    }
                    IntVector2D relativePosition;
                    if (!LoadIntVector2D(positionObject, out relativePosition))
                    {
                        return false;
                    }
                    float height;
                    if (!modificationObject.TryGet(HEIGHT_NAME, out height))
                    {
                        return false;
                    }
                    bool didAddTile;
                    if (!modificationObject.TryGet(DID_ADD_TILE_NAME, out didAddTile))
                    {
                        return false;
                    }
                    instance.Modifications.Add(new TileVisibilityComponent.Modification(relativePosition, height, didAddTile));
                }
                // Returns true only after every child was read completely; any missing position,
                // height or flag returns false instead.
                return true;
            }
            // Fields other than Modifications go to the default loading logic.
            return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
        }

        protected override void OnAllPropertiesLoaded(MetaSystemsContext metaSystemsContext, Entity entity, TileVisibilityComponent instance, LoadedObject loadedObject, ISavegameLoadUtilities utilities)
        {
            // The base handling runs first. Then each restored modification becomes a
            // VisibilityTile with the same position and height and is set on the component, so the
            // tile state follows the loaded list.
            base.OnAllPropertiesLoaded(metaSystemsContext, entity, instance, loadedObject, utilities);
            foreach (var modification in instance.Modifications)
            {
                instance.SetTile(new VisibilityTile { RelativePosition = (SerializableIntVector2)modification.RelativePosition, Height = modification.Height });
            }
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, System.Type memberType)
        {
            // First checks Modifications as a list of Modification on the component, then the
            // three Modification fields by name and type; anything else falls back to the base
            // decision.
            if (CheckAllowedMembers<TileVisibilityComponent>(memberInfo, new AllowedMember(MODIFICATIONS_NAME, typeof(List<TileVisibilityComponent.Modification>))))
            {
                return DeltaEncoderSupportedMemberResult.Success;
            }
            if (CheckAllowedMembers<TileVisibilityComponent.Modification>(memberInfo, new AllowedMember(RELATIVE_POSITION_NAME, typeof(IntVector2D)), new AllowedMember(DID_ADD_TILE_NAME, typeof(bool)), new AllowedMember(HEIGHT_NAME, typeof(float))))
            {
                return DeltaEncoderSupportedMemberResult.Success;
            }
            return base.IsSupportedMember(templateStorage, memberInfo, memberType);
        }
    }
}
