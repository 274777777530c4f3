/*
 * Writes and reads an AI team's points-of-interest list in savegames and hands every other
 * component field to the default delta encoder. On save, Diff turns each point into an object
 * holding its position, type, timestamps, entity references and a type-dependent "Additional"
 * payload. On load, ApplyLoadedMember rebuilds each point from those same keys and appends it to
 * the live list. The key names in both methods must match, and IsSupportedMember names the same
 * members, so changing one side means changing all three.
 */
namespace RENSAREN.Client.Savegames.Encoders {
  using System;
  using System.Collections.Generic;
  using System.Reflection;
  using Dalvevio.ArtificalIntelligence.QUATAZA;
  using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
  using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
  using RENSAREN.Client.Savegames.Loading;
  using RENSAREN.Client.Savegames.Saving;
  using RENSAREN.Client.Savegames.TemplateProviders;
  using RENSAREN.Core.Compatibility.Math;
  
  /// <summary>
  /// Only the PointsOfInterest member is handled here; in all three overrides every other field
  /// name falls through to the base class.
  /// </summary>
  public class AITeamPointsOfInterestDataComponentEncoder : DefaultComponentDeltaEncoder<AITeamPointsOfInterestDataComponent> {
    protected override ISavedValue Diff(ISavegameValueFactory valueFactory,
                                        ISavegameSaveUtilities utilities,
                                        AITeamPointsOfInterestDataComponent instance,
                                        AITeamPointsOfInterestDataComponent template,
                                        string fieldName,
                                        Type valueType,
                                        object instanceValue) {
      // The template is not compared, so every point in the list is saved. An empty list produces
      // an empty array.
      if (fieldName == "PointsOfInterest") {
        var result = valueFactory.CreateArray();
        foreach (PointOfInterest.Data poi in instance.PointsOfInterest) {
          var savedPoi = valueFactory.CreateObject();
          // Position goes through the shared vector helper so that the loader can read it back
          // with LoadIntVector2D.
          savedPoi.Store("Position", CreateSavedIntVector2D(valueFactory, poi.Position));
          savedPoi.Store("Type", CreateSavedValue(valueFactory, utilities, typeof(PointOfInterestType), poi.Type));
          // Entity-valued members are stored through CreateSavedValue with their declared types,
          // and the loader reads these keys back through ResolveReference callbacks.
          savedPoi.Store("Reporters", CreateSavedValue(valueFactory, utilities, typeof(List<Entity>), poi.Reporters));
          savedPoi.Store("AssignedAgent", CreateSavedValue(valueFactory, utilities, typeof(Entity), poi.AssignedAgent));
          savedPoi.Store("ReferenceEntity", CreateSavedValue(valueFactory, utilities, typeof(Entity), poi.ReferenceEntity));
          savedPoi.Store("CreatedTimestamp", valueFactory.CreateInt(poi.CreatedTimestamp));
          savedPoi.Store("LastUpdatedTimestamp", valueFactory.CreateInt(poi.LastUpdatedTimestamp));

          // Stays null when there is nothing to store, and then the "Additional" key is left out
          // entirely, which the loader's TryGet relies on.
          ISavedValue savedAdditional = null;
          // The payload's shape depends on the point's type: Noise stores a nested object,
          // FarVisibleEnemy stores a bare entity reference, LastKnownPosition stores a nested
          // object, and NONE stores nothing. Any other type value throws, so a new
          // PointOfInterestType needs a case here and a matching one in ApplyLoadedMember.
          switch (poi.Type) {
          case PointOfInterestType.Noise:
            var noisePoint = (Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.NoiseData)poi.Additional;
            // A Noise point whose payload is null is saved without an "Additional" key.
            if (noisePoint != null) {
              var noiseAdditional = valueFactory.CreateObject();
              noiseAdditional.Store("Id", valueFactory.CreateInt(noisePoint.Id));
              noiseAdditional.Store("NoiseUpdateIndex", valueFactory.CreateInt(noisePoint.NoiseUpdateIndex));
              noiseAdditional.Store("Position", CreateSavedIntVector2D(valueFactory, noisePoint.Position));
              noiseAdditional.Store("NoiseType", CreateSavedValue(valueFactory, utilities, typeof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.NoiseType), noisePoint.NoiseType));
              noiseAdditional.Store("NoisyEntity", CreateSavedValue(valueFactory, utilities, typeof(Entity), noisePoint.NoisyEntity));
              savedAdditional = noiseAdditional;
            }
            break;
          case PointOfInterestType.FarVisibleEnemy:
            // The entity reference is stored directly as the Additional value, with no object
            // wrapped around it.
            savedAdditional = CreateSavedValue(valueFactory, utilities, typeof(Entity), (Entity)poi.Additional);
            break;
          case PointOfInterestType.LastKnownPosition:
            var lastKnownPosition = (LastKnownPositionData)poi.Additional;
            var savedLastKnownPosition = valueFactory.CreateObject();
            savedLastKnownPosition.Store("Position", CreateSavedIntVector2D(valueFactory, lastKnownPosition.Position));
            savedLastKnownPosition.Store("Type", CreateSavedValue(valueFactory, utilities, typeof(LastKnownPositionType), lastKnownPosition.Type));
            savedLastKnownPosition.Store("Entity", CreateSavedValue(valueFactory, utilities, typeof(Entity), lastKnownPosition.Entity));
            savedAdditional = savedLastKnownPosition;
            break;
          case PointOfInterestType.NONE:
            break;
          default:
            throw new ArgumentOutOfRangeException("Type");
          }
          if (savedAdditional != null) {
            savedPoi.Store("Additional", savedAdditional);
          }
          result.Add(savedPoi);
        }
        return result;
      } else {
        return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
      }
    }

