/*
 * Saves and loads four lists of agent snapshots held by an AI team's runtime data and passes all
 * other fields to the default delta encoder. Each list is written as an array of objects with the
 * same six keys. Diff writes the full contents of each list, and ApplyLoadedMember rebuilds every
 * saved element as a new AgentSnapshot and appends it to the matching list. IsSupportedMember
 * declares the list type and the snapshot members covered. The key names and value kinds (ints, a
 * float for accuracy, an entity reference) must agree between the save and load sides of every
 * list.
 */
namespace RENSAREN.Client.Savegames.Encoders {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;
  using Dalvevio.ArtificalIntelligence.QUATAZA;
  using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
  using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
  using RENSAREN.Client.Savegames.Loading;
  using RENSAREN.Client.Savegames.Saving;
  using RENSAREN.Client.Savegames.TemplateProviders;
  using RENSAREN.Core.Compatibility.Math;
  
  /// <summary>
  /// All four lists use the same per-snapshot layout; the cases differ only in which instance list
  /// they read or fill.
  /// </summary>
  public class AITeamRuntimeDataComponentEncoder : DefaultComponentDeltaEncoder<AITeamRuntimeDataComponent> {

    protected override ISavedValue Diff(ISavegameValueFactory valueFactory,
                                        ISavegameSaveUtilities utilities,
                                        AITeamRuntimeDataComponent instance,
                                        AITeamRuntimeDataComponent template,
                                        string fieldName,
                                        Type valueType,
                                        object instanceValue) {
      // Each list is encoded on its own under its field name, and names not in the switch go to
      // the base class unchanged.
      switch (fieldName) {
      case "InvisibleEnemySnapshots":
        // The template is not consulted, so every snapshot in the list is saved. An empty list
        // becomes an empty array.
        var invisibleEnemySnapshots = valueFactory.CreateArray();
        foreach (var snapshot in instance.InvisibleEnemySnapshots) {
          var savedSnapshot = valueFactory.CreateObject();
          savedSnapshot.Store("Health", valueFactory.CreateInt(snapshot.Health));
          savedSnapshot.Store("MaximumWalkRange", valueFactory.CreateInt(snapshot.MaximumWalkRange));
          savedSnapshot.Store("MaximumSprintRange", valueFactory.CreateInt(snapshot.MaximumSprintRange));
          // Accuracy is the only float key, and the loader reads it with GetFloat. The other
          // numeric keys are ints.
          savedSnapshot.Store("Accuracy", valueFactory.CreateFloat(snapshot.Accuracy));
          // The entity is stored as a reference value, which the loader resolves through
          // ResolveReference.
          savedSnapshot.Store("Entity", CreateSavedValue(valueFactory, utilities, typeof(Entity), snapshot.Entity));
          savedSnapshot.Store("Range", valueFactory.CreateInt(snapshot.Range));
          invisibleEnemySnapshots.Add(savedSnapshot);
        }
        return invisibleEnemySnapshots;
      case "KnownEnemySnapshots":
        // Same six-key layout as the invisible list, taken from KnownEnemySnapshots.
        var knownEnemySnapshots = valueFactory.CreateArray();
        foreach (var snapshot in instance.KnownEnemySnapshots) {
          var savedSnapshot = valueFactory.CreateObject();
          savedSnapshot.Store("Health", valueFactory.CreateInt(snapshot.Health));
          savedSnapshot.Store("MaximumWalkRange", valueFactory.CreateInt(snapshot.MaximumWalkRange));
          savedSnapshot.Store("MaximumSprintRange", valueFactory.CreateInt(snapshot.MaximumSprintRange));
          savedSnapshot.Store("Accuracy", valueFactory.CreateFloat(snapshot.Accuracy));
          savedSnapshot.Store("Entity", CreateSavedValue(valueFactory, utilities, typeof(Entity), snapshot.Entity));
          savedSnapshot.Store("Range", valueFactory.CreateInt(snapshot.Range));
          knownEnemySnapshots.Add(savedSnapshot);
        }
        return knownEnemySnapshots;
      case "KnownThreatSnapshots":
        // Same layout again, taken from KnownThreatSnapshots.
        var knownThreatSnapshots = valueFactory.CreateArray();
        foreach (var snapshot in instance.KnownThreatSnapshots) {
          var savedSnapshot = valueFactory.CreateObject();
          savedSnapshot.Store("Health", valueFactory.CreateInt(snapshot.Health));
          savedSnapshot.Store("MaximumWalkRange", valueFactory.CreateInt(snapshot.MaximumWalkRange));
          savedSnapshot.Store("MaximumSprintRange", valueFactory.CreateInt(snapshot.MaximumSprintRange));
          savedSnapshot.Store("Accuracy", valueFactory.CreateFloat(snapshot.Accuracy));
          savedSnapshot.Store("Entity", CreateSavedValue(valueFactory, utilities, typeof(Entity), snapshot.Entity));
          savedSnapshot.Store("Range", valueFactory.CreateInt(snapshot.Range));
          knownThreatSnapshots.Add(savedSnapshot);
        }
        return knownThreatSnapshots;
      case "KnownNeutralSnapshots":
        // Same layout again, taken from KnownNeutralSnapshots.
        var knownNeutralSnapshots = valueFactory.CreateArray();
        foreach (var snapshot in instance.KnownNeutralSnapshots) {
          var savedSnapshot = valueFactory.CreateObject();
          savedSnapshot.Store("Health", valueFactory.CreateInt(snapshot.Health));
          savedSnapshot.Store("MaximumWalkRange", valueFactory.CreateInt(snapshot.MaximumWalkRange));
          savedSnapshot.Store("MaximumSprintRange", valueFactory.CreateInt(snapshot.MaximumSprintRange));
          savedSnapshot.Store("Accuracy", valueFactory.CreateFloat(snapshot.Accuracy));
          savedSnapshot.Store("Entity", CreateSavedValue(valueFactory, utilities, typeof(Entity), snapshot.Entity));
          savedSnapshot.Store("Range", valueFactory.CreateInt(snapshot.Range));
          knownNeutralSnapshots.Add(savedSnapshot);
        }
        return knownNeutralSnapshots;
      default:
        // Any field other than the four snapshot lists is left to the default delta handling.
        return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
      }
    }

