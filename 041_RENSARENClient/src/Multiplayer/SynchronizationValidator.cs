/*
 * Checks that multiplayer peers stay in step by comparing per-skill snapshots of the entity
 * system. Each skill activation records the counter, the skill id and, for every entity, its id,
 * template reference, grid position and an MD5 of its status values, slots, status effects and
 * afflictions. The host also broadcasts its snapshot. Local snapshots and received ones wait in
 * two FIFO queues, and Validate pairs them in arrival order. Each mismatch is logged and shown on
 * an optional debug display. Start registers the message handler that fills the server queue, Stop
 * removes it, and both do nothing when validation is disabled.
 */
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using FullSerializer;
using ProtoBuf;
using RENSAREN.Client.Utilities;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
namespace RENSAREN.Client.Multiplayer
{
  public class SynchronizationValidator
  {
    private readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.EntitySystem mSystem;
    private readonly IMultiplayerManager mMultiplayerManager;
    /// <summary>
    /// When false, Start, Stop and ActivateSkill return at once. No handler is registered and no
    /// snapshots are queued. GetCheckSum still works.
    /// </summary>
    private readonly bool mEnable;
    private const string LogTag = "Synchronization";
    /// <summary>
    /// May stay null if no MultiplayerDebugDisplay exists in the scene at construction, so every
    /// use is null-checked.
    /// </summary>
    private MultiplayerDebugDisplay mDebugDisplay;
    /// <summary>
    /// Short name of the last skill whose snapshots matched. It is used only to say in the
    /// out-of-sync log where the divergence began.
    /// </summary>
    private string mLastSuccessfullSkill;
    /// <summary>
    /// Snapshots received through OnEntitySnapshot, consumed one-for-one against mClientSnapshots.
    /// </summary>
    private readonly Queue<SynchronizationValidator.Snapshot> mServerSnapshots = new Queue<SynchronizationValidator.Snapshot>();
    private readonly Queue<SynchronizationValidator.Snapshot> mClientSnapshots = new Queue<SynchronizationValidator.Snapshot>();
    /// <summary>
    /// Writes each hash byte as two lowercase hex digits, so a 16-byte MD5 gives a 32-character
    /// string. For example, byte 0x0A becomes "0a". The input string is encoded as UTF-8 first.
    /// </summary>
    private static string GetMd5Hash(MD5 md5Hash, string input)
    {
      
            byte[] hash = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
      StringBuilder sBuilder = new StringBuilder();
      for (int index = 0; index < hash.Length; ++index)
        sBuilder.Append(hash[index].ToString("x2"));
      return sBuilder.ToString();
    }

    private static string GetMd5Hash(MD5 md5Hash, byte[] input)
    {
      
            byte[] hash = md5Hash.ComputeHash(input);
      StringBuilder sBuilder = new StringBuilder();
      for (int index = 0; index < hash.Length; ++index)
        sBuilder.Append(hash[index].ToString("x2"));
      return sBuilder.ToString();
    }

    private static bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
    {
      // The comparison ignores case, so a hash written in uppercase hex still matches the
      // lowercase output of GetMd5Hash.
      if (StringComparer.OrdinalIgnoreCase.Compare(SynchronizationValidator.GetMd5Hash(md5Hash, input), hash) == 0)
        return true;
      return false;
    }

    public SynchronizationValidator(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.EntitySystem system, IMultiplayerManager multiplayerManager, bool enable)
    {
      this.mSystem = system;
      this.mMultiplayerManager = multiplayerManager;
      this.mEnable = enable;
      // The display is looked up only once, here. A display created later is not picked up.
      this.mDebugDisplay = UnityEngine.Object.FindObjectOfType<MultiplayerDebugDisplay>();
      if (this.mDebugDisplay == null)
        return;
      this.mDebugDisplay.SetMultiplayerManager(multiplayerManager);
    }

