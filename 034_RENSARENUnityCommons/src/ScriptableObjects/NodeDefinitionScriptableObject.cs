/*
 * Asset describing a node: a template ID and a group ID chosen through ID inspector fields, plus a
 * list of successor nodes.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Inspectors;
using UnityEngine;

namespace RENSAREN.UnityCommons.ScriptableObjects
{
    [CreateAssetMenu(menuName = "JAN/NodeDefinitionScriptableObject")]
    [IgnoreForCoverage]
    public class NodeDefinitionScriptableObject : ScriptableObject
    {
        [GameLogicIdField(typeof(NodeTemplates))]
        public int Template;

        /// <summary>
        /// The ID is the asset's name, so renaming the asset changes its ID.
        /// </summary>
        public string Id => name;
        public List<NextNode> Nodes = new List<NextNode>();

        [GameLogicIdField(typeof(NodeGroups))]
        public int GroupID = 1048576;

        /// <summary>
        /// The wrapper class lets the list serialize entries holding a Node reference.
        /// </summary>
        [System.Serializable]
        public class NextNode
        {
            public NodeDefinitionScriptableObject Node;
        }
    }
}
