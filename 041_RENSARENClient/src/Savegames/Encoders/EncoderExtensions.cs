/*
 * Defines the result returned by the supported-member checks, where a null or empty Reason means
 * success. It also adds a helper that checks a member meant to hold activity references. The &
 * operator combines several checks into one result that carries the first failure.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Core.Compatibility.Components;

namespace RENSAREN.Client.Savegames.Encoders
{
    public struct DeltaEncoderSupportedMemberResult
    {
        public readonly string Reason;
        /// <summary>
        /// Success is left at its default value, so its Reason is null and Succeeded is true.
        /// </summary>
        public static readonly DeltaEncoderSupportedMemberResult Success;

        public bool Succeeded { get { return String.IsNullOrEmpty(Reason); } }

        public DeltaEncoderSupportedMemberResult(string reason)
        {
            this.Reason = reason;
        }

        /// <summary>
        /// Returns the first failing operand, or a when both pass. For example, Success &amp; new
        /// DeltaEncoderSupportedMemberResult("bad type") yields the "bad type" result. Because this
        /// is a user-defined &amp;, both operands are always evaluated.
        /// </summary>
        public static DeltaEncoderSupportedMemberResult operator &(DeltaEncoderSupportedMemberResult a, DeltaEncoderSupportedMemberResult b)
        {
            if(!a.Succeeded)
            {
                return a;
            }
            if(!b.Succeeded)
            {
                return b;
            }
            return a;
        }
    }

    public static class EncoderExtensions
    {
        /// <summary>
        /// Requires memberType to be TMember and names the ActivityRef and context-entry members
        /// that LoadActivityRefs reads; any failing check makes the whole result fail.
        /// </summary>
        public static DeltaEncoderSupportedMemberResult CheckActivityRefsParameter<T,TMember>(this DefaultComponentDeltaEncoder<T> self, Type memberType) where T : class, IComponent
        {
            return self.CheckMemberType(memberType, typeof(TMember))
                   & self.CheckHandledMembers(typeof(ActivityRef), "ActivityId", "Context", "StringContext")
                   & self.CheckHandledMembers(typeof(TriggerActivityContextStringEntry), "Id", "Value")
                   & self.CheckHandledMembers(typeof(TriggerActivityContextFloatEntry), "Id", "Value");
        }
    }
}