    public void Start()
    {
      if (!this.mEnable)
        return;
      this.mMultiplayerManager.RegisterHandler((short) MessagesID.EntitySnapshot, new MultiplayerMessageDelegate(this.OnEntitySnapshot));
      // Clearing both queues keeps leftover snapshots from an earlier session from pairing with
      // new ones.
      this.mServerSnapshots.Clear();
      this.mClientSnapshots.Clear();
    }

    public void Stop()
    {
      if (!this.mEnable)
        return;
      this.mMultiplayerManager.UnregisterHandler((short) MessagesID.EntitySnapshot);
      this.mServerSnapshots.Clear();
      this.mClientSnapshots.Clear();
    }

    public string GetCheckSum()
    {
      
            // Serializes the current entity infos with protobuf and hashes the bytes, giving one
            // string that sums up the world state.
            using (MemoryStream memoryStream = new MemoryStream())
      {
        Serializer.Serialize<List<SynchronizationValidator.EntityInfo>>(memoryStream, this.GetEntityInfos());
        using (MD5 md5 = MD5.Create())
          return SynchronizationValidator.GetMd5Hash(md5, memoryStream.GetBuffer());
      }
    }

    /// <summary>
    /// Call once per skill activation, on host and clients alike. The snapshot is paired by queue
    /// position, so both sides must activate the same skills in the same order.
    /// </summary>
    public void ActivateSkill(SkillData skillData)
    {
      if (!this.mEnable)
        return;
      SynchronizationValidator.Snapshot snapshot = new SynchronizationValidator.Snapshot()
      {
        Counter = skillData.SkillCounter,
        SkillId = skillData.SkillId,
        Entities = this.GetEntityInfos()
      };
      // Only the host broadcasts its snapshot, so other peers fill their server queue from the
      // host's messages.
      if (this.mMultiplayerManager.IsHost)
      {
        using (MemoryStream memoryStream = new MemoryStream())
        {
                    Serializer.Serialize<SynchronizationValidator.Snapshot>(memoryStream, snapshot);
                    this.mMultiplayerManager.NetworkTransmitter.SendToAll((short)MessagesID.EntitySnapshot, memoryStream.ToArray());
        }
      }
      // The local snapshot is queued even on the host. It is checked as soon as a matching server
      // snapshot is present.
      this.mClientSnapshots.Enqueue(snapshot);
      this.Validate();
    }

    private void OnEntitySnapshot(MultiplayerMessage msg)
    {
            using (MemoryStream memoryStream = new MemoryStream(msg.Data))
      {
        // Each received message becomes one queued server snapshot. Validate then pairs it with
        // the oldest pending local one, if any.
        SynchronizationValidator.Snapshot snapshot = Serializer.Deserialize<SynchronizationValidator.Snapshot>(memoryStream);
        this.mServerSnapshots.Enqueue(snapshot);
        this.Validate();
      }
    }

