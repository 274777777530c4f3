/*
 * Holds a list of audio parameters together with an ordering value. Components compare by
 * OrderToApply, lowest first, and Instantiate makes a fresh copy from a template component. The
 * parameterless constructor starts with an empty parameter list.
 */
using Dalvevio.Audio.Parameters;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Audio
{
    [fsIgnoreIEnumberable]
    public class ActiveAudioParametersComponent : IInstantiableComponent, IComparable<ActiveAudioParametersComponent>
    {
        [UsedImplicitly]
        public ActiveAudioParametersComponent()
        {
            Parameters = new AudioParameterList();
        }

        /// <summary>
        /// Copy used by Instantiate. OrderToApply is taken from the template,
        /// and the parameter list is rebuilt from the template's list.
        /// </summary>
        private ActiveAudioParametersComponent(ActiveAudioParametersComponent template)
        {
            OrderToApply = template.OrderToApply;
            Parameters = new AudioParameterList(template.Parameters);
        }

        [IgnoreInSavegame]
        [fsProperty]
        public AudioParameterList Parameters;

        /// <summary>
        /// Defaults to 1; lower values sort first under CompareTo.
        /// </summary>
        [IgnoreInSavegame]
        public int OrderToApply = 1;

        /// <summary>
        /// Sorts ascending by OrderToApply; the same instance compares as 0 and any instance sorts
        /// after null. Example: orders 1 and 3 give a negative value, and two different instances
        /// with equal orders compare as 0.
        /// </summary>
        public int CompareTo(ActiveAudioParametersComponent other)
        {
            if (ReferenceEquals(this, other))
                return 0;
            if (other == null)
                return 1;

            return OrderToApply.CompareTo(other.OrderToApply);
        }

        /// <summary>
        /// Each call yields a new component, so replacing or editing its Parameters list does not
        /// affect this template's list instance.
        /// </summary>
        public object Instantiate()
        {
            return new ActiveAudioParametersComponent(this);
        }
    }
}
