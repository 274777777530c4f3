/*
 * Serializable data for a battle objective: a prefab, its stored path, and a list of states. Each
 * state has a text id, a style, status value ids and visibility flags. Copy builds a new
 * definition whose state list holds fresh State copies, so changing the copy's states or their id
 * lists leaves the source untouched. The prefab and style assets stay shared references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.MissionEnd
{
    [Serializable]
    public class BattleObjectiveDefinition
    {
        public string InternalName;
        public GameObject ObjectivePrefab;

        [HideInInspector] public string ObjectivePrefabPath = "";

        public List<State> States = new List<State>();

        [Serializable]
        public class State
        {
            public int Id;
            public string TextId;
            public BattleObjectiveStyle Style;
            public List<int> StatusValueIds = new List<int>();
            public bool IsInitialState;
            public bool Visiblity = true;

            [HideInInspector] public string StylePath = "";

            public State Copy()
            {
                // StatusValueIds gets a new list with the same ids, while a null list stays null.
                // Style is a shared asset reference, not a duplicate.
                return new State
                {
                    Id = Id,
                    Visiblity = Visiblity,
                    TextId = TextId,
                    Style = Style,
                    StatusValueIds = StatusValueIds?.ToList(),
                    IsInitialState = IsInitialState,
                    StylePath = StylePath
                };
            }
        }

        public BattleObjectiveDefinition Copy()
        {
            return new BattleObjectiveDefinition
                   {
                       InternalName = InternalName,
                       ObjectivePrefab = ObjectivePrefab,
                       ObjectivePrefabPath = ObjectivePrefabPath,
                       States = States.Select(s => s.Copy()).ToList()
                   };
        }
    }
}
