/*
 * Serializable description of one function call: a GUID and function name, plus one argument whose
 * kind ValueType chooses among the string, int and bool value members.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    [Serializable]
    public class EditorTriggerActivityContextIdentifiableComponentFunctionCall
    {
        public enum ParameterType
        {
            String,
            Int,
            Bool
        };

        /// <summary>
        /// Nothing in this class checks that the matching value member is set. The other two keep
        /// their defaults.
        /// </summary>
        public ParameterType ValueType { get; set; }
        public string StringValue { get; set; }
        public int IntValue { get; set; }
        public bool BoolValue { get; set; }
        public string FunctionName;
        public string GUID;
    }

}
