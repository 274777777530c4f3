using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Entities with this component hear noises. The noises heard since the end of the last turn
    /// are kept in the order they were heard, so the last one is the most recent.
    /// </summary>
    public class HearingComponent : IInstantiableComponent
    {
        [fsIgnore]
        [IgnoreInSavegame]
        private readonly List<NoiseData> mNoiseDatas = new List<NoiseData>();

        [fsIgnore]
        public IEnumerable<NoiseData> NoiseDatas { get { return mNoiseDatas; } }

        [UsedImplicitly]
        public HearingComponent()
        { }

        public void PushData(NoiseData noiseData)
        {
            mNoiseDatas.Add(noiseData);
        }

        public void ClearData()
        {
            mNoiseDatas.Clear();
        }

        /// <summary>
        /// True when the same noise (same id and maker at the same position) was already heard.
        /// </summary>
        public bool IsReoccuringEvent(NoiseData noiseData)
        {
            return mNoiseDatas.Any(d => d.Id == noiseData.Id && d.NoisyEntity == noiseData.NoisyEntity && d.Position == noiseData.Position);
        }

        /// <summary>
        /// True when a noise of the same id by the same maker was heard in an earlier update than
        /// the given one.
        /// </summary>
        public bool IsRepeatingEvent(NoiseData noiseData)
        {
            return mNoiseDatas.Any(d => d.Id == noiseData.Id && d.NoisyEntity == noiseData.NoisyEntity && d.NoiseUpdateIndex != noiseData.NoiseUpdateIndex);
        }

        /// <summary>
        /// What was heard is runtime state, so a new instance has heard nothing.
        /// </summary>
        public object Instantiate()
        {
            return new HearingComponent();
        }
    }
}
