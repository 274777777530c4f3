/*
 * Saves and loads the ActiveEffectTiles member of AreaOfEffectComponent, a dictionary from
 * IntVector2D tile positions to TileEffect values, and passes all other members to the
 * DefaultComponentDeltaEncoder base. Diff writes one object per entry, with "key" holding the
 * position and "value" holding the effect's CurrentLifeTime and LifeTime. ApplyLoadedMember reads
 * those pairs back into the component's own dictionary. IsSupportedMember ties the member to that
 * dictionary type and to the two TileEffect fields written here.
 */
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using System;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;

namespace RENSAREN.Client.Savegames.Encoders
{
    using TileEffect = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TileEffect;

    public class AreaOfEffectComponentDeltaEncoder : DefaultComponentDeltaEncoder<AreaOfEffectComponent>
    {
        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, AreaOfEffectComponent instance,
            AreaOfEffectComponent template, string fieldName, Type valueType, object instanceValue)
        {
            if (fieldName == "ActiveEffectTiles")
            {
                var tiles = valueFactory.CreateArray();
                foreach (var pair in instance.ActiveEffectTiles)
                {
                    var tile = valueFactory.CreateObject();
                    // The key is encoded by CreateSavedValue using its runtime type, and read back
                    // on load as an object through LoadIntVector2D.
                    tile.Store("key", CreateSavedValue(valueFactory, utilities, pair.Key.GetType(), pair.Key));
                    var savedTileEffect = valueFactory.CreateObject();
                    // An entry with CurrentLifeTime 2 and LifeTime 5 saves as an object whose key
                    // is the position and whose value is an object holding CurrentLifeTime 2 and
                    // LifeTime 5.
                    savedTileEffect.Store(nameof(TileEffect.CurrentLifeTime), valueFactory.CreateInt(pair.Value.CurrentLifeTime));
                    savedTileEffect.Store(nameof(TileEffect.LifeTime), valueFactory.CreateInt(pair.Value.LifeTime));
                    tile.Store("value", savedTileEffect);
                    tiles.Add(tile);
                }

                return tiles;
            }
            else
            {
                return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
            }
        }

        protected override bool ApplyLoadedMember(AreaOfEffectComponent instance, Action<object> setValue,
            Func<object> getValue, string fieldName, Type memberType, LoadedValue loadedValue,
            ISavegameLoadUtilities utilities)
        {
            // Entries are added to instance.ActiveEffectTiles directly and setValue is never
            // called, so loaded tiles go into whatever dictionary the component already holds.
            if (fieldName == "ActiveEffectTiles")
            {
                foreach (var loadedTile in loadedValue.ToArray())
                {
                    var loadedTileObject = loadedTile.ToObject();
                    LoadedObject loadedKey = loadedTileObject.GetObject("key");
                    LoadedObject loadedTileEffect = loadedTileObject.GetObject("value");

                    var tileEffect = new TileEffect
                    {
                        CurrentLifeTime = loadedTileEffect.GetInt(nameof(TileEffect.CurrentLifeTime)),
                        LifeTime = loadedTileEffect.GetInt(nameof(TileEffect.LifeTime))
                    };

                    IntVector2D position;
                    LoadIntVector2D(loadedKey, out position);

                    // Dictionary.Add throws if the position is already present, so a repeated key
                    // in the save, or a tile the dictionary already holds, ends the load with an
                    // exception.
                    instance.ActiveEffectTiles.Add(position, tileEffect);
                }

                // Returns true even for an empty array, which adds nothing to the dictionary.
                return true;
            }
            else
            {
                return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
            }
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            var name = memberInfo.Name;
            if (name == "ActiveEffectTiles")
            {
                // The member must be exactly Dictionary<IntVector2D, TileEffect>, and TileEffect
                // must be covered by the two lifetime fields that are saved above.
                return CheckMemberType(memberType, typeof(Dictionary<IntVector2D, TileEffect>)) & CheckHandledMembers(typeof(TileEffect), "CurrentLifeTime", "LifeTime");
            }
            else
            {
                return base.IsSupportedMember(templateStorage, memberInfo, memberType);
            }
        }
    }
}
