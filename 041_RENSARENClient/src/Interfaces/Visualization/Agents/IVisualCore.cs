/*
 * Extends IVisualEntity with what a core adds: its core data, its aether shells as skill data, a
 * hover flag and anchor lookup by name.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    public interface IVisualCore : IVisualEntity
    {
        ICoreData CoreData { get; }
        IEnumerable<ISkillData> AetherShells { get; }
        bool Hovered { get; }
        Transform GetAnchor(string name);
    }
}
