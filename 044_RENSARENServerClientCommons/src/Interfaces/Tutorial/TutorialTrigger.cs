/*
 * Describes one tutorial trigger as plain data: a filter, the tutorial actions it lists, an
 * optional save point, an identifier and flags. All of these are settable properties and are
 * exposed for JSON serialization through a member map. Nothing here evaluates the filter or runs
 * the actions.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.DataMining.Interfaces;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;



namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
    public class TutorialTrigger : IJsonSerializableObject, IIdentifiable
    {
        private IFilter m_Filter;
        private List<ITutorialAction> m_TriggeredActions;
        private ulong? m_SavePoint;
        private ulong m_Id;
        private TutorialTriggerFlag m_Flags;

        public TutorialTrigger()
        {
            // Starts with an empty list so a new trigger has no actions rather than a null list,
            // though the setter can still replace it, even with null.
            TriggeredActions = new List<ITutorialAction>();
        }

        public IFilter Filter
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }
        public List<ITutorialAction> TriggeredActions
        {
            get { return m_TriggeredActions; }
            set { m_TriggeredActions = value; }
        }

        public ulong? SavePoint
        {
            get { return m_SavePoint; }
            set { m_SavePoint = value; }
        }

        public ulong Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public TutorialTriggerFlag Flags
        {
            get { return m_Flags; }
            set { m_Flags = value; }
        }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The action list is registered as a typed list with its accessor, while the other
            // four members are registered by name only, so renaming any of them means changing the
            // matching string here.
            return new MemberMapBuilder<TutorialTrigger>(this)
                .List<ITutorialAction>("TriggeredActions", o => o.TriggeredActions)
                .Property("SavePoint")
                .Property("Id")
                .Property("Filter")
                .Property("Flags")
                .Build();
        }
    }
}
