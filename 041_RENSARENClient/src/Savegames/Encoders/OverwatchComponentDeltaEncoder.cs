/*
 * Saves and restores an OverwatchComponent's OverwatchArea as an array of grid positions and
 * passes every other member to the base encoder. Diff writes each position of the area, and
 * ApplyLoadedMember rebuilds a HashSet from the saved array. IsSupportedMember reports the area as
 * supported when CheckAllowedMembers accepts it with the type IEnumerable<IntVector2D>.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class OverwatchComponentDeltaEncoder : DefaultComponentDeltaEncoder<OverwatchComponent>
    {
        /// <summary>
        /// The template is not compared here: the full area is written, one saved vector per
        /// position, in the order the area enumerates them.
        /// </summary>
        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities,
                                            OverwatchComponent instance, OverwatchComponent template,
                                            string fieldName, Type valueType, object instanceValue)
        {
            if(fieldName == "OverwatchArea")
            {
                SavedArray overwatchArea = valueFactory.CreateArray();
                foreach(IntVector2D position in instance.OverwatchArea)
                {
                    overwatchArea.Add(CreateSavedIntVector2D(valueFactory, position));
                }
                return overwatchArea;
            }

            return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
        }

        /// <summary>
        /// Returns false if the value is not an array or if any element fails LoadIntVector2D. The
        /// area is assigned only after all elements load, so a failure leaves the instance's
        /// previous area in place.
        /// </summary>
        protected override bool ApplyLoadedMember(OverwatchComponent instance, Action<object> setValue, Func<object> getValue,
                                                  string fieldName, Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            if(fieldName == "OverwatchArea")
            {
                LoadedArray overwatchArea;
                if(!loadedValue.TryCast(out overwatchArea))
                {
                    return false;
                }
                // A HashSet collapses duplicate positions and makes saved order irrelevant; for
                // example, a saved [(1,2),(1,2),(3,4)] loads as two positions.
                HashSet<IntVector2D> positions = new HashSet<IntVector2D>();
                foreach(LoadedValue value in overwatchArea)
                {
                    IntVector2D position;
                    if(!LoadIntVector2D(value, out position))
                    {
                        return false;
                    }
                    positions.Add(position);
                }
                // The new set replaces the whole area instead of adding to it, so OverwatchArea
                // must accept a HashSet<IntVector2D>.
                instance.OverwatchArea = positions;
                return true;
            }

            return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            // On a match this returns Success directly; for any other member the base encoder
            // decides.
            if(this.CheckAllowedMembers<OverwatchComponent>(memberInfo, new AllowedMember("OverwatchArea", typeof(IEnumerable<IntVector2D>))))
            {
                return DeltaEncoderSupportedMemberResult.Success;
            }

            return base.IsSupportedMember(templateStorage, memberInfo, memberType);
        }
    }
}