    protected override bool ApplyLoadedMember(AITeamRuntimeDataComponent instance,
                                              Action<object> setValue,
                                              Func<object> getValue,
                                              string fieldName,
                                              Type memberType,
                                              LoadedValue loadedValue,
                                              ISavegameLoadUtilities utilities) {
      // None of the target lists is cleared first, so the saved snapshots are added after whatever
      // entries the list already holds.
      switch (fieldName) {
      case "InvisibleEnemySnapshots":
        // Each array element is read as an object carrying the keys that Diff wrote for the same
        // list.
        foreach (var savedSnapshot in loadedValue.ToArray()) {
          var loadedSnapshot = savedSnapshot.ToObject();
          // A concrete AgentSnapshot is created for each element, while the supported-member check
          // expects the list type List<IAgentSnapshot>.
          var snapshot = new AgentSnapshot();
          snapshot.Health = loadedSnapshot.GetInt("Health");
          snapshot.MaximumWalkRange = loadedSnapshot.GetInt("MaximumWalkRange");
          snapshot.MaximumSprintRange = loadedSnapshot.GetInt("MaximumSprintRange");
          snapshot.Accuracy = loadedSnapshot.GetFloat("Accuracy");
          // The Entity is filled through a callback. The lambda captures this snapshot, the same
          // object appended to the list two lines below, so a later resolution still reaches the
          // stored entry.
          utilities.ResolveReference<Entity>(loadedSnapshot.GetValue("Entity"), e => snapshot.Entity = e);
          snapshot.Range = loadedSnapshot.GetInt("Range");
          instance.InvisibleEnemySnapshots.Add(snapshot);
        }
        // Returning true marks the list as applied here, so the base handling is skipped for it.
        return true;
      case "KnownEnemySnapshots":
        // Same rebuilding as the invisible list, appending to KnownEnemySnapshots.
        foreach (var savedSnapshot in loadedValue.ToArray()) {
          var loadedSnapshot = savedSnapshot.ToObject();
          var snapshot = new AgentSnapshot();
          snapshot.Health = loadedSnapshot.GetInt("Health");
          snapshot.MaximumWalkRange = loadedSnapshot.GetInt("MaximumWalkRange");
          snapshot.MaximumSprintRange = loadedSnapshot.GetInt("MaximumSprintRange");
          snapshot.Accuracy = loadedSnapshot.GetFloat("Accuracy");
          utilities.ResolveReference<Entity>(loadedSnapshot.GetValue("Entity"), e => snapshot.Entity = e);
          snapshot.Range = loadedSnapshot.GetInt("Range");
          instance.KnownEnemySnapshots.Add(snapshot);
        }
        return true;
      case "KnownThreatSnapshots":
        // Same rebuilding, appending to KnownThreatSnapshots.
        foreach (var savedSnapshot in loadedValue.ToArray()) {
          var loadedSnapshot = savedSnapshot.ToObject();
          var snapshot = new AgentSnapshot();
          snapshot.Health = loadedSnapshot.GetInt("Health");
          snapshot.MaximumWalkRange = loadedSnapshot.GetInt("MaximumWalkRange");
          snapshot.MaximumSprintRange = loadedSnapshot.GetInt("MaximumSprintRange");
          snapshot.Accuracy = loadedSnapshot.GetFloat("Accuracy");
          utilities.ResolveReference<Entity>(loadedSnapshot.GetValue("Entity"), e => snapshot.Entity = e);
          snapshot.Range = loadedSnapshot.GetInt("Range");
          instance.KnownThreatSnapshots.Add(snapshot);
        }
        return true;
      case "KnownNeutralSnapshots":
        // Same rebuilding, appending to KnownNeutralSnapshots.
        foreach (var savedSnapshot in loadedValue.ToArray()) {
          var loadedSnapshot = savedSnapshot.ToObject();
          var snapshot = new AgentSnapshot();
          snapshot.Health = loadedSnapshot.GetInt("Health");
          snapshot.MaximumWalkRange = loadedSnapshot.GetInt("MaximumWalkRange");
          snapshot.MaximumSprintRange = loadedSnapshot.GetInt("MaximumSprintRange");
          snapshot.Accuracy = loadedSnapshot.GetFloat("Accuracy");
          utilities.ResolveReference<Entity>(loadedSnapshot.GetValue("Entity"), e => snapshot.Entity = e);
          snapshot.Range = loadedSnapshot.GetInt("Range");
          instance.KnownNeutralSnapshots.Add(snapshot);
        }
        return true;
      default:
        // Fields outside the four lists are applied by the base class, whose return value is
        // passed on unchanged.
        return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
      }
    }

