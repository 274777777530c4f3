/*
 * Saves and loads the BattleHints member of AIWorldMapHintRuntimeComponent as an array of small
 * objects, each holding a hint's Map and NodeId strings. Every other member goes to the
 * DefaultComponentDeltaEncoder base. Diff writes that array on save, and ApplyLoadedMember
 * rebuilds a new list from it on load. IsSupportedMember declares the member handled only when its
 * list type and the hint's Map and NodeId fields match what the other two methods read and write.
 */
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using System;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using System.Collections.Generic;
using RENSAREN.Client.Savegames.TemplateProviders;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class AiWorldMapHinRuntimeComponentDeltaEncoder : DefaultComponentDeltaEncoder<AIWorldMapHintRuntimeComponent>
    {
        protected override bool ApplyLoadedMember(AIWorldMapHintRuntimeComponent instance, Action<object> setValue, Func<object> getValue, string fieldName, Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            // BattleHints is rebuilt completely here, so the method returns true to tell the
            // caller the member is already set.
            if (fieldName == "BattleHints")
            {
                var battleHints = new List<AIWorldMapHintRuntimeComponent.BattleHint>();
                // A saved array of two objects yields a two-element list in the same order; an
                // empty array gives an empty list, not null.
                var loadedHints = loadedValue.ToArray();
                foreach (var loadedHint in loadedHints)
                {
                    var loadedHintObject = loadedHint.ToObject();
                    var hint = new AIWorldMapHintRuntimeComponent.BattleHint
                    {
                        Map = loadedHintObject.GetString("Map"),
                        NodeId = loadedHintObject.GetString("NodeId")
                    };
                    battleHints.Add(hint);
                }
                // The new list replaces the member through setValue; the list reachable through
                // getValue is not reused or cleared.
                setValue(battleHints);
                return true;
            }
            else
            {
                return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
            }
        }

        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, AIWorldMapHintRuntimeComponent instance, AIWorldMapHintRuntimeComponent template, string fieldName, Type valueType, object instanceValue)
        {
            if (fieldName == "BattleHints")
            {
                // The whole list is written on every save, with no comparison against the template
                // or instanceValue.
                var hints = valueFactory.CreateArray();
                foreach (var hint in instance.BattleHints)
                {
                    var savedHint = valueFactory.CreateObject();
                    savedHint.Store("Map", valueFactory.CreateString(hint.Map));
                    savedHint.Store("NodeId", valueFactory.CreateString(hint.NodeId));
                    hints.Add(savedHint);
                }
                return hints;
            }
            else
            {
                return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
            }
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            var name = memberInfo.Name;

            if (name == "BattleHints")
            {
                // A user-defined & evaluates both operands, so the list type check and the
                // Map/NodeId field check always run and their results are merged into one answer.
                return CheckMemberType(memberType, typeof(List<AIWorldMapHintRuntimeComponent.BattleHint>))
                    & CheckHandledMembers(typeof(AIWorldMapHintRuntimeComponent.BattleHint), "Map", "NodeId");
            }
            else
            {
                return base.IsSupportedMember(templateStorage, memberInfo, memberType);
            }
        }
    }
}
