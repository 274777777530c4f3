/*
 * Feeds a rotation viewer with queues of joining and leaving items, a score service and the
 * content pool; IsReady resolves to a bool once it can be shown.
 */
using Dalvevio.Core.Compatibility.Promises;
using System;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface IRotationViewerViewModel : IDisposable {
        /// <summary>
        /// Queues hand items out first in, first out, in the order they were added.
        /// </summary>
        Queue<IRotationJoinItemViewModel> JoiningRotationItemViewModels { get; }
        Queue<IRotationLeaveItemViewModel> LeavingRotationItemViewModels { get; }
        IRotationScoreService ScoreService { get; }
        IContentViewModelPool ContentViewModelPool { get; }
        IPromise<bool> IsReady();
    }
}