    protected override bool ApplyLoadedMember(AITeamPointsOfInterestDataComponent instance, 
                                              Action<object> setValue, 
                                              Func<object> getValue, 
                                              string fieldName, 
                                              Type memberType,
                                              LoadedValue loadedValue, 
                                              ISavegameLoadUtilities utilities) {
      if (fieldName == "PointsOfInterest") {
        // Since we don't clear the collection even tho it could already have items, we don't do any real diffing of PoIs.
        // We always insert them from the savegame.
        foreach (var loadedElement in loadedValue.ToArray()) {
          var loadedPoI = loadedElement.ToObject();
          // Load position.
          var poi = new PointOfInterest.Data();
          // Position is read as a nested object, the same shape that CreateSavedIntVector2D
          // produced during save.
          var position = (LoadedValue)loadedPoI.GetObject("Position");
          IntVector2D positionVector;
          LoadIntVector2D(position, out positionVector);
          poi.Position = positionVector;
          poi.Type = (PointOfInterestType)LoadEnumValue("Type", typeof(PointOfInterestType), loadedPoI.GetValue("Type"));
          poi.CreatedTimestamp = loadedPoI.GetInt("CreatedTimestamp");
          poi.LastUpdatedTimestamp = loadedPoI.GetInt("LastUpdatedTimestamp");

          // These assignments run inside callbacks. Each lambda captures this poi, which is the
          // same object appended to the list at the end of the loop, so an assignment made
          // whenever the resolver calls back still lands on the stored point.
          utilities.ResolveReference<Entity>(loadedPoI.GetValue("AssignedAgent"), e => poi.AssignedAgent = e);
          utilities.ResolveReference<Entity>(loadedPoI.GetValue("ReferenceEntity"), e => poi.ReferenceEntity = e);
          var reportersValue = loadedPoI.GetValue("Reporters");
          // Reporters are handed to the shared collection helper with poi.Reporters as the target
          // collection.
          ApplyLoadedCollection(instance, "Reporters", typeof(List<Entity>), reportersValue, utilities, poi.Reporters);

          LoadedValue additional;
          // A missing key leaves Additional as the new Data starts out. This happens for NONE
          // points and for Noise points that were saved with a null payload.
          if (loadedPoI.TryGet("Additional", out additional)) {
            switch (poi.Type) {
            case PointOfInterestType.NONE:
              break;
            case PointOfInterestType.Noise:
              var loadedAdditional = additional.ToObject();
              var noiseId = loadedAdditional.GetInt("Id");
              IntVector2D noisePosition;
              LoadIntVector2D(loadedAdditional.GetObject("Position"), out noisePosition);
              var noiseType = (Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.NoiseType)LoadEnumValue("NoiseType", typeof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.NoiseType), loadedAdditional.GetValue("NoiseType"));
              var noiseUpdateIndex = loadedAdditional.GetInt("NoiseUpdateIndex");
              var noisyEntityValue = loadedAdditional.GetValue("NoisyEntity");
              // NoiseData takes its entity in the constructor, so the whole payload is built
              // inside the callback, and poi.Additional stays unset until the noisy entity's
              // reference is resolved.
              utilities.ResolveReference<Entity>(noisyEntityValue, e => {
                var noise = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.NoiseData(noisePosition, e, noiseType, noiseId, noiseUpdateIndex);
                poi.Additional = noise;
              });
              break;
            case PointOfInterestType.FarVisibleEnemy:
              // The additional value itself is resolved as the entity reference, matching how Diff
              // stored FarVisibleEnemy.
              utilities.ResolveReference<Entity>(additional, e => poi.Additional = e);
              break;
            case PointOfInterestType.LastKnownPosition:
              var lastKnownPositionPOI = additional.ToObject();
              var lastKnownPosition = new LastKnownPositionData();
              IntVector2D lastKnownPositionVector;
              LoadIntVector2D(lastKnownPositionPOI.GetObject("Position"), out lastKnownPositionVector);
              lastKnownPosition.Position = lastKnownPositionVector;
              lastKnownPosition.Type = (LastKnownPositionType)LoadEnumValue("Type", typeof(LastKnownPositionType), lastKnownPositionPOI.GetValue("Type"));
              utilities.ResolveReference<Entity>(lastKnownPositionPOI.GetValue("Entity"), e => lastKnownPosition.Entity = e);
              // Unlike the noise case, the payload object is assigned at once, and only its Entity
              // is filled in later through the callback.
              poi.Additional = lastKnownPosition;
              break;
            default:
              // Types without a case throw, as they do on the save side.
              throw new ArgumentOutOfRangeException();
            }
          }

          // Make sure to finally add the PoI in question to our list!
          instance.PointsOfInterest.Add(poi);
        }
        // Returning true marks the field as applied here, so the base handling is not used for it.
        return true;
      } else {
        return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
      }
    }

    public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType) {
      switch (memberInfo.Name) {
        case "PointsOfInterest":
          // The & joins all four checks, and each one is evaluated. The result covers the list
          // type and the handled member names of the point data and of both payload types. Only
          // the names listed here are declared as handled, so a field added to any of these types
          // needs its name here as well as save and load code.
          return CheckMemberType(memberType, typeof(List<PointOfInterest.Data>)) &
            CheckHandledMembers(typeof(PointOfInterest.Data), "Position", "Type", "AssignedAgent", "ReferenceEntity", "CreatedTimestamp", "LastUpdatedTimestamp", "Reporters", "Additional") &
            CheckHandledMembers(typeof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.NoiseData), true, "Id", "NoiseType", "NoiseUpdateIndex", "Position", "NoisyEntity") &
            CheckHandledMembers(typeof(LastKnownPositionData), "Entity", "Position", "Type");
        default:
          return base.IsSupportedMember(templateStorage, memberInfo, memberType);
      }
    }
  }
}
