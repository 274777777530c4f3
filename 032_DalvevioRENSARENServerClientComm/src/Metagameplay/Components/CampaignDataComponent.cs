/*
 * Holds per-campaign runtime values that both the savegame and FullSerializer skip, so they must
 * be set again after loading; Instantiate returns a fresh instance with defaults rather than
 * copying them.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Coverage;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    /// <summary>
    ///     The campaign needs to store certain values during runtime that are campaign specific
    /// </summary>
    [IgnoreForCoverage]
    public class CampaignDataComponent : IInstantiableComponent
    {
        [IgnoreInSavegame] [fsIgnore] public Guid Guid { get; set; }

        [IgnoreInSavegame] [fsIgnore] public TimeSpan SavedPlayTime { get; set; } = new TimeSpan();

        [IgnoreInSavegame] [fsIgnore] public DateTime SessionStart { get; set; }

        [IgnoreInSavegame] [fsIgnore] public int CampaignIndex { get; set; }

        [UsedImplicitly]
        public CampaignDataComponent()
        {
        }

        public object Instantiate()
        {
            return new CampaignDataComponent();
        }

        public TimeSpan GetCurrentPlaytime()
        {
            // SessionStart should be a UTC time because DateTime subtraction ignores Kind; for
            // example, a start of 10:00, a current time of 10:30 and 2h saved give 2h30m.
            return DateTime.UtcNow - SessionStart + SavedPlayTime;
        }
    }
}