    public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType) {
      // Support is decided by member name, matching the names used in Diff and ApplyLoadedMember.
      switch (memberInfo.Name) {
      case "InvisibleEnemySnapshots":
        // The member must have the type List<IAgentSnapshot>, and the snapshot member names listed
        // here are declared as handled. The & combines both checks, and both are evaluated.
        return CheckMemberType(memberType, typeof(List<IAgentSnapshot>)) & CheckHandledMembers(typeof(IAgentSnapshot), "Health", "MaximumWalkRange", "MaximumWalkRange", "MaximumSprintRange", "Accuracy", "Entity", "Range");
      case "KnownEnemySnapshots":
        // Same check as the invisible list.
        return CheckMemberType(memberType, typeof(List<IAgentSnapshot>)) & CheckHandledMembers(typeof(IAgentSnapshot), "Health", "MaximumWalkRange", "MaximumWalkRange", "MaximumSprintRange", "Accuracy", "Entity", "Range");
      case "KnownThreatSnapshots":
        // Same check again.
        return CheckMemberType(memberType, typeof(List<IAgentSnapshot>)) & CheckHandledMembers(typeof(IAgentSnapshot), "Health", "MaximumWalkRange", "MaximumWalkRange", "MaximumSprintRange", "Accuracy", "Entity", "Range");
      case "KnownNeutralSnapshots":
        // Same check again.
        return CheckMemberType(memberType, typeof(List<IAgentSnapshot>)) & CheckHandledMembers(typeof(IAgentSnapshot), "Health", "MaximumWalkRange", "MaximumWalkRange", "MaximumSprintRange", "Accuracy", "Entity", "Range");
      default:
        // Other members are judged by the base encoder.
        return base.IsSupportedMember(templateStorage, memberInfo, memberType);
      }
    }
  }
}