    /// <summary>
    /// Checks the counter first, then the skill id, then the entity lists. It stops at the first
    /// mismatch and returns false. mLastSuccessfullSkill moves forward only when all three agree.
    /// </summary>
    private bool ValidateSnapshot(SynchronizationValidator.Snapshot clientSnapshot, SynchronizationValidator.Snapshot serverSnapshot)
    {
      Logger.Default.Info(string.Format("[{0}] Validate Snapshot: {1} {2}", "Synchronization", clientSnapshot.Counter, GameLogicIDs.GetShortPropertyName(clientSnapshot.SkillId)));
      if (clientSnapshot.Counter != serverSnapshot.Counter)
      {
        string message = string.Format("[{0}] client server snapshot counter mismatch {1} / {2}!", "Synchronization", clientSnapshot.Counter, serverSnapshot.Counter);
        Logger.Default.Error(message);
        if (this.mDebugDisplay != null)
          this.mDebugDisplay.UpdateStatistics(message, null, null);
        return false;
      }
      if (clientSnapshot.SkillId != serverSnapshot.SkillId)
      {
        string message = string.Format("[{0}] client server snapshot skillid mismatch {1} / {2}!", "Synchronization", clientSnapshot.SkillId, serverSnapshot.SkillId);
        Logger.Default.Error(message);
        if (this.mDebugDisplay != null)
          this.mDebugDisplay.UpdateStatistics(message, null, null);
        return false;
            }
            if (!this.CompareList(clientSnapshot.Entities, serverSnapshot.Entities))
            {
                string msg = string.Format("[{0}] Out of synch between {1} -  {2}", "Synchronization", this.mLastSuccessfullSkill, GameLogicIDs.GetShortPropertyName(clientSnapshot.SkillId));
                Logger.Default.Error(msg);
                // Gives per-index detail in the log after the order-independent CompareList has
                // already found a difference.
                this.AnalyzeChange(clientSnapshot.Entities, serverSnapshot.Entities);
                this.mDebugDisplay?.UpdateStatistics(msg, clientSnapshot.Entities, serverSnapshot.Entities);
                return false;
            }
      this.mLastSuccessfullSkill = GameLogicIDs.GetShortPropertyName(clientSnapshot.SkillId);
      return true;
    }

    private void Validate()
    {
      // Pairs are taken strictly first-in-first-out. Any surplus on one side waits for the other
      // side to catch up. A failed pair does not stop later pairs from being checked, and the
      // result of ValidateSnapshot is discarded.
      while (this.mClientSnapshots.Any<SynchronizationValidator.Snapshot>() && this.mServerSnapshots.Any<SynchronizationValidator.Snapshot>())
        this.ValidateSnapshot(this.mClientSnapshots.Dequeue(), this.mServerSnapshots.Dequeue());
    }

    /// <summary>
    /// Builds one EntityInfo per entity, in the order GetAllEntities yields them. Component data
    /// that is not compared field by field is folded into a single MD5 per entity.
    /// </summary>
    private List<SynchronizationValidator.EntityInfo> GetEntityInfos()
    {
      
            StringBuilder sb = new StringBuilder();
            List<SynchronizationValidator.EntityInfo> entityInfoList = new List<SynchronizationValidator.EntityInfo>();
      foreach (Entity entity in this.mSystem.GetAllEntities())
      {
        int reference = entity.GetComponent<TemplateReferenceComponent>().Reference;
        // Entities without a position component get InvalidPosition, which is int.MaxValue for
        // both coordinates. Such entities still compare as equal to one another.
        IntVector2D gridPosition = entity.GetComponent<IPositionComponent>()?.GridPosition ?? SynchronizationValidator.EntityInfo.InvalidPosition;
        // Resetting the builder makes each hash cover only the current entity's data.
        sb.Length = 0;
        StatusValueContainer statusValueContainer = entity.GetComponent<StatusValueContainer>();
        StatusValue[] statusValues;
        if (statusValueContainer == null)
        {
          statusValues = null;
        }
        else
        {
          statusValues = statusValueContainer.ToArray<StatusValue>();
        }
                sb.Append(fsDefaultSerializer.Serialize(typeof (Dictionary<int, StatusValue>), statusValues));
        Dictionary<int, Slot> slots = entity.GetComponent<SlotsComponent>()?.Slots;
        if (slots != null)
        {
          // Slots go into the hash in the dictionary's enumeration order.
          foreach (KeyValuePair<int, Slot> keyValuePair in slots)
                        sb.Append(fsDefaultSerializer.Serialize(typeof(string), keyValuePair.ToString()));
        }
        // Each status effect adds its id, tick count and duration count, in that order. Later
        // ticks therefore change the hash even if the effect is the same.
        foreach (StatusEffectComponent statusEffect in entity.GetComponents<StatusEffectComponent>())
        {
                    sb.Append(fsDefaultSerializer.Serialize(typeof(int), statusEffect.Id));
                    sb.Append(fsDefaultSerializer.Serialize(typeof(int), statusEffect.CurrentTickCount));
                    sb.Append(fsDefaultSerializer.Serialize(typeof(int), statusEffect.CurrentDurationCount));
        }
        foreach (AfflictionStateComponent afflictionState in entity.GetComponents<AfflictionStateComponent>())
                    sb.Append(fsDefaultSerializer.Serialize(typeof(int), afflictionState.AfflictionId));
        using (MD5 md5 = MD5.Create())
          entityInfoList.Add(new SynchronizationValidator.EntityInfo(entity.Id, reference, entity.GetName(), gridPosition, SynchronizationValidator.GetMd5Hash(md5, sb.ToString())));
      }
      return entityInfoList;
    }

