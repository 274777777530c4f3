/*
 * Unity component that holds battle display state: one entity for each side's ship, plus a list of
 * champions for each side. Each entity keeps its current and previous HP and AEP, and owns two
 * label flashers. The component's Unity Update runs a single registered callback every frame.
 */
using RENSAREN.Core.Compability.Logging;

using System;
using System.Collections.Generic;

using UnityEngine;

namespace RENSAREN.Client.Mission.State
{
    public class BattleDisplay : MonoBehaviour
    {
        /// <summary>
        /// Serializable so that Unity can show each entity's public fields in the inspector.
        /// </summary>
        [Serializable]

        public class DisplayEntity
        {
            public int ID { get; set; }
            public string Name;

            public int OldHP;
            public string HPDelta;

            public int OldAEP;
            public string AEPDelta;

            private int mHP;
            public int HP
            {
                get { return mHP; }
                set
                {
                    // The previous value is kept before it is overwritten. After HP 100 is set to
                    // 80, OldHP is 100 and HP is 80. Setting the same value twice makes OldHP
                    // equal HP.
                    OldHP = mHP;
                    mHP = value;
                }
            }

            private int mAEP;
            public int AEP
            {
                get { return mAEP; }
                set
                {
                    OldAEP = mAEP;
                    mAEP = value;
                }
            }

            /// <summary>
            /// Each flasher is configured with FLASH_TIMES (8) flashes and an interval of
            /// FLASH_INTERVAL (0.2 seconds).
            /// </summary>
            public readonly InspectorLabelFlasher HPInspectorLabelFlasher =
                new InspectorLabelFlasher(FLASH_TIMES, TimeSpan.FromSeconds(FLASH_INTERVAL));

            public readonly InspectorLabelFlasher AEPInspectorLabelFlasher =
                new InspectorLabelFlasher(FLASH_TIMES, TimeSpan.FromSeconds(FLASH_INTERVAL));

            public void Update(TimeSpan deltaTime)
            {
                HPInspectorLabelFlasher.Update(deltaTime);
                AEPInspectorLabelFlasher.Update(deltaTime);
            }

            public void SetHP(int amount)
            {
                HP = amount;
            }

            public void SetAEP(int amount)
            {
                AEP = amount;
            }
        }

        public DisplayEntity MyShip = new DisplayEntity();
        public DisplayEntity NemesisShip = new DisplayEntity();

        public List<DisplayEntity> MyChamps = new List<DisplayEntity>();
        public List<DisplayEntity> NemesisChamps = new List<DisplayEntity>();

        #region Method: Private Methods

        /// <summary>
        /// Calls are compiled out unless the VERBOSE symbol is defined.
        /// </summary>
        [System.Diagnostics.Conditional("VERBOSE")]
        private static void LogWarning(string message, params object[] parameters)
        {
            Logger.Warning(string.Format("BattleDisplay.cs:{0}", message), parameters);
        }

        private const int FLASH_TIMES = 8;
        private const double FLASH_INTERVAL = 0.2;

        private Action mUpdateCallback;

        public void RegisterForUpdate(Action callback)
        {
            // Only one callback is held, so registering again replaces the previous one rather
            // than adding to it.
            mUpdateCallback = callback;
        }

        private void Update()
        {
            if (mUpdateCallback != null) 
                mUpdateCallback();
        }

        #endregion

        public void AddMyChampion(DisplayEntity champ)
        {
            MyChamps.Add(champ);
        }

        public void AddNemesisChampion(DisplayEntity champ)
        {
            NemesisChamps.Add(champ);
        }
    }
}
