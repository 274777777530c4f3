/*
 * Holds rewards until they are applied. Callers Add rewards, then apply them through a visitor by
 * type, by type and group identifier, or all at once. Each applied reward is removed from the
 * list. Get returns lazily filtered views of the current list without applying anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class DelayedAccountMetaDataRewards : IDelayedAccountMetaDataRewards
  {
    private readonly List<IAccountMetaDataReward> mRewards = new List<IAccountMetaDataReward>();

    /// <summary>
    /// Exposes the live list, so changes made through it affect what later ApplyAndDelete calls
    /// see.
    /// </summary>
    public List<IAccountMetaDataReward> Rewards {
      get {
        return this.mRewards;
      }
    }

    public void Add(IAccountMetaDataReward reward) {
      this.mRewards.Add(reward);
    }

    public void ApplyAndDelete<T>(
      IAccountMetaDataRewardVisitor visitor,
      string groupIdentifier)
      where T : IAccountMetaDataReward {
      // The matches are copied with ToList before iterating, because AcceptAndRemoveReward removes
      // items from mRewards, and changing a List while enumerating it throws.
      System.Linq.Enumerable.OfType<T>(this.mRewards).Where<T>(r => r.GroupIdentifier == groupIdentifier).ToList<T>().Apply<T>(c => this.AcceptAndRemoveReward<T>(visitor, c));
    }

    private void AcceptAndRemoveReward<T>(IAccountMetaDataRewardVisitor visitor, T c)
      where T : IAccountMetaDataReward {
      c.Accept(visitor);
      this.mRewards.Remove(c);
    }

    public void ApplyAndDelete<T>(IAccountMetaDataRewardVisitor visitor) where T : IAccountMetaDataReward {
      System.Linq.Enumerable.OfType<T>(this.mRewards).ToList<T>().Apply<T>(c => this.AcceptAndRemoveReward<T>(visitor, c));
    }

    public void ApplyAndDeleteAll(IAccountMetaDataRewardVisitor visitor) {
      // Nothing is removed while the rewards are visited; the list is cleared once at the end.
      this.mRewards.Apply<IAccountMetaDataReward>(c => c.Accept(visitor));
      this.mRewards.Clear();
    }

    /// <summary>
    /// The result is lazy, so it reflects the list when it is enumerated, not when Get is called.
    /// </summary>
    public IEnumerable<T> Get<T>() where T : IAccountMetaDataReward {
      return System.Linq.Enumerable.OfType<T>(this.mRewards);
    }

    public IEnumerable<T> Get<T>(string groupIdentifier) where T : IAccountMetaDataReward {
      return System.Linq.Enumerable.OfType<T>(this.mRewards).Where<T>(r => r.GroupIdentifier == groupIdentifier);
    }
  }
}