    /// <summary>
    /// Treats the lists as sets under EntityInfo equality, which ignores Name, after checking that
    /// both hold the same number of entries. Order is not compared. For example, lists [A,B] and
    /// [B,A] match, while [A,B] and [A,C] fail because B and C are each found on only one side.
    /// </summary>
    private bool CompareList(List<SynchronizationValidator.EntityInfo> lhList, List<SynchronizationValidator.EntityInfo> rhList)
    {
      if (lhList.Count != rhList.Count)
        return false;
      // Except uses EntityInfo's Equals and GetHashCode and drops duplicates from its result.
      List<SynchronizationValidator.EntityInfo> onlyInLhList = lhList.Except<SynchronizationValidator.EntityInfo>(rhList).ToList<SynchronizationValidator.EntityInfo>();
      List<SynchronizationValidator.EntityInfo> onlyInRhList = rhList.Except<SynchronizationValidator.EntityInfo>(lhList).ToList<SynchronizationValidator.EntityInfo>();
      if (!onlyInLhList.Any<SynchronizationValidator.EntityInfo>())
        return !onlyInRhList.Any<SynchronizationValidator.EntityInfo>();
      return false;
    }

    /// <summary>
    /// Unlike CompareList, this compares position by position. A pure reordering is therefore
    /// logged as warnings too. It only logs and changes nothing.
    /// </summary>
    private void AnalyzeChange(List<SynchronizationValidator.EntityInfo> lhList, List<SynchronizationValidator.EntityInfo> rhList)
    {
      if (lhList.Count != rhList.Count)
        Logger.Default.Warning(string.Format("[{0}] List mismatch: {1} / {2}", "Synchronization", lhList.Count, rhList.Count));
      // Runs to the longer list's length, so extra entries on either side are reported as
      // "[missing]" against the other.
      for (int index = 0; index < Math.Max(lhList.Count, rhList.Count); ++index)
      {
        
                SynchronizationValidator.EntityInfo? lhEntry = index >= lhList.Count ? new SynchronizationValidator.EntityInfo?() : new SynchronizationValidator.EntityInfo?(lhList[index]);
        SynchronizationValidator.EntityInfo? rhEntry = index >= rhList.Count ? new SynchronizationValidator.EntityInfo?() : new SynchronizationValidator.EntityInfo?(rhList[index]);
        // Counts as different when exactly one side is present, or when both are present and
        // unequal. Both sides cannot be absent inside the loop's range.
        if ((lhEntry.HasValue == rhEntry.HasValue ? (!lhEntry.HasValue ? 0 : (!lhEntry.GetValueOrDefault().Equals(rhEntry.GetValueOrDefault()) ? 1 : 0)) : 1) != 0)
        {
          string lhText = lhEntry.HasValue ? lhEntry.GetValueOrDefault().ToString() : null;
          if (lhText == null)
            lhText = "[missing]";
          string rhText = rhEntry.HasValue ? rhEntry.GetValueOrDefault().ToString() : null;
          if (rhText == null)
            rhText = "[missing]";
          Logger.Default.Warning(string.Format("[{0}] [{1}]: {2} != {3}", "Synchronization", index, lhText, rhText));
        }
        else
        {
          // Builds the arguments for the informational log of a matching index.
          object[] formatArgs = new object[4]{ "Synchronization", null, null, null};
                    formatArgs[1] = index;
                    object lhValue;
                    object rhValue;
                    if (lhEntry.HasValue)
                    {
            lhValue = lhEntry.Value;
          }
          else
            lhValue = "[missing]";
          formatArgs[2] = lhValue;
          if (rhEntry.HasValue)
          {
            rhValue = rhEntry.Value;
          }
          else
            rhValue = "[missing]";
          formatArgs[3] = rhValue;
          Logger.Default.Info(string.Format("[{0}] [{1}]: {2} == {3}", formatArgs));
        }
      }
    }

