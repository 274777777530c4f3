/*
 * Lets a command call a parameterless method, chosen by name, on the visual component of one
 * agent. Parse stores an agent id and a method name, and Execute later uses whatever Parse stored.
 * Execute casts the context down to the mission and its visualization manager, then looks up the
 * agent's visual entity in the scene. It reads that entity's AgentComponent property by reflection
 * and invokes the named method on the result.
 */
using RENSAREN.Core.Compability.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using System;
using RENSAREN.Client;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Mission;
using System.Reflection;
using Dalvevio.Core.Compatibility.AoT;
using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;

namespace RENSAREN.Client.Commands
{
    /// <summary>
    /// Calls a parameterless method by name on the visual component of one agent, reached by
    /// reflection from the agent's visual entity.
    /// </summary>
    public class InvokeAgentComponentCommand : ACommand
    {
        #region Properties
        private int mAgentId;
        private string mMethodName;

        public int AgentId
        {
            get { return mAgentId; }
            set { mAgentId = value; }
        }

        public string MethodName
        {
            get { return mMethodName; }
            set { mMethodName = value; }
        }
        #endregion

        public override void Execute(ICommandContext context)
        {
            // Each of these three casts throws InvalidCastException if the context, the mission or
            // the world is a different concrete type.
            UnityClientCommandContext unityContext = (UnityClientCommandContext)context;
            MissionInstance currentMission = (MissionInstance)unityContext.Mission;
            VisualizationManager manager = (VisualizationManager)currentMission.World;
            IVisualEntity entity = manager.Scene.VisualEntityManager[AgentId];
            // The member name is a plain string, so renaming AgentComponent breaks this command
            // only at run time.
            VisualAgentComponent comp = GetValueOfPrivateProperty<VisualAgentComponent>(entity, "AgentComponent");

            InvokeMethodByName(comp, MethodName);
        }

        private T GetValueOfPrivateField<T>(object obj, string fieldName)
        {
            Type t = obj.GetType();
            // Only non-public instance fields match these flags, so a public field is not found;
            // GetField then returns null, and the next line throws.
            FieldInfo field = t.GetField(fieldName, BindingFlags.GetField | BindingFlags.NonPublic | BindingFlags.Instance);

            return (T)field.GetValue(obj);
        }
        private T GetValueOfPrivateProperty<T>(object obj, string propertyName)
        {
            Type t = obj.GetType();
            // Public and NonPublic are both set, so the property is found whatever its visibility;
            // the cast to T throws if the returned value is not a T.
            PropertyInfo property = t.GetProperty(propertyName, BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            // The empty array is the index argument list, which stays empty for a property that
            // takes no index.
            return (T)property.GetValueAotCompatible(obj, new object[0]);
        }
        private void InvokeMethodByName(object obj, string methodName)
        {
            Type t = obj.GetType();
            // A null argument array matches only a method with no parameters. A missing name
            // throws MissingMethodException, and any return value is discarded.
            t.InvokeMember(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.Instance, null, obj, null);
        }

        public override string GetUsage()
        {
            return "Usage: InvokeAgentComponent agentID methodName";
        }

        /// <summary>
        /// Needs exactly two arguments. For example, ["12", "Reset"] gives AgentId 12 and
        /// MethodName "Reset". The method name is not checked here, so a wrong name fails only in
        /// Execute.
        /// </summary>
        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 2)
            {
                return false;
            }
            // begin parsing
            int agentID;

            bool parsed = int.TryParse(arguments[0], out agentID);

            if (!parsed)
            {
                return false;
            }

            AgentId = agentID;
            MethodName = arguments[1];

            return true;
        }
    }
}
