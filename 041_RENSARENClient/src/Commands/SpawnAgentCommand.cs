/*
 * Spawns an agent from a template at a grid position with a given skin, through the current
 * mission. Parse reads four arguments in order, and Execute builds an IntVector2D from the two
 * coordinates. It then passes the template id, that position and the skin id to
 * MissionInstance.SpawnAgent. The properties are private, so within this class only Parse sets
 * them.
 */
using Dalvevio.Unity.AudioController;
using RENSAREN.Core.Compability.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.Math;
using System;
using RENSAREN.Client.Mission;

namespace RENSAREN.Client.Commands
{
    public class SpawnAgentCommand : ACommand
    {
        #region Properties
        private int mTemplateID;
        private int mTargetPositionX;
        private int mTargetPositionY;
        /// <summary>
        /// Parsed with ulong.TryParse, so a negative skin id such as "-7" makes Parse fail.
        /// </summary>
        private ulong mSkinId;

        private int TemplateID
        {
            get { return mTemplateID; }
            set { mTemplateID = value; }
        }
        private int TargetPositionX
        {
            get { return mTargetPositionX; }
            set { mTargetPositionX = value; }
        }
        private int TargetPositionY
        {
            get { return mTargetPositionY; }
            set { mTargetPositionY = value; }
        }
        private ulong SkinId
        {
            get { return mSkinId; }
            set { mSkinId = value; }
        }
        #endregion

        public override void Execute(ICommandContext context)
        {
            // Throws InvalidCastException if the context is not a UnityClientCommandContext or its
            // mission is not a MissionInstance.
            UnityClientCommandContext unityContext = (UnityClientCommandContext)context;
            IntVector2D position = new IntVector2D(TargetPositionX, TargetPositionY);
            ((MissionInstance)unityContext.Mission).SpawnAgent(TemplateID, position, SkinId);
        }

        public override string GetUsage()
        {
            return "Usage: SpawnAgent [templateID] [targetPositionX] [targetPositionY] [skinID]" + Environment.NewLine +
                "sample usage: SpawnAgent 2 6";
        }

        /// <summary>
        /// For example, ["3", "10", "-4", "7"] gives template 3, position (10, -4) and skin 7.
        /// Negative coordinates are accepted because they go through int.TryParse.
        /// </summary>
        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 4)
            {
                return false;
            }
            // begin parsing
            int templateId;
            int targetPositionX;
            int targetPositionY;
            ulong skinID;

            bool parsed = int.TryParse(arguments[0], out templateId);
            
            if (!parsed)
            {
                return false;
            }
            parsed = int.TryParse(arguments[1], out targetPositionX);

            if (!parsed)
            {
                return false;
            }
            parsed = int.TryParse(arguments[2], out targetPositionY);

            if (!parsed)
            {
                return false;
            }
            parsed = ulong.TryParse(arguments[3], out skinID);

            if (!parsed)
            {
                return false;
            }

            // The values are assigned only after all four arguments parse, so a failed Parse
            // leaves the earlier values in place.
            TemplateID = templateId;
            TargetPositionX = targetPositionX;
            TargetPositionY = targetPositionY;
            SkinId = skinID;

            return true;
        }
    }
}