    /// <summary>
    /// The wire form of each entity shared by host and clients. Every instance field is serialized,
    /// so changing fields changes the format both sides must agree on.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public struct EntityInfo
    {
      public readonly int Id;
      public readonly int Reference;
      public readonly string Name;
      /// <summary>
      /// The grid position is stored as two ints rather than an IntVector2D, so the protobuf
      /// contract carries plain numbers.
      /// </summary>
      public readonly int GridPositionX;
      public readonly int GridPositionY;
      /// <summary>
      /// Lowercase hex MD5 of the entity's status, slot, status effect and affliction data, as
      /// built in GetEntityInfos.
      /// </summary>
      public readonly string DataHash;
      public static readonly IntVector2D InvalidPosition = new IntVector2D(int.MaxValue, int.MaxValue);

      public EntityInfo(int id, int reference, string name, IntVector2D gridPosition, string dataHash)
      {
        this.Id = id;
        this.Reference = reference;
        this.Name = name;
        this.GridPositionX = gridPosition.X;
        this.GridPositionY = gridPosition.Y;
        this.DataHash = dataHash;
      }

      public override bool Equals(object obj)
      {
        if (obj == null)
          return false;
        // The exact-type check makes a boxed EntityInfo equal only to another EntityInfo before
        // the cast.
        if (this.GetType() != obj.GetType())
          return false;
        return SynchronizationValidator.EntityInfo.Compare(this, (SynchronizationValidator.EntityInfo) obj);
      }

      public static bool operator ==(SynchronizationValidator.EntityInfo left, SynchronizationValidator.EntityInfo right)
      {
        return SynchronizationValidator.EntityInfo.Compare(left, right);
      }

      public static bool operator !=(SynchronizationValidator.EntityInfo left, SynchronizationValidator.EntityInfo right)
      {
        return !SynchronizationValidator.EntityInfo.Compare(left, right);
      }

      /// <summary>
      /// Id, Reference, both grid coordinates and DataHash must all match. Name is left out, so
      /// entities whose names differ but whose other fields agree still count as equal.
      /// </summary>
      private static bool Compare(SynchronizationValidator.EntityInfo left, SynchronizationValidator.EntityInfo right)
      {
        if (left.Id == right.Id && left.Reference == right.Reference && (left.GridPositionX == right.GridPositionX && left.GridPositionY == right.GridPositionY))
          return left.DataHash == right.DataHash;
        return false;
      }

      public override int GetHashCode()
      {
        // Uses only fields that Compare also checks, so equal entries always share a hash code.
        // This keeps Except in CompareList correct.
        return this.Id ^ this.Reference;
      }

      public override string ToString()
      {
        return string.Format("{0}[{1}] {2} at {3}, {4} hash {5}", this.Id, this.Reference, this.Name, this.GridPositionX, this.GridPositionY, this.DataHash);
      }
    }

    /// <summary>
    /// One skill activation's state. Counter and SkillId tie a local snapshot to the host's
    /// snapshot for the same activation.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    private struct Snapshot
    {
      public int Counter;
      public int SkillId;
      public List<SynchronizationValidator.EntityInfo> Entities;
    }
  }
}
